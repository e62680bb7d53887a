// Stand-in for Android.Content.Intent and IntentFilter.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    public partial class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionMain = "android.intent.action.MAIN", ActionView = "android.intent.action.VIEW",
            ActionSend = "android.intent.action.SEND", ActionSendto = "android.intent.action.SENDTO",
            ActionCall = "android.intent.action.CALL",
            ActionPick = "android.intent.action.PICK",
            ActionGetContent = "android.intent.action.GET_CONTENT", ActionChooser = "android.intent.action.CHOOSER",
            ActionBootCompleted = "android.intent.action.BOOT_COMPLETED",
            CategoryDefault = "android.intent.category.DEFAULT", CategoryLauncher = "android.intent.category.LAUNCHER",
            ExtraEmail = "android.intent.extra.EMAIL",
            ExtraSubject = "android.intent.extra.SUBJECT", ExtraText = "android.intent.extra.TEXT",
            ExtraStream = "android.intent.extra.STREAM", ExtraTitle = "android.intent.extra.TITLE",
            ExtraIntent = "android.intent.extra.INTENT", ExtraInitialIntents = "android.intent.extra.INITIAL_INTENTS";

        readonly List<string> categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        /// <summary>The MIME type.</summary>
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public ComponentName Component { get; set; }
        public string Package { get; set; }
        /// <summary>
        /// Never null here, even with no extras; Android's Intent gives null until an extra is put.
        /// </summary>
        public Bundle Extras { get; } = new Bundle();

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        /// <summary>
        /// A category added twice is kept twice; Android holds categories as a set.
        /// </summary>
        public Intent AddCategory(string category) { categories.Add(category); return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.PutExtra(ExtraIntent, target);
            if (title != null) chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        Intent Put(string name, object value) { Extras.Values[name] = value; return this; }
        public Intent PutExtra(string name, string value) { return Put(name, value); }
        public Intent PutExtra(string name, int value) { return Put(name, value); }
        public Intent PutExtra(string name, bool value) { return Put(name, value); }
        public Intent PutExtra(string name, string[] value) { return Put(name, value); }
        public Intent PutExtra(string name, IParcelable value) { return Put(name, value); }
        public Intent PutExtra(string name, IParcelable[] value) { return Put(name, value); }

        /// <summary>The extra as T; a string given by the host (launcher, push) is read as the type asked for.</summary>
        T Get<T>(string name, T defaultValue)
        {
            object v;
            if (!Extras.Values.TryGetValue(name, out v) || v == null) return defaultValue;
            if (v is T) return (T)v;
            if (v is string s && typeof(T) != typeof(string))
                try { return (T)Convert.ChangeType(s, typeof(T), System.Globalization.CultureInfo.InvariantCulture); } catch (Exception) { }
            return defaultValue;
        }
        public string GetStringExtra(string name) { return Get<string>(name, null); }
        public int GetIntExtra(string name, int defaultValue) { return Get(name, defaultValue); }
        public bool GetBooleanExtra(string name, bool defaultValue) { return Get(name, defaultValue); }
        public Java.Lang.Object GetParcelableExtra(string name) { return Get<object>(name, null) as Java.Lang.Object; }

        /// <summary>The intent as text: action, data, type, package, component and extras.</summary>
        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null) parts.Add(Action);
            if (Data != null) parts.Add("data=" + Data);
            if (Type != null) parts.Add("type=" + Type);
            if (Package != null) parts.Add("package=" + Package);
            if (Component != null) parts.Add("class=" + Component.ShortClassName);
            foreach (var kv in Extras.Values) parts.Add(kv.Key + "=" + Host.Text(kv.Value));
            return string.Join(" ", parts);
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000, SingleTop = 0x20000000,
        NewTask = 0x10000000, ClearTop = 0x04000000,
        ReorderToFront = 0x00020000,
        ClearTask = 0x00008000,
    }
}

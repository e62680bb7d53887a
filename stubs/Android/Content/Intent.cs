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
            ActionSendMultiple = "android.intent.action.SEND_MULTIPLE", ActionCall = "android.intent.action.CALL",
            ActionDial = "android.intent.action.DIAL", ActionEdit = "android.intent.action.EDIT",
            ActionInsert = "android.intent.action.INSERT", ActionPick = "android.intent.action.PICK",
            ActionGetContent = "android.intent.action.GET_CONTENT", ActionChooser = "android.intent.action.CHOOSER",
            ActionBootCompleted = "android.intent.action.BOOT_COMPLETED", ActionWebSearch = "android.intent.action.WEB_SEARCH",
            CategoryDefault = "android.intent.category.DEFAULT", CategoryLauncher = "android.intent.category.LAUNCHER",
            CategoryBrowsable = "android.intent.category.BROWSABLE", CategoryOpenable = "android.intent.category.OPENABLE",
            ExtraEmail = "android.intent.extra.EMAIL", ExtraCc = "android.intent.extra.CC", ExtraBcc = "android.intent.extra.BCC",
            ExtraSubject = "android.intent.extra.SUBJECT", ExtraText = "android.intent.extra.TEXT",
            ExtraStream = "android.intent.extra.STREAM", ExtraTitle = "android.intent.extra.TITLE",
            ExtraIntent = "android.intent.extra.INTENT", ExtraInitialIntents = "android.intent.extra.INITIAL_INTENTS",
            ExtraPhoneNumber = "android.intent.extra.PHONE_NUMBER";

        readonly List<string> categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }
        public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type) : this(packageContext, type) { Action = action; Data = uri; }
        public Intent(Intent o)
        {
            Action = o.Action; Data = o.Data; Type = o.Type; Flags = o.Flags; Component = o.Component; Package = o.Package;
            categories.AddRange(o.categories); Extras.PutAll(o.Extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        /// <summary>The MIME type.</summary>
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public ComponentName Component { get; set; }
        public string Package { get; set; }
        public ICollection<string> Categories => categories;
        public Bundle Extras { get; } = new Bundle();

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { categories.Add(category); return this; }
        public bool HasCategory(string category) { return categories.Contains(category); }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public Intent SetComponent(ComponentName component) { Component = component; return this; }
        public Intent SetClass(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); return this; }
        public Intent SetClassName(Context packageContext, string className) { Component = new ComponentName(packageContext, className); return this; }
        public Intent SetClassName(string packageName, string className) { Component = new ComponentName(packageName, className); return this; }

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
        public Intent PutExtra(string name, long value) { return Put(name, value); }
        public Intent PutExtra(string name, bool value) { return Put(name, value); }
        public Intent PutExtra(string name, double value) { return Put(name, value); }
        public Intent PutExtra(string name, float value) { return Put(name, value); }
        public Intent PutExtra(string name, string[] value) { return Put(name, value); }
        public Intent PutExtra(string name, int[] value) { return Put(name, value); }
        public Intent PutExtra(string name, Bundle value) { return Put(name, value); }
        public Intent PutExtra(string name, IParcelable value) { return Put(name, value); }
        public Intent PutExtra(string name, IParcelable[] value) { return Put(name, value); }
        public Intent PutStringArrayListExtra(string name, IList<string> value) { return Put(name, value); }
        public Intent PutExtras(Bundle extras) { Extras.PutAll(extras); return this; }
        public Intent PutExtras(Intent src) { Extras.PutAll(src.Extras); return this; }
        public void RemoveExtra(string name) { Extras.Remove(name); }
        public bool HasExtra(string name) { return Extras.ContainsKey(name); }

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
        public long GetLongExtra(string name, long defaultValue) { return Get(name, defaultValue); }
        public bool GetBooleanExtra(string name, bool defaultValue) { return Get(name, defaultValue); }
        public double GetDoubleExtra(string name, double defaultValue) { return Get(name, defaultValue); }
        public float GetFloatExtra(string name, float defaultValue) { return Get(name, defaultValue); }
        public string[] GetStringArrayExtra(string name) { return Get<string[]>(name, null); }
        public int[] GetIntArrayExtra(string name) { return Get<int[]>(name, null); }
        public IList<string> GetStringArrayListExtra(string name) { return Get<IList<string>>(name, null); }
        public Bundle GetBundleExtra(string name) { return Get<Bundle>(name, null); }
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
        GrantReadUriPermission = 0x1, GrantWriteUriPermission = 0x2, NoHistory = 0x40000000, SingleTop = 0x20000000,
        NewTask = 0x10000000, MultipleTask = 0x08000000, ClearTop = 0x04000000, ForwardResult = 0x02000000,
        PreviousIsTop = 0x01000000, ExcludeFromRecents = 0x00800000, BroughtToFront = 0x00400000,
        ResetTaskIfNeeded = 0x00200000, LaunchedFromHistory = 0x00100000, ClearWhenTaskReset = 0x00080000,
        NewDocument = 0x00080000, NoUserAction = 0x00040000, ReorderToFront = 0x00020000, NoAnimation = 0x00010000,
        ClearTask = 0x00008000, TaskOnHome = 0x00004000,
    }

    public partial class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>(), categories = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { AddAction(action); }
        public void AddAction(string action) { actions.Add(action); }
        public void AddCategory(string category) { categories.Add(category); }
        public bool HasAction(string action) { return actions.Contains(action); }
        public int CountActions() { return actions.Count; }
        public string GetAction(int index) { return actions[index]; }
        public int Priority { get; set; }
    }
}

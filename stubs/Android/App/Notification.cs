// Stand-in for Android.App.Notification (with its Builder), NotificationManager and PendingIntent: shown
// notifications are on the screen; the launcher's `button TITLE` taps one, which sends its PendingIntent.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    [Flags]
    public enum NotificationFlags { ShowLights = 1, OngoingEvent = 2, Insistent = 4, OnlyAlertOnce = 8, AutoCancel = 16, NoClear = 32, ForegroundService = 64, HighPriority = 128 }

    [Flags]
    public enum NotificationDefaults { All = -1, Sound = 1, Vibrate = 2, Lights = 4 }

    public enum NotificationPriority { Min = -2, Low = -1, Default = 0, High = 1, Max = 2 }

    public partial class Notification : Java.Lang.Object
    {
        public Notification() { }
        public Notification(int icon, string tickerText) { Icon = icon; TickerText = tickerText; }

        public int Icon;
        public string TickerText;
        public long When;
        public int Number;
        public NotificationFlags Flags;
        public NotificationDefaults Defaults;
        public PendingIntent ContentIntent;
        public Android.Net.Uri Sound;
        public long[] Vibrate;
        /// <summary>Its title and text, as shown.</summary>
        public string Title, Text;

        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
        {
            Title = contentTitle; Text = contentText; ContentIntent = contentIntent;
        }

        public abstract partial class Style : Java.Lang.Object { internal string Big; }

        public partial class BigTextStyle : Style
        {
            public BigTextStyle() { }
            public BigTextStyle(Builder builder) { builder.SetStyle(this); }
            public BigTextStyle BigText(string cs) { Big = cs; return this; }
            public BigTextStyle SetBigContentTitle(string title) { return this; }
            public BigTextStyle SetSummaryText(string cs) { return this; }
        }

        public partial class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            public Builder(Context context) { Context = context; }
            public Builder(Context context, string channelId) : this(context) { }
            public Context Context { get; }

            Builder Flag(NotificationFlags f, bool on) { n.Flags = on ? n.Flags | f : n.Flags & ~f; return this; }
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetSubText(string text) { return this; }
            public Builder SetContentInfo(string info) { return this; }
            public Builder SetTicker(string tickerText) { n.TickerText = tickerText; return this; }
            public Builder SetSmallIcon(int icon) { n.Icon = icon; return this; }
            public Builder SetLargeIcon(Android.Graphics.Bitmap icon) { return this; }
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Builder SetAutoCancel(bool autoCancel) { return Flag(NotificationFlags.AutoCancel, autoCancel); }
            public Builder SetOngoing(bool ongoing) { return Flag(NotificationFlags.OngoingEvent, ongoing); }
            public Builder SetOnlyAlertOnce(bool onlyAlertOnce) { return Flag(NotificationFlags.OnlyAlertOnce, onlyAlertOnce); }
            public Builder SetDefaults(NotificationDefaults defaults) { n.Defaults = defaults; return this; }
            public Builder SetSound(Android.Net.Uri sound) { n.Sound = sound; return this; }
            public Builder SetVibrate(long[] pattern) { n.Vibrate = pattern; return this; }
            public Builder SetLights(int argb, int onMs, int offMs) { return this; }
            public Builder SetWhen(long when) { n.When = when; return this; }
            public Builder SetShowWhen(bool show) { return this; }
            public Builder SetNumber(int number) { n.Number = number; return this; }
            public Builder SetPriority(int priority) { return this; }
            public Builder SetColor(int argb) { return this; }
            public Builder SetStyle(Style style) { if (style.Big != null) n.Text = style.Big; return this; }
            public Builder SetProgress(int max, int progress, bool indeterminate) { return this; }
            public Builder AddAction(int icon, string title, PendingIntent intent) { return this; }
            public Notification Build() { return n; }
            public Notification Notification => n;
        }
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        /// <summary>Shown notifications, oldest first: (tag, id, notification).</summary>
        internal static readonly List<Tuple<string, int, Notification>> Shown = new List<Tuple<string, int, Notification>>();

        NotificationManager() { }
        public static NotificationManager FromContext(Context context) { return (NotificationManager)context.GetSystemService(Context.NotificationService); }

        public void Notify(int id, Notification notification) { Notify(null, id, notification); }
        public void Notify(string tag, int id, Notification notification)
        {
            lock (Shown)
            {
                int i = Shown.FindIndex(s => s.Item1 == tag && s.Item2 == id);
                var entry = Tuple.Create(tag, id, notification);
                if (i < 0) Shown.Add(entry); else Shown[i] = entry;
            }
        }
        public void Cancel(int id) { Cancel(null, id); }
        public void Cancel(string tag, int id) { lock (Shown) Shown.RemoveAll(s => s.Item1 == tag && s.Item2 == id); }
        public void CancelAll() { lock (Shown) Shown.Clear(); }

        /// <summary>Lines "[notification] title: text" for the screen.</summary>
        internal static IEnumerable<string> Lines()
        {
            lock (Shown) return Shown.Select(s => "[notification] " + s.Item3.Title + ": " + s.Item3.Text).ToList();
        }

        /// <summary>Taps the notification with this title: sends its intent and, if it cancels itself, removes it.</summary>
        internal static bool Tap(string title)
        {
            Tuple<string, int, Notification> s;
            lock (Shown) s = Shown.LastOrDefault(x => string.Equals(x.Item3.Title?.Trim(), title.Trim(), StringComparison.OrdinalIgnoreCase));
            if (s == null) return false;
            if ((s.Item3.Flags & NotificationFlags.AutoCancel) != 0) lock (Shown) Shown.Remove(s);
            s.Item3.ContentIntent?.Send();
            return true;
        }
    }

    [Flags]
    public enum PendingIntentFlags { OneShot = 0x40000000, NoCreate = 0x20000000, CancelCurrent = 0x10000000, UpdateCurrent = 0x08000000, Immutable = 0x04000000 }

    public sealed partial class PendingIntent : Java.Lang.Object
    {
        enum Kind { Activity, Service, Broadcast }
        readonly Kind kind;
        readonly Context context;
        public Intent Intent { get; }

        PendingIntent(Kind kind, Context context, Intent intent) { this.kind = kind; this.context = context; Intent = intent; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) { return new PendingIntent(Kind.Activity, context, intent); }
        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags) { return new PendingIntent(Kind.Service, context, intent); }
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) { return new PendingIntent(Kind.Broadcast, context, intent); }

        public void Send()
        {
            if (kind == Kind.Activity) Host.StartActivity(null, Intent, -1);
            else if (kind == Kind.Service) Host.StartService(context, Intent);
            else Host.SendBroadcast(Intent);
        }
        public void Cancel() { }
    }
}

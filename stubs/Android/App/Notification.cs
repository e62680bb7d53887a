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
    public enum NotificationFlags { OngoingEvent = 2, AutoCancel = 16 }

    public partial class Notification : Java.Lang.Object
    {
        public Notification() { }

        public int Icon;
        public NotificationFlags Flags;
        public PendingIntent ContentIntent;
        /// <summary>Its title and text, as shown.</summary>
        public string Title, Text;

        public partial class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            public Builder(Context context) { Context = context; }
            public Context Context { get; }

            Builder Flag(NotificationFlags f, bool on) { n.Flags = on ? n.Flags | f : n.Flags & ~f; return this; }
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetSmallIcon(int icon) { n.Icon = icon; return this; }
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Builder SetAutoCancel(bool autoCancel) { return Flag(NotificationFlags.AutoCancel, autoCancel); }
            public Builder SetOngoing(bool ongoing) { return Flag(NotificationFlags.OngoingEvent, ongoing); }
            /// <summary>
            /// Hands back the same Notification on every call, so a setter called after Build still
            /// changes a notification already built or shown; Android's Builder makes a new one
            /// each time.
            /// </summary>
            public Notification Build() { return n; }
        }
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        /// <summary>Shown notifications, oldest first: (tag, id, notification).</summary>
        internal static readonly List<Tuple<string, int, Notification>> Shown = new List<Tuple<string, int, Notification>>();

        NotificationManager() { }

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
    public enum PendingIntentFlags { UpdateCurrent = 0x08000000 }

    public sealed partial class PendingIntent : Java.Lang.Object
    {
        enum Kind { Activity, Service }
        readonly Kind kind;
        readonly Context context;
        public Intent Intent { get; }

        PendingIntent(Kind kind, Context context, Intent intent) { this.kind = kind; this.context = context; Intent = intent; }

        /// <summary>
        /// The request code and flags are ignored and each call makes a new PendingIntent; in
        /// Android, one with the same request code and an equal intent is reused, and UpdateCurrent
        /// replaces its extras.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) { return new PendingIntent(Kind.Activity, context, intent); }

        public void Send()
        {
            if (kind == Kind.Activity) Host.StartActivity(null, Intent, -1);
            else if (kind == Kind.Service) Host.StartService(context, Intent);
            else Host.SendBroadcast(Intent);
        }
    }
}

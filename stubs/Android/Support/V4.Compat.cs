// Stand-in for the support library v4 compat helpers: ActivityCompat, NotificationCompat (Android.Support.V4.App)
// and ContextCompat (Android.Support.V4.Content).
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Android.Support.V4.App
{
    public partial class ActivityCompat : Android.Support.V4.Content.ContextCompat
    {
        /// <summary>Every permission the manifest asks for is granted: the answer comes at once.</summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) { }
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) { return false; }
        public static void FinishAffinity(Activity activity) { activity.Finish(); }
    }

    public partial class NotificationCompat : Java.Lang.Object
    {
        public const int PriorityDefault = 0, PriorityLow = -1, PriorityMin = -2, PriorityHigh = 1, PriorityMax = 2;
        public const int DefaultAll = -1, DefaultSound = 1, DefaultVibrate = 2, DefaultLights = 4;
        public const int FlagAutoCancel = 16;

        public abstract partial class Style : Java.Lang.Object { internal string Big; }

        public partial class BigTextStyle : Style
        {
            public BigTextStyle() { }
            public BigTextStyle BigText(string cs) { Big = cs; return this; }
            public BigTextStyle SetBigContentTitle(string title) { return this; }
            public BigTextStyle SetSummaryText(string cs) { return this; }
        }

        public partial class Builder : Java.Lang.Object
        {
            readonly Notification.Builder b;
            public Builder(Context context) { b = new Notification.Builder(context); }
            public Builder(Context context, string channelId) : this(context) { }

            public Builder SetContentTitle(string title) { b.SetContentTitle(title); return this; }
            public Builder SetContentText(string text) { b.SetContentText(text); return this; }
            public Builder SetSubText(string text) { return this; }
            public Builder SetContentInfo(string info) { return this; }
            public Builder SetTicker(string tickerText) { b.SetTicker(tickerText); return this; }
            public Builder SetSmallIcon(int icon) { b.SetSmallIcon(icon); return this; }
            public Builder SetLargeIcon(Android.Graphics.Bitmap icon) { return this; }
            public Builder SetContentIntent(PendingIntent intent) { b.SetContentIntent(intent); return this; }
            public Builder SetAutoCancel(bool autoCancel) { b.SetAutoCancel(autoCancel); return this; }
            public Builder SetOngoing(bool ongoing) { b.SetOngoing(ongoing); return this; }
            public Builder SetOnlyAlertOnce(bool onlyAlertOnce) { b.SetOnlyAlertOnce(onlyAlertOnce); return this; }
            public Builder SetDefaults(int defaults) { b.SetDefaults((NotificationDefaults)defaults); return this; }
            public Builder SetSound(Android.Net.Uri sound) { b.SetSound(sound); return this; }
            public Builder SetVibrate(long[] pattern) { b.SetVibrate(pattern); return this; }
            public Builder SetLights(int argb, int onMs, int offMs) { return this; }
            public Builder SetWhen(long when) { b.SetWhen(when); return this; }
            public Builder SetShowWhen(bool show) { return this; }
            public Builder SetNumber(int number) { b.SetNumber(number); return this; }
            public Builder SetPriority(int priority) { return this; }
            public Builder SetColor(int argb) { return this; }
            public Builder SetStyle(Style style) { if (style.Big != null) b.SetContentText(style.Big); return this; }
            public Builder SetProgress(int max, int progress, bool indeterminate) { return this; }
            public Builder AddAction(int icon, string title, PendingIntent intent) { return this; }
            public Notification Build() { return b.Build(); }
        }
    }
}

namespace Android.Support.V4.Content
{
    public partial class ContextCompat : Java.Lang.Object
    {
        /// <summary>The app has every permission its manifest asks for.</summary>
        public static Permission CheckSelfPermission(Context context, string permission) { return Permission.Granted; }
    }
}

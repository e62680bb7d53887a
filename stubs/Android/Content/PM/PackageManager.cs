// Stand-in for Android.Content.PM: the app's own package, read from its manifest; of the other apps only the
// YouTube app is installed, whose player the YouTube stand-in plays.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Content.PM
{
    public abstract partial class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new Installed();

        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            Own(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = Host.Manifest.VersionName, VersionCode = Host.Manifest.VersionCode,
                ApplicationInfo = GetApplicationInfo(packageName, 0), Signatures = new Signature[0] };
        }
        public virtual ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != YouTube) Own(packageName);
            return new ApplicationInfo { PackageName = packageName, Label = Host.Manifest.Label };
        }
        public virtual string GetApplicationLabel(ApplicationInfo info) { return info.Label; }
        public virtual IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) { return new List<ResolveInfo>(); }

        const string YouTube = "com.google.android.youtube";
        static void Own(string packageName) { if (packageName != Host.Manifest.Package) throw new NameNotFoundException(packageName); }

        public partial class NameNotFoundException : Android.Util.AndroidException
        {
            public NameNotFoundException() { }
            public NameNotFoundException(string name) : base(name) { }
        }

        sealed class Installed : PackageManager { }
    }

    public partial class PackageInfo : Java.Lang.Object
    {
        public string PackageName;
        public string VersionName;
        public int VersionCode;
        public ApplicationInfo ApplicationInfo;
        public IList<Signature> Signatures;
    }

    public partial class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName;
        internal string Label;
    }

    public partial class ResolveInfo : Java.Lang.Object { }

    public partial class Signature : Java.Lang.Object
    {
        readonly byte[] bytes;
        public Signature(byte[] signature) { bytes = signature; }
        public byte[] ToByteArray() { return bytes; }
    }

    [Flags]
    public enum PackageInfoFlags { Activities = 1, Receivers = 2, Services = 4, Providers = 8, Instrumentation = 16, Signatures = 64, MetaData = 128, Permissions = 4096 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, SensorLandscape = 6, SensorPortrait = 7, FullSensor = 10, Locked = 14 }

    [Flags]
    public enum ConfigChanges { Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048, LayoutDirection = 8192, FontScale = 1073741824 }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    public enum Permission { Denied = -1, Granted = 0 }
}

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
            // Signatures is an empty list whatever the flags, where Android gives null unless the
            // Signatures flag is asked for.
            return new PackageInfo { PackageName = packageName, VersionName = Host.Manifest.VersionName, VersionCode = Host.Manifest.VersionCode,
                ApplicationInfo = GetApplicationInfo(packageName, 0), Signatures = new Signature[0] };
        }
        public virtual ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != YouTube) Own(packageName);
            // For YouTube the label returned is this app's own, not YouTube's.
            return new ApplicationInfo { PackageName = packageName, Label = Host.Manifest.Label };
        }
        public virtual string GetApplicationLabel(ApplicationInfo info) { return info.Label; }

        const string YouTube = "com.google.android.youtube";
        static void Own(string packageName) { if (packageName != Host.Manifest.Package) throw new NameNotFoundException(packageName); }

        public partial class NameNotFoundException : Android.Util.AndroidException
        {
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

    public partial class Signature : Java.Lang.Object
    {
        readonly byte[] bytes;
        public byte[] ToByteArray() { return bytes; }
    }

    [Flags]
    public enum PackageInfoFlags { Signatures = 64 }

    public enum ScreenOrientation { Portrait = 1 }

    [Flags]
    public enum ConfigChanges { ScreenSize = 1024 }
}

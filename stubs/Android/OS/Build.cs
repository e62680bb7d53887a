// Stand-in for Android.OS.Build, Environment, Vibrator and SystemClock: the device the app runs on.
using System;
using System.IO;
using Android.Runtime;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Base = 1, Donut = 4, Eclair = 5, Froyo = 8, Gingerbread = 9, GingerbreadMr1 = 10, Honeycomb = 11, HoneycombMr1 = 12,
        HoneycombMr2 = 13, IceCreamSandwich = 14, IceCreamSandwichMr1 = 15, JellyBean = 16, JellyBeanMr1 = 17,
        JellyBeanMr2 = 18, Kitkat = 19, KitkatWatch = 20, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26,
    }

    public static partial class Build
    {
        public static readonly string Manufacturer = "unknown", Brand = "generic", Model = "Android SDK built for x86",
            Device = "generic_x86", Product = "sdk_phone_x86", Serial = "unknown", Id = "LMY48X";

        public static partial class VERSION
        {
            public static readonly BuildVersionCodes SdkInt = BuildVersionCodes.Lollipop;
            public static readonly int Sdk = (int)SdkInt;
            public static readonly string Release = "5.0";
        }
    }

    /// <summary>External storage: the folder "sdcard" under the personal folder.</summary>
    public partial class Environment : Java.Lang.Object
    {
        public const string MediaMounted = "mounted";
        public static readonly string DirectoryPictures = "Pictures", DirectoryDcim = "DCIM", DirectoryDownloads = "Download",
            DirectoryMusic = "Music", DirectoryMovies = "Movies", DirectoryDocuments = "Documents";

        static string Root
        {
            get
            {
                var root = Path.Combine(Host.PersonalFolder, "sdcard");
                Directory.CreateDirectory(root);
                return root;
            }
        }

        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Root);
        public static string ExternalStorageState => MediaMounted;
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) { return new Java.IO.File(Path.Combine(Root, type)); }
        public static Java.IO.File DataDirectory => new Java.IO.File(Host.PersonalFolder);
    }

    public partial class Vibrator : Java.Lang.Object
    {
        Vibrator() { }
        public bool HasVibrator => true;
        public void Vibrate(long milliseconds) { }
        public void Vibrate(long[] pattern, int repeat) { }
        public void Cancel() { }
    }

    public static partial class SystemClock
    {
        public static long ElapsedRealtime() { return System.Environment.TickCount64; }
        public static long UptimeMillis() { return System.Environment.TickCount64; }
        public static void Sleep(long ms) { System.Threading.Thread.Sleep((int)ms); }
    }
}

// Stand-in for Android.OS.Environment: the device the app runs on.
using System;
using System.IO;
using Android.Runtime;

namespace Android.OS
{
    /// <summary>External storage: the folder "sdcard" under the personal folder.</summary>
    public partial class Environment : Java.Lang.Object
    {
        public static readonly string DirectoryPictures = "Pictures";

        static string Root
        {
            get
            {
                var root = Path.Combine(Host.PersonalFolder, "sdcard");
                Directory.CreateDirectory(root);
                return root;
            }
        }

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) { return new Java.IO.File(Path.Combine(Root, type)); }
    }
}

/*
 * Static fields that share one file, one directory and one bitmap app-wide.
 */
using Java.IO;

using Android.OS;
using Android.Graphics;

namespace TalraFen
{
    public static class App
    {
        public static File _file;
        public static File _dir;
        public static Bitmap bitmap;
    }
}

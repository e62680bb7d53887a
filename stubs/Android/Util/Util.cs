// Stand-in for Android.Util: Log (to standard error), units and Base64 (DisplayMetrics is with Resources).
using System;

namespace Android.Util
{
    public static partial class Log
    {
        public static int Error(string tag, string msg) { return Write("E", tag, msg); }
        public static int Info(string tag, string msg) { return Write("I", tag, msg); }
        public static int Warn(string tag, string msg) { return Write("W", tag, msg); }

        static int Write(string priority, string tag, string msg)
        {
            var line = priority + "/" + tag + ": " + msg;
            // Lines go to standard error as "P/tag: msg" instead of to the Android log that the
            // real Log writes to.
            Console.Error.WriteLine(line);
            return line.Length;
        }
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public interface IAttributeSet { }

    [Flags]
    public enum Base64Flags { Default = 0, NoPadding = 1, NoWrap = 2, Crlf = 4, UrlSafe = 8 }

    public static partial class Base64
    {
        public static string EncodeToString(byte[] input, Base64Flags flags)
        {
            var s = Convert.ToBase64String(input);
            if ((flags & Base64Flags.UrlSafe) != 0) s = s.Replace('+', '-').Replace('/', '_');
            if ((flags & Base64Flags.NoPadding) != 0) s = s.TrimEnd('=');
            if ((flags & Base64Flags.NoWrap) == 0)
            {
                var sb = new System.Text.StringBuilder();
                for (int i = 0; i < s.Length; i += 76) sb.Append(s, i, Math.Min(76, s.Length - i)).Append((flags & Base64Flags.Crlf) != 0 ? "\r\n" : "\n");
                s = sb.ToString();
            }
            return s;
        }

    }
}

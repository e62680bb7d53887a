// Stand-in for Android.Content.Res.Resources: reads the app's Resources/values/*.xml (strings, colours,
// dimensions...) by the name of the Resource constant; the screen is a 1080x1920 phone of density 3.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        public Resources() { }

        /// <summary>The app's resources (all contexts share them).</summary>
        public static Resources App { get; } = new Resources();

        public DisplayMetrics DisplayMetrics { get; } = DisplayMetrics.Phone(new DisplayMetrics());

        public string GetString(int id) { return Text(Value("String", "string", id)); }
        public Color GetColor(int id) { return ColorOf(Value("Color", "color", id)); }
        public float GetDimension(int id) { return DimensionOf(Value("Dimension", "dimen", id)); }
        public int GetDimensionPixelSize(int id)
        {
            float px = GetDimension(id);
            int size = (int)(px + 0.5f);
            return size != 0 ? size : px == 0 ? 0 : px > 0 ? 1 : -1;
        }
        static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            { "id", "Id" }, { "layout", "Layout" }, { "string", "String" }, { "color", "Color" }, { "dimen", "Dimension" },
            { "drawable", "Drawable" }, { "mipmap", "Mipmap" }, { "bool", "Boolean" }, { "integer", "Integer" },
            { "anim", "Animation" }, { "animator", "Animator" }, { "style", "Style" }, { "array", "Array" }, { "raw", "Raw" },
        };

        /// <summary>The id of the resource name of type defType (0 when there is none; the system's have none).</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // Any name in the android package gives 0, where Android returns the system resource's
            // id.
            if (defPackage == "android") return 0;
            int slash = name.IndexOf('/');
            if (slash > 0) { defType = name.Substring(name.IndexOf(':') + 1, slash - name.IndexOf(':') - 1); name = name.Substring(slash + 1); }
            string kind;
            return defType != null && types.TryGetValue(defType, out kind) ? Host.ResourceValue(kind, name) : 0;
        }

        // The values files, read once: each element by its tag and name.
        static Dictionary<string, XElement> values;
        static Dictionary<string, XElement> Values
        {
            get
            {
                if (values != null) return values;
                var read = new Dictionary<string, XElement>();
                string dir = Path.Combine(Host.ResourceDirectory, "values");
                if (Directory.Exists(dir))
                    foreach (var file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                        foreach (var e in XDocument.Load(file).Root.Elements())
                        {
                            string tag = e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName;
                            if (tag == "declare-styleable" || tag == "style") continue;
                            read[tag + "/" + (string)e.Attribute("name")] = e;
                        }
                return values = read;
            }
        }

        static string CheckName(string kind, int id)
        {
            string name = Host.ResourceName(kind, id);
            if (name == null) throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " is no Resource." + kind);
            return name;
        }

        static XElement Element(string tag, string name)
        {
            XElement e;
            if (!Values.TryGetValue(tag + "/" + name, out e)) throw new NotFoundException("No " + tag + " named " + name + " in Resources/values");
            return e;
        }

        static string Value(string kind, string tag, int id) { return Element(tag, CheckName(kind, id)).Value.Trim(); }

        /// <summary>The value a reference (@type/name) stands for, or the literal itself.</summary>
        static string Resolve(string value, string tag)
        {
            for (int i = 0; i < 10 && value != null && value.StartsWith("@") && !value.StartsWith("@android:"); i++)
            {
                string name = value.Substring(value.IndexOf('/') + 1);
                string type = value.Substring(1, value.IndexOf('/') - 1).TrimStart('+');
                value = Element(type == tag ? tag : type, name).Value.Trim();
            }
            return value;
        }

        /// <summary>A string value (literal or @string/name) with Android's escapes undone.</summary>
        internal string Text(string value)
        {
            value = Resolve(value, "string");
            if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"') value = value.Substring(1, value.Length - 2);
            return value.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@").Replace("\\?", "?").Replace("\\\\", "\\");
        }

        static readonly Dictionary<string, int> systemColors = new Dictionary<string, int>
        {
            { "black", unchecked((int)0xff000000) }, { "white", unchecked((int)0xffffffff) }, { "transparent", 0 },
            { "darker_gray", unchecked((int)0xffaaaaaa) }, { "holo_blue_light", unchecked((int)0xff33b5e5) },
        };

        /// <summary>A colour value (#RGB, #ARGB, #RRGGBB, #AARRGGBB, @color/name, @android:color/name).</summary>
        internal Color ColorOf(string value)
        {
            // Only the five colours above are known; any other @android:color name gives 0, which
            // is transparent, where Android would give its own colour for a valid name.
            if (value.StartsWith("@android:color/")) return new Color(systemColors.TryGetValue(value.Substring(15), out int sys) ? sys : 0);
            value = Resolve(value, "color");
            string hex = value.TrimStart('#');
            if (!value.StartsWith("#") || (hex.Length != 3 && hex.Length != 4 && hex.Length != 6 && hex.Length != 8))
                throw new NotFoundException("Not a colour: " + value);
            if (hex.Length <= 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            if (hex.Length == 6) hex = "ff" + hex;
            return new Color(unchecked((int)uint.Parse(hex, NumberStyles.HexNumber)));
        }

        /// <summary>A dimension in pixels (px, dp/dip, sp, pt, in, mm; @dimen/name).</summary>
        internal float DimensionOf(string value)
        {
            value = Resolve(value, "dimen");
            string number = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            float n = float.Parse(number, CultureInfo.InvariantCulture);
            switch (value.Substring(number.Length).Trim())
            {
                case "dp": case "dip": return n * DisplayMetrics.PhoneDensity;
                // sp uses the same density as dp, as Android does with a font scale of 1; a larger
                // user font scale is not applied.
                case "sp": return n * DisplayMetrics.PhoneDensity;
                case "pt": return n * DisplayMetrics.PhoneDpi / 72f;
                case "in": return n * DisplayMetrics.PhoneDpi;
                case "mm": return n * DisplayMetrics.PhoneDpi / 25.4f;
                // Any other suffix, px or an unknown one, is read as pixels; Android's resource
                // tools reject an unknown unit.
                default: return n;
            }
        }

        /// <summary>The id of a reference such as @drawable/name or @mipmap/name.</summary>
        internal int ResourceIdOf(string value)
        {
            int slash = value.IndexOf('/');
            string type = value.Substring(1, Math.Max(0, slash - 1)).TrimStart('+');
            string kind;
            if (slash < 0 || type.StartsWith("android:") || !types.TryGetValue(type, out kind)) return 0;
            return Host.ResourceValue(kind, value.Substring(slash + 1));
        }

        public partial class NotFoundException : Exception
        {
            public NotFoundException(string name) : base(name) { }
        }

    }

    /// <summary>The app's assets (fonts): the stand-in reads none.</summary>
    public partial class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager App = new AssetManager();
    }
}

namespace Android.Util
{
    /// <summary>The metrics of the phone's screen: 1080x1920 pixels at 480 dpi (density 3).</summary>
    public partial class DisplayMetrics : Java.Lang.Object
    {
        internal const float PhoneDensity = 3f;
        internal const int PhoneDpi = 480;
        public DisplayMetrics() { }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
        public float Xdpi { get; set; }
        public float Ydpi { get; set; }
        internal static DisplayMetrics Phone(DisplayMetrics m)
        {
            m.WidthPixels = Android.Views.Display.WidthPixels;
            m.HeightPixels = Android.Views.Display.HeightPixels;
            m.Density = m.ScaledDensity = PhoneDensity;
            m.Xdpi = m.Ydpi = PhoneDpi;
            return m;
        }
    }
}

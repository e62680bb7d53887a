// Stand-in for Android.Graphics.Color: an ARGB colour value.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public partial struct Color
    {
        int argb;

        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { argb = (a & 255) << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255); }

        public static Color Rgb(int r, int g, int b) { return new Color(r, g, b); }

        /// <summary>Reads #RRGGBB, #AARRGGBB or a colour name, as Android does.</summary>
        public static Color ParseColor(string colorString)
        {
            if (colorString != null && colorString.StartsWith("#"))
            {
                var hex = colorString.Substring(1);
                if ((hex.Length == 6 || hex.Length == 8) && uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v))
                    return new Color((int)(hex.Length == 6 ? v | 0xFF000000 : v));
            }
            else if (colorString != null)
            {
                var p = typeof(Color).GetProperty(char.ToUpperInvariant(colorString.Trim()[0]) + colorString.Trim().Substring(1).ToLowerInvariant());
                if (p != null && p.PropertyType == typeof(Color)) return (Color)p.GetValue(null);
            }
            throw new Java.Lang.IllegalArgumentException("Unknown color");
        }

        public static implicit operator int(Color c) { return c.argb; }
        public override bool Equals(object obj) { return obj is Color c && c.argb == argb; }
        public override int GetHashCode() { return argb; }
        public override string ToString() { return "#" + ((uint)argb).ToString("X8"); }

        public static Color Transparent => new Color(0);
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Blue => new Color(unchecked((int)0xFF0000FF));
        public static Color AliceBlue => new Color(unchecked((int)0xFFF0F8FF));
    }
}

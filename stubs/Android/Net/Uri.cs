// Stand-in for Android.Net.Uri: keeps the string it was parsed from and reads its parts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
    public abstract partial class Uri : Java.Lang.Object
    {
        readonly string uriString;
        Uri(string uriString) { this.uriString = uriString; }
        sealed class StringUri : Uri { public StringUri(string s) : base(s) { } }

        public static Uri Parse(string uriString)
        {
            if (uriString == null) throw new ArgumentNullException(nameof(uriString));
            return new StringUri(uriString);
        }

        /// <summary>
        /// Android percent-encodes the file path (a space shows as %20 in ToString); this stub puts
        /// the path in unencoded.
        /// </summary>
        public static Uri FromFile(Java.IO.File file) { return Parse("file://" + file.AbsolutePath); }

        int SchemeEnd
        {
            get
            {
                int i = uriString.IndexOf(':'), j = uriString.IndexOfAny(new[] { '/', '?', '#' });
                return i > 0 && (j < 0 || i < j) ? i : -1;
            }
        }
        bool Hierarchical => SchemeEnd < 0 || (SchemeEnd + 1 < uriString.Length && uriString[SchemeEnd + 1] == '/');

        public string Scheme => SchemeEnd < 0 ? null : uriString.Substring(0, SchemeEnd);
        public string Authority
        {
            get
            {
                var rest = uriString.Substring(SchemeEnd + 1);
                if (!rest.StartsWith("//")) return null;
                rest = rest.Substring(2);
                int end = rest.IndexOfAny(new[] { '/', '?', '#' });
                return end < 0 ? rest : rest.Substring(0, end);
            }
        }
        /// <summary>
        /// The path stays percent-encoded here, and so do Authority and PathSegments. Android
        /// decodes all three, so "a%20b" reads there as "a b".
        /// </summary>
        public string Path
        {
            get
            {
                if (!Hierarchical) return null;
                var rest = uriString.Substring(SchemeEnd + 1);
                if (rest.StartsWith("//")) rest = Authority.Length + 2 < rest.Length ? rest.Substring(Authority.Length + 2) : "";
                return Cut(Cut(rest, "#"), "?");
            }
        }
        public IList<string> PathSegments => (Path ?? "").Split('/').Where(s => s.Length > 0).ToList();
        public string LastPathSegment => PathSegments.LastOrDefault();

        static string Cut(string s, string at) { int i = s.IndexOf(at, StringComparison.Ordinal); return i < 0 ? s : s.Substring(0, i); }

        public override string ToString() { return uriString; }
        public override bool Equals(object o) { return o is Uri u && u.uriString == uriString; }
        public override int GetHashCode() { return uriString.GetHashCode(); }
    }
}

// The app imports Android.Net.Wifi and calls nothing of it; one class keeps the namespace in the assembly.
namespace Android.Net.Wifi
{
    public partial class WifiManager : Java.Lang.Object { }
}

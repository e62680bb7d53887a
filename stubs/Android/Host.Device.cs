// Stand-in for the Android device: the app's package as its manifest declares it.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Runtime
{
    public static partial class Host
    {
        public sealed class PackageManifest
        {
            public string Package, VersionName, Label;
            public int VersionCode;
        }

        static PackageManifest manifest;

        /// <summary>The app's private folder: the home folder (what the app's Personal folder is on the device).</summary>
        public static string PersonalFolder => System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);

        /// <summary>Properties/AndroidManifest.xml beside the app's assembly: package, versionCode, versionName, label.</summary>
        public static PackageManifest Manifest
        {
            get
            {
                if (manifest != null) return manifest;
                var m = new PackageManifest { Package = AppAssembly?.GetName().Name, VersionName = "1.0", VersionCode = 1 };
                var path = AppAssembly == null ? null : Path.Combine(Path.GetDirectoryName(AppAssembly.Location), "Properties", "AndroidManifest.xml");
                if (path != null && File.Exists(path))
                {
                    XNamespace android = "http://schemas.android.com/apk/res/android";
                    var root = XDocument.Load(path).Root;
                    m.Package = (string)root.Attribute("package") ?? m.Package;
                    m.VersionName = (string)root.Attribute(android + "versionName") ?? m.VersionName;
                    int code;
                    if (int.TryParse((string)root.Attribute(android + "versionCode"), out code)) m.VersionCode = code;
                    m.Label = (string)root.Element("application")?.Attribute(android + "label");
                }
                if (m.Label != null && m.Label.StartsWith("@string/"))
                    m.Label = Application?.Resources.GetString(ResourceValue("String", m.Label.Substring(8)));
                return manifest = m;
            }
        }

        /// <summary>A value as text: arrays and lists as [a, b], intents and bundles as their text.</summary>
        public static string Text(object value)
        {
            if (value == null) return "null";
            if (value is string s) return s;
            if (value is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]";
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

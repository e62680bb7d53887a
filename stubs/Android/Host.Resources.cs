// Stand-in for the Android device: the app's resource table (its Resource class) and resource files.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
    public static partial class Host
    {
        static Assembly appAssembly;

        /// <summary>The app's assembly: the one holding the Resource class (set by the launcher and the tests).</summary>
        public static Assembly AppAssembly
        {
            get { return appAssembly; }
            set { appAssembly = value; }
        }

        /// <summary>The app's Resources folder (layout/, values/), copied beside the app's assembly.</summary>
        public static string ResourceDirectory => Path.Combine(Path.GetDirectoryName(AppAssembly.Location), "Resources");

        static Type ResourceKind(string kind)
        {
            return AppAssembly.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType(kind) != null)?.GetNestedType(kind);
        }

        /// <summary>The value of Resource.KIND.NAME (kind: Layout, Id, String, Color, Dimension, Drawable...), or 0.</summary>
        public static int ResourceValue(string kind, string name)
        {
            var field = ResourceKind(kind)?.GetField(name, BindingFlags.Public | BindingFlags.Static);
            return field == null ? 0 : Convert.ToInt32(field.GetValue(null));
        }

        /// <summary>The name of the Resource.KIND constant with this value, or null.</summary>
        public static string ResourceName(string kind, int value)
        {
            var type = ResourceKind(kind);
            if (type == null) return null;
            return type.GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == value)?.Name;
        }
    }
}

// Stand-in for Android.Content.ISharedPreferences: values kept in memory and in a file of the app's private folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Runtime;

namespace Android.Content
{
    public partial interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
    }

    public partial interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    /// <summary>One preferences file: shared_prefs/NAME under the personal folder, a line "key\ttype\tvalue" per value.</summary>
    partial class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly string path;

        internal static SharedPreferences Get(string name)
        {
            lock (open)
            {
                SharedPreferences p;
                if (!open.TryGetValue(name, out p)) open[name] = p = new SharedPreferences(name);
                return p;
            }
        }

        /// <summary>Drops what was read, for a new start of the app.</summary>
        internal static void Forget() { lock (open) open.Clear(); }

        SharedPreferences(string name)
        {
            // Android keeps the file as NAME.xml in XML. Here it is NAME, with one tab-separated
            // line per value.
            path = Path.Combine(Host.PersonalFolder, "shared_prefs", name);
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var p = line.Split(new[] { '\t' }, 3);
                if (p.Length < 3) continue;
                var v = p[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
                values[p[0]] = p[1] == "bool" ? bool.Parse(v) : p[1] == "int" ? int.Parse(v) : p[1] == "long" ? long.Parse(v)
                    : p[1] == "float" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
        }

        T Read<T>(string key, T defValue) { lock (values) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : defValue; } }
        /// <summary>
        /// A stored value that is not a string gives defValue here, where Android throws
        /// ClassCastException.
        /// </summary>
        public string GetString(string key, string defValue) { return Read(key, defValue); }
        public ISharedPreferencesEditor Edit() { return new Editor(this); }

        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + (kv.Value is bool ? "bool" : kv.Value is int ? "int" : kv.Value is long ? "long" : kv.Value is float ? "float" : "string")
                + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t")));
        }

        class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            bool clear;
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }
            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutString(string key, string value) { return Put(key, value); }
            /// <summary>
            /// A failed write throws out of Save here instead of making Commit return false as
            /// Android's does, so Commit returns true whenever it returns.
            /// </summary>
            public bool Commit()
            {
                lock (prefs.values)
                {
                    if (clear) prefs.values.Clear();
                    foreach (var kv in changes) if (kv.Value == null) prefs.values.Remove(kv.Key); else prefs.values[kv.Key] = kv.Value;
                    prefs.Save();
                }
                return true;
            }
        }
    }
}

namespace Android.Preferences
{
    public static partial class PreferenceManager
    {
    }
}

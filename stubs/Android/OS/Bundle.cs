// Stand-in for Android.OS.Bundle: a map of values.
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Android.OS
{
    public partial class Bundle : Java.Lang.Object
    {
        /// <summary>
        /// This map is public here, while Android's Bundle keeps its map private and reached only
        /// through its methods.
        /// </summary>
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public Bundle() { }

        T Read<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

        public void PutString(string key, string value) { Values[key] = value; }
        public string GetString(string key) { return Read<string>(key, null); }
        public string GetString(string key, string defaultValue) { return Read(key, defaultValue); }
        public void PutInt(string key, int value) { Values[key] = value; }
        public int GetInt(string key) { return Read(key, 0); }
        public int GetInt(string key, int defaultValue) { return Read(key, defaultValue); }
        public void PutBoolean(string key, bool value) { Values[key] = value; }
        public bool GetBoolean(string key) { return Read(key, false); }
        public void PutStringArrayList(string key, IList<string> value) { Values[key] = value; }
        public IList<string> GetStringArrayList(string key) { return Read<IList<string>>(key, null); }

        public override string ToString() { return "Bundle[{" + string.Join(", ", Values.Select(kv => kv.Key + "=" + Host.Text(kv.Value))) + "}]"; }
    }

    public partial interface IParcelable : Android.Runtime.IJavaObject { }
}

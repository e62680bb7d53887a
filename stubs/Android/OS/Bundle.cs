// Stand-in for Android.OS.Bundle: a map of values.
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Android.OS
{
    public partial class Bundle : Java.Lang.Object
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(Bundle b) { if (b != null) PutAll(b); }

        T Read<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

        public bool ContainsKey(string key) { return Values.ContainsKey(key); }
        public ICollection<string> KeySet() { return Values.Keys.ToList(); }
        public Java.Lang.Object Get(string key) { object v; return Values.TryGetValue(key, out v) ? v as Java.Lang.Object : null; }
        public void Remove(string key) { Values.Remove(key); }
        public void Clear() { Values.Clear(); }
        public bool IsEmpty => Values.Count == 0;
        public int Size() { return Values.Count; }
        public void PutAll(Bundle b) { foreach (var kv in b.Values) Values[kv.Key] = kv.Value; }

        public void PutString(string key, string value) { Values[key] = value; }
        public string GetString(string key) { return Read<string>(key, null); }
        public string GetString(string key, string defaultValue) { return Read(key, defaultValue); }
        public void PutInt(string key, int value) { Values[key] = value; }
        public int GetInt(string key) { return Read(key, 0); }
        public int GetInt(string key, int defaultValue) { return Read(key, defaultValue); }
        public void PutLong(string key, long value) { Values[key] = value; }
        public long GetLong(string key) { return Read(key, 0L); }
        public long GetLong(string key, long defaultValue) { return Read(key, defaultValue); }
        public void PutDouble(string key, double value) { Values[key] = value; }
        public double GetDouble(string key) { return Read(key, 0d); }
        public void PutFloat(string key, float value) { Values[key] = value; }
        public float GetFloat(string key) { return Read(key, 0f); }
        public void PutBoolean(string key, bool value) { Values[key] = value; }
        public bool GetBoolean(string key) { return Read(key, false); }
        public bool GetBoolean(string key, bool defaultValue) { return Read(key, defaultValue); }
        public void PutStringArrayList(string key, IList<string> value) { Values[key] = value; }
        public IList<string> GetStringArrayList(string key) { return Read<IList<string>>(key, null); }
        public void PutStringArray(string key, string[] value) { Values[key] = value; }
        public string[] GetStringArray(string key) { return Read<string[]>(key, null); }
        public void PutIntArray(string key, int[] value) { Values[key] = value; }
        public int[] GetIntArray(string key) { return Read<int[]>(key, null); }
        public void PutBundle(string key, Bundle value) { Values[key] = value; }
        public Bundle GetBundle(string key) { return Read<Bundle>(key, null); }
        public void PutParcelable(string key, IParcelable value) { Values[key] = value; }
        public Java.Lang.Object GetParcelable(string key) { return Read<object>(key, null) as Java.Lang.Object; }

        public override string ToString() { return "Bundle[{" + string.Join(", ", Values.Select(kv => kv.Key + "=" + Host.Text(kv.Value))) + "}]"; }
    }

    public partial interface IParcelable : Android.Runtime.IJavaObject { }
}

// Stand-in for Android.Content.ContentValues: the column values of a row to insert or update.
using System.Collections.Generic;

namespace Android.Content
{
    public sealed partial class ContentValues : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public ContentValues() { }
        public ContentValues(ContentValues from) { foreach (var kv in from.Values) Values[kv.Key] = kv.Value; }

        public void Put(string key, string value) { Values[key] = value; }
        public void Put(string key, int value) { Values[key] = value; }
        public void Put(string key, long value) { Values[key] = value; }
        public void Put(string key, double value) { Values[key] = value; }
        public void Put(string key, float value) { Values[key] = value; }
        public void Put(string key, bool value) { Values[key] = value ? 1 : 0; }
        public void Put(string key, byte[] value) { Values[key] = value; }
        public void PutNull(string key) { Values[key] = null; }
        public object Get(string key) { return Values.TryGetValue(key, out var v) ? v : null; }
        public string GetAsString(string key) { return Get(key)?.ToString(); }
        public bool ContainsKey(string key) { return Values.ContainsKey(key); }
        public int Size() { return Values.Count; }
        public ICollection<string> KeySet() { return Values.Keys; }
    }
}

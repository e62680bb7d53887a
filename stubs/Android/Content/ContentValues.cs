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
    }
}

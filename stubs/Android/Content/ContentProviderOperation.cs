// Stand-in for Android.Content.ContentProviderOperation and ContentProviderResult: the steps of
// ContentResolver.ApplyBatch.
using System.Collections.Generic;

namespace Android.Content
{
    public partial class ContentProviderOperation : Java.Lang.Object
    {
        internal enum Kind { Insert, Update, Delete }

        internal Kind Type;
        internal Android.Net.Uri Uri;
        internal readonly ContentValues Values = new ContentValues();
        internal readonly Dictionary<string, int> BackReferences = new Dictionary<string, int>();
        internal string Selection;
        internal string[] SelectionArgs;

        ContentProviderOperation() { }

        public static Builder NewInsert(Android.Net.Uri uri) { return new Builder(Kind.Insert, uri); }
        public static Builder NewDelete(Android.Net.Uri uri) { return new Builder(Kind.Delete, uri); }

        public partial class Builder : Java.Lang.Object
        {
            readonly ContentProviderOperation op = new ContentProviderOperation();
            internal Builder(Kind type, Android.Net.Uri uri) { op.Type = type; op.Uri = uri; }

            /// <summary>
            /// A bool is stored as 1 or 0, where Android's builder keeps the Boolean as given.
            /// </summary>
            public Builder WithValue(string key, object value) { op.Values.Values[key] = value is bool b ? (b ? 1 : 0) : value; return this; }
            /// <summary>The key gets the id of the row that the operation at that index inserted.</summary>
            public Builder WithValueBackReference(string key, int previousResult) { op.BackReferences[key] = previousResult; return this; }
            public Builder WithSelection(string selection, string[] selectionArgs) { op.Selection = selection; op.SelectionArgs = selectionArgs; return this; }
            /// <summary>
            /// Returns the builder's one operation, not a new one per call as in Android.
            /// </summary>
            public ContentProviderOperation Build() { return op; }
        }
    }

    public partial class ContentProviderResult : Java.Lang.Object
    {
        public ContentProviderResult(Android.Net.Uri uri) { Uri = uri; }
        public ContentProviderResult(int count) { Count = count; }
        public Android.Net.Uri Uri { get; }
        public int Count { get; }
    }
}

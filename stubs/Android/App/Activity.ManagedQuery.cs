// Stand-in for Android.App.Activity: its managed query, read from the ContentResolver's providers.
using Android.Database;

namespace Android.App
{
    public partial class Activity
    {
        public ICursor ManagedQuery(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            return ContentResolver.Query(uri, projection, selection, selectionArgs, sortOrder);
        }
        public void StopManagingCursor(ICursor c) { }
    }
}

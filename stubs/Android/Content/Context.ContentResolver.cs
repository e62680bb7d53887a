// Stand-in for Android.Content.Context: its ContentResolver (the providers held in memory).
namespace Android.Content
{
    public abstract partial class Context
    {
        ContentResolver contentResolver;
        public virtual ContentResolver ContentResolver => contentResolver ?? (contentResolver = new ContentResolver(this));
    }
}

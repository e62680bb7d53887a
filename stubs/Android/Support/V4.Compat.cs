// Stand-in for Android.Support.V4.Content: the app imports it and calls nothing of it; one class keeps the namespace in the assembly.

namespace Android.Support.V4.Content
{
    public partial class ContextCompat : Java.Lang.Object
    {
    }
}

// Stand-in for Android.Print: the app imports it and calls nothing of it; one class keeps the namespace in the assembly.

namespace Android.Print
{
    public partial class PrintManager : Java.Lang.Object { }
}

// Stand-in for Android.InputMethodServices: the app imports it and calls nothing of it; one class keeps the namespace in the assembly.

namespace Android.InputMethodServices
{
    public partial class InputMethodService : Java.Lang.Object { }
}

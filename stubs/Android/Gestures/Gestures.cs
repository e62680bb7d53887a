// Stand-in for Android.Gestures: the app imports it and calls nothing of it; one class keeps the namespace in the assembly.

namespace Android.Gestures
{
    public partial class Gesture : Java.Lang.Object { }
}

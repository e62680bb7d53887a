// Stand-in for Android.Animation: the app imports it and calls nothing of it; one class keeps the namespace in the assembly.

namespace Android.Animation
{
    public partial class ValueAnimator : Java.Lang.Object { }
}

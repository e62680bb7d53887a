// Stand-in for Android.Graphics.Drawables.Shapes: the app imports it and calls nothing of it; one class keeps the namespace in the assembly.

namespace Android.Graphics.Drawables.Shapes
{
    public partial class Shape : Java.Lang.Object { }
}

// Stand-in for Android.Graphics.Drawables: drawables are blank placeholders that keep what is set on them.
using Android.Content.Res;

namespace Android.Graphics.Drawables
{
    public abstract partial class Drawable : Java.Lang.Object
    {
        public interface ICallback { }

        public ICallback Callback { get; private set; }
        /// <summary>The colour and mode of the filter set on it, or null.</summary>
        internal (Color color, PorterDuff.Mode mode)? ColorFilter { get; private set; }

        public void SetCallback(ICallback cb) { Callback = cb; }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { ColorFilter = (color, mode); }
        public void ClearColorFilter() { ColorFilter = null; }
    }

    public partial class BitmapDrawable : Drawable
    {
        public BitmapDrawable() { }
        public BitmapDrawable(Resources res, Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }

    public partial class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
    }
}

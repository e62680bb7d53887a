// Stand-in for Android.Widget's layouts, scroll views, images and pickers: they keep what is set on them.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; private set; }
        /// <summary>
        /// The flags are stored as given, and the gravity starts at none. Android's LinearLayout
        /// starts at Start|Top and adds Start or Top to a gravity that lacks a horizontal or
        /// vertical part.
        /// </summary>
        public void SetGravity(GravityFlags gravity) { Gravity = gravity; }
        protected override bool PlainLayout => GetType() == typeof(LinearLayout);
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
        {
            return Orientation == Orientation.Vertical ? new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent) : new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        }
        internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height) { return new LayoutParams(width, height); }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public enum LayoutRules
    {
        AlignParentBottom = 12, CenterInParent = 13,
        CenterHorizontal = 14,
    }

    public partial class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        protected override bool PlainLayout => GetType() == typeof(RelativeLayout);
        internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height) { return new LayoutParams(width, height); }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            /// <summary>The rules added (-1 for true; the stand-in lays nothing out).</summary>
            readonly int[] rules = new int[22];
            public void AddRule(LayoutRules verb) { rules[(int)verb] = -1; }
        }
    }

    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        protected override bool PlainLayout => GetType() == typeof(FrameLayout);
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() { return new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent); }
        internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height) { return new LayoutParams(width, height); }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    /// <summary>Scrolls its one child; the stand-in keeps the scroll position.</summary>
    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        protected override bool PlainLayout => GetType() == typeof(ScrollView);
        /// <summary>
        /// The position is stored as given. Android's ScrollView clamps it to the range its child's
        /// size allows.
        /// </summary>
        public void ScrollTo(int x, int y) { ScrollX = x; ScrollY = y; }
    }

    public partial class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        protected override bool PlainLayout => GetType() == typeof(HorizontalScrollView);
    }

    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        /// <summary>The drawable resource shown, or 0.</summary>
        public int ImageResource { get; private set; }
        /// <summary>The bitmap shown, or null.</summary>
        public Bitmap ImageBitmap { get; private set; }
        public Drawable Drawable { get; private set; }
        /// <summary>
        /// Android loads the resource's drawable. This stub keeps only the id and a BitmapDrawable
        /// with no bitmap, or null for 0.
        /// </summary>
        public void SetImageResource(int resId) { ImageResource = resId; ImageBitmap = null; Drawable = resId == 0 ? null : new BitmapDrawable(); }
        public void SetImageBitmap(Bitmap bm) { ImageBitmap = bm; ImageResource = 0; Drawable = bm == null ? null : new BitmapDrawable(Context.Resources, bm); }
        public bool AdjustViewBounds { get; private set; }
        public void SetAdjustViewBounds(bool adjustViewBounds) { AdjustViewBounds = adjustViewBounds; }
        public void SetScaleType(ScaleType scaleType) { this.scaleType = scaleType; }
        ScaleType scaleType = ScaleType.FitCenter;
        /// <summary>The colour the image is tinted with (the stand-in keeps it), or null.</summary>
        public Color? ColorFilter { get; private set; }
        /// <summary>
        /// The mode is ignored here. Android blends the colour into the image by that mode.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { ColorFilter = color; }
        public void ClearColorFilter() { ColorFilter = null; }
        protected override string DescribeDetail() { return ImageBitmap != null ? "(image)" : null; }

        /// <summary>How the image fits the view (a Java enum in the binding).</summary>
        public sealed partial class ScaleType : Java.Lang.Object
        {
            ScaleType() { }
            /// <summary>
            /// Only these two values exist in this stub. Android's ScaleType also has Matrix,
            /// FitXy, FitStart, FitEnd, Center and CenterInside.
            /// </summary>
            public static readonly ScaleType CenterCrop = new ScaleType(), FitCenter = new ScaleType();
        }
    }

    public partial class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; Focusable = true; Background = new BitmapDrawable(); }
    }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
    }

    /// <summary>A date picker: shows its date (yyyy-MM-dd); today at first.</summary>
    public partial class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DateTime DateTime { get; set; } = DateTime.Today;
        protected override bool PlainLayout => false;
        protected override string DescribeDetail() { return DateTime.ToString("yyyy-MM-dd"); }
    }

    /// <summary>A time picker: shows its time (HH:mm); the current hour and minute at first.</summary>
    public partial class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { var now = DateTime.Now; CurrentHour = now.Hour; CurrentMinute = now.Minute; }
        public int CurrentHour { get; set; }
        public int CurrentMinute { get; set; }
        public Java.Lang.Boolean Is24HourView { get; private set; }
        public void SetIs24HourView(Java.Lang.Boolean is24HourView) { Is24HourView = is24HourView; }
        protected override bool PlainLayout => false;
        protected override string DescribeDetail() { return CurrentHour.ToString("00") + ":" + CurrentMinute.ToString("00"); }
    }

    /// <summary>Play, pause and seek controls for a media player (the app keeps one in a field, unused).</summary>
    public partial class MediaController : FrameLayout
    {
        public MediaController(Context context) : base(context) { }
    }
}

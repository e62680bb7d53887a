// Stand-in for Android.Widget's layouts, scroll views, images and pickers: they keep what is set on them.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
        public Orientation Orientation { get; set; }
        public float WeightSum { get; set; } = -1;
        public GravityFlags Gravity { get; private set; }
        public void SetGravity(GravityFlags gravity) { Gravity = gravity; }
        public void SetHorizontalGravity(GravityFlags gravity) { Gravity = (Gravity & GravityFlags.VerticalGravityMask) | gravity; }
        public void SetVerticalGravity(GravityFlags gravity) { Gravity = (Gravity & GravityFlags.HorizontalGravityMask) | gravity; }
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
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public enum LayoutRules
    {
        LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignBaseline = 4, AlignLeft = 5, AlignTop = 6, AlignRight = 7, AlignBottom = 8,
        AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13,
        CenterHorizontal = 14, CenterVertical = 15, StartOf = 16, EndOf = 17, AlignStart = 18, AlignEnd = 19, AlignParentStart = 20, AlignParentEnd = 21,
    }

    public partial class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
        public GravityFlags Gravity { get; private set; }
        public void SetGravity(GravityFlags gravity) { Gravity = gravity; }
        protected override bool PlainLayout => GetType() == typeof(RelativeLayout);
        internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height) { return new LayoutParams(width, height); }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            /// <summary>The rules: the anchor id of each (-1 for true, 0 for none).</summary>
            public int[] GetRules() { return (int[])rules.Clone(); }
            readonly int[] rules = new int[22];
            public void AddRule(LayoutRules verb) { rules[(int)verb] = -1; }
            public void AddRule(LayoutRules verb, int anchor) { rules[(int)verb] = anchor; }
            public void RemoveRule(LayoutRules verb) { rules[(int)verb] = 0; }
        }
    }

    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
        protected override bool PlainLayout => GetType() == typeof(FrameLayout);
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() { return new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent); }
        internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height) { return new LayoutParams(width, height); }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    /// <summary>Scrolls its one child; the stand-in keeps the scroll position.</summary>
    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
        protected override bool PlainLayout => GetType() == typeof(ScrollView);
        public bool SmoothScrollingEnabled { get; set; } = true;
        public void ScrollTo(int x, int y) { ScrollX = x; ScrollY = y; }
        public void ScrollBy(int x, int y) { ScrollTo(ScrollX + x, ScrollY + y); }
        public void SmoothScrollTo(int x, int y) { ScrollTo(x, y); }
        public bool FullScroll(FocusSearchDirection direction) { ScrollY = direction == FocusSearchDirection.Up ? 0 : Math.Max(0, ChildCount > 0 ? GetChildAt(0).Height : 0); return true; }
    }

    public partial class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
        protected override bool PlainLayout => GetType() == typeof(HorizontalScrollView);
        public bool SmoothScrollingEnabled { get; set; } = true;
        public void ScrollTo(int x, int y) { ScrollX = x; ScrollY = y; }
        public void SmoothScrollTo(int x, int y) { ScrollTo(x, y); }
        public bool FullScroll(FocusSearchDirection direction) { ScrollX = direction == FocusSearchDirection.Left ? 0 : Math.Max(0, ChildCount > 0 ? GetChildAt(0).Width : 0); return true; }
    }

    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
        /// <summary>The drawable resource shown, or 0.</summary>
        public int ImageResource { get; private set; }
        /// <summary>The bitmap shown, or null.</summary>
        public Bitmap ImageBitmap { get; private set; }
        public Drawable Drawable { get; private set; }
        public void SetImageResource(int resId) { ImageResource = resId; ImageBitmap = null; Drawable = resId == 0 ? null : new BitmapDrawable(); }
        public void SetImageBitmap(Bitmap bm) { ImageBitmap = bm; ImageResource = 0; Drawable = bm == null ? null : new BitmapDrawable(); }
        public void SetImageDrawable(Drawable drawable) { Drawable = drawable; ImageResource = 0; ImageBitmap = null; }
        public bool AdjustViewBounds { get; private set; }
        public void SetAdjustViewBounds(bool adjustViewBounds) { AdjustViewBounds = adjustViewBounds; }
        public ScaleType GetScaleType() { return scaleType; }
        public void SetScaleType(ScaleType scaleType) { this.scaleType = scaleType; }
        ScaleType scaleType = ScaleType.FitCenter;
        public int MaxWidth { get; private set; } = int.MaxValue;
        public int MaxHeight { get; private set; } = int.MaxValue;
        public void SetMaxWidth(int maxWidth) { MaxWidth = maxWidth; }
        public void SetMaxHeight(int maxHeight) { MaxHeight = maxHeight; }
        /// <summary>The colour the image is tinted with (the stand-in keeps it), or null.</summary>
        public Color? ColorFilter { get; private set; }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { ColorFilter = color; }
        public void SetColorFilter(Color color) { ColorFilter = color; }
        public void ClearColorFilter() { ColorFilter = null; }
        protected override string DescribeDetail() { return ImageBitmap != null ? "(image)" : null; }

        /// <summary>How the image fits the view (a Java enum in the binding).</summary>
        public sealed partial class ScaleType : Java.Lang.Object
        {
            readonly string name;
            ScaleType(string name) { this.name = name; }
            public static readonly ScaleType Center = new ScaleType("CENTER"), CenterCrop = new ScaleType("CENTER_CROP"),
                CenterInside = new ScaleType("CENTER_INSIDE"), FitCenter = new ScaleType("FIT_CENTER"), FitEnd = new ScaleType("FIT_END"),
                FitStart = new ScaleType("FIT_START"), FitXy = new ScaleType("FIT_XY"), Matrix = new ScaleType("MATRIX");
            public override string ToString() { return name; }
        }
    }

    public partial class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; Focusable = true; Background = new BitmapDrawable(); }
        public ImageButton(Context context, IAttributeSet attrs) : this(context) { }
        public ImageButton(Context context, IAttributeSet attrs, int defStyle) : this(context) { }
    }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
        public bool Indeterminate { get; set; } = true;
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
    }

    /// <summary>A date picker: shows its date (yyyy-MM-dd); today at first.</summary>
    public partial class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context) { }
        public DateTime DateTime { get; set; } = DateTime.Today;
        public int Year => DateTime.Year;
        /// <summary>The month from 0, as in Java.</summary>
        public int Month => DateTime.Month - 1;
        public int DayOfMonth => DateTime.Day;
        public long MinDate { get; set; }
        public long MaxDate { get; set; }
        public void UpdateDate(int year, int month, int dayOfMonth) { DateTime = new DateTime(year, month + 1, dayOfMonth); }
        protected override bool PlainLayout => false;
        protected override string DescribeDetail() { return DateTime.ToString("yyyy-MM-dd"); }
    }

    /// <summary>A time picker: shows its time (HH:mm); the current hour and minute at first.</summary>
    public partial class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { var now = DateTime.Now; CurrentHour = now.Hour; CurrentMinute = now.Minute; }
        public TimePicker(Context context, IAttributeSet attrs) : this(context) { }
        public int CurrentHour { get; set; }
        public int CurrentMinute { get; set; }
        public int Hour { get { return CurrentHour; } set { CurrentHour = value; } }
        public int Minute { get { return CurrentMinute; } set { CurrentMinute = value; } }
        public Java.Lang.Boolean Is24HourView { get; private set; }
        public void SetIs24HourView(Java.Lang.Boolean is24HourView) { Is24HourView = is24HourView; }
        protected override bool PlainLayout => false;
        protected override string DescribeDetail() { return CurrentHour.ToString("00") + ":" + CurrentMinute.ToString("00"); }
    }

    /// <summary>Play, pause and seek controls for a media player; the stand-in keeps its anchor.</summary>
    public partial class MediaController : FrameLayout
    {
        public MediaController(Context context) : base(context) { }
        public MediaController(Context context, IAttributeSet attrs) : base(context) { }
        public View Anchor { get; private set; }
        public void SetAnchorView(View view) { Anchor = view; }
        public void Show() { }
        public void Hide() { }
    }
}

namespace Android.Views
{
    public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }
}

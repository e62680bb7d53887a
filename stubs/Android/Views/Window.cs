// Stand-in for Android.Views' window, display, gravity and touch types (the screen of a 1080x1920 phone).
using System;
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Views
{
    /// <summary>The window of an activity or dialog: keeps what is set on it.</summary>
    public partial class Window : Java.Lang.Object
    {
        public Window(Context context) { Context = context; Attributes = new WindowManagerLayoutParams(); }
        public Context Context { get; }
        public WindowManagerLayoutParams Attributes { get; set; }
        public Drawable BackgroundDrawable { get; private set; }
        public SoftInput SoftInputMode { get; private set; }
        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
        public void SetBackgroundDrawable(Drawable drawable) { BackgroundDrawable = drawable; }
        public void SetSoftInputMode(SoftInput mode) { SoftInputMode = mode; }
    }

    public partial interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    /// <summary>The window manager of the phone: its one display.</summary>
    public partial class WindowManager : Java.Lang.Object, IWindowManager
    {
        public static readonly WindowManager Default = new WindowManager();
        public Display DefaultDisplay { get; } = new Display();
    }

    /// <summary>A phone's screen: 1080x1920 pixels, density 3 (480 dpi), portrait.</summary>
    public partial class Display : Java.Lang.Object
    {
        public const int WidthPixels = 1080, HeightPixels = 1920;
        public const float Density = 3f;
        [Obsolete] public int Width => WidthPixels;
        [Obsolete] public int Height => HeightPixels;
    }

    public partial class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5,
        AdjustUnspecified = 0, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, AxisSpecified = 1, AxisPullBefore = 2, AxisPullAfter = 4, AxisClip = 8,
        CenterHorizontal = 1, Left = 3, Right = 5, FillHorizontal = 7, HorizontalGravityMask = 7,
        CenterVertical = 16, Top = 48, Bottom = 80, FillVertical = 112, VerticalGravityMask = 112,
        Center = 17, Fill = 119, ClipHorizontal = 8, ClipVertical = 128,
        RelativeLayoutDirection = 8388608, Start = 8388611, End = 8388613, RelativeHorizontalGravityMask = 8388615,
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, PointerDown = 5, PointerUp = 6, Mask = 255 }

    /// <summary>A touch event: its action and where it happened.</summary>
    public partial class MotionEvent : Java.Lang.Object
    {
        MotionEvent() { }
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            return new MotionEvent { Action = action, RawX = x, RawY = y, X = x, Y = y };
        }
        public MotionEventActions Action { get; set; }
        public float RawX { get; private set; }
        public float RawY { get; private set; }
        public float X { get; private set; }
        public float Y { get; private set; }
    }
}

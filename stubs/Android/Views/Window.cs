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
        public View DecorView => (Context as Android.App.Activity)?.ContentView;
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
        StateAlwaysHidden = 3,
        AdjustPan = 32,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1, Right = 5,
        Top = 48,
        Center = 17,
        Start = 8388611,
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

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

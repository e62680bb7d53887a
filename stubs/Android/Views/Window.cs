// Stand-in for Android.Views' window, display, gravity and input types (the screen of a 1080x1920 phone).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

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
        public WindowManagerFlags Flags => Attributes.Flags;
        public View DecorView => (Context as Android.App.Activity)?.ContentView;
        public LayoutInflater LayoutInflater => LayoutInflater.From(Context);
        public IWindowManager WindowManager => Android.Views.WindowManager.Default;
        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
        public void SetBackgroundDrawable(Drawable drawable) { BackgroundDrawable = drawable; }
        public void SetBackgroundDrawableResource(int resId) { BackgroundDrawable = resId == 0 ? null : new BitmapDrawable(); }
        public void SetSoftInputMode(SoftInput mode) { SoftInputMode = mode; }
        public void SetGravity(GravityFlags gravity) { Attributes.Gravity = gravity; }
        public void AddFlags(WindowManagerFlags flags) { Attributes.Flags |= flags; }
        public void ClearFlags(WindowManagerFlags flags) { Attributes.Flags &= ~flags; }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask); }
        public bool RequestFeature(WindowFeatures featureId) { return true; }
        public void SetStatusBarColor(Color color) { }
        public T FindViewById<T>(int id) where T : View { return DecorView?.FindViewById<T>(id); }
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
        public int DisplayId => 0;
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
        [Obsolete] public SurfaceOrientation Orientation => Rotation;
        public void GetMetrics(DisplayMetrics outMetrics) { DisplayMetrics.Phone(outMetrics); }
        public void GetRealMetrics(DisplayMetrics outMetrics) { GetMetrics(outMetrics); }
    }

    public enum SurfaceOrientation { Rotation0 = 0, Rotation90 = 1, Rotation180 = 2, Rotation270 = 3 }

    public partial class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public WindowManagerLayoutParams(int w, int h) : base(w, h) { }
        public WindowManagerFlags Flags { get; set; }
        public GravityFlags Gravity { get; set; }
        public SoftInput SoftInputMode { get; set; }
        public float DimAmount { get; set; }
        public float Alpha { get; set; } = 1;
        public int X { get; set; }
        public int Y { get; set; }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        AllowLock = 1, DimBehind = 2, BlurBehind = 4, NotFocusable = 8, NotTouchable = 16, NotTouchModal = 32,
        KeepScreenOn = 128, LayoutInScreen = 256, LayoutNoLimits = 512, Fullscreen = 1024, ForceNotFullscreen = 2048,
        Secure = 8192, ShowWhenLocked = 524288, TranslucentStatus = 67108864, TranslucentNavigation = 134217728,
        DrawsSystemBarBackgrounds = -2147483648,
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5,
        AdjustUnspecified = 0, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48,
    }

    public enum WindowFeatures { OptionsPanel = 0, NoTitle = 1, Progress = 2, LeftIcon = 3, RightIcon = 4, IndeterminateProgress = 5, ContextMenu = 6, CustomTitle = 7, ActionBar = 8, ActionBarOverlay = 9, ActionModeOverlay = 10 }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, AxisSpecified = 1, AxisPullBefore = 2, AxisPullAfter = 4, AxisClip = 8,
        CenterHorizontal = 1, Left = 3, Right = 5, FillHorizontal = 7, HorizontalGravityMask = 7,
        CenterVertical = 16, Top = 48, Bottom = 80, FillVertical = 112, VerticalGravityMask = 112,
        Center = 17, Fill = 119, ClipHorizontal = 8, ClipVertical = 128,
        RelativeLayoutDirection = 8388608, Start = 8388611, End = 8388613, RelativeHorizontalGravityMask = 8388615,
    }

    public static partial class Gravity
    {
        public const int NoGravity = 0;
        public const int Center = 17, CenterHorizontal = 1, CenterVertical = 16;
        public const int Left = 3, Right = 5, Top = 48, Bottom = 80, Start = 8388611, End = 8388613;
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, PointerDown = 5, PointerUp = 6, Mask = 255 }

    /// <summary>A touch event: its action and where it happened.</summary>
    public partial class MotionEvent : Java.Lang.Object
    {
        MotionEvent() { }
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            return new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, RawX = x, RawY = y, X = x, Y = y, MetaState = metaState };
        }
        public static MotionEvent Obtain(long downTime, long eventTime, int action, float x, float y, int metaState)
        {
            return Obtain(downTime, eventTime, (MotionEventActions)action, x, y, metaState);
        }
        public MotionEventActions Action { get; set; }
        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
        public long DownTime { get; private set; }
        public long EventTime { get; private set; }
        public int MetaState { get; private set; }
        public float RawX { get; private set; }
        public float RawY { get; private set; }
        public float X { get; private set; }
        public float Y { get; private set; }
        public float GetX() { return X; }
        public float GetY() { return Y; }
        public int PointerCount => 1;
        public void SetLocation(float x, float y) { X = x; Y = y; }
        public void Recycle() { }
    }

    public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }
    public enum Keycode { Unknown = 0, Back = 4, Enter = 66, Del = 67, Menu = 82, Search = 84 }

    public partial class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }
}

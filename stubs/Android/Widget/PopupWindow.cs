// Stand-in for Android.Widget.PopupWindow and Toast: a shown popup is part of the screen (Host.Overlays) and
// answers presses; a shown toast's text goes to Host.Toasts.
using System;
using System.Text;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public partial class PopupWindow : Java.Lang.Object, IScreenPart
    {
        public PopupWindow(Context context) { }

        public View ContentView { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Focusable { get; set; }
        public bool Touchable { get; set; } = true;
        public bool OutsideTouchable { get; set; }
        public Drawable Background { get; private set; }
        public void SetBackgroundDrawable(Drawable background) { Background = background; }
        public bool IsShowing { get; private set; }
        /// <summary>The view it was shown at or under.</summary>
        public View Anchor { get; private set; }
        public event EventHandler DismissEvent;

        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y) { Anchor = parent; Show(); }
        void Show()
        {
            if (IsShowing) throw new InvalidOperationException("The popup is already showing");
            if (ContentView == null) throw new InvalidOperationException("The popup has no content view");
            IsShowing = true;
            lock (Host.Overlays) Host.Overlays.Add(this);
        }
        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            lock (Host.Overlays) Host.Overlays.Remove(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The content view (for IScreenPart).</summary>
        public View Content => ContentView;
        /// <summary>Taps what shows this text in the popup.</summary>
        public bool Press(string text) { return ContentView.Press(text); }
        public void Describe(StringBuilder sb, int depth)
        {
            sb.Append(' ', 2 * depth).Append("PopupWindow\n");
            ContentView.Describe(sb, depth + 1);
        }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public partial class Toast : Java.Lang.Object
    {
        public Toast(Context context) { }
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }
        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(context) { Text = text, Duration = duration }; }
        /// <summary>Puts its text on the screen (Host.Toasts).</summary>
        public void Show() { lock (Host.Toasts) Host.Toasts.Add(Text ?? ""); }
    }
}

// Stand-in for Android.App.Activity: its window and window manager (part "views").
using Android.Views;

namespace Android.App
{
    public partial class Activity
    {
        Window window;
        public Window Window => window ?? (window = new Window(this));
        public IWindowManager WindowManager => Android.Views.WindowManager.Default;
    }
}

// Stand-in for Android.Content.Context: its resources and the view services (part "views").
using Android.Content.Res;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Content
{
    public abstract partial class Context
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string WindowService = "window";
        public const string InputMethodService = "input_method";

        public virtual Resources Resources => Resources.App;
        public string GetString(int resId) { return Resources.GetString(resId); }
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) { return Resources.GetString(resId, formatArgs); }

        /// <summary>The view services: a LayoutInflater, the window manager, the input method manager.</summary>
        internal Java.Lang.Object GetViewsService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService: return LayoutInflater.From(this);
                case WindowService: return WindowManager.Default;
                case InputMethodService: return new InputMethodManager();
                default: return null;
            }
        }
    }
}

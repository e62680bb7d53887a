// Stand-in for Android.App.Activity: its lifecycle is run by Host.
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public partial class Activity : ContextThemeWrapper
    {
        public Intent Intent { get; set; }
        /// <summary>The root of the content view, or null before SetContentView.</summary>
        public View ContentView { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual void SetContentView(int layoutResId) { SetContentView(LayoutInflater.From(this).Inflate(layoutResId, null)); }
        public virtual void SetContentView(View view) { ContentView = view; }
        public T FindViewById<T>(int id) where T : View { return ContentView?.FindViewById<T>(id); }
        public View FindViewById(int id) { return ContentView?.FindViewById(id); }
    }
}

namespace Android.Views
{
    public partial class ContextThemeWrapper : Android.Content.ContextWrapper { }
}

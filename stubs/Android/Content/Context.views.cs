// Stand-in for Android.Content.Context: its resources (part "views").
using Android.Content.Res;

namespace Android.Content
{
    public abstract partial class Context
    {
        public virtual Resources Resources => Resources.App;
        public virtual AssetManager Assets => AssetManager.App;
        public string GetString(int resId) { return Resources.GetString(resId); }
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) { return Resources.GetString(resId, formatArgs); }
    }
}

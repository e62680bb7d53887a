// Stand-in for Android.Content.Context: its resources and assets (part "views").
using Android.Content.Res;

namespace Android.Content
{
    public abstract partial class Context
    {
        public virtual Resources Resources => Resources.App;
        public virtual AssetManager Assets => AssetManager.App;
        public string GetString(int resId) { return Resources.GetString(resId); }
    }
}

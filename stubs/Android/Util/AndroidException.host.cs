// Stand-in for Android.Util.AndroidException (the base of PackageManager.NameNotFoundException).
namespace Android.Util
{
    public partial class AndroidException : Java.Lang.Exception
    {
        public AndroidException(string message) : base(message) { }
    }
}

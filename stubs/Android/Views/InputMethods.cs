// Stand-in for Android.Views.InputMethods: the soft keyboard's manager (the stand-in shows no keyboard).
namespace Android.Views.InputMethods
{
    public partial class InputMethodManager : Java.Lang.Object
    {
    }
}

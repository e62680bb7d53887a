// Stand-in for Android.Net.Uri: it is Parcelable, so an intent can carry it as an extra (part "host").
namespace Android.Net
{
    public partial class Uri : Android.OS.IParcelable { }
}

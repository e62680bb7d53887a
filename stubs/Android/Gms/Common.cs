// Stand-in for Google Play services (Android.Gms.Common): the services are on the device and up to date.
using Android.Content;

namespace Android.Gms.Common
{
    public partial class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0, ServiceVersionUpdateRequired = 2;
    }

    public partial class GooglePlayServicesUtil : Java.Lang.Object
    {
        public static int IsGooglePlayServicesAvailable(Context context) { return ConnectionResult.Success; }
    }
}

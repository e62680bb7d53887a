// Stand-in for Android.Net.ConnectivityManager: the device's network is connected (Wi-Fi).
namespace Android.Net
{
    public partial class ConnectivityManager : Java.Lang.Object
    {
        internal ConnectivityManager() { }
        public NetworkInfo ActiveNetworkInfo { get; } = new NetworkInfo();
    }

    public partial class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo() { }
        public bool IsConnected => true;
    }
}

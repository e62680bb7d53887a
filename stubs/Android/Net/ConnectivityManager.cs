// Stand-in for Android.Net.ConnectivityManager: the device's network is connected (Wi-Fi).
namespace Android.Net
{
    public enum ConnectivityType { Mobile = 0, Wifi = 1 }

    public partial class ConnectivityManager : Java.Lang.Object
    {
        internal ConnectivityManager() { }
        public NetworkInfo ActiveNetworkInfo { get; } = new NetworkInfo();
        public NetworkInfo GetNetworkInfo(ConnectivityType networkType) { return networkType == ConnectivityType.Wifi ? ActiveNetworkInfo : null; }
    }

    public partial class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo() { }
        public bool IsConnected => true;
        public bool IsConnectedOrConnecting => true;
        public bool IsAvailable => true;
        public ConnectivityType Type => ConnectivityType.Wifi;
    }
}

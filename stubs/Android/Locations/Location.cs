// Stand-in for Android.Locations: the fix and the geocoder's answers come only from Host.Settings.
//   location           = "lat,lon"  the device's fix; with it both providers (gps, network) are enabled and
//                                   deliver it to each request, once, a second after it (the time to a first
//                                   fix); without it they are disabled and no fix comes.
//   geocode.<address>  = "lat,lon"  what Geocoder answers for that address (matched ignoring case); reverse
//                                   geocoding answers the addresses whose point lies within 0.001 degrees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Locations
{
    public enum Availability { }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public partial class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Speed { get; set; }
        public float Accuracy { get; set; }
        public long Time { get; set; }

        /// <summary>The point of a "lat,lon" setting, or null.</summary>
        internal static (double lat, double lon)? ParsePoint(string value)
        {
            var parts = (value ?? "").Split(',');
            if (parts.Length == 2 && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lon))
                return (lat, lon);
            return null;
        }
    }

    public partial class GpsStatus : Java.Lang.Object
    {
    }

    public partial class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        readonly List<ILocationListener> listeners = new List<ILocationListener>();

        internal LocationManager() { }

        static (double lat, double lon)? Fix
        {
            get { lock (Host.Settings) return Host.Settings.TryGetValue("location", out var v) ? Location.ParsePoint(v) : null; }
        }

        public bool IsProviderEnabled(string provider) { return Fix != null && (provider == GpsProvider || provider == NetworkProvider); }

        public GpsStatus GetGpsStatus(GpsStatus status) { return status ?? new GpsStatus(); }

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            // minTime and minDistance are ignored and only one fix comes, whereas Android keeps
            // delivering until RemoveUpdates. Android also throws when the calling thread has no
            // looper, instead of falling back to the main one.
            Request(provider, listener, Looper.MyLooper() ?? Looper.MainLooper);
        }

        public void RequestSingleUpdate(string provider, ILocationListener listener, Looper looper)
        {
            Request(provider, listener, looper ?? Looper.MyLooper() ?? Looper.MainLooper);
        }

        public void RemoveUpdates(ILocationListener listener) { lock (listeners) listeners.Remove(listener); }

        /// <summary>The time from a request to its first fix.</summary>
        const long FirstFixMs = 1000;

        /// <summary>Delivers the fix once, on the looper's thread, unless the listener is removed first.</summary>
        void Request(string provider, ILocationListener listener, Looper looper)
        {
            // An unknown provider returns silently here, where Android throws
            // IllegalArgumentException.
            if (!IsProviderEnabled(provider)) return;
            lock (listeners) listeners.Add(listener);
            new Handler(looper).PostDelayed(() =>
            {
                lock (listeners) if (!listeners.Contains(listener)) return;
                var location = MakeLocation(provider);
                if (location != null) listener.OnLocationChanged(location);
            }, FirstFixMs);
        }

        static Location MakeLocation(string provider)
        {
            var fix = Fix;
            if (fix == null) return null;
            return new Location(provider) { Latitude = fix.Value.lat, Longitude = fix.Value.lon, Accuracy = 10, Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
        }
    }

    public partial class Address : Java.Lang.Object
    {
        readonly List<string> lines = new List<string>();
        internal Address() { }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int MaxAddressLineIndex => lines.Count - 1;
        public string GetAddressLine(int index) { return index >= 0 && index < lines.Count ? lines[index] : null; }
        public void SetAddressLine(int index, string line)
        {
            while (lines.Count <= index) lines.Add(null);
            lines[index] = line;
        }
    }

    public partial class Geocoder : Java.Lang.Object
    {
        public Geocoder(Context context) { }

        static List<(string address, double lat, double lon)> Answers()
        {
            lock (Host.Settings)
                return Host.Settings.Where(s => s.Key.StartsWith("geocode."))
                    .Select(s => (s.Key.Substring("geocode.".Length), Location.ParsePoint(s.Value)))
                    .Where(a => a.Item2 != null).Select(a => (a.Item1, a.Item2.Value.lat, a.Item2.Value.lon)).ToList();
        }

        static Address ToAddress((string address, double lat, double lon) a)
        {
            var address = new Address() { Latitude = a.lat, Longitude = a.lon };
            address.SetAddressLine(0, a.address);
            return address;
        }

        public IList<Address> GetFromLocationName(string locationName, int maxResults)
        {
            // A null name counts as empty here; Android throws IllegalArgumentException for it.
            return Answers().Where(a => string.Equals(a.address.Trim(), (locationName ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
                .Take(maxResults).Select(ToAddress).ToList();
        }

        public IList<Address> GetFromLocation(double latitude, double longitude, int maxResults)
        {
            // Latitudes and longitudes out of range are not checked, unlike Android, which throws
            // IllegalArgumentException.
            return Answers().Where(a => Math.Abs(a.lat - latitude) <= 0.001 && Math.Abs(a.lon - longitude) <= 0.001)
                .OrderBy(a => Math.Abs(a.lat - latitude) + Math.Abs(a.lon - longitude))
                .Take(maxResults).Select(ToAddress).ToList();
        }
    }
}

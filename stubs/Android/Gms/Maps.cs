// Stand-in for Google Play services maps (Android.Gms.Maps): a map that keeps its markers, lines and camera and shows them on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;

namespace Android.Gms.Maps
{
    public sealed partial class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNormal = 1;

        readonly List<Marker> markers = new List<Marker>();
        readonly List<Polyline> polylines = new List<Polyline>();

        internal GoogleMap() { }

        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2, 0, 0);

        public Marker AddMarker(MarkerOptions options) { var m = new Marker(options); markers.Add(m); return m; }
        public Polyline AddPolyline(PolylineOptions options) { var p = new Polyline(polylines, options); polylines.Add(p); return p; }
        /// <summary>Removes every marker and line; the camera stays where it is.</summary>
        public void Clear() { markers.Clear(); polylines.Clear(); }
        public void MoveCamera(CameraUpdate update) { CameraPosition = update.Position; }

        /// <summary>The map as the screen shows it: its markers, its route and where the camera looks.</summary>
        internal string Describe()
        {
            var sb = new StringBuilder("Map markers: ");
            sb.Append(markers.Count == 0 ? "none" : string.Join(", ", markers.ToArray().Select(m => "\"" + m.Title + "\" (" + m.Position + ")")));
            sb.Append("; route: ").Append(polylines.ToArray().Sum(p => p.Points.Count)).Append(" points");
            sb.Append("; camera: ").Append(CameraPosition.Target).Append(" zoom ").Append(CameraPosition.Zoom.ToString("0.##", CultureInfo.InvariantCulture));
            return sb.ToString();
        }
    }

    public sealed partial class GoogleMapOptions : Java.Lang.Object
    {
        public int MapType { get; private set; } = GoogleMap.MapTypeNormal;
        public bool ZoomControlsEnabled { get; private set; } = true;
        public bool CompassEnabled { get; private set; } = true;

        public GoogleMapOptions InvokeMapType(int mapType) { MapType = mapType; return this; }
        public GoogleMapOptions InvokeZoomControlsEnabled(bool enabled) { ZoomControlsEnabled = enabled; return this; }
        public GoogleMapOptions InvokeCompassEnabled(bool enabled) { CompassEnabled = enabled; return this; }
    }

    public sealed partial class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(CameraPosition position) { Position = position; }
        internal CameraPosition Position { get; }
    }

    public sealed partial class CameraUpdateFactory : Java.Lang.Object
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) { return new CameraUpdate(new CameraPosition(latLng, zoom, 0, 0)); }

        /// <summary>Centres the bounds and takes the largest zoom at which they fit in width x height less the padding.</summary>
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int width, int height, int padding)
        {
            double x1 = (bounds.Southwest.Longitude + 180) / 360, x2 = (bounds.Northeast.Longitude + 180) / 360;
            if (x2 < x1) x2 += 1;
            double y1 = MercatorY(bounds.Northeast.Latitude), y2 = MercatorY(bounds.Southwest.Latitude);
            // At zoom z the world is 256 * 2^z pixels wide.
            double zx = Math.Log((width - 2.0 * padding) / 256 / Math.Max(x2 - x1, 1e-9), 2);
            double zy = Math.Log((height - 2.0 * padding) / 256 / Math.Max(y2 - y1, 1e-9), 2);
            float zoom = (float)Math.Max(2, Math.Min(21, Math.Min(zx, zy)));
            double lon = ((x1 + x2) / 2 % 1) * 360 - 180;
            double lat = Math.Atan(Math.Sinh(Math.PI * (1 - (y1 + y2)))) * 180 / Math.PI;
            return new CameraUpdate(new CameraPosition(new LatLng(Math.Round(lat, 6), Math.Round(lon, 6)), (float)Math.Round(zoom, 2), 0, 0));
        }

        static double MercatorY(double latitude)
        {
            double s = Math.Sin(latitude * Math.PI / 180);
            return 0.5 - Math.Log((1 + s) / (1 - s)) / (4 * Math.PI);
        }
    }

    /// <summary>A support fragment whose view is a MapView; its map is there from the start.</summary>
    public partial class SupportMapFragment : Android.Support.V4.App.Fragment
    {
        public static SupportMapFragment NewInstance(GoogleMapOptions options) { return new SupportMapFragment(); }

        public GoogleMap Map { get; } = new GoogleMap();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return new MapView(inflater.Context, Map);
        }
    }

    public partial class MapView : Android.Widget.FrameLayout
    {
        internal MapView(Context context, GoogleMap map) : base(context) { Map = map; }

        public GoogleMap Map { get; }

        public override void Describe(StringBuilder sb, int depth)
        {
            if (Visibility != ViewStates.Visible) return;
            sb.Append(' ', 2 * depth).Append(Map.Describe()).Append('\n');
        }
    }
}

// Stand-in for Google Play services maps (Android.Gms.Maps.Model): positions, markers and lines drawn on a GoogleMap.
using System.Collections.Generic;
using System.Globalization;

namespace Android.Gms.Maps.Model
{
    public sealed partial class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
        public override string ToString() { return Latitude.ToString(CultureInfo.InvariantCulture) + "," + Longitude.ToString(CultureInfo.InvariantCulture); }
    }

    public sealed partial class LatLngBounds : Java.Lang.Object
    {
        public LatLngBounds(LatLng southwest, LatLng northeast)
        {
            // The south-west corner comes first; the real one refuses it north of the other.
            if (southwest.Latitude > northeast.Latitude)
                throw new Java.Lang.IllegalArgumentException("southern latitude exceeds northern latitude (" + southwest.Latitude.ToString(CultureInfo.InvariantCulture) + " > " + northeast.Latitude.ToString(CultureInfo.InvariantCulture) + ")");
            Southwest = southwest;
            Northeast = northeast;
        }
        public LatLng Southwest { get; }
        public LatLng Northeast { get; }
    }

    public sealed partial class BitmapDescriptor : Java.Lang.Object { }

    public sealed partial class BitmapDescriptorFactory : Java.Lang.Object
    {
        public const float HueGreen = 120f;
        public static BitmapDescriptor DefaultMarker(float hue) { return new BitmapDescriptor(); }
        public static BitmapDescriptor FromBitmap(Android.Graphics.Bitmap image) { return new BitmapDescriptor(); }
    }

    public sealed partial class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }
        public string Title { get; private set; }
        public string Snippet { get; private set; }
        public bool IsDraggable { get; private set; }
        public BitmapDescriptor Icon { get; private set; }

        public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetSnippet(string snippet) { Snippet = snippet; return this; }
        public MarkerOptions Draggable(bool draggable) { IsDraggable = draggable; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { Icon = icon; return this; }
        public MarkerOptions InvokeIcon(BitmapDescriptor icon) { Icon = icon; return this; }
    }

    public sealed partial class Marker : Java.Lang.Object
    {
        internal Marker(MarkerOptions options) { Position = options.Position; Title = options.Title; }
        public LatLng Position { get; set; }
        public string Title { get; set; }
    }

    public sealed partial class PolylineOptions : Java.Lang.Object
    {
        internal readonly List<LatLng> Points = new List<LatLng>();
        public int Color { get; private set; }
        public float Width { get; private set; }

        public PolylineOptions Add(params LatLng[] points) { Points.AddRange(points); return this; }
        public PolylineOptions InvokeColor(int color) { Color = color; return this; }
        public PolylineOptions InvokeWidth(float width) { Width = width; return this; }
    }

    public sealed partial class Polyline : Java.Lang.Object
    {
        readonly List<Polyline> owner;
        internal Polyline(List<Polyline> owner, PolylineOptions options) { this.owner = owner; Points = new List<LatLng>(options.Points); }
        public IList<LatLng> Points { get; set; }
        /// <summary>Takes the line off its map.</summary>
        public void Remove() { owner.Remove(this); }
    }

    public sealed partial class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom, float tilt, float bearing) { Target = target; Zoom = zoom; }
        public LatLng Target { get; }
        public float Zoom { get; }
    }
}

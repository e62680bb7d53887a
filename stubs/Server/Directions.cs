// Stand-in for Google's directions service (maps.googleapis.com/maps/api/directions/xml), which the app asks for the
// route to an address: a real route needs a road network, so the route is the straight line from the request's origin
// to its destination, in the XML shape the app reads. Nothing else of the service.
using System.Globalization;
using System.Text;
using System.Xml.Linq;

namespace Server;

static class Directions
{
    public static void Map(WebApplication app)
    {
        // ?origin=LAT,LON&destination=LAT,LON: status OK, the route's encoded overview_polyline and its bounds.
        app.MapGet("/maps/api/directions/xml", (string origin, string destination) =>
        {
            double[] from = Point(origin), to = Point(destination);
            var route = new XElement("route",
                new XElement("overview_polyline", new XElement("points", Encode(from, to))),
                new XElement("bounds",
                    Corner("southwest", Math.Min(from[0], to[0]), Math.Min(from[1], to[1])),
                    Corner("northeast", Math.Max(from[0], to[0]), Math.Max(from[1], to[1]))));
            var answer = new XElement("DirectionsResponse", new XElement("status", "OK"), route);
            return Results.Text(answer.ToString(SaveOptions.DisableFormatting), "application/xml", Encoding.UTF8);
        }).RequireHost("maps.googleapis.com");
    }

    static double[] Point(string latLon) =>
        latLon.Split(',').Select(p => double.Parse(p, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();

    static XElement Corner(string name, double lat, double lng) => new XElement(name, new XElement("lat", lat), new XElement("lng", lng));

    /// <summary>The encoded polyline of the points: each coordinate in 1e-5 degrees, as the change from the point
    /// before, doubled (inverted when negative) and written five bits a character from the lowest, offset by 63.</summary>
    static string Encode(params double[][] points)
    {
        var sb = new StringBuilder();
        long lastLat = 0, lastLng = 0;
        foreach (var point in points)
        {
            long lat = (long)Math.Round(point[0] * 1e5), lng = (long)Math.Round(point[1] * 1e5);
            Chunks(sb, lat - lastLat);
            Chunks(sb, lng - lastLng);
            lastLat = lat;
            lastLng = lng;
        }
        return sb.ToString();
    }

    static void Chunks(StringBuilder sb, long value)
    {
        value = value < 0 ? ~(value << 1) : value << 1;
        for (; value >= 0x20; value >>= 5) sb.Append((char)((0x20 | (value & 0x1f)) + 63));
        sb.Append((char)(value + 63));
    }
}

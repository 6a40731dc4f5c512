// Stand-in for the phone's Maps control: nothing is drawn; it keeps its view, layers, lines and
// routes, and converts between the 480x800 viewport and the earth by Web Mercator.
using System.Device.Location;
using System.Windows;
using System.Windows.Media;
using Microsoft.Phone.Maps.Services;

namespace Microsoft.Phone.Maps.Controls
{
    public class Map : FrameworkElement
    {
        /// <summary>
        /// The viewport size is fixed and ignores Width and Height, while the real control converts
        /// by its rendered size.
        /// </summary>
        const double ViewportWidth = 480;
        const double ViewportHeight = 800;

        public GeoCoordinate Center { get; set; } = new GeoCoordinate(0, 0);
        public double ZoomLevel { get; set; } = 1;
        public List<MapLayer> Layers { get; } = new List<MapLayer>();
        public List<MapElement> MapElements { get; } = new List<MapElement>();
        public List<MapRoute> Routes { get; } = new List<MapRoute>();

        public void AddRoute(MapRoute route)
        {
            Routes.Add(route);
        }

        public void RemoveRoute(MapRoute route)
        {
            Routes.Remove(route);
        }

        // Centres on the box at the largest zoom that fits it in the viewport.
        public void SetView(LocationRectangle boundingRectangle)
        {
            Point northWest = Project(new GeoCoordinate(boundingRectangle.North, boundingRectangle.West), 256);
            Point southEast = Project(new GeoCoordinate(boundingRectangle.South, boundingRectangle.East), 256);
            Center = Unproject(new Point((northWest.X + southEast.X) / 2, (northWest.Y + southEast.Y) / 2), 256);
            ZoomLevel = Math.Min(20, Math.Log2(Math.Min(ViewportWidth / (southEast.X - northWest.X), ViewportHeight / (southEast.Y - northWest.Y))));
        }

        public GeoCoordinate ConvertViewportPointToGeoCoordinate(Point viewportPoint)
        {
            double size = WorldSize;
            Point center = Project(Center, size);
            return Unproject(new Point(center.X + viewportPoint.X - ViewportWidth / 2, center.Y + viewportPoint.Y - ViewportHeight / 2), size);
        }

        public Point ConvertGeoCoordinateToViewportPoint(GeoCoordinate geoCoordinate)
        {
            double size = WorldSize;
            Point center = Project(Center, size);
            Point point = Project(geoCoordinate, size);
            return new Point(point.X - center.X + ViewportWidth / 2, point.Y - center.Y + ViewportHeight / 2);
        }

        double WorldSize
        {
            get { return 256 * Math.Pow(2, ZoomLevel); }
        }

        static Point Project(GeoCoordinate coordinate, double size)
        {
            double latitude = coordinate.Latitude * Math.PI / 180;
            return new Point((coordinate.Longitude + 180) / 360 * size, (1 - Math.Log(Math.Tan(latitude) + 1 / Math.Cos(latitude)) / Math.PI) / 2 * size);
        }

        static GeoCoordinate Unproject(Point point, double size)
        {
            double latitude = Math.Atan(Math.Sinh(Math.PI * (1 - 2 * point.Y / size)));
            return new GeoCoordinate(latitude * 180 / Math.PI, point.X / size * 360 - 180);
        }
    }

    public class MapLayer : List<MapOverlay>
    {
    }

    public class MapOverlay
    {
        public object Content { get; set; }
        public GeoCoordinate GeoCoordinate { get; set; }
    }

    public abstract class MapElement
    {
    }

    public class MapPolyline : MapElement
    {
        public GeoCoordinateCollection Path { get; set; }
        public double StrokeThickness { get; set; }
        public Color StrokeColor { get; set; }
    }

    public class GeoCoordinateCollection : List<GeoCoordinate>
    {
    }

    public class MapRoute
    {
        public MapRoute(Route route)
        {
            Route = route;
        }

        public Route Route { get; }
    }

    public class LocationRectangle
    {
        public LocationRectangle(double north, double west, double south, double east)
        {
            North = north;
            West = west;
            South = south;
            East = east;
        }

        public double North { get; }
        public double West { get; }
        public double South { get; }
        public double East { get; }
    }
}

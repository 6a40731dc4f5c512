// Stand-in for the phone: starts the app on the manifest's start page, takes the user's commands
// from standard input, one a line, and prints the screen after each.
using System.Device.Location;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Maps.Controls;
using Windows.Devices.Geolocation;

public static class Program
{
    public static void Main()
    {
        Geolocator.Fix = null;
        new Mapping_Demo.App();
        var frame = Mapping_Demo.App.RootFrame;
        var manifest = XDocument.Load(typeof(Mapping_Demo.App).Assembly.GetManifestResourceStream("WMAppManifest.xml"));
        frame.Navigate(new Uri("/" + manifest.Descendants("DefaultTask").Single().Attribute("NavigationPage").Value, UriKind.Relative));
        Print(frame);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            var page = (PhoneApplicationPage)frame.Content;
            var element = words.Length > 1 ? page.Tree(true).FirstOrDefault(e => e.Name == words[1]) : null;
            switch (words[0])
            {
                case "location":
                    Geolocator.Fix = new Geocoordinate { Latitude = Number(words[1]), Longitude = Number(words[2]) };
                    break;
                case "view" when element is Map map:
                    map.Center = new GeoCoordinate(Number(words[2]), Number(words[3]));
                    map.ZoomLevel = Number(words[4]);
                    break;
                case "tap" when element != null:
                    var point = words.Length == 4 ? new Point(Number(words[2]), Number(words[3])) : new Point();
                    // A marker's control takes the tap, then the map beneath.
                    if (element is Map tapped)
                        Hit(tapped, point)?.RaiseTap(point);
                    element.RaiseTap(point);
                    break;
                case "drag" when element != null:
                    element.RaiseDrag(new Point(Number(words[2]), Number(words[3])), new Point(Number(words[4]), Number(words[5])));
                    break;
                case "back" when frame.CanGoBack:
                    frame.GoBack();
                    break;
                case "back":
                    Console.WriteLine("the app closes");
                    return;
                default:
                    Console.WriteLine("unknown command or name: " + line);
                    continue;
            }
            // Queued answers run here, all at once after each command and before the screen
            // prints, whereas on the phone they arrive on their own.
            Dispatcher.Run();
            Print(frame);
        }
    }

    static double Number(string word)
    {
        return double.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Picks a marker by how far its overlay's coordinate lies from the point, nearest first, not
    /// by the drawn bounds that the phone hit-tests.
    /// </summary>
    static UIElement Hit(Map map, Point point)
    {
        Func<MapOverlay, double> distance = overlay =>
        {
            var at = map.ConvertGeoCoordinateToViewportPoint(overlay.GeoCoordinate);
            return Math.Sqrt(Math.Pow(at.X - point.X, 2) + Math.Pow(at.Y - point.Y, 2));
        };
        return map.Layers.SelectMany(layer => layer).Where(overlay => distance(overlay) <= 43).OrderBy(distance).Select(overlay => overlay.Content as UIElement).FirstOrDefault();
    }

    static void Print(PhoneApplicationFrame frame)
    {
        Console.WriteLine("== " + frame.Content.GetType().Name);
        foreach (var element in ((FrameworkElement)frame.Content).Tree(true))
        {
            switch (element)
            {
                case TextBlock text:
                    Console.WriteLine("text " + text.Name + ": " + text.Text);
                    break;
                case ProgressBar bar:
                    Console.WriteLine("busy " + bar.Name);
                    break;
                case HyperlinkButton link:
                    Console.WriteLine("link " + link.Name + ": " + link.Content + " -> " + link.NavigateUri);
                    break;
                case ToggleButton toggle:
                    Console.WriteLine(toggle.GetType().Name + " " + toggle.Name + ": " + State(toggle));
                    break;
                case Map map:
                    Console.WriteLine(Format("map {0}: centre {1}, zoom {2:0.##}", map.Name, Coordinate(map.Center), map.ZoomLevel));
                    foreach (var overlay in map.Layers.SelectMany(layer => layer))
                    {
                        var at = map.ConvertGeoCoordinateToViewportPoint(overlay.GeoCoordinate);
                        string state = overlay.Content is ToggleButton toggle ? " " + State(toggle) : "";
                        Console.WriteLine(Format("  {0} at {1} ({2:0}, {3:0}){4}", overlay.Content.GetType().Name, Coordinate(overlay.GeoCoordinate), at.X, at.Y, state));
                    }
                    foreach (var polyline in map.MapElements.OfType<MapPolyline>())
                        Console.WriteLine("  line " + polyline.StrokeColor + ": " + string.Join(" -> ", polyline.Path.Select(Coordinate)));
                    foreach (var route in map.Routes.Select(mapRoute => mapRoute.Route))
                        Console.WriteLine(Format("  route {0}; {1} m, {2}", string.Join(" -> ", route.Geometry.Select(Coordinate)), route.LengthInMeters, route.EstimatedDuration));
                    break;
            }
        }
    }

    static string State(ToggleButton toggle)
    {
        return toggle.IsChecked == true ? "checked" : "unchecked";
    }

    static string Coordinate(GeoCoordinate coordinate)
    {
        return Format("{0:0.######} {1:0.######}", coordinate.Latitude, coordinate.Longitude);
    }

    static string Format(string format, params object[] values)
    {
        return string.Format(CultureInfo.InvariantCulture, format, values);
    }
}

// Stand-in for the phone's map services, whose servers are not rebuilt: geocoding answers with the
// nearest place within 1 km in places.csv; routing draws straight legs through the waypoints.
using System.ComponentModel;
using System.Device.Location;
using System.Globalization;
using System.Windows.Threading;
using Microsoft.Phone.Maps.Controls;

namespace Microsoft.Phone.Maps.Services
{
    public class QueryCompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        public QueryCompletedEventArgs(T result, Exception error)
            : base(error, false, null)
        {
            Result = result;
        }

        public T Result { get; }
    }

    public abstract class Query<T>
    {
        public bool IsBusy { get; private set; }

        public event EventHandler<QueryCompletedEventArgs<T>> QueryCompleted;

        // The answer waits on the UI thread's queue.
        public void QueryAsync()
        {
            T result = default(T);
            Exception error = null;
            try
            {
                result = Answer();
            }
            catch (Exception exception)
            {
                error = exception;
            }
            IsBusy = true;
            Dispatcher.BeginInvoke(() =>
            {
                IsBusy = false;
                QueryCompleted?.Invoke(this, new QueryCompletedEventArgs<T>(result, error));
            });
        }

        protected abstract T Answer();
    }

    public class ReverseGeocodeQuery : Query<IList<MapLocation>>
    {
        public GeoCoordinate GeoCoordinate { get; set; }

        protected override IList<MapLocation> Answer()
        {
            string places;
            using (var reader = new StreamReader(typeof(ReverseGeocodeQuery).Assembly.GetManifestResourceStream("places.csv")))
            {
                places = reader.ReadToEnd();
            }
            Func<string[], double> distance = fields => GeoCoordinate.GetDistanceTo(new GeoCoordinate(double.Parse(fields[0], CultureInfo.InvariantCulture), double.Parse(fields[1], CultureInfo.InvariantCulture)));
            return places.Split('\n', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(line => line.Split(','))
                .Where(fields => distance(fields) <= 1000).OrderBy(distance).Take(1)
                .Select(fields => new MapLocation(new MapAddress { HouseNumber = fields[2], Street = fields[3], City = fields[4], State = fields[5], StateCode = fields[6], PostalCode = fields[7], Country = fields[8] }))
                .ToList();
        }
    }

    public enum TravelMode
    {
        Driving,
        Walking
    }

    public class RouteQuery : Query<Route>
    {
        public TravelMode TravelMode { get; set; }
        public IEnumerable<GeoCoordinate> Waypoints { get; set; }

        protected override Route Answer()
        {
            var points = Waypoints.ToList();
            double length = 0;
            for (int i = 1; i < points.Count; i++)
            {
                double leg = points[i - 1].GetDistanceTo(points[i]);
                if (TravelMode == TravelMode.Walking && leg > 10000)
                    throw new Exception("Exception from HRESULT: 0x80042322");
                length += leg;
            }
            // Fixed speeds of 5 km/h walking and 50 km/h driving replace the real service's
            // estimate; 10 km by car gives 10000 / 13.89 = 720 s.
            double metresPerSecond = (TravelMode == TravelMode.Walking ? 5000 : 50000) / 3600.0;
            return new Route
            {
                Geometry = points,
                BoundingBox = new LocationRectangle(points.Max(p => p.Latitude), points.Min(p => p.Longitude), points.Min(p => p.Latitude), points.Max(p => p.Longitude)),
                LengthInMeters = (int)Math.Round(length),
                EstimatedDuration = TimeSpan.FromSeconds(Math.Round(length / metresPerSecond))
            };
        }
    }

    public class Route
    {
        public List<GeoCoordinate> Geometry { get; set; }
        public LocationRectangle BoundingBox { get; set; }
        public int LengthInMeters { get; set; }
        public TimeSpan EstimatedDuration { get; set; }
    }

    public class MapLocation
    {
        public MapLocation(MapAddress address)
        {
            Information = new LocationInformation { Address = address };
        }

        public LocationInformation Information { get; }
    }

    public class LocationInformation
    {
        public MapAddress Address { get; set; }
    }

    public class MapAddress
    {
        public string HouseNumber { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string StateCode { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }
}

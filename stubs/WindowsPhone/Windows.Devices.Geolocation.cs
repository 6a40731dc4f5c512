// Stand-in for the phone's location device: the fix is the one the emulator's `location` command
// set; with none, location is off and the call fails.
namespace Windows.Devices.Geolocation
{
    public class Geolocator
    {
        public static Geocoordinate Fix { get; set; }

        public uint? DesiredAccuracyInMeters { get; set; }

        public Task<Geoposition> GetGeopositionAsync(TimeSpan maximumAge, TimeSpan timeout)
        {
            if (Fix == null)
                return Task.FromException<Geoposition>(new UnauthorizedAccessException("Access is denied: location is turned off."));
            return Task.FromResult(new Geoposition { Coordinate = Fix });
        }
    }

    public class Geoposition
    {
        public Geocoordinate Coordinate { get; set; }
    }

    public class Geocoordinate
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

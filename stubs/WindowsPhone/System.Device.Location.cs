// Stand-in for the phone's SDK (System.Device.Location): a point on the earth.
namespace System.Device.Location
{
    public class GeoCoordinate
    {
        /// <summary>
        /// Accepts any values, while the real constructor throws ArgumentOutOfRangeException beyond
        /// ±90 latitude or ±180 longitude.
        /// </summary>
        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        // Great-circle distance in metres (haversine).
        public double GetDistanceTo(GeoCoordinate other)
        {
            double radians = Math.PI / 180;
            double dLat = (other.Latitude - Latitude) * radians;
            double dLon = (other.Longitude - Longitude) * radians;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(Latitude * radians) * Math.Cos(other.Latitude * radians) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 6376500 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        public override bool Equals(object obj)
        {
            var other = obj as GeoCoordinate;
            return other != null && other.Latitude == Latitude && other.Longitude == Longitude;
        }

        public override int GetHashCode()
        {
            return Latitude.GetHashCode() ^ Longitude.GetHashCode();
        }
    }
}

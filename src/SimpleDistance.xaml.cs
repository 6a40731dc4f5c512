/*
 * Centers the map on the device's location when the page is navigated to, then measures the
 * straight-line distance of a drag across the map. StartNewDistance must run before
 * updateDistance: it records the touch origin and start coordinate, and builds the layer of two
 * markers and the two-point line that updateDistance later reaches as Layers[0] and
 * MapElements[0]. StartDistanceCalc toggles the hint panel between its two prompts.
 */
using System;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Maps.Controls;
using System.Windows;
using System.Device.Location;
using System.Windows.Media;
using System.Windows.Input;


namespace Mapping_Demo
{
    public partial class SimpleDistance : PhoneApplicationPage
    {

        Windows.Devices.Geolocation.Geolocator geolocator;
        /// <summary>
        /// Set where a drag begins and used as the fixed end of every measurement.
        /// </summary>
        GeoCoordinate startCoord = null;
        GeoCoordinate currentCoord = null;
        GeoCoordinate endCoord = null;
        /// <summary>
        /// Viewport position of the touch, in pixels, that cumulative drag offsets are added to.
        /// </summary>
        Point originPoint;

        public SimpleDistance()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // A new locator is created on each navigation to the page.
            geolocator = new Windows.Devices.Geolocation.Geolocator();
            GetCurrentLocation();
            base.OnNavigatedTo(e);
        }

        private async void GetCurrentLocation()
        {
            try
            {
                geolocator.DesiredAccuracyInMeters = 50;
                // Passed as the timeout, 30 minutes, and the span below as the maximum age, so a
                // fix up to 5 seconds old may be reused.
                TimeSpan updateTimeSpan = new TimeSpan(0, 30, 0);
                TimeSpan maxAgeSpan = new TimeSpan(0, 0, 5);

                Windows.Devices.Geolocation.Geoposition geoposition = await geolocator.GetGeopositionAsync(maxAgeSpan, updateTimeSpan);
                GeoCoordinate locationCoord = new GeoCoordinate(geoposition.Coordinate.Latitude, geoposition.Coordinate.Longitude);
                distanceMap.Center = locationCoord;
                // The map is only moved once a position arrives; on failure it keeps its default
                // view.
                distanceMap.ZoomLevel = 12;
            }
            catch (Exception)
            {
                // Location is disabled or otherwise unavailable.
            }
        }

        private void StartNewDistance(object sender, ManipulationStartedEventArgs e)
        {


            originPoint = e.ManipulationOrigin;

            // The pixel point is turned into a map coordinate using the map's current view.
            startCoord = distanceMap.ConvertViewportPointToGeoCoordinate(originPoint);

            MapLayer overlays = new MapLayer();

            MapOverlay newOverlayStart = new MapOverlay();
            newOverlayStart.Content = new LargeTouchPoint();
            newOverlayStart.GeoCoordinate = startCoord;

            MapOverlay newOverlayEnd = new MapOverlay();
            newOverlayEnd.Content = new LargeTouchPoint();
            // Both markers start at the same spot; the second one, index 1 in the layer, is the
            // one the drag moves.
            newOverlayEnd.GeoCoordinate = startCoord;

            overlays.Add(newOverlayStart);
            overlays.Add(newOverlayEnd);

            // Clearing first makes this new layer index 0, which updateDistance depends on.
            distanceMap.Layers.Clear();
            distanceMap.Layers.Add(overlays);

            // The line likewise becomes element 0, and its second point, index 1, is the one
            // updated while dragging.
            distanceMap.MapElements.Clear();
            var line = new MapPolyline();
            line.Path = new GeoCoordinateCollection();
            line.Path.Add(startCoord);
            line.Path.Add(startCoord);
            line.StrokeThickness = 6;
            // An opaque dark red.
            line.StrokeColor = Color.FromArgb(255, 166, 28, 28);

            distanceMap.MapElements.Add(line);
        }

        private void updateDistance(object sender, ManipulationDeltaEventArgs e)
        {
            // Cumulative translation is added to the fixed origin, so origin (100,200) with a
            // total drag of (30,-40) gives (130,160).
            Point updatedPoint = new Point(originPoint.X + e.CumulativeManipulation.Translation.X, originPoint.Y + e.CumulativeManipulation.Translation.Y);
            currentCoord = distanceMap.ConvertViewportPointToGeoCoordinate(updatedPoint);

            distanceMap.Layers[0][1].GeoCoordinate = currentCoord;

            // The distance is in meters.
            var distance = currentCoord.GetDistanceTo(startCoord);
            // Meters times 0.000621371 gives miles, so 250 m is about 0.155 mi, which falls under
            // the 0.2 cutoff and shows as 250 × 3.28084 ≈ "820 feet".
            var distanceInMiles = distance * 0.000621371;
            if (distanceInMiles < .2)
            {
                var distanceInFeet = distance * 3.28084;
                distanceText.Text = (string.Format("{0:N0}", distanceInFeet) + " feet");
            }
            else
            {
                // At 500 m the distance is about 0.31 mi, which shows as "0.3 miles" with one
                // decimal.
                distanceText.Text = string.Format("{0:N1}", distanceInMiles) + " miles";
            }

            ((MapPolyline)distanceMap.MapElements[0]).Path[1] = currentCoord;
        }

        private void finalizeDistance(object sender, ManipulationCompletedEventArgs e)
        {
        }

        private void StartDistanceCalc(object sender, GestureEventArgs e)
        {
            // Each tap flips the panel and sets the prompt that matches its new state.
            if (borderSpace.Visibility == Visibility.Visible)
            {
                distanceText.Text = "tap here to calculate distance";
                borderSpace.Visibility = Visibility.Collapsed;
            }
            else
            {
                borderSpace.Visibility = Visibility.Visible;
                distanceText.Text = "tap and drag the map";
            }
        }
    }
}

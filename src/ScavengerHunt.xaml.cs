/*
 * Lets the user check map icons to build an ordered list of waypoints and draws a walking or
 * driving route through them. Each check box carries its coordinate in its Tag; checking or
 * unchecking it edits the waypoint list and calls CreateRoute, and so do the walk and car
 * travel-mode handlers. CreateRoute issues a RouteQuery only when at least two points are
 * selected. routeQuery_QueryCompleted swaps the drawn route, or offers to switch to driving when
 * no route is found.
 */
using System;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Maps.Controls;
using System.Windows;
using System.Device.Location;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using Microsoft.Phone.Maps.Services;
using System.Collections.Generic;


namespace Mapping_Demo
{
    public partial class ScavengerHunt : PhoneApplicationPage
    {
        /// <summary>
        /// Starts true, so the first route is requested in walking mode.
        /// </summary>
        private bool isWalking = true;
        /// <summary>
        /// Entries are kept in the order their boxes were checked, and the route visits them in
        /// that order.
        /// </summary>
        private List<GeoCoordinate> wayPoints;
        /// <summary>
        /// Reused while idle and replaced by a fresh query when a request is still running.
        /// </summary>
        private RouteQuery routeQuery;
        /// <summary>
        /// Kept so the previously drawn route can be removed before the next one is added.
        /// </summary>
        private MapRoute currentMapRoute;

        public ScavengerHunt()
        {
            InitializeComponent();
            this.Loaded += ScavengerHunt_Loaded;
            // Starts empty, so no query runs until two icons are checked.
            wayPoints = new List<GeoCoordinate>();
        }


        private void ScavengerHunt_Loaded(object sender, RoutedEventArgs e)
        {
            // All nine icons go into this one layer, which is attached to the map after it is
            // filled.
            MapLayer newLayer = new MapLayer();

            AddCheckBoxToMap(newLayer, "/Assets/LocationIcons/LocationIcon1.png", 47.610213718421726, -122.33611106872559);
            AddCheckBoxToMap(newLayer, "/Assets/LocationIcons/LocationIcon2.png", 47.61553698503071, -122.31551170349121);
            AddCheckBoxToMap(newLayer, "/Assets/LocationIcons/LocationIcon3.png", 47.615421267605434, -122.28821754455566);
            AddCheckBoxToMap(newLayer, "/Assets/LocationIcons/LocationIcon4.png", 47.60060732292067, -122.33181953430176);
            AddCheckBoxToMap(newLayer, "/Assets/LocationIcons/LocationIcon5.png", 47.589088897105114, -122.22659111022949);
            AddCheckBoxToMap(newLayer, "/Assets/LocationIcons/LocationIcon6.png", 47.61588413576999, -122.20195770263672);
            AddCheckBoxToMap(newLayer, "/Assets/LocationIcons/LocationIcon7.png", 47.64179821384579, -122.13020324707031);
            AddCheckBoxToMap(newLayer, "/Assets/LocationIcons/LocationIcon8.png", 47.677871412038485, -122.30589866638184);
            AddCheckBoxToMap(newLayer, "/Assets/LocationIcons/LocationIcon9.png", 47.610503040314235, -122.34246253967285);

            scavangeMap.Layers.Add(newLayer);
        }

        /// <summary>
        /// Builds a single-choice icon on a shared group; the Loaded handler adds check boxes
        /// instead, so nothing calls this.
        /// </summary>
        private void AddRadioButtonToMap(MapLayer ml, string iconSource, double lat, double lon)
        {
            var imageURI = new Uri(iconSource, UriKind.Relative);
            ImageSource imageSource = new BitmapImage(imageURI);

            var image = new Image();
            image.Source = imageSource;
            image.Stretch = System.Windows.Media.Stretch.Fill;
            image.Height = 86;
            image.Width = 86;

            var radioButton = new RadioButton();
            radioButton.Content = image;
            radioButton.Style = Resources["IconRadioButtonStyle"] as System.Windows.Style;
            radioButton.GroupName = "scavange";
            var mlayerButton = new MapOverlay();
            mlayerButton.GeoCoordinate = new GeoCoordinate(lat, lon);

            mlayerButton.Content = radioButton;
            ml.Add(mlayerButton);
        }

        private void AddCheckBoxToMap(MapLayer ml, string iconSource, double lat, double lon)
        {
            var imageURI = new Uri(iconSource, UriKind.Relative);
            ImageSource imageSource = new BitmapImage(imageURI);

            var image = new Image();
            image.Source = imageSource;
            image.Stretch = System.Windows.Media.Stretch.Fill;
            image.Height = 86;
            image.Width = 86;

            var checkBox = new CheckBox();
            checkBox.Content = image;
            // The coordinate rides on the check box itself so the checked and unchecked handlers
            // can recover it from the sender alone.
            checkBox.Tag = new GeoCoordinate(lat, lon);
            // The `as` cast yields null when the resource is missing or is not a Style.
            checkBox.Style = Resources["IconCheckBoxStyle"] as System.Windows.Style;
            checkBox.Checked += cb_Checked;
            checkBox.Unchecked += cb_Unchecked;


            var mlayerButton = new MapOverlay();
            mlayerButton.GeoCoordinate = new GeoCoordinate(lat, lon);

            mlayerButton.Content = checkBox;
            ml.Add(mlayerButton);
        }

        private void cb_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            GeoCoordinate itemHit = (GeoCoordinate)cb.Tag;

            // Removal matches the same coordinate object that the check added from the Tag.
            if (wayPoints.Contains(itemHit))
                wayPoints.Remove(itemHit);

            // When this drops the list below two points, CreateRoute returns early and the last
            // drawn route stays on the map.
            CreateRoute();
        }

        private void cb_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            GeoCoordinate itemHit = (GeoCoordinate)cb.Tag;

            // A checked box is appended, so it becomes the route's final stop.
            wayPoints.Add(itemHit);
            CreateRoute();
        }

        private void SetTravelToWalk(object sender, RoutedEventArgs e)
        {
            // Changing mode re-queries at once so the drawn route matches the new mode.
            isWalking = true;
            CreateRoute();
        }

        private void SetTravelToCar(object sender, RoutedEventArgs e)
        {
            isWalking = false;
            CreateRoute();

        }
        private void CreateRoute()
        {
            // With zero or one waypoint there is nothing to route between, so no query is made.
            if (wayPoints != null && wayPoints.Count > 1)
            {
                // A query still running answers for an older selection, so it is unhooked and a
                // new one asks for the current waypoints.
                if (null == routeQuery || routeQuery.IsBusy)
                {
                    // On the first call routeQuery is still null, so there is no handler to
                    // detach.
                    if (null != routeQuery)
                        routeQuery.QueryCompleted -= routeQuery_QueryCompleted;
                    routeQuery = new RouteQuery();
                    routeQuery.QueryCompleted += routeQuery_QueryCompleted;
                }

                // Mode and waypoints are set only on an idle query.
                if (!routeQuery.IsBusy)
                {

                    if (isWalking)
                        routeQuery.TravelMode = TravelMode.Walking;
                    else
                        routeQuery.TravelMode = TravelMode.Driving;

                    // The route is built from the waypoint list as it stands at this point.
                    routeQuery.Waypoints = wayPoints;

                    routeQuery.QueryAsync();
                    // The bar is shown as indeterminate because the query reports no progress; the
                    // completion handler hides it again.
                    routeProgressBar.Visibility = Visibility.Visible;
                    routeProgressBar.IsIndeterminate = true;

                }
            }
        }



        private void routeQuery_QueryCompleted(object sender, QueryCompletedEventArgs<Route> e)
        {
            // The bar is hidden first so it clears on success and on every error path.
            routeProgressBar.Visibility = Visibility.Collapsed;
            routeProgressBar.IsIndeterminate = false;

            if (null == e.Error)
            {
                Route route = e.Result;

                // The old route is removed only after a new one has arrived, so a failed query
                // leaves the previous route visible.
                if (null != currentMapRoute)
                    scavangeMap.RemoveRoute(currentMapRoute);

                currentMapRoute = new MapRoute(route);
                scavangeMap.AddRoute(currentMapRoute);

                // The view is fitted to the new route's bounding box so every waypoint is on
                // screen.
                scavangeMap.SetView(currentMapRoute.Route.BoundingBox);
            }
            else if (e.Error.Message.Contains("0x80042322") || e.Error.Message.Contains("0x80042323") || e.Error.Message.Contains("0x80042327"))//the --no route found-- error messageboxes
            {
                MessageBoxResult result = MessageBox.Show("We couldn't find a good walk-able route. Would you like to map that route via car?", "Unwalkable Route", MessageBoxButton.OKCancel);

                if (result == MessageBoxResult.OK)
                {
                    // On OK the mode is switched to driving and the car button is checked to
                    // match. Cancel leaves the mode and the map unchanged.
                    isWalking = false;
                    carButton.IsChecked = true;
                }
            }
            else
            {
                // Any other error is reported with its message text, and the map is left as it
                // was.
                MessageBox.Show("We had an unanticipated error: \n " + e.Error.Message + " \n Don't panic.", "Unknown Error", MessageBoxButton.OK);
            }
        }
    }
}

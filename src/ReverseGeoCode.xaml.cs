/*
 * Each tap on the map drops a pin at the tapped point and starts a reverse geocode query for that
 * coordinate, while the page shows a busy message and an indeterminate progress bar. When the
 * query completes, the first returned address is formatted into the text block, or a message for a
 * cancelled, failed or empty query is shown instead, and the progress bar is hidden. A dictionary
 * built in the constructor turns full US state names into two-letter codes when the service gives
 * no state code. Pins pile up, because each tap adds a new layer and none are removed.
 */
using Microsoft.Phone.Controls;
using Microsoft.Phone.Maps.Services;
using Microsoft.Phone.Maps.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Device.Location;
using System.Windows.Input;


namespace Mapping_Demo
{
    public partial class ReverseGeoCode : PhoneApplicationPage
    {
        /// <summary>
        /// Holds the latest query, so the tap handler can unhook its completion handler before
        /// replacing it.
        /// </summary>
        private ReverseGeocodeQuery reverseGeocode;

        /// <summary>
        /// Maps a full state name to its two-letter code. It is read only when the returned
        /// StateCode is empty, and a key must match the returned State exactly, since the default
        /// comparer is case-sensitive.
        /// </summary>
        private Dictionary<string, string> StateCodes = new Dictionary<string, string>();

       
        public ReverseGeoCode()
        {
            InitializeComponent();
            // The Loaded handler is empty, so everything the page needs is set up here or on each
            // tap.
            this.Loaded += ReverseGeoCode_Loaded;


            // this is what we will use to set the state code from the SDK
            StateCodes.Add("Alabama", "AL");
            StateCodes.Add("Alaska", "AK");
            StateCodes.Add("Arizona", "AZ");
            StateCodes.Add("Arkansas", "AR");
            StateCodes.Add("California", "CA");
            StateCodes.Add("Colorado", "CO");
            StateCodes.Add("Connecticut", "CT");
            StateCodes.Add("Delaware", "DE");
            StateCodes.Add("District of Columbia", "DC");
            StateCodes.Add("Florida", "FL");
            StateCodes.Add("Georgia", "GA");
            // This key contains a special apostrophe character, so a State spelled without it
            // won't match and falls through to the full name.
            StateCodes.Add("Hawaiʻi", "HI");
            StateCodes.Add("Idaho", "ID");
            StateCodes.Add("Illinois", "IL");
            StateCodes.Add("Indiana", "IN");
            StateCodes.Add("Iowa", "IA");
            StateCodes.Add("Kansas", "KS");
            StateCodes.Add("Kentucky", "KY");
            StateCodes.Add("Louisiana", "LA");
            StateCodes.Add("Maine", "ME");
            StateCodes.Add("Maryland", "MD");
            StateCodes.Add("Massachusetts", "MA");
            StateCodes.Add("Michigan", "MI");
            StateCodes.Add("Minnesota", "MN");
            StateCodes.Add("Mississippi", "MS");
            StateCodes.Add("Missouri", "MO");
            StateCodes.Add("Montana", "MT");
            StateCodes.Add("Nebraska", "NE");
            StateCodes.Add("Nevada", "NV");
            StateCodes.Add("New Hampshire", "NH");
            StateCodes.Add("New Jersey", "NJ");
            StateCodes.Add("New Mexico", "NM");
            StateCodes.Add("New York", "NY");
            StateCodes.Add("North Carolina", "NC");
            StateCodes.Add("North Dakota", "ND");
            StateCodes.Add("Ohio", "OH");
            StateCodes.Add("Oklahoma", "OK");
            StateCodes.Add("Oregon", "OR");
            StateCodes.Add("Pennsylvania", "PA");
            StateCodes.Add("Rhode Island", "RI");
            StateCodes.Add("South Carolina", "SC");
            StateCodes.Add("South Dakota", "SD");
            StateCodes.Add("Tennessee", "TN");
            StateCodes.Add("Texas", "TX");
            StateCodes.Add("Utah", "UT");
            StateCodes.Add("Vermont", "VT");
            StateCodes.Add("Virginia", "VA");
            StateCodes.Add("Washington", "WA");
            StateCodes.Add("West Virginia", "WV");
            StateCodes.Add("Wisconsin", "WI");
            StateCodes.Add("Wyoming", "WY");
        }

        private void ReverseGeoCode_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        private void Map_Tap_1(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // get the point the user tapped and convert it to a geo coordinate
            Point tapPoint = e.GetPosition((UIElement)sender);
            // The tap position is taken relative to the element that raised the event and is then
            // converted through the map's viewport.
            GeoCoordinate sourceGeoCoordinate = reverseGeoCodeMap.ConvertViewportPointToGeoCoordinate(tapPoint);

            // create a empty layer
            MapLayer mapLayer = new MapLayer();

            // create a empty map overlay
            MapOverlay mapOverlay = new MapOverlay();

            // set content to a pushpin
            mapOverlay.Content = new DropPin();

            // set the geocoordinate to where the user tapped
            mapOverlay.GeoCoordinate = sourceGeoCoordinate;

            // add overlay  to layer
            mapLayer.Add(mapOverlay);

            // add layer to map
            reverseGeoCodeMap.Layers.Add(mapLayer);

            // turn on a progress bar
            revGeoCordText.Text = "finding location";
            RevGeoCordBar.Visibility = Visibility.Visible;
            // The bar animates until the completion handler collapses it.
            RevGeoCordBar.IsIndeterminate = true;

            // find the location with the Reverse Geocode Query
            // An earlier query still running is unhooked, so its reply can't replace a later tap's text.
            if (reverseGeocode != null)
                reverseGeocode.QueryCompleted -= reverseGeocode_QueryCompleted;
            reverseGeocode = new ReverseGeocodeQuery();
            // The query gets a new coordinate built from only the latitude and longitude of the
            // tapped point.
            reverseGeocode.GeoCoordinate = new GeoCoordinate(sourceGeoCoordinate.Latitude, sourceGeoCoordinate.Longitude);
            reverseGeocode.QueryCompleted += reverseGeocode_QueryCompleted;
            // This returns at once, and the result arrives later through QueryCompleted.
            reverseGeocode.QueryAsync();
        }
        
        // we got a response
        void reverseGeocode_QueryCompleted(object sender, QueryCompletedEventArgs<IList<MapLocation>> e)
        {
            // Checks run in order: cancelled, then error, then result. A null result changes no
            // text, so "finding location" stays while the bar is still hidden below.
            if (!e.Cancelled)
            {
                if (e.Error == null)
                {

                    if (e.Result != null)
                    {
                        if (e.Result.Count > 0)
                        {
                            // we found a location!
                            var addressInfo = e.Result[0].Information.Address;

                            // correct the state abbriviation just in case
                            string stateAbb = addressInfo.StateCode;
                            // For example, StateCode "" with State "Texas" gives "TX", while State
                            // "Ontario" gives "Ontario" unchanged.
                            if (stateAbb == "")
                            {
                                if (StateCodes.ContainsKey(addressInfo.State))
                                    stateAbb = StateCodes[addressInfo.State];
                                else
                                    stateAbb = addressInfo.State;
                            }

                            // assign each bit to a string
                            string street = addressInfo.HouseNumber + " " + addressInfo.Street;
                            // With empty city, state and postal code this is exactly ",  " (a
                            // comma and two spaces), which the check below detects.
                            string postal = addressInfo.City + ", " + stateAbb + " " + addressInfo.PostalCode;
                            // Street and postal lines each get a trailing newline, unless they are
                            // only the separators left by empty parts; then they are dropped. The
                            // country comes last with no newline.
                            string country = addressInfo.Country;

                            // add the text to the location box, and clear that nasty old error message
                            if (street != " ")
                                street += "\n";
                            else
                                street = "";
                            // Only the fully empty case is dropped. City "Austin", state "TX" and
                            // an empty postal code give "Austin, TX ", which is kept.
                            if (postal != ",  ")
                                postal += "\n";
                            else
                                postal = "";
                            // For example, this gives "12 Main St\nAustin, TX 78701\nUnited
                            // States".
                            revGeoCordText.Text = street + postal + country;
                        }
                        else
                        {
                            // no address at that location
                            revGeoCordText.Text = "no address found at that location";
                        }
                    }
                }
                else
                {
                    // The service's error text is shown as is, after the "Error: " prefix.
                    revGeoCordText.Text = "Error: " + e.Error.Message;
                }
            }
            else
            {
                revGeoCordText.Text = "operation was cancelled";
            }
            
            // turn off the progress bar
            RevGeoCordBar.Visibility = Visibility.Collapsed;
            // This runs on every path, so the bar is always hidden once a query completes.
            RevGeoCordBar.IsIndeterminate = false;
        }
    }
}

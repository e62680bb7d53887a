/*
 * Shows a destination address on a map next to the device's live position and draws a route
 * between the two. OnCreate loads the localized texts, starts a 30-second countdown behind a wait
 * dialog, adds the map fragment, starts location updates and geocodes the address from the intent
 * into locations. OnResume gets the map by its fragment tag and places the destination marker.
 * Each location fix redraws both markers and queues ShowRoute, which asks the Google Maps
 * directions web service for a route, draws it and fits the camera to the route's bounds.
 * updateCameraView sets found, which keeps the countdown from showing the location warning.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Locations;
using Android.Content.PM;
using Android.Support.V4.App;
using System.IO;
using System.Net;
using System.Xml;
using System.Globalization;
using Android.Views;
using Android.Util;
using Android.Widget;

namespace TalraFen
{
    [Activity(Label = "ContactNavigationActivity", ConfigurationChanges = ConfigChanges.ScreenSize)]
    public class ContactNavigationActivity : BaseFragmentActivity, ILocationListener
    {
        /// <summary>
        /// Taken from the fragment tagged "map" in OnResume. It may be null if the fragment has no
        /// map yet.
        /// </summary>
        private GoogleMap _map;
        private SupportMapFragment _mapFragment;

        /// <summary>
        /// Stays null when OnCreate finds no internet, because InitializeLocationManager is then
        /// never called.
        /// </summary>
        LocationManager _locationManager;
        /// <summary>
        /// The latest fix from OnLocationChanged. ShowRoute reads it on a pool thread as the
        /// route's origin.
        /// </summary>
        Location _currentLocation;

        /// <summary>
        /// These two default to false and are set only by InitializeLocationManager. OnResume
        /// therefore asks for no updates when that method never ran.
        /// </summary>
        bool gpsEnabled;
        bool networkEnabled;
        /// <summary>
        /// Set to true only in updateCameraView, after a route's bounds were applied. The timer
        /// reads it to decide whether to warn about location services.
        /// </summary>
        bool found;

        //To still remember about GPS turn off and be able to reinitialize map when it happens
        bool checkForGps = true;

        //Localized messages
        private string messAlert = ""; //Alert
        /// <summary>
        /// Each message stays empty unless ChangeLanguage matches the selected language.
        /// </summary>
        private string messInternet = ""; //Nessun accesso a Internet
        private string messerrorgoogleA = ""; //'Google play services' non è aggiornato. Si prega di aggiornare.
        private string messerrorgoogleI = ""; //'Google play services' non è installato. Si prega di installare.
        private string messmarker = ""; //Ci trovate qui!                
        private string messwait = ""; //Attendere (massimo 30 secondi)
        private string messlocation = ""; //Google maps ha bisogno di accedere alla tua posizione. Fare in modo che i servizi di localizzazione è attivata per favore.
        private string messmyloc = ""; //Tu sei qui
        private string messweloc = ""; //Noi siamo qui!  

        /// <summary>
        /// Read from the intent only when internet is available. Without internet it stays null,
        /// and SetupMapIfNeeded then takes its else branch and draws nothing.
        /// </summary>
        private string address;
        /// <summary>
        /// The geocoded destination: null for a null or empty address, empty when nothing matched
        /// or the geocoder threw, otherwise exactly one point. Every reader uses only index 0.
        /// </summary>
        List<LatLng> locations;
        /// <summary>
        /// The polyline currently on the map, kept so ShowRoute can remove it before it adds a new
        /// one.
        /// </summary>
        Polyline route;
        /// <summary>
        /// Its Elapsed handler runs on a thread-pool thread, not the UI thread.
        /// </summary>
        private System.Timers.Timer _timer;
        private int _countSeconds;
        ProgressDialog progressDialog1;



        /// <summary>
        /// Only "it" and "en" are handled. Any other language leaves every message as an empty
        /// string, so dialogs and marker titles show no text.
        /// </summary>
        private void ChangeLanguage()
        {
            try
            {
                if (global::TalraFen.Utils.selectedLanguage == "it")
                {
                    this.messAlert = "Attenzione!"; //Alert
                    this.messInternet = "Nessun accesso a internet"; //Nessun accesso a Internet
                    this.messerrorgoogleA = "'Google play services' non è aggiornato. Si prega di aggiornare."; //'Google play services' non è aggiornato. Si prega di aggiornare.
                    this.messerrorgoogleI = "'Google play services' non è installato. Si prega di installare."; //'Google play services' non è installato. Si prega di installare.
                    this.messmarker = "Ci trovate qui!"; //Ci trovate qui!
                    this.messwait = "Attendere (massimo 30 secondi)"; //Attendere (massimo 30 secondi)
                    this.messlocation = "Google maps ha bisogno di accedere alla tua posizione. Fare in modo che i servizi di localizzazione è attivata per favore."; //Google maps ha bisogno di accedere alla tua posizione. Fare in modo che i servizi di localizzazione è attivata per favore.
                    this.messmyloc = "Tu sei qui"; //Tu sei qui
                    this.messweloc = "Noi siamo qui!"; //Noi siamo qui!
                }
                else if (global::TalraFen.Utils.selectedLanguage == "en")
                {
                    this.messAlert = "Warning!"; //Alert
                    this.messInternet = "No access to internet"; //Nessun accesso a internet
                    this.messerrorgoogleA = "'Google play services' is not upgrade. Please upgrade. "; //'Google play services' non è aggiornato. Si prega di aggiornare.
                    this.messerrorgoogleI = "'Google play services' is not installed. Please install. "; //'Google play services' non è installato. Si prega di installare.
                    this.messmarker = "We are here!"; //Ci trovate qui!
                    this.messwait = "Wait (maximum 30 seconds)"; //Attendere (massimo 30 secondi)
                    this.messlocation = "Google maps needs to access your location. Make sure that the location services is turned on, please."; //Google maps ha bisogno di accedere alla tua posizione. Fare in modo che i servizi di localizzazione è attivata per favore.
                    this.messmyloc = "You are here"; //Tu sei qui
                    this.messweloc = "We are here"; //Noi siamo qui!
                }
            }
            catch (Exception e)
            {
                global::TalraFen.Utils.writeToDeviceLog(e);
            }
        }

        /**
         * What happens when activity starts
         */
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The layout must hold the map_container view, because InitMap puts the map fragment
            // into it.
            this.SetContentView(Resource.Layout.ContactNavigationPage);
            try
            {
                this.ChangeLanguage();

                // With no internet, no timer, dialog, map, location manager or geocoding is set
                // up. Only the warning is shown.
                if (Utils.testForInternet())
                {
                    this.address = this.Intent.GetStringExtra("address");
                    _timer = new System.Timers.Timer();
                    // With a 1000 ms interval and a count of 30, the dialog is dismissed at the
                    // 30th tick, about 30 seconds after start.
                    _timer.Interval = 1000;
                    _timer.Elapsed += OnTimedEvent;

                    //Check GPS for 30s
                    _countSeconds = 30;
                    // The dialog is shown after the timer is enabled, so the countdown covers the
                    // whole wait.
                    _timer.Enabled = true;

                    //Progress Dialog that you should establish GPS connection
                    progressDialog1 = ProgressDialog.Show(this, "", this.messwait, false);

                    //Init map
                    this.InitMap();

                    //Init location manager
                    this.InitializeLocationManager();

                    // errMsg is overwritten by the out parameter and is not read afterwards.
                    string errMsg = "Error";
                    // Geocoding runs here, synchronously, before OnResume. SetupMapIfNeeded and
                    // OnLocationChanged read the resulting locations.
                    locations = this.getCoordinatesFromLocationName(this.address, out errMsg);

                }
                else
                {
                    //Display No internet Access! Notification
                    Utils.displayMessage(this.messAlert, this.messInternet, this);
                }
            }
            catch (Exception e)
            {
                //write the Stack trace error into the file
                Utils.writeToDeviceLog(e);
            }
        }

        //Timer
        private void OnTimedEvent(System.Object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                //Count down the seconds
                _countSeconds--;
                // Counts 30, 29, … 1, 0. The block runs only when the count reaches exactly 0, and
                // then the timer stops, so it runs once.
                if (_countSeconds == 0)
                {
                    //Destroy Dialog
                    progressDialog1.Dismiss();

                    // found is true only after a route was drawn and its bounds applied. Otherwise
                    // the user is asked to turn on location services.
                    if (!found)
                    {
                        // The handler runs on a timer thread, so the dialog is posted to the UI
                        // thread.
                        this.RunOnUiThread(() => { Utils.displayMessage(this.messAlert, this.messlocation, this); });
                    }

                    _timer.Stop();

                }
            }
            catch
            {
            }
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);


            try
            {
                // Only the message texts are reloaded. The address, the locations and the map are
                // left as they were.
                ChangeLanguage();

            }
            catch (Exception e)
            {
                //write the Stack trace error into the file
                Utils.writeToDeviceLog(e);
            }
        }


        //Init map
        private void InitMap()
        {
            try
            {
                // Only the three cases good, notinstalled and anything else are told apart.
                // Anything that is neither good nor notinstalled is shown as needing an upgrade.
                Utils.GooglePlayServicesEnum googlePlayems = Utils.getGooglePlayServicesStatus();

                //If Google Play services are good start the GoogleMap Service
                if (googlePlayems == Utils.GooglePlayServicesEnum.good)
                {
                    // Normal map type with zoom controls and compass turned on.
                    GoogleMapOptions mapOptions = new GoogleMapOptions().InvokeMapType(GoogleMap.MapTypeNormal).InvokeZoomControlsEnabled(true).InvokeCompassEnabled(true);

                    Android.Support.V4.App.FragmentTransaction fragTx = this.SupportFragmentManager.BeginTransaction();
                    SupportMapFragment mapFragment = SupportMapFragment.NewInstance(mapOptions);
                    // Replace, not Add, so there is at most one fragment in the container. The
                    // "map" tag is the one OnResume uses to find it.
                    fragTx.Replace(Resource.Id.map_container, mapFragment, "map");
                    fragTx.Commit();

                    // Cleared only when the map fragment was added.
                    checkForGps = false;
                }
                else if (googlePlayems != Utils.GooglePlayServicesEnum.notinstalled)
                {
                    //It needs to be upgraded
                    AlertDialog alertDialog = new AlertDialog.Builder(this).Create();
                    alertDialog.SetTitle(this.messAlert);
                    alertDialog.SetMessage(this.messerrorgoogleA);
                    alertDialog.SetButton("OK", (sender1, e1) => { alertDialog.Dismiss(); });
                    alertDialog.Show();
                }
                else
                {
                    //It is either missing or not installed
                    AlertDialog alertDialog = new AlertDialog.Builder(this).Create();
                    alertDialog.SetTitle(this.messAlert);
                    alertDialog.SetMessage(this.messerrorgoogleI);
                    alertDialog.SetButton("OK", (sender1, e1) => { alertDialog.Dismiss(); });
                    alertDialog.Show();
                }
            }
            catch (Exception e)
            {
                //write the Stack trace error into the file
                Utils.writeToDeviceLog(e);
            }

        }

        //Resume
        protected override void OnResume()
        {
            base.OnResume();

            //For GPS navigation
            if (gpsEnabled)
            {
                // OnPause removes all updates for this listener, so each resume registers again
                // for whichever providers were enabled at start.
                _locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0, this);
            }

            if (networkEnabled)
            {
                _locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, 0, 0, this);
            }

            try
            {
                //Initialize the map variable
                var mf = (SupportMapFragment)SupportFragmentManager.FindFragmentByTag("map");
                // Reads the map synchronously from the fragment. The shown code does not set _map
                // anywhere else.
                _map = mf.Map;

                if (_map == null)
                {
                    // Only logs. SetupMapIfNeeded and its callbacks check _map for null before
                    // they draw.
                    System.Console.WriteLine("The _map cannot be null!");
                }

                // Establish the map origin to the Home address.
                SetupMapIfNeeded();
            }
            catch (Exception)
            {
            }

        }

        //Pause
        protected override void OnPause()
        {
            base.OnPause();

            // The manager is null when OnCreate found no internet, so the null check prevents a
            // crash on pause.
            if (_locationManager != null)
            {
                _locationManager.RemoveUpdates(this);
            }
        }

        /**
         * To see if GPS is on or off
         */
        private void InitializeLocationManager()
        {
            // Both provider states are read once here. OnResume reuses these flags and does not
            // read them again.
            _locationManager = (LocationManager)GetSystemService(LocationService);

            try
            {
                // Each provider check has its own try, so if one fails its flag stays false and
                // the other provider is still checked.
                gpsEnabled = _locationManager.IsProviderEnabled(LocationManager.GpsProvider);
            }
            catch (Exception)
            {
            }

            try
            {
                networkEnabled = _locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
            }
            catch (Exception)
            {
            }

            if (gpsEnabled)
            {
                // A minimum time and distance of 0 ask for every update the provider delivers, and
                // each update redraws the map and requests a route.
                _locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0, this);
            }

            if (networkEnabled)
            {
                _locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, 0, 0, this);
            }
        }

        /**
         * Get coordinates
         */
        private List<LatLng> getCoordinatesFromLocationName(string addressName, out string errMsg)
        {
            // The returned list has at most one point, because the geocoder is asked for a single
            // result.
            List<LatLng> locations = new List<LatLng>();
            errMsg = "";

            try
            {
                //keep the null check and the good result check
                //this turns address into location thanks to Google API                
                if (string.IsNullOrEmpty(addressName))
                {
                    // Returns null here and not an empty list, so callers must check for both null
                    // and empty.
                    return null;
                }

                Geocoder geocoderService = new Geocoder(this);
                // GetFromLocationName does blocking work, and OnCreate calls this on the UI
                // thread.
                Address locationAddress = geocoderService.GetFromLocationName(addressName, 1).FirstOrDefault(); // the results from Geocoder
                if (locationAddress != null)
                {
                    LatLng location = new LatLng(locationAddress.Latitude, locationAddress.Longitude);

                    locations.Add(location);
                }


            }
            catch (Exception exp)
            {
                Utils.writeToDeviceLog(exp);

                // The error is only appended to errMsg. The empty list is still returned.
                errMsg += "Location could not be found!";
            }

            return locations;
        }

        private void SetupMapIfNeeded()
        {
            // Queued on the pool, but every map change is posted back to the UI thread, because
            // the map may only be touched there.
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    // The literal "No Data" and the empty string both clear the map and show a
                    // toast. A null address skips this and falls to the else branch, where the
                    // null locations list draws nothing.
                    if (address == "No Data" || address == "")
                    {
                        this.RunOnUiThread(() =>
                        {
                            if (_map != null)
                            {
                                _map.Clear();
                            }

                            Toast.MakeText(this, "No Data", ToastLength.Long).Show();
                        });
                    }
                    else
                    {


                        this.RunOnUiThread(() =>
                        {
                            // The checks for null and empty cover the two cases in which
                            // getCoordinatesFromLocationName gives no point.
                            if (locations != null && locations.Count > 0)
                            {
                                LatLng position = locations[0];

                                if (_map != null)
                                {
                                    // Clears earlier markers and any drawn route before the
                                    // destination marker is added.
                                    _map.Clear();

                                    MarkerOptions marker = new MarkerOptions();
                                    marker.SetPosition(position);
                                    marker.SetTitle(messweloc);
                                    marker.Draggable(true);
                                    _map.AddMarker(marker);

                                    //Move camera
                                    CameraUpdate cameraView = CameraUpdateFactory.NewLatLngZoom(position, 14.5f);
                                    // Centers on the destination at zoom 14.5. updateCameraView
                                    // replaces this view later, once a route arrives.
                                    _map.MoveCamera(cameraView);
                                }
                            }
                        });
                    }
                }
                catch (Exception e)
                {
                    //write the Stack trace error into the file
                    Utils.writeToDeviceLog(e);
                }
            });
        }


        // Navigation to location
        public void OnLocationChanged(Location location)
        {
            // Any exception, for example on an empty locations list, is swallowed, and that fix is
            // dropped.
            try
            {

                _currentLocation = location;

                if (_currentLocation == null)
                {
                    System.Console.WriteLine("Unable to determine your location.");
                }
                else
                {
                    // Each fix clears the whole map, including the polyline in route, then draws
                    // both markers again.
                    _map.Clear();

                    using (MarkerOptions markerCurLoc = new MarkerOptions())
                    {
                        markerCurLoc.SetPosition(new LatLng(_currentLocation.Latitude, _currentLocation.Longitude));
                        markerCurLoc.SetTitle(messmyloc);
                        markerCurLoc.Draggable(true);
                        // The current position gets a hue of 120 degrees, which is green, so it
                        // stands apart from the destination's default marker.
                        markerCurLoc.InvokeIcon(BitmapDescriptorFactory.DefaultMarker(120));
                        _map.AddMarker(markerCurLoc);
                    }

                    using (MarkerOptions markerPoint = new MarkerOptions())
                    {
                        // Assumes geocoding found the destination. If it did not, the index throws
                        // and the empty catch ends this call.
                        markerPoint.SetPosition(locations[0]);
                        markerPoint.SetTitle(messweloc);
                        markerPoint.Draggable(true);
                        _map.AddMarker(markerPoint);
                    }

                    // ShowRoute does a blocking HTTP call, so it runs on the pool and not in this
                    // callback.
                    ThreadPool.QueueUserWorkItem(x => ShowRoute());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// These three members are required by ILocationListener and do nothing. Turning a provider
        /// on or off while the page is open does not change the flags set at start.
        /// </summary>
        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }




        //Show Route between 2 points
        private void ShowRoute()
        {
            // Every failure, such as a network error, missing XML elements or no current location,
            // ends in the empty outer catch with no message.
            try
            {
                // ToString uses the current culture, which may write the decimal separator as a
                // comma, for example 45,4642. Replacing it gives 45.4642, the form the URL needs.
                string myLat = _currentLocation.Latitude.ToString().Replace(",", ".");
                string myLon = _currentLocation.Longitude.ToString().Replace(",", ".");
                string lat = locations[0].Latitude.ToString().Replace(",", ".");
                string lon = locations[0].Longitude.ToString().Replace(",", ".");

                // Builds a GET request for the XML directions between the current fix and the
                // destination, asking for no alternative routes.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create("http://maps.googleapis.com/maps/api/directions/xml?origin=" + myLat + "," + myLon + "&destination=" + lat + "," + lon + "&sensor=true&alternatives=false");
                httpWebRequest.ContentType = "text/xml";
                httpWebRequest.Method = "GET";

                //deal with response
                using (HttpWebResponse httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                {
                    // Any status other than 200 shows a message and stops before the body is read.
                    if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    {
                        string statusMsg = "Server returned status code:" + httpWebResponse.StatusCode;
                        this.RunOnUiThread(() => { Utils.displayMessage("Error fetching data", statusMsg, this); });

                        return;
                    }

                    using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                    {
                        string strResponse = streamReader.ReadToEnd();
                        if (string.IsNullOrEmpty(strResponse))
                        {
                            this.RunOnUiThread(() => { Utils.displayError("Response is empty:", this); });

                            return;
                        }

                        XmlDocument xmlResponse = new XmlDocument();
                        // With no resolver, external DTDs and entities in the response are not
                        // fetched while it is parsed.
                        xmlResponse.XmlResolver = null;
                        xmlResponse.LoadXml(strResponse);
                        // The first status element must read "ok", in any case. Any other value,
                        // such as a route not being found, shows an error and stops.
                        if (!xmlResponse.GetElementsByTagName("status")[0].InnerText.ToLower().Equals("ok"))
                        {
                            this.RunOnUiThread(() => { Utils.displayError("Route could not be found", this); });

                            return;
                        }

                        // Takes the text of the first child of the first route's overview_polyline
                        // and passes it to Utils.DecodePolylinePoints. The points are made into an
                        // array here, off the UI thread.
                        var decodedPoints = Utils.DecodePolylinePoints(xmlResponse.GetElementsByTagName("route")[0].SelectSingleNode("./overview_polyline").FirstChild.InnerText).ToArray();

                        // The first bounds element is kept as a node and handed to
                        // updateCameraView on the UI thread.
                        XmlNode boundsNode = xmlResponse.GetElementsByTagName("bounds")[0];

                        this.RunOnUiThread(() =>
                        {
                            try
                            {
                                //Remove existing route
                                if (route != null)
                                {
                                    // Takes the previous line off the map so that routes do not
                                    // pile up from repeated fixes.
                                    route.Remove();
                                }

                                using (PolylineOptions routeOptions = new PolylineOptions().InvokeColor(Android.Graphics.Color.Red).InvokeWidth(2))
                                {
                                    routeOptions.Add(decodedPoints);
                                    route = _map.AddPolyline(routeOptions);
                                }

                                //Update Camera view
                                this.updateCameraView(boundsNode);
                            }
                            catch
                            {
                            }
                        });
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Relies on the element order in bounds: the first child is northeast and the last is
        /// southwest, and in each the first child is the latitude and the last is the longitude.
        /// </summary>
        private void updateCameraView(XmlNode boundsNode)
        {
            try
            {
                XmlNode northeastNode = boundsNode.FirstChild;
                XmlNode northeastLatitudeNode = northeastNode.FirstChild;
                XmlNode northeastLongitudeNode = northeastNode.LastChild;

                XmlNode southwestNode = boundsNode.LastChild;
                XmlNode southwestLatitudeNode = southwestNode.FirstChild;
                XmlNode southwestLongitudeNode = southwestNode.LastChild;

                double dNorthLat, dNorthLon, dSouthLat, dSouthLon;
                // The invariant culture parses "45.4642" as 45.4642 whatever the device locale. If
                // a parse fails, its value stays 0.
                double.TryParse(northeastLatitudeNode.InnerText, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out dNorthLat);
                double.TryParse(northeastLongitudeNode.InnerText, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out dNorthLon);
                double.TryParse(southwestLatitudeNode.InnerText, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out dSouthLat);
                double.TryParse(southwestLongitudeNode.InnerText, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out dSouthLon);

                LatLng northeastLatLng = new LatLng(dNorthLat, dNorthLon);
                LatLng southwestLatLng = new LatLng(dSouthLat, dSouthLon);
                LatLngBounds latLngBounds = new LatLngBounds(northeastLatLng, southwestLatLng);

                Display display = WindowManager.DefaultDisplay;
                float width = display.Width;
                // The height left under the status bar. For example, a 1080×1920 display with a
                // 72-pixel status bar gives 1080×1848.
                float height = display.Height - this.getStatusBarHeight();

                // Set before the camera moves, so the pending countdown will not warn even if the
                // move below throws.
                found = true;

                //Destroy Dialog                
                progressDialog1.Dismiss();


                // Fits the bounds inside the given width and height, with 20 pixels of padding on
                // each side.
                using (CameraUpdate cameraView = CameraUpdateFactory.NewLatLngBounds(latLngBounds, (int)width, (int)height, 20))
                {
                    _map.MoveCamera(cameraView);
                }

            }
            catch (Exception exp)
            {
                // Unlike the other handlers, this one shows the message and stack trace to the
                // user.
                Utils.displayError(exp.Message + "   ---   " + exp.StackTrace, this);
            }
        }

        private int getStatusBarHeight()
        {
            int result = 0;
            // Looks up the platform's status_bar_height dimension. An id of 0 means it was not
            // found, and the method then returns 0, so the full display height is used.
            int resourceId = this.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                result = this.Resources.GetDimensionPixelSize(resourceId);
            }

            return result;
        }

    }
}

/*
 * Shows a Google map with a marker at the device position, and when opened from a notification,
 * posts a read timestamp for that notification to the server. LocationGetter turns the
 * callback-based LocationResolver into a blocking call. It runs the resolver on a worker thread
 * with its own looper and waits on a static AutoResetEvent until a result arrives or the wait
 * times out. LocationResolver asks the GPS and network providers for one update each and races
 * them against a Java timer. Whichever fires first removes both listeners and reports through
 * LocationResult.gotLocation, passing null on timeout. The resolver's state is static, so each
 * call overwrites what earlier listeners and timeouts read.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Util;
using Android.Widget;
using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Support.V4.App;
using JObject = Newtonsoft.Json.Linq.JObject;

namespace TalraFen
{
    /// <summary>
    /// Screen that loads RequestMapLayout, sets its top-bar title from the "title" extra, and marks
    /// the device position on the map fragment that InitMap adds.
    /// </summary>
    [Activity(Label = "RequestMapActivity")]
    public class RequestMapActivity : BaseFragmentActivity
    {
        /// <summary>
        /// Filled in OnResume from the fragment tagged "map". It stays null until then, and
        /// SetupMapIfNeeded draws only when it is set.
        /// </summary>
        private GoogleMap _map;
        private SupportMapFragment _mapFragment;
        private AlertDialog alertDialog;
        private string title;
        private TextView topBarTxtTitle;
        private bool checkForGps = true;

        /// <summary>
        /// Builds the map only when Utils.testForInternet passes. Otherwise the warning is shown
        /// and no map fragment exists, yet the title is still set. Exceptions are logged rather
        /// than rethrown, so the screen stays open even if the layout or title lookup fails.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            try
            {
                SetContentView(Resource.Layout.RequestMapLayout);

                // Find the title view and insert title
                topBarTxtTitle = FindViewById<TextView>(Resource.Id.topBarTxtTitle);

                try
                {
                    if (Utils.testForInternet())
                    {
                        InitMap();
                    }
                    else
                    {
                        if (Utils.selectedLanguage == "it")
                            Utils.displayMessage("Attenzione!", "Nessun accesso a internet", this);
                        else if (Utils.selectedLanguage == "en")
                            Utils.displayMessage("Attenzione!", "Nessun accesso a internet", this);
                    }

                    // A missing "title" extra yields null here.
                    title = Intent.GetStringExtra("title");

                    // Insert title
                    topBarTxtTitle.Text = title;
                }
                catch (Exception e)
                {
                    Utils.writeToDeviceLog(e);
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Runs after OnCreate and again on every return to the screen, so both the notification
        /// request and the marker refresh repeat on each resume while the intent keeps its extras.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                bool fromNotification = Intent.GetBooleanExtra("fromNotification", false);
                if (fromNotification)
                {
                    var notificationId = Intent.GetStringExtra("notificationId");
                    // Local time formatted with the invariant culture in 24-hour year-month-day
                    // hour:minute:second form, so the server receives the same layout on any
                    // device locale.
                    string todaysDateStr = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

                    // The notification id is appended directly to the base URL. The request runs
                    // synchronously on the thread calling OnResume, and any network failure throws
                    // into the catch below.
                    HttpWebRequest requestDate = (HttpWebRequest)WebRequest.Create(Consts.API_POST_NOTIFICATION_URL + notificationId);
                    requestDate.ContentType = "application/json";
                    requestDate.Method = "POST";
                    using (var streamWriter = new StreamWriter(requestDate.GetRequestStream()))
                    {
                        // A one-field JSON object holding dateRead, built by string concatenation.
                        String json = "{\"dateRead\":\"" + todaysDateStr + "\"}";
                        streamWriter.Write(json);
                        streamWriter.Flush();
                        // Closing the writer also closes the request stream, which completes the
                        // body before GetResponse sends the request. The later Dispose from the
                        // using block has nothing left to do.
                        streamWriter.Close();

                        var httpResponse = (HttpWebResponse)requestDate.GetResponse();
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            var result = streamReader.ReadToEnd();
                            var msg = JObject.Parse(result);
                            // A reply is logged only when it has a "success" property, whose value
                            // is written as text under the "PushSharp-GCM" tag.
                            if (msg != null && msg["success"] != null)
                            {
                                Log.Info("PushSharp-GCM", msg["success"] + "");
                            }
                        }
                    }
                }

                // Looks up the fragment by the "map" tag that InitMap assigned. If no fragment has
                // that tag, mapFragment is null, the next line throws, and the catch skips
                // SetupMapIfNeeded.
                var mapFragment = (SupportMapFragment)SupportFragmentManager.FindFragmentByTag("map");
                _map = mapFragment.Map;

                // A null map only writes a console line. SetupMapIfNeeded still runs and skips the
                // drawing.
                if (_map == null)
                {
                    System.Console.WriteLine("The _map cannot be null!");
                }
                SetupMapIfNeeded();

            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Adds the map fragment only when Utils reports Google Play Services as good. The old and
        /// missing states each show a dismissable alert, in Italian, asking the user to update or
        /// install, and no map is created.
        /// </summary>
        private void InitMap()
        {
            try
            {
                Utils.GooglePlayServicesEnum checkGooglePlayservices = Utils.getGooglePlayServicesStatus();
                if (checkGooglePlayservices == Utils.GooglePlayServicesEnum.good)
                {
                    //instantiate the google maps options class adding to it the desired parameters
                    GoogleMapOptions googleMapOptions = new GoogleMapOptions();
                    // Normal map type with zoom buttons and a compass.
                    googleMapOptions.InvokeMapType(GoogleMap.MapTypeNormal)
                            .InvokeZoomControlsEnabled(true)
                            .InvokeCompassEnabled(true);

                    //create the fragment transaction and set the google maps options
                    Android.Support.V4.App.FragmentTransaction fragTx = SupportFragmentManager.BeginTransaction();
                    SupportMapFragment mapFragment = SupportMapFragment.NewInstance(googleMapOptions);
                    // Replace puts the new fragment into the container with id map, removing any
                    // fragment already there. The "map" tag is what OnResume searches for.
                    fragTx.Replace(Resource.Id.map, mapFragment, "map");
                    // Commit schedules the transaction on the main thread rather than running it
                    // at once.
                    fragTx.Commit();

                    checkForGps = false;
                }
                else if (checkGooglePlayservices == Utils.GooglePlayServicesEnum.old)
                {
                    alertDialog = new AlertDialog.Builder(this).Create();
                    alertDialog.SetTitle("Alert");
                    alertDialog.SetMessage("'Google play services' non è aggiornato. Si prega di aggiornare.");

                    alertDialog.SetButton("OK", (sender1, e1) =>
                    {
                        alertDialog.Dismiss();
                    });

                    alertDialog.Show();
                }
                else
                {
                    alertDialog = new AlertDialog.Builder(this).Create();
                    alertDialog.SetTitle("Alert");
                    alertDialog.SetMessage("'Google play services' non è installato. Si prega di installare.");

                    alertDialog.SetButton("OK", (sender1, e1) =>
                    {
                        alertDialog.Dismiss();
                    });

                    alertDialog.Show();
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Asks Utils.requestNewLocation for a fix. When a map exists, it replaces everything on
        /// the map with one draggable "My Location" marker and jumps the camera there.
        /// </summary>
        private void SetupMapIfNeeded()
        {
            try
            {
                string error = "Error ";

                // If the returned object or its Location is null, this or the next line throws,
                // and the catch logs it.
                Location location = Utils.requestNewLocation(this).Location;
                LatLng latLong = new LatLng(location.Latitude, location.Longitude);

                if (latLong != null)
                {
                    if (_map != null)
                    {
                        // Clearing removes the marker from an earlier resume, so only the current
                        // position is marked.
                        _map.Clear();
                        MarkerOptions marker = new MarkerOptions();

                        marker.SetPosition(latLong);
                        marker.SetTitle("My Location");
                        marker.Draggable(true);
                        _map.AddMarker(marker);

                        // Zoom 7.5 lies between levels 7 and 8. MoveCamera jumps there without
                        // animation.
                        CameraUpdate center = CameraUpdateFactory.NewLatLngZoom(latLong, 7.5f);
                        _map.MoveCamera(center);
                    }
                }
                else
                {
                    alertDialog = new AlertDialog.Builder(this).Create();
                    alertDialog.SetTitle("Error");
                    alertDialog.SetMessage(error);

                    alertDialog.SetButton("OK", (sender1, e1) =>
                    {
                        alertDialog.Dismiss();
                    });

                    alertDialog.Show();
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }
    }

    /// <summary>
    /// Blocking wrapper around LocationResolver. getLocation starts a worker thread that runs the
    /// resolver, and the caller waits on the shared AutoResetEvent, which MyLocationResult signals.
    /// </summary>
    public class LocationGetter
    {
        private class MyJavaObject : Java.Lang.Object
        {
        }

        private Context context;
        /// <summary>
        /// Static, so every instance shares it, and it keeps the last reported value between calls.
        /// A timeout stores null here.
        /// </summary>
        private static LocationInfo theLocation = null;
        /// <summary>
        /// Starts unsignaled. Each Set releases one waiting thread and then resets itself.
        /// </summary>
        private static AutoResetEvent autoReset = new AutoResetEvent(false);
        private MyLocationResult locationResult = new MyLocationResult();

        /**
         * Constructor
         * @param context The context of the application. May not be null
         * @throws java.lang.IllegalArgumentException if context == null
         */
        public LocationGetter(Context context)
        {
            if (context == null)
            {
                throw new Java.Lang.IllegalArgumentException("context == null");
            }
            this.context = context;
        }

        /**
         * Starts the process for getting the location.
         * @param maxWaitingTime The maximum time to wait for receiving a location.
         * @param updateTimeout The time in milliseconds indicating how long the LocationResolver
         *    should keep the connection to the location systems open. After the timeout
         *    expires the connections will be closed.
         * @return the last LocationInfo that was received.
         */
        public LocationInfo getLocation(int maxWaitingTime, int updateTimeout)
        {
            object syncObject = new object();
            lock (syncObject)
            {
                try {

                    // Copied into a local that the lambda captures for the new thread.
                    int updateTimeoutPar = updateTimeout;
                    Thread th = new Thread(new ThreadStart(() => threadMethod(updateTimeoutPar)));
                    th.Start();

                    // Wait until the location is retrieved
                    autoReset.WaitOne(maxWaitingTime);
                } catch (Java.Lang.InterruptedException ex) {
                    System.Console.WriteLine(ex.Message + "  --  " + ex.StackTrace);
                }
                // The wait above ends after maxWaitingTime ms even without a signal, and its
                // result is not checked. This therefore returns whatever theLocation holds: the
                // new fix, null after a resolver timeout, or a value left by an earlier call. For
                // example, maxWaitingTime 5000 with updateTimeout 10000 returns after 5 s while
                // the worker keeps listening.
                return theLocation;
            }
        }

        /// <summary>
        /// Runs on the worker thread. Looper.Prepare must come before prepare(), so the timeout
        /// Handler and the single-update listeners bind to this thread's looper. Loop then blocks,
        /// delivering their callbacks until gotLocation quits it.
        /// </summary>
        private void threadMethod(int updateTimeoutPar)
        {
            // Prepare the thread for message looping
            Android.OS.Looper.Prepare();

            // Get the location
            LocationResolver locationResolver = new LocationResolver();
            locationResolver.prepare();
            // False means neither provider is enabled. The thread then ends without looping and
            // nothing signals, so getLocation waits its full maxWaitingTime.
            if (!locationResolver.getLocation(context, locationResult, updateTimeoutPar))
            {
                return;
            }

            // Let the thread loop for messages
            Android.OS.Looper.Loop();

        }

        class MyLocationResult : LocationResolver.LocationResult
        {
            /// <summary>
            /// Receives either a fix or null on timeout. It runs on the worker's looper thread, so
            /// MyLooper here is that thread's looper, and Quit lets Loop return.
            /// </summary>
            public override void gotLocation(LocationInfo location)
            {
                object syncObject = new object();
                lock (syncObject)
                {
                    // Save the location
                    LocationGetter.theLocation = location;

                    // Tell the waiting thread that we have a location
                    autoReset.Set();

                    // Stop the looper thread. This will cause the thread to terminate.
                    Android.OS.Looper.MyLooper().Quit();
                }
            }
        }
    }

    /// <summary>
    /// Requests one update each from the GPS and network providers and schedules a timer. The first
    /// listener callback or the timer ends the attempt by removing both listeners and reporting
    /// through LocationResult.
    /// </summary>
    public class LocationResolver
    {
        private Callback locationTimeoutCallback = new Callback();
        static Java.Util.Timer timer;
        static LocationManager locationManager;
        static LocationResult locationResult;
        static Handler locationTimeoutHandler;

        /// <summary>
        /// Runs on the looper thread of the handler built in prepare(). Returning true marks the
        /// message as handled.
        /// </summary>
        public class Callback : Java.Lang.Object, Handler.ICallback
        {
            public bool HandleMessage(Message msg)
            {
                locationTimeoutFunc();
                return true;
            }

            private void locationTimeoutFunc()
            {
                locationManager.RemoveUpdates(locationListenerGps);
                locationManager.RemoveUpdates(locationListenerNetwork);

                Android.Locations.GpsStatus gpsStatus = locationManager.GetGpsStatus(null);

                // Null tells the LocationResult that no fix arrived before the timeout.
                locationResult.gotLocation(null);
            }
        }

        /// <summary>
        /// Runs on the Java timer's own thread, so it only posts an empty message. The listener
        /// cleanup is left to Callback on the looper thread.
        /// </summary>
        class GetLastLocationTask : Java.Util.TimerTask
        {
            public override void Run()
            {
                locationTimeoutHandler.SendEmptyMessage(0);
            }
        }

        static bool gpsEnabled = false;
        static bool networkEnabled = false;

        public static LocationListenerGps locationListenerGps = new LocationListenerGps();
        public static LocationListenerNetwork locationListenerNetwork = new LocationListenerNetwork();

        /// <summary>
        /// Must run on a thread that has already called Looper.Prepare, since the Handler binds to
        /// that thread's looper. Call it before getLocation so the timeout has a handler.
        /// </summary>
        public void prepare()
        {
            locationTimeoutHandler = new Handler(locationTimeoutCallback);
        }

        /// <summary>
        /// Returns false without starting anything when both providers are off or both checks fail.
        /// For example, with GPS off and network on, only the network update is requested and the
        /// timer is still scheduled for maxMillisToWait ms.
        /// </summary>
        public bool getLocation(Context context, LocationResult result, int maxMillisToWait)
        {
            lock (this)
            {
                locationResult = result;
                // The LocationManager is fetched once from the first context given and reused on
                // later calls.
                if (locationManager == null)
                    locationManager = (LocationManager)context.GetSystemService("location");

                try
                {
                    // If this throws, the flag keeps the value stored by the previous call, since
                    // the flags are static.
                    gpsEnabled = locationManager.IsProviderEnabled("gps");
                }
                catch (Exception e) { Utils.writeToDeviceLog(e); }

                try
                {
                    networkEnabled = locationManager.IsProviderEnabled("network");
                }
                catch (Exception e) { Utils.writeToDeviceLog(e); }

                if (!gpsEnabled && !networkEnabled)
                {
                    return false;
                }

                if (gpsEnabled)
                {
                    // RequestSingleUpdate delivers at most one callback, on this thread's looper,
                    // which is why the caller must run that looper.
                    locationManager.RequestSingleUpdate("gps", locationListenerGps, Android.OS.Looper.MyLooper());
                }
                if (networkEnabled)
                {
                    locationManager.RequestSingleUpdate("network", locationListenerNetwork, Android.OS.Looper.MyLooper());
                }

                // A new timer on each call. Its task fires once after maxMillisToWait ms unless a
                // listener cancels it first.
                timer = new Java.Util.Timer();
                timer.Schedule(new GetLastLocationTask(), maxMillisToWait);
                return true;
            }

        }

        /// <summary>
        /// Callback contract for the outcome: a LocationInfo for a fix, or null after a timeout.
        /// </summary>
        public abstract class LocationResult
        {
            public abstract void gotLocation(LocationInfo location);
        }

        public class LocationListenerGps : Java.Lang.Object, ILocationListener
        {
            public void OnLocationChanged(Android.Locations.Location location)
            {
                // A GPS fix also ends the network request, so one fix is reported from either
                // source.
                LocationResolver.timer.Cancel();
                // Packs the fix together with the current GPS status. IsFromGps compares the
                // provider name, lower-cased, with "gps".
                Android.Locations.GpsStatus gpsStatus = LocationResolver.locationManager.GetGpsStatus(null);
                LocationInfo locationInfo = new LocationInfo();
                locationInfo.Location = location;
                locationInfo.GpsStatus = gpsStatus;
                locationInfo.IsFromGps = location.Provider.ToLower().Equals("gps") ? true : false;
                // gotLocation is called before both listeners are removed. Under LocationGetter it
                // asks the looper to quit, but this callback still finishes the removals below.
                LocationResolver.locationResult.gotLocation(locationInfo);
                LocationResolver.locationManager.RemoveUpdates(this);
                LocationResolver.locationManager.RemoveUpdates(LocationResolver.locationListenerNetwork);
            }
            /// <summary>
            /// Provider state changes are ignored, so only a fix or the timer ends a request.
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
        }

        public class LocationListenerNetwork : Java.Lang.Object, ILocationListener
        {
            /// <summary>
            /// Same steps as the GPS listener with the roles swapped. It cancels the timer, reports
            /// the fix, then removes itself and the GPS listener so only one fix is reported.
            /// </summary>
            public void OnLocationChanged(Android.Locations.Location location)
            {
                LocationResolver.timer.Cancel();

                Android.Locations.GpsStatus gpsStatus = LocationResolver.locationManager.GetGpsStatus(null);
                LocationInfo locationInfo = new LocationInfo();
                locationInfo.Location = location;
                locationInfo.GpsStatus = gpsStatus;
                locationInfo.IsFromGps = location.Provider.ToLower().Equals("gps") ? true : false;

                LocationResolver.locationResult.gotLocation(locationInfo);

                LocationResolver.locationManager.RemoveUpdates(this);
                LocationResolver.locationManager.RemoveUpdates(LocationResolver.locationListenerGps);
            }

            public void OnProviderDisabled(string provider)
            {
            }

            public void OnProviderEnabled(string provider)
            {
            }

            public void OnStatusChanged(string provider, Availability status, Bundle extras)
            {
            }
        }
    }
}

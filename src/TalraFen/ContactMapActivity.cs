namespace TalraFen
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Gms.Maps;
    using Android.Gms.Maps.Model;
    using Android.Graphics;
    using Android.Locations;
    using Android.OS;
    using Android.Support.V4.App;
    using Android.Widget;

    /// <summary>
    /// Screen size changes reach the running activity instead of recreating it. Other configuration
    /// changes still run OnCreate again and add a new map fragment.
    /// </summary>
    [Activity(Label = "ContactMapActivity", ConfigurationChanges = ConfigChanges.ScreenSize)]
    public class ContactMapActivity : BaseFragmentActivity
    {
        private GoogleMap _map;
        private SupportMapFragment _mapFragment;

        private string address;
        private System.Timers.Timer _timer;
        private int _countSeconds;
        private bool found;
        ProgressDialog progressDialog1;

        //To still remember about GPS turn off and be able to reinitialize map when it happens
        bool checkForGps = true;

        //Localized messages
        private string messAlert = ""; //Alert
        private string messInternet = ""; //Nessun accesso a Internet
        private string messerrorgoogleA = ""; //'Google play services' non è aggiornato. Si prega di aggiornare.
        private string messerrorgoogleI = ""; //'Google play services' non è installato. Si prega di installare.
        private string messmarker = ""; //Ci trovate qui!
        private string messlocation = ""; //Google maps ha bisogno di accedere alla tua posizione. Fare in modo che i servizi di localizzazione è attivata per favore.
        private string messwait = ""; //Attendere (massimo 30 secondi)



        /// <summary>
        /// Only "it" and "en" fill the messages. Any other value leaves every message as an empty
        /// string, so dialogs and the marker title come up blank.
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
                    this.messlocation = "Google maps ha bisogno di accedere alla tua posizione. Fare in modo che i servizi di localizzazione è attivata per favore."; //Google maps ha bisogno di accedere alla tua posizione. Fare in modo che i servizi di localizzazione è attivata per favore.
                    this.messwait = "Attendere (massimo 30 secondi)"; //Attendere (massimo 30 secondi)
                }
                else if (global::TalraFen.Utils.selectedLanguage == "en")
                {
                    this.messAlert = "Warning!"; //Alert
                    this.messInternet = "No access to internet"; //Nessun accesso a internet
                    this.messerrorgoogleA = "'Google play services' is not upgrade. Please upgrade. "; //'Google play services' non è aggiornato. Si prega di aggiornare.
                    this.messerrorgoogleI = "'Google play services' is not installed. Please install. "; //'Google play services' non è installato. Si prega di installare.
                    this.messlocation = "Google maps needs to access your location. Make sure that the location services is turned on, please."; //Google maps ha bisogno di accedere alla tua posizione. Fare in modo che i servizi di localizzazione è attivata per favore.
                    this.messmarker = "We are here!"; //Ci trovate qui!
                    this.messwait = "Wait (maximum 30 seconds)"; //Attendere (massimo 30 secondi)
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

            // This must come before InitMap, whose fragment transaction replaces into
            // map_container from this layout.
            this.SetContentView(Resource.Layout.ContactMapPage);

            try
            {
                //Get the prev activity params
                this.address = this.Intent.GetStringExtra("address");
                this.ChangeLanguage();

                if (Utils.testForInternet())
                {
                    _timer = new System.Timers.Timer();
                    // Elapsed is raised on a thread-pool thread, not the UI thread. At 500 ms per
                    // tick, 10 ticks end the countdown after 10 × 0.5 s = 5 s.
                    _timer.Interval = 500;
                    _timer.Elapsed += OnTimedEvent;

                    //Check GPS for 5s
                    _countSeconds = 10;
                    _timer.Enabled = true;

                    //Progress Dialog that you should establish GPS connection
                    progressDialog1 = ProgressDialog.Show(this, "", this.messwait, false);

                    // This only commits the fragment transaction. OnResume fetches the GoogleMap
                    // itself through the "map" tag.
                    this.InitMap();
                }
                else
                {
                    //Display No internet Access! Notification
                    Utils.displayMessage(this.messAlert , this.messInternet, this);
                }
            }
            catch (Exception e)
            {
                //write the Stack trace error into the file
                Utils.writeToDeviceLog(e);
            }
        }

        /**
         * What happens when activity resumes
         */
        protected override void OnResume()
        {
            base.OnResume();            

            try
            {
                //Initialize the map variable
                var mf = (SupportMapFragment)SupportFragmentManager.FindFragmentByTag("map");
                // If Play Services were not good, no fragment was added and mf is null, so this
                // line throws and the catch logs it. A null Map is only logged, and
                // SetupMapIfNeeded checks for null before drawing.
                _map = mf.Map;

                if (_map == null)
                {
                    System.Console.WriteLine("The _map cannot be null!");
                }

                // Establish the map origin to the Home address.
                SetupMapIfNeeded();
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
                //Count down the ticks
                _countSeconds--;
                // The equality test means this branch runs at most once, because later ticks push
                // the count below zero.
                if (_countSeconds == 0)
                {
                    //Destroy Dialog
                    progressDialog1.Dismiss();

                    if (!found)
                    {
                        // Sent to the UI thread because this handler runs on a pool thread.
                        this.RunOnUiThread(() => { Utils.displayMessage(this.messAlert, this.messlocation, this); });
                    }

                    _timer.Stop();
                    
                }
            }
            catch
            {

            }
        }


        /** Methods              **/

        //Init map
        private void InitMap()
        {            
            try
            {
                // A good status adds the map. Any status other than notinstalled asks for an
                // upgrade, and notinstalled asks for an install.
                Utils.GooglePlayServicesEnum googlePlayems = Utils.getGooglePlayServicesStatus();

                //If Google Play services are good start the GoogleMap Service
                if (googlePlayems == Utils.GooglePlayServicesEnum.good)
                {
                    GoogleMapOptions mapOptions = new GoogleMapOptions().InvokeMapType(GoogleMap.MapTypeNormal).InvokeZoomControlsEnabled(true).InvokeCompassEnabled(true);

                    Android.Support.V4.App.FragmentTransaction fragTx = this.SupportFragmentManager.BeginTransaction();
                    SupportMapFragment mapFragment = SupportMapFragment.NewInstance(mapOptions);
                    // OnResume finds this fragment by the "map" tag, so the two must stay in step.
                    fragTx.Replace(Resource.Id.map_container, mapFragment, "map");
                    fragTx.Commit();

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

        /// <summary>
        /// The geocoder lookup blocks on the network, so it runs on a pool thread. Every map and
        /// Toast call goes back through RunOnUiThread because map objects belong to the UI thread.
        /// </summary>
        private void SetupMapIfNeeded()
        {

            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    string errMsg = "Error";

                    // This gets null for a null or empty address, and an empty list when nothing
                    // matches or the lookup throws. In all these cases nothing is drawn below.
                    List<LatLng> locations = this.getCoordinatesFromLocationName(this.address, out errMsg);


                    // A null address skips this branch. locations is then null and the map is left
                    // as it is.
                    if (this.address == "No Data" || this.address == "")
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
                            if (locations != null && locations.Count > 0)
                            {
                                // Only one match is ever requested, so the first entry is the
                                // whole result.
                                LatLng position = locations[0];
                                // The address is found, so the timer's location alert stays off.
                                found = true;

                                if (_map != null)
                                {
                                    _map.Clear();

                                    //If icon included in resource folder
                                    Bitmap iconUrl = BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.icon);

                                    MarkerOptions marker = new MarkerOptions();
                                    marker.SetPosition(position);
                                    marker.SetTitle(messmarker);     
                                    marker.Draggable(true);

                                    // 60 × 60 is in pixels, so the marker's physical size varies
                                    // with screen density.
                                    marker.SetIcon(BitmapDescriptorFactory.FromBitmap(this.resizeMapIcons("icon", 60, 60)));

                                    _map.AddMarker(marker);

                                    //Move camera
                                    CameraUpdate cameraView = CameraUpdateFactory.NewLatLngZoom(position, 14.5f);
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




        //     Resize map icons
        public Android.Graphics.Bitmap resizeMapIcons(string iconName, int width, int height)
        {            
            // GetIdentifier returns 0 when no drawable has that name. Passing false selects
            // unfiltered scaling.
            return Android.Graphics.Bitmap.CreateScaledBitmap(Android.Graphics.BitmapFactory.DecodeResource(this.Resources, this.Resources.GetIdentifier(iconName, "drawable", this.PackageName)), width, height, false);
        }





        //     Location name into coordinates
        private List<LatLng> getCoordinatesFromLocationName(string addressName, out string errMsg)
        {
            List<LatLng> locations = new List<LatLng>();
            errMsg = "";

            try
            {
                //keep the null check and the good result check
                //this turns address into location thanks to Google API                
                if (string.IsNullOrEmpty(addressName))
                {
                    return null;
                }

                Geocoder geocoderService = new Geocoder(this);
                // This blocking call asks for at most one match. It can throw when the network is
                // unavailable, and that lands in the catch below.
                Address locationAddress = geocoderService.GetFromLocationName(addressName, 1).FirstOrDefault(); // the results from Geocoder
                if (locationAddress != null)
                {
                    LatLng location = new LatLng(locationAddress.Latitude, locationAddress.Longitude);

                    locations.Add(location);
                }


            }
            catch(Exception e)
            {
                Utils.writeToDeviceLog(e);

                // errMsg stays empty on success or when nothing matches. It only carries text
                // after an exception.
                errMsg += "Location could not be found!";
            }

            return locations;
        }

    }
}

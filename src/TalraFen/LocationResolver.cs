/*
 * Requests one location fix from Android's GPS and network providers and reports it to a
 * caller-supplied LocationResult, or reports null if none arrives in time. getLocation stores the
 * callback and the location manager in static fields, asks each enabled provider for a single
 * update, and starts a timer. The first listener to receive a fix cancels the timer, reports a
 * LocationInfo and removes both listeners. If the timer fires first, its task posts to a Handler
 * whose callback removes the listeners and reports null. prepare must run before the timer fires,
 * because it creates that Handler.
 */
using System;

using Android.Content;
using Android.Locations;
using Android.OS;
using Java.Util;

namespace TalraFen
{
	public class LocationResolver
	{		
		static Timer timer;
		static LocationManager locationManager;
		static bool gpsEnabled = false;
		static bool networkEnabled = false;
		/// <summary>
		/// Callback for the current request; another getLocation call overwrites it.
		/// </summary>
		static LocationResult locationResult;

		public static LocationListenerGps locationListenerGps = new LocationListenerGps ();
		public static LocationListenerNetwork locationListenerNetwork = new LocationListenerNetwork ();
		Callback locationTimeoutCallback = new Callback ();

		/// <summary>
		/// Bound to the looper of the thread that called prepare, so the timeout work runs there
		/// and not on the timer's thread.
		/// </summary>
		static Handler locationTimeoutHandler;

		public class Callback: Java.Lang.Object, Android.OS.Handler.ICallback
		{
			public bool HandleMessage (Message msg)
			{
				locationTimeoutFunc();
				return true;
			}

			void locationTimeoutFunc()
			{
				LocationResolver.locationManager.RemoveUpdates (locationListenerGps);
				LocationResolver.locationManager.RemoveUpdates (locationListenerNetwork);
				LocationResolver.locationManager.GetGpsStatus (null);
				LocationResolver.locationResult.gotLocation (null);
			}
		}

		public void prepare()
		{		
			// Without this, GetLastLocationTask would dereference a null handler when the timeout
			// expires.
			locationTimeoutHandler = new Handler (locationTimeoutCallback);
		}

		/// <summary>
		/// Returns false and starts nothing when neither provider is enabled. Otherwise it returns
		/// true, and the fix arrives later through result. maxMillisToWait is the delay in
		/// milliseconds before null is reported.
		/// </summary>
		public bool getLocation(LocationResult result, int maxMillisToWait)
		{
			lock(new object())
			{
				locationResult = result;
				if(locationManager == null)
				{
					locationManager = (LocationManager)Android.App.Application.Context.GetSystemService ("location");
				}

				//exceptions will be thrown if provider is not permitted.
				try {gpsEnabled = locationManager.IsProviderEnabled (LocationManager.GpsProvider);} catch(Exception ex) { Utils.writeToDeviceLog (ex); }
				try {networkEnabled = locationManager.IsProviderEnabled (LocationManager.NetworkProvider);} catch(Exception ex) { Utils.writeToDeviceLog (ex); }

				//don't start listeners if no provider is enabled
				if(!gpsEnabled && !networkEnabled)
				{
					return false;
				}

				//start listeners
				if (gpsEnabled) {
					// Updates are delivered on the calling thread's looper.
					locationManager.RequestSingleUpdate (LocationManager.GpsProvider, locationListenerGps, Looper.MyLooper ());
				}

				if (networkEnabled) {
					locationManager.RequestSingleUpdate (LocationManager.NetworkProvider, locationListenerNetwork, Looper.MyLooper ());
				}

				timer = new Timer ();
				// Runs once, after maxMillisToWait milliseconds, on the timer's own background
				// thread.
				timer.Schedule (new GetLastLocationTask (), maxMillisToWait);

				return true;
			}
		}

		class GetLastLocationTask : TimerTask
		{
			public override void Run ()
			{
				// Hands the timeout over to Callback on the handler's thread.
				locationTimeoutHandler.SendEmptyMessage (0);
			}
		}

		public class LocationListenerGps : Java.Lang.Object, ILocationListener
		{
			public void OnLocationChanged(Location location)
			{
				// Cancelling the timer keeps gotLocation from also being called with null later.
				LocationResolver.timer.Cancel ();

				GpsStatus gpsStatus = LocationResolver.locationManager.GetGpsStatus (null);

				LocationInfo locationInfo = new LocationInfo ();
				locationInfo.Location = location;
				locationInfo.GpsStatus = gpsStatus;
				// Compares the lowercased provider name with the GPS provider name.
				locationInfo.IsFromGps =  (location.Provider.ToLower ().Equals (LocationManager.GpsProvider) ? true : false);

				LocationResolver.locationResult.gotLocation(locationInfo);

				LocationResolver.locationManager.RemoveUpdates(this);
				// Removing the network listener keeps a slower provider from reporting a second
				// result.
				LocationResolver.locationManager.RemoveUpdates(LocationResolver.locationListenerNetwork);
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

		public class LocationListenerNetwork : Java.Lang.Object,ILocationListener
		{
			public void OnLocationChanged(Location location)
			{
				LocationResolver.timer.Cancel ();

				GpsStatus gpsStatus = LocationResolver.locationManager.GetGpsStatus (null);

				LocationInfo locationInfo = new LocationInfo ();
				locationInfo.Location = location;
				locationInfo.GpsStatus = gpsStatus;
				locationInfo.IsFromGps =  (location.Provider.ToLower ().Equals (LocationManager.GpsProvider) ? true : false);
				
				LocationResolver.locationResult.gotLocation(locationInfo);

				LocationResolver.locationManager.RemoveUpdates(this);
				// Removing the GPS listener keeps a later GPS fix from reporting a second result.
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

		public abstract class LocationResult
		{
			/// <summary>
			/// Receives the fix, or null when the timeout expires first.
			/// </summary>
			public abstract void gotLocation(LocationInfo location);
		}
	}
}

using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;

namespace TalraFen
{
	/// <summary>
	/// Geo-marketing: while the user allows it (geoMarketing in the user info, see
	/// Utils.manageGeoMarketingService), sends the device's position to the server at start and
	/// then every LOCATION_INTERVAL.
	/// </summary>
	[Service]
	public class GeoLocationService : Service
	{
		/// <summary>
		/// 15 minutes between two positions.
		/// </summary>
		const int LOCATION_INTERVAL = 15 * 60 * 1000;

		Timer locationTimer;

		public override IBinder OnBind(Intent intent)
		{
			return null;
		}

		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			// Started again while running (every splash screen), it keeps its timer.
			if (locationTimer == null)
			{
				locationTimer = new Timer(sendLocation, null, 0, LOCATION_INTERVAL);
			}
			return StartCommandResult.Sticky;
		}

		/// <summary>
		/// Runs on a timer thread: waits for a fix (Utils.requestNewLocation gives none while the
		/// device moves fast) and sends it.
		/// </summary>
		private void sendLocation(object state)
		{
			try
			{
				LocationInfo location = Utils.requestNewLocation(this);
				if (location != null)
				{
					Api.sendLocationToServer(location);
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			if (locationTimer != null)
			{
				locationTimer.Dispose();
				locationTimer = null;
			}
		}
	}
}

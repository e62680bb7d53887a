using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace TalraFen
{
	/// <summary>
	/// New report (extras moduleId, and reportList: the request-report categories as XML): the
	/// request screen with the report categories, the device's position sent with the report and a
	/// map of it.
	/// </summary>
	[Activity(Label = "ReportModuleContentActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	public class ReportModuleContentActivity : RequestModuleContentActivity
	{
		protected override string RequestType { get { return "report"; } }
		protected override int LayoutId { get { return Resource.Layout.ReportModuleContentLayout; } }
		protected override string CategoriesExtra { get { return "reportList"; } }
		protected override Utils.PhotosAdapterModuleType PhotosType { get { return Utils.PhotosAdapterModuleType.report; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			try
			{
				Button btnMap = FindViewById<Button>(Resource.Id.btnRRMap);
				btnMap.Text = Utils.selectedLanguage == "it" ? "Mappa" : "Map";
				btnMap.Click += (sender, e) =>
				{
					Intent intent = new Intent(this, typeof(RequestMapActivity));
					intent.PutExtra("title", txtTopTitle.Text);
					StartActivity(intent);
				};
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// "latitude,longitude" of a fresh fix (dot decimals), or "null" when none arrives in time.
		/// </summary>
		protected override string getGps()
		{
			LocationInfo location = Utils.requestNewLocation(this);
			if (location == null || location.Location == null)
			{
				return "null";
			}
			return string.Format(CultureInfo.InvariantCulture, "{0},{1}", location.Location.Latitude, location.Location.Longitude);
		}
	}
}

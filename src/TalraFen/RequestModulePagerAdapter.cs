using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;

namespace TalraFen
{
	/// <summary>
	/// Rows of the requests or reports list: day and month of the post, its title and its status
	/// in the parametric labels of the request-report module (index 0 open, 1 closed).
	/// </summary>
	class RequestModulePagerAdapter : BaseAdapter<RequestInfo>
	{
		private Activity context;
		private Typeface verdana;

		public RequestModulePagerAdapter(Activity context, List<RequestInfo> items) : base()
		{
			this.context = context;
			Items = items;
			verdana = TypeFaces.getTypeface(context, "Verdana.ttf");
		}

		/// <summary>
		/// Replaced by the list screen when more posts are loaded, before NotifyDataSetChanged.
		/// </summary>
		public List<RequestInfo> Items { get; set; }

		public override long GetItemId(int position)
		{
			return position;
		}

		public override RequestInfo this[int position]
		{
			get { return Items[position]; }
		}

		public override int Count
		{
			get { return Items.Count; }
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.RequestModulePagerLayout, null);
			try
			{
				RequestInfo item = Items[position];
				TextView textDay = view.FindViewById<TextView>(Resource.Id.textDay);
				TextView textMonth = view.FindViewById<TextView>(Resource.Id.textMonth);
				TextView textTitle = view.FindViewById<TextView>(Resource.Id.textTitle);
				TextView textStatus = view.FindViewById<TextView>(Resource.Id.textStatus);
				textDay.SetTypeface(verdana, TypefaceStyle.Bold);
				textMonth.SetTypeface(verdana, TypefaceStyle.Normal);
				textTitle.SetTypeface(verdana, TypefaceStyle.Normal);
				textStatus.SetTypeface(verdana, TypefaceStyle.Normal);

				// The server date reads e.g. "2015-03-07 14:05:09.000000".
				DateTime date;
				if (DateTime.TryParse(item.Date, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
				{
					textDay.Text = date.Day.ToString();
					textMonth.Text = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(date.Month);
				}
				textTitle.Text = item.Title;
				textStatus.Text = item.Status;

				// Without the module's labels the two states read "Aperta"/"Open" and "Chiusa"/"Closed".
				JToken parametricLabels = Utils.getParametricsLabels(Utils.CheckRequestReport());
				bool hasLabels = parametricLabels != null && parametricLabels.Count() > 1;
				bool it = Utils.selectedLanguage == "it";
				if ("rr_open".Equals(item.Status, StringComparison.OrdinalIgnoreCase))
				{
					textStatus.Text = hasLabels && parametricLabels[0][Utils.selectedLanguage] != null ? parametricLabels[0][Utils.selectedLanguage].ToString() : (it ? "Aperta" : "Open");
				}
				else if ("rr_closed".Equals(item.Status, StringComparison.OrdinalIgnoreCase))
				{
					textStatus.Text = hasLabels && parametricLabels[1][Utils.selectedLanguage] != null ? parametricLabels[1][Utils.selectedLanguage].ToString() : (it ? "Chiusa" : "Closed");
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
			return view;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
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

				JToken parametricLabels = Utils.getParametricsLabels(Utils.CheckRequestReport());
				if (parametricLabels != null && item.Status != null)
				{
					if (item.Status.ToLower().Equals("rr_open") && parametricLabels[0][Utils.selectedLanguage] != null)
					{
						textStatus.Text = parametricLabels[0][Utils.selectedLanguage].ToString();
					}
					else if (item.Status.ToLower().Equals("rr_closed") && parametricLabels[1][Utils.selectedLanguage] != null)
					{
						textStatus.Text = parametricLabels[1][Utils.selectedLanguage].ToString();
					}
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

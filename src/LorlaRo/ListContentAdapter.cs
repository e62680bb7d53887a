/*
 * Lists content records as rows that show the day, the month name, the title and a coloured
 * status. The constructor keeps a copy of the records sorted by month number only, so positions
 * refer to that sorted copy and not to the caller's list. GetView reuses convertView when one is
 * offered, and it shows the two known statuses in Italian when that language is selected.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using System.Globalization;

namespace TalraFen
{
	public class ListContentAdapter :BaseAdapter<ContentLoadModule> 
	{
		
		List<ContentLoadModule> items;
		readonly Activity context;
		Typeface neoSansProReg;
	
		Typeface Verdana;

		Color colorSent, colorToSend;

		public ListContentAdapter  (Activity activity, List<ContentLoadModule> _items, Color _colorSent, Color _colorToSend) :base()
		{
			// OrderBy is stable and looks only at the month, so year and day are ignored: 5 March
			// 2020 sorts before 1 April 2019, and records within one month keep their input order.
			items = _items.OrderBy(s => s.Date.Month).ToList();
			context = activity;
			neoSansProReg = TypeFaces.getTypeface(context, "Verdana.ttf");
			Verdana = TypeFaces.getTypeface(context, "Verdana.ttf");
			colorSent = _colorSent;
			colorToSend = _colorToSend;

		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.ListLoaderModulesRow, null);
			ContentLoadModule item = items[position];

			//Find the TextViews that display the record's date, title and status
			TextView txtDay = view.FindViewById<TextView> (Resource.Id.txtDayEvent);
			TextView txtMonth = view.FindViewById<TextView> (Resource.Id.txtMonthEvent);
			TextView txtListTitle = view.FindViewById<TextView> (Resource.Id.txtRecordTitle);
			TextView txtLabel = view.FindViewById<TextView> (Resource.Id.txtRecordStatus);
			TextView txtAdditionalInfo = view.FindViewById<TextView> (Resource.Id.txtAdditionalInfo);
			// Hidden on every row, including recycled ones.
			txtAdditionalInfo.Visibility = ViewStates.Gone;

			txtDay.SetTypeface (neoSansProReg, TypefaceStyle.Normal);
			txtListTitle.SetTypeface (neoSansProReg, TypefaceStyle.Normal);

			txtListTitle.SetTypeface(Verdana, TypefaceStyle.Normal);
			txtLabel.SetTypeface(Verdana, TypefaceStyle.Normal);

			txtDay.Text = item.Date.Day.ToString();
			// The month name follows the device's current culture, not selectedLanguage.
			String monthName = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(item.Date.Month);
			txtMonth.Text = monthName;
			txtListTitle.Text = item.Title;
			txtLabel.Text = item.Status;
			// Exact, case-sensitive checks: "Sent" gets colorSent and "To send" gets colorToSend,
			// and any other status keeps whatever text colour the row view already had, which may
			// come from a recycled row.
			if (txtLabel.Text == "Sent")
			{
				txtLabel.SetTextColor(colorSent);
				if (Utils.selectedLanguage == "it")
				{
					txtLabel.Text = "Inviato";
				}
			}
			else
			{
				if (txtLabel.Text == "To send")
				{
					txtLabel.SetTextColor(colorToSend);
					if (Utils.selectedLanguage == "it")
					{
						txtLabel.Text = "Inviare";
					}
				}

			}
		
	
			//Retrieve Parametric Values
			String labelRequestReport = Utils.CheckRequestReport().ToString();
			String selectedLanguage = Utils.selectedLanguage.ToString();
			var parametricResultForLanguage = Utils.getParametricsLabels(labelRequestReport.ToString());

			return view;
		}
		public override int Count { 
			get { return items.Count; }
		}    
		public override ContentLoadModule this[int position] {
			get { return items[position]; }
		}
	}
}

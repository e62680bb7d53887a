/*
 * Fills a list with one row per ContactInfo, Name in bold and PhoneMail in normal Verdana; a row's
 * id is its position.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace TalraFen
{
	/// <summary>
	/// Rows of the contact page's choice of number to call or address to write to: name and
	/// number (or address).
	/// </summary>
	public class ListCallAdapter : BaseAdapter<ContactInfo>
	{
		/// <summary>
		/// The caller's list itself is kept, so Count and the indexer follow any change made to it.
		/// </summary>
		List<ContactInfo> items;
		readonly ContactModuleActivity context;

		public ListCallAdapter(ContactModuleActivity context, List<ContactInfo> items) : base()
		{
			this.context = context;
			this.items = items;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled row is reused as is; both texts and both typefaces are set again below,
			// so nothing of its previous item stays.
			View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.ContactModuleCallListLayout, null);
			ContactInfo item = items[position];

			TextView txtName = view.FindViewById<TextView>(Resource.Id.nameLabel);
			TextView txtPhoneMail = view.FindViewById<TextView>(Resource.Id.phoneNrTxt);
			txtName.SetTypeface(TypeFaces.getTypeface(context, "Verdana.ttf"), TypefaceStyle.Bold);
			txtPhoneMail.SetTypeface(TypeFaces.getTypeface(context, "Verdana.ttf"), TypefaceStyle.Normal);
			txtName.Text = item.Name;
			txtPhoneMail.Text = item.PhoneMail;

			return view;
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override ContactInfo this[int position]
		{
			get { return items[position]; }
		}
	}
}

/*
 * Lists every client held in Utils.clients by name, one popup row per client.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace TalraFen
{
	public class PopupListAdapter  : BaseAdapter<ClientModules> {
		List<ClientModules> _items;
		readonly Activity _context;

		public PopupListAdapter (Activity activity, IEnumerable<ClientModules> clients) : base () {
			// The items are copied from Utils.clients into a new list at construction, so clients
			// added there later appear only once a new adapter is built.
			_items = Utils.clients.ToList();
			_context = activity;
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			// A recycled row is reused when one is offered; otherwise the popup row layout is
			// inflated.
			View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.ClientModulesPopupLayout, null);
			ClientModules item = _items [position];

			//Find and set the TextView that displays the client name
			TextView txtCLientName = view.FindViewById<TextView> (Resource.Id.txtClient);


			// The typeface is fetched again each time a row is bound.
			txtCLientName.SetTypeface (TypeFaces.getTypeface (_context, "Verdana.ttf"), TypefaceStyle.Normal);
			txtCLientName.Text = item.Clientname;

			return view;
		}
		public override int Count { 
			get { return _items.Count; }
		}    
		public override ClientModules this[int position] {
			get { return _items [position]; }
		}
	}
}

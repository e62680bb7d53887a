/*
 * List adapter for the top menu: each row shows an item's name and an icon chosen by the item's
 * type string, reusing a recycled row when one is passed in. The invite, settings and content
 * types replace the name with fixed Italian or English text that depends on the selected language.
 * A type the switch does not list keeps whatever icon the recycled row last showed.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace TalraFen
{
	public class TopMenuListAdapter : BaseAdapter<TopMenuListInfo>
	{
		List<TopMenuListInfo> menuItems;
		Context context;

		public TopMenuListAdapter(Context context, List<TopMenuListInfo> menuItems)
		{
			this.menuItems = menuItems;
			this.context = context;
		}
		public override TopMenuListInfo this[int position]
		{
			get { return menuItems[position]; }
		}
		/// <summary>
		/// Row ids are plain positions, so an item's id changes if the list is reordered.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}
		/// <summary>
		/// Inflates with a null parent when no row is recycled. Any exception is logged, and the
		/// row is returned in whatever state it reached.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View row = null;
			try
			{
				row = convertView;

				if (row == null)
					row = ((Activity)context).LayoutInflater.Inflate(Resource.Layout.top_menu_list_item, null);


				var imgIcon = row.FindViewById<ImageView>(Resource.Id.imgIcon);
				TextView txtName = row.FindViewById<TextView>(Resource.Id.txtName);

				txtName.SetTypeface(TypeFaces.getTypeface (context, "Verdana.ttf"), Android.Graphics.TypefaceStyle.Bold);

				// Set before the switch so the fixed-label types can overwrite it; in any language
				// other than it or en, those rows keep the item's Name.
				txtName.Text = menuItems[position].Name;
				switch (menuItems[position].Type)
				{
					case "page": 
					{
							imgIcon.SetImageResource(Resource.Drawable.menu_page_icon);
							break;
					}
					case "contact":
					{
							imgIcon.SetImageResource(Resource.Drawable.menu_email_icon);
							break;
					}
					// The simple catalog uses the address icon, and content shares the news icon
					// below.
					case "simple-catalog":
					{
							imgIcon.SetImageResource(Resource.Drawable.menu_address_icon);
							break;
					}
					case "news":
					{
							imgIcon.SetImageResource(Resource.Drawable.menu_news_icon);
							break;
					}
					case "events":
					{
							imgIcon.SetImageResource(Resource.Drawable.menu_calendar_icon);
							break;
					}
					case "photos":
					{
							imgIcon.SetImageResource(Resource.Drawable.menu_photo_icon);
							break;
					}
					case "order-catalog":
					{
							imgIcon.SetImageResource(Resource.Drawable.menu_order_icon);
							break;
					}
					case "invite":
					{
							imgIcon.SetImageResource(Resource.Drawable.menu_invite_icon);
							if(Utils.selectedLanguage == "it")
							{
								txtName.Text = "Invita un amico";
							}
							else if(Utils.selectedLanguage == "en")
							{
								txtName.Text = "Invite a friend";
							}
							break;
					}
					case "settings":
					{
							imgIcon.SetImageResource(Resource.Drawable.menu_settings_icon);
							if(Utils.selectedLanguage == "it")
							{
								txtName.Text = "Impostazioni";
							}
							else if(Utils.selectedLanguage == "en")
							{
								txtName.Text = "Settings";
							}
							break;
					}
					case "content":
					{
							imgIcon.SetImageResource(Resource.Drawable.menu_news_icon);
							if(Utils.selectedLanguage == "it")
							{
								txtName.Text = "Caricamento Contenuti";
							}
							else if(Utils.selectedLanguage == "en")
							{
								txtName.Text = "Content Loader";
							}
							break;
					}
					case "request-report":
					{
						imgIcon.SetImageResource(Resource.Drawable.menu_request_event_icon);
						break;
					}
				}
			}
			catch (Exception e)
			{
			   Utils.writeToDeviceLog(e);
			}
			return row;
		}
		/// <summary>
		/// A null list counts as zero rows, so the list shows nothing instead of failing.
		/// </summary>
		public override int Count
		{
			get
			{
				if (menuItems != null)
					return menuItems.Count;

				return 0;
			}
		}

	}

}

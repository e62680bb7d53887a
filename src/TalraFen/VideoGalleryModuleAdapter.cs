/*
 * Reads the shared Utils.jsonObject once, in the constructor, and appends a TableItem to the list
 * the caller passed in for each video of the module whose id matches the screen's "moduleId"
 * extra. Items already in that list stay ahead of the new ones. GetView then shows each item's
 * title in bold and a YouTube watch link built from its video id. Any failure while reading the
 * JSON is only logged.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;

namespace TalraFen
{
	/// <summary>
	/// Rows of the video gallery. It fills the screen's own list with the videos of the module the
	/// screen was opened for (fields_content[language]["videos"]: "videoId" and "title"), so the
	/// screen's clicks index the same list.
	/// </summary>
	public class VideoGalleryModuleAdapter : BaseAdapter<TableItem>
	{
		List<TableItem> items;
		readonly VideoGalleryModuleActivity context;

		public VideoGalleryModuleAdapter(VideoGalleryModuleActivity context, List<TableItem> items) : base()
		{
			this.context = context;
			this.items = items;
			try
			{
				// A missing extra gives module id 1. Ids are compared as text, so a JSON id of 7
				// or "7" both match "7".
				string moduleId = context.Intent.GetIntExtra("moduleId", 1).ToString();
				if (Utils.jsonObject != null && Utils.jsonObject["client_modules"] != null)
				{
					foreach (JToken module in Utils.jsonObject["client_modules"])
					{
						if (module["id"] != null && module["id"].ToString().Equals(moduleId) && module["fields_content"] != null)
						{
							// An empty selectedLanguage falls back to whatever
							// Utils.getAvailableLanguage returns for this module's content.
							string language = Utils.selectedLanguage != "" ? Utils.selectedLanguage : Utils.getAvailableLanguage(module["fields_content"]);
							JToken videos = module["fields_content"][language] != null ? module["fields_content"][language]["videos"] : null;
							if (videos != null)
							{
								foreach (JToken video in videos)
								{
									if (video != null && video["videoId"] != null)
									{
										// Entries without a videoId are skipped, and a missing
										// title becomes an empty subheading.
										items.Add(new TableItem { Heading = video["videoId"].ToString(), SubHeading = video["title"] != null ? video["title"].ToString() : "" });
									}
								}
							}
							// Only the first module with a matching id is read.
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Videos added before the exception stay in the list and are shown.
				Utils.writeToDeviceLog(ex);
			}
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled row keeps its views, but both texts are set again below, so nothing from
			// the earlier row remains.
			View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.VideoGalleryModuleAdapter, null);
			TableItem item = items[position];

			TextView txtDesc = view.FindViewById<TextView>(Resource.Id.videogallerydesc);
			TextView txtLink = view.FindViewById<TextView>(Resource.Id.videogalleryyoutubelink);
			txtDesc.SetTypeface(TypeFaces.getTypeface(context, "Verdana.ttf"), TypefaceStyle.Bold);
			txtLink.SetTypeface(TypeFaces.getTypeface(context, "Verdana.ttf"), TypefaceStyle.Normal);
			txtDesc.Text = item.SubHeading;
			// The video id goes in as the watch address's v parameter.
			txtLink.Text = "https://www.youtube.com/watch?v=" + item.Heading;

			return view;
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override TableItem this[int position]
		{
			get { return items[position]; }
		}
	}
}

/*
 * Fills a list of event rows, each with a bold heading, a normal subheading and a thumbnail. Rows
 * reuse the recycled convertView when one is given. The thumbnail is read from the events image
 * folder, scaled to a square a quarter of the screen width, given rounded corners and cached by
 * image name for the adapter's lifetime. Any failure while building a row is logged and the view
 * is still returned.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Graphics;

namespace TalraFen
{
    /// <summary>
    /// ImageName is a file name relative to Consts.EVENTS_MODULE_IMG_PATH and also serves as the
    /// adapter's bitmap cache key.
    /// </summary>
    public class EventsListItem
    {
        public EventsListItem()
        {
        }

        public string Heading
        {
            get;
            set;
        }
  
        public string SubHeading
        {
            get;
            set;
        }

        public string ImageName
        {
            get;
            set;
        }
    }

    class EventsModuleItemAdapter : BaseAdapter<EventsListItem>
    {
        List<EventsListItem> items;
        Activity context;
        Typeface verdana;
        /// <summary>
        /// Thumbnail cache keyed by image file name; the adapter never removes an entry.
        /// </summary>
        Dictionary<string, Bitmap> bitmapsList;

        public EventsModuleItemAdapter(Activity context, List<EventsListItem> items) 
            : base()
        {
            this.context = context;
            this.items = items;
            this.verdana = TypeFaces.getTypeface(context, "Verdana.ttf");
            this.bitmapsList = new Dictionary<string, Bitmap>();
        }

        /// <summary>
        /// The row id is just its position in items.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

		public override EventsListItem this[int position]
		{
			get { return items[position];  }
		}

        public override int Count
        {
            get { return items.Count; }
        }

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView;
			try
			{
				EventsListItem item = items[position];
				if (view == null)
				{
					view = context.LayoutInflater.Inflate(Resource.Layout.EventsItem, null);
				}

				TextView heading = view.FindViewById<TextView>(Resource.Id.EventsItemHeading);
				TextView price = view.FindViewById<TextView>(Resource.Id.EventsItemSubHeading);
				ImageView itemImage = view.FindViewById<ImageView>(Resource.Id.EventsItemImage);

				heading.Text = item.Heading;
				price.Text = item.SubHeading;

                heading.SetTypeface(verdana, TypefaceStyle.Bold);
				price.SetTypeface(verdana, TypefaceStyle.Normal);

				if (itemImage != null)
				{
					// Clears the recycled view's picture so a row whose image fails to load does
					// not show the previous row's thumbnail.
					itemImage.SetImageBitmap(null);
				}

				if (!bitmapsList.ContainsKey(item.ImageName))
				{
					BitmapFactory.Options options = new BitmapFactory.Options();
                            // With this flag, DecodeFile only fills OutWidth/OutHeight and
                            // allocates no pixels, giving the size cheaply.
                            options.InJustDecodeBounds = true;

					BitmapFactory.DecodeFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + item.ImageName, options);
					// For example, a getScreenWidth result of 360 gives 90, which is converted
					// with fromDpToPx for both decode and scale.
					int firstWidth = (int)Utils.getScreenWidth(context) / 4;
					int newImageSize = Utils.getNewImageSize(options.OutWidth, options.OutHeight, firstWidth);
					// If the guard fails nothing is cached, so the row stays blank and the load is
					// tried again on the next GetView for that name.
					if (firstWidth > 0 && newImageSize > 0)
					{
						// Decodes a sampled bitmap near the target size, scales it to an exact
						// square, then rounds its corners with radius 10.
						bitmapsList.Add(item.ImageName, Utils.getRoundedCornerImage(Bitmap.CreateScaledBitmap(Utils.decodeSampledBitmapFromFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + item.ImageName, Utils.fromDpToPx(firstWidth), Utils.fromDpToPx(firstWidth)),
						Utils.fromDpToPx(firstWidth), Utils.fromDpToPx(firstWidth), true), 10));
					}
				}
				if (bitmapsList.ContainsKey(item.ImageName))
				{
					itemImage.SetImageBitmap(bitmapsList[item.ImageName]);
				}
			}
			catch (System.Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
			return view;
		}

    }
}

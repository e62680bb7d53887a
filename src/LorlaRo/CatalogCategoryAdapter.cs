/*
 * Binds catalog category rows to a list: each row gets the item's heading and subheading in a bold
 * typeface and a rounded, scaled picture read from the catalog image folder. GetView does all the
 * work and reuses the recycled view when one is passed. Decoded pictures are cached by image name
 * for the adapter's lifetime, so a row scrolled back into view reuses its bitmap instead of
 * decoding the file again.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using LorlaRo;
using Android.Graphics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Android.Graphics.Drawables;
using Java.Net;
using Java.IO;

namespace LorlaRo
{
    [Activity(Label = "CatalogCategoryAdapter")]
	public class CatalogCategoryAdapter : BaseAdapter<EventsListItem>
	{
		List<EventsListItem> items;
		Android.App.Activity context;
		Typeface neoSansProReg;
        /// <summary>
        /// Cache of finished row bitmaps keyed by EventsListItem.ImageName; the shown code only
        /// adds entries and never removes them.
        /// </summary>
        Dictionary<string, Android.Graphics.Bitmap> bitmapsList;

		public CatalogCategoryAdapter(Android.App.Activity context, List<EventsListItem> items) : base()
		{
            this.context = context;
            this.items = items;
            //set up bitmap dictionary
            bitmapsList = new Dictionary<string, Android.Graphics.Bitmap>();

            neoSansProReg = TypeFaces.getTypeface(context, "Verdana.ttf");
		}

		public override long GetItemId(int position)
		{
			// Row ids are just positions, not stable item identifiers.
			return position;
		}
		public override EventsListItem this[int position]
		{
			get { return items[position]; }
		}
		public override int Count
		{
			get { return items.Count; }
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = null;
			try
			{
				EventsListItem item = items[position];
				view = convertView;

                if (view == null)
                {
                    view = context.LayoutInflater.Inflate(Resource.Layout.CatalogCategorieItem, null);
                }

				TextView textView = view.FindViewById<TextView>(Resource.Id.spinnerName);
				textView.Text = item.Heading;
				float spinerTextHeight = ((Context)context).Resources.GetDimension(Resource.Dimension.activity_vertical_margin);
				float pixelsScaleDens = (((Context)context).Resources.DisplayMetrics.Density);

				// Converts the margin from pixels to dp and halves it, e.g. 32 px at density 2.0
				// gives 16 / 2 = 8, which is truncated to an int for the text size.
				float titleHeight = spinerTextHeight / pixelsScaleDens / 2;
				textView.TextSize = (int)titleHeight;

				TextView textSubView = view.FindViewById<TextView>(Resource.Id.spinnerName1);
				textSubView.Text = item.SubHeading;

				LinearLayout LlTextWithPicture = view.FindViewById<LinearLayout>(Resource.Id.LlTextWithPicture);
				LlTextWithPicture.Visibility = ViewStates.Gone;
				LinearLayout LlTextNoPicture = view.FindViewById<LinearLayout>(Resource.Id.LlTextNoPicture);
				LlTextNoPicture.Visibility = ViewStates.Gone;
				ImageView imgView = view.FindViewById<ImageView>(Resource.Id.ivSpinner);
				textView.SetTypeface(neoSansProReg, TypefaceStyle.Bold);
				textSubView.SetTypeface(neoSansProReg, TypefaceStyle.Bold);

                if (imgView != null)
                {
                    // Cleared first so a recycled row does not keep the previous item's picture
                    // when this item has no cached bitmap.
                    imgView.SetImageBitmap(null);
                }

                if (!bitmapsList.ContainsKey(item.ImageName))
                {
					BitmapFactory.Options opt = new BitmapFactory.Options();
		            // Reads only the file's width and height into opt, without allocating pixel
		            // memory.
		            opt.InJustDecodeBounds = true;

		            BitmapFactory.DecodeFile(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + item.ImageName, opt);
		            int imageHeight = opt.OutHeight;
		            int imageWidth = opt.OutWidth;

                    // Target width is a quarter of the screen; getNewImageSize derives the
                    // matching height from the file's dimensions.
                    int width = (int)Utils.getScreenWidth(context) / 4;
                    int newImageSize = Utils.getNewImageSize(imageWidth, imageHeight, width);

                    // If either size is zero, nothing is cached and the next GetView for this item
                    // tries the decode again.
                    if (width > 0 && newImageSize > 0)
                    {
                       bitmapsList.Add(item.ImageName, Utils.getRoundedCornerImage(Bitmap.CreateScaledBitmap(Utils.decodeSampledBitmapFromFile(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + item.ImageName, Utils.fromDpToPx(width), Utils.fromDpToPx(newImageSize)), Utils.fromDpToPx(width), Utils.fromDpToPx(newImageSize), true), 10));
                    }
                }

                if (bitmapsList.ContainsKey(item.ImageName))
                {
                    imgView.SetImageBitmap(bitmapsList[item.ImageName]);
                }
            }
			catch (Exception e)
			{
				// Errors are only logged; the view is returned as far as it was set, which may be
				// null.
				Utils.writeToDeviceLog(e);
			}
			return view;
		}
	}
}

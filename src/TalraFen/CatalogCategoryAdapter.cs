/*
 * Binds catalog entries to list rows, showing each entry's heading, subheading and a rounded
 * thumbnail. GetView reuses a recycled row when one is given, otherwise it inflates a new one. It
 * hides both button rows and applies the shared custom font. Thumbnails are decoded from the
 * catalog image folder on first use and kept in an in-memory cache keyed by image name. Entries
 * without a usable image get a shared default picture, which is decoded once.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Content.Res;
using Android.Views.InputMethods;

namespace TalraFen
{
	[Activity (Label = "CatalogCategoryAdapter")]
	public class CatalogCategoryAdapter : BaseAdapter<EventsListItem> {
		List<EventsListItem> items;
		Activity context;
		Typeface customJustifiedTextFont;

		/// <summary>
		/// Thumbnail cache keyed by image file name. This code never removes entries. A name whose
		/// computed size is not positive is never added, so it is measured again each time its row
		/// is bound.
		/// </summary>
		Dictionary<string, Bitmap> bitmapsList;

		/// <summary>
		/// Built lazily on the first row that has no cached thumbnail, then reused by every later
		/// such row.
		/// </summary>
		Bitmap noPhotoAvailableBitmap = null;
		public CatalogCategoryAdapter(Activity context, List<EventsListItem> items) : base()
		{			
			this.context = context;
			this.items = items;

			bitmapsList = new Dictionary<string, Bitmap>();

			customJustifiedTextFont = TypeFaces.getTypeface (context, Consts.appCustomJustifiedTextFont);
		}

		/// <summary>
		/// The row id is simply the position, so ids change whenever the list order changes.
		/// </summary>
		public override long GetItemId(int position)
		{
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

			try {
				EventsListItem item = items [position];
				view = convertView; // re-use an existing view, if one is available
				if (view == null) { // otherwise create a new one
					view = context.LayoutInflater.Inflate (Resource.Layout.CatalogCategoryListItemView, null);
				}

				TextView titleTextView = view.FindViewById<TextView> (Resource.Id.catalogListHeading);						
				titleTextView.Text = item.Heading;

				// GetDimension returns pixels, and dividing by density gives dp, which the
				// TextSize setter takes as sp. For example, 36 px at density 3.0 gives 12. The int
				// cast drops any fraction.
				float mPixel = context.Resources.GetDimension(Resource.Dimension.appCatalogTitleFontSize);

				float mDP = mPixel / (context.Resources.DisplayMetrics.Density); 

				titleTextView.TextSize = (int)mDP;
				TextView subTitleTextView = view.FindViewById<TextView> (Resource.Id.catalogListSubHeading);
				subTitleTextView.Text = item.SubHeading;
				view.FindViewById<LinearLayout> (Resource.Id.catalogListBottomBtnsLayout).Visibility = ViewStates.Gone;
				view.FindViewById<LinearLayout> (Resource.Id.catalogListTopBtnsLayout).Visibility = ViewStates.Gone;
				ImageView iconImageView = view.FindViewById<ImageView> (Resource.Id.catalogListThumb);

				titleTextView.SetTypeface (customJustifiedTextFont, TypefaceStyle.Normal);
				subTitleTextView.SetTypeface (customJustifiedTextFont, TypefaceStyle.Normal);

				if (iconImageView != null)
				{				
					// Clears the bitmap left by a recycled row so it cannot flash before the new
					// image is set.
					iconImageView.SetImageBitmap(null);
				}

				if (!bitmapsList.ContainsKey (item.ImageName))
				{
					BitmapFactory.Options options = new BitmapFactory.Options();
					// A bounds-only decode fills OutWidth and OutHeight without allocating pixels,
					// so the aspect ratio is known cheaply. For example, on a 1080-wide screen the
					// target width below is 270.
					options.InJustDecodeBounds =  true;
					BitmapFactory.DecodeFile(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH+"/"+item.ImageName, options);

					// Thumbnails are a quarter of the screen width, scaled to the image's
					// proportions then rounded with radius 10.
					int newImageWidth = ((int)Utils.getScreenWidth (context)) / 4;
					int newImageHeight = Utils.getNewImageSize (options.OutWidth, options.OutHeight, newImageWidth);

					// If either size is not positive, nothing is cached, and the default picture
					// is shown below.
					if (newImageWidth > 0 && newImageHeight > 0)
					{						
						bitmapsList.Add(item.ImageName, Utils.getRoundedCornerImage(Bitmap.CreateScaledBitmap(Utils.decodeSampledBitmapFromFile(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH+"/"+item.ImageName, Utils.fromDpToPx(newImageWidth), Utils.fromDpToPx(newImageHeight)), Utils.fromDpToPx(newImageWidth), Utils.fromDpToPx(newImageHeight), true), 10));
					}
				}

				if (bitmapsList.ContainsKey (item.ImageName))
				{					
					iconImageView.SetImageBitmap(bitmapsList[item.ImageName]);
				}
				else
				{
					if (noPhotoAvailableBitmap == null)
					{						
						noPhotoAvailableBitmap = Utils.getRoundedCornerImage(BitmapFactory.DecodeResource(context.Resources,Resource.Drawable.default_image), 10);
					}

					if (noPhotoAvailableBitmap != null)
					{						
						iconImageView.SetImageBitmap(noPhotoAvailableBitmap);
					}
				}

			}catch (Exception e) { 
            
				// Any failure is logged, and the view is still returned, possibly only partly
				// bound.
				Utils.writeToDeviceLog (e);
			}

			return view;
		}
	}
}

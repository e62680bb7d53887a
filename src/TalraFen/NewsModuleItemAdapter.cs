using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace TalraFen
{
	/// <summary>
	/// List adapter for news, as EventsModuleItemAdapter for events: date, title and the first
	/// image as a rounded thumbnail, cached per image name for the adapter's lifetime.
	/// </summary>
	class NewsModuleItemAdapter : BaseAdapter<EventsListItem>
	{
		List<EventsListItem> items;
		Activity context;
		Typeface verdana;
		Dictionary<string, Bitmap> bitmapsList = new Dictionary<string, Bitmap>();

		public NewsModuleItemAdapter(Activity context, List<EventsListItem> items) : base()
		{
			this.context = context;
			this.items = items;
			this.verdana = TypeFaces.getTypeface(context, "Verdana.ttf");
		}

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
			View view = convertView;
			try
			{
				EventsListItem item = items[position];
				if (view == null)
				{
					view = context.LayoutInflater.Inflate(Resource.Layout.NewsModuleItemAdapter, null);
				}

				TextView date = view.FindViewById<TextView>(Resource.Id.TxtNewsDate);
				TextView title = view.FindViewById<TextView>(Resource.Id.txtNewsTitle);
				ImageView itemImage = view.FindViewById<ImageView>(Resource.Id.ImgNewsItemleft);

				date.Text = item.Heading;
				title.Text = item.SubHeading;
				date.SetTypeface(verdana, TypefaceStyle.Normal);
				title.SetTypeface(verdana, TypefaceStyle.Bold);
				itemImage.SetImageBitmap(null);

				// News without images have an empty ImageName and keep the row without a thumbnail.
				if (!string.IsNullOrEmpty(item.ImageName) && !bitmapsList.ContainsKey(item.ImageName))
				{
					BitmapFactory.Options options = new BitmapFactory.Options();
					options.InJustDecodeBounds = true;
					BitmapFactory.DecodeFile(Consts.NEWS_MODULE_IMG_PATH + "/" + item.ImageName, options);
					// Thumbnails are a quarter of the screen width, square, rounded with radius 10.
					int firstWidth = (int)Utils.getScreenWidth(context) / 4;
					if (firstWidth > 0 && Utils.getNewImageSize(options.OutWidth, options.OutHeight, firstWidth) > 0)
					{
						int size = Utils.fromDpToPx(firstWidth);
						Bitmap decoded = Utils.decodeSampledBitmapFromFile(Consts.NEWS_MODULE_IMG_PATH + "/" + item.ImageName, size, size);
						bitmapsList.Add(item.ImageName, Utils.getRoundedCornerImage(Bitmap.CreateScaledBitmap(decoded, size, size, true), 10));
					}
				}
				if (!string.IsNullOrEmpty(item.ImageName) && bitmapsList.ContainsKey(item.ImageName))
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

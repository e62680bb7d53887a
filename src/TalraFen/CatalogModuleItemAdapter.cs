/*
 * Binds recycled product rows of one catalog category. A new row inflates its layout and builds a
 * holder with Verdana fonts; a reused row cancels the photo load in its wrapper tag and takes back
 * its holder. Rows with an image name are sized from the file's bounds before SetImageAsync
 * decodes the bitmap on a worker thread. Each pass that does not throw ends by tagging the row
 * with a fresh token source and the holder; exceptions are logged and the view is returned.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace TalraFen
{
	/// <summary>
	/// Adapter for one simple catalog category's product rows, as OrderCatalogModuleItemAdapter for
	/// the order catalog: each recycled row carries a wrapper tag with its view holder and the token
	/// source of its pending photo load.
	/// </summary>
	class CatalogModuleItemAdapter : BaseAdapter<CategoryCatalogProduct>
	{
		private List<CategoryCatalogProduct> items;
		private Activity context;
		private Typeface verdana;

		public CatalogModuleItemAdapter(Activity context, List<CategoryCatalogProduct> items) : base()
		{
			this.context = context;
			this.items = items;
			// Loaded once here, so building each row's holder only applies the typeface.
			verdana = TypeFaces.getTypeface(context, "Verdana.ttf");
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override CategoryCatalogProduct this[int position]
		{
			get { return items[position]; }
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			SimpleCatalogListViewHolder holder = null;
			var view = convertView;
			try
			{
				if (view == null)
				{
					view = context.LayoutInflater.Inflate(Resource.Layout.CatalogModuleListViewLayout, null);
					holder = new SimpleCatalogListViewHolder();
					holder.catalogProdContentLayout = view.FindViewById<LinearLayout>(Resource.Id.catalogModuleProdContentLayout);
					holder.txtName = view.FindViewById<TextView>(Resource.Id.catalogModuleProdName);
					holder.txtSubtitle = view.FindViewById<TextView>(Resource.Id.txtSubtitle);
					holder.prodImgView = view.FindViewById<ImageView>(Resource.Id.catalogModuleProdImg);
					holder.txtImgDescLabel = view.FindViewById<TextView>(Resource.Id.catalogModuleProdImgDescLbl);
					holder.txtImgDescValue = view.FindViewById<TextView>(Resource.Id.catalogModuleProdImgDescValue);
					holder.progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
					holder.txtName.SetTypeface(verdana, TypefaceStyle.Bold);
					holder.txtSubtitle.SetTypeface(verdana, TypefaceStyle.Normal);
					holder.txtImgDescLabel.SetTypeface(verdana, TypefaceStyle.Normal);
					holder.txtImgDescValue.SetTypeface(verdana, TypefaceStyle.Normal);
				}
				else if (view.Tag != null)
				{
					// The photo load started for the row's previous product must not paint this one.
					var wraper = view.Tag.JavaCast<SimpleCatalogListWraper<CancellationTokenSource>>();
					if (wraper != null)
					{
						wraper.cancellationToken.Cancel();
						holder = wraper.viewHolder;
					}
				}

				var item = items[position];
				// A new source for every bind; once stored in the tag, the next reuse of this row
				// can cancel it.
				CancellationTokenSource cts = new CancellationTokenSource();
				if (holder != null)
				{
					holder.txtName.Text = item.Name;
					holder.txtSubtitle.Text = item.Subtitle;
					holder.txtImgDescLabel.Text = item.ImgDescLabel;
					holder.txtImgDescValue.Text = item.ImgDescValue;

					if (string.IsNullOrEmpty(item.ImageName))
					{
						// Clearing the bitmap keeps a reused row from showing the previous
						// product's photo.
						holder.progressBar.Visibility = ViewStates.Gone;
						holder.prodImgView.SetImageBitmap(null);
					}
					else
					{
						holder.progressBar.Visibility = ViewStates.Visible;
						// Invisible, not Gone, so the image keeps its space while the spinner
						// shows.
						holder.prodImgView.Visibility = ViewStates.Invisible;
						// The row gets the photo's height at list width before the bitmap arrives.
						BitmapFactory.Options options = new BitmapFactory.Options();
						// Only OutWidth and OutHeight are read; no pixels are decoded here.
						options.InJustDecodeBounds = true;
						BitmapFactory.DecodeFile(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + item.ImageName, options);
						// Screen width less the list's and the content layout's side paddings,
						// e.g. 1080 - 16 - 16 - 24 - 24 = 1000.
						int maxImgWidth = (int)Utils.getScreenWidth(context) - parent.PaddingLeft - parent.PaddingRight - holder.catalogProdContentLayout.PaddingLeft - holder.catalogProdContentLayout.PaddingRight;
						// The height Utils.getNewImageSize gives for the photo's size at that
						// width; row and decode both use it.
						int maxImgHeight = Utils.getNewImageSize(options.OutWidth, options.OutHeight, maxImgWidth);
						holder.prodImgView.LayoutParameters = new LinearLayout.LayoutParams(maxImgWidth, maxImgHeight);
						SetImageAsync(holder.prodImgView, Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + item.ImageName, holder.progressBar, cts.Token, maxImgWidth, maxImgHeight);
					}
				}

				// Stored even for a fresh row, so its first reuse finds a token to cancel.
				view.Tag = new SimpleCatalogListWraper<CancellationTokenSource>
				{
					cancellationToken = cts,
					viewHolder = holder
				};
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
			return view;
		}

		/// <summary>
		/// Decodes the photo on a worker thread and shows it unless the row was reused meanwhile.
		/// </summary>
		async Task SetImageAsync(ImageView imageView, string imgPath, ProgressBar progressBar, CancellationToken cancellationToken, int maxImageWidth, int maxImageHeight)
		{
			try
			{
				imageView.SetImageBitmap(null);
				// A token cancelled before the task starts makes the await throw
				// OperationCanceledException, which is caught below; a decode already running
				// still completes.
				Bitmap bitmap = await Task.Run(() => Utils.loadImage(imgPath, maxImageWidth, maxImageHeight), cancellationToken);
				// Checked again after the await because a running decode ignores the token; a row
				// rebound meanwhile must not get this bitmap.
				if (!cancellationToken.IsCancellationRequested)
				{
					progressBar.Visibility = ViewStates.Gone;
					imageView.Visibility = ViewStates.Visible;
					imageView.SetImageBitmap(bitmap);
				}
			}
			catch (OperationCanceledException)
			{
			}
		}
	}
}

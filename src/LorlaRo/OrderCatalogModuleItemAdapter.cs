/*
 * Binds a list of catalog products to list rows, each showing the product name, its basket
 * quantity, one price row per price entry and a product image. The image is scaled to the
 * available width and decoded off the UI thread. GetView reuses recycled rows through a wrapper
 * kept in the view's Tag, which holds the view holder and a cancellation source. Cancelling that
 * source keeps a stale image load from setting its bitmap on a row that now shows another product.
 * SetImageAsync is started from GetView without being awaited, so the image arrives after the row
 * has been returned.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;
using Android.Support.V4.Widget;
using Android.Support.V4.Content;
using Android.Graphics.Drawables;
using System.Threading.Tasks;
using System.Threading;
using Android.Provider;

namespace TalraFen
{
    class OrderCatalogModuleItemAdapter : BaseAdapter<CategoryOrderCatalogProduct>
    {
		/// <summary>
		/// The indexer, Count and GetView all read this list. Assigning a new list through Items
		/// only replaces the reference and does not refresh the list view by itself.
		/// </summary>
		private List<CategoryOrderCatalogProduct> items;
        private Activity context;
        private Typeface neoSansProReg;
        private Typeface centuryGothic;
        private LayoutInflater inflater;
        /// <summary>
        /// GetView overwrites this with the content layout of the row it bound most recently, so
        /// with several visible rows it refers to whichever row was bound last.
        /// </summary>
        LinearLayout catalogProdContentBgLayout;

        public OrderCatalogModuleItemAdapter(Activity context, List<CategoryOrderCatalogProduct> items)
            : base()
        {
            this.context = context;
            this.items = items;
            // Both typefaces are loaded once per adapter and applied only when a row is first
            // inflated.
            neoSansProReg = TypeFaces.getTypeface(context, "Verdana.ttf");
            centuryGothic = TypeFaces.getTypeface(context, "ufonts.com_tr_century_gothic.ttf");
            // This inflater builds the price rows, while the row itself is inflated through the
            // activity's LayoutInflater.
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        public LinearLayout CatalogProdContentBgLayout
        {
            get
            {
                return catalogProdContentBgLayout;
            }

            set
            {
                catalogProdContentBgLayout = value;
            }
        }

        public List<CategoryOrderCatalogProduct> Items
        {
            get
            {
                return items;
            }

            set
            {
                items = value;
            }
        }

        public override long GetItemId(int position)
		{
			// The position doubles as the item id.
			return position;
		}

		public override CategoryOrderCatalogProduct this[int position]
		{
			get { return items [position]; }
		}

		public override int Count
		{
			get { return items.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// Holder stays null if a recycled view has no Tag or the cast fails. In that case the
			// whole binding block is skipped and the row keeps its old content.
			OrderCatalogListViewHolder holder = null;
			var view = convertView;
            try
            {
                if (view == null)
                {
                    view = context.LayoutInflater.Inflate(Resource.Layout.OrderCatalogModuleItemLayout, null);
                    holder = new OrderCatalogListViewHolder();
                    holder.catalogProdContentBgLayout = view.FindViewById<LinearLayout>(Resource.Id.orderCatalogProdContentBgLayout);
                    holder.txtName = view.FindViewById<TextView>(Resource.Id.catalogProductName);
                    holder.prodImgView = view.FindViewById<ImageView>(Resource.Id.catalogProductImage);
                    holder.catalogBasket = view.FindViewById<ImageView>(Resource.Id.catalogBasket);
                    holder.layoutInflate = view.FindViewById<LinearLayout>(Resource.Id.layoutInflate);
                    holder.basketQuantity = view.FindViewById<TextView>(Resource.Id.basketQuantity);
                    holder.catalogModuleBasketProductId = view.FindViewById<TextView>(Resource.Id.catalogModuleBasketProductId);
                    holder.progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar1);
                    // Fonts are set only here because recycled rows keep them.
                    holder.txtName.SetTypeface(neoSansProReg, TypefaceStyle.Bold);
                    holder.basketQuantity.SetTypeface(centuryGothic, TypefaceStyle.Bold);
                }
                else if (view.Tag != null)
                {
                    // The Tag wrapper from the previous bind gives back both the holder and the
                    // source of that bind's image load.
                    var wraper = view.Tag.JavaCast<OrderCatalogListWraper<CancellationTokenSource>>();
                    if (wraper != null)
                    {
                        // Cancelling the old load comes before rebinding, so a slow decode for the
                        // previous product cannot land on this row.
                        wraper.cancellationToken.Cancel();
                        holder = wraper.viewHolder;
                    }
                }

                var item = items[position];
                // A fresh source is made for every bind and is stored in the Tag below, so the
                // next reuse of this view can cancel it.
                CancellationTokenSource cts = new CancellationTokenSource();
                
                if (holder != null)
                {
                    // These are the horizontal padding of the list plus that of the content
                    // layout. They are subtracted from the screen width to get the image width.
                    int paddingParentLeft = parent.PaddingLeft + holder.catalogProdContentBgLayout.PaddingLeft;
                    int paddingParentRight = parent.PaddingRight + holder.catalogProdContentBgLayout.PaddingRight;

                    this.catalogProdContentBgLayout = holder.catalogProdContentBgLayout;
                    holder.catalogProdContentBgLayout.BringToFront();
                    holder.txtName.Text = item.Name;
                    holder.basketQuantity.Text = Utils.getCurrentProductTotalQuantity(item.ProductId);
                    holder.catalogModuleBasketProductId.Text = item.ProductId.ToString();
                    if (holder.layoutInflate != null)
                    {
                        // Recycled rows still hold the previous product's price rows, so they are
                        // cleared before adding new ones.
                        holder.layoutInflate.RemoveAllViews();
                    }
                    if (item.PricesList.Count > 0)
                    {
                        for (int count = 0; count < item.PricesList.Count; count++)
                        {
                            // Every price except the last gets a plain row, and the last one hides
                            // view_last. For example, with 3 prices, rows 0 and 1 keep it and row
                            // 2 hides it.
                            if (count < item.PricesList.Count - 1)
                            {
                                View catalogInnerRowsViews = inflater.Inflate(Resource.Layout.OrderCatalogInnerPriceItem, holder.layoutInflate, false);
                                TextView pricesLabel = catalogInnerRowsViews.FindViewById<TextView>(Resource.Id.orderCatalogInnerRowLabel);
                                TextView pricesValue = catalogInnerRowsViews.FindViewById<TextView>(Resource.Id.orderCatalogInnerRowValue);
                                pricesLabel.Text = item.PricesList[count].PriceLabel;
                                pricesValue.Text = item.PricesList[count].PriceValue + " " + item.Currency;
                                holder.layoutInflate.AddView(catalogInnerRowsViews);
                            }
                            else
                            {
                                View catalogInnerRowsViews = inflater.Inflate(Resource.Layout.OrderCatalogInnerPriceItem, holder.layoutInflate, false);
                                TextView pricesLabel = catalogInnerRowsViews.FindViewById<TextView>(Resource.Id.orderCatalogInnerRowLabel);
                                TextView pricesValue = catalogInnerRowsViews.FindViewById<TextView>(Resource.Id.orderCatalogInnerRowValue);
                                LinearLayout view_last = catalogInnerRowsViews.FindViewById<LinearLayout>(Resource.Id.view_last);
                                view_last.Visibility = ViewStates.Gone;
                                pricesLabel.Text = item.PricesList[count].PriceLabel;
                                pricesValue.Text = item.PricesList[count].PriceValue + " " + item.Currency;
                                holder.layoutInflate.AddView(catalogInnerRowsViews);
                            }
                        }
                    }

                    if (holder.prodImgView != null)
                    {
                        // The progress bar stays visible and the image hidden until SetImageAsync
                        // finishes the load.
                        holder.progressBar.Visibility = ViewStates.Visible;
                        holder.prodImgView.Visibility = ViewStates.Invisible;
                        BitmapFactory.Options options = new BitmapFactory.Options();
                        // With InJustDecodeBounds set, DecodeFile only fills OutWidth and
                        // OutHeight and does not allocate the bitmap.
                        options.InJustDecodeBounds = true;

                        BitmapFactory.DecodeFile(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + item.ImageName, options);

                        // For example, a 1080 px screen with 24 px padding on each side gives 1080
                        // - 24 - 24 = 1032 px.
                        int maxImgWidth = (int)Utils.getScreenWidth() - paddingParentLeft - paddingParentRight;
                        // Utils derives the height from the file's own dimensions and the target
                        // width.
                        int maxImgHeight = Utils.getNewImageSize(options.OutWidth, options.OutHeight, maxImgWidth);

                        // The image view is given its final size before the bitmap arrives, so the
                        // row already has its full height while loading.
                        holder.prodImgView.LayoutParameters = new RelativeLayout.LayoutParams(maxImgWidth, maxImgHeight);

                        // This call is not awaited, so GetView returns while the decode runs.
                        SetImageAsync(holder.prodImgView, Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + item.ImageName, holder.progressBar, cts.Token, maxImgWidth, maxImgHeight);
                    }
                }

                // This stores the current holder and cancellation source for the next time the
                // view is recycled.
                view.Tag = new OrderCatalogListWraper<CancellationTokenSource>
                {
                    cancellationToken = cts,
                    viewHolder = holder
                };

                
            }
            catch (Exception ex)
            {
                // Any exception is only logged, and the possibly half-bound view is still
                // returned.
                Utils.writeToDeviceLog(ex);
            }


            return view;
		}

        async Task SetImageAsync(ImageView imageView, string imgPath, ProgressBar progressBar, CancellationToken cancellationToken, int maxImageWidth, int maxImageHeight)
        {
            // Clearing the old bitmap keeps a recycled row from showing the previous product's
            // image during the load.
            imageView.SetImageBitmap(null);
            
            // The decode runs on the thread pool, and the code after the await touches views, so
            // it relies on resuming on the UI thread.
            using (Bitmap bitmap = await Task.Run(() => Utils.loadImage(imgPath, maxImageWidth, maxImageHeight), cancellationToken))
            {
                // This is skipped when GetView has since rebound the row and cancelled this load.
                if (!cancellationToken.IsCancellationRequested)
                {
                    progressBar.Visibility = ViewStates.Invisible;
                    imageView.Visibility = ViewStates.Visible;
                    imageView.SetImageBitmap(bitmap);
                    // Once the bitmap is set, the fixed placeholder size gives way to full width
                    // and wrap-content height.
                    imageView.LayoutParameters = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.WrapContent);
                }
            }
        }
    }    
}

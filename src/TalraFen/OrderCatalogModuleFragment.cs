/*
 * Shows one page of a category-paged product catalog: the category's products go in a list, and
 * the per-price quantities a user picks in a dialog are sent to the basket. newInstance stores the
 * pager, the category and product JSON, the title and the module, catalog and order ids in static
 * fields, so every instance sees the values from the latest call. Only the page index travels in
 * the Arguments bundle. OnCreate reads that index, OnCreateView finds the views, and
 * OnActivityCreated fills the titles, builds productsListItem and sets the adapter. Each instance
 * subscribes to OrderCatalogModuleActivity.ClickEvent in its constructor to open the quantity
 * dialog for a product id, and unsubscribes in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using System.Globalization;
using Android.Webkit;
using System.Threading.Tasks;
using Android.Support.V4.Content;
using Com.Example.PullToRefresh;
using Xamarin.Facebook.Share;
using Android;
using Android.Support.V4.App;
using Xamarin.Facebook.Share.Model;
using Android.Graphics.Drawables;
using System.IO;
using Java.IO;
using Android.Provider;
using Android.Media;
using Android.Content.Res;
using Android.Net;
using Java.Net;
using Uri = Android.Net.Uri;
using Android.Util;

namespace TalraFen
{
	class OrderCatalogModuleFragment : Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// Page index read from Arguments in OnCreate, or -1 without arguments; it indexes
		/// categJToken and moves the pager.
		/// </summary>
		int mImageNum;
		TextView txtTitle, txtPrevtitle, txtNextTitle;
		ListView listviewContent;
		private static Activity context2;
		private static ViewPager viewpg;


		/// <summary>
		/// Bundle key holding the page index.
		/// </summary>
		private static string IMAGE_DATA_EXTRA = "resId";
		/// <summary>
		/// Enumerated as properties named by category id, whose value holds "name"; static, so the
		/// latest newInstance call wins for every page.
		/// </summary>
		private static JToken categJToken;
		private static JToken prodJToken;
		/// <summary>
		/// This page's products, taken from prodJToken by category id; sent as a JSON string to the
		/// detail activity.
		/// </summary>
		JToken currentCatProductsArray;
		private static string scrTitle;
		private static int modlId;
		/// <summary>
		/// Set in OnActivityCreated so the first OnResume after creation skips the list refresh.
		/// </summary>
		private bool fromCreate;
		/// <summary>
		/// Built in OnActivityCreated; OnBasketClickEvent searches it by ProductId.
		/// </summary>
		private List<CategoryOrderCatalogProduct> productsListItem;
		private List<TableItem> tableItems = new List<TableItem>();
		/// <summary>
		/// Localized dialog labels; a label keeps its previous value when the current language key
		/// is missing.
		/// </summary>
		private string oco_quantity = "", oco_price = "", oco_item = "";
		private static int catalogId;
		private static int orderId;
		/// <summary>
		/// Writes the shared static fields before the fragment exists, then puts only imageNum in a
		/// bundle.
		/// </summary>
		public static OrderCatalogModuleFragment newInstance(int imageNum, Activity context, ViewPager viewpager, JToken categoriesJToken, JToken productsJToken, 
			                                 string screenTitle, int moduleId, int selCatalogId, int selOrderId)
		{
			viewpg = viewpager;
			var f = new OrderCatalogModuleFragment();
			categJToken = categoriesJToken;
			prodJToken = productsJToken;
			scrTitle = screenTitle;
			modlId = moduleId;
			catalogId = selCatalogId;
			orderId = selOrderId;

			// A failure here is logged and f is still returned, possibly without arguments, which
			// makes mImageNum -1.
			try
			{
				var args = new Bundle();
				args.PutInt(IMAGE_DATA_EXTRA, imageNum); 
				f.Arguments = args;
			}
			catch (System.Exception e)
			{
				Utils.writeToDeviceLog(e);
			}

			return f;
		}

		/// <summary>
		/// Subscribing to a static event means every live page hears every basket click; a page
		/// whose list lacks the id finds no product and shows nothing.
		/// </summary>
		public OrderCatalogModuleFragment()
		{
			OrderCatalogModuleActivity.ClickEvent += OnBasketClickEvent;
		}
		/// <summary>
		/// Clears the old image, decodes the bitmap on a worker thread, then sets it back on the
		/// view after the await.
		/// </summary>
		private async Task SetImageAsync(ImageView imageView, string imgPath, int maxImageWidth, int maxImageHeight)
		{
			imageView.SetImageBitmap(null);
			using(var bitmap = await Task.Run(() => Utils.loadImage(imgPath, maxImageWidth, maxImageHeight)))
			{
				imageView.Visibility = ViewStates.Visible;
				imageView.SetImageBitmap(bitmap);
			}
		}
		/// <summary>
		/// Opens a dialog for the product with this id, with one row per price entry. The row
		/// arrows edit a local list of OrderBasketItem objects, and only Confirm writes them to the
		/// basket. If productsListItem or the adapter is null, the exception is caught and logged.
		/// </summary>
		private void OnBasketClickEvent(int productIdParam)
		{
			try
			{
				CategoryOrderCatalogProduct currentProduct = null;
				// Used only as the parent for inflation layout parameters; attachToRoot is false,
				// so the dialog view is not added to it.
				LinearLayout LytContBg = ((OrderCatalogModuleItemAdapter)listviewContent.Adapter).CatalogProdContentBgLayout;
				foreach (var item in productsListItem)
				{
					if (item.ProductId == productIdParam)
					{
						currentProduct = item;
						break;
					}
				}
				if (currentProduct != null)
				{
					AlertDialog.Builder builder = new AlertDialog.Builder(this.Activity);
					AlertDialog alert = builder.Create();

					var inflater = (LayoutInflater)this.Activity.GetSystemService(Context.LayoutInflaterService);
					View view = inflater.Inflate(Resource.Layout.OrderCatalogModuleDialog, LytContBg, false);


					alert.SetView(view, 0, 0, 0, 0);

					var LytProductsContainer = view.FindViewById<LinearLayout>(Resource.Id.synop_products_container);
					Button btnConfirm = view.FindViewById<Button>(Resource.Id.synop_btn_confirm);
					Button btnCancel = view.FindViewById<Button>(Resource.Id.synop_btn_cancel);

					ImageView ImgProductPhoto = view.FindViewById<ImageView>(Resource.Id.synop_product_photo);
					TextView textLabel = view.FindViewById<TextView>(Resource.Id.oder_catalog_label_value);
					TextView textPrice = view.FindViewById<TextView>(Resource.Id.oder_catalog_price_value);
					TextView textQuantity = view.FindViewById<TextView>(Resource.Id.order_catalog_quantity_value);
					TextView textProductName = view.FindViewById<TextView>(Resource.Id.synop_product_name);


					textProductName.Text = currentProduct.Name;

					// Only "it" and "en" change the cancel text; any other language keeps the
					// layout's text, and the same key selects the labels below.
					var currentLang = Utils.selectedLanguage;
					if (currentLang == "it")
					{
						btnCancel.Text = "Cancella";
					}
					else if (currentLang == "en")
					{
						btnCancel.Text = "Cancel";
					}

					// If several entries share a label_name, the last one with the language key
					// wins.
					foreach (JToken current in Utils.getParametricsLabels(modlId.ToString()))
					{
						if (current != null && current["label_name"] != null)
						{
							switch (current["label_name"].ToString())
							{
								case "oco_quantity":
									if (current[currentLang] != null)
										this.oco_quantity = current[currentLang].ToString();
									break;
								case "oco_price":
									if (current[currentLang] != null)
										this.oco_price = current[currentLang].ToString();
									break;
								case "oco_item":
									if(current[currentLang] != null)
										this.oco_item = current[currentLang].ToString();
									break;
								default:
									break;
							}
						}
					}

					textLabel.Text = this.oco_item;
					textPrice.Text = this.oco_price;
					textQuantity.Text = this.oco_quantity;

					// The photo is bounded to a third of the screen width in both directions, e.g.
					// a 1080 px wide screen gives 360×360.
					int maxWidht = (int)(Utils.getScreenWidth() / 3f);

					SetImageAsync(ImgProductPhoto, Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + currentProduct.ImageName, maxWidht, maxWidht);

					List<OrderBasketItem> prodList = new List<OrderBasketItem>();


					// PriceId is 1-based: price entry 0 becomes PriceId 1, the same id passed to
					// getCurrentProductQuantity.
					for (int priceIndex = 0; priceIndex < currentProduct.PricesList.Count; priceIndex++)
					{
						// A for-loop variable is shared by all iterations when captured, so this
						// copy gives each row's handlers their own index.
						int prIndex = priceIndex;

						View subProdView = inflater.Inflate(Resource.Layout.OrderCatalogModuleLabelPrice, LytProductsContainer, false);
						TextView tx = subProdView.FindViewById<TextView>(Resource.Id.synop_subproduct_label);
						TextView txPrice = subProdView.FindViewById<TextView>(Resource.Id.synop_subproduct_price);
						TextView txtQuantity = subProdView.FindViewById<TextView>(Resource.Id.synop_subproduct_quantity);
						ImageView imgLeftClickNumber = subProdView.FindViewById<ImageView>(Resource.Id.synop_subproduct_left_div_img_click);
						ImageView imgRightClickNumber = subProdView.FindViewById<ImageView>(Resource.Id.synop_subproduct_right_div_img_click);
						// Starts from the quantity already in the basket; captured by both arrow
						// handlers to track the shown number alongside prodItem.Quantity.
						int ProdQuantity = Utils.getCurrentProductQuantity(currentProduct.ProductId, prIndex + 1);
						tx.Text = currentProduct.PricesList[prIndex].PriceLabel;
						txPrice.Text = currentProduct.PricesList[prIndex].PriceValue + " " + currentProduct.Currency;
						txtQuantity.Text = ProdQuantity.ToString();
						double priceDouble;
						// Invariant culture and decimal point only: "12.50" gives 12.5, while
						// "1,200" or "-3" fail and leave 0; Trim is needed because surrounding
						// white space is not allowed.
						double.TryParse(currentProduct.PricesList[prIndex].PriceValue.Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out priceDouble);

						OrderBasketItem prodItem = new OrderBasketItem();
						prodItem.Price = priceDouble;
						prodItem.PriceId = prIndex + 1;
						prodItem.Quantity = ProdQuantity;
						prodItem.Currency = currentProduct.Currency;
						prodItem.Title = currentProduct.Name + " - " + currentProduct.PricesList[prIndex].PriceLabel;
						prodItem.ProductId = currentProduct.ProductId;
						prodList.Add(prodItem);

						LytProductsContainer.AddView(subProdView);

						// Hiding the minus arrow at zero keeps the UI from going below zero.
						if (ProdQuantity <= 0)
							imgLeftClickNumber.Visibility = ViewStates.Invisible;
						else
							imgLeftClickNumber.Visibility = ViewStates.Visible;

						// Decrements the matching PriceId item. If the count is 1 before the
						// decrement it becomes 0, so the arrow hides.
						imgLeftClickNumber.Click += delegate (object sender3, EventArgs e3)
						{
							foreach (var itemProd in prodList)
							{
								if (itemProd.PriceId.Equals(prIndex + 1))
								{
									itemProd.Quantity--;
									break;
								}
							}
							if (ProdQuantity <= 1)
								imgLeftClickNumber.Visibility = ViewStates.Invisible;
							txtQuantity.Text = (--ProdQuantity).ToString();

						};
						// After an increment the count is at least 1, so the minus arrow is always
						// shown again.
						imgRightClickNumber.Click += delegate (object sender3, EventArgs e3)
						{
							foreach (var itemProd in prodList)
							{
								if (itemProd.PriceId.Equals(prIndex + 1))
								{
									itemProd.Quantity++;
									break;
								}
							}
							if (ProdQuantity >= 0)
								imgLeftClickNumber.Visibility = ViewStates.Visible;
							txtQuantity.Text = (++ProdQuantity).ToString();

						};

					}
					// Widens the shown dialog to the full screen width, with height fitting its
					// content.
					alert.Show();
					alert.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

					// The button is handled by touch: Down darkens it with a multiply filter,
					// Cancel clears it, and Up clears it and acts as the click.
					btnConfirm.Touch += delegate (object sender2, View.TouchEventArgs e2)
					{
						try
						{
							Button btn = (Button)sender2;
							if (e2.Event.Action == MotionEventActions.Down)
							{
								btn.Background.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
							}
							if (e2.Event.Action == MotionEventActions.Cancel)
							{
								btn.Background.ClearColorFilter();
							}

							if (e2.Event.Action == MotionEventActions.Up)
							{
								btn.Background.ClearColorFilter();
								// Options with a positive quantity, or already in the basket, are
								// sent to the basket, and each one is sent once per confirm.
								foreach (var current in prodList)
								{
									if (current.Quantity > 0 || Utils.getCurrentProductQuantity(current.ProductId, current.PriceId) > 0)
										Utils.addProductIntoBasket(current);
								}

								// After sending, the local list is released and the dialog closed,
								// then the list rows are redrawn.
								prodList.Clear();
								prodList = null;
								alert.Dismiss();
								((OrderCatalogModuleItemAdapter)listviewContent.Adapter).NotifyDataSetChanged();
							}
						}
						catch (System.Exception ex)
						{
							Utils.writeToDeviceLog(ex);
						}
					};
					// Cancel discards the prodList edits; the basket is untouched.
					btnCancel.Touch += delegate (object sender1, View.TouchEventArgs e1)
					{
						try
						{
							Button btn = (Button)sender1;
							if (e1.Event.Action == MotionEventActions.Down)
							{
								btn.Background.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
							}
							if (e1.Event.Action == MotionEventActions.Cancel)
							{
								btn.Background.ClearColorFilter();
							}

							if (e1.Event.Action == MotionEventActions.Up)
							{
								btn.Background.ClearColorFilter();
								alert.Dismiss();
							}
						}
						catch (System.Exception ex)
						{
							Utils.writeToDeviceLog(ex);
						}
					};
				}

			}
			catch (System.Exception e)
			{
				Utils.writeToDeviceLog(e);
			}


		}
				
		/// <summary>
		/// Arguments are absent when the fragment was not made by newInstance, giving -1.
		/// </summary>
		public override void OnCreate(Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);
				mImageNum = Arguments != null ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;
			}
			catch (System.Exception e)
			{
				Utils.writeToDeviceLog(e);
			}

		}

		/// <summary>
		/// Only looks up views; their text is filled in OnActivityCreated, once mImageNum and the
		/// static JSON are available.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.OrderCatalogModuleFragment_Layout, container, false);
			try
			{
				txtTitle = view.FindViewById<TextView>(Resource.Id.modules_main_title);
				txtPrevtitle = view.FindViewById<TextView>(Resource.Id.order_catalog_prev_cat);
				txtNextTitle = view.FindViewById<TextView>(Resource.Id.order_catalog_next_cat);
				listviewContent = view.FindViewById<ListView>(Resource.Id.order_catalog_module_listview);
			}
			catch (System.Exception e)
			{
				Utils.writeToDeviceLog(e);
			}

			return view;
		}

		/// <summary>
		/// Sets the current, previous and next category titles and builds the product list. With 3
		/// categories and index 2, the previous title comes from index 1 and the next stays blank.
		/// An index outside the range throws, and the exception is logged.
		/// </summary>
		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			try
			{
				base.OnActivityCreated(savedInstanceState);
				fromCreate = true;
				txtTitle.Text = categJToken.ElementAt(mImageNum).First()["name"].ToString();
				txtPrevtitle.Text = "";
				txtNextTitle.Text = "";
				if (mImageNum > 0)
				{
					txtPrevtitle.Text = categJToken.ElementAt(mImageNum - 1).First()["name"].ToString();
				}
				if (mImageNum < categJToken.Count() - 1)
				{
					txtNextTitle.Text = categJToken.ElementAt(mImageNum + 1).First()["name"].ToString();
				}
				txtNextTitle.SetTypeface(TypeFaces.getTypeface(this.Activity, Consts.fontTitle), TypefaceStyle.Normal);
				txtPrevtitle.SetTypeface(TypeFaces.getTypeface(this.Activity, Consts.fontTitle), TypefaceStyle.Normal);
				txtTitle.SetTypeface(TypeFaces.getTypeface(this.Activity, Consts.fontTitle), TypefaceStyle.Normal);

				string catIdString = "";


				// The property name is the category id that keys prodJToken.
				catIdString = (categJToken.ElementAt(mImageNum) as JProperty).Name;

				// With no products for this category, no adapter or click handler is set and the
				// list stays empty.
				if (prodJToken != null && prodJToken.HasValues)
				{
					currentCatProductsArray = prodJToken[catIdString];

					if (currentCatProductsArray != null && currentCatProductsArray.Count() > 0)
					{
						productsListItem = new List<CategoryOrderCatalogProduct>();
						foreach (JToken current in currentCatProductsArray)
						{
							if (current != null)
							{
								// Missing fields become empty strings, and only the first image is
								// used.
								string currentName = current["name"] != null ? current["name"].ToString() : "";
								string currentImageName = "", currentCurrency = current["currency"] != null ? current["currency"].ToString() : "";
								if (current["images"] != null && current["images"].Count() > 0)
								{
									currentImageName = current["images"][0]["name"] != null ? current["images"][0]["name"].ToString() : "";
								}
								List<OrderCatalogPriceEntry> pricesList = new List<OrderCatalogPriceEntry>();
								if (current["prices"] != null && current["prices"].Count() > 0)
								{
									foreach (var currentPrice in current["prices"])
									{
										if (currentPrice != null)
										{

											string labelCurrPrice = currentPrice["label"] != null ? currentPrice["label"].ToString() : "";
											string valueCurrPrice = currentPrice["price"] != null ? currentPrice["price"].ToString() : "";

											// Entries missing a label or price are dropped, so
											// PriceId counts only the kept entries.
											if (!string.IsNullOrEmpty(labelCurrPrice) && !string.IsNullOrEmpty(valueCurrPrice))
											{
												pricesList.Add(new OrderCatalogPriceEntry
												{
													PriceLabel = labelCurrPrice,
													PriceValue = valueCurrPrice
												});
											}
										}
									}
								}
								int idCurr;
								// A missing id becomes -1, and a non-numeric id makes TryParse
								// yield 0.
								int.TryParse(current["id"] != null ? current["id"].ToString() : "-1", out idCurr);
								CategoryOrderCatalogProduct currentProduct = new CategoryOrderCatalogProduct();
								currentProduct.Name = currentName;
								currentProduct.ImageName = currentImageName;
								currentProduct.PricesList = pricesList;
								currentProduct.Currency = currentCurrency;
								currentProduct.ProductId = idCurr;
								productsListItem.Add(currentProduct);
							}


						}
						listviewContent.Adapter = new OrderCatalogModuleItemAdapter(Activity, productsListItem);

						listviewContent.ItemClick += OnListViewItemClick;
					}
				}
			}
			catch (System.Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}


		}

		/// <summary>
		/// Opens the product detail screen; ReorderToFront brings an existing instance of that
		/// activity forward instead of stacking a new one. The list position matches the order of
		/// the products array because productsListItem was built in that order.
		/// </summary>
		public void OnListViewItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				Intent productDetail = new Intent(Activity, typeof(OrderCatalogModuleSubcategoryActivity));
				productDetail.SetFlags(ActivityFlags.ReorderToFront);
				productDetail.PutExtra("moduleId", modlId);
				productDetail.PutExtra("pageTitle", scrTitle);
				productDetail.PutExtra("productIndex", e.Position);
				productDetail.PutExtra("categoryName", txtTitle.Text);
				productDetail.PutExtra("catalogId", catalogId);
				if(currentCatProductsArray != null)
					productDetail.PutExtra("productsArrayString", currentCatProductsArray.ToString());

				StartActivity(productDetail);

			}
			catch (System.Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Refreshes the list on every resume except the first one after creation, e.g. when
		/// returning from the detail screen.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();
			if (!fromCreate)
			{
				if(listviewContent != null && listviewContent.Adapter != null)
					((OrderCatalogModuleItemAdapter)listviewContent.Adapter).NotifyDataSetChanged();
			}
			else
			{
				fromCreate = false;
			}
		}

		/// <summary>
		/// Moves the shared pager one page on from this fragment's index; CatalogPrevItem below
		/// moves it one page back.
		/// </summary>
		public void CatalogNextItem(object sender, EventArgs e)
		{
			try
			{
				viewpg.CurrentItem = mImageNum + 1;
			}
			catch (System.Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		public void CatalogPrevItem(object sender, EventArgs e)
		{
			try
			{
				viewpg.CurrentItem = mImageNum - 1;

			}
			catch (System.Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
		/// <summary>
		/// Forces a garbage collection once the view is torn down.
		/// </summary>
		public override void OnDestroyView()
		{
			base.OnDestroyView();
			GC.Collect();
		}
		/// <summary>
		/// Unsubscribing from the static event lets a destroyed fragment stop receiving basket
		/// clicks and drop its view references before the forced collection.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			OrderCatalogModuleActivity.ClickEvent -= OnBasketClickEvent;
			if (txtTitle != null)
			{
				txtTitle = null;
			}
			if (txtPrevtitle != null)
			{
				txtPrevtitle = null;
			}
			if (txtNextTitle != null)
			{
				txtNextTitle = null;
			}
			if (listviewContent != null)
			{
				listviewContent = null;
			}
			GC.Collect();

		}
	}
}

/*
 * Shows one product from a catalog list as a page inside an outer ViewPager and lets the user put
 * its price variants into a basket. newInstance stores the product array, pager, category name,
 * module id and report list in static fields, and stores the page position in the fragment's
 * arguments. OnCreate reads the position back, OnCreateView binds the views, and OnActivityCreated
 * fills them from the product at that position: thumbnails and an inner slider, neighbour titles,
 * an HTML description, custom fields and price rows. The price rows collected there are passed to
 * BasketOrderClick, which opens a dialog with one quantity stepper per price and writes the chosen
 * items to the basket through Utils when confirmed. Touch handlers on the share icons, the link
 * text and the request icon start sharing, a view intent or the request screen.
 */
using System;
using Android.Support.V4.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using System.IO;
using Android.Content;
using Android.App;
using Android.Support.V4.View;
using Android.Net;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;
using System.Globalization;
using Android.Text.Method;
using Android.Runtime;
using System.Linq;
using Android.Webkit;

namespace LorlaRo
{		
	/// <summary>
	/// Each instance renders the product at mImageNum of the shared productsJToken array; several
	/// instances can exist at once in the outer pager, and all of them read the same static data.
	/// </summary>
	internal class OrderCatalogModuleSubcategoryFragment : Android.Support.V4.App.Fragment
	{		
		#region Fields

		/// <summary>
		/// Position of the shown product in productsJToken, read from the arguments in OnCreate; it
		/// is -1 when no arguments are set. Neighbour titles, pager moves and the event raised in
		/// OnActivityCreated all use it.
		/// </summary>
		private int mImageNum;

		private TextView txtItemName;
		private TextView txtPizzaName, txtTitleContent;
		private ImageView imgBasket;
		private TextView basketQuantity;
		private LinearLayout layPizzaTypes;
		/// <summary>
		/// Name of the product's first image entry, whether or not that file exists on disk. It
		/// drives the bounds decode, the basket dialog thumbnail, the share handlers and
		/// ImageIdEvent, and it is empty when the product has no images, so the share handlers then
		/// show messageNoImage instead.
		/// </summary>
		private string imageName;

		private LinearLayout catalogProdContentBgLayout;
		private LinearLayout imgShadowLayout;
		/// <summary>
		/// Set in OnCreateView for the "en" and "it" languages only; any other language leaves it
		/// null.
		/// </summary>
		private string messageNoImage;
		private RelativeLayout layoutContent;
		private LinearLayout imageContentLayout;
		private RelativeLayout imageHolderContentLayout;
		/// <summary>
		/// The static fields are shared by every instance and overwritten by each newInstance call,
		/// so a fragment reads whatever the latest call stored, not necessarily the values it was
		/// created with.
		/// </summary>
		private  static ViewPager viewpg;
		private  static JToken productsJToken;	
		private static string catName;
		private	LinearLayout catalogModuleProductFragmentContentLayout;
		private TextView txtnextTitle, txtPrevtitle;

		private ImageView imgShareFacebook, imgShareGoogle, imgShareTwitter, imgShareLinkedin;
		/// <summary>
		/// Column titles for the basket dialog, looked up per language in BasketOrderClick. A label
		/// missing from the parameters keeps its earlier value, because these instance fields
		/// outlive each dialog.
		/// </summary>
		string oco_quantity = string.Empty, oco_price = string.Empty, oco_item = string.Empty;

		private LinearLayout catalogModuleViewPagerLayout;
		private LinearLayout catalogModuleFields;

		private ViewPager viewPagerSlider;
		private CatalogSliderImageAdapter adapterSlider;
		/// <summary>
		/// Names of the product's images whose files exist under
		/// ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH, in JSON order. The list feeds the inner slider,
		/// the thumbnails (up to three) and the full-screen gallery.
		/// </summary>
		private List<string> sliderImages;
		private ScrollView scrollViewCatalogSubcateg;
		private LinearLayout linearPrices;
		private LinearLayout layoutDescr;
		private TextView descriptionTitle;
		private WebView longDescriptionWebView;
		private	TextView linkMask;
		/// <summary>
		/// Target of the link text; OnTouchLinkUrl may put a scheme in front of it and stores the
		/// result back here.
		/// </summary>
		private string linkUrl;
		private ImageView image1, image2, image3;
		private RelativeLayout imageLayoutClick;
		private ImageView imgReqRep;
		private static int _moduleId;
		/// <summary>
		/// Product id as text, sent as contentId to the request screen.
		/// </summary>
		private string idcontent;
		private static List<CategoryReportRequest> requestReportList;
		private static bool showRequest;
		private static Activity context;

		#endregion		
		
		#region Constructors	

		public OrderCatalogModuleSubcategoryFragment() { }

		#endregion		
		
		#region Delegates

		public delegate void ImageIdDelegate(int imgNum, string imageid);
		/// <summary>
		/// Bundle key holding the position. The framework restores values in Arguments when it
		/// recreates the fragment; the static fields are not part of that.
		/// </summary>
		static string IMAGE_DATA_EXTRA = "resId";
		
		#endregion		
		
		#region Events
		
	
		/// <summary>
		/// Raised at the end of OnActivityCreated with the position and imageName, so a listener
		/// attached after newInstance learns which image this page shows.
		/// </summary>
		public event ImageIdDelegate ImageIdEvent;

		
		#endregion		
		
		#region Static Methods

		/// <summary>
		/// Creates a page for position imageNum. The context, pager and product data are stored
		/// statically before the instance is returned, and only the position goes into the argument
		/// bundle. If building the bundle fails, the failure is logged and the fragment is returned
		/// without arguments, which OnCreate turns into position -1.
		/// </summary>
		public static OrderCatalogModuleSubcategoryFragment newInstance(int imageNum, Activity _context, ViewPager viewpgr, JToken productsArrayJToken, string categoryName, int moduleId, List<CategoryReportRequest> reqReportList, bool showReq)
		{
			viewpg = viewpgr;
			OrderCatalogModuleSubcategoryFragment f         = new OrderCatalogModuleSubcategoryFragment();
			productsJToken = productsArrayJToken;
			catName	   = categoryName;
			_moduleId = moduleId;
			requestReportList = reqReportList;
			showRequest = showReq;
			context = _context;
			try
			{
				Bundle args = new Bundle();
				args.PutInt(IMAGE_DATA_EXTRA, imageNum);
				f.Arguments = args;
			}
			catch(Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}			
			return f;
		}
		
		#endregion
		
		#region Methods
		
		public override void OnCreate(Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);
				// Falls back to -1 when no arguments were attached.
				mImageNum = Arguments != null ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;
			}
			catch(Exception e)
			{
				Utils.writeToDeviceLog(e);
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Inflated without attaching, because the framework adds the returned view to
			// container itself.
			View view = inflater.Inflate(Resource.Layout.OrderCatalogModuleSubcategoryFragment, container, false);

			try
			{
				catalogModuleViewPagerLayout = view.FindViewById<LinearLayout>(Resource.Id.catalogModuleViewPagerLayout);
				viewPagerSlider = view.FindViewById<ViewPager>(Resource.Id.viewPagerSlider);;
				txtItemName = view.FindViewById<TextView>(Resource.Id.txtItemName);	
				imageHolderContentLayout = view.FindViewById<RelativeLayout>(Resource.Id.imageHolderContentLayout);	
				imageContentLayout = view.FindViewById<LinearLayout>(Resource.Id.imageContentLayout);	
				catalogModuleProductFragmentContentLayout = view.FindViewById<LinearLayout>(Resource.Id.catalogModuleProductFragmentContentLayout);

				txtPizzaName = view.FindViewById<TextView>(Resource.Id.txtPizzaName);	
				imgBasket = view.FindViewById<ImageView>(Resource.Id.imgBasket);
				basketQuantity = view.FindViewById<TextView>(Resource.Id.basketQuantity);
				linearPrices = view.FindViewById<LinearLayout>(Resource.Id.linearPrices);
				layPizzaTypes = view.FindViewById<LinearLayout>(Resource.Id.layPizzaTypes);
				txtTitleContent = view.FindViewById<TextView>(Resource.Id.txtTitleContent);
				// Used in BasketOrderClick only as the layout-params parent when the dialog view
				// is inflated.
				catalogProdContentBgLayout = view.FindViewById<LinearLayout>(Resource.Id.imageContentLayout);
				layoutContent = view.FindViewById<RelativeLayout>(Resource.Id.layoutContent);
				imgShadowLayout = view.FindViewById<LinearLayout>(Resource.Id.imgShadowLayout);
				scrollViewCatalogSubcateg = view.FindViewById<ScrollView>(Resource.Id.scrollViewCatalogSubcateg);
				txtnextTitle = view.FindViewById<TextView>(Resource.Id.txtnextTitle);
				txtPrevtitle = view.FindViewById<TextView>(Resource.Id.txtPrevtitle);			

				imgShareFacebook = view.FindViewById<ImageView>(Resource.Id.imgShareFacebook);
				imgShareGoogle = view.FindViewById<ImageView>(Resource.Id.imgShareGoogle);
				imgShareTwitter = view.FindViewById<ImageView>(Resource.Id.imgShareTwitter);
				imgShareLinkedin = view.FindViewById<ImageView>(Resource.Id.imgShareLinkedin);

				if(Utils.selectedLanguage == "en")			
					messageNoImage = "There is no picture available";
				else if(Utils.selectedLanguage == "it")			
					messageNoImage = "Non ci sono immagini disponibili";		
				
				// The share icons use Touch rather than Click, so each handler can tint its icon
				// on press and clear the tint on release or cancel.
				imgShareFacebook.Touch += delegate (object sender, View.TouchEventArgs e) { OnFacebookTouch(sender,e); };
				imgShareGoogle.Touch += delegate (object sender, View.TouchEventArgs e) { OnGoogleTouch(sender,e); };
				imgShareTwitter.Touch += delegate (object sender, View.TouchEventArgs e) { OnTwitterTouch(sender,e); };
				imgShareLinkedin.Touch += delegate (object sender, View.TouchEventArgs e) { OnLinkedinTouch(sender,e); };
				image1 = view.FindViewById<ImageView>(Resource.Id.image1);	
				image2 = view.FindViewById<ImageView>(Resource.Id.image2);	
				image3 = view.FindViewById<ImageView>(Resource.Id.image3);
				imageLayoutClick =  view.FindViewById<RelativeLayout>(Resource.Id.imageLayoutClick);
				layoutDescr = view.FindViewById<LinearLayout>(Resource.Id.layoutDescr);
			 	descriptionTitle = view.FindViewById<TextView>(Resource.Id.descriptionTitle);
				catalogModuleFields = view.FindViewById<LinearLayout>(Resource.Id.catalogModuleFields);
				longDescriptionWebView = view.FindViewById<WebView>(Resource.Id.webViewLongDescription);
				linkMask = view.FindViewById<TextView>(Resource.Id.linkMask);
				imgReqRep = view.FindViewById<ImageView>(Resource.Id.imgReqRep);

				// The request icon is shown only when the caller passed showReq as true.
				if(showRequest)
					imgReqRep.Visibility = ViewStates.Visible;
				else
					imgReqRep.Visibility = ViewStates.Gone;
			}
			catch(Exception e)
			{
				Utils.writeToDeviceLog(e);
			}
			return view;
		}		

		public override void OnActivityCreated(Bundle savedInstanceState)
		{		
			try
			{
				base.OnActivityCreated(savedInstanceState);

				// Inflater for the custom-field rows and price rows added further down.
				var inflater = (LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService);

				Typeface typeNormal = TypeFaces.getTypeface (Activity, "Verdana.ttf");
				Typeface typeBold = TypeFaces.getTypeface (Activity, "Verdana.ttf");	
				Typeface typeBasket = TypeFaces.getTypeface (this.Activity, "ufonts.com_tr_century_gothic.ttf");	

				// Reads the product at this position before the range check further down. Each
				// image entry whose file is found on disk is kept for the slider.
				JToken jtPhotos = productsJToken[mImageNum]["images"];
				sliderImages = new List<string>();
				foreach(JToken jtImg in jtPhotos)
				{
					if(jtImg != null)
					{
						string imgname = jtImg["name"].ToString();
						if(File.Exists(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgname))
							sliderImages.Add(imgname);
					}
				}

				// With no image files on disk, the inner pager gets no adapter and stays empty.
				if(sliderImages.Count > 0)
				{
					adapterSlider = new CatalogSliderImageAdapter(ChildFragmentManager,sliderImages,false, viewpg, scrollViewCatalogSubcateg, viewPagerSlider, true);			
					
					viewPagerSlider.Adapter = adapterSlider;
					// Any page change in the inner slider sets a static flag on
					// CatalogModuleSubcategoryActivity.
					viewPagerSlider.PageSelected += (object sender, ViewPager.PageSelectedEventArgs e) => {
						CatalogModuleSubcategoryActivity.fromInnerPageSlide = true;
					};
				}
				
				// Everything below runs only when the position is not past the last product.
				if(productsJToken.Count() - 1 >= mImageNum)
				{
					// Neighbour titles: the first product shows only a next title, the last only a
					// previous one, and any other shows both. With three products, position 0
					// shows title 1, position 2 shows title 1, and position 1 shows titles 0 and
					// 2. A single product leaves both titles empty.
					if(mImageNum == 0)
					{
						txtPrevtitle.Text = string.Empty;
						txtnextTitle.Text = string.Empty;

						if(productsJToken.Count() > 1 && productsJToken.Count() - 1 > mImageNum)
							txtnextTitle.Text = productsJToken[mImageNum + 1] != null && productsJToken[mImageNum+1]["title"] != null ?
								productsJToken[mImageNum + 1]["title"].ToString() : string.Empty;
					}
					else if(mImageNum == productsJToken.Count() - 1)
					{
						txtPrevtitle.Text = string.Empty;
						txtnextTitle.Text = string.Empty;
						txtPrevtitle.Text = productsJToken[(mImageNum - 1)] != null && productsJToken[(mImageNum - 1)]["title"] != null ?
							productsJToken[(mImageNum - 1)]["title"].ToString() : string.Empty;
					}
					else
					{
						txtPrevtitle.Text = productsJToken[(mImageNum - 1)] != null && productsJToken[(mImageNum - 1)]["title"] != null ?
							productsJToken[(mImageNum - 1)]["title"].ToString() : string.Empty;
						txtnextTitle.Text = productsJToken[(mImageNum + 1)] != null && productsJToken[(mImageNum + 1)]["title"] != null ?
							productsJToken[(mImageNum + 1)]["title"].ToString() : string.Empty;
					}				

	                // First image name of the product; it is empty when the images array is
	                // missing or empty.
	                imageName = productsJToken[mImageNum]["images"] != null 
						&& productsJToken[mImageNum]["images"].HasValues && productsJToken[mImageNum]["images"][0]["name"] != null 
						&& productsJToken[mImageNum]["images"].HasValues && productsJToken[mImageNum]["images"][0]["name"] != null ? 
						productsJToken[mImageNum]["images"][0]["name"].ToString() : string.Empty;

					// Decodes only the file header, which fills OutWidth and OutHeight without
					// allocating pixels. getNewImageSize turns these sizes into a height for the
					// current screen width.
					var bmOpitions = new BitmapFactory.Options{ InJustDecodeBounds = true };            
					BitmapFactory.DecodeFile(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageName, bmOpitions);
					
					int screenWidth = (int)Utils.getScreenWidth(Activity);
					int screenHeight = Utils.getNewImageSize(bmOpitions.OutWidth, bmOpitions.OutHeight, screenWidth);

					// If either size is not positive, the thumbnail area is hidden and no bitmap
					// is loaded.
					if(screenWidth > 0 && screenHeight > 0)
					{
						if(sliderImages.Count > 0)
						{
							// Thumbnails are filled in slider order, up to three. Unused slots are
							// made Invisible, which keeps their space in the layout; images past
							// the third appear only in the slider and the gallery.
							if(sliderImages.Count == 1)
							{
								// The requested size is the screen width and the computed height,
								// each passed through fromDpToPx. The managed bitmap wrapper is
								// disposed once the ImageView has it.
								using(Bitmap bmp = Utils.decodeSampledBitmapFromFile(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages[0], Utils.fromDpToPx(screenWidth), Utils.fromDpToPx(screenHeight)))
								{
									image1.SetImageBitmap (bmp);
								}
								image2.Visibility = ViewStates.Invisible;
								image3.Visibility = ViewStates.Invisible;
							}
							else if(sliderImages.Count == 2)
							{
								using(Bitmap bmp = Utils.decodeSampledBitmapFromFile(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages[0], Utils.fromDpToPx(screenWidth), Utils.fromDpToPx(screenHeight)))
								{
									image1.SetImageBitmap (bmp);
								}

								using(Bitmap bmp = Utils.decodeSampledBitmapFromFile(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages[1], Utils.fromDpToPx(screenWidth), Utils.fromDpToPx(screenHeight)))
								{									
									image2.SetImageBitmap (bmp);
								}
								image3.Visibility = ViewStates.Invisible;
							}					
							else if(sliderImages.Count >= 3)
							{						
								using(Bitmap bmp = Utils.decodeSampledBitmapFromFile(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages[0], Utils.fromDpToPx(screenWidth), Utils.fromDpToPx(screenHeight)))
								{		
									image1.SetImageBitmap (bmp);
								}

								using(Bitmap bmp = Utils.decodeSampledBitmapFromFile(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages[1], Utils.fromDpToPx(screenWidth), Utils.fromDpToPx(screenHeight)))
								{						
									image2.SetImageBitmap (bmp);
								}

								using(Bitmap bmp = Utils.decodeSampledBitmapFromFile(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages[2], Utils.fromDpToPx(screenWidth), Utils.fromDpToPx(screenHeight)))
								{										
									image3.SetImageBitmap (bmp);
								}
							}
						}		 
					}
					else
					{
						imageLayoutClick.Visibility = ViewStates.Gone;
					}

					// Tapping the thumbnail area opens the full-screen gallery through
					// OnImageCLick. The handler is attached even when the area has been hidden
					// above.
					imageLayoutClick.Click += OnImageCLick;

					idcontent = productsJToken[mImageNum]["id"] != null? productsJToken[mImageNum]["id"].ToString() : string.Empty;

					txtPizzaName.Text = productsJToken[mImageNum]["name"] != null ? productsJToken[mImageNum]["name"].ToString() : string.Empty;					
					txtItemName.Text = catName;
					txtTitleContent.Text = productsJToken[mImageNum]["subTitle"] != null ? productsJToken[mImageNum]["subTitle"].ToString() : string.Empty;

					descriptionTitle.SetTypeface(typeNormal, TypefaceStyle.Bold);
					descriptionTitle.Text = productsJToken[mImageNum]["longDescriptionLabel"] != null ? productsJToken[mImageNum]["longDescriptionLabel"].ToString() : string.Empty;
					string longDescr = productsJToken[mImageNum]["longDescription"] != null ? productsJToken[mImageNum]["longDescription"].ToString() : string.Empty;

					// Description page template. The braces the CSS @font-face block needs are
					// supplied as format arguments 0 and 1, because literal braces would clash
					// with string.Format placeholders. Argument 2 is the font size and argument 3
					// is the description HTML.
					string stringPage = "<html>\r\n<head>\r\n<style >\r\n" +
						"@font-face " +
						"{0}" +
						"font-family: Verdana; " +
						"src: url(Verdana.ttf);" +						
						"{1}\r\n" +						
						"</style >\r\n</head>\r\n" +
						"<body style='font-family:Verdana; line-height: 110%; text-align:justify;font-size:{2}px;margin: 0px 0px 0px 0px;'>" +
						"{3}" +
						"</body>\r\n</html>";
										
					// Relative URLs in the page resolve against the app's Fonts asset folder, so
					// url(Verdana.ttf) loads the bundled font.
					var baseUrl = "file:///android_asset/Fonts/";					
					// GetDimension returns physical pixels; dividing by the density gives CSS
					// pixels, which the WebView scales itself. For example, 28 pixels at density
					// 2.0 gives 14.
					var fontSizeInPixel =  Resources.GetDimension(Resource.Dimension.webview_text_size) / Resources.DisplayMetrics.Density;
					longDescriptionWebView.LoadDataWithBaseURL(baseUrl,string.Format(stringPage,"{","}",fontSizeInPixel,longDescr),"text/html","UTF-8",null);
					// Not focusable, so touching the description does not move input focus to the
					// WebView.
					longDescriptionWebView.Focusable = false;
					longDescriptionWebView.FocusableInTouchMode = false;	

					longDescriptionWebView.SetBackgroundColor(Color.Transparent);  
					longDescriptionWebView.SetLayerType (Android.Views.LayerType.Software, null);
					longDescriptionWebView.Settings.SetRenderPriority (WebSettings.RenderPriority.High);		          

					linkMask.Text = productsJToken[mImageNum]["linkMask"] != null ? productsJToken[mImageNum]["linkMask"].ToString() : string.Empty;
					linkUrl = productsJToken[mImageNum]["linkUrl"] != null ? productsJToken[mImageNum]["linkUrl"].ToString() : string.Empty;					

					// The link is opened from the touch handler, which also colours the text while
					// it is pressed.
					linkMask.Touch += OnTouchLinkUrl;

					if(string.IsNullOrEmpty(descriptionTitle.Text))
						descriptionTitle.Visibility = ViewStates.Gone;

					if(string.IsNullOrEmpty(linkMask.Text))
						linkMask.Visibility = ViewStates.Gone;

					// The whole description block is hidden only when the title, the HTML text and
					// the link text are all empty.
					if(string.IsNullOrEmpty(descriptionTitle.Text) && string.IsNullOrEmpty(longDescr) && string.IsNullOrEmpty(linkMask.Text))
						layoutDescr.Visibility = ViewStates.Gone;

					int prSpacing = 0;
					// Custom fields become label/value rows built from the price row layout, with
					// its currency cell hidden. Entries with a missing or empty label or value are
					// skipped.
					if(productsJToken[mImageNum][(object) "customFields"] != null && productsJToken[mImageNum][(object) "customFields"].HasValues)
					{
						foreach(JToken jt in productsJToken[mImageNum][(object) "customFields"])
						{
							if(jt != null && jt["label"] != null && jt["value"] != null && jt["label"].ToString() != string.Empty && jt["value"].ToString() != string.Empty)
							{
								prSpacing = 14;

								string label = jt["label"] != null ? jt["label"].ToString() : string.Empty;
								string value = jt["value"] != null ? jt["value"].ToString() : string.Empty;

								View vw = inflater.Inflate (Resource.Layout.OrderCatalogProd, catalogModuleProductFragmentContentLayout, false);

								TextView product_types = vw.FindViewById<TextView>(Resource.Id.catalogProdTypeType);
								TextView product_prices = vw.FindViewById<TextView>(Resource.Id.catalogProdTypePrice);
								TextView product_currency = vw.FindViewById<TextView>(Resource.Id.catalogProdTypeCurrency);

								product_types.SetTypeface(TypeFaces.getTypeface(Activity,Consts.fontTitle),TypefaceStyle.Bold);
								product_prices.SetTypeface(TypeFaces.getTypeface(Activity,Consts.fontTitle),TypefaceStyle.Bold);
								product_currency.SetTypeface(TypeFaces.getTypeface(Activity,Consts.fontTitle),TypefaceStyle.Bold);
								product_currency.Visibility = ViewStates.Gone;

								product_types.Text = label;
								product_prices.Text = value;
								
								catalogModuleProductFragmentContentLayout.AddView(vw);
							}
						}
					}


					string currencyStr = productsJToken[mImageNum]["currency"] != null ? productsJToken[mImageNum]["currency"].ToString() : string.Empty;

					// Collects only the prices that have both a label and a price, in JSON order.
					// This list becomes the basket dialog's rows, and each row's position plus one
					// is its PriceId.
					List<OrderCatalogPriceEntry> pricesList = new List<OrderCatalogPriceEntry>();

					if(productsJToken[mImageNum]["prices"] != null && productsJToken[mImageNum]["prices"].Count() > 0)
					{
						foreach(JToken jtPrice in productsJToken[mImageNum]["prices"])
						{
							if(jtPrice != null)
							{
								string labelPriceStr = jtPrice["label"] != null ? jtPrice["label"].ToString() : string.Empty;
								string pricePriceStr = jtPrice["price"] != null ? jtPrice["price"].ToString() : string.Empty;

								if(!string.IsNullOrEmpty(labelPriceStr) && !string.IsNullOrEmpty(pricePriceStr))
								{	
									pricesList.Add(new OrderCatalogPriceEntry(){ PriceLabel = labelPriceStr, PriceValue = pricePriceStr });

									View vw = inflater.Inflate (Resource.Layout.OrderCatalogModulePrice, layPizzaTypes, false);

									TextView product_types = vw.FindViewById<TextView>(Resource.Id.txtPriceLabel);
									TextView product_prices = vw.FindViewById<TextView>(Resource.Id.txtPriceValue);

									product_types.Text = labelPriceStr;
									// The value is shown with the product's currency appended
									// after a space.
									product_prices.Text = pricePriceStr + " " + currencyStr;

									layPizzaTypes.AddView(vw);
								}
							}	
						}
					}
					
					txtItemName.SetTypeface(TypeFaces.getTypeface (Activity, Consts.fontTitle), TypefaceStyle.Normal);	
					txtPizzaName.SetTypeface(TypeFaces.getTypeface (Activity, Consts.fontTitle), TypefaceStyle.Normal);	
					txtTitleContent.SetTypeface(TypeFaces.getTypeface (Activity, Consts.fontTitle), TypefaceStyle.Normal);	
					basketQuantity.SetTypeface(typeBasket, TypefaceStyle.Bold);

					// Draws the image holder above its siblings so that overlapping views do not
					// cover it.
					imageHolderContentLayout.BringToFront();

					// Product id used for basket lookups. It is -1 when the id is missing, and 0
					// when the id is present but not an integer (for example "abc"), because
					// TryParse sets its output to 0 on failure.
					int prodIdInt = -1;

					Int32.TryParse(productsJToken[mImageNum]["id"] != null? 
						productsJToken[mImageNum]["id"].ToString() : "-1", out prodIdInt);
			
					// The badge text comes from the basket's stored quantity for this product id.
					basketQuantity.Text = Utils.getCurrentProductTotalQuantity(prodIdInt);

					// The lambda captures this page's price list, currency, image name and id, so
					// the dialog is built from the same data the page shows.
					imgBasket.Click += (object sender, EventArgs e) => {
						BasketOrderClick(sender, e, pricesList, currencyStr, imageName, txtPizzaName.Text, prodIdInt);
					};

					ImageIdEvent.Invoke(mImageNum, imageName);

					imgReqRep.Touch += (object sender, View.TouchEventArgs e) => {
						OnimgReqRepTouch(sender, e);
					};
				}
			}
			catch(Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}			

		}

		/// <summary>
		/// Opens the full-screen gallery with every slider image. The list of names is passed as an
		/// XML-serialized string under "imagesList", with moduleType set to "order-catalog".
		/// </summary>
		public void OnImageCLick(object sender,EventArgs e)
		{
			string type = "order-catalog";
			XmlSerializer xsHistory = new XmlSerializer (typeof(List<string> ));
			StringBuilder history = new StringBuilder ();
			using (TextWriter writeHistory = new StringWriter(history)) {
				xsHistory.Serialize(writeHistory,sliderImages);
			}

			Intent intent = new Intent (Activity, typeof(FullScreenGalleryActivity));
			intent.PutExtra ("moduleType", type);
			intent.PutExtra ("imagesList", history.ToString ());
			StartActivity (intent);
		}

		/// <summary>
		/// Down colours the link blue. Up, when the link text is not empty, sets the final colour
		/// and opens linkUrl with a view intent, in whatever app handles it.
		/// </summary>
		public void OnTouchLinkUrl(object sender, View.TouchEventArgs e)
		{
			TextView link = (TextView)sender;

			if(e.Event.Action == MotionEventActions.Down)
			{	
				link.SetTextColor(Color.Blue);
			}
			if(e.Event.Action == MotionEventActions.Up && !string.IsNullOrEmpty(linkMask.Text))
			{				
				link.SetTextColor(Color.ParseColor("#ffDE0000"));

				if(!linkUrl.Contains("http://") && !linkUrl.Contains("https://"))
				{
					linkUrl = "http://" + linkUrl;
				}

				Android.Net.Uri url = Android.Net.Uri.Parse(linkUrl);

				Intent side = new Intent(Intent.ActionView, url);
				StartActivity(side);					
			}

		}

		#region ImageReportRequest

		/// <summary>
		/// A press tints the icon and a cancel clears the tint. A release clears it and opens the
		/// request screen with the module id, this product's id and the report list serialized as
		/// XML.
		/// </summary>
		public void OnimgReqRepTouch (object sender, View.TouchEventArgs e)
		{
			try
			{
				ImageView imgReqRep = (ImageView)sender;
				if(e.Event.Action == MotionEventActions.Down)
				{					
					imgReqRep.SetColorFilter(new Color(110,215,215) ,PorterDuff.Mode.Multiply);
				}
				if(e.Event.Action == MotionEventActions.Cancel)
				{
					imgReqRep.ClearColorFilter();
				}
				if(e.Event.Action == MotionEventActions.Up)
				{
					imgReqRep.ClearColorFilter();

					XmlSerializer xsHistory = new XmlSerializer (typeof(List<CategoryReportRequest> ));
					StringBuilder history = new StringBuilder ();
					using (TextWriter writeHistory = new StringWriter(history)) {
						xsHistory.Serialize(writeHistory,requestReportList);
					}

					Intent request = new Intent (Activity, typeof(RequestModuleContentActivity));
					// ReorderToFront brings an existing instance of the request screen forward
					// instead of stacking a new one.
					request.SetFlags(ActivityFlags.ReorderToFront);
					request.PutExtra ("moduleId", _moduleId);
					request.PutExtra ("contentId", idcontent);
					request.PutExtra ("reqList", history.ToString ());
					StartActivity (request);
				}
			}
			catch(Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		#endregion


		/// <summary>
		/// Moves the outer pager one product forward; any exception is logged.
		/// </summary>
		public void CatalogNextItem(object sender, System.EventArgs e)
		{
			try
			{
				viewpg.CurrentItem = mImageNum + 1;
			}
			catch(Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}


		/// <summary>
		/// Moves the outer pager one product back; any exception is logged.
		/// </summary>
		public void CatalogPrevItem(object sender, System.EventArgs e)
		{
			try
			{
				viewpg.CurrentItem = mImageNum - 1;
			}
			catch(Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Builds the basket dialog for one product, with one row per entry in pricesList showing
		/// the quantity already stored in the basket plus minus and plus buttons. Changes stay in
		/// the local prodList until Add is released; then qualifying rows are written through
		/// Utils.addProductIntoBasket and the badge is refreshed.
		/// </summary>
		public void BasketOrderClick(object sender, System.EventArgs e, List<OrderCatalogPriceEntry> pricesList, string currencyStr, string imageName, string itemName, int productId)
		{	
			try
			{
				ImageView img = (ImageView)sender;
				
				AlertDialog builder = new AlertDialog.Builder(Activity).Create();			
				
				var inflater = (LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService);
				View view = inflater.Inflate (Resource.Layout.CatalogBasket, catalogProdContentBgLayout, false);
				// Zero spacing around the custom view, so the inflated layout fills the dialog.
				builder.SetView(view, 0, 0, 0, 0);
				
				LinearLayout catalogProdTypesLayout = view.FindViewById<LinearLayout>(Resource.Id.catalogProdTypesLayout);		
				Button btnAddToBasket = view.FindViewById<Button>(Resource.Id.btnAddToBasket);
				Button btnCancelBasket = view.FindViewById<Button>(Resource.Id.btnCancelBasket);
				ImageView cartImg = view.FindViewById<ImageView>(Resource.Id.cartImg);
				TextView priceColumnTitle = view.FindViewById<TextView>(Resource.Id.priceColumnTitle);
				TextView itemColumnTitle = view.FindViewById<TextView>(Resource.Id.itemColumnTitle);
				TextView quantityColumnTitle = view.FindViewById<TextView>(Resource.Id.quantityColumnTitle);

				// The catalog id is looked up from the module configuration and parsed, giving 0
				// when it is empty or not numeric.
				string catalogOrderId = getCatalogOrderId(_moduleId.ToString());
				int catalogOrderIdInt = 0;
				Int32.TryParse(catalogOrderId, out catalogOrderIdInt);

				// Column titles come from the module's parameter labels: each entry names a label
				// and carries one text per language code.
				JToken jtParams = Utils.getParametricsLabels(_moduleId.ToString());
				if(Utils.selectedLanguage == "it")
					btnCancelBasket.Text = "Cancella";
				else if(Utils.selectedLanguage == "en")
					btnCancelBasket.Text = "Cancel";

				var currLang = ((object)Utils.selectedLanguage).ToString();

				// Entries are matched by label_name, and entries with any other name are ignored.
				foreach (JToken jt0 in jtParams)
				{
					if (jt0 != null && jt0 [(object)"label_name"] != null) {
						switch (jt0 [(object)"label_name"].ToString ()) {
						case "oco_quantity":
							if (jt0[currLang] != null) {
								oco_quantity = jt0 [currLang].ToString ();
							}
							break;
						case "oco_price":
							if (jt0[currLang] != null) {
								oco_price = jt0 [currLang].ToString ();
							}
							break;
						case "oco_item":
							if (jt0[currLang] != null) {
								oco_item = jt0 [currLang].ToString ();
							}
							break;
						}
					}
				}

				priceColumnTitle.Text = oco_price;
				itemColumnTitle.Text = oco_item;
				quantityColumnTitle.Text = oco_quantity;

				TextView nameOrderProduct = view.FindViewById<TextView>(Resource.Id.catalogBasketProdName);		
				nameOrderProduct.Text = itemName;

				var bmOpitions = new BitmapFactory.Options{ InJustDecodeBounds = true };            
				BitmapFactory.DecodeFile(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageName, bmOpitions);
				// The cart thumbnail is a third of the screen width, with its height computed by
				// getNewImageSize from the header sizes.
				int screenWidth = (int)(Utils.getScreenWidth(Activity) / 3f);
				int screenHeight = Utils.getNewImageSize(bmOpitions.OutWidth, bmOpitions.OutHeight, screenWidth);

				if(screenWidth > 0 && screenHeight > 0)
				{
					using(Bitmap bmp = Utils.decodeSampledBitmapFromFile(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageName, Utils.fromDpToPx(screenWidth), Utils.fromDpToPx(screenHeight)))
					{
						cartImg.SetImageBitmap (bmp);
					}	
				}	
				
				List<OrderBasketItem> prodList = new List<OrderBasketItem>();
				
				// One row per price entry; the rows and the prodList items share the same order.
				for(int i=0; i < pricesList.Count; i++)
				{
					// Copied per iteration because the click lambdas below capture it. The for
					// variable i is a single variable shared by all iterations, so the lambdas
					// would otherwise read its final value.
					int prIndex = i;
					
					View vw = inflater.Inflate (Resource.Layout.CatalogBasketProduct, catalogProdTypesLayout, false);				
					TextView typeCatalogBasket = vw.FindViewById<TextView>(Resource.Id.catalogBasketProdType);
					TextView prodCatalogBasketPrice = vw.FindViewById<TextView>(Resource.Id.catalogBasketProdPrice);
					TextView quantityText = vw.FindViewById<TextView>(Resource.Id.quantityBasketProdPrice);	
					ImageView minus = vw.FindViewById<ImageView>(Resource.Id.minusBasketProdPrice);	
					ImageView plus = vw.FindViewById<ImageView>(Resource.Id.plusBasketProdPrice);	
					
					// Quantities are looked up by product id and one-based price index, the same
					// PriceId the item receives below.
					var currentQuantity = Utils.getCurrentProductQuantity(productId, prIndex + 1);					
					
					typeCatalogBasket.Text = pricesList[prIndex].PriceLabel;
					prodCatalogBasketPrice.Text = pricesList[prIndex].PriceValue + " " + currencyStr;	
					quantityText.Text = currentQuantity.ToString();	
					
					double prodPrice_double = 0;
					// Parsed with the invariant culture and only a decimal point allowed: "12.50"
					// gives 12.5, while "12,50" or a leading sign fails and leaves 0. Trim removes
					// surrounding spaces, which this style does not accept.
					double.TryParse(pricesList[prIndex].PriceValue.Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out prodPrice_double);
					
					OrderBasketItem ob_item = new OrderBasketItem();
					ob_item.Price = prodPrice_double;
					ob_item.PriceId = prIndex + 1;
					ob_item.Quantity = currentQuantity;
					ob_item.Currency = currencyStr;
					ob_item.Title = itemName + " - "  + pricesList[prIndex].PriceLabel;
					ob_item.ProductId = productId;
					
					prodList.Add(ob_item);
					
					catalogProdTypesLayout.AddView(vw);
					
					// The minus button is hidden while the quantity is zero, so the count cannot
					// go negative from the dialog.
					if(currentQuantity <= 0)
					{
						minus.Visibility = ViewStates.Invisible;
					}
					else
					{
						minus.Visibility = ViewStates.Visible;
					}
					
					// Minus lowers both the pending item and the shown count. Starting from 1, the
					// item goes to 0, minus is hidden because the count was at most 1, and the
					// text shows 0.
					minus.Click += delegate (object sender3, EventArgs e3){					
						
						foreach(OrderBasketItem ob in prodList)
						{
							if(ob.PriceId.Equals(prIndex + 1))
							{
								ob.Quantity--;
								break;
							}
						}
						
						if(currentQuantity <= 1)
							minus.Visibility = ViewStates.Invisible;
						currentQuantity--;
						quantityText.Text = currentQuantity.ToString();
						
					};
					
					// Plus raises the pending item and the shown count and shows minus again; from
					// 0, the count becomes 1.
					plus.Click += delegate (object sender3, EventArgs e3){					
						
						foreach(OrderBasketItem ob in prodList)
						{
							if(ob.PriceId.Equals(prIndex + 1))
							{
								ob.Quantity++;
								break;
							}
						}
						if(currentQuantity >= 0)
							minus.Visibility = ViewStates.Visible;
						
						currentQuantity++;
						quantityText.Text = currentQuantity.ToString();
					};		
				}
				
				
				// The layout is set after Show so that the full width is applied to the window the
				// dialog has just created.
				builder.Show();
				builder.Window.SetLayout(LinearLayout.LayoutParams.MatchParent,LinearLayout.LayoutParams.WrapContent);
				
				btnAddToBasket.Touch += delegate (object sender2, View.TouchEventArgs e2) 
				{
					try
					{
						Button btnAdd = (Button)sender2;
						if(e2.Event.Action == MotionEventActions.Down)
						{					
							btnAdd.Background.SetColorFilter(new Color(100,100,100) , PorterDuff.Mode.Multiply);
						}
						if(e2.Event.Action == MotionEventActions.Cancel)
						{
							btnAdd.Background.ClearColorFilter();
						}
						if(e2.Event.Action == MotionEventActions.Up)
						{
							btnAdd.Background.ClearColorFilter();				
							
							foreach(OrderBasketItem it in prodList)
							{
								// Rows left at 0 are not sent to the basket, unless the item is
								// already there; items with a positive quantity are added.
								if(it.Quantity>0 || Utils.getCurrentProductQuantity(it.ProductId, it.PriceId) > 0)
								{
									Utils.addProductIntoBasket(it);
								}
							}
							
							// After saving, the list is emptied and released, and the badge is
							// reread from the basket so it reflects the new quantities.
							prodList.Clear();
							prodList = null;
							builder.Dismiss();	
							basketQuantity.Text = Utils.getCurrentProductTotalQuantity(productId);
						}
					}
					catch(Exception ex)
					{
						Utils.writeToDeviceLog(ex);
					}
				};
				
				
				// Cancel only closes the dialog; pending changes in prodList are dropped and the
				// basket is left as it was.
				btnCancelBasket.Touch += delegate (object sender1, View.TouchEventArgs e1) 
				{
					try
					{
						Button btnCancel = (Button)sender1;
						if(e1.Event.Action == MotionEventActions.Down)
						{					
							btnCancel.Background.SetColorFilter(new Color(100,100,100) , PorterDuff.Mode.Multiply);
						}
						if(e1.Event.Action == MotionEventActions.Cancel)
						{
							btnCancel.Background.ClearColorFilter();
						}
						if(e1.Event.Action == MotionEventActions.Up)
						{
							btnCancel.Background.ClearColorFilter();	
							builder.Dismiss();			
						}
					}
					catch(Exception ex)
					{
						Utils.writeToDeviceLog(ex);
					}
				};
			}
			catch(Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}	
		}	

		/// <summary>
		/// Searches the global configuration's client_modules for the module whose id text equals
		/// the argument, and returns that module's catalogId for the selected language. It returns
		/// an empty string when no match is found or reading fails.
		/// </summary>
		private string getCatalogOrderId(string catalogOrderModuleId)
		{
			try
			{
				if(Utils.jsonObject != null && Utils.jsonObject["client_modules"] != null)
				{
					foreach(JToken jt0 in Utils.jsonObject["client_modules"])
					{
						if(jt0 != null && jt0["id"] != null && jt0["id"].ToString().Equals(catalogOrderModuleId)
							&& jt0["fields_content"] != null && jt0["fields_content"][Utils.selectedLanguage] != null
							&& jt0["fields_content"][Utils.selectedLanguage]["catalogId"] != null)
						{
							return jt0["fields_content"][Utils.selectedLanguage]["catalogId"].ToString();
						}
					}
				}
			}
			catch(Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// A press tints the icon and a cancel clears the tint. A release shares the product's
		/// first image file with the network key given to Utils.shareImage, or shows messageNoImage
		/// when the product has no image.
		/// </summary>
		public void OnFacebookTouch(object sender, View.TouchEventArgs e)
		{
			try{
				
				ImageView imgShare = (ImageView)sender;
				if(e.Event.Action == MotionEventActions.Down)
				{					
					imgShare.SetColorFilter(Resources.GetColor(Resource.Color.share_img_ColorFilter),PorterDuff.Mode.Multiply);
				}
				if(e.Event.Action == MotionEventActions.Cancel)
				{
					imgShare.ClearColorFilter();
				}
				if(e.Event.Action == MotionEventActions.Up)
				{
					imgShare.ClearColorFilter();
					if(!string.IsNullOrEmpty(imageName))
					{					
						Utils.shareImage("facebook", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageName, Activity);
					}
					else
					{
						// The toast uses the activity stored by the latest newInstance call.
						Toast.MakeText(context, messageNoImage , ToastLength.Short).Show();
					}
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}
		
		/// <summary>
		/// Same flow as OnFacebookTouch, with the "plus" key.
		/// </summary>
		public void OnGoogleTouch(object sender, View.TouchEventArgs e)
		{
			try{
				ImageView imgShare = (ImageView)sender;
				if(e.Event.Action == MotionEventActions.Down)
				{					
					imgShare.SetColorFilter(Resources.GetColor(Resource.Color.share_img_ColorFilter),PorterDuff.Mode.Multiply);
				}
				if(e.Event.Action == MotionEventActions.Cancel)
				{
					imgShare.ClearColorFilter();
				}
				if(e.Event.Action == MotionEventActions.Up)
				{
					imgShare.ClearColorFilter();
					if(!string.IsNullOrEmpty(imageName))
					{					
						Utils.shareImage("plus", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageName, Activity);
					}
					else
					{
						Toast.MakeText(context, messageNoImage , ToastLength.Short).Show();
					}
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}
		
		/// <summary>
		/// Same flow as OnFacebookTouch, with the "twitter" key.
		/// </summary>
		public void OnTwitterTouch(object sender, View.TouchEventArgs e)
		{
			try{
				ImageView imgShare = (ImageView)sender;
				if(e.Event.Action == MotionEventActions.Down)
				{					
					imgShare.SetColorFilter(Resources.GetColor(Resource.Color.share_img_ColorFilter),PorterDuff.Mode.Multiply);
				}
				if(e.Event.Action == MotionEventActions.Cancel)
				{
					imgShare.ClearColorFilter();
				}
				if(e.Event.Action == MotionEventActions.Up)
				{
					imgShare.ClearColorFilter();
					if(!string.IsNullOrEmpty(imageName))
					{					
						Utils.shareImage("twitter", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageName, Activity);
					}
					else
					{
						Toast.MakeText(context, messageNoImage , ToastLength.Short).Show();
					}
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}
		
		/// <summary>
		/// Same flow as OnFacebookTouch, with the "linkedin" key.
		/// </summary>
		public void OnLinkedinTouch(object sender, View.TouchEventArgs e)
		{
			try{
				ImageView imgShare = (ImageView)sender;
				if(e.Event.Action == MotionEventActions.Down)
				{					
					imgShare.SetColorFilter(Resources.GetColor(Resource.Color.share_img_ColorFilter),PorterDuff.Mode.Multiply);
				}
				if(e.Event.Action == MotionEventActions.Cancel)
				{
					imgShare.ClearColorFilter();
				}
				if(e.Event.Action == MotionEventActions.Up)
				{
					imgShare.ClearColorFilter();
					if(!string.IsNullOrEmpty(imageName))
					{					
						Utils.shareImage("linkedin", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageName, Activity);
					}
					else
					{
						Toast.MakeText(context, messageNoImage , ToastLength.Short).Show();
					}
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Forces a garbage collection once the view hierarchy has been released.
		/// </summary>
		public override void OnDestroyView ()
		{
			base.OnDestroyView ();
			GC.Collect();
		}

		/// <summary>
		/// Forces another collection when the fragment itself is destroyed.
		/// </summary>
		public override void OnDestroy ()
		{
			base.OnDestroy ();
			GC.Collect();
		}

		/// <summary>
		/// Only forwards to the base class.
		/// </summary>
		public override void OnResume ()
		{
			base.OnResume ();
		}


		
		#endregion
	}
}

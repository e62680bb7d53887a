/*
 * Shows one product from a catalog list as a page inside a parent ViewPager, and lets the user put
 * that product's prices into an order basket. The static newInstance stores the shared product
 * array, category name, module id, request list and parent pager in static fields, and puts only
 * the page index into the fragment arguments. OnCreate reads that index back, OnCreateView finds
 * the views, and OnActivityCreated fills them from the product at that index. It fills the image
 * slider, thumbnails, titles, an HTML description, custom fields, price rows, neighbour titles and
 * the basket count. Touch handlers then open a full-screen gallery, a link, a request screen,
 * share targets or the basket popup, which writes quantities back through Utils.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Provider;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Linq;
using Android.Support.V4.View;
using Android.Graphics;
using Android.Webkit;
using Android.Net;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Globalization;
using Newtonsoft.Json.Linq;


namespace TalraFen
{
	internal class OrderCatalogModuleSubcategoryFragment : Android.Support.V4.App.Fragment
	{
		// Declarations:
		private static string IMAGE_DATA_EXTRA = "resId";
		/// <summary>
		/// Index of this fragment's product in productsJToken; OnCreate sets it to -1 when the
		/// fragment has no arguments.
		/// </summary>
		private int mImageNum;               
		private TextView txtItemName, txtPizzaName;
		private ImageView imgBasket;
		private TextView basketQuantity;
		private LinearLayout layPizzaTypes;
		private TextView txtTitleContent;
		/// <summary>
		/// Name of the first image listed for the product in the JSON, or empty; the share handlers
		/// and the basket popup build their file paths from it.
		/// </summary>
		private string imageName;
		private LinearLayout catalogProdContentBgLayout; 
		private LinearLayout imgShadowLayout;
		/// <summary>
		/// Toast text for a share attempt when there is no image; it is set only for the "en" and
		/// "it" languages and stays unset for any other.
		/// </summary>
		private string messageNoImage;
		private RelativeLayout layoutContent;
		private LinearLayout imageContentLayout;
		private RelativeLayout imageHolderContentLayout;
		/// <summary>
		/// Parent pager that holds all product pages; CatalogNextItem and CatalogPrevItem move it,
		/// and the slider adapter receives it.
		/// </summary>
		private static ViewPager viewpg;
		/// <summary>
		/// Product array shared by every page, because the field is static; each newInstance call
		/// overwrites it, so all instances read the value from the most recent call.
		/// </summary>
		private static Newtonsoft.Json.Linq.JToken productsJToken;
		private static string catName;
		private LinearLayout catalogModuleProductFragmentContentLayout;
		private TextView txtnextTitle, txtPrevtitle;  
		private ImageView imgShareFacebook, imgShareGoogle, imgShareTwitter, imgShareLinkedin;
		/// <summary>
		/// Localized labels for the basket popup, filled from parametric labels each time the popup
		/// opens; a key missing for the current language keeps its previous value, which starts as
		/// empty.
		/// </summary>
		private string oco_quantity="", oco_price="", oco_item="";
		private LinearLayout catalogModuleViewPagerLayout;
		// Slider images
		private LinearLayout catalogModuleFields;
		private ViewPager viewPagerSlider;
		private CatalogSliderImageAdapter adapterSlider;
		/// <summary>
		/// File names from the product's "images" list that exist on disk; the slider, the
		/// thumbnails and the full-screen gallery all use this list.
		/// </summary>
		private List<string> sliderImages;
		private ScrollView scrollViewCatalogSubcateg;
		private LinearLayout linearPrices, layoutDescr;
		private TextView descriptionTitle;
		private WebView longDescriptionWebView;
		private TextView linkMask;
		/// <summary>
		/// Target of the link text; OnTouchLinkUrl may prepend a scheme to it before opening it.
		/// </summary>
		private string linkUrl;
		private ImageView image1, image2, image3;
		private RelativeLayout imageLayoutClick;
		private ImageView imgReqRep;
		/// <summary>
		/// Like the other static fields below, set by newInstance and shared across all instances;
		/// OnimgReqRepTouch sends it and the request list to the request screen.
		/// </summary>
		private static int _moduleId;
		private string idcontent;
		private static List<CategoryReportRequest> requestReportList;
		private static bool showRequest;
		/// <summary>
		/// Activity passed to the last newInstance call; OnDestroy clears it only when it is still
		/// this fragment's own activity.
		/// </summary>
		private static Activity context;

		/// <summary>
		/// Signature of ImageIdEvent, which OnActivityCreated raises with the page index and the
		/// first image name once the page is filled.
		/// </summary>
		public delegate void ImageIdDelegate(int imgNum, string imageid);

		//Event
		public event ImageIdDelegate ImageIdEvent;

		// Static methods:
		public static OrderCatalogModuleSubcategoryFragment newInstance(int imageNum, Activity _context, ViewPager viewpgr, Newtonsoft.Json.Linq.JToken productsArrayJToken, string categoryName, int moduleId, List<CategoryReportRequest> reqReportList, bool showReq) {
			// The static assignments happen before the fragment exists and apply to every page,
			// while the index in the Bundle is per instance.
			viewpg = viewpgr;
			OrderCatalogModuleSubcategoryFragment fragment = new OrderCatalogModuleSubcategoryFragment();
			productsJToken = productsArrayJToken;
			catName = categoryName;
			_moduleId = moduleId;
			requestReportList = reqReportList;
			showRequest = showReq;
			context = _context;
			try {
				var args = new Bundle();
				// Only the index goes into the arguments; OnCreate reads it back into mImageNum.
				args.PutInt(IMAGE_DATA_EXTRA, imageNum);
				fragment.Arguments = args;
			} catch(Exception ex) { 
				Utils.writeToDeviceLog(ex);
			} 
			return fragment;
		}
			
		// Methods:
		public override void OnCreate(Bundle savedInstanceState) {
			try {
				base.OnCreate(savedInstanceState);
				// With no arguments the index becomes -1, which points at no product in the array.
				mImageNum = (Arguments != null) ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;
			} catch(Exception ex) { 
				Utils.writeToDeviceLog(ex);
			} 
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			// The last argument is false because the fragment framework attaches the returned view
			// to the container itself.
			View rootView = inflater.Inflate(Resource.Layout.order_catalog_prod_full_fragment, container, false);
			try {
				// Initialize variables:
				catalogModuleViewPagerLayout = rootView.FindViewById<LinearLayout>(Resource.Id.catalogModuleViewPagerLayout);
				viewPagerSlider = rootView.FindViewById<ViewPager>(Resource.Id.view_pager_slider);	
				txtItemName = rootView.FindViewById<TextView>(Resource.Id.txtItemName);
				imageHolderContentLayout = rootView.FindViewById<RelativeLayout>(Resource.Id.imageHolderContentLayout);
				imageContentLayout = rootView.FindViewById<LinearLayout>(Resource.Id.imageContentLayout);
				catalogModuleProductFragmentContentLayout = rootView.FindViewById<LinearLayout>(Resource.Id.catalogModuleProductFragmentContentLayout);
				txtPizzaName = rootView.FindViewById<TextView>(Resource.Id.txtPizzaName);
				imgBasket = rootView.FindViewById<ImageView>(Resource.Id.imgBasket);
				basketQuantity = rootView.FindViewById<TextView>(Resource.Id.basketQuantity);
				linearPrices= rootView.FindViewById<LinearLayout>(Resource.Id.priceList);
				layPizzaTypes = rootView.FindViewById<LinearLayout>(Resource.Id.layPizzaTypes);
				txtTitleContent = rootView.FindViewById<TextView>(Resource.Id.txtTitleContent);
				catalogProdContentBgLayout = rootView.FindViewById<LinearLayout>(Resource.Id.imageContentLayout);
				layoutContent = rootView.FindViewById<RelativeLayout>(Resource.Id.layoutContent);  
				imgShadowLayout = rootView.FindViewById<LinearLayout>(Resource.Id.imgShadowLayout);
				scrollViewCatalogSubcateg = rootView.FindViewById<ScrollView>(Resource.Id.scrollViewCatalogSubcateg);
				txtnextTitle = rootView.FindViewById<TextView>(Resource.Id.txtnextTitle);
				txtPrevtitle = rootView.FindViewById<TextView>(Resource.Id.txtPrevtitle);
				imgShareFacebook = rootView.FindViewById< ImageView>(Resource.Id.img_share_facebook);
				imgShareGoogle = rootView.FindViewById<ImageView>(Resource.Id.img_gplus_share);
				imgShareTwitter = rootView.FindViewById<ImageView>(Resource.Id.img_share_twitter);
				imgShareLinkedin = rootView.FindViewById<ImageView>(Resource.Id.img_share_linkedin);
				// Only English and Italian get a message; other language codes leave
				// messageNoImage unset.
				if (Utils.selectedLanguage == "en") {
					messageNoImage = "There is no picture available";
				} else if (Utils.selectedLanguage == "it") {
					messageNoImage = "Non ci sono immagini disponibili";
				} 
				// Each share icon is routed to its own handler, which tints on press and shares
				// the first image on release.
				imgShareFacebook.Touch += delegate(object sender, View.TouchEventArgs e) { OnFacebookTouch(sender,e); };
				imgShareGoogle.Touch += delegate(object sender, View.TouchEventArgs e) { OnGoogleTouch(sender,e); };
				imgShareTwitter.Touch += delegate(object sender, View.TouchEventArgs e) { OnTwitterTouch(sender,e); };
				imgShareLinkedin.Touch += delegate(object sender, View.TouchEventArgs e) { OnLinkedinTouch(sender,e); };

				image1 = rootView.FindViewById<ImageView> (Resource.Id.image1);
				image2 = rootView.FindViewById<ImageView> (Resource.Id.image2);
				image3 = rootView.FindViewById<ImageView> (Resource.Id.image3);
				imageLayoutClick = rootView.FindViewById<RelativeLayout> (Resource.Id.imageLayout);
				layoutDescr = rootView.FindViewById<LinearLayout> (Resource.Id.layoutDescr);
				descriptionTitle = rootView.FindViewById<TextView> (Resource.Id.custom_field_type_cell_title);
				catalogModuleFields = rootView.FindViewById<LinearLayout>(Resource.Id.catalogModuleFields);
				longDescriptionWebView = rootView.FindViewById<WebView> (Resource.Id.longDescriptionWebView);
				linkMask = rootView.FindViewById<TextView> (Resource.Id.linkMask);
				imgReqRep = rootView.FindViewById<ImageView> (Resource.Id.imgReqRep);
				// The request button appears only when newInstance was called with showReq true;
				// otherwise it takes no layout space.
				if (showRequest) {
					imgReqRep.Visibility = ViewStates.Visible;
				} else {
					imgReqRep.Visibility = ViewStates.Gone;
				}
			} catch(Exception ex) { 
				Utils.writeToDeviceLog(ex);
			} 
			return rootView;
		}

		/// <summary>
		/// Runs after OnCreateView, so all view fields are already found; everything that depends
		/// on the product data is filled here.
		/// </summary>
		public override void OnActivityCreated(Bundle savedInstanceState)  {
			try {
				base.OnActivityCreated(savedInstanceState);
				var inflater = (LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService);
				Android.Graphics.Typeface faceTitle = TypeFaces.getTypeface (Activity, Consts.appMainFont);
				Android.Graphics.Typeface tfPrice = TypeFaces.getTypeface (Activity, "AlexBrush-Regular.ttf");
                Android.Graphics.Typeface tfCustomFont = TypeFaces.getTypeface(Activity, "ufonts.com_tr_century_gothic.ttf");

				// A product without "images" gives null, which is replaced by an empty JArray so
				// the loop runs zero times.
				var imagesArrayList = productsJToken[mImageNum]["images"];
				sliderImages = new List<string> ();
				foreach (var imageInList in imagesArrayList ?? new JArray ()) {
					if (imageInList != null) {
						string nameImg = imageInList ["name"].ToString ();
						// Only images whose files exist in the module image folder are kept; a
						// listed image missing on disk is skipped.
						if (File.Exists (Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + nameImg)) {
							sliderImages.Add (nameImg);  
						} 
					}
				}
				if (sliderImages.Count > 0) {
					// The adapter receives the parent pager, the scroll view and the slider pager
					// in addition to the image list, and its pages are hosted by this fragment's
					// child fragment manager.
					adapterSlider = new CatalogSliderImageAdapter (ChildFragmentManager, sliderImages, false, viewpg, scrollViewCatalogSubcateg, viewPagerSlider, true);
					viewPagerSlider.Adapter = adapterSlider;
					// A swipe inside the slider sets a static flag on
					// CatalogModuleSubcategoryActivity, so the activity can tell an inner slide
					// from a swipe between products.
					viewPagerSlider.PageSelected += delegate(object sender, ViewPager.PageSelectedEventArgs e) {
						CatalogModuleSubcategoryActivity.fromInnerPageSlide = true;
					};
				} 
			
				// Everything below runs only when mImageNum is a valid index into the product
				// array; otherwise the page stays unfilled.
				if (productsJToken.Count() - 1 >= mImageNum) {
					// Neighbour titles: with three products, index 0 shows only the next title
					// (product 1), index 2 shows only the previous title (product 1), and index 1
					// shows both; with a single product, index 0 shows neither.
					if (mImageNum == 0) {
						txtPrevtitle.Text = "";
						txtnextTitle.Text = "";
						// Guards the next-title lookup so that a single product, where Count is 1,
						// never indexes position 1.
						if (productsJToken.Count () > 1 && productsJToken.Count () - 1 > mImageNum) {
							txtnextTitle.Text = productsJToken [mImageNum + 1] != null && productsJToken [mImageNum + 1] ["title"] != null ? (productsJToken [mImageNum + 1] ["title"]).ToString () : "";
						}
					} else if (mImageNum == productsJToken.Count () - 1) {
						txtPrevtitle.Text = "";
						txtnextTitle.Text = ""; 
						txtPrevtitle.Text = productsJToken [mImageNum - 1] != null && productsJToken [mImageNum - 1] ["title"] != null ? (productsJToken [mImageNum - 1] ["title"]).ToString () : "";
					} else {
						txtPrevtitle.Text = productsJToken [mImageNum - 1] != null && productsJToken [mImageNum - 1] ["title"] != null ? (productsJToken [mImageNum - 1] ["title"]).ToString () : "";         
						txtnextTitle.Text = productsJToken [mImageNum + 1] != null && productsJToken [mImageNum + 1] ["title"] != null ? (productsJToken [mImageNum + 1] ["title"]).ToString () : "";         
					}

					// Takes the name of the first image in the JSON list, or an empty string when
					// the list is absent, empty or has no name; this name is used even when that
					// file was not found on disk.
					imageName = productsJToken [mImageNum] ["images"] != null && productsJToken [mImageNum] ["images"].HasValues &&
						productsJToken [mImageNum] ["images"] [0] ["name"] != null && productsJToken [mImageNum] ["images"].HasValues &&
						productsJToken [mImageNum] ["images"] [0] ["name"] != null ? (productsJToken [mImageNum] ["images"] [0] ["name"]).ToString () : "";
				
					// InJustDecodeBounds makes DecodeFile read only the width and height of the
					// first image into dims, without decoding its pixels.
					BitmapFactory.Options dims = new BitmapFactory.Options ();
					dims.InJustDecodeBounds = true;
					BitmapFactory.DecodeFile (Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageName, dims);
					// The thumbnails take the full screen width, and Utils.getNewImageSize derives
					// a height from the first image's width and height and that target width.
					int newWidth = (int)Utils.getScreenWidth (Activity);
					int newHeight = Utils.getNewImageSize (dims.OutWidth, dims.OutHeight, newWidth);
					// When either size is not positive, the placeholder drawable fills the first
					// thumbnail and the other two are hidden.
					if (newWidth > 0 && newHeight > 0) {
						// Up to three thumbnails are filled from the first entries of
						// sliderImages, all decoded at the size measured for the first JSON image;
						// unused slots are made invisible, which keeps their space in the layout.
						if (sliderImages.Count > 0) {
							if (sliderImages.Count == 1) {
								using (Bitmap bmpFromStorage = Utils.decodeSampledBitmapFromFile (Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages [0], newWidth, newHeight)) {
									image1.SetImageBitmap (bmpFromStorage);
								}
								image2.Visibility = ViewStates.Invisible;
								image3.Visibility = ViewStates.Invisible;
							} else if (sliderImages.Count == 2) {
								using (Bitmap bmpFromStorage = Utils.decodeSampledBitmapFromFile (Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages [0], newWidth, newHeight)) {
									image1.SetImageBitmap (bmpFromStorage);
								}
								using (Bitmap bmpFromStorage = Utils.decodeSampledBitmapFromFile (Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages [1], newWidth, newHeight)) {
									image2.SetImageBitmap (bmpFromStorage);
								}
								image3.Visibility = ViewStates.Invisible;
							} else if (sliderImages.Count >= 3) {
								using (Bitmap bmpFromStorage = Utils.decodeSampledBitmapFromFile (Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages [0], newWidth, newHeight)) {
									image1.SetImageBitmap (bmpFromStorage);
								}
								using (Bitmap bmpFromStorage = Utils.decodeSampledBitmapFromFile (Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages [1], newWidth, newHeight)) {
									image2.SetImageBitmap (bmpFromStorage);
								}
								using (Bitmap bmpFromStorage = Utils.decodeSampledBitmapFromFile (Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages [2], newWidth, newHeight)) {
									image3.SetImageBitmap (bmpFromStorage);
								}
							}
						}
					} else {
						using (Android.Graphics.Bitmap bmpFromStorage = BitmapFactory.DecodeResource(Resources, Resource.Drawable.placeholder_planet_empty)) {
							image1.SetImageBitmap (bmpFromStorage);
						}
						image2.Visibility = ViewStates.Invisible;
						image3.Visibility = ViewStates.Invisible;
					}
					// A tap on the thumbnail area opens every slider image in
					// FullScreenGalleryActivity.
					imageLayoutClick.Click += new EventHandler (OnImageCLick);
					// The product id is kept as a string for the request screen; the basket uses
					// the parsed integer further down.
					idcontent = productsJToken [mImageNum] ["id"] != null ? (productsJToken [mImageNum] ["id"]).ToString () : "";
					txtPizzaName.Text = productsJToken [mImageNum] ["name"] != null? (productsJToken [mImageNum] ["name"]).ToString () : "";
					txtItemName.Text = catName;
					txtTitleContent.Text = productsJToken [mImageNum] ["subTitle"] != null ? (productsJToken [mImageNum] ["subTitle"]).ToString () : "";
					descriptionTitle.SetTypeface (faceTitle, TypefaceStyle.Bold);
					descriptionTitle.Text = productsJToken [mImageNum] ["longDescriptionLabel"] != null ? (productsJToken [mImageNum] ["longDescriptionLabel"]).ToString () : "";

					string longDescription = productsJToken [mImageNum] ["longDescription"] != null ? (productsJToken [mImageNum] ["longDescription"]).ToString () : "";
					// The braces of the CSS @font-face rule are passed in as {0} and {1}, because
					// literal braces in this template would be taken as String.Format
					// placeholders; {2} is the font size and {3} is the description HTML.
					String customFamily = "<html><head><style>@font-face {0}font-family: " + Consts.appCustomJustifiedTextFontFamily + "; src: url(" + Consts.appCustomJustifiedTextFont + ");{1}</style ></head><body style='font-family: " + Consts.appCustomJustifiedTextFontFamily + "; line-height: 110%; text-align:justify;font-size:{2}px;margin: 0px 0px 0px 0px;'>{3}</body></html>";
					String baseUrl = "file:///android_asset/Fonts/";
					// GetDimension returns pixels, and dividing by the density gives a
					// density-independent value for the CSS px size; for example, 28 px at density
					// 2.0 gives 14.
					float size = ((Resources.GetDimension (Resource.Dimension.textSizeSmaller) / Resources.DisplayMetrics.Density));
					// The base URL points at the asset fonts folder, so a relative font src in the
					// CSS resolves to a bundled font file.
					longDescriptionWebView.LoadDataWithBaseURL(baseUrl, String.Format (customFamily, "{", "}", size, longDescription), "text/html", "UTF-8", null);

					linkMask.Text = productsJToken [mImageNum] ["linkMask"] != null ? (productsJToken [mImageNum] ["linkMask"]).ToString () : "";
					linkUrl = productsJToken [mImageNum] ["linkUrl"] != null ? (productsJToken [mImageNum] ["linkUrl"]).ToString () : "";  

					// The WebView cannot take focus, which keeps it from taking focus away from
					// the scroll view around it.
					longDescriptionWebView.Focusable = false;
					longDescriptionWebView.FocusableInTouchMode = false;
					longDescriptionWebView.SetBackgroundColor (Android.Graphics.Color.Transparent);
					// Software layering, together with the transparent background set above, lets
					// the page show through the WebView.
					longDescriptionWebView.SetLayerType (LayerType.Software, null);
					longDescriptionWebView.Settings.SetRenderPriority (Android.Webkit.WebSettings.RenderPriority.High);

					linkMask.Touch += new EventHandler<View.TouchEventArgs> (OnTouchLinkUrl); 

					// Empty sections are hidden with Gone so they take no space; the whole
					// description block goes only when the label, the text and the link text are
					// all empty.
					if (string.IsNullOrEmpty (descriptionTitle.Text)) {
						descriptionTitle.Visibility = ViewStates.Gone;
					}
					if (string.IsNullOrEmpty (linkMask.Text)) {
						linkMask.Visibility = ViewStates.Gone;
					}
					if(string.IsNullOrEmpty (descriptionTitle.Text) && string.IsNullOrEmpty (longDescription) && string.IsNullOrEmpty (linkMask.Text)) {
						layoutDescr.Visibility = ViewStates.Gone;
					}

					// Load custom fields
					if (productsJToken [mImageNum] ["customFields"] != null && productsJToken [mImageNum] ["customFields"].HasValues) {
						foreach(Newtonsoft.Json.Linq.JToken customField in productsJToken [mImageNum] ["customFields"]) {
							// A custom field becomes a row only when both its label and its value
							// are present and non-empty; any other field is skipped.
							if (customField != null && customField["label"] != null && customField["value"] != null && ((customField["label"]).ToString () != "") && ((customField["value"]).ToString () != "")) {
							string label = customField["label"] != null ? (customField["label"]).ToString () : "";
							string value = customField["value"] != null ? (customField["value"]).ToString () : "";
							View content = inflater.Inflate(Resource.Layout.custom_time_field_cell, catalogModuleProductFragmentContentLayout, false);
							TextView txtLabel = content.FindViewById<TextView>(Resource.Id.custom_field_type_cell_title);
							TextView txtValue = content.FindViewById<TextView>(Resource.Id.custom_field_cell_content);
							TextView txtLink = content.FindViewById<TextView>(Resource.Id.link_text_mask);
							txtLabel.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), Android.Graphics.TypefaceStyle.Bold);
							txtValue.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), Android.Graphics.TypefaceStyle.Bold);
							txtLink.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), Android.Graphics.TypefaceStyle.Bold);
							// The link text in each custom field row is always hidden; rows show
							// only a label and a value.
							txtLink.Visibility = ViewStates.Gone;
							txtLabel.Text = label;
							txtValue.Text = value;
							catalogModuleProductFragmentContentLayout.AddView(content);
							}
						}
					}

					string currencyStr = productsJToken [mImageNum] ["currency"] != null ? (productsJToken [mImageNum] ["currency"]).ToString () : "";	
					List<OrderCatalogPriceEntry> pricesList = new List<OrderCatalogPriceEntry> ();
					// A price entry counts only when both its label and its price string are
					// non-empty; the same filtered list feeds the page rows and the basket popup.
					if (productsJToken [mImageNum] ["prices"] != null && productsJToken [mImageNum] ["prices"].Count () > 0) {
                    	foreach(var jsonObj in productsJToken [mImageNum] ["prices"]){ 
							if (jsonObj != null) {
								string priceLabel = jsonObj["label"] != null ? (jsonObj["label"]).ToString () : "";
								string priceValue = jsonObj["price"] != null ? (jsonObj["price"]).ToString () : "";
								if (!string.IsNullOrEmpty (priceLabel) && !string.IsNullOrEmpty (priceValue)) {
									pricesList.Add (new OrderCatalogPriceEntry () {
										PriceLabel = priceLabel,
										PriceValue = priceValue
									});
								}
							}
						}
					}
					if (pricesList.Count > 0) {
						linearPrices.Visibility = ViewStates.Visible;
						for (int i = 0; i < pricesList.Count; i++) {
							View content = inflater.Inflate (Resource.Layout.custom_price_title_cell, layPizzaTypes, false);
							TextView txtPrice = content.FindViewById<TextView> (Resource.Id.priceLabel);
							TextView txtQuantity = content.FindViewById<TextView> (Resource.Id.priceValue);
							LinearLayout priceSeparator = content.FindViewById<LinearLayout> (Resource.Id.priceSeparator);
							// Every row except the last shows a separator; with three prices, rows
							// 0 and 1 get one and row 2 does not.
							if (i < pricesList.Count - 1) {
								priceSeparator.Visibility = ViewStates.Visible;
							} else {
								priceSeparator.Visibility = ViewStates.Gone;
							}
							txtPrice.Text = pricesList [i].PriceLabel;
							// The price is shown as its raw string followed by the product's
							// currency, and it is not parsed here.
							txtQuantity.Text = pricesList [i].PriceValue + " " + currencyStr;
							txtPrice.SetTypeface (TypeFaces.getTypeface (Activity, Consts.appMainFont), Android.Graphics.TypefaceStyle.Normal);
							txtQuantity.SetTypeface (TypeFaces.getTypeface (Activity, Consts.appMainFont), Android.Graphics.TypefaceStyle.Normal);
							layPizzaTypes.AddView (content);
						}
					} else {
						// Invisible rather than Gone, so the price area keeps its space even when
						// there are no prices.
						linearPrices.Visibility = ViewStates.Invisible;
					}

					txtItemName.SetTypeface (TypeFaces.getTypeface (Activity, Consts.fontTitle), Android.Graphics.TypefaceStyle.Normal);
					txtPizzaName.SetTypeface (TypeFaces.getTypeface (Activity, Consts.fontTitle), Android.Graphics.TypefaceStyle.Normal);
					txtTitleContent.SetTypeface (TypeFaces.getTypeface (Activity, Consts.fontTitle), Android.Graphics.TypefaceStyle.Normal);
                    basketQuantity.SetTypeface(tfCustomFont, Android.Graphics.TypefaceStyle.Bold);
					// Raises the image holder above its siblings in the z-order of its parent.
					imageHolderContentLayout.BringToFront ();
					int prodIdInt;
					// When "id" is absent the text "-1" is parsed, giving -1; an id that does not
					// parse as an integer gives 0, because TryParse sets its out value to 0 on
					// failure.
					int.TryParse(productsJToken [mImageNum] ["id"] != null ? (productsJToken [mImageNum] ["id"]).ToString () : "-1", out prodIdInt);
					basketQuantity.Text = Utils.getCurrentProductTotalQuantity (prodIdInt);
                                        
					// The handler captures the filtered price list, the currency and the product
					// id, so the popup shows exactly the rows listed on the page.
					imgBasket.Click += delegate(object sender, EventArgs e) {
						BasketOrderClick(sender, e, pricesList, currencyStr, imageName, txtPizzaName.Text, prodIdInt);
					};  

					// Tells the listener which page index and first image name this fragment
					// shows, after the page is filled.
					ImageIdEvent(mImageNum, imageName);
					imgReqRep.Touch += delegate(object sender, View.TouchEventArgs e) {  OnimgReqRepTouch(sender,e); };
				}
			} catch(Exception ex) { 
				Utils.writeToDeviceLog(ex);
			} 
		}

		/// <summary>
		/// Passes the slider image names to the gallery as one XML-serialized List of strings,
		/// along with a fixed module type label.
		/// </summary>
		public void OnImageCLick (object sender, EventArgs e)
		{
			var ModuleType = "order-catalog";
			XmlSerializer xsMod = new XmlSerializer(typeof(List<string>));
			var stringwriterMod = new StringWriter(new StringBuilder());
			xsMod.Serialize(stringwriterMod, sliderImages);
			Intent fullScreenViewIntent = new Intent (Activity, typeof(FullScreenGalleryActivity));
			fullScreenViewIntent.PutExtra ("moduleType", ModuleType);
			fullScreenViewIntent.PutExtra("imagesList", stringwriterMod.ToString());
			StartActivity (fullScreenViewIntent);
		}


		/// <summary>
		/// Colours the link on press and opens it on release; on release the link is opened only
		/// when the link text is non-empty.
		/// </summary>
		public void OnTouchLinkUrl(object sender, View.TouchEventArgs e)
		{
			TextView txtView = (TextView)sender;
			if (e.Event.Action == MotionEventActions.Down)
			{
				txtView.SetTextColor(Android.Graphics.Color.Blue);
			}
			if (e.Event.Action == MotionEventActions.Up && !string.IsNullOrEmpty (linkMask.Text))
			{
				txtView.SetTextColor (Android.Graphics.Color.ParseColor ("#ffDE0000"));
				if (!linkUrl.Contains ("http://") && !linkUrl.Contains ("https://")) {
					linkUrl = "http://" + linkUrl;
				}
				Android.Net.Uri uri = Android.Net.Uri.Parse(linkUrl);
				// ActionView lets the system pick an app, such as a browser, to open the URI.
				Intent intent = new Intent(Intent.ActionView, uri);
				StartActivity(intent);
			}
		}

		/// <summary>
		/// On release, opens the request screen with the module id, this product's id and the
		/// request list serialized as XML.
		/// </summary>
		public void OnimgReqRepTouch(object sender, View.TouchEventArgs e) {
			try {
				ImageView imgBtn = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down) {
					// The press tint is removed by either Cancel or Up, so a touch dragged off the
					// button still clears it.
					imgBtn.SetColorFilter(new Android.Graphics.Color (110,215,215), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel) {
					imgBtn.ClearColorFilter ();
				}
				if (e.Event.Action == MotionEventActions.Up) {
					imgBtn.ClearColorFilter ();
					// Open Request Module
					XmlSerializer xsMod = new XmlSerializer(typeof(List<CategoryReportRequest>));
					var stringwriterMod = new StringWriter(new StringBuilder());
					xsMod.Serialize(stringwriterMod, requestReportList);
					var newIntent = new Intent (Activity, typeof(RequestModuleContentActivity));
					// ReorderToFront brings an existing RequestModuleContentActivity to the front
					// instead of starting another instance.
					newIntent.SetFlags (ActivityFlags.ReorderToFront);
					newIntent.PutExtra ("moduleId", _moduleId);
					newIntent.PutExtra ("contentId", idcontent);
					newIntent.PutExtra("reqList", stringwriterMod.ToString());
					StartActivity (newIntent);
				}
			} catch (Exception ex) { 
				Utils.writeToDeviceLog(ex);
			} 
		}

		/// <summary>
		/// Moves the parent pager one page forward from this fragment's index; CatalogPrevItem
		/// below moves it one page back.
		/// </summary>
		public void CatalogNextItem(object sender, EventArgs e) {
			try {
				viewpg.CurrentItem = mImageNum + 1;
			} catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		public void CatalogPrevItem(object sender, EventArgs e) {
			try {
				viewpg.CurrentItem = mImageNum - 1;
			} catch (Exception ex) { 
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Opens a popup with one row per price. Each row has minus and plus buttons that
		/// change a local quantity, and Confirm writes every row with a quantity above zero, or
		/// already in the basket, into the basket.
		/// </summary>
		public void BasketOrderClick(object sender, EventArgs e, List<OrderCatalogPriceEntry> pricesList, string currencyStr, string imageName, string itemName, int productId) {
			try{
				ImageView touchImg = (ImageView)sender;			
				// The popup is built on a plain AlertDialog whose content view is inflated from
				// the basket popup layout.
				var builder = new AlertDialog.Builder(Activity).Create();			
				var inflater = (LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService);			
				View content = inflater.Inflate(Resource.Layout.order_catalog_basket_popup, catalogProdContentBgLayout, false);			
				// The four zeros remove the dialog's spacing around the content view.
				builder.SetView(content, 0, 0, 0, 0);			
				LinearLayout orderCatalogContainerLayout = content.FindViewById<LinearLayout>(Resource.Id.orderCatalogContainerLayout);			
				Button btnConfirm = content.FindViewById<Button>(Resource.Id.btnConfirm);			
				Button btnCancel = content.FindViewById<Button>(Resource.Id.btnCancel);			
				TextView txtOCOitem = content.FindViewById<TextView>(Resource.Id.txtOCOitem);	
				TextView txtPrice = content.FindViewById<TextView>(Resource.Id.txtOCOPrice);
				TextView txtQuantity = content.FindViewById<TextView>(Resource.Id.txtOCOQuantity);
				ImageView imgOrderCatalogProdItem = content.FindViewById<ImageView>(Resource.Id.imgOrderCatalogProdItem);
				TextView txtBasketItemName = content.FindViewById<TextView> (Resource.Id.basketItemName);
				int catalogOrderModuleId;
				int.TryParse (getCatalogOrderId (_moduleId.ToString ()), out catalogOrderModuleId);

				// Parametric labels for this module supply the localized item, price and quantity
				// headers; each is read under the current language code.
				var parametrics = Utils.getParametricsLabels (_moduleId.ToString ());
               
                if(Utils.selectedLanguage == "it"){
                    btnCancel.Text = "Cancella";
                }
                else if (Utils.selectedLanguage == "en"){
                    btnCancel.Text = "Cancel";
                }
                string language = Utils.selectedLanguage.ToString();
				// Skips entries without a "label_name" and ignores names other than the three oco_
				// keys.
				foreach(var parametric in parametrics) {
					if(parametric != null && parametric["label_name"] != null) {
						switch((parametric["label_name"]).ToString ()) {
						case "oco_quantity":{
								if (parametric [language] != null) {
									oco_quantity = (parametric [language]).ToString ();
								}
							}
							break;
						case "oco_price":{
								if (parametric [language] != null) {
									oco_price = (parametric [language]).ToString ();
								}
							}	
							break;
						case "oco_item":{
								if (parametric [language] != null) { 
									oco_item = (parametric [language]).ToString ();
								}
							}
							break;
						default:
							break;
						}
					}
				}
				txtOCOitem.Text = oco_item;
				txtPrice.Text = oco_price;
				txtQuantity.Text = oco_quantity;
				txtBasketItemName.Text = itemName;
				BitmapFactory.Options dims = new BitmapFactory.Options();    
				dims.InJustDecodeBounds = true;
				BitmapFactory.DecodeFile(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageName, dims);
				// The popup image targets a third of the screen width; the derived width and
				// height go through Utils.fromDpToPx before decoding.
				int newWidth = (int) (Utils.getScreenWidth (Activity) / 3f);
				int newHeight = Utils.getNewImageSize (dims.OutWidth, dims.OutHeight, newWidth);
				if ( newWidth > 0 && newHeight > 0) {
					using (Bitmap bmpFromStorage = Utils.decodeSampledBitmapFromFile (Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageName, Utils.fromDpToPx (newWidth), Utils.fromDpToPx (newHeight))) {
						imgOrderCatalogProdItem.SetImageBitmap (bmpFromStorage);
					}
				}
				List<OrderBasketItem> prodList = new List<OrderBasketItem> ();
				for(int i=0; i<pricesList.Count; i++) {
					// A copy of the loop index per iteration, because the click handlers below run
					// later and would otherwise all capture the same loop variable i, which has
					// reached pricesList.Count by then.
					int prIndex = i;
					View outerItemLayout = inflater.Inflate(Resource.Layout.order_catalog_basket_product_item, orderCatalogContainerLayout, false);		

					TextView txtPriceLabel = outerItemLayout.FindViewById<TextView>(Resource.Id.txtPriceLabel);			
					TextView txtPriceAmount = outerItemLayout.FindViewById<TextView>(Resource.Id.txtPriceAmount);		
					TextView txtQuantityNumber= outerItemLayout.FindViewById<TextView>(Resource.Id.txtQuantityNumber);
					ImageView imgLeftClickNumber = outerItemLayout.FindViewById<ImageView>(Resource.Id.imgLeftClickNumber);	
					ImageView imgRightClickNumber = outerItemLayout.FindViewById<ImageView>(Resource.Id.imgRightClickNumber);
					// Price ids are 1-based positions in the price list, so the third row has
					// PriceId 3; the starting quantity is what the basket already holds for that
					// product and price id.
					int quantity = Utils.getCurrentProductQuantity (productId, (prIndex + 1));
					txtPriceLabel.Text = pricesList[prIndex].PriceLabel;			
					txtPriceAmount.Text = pricesList[prIndex].PriceValue + " " + currencyStr;
					txtQuantityNumber.Text = quantity.ToString ();
					double price;
					// Trim is needed because AllowDecimalPoint alone allows no surrounding spaces;
					// with the invariant culture "12.50" gives 12.5, while "12,50" or a negative
					// value fails and leaves price at 0.
					double.TryParse (pricesList [prIndex].PriceValue.Trim (), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out price);
					OrderBasketItem prItem = new OrderBasketItem ();
					prItem.Price = price;
					prItem.PriceId = prIndex + 1;
					prItem.Quantity = quantity;
					prItem.Currency = currencyStr;
					prItem.Title = itemName + " - " + pricesList [prIndex].PriceLabel;
					prItem.ProductId = productId;
					prodList.Add (prItem);
					orderCatalogContainerLayout.AddView (outerItemLayout);
					// The minus button is hidden at zero, so a row's quantity cannot be lowered
					// below zero from the UI.
					if (quantity <= 0) {
						imgLeftClickNumber.Visibility = ViewStates.Invisible;
					} else {
						imgLeftClickNumber.Visibility = ViewStates.Visible;
					}
					// Each row keeps its own captured quantity for display and also changes the
					// matching item in prodList; on a row at 1, a tap hides minus and shows 0.
					imgLeftClickNumber.Click += delegate (object sender3, EventArgs e3) {
						foreach (OrderBasketItem prItemInList in prodList) {
							if (prItemInList.PriceId == (prIndex + 1)) {
								prItemInList.Quantity -= 1;
								break;
							}
						}
						if (quantity <= 1) {
							imgLeftClickNumber.Visibility = ViewStates.Invisible;
						}
						quantity -= 1;
						txtQuantityNumber.Text = quantity.ToString ();			                   
					};
					imgRightClickNumber.Click += delegate (object sender3, EventArgs e3) {
						foreach (OrderBasketItem prItemInList in prodList) {
							if (prItemInList.PriceId == (prIndex + 1)) {
								prItemInList.Quantity += 1;
								break;
							}
						}
						// quantity is never negative here, so any plus tap shows the minus button
						// again.
						if (quantity >= 0) {
							imgLeftClickNumber.Visibility = ViewStates.Visible;
						}
						quantity += 1;
						txtQuantityNumber.Text = quantity.ToString ();
					};
				}

				// The window layout is set after Show, so the dialog spans the full width and
				// wraps its height.
				builder.Show ();
				builder.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

				btnConfirm.Touch += delegate (object sender2, View.TouchEventArgs e2) { 
					try {
						Button btnConf = (Button)sender2;
						if (e2.Event.Action == MotionEventActions.Down) {
							btnConf.Background.SetColorFilter (new Android.Graphics.Color (100, 100, 100), PorterDuff.Mode.Multiply);
						}
						if (e2.Event.Action == MotionEventActions.Cancel) {
							btnConf.Background.ClearColorFilter ();
						}	
						// On release, rows with a positive quantity, or already in the basket, are
						// sent; after that the basket count is read back from Utils for display.
						if (e2.Event.Action == MotionEventActions.Up) {
							btnConf.Background.ClearColorFilter ();
							// Rows lowered to zero are still sent when the basket already holds
							// them, so their stored quantity can be lowered as well.
							foreach (OrderBasketItem prItemInList in prodList) {
								if (prItemInList.Quantity > 0 || Utils.getCurrentProductQuantity (prItemInList.ProductId, prItemInList.PriceId) > 0) {
									Utils.addProductIntoBasket (prItemInList);
								}
							}
							// The list is cleared and released once its items are handed to the
							// basket.
							prodList.Clear ();
							prodList = null;
							builder.Dismiss ();
							// The page's basket badge is refreshed from Utils so it shows the new
							// total for this product.
							basketQuantity.Text = Utils.getCurrentProductTotalQuantity (productId);
						}
					} catch (Exception ex) {
						Utils.writeToDeviceLog (ex);
					} 
				};

				// Cancel closes the dialog without sending anything, so quantity changes made in
				// the popup are dropped.
				btnCancel.Touch += delegate (object sender1, View.TouchEventArgs e1) { 
					try {
						Button btnCanc = (Button)sender1;
						if (e1.Event.Action == MotionEventActions.Down) {
							btnCanc.Background.SetColorFilter (new Android.Graphics.Color (100, 100, 100), PorterDuff.Mode.Multiply);
						}
						if (e1.Event.Action == MotionEventActions.Cancel) {
							btnCanc.Background.ClearColorFilter ();
						}	
						if (e1.Event.Action == MotionEventActions.Up) {
							btnCanc.Background.ClearColorFilter ();
							builder.Dismiss ();
						}
					} catch (Exception ex) {
						Utils.writeToDeviceLog (ex);
					} 
				};
			} catch (Exception ex)  {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Looks up, in Utils.jsonObject's "client_modules", the entry whose id matches the given
		/// string, and returns its catalogId for the current language; it returns an empty string
		/// when none matches, a key is missing or an exception is logged.
		/// </summary>
		private string getCatalogOrderId(string catalogOrderModuleId) {
			try{
			if (Utils.jsonObject != null && Utils.jsonObject ["client_modules"] != null) {
				foreach (var jsonObject in Utils.jsonObject["client_modules"]) { 
						if (jsonObject != null && jsonObject ["id"] != null && (jsonObject ["id"]).ToString ().Equals (catalogOrderModuleId) && jsonObject ["fields_content"] != null && jsonObject ["fields_content"] [Utils.selectedLanguage] != null && jsonObject ["fields_content"] [Utils.selectedLanguage] ["catalogId"] != null) {
							return (jsonObject ["fields_content"] [Utils.selectedLanguage] ["catalogId"]).ToString ();
					}
				}
			}
			}catch(Exception e) {
				Utils.writeToDeviceLog(e);
			} 
			return "";
		}

		/// <summary>
		/// Like the three share handlers after it: tint on press, clear on Cancel or Up, and on Up
		/// share the first image's file with the given network key or show the no-image toast.
		/// </summary>
		public void OnFacebookTouch(object sender, View.TouchEventArgs e) {
			try {
				ImageView imgBtn = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down) {
					imgBtn.SetColorFilter (Resources.GetColor (Resource.Color.actionbar_hl_color), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel) {
					imgBtn.ClearColorFilter ();
				}
				if (e.Event.Action == MotionEventActions.Up) {
					imgBtn.ClearColorFilter ();                    
					if(!string.IsNullOrEmpty(imageName)) {
						Utils.shareImage ("facebook", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageName, Activity);
					} else {
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show ();
					}
				}
			} catch (Exception ex) { 
				Utils.writeToDeviceLog(ex);
			} 
		}

		public void OnGoogleTouch(object sender, View.TouchEventArgs e) {
			try {
				ImageView imgBtn = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down) {
					imgBtn.SetColorFilter (Resources.GetColor (Resource.Color.actionbar_hl_color), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel) {
					imgBtn.ClearColorFilter ();
				}
				if (e.Event.Action == MotionEventActions.Up) {
					imgBtn.ClearColorFilter ();                    
					if(!string.IsNullOrEmpty(imageName)) {
						Utils.shareImage ("plus", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageName, Activity);
					} else {
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show ();
					}
				}
			} catch (Exception ex) { 
				Utils.writeToDeviceLog(ex);
			} 
		}

		public void OnTwitterTouch(object sender, View.TouchEventArgs e) {
			try {
				ImageView imgBtn = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down) {
					imgBtn.SetColorFilter (Resources.GetColor (Resource.Color.actionbar_hl_color), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel) {
					imgBtn.ClearColorFilter ();
				}
				if (e.Event.Action == MotionEventActions.Up) {
					imgBtn.ClearColorFilter ();
					if(!string.IsNullOrEmpty(imageName)) {
						Utils.shareImage ("twitter", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageName, Activity);
					} else {
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show ();
					}
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			} 
		}

		public void OnLinkedinTouch(object sender, View.TouchEventArgs e) {
			try {
				ImageView imgBtn = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down) {
					imgBtn.SetColorFilter (Resources.GetColor (Resource.Color.actionbar_hl_color), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel) {
					imgBtn.ClearColorFilter ();
				}
				if (e.Event.Action == MotionEventActions.Up) {
					imgBtn.ClearColorFilter ();
					if(!string.IsNullOrEmpty(imageName)) {
						Utils.shareImage ("linkedin", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageName, Activity);
					} else {
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show ();
					}
				}
			} catch (Exception ex) { 
				Utils.writeToDeviceLog(ex);
			} 
		}

		/// <summary>
		/// Forces a collection after the view is torn down, when the decoded bitmaps shown in it
		/// are no longer needed.
		/// </summary>
		public override void OnDestroyView() {
			base.OnDestroyView();
			System.GC.Collect();
		}

		public override void OnDestroy() {
			base.OnDestroy();
			// Clears the static context only when it still refers to this fragment's activity, so
			// an activity set by a later newInstance call is kept.
			if (context == Activity)
				context = null;
			System.GC.Collect();
		}

		/// <summary>
		/// Does nothing beyond the base call.
		/// </summary>
		public override void OnResume() {
			base.OnResume();
		}
	}
}

/*
 * Shows the products of one order-catalog subcategory as swipeable pages. Around them sit a row of
 * position dots, a share panel, a bottom bar of main-menu shortcuts and a slide-in overflow menu.
 * OnCreate reads the module, catalog, title, category name and a JSON product array from the
 * launching Intent, then builds the pager adapter, dots and menus; OnNewIntent repeats most of
 * that work when the activity is reused with new extras. Both menus come from the shared
 * Utils.jsonObject["main_menu"] array and open other module activities according to each entry's
 * type. The overflow menu can open a PIN dialog, whose visibility and typed text
 * OnSaveInstanceState stores so OnCreate can reopen it after recreation.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.View;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.Graphics.Drawables.Shapes;
using Android.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;

using System.Threading;
using Android.Runtime;

namespace TalraFen {
	/// <summary>
	/// Activity that is not the launcher and uses the noAnimTheme style. It also serves as the
	/// Animation.IAnimationListener for the animation built when the top-bar menu button is
	/// released.
	/// </summary>
	[Activity (Label = "Order Catalog Module Subcategory Activity", MainLauncher = false, HardwareAccelerated=true,
		      Theme = "@style/noAnimTheme")]
	public class OrderCatalogModuleSubcategoryActivity : BaseFragmentActivity, Animation.IAnimationListener {
		/// <summary>
		/// Root layout of the screen; OnDestroy walks it with unbindDrawables to detach drawable
		/// callbacks and dispose child views.
		/// </summary>
		private LinearLayout catalogModuleSubcategorybg;
		private ViewPager catalogModuleSubcategoryviewpager;
		/// <summary>
		/// A new instance is created on every release of the top-bar menu button.
		/// OnMenuListViewClick, OnAniamtionEndSlider and TimeoutBeforeFinish all dismiss whichever
		/// instance was created last.
		/// </summary>
		private PopupWindow popupWindow;
		/// <summary>
		/// Inflated once in OnCreate from shareMenu and reused as the content of each new
		/// popupWindow, so it is detached from any previous parent before each reuse.
		/// </summary>
		private View popupView;
		private ListView menuListView;
		private LinearLayout bottomBar;
		private LinearLayout mybasket;
		/// <summary>
		/// Current pager adapter; it is replaced in OnNewIntent and set on the pager again when the
		/// basket reports changed content.
		/// </summary>
		private OrderCatalogModuleSubcategoryPagerAdapter nmAdapter;
		private TextView txtTitle;
		private List<string> menuItems;
		/// <summary>
		/// Module whose bottom-bar button is drawn as selected. It is also passed to the pager
		/// adapter, the request/report filter and the basket, and defaults to 1 when the Intent
		/// lacks it.
		/// </summary>
		private int moduleId;
		/// <summary>
		/// Source list of the overflow menu: main-menu entries beyond the bottom-bar slots,
		/// followed by the fixed invite, home page, settings and optional content entries.
		/// </summary>
		private List<TopMenuListInfo> itemsTop;
		/// <summary>
		/// Request code that OnActivityResult compares against to recognise the basket's result.
		/// </summary>
		private const int BASKET_RESULT_CODE = 89;
		/// <summary>
		/// Catalog id read from the Intent (default 1) and forwarded only to the basket activity.
		/// </summary>
		private int catalogId;

		private LinearLayout lyShare;
		private LinearLayout linearShare;

		private ImageView imgShare;

		/// <summary>
		/// Maps a pager position to the image id the adapter reported for it; the four share
		/// handlers look up the current position here.
		/// </summary>
		private Dictionary<int, string> shareImageList;
		private ImageView sliderImgMenu;
		/// <summary>
		/// Content view of the latest popupWindow, animated out by OnMenuSliderImgClick before the
		/// popup is dismissed.
		/// </summary>
		private View view;
		/// <summary>
		/// Container for the position dots, one per product, cleared and refilled on every page
		/// change.
		/// </summary>
		private LinearLayout idxSliderImgs;

		/// <summary>
		/// Holds the most recently inflated dot layout; each pass of a dot loop overwrites it.
		/// </summary>
		private View entryLayout;
		/// <summary>
		/// Request categories that list the current module; built by
		/// PopulateListRequestAndReporting and handed to the pager adapter together with
		/// showRequest.
		/// </summary>
		private List<CategoryReportRequest> requestReportList;
		private bool showRequest;
		/// <summary>
		/// Edit fields of the PIN dialog; reassigned each time ShowPinPopUp runs and read by
		/// OnSaveInstanceState while the dialog is open.
		/// </summary>
		private EditText pin, nameClient;
		/// <summary>
		/// True from the moment the PIN dialog is shown until it is dismissed; decides whether
		/// state saving records the dialog.
		/// </summary>
		private bool showPopUpContent;
		/// <summary>
		/// Every dot ImageView created by any of the dot loops is appended here, including those
		/// from each rebuild.
		/// </summary>
		private List<ImageView> listImg = new List<ImageView>();

		/// <summary>
		/// Builds the whole screen from the launching Intent. An exception anywhere in setup is
		/// logged and the remaining steps are skipped, so the screen may be only partly built.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			try {
				SetContentView (Resource.Layout.CatalogModuleSubcategory);
				// Loads application data first, because the menus below read Utils.jsonObject.
				Utils.loadApplicationData ();
				// Missing extras fall back to module and catalog 1, and to empty title and
				// category strings.
				moduleId = Intent.GetIntExtra ("moduleId", 1);
				catalogId = Intent.GetIntExtra ("catalogId", 1);
				string pageTitle = Intent.GetStringExtra ("pageTitle")!=null?Intent.GetStringExtra ("pageTitle"):"";
				var categoryName = Intent.GetStringExtra ("categoryName")!=null?Intent.GetStringExtra ("categoryName"):"";
				// Must run before the adapter is created, since the adapter receives
				// requestReportList and showRequest; it also depends on moduleId, which was just
				// read.
				PopulateListRequestAndReporting ();
				catalogModuleSubcategorybg = FindViewById<LinearLayout> (Resource.Id.catalogModuleSubcategorybg);
				idxSliderImgs = FindViewById<LinearLayout> (Resource.Id.idxSliderImgs);
				txtTitle = FindViewById<TextView> (Resource.Id.titleCatalogModuleSubcategoryView);
				ImageView dec = FindViewById<ImageView> (Resource.Id.btnCatalogModule);
				// The title uses the font named by Consts.fontTitle, loaded through TypeFaces.
				txtTitle.SetTypeface (TypeFaces.getTypeface (this, Consts.fontTitle), TypefaceStyle.Normal);
				catalogModuleSubcategoryviewpager = FindViewById<ViewPager> (Resource.Id.catalogModuleSubcategoryviewpager);
				mybasket = FindViewById<LinearLayout> (Resource.Id.mybasket);
				mybasket.Touch += OnMyBasketTouch;
				dec.Touch += OnTopBarMenuBtnTouch;
				txtTitle.Text = pageTitle;
				lyShare = FindViewById<LinearLayout> (Resource.Id.lyShare);
				linearShare = FindViewById<LinearLayout> (Resource.Id.sharebar);
				imgShare = FindViewById<ImageView> (Resource.Id.imgShare);
				// The share panel starts hidden; only the share bar shows until it is tapped.
				lyShare.Visibility = ViewStates.Gone;
				linearShare.Touch += OnShareClick;
				imgShare.Touch += OnEndShareClick;
				FindViewById<ImageView> (Resource.Id.imgFacebook).Click += OnFacebookClick;
				FindViewById<ImageView> (Resource.Id.imgGoogle).Click += OnGoogleClick;
				FindViewById<ImageView> (Resource.Id.imgLinkIn).Click += OnLinkInClick;
				FindViewById<ImageView> (Resource.Id.imgTwit).Click += OnTwitClick;
				// Created before the adapter is attached, so SetImageid can store ids as soon as
				// pages report them.
				shareImageList = new Dictionary<int, string> ();

				bottomBar = FindViewById<LinearLayout> (Resource.Id.linearmyBar);
				int productIndex = 0;
				// A fresh launch takes the start page from the Intent. A recreation takes the page
				// that OnSaveInstanceState saved under curentImageItem, so a rotation keeps the
				// same product on screen.
				if (bundle == null) {

					productIndex = Intent.GetIntExtra ("productIndex", 0);
				} else {
					productIndex = bundle.GetInt ("curentImageItem", 0);
				}
				// The product list arrives as a JSON string; JToken.Parse throws on malformed
				// text, and the surrounding catch logs it.
				string productsArrayString = Intent.GetStringExtra ("productsArrayString");
				JToken productsArrayJToken = JToken.Parse (productsArrayString);
				if (productsArrayJToken != null && productsArrayJToken.Count () > 0) {
					// The adapter gets the fragment manager, the pager, the product array, the
					// category name, the module id and the request/report data gathered above.
					nmAdapter = new OrderCatalogModuleSubcategoryPagerAdapter (
						SupportFragmentManager,
						this,
						catalogModuleSubcategoryviewpager,
						productsArrayJToken, categoryName, moduleId, requestReportList, showRequest);

					catalogModuleSubcategoryviewpager.Adapter = nmAdapter;
					// DepthPageTransformer animates page swipes; the true argument draws pages in
					// reverse order.
					catalogModuleSubcategoryviewpager.SetPageTransformer (true, new DepthPageTransformer ());
					// Pages report their image ids through this event, and SetImageid keeps one id
					// per position.
					nmAdapter.BtnShareImage += SetImageid;

					// An out-of-range index is ignored and the pager stays on its first page; for
					// example, index 5 with 3 products leaves page 0 shown.
					if (productIndex < productsArrayJToken.Count ()) {
						catalogModuleSubcategoryviewpager.CurrentItem = productIndex;
					}

				}
				// Adds one dot per product. The dot at the start index gets the round_preview
				// image and the others keep the image set in the ImageViewPreview layout.
				for (int i = 0; i < productsArrayJToken.Count (); i++) {

					LayoutInflater inflater1 = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
					// Inflated with the container as parent only for layout parameters, not
					// attached, then added explicitly with AddView.
					entryLayout = inflater1.Inflate (Resource.Layout.ImageViewPreview, idxSliderImgs, false);
					ImageView imageviewidx = entryLayout.FindViewById<ImageView> (Resource.Id.imgidx);
					listImg.Add (imageviewidx);
					if (i == productIndex) {
						imageviewidx.SetImageResource (Resource.Drawable.round_preview);
					}

					// With a single product its lone dot is hidden, as there is nothing to page
					// between.
					if (productsArrayJToken.Count () == 1) {
						imageviewidx.Visibility = ViewStates.Gone;
					}
					idxSliderImgs.AddView (entryLayout);

				}

				// On each page change the dot row is emptied and rebuilt so only the dot at the
				// new CurrentItem is highlighted. The lambda keeps using the productsArrayJToken
				// parsed in this call.
				catalogModuleSubcategoryviewpager.PageSelected += (object sender, ViewPager.PageSelectedEventArgs e) => {
					idxSliderImgs.RemoveAllViews ();
					for (int i = 0; i < productsArrayJToken.Count (); i++) {
						LayoutInflater inflater1 = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
						entryLayout = inflater1.Inflate (Resource.Layout.ImageViewPreview, idxSliderImgs, false);
						ImageView imageviewidx = entryLayout.FindViewById<ImageView> (Resource.Id.imgidx);
						listImg.Add (imageviewidx);
						if (i == catalogModuleSubcategoryviewpager.CurrentItem) {
							imageviewidx.SetImageResource (Resource.Drawable.round_preview);
						}
						if (productsArrayJToken.Count () == 1) {
							imageviewidx.Visibility = ViewStates.Gone;
						}
						idxSliderImgs.AddView (entryLayout);

					}

				};



				// mainmenu
				int count = 0;
				// Collects every main-menu entry except the home page, in menu order; the entries
				// that take bottom-bar slots are later removed from its front.
				itemsTop = new List<TopMenuListInfo> ();
				menuItems = new List<string> ();
				if (Utils.jsonObject ["main_menu"] != null) {
					foreach (var menuEntry in Utils.jsonObject["main_menu"]) {
						TopMenuListInfo itTop = new TopMenuListInfo ();
						itTop.Name = menuEntry ["name"].ToString ();
						itTop.Type = menuEntry ["type"].ToString ();
						itTop.Id = menuEntry ["id"].ToString ();
						if (!itTop.Type.Equals ("home-page")) {
							itemsTop.Add (itTop);
						}
					}
				}
				// Builds at most five bottom-bar buttons. count numbers the entries with the home
				// page excluded, and only entries numbered 1 to 5 get a button. For example, with
				// home-page, page, news, contact, events, photos, order-catalog, the order-catalog
				// entry reaches count 6 and is left for the overflow menu. An entry whose type
				// matches none of the branches still raises count but adds no button.
				foreach (var menuEntry in Utils.jsonObject["main_menu"]) {
					Console.WriteLine (menuEntry ["id"]);
					Console.WriteLine (menuEntry ["type"]);
					Console.WriteLine (menuEntry ["name"]);
					// Each button is a vertical layout that takes an equal share of the bar
					// through weight 1; inside it the icon has weight 1 and the label weight 2.
					LinearLayout buttonLayout = new LinearLayout (this);
					buttonLayout.Orientation = Orientation.Vertical;
					LinearLayout.LayoutParams paramMenuBtn = new LinearLayout.LayoutParams (
						                                         LinearLayout.LayoutParams.MatchParent,
						                                         LinearLayout.LayoutParams.MatchParent,
						                                         1.0f);
					buttonLayout.LayoutParameters = paramMenuBtn;
					ImageView btnImg = new ImageView (this);
					TextView txtviewBtns = new TextView (this);
					LinearLayout.LayoutParams paramBtnImg = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
					LinearLayout.LayoutParams paramTxt = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2);
					btnImg.SetAdjustViewBounds (true);
					// The top margin and text size are converted from dp with Utils.fromDpToPx,
					// and the size is applied in Px units so it is not scaled a second time.
					paramBtnImg.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
					btnImg.LayoutParameters = paramBtnImg;
					txtviewBtns.LayoutParameters = paramTxt;
					txtviewBtns.SetTextSize (ComplexUnitType.Px, Utils.fromDpToPx (12));
					txtviewBtns.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
					txtviewBtns.Gravity = GravityFlags.Center;
					count++;
					// The catalog_categories_btn drawable backs every button, whether selected or
					// not.
					buttonLayout.SetBackgroundResource (Resource.Drawable.catalog_categories_btn);

					// The home page never gets a bottom-bar button and gives back the slot it was
					// counted for.
					if (menuEntry ["type"].ToString ().Equals ("home-page")) {
						count--;

					} else if (menuEntry ["type"].ToString ().Equals ("page")
					           && count <= 5) {


						// Menu ids are strings in the JSON, so moduleId is compared as text. The
						// matching entry is marked Selected and drawn with its On icon in color6;
						// every other entry gets its Off icon in color4.
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {



							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.pagesOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));



							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							// Type and id are copied into locals, so each click handler passes
							// this entry's own values to OnBottomBarTouch.
							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);


						} else {

							btnImg.SetImageResource (Resource.Drawable.pagesOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);
						}

					} else if (menuEntry ["type"].ToString ().Equals ("contact")
					           && count <= 5) {
						// Contact entries follow the same selected/unselected rule, using the
						// contactOn and contactOff icons.
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {


							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.contactOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));



							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);

						} else {

							btnImg.SetImageResource (Resource.Drawable.contactOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);
						}
					} else if (menuEntry ["type"].ToString ().Equals ("news")
					           && count <= 5) {
						// News entries use the newsOn and newsOff icons under the same rule.
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {



							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.newsOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));



							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);

						} else {


							btnImg.SetImageResource (Resource.Drawable.newsOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);
						}
					} else if (menuEntry ["type"].ToString ().Equals ("events")
					           && count <= 5) {
						// Events entries use the eventsOn and eventsOff icons.
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {




							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.eventsOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));



							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);


						} else {


							btnImg.SetImageResource (Resource.Drawable.eventsOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);
						}

					} else if (menuEntry ["type"].ToString ().Equals ("simple-catalog")
					           && count <= 5) {
						// Simple-catalog entries use the catalogOn and catalogOff icons.
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {


							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.catalogOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));



							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);

						} else {

							btnImg.SetImageResource (Resource.Drawable.catalogOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);

						}

					} else if (menuEntry ["type"].ToString ().Equals ("photos")
					           && count <= 5) {
						// Photos entries use the galleryOn and galleryOff icons.
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {


							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.galleryOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));



							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);


						} else {

							btnImg.SetImageResource (Resource.Drawable.galleryOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);
						}
					} else if (menuEntry ["type"].ToString ().Equals ("order-catalog")
					           && count <= 5) {
						// Order-catalog entries use the orderOn and orderOff icons; the entry
						// whose id equals this screen's moduleId is the one shown as selected.
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {



							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.orderOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));



							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);

						} else {


							btnImg.SetImageResource (Resource.Drawable.orderOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);
						}
					}

					else if (menuEntry ["type"].ToString ().Equals ("request-report")
					         && count <= 5) {
						// Request-report entries use the requestOn and requestOff icons; whether
						// tapping one opens anything is decided later in OnBottomBarTouch.
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {


							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.requestOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));



							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);


						} else {

							btnImg.SetImageResource (Resource.Drawable.requestOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);

							bottomBar.AddView (buttonLayout);
						}
					}


				}
				// Drops the first five non-home entries, the ones that take the bottom-bar slots
				// when all their types are recognised. With seven such entries the last two stay;
				// with four or fewer the list is cleared.
				if (itemsTop.Count >= 5) {
					itemsTop.RemoveRange (0, 5);
				} else {
					itemsTop.Clear ();
				}
				// The fixed entries follow in this order: invite, the home page entry if
				// Utils.getHomePageModuleMenuEntry returns one, then settings.
				var entryList1 = new TopMenuListInfo ();
				entryList1.Type = "invite";
				itemsTop.Add (entryList1);
				var homePageMenuEntry = Utils.getHomePageModuleMenuEntry ();
				if (homePageMenuEntry != null) {
					itemsTop.Add (homePageMenuEntry);
				}

				var entryList2 = new TopMenuListInfo ();
				entryList2.Type = "settings";
				itemsTop.Add (entryList2);

				// The content entry, which leads to the PIN dialog, is added only when the user
				// info has salesAgent equal to true, compared as lowercase text.
				if (Utils.userInfoJsonObject != null
				    && Utils.userInfoJsonObject ["salesAgent"] != null
				    && Utils.userInfoJsonObject ["salesAgent"].ToString ().ToLower ().Equals ("true")) {
					var entryListSettings = new TopMenuListInfo ();
					entryListSettings.Type = "content";
					itemsTop.Add (entryListSettings);
				}

				// menu list adapter
				LayoutInflater inflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
				// The popup content is inflated without a parent; OnTopBarMenuBtnTouch attaches it
				// to each new PopupWindow.
				popupView = inflater.Inflate (Resource.Layout.shareMenu, null, false);
				menuListView = popupView.FindViewById<ListView> (Resource.Id.popupcatalogBoxCategory);
				sliderImgMenu = popupView.FindViewById<ImageView> (Resource.Id.sliderImg);
				sliderImgMenu.Click += OnMenuSliderImgClick;


				// The overflow list shows itemsTop through TopMenuListAdapter; taps go to
				// OnMenuListViewClick.
				menuListView.Adapter = new TopMenuListAdapter (this, itemsTop);
				menuListView.ItemClick += OnMenuListViewClick;
				// After a recreation with the PIN dialog open, reopens the dialog and restores its
				// saved texts. A new thread posts the work back with RunOnUiThread, so it runs on
				// the UI thread only after OnCreate has returned. ShowPinPopUp must come first
				// because it creates the pin and nameClient fields being filled.
				if (bundle != null && bundle.GetBoolean ("showPopUpContentSave")) {
					new Thread (() => RunOnUiThread (() => {
						ShowPinPopUp();
						if (bundle.GetString ("txtPinSave") != null) {
							pin.Text = bundle.GetString ("txtPinSave");
						}
						if (bundle.GetString ("txtNameSave") != null) {
							nameClient.Text = bundle.GetString ("txtNameSave");
						}

					})).Start ();
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Stores what OnCreate reads back after a recreation: the PIN dialog flag with its two
		/// texts, and the current pager position.
		/// </summary>
		protected override void OnSaveInstanceState (Bundle outState)
		{
			try {
				if (showPopUpContent) {
					outState.PutBoolean ("showPopUpContentSave", true);
					// pin and nameClient exist here because ShowPinPopUp has run whenever
					// showPopUpContent is true.
					if (pin.Text != null) {
						outState.PutString ("txtPinSave", pin.Text);
					}

					if (nameClient.Text != null) {
						outState.PutString ("txtNameSave", nameClient.Text);
					}
				} else {
					outState.PutBoolean ("showPopUpContentSave", false);
				}
				// Saved under the key that OnCreate reads when bundle is not null.
				outState.PutInt ("curentImageItem", catalogModuleSubcategoryviewpager.CurrentItem);

			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}

		}

		/// <summary>
		/// Rebuilds requestReportList and showRequest for the current moduleId from
		/// Utils.requestReportCategories. A category is kept when its lang matches
		/// Utils.selectedLanguage ignoring case, its type is request in any case, and one of its
		/// modules has the current module id. A kept category gets a one-element ModuleList naming
		/// that module. Without categories, showRequest becomes false and the list keeps its
		/// previous value.
		/// </summary>
		public void PopulateListRequestAndReporting ()
		{
			try {
				showRequest = false;
				if (Utils.requestReportCategories != null && Utils.requestReportCategories ["categories"] != null) {
					requestReportList = new List<CategoryReportRequest> ();
					foreach (var catEntry in Utils.requestReportCategories["categories"]) {
						CategoryReportRequest categoryReport = new CategoryReportRequest ();
						// int.Parse throws on a non-numeric id; the catch logs it and the list
						// keeps only the categories added before that point.
						categoryReport.IdCateg = int.Parse (catEntry ["id"].ToString ());
						categoryReport.Description = catEntry ["description"].ToString ();
						categoryReport.Lang = catEntry ["lang"].ToString ();
						categoryReport.Type = catEntry ["type"].ToString ();

						if (Utils.selectedLanguage.ToLower ().Equals (categoryReport.Lang.ToLower ()) && catEntry ["type"].ToString ().ToLower () == "request") {
							// A category that lists the module twice is added twice, each time
							// with a fresh one-element list.
							foreach (var subEntry in catEntry["modules"]) {
								if (subEntry ["id"].ToString ().Equals (moduleId.ToString ())) {
									List<ModuleCategory> list = new List<ModuleCategory> ();
									ModuleCategory moduleCategoryList = new ModuleCategory ();

									moduleCategoryList.Id = int.Parse (subEntry ["id"].ToString ());
									moduleCategoryList.ModuleName = subEntry ["name"].ToString ();
									showRequest = true;
									list.Add (moduleCategoryList);
									categoryReport.ModuleList = list;
									requestReportList.Add (categoryReport);
								}
							}

						}
					}
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Handles reuse of this activity when it is started again with SingleTop. The new Intent
		/// replaces the old one, and the pager, dots and bottom bar are rebuilt from its extras.
		/// The start page always comes from the Intent here, and the overflow menu list built in
		/// OnCreate stays as it is.
		/// </summary>
		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);
			try {
				// Replacing Intent makes OnResume read the new extras, such as fromNotification.
				this.Intent = intent;
				Utils.loadApplicationData ();
				// The old adapter is detached before the new product list is parsed.
				catalogModuleSubcategoryviewpager.Adapter = null;
				moduleId = intent.GetIntExtra ("moduleId", 1);
				catalogId = intent.GetIntExtra ("catalogId", 1);
				var categoryName = intent.GetStringExtra ("categoryName")!=null?intent.GetStringExtra ("categoryName"):"";
				string pageTitle = intent.GetStringExtra ("pageTitle")!=null?intent.GetStringExtra ("pageTitle"):"";
				PopulateListRequestAndReporting ();
				// Stored image ids belong to the previous product pages, so they are dropped
				// before the new adapter reports its own.
				shareImageList.Clear ();
				txtTitle.Text = pageTitle;
				int productIndex = intent.GetIntExtra ("productIndex", 0);
				string productsArrayString = intent.GetStringExtra ("productsArrayString");
				JToken productsArrayJToken = JToken.Parse (productsArrayString);
				if (productsArrayJToken != null && productsArrayJToken.Count () > 0) {
					nmAdapter = new OrderCatalogModuleSubcategoryPagerAdapter (
						SupportFragmentManager,
						this,
						catalogModuleSubcategoryviewpager,
						productsArrayJToken, categoryName, moduleId, requestReportList, showRequest);

					catalogModuleSubcategoryviewpager.Adapter = nmAdapter;
					catalogModuleSubcategoryviewpager.SetPageTransformer (true, new DepthPageTransformer ());
					nmAdapter.BtnShareImage += SetImageid;

					if (productIndex < productsArrayJToken.Count ()) {
						catalogModuleSubcategoryviewpager.CurrentItem = productIndex;
					}

				}
				// The old dots are removed before one dot per new product is added.
				idxSliderImgs.RemoveAllViews ();

				for (int i = 0; i < productsArrayJToken.Count (); i++) {
					LayoutInflater inflater1 = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
					entryLayout = inflater1.Inflate (Resource.Layout.ImageViewPreview, idxSliderImgs, false);
					ImageView imageviewidx = entryLayout.FindViewById<ImageView> (Resource.Id.imgidx);
					listImg.Add (imageviewidx);

					if (i == productIndex) {
						imageviewidx.SetImageResource (Resource.Drawable.round_preview);
					}
					if (productsArrayJToken.Count () == 1) {
						imageviewidx.Visibility = ViewStates.Gone;
					}
					idxSliderImgs.AddView (entryLayout);

				}

				// Adds a PageSelected handler that rebuilds the dots for the new product array in
				// the same way as the one in OnCreate.
				catalogModuleSubcategoryviewpager.PageSelected += (object sender, ViewPager.PageSelectedEventArgs e) => {
					idxSliderImgs.RemoveAllViews ();
					for (int i = 0; i < productsArrayJToken.Count (); i++) {
						LayoutInflater inflater1 = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
						entryLayout = inflater1.Inflate (Resource.Layout.ImageViewPreview, idxSliderImgs, false);
						ImageView imageviewidx = entryLayout.FindViewById<ImageView> (Resource.Id.imgidx);
						listImg.Add (imageviewidx);
						if (i == catalogModuleSubcategoryviewpager.CurrentItem) {
							imageviewidx.SetImageResource (Resource.Drawable.round_preview);
						}
						if (productsArrayJToken.Count () == 1) {
							imageviewidx.Visibility = ViewStates.Gone;
						}
						idxSliderImgs.AddView (entryLayout);

					}

				};

				//mainmenu
				if (bottomBar != null) {
					// The bottom bar is emptied and rebuilt under the same five-slot rules as
					// OnCreate, so the entry matching the new moduleId becomes the selected one.
					bottomBar.RemoveAllViews ();
				}

				var count = 0;
				foreach (var menuEntry in Utils.jsonObject["main_menu"]) {
					Console.WriteLine (menuEntry ["id"]);
					Console.WriteLine (menuEntry ["type"]);
					Console.WriteLine (menuEntry ["name"]);

					LinearLayout buttonLayout = new LinearLayout (this);
					buttonLayout.Orientation = Orientation.Vertical;
					LinearLayout.LayoutParams paramMenuBtn = new LinearLayout.LayoutParams (
						                                         LinearLayout.LayoutParams.MatchParent,
						                                         LinearLayout.LayoutParams.MatchParent,
						                                         1.0f);
					buttonLayout.LayoutParameters = paramMenuBtn;
					ImageView btnImg = new ImageView (this);
					TextView txtviewBtns = new TextView (this);
					LinearLayout.LayoutParams paramBtnImg = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
					LinearLayout.LayoutParams paramTxt = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2);
					btnImg.SetAdjustViewBounds (true);
					paramBtnImg.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
					btnImg.LayoutParameters = paramBtnImg;
					txtviewBtns.LayoutParameters = paramTxt;
					txtviewBtns.SetTextSize (ComplexUnitType.Px, Utils.fromDpToPx (12));
					txtviewBtns.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
					txtviewBtns.Gravity = GravityFlags.Center;
					count++;
					buttonLayout.SetBackgroundResource (Resource.Drawable.catalog_categories_btn);

					if (menuEntry ["type"].ToString ().Equals ("home-page")) {
						count--;

					} else if (menuEntry ["type"].ToString ().Equals ("page")
					           && count <= 5) {


						// The selected state again follows moduleId, which now holds the value
						// from the new Intent.
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {



							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.pagesOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));




							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);
							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();

							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);


						} else {

							btnImg.SetImageResource (Resource.Drawable.pagesOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);
							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();

							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);
						}

					} else if (menuEntry ["type"].ToString ().Equals ("contact")
					           && count <= 5) {
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {


							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.contactOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));

  

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);
							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();

							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);

						} else {

							btnImg.SetImageResource (Resource.Drawable.contactOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);
							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();

							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);
						}
					} else if (menuEntry ["type"].ToString ().Equals ("news")
					           && count <= 5) {
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {



							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.newsOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));

  

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);

						} else {

  

							btnImg.SetImageResource (Resource.Drawable.newsOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);
							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();

							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);
						}
					} else if (menuEntry ["type"].ToString ().Equals ("events")
					           && count <= 5) {
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {




							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.eventsOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));

  

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);


						} else {


							btnImg.SetImageResource (Resource.Drawable.eventsOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);
						}

					} else if (menuEntry ["type"].ToString ().Equals ("simple-catalog")
					           && count <= 5) {
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {


							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.catalogOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));

   

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);

						} else {

							btnImg.SetImageResource (Resource.Drawable.catalogOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);

						}

					} else if (menuEntry ["type"].ToString ().Equals ("photos")
					           && count <= 5) {
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {


							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.galleryOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);
							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);

						} else {

							btnImg.SetImageResource (Resource.Drawable.galleryOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);
							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);
						}
					} else if (menuEntry ["type"].ToString ().Equals ("order-catalog")
					           && count <= 5) {
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {



							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.orderOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));

  

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);

						} else {


							btnImg.SetImageResource (Resource.Drawable.orderOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);
						}
					} else if (menuEntry ["type"].ToString ().Equals ("request-report")
					           && count <= 5) {
						// Like the other branches, the request-report button shows requestOn only
						// for the current module.
						if (menuEntry ["id"].ToString ().Equals (moduleId.ToString ())) {


							buttonLayout.Selected = true;

							btnImg.SetImageResource (Resource.Drawable.requestOn);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color6));

  

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);

						} else {
							btnImg.SetImageResource (Resource.Drawable.requestOff);
							txtviewBtns.Text = menuEntry ["name"].ToString ();

							txtviewBtns.SetTextColor (this.Resources.GetColor (Resource.Color.color4));

							buttonLayout.AddView (btnImg);
							buttonLayout.AddView (txtviewBtns);

							string menuType = menuEntry ["type"].ToString ();
							string menuid = menuEntry ["id"].ToString ();
							buttonLayout.Click += (object sender, EventArgs e) => OnBottomBarTouch (sender, e, menuType, menuid);
							bottomBar.AddView (buttonLayout);

						}
					}


				}


				// Forces a garbage collection after the old views and adapter have been released.
				System.GC.Collect ();
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Gives press feedback on the top-bar menu button and opens the overflow menu on release.
		/// Down darkens the image with a multiply filter, Cancel removes the filter, and Up removes
		/// it and shows the menu; other actions, such as Move, change nothing.
		/// </summary>
		void OnTopBarMenuBtnTouch (object sender, View.TouchEventArgs e)
		{
			try {
				var btn = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down) {
					btn.SetColorFilter (new Android.Graphics.Color (100, 100, 100), Android.Graphics.PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel) {
					btn.ClearColorFilter ();
				}
				if (e.Event.Action == MotionEventActions.Up) {
					btn.ClearColorFilter ();
					// Each release creates a new PopupWindow; its width comes from the menuSlider
					// dimension and it spans the full height.
					popupWindow = new PopupWindow (this);

					popupWindow.Touchable = true;
					popupWindow.Focusable = true;
					popupWindow.OutsideTouchable = true;
					
					var width = this.Resources.GetDimension (Resource.Dimension.menuSlider);
					popupWindow.Width = (int)width;
					
					popupWindow.Height = WindowManagerLayoutParams.MatchParent;
					// OutsideTouchable ends up false, because this assignment overrides the
					// earlier one.
					popupWindow.OutsideTouchable = false;
					popupWindow.ContentView = popupView;

					// An empty BitmapDrawable gives the popup a non-null background, which
					// PopupWindow relies on for back-key and outside-touch handling on older
					// platform versions.
					popupWindow.SetBackgroundDrawable (new BitmapDrawable ());
					// popupView may still sit inside a previous popup's container; a view can have
					// only one parent, so it is removed from that parent first.
					if (popupView.Parent != null) {
						((ViewGroup)popupView.Parent).RemoveView (popupView);
					}
					view = popupWindow.ContentView;
					// Shown at the right-top corner of the window that holds the pressed button.
					popupWindow.ShowAtLocation (sender as View, GravityFlags.Right | GravityFlags.Top, 0, 0);

					var am = new Android.Views.Animations.TranslateAnimation (400, 0, 0, 0);
					am.Duration = 500;
					am.SetAnimationListener (this);
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Dismisses the overflow menu, then acts on the tapped entry's Type. Settings, content and
		/// invite are checked first, case-insensitively; any other entry opens the activity for its
		/// menu type with the parsed module id.
		/// </summary>
		void OnMenuListViewClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			try {
				popupWindow.Dismiss ();
				if (itemsTop [e.Position].Type.ToLower ().Equals ("settings")) {
					Intent myIntent = new Intent (this, typeof(LanguageSetupActivity));
					myIntent.SetFlags (ActivityFlags.SingleTop);
					StartActivity (myIntent);
				} else if (itemsTop [e.Position].Type.ToLower ().Equals ("content")) {
					string message = string.Empty;
					// The PIN dialog opens only when Api.CheckModules4Loader succeeds; otherwise
					// the message it returned is shown.
					if (Api.CheckModules4Loader (this, out message)) {
						ShowPinPopUp ();
					} else {
						Utils.displayMessage ("Error", message, this);
					}
				} else if (itemsTop [e.Position].Type.ToLower ().Equals ("invite")) {
					// Only it and en have a waiting text; for other languages the progress dialog
					// shows an empty message.
					string message = "";
					if (Utils.selectedLanguage == "it") {
						message = "Attendere";
					} else if (Utils.selectedLanguage == "en") {
						message = "Wait";
					}
					var progressDialog = ProgressDialog.Show (this, "", message, false);
					// After a one-second pause, the invite alert is started from a thread-pool
					// thread while the progress dialog is on screen.
					System.Threading.ThreadPool.QueueUserWorkItem (state => {
						System.Threading.Thread.Sleep (1000);
						new InviteFriend ().InviteFriendAlert (this);
						RunOnUiThread (() => {  // this is absolutely necessary
							progressDialog.Dismiss ();     // otherwise app will crash
						});
					});

				} else {

					// This local shadows the field. If Id is not numeric, int.TryParse sets it to
					// 0 and the target activity receives module 0.
					int moduleId = 1;
					var itemClicked = ((TopMenuListAdapter)((ListView)sender).Adapter) [e.Position];
					string type = itemClicked.Type;
					int.TryParse (itemClicked.Id, out moduleId);
					// Unlike the checks above, these type comparisons are case-sensitive; an
					// unknown type does nothing.
					switch (type) {
					case "contact":
						Intent myIntent = new Intent (this, typeof(ContactModuleActivity));
						myIntent.SetFlags (ActivityFlags.SingleTop);
						myIntent.PutExtra ("moduleId", moduleId);

						StartActivity (myIntent);
						break;
					case "page":
						Intent myIntent3 = new Intent (this, typeof(PageModuleActivity));
						myIntent3.SetFlags (ActivityFlags.SingleTop);
						myIntent3.PutExtra ("moduleId", moduleId);
						StartActivity (myIntent3);
						break;
					case "simple-catalog":

						Intent myIntent5 = new Intent (this, typeof(CatalogCategoryListActivity));
						myIntent5.SetFlags (ActivityFlags.SingleTop);
						myIntent5.PutExtra ("moduleId", moduleId);
						StartActivity (myIntent5);
						break;
					case "order-catalog":
						Intent orderIntent;
						// The result of Utils.getNumberofOrders decides between the basket history
						// and the order catalog module.
						if (Utils.getNumberofOrders ()) {
							orderIntent = new Intent (this, typeof(MyBasketHistoryActivity));
						} else {
							orderIntent = new Intent (this, typeof(OrderCatalogModuleActivity));
						}
						orderIntent.SetFlags (ActivityFlags.SingleTop);
						orderIntent.PutExtra ("moduleId", moduleId);
						StartActivity (orderIntent);
						break;
					case "news":

						Intent myIntent6 = new Intent (this, typeof(NewsModuleActivity));
						myIntent6.SetFlags (ActivityFlags.SingleTop);
						myIntent6.PutExtra ("moduleId", moduleId);
						StartActivity (myIntent6);
						break;
					case "events":

						Intent myIntent8 = new Intent (this, typeof(EventsModuleActivity));
						myIntent8.SetFlags (ActivityFlags.SingleTop);
						myIntent8.PutExtra ("moduleId", moduleId);
						StartActivity (myIntent8);
						break;
					case "photos":

						Intent myIntent9 = new Intent (this, typeof(PhotoGaleryModuleActivity));
						myIntent9.SetFlags (ActivityFlags.SingleTop);
						myIntent9.PutExtra ("moduleId", moduleId);
						StartActivity (myIntent9);
						break;
					case "request-report":
						// Request/report opens only when Utils.downloadRR is set. Otherwise a
						// retry message is shown, in Italian for it and in English for every other
						// language.
						if (Utils.downloadRR) {
							Intent myIntent11 = new Intent (this, typeof(RequestModuleActivity));
							myIntent11.SetFlags (ActivityFlags.SingleTop);
							myIntent11.PutExtra ("moduleId", moduleId);
							StartActivity (myIntent11);
						} else {
							if (Utils.selectedLanguage == "it") {
								Toast.MakeText (this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show ();
							} else {
								Toast.MakeText (this, "Please try again later!", ToastLength.Long).Show ();
							}
						}
						break;
					// Reached by the home page entry appended from
					// Utils.getHomePageModuleMenuEntry.
					case "home-page":
						Intent myIntent10 = new Intent (this, typeof(HomePageModuelActivity));
						myIntent10.SetFlags (ActivityFlags.SingleTop);
						myIntent10.PutExtra ("moduleId", moduleId);
						StartActivity (myIntent10);

						break;
					}
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Opens the module behind a bottom-bar button, using the type and id captured when the
		/// button was built. Convert.ToInt32 throws on non-numeric text; the catch logs it and
		/// nothing opens. There is no home-page case, because the bottom bar never holds that
		/// entry.
		/// </summary>
		private void OnBottomBarTouch (object sender, System.EventArgs e, string type, string id)
		{
			try {
				int moduleId = System.Convert.ToInt32 (id);
				switch (type) {
				case "contact":

					Intent myIntent3 = new Intent (this, typeof(ContactModuleActivity));
					myIntent3.SetFlags (ActivityFlags.SingleTop);
					myIntent3.PutExtra ("moduleId", moduleId);

					StartActivity (myIntent3);
					break;
				case "page":
					Intent myIntent = new Intent (this, typeof(PageModuleActivity));
					myIntent.SetFlags (ActivityFlags.SingleTop);
					myIntent.PutExtra ("moduleId", moduleId);
					StartActivity (myIntent);
					break;
				case "news":
					Intent myIntent4 = new Intent (this, typeof(NewsModuleActivity));
					myIntent4.SetFlags (ActivityFlags.SingleTop);
					myIntent4.PutExtra ("moduleId", moduleId);
					StartActivity (myIntent4);
					break;
				case "simple-catalog":
					Intent myIntent2 = new Intent (this, typeof(CatalogCategoryListActivity));
					myIntent2.SetFlags (ActivityFlags.SingleTop);
					myIntent2.PutExtra ("moduleId", moduleId);
					StartActivity (myIntent2);
					break;
				// Same choice between basket history and order catalog as in the overflow menu.
				case "order-catalog":
					Intent orderIntent;
					if (Utils.getNumberofOrders ()) {
						orderIntent = new Intent (this, typeof(MyBasketHistoryActivity));
					} else {
						orderIntent = new Intent (this, typeof(OrderCatalogModuleActivity));
					}
					orderIntent.SetFlags (ActivityFlags.SingleTop);
					orderIntent.PutExtra ("moduleId", moduleId);
					StartActivity (orderIntent);
					break;
				case "events":
					Intent myIntent5 = new Intent (this, typeof(EventsModuleActivity));
					myIntent5.SetFlags (ActivityFlags.SingleTop);
					myIntent5.PutExtra ("moduleId", moduleId);
					StartActivity (myIntent5);
					break;
				case "photos":
					Intent myIntent7 = new Intent (this, typeof(PhotoGaleryModuleActivity));
					myIntent7.SetFlags (ActivityFlags.SingleTop);
					myIntent7.PutExtra ("moduleId", moduleId);
					StartActivity (myIntent7);
					break;
				// Gated by Utils.downloadRR, with the same language-dependent retry message as the
				// overflow menu.
				case "request-report":
					if (Utils.downloadRR) {
						Intent myIntent8 = new Intent (this, typeof(RequestModuleActivity));
						myIntent8.SetFlags (ActivityFlags.SingleTop);
						myIntent8.PutExtra ("moduleId", moduleId);
						StartActivity (myIntent8);
					} else {
						if (Utils.selectedLanguage == "it") {
							Toast.MakeText (this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show ();
						} else {
							Toast.MakeText (this, "Please try again later!", ToastLength.Long).Show ();
						}
					}

					break;
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Tints the basket button's background with color12 while pressed and opens the basket on
		/// release. The basket is started for a result so OnActivityResult can refresh the pages;
		/// it receives this module and catalog, fromNotification false and orderId -1.
		/// </summary>
		void OnMyBasketTouch (object sender, View.TouchEventArgs e)
		{
			try {
				var btn = (LinearLayout)sender;
				if (e.Event.Action == MotionEventActions.Down) {
					btn.Background.SetColorFilter (this.Resources.GetColor (Resource.Color.color12), Android.Graphics.PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel) {

					btn.Background.ClearColorFilter ();
				}
				if (e.Event.Action == MotionEventActions.Up) {
					btn.Background.ClearColorFilter ();

					Intent myIntent = new Intent (this, typeof(MyBasketModuleActivity));
					myIntent.SetFlags (ActivityFlags.SingleTop);
					myIntent.PutExtra ("moduleId", moduleId);
					myIntent.PutExtra ("catalogId", catalogId);
					myIntent.PutExtra ("fromNotification", false);
					myIntent.PutExtra ("orderId", "-1");
					StartActivityForResult (myIntent, BASKET_RESULT_CODE);
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// When the basket reports contentHasChanged, the same adapter is set again. This makes the
		/// ViewPager discard its current pages and request them again from the adapter.
		/// </summary>
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);

			try {
				if (requestCode == BASKET_RESULT_CODE && data.GetBooleanExtra ("contentHasChanged", false)) {
					catalogModuleSubcategoryviewpager.Adapter = nmAdapter;
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// While the current Intent comes from a notification, its notification id is reported as
		/// read; this happens on every resume while that Intent stays current.
		/// </summary>
		protected override void OnResume ()
		{
			base.OnResume ();
			try {
				if (Intent.GetBooleanExtra ("fromNotification", false)) {
					Api.postReadNotification (Intent.GetStringExtra ("notificationId"));
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Closes the share panel. A slide-out of 400 px over 500 ms starts, the panel is hidden at
		/// once, and the share bar reappears but stays disabled until OnAniamtionEnd runs. As a
		/// Touch handler, it runs for every motion event of a gesture.
		/// </summary>
		private void OnEndShareClick (object sender, View.TouchEventArgs e)
		{

			var am = new Android.Views.Animations.TranslateAnimation (0, 400, 0, 0);
			am.Duration = 500;
			am.AnimationEnd += OnAniamtionEnd;
			lyShare.StartAnimation (am);
			linearShare.Enabled = false;
			lyShare.Visibility = ViewStates.Gone;
			linearShare.Visibility = ViewStates.Visible;

		}

		/// <summary>
		/// Opens the share panel by making it visible and sliding it in from 400 px to the right
		/// over 500 ms, while the share bar is hidden. The bar is disabled until the animation's
		/// end re-enables it.
		/// </summary>
		private void OnShareClick (object sender, View.TouchEventArgs e)
		{
			lyShare.Visibility = ViewStates.Visible;
			var am = new Android.Views.Animations.TranslateAnimation (400, 0, 0, 0);
			am.Duration = 500;
			lyShare.StartAnimation (am);
			linearShare.Enabled = false;
			am.AnimationEnd += OnAniamtionEnd;
			linearShare.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Re-enables the share bar once a share panel animation has finished.
		/// </summary>
		private void OnAniamtionEnd (object sender, Animation.AnimationEndEventArgs e)
		{

			linearShare.Enabled = true;

		}

		/// <summary>
		/// Handler for the adapter's BtnShareImage event. Only the first id reported for a position
		/// is kept; for example, reports (2, x) then (2, y) leave x for position 2.
		/// </summary>
		private void SetImageid (int nr, string imageid)
		{

			if (!shareImageList.ContainsKey (nr)) {
				shareImageList.Add (nr, imageid);
			}
		}

		/// <summary>
		/// Shares the image stored for the pager's current position, with the path built from
		/// Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH, a slash and the id, and the network tag
		/// facebook. Keys are unique, so at most one image is shared; with current item 2 and
		/// entries {0: a, 2: c}, only c is shared. Without an entry for the current position
		/// nothing happens.
		/// </summary>
		private void OnFacebookClick (object sender, EventArgs e)
		{

			foreach (KeyValuePair<int, string> entry in shareImageList) {
				if (entry.Key == catalogModuleSubcategoryviewpager.CurrentItem) {
					Utils.shareImage ("facebook", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + entry.Value, this);

				}
			}

		}

		/// <summary>
		/// Same lookup as the Facebook handler, with the network tag plus.
		/// </summary>
		private void OnGoogleClick (object sender, EventArgs e)
		{
			Console.WriteLine ("Google");
			foreach (KeyValuePair<int, string> entry in shareImageList) {
				if (entry.Key == catalogModuleSubcategoryviewpager.CurrentItem) {
					Utils.shareImage ("plus", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + entry.Value, this);

				}
			}
		}

		/// <summary>
		/// Same lookup with the network tag linkedin.
		/// </summary>
		private void OnLinkInClick (object sender, EventArgs e)
		{

			foreach (KeyValuePair<int, string> entry in shareImageList) {
				if (entry.Key == catalogModuleSubcategoryviewpager.CurrentItem) {
					Utils.shareImage ("linkedin", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + entry.Value, this);

				}
			}
		}

		/// <summary>
		/// Same lookup with the network tag twitter.
		/// </summary>
		private void OnTwitClick (object sender, EventArgs e)
		{


			foreach (KeyValuePair<int, string> entry in shareImageList) {
				if (entry.Key == catalogModuleSubcategoryviewpager.CurrentItem) {
					Utils.shareImage ("twitter", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + entry.Value, this);

				}
			}
		}

		protected override void OnPause ()
		{
			base.OnPause ();
		}

		/// <summary>
		/// Forces a garbage collection each time the activity leaves the screen.
		/// </summary>
		protected override void OnStop ()
		{
			base.OnStop ();
			System.GC.Collect ();

		}

		/// <summary>
		/// After the base teardown, releases drawables and child views under the root layout, then
		/// forces a collection.
		/// </summary>
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			try {

				if (catalogModuleSubcategorybg != null) {
					unbindDrawables (catalogModuleSubcategorybg);
				}
				System.GC.Collect ();
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Walks the view tree depth first. Each background's callback is cleared so the drawable
		/// no longer refers to its view, each child is processed before its managed wrapper is
		/// disposed, and finally the group's children are removed.
		/// </summary>
		private void unbindDrawables (View rootView)
		{
			try {
				if (rootView.Background != null) {
					rootView.Background.SetCallback (null);
				}
				if (rootView is ViewGroup) {
					for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++) {

						unbindDrawables (((ViewGroup)rootView).GetChildAt (i));
						((ViewGroup)rootView).GetChildAt (i).Dispose ();
					}
					try {
						((ViewGroup)rootView).RemoveAllViews ();
					} catch (Java.Lang.UnsupportedOperationException) {
						// AdapterViews, ListViews and potentially other ViewGroups don't support the removeAllViews operation
						}
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Closes the overflow menu by sliding its content 400 px to the right over 500 ms.
		/// Dismissal comes from the animation's end and from TimeoutBeforeFinish, which waits the
		/// same 500 ms on a separate thread.
		/// </summary>
		private void OnMenuSliderImgClick (object sender, EventArgs e)
		{
			var t = new Thread (new ThreadStart (this.TimeoutBeforeFinish));
			var am = new Android.Views.Animations.TranslateAnimation (0, 400, 0, 0);
			am.Duration = 500;
			view.StartAnimation (am);
			am.AnimationEnd += OnAniamtionEndSlider;
			t.Start ();
			
		}

		/// <summary>
		/// Dismisses the popup when the slide-out animation ends.
		/// </summary>
		private void OnAniamtionEndSlider (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
		{
			popupWindow.Dismiss ();
		}

		/// <summary>
		/// Builds and shows the PIN dialog that leads to ContentLoaderActivity. It assigns the pin
		/// and nameClient fields, loads the saved client list into Utils.clients, and wires client
		/// selection, deletion, confirmation and cancel. An exception during setup is logged and
		/// the dialog is not shown.
		/// </summary>
		private void ShowPinPopUp ()
		{
			try {
				LayoutInflater inflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
				View layout = inflater.Inflate (Resource.Layout.PinPopUp, null, false);
				TextView textPin = layout.FindViewById<TextView> (Resource.Id.textPin);
				TextView textClients = layout.FindViewById<TextView> (Resource.Id.textClients);
				TextView nameclient = layout.FindViewById<TextView> (Resource.Id.NameClient);
				pin = layout.FindViewById<EditText> (Resource.Id.pin);
				nameClient = layout.FindViewById<EditText> (Resource.Id.NameClientValue);

				Button btnOk = layout.FindViewById<Button> (Resource.Id.btnOkPin);
				Button cancelPin = layout.FindViewById<Button> (Resource.Id.btnCancelPin);
				ListView listClients = layout.FindViewById<ListView> (Resource.Id.clientsList);


				pin.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				nameClient.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				btnOk.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				cancelPin.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				textPin.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				textClients.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				nameclient.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);


				// Texts exist for it and en only; with any other language the labels keep their
				// layout text and the messages stay empty.
				String btnCancel = "", messagedelete = "", messagePIN = "", messageClient = "", messageWrongPIN = "", messageInternet = "";

				if (Utils.selectedLanguage == "it") {
					textPin.Text = "Si prega di inserire il PIN:";
					nameclient.Text = "Nome del cliente:";
					textClients.Text = "Elenco clienti:";
					btnCancel = "Esci";
					messagedelete = "Vuoi eliminare il record?";
					messagePIN = "Inserire PIN!";
					messageClient = "Inserire il nome del cliente!";
					messageWrongPIN = "PIN sbagliato";
					messageInternet = "Nessuna connessione Internet!";
				} else if (Utils.selectedLanguage == "en") {
					textPin.Text = "Please insert Pin number:";
					nameclient.Text = "Client name:";
					textClients.Text = "List of Clients:";
					btnCancel = "Cancel";
					messagedelete = "Do you want to delete the record?";
					messagePIN = "Insert PIN!";
					messageClient = "Insert client name!";
					messageWrongPIN = "Wrong PIN";
					messageInternet = "No Internet Connection!";
				}
				cancelPin.Text = btnCancel;

				// Dialog with a transparent window background that only its buttons close, not
				// touches outside it.
				var popupWindowPin = new Android.App.AlertDialog.Builder (this).Create ();

				popupWindowPin.Window.SetBackgroundDrawable (new Android.Graphics.Drawables.ColorDrawable (Android.Graphics.Color.Transparent));
				popupWindowPin.SetCanceledOnTouchOutside (false);
				popupWindowPin.SetView (layout, 0, 0, 0, 0);

				// Saved clients are reloaded each time the dialog opens; a null result becomes an
				// empty list, so the adapter and the later lookups have a list to work on.
				Utils.clients = Utils.LoadClientModules4Loader ();
				if (Utils.clients == null) {
					Utils.clients = new System.Collections.Generic.List<ClientModules> ();
				}
				var adapterList = new PopupListAdapter (this, Utils.clients);
				listClients.Adapter = adapterList;
				// Tapping a client copies its name into the client name field.
				listClients.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) => OnListItemClick (sender, e, nameClient);
				// A long press asks for confirmation. OK removes the client at the pressed
				// position, saves the list and sets a fresh adapter so the list redraws.
				listClients.ItemLongClick += (object sender, AdapterView.ItemLongClickEventArgs e) => {
					listClients.InvalidateViews ();

					Android.App.AlertDialog alertDialog = new Android.App.AlertDialog.Builder (this).Create ();
					alertDialog.SetMessage (messagedelete);
					alertDialog.SetButton ("OK", (s, e1) => {
						Utils.clients.RemoveAt (e.Position);
						Utils.SaveClientModules4Loader (this);
						adapterList = new PopupListAdapter (this, Utils.clients);
						listClients.Adapter = adapterList;

					});
					alertDialog.SetButton2 (btnCancel, (s, e1) => {
						alertDialog.Dismiss ();
					});
					alertDialog.Show ();
				};
				// Validates input, checks connectivity, then checks the PIN; on success it opens
				// ContentLoaderActivity. An empty PIN only shows a red hint and does not stop
				// here, while an empty name does stop. So with an empty PIN and a name filled in,
				// the flow reaches Utils.checkPin with empty text and, since its length is not 4,
				// ends in the wrong-PIN branch.
				btnOk.Click += (sender3, e3) => {

					if (pin.Text == "") {
						pin.Hint = messagePIN;
						pin.SetHintTextColor (Android.Graphics.Color.ParseColor ("#fffe0000"));
					}
					if (nameClient.Text == "") {
						nameClient.Hint = messageClient;
						nameClient.SetHintTextColor (Android.Graphics.Color.ParseColor ("#fffe0000"));
						return;
					}
					// Without a connection the dialog closes and an error is shown instead.
					if (Utils.testForInternet ()) {
						// The PIN must pass Utils.checkPin and also be exactly four characters
						// long.
						if (Utils.checkPin (this, pin.Text) && pin.Text.Length == 4) {
							var clientName = nameClient.Text.ToString ();
							// Single throws when no stored client has this name ignoring case; the
							// catch then appends a new client with the typed name.
							try {
								var client = Utils.clients.Single (cl => cl.Clientname.ToLower ().Equals (clientName.ToLower ()));
							} catch {
								ClientModules client = new ClientModules () {
									Clientname = clientName									
								};
								Utils.clients.Add (client);
							}
							// The list is saved and the client looked up again to get its index.
							// For example, with clients North and South and the typed text south,
							// the index is 1 and the nameClient extra carries south as typed.
							Utils.SaveClientModules4Loader (this);
							var client1 = Utils.clients.Single (cl => cl.Clientname.ToLower ().Equals (clientName.ToLower ()));
							var clientIndex = Utils.clients.IndexOf (client1);

							var myIntent = new Intent (this, typeof(ContentLoaderActivity));
							myIntent.SetFlags (ActivityFlags.SingleTop);
							myIntent.PutExtra ("nameClient", clientName);
							myIntent.PutExtra ("ClientIndex", clientIndex);
							this.StartActivity (myIntent);
							popupWindowPin.Dismiss ();
						} else {

							// A rejected PIN clears the field and shows the wrong-PIN text as a
							// red hint.
							pin.Text = "";
							pin.Hint = messageWrongPIN;
							pin.SetHintTextColor (Android.Graphics.Color.ParseColor ("#fffe0000"));
						}
					} else {
						popupWindowPin.Dismiss ();
						Utils.displayError (messageInternet, this);
					}
						
					

				};

				// Any dismissal (button, success or missing connection) clears the flag that state
				// saving checks.
				popupWindowPin.DismissEvent += (sender1, e1) => {
					showPopUpContent = false;
				};

				cancelPin.Click += (sender4, e4) => {

					popupWindowPin.Dismiss ();

				};
				popupWindowPin.Show ();
				// Set after Show, so OnSaveInstanceState records the dialog from this point on.
				showPopUpContent = true;
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}

		}




		/// <summary>
		/// The list position indexes Utils.clients directly, because the adapter was built from
		/// that same list.
		/// </summary>
		private void OnListItemClick (object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
		{
			txtNameClient.Text = Utils.clients [e.Position].Clientname;
		}

		#region IAnimationListener implementation

		/// <summary>
		/// Nothing happens at the end or repeat of an animation that uses this listener.
		/// </summary>
		void Animation.IAnimationListener.OnAnimationEnd (Animation animation)
		{

		}

		void Animation.IAnimationListener.OnAnimationRepeat (Animation animation)
		{

		}

		/// <summary>
		/// When an animation that uses this listener starts, the same animation is started on the
		/// popup content view.
		/// </summary>
		void Animation.IAnimationListener.OnAnimationStart (Animation animation)
		{
			view.StartAnimation (animation);
		}
		#endregion

		/// <summary>
		/// Runs on the thread started by OnMenuSliderImgClick. It sleeps 500 ms, the slide-out
		/// duration, then dismisses the popup on the UI thread, since views must be touched from
		/// the thread that owns them.
		/// </summary>
		private void TimeoutBeforeFinish ()
		{
			try {
				Thread.Sleep (500);
				this.RunOnUiThread (delegate {
					popupWindow.Dismiss ();
					Console.WriteLine ("DISMIS");
				});                                                  
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}
	}
}

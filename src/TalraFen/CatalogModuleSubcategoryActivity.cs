/*
 * Shows a swipeable pager of catalog products, received as a JSON array string in the launching
 * Intent, with a row of dots marking the current page, a bottom bar of module tabs built from the
 * shared main_menu JSON, and a slide-in popup menu. The popup menu holds the menu entries that did
 * not fit in the bar, followed by invite, home page, settings and, for sales agents, a content
 * entry. OnCreate and OnNewIntent both read the Intent extras and call
 * PopulateListRequestAndReporting before creating the pager adapter, because the adapter receives
 * the list and flag that method sets; OnNewIntent reuses the views OnCreate found. Bottom-bar taps
 * and menu taps map a menu type string to a target activity and pass the numeric module id as the
 * "moduleId" extra. The pager position and the PIN dialog's visibility and typed text are written
 * in OnSaveInstanceState and read back in OnCreate after recreation.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using System;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Android.Util;
using Android.Text;
using System.IO;
using Android.Graphics.Drawables;
using Android.Graphics;
using System.Text;
using Android.Views.Animations;
using Android.Graphics.Drawables.Shapes;

namespace TalraFen
{
	/// <summary>
	/// Registered as a non-launcher activity, with hardware acceleration turned off for its window.
	/// </summary>
	[Activity (Label = "Catalog Module Subcategory Activity", MainLauncher = false, HardwareAccelerated = false)]			
	public class CatalogModuleSubcategoryActivity : BaseFragmentActivity, Android.Views.Animations.Animation.IAnimationListener
	{
		/// <summary>
		/// Root background layout of the screen. OnDestroy walks it with unbindDrawables to detach
		/// drawable callbacks and dispose child views.
		/// </summary>
		LinearLayout catalogModuleSubcategorybg;
		ViewPager catalogModuleSubcategoryviewpager; 
		/// <summary>
		/// A new window is created on each release of the top-bar menu button, but every one of
		/// them shows the single popupView inflated in OnCreate.
		/// </summary>
		PopupWindow popupWindow;
		View popupView;
		ListView menuListView;
		LinearLayout bottomBar;
		/// <summary>
		/// Replaced with a new adapter each time a non-empty products array arrives, in OnCreate or
		/// in OnNewIntent.
		/// </summary>
		CatalogModuleSubcategoryPagerAdapter nmAdapter;
		TextView txtTitle;
		/// <summary>
		/// Entries of the slide-in menu. OnMenuListViewClick indexes this list by the clicked row,
		/// so its order must stay the order handed to TopMenuListAdapter.
		/// </summary>
		private List<TopMenuListInfo> itemsTop;
		private ImageView sliderImgMenu;
		/// <summary>
		/// Content view of the popup, captured when the menu is shown. OnMenuSliderImgClick
		/// animates it, so it is null until the menu has been opened at least once.
		/// </summary>
		private View view;
		private LinearLayout idxSliderImgs;
		private List<ImageView> listImg = new List<ImageView>();
		private View entryLayout;
		public static bool fromInnerPageSlide;
		public static int innerPagerFragmentsLeft;
		/// <summary>
		/// Filled by PopulateListRequestAndReporting and handed to the pager adapter together with
		/// showRequest. When the shared categories JSON is missing, the list is left as it was,
		/// which is null on the first run.
		/// </summary>
		List<CategoryReportRequest> requestReportList;
		/// <summary>
		/// True only when at least one "request" category in the selected language lists the
		/// current moduleId among its modules.
		/// </summary>
		bool showRequest;
		/// <summary>
		/// Read from the "moduleId" extra, with 1 as the default. It is compared as text against
		/// the ids of menu entries and category modules.
		/// </summary>
		private int moduleId;	
		/// <summary>
		/// Assigned only by ShowPinPopUp, so it stays null until the PIN dialog has been shown.
		/// OnSaveInstanceState reads it only while showPopUpContent is true.
		/// </summary>
		private EditText pin;
		private EditText nameClient;
		/// <summary>
		/// Set to true right after the PIN dialog is shown and back to false by the dialog's
		/// DismissEvent. OnSaveInstanceState uses it to decide whether the dialog must be restored
		/// after recreation.
		/// </summary>
		private bool showPopUpContent;

		/// <summary>
		/// Builds the whole screen in a fixed order: the request categories, then the pager and its
		/// dots, then the bottom-bar tabs, and finally the popup menu list. It also restores the
		/// PIN dialog when the saved state says it was open. If any step throws, the outer catch
		/// logs the exception, and every later step is skipped.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			try {
				SetContentView (Resource.Layout.Catalog_Module_Subcategory_Activity);
				// Runs before anything below reads the shared Utils JSON objects: jsonObject,
				// requestReportCategories and userInfoJsonObject.
				Utils.loadApplicationData();
				moduleId = Intent.GetIntExtra ("moduleId", 1);
				// A missing extra becomes an empty string, so the title and the category name
				// handed to the adapter are never null.
				string pageTitle = Intent.GetStringExtra ("pageTitle")!=null ? Intent.GetStringExtra ("pageTitle") : "";
				string categName = Intent.GetStringExtra ("categoryName")!=null ? Intent.GetStringExtra ("categoryName") : "";
				// Must come before the adapter is built, because it sets requestReportList and
				// showRequest, and the adapter constructor receives both.
				PopulateListRequestAndReporting ();
				catalogModuleSubcategorybg = FindViewById<LinearLayout> (Resource.Id.catalog_Module_Subcategory_LinearLayout_background);
				txtTitle = FindViewById<TextView> (Resource.Id.idxTxtTitle);
				// Menu button of the top bar. Its Touch handler gives press feedback and opens the
				// slide-in menu when the finger is lifted.
				ImageView dec = FindViewById<ImageView> (Resource.Id.idxBtnMenu);

				txtTitle.SetTypeface (TypeFaces.getTypeface (this, Consts.fontTitle), TypefaceStyle.Normal);
				catalogModuleSubcategoryviewpager = FindViewById<ViewPager>(Resource.Id.catalog_Module_Subcategory_ViewPager_galery);
				idxSliderImgs = FindViewById<LinearLayout> (Resource.Id.idxSliderImages);

				// SET TOP BAR MENU BTN ACTION
				dec.Touch += OnTopBarMenuBtnTouch;
				txtTitle.Text = pageTitle;

				bottomBar = FindViewById<LinearLayout> (Resource.Id.idxLayoutBottomBar);

				int imageIndex = 0;

				// On a fresh start, the page comes from the "productIndex" extra. After recreation
				// it comes from "curentImageItem", the key OnSaveInstanceState writes, so the user
				// returns to the product they were viewing.
				if (bundle == null){
					imageIndex = Intent.GetIntExtra ("productIndex", 0);
				}
				else {
					imageIndex = bundle.GetInt ("curentImageItem", 0);
				}


				string productsArrayString = Intent.GetStringExtra("productsArrayString");
				// JToken.Parse throws on a null or malformed string. The exception reaches the
				// outer catch, so the dots, the bottom bar and the popup menu are then never
				// built.
				Newtonsoft.Json.Linq.JToken productsArrayJToken = JToken.Parse(productsArrayString);
				if(productsArrayJToken != null)
				{
					// Count enumerates the token's children, which for a JSON array is the number
					// of products. An empty array leaves the pager without an adapter, and the dot
					// loop below adds nothing.
					if ((productsArrayJToken).Count () > 0) {
						nmAdapter = new CatalogModuleSubcategoryPagerAdapter (this.SupportFragmentManager, this, catalogModuleSubcategoryviewpager, productsArrayJToken, categName, moduleId, requestReportList, showRequest);
						catalogModuleSubcategoryviewpager.Adapter = nmAdapter;
						catalogModuleSubcategoryviewpager.SetPageTransformer (true, new DepthPageTransformer ());
						// An index past the end is ignored, and the pager stays on its first page.
						// For example, with 3 products and an index of 5, the pager shows product
						// 0, and no dot gets the selected image, because i only runs from 0 to 2.
						if (imageIndex < productsArrayJToken.Count ()) {
							catalogModuleSubcategoryviewpager.CurrentItem = imageIndex;
						}
					}
				}

				// initialize dynamic
				for (int i = 0; i < productsArrayJToken.Count (); i++) {
					LayoutInflater inflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
					entryLayout = inflater.Inflate (Resource.Layout.Gallery_Images_Slider_Layout, idxSliderImgs, false);
					ImageView sliderImgs = entryLayout.FindViewById<ImageView> (Resource.Id.idxSliderImage);
					listImg.Add (sliderImgs);
					if (i == imageIndex) {
						sliderImgs.SetImageResource (Resource.Drawable.dot_selected);
					}
					// With a single product there is nothing to swipe to, so its only dot is
					// hidden.
					if (productsArrayJToken.Count () == 1) {
						sliderImgs.Visibility = ViewStates.Gone;
					}
					idxSliderImgs.AddView (entryLayout);
				}

				// On select change images slider dot

				catalogModuleSubcategoryviewpager.PageSelected += (object sender, ViewPager.PageSelectedEventArgs e) =>
				{
					// On every page change the whole strip is emptied and rebuilt, rather than the
					// old dot and the new dot being swapped. The highlighted dot is taken from
					// CurrentItem, and the product count from the array captured by this call.
					idxSliderImgs.RemoveAllViews ();
					for (int i = 0; i < (productsArrayJToken).Count (); i++) {
						LayoutInflater inflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
						entryLayout = inflater.Inflate (Resource.Layout.Gallery_Images_Slider_Layout, idxSliderImgs, false);
						ImageView sliderImgs = entryLayout.FindViewById<ImageView> (Resource.Id.idxSliderImage);
						listImg.Add (sliderImgs);
						if (i == catalogModuleSubcategoryviewpager.CurrentItem) {
							sliderImgs.SetImageResource (Resource.Drawable.dot_selected);
						}
						if (productsArrayJToken.Count () == 1) {
							sliderImgs.Visibility = ViewStates.Gone;
						}
						idxSliderImgs.AddView (entryLayout);
					}
				};



				// Bottom bar
				int i1 = 0;
				// Collects every main_menu entry except the home page, in menu order. Further
				// down, the entries that got a bottom-bar tab are removed again, so only the
				// overflow entries stay for the popup menu.
				itemsTop = new List<TopMenuListInfo> ();
				if (Utils.jsonObject ["main_menu"] != null) {
					foreach (JObject tab in Utils.jsonObject ["main_menu"]) {
						TopMenuListInfo topMenuListInfo = new TopMenuListInfo ();
						topMenuListInfo.Name = tab ["name"].ToString ();
						topMenuListInfo.Type = tab ["type"].ToString ();
						topMenuListInfo.Id = tab ["id"].ToString ();
						if (!topMenuListInfo.Type.Equals ("home-page")) { // removes the first item record, homepage
							itemsTop.Add (topMenuListInfo);
						}

				}
				}
				// Builds at most five tabs. The counter i1 goes up for every entry and back down
				// for a home-page entry, so it counts the non-home-page entries seen so far, and a
				// tab is added only while i1 is 5 or less. Entries of an unknown type still use up
				// a slot without getting a tab. Example: for [home-page, page, news, contact,
				// events, photos, simple-catalog], i1 takes the values 0,1,2,3,4,5,6, so every
				// entry except the home page and simple-catalog gets a tab.
				foreach (JObject tab in Utils.jsonObject["main_menu"]) {
					System.Console.WriteLine (tab ["id"]);
					System.Console.WriteLine (tab ["type"]);
					System.Console.WriteLine (tab ["name"]);
					// Linear layout
					LinearLayout linLay = new LinearLayout (this);
					linLay.Orientation = Orientation.Vertical;
					// Width MatchParent with weight 1, so all tabs share the bar's width equally.
					LinearLayout.LayoutParams par = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
					linLay.LayoutParameters = par;

					// Image
					ImageView img = new ImageView (this);
					TextView txtView = new TextView (this);

					LinearLayout.LayoutParams params1 = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
					// The icon (weight 1) and the label (weight 2) share the tab's height by
					// weight.
					LinearLayout.LayoutParams params2 = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2);

					img.SetAdjustViewBounds (true);
					// Adds a 5 dp top margin to the icon, converted to pixels for the current
					// screen density.
					params1.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
					img.LayoutParameters = params1;
					txtView.LayoutParameters = params2;
					// The size is passed in raw pixels, after Utils converts 12 dp, which is why
					// the unit is Px rather than Sp or Dip.
					txtView.SetTextSize (ComplexUnitType.Px, Utils.fromDpToPx (12));
					txtView.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
					txtView.Gravity = GravityFlags.CenterHorizontal;
					i1 ++;


					linLay.SetBackgroundResource (Resource.Drawable.muyonbottommenubkg);
					// Undoes the increment above, so a home-page entry never takes one of the five
					// tab slots.
					if (tab ["type"].ToString ().Equals ("home-page")) {
						i1 --;
					} else if (tab ["type"].ToString ().Equals ("page") && i1 <= 5) {
						// The entry's id is compared as text with moduleId. The matching tab is
						// marked Selected and gets the selected icon and the bar_selected color;
						// the else branch differs only in its icon and color.
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.pageIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor(Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							// The type and id are copied into locals declared inside this block,
							// so each Click closure keeps the values of its own entry rather than
							// those of the last entry in the loop.
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.pageIcon);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						}
					} else if (tab ["type"].ToString ().Equals ("contact") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.contactsIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.contactsIcon);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);

						}
					} else if (tab ["type"].ToString ().Equals ("news") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.newsIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.newsIcon);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						}
					} else if (tab ["type"].ToString ().Equals ("events") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.calendarIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.calendarIcon);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						}
					} else if (tab ["type"].ToString ().Equals ("simple-catalog") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.catalogIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.catalogIcon);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						}
					} else if (tab ["type"].ToString ().Equals ("photos") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.UploadIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.UploadIcon);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						}
					} else if (tab ["type"].ToString ().Equals ("order-catalog") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.ordersIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							// The unselected order-catalog tab uses the shopping cart drawable,
							// not an icon named after orders.
							img.SetImageResource (Resource.Drawable.shoping_cart);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						}
					} else if (tab ["type"].ToString ().Equals ("request-report") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.quotationsIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.quotationsIcon);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						}
					}
				}	

				// itemsTop and the tab loop walk the same non-home-page entries in the same order,
				// so the first five items of itemsTop are exactly the tabs' slots. Removing them
				// leaves only the entries with no tab. With 7 such entries, 2 remain. With 5 or
				// fewer, everything fits in the bar and the list is emptied.
				if (itemsTop.Count >= 5)
				{
					itemsTop.RemoveRange (0, 5);	
				}
				else
				{
					itemsTop.Clear ();
				}

				// The fixed items are appended after the overflow entries, in this order: invite,
				// home page (only when Utils finds one), settings, and then content.
				// OnMenuListViewClick dispatches on these Type values.
				TopMenuListInfo itemInvite = new TopMenuListInfo ();
				itemInvite.Type = "invite";
				itemsTop.Add (itemInvite);

				TopMenuListInfo itemHomePage = Utils.getHomePageModuleMenuEntry ();
				if (itemHomePage != null)
				{
					itemsTop.Add (itemHomePage);
				}

				TopMenuListInfo itemSettings = new TopMenuListInfo ();
				itemSettings.Type = "settings";
				itemsTop.Add (itemSettings);

				// Content is offered only when the user info has a salesAgent value whose text
				// equals "true", compared case-insensitively.
				if(Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null
					&& Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
				{
					TopMenuListInfo itemContent = new TopMenuListInfo ();
					itemContent.Type = "content";
					itemsTop.Add (itemContent);
				}
				// INFLATE SLIDE IN MENU
				LayoutInflater layoutInflater = (LayoutInflater)GetSystemService (LayoutInflaterService);
				// Inflated once, with no parent. Every PopupWindow created in OnTopBarMenuBtnTouch
				// reuses this view.
				popupView = layoutInflater.Inflate (Resource.Layout.pop_up_menu, null, false);
				menuListView = popupView.FindViewById<ListView> (Resource.Id.popupListViewBackground);
				sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.idxSliderMenuImage);
				sliderImgMenu.Click += OnMenuSliderImgClick;

				menuListView.Adapter = new TopMenuListAdapter (this, itemsTop);
				menuListView.ItemClick += OnMenuListViewClick;

				// Restores the PIN dialog after recreation. The new thread only posts back to the
				// UI thread, so ShowPinPopUp runs after OnCreate has returned. ShowPinPopUp
				// assigns pin and nameClient, so the saved texts must be written afterwards, as
				// they are here.
				if (bundle != null) {
					if (bundle.GetBoolean ("showPopUpContentSave")) {
						new Thread(new ThreadStart (delegate {
							RunOnUiThread (() => {
								ShowPinPopUp ();
								if (bundle.GetString ("txtPinSave") != null) {
									pin.Text = bundle.GetString ("txtPinSave");
								}
								if (bundle.GetString ("txtNameSave") != null) {
									nameClient.Text = bundle.GetString ("txtNameSave");
								}	
							});
						})).Start ();
					}
				}
			}
			catch (Exception ex)
			{
				// A failure at any step is logged, and the activity stays up with whatever was
				// built before the failing step.
				Utils.writeToDeviceLog (ex);
			}
		}
		// Save the window status (onCreate will receive this bundle)
		protected override void OnSaveInstanceState(Bundle outState)
		{
			try
			{
				// The PIN and client name are saved only while the dialog is showing, because pin
				// and nameClient are assigned only when ShowPinPopUp runs.
				if (showPopUpContent) {
					outState.PutBoolean ("showPopUpContentSave", true);
					if (pin.Text != null) {
						outState.PutString ("txtPinSave", pin.Text);
					}
					if (nameClient.Text != null) {
						outState.PutString ("txtNameSave", nameClient.Text);
					}
				} else {
					outState.PutBoolean ("showPopUpContentSave", false);
				}
				// Saves the pager position under the key OnCreate reads when its bundle is not
				// null.
				outState.PutInt ("curentImageItem", catalogModuleSubcategoryviewpager.CurrentItem);
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Rebuilds requestReportList from Utils.requestReportCategories. A category is kept when
		/// its lang matches Utils.selectedLanguage ignoring case, its type is "request", and one of
		/// its modules has the current moduleId. Each kept category gets a one-element ModuleList
		/// holding that module. showRequest is reset first and raised on the first match. If
		/// int.Parse meets a non-numeric id, it throws; the catch logs the exception, and the list
		/// keeps the categories added so far.
		/// </summary>
		public void PopulateListRequestAndReporting()
		{
			try {
				showRequest = false;
				if(Utils.requestReportCategories != null && Utils.requestReportCategories["categories"] != null)
				{
					requestReportList = new List<CategoryReportRequest> ();
					foreach (JObject categ in Utils.requestReportCategories["categories"])
					{
						CategoryReportRequest categRR = new CategoryReportRequest ();
						categRR.IdCateg = int.Parse(categ ["id"].ToString());
						categRR.Description = categ ["description"].ToString ();
						categRR.Lang = categ ["lang"].ToString ();
						categRR.Type = categ ["type"].ToString ();
						// The language is compared after ToLower on both sides. For example, "IT"
						// and "it" match, and the categories of any other language are skipped.
						if (Utils.selectedLanguage.ToLower ().Equals (categRR.Lang.ToLower ()) && categ ["type"].ToString ().ToLower () == "request") {
							foreach (JObject moduleCateg in categ["modules"]) {
								// A category whose modules contain the same id twice is added to
								// the list once for each occurrence.
								if (moduleCateg ["id"].ToString ().Equals (moduleId.ToString ())) {
									List<ModuleCategory> modules = new List<ModuleCategory> ();
									ModuleCategory module = new ModuleCategory ();
									module.Id = int.Parse (moduleCateg ["id"].ToString ());
									module.ModuleName = moduleCateg ["name"].ToString ();
									showRequest = true;
									modules.Add (module);
									categRR.ModuleList = modules;
									requestReportList.Add (categRR);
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
		/// Runs when a new Intent is delivered to the running instance. It repeats the data-driven
		/// parts of OnCreate against the views OnCreate already found, so OnCreate must have
		/// completed first.
		/// </summary>
		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);
			try
			{
				// The new Intent is stored so that OnResume reads the new extras, such as
				// fromNotification and notificationId, rather than those of the first launch.
				this.Intent = intent;
				Utils.loadApplicationData();

				// The old adapter is removed first. If the new products array is empty, the pager
				// is left with no adapter.
				catalogModuleSubcategoryviewpager.Adapter = null;

				moduleId = intent.GetIntExtra ("moduleId", 1);
				string categName = intent.GetStringExtra ("categoryName") != null ? intent.GetStringExtra ("categoryName") : "";
				string pageTitle = intent.GetStringExtra ("pageTitle")!=null ? intent.GetStringExtra ("pageTitle") : "";

				PopulateListRequestAndReporting ();
				txtTitle.Text = pageTitle;

				// Here the start page always comes from the extra, because there is no saved
				// bundle to restore from.
				int imageIndex = intent.GetIntExtra ("productIndex", 0);	
				string productsArrayString = intent.GetStringExtra("productsArrayString");
				Newtonsoft.Json.Linq.JToken productsArrayJToken = JToken.Parse(productsArrayString);
				if(productsArrayJToken != null)
				{
					if ((productsArrayJToken).Count () > 0) {
						nmAdapter = new CatalogModuleSubcategoryPagerAdapter (this.SupportFragmentManager, this, catalogModuleSubcategoryviewpager, productsArrayJToken, categName, moduleId, requestReportList, showRequest);
						catalogModuleSubcategoryviewpager.Adapter = nmAdapter;
						catalogModuleSubcategoryviewpager.SetPageTransformer (true, new DepthPageTransformer ());
						if (imageIndex < productsArrayJToken.Count ()) {
							catalogModuleSubcategoryviewpager.CurrentItem = imageIndex;
						}
					}
				}

				// The dots from the previous call are removed first, so the strip shows one dot
				// per product of the new array.
				idxSliderImgs.RemoveAllViews ();
				// initialize dynamic
				for (int i = 0; i < (productsArrayJToken).Count (); i++) {
					LayoutInflater inflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
					entryLayout = inflater.Inflate (Resource.Layout.Gallery_Images_Slider_Layout, idxSliderImgs, false);
					ImageView sliderImgs = entryLayout.FindViewById<ImageView> (Resource.Id.idxSliderImage);
					listImg.Add (sliderImgs);
					if (i == imageIndex) {
						sliderImgs.SetImageResource (Resource.Drawable.dot_selected);
					}
					if ((productsArrayJToken).Count () == 1) {
						sliderImgs.Visibility = ViewStates.Gone;
					}
					idxSliderImgs.AddView (entryLayout);
				}

				// On select change images slider dot

				catalogModuleSubcategoryviewpager.PageSelected += (object sender, ViewPager.PageSelectedEventArgs e) =>
				{
					// As in OnCreate, each page change rebuilds the whole strip from the array
					// captured by this call, highlighting CurrentItem.
					idxSliderImgs.RemoveAllViews ();
					for (int i = 0; i < (productsArrayJToken).Count (); i++) {
						LayoutInflater inflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
						entryLayout = inflater.Inflate (Resource.Layout.Gallery_Images_Slider_Layout, idxSliderImgs, false);
						ImageView sliderImgs = entryLayout.FindViewById<ImageView> (Resource.Id.idxSliderImage);
						listImg.Add (sliderImgs);
						if (i == catalogModuleSubcategoryviewpager.CurrentItem) {
							sliderImgs.SetImageResource (Resource.Drawable.dot_selected);
						}
						if (productsArrayJToken.Count () == 1) {
							sliderImgs.Visibility = ViewStates.Gone;
						}
						idxSliderImgs.AddView (entryLayout);
					}
				};



				// The tabs are cleared and rebuilt so that the tab matching the new moduleId is
				// the selected one. itemsTop and the popup menu list are not rebuilt here.
				if(bottomBar!=null){
					bottomBar.RemoveAllViews();
				}


				// Bottom bar
				int i1 = 0;
				foreach (JObject tab in Utils.jsonObject["main_menu"]) {
					System.Console.WriteLine (tab ["id"]);
					System.Console.WriteLine (tab ["type"]);
					System.Console.WriteLine (tab ["name"]);
					// Linear layout
					LinearLayout linLay = new LinearLayout (this);
					linLay.Orientation = Orientation.Vertical;
					LinearLayout.LayoutParams par = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
					linLay.LayoutParameters = par;

					// Image
					ImageView img = new ImageView (this);
					TextView txtView = new TextView (this);

					LinearLayout.LayoutParams params1 = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
					LinearLayout.LayoutParams params2 = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2);

					img.SetAdjustViewBounds (true);
					params1.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
					img.LayoutParameters = params1;
					txtView.LayoutParameters = params2;
					txtView.SetTextSize (ComplexUnitType.Px, Utils.fromDpToPx (12));
					txtView.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
					txtView.Gravity = GravityFlags.CenterHorizontal;
					i1 ++;


					linLay.SetBackgroundResource (Resource.Drawable.muyonbottommenubkg);
					// Same five-slot counting as in OnCreate. The home-page entry gives back its
					// increment.
					if (tab ["type"].ToString ().Equals ("home-page")) {
						i1 --;
					} else if (tab ["type"].ToString ().Equals ("page") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.pageIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor(Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.pageIcon);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						}
					} else if (tab ["type"].ToString ().Equals ("contact") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.contactsIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.contactsIcon);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);

						}
					} else if (tab ["type"].ToString ().Equals ("news") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.newsIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.newsIcon);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						}
					} else if (tab ["type"].ToString ().Equals ("events") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.calendarIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.calendarIcon);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						}
					} else if (tab ["type"].ToString ().Equals ("simple-catalog") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.catalogIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.catalogIcon);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						}
					} else if (tab ["type"].ToString ().Equals ("photos") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.UploadIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.UploadIcon);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						}
					} else if (tab ["type"].ToString ().Equals ("order-catalog") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.ordersIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.shoping_cart);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						}
					} else if (tab ["type"].ToString ().Equals ("request-report") && i1 <= 5) {
						if (tab ["id"].ToString().Equals(moduleId.ToString())) {
							linLay.Selected = true;
							img.SetImageResource (Resource.Drawable.quotationsIconSelected);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_selected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						} else {
							img.SetImageResource (Resource.Drawable.quotationsIcon);
							txtView.Text = tab ["name"].ToString();
							txtView.SetTextColor (Resources.GetColor (Resource.Color.bar_notselected));
							linLay.AddView (img);
							linLay.AddView (txtView);
							string menuType = tab ["type"].ToString ();
							string menuid = tab ["id"].ToString ();
							linLay.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (linLay);
						}
					}
				}
				// Forces a managed garbage collection once the views have been rebuilt.
				System.GC.Collect ();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// When the activity was opened from a notification, reports that notification as read
		/// through Api, using the notificationId extra. Because the extra stays on the Intent, this
		/// runs again on every later resume of the same Intent.
		/// </summary>
		protected override void OnResume ()
		{
			base.OnResume ();
			try
			{
				if (Intent.GetBooleanExtra ("fromNotification", false))
				{
					Api.postReadNotification (Intent.GetStringExtra ("notificationId"));
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog (ex);
			}
		}


		/// <summary>
		/// Gives press feedback and opens the menu. On Down, the icon is darkened by multiplying it
		/// with gray (100,100,100). On Cancel, the filter is cleared. On Up, the filter is cleared
		/// and a new popup window is built around the shared popupView.
		/// </summary>
		void OnTopBarMenuBtnTouch (object sender, View.TouchEventArgs e)
		{
			try
			{
				ImageView imgBtn = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down)
				{
					imgBtn.SetColorFilter (new Color(100, 100, 100), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					imgBtn.ClearColorFilter ();
				}

				if (e.Event.Action == MotionEventActions.Up)
				{
					imgBtn.ClearColorFilter ();

					popupWindow = new PopupWindow (this);
					popupWindow.Touchable = true;
					popupWindow.Focusable = true;
					popupWindow.OutsideTouchable = true;
					// The width comes from a dimension resource in pixels. The cast to int drops
					// the fraction.
					float width = this.Resources.GetDimension (Resource.Dimension.menu_logo_popup_width);
					popupWindow.Width = (int) width;
					popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
					// OutsideTouchable is set twice, and this later false is the value the window
					// keeps.
					popupWindow.OutsideTouchable = false;
					popupWindow.ContentView = popupView;
					popupWindow.SetBackgroundDrawable (new BitmapDrawable ());
					// A View can have only one parent, so the shared popupView is detached from
					// any earlier container before this window shows it.
					if (popupView.Parent != null)
					{
						((ViewGroup) popupView.Parent).RemoveView (popupView);
					}
					// Stored for OnMenuSliderImgClick, which slides this view out before the
					// window closes.
					view = popupWindow.ContentView;
					// The window is placed against the right and top edges, with full height and
					// the resource width.
					popupWindow.ShowAtLocation ((View) sender, GravityFlags.Right | GravityFlags.Top, 0, 0);
					TranslateAnimation animation = new TranslateAnimation(400, 0, 0, 0);
					animation.Duration = 500;
					animation.SetAnimationListener(this);
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Closes the menu first, then acts on the tapped row. The settings, content and invite
		/// items are matched through itemsTop. The remaining items are read from the list's adapter
		/// at the same position and opened by type, with the parsed id passed as "moduleId".
		/// </summary>
		private void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				popupWindow.Dismiss ();
				if(itemsTop[e.Position].Type.ToLower().Equals("settings"))
				{
					Intent intent = new Intent(this, typeof(LanguageSetupActivity));
					intent.SetFlags (ActivityFlags.ReorderToFront);
					this.StartActivity(intent);
				}
				else if(itemsTop[e.Position].Type.ToLower().Equals("content"))
				{
					string errorMessage = string.Empty;
					// The PIN dialog opens only when Api.CheckModules4Loader succeeds. Otherwise
					// the error text it returns through the out parameter is shown.
					if (Api.CheckModules4Loader(this, out errorMessage))
					{
						ShowPinPopUp();
					}
					else
					{
						Utils.displayMessage ("Error", errorMessage, this);
					}
				}
				else if(itemsTop[e.Position].Type.ToLower().Equals("invite"))
				{
					// Only "it" and "en" get a wait text. In any other language, the progress
					// dialog shows an empty message.
					string waitString = "";
					if (Utils.selectedLanguage == "it") {
						waitString = "Attendere";
					} else if (Utils.selectedLanguage == "en") {
						waitString = "Wait";
					}
					ProgressDialog prog = ProgressDialog.Show (this, "", waitString, false);
					// InviteFriendAlert runs on a thread-pool thread, and the progress dialog is
					// dismissed on the UI thread once that call returns.
					ThreadPool.QueueUserWorkItem (state =>{
						// Heavy work here
						new InviteFriend ().InviteFriendAlert (this);
						RunOnUiThread (() => {
							prog.Dismiss ();
						});
					});
				}
				else
				{
					int idint = 1;
					TopMenuListInfo topMenuListInfo = ((TopMenuListAdapter)((ListView)sender).Adapter)[e.Position];
					string type = topMenuListInfo.Type;
					string id = topMenuListInfo.Id;
					// TryParse sets its out value to 0 when parsing fails, so the initial 1 does
					// not survive a bad id. For example, "12" gives 12, while "abc" or a null id
					// gives 0.
					int.TryParse (id, out idint);
					switch (type) {
					case "contact":
						Intent intent = new Intent (this, typeof(ContactModuleActivity));
						intent.SetFlags (ActivityFlags.ReorderToFront);
						intent.PutExtra ("moduleId", idint);
						this.StartActivity(intent);
						break;
					case "page":
						Intent intent2 = new Intent (this, typeof(PageModuleActivity));
						intent2.SetFlags (ActivityFlags.ReorderToFront);
						intent2.PutExtra ("moduleId", idint);
						this.StartActivity(intent2);
						break;
					case "simple-catalog":
						Intent intent3 = new Intent (this, typeof(CatalogCategoryListActivity));
						intent3.SetFlags (ActivityFlags.ReorderToFront);
						intent3.PutExtra ("moduleId", idint);
						this.StartActivity(intent3);
						break;
					case "order-catalog":
						Intent intent4 = null;
						// Users for whom Utils.getNumberofOrders returns true go to their basket
						// history. Everyone else opens the order catalog.
						if (Utils.getNumberofOrders()) {
							intent4 = new Intent (this, typeof(MyBasketHistoryActivity));
						} else {
							intent4 = new Intent (this, typeof(OrderCatalogModuleActivity));
						}
						intent4.SetFlags (ActivityFlags.ReorderToFront);
						intent4.PutExtra ("moduleId", idint);
						this.StartActivity(intent4);
						break;
					case "news":
						Intent intent5 = new Intent (this, typeof(NewsModuleActivity));
						intent5.SetFlags (ActivityFlags.ReorderToFront);
						intent5.PutExtra ("moduleId", idint);
						this.StartActivity(intent5);
						break;
					case "events":
						Intent intent6 = new Intent (this, typeof(EventsModuleActivity));
						intent6.SetFlags (ActivityFlags.ReorderToFront);
						intent6.PutExtra ("moduleId", idint);
						this.StartActivity(intent6);
						break;
					case "photos":
						Intent intent7 = new Intent (this, typeof(PhotoGaleryModuleActivity));
						intent7.SetFlags (ActivityFlags.ReorderToFront);
						intent7.PutExtra ("moduleId", idint);
						this.StartActivity(intent7);
						break;
					case "request-report":
						// The request module opens only when Utils.downloadRR is set. Otherwise a
						// toast asks the user to try again later, in Italian for "it" and in
						// English for every other language.
						if (Utils.downloadRR){
							Intent intent8 = new Intent (this, typeof(RequestModuleActivity));
							intent8.SetFlags (ActivityFlags.ReorderToFront);
							intent8.PutExtra ("moduleId", idint);
							this.StartActivity(intent8);
						}
						else {
							if (Utils.selectedLanguage == "it") {
								Toast toast = Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long);
								toast.Show();
							}
							else {
								Toast toast = Toast.MakeText(this, "Please try again later!", ToastLength.Long);
								toast.Show();
							}
						}
						break;
					// Only the menu can reach the home page, because the bottom bar never creates
					// a tab for it.
					case "home-page":
						Intent intent9 = new Intent (this, typeof(HomePageModuelActivity));
						intent9.SetFlags (ActivityFlags.ReorderToFront);
						intent9.PutExtra ("moduleId", idint);
						this.StartActivity(intent9);
						break;
					default:
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Handles a bottom-bar tab tap using the type and id captured when the tab was built.
		/// Convert.ToInt32 throws FormatException on a non-numeric id; the catch logs it, and no
		/// activity is started. Types with no case below do nothing.
		/// </summary>
		private void OnBottomBarTouch (object sender, EventArgs e, string type, string id)
		{
			try
			{
				int idint = Convert.ToInt32(id);
				switch (type) {
				case "contact":
					Intent intent = new Intent (this, typeof(ContactModuleActivity));
					intent.SetFlags (ActivityFlags.ReorderToFront);
					intent.PutExtra ("moduleId", idint);
					this.StartActivity(intent);
					break;
				case "page":
					Intent intent2 = new Intent (this, typeof(PageModuleActivity));
					intent2.SetFlags (ActivityFlags.ReorderToFront);
					intent2.PutExtra ("moduleId", idint);
					this.StartActivity(intent2);
					break;
				case "news":
					Intent intent3 = new Intent (this, typeof(NewsModuleActivity));
					intent3.SetFlags (ActivityFlags.ReorderToFront);
					intent3.PutExtra ("moduleId", idint);
					this.StartActivity(intent3);
					break;
				case "simple-catalog":
					Intent intent4 = new Intent (this, typeof(CatalogCategoryListActivity));
					intent4.SetFlags (ActivityFlags.ReorderToFront);
					intent4.PutExtra ("moduleId", idint);
					this.StartActivity(intent4);
					break;
				case "events":
					Intent intent5 = new Intent (this, typeof(EventsModuleActivity));
					intent5.SetFlags (ActivityFlags.ReorderToFront);
					intent5.PutExtra ("moduleId", idint);
					this.StartActivity(intent5);
					break;
				case "photos":
					Intent intent6 = new Intent (this, typeof(PhotoGaleryModuleActivity));
					intent6.SetFlags (ActivityFlags.ReorderToFront);
					intent6.PutExtra ("moduleId", idint);
					this.StartActivity(intent6);
					break;
				case "request-report":
					if (Utils.downloadRR){
						Intent intent7 = new Intent (this, typeof(RequestModuleActivity));
						intent7.SetFlags (ActivityFlags.ReorderToFront);
						intent7.PutExtra ("moduleId", idint);
						this.StartActivity(intent7);
					}
					else {
						if (Utils.selectedLanguage == "it") {
							Toast toast = Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long);
							toast.Show();
						}
						else {
							Toast toast = Toast.MakeText(this, "Please try again later!", ToastLength.Long);
							toast.Show();
						}
					}
					break;
				case "order-catalog":
					Intent intent8 = null;
					// Same rule as in the menu: users for whom getNumberofOrders returns true see
					// their basket history, and everyone else sees the order catalog.
					if (Utils.getNumberofOrders()) {
						intent8 = new Intent (this, typeof(MyBasketHistoryActivity));
					} else {
						intent8 = new Intent (this, typeof(OrderCatalogModuleActivity));
					}
					intent8.SetFlags (ActivityFlags.ReorderToFront);
					intent8.PutExtra ("moduleId", idint);
					this.StartActivity(intent8);
					break;
				default:
					break;
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog (ex);
			}
		}

		protected override void OnPause ()
		{
			base.OnPause ();
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			// Forces a managed garbage collection each time the activity is stopped.
			System.GC.Collect ();
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			try
			{
				// Releases the view tree only if OnCreate got as far as finding the background
				// layout.
				if (catalogModuleSubcategorybg != null){
					unbindDrawables (catalogModuleSubcategorybg);
				}
				System.GC.Collect ();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog (ex);
			}
		}
			
		/// <summary>
		/// Walks the view tree depth-first. It detaches each background drawable's callback,
		/// recurses into every child, disposes the child's managed wrapper, and then empties the
		/// group. AdapterView subclasses throw UnsupportedOperationException from RemoveAllViews,
		/// and that exception is swallowed, so list views keep their rows.
		/// </summary>
		private void unbindDrawables(View rootView)
		{
			try {
				if (rootView.Background != null)
				{
					rootView.Background.SetCallback (null);
				}
				if (rootView is ViewGroup)
				{
					for (int i = 0; i < ((ViewGroup) rootView).ChildCount; i++)
					{
						this.unbindDrawables (((ViewGroup) rootView).GetChildAt (i));
						((ViewGroup) rootView).GetChildAt (i).Dispose ();
					}
					try
					{
						((ViewGroup) rootView).RemoveAllViews ();
					}
					catch (Java.Lang.UnsupportedOperationException)
					{
						// Ignore, can't do anything about it.
					}
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		void OnMenuSliderImgClick (object sender, EventArgs e)
		{
			// Two paths dismiss the window: the AnimationEnd handler below, and
			// TimeoutBeforeFinish after a 500 ms sleep that matches the animation's duration.
			Thread thread = new Thread (new ThreadStart (TimeoutBeforeFinish));
			// Slides the content view 400 px to the right over 500 ms. The view field must already
			// be set, which it is once the menu has been opened.
			TranslateAnimation animation = new TranslateAnimation(0, 400, 0, 0);
			animation.Duration = 500;
			view.StartAnimation (animation);
			animation.AnimationEnd += OnAniamtionEndSlider;
			thread.Start ();
		}

		/// <summary>
		/// Closes the menu window when the slide-out animation ends.
		/// </summary>
		void OnAniamtionEndSlider(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
		{
			popupWindow.Dismiss ();
		}

		// Shows PIN popup and its content
		private void ShowPinPopUp ()
		{
			try {
				
				// A fresh layout is inflated on every call, so pin and nameClient always refer to
				// the fields of the most recent dialog.
				LayoutInflater layoutInflater = (LayoutInflater)GetSystemService (LayoutInflaterService);
				View viewPopUpPin = layoutInflater.Inflate (Resource.Layout.popup_pin_layout, null, false);
				TextView txtTitlePIN = viewPopUpPin.FindViewById<TextView> (Resource.Id.idxTxtViewPlsInsertPin);
				TextView txtClientListPIN = viewPopUpPin.FindViewById<TextView> (Resource.Id.idxTxtViewClientList);
				TextView txtClientNamePIN = viewPopUpPin.FindViewById<TextView> (Resource.Id.idxTxtViewClientName);
				pin = viewPopUpPin.FindViewById<EditText> (Resource.Id.idxEditTxtPin);
				nameClient = viewPopUpPin.FindViewById<EditText> (Resource.Id.idxTxtViewClient);
				Button btnOk = viewPopUpPin.FindViewById<Button> (Resource.Id.idxBtnOk);
				Button btncancel = viewPopUpPin.FindViewById<Button> (Resource.Id.idxBtnCancel);
				ListView listClients = viewPopUpPin.FindViewById<ListView> (Resource.Id.clientsList);

				pin.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				nameClient.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				btnOk.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				btncancel.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				txtTitlePIN.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				txtClientListPIN.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				txtClientNamePIN.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);

				string btnCancel = "";
				string messagedelete = "";
				string messagePIN = "";
				string messageClient = "";
				string messageWrongPIN = "";
				string messageInternet = "";
				// Texts are set only for "it" and "en". In any other language, the labels keep
				// their layout defaults, and every message, including the cancel button's label,
				// stays empty.
				if (Utils.selectedLanguage == "it") { 
					txtTitlePIN.Text = "Si prega di inserire il PIN:";
					txtClientNamePIN.Text = "Nome del cliente:";
					txtClientListPIN.Text = "Elenco clienti:";
					btnCancel = "Esci";
					messagedelete = "Vuoi eliminare il record?";
					messagePIN = "Inserire PIN!";
					messageClient = "Inserire il nome del cliente!";
					messageWrongPIN = "PIN sbagliato";
					messageInternet = "Nessuna connessione Internet!";
				} else if (Utils.selectedLanguage == "en") {
					txtTitlePIN.Text = "Please insert Pin number:";
					txtClientNamePIN.Text = "Client name:";
					txtClientListPIN.Text = "List of Clients:";
					btnCancel = "Cancel";
					messagedelete = "Do you want to delete the record?";
					messagePIN = "Insert PIN!";
					messageClient = "Insert client name!";
					messageWrongPIN = "Wrong PIN";
					messageInternet = "No Internet Connection!";
				}
				btncancel.Text = btnCancel;
				// The dialog uses the custom view with zero spacing on a transparent window
				// background. A touch outside the dialog does not close it.
				AlertDialog popupWindowPin = new AlertDialog.Builder(this).Create();
				popupWindowPin.Window.SetBackgroundDrawable (new ColorDrawable(Color.Transparent));
				popupWindowPin.SetCanceledOnTouchOutside(false);
				popupWindowPin.SetView (viewPopUpPin, 0, 0, 0, 0);
				// The client list is reloaded from storage each time the dialog opens. A null
				// result becomes an empty list, so the adapter and the OK handler never see null.
				Utils.clients = Utils.LoadClientModules4Loader ();
				if (Utils.clients == null) {
					Utils.clients = new List<ClientModules> ();
				}
				PopupListAdapter adapterList = new PopupListAdapter (this, Utils.clients);
				listClients.Adapter = adapterList;
				listClients.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) => {
					OnListItemClick (sender,e, nameClient);
				};
				// A long press asks for confirmation. OK removes the client at that position,
				// saves the list, and sets a new adapter over the updated list.
				listClients.ItemLongClick += (object sender, AdapterView.ItemLongClickEventArgs e) => {
					listClients.InvalidateViews ();
					AlertDialog alertDialog = new AlertDialog.Builder(this).Create();
					alertDialog.SetMessage(messagedelete);
					alertDialog.SetButton ("OK", (sender1, e1) => {
						Utils.clients.RemoveAt(e.Position);
						Utils.SaveClientModules4Loader(this);
						adapterList = new PopupListAdapter (this, Utils.clients);
						listClients.Adapter = adapterList;
					});
					alertDialog.SetButton2 (btnCancel, (sender1, e1) => {
						alertDialog.Dismiss ();
					});
					alertDialog.Show ();
				};
				btnOk.Click += (object sender3, EventArgs e3) => {
					// An empty PIN only turns its hint red and does not stop the flow by itself.
					// The name check below decides whether to go on, and an empty PIN then fails
					// the length test.
					if (pin.Text == "") {
						pin.Hint = messagePIN;
						pin.SetHintTextColor (Color.ParseColor ("#fffe0000"));
					}
					if (nameClient.Text == "") {
						nameClient.Hint = messageClient;
						nameClient.SetHintTextColor (Color.ParseColor ("#fffe0000"));
					} else {
						// The internet connection is checked before the PIN. Without a connection,
						// the dialog closes and an error is shown instead.
						if (Utils.testForInternet ()) {
							// The PIN must pass Utils.checkPin and also be exactly 4 characters
							// long. Because checkPin is evaluated first, it runs even for PINs of
							// the wrong length.
							if (Utils.checkPin (this, pin.Text) && pin.Text.Length == 4) {
								string clientName = nameClient.Text.ToString ();
								// Single throws when no client name matches ignoring case, and the
								// catch then appends a new client. For example, with clients
								// ["Rossi"] and the input "rossi", nothing is added, the index is
								// 0, and the loader receives "rossi" as nameClient.
								try {
									Utils.clients.Single (cl => cl.Clientname.ToLower ().Equals (clientName.ToLower ()));
								} catch {
									ClientModules client = new ClientModules ();
									client.Clientname = clientName;
									Utils.clients.Add (client);
								}
								// The list is saved before the index lookup, so the loader
								// activity is started with a client that is already stored.
								Utils.SaveClientModules4Loader (this);
								ClientModules testClient = Utils.clients.Single (cl => cl.Clientname.ToLower ().Equals (clientName.ToLower ()));
								var index = Utils.clients.IndexOf (testClient);
								Intent intent = new Intent (this, typeof(ContentLoaderActivity));
								intent.SetFlags (ActivityFlags.ReorderToFront);
								intent.PutExtra ("nameClient", clientName);
								intent.PutExtra ("ClientIndex", index);
								this.StartActivity (intent);

								popupWindowPin.Dismiss ();
							} else {
								pin.Text = "";
								pin.Hint = messageWrongPIN;
								pin.SetHintTextColor (Color.ParseColor ("#fffe0000"));
							}
						} else {
							popupWindowPin.Dismiss ();
							Utils.displayError (messageInternet, this);
						}
					}
				};

				// Fires on every way the dialog closes (OK, cancel, or no connection), so the
				// saved state no longer restores the dialog.
				popupWindowPin.DismissEvent += (sender1, e1) => {
					showPopUpContent = false;
				};
					
				btncancel.Click += (object sender4, EventArgs e4) => {
					popupWindowPin.Dismiss();
				};

				popupWindowPin.Show();
				// Set only after Show has succeeded, so a failure while building the dialog leaves
				// the flag unchanged.
				showPopUpContent = true;
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}
		
		/// <summary>
		/// Copies the tapped client's name into the name field. Utils.clients is indexed by the row
		/// position, which matches the list the adapter was built from.
		/// </summary>
		void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
		{
			txtNameClient.Text = Utils.clients [e.Position].Clientname;
		}
		//IAnimationListener interface implementation
		void Android.Views.Animations.Animation.IAnimationListener.OnAnimationEnd(Android.Views.Animations.Animation animation)
		{
		}

		void Android.Views.Animations.Animation.IAnimationListener.OnAnimationRepeat(Android.Views.Animations.Animation animation)
		{

		}

		void Android.Views.Animations.Animation.IAnimationListener.OnAnimationStart(Android.Views.Animations.Animation animation)
		{
			view.StartAnimation(animation);
		}

		/// <summary>
		/// Runs on its own thread. It waits as long as the slide-out animation lasts, then posts
		/// the dismiss to the UI thread, because the window may only be changed there.
		/// </summary>
		private void TimeoutBeforeFinish ()
		{
			try {
				Thread.Sleep(500);

				base.RunOnUiThread (() => {
					popupWindow.Dismiss ();
					System.Console.WriteLine ("DISMIS");
				});
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}
	}
}

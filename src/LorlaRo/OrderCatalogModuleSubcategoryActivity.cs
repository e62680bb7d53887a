/*
 * Shows the products of one order catalog subcategory as a swipeable pager. The products come as a
 * JSON array string in the launching intent, and the screen wraps them in the app's navigation.
 * OnCreate and OnNewIntent both load the shared application data and filter the request/report
 * categories through PopulateListRequestAndReporting. They then build the pager adapter and a row
 * of page-indicator dots, and lay out a bottom tab bar from the first five main-menu entries in
 * Utils.jsonObject. Main-menu entries from the sixth on, plus invite, settings and (for sales
 * agents) a PIN-guarded content loader, appear in a slide-in popup list opened from the top bar.
 * The adapter reports each page's image id back through SetImageid, and the share buttons use
 * those ids to share the current page's image. Saved instance state keeps the current page and,
 * while the PIN dialog is open, its field text, so both survive recreation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Newtonsoft.Json.Linq;
using LorlaRo.Controls;

namespace LorlaRo
{
	[Activity (Label = "Order Catalog Module Subcategory Activity", MainLauncher = false, HardwareAccelerated = true, Theme = "@style/noAnimTheme")]
	public class OrderCatalogModuleSubcategoryActivity : BaseFragmentActivity, Android.Views.Animations.Animation.IAnimationListener
	{
		/// <summary>
		/// Root background layout; OnDestroy walks it to detach drawables and release child views.
		/// </summary>
		private LinearLayout catalogModuleSubcategorybg;
		private ViewPager catalogModuleSubcategoryviewpager;
		/// <summary>
		/// A new PopupWindow is created each time the top menu button is released.
		/// OnMenuListViewClick, OnAniamtionEndSlider and TimeoutBeforeFinish dismiss whichever
		/// instance was created last, so they expect the menu to have been opened at least once.
		/// </summary>
		private PopupWindow popupWindow;
		/// <summary>
		/// Inflated once in OnCreate and handed to every PopupWindow as its content, so it keeps
		/// its list adapter between openings.
		/// </summary>
		private View popupView;
		private ListView menuListView;
		private LinearLayout bottomBar;
		private LinearLayout mybasket;
		/// <summary>
		/// The current pager adapter; OnActivityResult reassigns this same instance to make the
		/// pager rebuild its pages.
		/// </summary>
		private OrderCatalogModuleSubcategoryPagerAdapter nmAdapter;
		private TextView txtTitle;
		private List<string> menuItems;
		private int moduleId;
		/// <summary>
		/// Rows of the top popup menu. Main-menu rows come first and row p stands for main-menu
		/// entry p + 5, because the first five entries are removed; the invite, settings and
		/// optional content rows are appended after them.
		/// </summary>
		private List<TopMenuListInfo> itemsTop;
		/// <summary>
		/// Request code for the basket screen, matched again in OnActivityResult to read its
		/// contentHasChanged flag.
		/// </summary>
		private const int BASKET_RESULT_CODE = 89;
		private int catalogId;
		private LinearLayout lyShare, linearShare;
		private ImageView imgShare;
		/// <summary>
		/// Maps a pager position to the image file name the adapter reported for it; the share
		/// handlers look up the current position here.
		/// </summary>
		private Dictionary<int, string> shareImageList;
		private ImageView sliderImgMenu;
		/// <summary>
		/// The popup's content view, kept so OnMenuSliderImgClick can animate it off screen before
		/// the popup closes.
		/// </summary>
		private View view;
		private LinearLayout idxSliderImgs;
		private View entryLayout;
		/// <summary>
		/// Receives every indicator ImageView as it is inflated, in OnCreate, OnNewIntent and each
		/// page-change rebuild.
		/// </summary>
		private List<ImageView> listImg = new List<ImageView>();
		/// <summary>
		/// Request categories for the current module, rebuilt by PopulateListRequestAndReporting
		/// and passed to the pager adapter together with showRequest.
		/// </summary>
		List<CategoryReportRequest> requestReportList;
		/// <summary>
		/// True only when at least one request category in the selected language lists the current
		/// moduleId; passed to the adapter.
		/// </summary>
		private bool showRequest;
		/// <summary>
		/// PIN and client-name fields of the PIN dialog. They are assigned only inside
		/// ShowPinPopUp, so they stay null until that dialog has been built.
		/// </summary>
		private EditText pin;
		private EditText nameClient;
		/// <summary>
		/// True from the moment the PIN dialog is shown until its DismissEvent fires;
		/// OnSaveInstanceState uses it to decide whether to save the dialog's text.
		/// </summary>
		private bool showPopUpContent;

		/// <summary>
		/// Builds the whole screen from the intent. The order matters: application data is loaded
		/// first, moduleId is read before PopulateListRequestAndReporting compares against it, and
		/// that method's results exist before the adapter is built. Any exception is logged, and
		/// every step after the failing one is skipped.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
            base.OnCreate (bundle);

			try
			{
				SetContentView(Resource.Layout.OrderCatalogModuleSubcategoryActivity);
				// Loads the shared data that the menu building below and
				// PopulateListRequestAndReporting read from Utils.
				Utils.loadApplicationData();
				// Missing moduleId or catalogId extras fall back to 1.
				moduleId = this.Intent.GetIntExtra("moduleId", 1);
				catalogId = this.Intent.GetIntExtra("catalogId", 1);

				// Missing title or category name extras become empty strings, so later code can
				// use them without null checks.
				string pageTitle = this.Intent.GetStringExtra("pageTitle") != null ? this.Intent.GetStringExtra("pageTitle") : string.Empty;
				string productsArrayString;
				string categoryName = this.Intent.GetStringExtra("categoryName") != null ? this.Intent.GetStringExtra("categoryName") : string.Empty;

				// Must come after moduleId is set, since it keeps only categories holding a module
				// with that id. It fills requestReportList and showRequest for the adapter below.
				PopulateListRequestAndReporting();

				catalogModuleSubcategorybg = FindViewById<LinearLayout>(Resource.Id.catalogModuleSubcategorybg);
				idxSliderImgs = FindViewById<LinearLayout>(Resource.Id.ordercatlogsubcats_topscrollview);
				txtTitle = FindViewById<TextView>(Resource.Id.ordercatlogsubcats_title);
				var btnBackPage = FindViewById<ImageView>(Resource.Id.ordercatlogsubcats_btnBackPage);
				txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);
				catalogModuleSubcategoryviewpager = FindViewById<ViewPager>(Resource.Id.ordercatlogsubcats_viewpager);
				mybasket = FindViewById<LinearLayout>(Resource.Id.ordercatlogsubcats_basket_holder);
				mybasket.Touch += OnMyBasketTouch;
				btnBackPage.Touch += OnTopBarMenuBtnTouch;
				txtTitle.Text = pageTitle;
				lyShare = FindViewById<LinearLayout>(Resource.Id.lyShare);
				linearShare = FindViewById<LinearLayout>(Resource.Id.linearShare);
				imgShare = FindViewById<ImageView>(Resource.Id.imgShare);
				// The share panel starts hidden. Touching linearShare slides it in, and touching
				// imgShare slides it out.
				lyShare.Visibility = ViewStates.Gone;
				linearShare.Touch += OnShareClick;
				imgShare.Touch += OnEndShareClick;
				ImageView fb = FindViewById<ImageView>(Resource.Id.imgfacebook);
				fb.Click += OnFacebookClick;
				ImageView plus = FindViewById<ImageView>(Resource.Id.imgplus);
				plus.Click += OnGoogleClick;
				ImageView linkin = FindViewById<ImageView>(Resource.Id.imglinkedin);
				linkin.Click += OnLinkInClick;
				ImageView twiter = FindViewById<ImageView>(Resource.Id.imgtwitter);
				twiter.Click += OnTwitClick;
				shareImageList = new Dictionary<int, string>();
				 
				bottomBar = FindViewById<LinearLayout>(Resource.Id.catalogModuleSubcategoryBottomBar);

				// On a fresh start the first page is the intent's productIndex; after recreation
				// it is the page saved in OnSaveInstanceState. For example, a rotation while on
				// page 3 reopens on page 3, not on the originally requested product.
				int curentImageItem = 0;
				if (bundle == null)
				{
					curentImageItem = this.Intent.GetIntExtra("productIndex", 0);
				}
				else
				{
					curentImageItem = bundle.GetInt("curentImageItem", 0);
				}

				productsArrayString = this.Intent.GetStringExtra("productsArrayString");

				// Parsing throws on a null or malformed string. The outer catch then logs it, and
				// the indicator, tab bar and menu are never built.
				JToken productsArrayJToken = JToken.Parse(productsArrayString);
				// Count() enumerates the array's children. An empty array gets no adapter, but the
				// indicator and menu setup below still run.
				if (productsArrayJToken != null && productsArrayJToken.Count() > 0)
				{
					nmAdapter = new OrderCatalogModuleSubcategoryPagerAdapter(this.SupportFragmentManager, this, catalogModuleSubcategoryviewpager, productsArrayJToken, categoryName,moduleId, requestReportList, showRequest);
					catalogModuleSubcategoryviewpager.Adapter = nmAdapter;
					catalogModuleSubcategoryviewpager.SetPageTransformer(true, new DepthPageTransformer());
					// Lets the adapter report each page's image id into shareImageList through
					// SetImageid.
					nmAdapter.BtnShareImage += new OrderCatalogModuleSubcategoryPagerAdapter.ImageIdDelegateDuplicate(SetImageid);
					// An out-of-range start index is ignored and the pager stays on page 0; for
					// example, productIndex 7 with 5 products shows the first product.
					if (curentImageItem < productsArrayJToken.Count())
					{
						catalogModuleSubcategoryviewpager.CurrentItem = curentImageItem;
					}
				}
				// Builds one indicator dot per product and marks the starting page with the
				// selected drawable. With exactly one product the dot is hidden, so a single-item
				// pager shows no indicator.
				for (int i = 0; i < productsArrayJToken.Count(); i++)
				{
					LayoutInflater inflater;
					inflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
					entryLayout = inflater.Inflate(Resource.Layout.SliderImgsCatalog, idxSliderImgs, false);
					ImageView img = entryLayout.FindViewById<ImageView>(Resource.Id.imageindex);
					listImg.Add(img);
					if (i == curentImageItem)
					{
						img.SetImageResource(Resource.Drawable.selected);
					}
					if (productsArrayJToken.Count() == 1) {
						img.Visibility = ViewStates.Gone;
					}
					idxSliderImgs.AddView(entryLayout);
				}

				// On every page change the whole indicator row is thrown away and re-inflated,
				// with the selected dot at the pager's new CurrentItem. The handler captures this
				// productsArrayJToken, so it always counts the products parsed here.
				catalogModuleSubcategoryviewpager.PageSelected += (object sender, ViewPager.PageSelectedEventArgs e) =>
				{
					idxSliderImgs.RemoveAllViews();
					for (int i = 0; i < productsArrayJToken.Count(); i++)
					{
						LayoutInflater inflater;
						inflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
						entryLayout = inflater.Inflate(Resource.Layout.SliderImgsCatalog, idxSliderImgs, false);
						ImageView img = entryLayout.FindViewById<ImageView>(Resource.Id.imageindex);
						listImg.Add(img);
						if (i == catalogModuleSubcategoryviewpager.CurrentItem)
						{
							img.SetImageResource(Resource.Drawable.selected);
						}
						if (productsArrayJToken.Count() == 1) {
							img.Visibility = ViewStates.Gone;
						}
						idxSliderImgs.AddView(entryLayout);
					}					 
				};


				// Counts every main-menu entry, including types with no tab branch. The "count <=
				// 5" limit therefore covers the first five entries, not the first five tabs: if
				// the second entry has an unhandled type, at most four tabs appear.
				int count = 0;
				itemsTop = new List<TopMenuListInfo>();
				menuItems = new List<string>();
				// Records the name and type of every main-menu entry; the first five are removed
				// further down, leaving the entries that have no room in the bottom bar.
				if (Utils.jsonObject[Consts.JSON_TAG_MAIN_MENU] != null)
				{
					foreach (JToken menuItem in Utils.jsonObject[Consts.JSON_TAG_MAIN_MENU])
					{
						TopMenuListInfo menuListInfo = new TopMenuListInfo();

						menuListInfo.Name = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
						menuListInfo.Type = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();

						itemsTop.Add(menuListInfo);
					}
				}

				// Builds one tab per eligible entry: a vertical layout with an icon above a
				// centred label.
				foreach (JToken menuItem in Utils.jsonObject[Consts.JSON_TAG_MAIN_MENU])
				{

					Console.WriteLine(menuItem[Consts.JSON_TAG_MENU_ID]);
					Console.WriteLine(menuItem[Consts.JSON_TAG_MENU_TYPE]);
					Console.WriteLine(menuItem[Consts.JSON_TAG_MENU_NAME]);

					LinearLayout ll = new LinearLayout(this);
					ll.Orientation = Orientation.Vertical;
					// Each tab gets weight 1, so the tabs share the bar's width equally.
					ll.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1);
					ImageView img = new ImageView(this);
					TextView txt = new TextView(this);

					// Inside a tab the icon has weight 1 and the label weight 2; the label text
					// size is 12 dp converted to pixels.
					LinearLayout.LayoutParams img_params = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1);
					LinearLayout.LayoutParams txt_params = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 2);

					img.SetAdjustViewBounds(true);
					img_params.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
					img.LayoutParameters = img_params;
					txt.LayoutParameters = txt_params;
					txt.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
					txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
					txt.Gravity = GravityFlags.Center;

					count = count + 1;
					ll.SetBackgroundResource(Resource.Drawable.top_dock_button_background);
					// Each type branch picks a highlighted icon and the selected text color when
					// the entry's id string equals moduleId, and a generic icon and the normal
					// color otherwise. The branches differ only in these drawables; every tab
					// forwards its type and id to OnBottomBarTouch.
					if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_PAGE) && count <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_informatii);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));

							ll.AddView(img);
							ll.AddView(txt);
							// The type and id are copied into locals so each click lambda keeps
							// the values of its own entry.
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_informatii);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));

							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
					else if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_CONTACT) && count <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_contact);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_contact);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
					else if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_NEWS) && count <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_news);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_news);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
					else if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_EVENTS) && count <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_events);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_events);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
					else if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_SIMPLE_CATALOG) && count <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_catalog);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_catalog);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
					else if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_PHOTOS) && count <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_galerie_photo);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_galerie_photo);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
					else if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_ORDER_CATALOG) && count <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_order_catalog);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_order_catalog);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
					else if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_REQUEST_REPORT) && count <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_request);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_request);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
				}

				//remove the first 5 items;
				if (itemsTop.Count >= 5)
				{
					// Keeps only main-menu entries from index 5 on. With fewer than five entries
					// none remain. For example, with 8 entries the rows become entries 5, 6 and 7,
					// followed by invite, settings and possibly content.
					itemsTop.RemoveRange(0, 5);
				}
				else
				{
					itemsTop.Clear();
				}

				// Invite and settings rows are always appended; they carry only a Type, and their
				// Name stays unset.
				TopMenuListInfo menuListInvite = new TopMenuListInfo();
				menuListInvite.Type = Consts.JSON_TAG_INVITE;
				itemsTop.Add(menuListInvite);

				TopMenuListInfo menuListSetings = new TopMenuListInfo();
				menuListSetings.Type = "settings";
				itemsTop.Add(menuListSetings);

				// The content row is added only when the user info has a salesAgent value whose
				// lowercased text equals JSON_TAG_TRUE.
				if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals(Consts.JSON_TAG_TRUE))
				{
					TopMenuListInfo menuListInfo = new TopMenuListInfo();
					menuListInfo.Type = Consts.JSON_TAG_CONTENT;
					itemsTop.Add(menuListInfo);
				}

				LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
				// Inflated without a parent so it can later be set as a PopupWindow's content.
				popupView = layoutInflater.Inflate(Resource.Layout.TopMenuPopupView, null, false);
				menuListView = popupView.FindViewById<ListView>(Resource.Id.topMenuListView);
				sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.sliderImgMenu);
				sliderImgMenu.Click += OnMenuSliderImgClick;
				menuListView.Adapter = new TopMenuListAdapter(this, itemsTop);
				menuListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnMenuListViewClick);

				// Reopens the PIN dialog after recreation if it was open when the state was saved.
				// The work starts on a new thread that immediately posts back to the UI thread, so
				// the dialog is built after OnCreate returns. ShowPinPopUp assigns pin and
				// nameClient before the saved text is written into them.
				if (bundle != null && bundle.GetBoolean("showPopUpContentSave"))
				{
					ThreadStart showCont = new ThreadStart(() =>
					{
						RunOnUiThread(() =>
						{
							ShowPinPopUp();

							if (bundle.GetString("txtPinSave") != null)
							{
								pin.Text = bundle.GetString("txtPinSave");
							}

							if (bundle.GetString("txtNameSave") != null)
							{
								nameClient.Text = bundle.GetString("txtNameSave");
							}
						});

					});
					new Thread(showCont).Start();
				}


			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Saves whether the PIN dialog is open, its field text if so, and the current pager
		/// position that OnCreate reads back as curentImageItem.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState)
		{
            try
			{
				if (showPopUpContent)
				{
					outState.PutBoolean("showPopUpContentSave", true);
					// Reached only while the dialog is open, and by then ShowPinPopUp has assigned
					// both fields.
					if (pin.Text != null)
					{
						outState.PutString("txtPinSave", pin.Text);
					}
					if (nameClient.Text != null)
					{
						outState.PutString("txtNameSave", nameClient.Text);
					}
				}
				else
				{
					outState.PutBoolean("showPopUpContentSave", false);
				}
				// If reading the dialog fields throws, this line is skipped and the page position
				// is not saved.
				outState.PutInt("curentImageItem", catalogModuleSubcategoryviewpager.CurrentItem);
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}


		/// <summary>
		/// Builds requestReportList from the cached request/report data. A category is kept when
		/// its lang matches the selected language ignoring case, its type is "request" ignoring
		/// case, and one of its modules has an id equal to moduleId. When kept, its ModuleList is
		/// replaced by a list holding only that module. A category that lists the module twice is
		/// added twice, as the same object. If the categories data is missing, the list keeps its
		/// previous value, or stays null. A non-numeric id makes int.Parse throw, which is logged
		/// and leaves the list partly filled.
		/// </summary>
		public void PopulateListRequestAndReporting()
		{
			try
			{
				// Reset first so a module with no matching category ends up with showRequest
				// false.
				showRequest = false;
				if (Utils.requestReportCategories != null && Utils.requestReportCategories["categories"] != null)
				{
					requestReportList = new List<CategoryReportRequest>();

					foreach (JToken categ in Utils.requestReportCategories["categories"])
					{
						CategoryReportRequest catObj = new CategoryReportRequest();
						catObj.IdCateg = int.Parse(categ[Consts.JSON_TAG_ID].ToString());
						catObj.Description = categ["description"].ToString();
						catObj.Lang = categ["lang"].ToString();
						catObj.Type = categ["type"].ToString();
						if (Utils.selectedLanguage.ToLower().Equals(catObj.Lang.ToLower()) && categ["type"].ToString().ToLower() == "request")
						{
							JToken modulesReq = categ[Consts.JSON_TAG_MODULES];
							foreach (JToken mod in modulesReq)
							{
								if (mod[Consts.JSON_TAG_ID].ToString().Equals(moduleId.ToString()))
								{
									var moduleList = new List<ModuleCategory>();
									ModuleCategory item1 = new ModuleCategory();
									item1.Id = int.Parse(mod[Consts.JSON_TAG_ID].ToString());
									item1.ModuleName = mod["name"].ToString();
									showRequest = true;
									moduleList.Add(item1);
									catObj.ModuleList = moduleList;
									requestReportList.Add(catObj);
								}

							}
						}
					}

				}

			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Rebuilds the screen for a new intent delivered to this running instance. It updates the
		/// ids, title, pager, indicator and bottom tab bar, but leaves the top popup menu rows as
		/// OnCreate built them. Unlike OnCreate, the start page always comes from the intent's
		/// productIndex.
		/// </summary>
		protected override void OnNewIntent(Intent intent)
		{
            base.OnNewIntent(intent);

			try
			{
				// Replaces the stored intent so OnResume reads this intent's notification extras.
				this.Intent = intent;
				Utils.loadApplicationData();
				// Detaches the old adapter before any new pages are built.
				catalogModuleSubcategoryviewpager.Adapter = null;
				moduleId = intent.GetIntExtra("moduleId", 1);
				catalogId = intent.GetIntExtra("catalogId", 1);
				string categoryName = this.Intent.GetStringExtra("categoryName") != null ? this.Intent.GetStringExtra("categoryName") : string.Empty;
				string pageTitle = this.Intent.GetStringExtra("pageTitle") != null ? this.Intent.GetStringExtra("pageTitle") : string.Empty;

				// Recomputes the request categories for the new moduleId before the new adapter
				// receives them.
				PopulateListRequestAndReporting();
				txtTitle.Text = pageTitle;

				int productIndex = intent.GetIntExtra("productIndex", 0);
				string productsArrayString = intent.GetStringExtra("productsArrayString");

				JToken productsArrayJToken = JToken.Parse(productsArrayString);
				if (productsArrayJToken != null && productsArrayJToken.Count() > 0)
				{
					// Clears image ids reported for the previous products so old positions cannot
					// share the wrong image; this happens only when the new array has products.
					shareImageList.Clear();
					nmAdapter = new OrderCatalogModuleSubcategoryPagerAdapter(this.SupportFragmentManager, this, catalogModuleSubcategoryviewpager, productsArrayJToken, categoryName, moduleId, requestReportList, showRequest);
					nmAdapter.BtnShareImage += new OrderCatalogModuleSubcategoryPagerAdapter.ImageIdDelegateDuplicate(SetImageid);
					catalogModuleSubcategoryviewpager.Adapter = nmAdapter;
					catalogModuleSubcategoryviewpager.SetPageTransformer(true, new DepthPageTransformer());
					if (productIndex < productsArrayJToken.Count())
					{
						catalogModuleSubcategoryviewpager.CurrentItem = productIndex;
					}
				}


				// Replaces the indicator with dots for the new products, selecting productIndex
				// even when it is out of range and the pager stayed on page 0.
				idxSliderImgs.RemoveAllViews();
				for (int i = 0; i < productsArrayJToken.Count(); i++)
				{
					LayoutInflater inflater;
					inflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
					entryLayout = inflater.Inflate(Resource.Layout.SliderImgsCatalog, idxSliderImgs, false);
					ImageView img = entryLayout.FindViewById<ImageView>(Resource.Id.imageindex);
					listImg.Add(img);
					if (i == productIndex)
					{
						img.SetImageResource(Resource.Drawable.selected);
					}
					if (productsArrayJToken.Count() == 1)
					{
						img.Visibility = ViewStates.Gone;
					}
					idxSliderImgs.AddView(entryLayout);
				}

				// Registers a page-change handler that rebuilds the dots for this intent's product
				// array in the same way as OnCreate's handler.
				catalogModuleSubcategoryviewpager.PageSelected += (object sender, ViewPager.PageSelectedEventArgs e) =>
				{
					idxSliderImgs.RemoveAllViews();
					for (int i = 0; i < productsArrayJToken.Count(); i++)
					{
						LayoutInflater inflater;
						inflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
						entryLayout = inflater.Inflate(Resource.Layout.SliderImgsCatalog, idxSliderImgs, false);
						ImageView img = entryLayout.FindViewById<ImageView>(Resource.Id.imageindex);
						listImg.Add(img);
						if (i == catalogModuleSubcategoryviewpager.CurrentItem)
						{
							img.SetImageResource(Resource.Drawable.selected);
						}

						if (productsArrayJToken.Count() == 1)
						{
							img.Visibility = ViewStates.Gone;
						}

						idxSliderImgs.AddView(entryLayout);
					}
				};

				// Removes the old tabs so the bar can be rebuilt with the same five-entry rule as
				// in OnCreate, now highlighting the tab for the new moduleId.
				if (bottomBar != null)
				{
						bottomBar.RemoveAllViews();
				}

				int count1 = 0;
				foreach (JToken menuItem in Utils.jsonObject[Consts.JSON_TAG_MAIN_MENU])
				{

					Console.WriteLine(menuItem[Consts.JSON_TAG_MENU_ID]);
					Console.WriteLine(menuItem[Consts.JSON_TAG_MENU_TYPE]);
					Console.WriteLine(menuItem[Consts.JSON_TAG_MENU_NAME]);

					LinearLayout ll = new LinearLayout(this);
					ll.Orientation = Orientation.Vertical;
					ll.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1);
					ImageView img = new ImageView(this);
					TextView txt = new TextView(this);

					LinearLayout.LayoutParams img_params = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1);
					LinearLayout.LayoutParams txt_params = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 2);

					img.SetAdjustViewBounds(true);
					img_params.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
					img.LayoutParameters = img_params;
					txt.LayoutParameters = txt_params;
					txt.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
					txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
					txt.Gravity = GravityFlags.Center;

					count1 = count1 + 1;
					ll.SetBackgroundResource(Resource.Drawable.top_dock_button_background);
					if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_PAGE) && count1 <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_informatii);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));

							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_informatii);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));

							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
					else if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_CONTACT) && count1 <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_contact);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_contact);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
					else if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_NEWS) && count1 <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_news);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_news);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
					else if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_EVENTS) && count1 <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_events);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_events);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
					else if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_SIMPLE_CATALOG) && count1 <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_catalog);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_catalog);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
					else if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_PHOTOS) && count1 <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_galerie_photo);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_galerie_photo);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
					else if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_ORDER_CATALOG) && count1 <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_order_catalog);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_order_catalog);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
					else if (menuItem[Consts.JSON_TAG_MENU_TYPE].ToString().Equals(Consts.JSON_TAG_REQUEST_REPORT) && count1 <= 5)
					{
						if (menuItem[Consts.JSON_TAG_MENU_ID].ToString().Equals(moduleId.ToString()))
						{
							ll.Selected = true;
							img.SetImageResource(Resource.Drawable.tab_request);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_selected_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
						else
						{
							img.SetImageResource(Resource.Drawable.tab_generic_request);
							txt.Text = menuItem[Consts.JSON_TAG_MENU_NAME].ToString();
							txt.SetTextColor(this.Resources.GetColor(Resource.Color.tab_normal_text_color));
							ll.AddView(img);
							ll.AddView(txt);
							var menuType = menuItem[Consts.JSON_TAG_MENU_TYPE].ToString();
							var menuid = menuItem[Consts.JSON_TAG_MENU_ID].ToString();
							ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView(ll);
						}
					}
				}
				// Forces a collection after the old adapter and views have been replaced.
				GC.Collect();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Gives the top bar button its press feedback and opens the side menu. Down darkens the
		/// icon by multiplying it with a grey, Cancel clears the tint, and Up clears it and shows a
		/// new popup. The popup is anchored to the top right, uses the width from topMenuPopupWidth
		/// and fills the full height.
		/// </summary>
		private void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
		{
			try
			{
				ImageView btnMore = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down)
				{
					btnMore.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					btnMore.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					btnMore.ClearColorFilter();

					popupWindow = new PopupWindow(this);
					// Make popup touchable and focusable...
					popupWindow.Touchable = true;
					popupWindow.Focusable = true;
					popupWindow.OutsideTouchable = true;

					float width = Resources.GetDimension(Resource.Dimension.topMenuPopupWidth);
					popupWindow.Width = (int)width;
					popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
					popupWindow.OutsideTouchable = false;
					popupWindow.ContentView = popupView;
					popupWindow.SetBackgroundDrawable(new BitmapDrawable());

					// The same popupView is reused by every popup, so it is removed from the
					// container it had in an earlier popup.
					if (popupView.Parent != null)
					{
						((ViewGroup)popupView.Parent).RemoveView(popupView);
					}

					// Stored for OnMenuSliderImgClick, which slides this view out before
					// dismissing.
					view = popupWindow.ContentView;

					popupWindow.ShowAtLocation((View)sender, GravityFlags.Right | GravityFlags.Top, 0, 0);

					TranslateAnimation animation = new TranslateAnimation(400f, 0f, 0f, 0f);
					animation.Duration = 500;
					animation.SetAnimationListener(this);
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Closes the menu and acts on the tapped row by its Type. Settings opens language setup.
		/// Content checks the loader modules and then shows the PIN dialog or an error. Invite
		/// shows a wait dialog, pauses one second on a pool thread, opens the invite alert and then
		/// dismisses the dialog on the UI thread. Any other row opens the screen for main-menu
		/// entry Position + 5.
		/// </summary>
		private void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				popupWindow.Dismiss();
				if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
				{
					Intent intent = new Intent(this, typeof(LanguageSetupActivity));
					intent.SetFlags(ActivityFlags.ClearTop);
					this.StartActivity(intent);
				}
				else if (itemsTop[e.Position].Type.ToLower().Equals(Consts.JSON_TAG_CONTENT))
				{
					string errorMessage = string.Empty;
					if (Utils.CheckModules4Loader(this, out errorMessage))
					{
						ShowPinPopUp();
					}
					else
					{
						Utils.displayMessage("Error", errorMessage, this);
					}

				}
				else if (itemsTop[e.Position].Type.ToLower().Equals(Consts.JSON_TAG_INVITE))
				{

					string messageToDisplay = string.Empty;
					// Only the Italian and English languages get a wait message; any other
					// language shows the progress dialog with an empty message.
					if (Utils.selectedLanguage == Consts.languageIt)
					{
						messageToDisplay = "Attendere";
					}
					else if (Utils.selectedLanguage == Consts.languageEn)
					{
						messageToDisplay = "Wait";
					}
					ProgressDialog progressDialog = ProgressDialog.Show(this, string.Empty, messageToDisplay, false);
					ThreadPool.QueueUserWorkItem(state =>
					   {
						   Thread.Sleep(1000);
                           InviteFriend inviteFriend = new InviteFriend();
                           inviteFriend.InviteFriendAlert(this);
						   RunOnUiThread(() =>
							 {
								 progressDialog.Dismiss();
							 }
						   );
					   }
					   );
				}

				else
				{
					// int.TryParse writes 0 into Id whenever the id text is not numeric, so the
					// initial 1 never survives a failed parse.
					int Id = 1;
					// Row p matches main-menu entry p + 5 because OnCreate removed the first five
					// entries; for example, row 2 reads entry 7. Invite, settings and content rows
					// are handled above and never reach this lookup.
					int.TryParse(Utils.jsonObject[Consts.JSON_TAG_MAIN_MENU][e.Position + 5][Consts.JSON_TAG_MENU_ID].ToString(), out Id);

					// A type with no case here opens nothing and the menu stays closed.
					switch (Utils.jsonObject[Consts.JSON_TAG_MAIN_MENU][e.Position + 5][Consts.JSON_TAG_MENU_TYPE].ToString())
					{
						case Consts.JSON_TAG_CONTACT:
							{
								Intent contactModuleActivity = new Intent(this, typeof(ContactModuleActivity));
								contactModuleActivity.SetFlags(ActivityFlags.ClearTop);
								contactModuleActivity.PutExtra("moduleId", Id);
								this.StartActivity(contactModuleActivity);
								break;
							}
						case Consts.JSON_TAG_PAGE:
							{
								Intent pageModuleActivity = new Intent(this, typeof(PageModuleActivity));
								pageModuleActivity.SetFlags(ActivityFlags.ClearTop);
								pageModuleActivity.PutExtra("moduleId", Id);
								this.StartActivity(pageModuleActivity);
								break;
							}
						case Consts.JSON_TAG_SIMPLE_CATALOG:
							{
								Intent simpleCatalogModuleActivity = new Intent(this, typeof(CatalogCategoryListActivity));
								simpleCatalogModuleActivity.SetFlags(ActivityFlags.ClearTop);
								simpleCatalogModuleActivity.PutExtra("moduleId", Id);
								this.StartActivity(simpleCatalogModuleActivity);
								break;
							}
						case Consts.JSON_TAG_ORDER_CATALOG:
							{
								Intent orderCatalogModuleActivity;
								// Opens the basket history screen when Utils.getNumberofOrders()
								// returns true, and the order catalog screen otherwise; both
								// receive the module id.
								if (Utils.getNumberofOrders())
								{
									orderCatalogModuleActivity = new Intent(this, typeof(MyBasketHistoryActivity));
								}
								else
								{
									orderCatalogModuleActivity = new Intent(this, typeof(OrderCatalogModuleActivity));
								}
								orderCatalogModuleActivity.SetFlags(ActivityFlags.ClearTop);
								orderCatalogModuleActivity.PutExtra("moduleId", Id);
								this.StartActivity(orderCatalogModuleActivity);
								break;
							}
						case Consts.JSON_TAG_NEWS:
							{
								Intent newsModuleActivity = new Intent(this, typeof(NewsModuleActivity));
								newsModuleActivity.SetFlags(ActivityFlags.ClearTop);
								newsModuleActivity.PutExtra("moduleId", Id);
								this.StartActivity(newsModuleActivity);
								break;
							}
						case Consts.JSON_TAG_EVENTS:
							{
								Intent eventsModuleActivity = new Intent(this, typeof(EventsModuleActivity));
								eventsModuleActivity.SetFlags(ActivityFlags.ClearTop);
								eventsModuleActivity.PutExtra("moduleId", Id);
								this.StartActivity(eventsModuleActivity);
								break;
							}
						case Consts.JSON_TAG_PHOTOS:
							{
								Intent photoGaleryModuleActivity = new Intent(this, typeof(PhotoGaleryModuleActivity));
								photoGaleryModuleActivity.SetFlags(ActivityFlags.ClearTop);
								photoGaleryModuleActivity.PutExtra("moduleId", Id);
								this.StartActivity(photoGaleryModuleActivity);
								break;
							}
						case Consts.JSON_TAG_REQUEST_REPORT:
							{
								Intent reportRequestModuleActivity = new Intent(this, typeof(RequestModuleActivity));
								reportRequestModuleActivity.SetFlags(ActivityFlags.ClearTop);
								reportRequestModuleActivity.PutExtra("moduleId", Id);
								this.StartActivity(reportRequestModuleActivity);
								break;
							}
					}
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Opens the module screen for a tapped bottom tab, mirroring the dispatch in
		/// OnMenuListViewClick, with the tab's own type and id captured when the bar was built.
		/// </summary>
		private void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
		{
			try
			{
				// A non-numeric id makes Convert.ToInt32 throw; the exception is logged and no
				// screen opens. A null id converts to 0.
				int Id = Convert.ToInt32(id);

				switch (type)
				{
					case Consts.JSON_TAG_CONTACT:
						{
							Intent contactModuleActivity = new Intent(this, typeof(ContactModuleActivity));
							contactModuleActivity.SetFlags(ActivityFlags.ClearTop);
							contactModuleActivity.PutExtra("moduleId", Id);
							this.StartActivity(contactModuleActivity);
							break;
						}
					case Consts.JSON_TAG_PAGE:
						{
							Intent pageModuleActivity = new Intent(this, typeof(PageModuleActivity));
							pageModuleActivity.SetFlags(ActivityFlags.ClearTop);
							pageModuleActivity.PutExtra("moduleId", Id);
							this.StartActivity(pageModuleActivity);
							break;
						}
					case Consts.JSON_TAG_NEWS:
						{
							Intent newsModuleActivity = new Intent(this, typeof(NewsModuleActivity));
							newsModuleActivity.SetFlags(ActivityFlags.ClearTop);
							newsModuleActivity.PutExtra("moduleId", Id);
							this.StartActivity(newsModuleActivity);
							break;
						}
					case Consts.JSON_TAG_SIMPLE_CATALOG:
						{
							Intent simpleCatalogModuleActivity = new Intent(this, typeof(CatalogCategoryListActivity));
							simpleCatalogModuleActivity.SetFlags(ActivityFlags.ClearTop);
							simpleCatalogModuleActivity.PutExtra("moduleId", Id);
							this.StartActivity(simpleCatalogModuleActivity);
							break;
						}
					case Consts.JSON_TAG_ORDER_CATALOG:
						{
							Intent orderCatalogModuleActivity;
							if (Utils.getNumberofOrders())
							{
								orderCatalogModuleActivity = new Intent(this, typeof(MyBasketHistoryActivity));
							}
							else
							{
								orderCatalogModuleActivity = new Intent(this, typeof(OrderCatalogModuleActivity));
							}
							orderCatalogModuleActivity.SetFlags(ActivityFlags.ClearTop);
							orderCatalogModuleActivity.PutExtra("moduleId", Id);
							this.StartActivity(orderCatalogModuleActivity);
							break;
						}
					case Consts.JSON_TAG_EVENTS:
						{
							Intent eventsModuleActivity = new Intent(this, typeof(EventsModuleActivity));
							eventsModuleActivity.SetFlags(ActivityFlags.ClearTop);
							eventsModuleActivity.PutExtra("moduleId", Id);
							this.StartActivity(eventsModuleActivity);
							break;
						}
					case Consts.JSON_TAG_PHOTOS:
						{
							Intent photoGaleryModuleActivity = new Intent(this, typeof(PhotoGaleryModuleActivity));
							photoGaleryModuleActivity.SetFlags(ActivityFlags.ClearTop);
							photoGaleryModuleActivity.PutExtra("moduleId", Id);
							this.StartActivity(photoGaleryModuleActivity);
							break;
						}
					case Consts.JSON_TAG_REQUEST_REPORT:
						{
							Intent reportRequestModuleActivity = new Intent(this, typeof(RequestModuleActivity));
							reportRequestModuleActivity.SetFlags(ActivityFlags.ClearTop);
							reportRequestModuleActivity.PutExtra("moduleId", Id);
							this.StartActivity(reportRequestModuleActivity);
							break;
						}
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Tints the basket button's background while pressed, clears the tint on Cancel or Up, and
		/// on Up opens the basket for a result. The launch passes the current moduleId and
		/// catalogId, fromNotification false and orderId "-1". The button's background must be
		/// non-null for the tint calls.
		/// </summary>
		private void OnMyBasketTouch(object sender, View.TouchEventArgs e)
		{
			try
			{
				LinearLayout myBasket = (LinearLayout)sender;
				if (e.Event.Action == MotionEventActions.Down)
				{
					myBasket.Background.SetColorFilter(this.Resources.GetColor(Resource.Color.mybasket_click_color), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					myBasket.Background.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					myBasket.Background.ClearColorFilter();

					Intent myBasketModuleActivity = new Intent(this, typeof(MyBasketModuleActivity));
					myBasketModuleActivity.SetFlags(ActivityFlags.ClearTop);

					myBasketModuleActivity.PutExtra("moduleId", moduleId);
					myBasketModuleActivity.PutExtra("catalogId", catalogId);
					myBasketModuleActivity.PutExtra("fromNotification", false);
					myBasketModuleActivity.PutExtra("orderId", "-1");

					// The result arrives in OnActivityResult under BASKET_RESULT_CODE.
					this.StartActivityForResult(myBasketModuleActivity, BASKET_RESULT_CODE);
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// When the basket screen reports contentHasChanged, the existing adapter is assigned to
		/// the pager again, which makes the pager rebuild its pages. If the basket returns no data
		/// intent, reading the flag throws and the exception is logged.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
            base.OnActivityResult(requestCode, resultCode, data);
			try
			{
				if (requestCode == BASKET_RESULT_CODE)
				{
					bool contentHasChanged = data.GetBooleanExtra("contentHasChanged", false);
					if (contentHasChanged)
					{
						catalogModuleSubcategoryviewpager.Adapter = nmAdapter;
					}
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// When the current intent came from a notification, posts the time it was read to the
		/// notification endpoint on a pool thread. This happens on every resume while the intent
		/// still carries fromNotification, including after OnNewIntent replaced it.
		/// </summary>
		protected override void OnResume()
        {
            base.OnResume();

			try
			{
				bool fromNotification = this.Intent.GetBooleanExtra("fromNotification", false);
				if (fromNotification)
				{
					string notificationServerId = this.Intent.GetStringExtra("notificationId");
					// The timestamp is taken on the UI thread before queueing. It uses the
					// device's local time and the fixed pattern "yyyy-MM-dd HH:mm:ss" with the
					// invariant culture, so the text does not depend on the device's locale.
					string dateReadMessage = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

					ThreadPool.QueueUserWorkItem(state =>
					{
						try
						{
					// The notification id is appended directly to the endpoint URL.
					HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(Consts.API_POST_NOTIFICATION_URL + notificationServerId);
					httpWebRequest.ContentType = "application/json";
					httpWebRequest.Method = "POST";
					using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
					{
						// The body is a one-field JSON object built by concatenation; the
						// formatted timestamp contains no quotes or backslashes, so the text stays
						// valid JSON.
						string json = "{\"dateRead\":\"" + dateReadMessage + "\"}";

						streamWriter.Write(json);
						streamWriter.Flush();
						streamWriter.Close();

						// The response is read only after the request body has been written and
						// the stream closed. A success field, if present, is logged; errors on
						// this thread are written to the device log.
						var res = (HttpWebResponse)httpWebRequest.GetResponse();
						using (var streamReader = new StreamReader(res.GetResponseStream()))
						{
							var result = streamReader.ReadToEnd();
							JObject pushObject = JObject.Parse(result);
							if (pushObject != null && pushObject[Consts.JSON_TAG_SUCCESS] != null)
							{
								Log.Info("PushSharp-GCM", pushObject[Consts.JSON_TAG_SUCCESS].ToString());
							}
						}
					}
						}
						catch (Exception ex)
						{
							Utils.writeToDeviceLog(ex);
						}
					});
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}



		/// <summary>
		/// Slides the share panel 400 pixels to the right over 500 ms. The panel is hidden and the
		/// open control shown at once, in the same call that starts the animation, and linearShare
		/// stays disabled until OnAniamtionEnd runs.
		/// </summary>
		private void OnEndShareClick(object sender, View.TouchEventArgs e)
		{
			TranslateAnimation animation = new TranslateAnimation(0, 400f, 0f, 0f);
			animation.Duration = 500;
			animation.AnimationEnd += OnAniamtionEnd;
			lyShare.StartAnimation(animation);
			linearShare.Enabled = false;
			lyShare.Visibility = ViewStates.Gone;
			linearShare.Visibility = ViewStates.Visible;
		}
		/// <summary>
		/// Shows the share panel and slides it in from 400 pixels to the right over 500 ms, while
		/// hiding the open control. linearShare is disabled until the animation ends, so it cannot
		/// restart the animation midway.
		/// </summary>
		private void OnShareClick(object sender, View.TouchEventArgs e)
		{
			lyShare.Visibility = ViewStates.Visible;
			TranslateAnimation animation = new TranslateAnimation(400f, 0f, 0f, 0f);
			animation.Duration = 500;
			lyShare.StartAnimation(animation);
			linearShare.Enabled = false;
			animation.AnimationEnd += OnAniamtionEnd;
			linearShare.Visibility = ViewStates.Gone;

		}

		/// <summary>
		/// Re-enables the share opener once either share animation has finished.
		/// </summary>
		private void OnAniamtionEnd(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
		{
			linearShare.Enabled = true;
		}

		/// <summary>
		/// Called by the pager adapter. Only the first image id reported for a position is kept,
		/// and later reports for that position are ignored until OnNewIntent clears the map.
		/// </summary>
		private void SetImageid(int nr, string imageid)
		{
			if (!(shareImageList.ContainsKey(nr)))
			{
				shareImageList.Add(nr, imageid);
			}
		}

		/// <summary>
		/// Shares the image for the page currently shown, built as
		/// ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + the stored file name, under the "facebook"
		/// key. Nothing happens if the adapter has not reported an id for that page yet.
		/// </summary>
		private void OnFacebookClick(object sender, EventArgs e)
		{
			foreach (KeyValuePair<int, string> pair in shareImageList)
			{
				if (pair.Key == catalogModuleSubcategoryviewpager.CurrentItem)
				{
					Utils.shareImage("facebook", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + pair.Value, this);
				}
			}
		}

		/// <summary>
		/// Same lookup as OnFacebookClick, shared under the "plus" key.
		/// </summary>
		private void OnGoogleClick(object sender, EventArgs e)
		{
			Console.WriteLine("Google");
			foreach (KeyValuePair<int, string> pair in shareImageList)
			{
				if (pair.Key == catalogModuleSubcategoryviewpager.CurrentItem)
				{
					Utils.shareImage("plus", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + pair.Value, this);
				}
			}
		}

		/// <summary>
		/// Same lookup as OnFacebookClick, shared under the "linkedin" key.
		/// </summary>
		private void OnLinkInClick(object sender, EventArgs e)
		{

			foreach (KeyValuePair<int, string> pair in shareImageList)
			{
				if (pair.Key == catalogModuleSubcategoryviewpager.CurrentItem)
				{
					Utils.shareImage("linkedin", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + pair.Value, this);
				}
			}
		}

		/// <summary>
		/// Same lookup as OnFacebookClick, shared under the "twitter" key.
		/// </summary>
		private void OnTwitClick(object sender, EventArgs e)
		{
			foreach (KeyValuePair<int, string> pair in shareImageList)
			{
				if (pair.Key == catalogModuleSubcategoryviewpager.CurrentItem)
				{
					Utils.shareImage("twitter", Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + pair.Value, this);
				}
			}
		}

		protected override void OnPause()
		{
			base.OnPause();

			try
			{
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Forces a collection each time the screen is no longer visible.
		/// </summary>
		protected override void OnStop()
		{
			base.OnStop();

			GC.Collect();
		}

		/// <summary>
		/// Detaches drawables and child views under the root layout so the released views do not
		/// keep references to this activity, then forces a collection.
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();

			try
			{
				if (catalogModuleSubcategorybg != null)
				{
					unbindDrawables(catalogModuleSubcategorybg);
				}
                
				GC.Collect();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Recursively clears each background's callback, so the drawable no longer points back to
		/// its view. For every child of a ViewGroup it recurses first and then disposes the child's
		/// managed wrapper, and finally removes all children. AdapterView subclasses throw
		/// UnsupportedOperationException from RemoveAllViews; that exception is swallowed so the
		/// walk can continue.
		/// </summary>
		private void unbindDrawables(View rootView)
		{
			try
			{
				if (rootView.Background != null)
				{
					rootView.Background.SetCallback(null);
				}

				if (rootView is ViewGroup)
				{
					for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++)
					{
						unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
						((ViewGroup)rootView).GetChildAt(i).Dispose();
					}
					try
					{
						((ViewGroup)rootView).RemoveAllViews();

					}
					catch (Java.Lang.UnsupportedOperationException)
					{

					}
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Slides the popup content 400 pixels to the right over 500 ms. It then closes the popup
		/// from two places: the animation's end handler, and a background thread that sleeps 500 ms
		/// before dismissing on the UI thread.
		/// </summary>
		private void OnMenuSliderImgClick(object sender, EventArgs e)
		{
			Thread thread = new Thread(new ThreadStart(TimeoutBeforeFinish));
			TranslateAnimation animation = new TranslateAnimation(0f, 400f, 0f, 0f);
			animation.Duration = 500;
			view.StartAnimation(animation);
			animation.AnimationEnd += OnAniamtionEndSlider;
			thread.Start();
		}

		/// <summary>
		/// Closes the most recently created popup once the slide-out animation ends.
		/// </summary>
		private void OnAniamtionEndSlider(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
		{
			popupWindow.Dismiss();
		}

		/// <summary>
		/// Builds and shows the PIN dialog used to open the content loader. It has a PIN field, a
		/// client name field, and a list of saved clients that can be picked or deleted. Labels and
		/// messages are set only for Italian and English; in any other language the layout's own
		/// text remains and the validation messages are empty. Saving requires a non-empty name, an
		/// internet connection, and a PIN of length 4 that Utils.checkPin accepts. It stores the
		/// client if new and opens the loader with the name and the client's list index.
		/// </summary>
		private void ShowPinPopUp()
		{
			try
			{
				LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
				View popUpView;
				TextView text, btnCan, listClient;
				Button btnSave, btnCancelPin;
				popUpView = layoutInflater.Inflate(Resource.Layout.PinPopUpView, null, false);

				text = popUpView.FindViewById<TextView>(Resource.Id.textView);
				listClient = popUpView.FindViewById<TextView>(Resource.Id.listClientText);
				btnCan = popUpView.FindViewById<TextView>(Resource.Id.textView4);
				pin = popUpView.FindViewById<EditText>(Resource.Id.editTextPin);
				nameClient = popUpView.FindViewById<EditText>(Resource.Id.nameClient);
				btnSave = popUpView.FindViewById<Button>(Resource.Id.btnOk);
				btnCancelPin = popUpView.FindViewById<Button>(Resource.Id.btnCancel);
				ListView listClients = popUpView.FindViewById<ListView>(Resource.Id.listView);

				pin.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				nameClient.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				btnSave.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				btnCancelPin.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				text.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				listClient.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				btnCan.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);

				string btnCancel = string.Empty;
				string messagedelete = string.Empty;
				string messagePIN = string.Empty;
				string messageClient = string.Empty;
				string messageWrongPIN = string.Empty;
				string messageInternet = string.Empty;

				if (Utils.selectedLanguage == Consts.languageIt)
				{
					text.Text = "Si prega di inserire il PIN:";
					btnCan.Text = "Nome del cliente:";
					listClient.Text = "Elenco clienti:";
					btnCancel = "Esci";
					messagedelete = "Vuoi eliminare il record?";
					messagePIN = "Inserire PIN!";
					messageClient = "Inserire il nome del cliente!";
					messageWrongPIN = "PIN sbagliato";
					messageInternet = "Nessuna connessione Internet!";
				}
				else if (Utils.selectedLanguage == Consts.languageEn)
				{
					text.Text = "Please insert Pin number:";
					btnCan.Text = "Client name:";
					listClient.Text = "List of Clients:";
					btnCancel = "Cancel";
					messagedelete = "Do you want to delete the record?";
					messagePIN = "Insert PIN!";
					messageClient = "Insert client name!";
					messageWrongPIN = "Wrong PIN";
					messageInternet = "No Internet Connection!";
				}

				btnCancelPin.Text = btnCancel;

				// Built as a transparent, borderless dialog that touches outside do not close, so
				// it closes only through its buttons or the flows below.
				AlertDialog popupWindowPin = new AlertDialog.Builder(this).Create();
				popupWindowPin.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				popupWindowPin.SetCanceledOnTouchOutside(false);

				popupWindowPin.SetView(popUpView, 0, 0, 0, 0);

				// Reloads the saved clients each time the dialog opens; a null result becomes an
				// empty list, so the adapter and Single calls below never see null.
				Utils.clients = Utils.LoadClientModules4Loader();
				if (Utils.clients == null)
				{
					Utils.clients = new List<ClientModules>();
				}

				PopupListAdapter adapterList = new PopupListAdapter(this, Utils.clients);
				listClients.Adapter = adapterList;
				listClients.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) => OnListItemClick(sender, e, nameClient);
				// A long press asks for confirmation and then removes that client by position,
				// saves the list and rebinds a fresh adapter so the rows match the new list.
				listClients.ItemLongClick += (object sender, AdapterView.ItemLongClickEventArgs e) =>
				{
					listClients.InvalidateViews();
					AlertDialog alertDialog = new AlertDialog.Builder(this).Create();
					alertDialog.SetMessage(messagedelete);
					alertDialog.SetButton("OK", (sender1, e1) =>
					{
						Utils.clients.RemoveAt(e.Position);
						Utils.SaveClientModules4Loader(this);
						adapterList = new PopupListAdapter(this, Utils.clients);
						listClients.Adapter = adapterList;
					});
					alertDialog.SetButton2(btnCancel, (sender1, e1) =>
					{
						alertDialog.Dismiss();
					});
					alertDialog.Show();

				};

				btnSave.Click += (sender3, e3) =>
				{
					// The PIN check is a separate if, so an empty PIN with a filled name still
					// goes on to the internet and PIN checks. For example, an empty PIN and a
					// typed name pass the name check, fail the length-4 test and show the
					// wrong-PIN hint.
					if (pin.Text == string.Empty)
					{
						pin.Hint = messagePIN;
						pin.SetHintTextColor(Color.ParseColor("#fffe0000"));
					}
					if (nameClient.Text == string.Empty)
					{
						nameClient.Hint = messageClient;
						nameClient.SetHintTextColor(Color.ParseColor("#fffe0000"));
					}
					else if (Utils.testForInternet())
					{
						// checkPin runs before the length test, so it is called even for PINs that
						// are not four characters long.
						if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4)
						{

							string clientName = nameClient.Text.ToString();

							try
							{
								// Single throws when no saved client matches the name ignoring
								// case, and the catch then adds the new name. If several saved
								// clients already match, the catch also adds one, and the Single
								// below then throws; that exception is logged by the outer catch.
								var cd = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
							}
							catch
							{
								ClientModules clientModulesObject = new ClientModules();
								clientModulesObject.Clientname = clientName;
								Utils.clients.Add(clientModulesObject);
							}

							// The list is saved before the lookup, so a newly typed client is
							// stored even if the loader is never reached.
							Utils.SaveClientModules4Loader(this);
							ClientModules client = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
							// The client's position in Utils.clients is what the loader receives
							// as ClientIndex.
							int clientIndex = Utils.clients.IndexOf(client);

							Intent contentLoaderActivity = new Intent(this, typeof(ContentLoaderActivity));
							contentLoaderActivity.SetFlags(ActivityFlags.ClearTop);
							contentLoaderActivity.PutExtra("nameClient", clientName);
							contentLoaderActivity.PutExtra("ClientIndex", clientIndex);
							this.StartActivity(contentLoaderActivity);
							popupWindowPin.Dismiss();

						}
						else
						{
							pin.Text = string.Empty;
							pin.Hint = messageWrongPIN;
							pin.SetHintTextColor(Color.ParseColor("#fffe0000"));
						}
					}
					else
					{
						// Without a connection the dialog closes and an error is shown; the typed
						// text is lost.
						popupWindowPin.Dismiss();
						Utils.displayError(messageInternet, this);
					}
				};

				// Every close path, whether save, cancel or no connection, runs through here, so
				// showPopUpContent is false whenever the dialog is gone.
				popupWindowPin.DismissEvent += (sender1, e1) =>
				{
					showPopUpContent = false;
				};

				btnCancelPin.Click += (sender4, e4) =>
				{
					popupWindowPin.Dismiss();
				};

				popupWindowPin.Show();
				// Set only after Show succeeds, so a failure while building the dialog leaves the
				// flag false.
				showPopUpContent = true;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Copies the tapped saved client's name into the name field; the position indexes
		/// Utils.clients, which the list adapter was built from.
		/// </summary>
		private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
		{
			txtNameClient.Text = Utils.clients[e.Position].Clientname;
		}

		void Animation.IAnimationListener.OnAnimationEnd(Animation animation)
		{

		}

		void Animation.IAnimationListener.OnAnimationRepeat(Animation animation)
		{

		}

		/// <summary>
		/// Runs for animations that register this activity as their listener, as the one created in
		/// OnTopBarMenuBtnTouch does, and starts that animation on the popup content view.
		/// </summary>
		void Animation.IAnimationListener.OnAnimationStart(Animation animation)
		{
			view.StartAnimation(animation);
		}

		/// <summary>
		/// Runs on the thread started by OnMenuSliderImgClick. Its 500 ms sleep matches the
		/// slide-out duration, and it then dismisses the popup on the UI thread, since popup
		/// windows are touched only from that thread.
		/// </summary>
		private void TimeoutBeforeFinish()
		{
			try
			{
				Thread.Sleep(500);
				RunOnUiThread(() =>
				{
					popupWindow.Dismiss();
					Console.WriteLine("DISMIS");
				});
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
	}
}

/*
 * Shows the categories of one catalog module from the app's loaded JSON. It also surrounds that
 * list with navigation to the other modules. The "moduleId" extra selects the client_modules
 * entry, and its categories, in the chosen language, fill the list. Tapping a category opens
 * CatalogModuleActivity with the row index. The main_menu entries become up to five bottom tabs.
 * The remaining entries, plus invite, settings and, for sales agents, content, form a slide-out
 * popup menu behind the top-bar button. Navigation uses ReorderToFront, so a running instance may
 * receive OnNewIntent instead of OnCreate, and that method rebuilds the title, list and tabs. The
 * content item opens a PIN dialog whose open state and typed text are saved in OnSaveInstanceState
 * and restored by OnCreate after recreation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using ScreenOrientation = Android.Content.PM.ScreenOrientation;
using Android.Content.Res;
using Java.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Globalization;
using System.Net;
using System.IO;

namespace TalraFen
{
	/// <summary>
	/// Activity for one catalog module's category list. It also implements
	/// Animation.IAnimationListener so it can be set as the listener on the popup's slide
	/// animation.
	/// </summary>
	[Activity (Label = "CatalogCategoryListActivity")]			
	public class CatalogCategoryListActivity : BaseActivity, Animation.IAnimationListener
	{
		/// <summary>
		/// The client_modules entry whose id matched moduleId in the last lookup. It stays null
		/// when OnCreate finds no match, and the title then remains "No data".
		/// </summary>
		private JToken currentPageModuleJToken;
		/// <summary>
		/// The categories token for the language in use. The category click handler treats list
		/// positions as indexes into it, and it is null when the module has no categories for that
		/// language.
		/// </summary>
		private JToken categoriesArrayJToken;
		private RelativeLayout topBarLayout;
		private LinearLayout bgLayout;
		private TextView txtTitle;
		private LinearLayout bottomBar;
		/// <summary>
		/// A new PopupWindow is created on every release of the top-bar button. It is closed by a
		/// menu item click, by the slide-out animation end and by TimeoutBeforeFinish.
		/// </summary>
		private PopupWindow popupWindow;
		/// <summary>
		/// Inflated once in OnCreate and reused as the content of every popup, which is why it must
		/// be detached from its previous parent before each show.
		/// </summary>
		private View popupView;
		private ListView menuListView;
		private ListView categoriesListView;
		private CatalogCategoryAdapter categoriesListAdapter;
		private int moduleId;
		/// <summary>
		/// Rows of the slide-out menu, in the same order as menuListView positions.
		/// OnMenuListViewClick indexes this list with the clicked position.
		/// </summary>
		private List <TopMenuListInfo> itemsTop; 
		private ImageView sliderImgMenu;
		/// <summary>
		/// Content view of the popup last shown. The slide-out animation and OnAnimationStart run
		/// on it, so it is null until the menu has been opened once.
		/// </summary>
		private View view;
		private LinearLayout layoutDivider;
		private static Dictionary<string, int> ajx;
		private static Dictionary<string, int> ajy;
		/// <summary>
		/// Assigned only by ShowPinPopUp. OnSaveInstanceState reads it just while the PIN dialog
		/// flag is set.
		/// </summary>
		private EditText pin;
		private EditText nameClient;
		/// <summary>
		/// True from the moment the PIN dialog is shown until its DismissEvent fires.
		/// OnSaveInstanceState stores it so that a recreated activity can reopen the dialog.
		/// </summary>
		private bool showPopUpContent = false;

		/// <summary>
		/// Builds the whole screen in one pass, in this order: module lookup, title and category
		/// list, bottom tabs, slide-out menu, then the optional PIN dialog restore. Any exception
		/// lands in the outer catch and is logged, leaving whatever was built before it in place.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			try {
				// Create your application here
				Utils.loadApplicationData ();

				SetContentView (Resource.Layout.CatalogCategoryListActivityLayout);

				// If the extra is missing, moduleId defaults to 1.
				moduleId = Intent.GetIntExtra ("moduleId", 1);

				// Linear search over client_modules in which the first entry with a matching id
				// wins. With no match, currentPageModuleJToken stays null and the screen shows
				// only "No data".
				foreach (JToken jTok in Utils.jsonObject["client_modules"]) {
					// search module by id
					Console.WriteLine (jTok ["id"]);
					// Ids are compared as strings, so a JSON number 7 and a JSON string "7" both
					// match a moduleId of 7.
					if (jTok ["id"].ToString ().Equals (moduleId.ToString ()))
					{
						currentPageModuleJToken = jTok;
						break;
					}
				}

				bgLayout = FindViewById<LinearLayout> (Resource.Id.bgLayout);

				txtTitle = FindViewById<TextView> (Resource.Id.txtTitle);
				ImageView menuButtLoader = FindViewById<ImageView> (Resource.Id.backbutton);
				topBarLayout = FindViewById<RelativeLayout> (Resource.Id.topBar);
				categoriesListView = FindViewById<ListView> (Resource.Id.listView);
				layoutDivider = FindViewById<LinearLayout> (Resource.Id.layoutDivider);
				bottomBar = FindViewById<LinearLayout> (Resource.Id.bottomBar);
				// Animation    
				Animation animSlideRight = AnimationUtils.LoadAnimation (this, Resource.Animation.anim_slide_Right);
				// The slide-in animation is both attached to and started on the root layout, so
				// the page enters from the side each time it is built.
				bgLayout.Animation = animSlideRight;
				bgLayout.StartAnimation (animSlideRight);

				txtTitle.SetTypeface (TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);
				// A Touch handler rather than a Click handler is used, because
				// OnTopBarMenuBtnTouch needs the Down, Cancel and Up phases to tint the button and
				// open the menu.
				menuButtLoader.Touch += new EventHandler<View.TouchEventArgs> (OnTopBarMenuBtnTouch);

				// Placeholder text that remains whenever the module, its fields_content or a
				// usable language is missing.
				txtTitle.SetText ("No data", TextView.BufferType.Normal);
				if (this.currentPageModuleJToken != null && this.currentPageModuleJToken["fields_content"] != null)
				{
					string usedLanguage = string.Empty;
					// The language the module's fields_content actually offers. It is used only
					// when the user has not selected a language.
					string available_lg = Utils.getAvailableLanguage(currentPageModuleJToken["fields_content"]);
					// A user-selected language takes priority. For example, if selectedLanguage is
					// "" and available_lg is "en", the code uses "en"; if selectedLanguage is
					// "it", it uses "it" even when the module offers only "en".
					if (Utils.selectedLanguage != string.Empty)
					{
						usedLanguage = Utils.selectedLanguage;
					}
					else
					{
						usedLanguage = available_lg;
					}
					try
					{
						// Both strings must be non-empty. If available_lg is empty, nothing is
						// read even when a language was selected, so the title stays "No data".
						if (available_lg != string.Empty && usedLanguage != string.Empty)
						{
							// If the chosen language key or its title is absent, the indexer
							// yields null and ToString throws. The inner catch logs this, keeps
							// "No data" and still lets the tabs and menu below be built.
							string titleMenu = this.currentPageModuleJToken["fields_content"][usedLanguage]["title"].ToString();

							txtTitle.SetText(titleMenu, TextView.BufferType.Normal);

							// Missing categories give null here, so no adapter is set and the list
							// stays empty.
							categoriesArrayJToken = currentPageModuleJToken["fields_content"][usedLanguage]["categories"];

							if (categoriesArrayJToken != null)
							{
								List<EventsListItem> items = new List<EventsListItem>();
								// Each entry's fields are read from category.First, its first
								// child token, and not from the entry itself.
								foreach (JToken category in categoriesArrayJToken)
								{
									if (category != null)
									{
										EventsListItem inf = new EventsListItem();
										// A missing name becomes an empty heading instead of
										// skipping the row, so row positions keep matching
										// category positions.
										inf.Heading = category.First["name"] != null ? category.First["name"].ToString() : string.Empty;
										inf.ImageName = string.Empty;
										// HasValues is false for a JSON null, a plain string or an
										// empty object under "image". In all three cases, and when
										// "name" is absent, ImageName stays empty.
										if (category.First["image"] != null && category.First["image"].HasValues &&
											category.First["image"] != null && category.First["image"]["name"] != null)
										{
											inf.ImageName = category.First["image"]["name"].ToString();
										}
										items.Add(inf);
									}
								}
								// The adapter receives the rows in category order.
								// OnEventsListViewItemClick relies on this when it passes the row
								// position on as the category index.
								categoriesListAdapter = new CatalogCategoryAdapter(this, items);
								categoriesListView.Adapter = categoriesListAdapter;
							}
						}
					}
					catch (Exception e)
					{
						Utils.writeToDeviceLog(e);
					}
				}

				// Count is the adapter's item count and is 0 when no adapter was set. An empty
				// list therefore also hides the divider.
				if (categoriesListView.Count < 1)
				{
					layoutDivider.Visibility = ViewStates.Gone;
				}

				// The handler is attached even when the list is empty, because OnNewIntent may
				// later fill the same ListView.
				categoriesListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnEventsListViewItemClick);

				int buttonCount = 0;
				// Collects every main_menu entry except home-page, in menu order. The first five
				// of them are trimmed off below, because they become tabs.
				itemsTop = new List<TopMenuListInfo>();
				if (Utils.jsonObject["main_menu"] != null)
				{
				foreach (JToken jsonMainMenuTok in Utils.jsonObject["main_menu"])
				{
					TopMenuListInfo inf = new TopMenuListInfo();
					// Name, type and id are kept as strings. OnMenuListViewClick parses the id and
					// switches on the type.
					inf.Name = jsonMainMenuTok["name"].ToString();
					inf.Type = jsonMainMenuTok["type"].ToString();
					inf.Id = jsonMainMenuTok["id"].ToString();

					if (!inf.Type.Equals("home-page")) itemsTop.Add (inf);
				}
				}

				// One pass per main_menu entry. An entry gets a tab only if its type is one of the
				// seven handled below and buttonCount is still 5 or less after this entry is
				// counted.
				foreach (JToken jTok in Utils.jsonObject["main_menu"]) {
					Console.WriteLine (jTok ["id"]);
					Console.WriteLine (jTok ["type"]);
					Console.WriteLine (jTok ["name"]);

					// Each tab is a vertical LinearLayout with weight 1, so all added tabs share
					// the bar's width equally.
					LinearLayout bottomBarIcon = new LinearLayout (this);
					bottomBarIcon.Orientation = Orientation.Vertical;
					LinearLayout.LayoutParams LayoutparamsCorners = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);
					bottomBarIcon.LayoutParameters = LayoutparamsCorners;
					ImageView iconImg = new ImageView (this);
					TextView iconTextLabel = new TextView (this);
					LinearLayout.LayoutParams LayoutparamsCorners2 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);
					// Inside a tab, the icon has weight 1 and the label has weight 2 along the
					// vertical axis, which gives the label two thirds of the space left over by
					// their own sizes.
					LinearLayout.LayoutParams LayoutparamsCorners3 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2f);
					iconImg.SetAdjustViewBounds (true);
					LayoutparamsCorners2.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
					iconImg.LayoutParameters = LayoutparamsCorners2;
					iconTextLabel.LayoutParameters = LayoutparamsCorners3;
					// Utils.fromDpToPx converts 12 dp to pixels here, and the size is then set in
					// pixel units so it is not scaled a second time.
					iconTextLabel.SetTextSize(Android.Util.ComplexUnitType.Px, (float)Utils.fromDpToPx(12));
					iconTextLabel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
					iconTextLabel.Gravity = GravityFlags.CenterHorizontal;
					// home-page entries are not counted and match no branch below, so they never
					// get a tab. Every other type is counted, even one with no branch. For
					// example, with home-page, page, news, contact, events, photos and
					// simple-catalog, the counts run 0, 1, 2, 3, 4, 5, 6, so simple-catalog fails
					// the buttonCount <= 5 test.
					if (!jTok["type"].ToString().Equals("home-page")) buttonCount++;
					bottomBarIcon.SetBackgroundResource (Resource.Drawable.home_bottom_border);

					//menu type
						if (jTok["type"].ToString().Equals("page") && buttonCount <= 5) {
						if (jTok["id"].ToString().Equals(moduleId.ToString()))
						{
							// page
							// selected
							bottomBarIcon.Selected = true;
							iconImg.SetImageResource (Resource.Drawable.page_icon_sel);
							iconTextLabel.Text = jTok ["name"].ToString ();
							iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
							bottomBarIcon.AddView (iconImg);
							bottomBarIcon.AddView (iconTextLabel);

							// Type and id are copied into locals declared inside the branch, so
							// each tab's click lambda keeps the values of its own entry.
							string menuType = jTok["type"].ToString();
							string menuid = jTok["id"].ToString();
							// OnBottomBarTouch receives the tab's type and id and picks the target
							// activity from them.
							bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView (bottomBarIcon);
						}
						else
						{
							// page
							// unselected
							iconImg.SetImageResource (Resource.Drawable.home_page_icon);
							iconTextLabel.Text = jTok ["name"].ToString ();
							iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
							bottomBarIcon.AddView (iconImg);
							bottomBarIcon.AddView (iconTextLabel);

							string menuType = jTok["type"].ToString();
							string menuid = jTok["id"].ToString();
							bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView (bottomBarIcon);
						}
					} else if (jTok ["type"].ToString ().Equals ("contact") && buttonCount <= 5) {
						if (jTok ["id"].ToString ().Equals (moduleId.ToString ())) {
							// contact
							// selected
							bottomBarIcon.Selected = true;
							iconImg.SetImageResource (Resource.Drawable.contact_icon_sel);
							iconTextLabel.Text = jTok ["name"].ToString ();
							iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
							bottomBarIcon.AddView (iconImg);
							bottomBarIcon.AddView (iconTextLabel);

							string menuType = jTok["type"].ToString();
							string menuid = jTok["id"].ToString();
							bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView (bottomBarIcon);
						} else {
							// unselected
							iconImg.SetImageResource (Resource.Drawable.home_contact_icon);
							iconTextLabel.Text = jTok ["name"].ToString ();
							iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
							bottomBarIcon.AddView (iconImg);
							bottomBarIcon.AddView (iconTextLabel);

							string menuType = jTok["type"].ToString();
							string menuid = jTok["id"].ToString();
							bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView (bottomBarIcon);
						}
					} else if (jTok ["type"].ToString ().Equals ("news") && buttonCount <= 5) {
						if (jTok ["id"].ToString().Equals (moduleId.ToString ())) {
							// news
							// selected
							bottomBarIcon.Selected = true;
							iconImg.SetImageResource (Resource.Drawable.news_icon_sel);
							iconTextLabel.Text = jTok ["name"].ToString ();
							iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
							bottomBarIcon.AddView (iconImg);
							bottomBarIcon.AddView (iconTextLabel);

							string menuType = jTok["type"].ToString();
							string menuid = jTok["id"].ToString();
							bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView (bottomBarIcon);
						} else {
							// news
							// unselected
							iconImg.SetImageResource (Resource.Drawable.home_news_icon);
							iconTextLabel.Text = jTok ["name"].ToString ();
							iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
							bottomBarIcon.AddView (iconImg);
							bottomBarIcon.AddView (iconTextLabel);

							string menuType = jTok["type"].ToString();
							string menuid = jTok["id"].ToString();
							bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView (bottomBarIcon);
						}
					} else if (jTok ["type"].ToString ().Equals ("events") && buttonCount <= 5) {
						if (jTok ["id"].ToString ().Equals (moduleId.ToString ())) {
						// events
						// selected
						bottomBarIcon.Selected = true;
						iconImg.SetImageResource (Resource.Drawable.event_icon_sel);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					} else {
						// events
						// unselected
						iconImg.SetImageResource (Resource.Drawable.home_event_icon);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					}
				} else if (jTok ["type"].ToString ().Equals ("simple-catalog") && buttonCount <= 5) {
					if (jTok ["id"].ToString ().Equals (moduleId.ToString ())) {
					// simple-catalog
					// selected
					bottomBarIcon.Selected = true;
					iconImg.SetImageResource (Resource.Drawable.catalog_icon_sel);
					iconTextLabel.Text = jTok ["name"].ToString ();
					iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
					bottomBarIcon.AddView (iconImg);
					bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					} else {
					// simple-catalog
						// unselected
						iconImg.SetImageResource (Resource.Drawable.home_catalog_icon);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					}
				} else if (jTok ["type"].ToString ().Equals ("photos") && buttonCount <= 5) {
						if (jTok ["id"].ToString ().Equals (moduleId.ToString ())) {
						// photos
						// selected
						bottomBarIcon.Selected = true;
						iconImg.SetImageResource (Resource.Drawable.gallery_icon_sel);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					} else {
						// photos
						// unselected
						iconImg.SetImageResource (Resource.Drawable.home_gallery_icon);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					}
				} else if (jTok ["type"].ToString ().Equals ("order-catalog") && buttonCount <= 5) {
						if (jTok ["id"].ToString ().Equals (moduleId.ToString ())) {
						// order-catalog
						// selected
						bottomBarIcon.Selected = true;
						iconImg.SetImageResource (Resource.Drawable.order_icon_sel);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					} else {
						// orders
						// unselected
						iconImg.SetImageResource (Resource.Drawable.orders_icon);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					}
				} else if (jTok ["type"].ToString ().Equals ("request-report") && buttonCount <= 5) {
						if (jTok ["id"].ToString ().Equals (moduleId.ToString ())) {
						// request
						// selected
						bottomBarIcon.Selected = true;
						iconImg.SetImageResource (Resource.Drawable.request_icon_sel);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					} else {
						// request
						// unselected
						iconImg.SetImageResource (Resource.Drawable.request_icon);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					}
				}
			}

				// The first five main_menu entries other than home-page are the bottom tabs, so
				// only the rest go into the slide-out menu; with five or fewer entries the menu
				// keeps just the fixed items added below.
				if (itemsTop.Count >= 5)
				{
					itemsTop.RemoveRange(0, 5);
				}
				else
				{
					itemsTop.Clear();
				}

				// The fixed menu rows carry only a Type, with no Name or Id. OnMenuListViewClick
				// recognises them by that Type before it ever looks at an Id.
				TopMenuListInfo shareFriend = new TopMenuListInfo();
				shareFriend.Type = "invite";

				itemsTop.Add(shareFriend);

				TopMenuListInfo settingsFriend = new TopMenuListInfo();
				settingsFriend.Type = "settings";

				itemsTop.Add(settingsFriend);

				// The salesAgent value is compared as lower-case text. A JSON boolean true gives
				// "True", which becomes "true", so both true and "true" add the content row.
				if (Utils.userInfoJsonObject != null &&
					Utils.userInfoJsonObject["salesAgent"] != null &&
					Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
				{
					TopMenuListInfo conTentFriend = new TopMenuListInfo();
					conTentFriend.Type = "content";

					itemsTop.Add(conTentFriend);
				}

				// Inflated with a null root and no attach, so popupView has no parent until the
				// first popup shows it.
				LayoutInflater inflater = (LayoutInflater)GetSystemService(LayoutInflaterService);
				popupView = inflater.Inflate(Resource.Layout.TopMenuListLayout, null, false);

				menuListView = popupView.FindViewById<ListView>(Resource.Id.menulistViewID);
				sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.sliderImgMenu);

				// The slider image inside the popup starts the slide-out sequence in
				// OnMenuSliderImgClick.
				sliderImgMenu.Click += new EventHandler(OnMenuSliderImgClick);
				TopMenuListAdapter listAdapter = new TopMenuListAdapter(this, itemsTop);
				menuListView.Adapter = listAdapter;
				menuListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnMenuListViewClick);

				// Restores the PIN dialog after recreation, such as a rotation, when
				// OnSaveInstanceState recorded it as open.
				if (bundle != null && bundle.GetBoolean("showPopUpContentSave"))
				{
					// The worker thread only posts to the UI thread, so the dialog is built after
					// OnCreate has returned. The saved PIN and name are then copied into the
					// fields that ShowPinPopUp has just assigned.
					ThreadStart threadStart = new ThreadStart(delegate { RunOnUiThread(() => { ShowPinPopUp();  if (bundle.GetString("txtPinSave") != null) { pin.Text = bundle.GetString("txtPinSave"); } if (bundle.GetString("txtNameSave") != null) { nameClient.Text = bundle.GetString("txtNameSave"); } }); });
					new Thread(threadStart).Start();
				}

			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Writes showPopUpContentSave on every save. The PIN and name text are saved only while
		/// the dialog is open, and OnCreate reads the same three keys back.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState)
		{
			try
			{
				if (this.showPopUpContent)
				{
					outState.PutBoolean("showPopUpContentSave", true);
					// pin and nameClient are set by then, because showPopUpContent only becomes
					// true at the end of ShowPinPopUp.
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
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Because other screens start this activity with ReorderToFront, an existing instance is
		/// brought forward and gets here instead of OnCreate. This method repeats the lookup,
		/// title, list and tab steps for the new moduleId, but it does not rebuild the slide-out
		/// menu.
		/// </summary>
		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);

			try {
				// Replacing Intent means OnResume reads fromNotification and notificationId from
				// the new intent and not the first one.
				Intent = intent;

				// Animation    
				Animation animSlideRight = AnimationUtils.LoadAnimation (this, Resource.Animation.anim_slide_Right);
				bgLayout.Animation = animSlideRight;
				bgLayout.StartAnimation (animSlideRight);

				Utils.loadApplicationData ();

				// Clearing the adapter first means that a new module without categories shows an
				// empty list rather than the previous module's rows.
				categoriesListView.Adapter = null;

				// The same default of 1 applies as in OnCreate when the extra is missing.
				moduleId = intent.GetIntExtra ("moduleId", 1);

				foreach (JToken jTok in Utils.jsonObject["client_modules"]) {
					// search module by id
					Console.WriteLine (jTok ["id"]);
					if (jTok ["id"].ToString ().Equals (moduleId.ToString ()))
					{
						currentPageModuleJToken = jTok;
						break;
					}
				}

				txtTitle.SetText ("No data", TextView.BufferType.Normal);
				if (this.currentPageModuleJToken != null && this.currentPageModuleJToken["fields_content"] != null)
				{
					string usedLanguage = string.Empty;
					// The language rule is the same as in OnCreate: the user's selection first,
					// otherwise the language the module offers.
					string available_lg = Utils.getAvailableLanguage(currentPageModuleJToken["fields_content"]);
					if (Utils.selectedLanguage != string.Empty)
					{
						usedLanguage = Utils.selectedLanguage;
					}
					else
					{
						usedLanguage = available_lg;
					}
					// This block has no inner try. An exception here goes to the outer catch and
					// also skips the tab rebuild below it.
					if (available_lg != string.Empty && usedLanguage != string.Empty)
					{
						string titleMenu = this.currentPageModuleJToken["fields_content"][usedLanguage]["title"].ToString();

						txtTitle.SetText(titleMenu, TextView.BufferType.Normal);

						categoriesArrayJToken = currentPageModuleJToken["fields_content"][usedLanguage]["categories"];

						if (categoriesArrayJToken != null)
						{
							List<EventsListItem> items = new List<EventsListItem>();
							foreach (JToken category in categoriesArrayJToken)
							{
								if (category != null)
								{
									EventsListItem inf = new EventsListItem();
									inf.Heading = category.First["name"] != null ? category.First["name"].ToString() : string.Empty;
									inf.ImageName = string.Empty;
									if (category.First["image"] != null &&
										category.First["image"].HasValues &&
										category.First["image"] != null &&
										category.First["image"]["name"] != null)
									{
										inf.ImageName = category.First["image"]["name"].ToString();
									}
									items.Add(inf);
								}

							}
							categoriesListAdapter = new CatalogCategoryAdapter(this, items);
							categoriesListView.Adapter = categoriesListAdapter;
						}
					}
				}

				// removes all children from the tabs layout in case this page has been opened before, so the tabs can be rebuilded
				if (bottomBar != null) {
					bottomBar.RemoveAllViews();
				}

				// The counter restarts at 0, so the five-tab limit applies to the rebuilt bar
				// exactly as it does in OnCreate.
				int buttonCount = 0;
				foreach (JToken jTok in Utils.jsonObject["main_menu"]) {
					Console.WriteLine (jTok ["id"]);
					Console.WriteLine (jTok ["type"]);
					Console.WriteLine (jTok ["name"]);

					LinearLayout bottomBarIcon = new LinearLayout (this);
					bottomBarIcon.Orientation = Orientation.Vertical;
					LinearLayout.LayoutParams LayoutparamsCorners = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);
					bottomBarIcon.LayoutParameters = LayoutparamsCorners;
					ImageView iconImg = new ImageView (this);
					TextView iconTextLabel = new TextView (this);
					LinearLayout.LayoutParams LayoutparamsCorners2 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);
					LinearLayout.LayoutParams LayoutparamsCorners3 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2f);
					iconImg.SetAdjustViewBounds (true);
					LayoutparamsCorners2.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
					iconImg.LayoutParameters = LayoutparamsCorners2;
					iconTextLabel.LayoutParameters = LayoutparamsCorners3;
					iconTextLabel.SetTextSize(Android.Util.ComplexUnitType.Px, (float)Utils.fromDpToPx(12));
					iconTextLabel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
					iconTextLabel.Gravity = GravityFlags.CenterHorizontal;
					if (!jTok["type"].ToString().Equals("home-page")) buttonCount++;
					bottomBarIcon.SetBackgroundResource (Resource.Drawable.home_bottom_border);

					//menu type
						if (jTok["type"].ToString().Equals("page") && buttonCount <= 5) {
						if (jTok["id"].ToString().Equals(moduleId.ToString()))
						{
							// page
							// selected
							bottomBarIcon.Selected = true;
							iconImg.SetImageResource (Resource.Drawable.page_icon_sel);
							iconTextLabel.Text = jTok ["name"].ToString ();
							iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
							bottomBarIcon.AddView (iconImg);
							bottomBarIcon.AddView (iconTextLabel);

							string menuType = jTok["type"].ToString();
							string menuid = jTok["id"].ToString();
							bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView (bottomBarIcon);
						}
						else
						{
							// page
							// unselected
							iconImg.SetImageResource (Resource.Drawable.home_page_icon);
							iconTextLabel.Text = jTok ["name"].ToString ();
							iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
							bottomBarIcon.AddView (iconImg);
							bottomBarIcon.AddView (iconTextLabel);

							string menuType = jTok["type"].ToString();
							string menuid = jTok["id"].ToString();
							bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView (bottomBarIcon);
						}
					} else if (jTok ["type"].ToString ().Equals ("contact") && buttonCount <= 5) {
						if (jTok ["id"].ToString ().Equals (moduleId.ToString ())) {
							// contact
							// selected
							bottomBarIcon.Selected = true;
							iconImg.SetImageResource (Resource.Drawable.contact_icon_sel);
							iconTextLabel.Text = jTok ["name"].ToString ();
							iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
							bottomBarIcon.AddView (iconImg);
							bottomBarIcon.AddView (iconTextLabel);

							string menuType = jTok["type"].ToString();
							string menuid = jTok["id"].ToString();
							bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView (bottomBarIcon);
						} else {
							// unselected
							iconImg.SetImageResource (Resource.Drawable.home_contact_icon);
							iconTextLabel.Text = jTok ["name"].ToString ();
							iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
							bottomBarIcon.AddView (iconImg);
							bottomBarIcon.AddView (iconTextLabel);

							string menuType = jTok["type"].ToString();
							string menuid = jTok["id"].ToString();
							bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView (bottomBarIcon);
						}
					} else if (jTok ["type"].ToString ().Equals ("news") && buttonCount <= 5) {
						if (jTok ["id"].ToString().Equals (moduleId.ToString ())) {
							// news
							// selected
							bottomBarIcon.Selected = true;
							iconImg.SetImageResource (Resource.Drawable.news_icon_sel);
							iconTextLabel.Text = jTok ["name"].ToString ();
							iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
							bottomBarIcon.AddView (iconImg);
							bottomBarIcon.AddView (iconTextLabel);

							string menuType = jTok["type"].ToString();
							string menuid = jTok["id"].ToString();
							bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView (bottomBarIcon);
						} else {
							// news
							// unselected
							iconImg.SetImageResource (Resource.Drawable.home_news_icon);
							iconTextLabel.Text = jTok ["name"].ToString ();
							iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
							bottomBarIcon.AddView (iconImg);
							bottomBarIcon.AddView (iconTextLabel);

							string menuType = jTok["type"].ToString();
							string menuid = jTok["id"].ToString();
							bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
							bottomBar.AddView (bottomBarIcon);
						}
					} else if (jTok ["type"].ToString ().Equals ("events") && buttonCount <= 5) {
						if (jTok ["id"].ToString ().Equals (moduleId.ToString ())) {
						// events
						// selected
						bottomBarIcon.Selected = true;
						iconImg.SetImageResource (Resource.Drawable.event_icon_sel);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					} else {
						// events
						// unselected
						iconImg.SetImageResource (Resource.Drawable.home_event_icon);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					}
				} else if (jTok ["type"].ToString ().Equals ("simple-catalog") && buttonCount <= 5) {
					if (jTok ["id"].ToString ().Equals (moduleId.ToString ())) {
					// simple-catalog
					// selected
					bottomBarIcon.Selected = true;
					iconImg.SetImageResource (Resource.Drawable.catalog_icon_sel);
					iconTextLabel.Text = jTok ["name"].ToString ();
					iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
					bottomBarIcon.AddView (iconImg);
					bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					} else {
					// simple-catalog
						// unselected
						iconImg.SetImageResource (Resource.Drawable.home_catalog_icon);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					}
				} else if (jTok ["type"].ToString ().Equals ("photos") && buttonCount <= 5) {
						if (jTok ["id"].ToString ().Equals (moduleId.ToString ())) {
						// photos
						// selected
						bottomBarIcon.Selected = true;
						iconImg.SetImageResource (Resource.Drawable.gallery_icon_sel);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					} else {
						// photos
						// unselected
						iconImg.SetImageResource (Resource.Drawable.home_gallery_icon);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					}
				} else if (jTok ["type"].ToString ().Equals ("order-catalog") && buttonCount <= 5) {
						if (jTok ["id"].ToString ().Equals (moduleId.ToString ())) {
						// order-catalog
						// selected
						bottomBarIcon.Selected = true;
						iconImg.SetImageResource (Resource.Drawable.order_icon_sel);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					} else {
						// orders
						// unselected
						iconImg.SetImageResource (Resource.Drawable.orders_icon);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					}
				} else if (jTok ["type"].ToString ().Equals ("request-report") && buttonCount <= 5) {
						if (jTok ["id"].ToString ().Equals (moduleId.ToString ())) {
						// request
						// selected
						bottomBarIcon.Selected = true;
						iconImg.SetImageResource (Resource.Drawable.request_icon_sel);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					} else {
						// request
						// unselected
						iconImg.SetImageResource (Resource.Drawable.request_icon);
						iconTextLabel.Text = jTok ["name"].ToString ();
						iconTextLabel.SetTextColor (this.Resources.GetColor (Resource.Color.barTextunselectedColor));
						bottomBarIcon.AddView (iconImg);
						bottomBarIcon.AddView (iconTextLabel);

						string menuType = jTok["type"].ToString();
						string menuid = jTok["id"].ToString();
						bottomBarIcon.Click += (sender, e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
						bottomBar.AddView (bottomBarIcon);
					}
				}
			}
				// Forces a collection after the old tab views were removed and new ones were
				// created.
				System.GC.Collect();
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// When the current intent came from a notification, the notification is reported as read
		/// to the server. This runs on every resume while the intent carries the flag, including
		/// the first one after OnCreate.
		/// </summary>
		protected override void OnResume ()
		{
			try
			{
				base.OnResume ();
				// get fromNotification extra boolean
				bool fromNotificationView = Intent.GetBooleanExtra ("fromNotification", false);

				if (fromNotificationView) {
					// send post ajax to server - notification as read
					string notificationId = Intent.GetStringExtra ("notificationId");
					// The timestamp is local time in the fixed pattern year-month-day
					// hours:minutes:seconds. The invariant culture keeps its digits and separators
					// the same on every device locale.
					string dateRead = DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

					// The request and response run on a worker thread, so a slow server does
					// not delay the screen; any network or parse error is only logged.
					ThreadPool.QueueUserWorkItem (o => { try {
					// The notification id is appended directly to the endpoint URL. A null id
					// produces just the base URL.
					HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create (Consts.API_POST_NOTIFICATION_URL + notificationId);
					httpWebRequest.ContentType = "application/json";
					httpWebRequest.Method = "POST";

					using (var streamWriter = new StreamWriter (httpWebRequest.GetRequestStream ()))
					{
						// The body is built by concatenation. That works here only because the
						// timestamp contains only digits, dashes, a space and colons, none of
						// which need escaping in JSON.
						string json = "{\"dateRead\":\""+dateRead+"\"}";
						streamWriter.Write (json);
						streamWriter.Flush ();
						streamWriter.Close ();

						// The response is read after the request stream has been written and
						// closed. GetResponse is what actually completes the POST.
						var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse ();
						using (var streamReader = new StreamReader (httpResponse.GetResponseStream ()))
						{
							var result = streamReader.ReadToEnd ();
							// JObject.Parse throws when the reply is not a JSON object. The catch
							// around the work item logs this, as it does network errors.
							JObject resultObject = JObject.Parse (result);
							if (resultObject != null && resultObject["success"] != null) {
								Android.Util.Log.Info ("PushSharp-GCM", resultObject["success"].ToString());
							}
						}
					}
					} catch (Exception exc) {
						Utils.writeToDeviceLog (exc);
					} });
				}
				} catch (Exception e) {
					Utils.writeToDeviceLog (e);
				}
		}

		protected override void OnPause ()
		{
			base.OnPause ();
		}

		/// <summary>
		/// Clears any checked row and refreshes the category list whenever the screen leaves view,
		/// so a returning user sees no stale selection.
		/// </summary>
		protected override void OnStop ()
		{
			base.OnStop ();
			if (this.categoriesListAdapter != null) {
				categoriesListView.ClearChoices ();
				categoriesListAdapter.NotifyDataSetChanged ();
			}
			System.GC.Collect();
		}

		/// <summary>
		/// Walks the view tree from bgLayout to detach drawable callbacks and drop child views
		/// after the base teardown.
		/// </summary>
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			// remove images
			try {
				if (bgLayout != null) {
					unbindDrawables (bgLayout);
				}
				System.GC.Collect();
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Recursive, depth-first. It clears the background's callback, processes and disposes each
		/// child's managed wrapper, then removes all children from the group.
		/// </summary>
		private void unbindDrawables (View rootView)
		{
			try {
				if (rootView.Background != null) {
					rootView.Background.SetCallback (null);
				}

				if (rootView is ViewGroup) {
					// ChildCount is read again on every pass. No child is removed inside the loop,
					// so each child is visited once before RemoveAllViews.
					for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++) {
						unbindDrawables (((ViewGroup)rootView).GetChildAt (i));
						((ViewGroup)rootView).GetChildAt (i).Dispose ();
					}
					// AdapterView subclasses such as ListView throw UnsupportedOperationException
					// from RemoveAllViews. That exception is ignored so their siblings and parents
					// are still processed.
					try {
						((ViewGroup)rootView).RemoveAllViews ();
					}catch (Java.Lang.UnsupportedOperationException) {}
				}
			}catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Gives the top-bar image press feedback and opens the slide-out menu on release.
		/// </summary>
		private void OnTopBarMenuBtnTouch (object sender, View.TouchEventArgs e)
		{
			try {
				ImageView imgView = (ImageView)sender;	
				// Multiplying by a colour of (100, 100, 100) scales each channel to 100/255, about
				// 39 percent, which darkens the icon while it is pressed.
				if (e.Event.Action == MotionEventActions.Down) {
					imgView.SetColorFilter (new Android.Graphics.Color (100, 100, 100), PorterDuff.Mode.Multiply);
				}
				// A cancelled gesture, for example a finger sliding off, only clears the tint and
				// opens nothing.
				if (e.Event.Action == MotionEventActions.Cancel) {
					imgView.ClearColorFilter ();
				}
				if (e.Event.Action == MotionEventActions.Up) {
					imgView.ClearColorFilter ();

					// A fresh PopupWindow is built on each release, so settings from an earlier
					// popup never carry over.
					popupWindow = new PopupWindow (this);
					popupWindow.Touchable = true;
					popupWindow.Focusable = true;
					popupWindow.OutsideTouchable = true;
					// The width comes from a dimension resource in pixels, and the height fills
					// the screen.
					float width = this.Resources.GetDimension(Resource.Dimension.export_window_width);
					popupWindow.Width = (int)width;
					popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
					// OutsideTouchable was set to true above, but this later false assignment is
					// the value the popup keeps.
					popupWindow.OutsideTouchable = false;
					popupWindow.ContentView = popupView;
					popupWindow.SetBackgroundDrawable (new BitmapDrawable());

					// Remove current parent from popupView
					if (popupView.Parent != null) {
						((ViewGroup)popupView.Parent).RemoveView (popupView);
					}

					view = popupWindow.ContentView;					
					// The popup is anchored to the tapped image's window and placed at the
					// top-right corner with zero offsets.
					popupWindow.ShowAtLocation(sender as ImageView, GravityFlags.Top | GravityFlags.Right, 0, 0);

					TranslateAnimation translate = new TranslateAnimation(
						400, 0f, 
						0f, 0f
					);
					translate.Duration = 500;
					translate.SetAnimationListener (this);
				}
			} catch (Exception e1) {
				Utils.writeToDeviceLog (e1);
			}
		}

		/// <summary>
		/// Closes the popup first and then dispatches on the clicked row's Type. settings, content
		/// and invite are matched case-insensitively; module types go through the exact-match
		/// switch further down, and unknown types do nothing.
		/// </summary>
		private void OnMenuListViewClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			try {
				popupWindow.Dismiss ();

				if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
				{
					Intent newIntent = new Intent(this, typeof(LanguageSetupActivity));
					newIntent.SetFlags(ActivityFlags.ReorderToFront);
					this.StartActivity(newIntent);
				}
				else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
				{
					String Reason = string.Empty;
					// CheckModules4Loader decides whether the PIN dialog may open. When it
					// refuses, the Reason text it returns is shown in an error message instead.
					if (Api.CheckModules4Loader(this, out Reason))
					{
						ShowPinPopUp();
					}
					else
					{
						Utils.displayMessage("Error", Reason, this);
					}
				}
				else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
				{
					String wait = string.Empty;
					// Only "it" and "en" have a waiting text. Any other language shows the
					// progress dialog with an empty message.
					if (Utils.selectedLanguage == "it")
					{
						wait = "Attendere";
					}
					else if (Utils.selectedLanguage == "en")
					{
						wait = "Wait";
					}

					var progressDialog = ProgressDialog.Show(this, string.Empty, wait, false);
					// The worker waits one second, calls InviteFriendAlert from the worker thread,
					// and then closes the progress dialog on the UI thread.
					ThreadPool.QueueUserWorkItem(o =>
					{
						Thread.Sleep(1000);
						new InviteFriend().InviteFriendAlert(this);

						RunOnUiThread(() => progressDialog.Dismiss());
					});	
				}
				else
				{
					
				int moduleId = 1;
				// The slide-out list holds the main_menu entries after the five bottom tabs, each
				// with its id and type; the fixed invite, settings and content items sit after them
				// and are handled above, so they never reach this lookup. If TryParse fails,
				// moduleId becomes 0, not 1.
				Int32.TryParse(itemsTop[e.Position].Id, out moduleId);

				// Each case passes the parsed moduleId to the target activity with ReorderToFront,
				// so an existing instance of that screen is reused.
				switch (itemsTop[e.Position].Type) {
				case "contact":
					Intent newIntent = new Intent (this, typeof(ContactModuleActivity));
					newIntent.SetFlags (ActivityFlags.ReorderToFront);
					newIntent.PutExtra ("moduleId", moduleId);
					this.StartActivity (newIntent);
					break;

				case "page":
					Intent newIntent2 = new Intent (this, typeof(PageModuleActivity));
					newIntent2.SetFlags (ActivityFlags.ReorderToFront);
					newIntent2.PutExtra ("moduleId", moduleId);
					this.StartActivity (newIntent2);
					break;

				case "simple-catalog":
					// Choosing another simple-catalog module from here brings this activity to the
					// front, and OnNewIntent then rebuilds it for the new id.
					Intent newIntent3 = new Intent (this, typeof(CatalogCategoryListActivity));
					newIntent3.SetFlags (ActivityFlags.ReorderToFront);
					newIntent3.PutExtra ("moduleId", moduleId);
					this.StartActivity (newIntent3);
					break;

				case "order-catalog":
						Intent orderCatalogActivity;
						// The boolean result of Utils.getNumberofOrders picks between the basket
						// history screen and the order catalog module. Both receive the same
						// moduleId.
						if (Utils.getNumberofOrders())
						{
							orderCatalogActivity = new Intent(this, typeof(MyBasketHistoryActivity));
						}
						else
						{
							orderCatalogActivity = new Intent(this, typeof(OrderCatalogModuleActivity));
						}
					orderCatalogActivity.SetFlags (ActivityFlags.ReorderToFront);
					orderCatalogActivity.PutExtra ("moduleId", moduleId);
					this.StartActivity (orderCatalogActivity);
					break;

				case "news":
					Intent newsActivity = new Intent (this, typeof(NewsModuleActivity));
					newsActivity.SetFlags (ActivityFlags.ReorderToFront);
					newsActivity.PutExtra ("moduleId", moduleId);
					this.StartActivity (newsActivity);
					break;

				case "events":
					Intent eventsActivity = new Intent (this, typeof(EventsModuleActivity));
					eventsActivity.SetFlags (ActivityFlags.ReorderToFront);
					eventsActivity.PutExtra ("moduleId", moduleId);
					this.StartActivity (eventsActivity);
					break;

				case "photos":
					Intent galleryActivity = new Intent (this, typeof(PhotoGaleryModuleActivity));
					galleryActivity.SetFlags (ActivityFlags.ReorderToFront);
					galleryActivity.PutExtra ("moduleId", moduleId);
					this.StartActivity (galleryActivity);
					break;

				case "request-report":
					Intent requestActivity = new Intent (this, typeof(RequestModuleActivity));
					requestActivity.SetFlags (ActivityFlags.ReorderToFront);
					requestActivity.PutExtra ("moduleId", moduleId);
					this.StartActivity (requestActivity);
					break;
				}
				}

		} catch (Exception e1) {
			Utils.writeToDeviceLog (e1);
		}
	}

		/// <summary>
		/// Tab click target. The type and id were captured when the tab was built, and the switch
		/// mirrors the module cases of the slide-out menu.
		/// </summary>
		private void OnBottomBarTouch (object sender, EventArgs e, string type, string id)
		{
			try {
				// Convert.ToInt32 throws FormatException for a non-numeric id. The catch logs it
				// and no screen opens.
				int moduleId = Convert.ToInt32 (id);
				// pages; menu type;
				switch (type) 
				{
				case "contact":
					Intent newIntent = new Intent (this, typeof(ContactModuleActivity));
					newIntent.SetFlags (ActivityFlags.ReorderToFront);
					newIntent.PutExtra ("moduleId", moduleId);
					this.StartActivity (newIntent);
					break;

				case "page":
					Intent newIntent2 = new Intent (this, typeof(PageModuleActivity));
					newIntent2.SetFlags (ActivityFlags.ReorderToFront);
					newIntent2.PutExtra ("moduleId", moduleId);
					this.StartActivity (newIntent2);
					break;

				case "news":
					Intent newsActivity = new Intent (this, typeof(NewsModuleActivity));
					newsActivity.SetFlags (ActivityFlags.ReorderToFront);
					newsActivity.PutExtra ("moduleId", moduleId);
					this.StartActivity (newsActivity);
					break;

				// Tapping the selected tab of this same screen restarts it with ReorderToFront,
				// which goes through OnNewIntent.
				case "simple-catalog":
					Intent newIntent3 = new Intent (this, typeof(CatalogCategoryListActivity));
					newIntent3.SetFlags (ActivityFlags.ReorderToFront);
					newIntent3.PutExtra ("moduleId", moduleId);
					this.StartActivity (newIntent3);
					break;

				case "events":
					Intent eventsActivity = new Intent (this, typeof(EventsModuleActivity));
					eventsActivity.SetFlags (ActivityFlags.ReorderToFront);
					eventsActivity.PutExtra ("moduleId", moduleId);
					this.StartActivity (eventsActivity);
					break;

				case "photos":
					Intent galleryActivity = new Intent (this, typeof(PhotoGaleryModuleActivity));
					galleryActivity.SetFlags (ActivityFlags.ReorderToFront);
					galleryActivity.PutExtra ("moduleId", moduleId);
					this.StartActivity (galleryActivity);
					break;

				case "request-report":
					Intent requestActivity = new Intent (this, typeof(RequestModuleActivity));
					requestActivity.SetFlags (ActivityFlags.ReorderToFront);
					requestActivity.PutExtra ("moduleId", moduleId);
					this.StartActivity (requestActivity);
					break;

				case "order-catalog":
						Intent orderCatalogActivity;
						if (Utils.getNumberofOrders())
						{
							orderCatalogActivity = new Intent(this, typeof(MyBasketHistoryActivity));
						}
						else
						{
							orderCatalogActivity = new Intent(this, typeof(OrderCatalogModuleActivity));
						}
						orderCatalogActivity.SetFlags(ActivityFlags.ReorderToFront);
						orderCatalogActivity.PutExtra("moduleId", moduleId);
						this.StartActivity(orderCatalogActivity);
						break;
				}
			} catch (Exception e1) {
				Utils.writeToDeviceLog (e1);
			}
	}

		/// <summary>
		/// Opens the catalog module for the tapped category. It passes the module id and the row
		/// position, which is also the category's index.
		/// </summary>
		private void OnEventsListViewItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			try {
				// Bounds check. With 3 categories, Count() - 1 is 2, so positions 0 to 2 open and
				// anything larger is ignored.
				if (categoriesArrayJToken != null && categoriesArrayJToken.Count () - 1 >= e.Position)
				{
					string s = categoriesArrayJToken.ToString ();
					Intent eventModuleActivity = new Intent (this, typeof(CatalogModuleActivity));
					eventModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
					eventModuleActivity.PutExtra ("moduleId", moduleId);
					eventModuleActivity.PutExtra ("categIndex", e.Position);
					this.StartActivity (eventModuleActivity);
				}
			} catch (Exception exc) {
				Utils.writeToDeviceLog (exc);
			}
		}

		/// <summary>
		/// Closes the slide-out menu. The content slides 400 px to the right over 500 ms, and a
		/// worker thread also dismisses the popup after the same 500 ms.
		/// </summary>
		private void OnMenuSliderImgClick (object sender, EventArgs e)
		{
			Thread thread = new Thread (TimeoutBeforeFinish);
			TranslateAnimation translate = new TranslateAnimation (
				0f, 400, 
				0f, 0f
			);translate.Duration = 500;
			view.StartAnimation (translate);
			// The handler is attached after StartAnimation. That still works because the animation
			// only begins on the next drawn frame, so its end event fires later.
			translate.AnimationEnd += OnAniamtionEnd;
			thread.Start ();
		}

		private void OnAniamtionEnd (object sender, Animation.AnimationEndEventArgs e)
		{
			// Either this handler or TimeoutBeforeFinish may dismiss first. PopupWindow.dismiss
			// returns early when the popup is no longer showing, so the second call has no effect.
			popupWindow.Dismiss ();
		}


		/// <summary>
		/// Builds the PIN dialog used to start content loading for a named client. Clients are
		/// shared through the static Utils.clients list, which is loaded from storage here and
		/// saved after every add or delete.
		/// </summary>
		private void ShowPinPopUp()
		{
			try
			{

				LayoutInflater inflater = (LayoutInflater)GetSystemService(LayoutInflaterService);
				View view = inflater.Inflate(Resource.Layout.ContentLoader, null, false);

				TextView titlePopup = view.FindViewById<TextView>(Resource.Id.titlePopup);
				TextView titleClients = view.FindViewById<TextView>(Resource.Id.titleClients);
				TextView titleClient = view.FindViewById<TextView>(Resource.Id.titleClient);
				pin = view.FindViewById<EditText>(Resource.Id.pin);
				nameClient = view.FindViewById<EditText>(Resource.Id.nameClient);
				Button buttonSend = view.FindViewById<Button>(Resource.Id.buttonSend);
				Button buttonCancel = view.FindViewById<Button>(Resource.Id.buttonCancel);
				var listClients = view.FindViewById<ListView>(Resource.Id.listclients);
				pin.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				nameClient.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				buttonSend.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				buttonCancel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				titlePopup.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				titleClients.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				titleClient.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				string btnCancel = string.Empty;
				string messagedelete = string.Empty;
				string messagePIN = string.Empty;
				string messageClient = string.Empty;
				string messageWrongPIN = string.Empty;
				string messageInternet = string.Empty;
				// Only "it" and "en" set texts. For any other language the titles keep the
				// layout's text, and the cancel label and messages stay empty.
				if (Utils.selectedLanguage == "it")
				{
					titlePopup.Text = "Si prega di inserire il PIN:";
					titleClient.Text = "Nome del cliente:";
					titleClients.Text = "Elenco clienti:";
					btnCancel = "Esci";
					messagedelete = "Vuoi eliminare il record?";
					messagePIN = "Inserire PIN!";
					messageClient = "Inserire il nome del cliente!";
					messageWrongPIN = "PIN sbagliato";
					messageInternet = "Nessuna connessione Internet!";
				}
				else if (Utils.selectedLanguage == "en")
				{
					titlePopup.Text = "Please insert Pin number:";
					titleClient.Text = "Client name:";
					titleClients.Text = "List of Clients:";
					btnCancel = "Cancel";
					messagedelete = "Do you want to delete the record?";
					messagePIN = "Insert PIN!";
					messageClient = "Insert client name!";
					messageWrongPIN = "Wrong PIN";
					messageInternet = "No Internet Connection!";
				}
				buttonCancel.Text = btnCancel;
				var popupWindowPin = new Android.App.AlertDialog.Builder(this).Create();
				// A transparent window background lets the inflated layout draw its own frame, and
				// a touch outside does not close the dialog.
				popupWindowPin.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				popupWindowPin.SetCanceledOnTouchOutside(false);
				popupWindowPin.SetView(view, 0, 0, 0, 0);
				// Load saved client modules & create list adapter
				Utils.clients = Utils.LoadClientModules4Loader();
				// A failed or empty load still leaves a usable list, so later Add and RemoveAt
				// calls work.
				if (Utils.clients == null)
				{
					Utils.clients = new List<ClientModules>();
				}
				PopupListAdapter adapterList = new PopupListAdapter(this, Utils.clients);

				listClients.Adapter = adapterList;
				// A tap copies that client's name into the name field. A long press asks for
				// confirmation before deleting it.
				listClients.ItemClick += (sender, e) => OnListItemClick(sender, e, nameClient);
				listClients.ItemLongClick += (sender, e) => {
					listClients.InvalidateViews();
					AlertDialog alertDialog = new AlertDialog.Builder(this).Create();
					String message = messagedelete;
					alertDialog.SetMessage(message);
					alertDialog.SetButton("OK", (sender1, e1) =>
					{
						// The deleted index is the long-pressed position. After saving, a new
						// adapter is set so the rows match the shortened list.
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
				buttonSend.Click += (sender3, e3) =>
				{

					// The two checks are independent. With an empty PIN and a name such as "Bob",
					// the PIN hint is set, and the else branch still runs and fails the length
					// test, so the hint then becomes the wrong PIN message.
					if (pin.Text == String.Empty)
					{
						pin.Hint = messagePIN;
						pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
					}
					if (nameClient.Text == String.Empty)
					{
						nameClient.Hint = messageClient;
						nameClient.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
					}
					else
					{
						if (Utils.testForInternet())
						{
							// Both conditions must hold. A five-digit PIN such as "12345" is
							// rejected by the length test whatever checkPin returns.
							if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4)
							{
								String clientName = nameClient.Text;

								// Single throws when no saved client matches the name
								// case-insensitively. The catch then appends a new client, so
								// "Bob" and "bob" count as the same client.
								try
								{
									// Check if client already exists
									ClientModules clienty = Utils.clients.Single(cl =>
										cl.Clientname.ToLower().Equals(clientName.ToLower()));
								}
								catch
								{
									// New client
									ClientModules clientx = new ClientModules();
									clientx.Clientname = clientName;
									Utils.clients.Add(clientx);
								}

								// The list is saved before navigating, so a newly added client is
								// kept even if the next screen fails.
								Utils.SaveClientModules4Loader(this);

								// Find created/updated client, for his index in the list
								ClientModules client = Utils.clients.Single(cl => 
									cl.Clientname.ToLower().Equals(clientName.ToLower()));
								// The client's position in Utils.clients is passed as ClientIndex
								// together with the entered name.
								int index = Utils.clients.IndexOf(client);

								Intent newIntent = new Intent(this, typeof(ContentLoaderActivity));
								newIntent.SetFlags(ActivityFlags.ReorderToFront);
								newIntent.PutExtra("nameClient", clientName);
								newIntent.PutExtra("ClientIndex", index);
								this.StartActivity(newIntent);
								popupWindowPin.Dismiss();
								
							}
							else
							{
								pin.Text = String.Empty;
								pin.Hint = messageWrongPIN;
								pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
							}
						}
						else
						{
							// Without a connection the dialog closes before the error appears, so
							// the user has to reopen it from the menu.
							popupWindowPin.Dismiss();
							Utils.displayError(messageInternet, this);
						}
					}
				};
				// Resetting the flag here covers every way the dialog closes, so a later rotation
				// does not reopen it.
				popupWindowPin.DismissEvent += (sender1, e1) =>
				{
					showPopUpContent = false;
				};
				buttonCancel.Click += (sender4, e4) => popupWindowPin.Dismiss();
				popupWindowPin.Show();
				// The flag is set after Show returns. An exception while building the dialog
				// therefore leaves it false.
				showPopUpContent = true;
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// The position indexes Utils.clients directly. This holds because the popup's adapter was
		/// built from that same list.
		/// </summary>
		private void OnListItemClick (object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
		{
			txtNameClient.Text = Utils.clients[e.Position].Clientname;
		}

		void Animation.IAnimationListener.OnAnimationEnd (Animation animation)
		{
			
		}

		void Animation.IAnimationListener.OnAnimationRepeat (Animation animation)
		{
			
		}

		/// <summary>
		/// When an animation that uses this activity as its listener begins, it is also started on
		/// the popup's content view.
		/// </summary>
		void Animation.IAnimationListener.OnAnimationStart (Animation animation)
		{
			view.StartAnimation (animation);
		}

		/// <summary>
		/// Runs on the thread started by OnMenuSliderImgClick. It sleeps 500 ms, matching the
		/// slide-out duration, and then dismisses the popup on the UI thread.
		/// </summary>
		private void TimeoutBeforeFinish ()
		{
			try {
				Thread.Sleep (500);
				RunOnUiThread (() => {
					popupWindow.Dismiss ();
					Console.WriteLine("DISMIS");
				});
			}catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}
	}
}

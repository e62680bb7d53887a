/*
 * Lists the orders saved as JSON files in the Orders folder under Utils.PersonalFolder, and from
 * there lets the user reopen an order, start a new one, or go to another module. OnCreate and
 * OnNewIntent both reload the app data, find the client module whose id matches the moduleId
 * extra, turn each order file into a MyBasketHistoryItem for the list adapter, and fill a bottom
 * bar from the first five main_menu entries of a recognised type. Main-menu entries past the
 * fifth, a settings item and, for sales agents, a content item fill a popup menu opened by the top
 * button; its click handler maps a row back to main_menu by adding five to the position. The
 * content item opens a PIN and client-name dialog, and OnSaveInstanceState keeps that dialog's
 * open state and typed text across recreation. ChangeLanguage must run before the orders are read,
 * because it sets the text fragments each row label is built from.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading;
using Android.Views.Animations;
using System.Text;
using System.IO;
using Android.Content.PM;
using Android.Graphics;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Content.Res;

namespace LorlaRo
{
	/// <summary>
	/// Implements IAnimationListener so the slide-in TranslateAnimation created for the popup menu
	/// can report to this activity.
	/// </summary>
	[Activity (Label = "MyBasketHistoryActivity",  HardwareAccelerated=true, Theme="@style/noAnimTheme")]			
	public class MyBasketHistoryActivity : BaseActivity, Android.Views.Animations.Animation.IAnimationListener
	{
		/// <summary>
		/// Set to the client_modules entry whose id equals moduleId. When no entry matches it keeps
		/// its previous value, which is null on first creation.
		/// </summary>
		JToken currentPageModuleJToken;
		/// <summary>
		/// Read from the moduleId extra, with 1 when the extra is absent. It picks the highlighted
		/// bottom-bar entry and is passed on to the screens this activity opens.
		/// </summary>
		int moduleId;

		ListView basketHistoryListview;

		LinearLayout basketHistoryModuleBgLayout;
		LinearLayout bottomBar;
		ImageView topBarMenuBtn;
		PopupWindow popupWindow;
		View popupView;
		ListView menuListView;
		List<string> menuItems;
		/// <summary>
		/// Source of the popup menu: the main_menu entries after the first five, then a settings
		/// item and possibly a content item. Its row positions line up with main_menu indexes
		/// shifted by five, and OnMenuListViewClick relies on that.
		/// </summary>
		List<TopMenuListInfo> itemsTop;
		/// <summary>
		/// Rows of the history list, in the same order the adapter shows them, so a clicked
		/// position indexes straight into this list.
		/// </summary>
		List<MyBasketHistoryItem> historyOrders;
		/// <summary>
		/// Working value filled from the numeric prefix of each order file name while the list is
		/// built. TryParse sets it to 0 when that prefix is not a number.
		/// </summary>
		int orderNumber;
		TextView txtBasketHistoryTitle;
		ImageView sliderImgMenu;
		/// <summary>
		/// Content view of the popup window most recently shown. It is captured when the window
		/// opens and animated when the slider image closes the menu.
		/// </summary>
		View view;
		Button btnNewOrder;
		/// <summary>
		/// txtProduce and txtOrder are text fragments set by ChangeLanguage and joined into each
		/// history row. They stay null if the language is neither it nor en, and a null fragment
		/// adds nothing to the joined text.
		/// </summary>
		string txtProduce;
		string txtOrder;
		ImageView imgBasketModuleMybasket;
		/// <summary>
		/// pin and nameClient are assigned each time ShowPinPopUp runs and are null before the
		/// first dialog, so any code that reads them must run after it.
		/// </summary>
		EditText pin;
		EditText nameClient;
		/// <summary>
		/// True while the PIN dialog is open. It is set after Show and cleared by the dialog's
		/// DismissEvent, and OnSaveInstanceState uses it to decide whether to save the typed text.
		/// </summary>
		bool showPopUpContent;

		/// <summary>
		/// Builds the whole screen in one try block, in this order: layout and fonts, language
		/// texts, module lookup, order list, New Order button, bottom bar, popup menu, and finally
		/// the PIN dialog restore.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			try 
			{
				//Get the json data
				Utils.loadApplicationData();

				// The JSON loaded just above fills Utils.jsonObject, which the client_modules and
				// main_menu loops below read. The layout must be set before any FindViewById call
				// can return its views.
				SetContentView(Resource.Layout.BasketHistoryModuleLayout);

				//Get a reference to the background layout so that we can set it with the selected color.
				basketHistoryModuleBgLayout = FindViewById<LinearLayout>(Resource.Id.basketHistoryModuleBgLayout);		
				//Get a reference to the bottommenubar layout so that we can populate it with the data
				bottomBar = FindViewById<LinearLayout>(Resource.Id.bottomBar);

				// txtTitle only gets a new font here. The localized header text goes into
				// txtBasketHistoryTitle through ChangeLanguage.
				TextView txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
				txtBasketHistoryTitle = FindViewById<TextView>(Resource.Id.txtBasketHistoryTitle);

				//Get a reference to the open menu button at the top and set the required events.
				topBarMenuBtn = FindViewById<ImageView>(Resource.Id.topBarMenuBtn);

				imgBasketModuleMybasket = FindViewById<ImageView>(Resource.Id.imgBasketModuleMybasket);

				//change the ttf of the text
				txtTitle.SetTypeface(TypeFaces.getTypeface(this,Consts.fontTitle),TypefaceStyle.Normal);
				// Uses Touch rather than Click so the handler can darken the icon on press and
				// open the menu on release.
				topBarMenuBtn.Touch += OnTopBarMenuBtnTouch;

				//set the animation for the activity
				Animation animation = AnimationUtils.LoadAnimation(this, Resource.Animation.push_right_out);
				// push_right_out is both assigned to the background layout and started on it, so
				// it plays once as the screen appears.
				basketHistoryModuleBgLayout.Animation = animation;
				basketHistoryModuleBgLayout.StartAnimation(animation);
				//Get the module id passed
				moduleId = Intent.GetIntExtra("moduleId",1);

				//Get a reference to the bottommenubar layout so that we can populate it with the data
				bottomBar = FindViewById<LinearLayout>(Resource.Id.bottomBar);
				basketHistoryListview = FindViewById<ListView>(Resource.Id.basketHistoryListview);

				//New Order Caption
				btnNewOrder = FindViewById<Button>(Resource.Id.btnNewOrder);
				// The button has this Click handler and also the Touch handler attached further
				// down. The Touch handler is the path that also empties Utils.BasketItems.
				btnNewOrder.Click += OnNewOrderClick;
				btnNewOrder.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"),TypefaceStyle.Normal);

				//Languages
				txtBasketHistoryTitle.SetTypeface(TypeFaces.getTypeface(this,Consts.fontTitle),TypefaceStyle.Normal);
				// Must run before the order files are read, because it sets txtOrder and
				// txtProduce, which every row label uses.
				ChangeLanguage();

				//find the current page module
				foreach (JToken module in Utils.jsonObject["client_modules"])
				{
					System.Console.WriteLine (module["id"]);
					// Ids are compared as text, so moduleId 7 matches an id of 7 whether the JSON
					// holds it as a number or as a string.
					if(module["id"].ToString().Equals(moduleId.ToString()))
					{
						currentPageModuleJToken = module;
						break;
					}
				}

				// Rebuilt from disk on every creation. If the Orders folder does not exist, the
				// list stays empty and no rows are shown.
				historyOrders = new List<MyBasketHistoryItem>();

				if (System.IO.Directory.Exists (Utils.PersonalFolder + "/Orders")) {
					// i numbers the rows from 1 in the order Directory.GetFiles returns the files,
					// and that order is not guaranteed to be sorted.
					int i = 1;
					foreach (string fileName in System.IO.Directory.GetFiles (Utils.PersonalFolder + "/Orders")) {
						
						var jsonString = File.ReadAllText (fileName);

						FileInfo fi = new FileInfo(fileName);
						string fileNameWithoutPath = fi.Name;
						// Splitting on '-' and '.' turns a name such as 12-3.json into 12, 3 and
						// json. The first part becomes orderNumber and the second is parsed into
						// connection.
						string[] arrStr = fileNameWithoutPath.Split(new char[]{'-','.'});
						int connection=2;
						// The length check guards only the second part; arrStr[0] always exists
						// because Split returns at least one element.
						if (arrStr != null && arrStr.Length>1)
						Int32.TryParse(arrStr[1],out connection);
						Int32.TryParse(arrStr[0],out orderNumber);

						System.Console.WriteLine(jsonString);
						// Parse throws on a file that is not valid JSON, and a missing status,
						// catalog, totalQty, totalPrice or orderTime key makes its ToString call
						// throw. Either way the outer catch logs the exception and the rest of
						// OnCreate, including setting the adapter, is skipped.
						var ord = JObject.Parse (jsonString);
						var ord_status = ord ["status"].ToString ();
						MyBasketHistoryItem item = new MyBasketHistoryItem ();
						JToken items = ord ["orderItems"];

						string catalogId = ord ["catalog"].ToString ();
						// Int32.Parse throws on a non-numeric catalog value, which ends the loop
						// through the outer catch. For a numeric value, the TryParse further down
						// stores the same number again.
						item.CatalogId = Int32.Parse(catalogId);

						var totalQty=ord["totalQty"].ToString();
						var totalPrice=ord["totalPrice"].ToString();

						// With English selected, the third file read gets the label Order 3. The
						// label reflects the position in the list, not the number in the file
						// name.
						item.OrderNumber = txtOrder + i;
						// Only txtProduce separates the values, so with English selected, totalQty
						// 3, totalPrice 12.50 and currency EUR give 3 Produce/12.50EUR.
						item.OrderDescription = totalQty + txtProduce + totalPrice + ord ["currency"];

						string orderTime = ord["orderTime"].ToString();
						DateTime parsedDate;
						// If the text does not match the pattern, TryParseExact leaves parsedDate
						// at DateTime.MinValue, so the row shows that formatted value instead of
						// failing.
						DateTime.TryParseExact(orderTime,"yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture,0,out parsedDate);

						string time = parsedDate.ToString("HH:mm", CultureInfo.InvariantCulture);
						string shortDateString = parsedDate.ToString("dd/MM", CultureInfo.InvariantCulture);

						// Turns the stored yyyy-MM-dd HH:mm:ss stamp into day/month followed by
						// hours:minutes; the year and seconds are dropped.
						item.OrderTime = shortDateString+" "+time;

						// OrderId keeps the number from the file name, and MyBasketModuleActivity
						// receives it when the row is tapped. OrderNumber is only the text label.
						item.OrderId = orderNumber;

						int parsedCatalog;

						Int32.TryParse(ord ["catalog"].ToString(),out parsedCatalog);

						item.CatalogId = parsedCatalog;

						historyOrders.Add (item);
						i += 1;
					}
				}

				//Get the orders from the device storage and make the listview
				MyBasketHistoryOrderAdapter adapter = new MyBasketHistoryOrderAdapter(this, historyOrders);
				// The adapter is built over historyOrders itself, so OnListViewItemClick can use
				// the clicked position as an index into that list.
				basketHistoryListview.Adapter = adapter;
				basketHistoryListview.ItemClick += OnListViewItemClick;

				// On press the button background is tinted with the selected-menu color, and on
				// cancel the tint is removed. On release the tint is removed, the basket is
				// emptied and the order catalog opens for this module.
				btnNewOrder.Touch += (sender, e) => {
					Button btnNewOrder = (Button)sender;
					if( e.Event.Action == MotionEventActions.Down) 
					{					 
						btnNewOrder.Background.SetColorFilter(Resources.GetColor(Resource.Color.main_menu_selected_color), PorterDuff.Mode.Multiply);
					}
					if( e.Event.Action == MotionEventActions.Cancel) 
					{
						btnNewOrder.Background.ClearColorFilter();
					}
					if( e.Event.Action == MotionEventActions.Up) 
					{
						btnNewOrder.Background.ClearColorFilter();

						// Emptying the shared basket here means the catalog opened next starts
						// with no items, even if an earlier order left some.
						Utils.BasketItems.Clear();

						Intent i = new Intent(this, typeof(OrderCatalogModuleActivity));
						//** Clear top of the Stack so that the new activity becomes 
						//* the base activity
						i.SetFlags(ActivityFlags.ClearTop);
						i.PutExtra("moduleId", moduleId);

						StartActivity(i);
					}
				};

				//Populate the top menu
				int count = 0;
				// count is raised for every main_menu entry, whatever its type, so only entries in
				// positions one to five can reach the bottom bar. itemsTop first gets every entry
				// and later drops the first five.
				itemsTop = new List<TopMenuListInfo> ();
				menuItems = new List<string>();
				if (Utils.jsonObject ["main_menu"] != null) {
					//Iterate the module list
					foreach (JToken module in Utils.jsonObject["main_menu"])
					{
						TopMenuListInfo m = new TopMenuListInfo();
						// Name and Type come straight from the JSON. Type later decides whether a
						// popup row is treated as settings, content, invite or a module.
						m.Name = module["name"].ToString();
						m.Type = module["type"].ToString();

						itemsTop.Add(m);
					}					
				}
				// Each pass builds a vertical wrapper holding an icon and a title. The wrapper is
				// added to bottomBar only when its type is one of the eight handled ones and count
				// is still at most five; otherwise the views are dropped.
				foreach (JToken module in Utils.jsonObject["main_menu"])
				{
					System.Console.WriteLine(module["id"]);
					System.Console.WriteLine(module["type"]);
					System.Console.WriteLine(module["name"]);

					LinearLayout moduleWrapper = new LinearLayout(this);
					moduleWrapper.Orientation = Orientation.Vertical;

					LinearLayout.LayoutParams moduleWrapperLayoutParams = 
						new LinearLayout.LayoutParams(
							LinearLayout.LayoutParams.MatchParent,
							LinearLayout.LayoutParams.MatchParent,
							1f
						);
					// Every wrapper has weight 1, so the bar's LinearLayout divides its space
					// evenly among the wrappers added to it.
					moduleWrapper.LayoutParameters = moduleWrapperLayoutParams;

					ImageView moduleIcon = new ImageView(this);
					TextView moduleTitle = new TextView(this);

					LinearLayout.LayoutParams moduleIconLayoutParams = 
						new LinearLayout.LayoutParams(
							LinearLayout.LayoutParams.MatchParent,
							LinearLayout.LayoutParams.MatchParent,
							1f
						);

					// The title has weight 2 against the icon's weight 1 inside the vertical
					// wrapper, so the two views get different shares of its height.
					LinearLayout.LayoutParams moduleTitleLayoutParams = 
						new LinearLayout.LayoutParams(
							LinearLayout.LayoutParams.MatchParent,
							LinearLayout.LayoutParams.MatchParent,
							2f
						);

					moduleIcon.SetAdjustViewBounds(true);
					// A 5 dp top margin converted to pixels by Utils.fromDpToPx, so the spacing is
					// the same on screens of any density.
					moduleIconLayoutParams.SetMargins(0,Utils.fromDpToPx(5),0,0);

					moduleIcon.LayoutParameters = moduleIconLayoutParams;
					moduleTitle.LayoutParameters = moduleTitleLayoutParams;

					// The unit is Px because fromDpToPx has already scaled the 12 dp value; the
					// default SP unit would scale it a second time.
					moduleTitle.SetTextSize(Android.Util.ComplexUnitType.Px,Utils.fromDpToPx(12));
					moduleTitle.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"),TypefaceStyle.Normal);
					moduleTitle.Gravity = GravityFlags.Center;

					// Raised before the type test, so an entry of an unhandled type still uses up
					// one of the five slots.
					count += 1;

					moduleWrapper.SetBackgroundResource(Resource.Drawable.bottom_menu_selected_shape);

					// Each handled type has a selected form and an unselected form. The selected
					// form is used when the entry's id equals moduleId: the wrapper is marked
					// Selected and gets the _selected_new icon and the selected text color.
					if (module["type"].ToString().Equals("page") && count <= 5) 
					{
						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.page_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							// Copies made inside the iteration, so each click lambda holds plain
							// strings for this entry's type and id.
							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							// A tap passes this entry's type and id to OnBottomBarTouch, which
							// starts the matching module screen. This also applies to the
							// highlighted entry, so tapping it starts its screen again.
							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						} 
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.page_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							// Entries that are not selected get the plain icon and the unselected
							// color, but they navigate exactly like the selected one.
							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
					else if (module["type"].ToString().Equals("contact") && count <= 5) 
					{

						// contact entries use the same selected and unselected split, with the
						// contact icons, and open ContactModuleActivity when tapped.
						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.contact_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.contact_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
					else if (module["type"].ToString().Equals("news") && count <= 5) 
					{

						// news entries use the news icons and lead to NewsModuleActivity through
						// OnBottomBarTouch.
						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.news_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.news_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
					else if (module["type"].ToString().Equals("events") && count <= 5) 
					{

						// events entries use the events icons and lead to EventsModuleActivity.
						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.events_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.events_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
					else if (module["type"].ToString().Equals("simple-catalog") && count <= 5) 
					{

						// simple-catalog entries show the catalog icons and open
						// CatalogCategoryListActivity.
						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.catalog_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.catalog_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
					else if (module["type"].ToString().Equals("photos") && count <= 5) 
					{
						// photos entries show the gallery icons and open
						// PhotoGaleryModuleActivity.
						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.photo_gallery_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.photo_gallery_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
					else if (module["type"].ToString().Equals("order-catalog") && count <= 5) 
					{
						// Taps on an order-catalog entry go through OnBottomBarTouch, which opens
						// this history screen or the order catalog depending on
						// Utils.getNumberofOrders.
						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.order_catalog_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.order_catalog_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
					else if (module["type"].ToString().Equals("request-report") && count <= 5) 
					{
						// request-report entries show the request icons and open
						// RequestModuleActivity.
						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.request_and_report_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.request_and_report_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
				}

				//remove the module that are part of the bottom menu
				if(itemsTop.Count >= 5){
					// With eight main_menu entries, RemoveRange(0, 5) leaves entries 5 to 7 at
					// popup positions 0 to 2, and OnMenuListViewClick adds five to get back the
					// main_menu index. With fewer than five entries, all of them fall in the
					// bottom-bar range, so the list is emptied.
					itemsTop.RemoveRange(0, 5);		
				}else{
					itemsTop.Clear();
				}

				//add the settings button
				TopMenuListInfo settings = new TopMenuListInfo();
				// The settings and content items have no module id. OnMenuListViewClick recognises
				// them by Type before it tries the lookup at position plus five, which matters
				// because they sit after the module entries.
				settings.Type = "settings";
				itemsTop.Add(settings);
				// The content item is added only when salesAgent reads true ignoring case. That
				// covers both a JSON boolean, whose ToString gives True, and the string true.
				if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject ["salesAgent"] != null && Utils.userInfoJsonObject ["salesAgent"].ToString ().ToLower ().Equals ("true")) {
					TopMenuListInfo cont = new TopMenuListInfo();
					cont.Type = "content";
					itemsTop.Add(cont);
				}

				LayoutInflater layoutInflater = (LayoutInflater)GetSystemService (LayoutInflaterService);
				// Inflated once and reused by every PopupWindow the top button creates. The button
				// handler detaches it from its previous parent before each reuse.
				popupView = layoutInflater.Inflate (Resource.Layout.SliderOptionsLayout, null, false);		

				menuListView = popupView.FindViewById<ListView> (Resource.Id.menu_listview);
				sliderImgMenu = popupView.FindViewById<ImageView> (Resource.Id.sliderImgMenu);
				// Tapping the slider image inside the menu slides the content out and closes the
				// window.
				sliderImgMenu.Click += OnMenuSliderImgClick ;

				//adapter for listview
				menuListView.Adapter = new TopMenuListAdapter (this, itemsTop);
				menuListView.ItemClick += OnMenuListViewClick;

				// Restores the PIN dialog after recreation from the flag and texts saved by
				// OnSaveInstanceState. The background thread posts straight back to the UI thread,
				// so the dialog is built only after OnCreate has returned.
				if (bundle != null) {
					if (bundle.GetBoolean ("showPopUpContentSave") == true) {

						ThreadStart tStart = delegate {	
							this.RunOnUiThread (() => {
								// ShowPinPopUp assigns pin and nameClient, so the saved texts can
								// only be put back after it returns.
								ShowPinPopUp();

								if(bundle.GetString ("txtPinSave") != null){
									pin.Text = bundle.GetString ("txtPinSave");
								}
								if(bundle.GetString ("txtNameSave") != null){
									nameClient.Text = bundle.GetString ("txtNameSave");
								}
							});
						};
						Thread backgroundThread = new Thread (tStart);
						backgroundThread.Start ();	
					}
				}
			} 
			catch (Exception e) 
			{
				// An exception at any step is logged and swallowed, leaving the screen built only
				// as far as the steps that completed.
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Saves the PIN dialog state under the keys OnCreate reads back. Whenever the flag is
		/// true, pin and nameClient exist, because ShowPinPopUp assigns them before it sets the
		/// flag.
		/// </summary>
		protected override void OnSaveInstanceState (Bundle outState)
		{
			try {
				if (showPopUpContent == true) {
					outState.PutBoolean ("showPopUpContentSave", true);

					if (pin.Text != null) {
						outState.PutString ("txtPinSave", pin.Text);
					}
					if (nameClient.Text != null) {
						outState.PutString ("txtNameSave", nameClient.Text);
					}
				} else {
					// Writing false explicitly makes a restored bundle skip the dialog.
					outState.PutBoolean ("showPopUpContentSave", false);
				}
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Opens the tapped saved order in MyBasketModuleActivity. It passes the order's file-name
		/// number, its list position, the module id and its catalog id.
		/// </summary>
		void OnListViewItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			try 
			{
				Intent i = new Intent(this, typeof(MyBasketModuleActivity));
				//** Clear top of the Stack so that the new activity becomes 
				//* the base activity
				i.SetFlags(ActivityFlags.ClearTop);
				// orderId is sent as text while historyIndex and catalogId are sent as ints, so
				// the receiving screen must read each with the matching getter.
				i.PutExtra("orderId", historyOrders[e.Position].OrderId.ToString());
				i.PutExtra("historyIndex", e.Position);
				i.PutExtra("moduleId", moduleId);
				i.PutExtra("catalogId", historyOrders[e.Position].CatalogId);

				//** start the activity and pass the module Id
				StartActivity(i);

			} 
			catch (Exception ex) 
			{
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Refreshes the screen in place for a new launch intent: it replaces the stored Intent,
		/// reloads the JSON, reads the module id again, and rebuilds the order list and the bottom
		/// bar. The popup menu list built in OnCreate is left as it is.
		/// </summary>
		protected override void OnNewIntent (Intent intent)
		{			
			base.OnNewIntent (intent);

			try 
			{
				// Replaces the stored Intent so later reads of Intent see the new extras, not the
				// ones from the first launch.
				Intent = intent;

				//Get the json data again when the activity is reused via the singletop launchmodestrategy
				Utils.loadApplicationData ();

				//Set the new listView that will display the new data
				basketHistoryListview.Adapter = null;

				//Get the new module id passed
				moduleId = intent.GetIntExtra ("moduleId", 1);

				//find the current page module
				foreach (JToken module in Utils.jsonObject["client_modules"])
				{
					System.Console.WriteLine (module["id"]);
					if(module["id"].ToString().Equals(moduleId.ToString()))
					{
						currentPageModuleJToken = module;
						break;
					}
				}

				// A new list replaces the old one before the new adapter is set, so
				// OnListViewItemClick always indexes the list the adapter shows.
				historyOrders = new List<MyBasketHistoryItem>();

				//Languages
				ChangeLanguage();
				// ChangeLanguage has just run, so txtOrder and txtProduce match the current
				// language before the labels are built.
				int i = 1;
				if (System.IO.Directory.Exists (Utils.PersonalFolder + "/Orders")) {
					foreach (string fileName in System.IO.Directory.GetFiles (Utils.PersonalFolder + "/Orders")) {

						var jsonString = File.ReadAllText (fileName);

						FileInfo fi = new FileInfo(fileName);
						string fileNameWithoutPath = fi.Name;
						// Same name format as in OnCreate: the part before the first '-' or '.'
						// becomes the order number, and 0 if it is not numeric.
						string[] arrStr = fileNameWithoutPath.Split(new char[]{'-','.'});
						int connection=2;
						if (arrStr != null && arrStr.Length>1)
							Int32.TryParse(arrStr[1],out connection);
						Int32.TryParse(arrStr[0],out orderNumber);

						System.Console.WriteLine(jsonString);
						// Here the status key is not read and catalog goes only through TryParse,
						// so a non-numeric catalog gives CatalogId 0 instead of an exception. A
						// missing totalQty, totalPrice or orderTime key still throws into the
						// catch below.
						var ord = JObject.Parse (jsonString);

						MyBasketHistoryItem item = new MyBasketHistoryItem ();
						JToken items = ord ["orderItems"];

						var totalQty=ord["totalQty"].ToString();
						var totalPrice=ord["totalPrice"].ToString();

						item.OrderNumber = txtOrder + i;
						item.OrderDescription = totalQty + txtProduce + totalPrice + ord ["currency"];

						string orderTime = ord["orderTime"].ToString();
						DateTime parsedDate;
						// A stamp that does not match the pattern leaves parsedDate at
						// DateTime.MinValue.
						DateTime.TryParseExact(orderTime,"yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture,0,out parsedDate);

						string time = parsedDate.ToString("HH:mm", CultureInfo.InvariantCulture);
						string shortDateString = parsedDate.ToString("dd/MM", CultureInfo.InvariantCulture);

						item.OrderTime = shortDateString+" "+time;

						item.OrderId = orderNumber;

						int parsedCatalog;

						Int32.TryParse(ord ["catalog"].ToString(),out parsedCatalog);

						item.CatalogId = parsedCatalog;

						historyOrders.Add (item);
						i += 1;
					}
				}

				//Get the orders from the device storage and make the listview
				MyBasketHistoryOrderAdapter adapter = new MyBasketHistoryOrderAdapter(this, historyOrders);
				basketHistoryListview.Adapter = adapter;

				//Clear the bottom menu bar and repopulate
				//remove all the views from the bottom bar
				if (bottomBar != null) {
					bottomBar.RemoveAllViews();
				}
				int count = 0;
				// Rebuilt against the new moduleId, so the highlight moves to the entry now being
				// shown.
				foreach (JToken module in Utils.jsonObject["main_menu"])
				{
					System.Console.WriteLine(module["id"]);
					System.Console.WriteLine(module["type"]);
					System.Console.WriteLine(module["name"]);

					LinearLayout moduleWrapper = new LinearLayout(this);
					moduleWrapper.Orientation = Orientation.Vertical;

					LinearLayout.LayoutParams moduleWrapperLayoutParams = 
						new LinearLayout.LayoutParams(
							LinearLayout.LayoutParams.MatchParent,
							LinearLayout.LayoutParams.MatchParent,
							1f
						);
					moduleWrapper.LayoutParameters = moduleWrapperLayoutParams;

					ImageView moduleIcon = new ImageView(this);
					TextView moduleTitle = new TextView(this);

					LinearLayout.LayoutParams moduleIconLayoutParams = 
						new LinearLayout.LayoutParams(
							LinearLayout.LayoutParams.MatchParent,
							LinearLayout.LayoutParams.MatchParent,
							1f
						);

					LinearLayout.LayoutParams moduleTitleLayoutParams = 
						new LinearLayout.LayoutParams(
							LinearLayout.LayoutParams.MatchParent,
							LinearLayout.LayoutParams.MatchParent,
							2f
						);

					moduleIcon.SetAdjustViewBounds(true);
					// The same 5 dp icon margin as in the first build, converted for the screen
					// density.
					moduleIconLayoutParams.SetMargins(0,Utils.fromDpToPx(5),0,0);

					moduleIcon.LayoutParameters = moduleIconLayoutParams;
					moduleTitle.LayoutParameters = moduleTitleLayoutParams;

					// Pixel unit, because fromDpToPx has already applied the density.
					moduleTitle.SetTextSize(Android.Util.ComplexUnitType.Px,Utils.fromDpToPx(12));
					moduleTitle.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"),TypefaceStyle.Normal);
					moduleTitle.Gravity = GravityFlags.Center;

					// Each entry uses up a slot whether or not its type is drawn.
					count += 1;

					moduleWrapper.SetBackgroundResource(Resource.Drawable.bottom_menu_selected_shape);

					if (module["type"].ToString().Equals("page") && count <= 5) 
					{
						// The highlight test uses the moduleId read from the new intent.
						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.page_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							// The lambda captures this entry's type and id and passes them to
							// OnBottomBarTouch on tap.
							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						} 
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.page_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
					else if (module["type"].ToString().Equals("contact") && count <= 5) 
					{

						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.contact_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.contact_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
					else if (module["type"].ToString().Equals("news") && count <= 5) 
					{

						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.news_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.news_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
					else if (module["type"].ToString().Equals("events") && count <= 5) 
					{

						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.events_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.events_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
					else if (module["type"].ToString().Equals("simple-catalog") && count <= 5) 
					{

						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.catalog_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.catalog_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
					else if (module["type"].ToString().Equals("photos") && count <= 5) 
					{
						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.photo_gallery_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.photo_gallery_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
					else if (module["type"].ToString().Equals("order-catalog") && count <= 5) 
					{
						// order-catalog again goes through the order-count check in
						// OnBottomBarTouch.
						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.order_catalog_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.order_catalog_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
					else if (module["type"].ToString().Equals("request-report") && count <= 5) 
					{
						if (module ["id"].ToString ().Equals (moduleId.ToString ())) 
						{
							// it's selected, highlight
							moduleWrapper.Selected = true;

							moduleIcon.SetImageResource (Resource.Drawable.request_and_report_bottom_menu_icon_selected_new);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_selected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
						else 
						{
							// no not selected
							moduleIcon.SetImageResource (Resource.Drawable.request_and_report_bottom_menu_icon);

							moduleTitle.Text = module ["name"].ToString ();

							moduleTitle.SetTextColor (this.Resources.GetColor (Resource.Color.main_menu_unselected_color));

							moduleWrapper.AddView (moduleIcon);
							moduleWrapper.AddView (moduleTitle);

							string menuType = module ["type"].ToString ();
							string menuid = module ["id"].ToString ();

							moduleWrapper.Click += (sender, e) => {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};

							bottomBar.AddView (moduleWrapper);
						}
					}
				}

			} 
			catch (Exception e)
			{
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Press tints the menu icon and cancel clears the tint. Release builds a new PopupWindow
		/// around the shared popupView and shows it at the top right of the screen.
		/// </summary>
		private void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e) 
		{ 			

			try
			{
				ImageView topMenuBtn = (ImageView)sender;
				// is it the down event?
				if(e.Event.Action == MotionEventActions.Down)
				{
					// Multiply with RGB 100,100,100 scales each color channel to about 39 percent
					// (100/255), darkening the icon while it is pressed.
					topMenuBtn.SetColorFilter(new Android.Graphics.Color(100,100,100), PorterDuff.Mode.Multiply);
				}
				if(e.Event.Action == MotionEventActions.Cancel)
				{
					topMenuBtn.ClearColorFilter();					
				}
				if(e.Event.Action == MotionEventActions.Up)
				{
					topMenuBtn.ClearColorFilter();

					//construct the contents of our popup window				
					// the popup window itself
					popupWindow = new PopupWindow(this);
					popupWindow.Touchable = true; 
					popupWindow.Focusable = true;
					// Set to true here, but set to false a few lines below before the window is
					// shown, so the final value is false.
					popupWindow.OutsideTouchable = true;

					//Set the popup window width to be 200 dp
					popupWindow.Width = Utils.fromDpToPx(200);
					//Set the popup window height to be same as screen height
					popupWindow.Height = LinearLayout.LayoutParams.MatchParent; 

					// Workaround to make back key exit popup.
					popupWindow.OutsideTouchable = false;

					// set popup window content view
					popupWindow.ContentView = popupView;	

					// Required to support keyboard visibility
					popupWindow.SetBackgroundDrawable (new Android.Graphics.Drawables.BitmapDrawable());		

					// avoid already have a parent exception
					if (popupView.Parent != null) 
					{
						((ViewGroup)popupView.Parent).RemoveView(popupView);
					}

					//get the popup window content view
					view = popupWindow.ContentView; 
					//show the popup window
					popupWindow.ShowAtLocation(sender as View, GravityFlags.Top | GravityFlags.Right, 0, 0);

					//Create the animation to make the popup window "slide" to view port on top of the activity layout
					TranslateAnimation translate = new TranslateAnimation( 400, 0, 0, 0 );								
					// Slides from 400 pixels to the right back to the resting position over 500
					// ms, with this activity as its listener.
					translate.Duration = 500;

					translate.SetAnimationListener (this);
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog (ex);
			} 
		}

		/// <summary>
		/// Closes the popup, then acts on the tapped row by its Type: settings opens
		/// LanguageSetupActivity, content opens the PIN dialog if Utils.CheckModules4Loader passes,
		/// and invite shows a wait dialog and then the invite alert. Any other row is treated as a
		/// module at main_menu index position plus five.
		/// </summary>
		private void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
		{			 
			try
			{
				popupWindow.Dismiss();

				// Type is lowered before the compare, so JSON types in any letter case still match
				// settings, content and invite.
				if (itemsTop [e.Position].Type.ToLower ().Equals ("settings")) {
					Intent i = new Intent(this, typeof(LanguageSetupActivity));
					//** Clear top of the Stack so that the new activity becomes 
					//* the base activity
					i.SetFlags(ActivityFlags.ClearTop);

					//** start the activity and pass the module Id
					StartActivity(i);
				}else if (itemsTop [e.Position].Type.ToLower ().Equals ("content")) {

					string message = string.Empty;
					// When CheckModules4Loader returns false, the message it fills is shown in an
					// error dialog instead of the PIN prompt.
					if (Utils.CheckModules4Loader (this, out message))
						ShowPinPopUp ();
					else
						Utils.displayMessage ("Error", message, this);

				}else if (itemsTop [e.Position].Type.ToLower ().Equals ("invite")) {

					string messageInvite = string.Empty;
					// Any language other than it or en leaves the wait message empty.
					if (Utils.selectedLanguage == "it") 
						messageInvite = "Attendere";
					else if (Utils.selectedLanguage == "en") 
						messageInvite = "Wait";

					var progressDialog = ProgressDialog.Show (this, string.Empty, messageInvite, false);
					// The invite alert is created on a pool thread after a one-second pause; only
					// the progress dialog's dismissal is posted to the UI thread.
					ThreadPool.QueueUserWorkItem(o => {
						Thread.Sleep (1000);
						InviteFriend invite = new InviteFriend();
						invite.InviteFriendAlert(this);
						this.RunOnUiThread(() => { progressDialog.Dismiss(); });//we explicitly marshal the call onto the main thread for the UI
					});
				}
				else{

					int idModule = 1;
					// Example: with eight main_menu entries, popup position 1 maps to
					// main_menu[6]. A non-numeric id leaves idModule at 0, because TryParse writes
					// 0 when it fails.
					Int32.TryParse(Utils.jsonObject ["main_menu"] [e.Position + 5] ["id"].ToString (),out idModule);
					// A type with no matching case opens nothing, and the popup has already been
					// dismissed.
					switch(Utils.jsonObject["main_menu"][e.Position + 5]["type"].ToString())
					{
					case "contact":
						Intent i = new Intent(this, typeof(ContactModuleActivity));
						i.SetFlags(ActivityFlags.ClearTop);
						i.PutExtra("moduleId", idModule);
						StartActivity(i);
						break;
					case "page":
						Intent p = new Intent(this, typeof(PageModuleActivity));
						p.SetFlags(ActivityFlags.ClearTop);
						p.PutExtra("moduleId", idModule);
						StartActivity(p);
						break;
					case "simple-catalog":
						Intent c = new Intent(this, typeof(CatalogCategoryListActivity));
						c.SetFlags(ActivityFlags.ClearTop);
						c.PutExtra("moduleId", idModule);
						StartActivity(c);
						break;
					case "order-catalog":
						Intent o;
						// getNumberofOrders picks the target: when it returns true, this history
						// screen opens again with the new module id; when false, the order catalog
						// opens.
						if (Utils.getNumberofOrders())
							o = new Intent(this, typeof(MyBasketHistoryActivity));
						else
							o = new Intent(this, typeof(OrderCatalogModuleActivity));
						o.SetFlags(ActivityFlags.ClearTop);
						o.PutExtra("moduleId", idModule);
						StartActivity(o);
						break;
					case "news":
						Intent n = new Intent(this, typeof(NewsModuleActivity));
						n.SetFlags(ActivityFlags.ClearTop);
						n.PutExtra("moduleId", idModule);
						StartActivity(n);
						break;
					case "events":
						Intent ev = new Intent(this, typeof(EventsModuleActivity));
						ev.SetFlags(ActivityFlags.ClearTop);
						ev.PutExtra("moduleId", idModule);
						StartActivity(ev);
						break;
					case "photos":
						Intent f = new Intent(this, typeof(PhotoGaleryModuleActivity));
						f.SetFlags(ActivityFlags.ClearTop);
						f.PutExtra("moduleId", idModule);
						StartActivity(f);
						break;
					case "request-report":
						Intent r = new Intent(this, typeof(RequestModuleActivity));
						r.SetFlags(ActivityFlags.ClearTop);
						r.PutExtra("moduleId", idModule);
						StartActivity(r);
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
		/// Starts the screen for a bottom-bar entry's type, with ClearTop and the entry's module
		/// id. Convert.ToInt32 throws on a non-numeric id, and the catch logs it so nothing opens.
		/// A type with no case falls through the switch with no action.
		/// </summary>
		private void OnBottomBarTouch(object sender, EventArgs e,String type, String id){
			try 
			{
				int idModule = System.Convert.ToInt32(id);
				switch(type)
				{
				case "contact":
						Intent i = new Intent(this, typeof(ContactModuleActivity));
						i.SetFlags(ActivityFlags.ClearTop);
						i.PutExtra("moduleId", idModule);
						StartActivity(i);
					break;
				case "page":
						Intent p = new Intent(this, typeof(PageModuleActivity));
						p.SetFlags(ActivityFlags.ClearTop);
						p.PutExtra("moduleId", idModule);
						StartActivity(p);
					break;
				case "news":
						Intent n = new Intent(this, typeof(NewsModuleActivity));
						n.SetFlags(ActivityFlags.ClearTop);
						n.PutExtra("moduleId", idModule);
						StartActivity(n);
					break;
				case "simple-catalog":
						Intent c = new Intent(this, typeof(CatalogCategoryListActivity));
						c.SetFlags(ActivityFlags.ClearTop);
						c.PutExtra("moduleId", idModule);
						StartActivity(c);
					break;
					case "order-catalog":
						Intent o;
						// The same order-count check as in the popup menu: the history screen when
						// it returns true, otherwise the catalog.
						if (Utils.getNumberofOrders())
							o = new Intent(this, typeof(MyBasketHistoryActivity));
						else
							o = new Intent(this, typeof(OrderCatalogModuleActivity));
						o.SetFlags(ActivityFlags.ClearTop);
						o.PutExtra("moduleId", idModule);
						StartActivity(o);
					break;
				case "events":
						Intent ev = new Intent(this, typeof(EventsModuleActivity));
						ev.SetFlags(ActivityFlags.ClearTop);
						ev.PutExtra("moduleId", idModule);
						StartActivity(ev);
					break;
				case "photos":
						Intent f = new Intent(this, typeof(PhotoGaleryModuleActivity));
						f.SetFlags(ActivityFlags.ClearTop);
						f.PutExtra("moduleId", idModule);
						StartActivity(f);
					break;
				case "request-report":
						Intent r = new Intent(this, typeof(RequestModuleActivity));
						r.SetFlags(ActivityFlags.ClearTop);
						r.PutExtra("moduleId", idModule);
						StartActivity(r);
					break;					
				}

			} 
			catch (Exception ex) 
			{
				Utils.writeToDeviceLog (ex);
			}			
		}

		/// <summary>
		/// Opens the order catalog for the current module without touching Utils.BasketItems; the
		/// Touch handler in OnCreate is the path that clears the basket.
		/// </summary>
		private void OnNewOrderClick(object sender, EventArgs e)
		{ 
			try
			{
				Intent i = new Intent(this, typeof(OrderCatalogModuleActivity));
				//** Clear top of the Stack so that the new activity becomes 
				//* the base activity
				i.SetFlags(ActivityFlags.ClearTop);
				i.PutExtra("moduleId", moduleId);
				StartActivity(i);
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
			// Forces a garbage collection once the screen is no longer visible.
			System.GC.Collect();
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();

			try 
			{
				if (basketHistoryModuleBgLayout != null) 
				{
					// Detaches the drawable callbacks and disposes the child views, so their
					// managed wrappers release the Java objects behind them.
					unbindDrawables(basketHistoryModuleBgLayout);
				}
				System.GC.Collect();
			}
			catch (Exception e) 
			{
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// For it or en, sets the header, the button text, the basket image and the row text
		/// fragments. Any other language leaves all of them as they were, including fragments that
		/// are still null on first use.
		/// </summary>
		void ChangeLanguage ()
		{
			try {
				if (Utils.selectedLanguage == "it") {

					txtBasketHistoryTitle.Text = "Riepilogo Ordinazione";

					btnNewOrder.Text = "Nuovo Ordine";
					imgBasketModuleMybasket.SetImageResource(Resource.Drawable.mybasket_menu_selection_it);
					txtProduce = " Prodotto/";
					txtOrder="Ordine ";
				} else if (Utils.selectedLanguage == "en") {
					txtBasketHistoryTitle.Text = "Summary Order";
					btnNewOrder.Text = "New Order";
					imgBasketModuleMybasket.SetImageResource(Resource.Drawable.mybasket_menu_selection_en);
					txtProduce = " Produce/";
					txtOrder="Order ";
				}
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Walks the view tree depth first. For each view it clears the background's callback; for
		/// a group it recurses into each child and disposes it, then removes all children. Children
		/// are removed only after the loop, so ChildCount stays fixed while the loop indexes them.
		/// </summary>
		void unbindDrawables(View rootView)
		{
			try {
				if (rootView.Background != null) {
					rootView.Background.SetCallback(null);
				}

				if (rootView is ViewGroup) {
					for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++) {
						unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
						((ViewGroup)rootView).GetChildAt(i).Dispose();
					}
					// AdapterView subclasses such as ListView throw UnsupportedOperationException
					// from RemoveAllViews, and this catch lets the walk continue past them.
					try {
						((ViewGroup)rootView).RemoveAllViews();
					} catch (Java.Lang.UnsupportedOperationException) {
						//ignore, because of unknown reason this issue occurs
					}
				}
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Slides the popup content 400 pixels to the right over 500 ms, then closes the window in
		/// two ways: the animation's end event and a thread that waits 500 ms. Both call Dismiss on
		/// the current popupWindow.
		/// </summary>
		private void OnMenuSliderImgClick (object sender, EventArgs e){ 
			Thread background = new Thread (new ThreadStart (TimeoutBeforeFinish));
			TranslateAnimation translate = new TranslateAnimation(0,400, 0, 0 );								
			translate.Duration = 500;
			view.StartAnimation (translate);
			// Subscribing after StartAnimation still catches the end, because the animation
			// finishes on a later frame.
			translate.AnimationEnd += OnAniamtionEnd;
			background.Start ();
		}

		private void OnAniamtionEnd (object sender, Animation.AnimationEndEventArgs e){
			popupWindow.Dismiss();
		}

		/// <summary>
		/// Builds and shows a dialog asking for a PIN and a client name, with a list of saved
		/// clients to pick from or delete. Confirming with a valid PIN while online stores the
		/// client name if it is new, saves the list, and opens ContentLoaderActivity with the name
		/// and its index.
		/// </summary>
		private void ShowPinPopUp(){
			try{
				
				TextView textTitle,  textNameClient, textListClient;
				Button btnYes, btnNo;

				LayoutInflater layoutInflater = (LayoutInflater)GetSystemService (LayoutInflaterService);
				View popupViewPin = layoutInflater.Inflate (Resource.Layout.PopUpLoginLayout, null, false);		


				textTitle = popupViewPin.FindViewById<TextView> (Resource.Id.textPopUpTitle);
				textNameClient = popupViewPin.FindViewById<TextView> (Resource.Id.textNameClient);
				textListClient = popupViewPin.FindViewById<TextView> (Resource.Id.textListClient);
				// Assigned to fields rather than locals, so OnSaveInstanceState and the restore
				// path in OnCreate can reach the latest dialog's inputs.
				pin = popupViewPin.FindViewById<EditText> (Resource.Id.pinPopUp);
				nameClient = popupViewPin.FindViewById<EditText> (Resource.Id.nameClient);
				btnYes = popupViewPin.FindViewById<Button> (Resource.Id.yesPopUp);
				btnNo = popupViewPin.FindViewById<Button> (Resource.Id.noPopUp);
				ListView listClients = popupViewPin.FindViewById<ListView> (Resource.Id.listClients);

				//Languages 
				pin.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"),TypefaceStyle.Normal);
				nameClient.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"),TypefaceStyle.Normal);
				btnYes.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"),TypefaceStyle.Normal);
				btnNo.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"),TypefaceStyle.Normal);
				textTitle.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"),TypefaceStyle.Normal);
				textNameClient.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"),TypefaceStyle.Normal);
				textListClient.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"),TypefaceStyle.Normal);

				// The message texts start empty and stay empty for languages other than it and en.
				string btnCancel = string.Empty;
				string messagedelete = string.Empty;
				string messagePIN = string.Empty;
				string messageClient = string.Empty;
				string messageWrongPIN = string.Empty;
				string messageInternet = string.Empty;
				//Languages 
				if (Utils.selectedLanguage == "it") 
				{	
					textTitle.Text = "Si prega di inserire il PIN:";
					textNameClient.Text = "Nome del cliente:";
					textListClient.Text = "Elenco clienti:";
					btnCancel = "Esci";
					messagedelete = "Vuoi eliminare il record?";
					messagePIN = "Inserire PIN!";
					messageClient = "Inserire il nome del cliente!";
					messageWrongPIN = "PIN sbagliato";
					messageInternet = "Nessuna connessione Internet!";
				}
				else if (Utils.selectedLanguage == "en")
				{
					textTitle.Text = "Please insert Pin number:";
					textNameClient.Text = "Client name:";
					textListClient.Text = "List of Clients:";
					btnCancel = "Cancel";
					messagedelete = "Do you want to delete the record?";
					messagePIN = "Insert PIN!";
					messageClient = "Insert client name!";
					messageWrongPIN = "Wrong PIN";
					messageInternet = "No Internet Connection!";
				}
				btnNo.Text = btnCancel;

				//popup window - custom
				var popupWindowPin = new Android.App.AlertDialog.Builder(this).Create();
				popupWindowPin.Window.SetBackgroundDrawable (new Android.Graphics.Drawables.ColorDrawable (Android.Graphics.Color.Transparent));
				// Touching outside the dialog does not close it.
				popupWindowPin.SetCanceledOnTouchOutside(false);
				popupWindowPin.SetView (popupViewPin,0,0,0,0);

				// A null result from LoadClientModules4Loader is replaced with an empty list, so
				// the adapter and later Add calls work on a real list.
				Utils.clients = Utils.LoadClientModules4Loader ();
				if (Utils.clients == null) {
					Utils.clients = new List<ClientModules> ();
				}

				PopupListAdapter adapterList = new PopupListAdapter (this, Utils.clients);

				listClients.Adapter = adapterList;
				// Tapping a saved client copies its name into the name field.
				listClients.ItemClick += (sender, e) => {
					OnListItemClick (sender, e, nameClient );
				};
				listClients.ItemLongClick += (sender, e) => {

					//refresh the list on a cancel
					listClients.InvalidateViews ();

					// A long press asks for confirmation. OK removes the entry at the pressed
					// position from Utils.clients, saves the list, and builds a new adapter so the
					// list shows the new contents.
					Android.App.AlertDialog alertDialog = new Android.App.AlertDialog.Builder (this).Create ();
					alertDialog.SetMessage (messagedelete);
					alertDialog.SetButton ("OK", (s1, e1) => {
						Utils.clients.RemoveAt (e.Position);
						Utils.SaveClientModules4Loader (this);

						adapterList = new PopupListAdapter (this, Utils.clients); 	
						listClients.Adapter = adapterList;

					});
					alertDialog.SetButton2 (btnCancel, (s1, e1) => {
						alertDialog.Dismiss ();
					});
					alertDialog.Show ();
				};

				// Checks run in this order: an empty PIN only sets a hint; an empty name sets a
				// hint and stops; otherwise internet access is tested before the PIN. The PIN
				// check is not chained to the name check, so an empty PIN with a name present goes
				// on to the PIN test, and when that test fails the wrong-PIN hint replaces the
				// first one.
				btnYes.Click += (sender, e) => {
					if (pin.Text == string.Empty) {
						pin.Hint = messagePIN;
						pin.SetHintTextColor( Android.Graphics.Color.ParseColor("#fffe0000"));
					}
					if (nameClient.Text==string.Empty) {
						nameClient.Hint=messageClient;
						nameClient.SetHintTextColor( Android.Graphics.Color.ParseColor("#fffe0000"));
					} else if (Utils.testForInternet ()) {
						// Utils.checkPin runs first and the length must then be exactly 4; both
						// must hold.
						if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4) {
							string clientName = nameClient.Text.ToString ();

							try {
								// Single finds the one entry whose name matches ignoring case.
								// When it throws, the catch adds a new ClientModules with the
								// typed name.
								ClientModules cm = Utils.clients.Single (cl => cl.Clientname.ToLower ().Equals (clientName.ToLower ()));
							} catch {
								ClientModules cm = new ClientModules ();
								cm.Clientname = clientName;
								Utils.clients.Add (cm);
							}
								
							Utils.SaveClientModules4Loader (this);

							// The second Single finds the entry just matched or added, and its
							// position becomes the ClientIndex extra.
							ClientModules cm1 = Utils.clients.Single (cl => cl.Clientname.ToLower ().Equals (clientName.ToLower ()));
							int clientIndex = Utils.clients.IndexOf (cm1);

							Intent i = new Intent (this, typeof(ContentLoaderActivity));
							//** Clear top of the Stack so that the new activity becomes 
							//* the base activity
							i.SetFlags (ActivityFlags.ClearTop);
							i.PutExtra ("nameClient", clientName);
							i.PutExtra ("ClientIndex", clientIndex);

							StartActivity (i);
							popupWindowPin.Dismiss ();
						} 
						else {
							// A rejected PIN clears the field and shows the wrong-PIN hint, and
							// the dialog stays open.
							pin.Text = string.Empty;
							pin.Hint = messageWrongPIN;
							pin.SetHintTextColor( Android.Graphics.Color.ParseColor("#fffe0000"));
						}
					} 
					else 
					{
						// Without internet the dialog closes and an error is shown, so the typed
						// text is lost.
						popupWindowPin.Dismiss ();
						Utils.displayError (messageInternet, this);
					}
				};

				// Clearing the flag on dismissal covers every way the dialog can close, so a later
				// save stores false.
				popupWindowPin.DismissEvent += (sender, e) => {
					showPopUpContent = false;
				};

				btnNo.Click += (sender, e) => popupWindowPin.Dismiss();

				popupWindowPin.Show();
				// Set only after Show, so a failure while building the dialog leaves the flag
				// false.
				showPopUpContent = true;
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Copies the client name at the tapped position into the given text box. The position
		/// matches Utils.clients because the list's adapter is built from that list.
		/// </summary>
		private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient){

			txtNameClient.Text = Utils.clients[e.Position].Clientname;		
		}

		#region IAnimationListener implementation

		void Animation.IAnimationListener.OnAnimationEnd (Animation animation)
		{}

		void Animation.IAnimationListener.OnAnimationRepeat (Animation animation)
		{}

		void Animation.IAnimationListener.OnAnimationStart (Animation animation)
		{			
			// Starts the animation it receives on the popup content view.
			view.StartAnimation (animation);
		}

		#endregion

		/// <summary>
		/// Runs on its own thread: it waits 500 ms, the length of the slide-out, then posts the
		/// popup dismissal to the UI thread, because PopupWindow must be used from that thread.
		/// </summary>
		private void TimeoutBeforeFinish ()
		{	
			try{
				Thread.Sleep (500);
				// force the popup window to go back to its place
				this.RunOnUiThread (() => {
					popupWindow.Dismiss();
					System.Console.WriteLine("DISMIS");
				});//end of run on ui thread
			}catch(Exception e){
				Utils.writeToDeviceLog (e);
			}
		} //end of timeout
	}
}

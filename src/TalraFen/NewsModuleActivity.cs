/*
 * Shows the list of news items for one client module, read from the app's cached JSON data, and
 * surrounds it with a bottom tab bar and a slide-in top menu that open other module activities.
 * OnCreate loads the shared Utils data, finds the module whose id matches the "moduleId" extra,
 * picks a language, and fills the list. It then builds the bottom tabs from "main_menu" and gives
 * the remaining menu entries, plus invite, home, settings and sales-agent content buttons, to the
 * popup menu. OnNewIntent repeats the list and tab building when this activity is brought back to
 * the front with a new module id. A PIN dialog for sales agents records a client in Utils.clients,
 * opens the content loader, and keeps its open state and typed text across activity recreation.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.Graphics;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Content.PM;

namespace TalraFen
{
	/// <summary>
	/// Activity for one news module; it also listens to animations so the top-menu popup can react
	/// to them.
	/// </summary>
	[Activity (Label = "News Module Activity", Theme="@style/noAnimTheme", HardwareAccelerated=true)]			
	public class NewsModuleActivity : BaseActivity, Animation.IAnimationListener
	{
		/// <summary>
		/// News list; its adapter is replaced each time the module's data is loaded.
		/// </summary>
		ListView listview;
		/// <summary>
		/// newsbglayout slides down on every load, and bottomBar receives one tab view per shown
		/// menu entry.
		/// </summary>
		LinearLayout newsbglayout, bottomBar;
		TextView txtTitle;

		/// <summary>
		/// Created anew on each release of the top-bar menu button, and dismissed by menu clicks
		/// and by the slide-out.
		/// </summary>
		PopupWindow popupWindow;
		/// <summary>
		/// Top-menu content, inflated once in OnCreate and attached to each new popupWindow.
		/// </summary>
		View popupView;
		ListView menuListView;

		/// <summary>
		/// The "client_modules" entry whose "id" matches moduleId; it stays null if no entry
		/// matches.
		/// </summary>
		JToken currentPageModuleJToken;
		/// <summary>
		/// News array for the chosen language. Item clicks read it too, to check positions and to
		/// pass the whole array on.
		/// </summary>
		JToken eventsArrayJToken;
		NewsModuleItemAdapter newsListAdapter;
		/// <summary>
		/// Read from the "moduleId" intent extra, with 1 when the extra is absent.
		/// </summary>
		int moduleId;
		/// <summary>
		/// Module title in the chosen language. It is shown in the header and passed on with each
		/// opened news item.
		/// </summary>
		string title;

		//For the menu of the top bar
		List<TopMenuListInfo> itemsTop;
		/// <summary>
		/// Tapping this image slides the popup content out and closes the popup.
		/// </summary>
		ImageView sliderImgMenu;
		/// <summary>
		/// The content view of the current popup, the one the slide-out animation runs on.
		/// </summary>
		View view;
		LinearLayout layoutDivider;

		/// <summary>
		/// Set only by ShowPinPopUp; OnSaveInstanceState reads them while showPopUpContent is true.
		/// </summary>
		EditText pin;
		EditText nameClient;
		/// <summary>
		/// True from the moment the PIN dialog is shown until it is dismissed; it decides whether
		/// saved state reopens the dialog.
		/// </summary>
		bool showPopUpContent;

		protected override void OnCreate (Bundle bundle)
		{
			// The base call runs first, so the activity is set up before any view lookup or JSON
			// access.
			base.OnCreate (bundle);

			try{
				// Loads the shared Utils data before Utils.jsonObject is read below.
				Utils.loadApplicationData ();


				// Set our view from the "main" layout resource
				SetContentView (Resource.Layout.NewsModuleView);

				// The id that picks the module, highlights its bottom tab and goes along with
				// opened news items.
				moduleId = Intent.GetIntExtra("moduleId", 1);

				// Linear search through client_modules that stops at the first match.
				foreach (JToken clientModule in Utils.jsonObject["client_modules"]) {
					System.Console.WriteLine(clientModule["id"]);
					// Ids are compared as text: a JSON id "7" matches moduleId 7, while "07" would
					// not.
					if(clientModule["id"].ToString().Equals(moduleId + ""))
					{
						currentPageModuleJToken = clientModule;
						break;
					}
				}

				listview = FindViewById<ListView> (Resource.Id.listview);
				layoutDivider = FindViewById<LinearLayout> (Resource.Id.layoutDivider);

				newsbglayout = FindViewById<LinearLayout>(Resource.Id.newsbglayout);
				bottomBar = FindViewById<LinearLayout> (Resource.Id.bottombar);

				// Plays the move_down animation on the news background each time the screen is
				// built.
				Animation animationHideShowDown = AnimationUtils.LoadAnimation (this, Resource.Animation.move_down);
				newsbglayout.Animation = animationHideShowDown;
				newsbglayout.StartAnimation (animationHideShowDown);

				txtTitle = FindViewById<TextView> (Resource.Id.txtTitle);
				ImageView buttonMenu = FindViewById<ImageView> (Resource.Id.btnMenu);

				txtTitle.SetTypeface (TypeFaces.getTypeface (this, Consts.fontTitle), TypefaceStyle.Normal);
				// The menu button reacts to raw touches so it can darken while pressed and open
				// the popup on release.
				buttonMenu.Touch += OnTopBarMenuBtnTouch;


				// Without the module or its "fields_content" the list stays empty, and the divider
				// check below then hides the divider.
				if (currentPageModuleJToken != null && currentPageModuleJToken["fields_content"] != null) {

					//Select Language
					string language = "";
					// The user's chosen language wins. When none is set, the language Utils
					// reports as available in this module is used instead.
					string availableLanguage = Utils.getAvailableLanguage(currentPageModuleJToken["fields_content"]);
					if (Utils.selectedLanguage != "") {
						language = Utils.selectedLanguage;
					} else {
						language = availableLanguage;
					}


					// Both values must be non-empty; otherwise title and list are left unset.
					if(availableLanguage != "" && language != "")
					{		
						// If the language key or "title" is missing, the error is logged and title
						// keeps its earlier value, which is null on first creation.
						try{
							title = currentPageModuleJToken["fields_content"][language]["title"].ToString();
						}catch(Exception ex){
							Utils.writeToDeviceLog(ex);
						}
						txtTitle.SetText (title, TextView.BufferType.Normal);

						try{
							// The news array sits under the same language key as the title.
							eventsArrayJToken = currentPageModuleJToken["fields_content"][language]["news"];
						}catch(Exception ex){
							Utils.writeToDeviceLog(ex);
						}

						// Builds one EventsListItem per non-null news entry, keeping the JSON
						// order so list positions match array indexes.
						if (eventsArrayJToken != null) {
							List<EventsListItem> eventList = new List<EventsListItem> ();
							foreach (JToken eventsJToken in eventsArrayJToken) {

								if (eventsJToken != null) {
									EventsListItem item = new EventsListItem ();
									// Splits the "date" object's "date" text at spaces so only its
									// first part becomes the heading; a date followed by a time
									// keeps just the date.
									string[] dateParts = eventsJToken ["date"] != null && eventsJToken ["date"] ["date"] != null ? eventsJToken ["date"] ["date"].ToString().Split(' ') : null;
									// A news item with no "date" object gets an empty heading.
									item.Heading = dateParts != null ? dateParts[0].ToString(CultureInfo.InvariantCulture) : "";
									// A missing "title" gives an empty subheading instead of an
									// error.
									item.SubHeading = eventsJToken ["title"] != null ? eventsJToken ["title"].ToString () : "";
									item.ImageName = "";
									// Only the first image's "name" is used. HasValues guards the
									// [0] index when "images" is an empty array.
									if (eventsJToken ["images"] != null && eventsJToken ["images"].HasValues && 
									    eventsJToken ["images"] [0] != null && eventsJToken ["images"] [0] ["name"] != null) {
										item.ImageName = eventsJToken ["images"] [0] ["name"].ToString ();
									}
									eventList.Add (item);
								}
							}
							// The adapter gets only the flat items; the raw JSON stays in
							// eventsArrayJToken for clicks.
							newsListAdapter = new NewsModuleItemAdapter (this, eventList);
							listview.Adapter = newsListAdapter;
						}
					}
				}

				//If there are no news the hide divider between buttons
				if(listview.Count < 1)
				{
					// Gone rather than Invisible, so the divider takes up no space.
					layoutDivider.Visibility = ViewStates.Gone;
				}

				// Attached even when the list is empty, because OnNewIntent may fill it later.
				listview.ItemClick += OnListViewItemClick;

				//Bottom bar menu
				int countBottomBar = 0;
				// Collects every main_menu entry except "home-page", in menu order. This is the
				// same order in which the bottom bar counts its tabs, so the trimming further down
				// removes exactly the entries given tab slots 1 to 5.
				itemsTop = new List<TopMenuListInfo> ();
				if (Utils.jsonObject ["main_menu"] != null) {
					foreach (JToken menuJToken in Utils.jsonObject["main_menu"]) {
						TopMenuListInfo item = new TopMenuListInfo ();
						// Name, type and id are read without null checks; an entry missing one of
						// them throws, and the outer catch logs the error and skips the rest of
						// the setup.
						item.Name = menuJToken ["name"].ToString();	
						item.Type = menuJToken ["type"].ToString();	
						item.Id = menuJToken ["id"].ToString();	
						if(!item.Type.Equals("home-page"))
						{
							itemsTop.Add(item);
						}
					}
				}

				// countBottomBar goes up for every entry and back down for "home-page", so it is
				// the 1-based position among non-home entries. Only positions up to 5 with a known
				// type get a tab. For example, menu [home-page, page, news, contact, events,
				// photos, page] gives positions 1 to 6, so the last "page" gets no tab and is left
				// in itemsTop for the popup.
				foreach (JToken menuJToken in Utils.jsonObject["main_menu"]) {
					System.Console.WriteLine(menuJToken["id"]);
					System.Console.WriteLine(menuJToken["type"]);
					System.Console.WriteLine(menuJToken["name"]);

					// Each tab is a vertical column of weight 1, so all shown tabs share the bar's
					// width equally.
					LinearLayout l = new LinearLayout (this);
					l.Orientation = Orientation.Vertical;
					LinearLayout.LayoutParams param = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);
					l.LayoutParameters = param;

					ImageView iv = new ImageView(this);
					TextView tv = new TextView (this);
					LinearLayout.LayoutParams paramBottomBarIcon = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);
					// Weights 1 and 2 give the icon and the label their share of the column's
					// height.
					LinearLayout.LayoutParams paramBottomBarText = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2.0f);

					iv.SetAdjustViewBounds (true);
					paramBottomBarIcon.SetMargins (0, Utils.fromDpToPx(5), 0, 0);
					iv.LayoutParameters = paramBottomBarIcon;
					tv.LayoutParameters = paramBottomBarText;
					// Text size is given in pixels converted from 12dp, so it follows density and
					// not the user's font scale.
					tv.SetTextSize (ComplexUnitType.Px, Utils.fromDpToPx (12));
					tv.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
					tv.Gravity = GravityFlags.CenterHorizontal;

					countBottomBar++;
					// The tabSelector background draws the selected look when l.Selected is set
					// below.
					l.SetBackgroundResource(Resource.Drawable.tabSelector);
					if (menuJToken ["type"].ToString () == ("home-page")) 
					{
						// Undoes the increment, so the home entry takes no tab slot and does not
						// move later entries' positions.
						countBottomBar--;
					}
					else if (menuJToken ["type"].ToString () == ("page") && countBottomBar <= 5) 
					{
						// The tab for the module this screen shows gets the highlighted icon, the
						// selected text color and the selected state.
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_Page_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));
							l.AddView (iv);
							l.AddView (tv);

							// Copies taken inside the block, so each click delegate keeps its own
							// entry's type and id rather than the loop variable.
							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_Page);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}

					} 
					else if (menuJToken ["type"].ToString () == ("contact") && countBottomBar <= 5) 
					{
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_Contacts_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_Contacts);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}
					}
					else if (menuJToken ["type"].ToString () == ("news") && countBottomBar <= 5) 
					{
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_News_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_News);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}
					}
					else if (menuJToken ["type"].ToString () == ("events") && countBottomBar <= 5) 
					{
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_Events_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));

							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_Events);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}
					}
					else if (menuJToken ["type"].ToString () == ("simple-catalog") && countBottomBar <= 5) 
					{
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_Store_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_Store);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}
					}
					else if (menuJToken ["type"].ToString () == ("photos") && countBottomBar <= 5) 
					{			
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_Photos_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_Photos);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}
					}
					else if (menuJToken ["type"].ToString () == ("order-catalog") && countBottomBar <= 5) 
					{			
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_Order_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_Order);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}
					}

					else if (menuJToken ["type"].ToString () == ("request-report") && countBottomBar <= 5) 
					{	
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_Request_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_Request);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}
					}
				}
					
				//Top bar menu
				if (itemsTop.Count >= 5) {
					// The first five non-home entries already have bottom-bar slots, so only the
					// rest stay in the popup. For example, 7 entries leave 2, while 3 entries
					// leave none. Entries of unknown type still use one of those five slots.
					itemsTop.RemoveRange (0, 5);
				} else {
					itemsTop.Clear ();
				}

				//Invite Button, in all sites
				TopMenuListInfo inviteBtn = new TopMenuListInfo();
				// Fixed entries come after the leftover menu entries: invite, then home if one
				// exists, then settings, then content for sales agents.
				inviteBtn.Type = "invite";
				itemsTop.Add(inviteBtn);

				//Add Home button
				TopMenuListInfo homeBtn = Utils.getHomePageModuleMenuEntry();
				// Added only when Utils finds a home-page entry.
				if(homeBtn != null)
					itemsTop.Add(homeBtn);

				//Settings Button, in all sites
				TopMenuListInfo settinsBtn = new TopMenuListInfo();
				settinsBtn.Type = "settings";
				itemsTop.Add(settinsBtn);

				// "salesAgent" is compared as lowercased text, so both JSON true and the string
				// "True" enable the content entry.
				if(Utils.userInfoJsonObject != null && Utils.userInfoJsonObject ["salesAgent"] != null && 
					Utils.userInfoJsonObject ["salesAgent"].ToString().ToLower().Equals("true"))
				{
					//Content Button, for sales agents
					TopMenuListInfo contentBtn = new TopMenuListInfo();
					contentBtn.Type = "content";
					itemsTop.Add(contentBtn);
				}

				LayoutInflater layoutInflater = (LayoutInflater) GetSystemService (Context.LayoutInflaterService);
				// Inflated with no parent, so it can later be set as a PopupWindow's content.
				popupView = layoutInflater.Inflate(Resource.Layout.top_main_menu, null, false);

				menuListView = popupView.FindViewById<ListView> (Resource.Id.listMenu);
				sliderImgMenu = popupView.FindViewById<ImageView> (Resource.Id.sliderMenu);
				// The slider image lives inside the popup content, so its handler works on each
				// popup created later.
				sliderImgMenu.Click += new EventHandler(OnMenuSliderImgClick);

				// The popup list and OnMenuListViewClick both index into this same itemsTop list.
				menuListView.Adapter = new TopMenuListAdapter (this, itemsTop);
				menuListView.ItemClick += OnMenuListViewClick;

				// Reopens the PIN dialog after recreation when OnSaveInstanceState recorded it as
				// open. The work is posted back to the UI thread because the dialog and the
				// EditTexts may only be touched there.
				if (bundle != null && bundle.GetBoolean ("showPopUpContentSave")) {
					new Thread (new ThreadStart(delegate {
						this.RunOnUiThread (() => {
							// Must run before the two assignments below, because it creates the
							// pin and nameClient fields they write to.
							ShowPinPopUp();	
							if(bundle.GetString("txtPinSave") != null){	
								pin.Text = bundle.GetString("txtPinSave");
							}
							if(bundle.GetString("txtNameSave") != null){	
								nameClient.Text = bundle.GetString("txtNameSave");
							}
						});
					})).Start ();
				}

			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}

		//Top bar menu buttons events
		void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
		{
			// Handles the top-bar menu button's touches: press darkens the icon, cancel restores
			// it, and release restores it and opens the side menu as a popup on the right.
			try{
				ImageView button = (ImageView)sender;

				if(e.Event.Action == MotionEventActions.Down)
				{
					// Multiplying by gray (100,100,100) darkens the icon to roughly 40% brightness
					// while the finger is down.
					button.SetColorFilter (new Color(100,100,100), PorterDuff.Mode.Multiply);	
				}

				if(e.Event.Action == MotionEventActions.Cancel){
					button.ClearColorFilter ();
				}

				if(e.Event.Action == MotionEventActions.Up)
				{
					button.ClearColorFilter ();

					// A new PopupWindow is built on each release, but every one shows the same
					// popupView.
					popupWindow = new PopupWindow (this);
					popupWindow.Touchable = true;
					popupWindow.Focusable = true;
					popupWindow.OutsideTouchable = true;

					// Width comes from the top_menu_width dimension, truncated to whole pixels;
					// height fills the screen.
					float factor = this.Resources.GetDimension(Resource.Dimension.top_menu_width);
					popupWindow.Width = (Int32)factor;
					popupWindow.Height = Android.Views.ViewGroup.LayoutParams.MatchParent;
					popupWindow.OutsideTouchable = false;

					popupWindow.ContentView = popupView;
					popupWindow.SetBackgroundDrawable(new BitmapDrawable());

					// Remove it, in case it's still attached from an earlier use:
					if (popupView.Parent != null)
					{
						((ViewGroup)popupView.Parent).RemoveView(popupView);
					}
					// Stored so that OnMenuSliderImgClick and OnAnimationStart can animate this
					// content.
					view = popupWindow.ContentView;
					// Anchored to the touched button's window and placed at the top-right corner
					// with no offset.
					popupWindow.ShowAtLocation(sender as View, GravityFlags.Right | GravityFlags.Top, 0, 0);

					// Starts 400px to the right and moves to its resting place in 500ms; this
					// activity is its listener.
					TranslateAnimation animation = new TranslateAnimation(400, 0, 0, 0);

					animation.Duration = 500;
					animation.SetAnimationListener(this);
				} 
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}

		//Menu list ite selection
		void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e) 
		{
			// Dismisses the popup and acts on the tapped entry. Settings, content and invite are
			// handled first, by lowercased type; other types open a module activity with that
			// entry's id.
			try{
				popupWindow.Dismiss ();

				if (itemsTop [e.Position].Type.ToLower().Equals ("settings")) {	
					Intent intent = new Intent (this, typeof(LanguageSetupActivity));
					// ReorderToFront brings an already running instance to the front instead of
					// creating a new one. For this class, the new intent then arrives in
					// OnNewIntent.
					intent.SetFlags (ActivityFlags.ReorderToFront);
					StartActivity (intent);
				}
				else if (itemsTop [e.Position].Type.ToLower().Equals ("content")) {
					String message = String.Empty;
					// The content entry opens the PIN dialog only when this check passes;
					// otherwise the message it returns is shown.
					if(Api.CheckModules4Loader(this, out message))
					{
						ShowPinPopUp();
					}
					else
					{
						Utils.displayMessage("Error", message, this);
					}
				}
				else if(itemsTop [e.Position].Type.ToLower().Equals ("invite"))
				{
					// Only "it" and "en" get a wait text; other languages show the dialog with an
					// empty message.
					String PleaseWait="";
					if(Utils.selectedLanguage=="it")
					{
						PleaseWait="Attendere";
					}
					else if(Utils.selectedLanguage=="en")
					{
						PleaseWait="Wait";
					}



					ProgressDialog progressDialog = ProgressDialog.Show (this, "", PleaseWait, false); 
					// InviteFriendAlert runs on a thread-pool thread while the non-cancelable
					// progress dialog is up. The dismiss is posted back to the UI thread.
					ThreadPool.QueueUserWorkItem (state => {
						new InviteFriend().InviteFriendAlert(this);
						this.RunOnUiThread (() => {
							progressDialog.Dismiss();
						});
					});
				}
				else
				{
					// int.TryParse sets id to 0 when the entry's Id is not numeric, so the 1 here
					// is always overwritten. For example, "12" becomes 12 and a null Id becomes 0.
					int id = 1;
					TopMenuListInfo item = ((TopMenuListAdapter)((ListView)sender).Adapter) [e.Position];
					string type = item.Type;
					int.TryParse (item.Id, out id);
					// Types are matched exactly here, without lowercasing; a type outside these
					// cases does nothing.
					switch (type) {
					case "contact":
						{
							Intent intent = new Intent (this, typeof(ContactModuleActivity));
							intent.SetFlags (ActivityFlags.ReorderToFront);
							intent.PutExtra ("moduleId", id);
							StartActivity (intent);
							break;
						}
					case "page":
						{
							Intent intent = new Intent (this, typeof(PageModuleActivity));
							intent.SetFlags (ActivityFlags.ReorderToFront);
							intent.PutExtra ("moduleId", id);
							StartActivity (intent);
							break;
						}
					case "simple-catalog":
						{
							Intent intent = new Intent (this, typeof(CatalogCategoryListActivity));
							intent.SetFlags (ActivityFlags.ReorderToFront);
							intent.PutExtra ("moduleId", id);
							StartActivity (intent);
							break;
						}
					case "order-catalog":
						{
							Intent intent;
							// When Utils.getNumberofOrders returns true, the basket history opens
							// instead of the order catalog, with the same module id.
							if (Utils.getNumberofOrders ()) {
								intent = new Intent (this, typeof(MyBasketHistoryActivity));
							} else {
								intent = new Intent (this, typeof(OrderCatalogModuleActivity));
							}
							intent.SetFlags (ActivityFlags.ReorderToFront);
							intent.PutExtra ("moduleId", id);
							StartActivity (intent);
							break;
						}

					case "news":
						{
							Intent intent = new Intent (this, typeof(NewsModuleActivity));
							intent.SetFlags (ActivityFlags.ReorderToFront);
							intent.PutExtra ("moduleId", id);
							StartActivity (intent);
							break;
						}
					case "events":
						{
							Intent intent = new Intent (this, typeof(EventsModuleActivity));
							intent.SetFlags (ActivityFlags.ReorderToFront);
							intent.PutExtra ("moduleId", id);
							StartActivity (intent);
							break;
						}
					case "photos":
						{
							Intent intent = new Intent (this, typeof(PhotoGaleryModuleActivity));
							intent.SetFlags (ActivityFlags.ReorderToFront);
							intent.PutExtra ("moduleId", id);
							StartActivity (intent);
							break;
						}
					case "request-report":
						{
							// Utils.downloadRR decides between opening the request module and
							// showing a try-later toast in Italian or English.
							if (Utils.downloadRR) {
								Intent intent = new Intent (this, typeof(RequestModuleActivity));
								intent.SetFlags (ActivityFlags.ReorderToFront);
								intent.PutExtra ("moduleId", id);
								StartActivity (intent);
							} else {
								if(Utils.selectedLanguage == "it"){
									Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show();
								}
								else{
									Toast.MakeText(this, "Please try again later!", ToastLength.Long).Show();
								}
							}
							break;
						}
					case "home-page":
						{
							Intent intent = new Intent (this, typeof(HomePageModuelActivity));
							intent.SetFlags (ActivityFlags.ReorderToFront);
							intent.PutExtra ("moduleId", id);
							StartActivity (intent);
							break;
						}
					}
				}	
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}

		//Botttom bar buttons events
		void OnBottomBarTouch(object sender, EventArgs e, String type, String id)
		{
			// Runs when a bottom tab is tapped, with the type and id captured when the tab was
			// built. It opens the matching module activity the same way the popup menu does.
			try{
				// Convert.ToInt32 throws on a non-numeric id; the catch below logs it and nothing
				// opens.
				int module_id = Convert.ToInt32(id);

				// There is no "home-page" case because the bottom bar never creates a tab of that
				// type.
				switch (type) {
				case "contact":
					{
						Intent intent = new Intent(this, typeof(ContactModuleActivity));
						intent.SetFlags (ActivityFlags.ReorderToFront);
						intent.PutExtra("moduleId", module_id);
						StartActivity(intent);
						break;
					}
				case "page":
					{
						Intent intent = new Intent(this, typeof(PageModuleActivity));
						intent.SetFlags (ActivityFlags.ReorderToFront);
						intent.PutExtra("moduleId", module_id);
						StartActivity(intent);
						break;
					}
				case "simple-catalog":
					{
						Intent intent = new Intent(this, typeof(CatalogCategoryListActivity));
						intent.SetFlags (ActivityFlags.ReorderToFront);
						intent.PutExtra("moduleId", module_id);
						StartActivity(intent);
						break;
					}
				case "news":
					{
						Intent intent = new Intent(this, typeof(NewsModuleActivity));
						intent.SetFlags (ActivityFlags.ReorderToFront);
						intent.PutExtra("moduleId", module_id);
						StartActivity(intent);
						break;
					}
				case "events":
					{
						Intent intent = new Intent(this, typeof(EventsModuleActivity));
						intent.SetFlags (ActivityFlags.ReorderToFront);
						intent.PutExtra("moduleId", module_id);
						StartActivity(intent);
						break;
					}
				case "photos":
					{
						Intent intent = new Intent (this, typeof(PhotoGaleryModuleActivity));
						intent.SetFlags (ActivityFlags.ReorderToFront);
						intent.PutExtra ("moduleId", module_id);
						StartActivity (intent);
						break;
					}
				case "request-report":
					{
						if (Utils.downloadRR) {
							Intent intent = new Intent (this, typeof(RequestModuleActivity));
							intent.SetFlags (ActivityFlags.ReorderToFront);
							intent.PutExtra ("moduleId", module_id);
							StartActivity (intent);
						} else {
							if(Utils.selectedLanguage == "it"){
								Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show();
							}
							else{
								Toast.MakeText(this, "Please try again later!", ToastLength.Long).Show();
							}
						}
						break;
					}
				case "order-catalog":
					{
						Intent intent;
						if (Utils.getNumberofOrders ())
						{
							intent = new Intent(this, typeof(MyBasketHistoryActivity));
						}
						else
						{
							intent = new Intent(this, typeof(OrderCatalogModuleActivity));
						}
						intent.SetFlags (ActivityFlags.ReorderToFront);
						intent.PutExtra("moduleId", module_id);
						StartActivity(intent);
						break;
					}
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Records whether the PIN dialog is open and, if so, its typed PIN and client name under
		/// the keys OnCreate reads back.
		/// </summary>
		protected override void OnSaveInstanceState (Bundle outState)
		{
			// The flag is true only after ShowPinPopUp has run, so pin and nameClient are already
			// set here.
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
		}

		/// <summary>
		/// Runs when an intent with ReorderToFront reaches this already running instance. It
		/// rebuilds the title, the news list and the bottom bar for the new module id; the top menu
		/// built in OnCreate is kept as it was.
		/// </summary>
		protected override void OnNewIntent (Android.Content.Intent intent)
		{
			base.OnNewIntent (intent);
			try{
				// Replacing Intent lets OnResume read this new intent's notification extras.
				this.Intent = intent;

				Utils.loadApplicationData ();


				//Reset listview
				listview.Adapter = null;

				// Same lookup as in OnCreate; if no entry matches, currentPageModuleJToken keeps
				// the module found earlier.
				moduleId =  intent.GetIntExtra("moduleId", 1);
				foreach (JToken clientModule in Utils.jsonObject["client_modules"]) {
					System.Console.WriteLine(clientModule["id"]);
					if(clientModule["id"].ToString().Equals(moduleId + ""))
					{
						currentPageModuleJToken = clientModule;
						break;
					}
				}

				if (currentPageModuleJToken != null && currentPageModuleJToken["fields_content"] != null) {

					//Select Language
					string language = "";
					string availableLanguage = Utils.getAvailableLanguage(currentPageModuleJToken["fields_content"]);
					if (Utils.selectedLanguage != "") {
						language = Utils.selectedLanguage;
					} else {
						language = availableLanguage;
					}

					if(availableLanguage != "" && language != "")
					{
						// Unlike OnCreate, these lookups have no inner try, so a missing key ends
						// the whole rebuild through the outer catch.
						title = currentPageModuleJToken["fields_content"][language]["title"].ToString();
						txtTitle.SetText (title, TextView.BufferType.Normal);

						eventsArrayJToken = currentPageModuleJToken["fields_content"][language]["news"];
						if (eventsArrayJToken != null) {
							List<EventsListItem> eventList = new List<EventsListItem> ();
							foreach (JToken eventsJToken in eventsArrayJToken) {

								if (eventsJToken != null) {
									EventsListItem item = new EventsListItem ();
									string[] dateParts = eventsJToken ["date"] != null && eventsJToken ["date"] ["date"] != null ? eventsJToken ["date"] ["date"].ToString().Split(' ') : null;
									item.Heading = dateParts != null ? dateParts[0].ToString(CultureInfo.InvariantCulture) : "";
									item.SubHeading = eventsJToken ["title"] != null ? eventsJToken ["title"].ToString () : "";
									item.ImageName = "";
									if (eventsJToken ["images"] != null && eventsJToken ["images"].HasValues && 
										eventsJToken ["images"] [0] != null && eventsJToken ["images"] [0] ["name"] != null) {
										item.ImageName = eventsJToken ["images"] [0] ["name"].ToString ();
									}
									eventList.Add (item);
								}
							}
							newsListAdapter = new NewsModuleItemAdapter (this, eventList);
							listview.Adapter = newsListAdapter;
						}
					}
				}


				//Animate bg layout
				Animation animationHideShowDown1 = AnimationUtils.LoadAnimation (this, Resource.Animation.move_down);
				newsbglayout.Animation = animationHideShowDown1;
				newsbglayout.StartAnimation (animationHideShowDown1);

				//Bottom bar
				if(this.bottomBar != null){	
					// Old tabs are removed before the loop appends a fresh set, so the new
					// module's tab is the highlighted one.
					this.bottomBar.RemoveAllViews();
				}
				// Tab positions are counted again from zero, with the same five-slot rule as in
				// OnCreate.
				int countBottomBar = 0;
				foreach (JToken menuJToken in Utils.jsonObject["main_menu"]) {
					System.Console.WriteLine(menuJToken["id"]);
					System.Console.WriteLine(menuJToken["type"]);
					System.Console.WriteLine(menuJToken["name"]);

					LinearLayout l = new LinearLayout (this);
					l.Orientation = Orientation.Vertical;
					LinearLayout.LayoutParams param = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);
					l.LayoutParameters = param;

					ImageView iv = new ImageView(this);
					TextView tv = new TextView (this);
					LinearLayout.LayoutParams paramBottomBarIcon = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);
					LinearLayout.LayoutParams paramBottomBarText = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2.0f);

					iv.SetAdjustViewBounds (true);
					paramBottomBarIcon.SetMargins (0, Utils.fromDpToPx(5), 0, 0);
					iv.LayoutParameters = paramBottomBarIcon;
					tv.LayoutParameters = paramBottomBarText;
					tv.SetTextSize (ComplexUnitType.Px, Utils.fromDpToPx (12));
					tv.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
					tv.Gravity = GravityFlags.CenterHorizontal;

					countBottomBar++;
					l.SetBackgroundResource(Resource.Drawable.tabSelector);
					if (menuJToken ["type"].ToString () == ("home-page")) 
					{
						countBottomBar--;
					}
					else if (menuJToken ["type"].ToString () == ("page") && countBottomBar <= 5) 
					{
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_Page_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_Page);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}

					} 
					else if (menuJToken ["type"].ToString () == ("contact") && countBottomBar <= 5) 
					{
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_Contacts_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_Contacts);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}
					}
					else if (menuJToken ["type"].ToString () == ("news") && countBottomBar <= 5) 
					{
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_News_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_News);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}
					}
					else if (menuJToken ["type"].ToString () == ("events") && countBottomBar <= 5) 
					{
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_Events_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));

							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_Events);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}
					}
					else if (menuJToken ["type"].ToString () == ("simple-catalog") && countBottomBar <= 5) 
					{
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_Store_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_Store);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}
					}
					else if (menuJToken ["type"].ToString () == ("photos") && countBottomBar <= 5) 
					{			
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_Photos_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_Photos);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}
					}
					else if (menuJToken ["type"].ToString () == ("order-catalog") && countBottomBar <= 5) 
					{			
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_Order_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_Order);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}
					}
					else if (menuJToken ["type"].ToString () == ("request-report") && countBottomBar <= 5) 
					{	
						if (menuJToken ["id"].ToString () == (moduleId + "")) 
						{
							l.Selected = true;
							iv.SetImageResource(Resource.Drawable.Module_Request_HL);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text_selected));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						} else {
							iv.SetImageResource(Resource.Drawable.Module_Request);
							tv.Text = menuJToken ["name"].ToString ();
							tv.SetTextColor (Resources.GetColor (Resource.Color.footer_text));
							l.AddView (iv);
							l.AddView (tv);

							string menuType = menuJToken ["type"].ToString ();
							string menuid = menuJToken ["id"].ToString ();
							l.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (l);
						}
					}
				}

				System.GC.Collect ();
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Opens the tapped news item. The activity that opens receives the whole news array as
		/// JSON text, plus the index, module id and title.
		/// </summary>
		public void OnListViewItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			try{
				// The position must be a valid array index. With 3 news entries, Count() - 1 is 2,
				// so positions 0 to 2 pass.
				if (eventsArrayJToken != null && eventsArrayJToken.Count() - 1 >= e.Position) {
					// The array goes along as a string, since a JToken itself cannot be put into
					// an Intent extra.
					string newsArrayJsonString = eventsArrayJToken.ToString (); 
					Intent intent = new Intent (this, typeof(NewsModuleSubcategoryActivity));
					intent.SetFlags (ActivityFlags.ReorderToFront);
					intent.PutExtra ("moduleId", moduleId);
					intent.PutExtra ("newsIndex", e.Position);
					intent.PutExtra ("newsArrayString", newsArrayJsonString);
					intent.PutExtra ("newsTitle", title);
					StartActivity (intent);
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// When the current intent came from a notification, the notification id is sent to
		/// Api.postReadNotification each time the activity resumes.
		/// </summary>
		protected override void OnResume ()
		{
			base.OnResume ();
			try{
				if(Intent.GetBooleanExtra("fromNotification", false))
				{
					Api.postReadNotification(Intent.GetStringExtra("notificationId"));
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}

		protected override void OnPause ()
		{
			base.OnPause ();

		}

		/// <summary>
		/// Clears the list's checked items and tells the adapter to redraw once the screen is no
		/// longer visible.
		/// </summary>
		protected override void OnStop ()
		{
			base.OnStop ();
			if (newsListAdapter != null) {
				listview.ClearChoices ();
				newsListAdapter.NotifyDataSetChanged();
			}
			System.GC.Collect ();
		}


		/// <summary>
		/// Detaches drawables through the whole background layout tree once the activity is
		/// destroyed.
		/// </summary>
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			try{
				if (newsbglayout != null) {	
					unbindDrawables (newsbglayout);
				}
				System.GC.Collect ();
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Walks the tree depth-first. Each view's background loses its callback, and each child is
		/// unbound before it is disposed, so its own children are handled first.
		/// </summary>
		void unbindDrawables (View rootView)
		{
			try{
				if (rootView.Background != null) {	
					rootView.Background.SetCallback (null);
				}

				if (rootView is ViewGroup) {
					for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++) {	
						unbindDrawables (((ViewGroup)rootView).GetChildAt (i));
						((ViewGroup)rootView).GetChildAt (i).Dispose ();
					}
					// AdapterView subclasses such as ListView throw UnsupportedOperationException
					// from RemoveAllViews. The throw is ignored, so the walk still goes on for
					// other groups.
					try{
						((ViewGroup)rootView).RemoveAllViews ();
					}catch(Java.Lang.UnsupportedOperationException){
					}
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}



		//Movable side menu slider animation
		void OnMenuSliderImgClick(object sender, EventArgs e)
		{
			// Slides the popup content 400px to the right in 500ms. Both the animation's end event
			// and a thread that waits the same 500ms dismiss the popup.
			Thread thread = new Thread (TimeoutBeforeFinish);

			TranslateAnimation animation = new TranslateAnimation(0, 400,0,0);            
			animation.Duration = 500;
			view.StartAnimation(animation);

			animation.AnimationEnd += OnAniamtionEnd;

			thread.Start ();
		}

		/// <summary>
		/// Closes the popup once the slide-out animation ends.
		/// </summary>
		void OnAniamtionEnd (object sender, Animation.AnimationEndEventArgs e)
		{
			popupWindow.Dismiss ();
		}
			


		/// <summary>
		/// Builds and shows the sales-agent dialog. It lists saved clients, where a tap fills in
		/// the name and a long press offers deletion. It checks the PIN and client name, then opens
		/// ContentLoaderActivity for that client.
		/// </summary>
		private void ShowPinPopUp(){
			try{
				LayoutInflater layoutInflater = (LayoutInflater) GetSystemService (Context.LayoutInflaterService);
				// A fresh layout on each call; the pin and nameClient fields are pointed at its
				// EditTexts, which OnSaveInstanceState then reads.
				View popupView = layoutInflater.Inflate(Resource.Layout.requestPin, null, false);

				TextView txtPleaseInsert = popupView.FindViewById <TextView>(Resource.Id.txtPleaseInsert);	
				TextView txtPleaseInsertLayer = popupView.FindViewById <TextView>(Resource.Id.txtPleaseInsertLayer);
				TextView textClientName = popupView.FindViewById <TextView>(Resource.Id.textClientName);
				pin = popupView.FindViewById <EditText>(Resource.Id.pinSh);
				nameClient = popupView.FindViewById <EditText>(Resource.Id.nameClient);
				Button btnLoadContent = popupView.FindViewById <Button>(Resource.Id.btnLoadContent);
				Button btnOk = popupView.FindViewById <Button>(Resource.Id.btnOk);
				ListView listClients = popupView.FindViewById <ListView>(Resource.Id.listClients);

				pin.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				nameClient.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				btnLoadContent.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				btnOk.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				txtPleaseInsert.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				txtPleaseInsertLayer.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				textClientName.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);


				string btnCancel ="";
				string messagedelete = "";

				string messagePIN= "";
				string messageClient = "";
				string messageWrongPIN = "";
				string messageInternet = "";

				// Only "it" and "en" are filled in; for any other language the labels and messages
				// stay empty strings.
				if(Utils.selectedLanguage=="it")
				{
					txtPleaseInsert.Text = "Si prega di inserire il PIN:";
					textClientName.Text = "Nome del cliente:";
					txtPleaseInsertLayer.Text = "Elenco clienti:";
					btnCancel="Esci";
					messagedelete = "Vuoi eliminare il record?";

					messagePIN = "Inserire PIN!";
					messageClient = "Inserire il nome del cliente!";
					messageWrongPIN = "PIN sbagliato";
					messageInternet = "Nessuna connessione Internet!";


				}
				else if(Utils.selectedLanguage=="en")
				{
					txtPleaseInsert.Text = "Please insert Pin number:";
					textClientName.Text = "Client name:";
					txtPleaseInsertLayer.Text = "List of Clients:";
					btnCancel="Cancel";
					messagedelete = "Do you want to delete the record?";

					messagePIN = "Insert PIN!";
					messageClient = "Insert client name!";
					messageWrongPIN = "Wrong PIN";
					messageInternet = "No Internet Connection!";
				}

				// This button closes the dialog without loading, so it carries the cancel label.
				btnLoadContent.Text = btnCancel;

				AlertDialog popupWindowPin = new AlertDialog.Builder (this).Create ();

				popupWindowPin.Window.SetBackgroundDrawable (new ColorDrawable (Android.Graphics.Color.Transparent));
				// The dialog closes only through its buttons or through code.
				popupWindowPin.SetCanceledOnTouchOutside (false);
				popupWindowPin.SetView (popupView, 0, 0, 0, 0);

				// Loaded from storage on each show and replaced with an empty list when none
				// exists, so the adapter and the clicks below always have a list.
				Utils.clients = Utils.LoadClientModules4Loader ();
				if (Utils.clients == null) {	
					Utils.clients = new List<ClientModules> ();
				}

				var adapterList = new PopupListAdapter (this, Utils.clients);
				listClients.Adapter = adapterList;
				// The lambda passes the current nameClient field, so a tap copies the chosen
				// client's name into the name box.
				listClients.ItemClick += (sender, e) => OnListItemClick (sender, e, nameClient);
				listClients.ItemLongClick += delegate(object sender, AdapterView.ItemLongClickEventArgs e) {

					listClients.InvalidateViews ();
					AlertDialog alertDialog = new AlertDialog.Builder (this).Create ();
					alertDialog.SetMessage (messagedelete);
					alertDialog.SetButton ("OK", delegate(object sender1, DialogClickEventArgs e1) {
						// Removes the long-pressed client, saves the list, and binds a new adapter
						// to the changed list.
						Utils.clients.RemoveAt (e.Position);
						Utils.SaveClientModules4Loader (this);

						adapterList = new PopupListAdapter (this, Utils.clients);
						listClients.Adapter = adapterList;
					});
					alertDialog.SetButton2 (btnCancel, delegate(object sender1, DialogClickEventArgs e1) {
						alertDialog.Dismiss ();
					});
					alertDialog.Show ();
				};

				btnOk.Click += delegate(object sender3, EventArgs e3) {
					
					// An empty PIN only shows an opaque red hint. Checking goes on if a name was
					// typed, and then the length test below fails. For example, PIN "" with name
					// "Alpha" reaches that check and shows the wrong-PIN hint.
					if (pin.Text == "") {	
						pin.Hint = messagePIN;
						pin.SetHintTextColor (Android.Graphics.Color.ParseColor("#fffe0000"));
					}
					if (nameClient.Text == "") {	
						nameClient.Hint = messageClient;
						nameClient.SetHintTextColor (Android.Graphics.Color.ParseColor("#fffe0000"));
					} else {

						// The PIN and client steps run only when Utils.testForInternet succeeds;
						// otherwise the dialog closes and an error is shown.
						if (Utils.testForInternet ()) {

							//Check pin
							if (Utils.checkPin (this, pin.Text) && pin.Text.Length == 4) {

								//Find client with name in the array
								string clientName = nameClient.Text.ToString ();
								try {
										
									// Case-insensitive lookup by name. Single throws when there is
									// no match, and the catch then adds the client. For example,
									// with the list ["Alpha"], typing "alpha" finds index 0 and
									// adds nothing.
									Utils.clients.Single (cl => cl.Clientname.ToLower ().Equals (clientName.ToLower ()));
								} catch {
									//Add client to the array
									ClientModules newClient = new ClientModules () {
										Clientname = clientName
									};
									Utils.clients.Add (newClient);
								}
								// Saved before the lookup below, so the client index passed on
								// points into the stored list.
								Utils.SaveClientModules4Loader (this);
								ClientModules found = Utils.clients.Single (cl => cl.Clientname.ToLower ().Equals (clientName.ToLower ()));
								int index = Utils.clients.IndexOf (found);


								//Open the content loader
								Intent intent = new Intent(this, typeof(ContentLoaderActivity));
								intent.SetFlags (ActivityFlags.ReorderToFront);
								intent.PutExtra("nameClient", clientName);
								intent.PutExtra ("ClientIndex", index);
								StartActivity (intent);
								// Dismissing also clears showPopUpContent through the DismissEvent
								// handler below.
								popupWindowPin.Dismiss ();
							} else {
								pin.Text = "";
								pin.Hint = messageWrongPIN;
								pin.SetHintTextColor (Android.Graphics.Color.ParseColor("#fffe0000"));
							}
						}
						else{
							popupWindowPin.Dismiss ();
							Utils.displayError(messageInternet, this);
						}
					}
				};

				popupWindowPin.DismissEvent += delegate(object sender1, EventArgs e1) {
					// Every way of closing the dialog clears the flag, so saved state does not
					// bring it back.
					showPopUpContent = false;
				};

				btnLoadContent.Click += delegate(object sender4, EventArgs e4) {
					popupWindowPin.Dismiss ();
				};

				popupWindowPin.Show ();
				// Set after Show, so the flag is true only once the dialog is on screen.
				showPopUpContent = true;
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}

		private void OnListItemClick (object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
		{
			// The position indexes Utils.clients directly, which the list's adapter is bound to.
			txtNameClient.Text = Utils.clients [e.Position].Clientname;
		}

		/// <summary>
		/// Part of the animation listener set in OnTopBarMenuBtnTouch; the end and repeat callbacks
		/// do nothing.
		/// </summary>
		public void OnAnimationEnd (Animation animation)
		{
			
		}
			
		public void OnAnimationRepeat (Animation animation)
		{
			
		}

		/// <summary>
		/// When an animation this activity listens to starts, the same animation is also started on
		/// the stored popup content view.
		/// </summary>
		public void OnAnimationStart (Animation animation)
		{
			
			view.StartAnimation(animation);
		}

		/// <summary>
		/// Runs on the thread started in OnMenuSliderImgClick. It waits the slide-out's 500ms, then
		/// dismisses the popup on the UI thread, since the window may only be changed there.
		/// </summary>
		private void TimeoutBeforeFinish()
		{
			try{
				Thread.Sleep(500);  
				this.RunOnUiThread (() =>  {		
					popupWindow.Dismiss ();
					Console.WriteLine ("DISMIS");
				});
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}
			
	}
}

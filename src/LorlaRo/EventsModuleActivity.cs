/*
 * Shows one events module from the app's cached JSON. OnCreate and OnNewIntent find the entry in
 * Utils.jsonObject["client_modules"] whose id matches the moduleId extra, pick a language, turn
 * each item of its events array into a dated list row, and build a bottom bar of at most five tabs
 * from main_menu. The main_menu entries after the fifth, followed by invite, settings and, for
 * sales agents, a client-content entry, fill a slide-in PopupWindow opened from the top-bar
 * button. Tabs, popup entries and events start other activities with ReorderToFront, so coming
 * back to an existing instance goes through OnNewIntent, which rebuilds the list and tabs in
 * place. The client-content entry opens a PIN dialog whose open state and typed text survive
 * recreation through OnSaveInstanceState and the bundle check at the end of OnCreate. OnResume
 * reports a notification's read time on a pool thread, and OnDestroy walks the background layout
 * to release drawables and child views.
 */
using System;
using System.Linq;
using System.IO;
using System.Net;
using System.Threading;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.App;
using Android.Util;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Graphics.Drawables;
using Android.Media;
using Android.Views.Animations;

namespace LorlaRo
{
		/// <summary>
		/// The activity also implements Animation.IAnimationListener so it can be passed to
		/// SetAnimationListener for the popup's slide animation.
		/// </summary>
		[Activity (Label = "EventsModuleActivity",
		          HardwareAccelerated = true,
		          Theme = "@style/noAnimTheme")]
		public class EventsModuleActivity : BaseActivity, Animation.IAnimationListener
		{
				/// <summary>
				/// Holds the client_modules entry whose id matches moduleId. It is only assigned on
				/// a match, so if OnNewIntent finds no match the entry from the previous lookup
				/// stays in place.
				/// </summary>
				JToken currentPageModuleJToken;
				/// <summary>
				/// Holds the events array for the chosen language. List item clicks check the
				/// tapped position against its length and pass the whole array on as a JSON string.
				/// </summary>
				JToken eventsArrayJToken;
				RelativeLayout topBarLayout;
				LinearLayout bgLayout;
				TextView txtTitle;
				LinearLayout bottomBar;
				/// <summary>
				/// A new PopupWindow is created on every top-bar tap, and the dismiss handlers act
				/// on whichever one was created last.
				/// </summary>
				PopupWindow popupWindow;
				/// <summary>
				/// Inflated once in OnCreate and reused as the content of every PopupWindow, which
				/// is why it must be detached from any earlier parent before it is shown again.
				/// </summary>
				View popupView;
				ListView menuListView;
				ListView eventsListView;
				EventsModuleItemAdapter eventsListAdapter;
				/// <summary>
				/// Read from the "moduleId" Intent extra, with 1 as the default. It is compared as
				/// text with the JSON "id" values to find the module and to highlight the current
				/// tab.
				/// </summary>
				int moduleId;
				/// <summary>
				/// Backing list of the popup menu adapter. After OnCreate trims it, entry k comes
				/// from main_menu[k + 5] until the appended invite, settings and content entries.
				/// </summary>
				List<TopMenuListInfo> itemsTop;
				ImageView sliderImgMenu;
				/// <summary>
				/// Content view of the most recently shown popup. The slide-out animation in
				/// OnMenuSliderImgClick runs on it.
				/// </summary>
				View view;
				LinearLayout layoutDivider;
				/// <summary>
				/// Points at the fields of the latest PIN dialog, because ShowPinPopUp reassigns
				/// both fields each time it builds a dialog. OnSaveInstanceState reads their text.
				/// </summary>
				EditText pin;
				EditText nameClient;
				/// <summary>
				/// Set true right after the PIN dialog is shown and reset to false by its
				/// DismissEvent. OnSaveInstanceState stores it so that OnCreate can reopen the
				/// dialog.
				/// </summary>
				bool showPopUpContent = false;

				static Dictionary<String, Int32> RES_ID_BUTTON = new Dictionary<String, Int32>
				{
						{ "page", Resource.Drawable.menu_page_white },
						{ "events", Resource.Drawable.menu_events_white },
						{ "contact", Resource.Drawable.menu_contact_white },
						{ "simple-catalog", Resource.Drawable.menu_info_white },
						{ "photos", Resource.Drawable.menu_photos_white },
						{ "order-catalog", Resource.Drawable.menu_shop_white },
						{ "news", Resource.Drawable.menu_news_white },
						{ "request-report", Resource.Drawable.menu_reports_white },
				};

				static Dictionary<String, Int32> RES_ID_BUTTON_PRESSED = new Dictionary<String, Int32>
				{
						{ "page", Resource.Drawable.menu_page_blue },
						{ "events", Resource.Drawable.menu_events_blue },
						{ "contact", Resource.Drawable.menu_contact_blue },
						{ "simple-catalog", Resource.Drawable.menu_info_blue },
						{ "photos", Resource.Drawable.menu_photos_blue },
						{ "order-catalog", Resource.Drawable.menu_shop_blue },
						{ "news", Resource.Drawable.menu_news_blue },
						{ "request-report", Resource.Drawable.menu_reports_blue },
				};

				/// <summary>
				/// Builds the whole screen: it loads the shared data, fills the events list,
				/// creates the bottom-bar tabs, then prepares the popup menu and restores the PIN
				/// dialog if it was open. The outer try means any exception skips every step after
				/// the point of failure and is only logged.
				/// </summary>
				protected override void OnCreate (Bundle bundle)
				{
						base.OnCreate (bundle);

						try {
								// Must run before any read of Utils.jsonObject, because the module
								// lookup, the tabs and the popup menu all read from it.
								Utils.loadApplicationData ();	
								SetContentView (Resource.Layout.EventsModuleActivityLayout);
								// If the extra is missing, module 1 is used.
								moduleId = Intent.GetIntExtra ("moduleId", 1);

								//Find current page module JToken
								try {
										// Stops at the first entry whose id matches. If none
										// matches, currentPageModuleJToken stays null, the title
										// stays "No data", and no adapter is set.
										foreach (JToken ct in Utils.jsonObject["client_modules"]) {
												System.Console.WriteLine (ct ["id"]);

												// The ids are compared as strings. For example, a
												// JSON id of 12 gives "12", and moduleId 12 also
												// gives "12", so they match. A JSON string id "012"
												// would not match.
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) {
														this.currentPageModuleJToken = ct;
														break;
												}
										}
										bgLayout = FindViewById<LinearLayout> (Resource.Id.eventsModuleBgLayout);
										txtTitle = FindViewById<TextView> (Resource.Id.pageModuleTitle);
										ImageView topBarMenuButton = FindViewById<ImageView> (Resource.Id.topBarMenuButton);
										topBarLayout = FindViewById<RelativeLayout> (Resource.Id.eventsModuleTopBarLayout);
										eventsListView = FindViewById<ListView> (Resource.Id.eventsModuleItemsListView);
										layoutDivider = FindViewById<LinearLayout> (Resource.Id.ll_category_divider);
										bottomBar = FindViewById<LinearLayout> (Resource.Id.itemModuleBotLay);

										// Starts the background entry animation. OnNewIntent
										// replays the same animation when an existing instance is
										// brought back.
										Animation bgAnimation = AnimationUtils.LoadAnimation (this, Resource.Drawable.menu_anim);
										bgLayout.Animation = bgAnimation;
										bgLayout.StartAnimation (bgAnimation);

										txtTitle.SetTypeface (TypeFaces.getTypeface (this, Consts.fontTitle), TypefaceStyle.Normal);
										// Touch is used rather than Click so the handler can tint
										// the button while it is pressed and open the popup on
										// release.
										topBarMenuButton.Touch += OnTopBarMenuBtnTouch;

										// Placeholder title. It is replaced only when both a
										// language and its title are found below.
										txtTitle.SetText ("No data", TextView.BufferType.Normal);

										if (currentPageModuleJToken != null && currentPageModuleJToken ["fields_content"] != null) {
												String selectedLang = String.Empty;
												// Utils.getAvailableLanguage decides which language
												// key of fields_content can be used. An empty result
												// skips the title and the list.
												String avaiableLang = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);

												// A non-empty app-wide language takes priority over
												// the available one. If fields_content has no key
												// for it, the indexer returns null, the ["title"]
												// lookup below throws, and the inner catch logs it,
												// leaving "No data" and an empty list.
												if (Utils.selectedLanguage != string.Empty) {
														selectedLang = Utils.selectedLanguage;
												} else {
														selectedLang = avaiableLang;
												}

												// Both the chosen language and the available
												// language must be non-empty before fields_content
												// is indexed.
												if (avaiableLang != string.Empty && selectedLang != string.Empty) {
														String stringTitle = currentPageModuleJToken ["fields_content"] [selectedLang] ["title"].ToString ();

														txtTitle.SetText (stringTitle, TextView.BufferType.Normal);

														eventsArrayJToken = currentPageModuleJToken ["fields_content"] [selectedLang] ["events"];
														if (eventsArrayJToken != null) {
																List<EventsListItem> eventList = new List<EventsListItem> ();

																// Each array entry becomes one row, in array order,
																// so a row's position is the index passed on by
																// OnEventsListViewItemClick whenever every entry
																// produced a row.
																foreach (JToken childJToken in eventsArrayJToken) {
																		if (childJToken != null) {
																				EventsListItem listItem = new EventsListItem ();

																				DateTime startDate;
																				// A missing "date" gives an empty string,
																				// TryParseExact then fails, and startDate becomes
																				// DateTime.MinValue. A missing "eventStart" object
																				// makes this line throw, and the whole list is lost
																				// to the inner catch.
																				string startDateString = childJToken ["eventStart"] ["date"] != null ? childJToken ["eventStart"] ["date"].ToString () : string.Empty;
																				// Only text that exactly matches "yyyy-MM-dd
																				// HH:mm:ss" parses. Any other shape, such as a
																				// missing seconds field, leaves DateTime.MinValue.
																				// The return value is not checked.
																				DateTime.TryParseExact (startDateString, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate);

																				DateTime endDate;
																				string endDateString = childJToken ["eventEnd"] ["date"] != null ? childJToken ["eventEnd"] ["date"].ToString () : string.Empty;
																				DateTime.TryParseExact (endDateString, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out endDate);



																				// Builds the heading from three cases. The same day
																				// and time gives "<day> -- 09:00". The same day with
																				// different times gives "<day> -- 09:00 - 11:30".
																				// Different days give "<start day> - 09:00 -- <end
																				// day> - 11:30".
																				string startEndDate = String.Empty;
																				// Days are compared through their formatted text, so
																				// time of day does not matter. The "/" in the format
																				// is the current culture's date separator, because
																				// no culture is passed. If both dates failed to
																				// parse, both are MinValue and the heading reads as
																				// one day at 00:00.
																				if (startDate.ToString ("dd/MM/yyyy").Equals (endDate.ToString ("dd/MM/yyyy"))) {
																						startEndDate += startDate.ToString ("dd/MM/yyyy");
																						if (startDate.ToString ("HH:mm").Equals (endDate.ToString ("HH:mm"))) {
																								startEndDate = startEndDate + " -- " + startDate.ToString ("HH:mm");
																						} else {
																								startEndDate = startEndDate + " -- " + startDate.ToString ("HH:mm") + " - " + endDate.ToString ("HH:mm");
																						}
																				} else {
																						// In this multi-day layout, each day is followed by
																						// its own time.
																						startEndDate = startEndDate + startDate.ToString ("dd/MM/yyyy") + " - " + startDate.ToString ("HH:mm") + " -- " + endDate.ToString ("dd/MM/yyyy") + " - " + endDate.ToString ("HH:mm");
																				}


																				listItem.Heading = startEndDate;
																				// A missing bodyTitle gives an empty subheading
																				// rather than an exception.
																				listItem.SubHeading = childJToken ["bodyTitle"] != null ? childJToken ["bodyTitle"].ToString () : string.Empty;
																				listItem.ImageName = string.Empty;
																				// Only the first image's name is used. An absent or
																				// empty "images" array, or a first image without
																				// "name", leaves ImageName empty.
																				if (childJToken ["images"] != null && childJToken ["images"].HasValues && childJToken ["images"] [0] != null && childJToken ["images"] [0] ["name"] != null) {
																						listItem.ImageName = childJToken ["images"] [0] ["name"].ToString ();
																				}

																				eventList.Add (listItem);
																		}
																}

																// The adapter is created only when an events array
																// exists. Otherwise the ListView keeps no adapter
																// and its Count is 0.
																eventsListAdapter = new EventsModuleItemAdapter (this, eventList);
																eventsListView.Adapter = eventsListAdapter;
														}
												}
										}
								} catch (Exception ex) {
										// Lookup and list errors are logged here so that the tabs
										// and popup menu below are still built.
										Utils.writeToDeviceLog (ex);
								}

								// The divider is hidden whenever the list ended up empty, whether
								// the data had no events or building the list failed.
								if (eventsListView.Count < 1) {
										layoutDivider.Visibility = ViewStates.Gone;
								}

								// Subscribed after the list is filled. OnNewIntent does not
								// subscribe again, because it reuses the same ListView.
								eventsListView.ItemClick += OnEventsListViewItemClick;
							
								// Counts every main_menu entry, including those with types that
								// get no tab, so the five-tab limit is by position in main_menu.
								int iteration1 = 0;
								itemsTop = new List<TopMenuListInfo> ();
								// Every main_menu entry is copied into the popup list first. The
								// first five are removed further down, because those positions
								// belong to the bottom bar.
								if (Utils.jsonObject ["main_menu"] != null) {
										foreach (JToken ct in Utils.jsonObject["main_menu"]) {
												TopMenuListInfo item = new TopMenuListInfo ();
												item.Name = ct ["name"].ToString ();
												item.Type = ct ["type"].ToString ();
												itemsTop.Add (item);
										}
								}

								// This loop has no null check of its own. If main_menu is missing,
								// the foreach throws, and the outer catch skips the rest of
								// OnCreate, including the popup menu setup.
								foreach (JToken ct in Utils.jsonObject["main_menu"]) {
										System.Console.WriteLine (ct ["id"]);
										System.Console.WriteLine (ct ["type"]);
										System.Console.WriteLine (ct ["name"]);

										// Each tab is a vertical box with weight 1, so the tabs
										// share the bar's width equally.
										LinearLayout currentModuleLine = new LinearLayout (this);
										currentModuleLine.Orientation = Orientation.Vertical;
										LinearLayout.LayoutParams paramslinear = new LinearLayout.LayoutParams (
												                                         LinearLayout.LayoutParams.MatchParent,
												                                         LinearLayout.LayoutParams.MatchParent, 1.0f);
										currentModuleLine.LayoutParameters = paramslinear;

										ImageView imageArrow = new ImageView (this);
										TextView textFieldMenu = new TextView (this);

										LinearLayout.LayoutParams imageparams = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent,
												                                        LinearLayout.LayoutParams.MatchParent, 1.0f);
										LinearLayout.LayoutParams textFieldMenuparams = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent,
												                                                LinearLayout.LayoutParams.MatchParent, 2.0f);

										imageArrow.SetAdjustViewBounds (true);
										// The icon gets a 5dp top margin, converted to pixels by
										// Utils.fromDpToPx.
										imageparams.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
										imageArrow.LayoutParameters = imageparams;
										textFieldMenu.LayoutParameters = textFieldMenuparams;

										// The 12dp size is converted to pixels and passed with
										// ComplexUnitType.Px, so the label does not scale with the
										// user's font setting.
										textFieldMenu.SetTextSize (ComplexUnitType.Px, (float)Utils.fromDpToPx (12));
										textFieldMenu.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
										textFieldMenu.Gravity = GravityFlags.CenterHorizontal;

										// The counter goes up before the type checks. The first
										// entry is 1, so entries 1 to 5 can become tabs and the
										// sixth and later fail the iteration1 <= 5 test.
										iteration1++;

										// The selector background reacts to the Selected flag set
										// below, so the current module's tab gets the selected
										// look.
										currentModuleLine.SetBackgroundResource (Resource.Drawable.leftmenu_menu_color_selector);
										// Each known type gets its own icon. The current module
										// gets the blue icon and brand-blue text, and the others
										// get the white icon and MediumGrey text. An entry with an
										// unknown type in the first five positions adds no tab and
										// is also not in the popup.
										if (ct ["type"].ToString ().Equals ("page") && iteration1 <= 5) {
												// The current tab is still clickable, and tapping it
												// re-launches this activity with ReorderToFront.
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) {
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_page_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														// menuType and menuid are declared inside this
														// block, so each lambda keeps its own tab's values
														// rather than the values of the last loop pass.
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_page_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										} else if (ct ["type"].ToString ().Equals ("contact") && iteration1 <= 5) {
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) {
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_contact_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_contact_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										} else if (ct ["type"].ToString ().Equals ("news") && iteration1 <= 5) {
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) { 
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_news_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_news_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										} else if (ct ["type"].ToString ().Equals ("events") && iteration1 <= 5) {

												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) { 
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_events_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_events_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										} else if (ct ["type"].ToString ().Equals ("simple-catalog") && iteration1 <= 5) {
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) { 
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_info_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_info_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										} else if (ct ["type"].ToString ().Equals ("photos") && iteration1 <= 5) {
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) { 
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_photos_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_photos_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										} else if (ct ["type"].ToString ().Equals ("order-catalog") && iteration1 <= 5) {
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) { 
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_shop_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_shop_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										} else if (ct ["type"].ToString ().Equals ("request-report") && iteration1 <= 5) {
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) { 
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_reports_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_reports_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										}
								}

								//remove the first 5 menus, they are shown in the bottom bar
											
								if (itemsTop.Count >= 5) {
										// Drops the entries that took the bottom-bar positions.
										// For example, with seven main_menu entries, popup
										// positions 0 and 1 hold main_menu[5] and main_menu[6],
										// which OnMenuListViewClick reaches as e.Position + 5.
										itemsTop.RemoveRange (0, 5);
								} else {
										// With fewer than five entries, every entry fits in the
										// bottom bar and the popup holds only the fixed entries
										// below.
										itemsTop.Clear ();
								}

								//now add invite item
								TopMenuListInfo inviteItem = new TopMenuListInfo ();
								// The fixed entries are appended after the remaining main_menu
								// entries, so those entries keep their position-plus-five mapping.
								// OnMenuListViewClick identifies the fixed entries by Type alone.
								inviteItem.Type = "invite";
								itemsTop.Add (inviteItem);

								//now add settings item
								TopMenuListInfo settingItem = new TopMenuListInfo ();
								settingItem.Type = "settings";
								itemsTop.Add (settingItem);

								//now add clients' content
								if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject ["salesAgent"] != null && Utils.userInfoJsonObject ["salesAgent"].ToString ().ToLower ().Equals ("true")) {
										// The content entry is added only when the user's
										// salesAgent value, read as text and lowercased, is
										// "true". A JSON boolean true becomes "True" and passes
										// this test.
										TopMenuListInfo contentItem = new TopMenuListInfo ();
										contentItem.Type = "content";
										itemsTop.Add (contentItem);
								}

								LayoutInflater layoutInflater = (LayoutInflater)GetSystemService (LayoutInflaterService);
								// Inflated without a parent. Each new PopupWindow adopts this view
								// as its content.
								popupView = layoutInflater.Inflate (Resource.Layout.activity_list_menu, null, false);

								menuListView = popupView.FindViewById<ListView> (Resource.Id.list_menu);
								sliderImgMenu = popupView.FindViewById<ImageView> (Resource.Id.sliderLeftImage);
								// Tapping the slider image runs the slide-out animation and closes
								// the popup.
								sliderImgMenu.Click += OnMenuSliderImgClick;             

								// The adapter wraps itemsTop directly, so click positions index
								// into the same list.
								menuListView.Adapter = new TopMenuListAdapter (this, itemsTop);
								menuListView.ItemClick += OnMenuListViewClick;

								// The flag is only in the bundle when OnSaveInstanceState saw the
								// PIN dialog open, so the dialog is rebuilt after recreation, for
								// example after rotation.
								if (bundle != null && bundle.GetBoolean ("showPopUpContentSave")) {
										// ShowPinPopUp reassigns pin and nameClient, so the saved
										// text is applied to the new dialog's fields only after it
										// returns. The dialog itself is created on the UI thread
										// through RunOnUiThread.
										ThreadStart showPopUep = delegate {
												RunOnUiThread (() => {
														ShowPinPopUp ();

														if (bundle.GetString ("txtPinSave") != null) {
																pin.Text = bundle.GetString ("txtPinSave");
														}

														if (bundle.GetString ("txtNameSave") != null) {
																nameClient.Text = bundle.GetString ("txtNameSave");
														}
												}
												);
										};

										new Thread (showPopUep).Start ();
								}
								

						} catch (Exception ex) {
								// Errors anywhere in setup, including a missing main_menu, end up
								// here, and the screen stays partly built.
								Utils.writeToDeviceLog (ex);
						}
				}

				/// <summary>
				/// Runs when a ReorderToFront launch reaches this existing instance, for example
				/// from a tab or from an event's detail screen. It reloads data, rebuilds the
				/// title, list and bottom bar for the new moduleId, and keeps the views, the popup
				/// list and the event handlers created in OnCreate.
				/// </summary>
				protected override void OnNewIntent (Intent intent)
				{
						base.OnNewIntent (intent);

						try {
								// Replacing Intent lets OnResume, which runs after this, read the
								// new extras such as fromNotification.
								this.Intent = intent;
								Animation bgAnimation = AnimationUtils.LoadAnimation (this, Resource.Drawable.menu_anim);
								bgLayout.Animation = bgAnimation;
								bgLayout.StartAnimation (bgAnimation);

								Utils.loadApplicationData ();

								//Clear list Item Adapter
								eventsListView.Adapter = null;

								// If the new Intent has no extra, module 1 is used.
								moduleId = intent.GetIntExtra ("moduleId", 1);

								//Find current page module JToken
								foreach (JToken ct in Utils.jsonObject["client_modules"]) {
										System.Console.WriteLine (ct ["id"]);

										// If no entry matches, currentPageModuleJToken keeps the
										// module from the previous lookup, and its title and
										// events are shown again.
										if (ct ["id"].ToString ().Equals (moduleId.ToString ())) {
												this.currentPageModuleJToken = ct;
												break;
										}
								}

								txtTitle.SetText ("No data", TextView.BufferType.Normal);

								// Same language rule as OnCreate. There is no inner catch here, so
								// a failure while building the list also skips the bottom-bar
								// rebuild below.
								if (currentPageModuleJToken != null && currentPageModuleJToken ["fields_content"] != null) {
										String selectedLang = String.Empty;
										String avaiableLang = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);

										if (Utils.selectedLanguage != string.Empty) {
												selectedLang = Utils.selectedLanguage;
										} else {
												selectedLang = avaiableLang;
										}

										if (avaiableLang != string.Empty && selectedLang != string.Empty) {
												String stringTitle = currentPageModuleJToken ["fields_content"] [selectedLang] ["title"].ToString ();

												txtTitle.SetText (stringTitle, TextView.BufferType.Normal);

												eventsArrayJToken = currentPageModuleJToken ["fields_content"] [selectedLang] ["events"];
												if (eventsArrayJToken != null) {
														List<EventsListItem> eventList = new List<EventsListItem> ();

														foreach (JToken childJToken in eventsArrayJToken) {
																if (childJToken != null) {
																		EventsListItem listItem = new EventsListItem ();

																		DateTime startDate;
																		string startDateString = childJToken ["eventStart"] ["date"] != null ? childJToken ["eventStart"] ["date"].ToString () : string.Empty;
																		DateTime.TryParseExact (startDateString, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate);

																		DateTime endDate;
																		string endDateString = childJToken ["eventEnd"] ["date"] != null ? childJToken ["eventEnd"] ["date"].ToString () : string.Empty;
																		DateTime.TryParseExact (endDateString, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out endDate);



																		string startEndDate = String.Empty;
																		if (startDate.ToString ("dd/MM/yyyy").Equals (endDate.ToString ("dd/MM/yyyy"))) {
																				startEndDate += startDate.ToString ("dd/MM/yyyy");
																				if (startDate.ToString ("HH:mm").Equals (endDate.ToString ("HH:mm"))) {
																						startEndDate = startEndDate + " -- " + startDate.ToString ("HH:mm");
																				} else {
																						startEndDate = startEndDate + " -- " + startDate.ToString ("HH:mm") + " - " + endDate.ToString ("HH:mm");
																				}
																		} else {
																				// For events on different days, this path lists both
																				// days first and then both times, for example
																				// "<start day> - <end day> -- 09:00 - 11:30", unlike
																				// the heading built in OnCreate.
																				startEndDate = startEndDate + startDate.ToString ("dd/MM/yyyy") + " - " + endDate.ToString ("dd/MM/yyyy");
																				startEndDate = startEndDate + " -- " + startDate.ToString ("HH:mm") + " - " + endDate.ToString ("HH:mm");
																		}


																		listItem.Heading = startEndDate;
																		listItem.SubHeading = childJToken ["bodyTitle"] != null ? childJToken ["bodyTitle"].ToString () : string.Empty;
																		listItem.ImageName = string.Empty;
																		if (childJToken ["images"] != null && childJToken ["images"].HasValues && childJToken ["images"] [0] != null && childJToken ["images"] [0] ["name"] != null) {
																				listItem.ImageName = childJToken ["images"] [0] ["name"].ToString ();
																		}

																		eventList.Add (listItem);
																}
														}

														// A new adapter replaces the one cleared above, so
														// stale rows from the previous module never show.
														eventsListAdapter = new EventsModuleItemAdapter (this, eventList);
														eventsListView.Adapter = eventsListAdapter;
												}
										}
								}

								//delete all childs from layout - menu
								if (bottomBar != null) {
										// The old tabs are removed first. Otherwise the loop below
										// would add a second set next to them.
										bottomBar.RemoveAllViews ();
								}

								// Same position rule as OnCreate: only the first five main_menu
								// entries with a known type become tabs, and the tab whose id
								// equals the new moduleId is highlighted.
								int iteration1 = 0;
								foreach (JToken ct in Utils.jsonObject["main_menu"]) {
										System.Console.WriteLine (ct ["id"]);
										System.Console.WriteLine (ct ["type"]);
										System.Console.WriteLine (ct ["name"]);

										LinearLayout currentModuleLine = new LinearLayout (this);
										currentModuleLine.Orientation = Orientation.Vertical;
										LinearLayout.LayoutParams paramslinear = new LinearLayout.LayoutParams (
												                                         LinearLayout.LayoutParams.MatchParent,
												                                         LinearLayout.LayoutParams.MatchParent, 1.0f);
										currentModuleLine.LayoutParameters = paramslinear;

										ImageView imageArrow = new ImageView (this);
										TextView textFieldMenu = new TextView (this);

										LinearLayout.LayoutParams imageparams = new LinearLayout.LayoutParams (
												                                        LinearLayout.LayoutParams.MatchParent,
												                                        LinearLayout.LayoutParams.MatchParent, 1.0f);
										LinearLayout.LayoutParams textFieldMenuparams = new LinearLayout.LayoutParams (
												                                                LinearLayout.LayoutParams.MatchParent,
												                                                LinearLayout.LayoutParams.MatchParent, 2.0f);

										imageArrow.SetAdjustViewBounds (true);
										imageparams.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
										imageArrow.LayoutParameters = imageparams;
										textFieldMenu.LayoutParameters = textFieldMenuparams;

										textFieldMenu.SetTextSize (ComplexUnitType.Px, (float)Utils.fromDpToPx (12));
										textFieldMenu.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
										textFieldMenu.Gravity = GravityFlags.CenterHorizontal;

										iteration1++;

										currentModuleLine.SetBackgroundResource (Resource.Drawable.leftmenu_menu_color_selector);

										if (ct ["type"].ToString ().Equals ("page") && iteration1 <= 5) {
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) {
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_page_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_page_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										} else if (ct ["type"].ToString ().Equals ("contact") && iteration1 <= 5) {
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) {
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_contact_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_contact_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										} else if (ct ["type"].ToString ().Equals ("news") && iteration1 <= 5) {
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) { 
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_news_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_news_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										} else if (ct ["type"].ToString ().Equals ("events") && iteration1 <= 5) {
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) { 
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_events_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_events_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										} else if (ct ["type"].ToString ().Equals ("simple-catalog") && iteration1 <= 5) {
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) { 
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_info_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_info_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										} else if (ct ["type"].ToString ().Equals ("photos") && iteration1 <= 5) {
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) { 
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_photos_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_photos_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										} else if (ct ["type"].ToString ().Equals ("order-catalog") && iteration1 <= 5) {
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) { 
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_shop_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_shop_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										} else if (ct ["type"].ToString ().Equals ("request-report") && iteration1 <= 5) {
												if (ct ["id"].ToString ().Equals (moduleId.ToString ())) { 
														currentModuleLine.Selected = true;
														imageArrow.SetImageResource (Resource.Drawable.menu_reports_blue);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.itemBrandBlue));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												} else {
														imageArrow.SetImageResource (Resource.Drawable.menu_reports_white);
														textFieldMenu.Text = ct ["name"].ToString ();
														textFieldMenu.SetTextColor (this.Resources.GetColor (Resource.Color.MediumGrey));
														currentModuleLine.AddView (imageArrow);
														currentModuleLine.AddView (textFieldMenu);
														string menuType = ct ["type"].ToString ();
														string menuid = ct ["id"].ToString ();
														currentModuleLine.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);
														bottomBar.AddView (currentModuleLine);
												}
										}
								}

								// Requests a full collection after the old tab views and adapter
								// are dropped.
								GC.Collect ();
						} catch (Exception ex) {
								Utils.writeToDeviceLog(ex);
						}
				}

				/// <summary>
				/// Each time the activity resumes with a fromNotification extra, reports the
				/// notification as read. The HTTP work runs on a pool thread, so the UI is not
				/// blocked.
				/// </summary>
				protected override void OnResume ()
				{
						try {
								base.OnResume ();

								//Push Notification - Post Notification
								bool fromNotification = Intent.GetBooleanExtra ("fromNotification", false);
								if (fromNotification) {
										// The id is appended directly to the URL constant. A
										// missing extra is null, and the concatenation then yields
										// just the constant.
										string notificationId = Intent.GetStringExtra ("notificationId");
										// The read time is taken on the UI thread at resume, and
										// formatted with the invariant culture so digits and
										// separators do not depend on the device locale.
										string dateNotification = DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
											
										// Android throws NetworkOnMainThreadException for network
										// calls on the main thread, so the request is queued on
										// the thread pool.
										ThreadPool.QueueUserWorkItem (o => {
										try {
										var httpWebRequest = (HttpWebRequest)WebRequest.Create (Consts.API_POST_NOTIFICATION_URL + notificationId);
										httpWebRequest.ContentType = "application/json";
										httpWebRequest.Method = "POST";
										using (var streamWriter = new StreamWriter (httpWebRequest.GetRequestStream ())) { 
												// The body is built by string concatenation. This
												// works because the timestamp contains only digits,
												// dashes, spaces and colons, none of which need JSON
												// escaping.
												string body = "{\"dateRead\":\"" + dateNotification + "\"}";
												
												streamWriter.Write (body);
												streamWriter.Flush ();
												streamWriter.Close ();
												
												// HttpWebRequest throws WebException for error
												// status codes and connection failures, and the
												// inner catch logs it.
												var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse ();
												using (var streamReader = new StreamReader (httpResponse.GetResponseStream ())) {
														var result = streamReader.ReadToEnd ();											
														
														// Only a "success" field in the response is logged.
														// Other responses are ignored.
														JObject returnJson = JObject.Parse (result);
														if (returnJson != null && returnJson ["success"] != null) {
																Log.Info ("PushSharp-GCM", returnJson ["success"].ToString ());
														}
												}
										}
										} catch (Exception ex) {
												// Exceptions are caught inside the work item because
												// an exception escaping a thread-pool callback would
												// end the process.
												Utils.writeToDeviceLog (ex);
										}
										});
								}
						} catch (Exception ex) {
								Utils.writeToDeviceLog(ex);
						}
				}

				protected override void OnPause ()
				{
						base.OnPause ();
				}

				protected override void OnStop ()
				{
						base.OnStop ();

						// The adapter is null when no events array was found. In that case there
						// is nothing to reset.
						if (eventsListAdapter != null) {
								// Clears any checked rows and asks the adapter to redraw, so the
								// list comes back without a lingering selection.
								eventsListView.ClearChoices ();
								eventsListAdapter.NotifyDataSetChanged ();
						}
						GC.Collect ();
				}

				protected override void OnDestroy ()
				{
						base.OnDestroy ();
						try {
								// Only the background layout's subtree is unbound. bgLayout is
								// null if OnCreate failed before FindViewById.
								if (bgLayout != null)
										unbindDrawables (bgLayout);
								GC.Collect ();
						} catch (Exception ex) {
								Utils.writeToDeviceLog(ex);
						}
				}

				/// <summary>
				/// Walks a view tree depth-first. It detaches each background drawable's callback,
				/// disposes each child's managed peer after recursing into it, and then empties
				/// each ViewGroup.
				/// </summary>
				void unbindDrawables(View rootView)
				{
						try {
								if (rootView.Background != null) {
										// Clearing the callback stops the drawable from keeping a
										// reference to the view after the activity is gone.
										rootView.Background.SetCallback (null);
								}

								if (rootView is ViewGroup) {
										for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++) {
												// The child is unbound before it is disposed,
												// because recursing needs its live Java peer.
												unbindDrawables (((ViewGroup)rootView).GetChildAt (i));
												((ViewGroup)rootView).GetChildAt (i).Dispose ();
										}

										// AdapterView subclasses such as ListView throw
										// UnsupportedOperationException from RemoveAllViews.
										// Ignoring it lets the walk continue for other groups.
										try {
												((ViewGroup)rootView).RemoveAllViews ();
										} catch (Java.Lang.UnsupportedOperationException) {
										
										}
								}
						} catch (Exception ex) {
								Utils.writeToDeviceLog(ex);
						}
				}

				/// <summary>
				/// Gives press feedback on the top-bar button and opens the side menu on release.
				/// Down darkens the button, Cancel restores it, and Up restores it and shows a new
				/// PopupWindow holding popupView.
				/// </summary>
				void OnTopBarMenuBtnTouch (object sender, View.TouchEventArgs e)
				{
						try {
								ImageView theButton = (ImageView)sender;
								if (e.Event.Action == MotionEventActions.Down) {
										// Multiply with (100, 100, 100) scales each colour channel
										// by about 100/255, roughly 0.39, so the icon darkens
										// while pressed.
										theButton.SetColorFilter (new Color (100, 100, 100), PorterDuff.Mode.Multiply);
								}
            
								if (e.Event.Action == MotionEventActions.Cancel) {
										theButton.ClearColorFilter ();
								}
            
								// The popup opens only on Up. A gesture that ends in Cancel just
								// removes the tint.
								if (e.Event.Action == MotionEventActions.Up) {
										theButton.ClearColorFilter ();

										popupWindow = new PopupWindow (this);

										popupWindow.Touchable = true;
										popupWindow.Focusable = true;
										popupWindow.OutsideTouchable = true;

										// The width comes from a dimension resource, converted to
										// pixels by GetDimension. The height fills the window.
										float pixelWidth = Resources.GetDimension (Resource.Dimension.settings_pop_up_menu);
										popupWindow.Width = (int)pixelWidth;

										popupWindow.Height = WindowManagerLayoutParams.MatchParent;
										// This later assignment is the value in effect when the
										// popup is shown.
										popupWindow.OutsideTouchable = false;
										popupWindow.ContentView = popupView;

										// An empty drawable gives the popup a non-null background,
										// which PopupWindow needs on older platform versions for
										// back-key and outside-touch dismissal.
										popupWindow.SetBackgroundDrawable (new BitmapDrawable ());

										// A view can have only one parent. Detaching popupView
										// from the previous popup's container avoids an
										// IllegalStateException when it is added again.
										if (popupView.Parent != null) {
												((ViewGroup)popupView.Parent).RemoveView (popupView);
										}

										// Stored so that the slide-out animation and the timeout
										// thread work on this popup's content.
										view = popupWindow.ContentView;

										// The popup is anchored to the window of the tapped button
										// and pinned to the top-right corner with no offset.
										popupWindow.ShowAtLocation (sender as View, GravityFlags.Top | GravityFlags.Right, 0, 0);

										TranslateAnimation animation = new TranslateAnimation (400, 0, 0, 0);
										animation.Duration = 500;
										animation.SetAnimationListener (this);
								}
						} catch (Exception ex) {
								Utils.writeToDeviceLog(ex);
						}
				}

				/// <summary>
				/// Handles a tap on a popup menu entry. It closes the popup, then branches on the
				/// entry's Type. Settings, content and invite are handled here, and any other entry
				/// is read back from main_menu at position + 5 and routed to the activity for its
				/// type.
				/// </summary>
				void OnMenuListViewClick (object sender, AdapterView.ItemClickEventArgs e)
				{
						try {
								// Closing first means the popup is gone whichever activity or
								// dialog follows.
								popupWindow.Dismiss ();
								// Types are compared in lowercase, so a stored "Settings" also
								// matches.
								if (itemsTop [e.Position].Type.ToLower ().Equals ("settings")) {
										Intent settingsActivity = new Intent (this, typeof(LanguageSetupActivity));
										settingsActivity.SetFlags (ActivityFlags.ReorderToFront);
										this.StartActivity (settingsActivity);
								} else if (itemsTop [e.Position].Type.ToLower ().Equals ("content")) {
										string errorMessage = string.Empty;
										// Utils.CheckModules4Loader must succeed before the PIN
										// dialog opens. Otherwise its error message is shown in a
										// dialog titled "Error".
										if (Utils.CheckModules4Loader (this, out errorMessage)) {
												ShowPinPopUp ();
										} else {
												Utils.displayMessage ("Error", errorMessage, this);
										}
								} else if (itemsTop [e.Position].Type.ToLower ().Equals ("invite")) {
										string waitMessage = string.Empty;
										// The wait text exists only for "it" and "en". Any other
										// language shows the progress dialog with an empty
										// message.
										if (Utils.selectedLanguage == "it") {
												waitMessage = "Attendere";
										} else if (Utils.selectedLanguage == "en") {
												waitMessage = "Wait";
										} 

										ProgressDialog progressDialog = ProgressDialog.Show (this, string.Empty, waitMessage, false);							
         							// The one-second pause runs on a pool thread, and dismissing
         							// the progress dialog is posted back to the UI thread, which
         							// owns it.
         							System.Threading.ThreadPool.QueueUserWorkItem (o => {   
												System.Threading.Thread.Sleep (1000);               
												//Do time consuming operation  
												InviteFriend inviteFriend = new InviteFriend();
												inviteFriend.InviteFriendAlert(this);
												RunOnUiThread (() => { progressDialog.Dismiss (); });                   
										});  
								} else {
										// The initial 1 never survives, because int.TryParse
										// always writes its out parameter. For example, a
										// non-numeric id gives 0.
										int moduleIdForMenu = 1;
										// Popup position 0 maps to main_menu[5], position 1 to
										// main_menu[6], and so on, because the first five entries
										// went to the bottom bar.
										int.TryParse (Utils.jsonObject ["main_menu"] [e.Position + 5] ["id"].ToString (), out moduleIdForMenu);
										// A type with no case here does nothing after the popup
										// closes.
										switch (Utils.jsonObject["main_menu"][e.Position + 5]["type"].ToString ()) {
										case "contact":
												Intent contactModuleActivity = new Intent (this, typeof(ContactModuleActivity));
												contactModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
												contactModuleActivity.PutExtra ("moduleId", moduleIdForMenu);
												this.StartActivity (contactModuleActivity);
												break;
										case "page":
												Intent pageModuleActivity = new Intent (this, typeof(PageModuleActivity));
												pageModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
												pageModuleActivity.PutExtra ("moduleId", moduleIdForMenu);
												this.StartActivity (pageModuleActivity);
												break;
										case "simple-catalog":
												Intent simpleCatalogModuleActivity = new Intent (this, typeof(CatalogCategoryListActivity));
												simpleCatalogModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
												simpleCatalogModuleActivity.PutExtra ("moduleId", moduleIdForMenu);
												this.StartActivity (simpleCatalogModuleActivity);
												break;
										case "order-catalog":
												Intent orderModuleActivity;
												// When Utils.getNumberofOrders returns true, the
												// basket history opens instead of the catalog, with
												// the same moduleId extra.
												if (Utils.getNumberofOrders ()) {
														orderModuleActivity = new Intent (this, typeof(MyBasketHistoryActivity));
												} else {
														orderModuleActivity = new Intent (this, typeof(OrderCatalogModuleActivity));
												}
            
												orderModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
												orderModuleActivity.PutExtra ("moduleId", moduleIdForMenu);
												this.StartActivity (orderModuleActivity);
												break;
										case "news":
												Intent newsModuleActivity = new Intent (this, typeof(NewsModuleActivity));
												newsModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
												newsModuleActivity.PutExtra ("moduleId", moduleIdForMenu);
												this.StartActivity (newsModuleActivity);
												break;
										case "events":
												Intent eventsModuleActivity = new Intent (this, typeof(EventsModuleActivity));
												eventsModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
												eventsModuleActivity.PutExtra ("moduleId", moduleIdForMenu);
												this.StartActivity (eventsModuleActivity);
												break;
										case "photos":
												Intent photoGaleryModuleActivity = new Intent (this, typeof(PhotoGaleryModuleActivity));
												photoGaleryModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
												photoGaleryModuleActivity.PutExtra ("moduleId", moduleIdForMenu);
												this.StartActivity (photoGaleryModuleActivity);
												break;
										case "request-report":
												Intent reportModuleActivity = new Intent (this, typeof(RequestModuleActivity));
												reportModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
												reportModuleActivity.PutExtra ("moduleId", moduleIdForMenu);
												this.StartActivity (reportModuleActivity);
												break;
										}
								}
						} catch (Exception ex) {
								Utils.writeToDeviceLog(ex);
						}
				}

				/// <summary>
				/// Click target for every bottom-bar tab. type and id come from the lambda that
				/// created the tab, and each case starts the matching activity with ReorderToFront
				/// and the parsed module id.
				/// </summary>
				void OnBottomBarTouch (object sender, EventArgs e, string type, string id)
				{
						try {
								// Convert.ToInt32 throws FormatException for a non-numeric id. The
								// catch logs it, and no navigation happens.
								int iParsedId = System.Convert.ToInt32 (id);
		
								// The "events" case may target this same class, in which case
								// ReorderToFront delivers the new moduleId to OnNewIntent of the
								// existing instance.
								switch (type) {
								case "contact":
										Intent contactModuleActivity = new Intent (this, typeof(ContactModuleActivity));
										contactModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
										contactModuleActivity.PutExtra ("moduleId", iParsedId);
										this.StartActivity (contactModuleActivity);
										break;
								case "page":
										Intent pageModuleActivity = new Intent (this, typeof(PageModuleActivity));
										pageModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
										pageModuleActivity.PutExtra ("moduleId", iParsedId);
										this.StartActivity (pageModuleActivity);
										break;
								case "news":
										Intent newsModuleActivity = new Intent (this, typeof(NewsModuleActivity));
										newsModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
										newsModuleActivity.PutExtra ("moduleId", iParsedId);
										this.StartActivity (newsModuleActivity);
										break;
								case "simple-catalog":
										Intent simpleCatalogModuleActivity = new Intent (this, typeof(CatalogCategoryListActivity));
										simpleCatalogModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
										simpleCatalogModuleActivity.PutExtra ("moduleId", iParsedId);
										this.StartActivity (simpleCatalogModuleActivity);
										break;
								case "events":
										Intent eventsModuleActivity = new Intent (this, typeof(EventsModuleActivity));
										eventsModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
										eventsModuleActivity.PutExtra ("moduleId", iParsedId);
										this.StartActivity (eventsModuleActivity);
										break;
								case "photos":
										Intent photoGaleryModuleActivity = new Intent (this, typeof(PhotoGaleryModuleActivity));
										photoGaleryModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
										photoGaleryModuleActivity.PutExtra ("moduleId", iParsedId);
										this.StartActivity (photoGaleryModuleActivity);
										break;
								case "request-report":
										Intent reportModuleActivity = new Intent (this, typeof(RequestModuleActivity));
										reportModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
										reportModuleActivity.PutExtra ("moduleId", iParsedId);
										this.StartActivity (reportModuleActivity);
										break;
								case "order-catalog":
										Intent orderModuleActivity;
								// Same rule as the popup menu: when Utils.getNumberofOrders
								// returns true, the basket history opens instead of the order
								// catalog.
								if (Utils.getNumberofOrders ()) {
										orderModuleActivity = new Intent (this, typeof(MyBasketHistoryActivity));
								} else {
										orderModuleActivity = new Intent (this, typeof(OrderCatalogModuleActivity));
								}								
								orderModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
										orderModuleActivity.PutExtra ("moduleId", iParsedId);
										this.StartActivity (orderModuleActivity);
										break;
								}
						} catch (Exception ex) {
								Utils.writeToDeviceLog(ex);
						}
				}

				/// <summary>
				/// Opens the detail screen for a tapped event. It passes the module id, the tapped
				/// index, the whole events array serialized to JSON and the current title, so the
				/// next screen needs no lookup of its own.
				/// </summary>
				void OnEventsListViewItemClick (object sender, AdapterView.ItemClickEventArgs e)
				{
						try {
								// The position must be a valid index into the events array. For
								// example, with 3 events, positions 0 to 2 pass and 3 is ignored.
								if (eventsArrayJToken != null && eventsArrayJToken.Count () - 1 >= e.Position) {
										// The whole array is sent rather than one item, and
										// eventIndex selects the entry on the other side.
										String eventsArrayString = eventsArrayJToken.ToString ();
										Intent moduleListActivity = new Intent (this, typeof(EventsModuleSubcategoryActivity));
										moduleListActivity.SetFlags (ActivityFlags.ReorderToFront);
										moduleListActivity.PutExtra ("moduleId", moduleId);
										moduleListActivity.PutExtra ("eventIndex", e.Position);
										moduleListActivity.PutExtra ("eventsArrayString", eventsArrayString);
										moduleListActivity.PutExtra ("pageTitle", txtTitle.Text);
										this.StartActivity (moduleListActivity);
								}
						} catch (Exception ex) {
								Utils.writeToDeviceLog(ex);
						}
				}

				/// <summary>
				/// Closes the side menu with a slide. The content slides 400 pixels to the right
				/// over 500 ms, and both the animation end and a 500 ms timeout thread call
				/// Dismiss, so the popup closes even if AnimationEnd is never raised.
				/// </summary>
				void OnMenuSliderImgClick (object sender, EventArgs e)
				{
						Thread timeoutThread = new Thread (new ThreadStart (TimeoutBeforeFinish));
					
						TranslateAnimation animation = new TranslateAnimation (0, 400, 0, 0);
						animation.Duration = 500;
						view.StartAnimation (animation);

						// The handler is attached after StartAnimation. This still works because
						// the animation ends on a later frame, not during this call.
						animation.AnimationEnd += OnAniamtionEnd;
						timeoutThread.Start ();
				}

				/// <summary>
				/// Closes the popup when the slide-out animation finishes.
				/// </summary>
				void OnAniamtionEnd (object sender, Animation.AnimationEndEventArgs e)
				{
						popupWindow.Dismiss ();
				}

				/// <summary>
				/// Records whether the PIN dialog is open, and its text, so that OnCreate can
				/// rebuild it when the activity is recreated.
				/// </summary>
				protected override void OnSaveInstanceState (Bundle outState)
				{
						try {
								// pin and nameClient are only read when the flag is set, which
								// ShowPinPopUp does after it has assigned both fields.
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
							
						} catch (Exception ex) {
								Utils.writeToDeviceLog(ex);
						}
				}
                
				/// <summary>
				/// Builds and shows the client-content dialog. It asks for a PIN and a client name,
				/// lists the saved clients, lets a long press delete one, and on OK checks the PIN
				/// and then opens the content loader for the chosen client. The saved client list
				/// in Utils.clients is shared with OnListItemClick.
				/// </summary>
				private void ShowPinPopUp ()
				{

						try {
								LayoutInflater inflater = (LayoutInflater)GetSystemService (LayoutInflaterService);
								
								View alertDialogView = inflater.Inflate (Resource.Layout.activity_popup_dialog, null, false);

								TextView txtPin = alertDialogView.FindViewById<TextView> (Resource.Id.txtPin);
								TextView txtListCustomer = alertDialogView.FindViewById<TextView> (Resource.Id.txtListCustomer);
								TextView txtName = alertDialogView.FindViewById<TextView> (Resource.Id.txtName);

								// Assigned to the fields so that OnSaveInstanceState and the
								// restore in OnCreate reach this dialog's inputs.
								pin = alertDialogView.FindViewById<EditText> (Resource.Id.pin);
								nameClient = alertDialogView.FindViewById<EditText> (Resource.Id.nameClient);

								Button okBt = alertDialogView.FindViewById<Button> (Resource.Id.okBt);
								Button btnCanceled = alertDialogView.FindViewById<Button> (Resource.Id.cancelBt);

								ListView listClients = alertDialogView.FindViewById<ListView> (Resource.Id.listClients);

								pin.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
								nameClient.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
								okBt.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
								btnCanceled.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
								txtPin.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
								txtListCustomer.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
								txtName.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
							
								// These texts stay empty unless the language is "it" or "en", so
								// other languages get blank labels, hints and buttons.
								var btnCancel = string.Empty;
								var messagedelete = string.Empty;
								var messagePIN = string.Empty;
								var messageClient = string.Empty;
								var messageWrongPIN = string.Empty;
								var messageInternet = string.Empty;

								if (Utils.selectedLanguage == "it") {
										txtPin.Text = "Si prega di inserire il PIN:";
										txtName.Text = "Nome del cliente:";
										txtListCustomer.Text = "Elenco clienti:";
										btnCancel = "Esci";
										messagedelete = "Vuoi eliminare il record?";
										messagePIN = "Inserire PIN!";
										messageClient = "Inserire il nome del cliente!";
										messageWrongPIN = "PIN sbagliato";
										messageInternet = "Nessuna connessione Internet!";
								} else if (Utils.selectedLanguage == "en") {
										txtPin.Text = "Please insert Pin number:";
										txtName.Text = "Client name:";
										txtListCustomer.Text = "List of Clients:";
										btnCancel = "Cancel";
										messagedelete = "Do you want to delete the record?";
										messagePIN = "Insert PIN!";
										messageClient = "Insert client name!";
										messageWrongPIN = "Wrong PIN";
										messageInternet = "No Internet Connection!";
								} 

								btnCanceled.Text = btnCancel;

								// A plain AlertDialog hosts the custom layout. The transparent
								// window background below lets the layout's own background show.
								AlertDialog popupWindowPin = new AlertDialog.Builder (this).Create ();

								popupWindowPin.Window.SetBackgroundDrawable (new ColorDrawable (Android.Graphics.Color.Transparent));
								// Touches outside do not close the dialog. It closes only through
								// its buttons, a successful OK or a missing connection.
								popupWindowPin.SetCanceledOnTouchOutside (false);
								popupWindowPin.SetView (alertDialogView, 0, 0, 0, 0);

								// Saved clients are reloaded on every open. A null result becomes
								// an empty list, so the adapter and later lookups always have a
								// list.
								Utils.clients = Utils.LoadClientModules4Loader ();
								if (Utils.clients == null) {
										Utils.clients = new List<ClientModules> ();
								}
                                                                                                                       
								PopupListAdapter adapterList = new PopupListAdapter (this, Utils.clients);
								listClients.Adapter = adapterList;
								// Tapping a saved client copies its name into the name field.
								listClients.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) => OnListItemClick (sender, e, nameClient);
								// A long press asks for confirmation. OK removes the client at
								// that position, saves the list and rebuilds the adapter so the
								// rows and Utils.clients stay in step. The second button just
								// closes the confirmation.
								listClients.ItemLongClick += (object sender, AdapterView.ItemLongClickEventArgs e) => {
										listClients.InvalidateViews ();
										AlertDialog alertDialog = new AlertDialog.Builder (this).Create ();
										alertDialog.SetMessage (messagedelete);
										alertDialog.SetButton ("OK", (sender1, e1) => {
												Utils.clients.RemoveAt (e.Position);
												Utils.SaveClientModules4Loader (this);

												// Update the adapter
												adapterList = new PopupListAdapter (this, Utils.clients);
												listClients.Adapter = adapterList;
										});
										alertDialog.SetButton2 (btnCancel, (sender1, e1) => {
												alertDialog.Dismiss ();
										});
										alertDialog.Show ();                                            
								};

								// Checks the inputs in order: empty PIN, then empty name, then
								// internet, then the PIN itself. An empty PIN with a filled name
								// still reaches Utils.checkPin, and the length test then fails, so
								// the "wrong PIN" hint replaces the first one.
								okBt.Click += (object sender3, System.EventArgs e3) => {
										if (pin.Text == string.Empty) {
												pin.Hint = messagePIN;
												pin.SetHintTextColor (Android.Graphics.Color.ParseColor ("#fffe0000"));
										}

										// An empty name stops here with a red hint. The internet
										// and PIN checks run only when a name is present.
										if (nameClient.Text == string.Empty) {
												nameClient.Hint = messageClient;
												nameClient.SetHintTextColor (Android.Graphics.Color.ParseColor ("#fffe0000"));
										} else if (Utils.testForInternet ()) {
												// Both tests must pass: Utils.checkPin accepts the
												// text, and it is exactly 4 characters long.
												// Utils.checkPin runs first, so it sees any length.
												// On failure, the field is cleared and the wrong-PIN
												// hint is shown.
												if (Utils.checkPin (this, pin.Text) && pin.Text.Length == 4) {
														string clientName = nameClient.Text.ToString ();

														try {
																// Single throws when no saved client matches, and
																// the catch then adds the name as a new client.
																// Matching ignores case, so "client a" finds "Client
																// A" and nothing is added.
																var client = Utils.clients.Single (cl => cl.Clientname.ToLower ().Equals (clientName.ToLower ()));
														} catch {
																ClientModules newClient = new ClientModules () { 
																		Clientname = clientName
																};
																Utils.clients.Add (newClient);
														}

														// The list is saved whether or not a client was
														// added, so the stored list matches Utils.clients.
														Utils.SaveClientModules4Loader (this);

														var searchedClient = Utils.clients.Single (cl => cl.Clientname.ToLower ().Equals (clientName.ToLower ()));
														// The index is taken after any addition, so a new
														// client gets the last index of the list.
														int clientIndex = Utils.clients.IndexOf (searchedClient);

														Intent contentLoaderActivity = new Intent (this, typeof(ContentLoaderActivity));
														contentLoaderActivity.SetFlags (ActivityFlags.ReorderToFront);
														contentLoaderActivity.PutExtra ("nameClient", clientName);
														contentLoaderActivity.PutExtra ("ClientIndex", clientIndex);
														StartActivity (contentLoaderActivity);
														popupWindowPin.Dismiss ();
												} else {
														pin.Text = string.Empty;
														
														pin.Hint = messageWrongPIN;
														pin.SetHintTextColor (Android.Graphics.Color.ParseColor ("#fffe0000"));
												}
										} else {
												// Without a connection, the dialog closes before the
												// error is shown. Its DismissEvent resets
												// showPopUpContent.
												popupWindowPin.Dismiss ();
												Utils.displayError (messageInternet, this);
										}
								};

								// Every way of closing the dialog clears the flag, so a recreation
								// after it closes does not reopen it.
								popupWindowPin.DismissEvent += (sender1, e1) => {
										showPopUpContent = false;
								};

								btnCanceled.Click += (object sender4, System.EventArgs e4) => {
										popupWindowPin.Dismiss ();
								};

								popupWindowPin.Show ();
									
								// Set only after Show returns, so an exception while building the
								// dialog leaves the flag false.
								showPopUpContent = true;
						} catch (Exception ex) {
								Utils.writeToDeviceLog(ex);
						}
				}

				/// <summary>
				/// Copies the tapped client's name into the given field. The position indexes
				/// Utils.clients, which is also the list behind the dialog's adapter.
				/// </summary>
				void OnListItemClick (object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
				{
						txtNameClient.Text = Utils.clients [e.Position].Clientname;
				}

				#region IAnimationListener implementation
				void Animation.IAnimationListener.OnAnimationEnd (Animation animation)
				{
				}

				void Animation.IAnimationListener.OnAnimationRepeat (Animation animation)
				{
				}

				void Animation.IAnimationListener.OnAnimationStart (Animation animation)
				{
						view.StartAnimation (animation);
				}
				#endregion
				/// <summary>
				/// Fallback close for the side menu, run on a background thread started by
				/// OnMenuSliderImgClick. It waits as long as the slide animation lasts, then
				/// dismisses on the UI thread.
				/// </summary>
				private void TimeoutBeforeFinish ()
				{
						try {
								// 500 ms matches the slide-out animation's Duration, so the popup
								// closes about when the slide ends.
								System.Threading.Thread.Sleep (500);
								// PopupWindow must be touched on the UI thread, so the dismiss is
								// posted there instead of called from this thread.
								RunOnUiThread (() => {
										popupWindow.Dismiss ();
										System.Console.WriteLine ("DISMIS");
								});
				} catch (Exception ex) {
					Utils.writeToDeviceLog(ex);
				}
		}
	}
}

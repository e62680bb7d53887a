/*
 * Shows one contact module taken from the app's cached JSON. OnCreate finds the client_modules
 * entry whose id equals the "moduleId" extra, and CheckDataContent copies that module's text,
 * address, phones and emails for the chosen language into fields that then fill the layout. The
 * action tiles read the module JSON again when touched, to dial, send an SMS, send email, open the
 * map or navigation screens, or write the module into the device contacts. A bottom bar holds up
 * to five main_menu entries, and a slide-in popup lists the rest; both route to other module
 * activities. OnNewIntent repeats the lookup and rebuild when this instance is brought to front
 * for another module, and a sales-agent PIN popup is carried across re-creation through
 * OnSaveInstanceState.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;

using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Xamarin.Facebook.Login.Widget;
using Android.Content.PM;

using Android.Graphics.Drawables;
using System.Runtime;

namespace LorlaRo
{
	/// <summary>
	/// The slide-up entry animation is started by hand on bgLayout in both OnCreate and
	/// OnNewIntent. The class implements IAnimationListener because it registers itself on the side
	/// menu's slide-in TranslateAnimation.
	/// </summary>
	[Activity(Label = "ContactModuleActivity", HardwareAccelerated = true, Theme = "@style/noAnimTheme")]
	public class ContactModuleActivity : BaseFragmentActivity, Android.Views.Animations.Animation.IAnimationListener
	{
		/// <summary>
		/// Holds the most recent "not set" alert so that its OK lambda can dismiss the dialog
		/// through this field.
		/// </summary>
		AlertDialog alertDialog;
		LinearLayout bgLayout;

		TextView pageTitle;
		ScrollView scrlContent;
		RelativeLayout imgChiama, imgSms, imgViaEmail, imgAgiungi, imgMap, imgNavig;

		/// <summary>
		/// Holds the client_modules entry whose id matches moduleId, or null when no entry matches.
		/// The call, SMS, email and add-contact handlers all index its fields_content by language,
		/// so when it is null they throw and the exception is only logged.
		/// </summary>
		Newtonsoft.Json.Linq.JToken currentPageModuleJToken;

		LinearLayout bottomBar, linearPhones, linearMail;
		TextView txtTopSubtitle, txtTopBar;

		TextView lblSubtitle, txtLocation, txtPhones, txtMail, txtMap;

		/// <summary>
		/// CheckDataContent fills these display copies. phoneNumber and email hold one "name value"
		/// line per entry, each ending in a newline. address is also passed as an extra to the map
		/// and navigation screens.
		/// </summary>
		string title, subtitle, bodyTitle, address, phoneNumber, email;

		// Menu laterale
		string messerrorgoogleA, messerrorgoogleI, messAlert, messageCancel;
		/// <summary>
		/// Side menu window. It is recreated on each release of the menu button and always shows
		/// the single popupView inflated in OnCreate.
		/// </summary>
		PopupWindow popupWindow;
		View popupView;
		ListView menuListView;
		/// <summary>
		/// Rows of the side menu adapter, in this order: the main_menu entries after the first
		/// five, then "invite", then "settings", then "content" for sales agents only.
		/// OnMenuListViewClick relies on this order to map a row position back to
		/// main_menu[position + 5].
		/// </summary>
		List<TopMenuListInfo> itemsTop;
		ImageView sliderImgMenu ;
		/// <summary>
		/// Content view of the shown side menu. OnMenuSliderImgClick slides it out, and the
		/// animation-start callback starts the animation on it.
		/// </summary>
		View view ;

		// Cambia lingua
		LinearLayout layoutBlack ;
		LinearLayout layoutTitleDescr ;
		TextView txtSms ;
		TextView txtNavig ;
		TextView txtChiama ;
		TextView txtAgiungi ;
		TextView txtViaEmail ;
		/// <summary>
		/// Placeholder text for missing content. In OnCreate, CheckDataContent runs before
		/// ChangeLanguage, so fields defaulted there get this initial text, while the later empty
		/// checks in OnCreate use the language-specific text.
		/// </summary>
		string messageNoData = "No Data";

		// Request/Report content
		List<CategoryReportRequest> requestReportList;
		/// <summary>
		/// Set by PopulateListRepReq and read right after it to show or hide imgReqRep.
		/// </summary>
		bool showRequest = false;
		ImageView imgReqRep;

		/// <summary>
		/// Comes from the "moduleId" extra, which defaults to 1. It is always compared as a string
		/// against the JSON ids.
		/// </summary>
		int moduleId;

		// Content
		EditText pin;
		EditText nameClient;
		/// <summary>
		/// True while the PIN popup is open. ShowPinPopUp sets it after showing the popup, and the
		/// popup's DismissEvent clears it. OnSaveInstanceState reads pin and nameClient only while
		/// it is true.
		/// </summary>
		bool showPopUpContent;

		bool checkForGps = true;

		/// <summary>
		/// Order matters here. loadApplicationData fills Utils.jsonObject before the module lookup,
		/// CheckDataContent fills the text fields before the views are populated, and
		/// PopulateListRepReq runs after moduleId is set because it matches category modules
		/// against it. Every step sits in one outer try, so an exception partway through leaves the
		/// rest of the screen unbuilt and is only logged.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			try {
				SetContentView (Resource.Layout.ContactModule);

				Utils.loadApplicationData ();

				moduleId = Intent.GetIntExtra ("moduleId", 1);
				// Linear search comparing ids as strings, so a JSON number and a JSON string with
				// the same digits both match. The first match wins, and currentPageModuleJToken
				// stays null when nothing matches.
				foreach (Newtonsoft.Json.Linq.JToken t in Utils.jsonObject["client_modules"]) {
					System.Console.WriteLine (t["id"]);

					if (t["id"].ToString ().Equals (moduleId.ToString ())) {
						currentPageModuleJToken = t;
						break;
					}
				}

				// Must run after the lookup above, because it reads only currentPageModuleJToken.
				CheckDataContent ();

				bgLayout = FindViewById<LinearLayout> (Resource.Id.bgLayout);
				//Animazione per l'avvio della activity
				var xmlAnimSlideUp = AnimationUtils.LoadAnimation (this, Resource.Animation.up_from_bottom_appearing);
				// Stores the animation on the view and starts it straight away, so the content
				// slides up each time the screen opens.
				bgLayout.Animation = xmlAnimSlideUp;
				bgLayout.StartAnimation (xmlAnimSlideUp);

				ImageView topMenuBtn = FindViewById<ImageView> (Resource.Id.btnTopBar);
				pageTitle = FindViewById<TextView> (Resource.Id.txtTopBar);
				scrlContent = FindViewById<ScrollView> (Resource.Id.scrlContent);

				ImageView sliderImg = FindViewById<ImageView> (Resource.Id.sliderImg);

				lblSubtitle = FindViewById<TextView> (Resource.Id.lblSubtitle);
				txtLocation = FindViewById<TextView> (Resource.Id.txtLocation);
				txtPhones = FindViewById<TextView> (Resource.Id.txtPhones);
				txtMail = FindViewById<TextView> (Resource.Id.txtMail);
				txtMap = FindViewById<TextView> (Resource.Id.txtMap);

				imgChiama = FindViewById<RelativeLayout> (Resource.Id.imgChiama);
				imgMap = FindViewById<RelativeLayout> (Resource.Id.imgViewMap);
				imgNavig = FindViewById<RelativeLayout> (Resource.Id.imgNavig);
				txtChiama = FindViewById<TextView> (Resource.Id.txtChiama);

				imgSms = FindViewById<RelativeLayout> (Resource.Id.imgSMS);
				txtSms = FindViewById<TextView> (Resource.Id.txtSMS);
				txtNavig = FindViewById<TextView> (Resource.Id.txtNavig);

				imgViaEmail = FindViewById<RelativeLayout> (Resource.Id.imgViaEmail);
				txtViaEmail = FindViewById<TextView> (Resource.Id.txtViaEmail);

				imgAgiungi = FindViewById<RelativeLayout> (Resource.Id.imgAgiungi);
				txtAgiungi = FindViewById<TextView> (Resource.Id.txtAgiungi);

				bottomBar = FindViewById<LinearLayout> (Resource.Id.bottomBar);
				txtTopSubtitle = FindViewById<TextView> (Resource.Id.txtTopSubtitle);
				txtTopBar = FindViewById<TextView> (Resource.Id.txtTopBar);

				// Cambio lingua
				layoutBlack = FindViewById<LinearLayout> (Resource.Id.layoutBlack);
				layoutTitleDescr = FindViewById<LinearLayout>(Resource.Id.layoutTitleDescr);
				linearPhones = FindViewById<LinearLayout>(Resource.Id.linearPhones);
				linearMail = FindViewById<LinearLayout>(Resource.Id.linearMail);

				// Request
				imgReqRep = FindViewById<ImageView>(Resource.Id.imgReqRep);


				txtTopBar.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);

				// Called before imgReqRep's visibility is set, because that visibility depends on
				// the showRequest value it computes.
				PopulateListRepReq ();

				if (showRequest) {
					imgReqRep.Visibility = Android.Views.ViewStates.Visible;
				} else {
					imgReqRep.Visibility = Android.Views.ViewStates.Gone;
				}

				// Runs after every tile label has been found, because it writes their texts and
				// also sets messageNoData, which the empty checks further down use.
				ChangeLanguage ();

				imgReqRep.Touch += delegate(object sender, View.TouchEventArgs e) {
					OnimgReqRepTouch(sender, e);
				};

				// Counts every main_menu entry whatever its type, so only entries 1 to 5 can
				// become tabs, and an entry of an unrecognised type still uses up a slot without
				// adding a tab. Example: with seven entries, entries 6 and 7 appear only in the
				// side menu.
				int it = 0;
				itemsTop = new List<TopMenuListInfo>();
				// Collects every main_menu entry, including those that also become tabs. The first
				// five are removed after the tab loop.
				if (Utils.jsonObject["main_menu"] != null) {
					foreach (Newtonsoft.Json.Linq.JToken t in Utils.jsonObject["main_menu"]) {
						TopMenuListInfo dataTop = new TopMenuListInfo();
						dataTop.Name = t["name"].ToString();
						dataTop.Type = t["type"].ToString();
						itemsTop.Add(dataTop);
					}
				}
				foreach (Newtonsoft.Json.Linq.JToken t in Utils.jsonObject["main_menu"]) {
					System.Console.WriteLine (t["id"]);
					System.Console.WriteLine (t["type"]);
					System.Console.WriteLine (t["name"]);

					// Each tab is a vertical LinearLayout with weight 1, so the tabs share the
					// bar's width equally. Inside a tab, the icon has weight 1 and the label
					// weight 2.
					LinearLayout ll = new LinearLayout (this);
					ll.Orientation = Android.Widget.Orientation.Vertical;
					LinearLayout.LayoutParams llparams = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);

					ll.LayoutParameters = llparams;

					ImageView iv = new ImageView (this);
					TextView btn = new TextView (this);
					LinearLayout.LayoutParams llbtnparams = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
					LinearLayout.LayoutParams llbtntextparams = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 2.0f);
					iv.SetAdjustViewBounds (true);
					llbtnparams.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
					iv.LayoutParameters = llbtnparams;
					btn.LayoutParameters = llbtntextparams;

					btn.SetTextSize (ComplexUnitType.Px, Utils.fromDpToPx (12));
					btn.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
					btn.Gravity = GravityFlags.CenterHorizontal;


					it++;
					// TabBGToggle is set as the tab's background, and setting Selected on the tab
					// below affects its look through that background.
					ll.SetBackgroundResource (Resource.Drawable.TabBGToggle);

					// Each recognised type picks its own icon pair. The entry whose id equals
					// moduleId is marked Selected and gets the selected icon and text colour;
					// every other entry gets the plain icon and the unselected colour. Both
					// variants add the icon and then the label, and both attach the same click
					// routing.
					if (t["type"].ToString ().Equals ("page") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.chisiamo_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);

							// The type and id are copied into locals inside each branch, so each
							// Click closure keeps the values of its own entry rather than those of
							// the loop variable.
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.chisiamo_icon);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					} else if (t["type"].ToString ().Equals ("contact") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.contatti_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.contatti_icon);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					} else if (t["type"].ToString ().Equals ("news") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.news_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.news_icon);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					} else if (t["type"].ToString ().Equals ("events") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.events_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.events_icon);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					} else if (t["type"].ToString ().Equals ("simple-catalog") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.prodotti_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.prodotti_icon);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					} else if (t["type"].ToString ().Equals ("photos") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.galleria_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.galleria_icon);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					} else if (t["type"].ToString ().Equals ("order-catalog") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.shop_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.shop_icon);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					} else if (t["type"].ToString ().Equals ("request-report") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.segnalazione_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.segnalazione);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					}
				}

				// Drops the first five main_menu entries, which are the bottom-bar slots, so the
				// side menu lists only the rest. Example: eight entries leave three, and four
				// entries leave none. The count check keeps RemoveRange from throwing when fewer
				// than five exist.
				if (itemsTop.Count >= 5) {
					itemsTop.RemoveRange (0, 5);
				} else {
					itemsTop.Clear ();
				}

				// The fixed entries are appended after the overflow entries, so their positions
				// always come after every main_menu row.
				TopMenuListInfo dataInvite = new TopMenuListInfo ();
				dataInvite.Type = "invite";
				itemsTop.Add (dataInvite);

				TopMenuListInfo dataSetting = new TopMenuListInfo ();
				dataSetting.Type = "settings";
				itemsTop.Add (dataSetting);

				// The flag is compared as lower-cased text against "true", so a JSON boolean or
				// the string "True" both qualify. When no user info is loaded, the "content" entry
				// is left out.
				if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null 
					&& Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true")) {
					TopMenuListInfo dataContent = new TopMenuListInfo ();
					dataContent.Type = "content";
					itemsTop.Add (dataContent);
				}

				// The menu view is inflated once without a parent and then reused by every popup
				// window created in OnTopBarMenuBtnTouch.
				LayoutInflater inflator = (LayoutInflater)this.GetSystemService (Context.LayoutInflaterService);
				popupView = inflator.Inflate (Resource.Layout.TopMenuList, null, false);
				menuListView = popupView.FindViewById<ListView> (Resource.Id.topMenuList);
				sliderImgMenu = popupView.FindViewById<ImageView> (Resource.Id.sliderImgMenu);
				sliderImgMenu.Click += OnMenuSliderImgClick;
				// The adapter is bound to the same itemsTop list that OnMenuListViewClick indexes,
				// so their positions agree.
				menuListView.Adapter = new TopMenuListAdapter (this, itemsTop);
				menuListView.ItemClick += OnMenuListViewClick;

				ImageViewTouchListner imageViewTouchListner = new ImageViewTouchListner (scrlContent);
				sliderImg.SetOnTouchListener (imageViewTouchListner);

				// Has its own try, so a failure while filling the texts is logged and the touch
				// handlers below are still attached.
				try {                    
					if (!string.IsNullOrEmpty (title)) {
						txtTopBar.Text = title;
					} else {
						txtTopBar.Text = messageNoData;
					}

					txtTopSubtitle.SetTypeface (TypeFaces.getTypeface (this, Consts.fontTitle), TypefaceStyle.Normal);
					if (!string.IsNullOrEmpty (subtitle)) {
						txtTopSubtitle.Text = subtitle;
					} else {
						txtTopSubtitle.Text = messageNoData;
					}

					lblSubtitle.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Bold);
					if (!string.IsNullOrEmpty (bodyTitle)) {
						lblSubtitle.Text = bodyTitle;
					} else {
						lblSubtitle.Text = messageNoData;
					}

					txtLocation.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Bold);
					if (!string.IsNullOrEmpty (address)) {
						txtLocation.Text = address;
					} else {
						txtLocation.Text = messageNoData;
					}

					txtPhones.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Bold);
					// When there are no phones, the whole phone row is hidden instead of showing
					// the placeholder. The email row below is handled the same way.
					if (!string.IsNullOrEmpty (phoneNumber)) {
						txtPhones.Text = phoneNumber;
					} else {
						linearPhones.Visibility = ViewStates.Gone;
					}

					txtMail.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Bold);
					if (!string.IsNullOrEmpty (email)) {
						txtMail.Text = email;
					} else {
						linearMail.Visibility = ViewStates.Gone;
					}

					txtChiama.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Bold);

				} catch (Exception ex) {
					Utils.writeToDeviceLog (ex);
				}

				imgChiama.Touch += new EventHandler<View.TouchEventArgs> (OnChimaTouch);
				imgMap.Touch += new EventHandler<View.TouchEventArgs>(OnMapTouch);
				imgNavig.Touch += new EventHandler<View.TouchEventArgs>(OnNavigTouch);

				txtSms.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Bold);
				txtMap.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Bold);
				txtNavig.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Bold);
				imgSms.Touch += new EventHandler<View.TouchEventArgs> (OnSmsTouch);

				txtViaEmail.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Bold);
				imgViaEmail.Touch += new EventHandler<View.TouchEventArgs> (OnViaEmailTouch);

				txtAgiungi.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Bold);
				// When the saved state says the PIN popup was open, it is reopened and the typed
				// PIN and client name are put back. The work is posted from a new thread through
				// RunOnUiThread, so it is queued on the UI thread and not run inside this call.
				// ShowPinPopUp must come first, because it assigns pin and nameClient.
				if (bundle != null && bundle.GetBoolean ("showPopUpContentSave")) {

					ThreadStart ts = new ThreadStart (delegate() {
						RunOnUiThread (delegate() {
							ShowPinPopUp ();
							if(bundle.GetString ("txtPinSave")!=null){
								pin.Text = bundle.GetString ("txtPinSave");
							}
							if(bundle.GetString ("txtNameSave")!=null){
								nameClient.Text = bundle.GetString ("txtNameSave");
							}

						});

					});
					new Thread (ts).Start ();
				}

				imgAgiungi.Touch += new EventHandler<View.TouchEventArgs>(OnAgiungiTouch);

				topMenuBtn.Touch += new EventHandler<View.TouchEventArgs>(OnTopBarMenuBtnTouch);
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}


		/// <summary>
		/// Saves only the PIN popup state. The keys match those read at the end of OnCreate, and
		/// the two text values are written only while the popup is open.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState){

			if(showPopUpContent){
				outState.PutBoolean ("showPopUpContentSave", true);
				if(pin.Text!=null){
					outState.PutString ("txtPinSave", pin.Text);
				}
				if(nameClient.Text!=null){
					outState.PutString ("txtNameSave", nameClient.Text);
				}
			}else{
				outState.PutBoolean ("showPopUpContentSave", false);
			}
		}

		/// <summary>
		/// Fills title, subtitle, bodyTitle, address, phoneNumber and email from
		/// fields_content[language]. The language is Utils.selectedLanguage when set, and otherwise
		/// the one getAvailableLanguage returns. When either value is empty nothing is written, so
		/// the fields keep their earlier values. Missing text keys get messageNoData, while missing
		/// or empty phones and emails give an empty string, which OnCreate treats as "hide the
		/// row".
		/// </summary>
		protected void CheckDataContent(){
			try{
				if(currentPageModuleJToken!=null && currentPageModuleJToken["fields_content"]!=null){
					string contentlanguage = string.Empty;
					string availableLang = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);
					if (Utils.selectedLanguage != string.Empty) {
						contentlanguage = Utils.selectedLanguage;
					} else {
						contentlanguage = availableLang;
					}

					if(availableLang!=string.Empty && contentlanguage!=string.Empty){
						// If fields_content has no entry for the chosen language, this index is
						// taken on null and throws. The exception is logged, and the fields not
						// yet assigned keep their earlier values.
						if (currentPageModuleJToken["fields_content"][contentlanguage] ["title"] != null) {
							title = currentPageModuleJToken["fields_content"][contentlanguage]["title"].ToString ();
						} else {
							title = messageNoData;
						}

						if (currentPageModuleJToken["fields_content"][contentlanguage] ["subtitle"] != null) {
							subtitle = currentPageModuleJToken["fields_content"][contentlanguage]["subtitle"].ToString ();
						} else {
							subtitle = messageNoData;
						}

						if (currentPageModuleJToken["fields_content"][contentlanguage] ["bodyTitle"] != null) {
							bodyTitle = currentPageModuleJToken["fields_content"][contentlanguage]["bodyTitle"].ToString ();
						} else {
							bodyTitle = messageNoData;
						}

						if (currentPageModuleJToken["fields_content"][contentlanguage]["address"] != null) {
							address = currentPageModuleJToken["fields_content"][contentlanguage]["address"].ToString ();
						} else {
							address = messageNoData;
						}

						// Iterating a JSON object yields its properties, and First gives each
						// property's value. So each email is an object under some key, holding
						// "name" and "email". Example: {"k":{"name":"Office","email":E}} appends
						// "Office E" plus a newline.
						if (currentPageModuleJToken["fields_content"][contentlanguage]["emails"] != null && currentPageModuleJToken["fields_content"][contentlanguage]["emails"].HasValues) {
							email = string.Empty;
							foreach (var t1 in currentPageModuleJToken["fields_content"][contentlanguage]["emails"]) {
								if (t1 != null) {
									string _nameMail = (t1.First["name"] != null) ? t1.First["name"].ToString() : string.Empty;
									string _emailMail = (t1.First["email"] != null) ? t1.First["email"].ToString() : string.Empty;
									// Entries whose name and value are both empty are skipped.
									// When only one part is present, the line keeps its separating
									// space, with the missing part as an empty string.
									if(_nameMail!=string.Empty || _emailMail!=string.Empty){
										email = email + _nameMail + " " + _emailMail + "\n";
									}
								}
							}

						} else {
							email = string.Empty;
						}

						// Builds phones the same way as emails, as one "name phone" line per
						// entry.
						if (currentPageModuleJToken["fields_content"][contentlanguage]["phones"] != null && currentPageModuleJToken["fields_content"][contentlanguage]["phones"].HasValues) {
							phoneNumber = string.Empty;
							foreach (var t1 in currentPageModuleJToken["fields_content"][contentlanguage]["phones"]) {
								if (t1 != null) {
									string _namePhone = (t1.First["name"] != null) ? t1.First["name"].ToString() : string.Empty;
									string _phonePhone = (t1.First["phone"] != null) ? t1.First["phone"].ToString() : string.Empty;
									if(_namePhone!=string.Empty || _phonePhone!=string.Empty){
										phoneNumber = phoneNumber + _namePhone + " " + _phonePhone + "\n";
									}
								}
							}
						} else {
							phoneNumber = string.Empty;
						}	
					}


				}

			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Tints the button while it is pressed and clears the tint on release or cancel. On
		/// release it opens the request screen for this module.
		/// </summary>
		public void OnimgReqRepTouch(object sender, View.TouchEventArgs e){
			try{
				ImageView searchBtn = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down) {
					searchBtn.SetColorFilter(new Android.Graphics.Color(110,215,215),  PorterDuff.Mode.Multiply);
				}

				if (e.Event.Action == MotionEventActions.Cancel) {
					searchBtn.ClearColorFilter();
				}

				if (e.Event.Action == MotionEventActions.Up) {
					searchBtn.ClearColorFilter();


					// The category list is passed as an XML string in the "reqList" extra, because
					// a List of custom objects cannot go into an Intent directly. The receiver has
					// to deserialize it as List<CategoryReportRequest>.
					XmlSerializer xml = new XmlSerializer (typeof(List<CategoryReportRequest>));
					StringBuilder sb = new StringBuilder ();
					using (TextWriter tw = new StringWriter (sb)) {
						xml.Serialize (tw, requestReportList);
					}

					Intent intent = new Intent (this, typeof(RequestModuleContentActivity));
					intent.SetFlags (ActivityFlags.ReorderToFront);
					intent.PutExtra ("moduleId", moduleId);
					intent.PutExtra ("reqList", sb.ToString());
					StartActivity (intent);
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Rebuilds requestReportList from Utils.requestReportCategories. A category is kept only
		/// when its lang equals selectedLanguage ignoring case, its type is "request", and one of
		/// its modules has the current moduleId. It is then stored with a single ModuleCategory for
		/// that module, and showRequest is set. The list is replaced only when categories exist;
		/// otherwise the previous list stays while showRequest is false.
		/// </summary>
		public void PopulateListRepReq(){
			try{
				showRequest = false;
				if (Utils.requestReportCategories != null && Utils.requestReportCategories ["categories"] != null) {
					requestReportList = new List<CategoryReportRequest>();
					foreach (var t in Utils.requestReportCategories ["categories"]) {
						CategoryReportRequest requestReport = new CategoryReportRequest ();
						// int.Parse throws on a non-numeric id. That ends the loop, keeps the
						// categories already added and logs the exception.
						requestReport.IdCateg = int.Parse (t ["id"].ToString());
						requestReport.Description = t ["description"].ToString();
						requestReport.Lang = t["lang"].ToString();
						requestReport.Type = t["type"].ToString();

						if (Utils.selectedLanguage.ToLower ().Equals (requestReport.Lang.ToLower ()) && t["type"].ToString().ToLower () == "request") {
							Newtonsoft.Json.Linq.JToken modules = t ["modules"];
							// Each module entry matching moduleId adds the category again. So a
							// category that lists the module twice appears twice, and ModuleList
							// holds only the last match.
							foreach (var te in modules) {
								if (te["id"].ToString ().Equals (moduleId.ToString ())) {
									List<ModuleCategory> modulecats = new List<ModuleCategory> ();
									ModuleCategory moduleCateg = new ModuleCategory ();
									moduleCateg.Id = int.Parse (te ["id"].ToString ());
									moduleCateg.ModuleName = te ["name"].ToString ();
									showRequest = true;
									modulecats.Add(moduleCateg);
									requestReport.ModuleList = modulecats;

									requestReportList.Add (requestReport);
								}
							}

						}
					}
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}


		/// <summary>
		/// Runs when another screen starts this activity with ReorderToFront while an instance
		/// already exists, so this same instance switches to the new module. Replacing this.Intent
		/// lets OnResume read the new extras. The fields are cleared, the module is looked up again
		/// and the bottom bar is rebuilt, so the selected tab follows the new moduleId. itemsTop
		/// and the side menu keep their OnCreate contents.
		/// </summary>
		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);
			try {

				this.Intent = intent;
				//Animazione per l'avvio della activity
				var xmlAnimSlideUp = AnimationUtils.LoadAnimation (this, Resource.Animation.up_from_bottom_appearing);
				bgLayout.Animation = xmlAnimSlideUp;
				bgLayout.StartAnimation (xmlAnimSlideUp);

				Utils.loadApplicationData ();

				// Cleared before the lookup, so the address sent to the map and navigation screens
				// is not the previous module's address when the new module yields nothing.
				title = string.Empty;
				subtitle = string.Empty;
				bodyTitle = string.Empty;
				address = string.Empty;
				phoneNumber = string.Empty;
				email = string.Empty;

				ChangeLanguage ();
				moduleId = intent.GetIntExtra ("moduleId", 1);
				PopulateListRepReq ();
				if (showRequest) {
					imgReqRep.Visibility = Android.Views.ViewStates.Visible;
				} else {
					imgReqRep.Visibility = Android.Views.ViewStates.Gone;
				}

				// When no entry matches the new id, the previous module's token stays in place.
				foreach (Newtonsoft.Json.Linq.JToken t in Utils.jsonObject["client_modules"]) {
					System.Console.WriteLine (t["id"]);

					if (t["id"].ToString ().Equals (moduleId.ToString ())) {
						currentPageModuleJToken = t;
						break;
					}
				}

				// Repeats CheckDataContent's language check, so the views are rewritten only when
				// it will fill them. Unlike OnCreate, empty phones or emails show empty text here
				// instead of hiding the row, and rows hidden in OnCreate stay hidden.
				if(currentPageModuleJToken!=null && currentPageModuleJToken["fields_content"]!=null){
					string contentlanguage = string.Empty;
					string availableLang = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);
					if (Utils.selectedLanguage != string.Empty) {
						contentlanguage = Utils.selectedLanguage;
					} else {
						contentlanguage = availableLang;
					}

					if(availableLang!=string.Empty && contentlanguage!=string.Empty){
						CheckDataContent ();

						txtTopBar.Text = title;
						txtTopSubtitle.Text = subtitle;
						lblSubtitle.Text = bodyTitle;
						txtPhones.Text = phoneNumber;
						txtMail.Text = email;
						txtLocation.Text = address;

					}


				}

				// The boolean resource is read as text and parsed. When it is true, layoutBlack
				// gets the Blacklayout colour.
				if (bool.Parse (GetString (Resource.Boolean.colors_font_background))) {
					layoutBlack.SetBackgroundColor (Resources.GetColor (Resource.Color.Blacklayout));
				}

				// The old tabs are removed first, so the rebuild below does not double the bar.
				if (bottomBar != null) {
					bottomBar.RemoveAllViews ();
				}

				int it = 0;


				foreach (Newtonsoft.Json.Linq.JToken t in Utils.jsonObject["main_menu"]) {
					System.Console.WriteLine (t["id"]);
					System.Console.WriteLine (t["type"]);
					System.Console.WriteLine (t["name"]);

					LinearLayout ll = new LinearLayout (this);
					ll.Orientation = Android.Widget.Orientation.Vertical;
					LinearLayout.LayoutParams llparams = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);

					ll.LayoutParameters = llparams;

					ImageView iv = new ImageView (this);
					TextView btn = new TextView (this);
					LinearLayout.LayoutParams llbtnparams = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
					LinearLayout.LayoutParams llbtntextparams = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 2.0f);
					iv.SetAdjustViewBounds (true);
					llbtnparams.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
					iv.LayoutParameters = llbtnparams;
					btn.LayoutParameters = llbtntextparams;

					btn.SetTextSize (ComplexUnitType.Px, Utils.fromDpToPx (12));
					btn.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
					btn.Gravity = GravityFlags.CenterHorizontal;


					it++;
					ll.SetBackgroundResource (Resource.Drawable.TabBGToggle);

					if (t["type"].ToString ().Equals ("page") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.chisiamo_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);

							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.chisiamo_icon);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					} else if (t["type"].ToString ().Equals ("contact") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.contatti_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.contatti_icon);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					} else if (t["type"].ToString ().Equals ("news") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.news_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.news_icon);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					} else if (t["type"].ToString ().Equals ("events") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.events_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.events_icon);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					} else if (t["type"].ToString ().Equals ("simple-catalog") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.prodotti_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.prodotti_icon);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					} else if (t["type"].ToString ().Equals ("photos") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.galleria_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.galleria_icon);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					} else if (t["type"].ToString ().Equals ("order-catalog") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.shop_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.shop_icon);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					} else if (t["type"].ToString ().Equals ("request-report") && it <= 5) {
						if (t["id"].ToString ().Equals (moduleId.ToString ())) {
							ll.Selected = true;
							iv.SetImageResource (Resource.Drawable.segnalazione_icon_selected);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.SelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						} else {
							iv.SetImageResource (Resource.Drawable.segnalazione);
							btn.Text = t["name"].ToString ();
							btn.SetTextColor (Resources.GetColor (Resource.Color.UnSelectedMenuTextList));
							ll.AddView (iv);
							ll.AddView (btn);
							string menuType = t["type"].ToString ();
							string menuid = t["id"].ToString ();
							ll.Click += delegate(object sender, EventArgs e) {
								OnBottomBarTouch (sender, e, menuType, menuid);
							};
							bottomBar.AddView (ll);
						}
					}
				}
				// Forces a managed collection after the old tab views have been dropped.
				System.GC.Collect ();
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			try {
				// Intent is replaced in OnNewIntent, so this reads the latest launch. Marking the
				// notification read makes an HTTP POST on a pool thread, and any failure
				// is only logged.
				bool fromNotification = this.Intent.GetBooleanExtra ("fromNotification", false);
				if (fromNotification) {
					string notId = this.Intent.GetStringExtra ("notificationId");
					// The current local time is formatted with the invariant culture, so its
					// digits and separators do not depend on the device locale.
					string currentDate = DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
					System.Threading.ThreadPool.QueueUserWorkItem (state => {
					try {
					// notId is appended to the URL as it is. A missing extra gives null, and
					// concatenation then leaves the base URL unchanged.
					HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create (Consts.API_POST_NOTIFICATION_URL + notId);
					webReq.ContentType = "application/json";
					webReq.Method = "POST";
					using (var streamWriter = new StreamWriter (webReq.GetRequestStream ())) {

						// The JSON body is built by concatenation. The timestamp holds only
						// digits, dashes, colons and a space, so it needs no escaping.
						string json = "{\"dateRead\":\"" + currentDate + "\"}";
						streamWriter.Write (json);
						streamWriter.Flush ();
						streamWriter.Close ();

						// Closing the writer above also closes the request stream, which completes
						// the body before the response is requested.
						var httpResponse = (HttpWebResponse)webReq.GetResponse ();
						using (var streamReader = new StreamReader (httpResponse.GetResponseStream ())) {
							var result = streamReader.ReadToEnd ();
							Newtonsoft.Json.Linq.JObject json_pars = Newtonsoft.Json.Linq.JObject.Parse (result);
							if (json_pars != null && json_pars ["success"] != null) {
								Android.Util.Log.Info ("PushSharp-GCM", json_pars ["success"].ToString ());
							}
						}
					}
					} catch (Exception ex) {
						Utils.writeToDeviceLog (ex);
					}
					});
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Darkens the button while it is pressed. On release it builds a new PopupWindow that is
		/// menuWidth wide and full height (-1 is MatchParent), anchored at the top right.
		/// OutsideTouchable is set twice, and the later assignment wins, leaving it false.
		/// </summary>
		private void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e){
			try{
				ImageView searchBtn = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down) {
					searchBtn.SetColorFilter(new Android.Graphics.Color(100,100,100),  PorterDuff.Mode.Multiply);
				}

				if (e.Event.Action == MotionEventActions.Cancel) {
					searchBtn.ClearColorFilter();
				}

				if (e.Event.Action == MotionEventActions.Up) {
					searchBtn.ClearColorFilter();

					popupWindow = new Android.Widget.PopupWindow (this);
					popupWindow.Touchable = true;
					popupWindow.Focusable = true;
					popupWindow.OutsideTouchable = true;

					float width = Resources.GetDimension (Resource.Dimension.menuWidth);
					popupWindow.Width = (int) width;
					popupWindow.Height = -1;

					popupWindow.OutsideTouchable = false;
					popupWindow.ContentView = popupView;
					popupWindow.SetBackgroundDrawable (new Android.Graphics.Drawables.BitmapDrawable ());
					// A view can have only one parent, so popupView is detached from the previous
					// popup's container before ShowAtLocation adds it again.
					if (popupView.Parent != null) {
						(popupView.Parent as ViewGroup).RemoveView (popupView);
					}
					view = popupWindow.ContentView;
					popupWindow.ShowAtLocation(sender as View, GravityFlags.Right | GravityFlags.Top, 0, 0);

					//Animazione e stile muovi menu laterale
					TranslateAnimation anim = new TranslateAnimation (400, 0, 0, 0);
					anim.Duration = 500;
					anim.SetAnimationListener (this);

				}
			}
			catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Starts a confirmed call. A device without a dialer is told so, and any other failure (such as
		/// a missing call permission) is logged, since a dialog callback runs outside any caller's try.
		/// </summary>
		private void startCall (Intent callIntent)
		{
			try {
				StartActivity (callIntent);
			} catch (ActivityNotFoundException) {
				Toast.MakeText(this, "No Application Available", ToastLength.Short).Show();
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Gives press feedback on the tile. On release it rebuilds the phone list from the module
		/// JSON, not from the phoneNumber display text. With no phones it shows an alert, with one
		/// it asks for confirmation, and with several it shows a list to pick from. The phoneNumber
		/// field is rewritten with "name: number" lines, but the phone text view is not updated
		/// here.
		/// </summary>
		private void OnChimaTouch(object sender, View.TouchEventArgs e){
			try{
				if (e.Event.Action == MotionEventActions.Down) {
					imgChiama.SetBackgroundColor (Resources.GetColor (Resource.Color.colorTabSelectedBackground));
				}

				if (e.Event.Action == MotionEventActions.Cancel) {
					imgChiama.SetBackgroundResource (Resource.Drawable.imgselector);
				}

				if (e.Event.Action == MotionEventActions.Up) {
					imgChiama.SetBackgroundResource (Resource.Drawable.imgselector);

					string contentlanguage = string.Empty;
					string availableLang = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);
					if (Utils.selectedLanguage != string.Empty) {
						contentlanguage = Utils.selectedLanguage;
					} else {
						contentlanguage = availableLang;
					}
					string numberToCall = string.Empty;

					List<ContactInfo> phoneList = new List<ContactInfo> ();
					if (currentPageModuleJToken["fields_content"][contentlanguage]["phones"] != null && currentPageModuleJToken["fields_content"][contentlanguage]["phones"].HasValues) {
						phoneNumber = string.Empty;
						foreach (var t1 in currentPageModuleJToken["fields_content"][contentlanguage]["phones"]) {
							if (t1 != null) {
								// Iterating a JSON object yields JProperty items. If "phones" were
								// an array, this cast would give null, prop.Value would throw, and
								// the outer catch would log it.
								Newtonsoft.Json.Linq.JProperty prop = t1 as Newtonsoft.Json.Linq.JProperty;								
								ContactInfo ci = new ContactInfo ();
								string _namePhone = (prop.Value["name"] != null) ? prop.Value["name"].ToString() : string.Empty;
								string _phonePhone = (prop.Value["phone"] != null) ? prop.Value["phone"].ToString() : string.Empty;
								// An entry with a name but no number is still listed, and its
								// number is the empty string.
								if(_namePhone!=string.Empty || _phonePhone!=string.Empty){
									phoneNumber = phoneNumber + _namePhone + ": " + _phonePhone + "\n";
									ci.Name = _namePhone;
									ci.PhoneMail = _phonePhone;

									phoneList.Add (ci);
								}

							}
						}
					} else {
						phoneNumber = string.Empty;
					}

					// phoneList is created above, so only the zero-count test can be true. For a
					// language other than "it" or "en", the dialog has no title or message, only
					// the OK button.
					if (phoneList == null || phoneList.Count == 0) {
						alertDialog = new AlertDialog.Builder(this).Create();
						if (Utils.selectedLanguage == "it") {
							alertDialog.SetTitle("Avviso!");
							alertDialog.SetMessage("Numero di telefono non settato");
						} else if (Utils.selectedLanguage == "en") {
							alertDialog.SetTitle("Alert!");
							alertDialog.SetMessage("Phone number is not set");
						}

						alertDialog.SetButton("OK", (sender1, e1) => {
							alertDialog.Dismiss ();
						});
						alertDialog.Show();
					} else {
						try {
							// With exactly one phone, a confirmation dialog is shown. The positive
							// button's label follows the language, defaulting to "Yes".
							if (phoneList.Count == 1) {
								string yesLanguage = "Yes";
								numberToCall = phoneList [0].PhoneMail;
								AlertDialog.Builder alert = new AlertDialog.Builder (this);
								if (Utils.selectedLanguage == "it") {
									alert.SetTitle ("Chiama");
									alert.SetMessage ("Conferma chiamata " + numberToCall.Trim ());
									yesLanguage = "Sì";
								} else if (Utils.selectedLanguage == "en") {
									alert.SetTitle ("Call");
									alert.SetMessage ("Confirm your call " + numberToCall.Trim ());
									yesLanguage = "Yes";
								}

								alert.SetPositiveButton (yesLanguage, (sender1, e1) => {
									// ActionCall dials without opening the dialer and needs the
									// CALL_PHONE permission. An exception raised inside this
									// dialog callback is handled by startCall.
									Intent callIntent = new Intent (Intent.ActionCall);
									callIntent.SetData (Android.Net.Uri.Parse ("tel:" + numberToCall.Trim ()));
									startCall (callIntent);
								});

								alert.SetNegativeButton ("No", (sender1, e1) => {
								});

								alert.Show ();
							} else {
								// The list layout is inflated with bgLayout as the parent for its
								// layout parameters but is not attached to it. The chooser dialog
								// is not dismissed by this code when an item is picked.
								AlertDialog.Builder builder = new AlertDialog.Builder (this);
								var inflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
								View view = inflater.Inflate (Resource.Layout.DialogHeightList, bgLayout, false);
								builder.SetView (view);
								ListView list = view.FindViewById<ListView> (Resource.Id.listView);
								ListCallAdapter adapter = new ListCallAdapter (this, phoneList);
								list.Adapter = adapter;
								builder.Show ();

								// The clicked position indexes phoneList, the same list handed to
								// the adapter. Unlike the single-number case, the positive button
								// is always labelled "Yes".
								list.ItemClick += (sender3, e3) => {
									numberToCall = phoneList [e3.Position].PhoneMail;
									AlertDialog.Builder alert = new AlertDialog.Builder (this);
									if (Utils.selectedLanguage == "it") {
										alert.SetTitle ("Chiama");
										alert.SetMessage ("Conferma chiamata " + numberToCall.Trim ());
									} else if (Utils.selectedLanguage == "en") {
										alert.SetTitle ("Call");
										alert.SetMessage ("Confirm your call " + numberToCall.Trim ());
									}

									alert.SetPositiveButton ("Yes", (sender1, e1) => {
										Intent callIntent = new Intent (Intent.ActionCall);
										callIntent.SetData (Android.Net.Uri.Parse ("tel:" + numberToCall.Trim ()));
										startCall (callIntent);
									});

									alert.SetNegativeButton ("No", (sender1, e1) => {
									});

									alert.Show ();
								};
							}
						} catch (ActivityNotFoundException) {
							Toast.MakeText(this, "No Application Available", ToastLength.Short).Show();
						} catch (Exception ex) {
							Utils.writeToDeviceLog (ex);
						}
					}
				}


			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}

		}

		/// <summary>
		/// Passes the address field as an extra. It holds either the module address, messageNoData
		/// or an empty string, depending on what CheckDataContent found.
		/// </summary>
		private void OnNavigTouch(object sender, View.TouchEventArgs e){
			try{
				if (e.Event.Action == MotionEventActions.Down) {
					imgNavig.SetBackgroundColor (Resources.GetColor (Resource.Color.colorTabSelectedBackground));
				}

				if (e.Event.Action == MotionEventActions.Cancel) {
					imgNavig.SetBackgroundResource (Resource.Drawable.imgselector);
				}

				if (e.Event.Action == MotionEventActions.Up) {
					imgNavig.SetBackgroundResource (Resource.Drawable.imgselector);

					Intent intent = new Intent (this, typeof(ContactNavigationActivity));
					intent.SetFlags (ActivityFlags.ReorderToFront);
					intent.PutExtra ("address", address);

					StartActivity (intent);
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}

		}

		/// <summary>
		/// Uses the same press feedback and address extra as the navigation tile, but opens the map
		/// screen.
		/// </summary>
		private void OnMapTouch(object sender, View.TouchEventArgs e){
			try{

				if (e.Event.Action == MotionEventActions.Down) {
					imgMap.SetBackgroundColor (Resources.GetColor (Resource.Color.colorTabSelectedBackground));
				}

				if (e.Event.Action == MotionEventActions.Cancel) {
					imgMap.SetBackgroundResource (Resource.Drawable.imgselector);
				}

				if (e.Event.Action == MotionEventActions.Up) {
					imgMap.SetBackgroundResource (Resource.Drawable.imgselector);                    

					Intent intent = new Intent (this, typeof(ContactMapActivity));
					intent.SetFlags (ActivityFlags.ReorderToFront);
					intent.PutExtra ("address", address);

					StartActivity (intent);

				}
			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Builds the same phone list as the call handler, except that with no phones phoneNumber
		/// becomes messageNoData instead of an empty string. A single number opens the messaging
		/// app directly without confirmation, and several numbers are offered in a list first.
		/// </summary>
		private void OnSmsTouch(object sender, View.TouchEventArgs e){
			try{

				if (e.Event.Action == MotionEventActions.Down) {
					imgSms.SetBackgroundColor (Resources.GetColor (Resource.Color.colorTabSelectedBackground));
				}

				if (e.Event.Action == MotionEventActions.Cancel) {
					imgSms.SetBackgroundResource (Resource.Drawable.imgselector);
				}

				if (e.Event.Action == MotionEventActions.Up) {
					imgSms.SetBackgroundResource (Resource.Drawable.imgselector);

					string contentlanguage = string.Empty;
					string availableLang = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);
					if (Utils.selectedLanguage != string.Empty) {
						contentlanguage = Utils.selectedLanguage;
					} else {
						contentlanguage = availableLang;
					}
					string numberToCall = string.Empty;

					List<ContactInfo> phoneList = new List<ContactInfo> ();
					if (currentPageModuleJToken["fields_content"][contentlanguage]["phones"] != null && currentPageModuleJToken["fields_content"][contentlanguage]["phones"].HasValues) {
						phoneNumber = string.Empty;
						foreach (var t1 in currentPageModuleJToken["fields_content"][contentlanguage]["phones"]) {
							if (t1 != null) {
								Newtonsoft.Json.Linq.JProperty prop = t1 as Newtonsoft.Json.Linq.JProperty;								
								ContactInfo ci = new ContactInfo ();
								string _namePhone = (prop.Value["name"] != null) ? prop.Value["name"].ToString() : string.Empty;
								string _phonePhone = (prop.Value["phone"] != null) ? prop.Value["phone"].ToString() : string.Empty;
								if(_namePhone!=string.Empty || _phonePhone!=string.Empty){
									phoneNumber = phoneNumber + _namePhone + ": " + _phonePhone + "\n";
									ci.Name = _namePhone;
									ci.PhoneMail = _phonePhone;

									phoneList.Add (ci);
								}

							}
						}
					} else {
						phoneNumber = messageNoData;
					}

					if (phoneList == null || phoneList.Count == 0) {
						alertDialog = new AlertDialog.Builder(this).Create();
						if (Utils.selectedLanguage == "it") {
							alertDialog.SetTitle("Avviso!");
							alertDialog.SetMessage("Numero di telefono non settato");
						} else if (Utils.selectedLanguage == "en") {
							alertDialog.SetTitle("Alert!");
							alertDialog.SetMessage("Phone number is not set");
						}

						alertDialog.SetButton("OK", (sender1, e1) => {
							alertDialog.Dismiss ();
						});
						alertDialog.Show();
					} else {
						try {
							if (phoneList.Count == 1) {
								numberToCall = phoneList [0].PhoneMail;
								// Under Android's Intent rules, SetData clears a type set earlier,
								// so this intent resolves by its sms: URI alone.
								Intent smsIntent = new Intent (Intent.ActionSendto);
								smsIntent.AddCategory (Intent.CategoryDefault);
								smsIntent.SetType ("vnd.android-dir/mms-sms");
								smsIntent.SetData (Android.Net.Uri.Parse ("sms:" + numberToCall.Trim ()));
								StartActivity (smsIntent);
							} else {
								AlertDialog.Builder builder = new AlertDialog.Builder (this);
								var inflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
								View view = inflater.Inflate (Resource.Layout.DialogHeightList, bgLayout, false);
								builder.SetView (view);
								ListView list = view.FindViewById<ListView> (Resource.Id.listView);
								ListCallAdapter adapter = new ListCallAdapter (this, phoneList);
								list.Adapter = adapter;
								builder.Show ();

								list.ItemClick += (sender3, e3) => {
									numberToCall = phoneList [e3.Position].PhoneMail;

									Intent smsIntent = new Intent (Intent.ActionSendto);
									smsIntent.AddCategory (Intent.CategoryDefault);
									smsIntent.SetType ("vnd.android-dir/mms-sms");
									smsIntent.SetData (Android.Net.Uri.Parse ("sms:" + numberToCall.Trim ()));
									// Has its own try, because this click callback runs after the
									// enclosing try has finished.
									try {
										StartActivity (smsIntent);
									} catch (ActivityNotFoundException) {
										Toast.MakeText(this, "No Application Available", ToastLength.Short).Show();
									}
								};
							}
						} catch (ActivityNotFoundException) {
							Toast.MakeText(this, "No Application Available", ToastLength.Short).Show();
						} catch (Exception ex) {
							Utils.writeToDeviceLog (ex);
						}
					}

				}
			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Builds the email list like the phone handlers. emailToSendTo takes the email value of
		/// the first non-null entry, and the single-entry branch sends to it. Several entries are
		/// offered in a list, where the picked row's address is used.
		/// </summary>
		private void OnViaEmailTouch(object sender, View.TouchEventArgs e){
			try{
				if (e.Event.Action == MotionEventActions.Down) {
					imgViaEmail.SetBackgroundColor (Resources.GetColor (Resource.Color.colorTabSelectedBackground));
				}

				if (e.Event.Action == MotionEventActions.Cancel) {
					imgViaEmail.SetBackgroundResource (Resource.Drawable.imgselector);
				}

				if (e.Event.Action == MotionEventActions.Up) {
					imgViaEmail.SetBackgroundResource (Resource.Drawable.imgselector);

					string emailToSendTo = string.Empty;
					string _tempMail = string.Empty;
					List<ContactInfo> emailList = new List<ContactInfo> ();

					string availableLang = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);
					if (Utils.selectedLanguage != string.Empty) {
						_tempMail = Utils.selectedLanguage;
					} else {
						_tempMail = availableLang;
					}
					if (currentPageModuleJToken["fields_content"][_tempMail]["emails"] != null && currentPageModuleJToken["fields_content"][_tempMail]["emails"].HasValues) {
						bool isEmailFirst = true;
						email = string.Empty;
						foreach (var t1 in currentPageModuleJToken["fields_content"][_tempMail]["emails"]) {
							if (t1 != null) {
								Newtonsoft.Json.Linq.JProperty prop = t1 as Newtonsoft.Json.Linq.JProperty;
								ContactInfo ci = new ContactInfo ();
								string _nameMail = (prop.Value["name"] != null) ? prop.Value["name"].ToString() : string.Empty;
								string _emailMail = (prop.Value["email"] != null) ? prop.Value["email"].ToString() : string.Empty;
								if (isEmailFirst) {
									emailToSendTo = _emailMail;
									isEmailFirst = false;
								}
								if(_nameMail!=string.Empty || _emailMail!=string.Empty){
									email = email + _nameMail + ": " + _emailMail + "\n";
									ci.Name = _nameMail;
									ci.PhoneMail = _emailMail;

									emailList.Add (ci);
								}
							}
						}
					} else {
						email = string.Empty;
					}
					if (emailList == null || emailList.Count == 0) {
						alertDialog = new AlertDialog.Builder(this).Create();
						if (Utils.selectedLanguage == "it") {
							alertDialog.SetTitle("Avviso!");
							alertDialog.SetMessage("Email non settato");
						} else if (Utils.selectedLanguage == "en") {
							alertDialog.SetTitle("Alert!");
							alertDialog.SetMessage("Email is not set");
						}

						alertDialog.SetButton("OK", (sender1, e1) => {
							alertDialog.Dismiss ();
						});
						alertDialog.Show();
					} else {
						try {
							if (emailList.Count == 1) {
								Intent emailIntent = new Intent (Android.Content.Intent.ActionSend);
								emailIntent.SetType ("plain/text");
								// ExtraEmail takes an array of recipients, so the single address
								// is wrapped in a one-element array. CreateChooser makes the user
								// pick a mail app each time.
								emailIntent.PutExtra (Android.Content.Intent.ExtraEmail, new String[]{ emailToSendTo });
								StartActivity (Android.Content.Intent.CreateChooser (emailIntent, "Select email client:"));
							} else {
								AlertDialog.Builder builder = new AlertDialog.Builder (this);
								var inflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
								View view = inflater.Inflate (Resource.Layout.DialogHeightList, bgLayout, false);
								builder.SetView (view);
								ListView list = view.FindViewById<ListView> (Resource.Id.listView);
								ListCallAdapter adapter = new ListCallAdapter (this, emailList);
								list.Adapter = adapter;
								builder.Show ();

								list.ItemClick += (sender3, e3) => {
									emailToSendTo = emailList [e3.Position].PhoneMail;
									Intent emailIntent = new Intent (Android.Content.Intent.ActionSend);
									emailIntent.SetType ("plain/text");
									emailIntent.PutExtra (Android.Content.Intent.ExtraEmail, new String[]{ emailToSendTo });
									StartActivity (Android.Content.Intent.CreateChooser (emailIntent, "Select email client:"));
								};
							}

						} catch (ActivityNotFoundException) {
							Toast.MakeText (this, "No Application Available", ToastLength.Short).Show ();
						} catch (Exception ex) {
							Utils.writeToDeviceLog (ex);
						}
					}
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// On release, gathers every phone and email value of the module (empty ones included) and
		/// the address. It names the contact after the application name, adding the module name
		/// when Utils.ContactModule() is true. It then looks for an exact display-name match in the
		/// device contacts. A new name is added at once; an existing one triggers a prompt, and OK
		/// deletes every raw contact with that display name and adds it again.
		/// </summary>
		private void OnAgiungiTouch(object sender, View.TouchEventArgs e){
			try{

				if (e.Event.Action == MotionEventActions.Down) {
					imgAgiungi.SetBackgroundColor (Resources.GetColor (Resource.Color.colorTabSelectedBackground));
				}

				if (e.Event.Action == MotionEventActions.Cancel) {
					imgAgiungi.SetBackgroundResource (Resource.Drawable.imgselector);
				}

				if (e.Event.Action == MotionEventActions.Up) {
					imgAgiungi.SetBackgroundResource (Resource.Drawable.imgselector);

					List<string> tel = new List<string> ();
					string availableLang = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);
					string _tempNumber = string.Empty;
					if (Utils.selectedLanguage != string.Empty) {
						_tempNumber = Utils.selectedLanguage;
					} else {
						_tempNumber = availableLang;
					}
					// Phones, emails and address each get their own try, so a failure reading one
					// of them still lets the others be collected.
					try{
						if (currentPageModuleJToken["fields_content"][_tempNumber]["phones"] != null && currentPageModuleJToken["fields_content"][_tempNumber]["phones"].HasValues) {
							
							foreach (var t1 in currentPageModuleJToken["fields_content"][_tempNumber]["phones"]) {
								if (t1 != null) {
									Newtonsoft.Json.Linq.JProperty prop = t1 as Newtonsoft.Json.Linq.JProperty;
									string _phonePhone = (prop.Value["phone"] != null) ? prop.Value["phone"].ToString() : string.Empty;
									tel.Add (_phonePhone);
								}
							}

						}
					}catch(Exception ex){
						Utils.writeToDeviceLog (ex);
					}


					List<string> email = new List<string>();
					try{
						if (currentPageModuleJToken["fields_content"][_tempNumber]["emails"] != null && currentPageModuleJToken["fields_content"][_tempNumber]["emails"].HasValues) {

							foreach (var t1 in currentPageModuleJToken["fields_content"][_tempNumber]["emails"]) {
								if (t1 != null) {
									Newtonsoft.Json.Linq.JProperty prop = t1 as Newtonsoft.Json.Linq.JProperty;
									string _emailMail = (prop.Value["email"] != null) ? prop.Value["email"].ToString() : string.Empty;
									email.Add(_emailMail);

								}
							}

						} 
					}catch(Exception ex){
						Utils.writeToDeviceLog (ex);
					}

					string appName = Utils.getApplicationName ();
					if (Utils.ContactModule ()) {
						appName = appName + " - " + Utils.ModuleName (moduleId.ToString ());
					}

					string address = string.Empty;
					try{						
						if (currentPageModuleJToken["fields_content"][_tempNumber]["address"] != null) {
							address = currentPageModuleJToken["fields_content"][_tempNumber]["address"].ToString();
						}

					}catch(Exception ex){
						Utils.writeToDeviceLog (ex);
					}
					// Nothing is written when the module has no phone, no email and no address.
					// The "no information" alert is shown instead.
					if (tel.Count > 0 || email.Count > 0 || !string.IsNullOrEmpty(address)) {

						Android.Net.Uri uri = ContactsContract.Contacts.ContentUri;
						String[] projection = { ContactsContract.Contacts.InterfaceConsts.DisplayName };

						// ManagedQuery ties the cursor to the activity's lifecycle, so it is not
						// closed here.
						ICursor cursor = ManagedQuery (uri, projection, null, null, null);

						List<string> nameList = new List<string> ();

						// Loads every contact display name into memory. The comparison below is
						// exact and case-sensitive.
						if (cursor.MoveToFirst ()) {
							do {
								nameList.Add (cursor.GetString (cursor.GetColumnIndex (projection [0])));

							} while (cursor.MoveToNext ());
						}

						bool checkForContactExist = false;

						foreach (string nameL in nameList) {
							if (nameL.ToString () == appName) {
								checkForContactExist = true;
								break;
							}
						}

						if (!checkForContactExist) {
							AddContact (appName, tel, email, address);
							try {
								if (Utils.selectedLanguage == "it") {
									Toast.MakeText (this, "Contatto aggiunto", ToastLength.Long).Show ();
								} else if (Utils.selectedLanguage == "en") {
									Toast.MakeText (this, "Contact added", ToastLength.Long).Show ();
								}
								// Pauses the calling UI thread for one second after the toast has
								// been queued.
								System.Threading.Thread.Sleep (1000);
							} catch (Exception ex) {
								Utils.writeToDeviceLog (ex);
							}
						} else {
							var alertDialog = new AlertDialog.Builder (this).Create ();
							if (Utils.selectedLanguage == "it") {
								alertDialog.SetTitle ("Attenzione!");
								alertDialog.SetMessage ("'" + appName + "' esiste gia' nella Rubrica telefonica.\n Vuole aggiornare il contatto esistente?");
								messageCancel = "Esci";
							} else if (Utils.selectedLanguage == "en") {
								alertDialog.SetTitle ("Warning!");
								alertDialog.SetMessage ("'" + appName + "' exists in your Contacts list. \n Do you want to update existing contact?");
								messageCancel = "Cancel";
							}

							alertDialog.SetButton ("OK", (sender1, e1) => {
								try{
									alertDialog.Dismiss ();
									// Uses a "display_name = ?" selection with appName as the
									// argument, so quotes or other special characters in the name
									// need no escaping.
									string displayName = "display_name = ? ";
									string[] selectionArgs = new string[]{appName};

									var ops = new List<ContentProviderOperation> ();

									ops.Add (ContentProviderOperation.NewDelete (ContactsContract.RawContacts.ContentUri)
										.WithSelection (displayName,selectionArgs)
										.Build ());

									try {
										// A failed delete is only logged, and AddContact still
										// runs afterwards.
										var result = ContentResolver.ApplyBatch ("com.android.contacts", ops);
									} catch (Exception ex) {
										Utils.writeToDeviceLog (ex);
									}
									//reuse existing code for adding contact
									AddContact (appName, tel, email, address);
									if (Utils.selectedLanguage == "it") {
										Toast.MakeText (this, "Contatto aggiornamento", ToastLength.Long).Show ();
									} else if (Utils.selectedLanguage == "en") {
										Toast.MakeText (this, "Contact update", ToastLength.Long).Show ();
									}
								}catch(Exception ex){
									Utils.writeToDeviceLog (ex);
								}
							});

							alertDialog.SetButton2 (messageCancel, (sender1, e1) => {
								alertDialog.Dismiss ();
							});
							alertDialog.Show ();

						}
					} else {
						var alertDialog = new AlertDialog.Builder (this).Create ();
						if (Utils.selectedLanguage == "it") {
							alertDialog.SetTitle ("Avviso!");
							alertDialog.SetMessage ("Nessuna informazione disponibile per l'aggiunta di questo contatto.");
							messageCancel = "Esci";
						} else if (Utils.selectedLanguage == "en") {
							alertDialog.SetTitle ("Alert!");
							alertDialog.SetMessage ("No information available for adding this contact.");
							messageCancel = "Cancel";
						}

						alertDialog.SetButton ("OK", (sender1, e1) => {
							alertDialog.Dismiss ();
						});
						alertDialog.Show ();
					}
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Writes one raw contact in a single ApplyBatch. Operation 0 inserts the raw contact with
		/// a null account, and every later insert uses WithValueBackReference("raw_contact_id", 0)
		/// to take the id that operation 0 produces, so that insert must stay first. It then adds
		/// the name (display and family name set to appName), one row per phone with type
		/// CompanyMain, one row per email, a postal row and a photo row.
		/// </summary>
		private void AddContact(string appName, List<string> tel, List<string> email, string address){
			try{
				var ops = new List<ContentProviderOperation> ();

				ops.Add (ContentProviderOperation.NewInsert (ContactsContract.RawContacts.ContentUri)
					.WithValue ("account_type", null)
					.WithValue ("account_name", null)
					.Build ());

				ops.Add (ContentProviderOperation.NewInsert (ContactsContract.Data.ContentUri)
					.WithValueBackReference ("raw_contact_id", 0)
					.WithValue ("mimetype", ContactsContract.CommonDataKinds.StructuredName.ContentItemType)
					.WithValue (ContactsContract.CommonDataKinds.StructuredName.DisplayName, appName)
					.WithValue (ContactsContract.CommonDataKinds.StructuredName.FamilyName, appName)
					.WithValue (ContactsContract.CommonDataKinds.StructuredName.GivenName, "")
					.Build ());

				// Empty strings in tel or email still produce rows, because the handler does not
				// filter them.
				for (int i = 0; i < tel.Count; i++) {
					ops.Add (ContentProviderOperation.NewInsert (ContactsContract.Data.ContentUri)
						.WithValueBackReference ("raw_contact_id", 0)
						.WithValue ("mimetype", ContactsContract.CommonDataKinds.Phone.ContentItemType)
						.WithValue (ContactsContract.CommonDataKinds.Phone.Number, tel [i])
						.WithValue (ContactsContract.CommonDataKinds.Phone.InterfaceConsts.Type, (int)PhoneDataKind.CompanyMain)
						.Build ());
				}

				for (int i = 0; i < email.Count; i++) {
					ops.Add (ContentProviderOperation.NewInsert (ContactsContract.Data.ContentUri)
						.WithValueBackReference ("raw_contact_id", 0)
						.WithValue ("mimetype", ContactsContract.CommonDataKinds.Email.ContentItemType)
						.WithValue (ContactsContract.CommonDataKinds.Email.Address, email [i])
						.WithValue (ContactsContract.CommonDataKinds.Email.InterfaceConsts.Type, 8)
						.Build ());
				}

				ops.Add (ContentProviderOperation.NewInsert (ContactsContract.Data.ContentUri)
					.WithValueBackReference ("raw_contact_id", 0)
					.WithValue ("mimetype", ContactsContract.CommonDataKinds.StructuredPostal.ContentItemType)
					.WithValue (ContactsContract.CommonDataKinds.StructuredPostal.FormattedAddress, address)
					.Build ());

				// The bundled icon is encoded as PNG, for which the quality argument has no
				// effect. The bytes go into data15, the column the Photo kind uses for the image
				// blob.
				Bitmap icon = BitmapFactory.DecodeResource (this.Resources, Resource.Drawable.contactIcon);
				MemoryStream stream = new MemoryStream ();
				icon.Compress (Bitmap.CompressFormat.Png, 100, stream);
				byte[] data = stream.ToArray ();

				ops.Add (ContentProviderOperation.NewInsert (ContactsContract.Data.ContentUri)
					.WithValueBackReference ("raw_contact_id", 0)
					.WithValue ("mimetype", ContactsContract.CommonDataKinds.Photo.ContentItemType)
					.WithValue ("data15", data)
					.Build ());

				// Uses the contacts provider's authority. Any failure is only logged, and the
				// callers show their success toast regardless.
				var res = ContentResolver.ApplyBatch ("com.android.contacts", ops);
			}catch(Exception ex){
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
			// Forces a managed collection each time the activity stops.
			System.GC.Collect ();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy ();
			try{
				// Runs after base.OnDestroy, and releases the view tree's drawables and child
				// views starting from the root layout.
				if (bgLayout != null) {
					unbindDrawables (bgLayout);
				}

				System.GC.Collect ();
			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Clears each background drawable's callback, so the drawable stops referring to its view.
		/// It then recurses into children and disposes each child's managed peer before removing
		/// them. AdapterView subclasses throw UnsupportedOperationException from RemoveAllViews,
		/// which is why that exception is caught and ignored.
		/// </summary>
		private void unbindDrawables (View rootView)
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

					try {
						((ViewGroup)rootView).RemoveAllViews ();
					} catch (Java.Lang.UnsupportedOperationException) {
						//IGNORE if can't remove views
					}
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Dismisses the menu, then dispatches on the row's Type. The fixed rows (settings,
		/// content, invite) are handled by name. Any other row is an overflow main_menu entry, and
		/// position + 5 skips the five bottom-bar entries. Example: position 0 maps to
		/// main_menu[5], the sixth entry.
		/// </summary>
		private void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e){
			try{
				popupWindow.Dismiss ();
				if (itemsTop [e.Position].Type.ToLower ().Equals ("settings")) {
					Intent intent = new Intent (this, typeof(LanguageSetupActivity));
					intent.SetFlags (ActivityFlags.ReorderToFront);
					StartActivity (intent);

				} else if (itemsTop [e.Position].Type.ToLower ().Equals ("content")) {
					string messageLoader = string.Empty;
					// CheckModules4Loader returns false together with the message to show instead
					// of the PIN popup.
					if (Utils.CheckModules4Loader (this, out messageLoader)) {
						ShowPinPopUp ();
					} else {
						Utils.displayMessage ("Error", messageLoader, this);
					}

				} else if (itemsTop [e.Position].Type.ToLower ().Equals ("invite")) {
					string sharePga = string.Empty;
					if (Utils.selectedLanguage == "it") {
						sharePga = "Attendere";
					} else if (Utils.selectedLanguage == "en") {
						sharePga = "Wait";
					}
					// The progress dialog is shown on the UI thread. The pool thread waits one
					// second, calls InviteFriendAlert, and then posts the dismissal back to the UI
					// thread.
					Android.App.ProgressDialog pD = Android.App.ProgressDialog.Show (this, string.Empty, sharePga, false);
					System.Threading.ThreadPool.QueueUserWorkItem (state => {
						System.Threading.Thread.Sleep (1000);

						InviteFriend inviteFriend = new InviteFriend();
						inviteFriend.InviteFriendAlert(this);
						RunOnUiThread (() => {
							pD.Dismiss ();
						});
					});

				} else {
					// This local shadows the field. TryParse sets it to 0 when the id is not a
					// number, overriding the initial 1.
					int moduleId = 1;
					int.TryParse (Utils.jsonObject ["main_menu"] [e.Position + 5] ["id"].ToString (), out moduleId);
					switch(Utils.jsonObject["main_menu"][e.Position+5]["type"].ToString ()){
					case "contact":
						Intent intentContact = new Intent(this, typeof(ContactModuleActivity));
						intentContact.SetFlags(ActivityFlags.ReorderToFront);
						intentContact.PutExtra ("moduleId", moduleId);
						StartActivity(intentContact);
						break;
					case "page":					
						Intent intent = new Intent(this, typeof(PageModuleActivity));
						intent.SetFlags(ActivityFlags.ReorderToFront);
						intent.PutExtra ("moduleId", moduleId);
						StartActivity(intent);
						break;

					case "simple-catalog":
						Intent intentSimpleCatalog= new Intent(this, typeof(CatalogCategoryListActivity));
						intentSimpleCatalog.SetFlags(ActivityFlags.ReorderToFront);
						intentSimpleCatalog.PutExtra ("moduleId", moduleId);
						StartActivity(intentSimpleCatalog);
						break;
					case "order-catalog":
						Intent intentOrderCatalog;
						// When getNumberofOrders returns true, the basket history opens instead of
						// the catalog. The same choice is made in OnBottomBarTouch.
						if (Utils.getNumberofOrders ()) {
							intentOrderCatalog = new Intent (this, typeof(MyBasketHistoryActivity));						
						}else{
							intentOrderCatalog = new Intent(this, typeof(OrderCatalogModuleActivity));	
						}
						intentOrderCatalog.SetFlags(ActivityFlags.ReorderToFront);
						intentOrderCatalog.PutExtra ("moduleId", moduleId);
						StartActivity(intentOrderCatalog);
						break;

					case "news":
						Intent intentNews = new Intent(this, typeof(NewsModuleActivity));
						intentNews.SetFlags(ActivityFlags.ReorderToFront);
						intentNews.PutExtra ("moduleId", moduleId);
						StartActivity(intentNews);
						break;
					case "events":
						Intent intentEvent = new Intent(this, typeof(EventsModuleActivity));
						intentEvent.SetFlags(ActivityFlags.ReorderToFront);
						intentEvent.PutExtra ("moduleId", moduleId);
						StartActivity(intentEvent);
						break;
					case "photos":
						Intent intentPhoto = new Intent(this, typeof(PhotoGaleryModuleActivity));
						intentPhoto.SetFlags(ActivityFlags.ReorderToFront);
						intentPhoto.PutExtra ("moduleId", moduleId);
						StartActivity(intentPhoto);
						break;
					case "request-report":
						Intent intentReqRep = new Intent (this, typeof(RequestModuleActivity));
						intentReqRep.SetFlags (ActivityFlags.ReorderToFront);
						intentReqRep.PutExtra ("moduleId", moduleId);
						StartActivity (intentReqRep);
						break;
					}
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Convert.ToInt32 throws on a non-numeric id, which is logged, and gives 0 for null. A
		/// type missing from the switch does nothing. Tapping this module's own tab starts this
		/// activity again with ReorderToFront, which reaches OnNewIntent when this instance is
		/// already running.
		/// </summary>
		private void OnBottomBarTouch(object sender, EventArgs e, string type, string id){
			try{
				int _theId =  Convert.ToInt32 (id);

				switch(type){
				case "contact":
					Intent intentContact = new Intent(this, typeof(ContactModuleActivity));
					intentContact.SetFlags(ActivityFlags.ReorderToFront);
					intentContact.PutExtra ("moduleId", _theId);
					StartActivity(intentContact);
					break;
				case "page":					
					Intent intent = new Intent(this, typeof(PageModuleActivity));
					intent.SetFlags(ActivityFlags.ReorderToFront);
					intent.PutExtra ("moduleId", _theId);
					StartActivity(intent);
					break;

				case "news":
					Intent intentNews = new Intent(this, typeof(NewsModuleActivity));
					intentNews.SetFlags(ActivityFlags.ReorderToFront);
					intentNews.PutExtra ("moduleId", _theId);
					StartActivity(intentNews);
					break;
				case "simple-catalog":
					Intent intentSimpleCatalog= new Intent(this, typeof(CatalogCategoryListActivity));
					intentSimpleCatalog.SetFlags(ActivityFlags.ReorderToFront);
					intentSimpleCatalog.PutExtra ("moduleId", _theId);
					StartActivity(intentSimpleCatalog);
					break;
				case "events":
					Intent intentEvent = new Intent(this, typeof(EventsModuleActivity));
					intentEvent.SetFlags(ActivityFlags.ReorderToFront);
					intentEvent.PutExtra ("moduleId", _theId);
					StartActivity(intentEvent);
					break;
				case "photos":
					Intent intentPhoto = new Intent(this, typeof(PhotoGaleryModuleActivity));
					intentPhoto.SetFlags(ActivityFlags.ReorderToFront);
					intentPhoto.PutExtra ("moduleId", _theId);
					StartActivity(intentPhoto);
					break;
				case "request-report":
					Intent intentReqRep = new Intent (this, typeof(RequestModuleActivity));
					intentReqRep.SetFlags (ActivityFlags.ReorderToFront);
					intentReqRep.PutExtra ("moduleId", _theId);
					StartActivity (intentReqRep);
					break;
				case "order-catalog":
					Intent intentOrderCatalog;
					if (Utils.getNumberofOrders ()) {
						intentOrderCatalog = new Intent (this, typeof(MyBasketHistoryActivity));						
					}else{
						intentOrderCatalog = new Intent(this, typeof(OrderCatalogModuleActivity));	
					}
					intentOrderCatalog.SetFlags(ActivityFlags.ReorderToFront);
					intentOrderCatalog.PutExtra ("moduleId", _theId);
					StartActivity(intentOrderCatalog);
					break;
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}



		/// <summary>
		/// Slides the menu content 400 pixels to the right over 500 ms. The popup is dismissed both
		/// by the animation's AnimationEnd handler and by TimeoutBeforeFinish on a new thread after
		/// the same 500 ms, whichever runs first.
		/// </summary>
		private void OnMenuSliderImgClick(object sender, EventArgs e){

			System.Threading.Thread ts = new System.Threading.Thread (new System.Threading.ThreadStart (TimeoutBeforeFinish));

			//Animazione e stile muovi menu laterale
			TranslateAnimation anim = new TranslateAnimation (0, 400, 0, 0);
			anim.Duration = 500;
			view.StartAnimation (anim);

			anim.AnimationEnd += OnAniamtionEnd;

			ts.Start ();
		}

		private void OnAniamtionEnd(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e){
			popupWindow.Dismiss();
		}

		/// <summary>
		/// Builds the sales-agent dialog in which a client name and a PIN are entered. Known
		/// clients are listed from storage; a tap copies a name, and a long press offers deletion.
		/// OK validates the entries, stores a new client name, and opens ContentLoaderActivity with
		/// the name and its index. The dialog is built around the inflated view, and cancelling it
		/// by touching outside is disabled.
		/// </summary>
		private void ShowPinPopUp(){
			try{
				LayoutInflater inf = (LayoutInflater)this.GetSystemService (Context.LayoutInflaterService);

				View poupPin = inf.Inflate (Resource.Layout.PopupCod, null, false);

				TextView messagePopUp, listClientTitle, nameClientTitle;
				messagePopUp = poupPin.FindViewById<TextView> (Resource.Id.titlePopCod);
				listClientTitle = poupPin.FindViewById<TextView> (Resource.Id.textPopCodListClient);
				nameClientTitle = poupPin.FindViewById<TextView> (Resource.Id.textPopCodClient);
				pin = poupPin.FindViewById<EditText> (Resource.Id.edtPopCod);
				nameClient = poupPin.FindViewById<EditText> (Resource.Id.edtPopNameClient);
				Button btnOk = poupPin.FindViewById<Button> (Resource.Id.buttonSecurity);
				Button btnCancel = poupPin.FindViewById<Button> (Resource.Id.buttonCancel);
				ListView listClients = poupPin.FindViewById<ListView> (Resource.Id.deletepopcodlist);

				pin.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				nameClient.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				btnOk.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				btnCancel.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				messagePopUp.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				listClientTitle.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				nameClientTitle.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);

				string btnCancelLanguage = string.Empty;
				string messagedelete = string.Empty;
				string messagePIN = string.Empty;
				string messageClient = string.Empty;
				string messageWrongPIN =  string.Empty;
				string messageInternet = string.Empty;
				if (Utils.selectedLanguage == "it") {
					messagePopUp.Text = "Si prega di inserire il PIN:";
					nameClientTitle.Text = "Nome del cliente:";
					listClientTitle.Text = "Elenco clienti:";
					btnCancelLanguage = "Esci";
					messagedelete = "Vuoi eliminare il record?";
					messagePIN = "Inserire PIN!";
					messageClient = "Inserire il nome del cliente!";
					messageWrongPIN = "PIN sbagliato";
					messageInternet = "Nessuna connessione Internet!";
				} else if (Utils.selectedLanguage == "en") {
					messagePopUp.Text = "Please insert Pin number:";
					nameClientTitle.Text = "Client name:";
					listClientTitle.Text = "List of Clients:";
					btnCancelLanguage = "Cancel";
					messagedelete = "Do you want to delete the record?";
					messagePIN = "Insert PIN!";
					messageClient = "Insert client name!";
					messageWrongPIN = "Wrong PIN";
					messageInternet = "No Internet Connection!";
				}

				btnCancel.Text = btnCancelLanguage;

				AlertDialog popupWindowPin = new AlertDialog.Builder (this).Create();

				popupWindowPin.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
				popupWindowPin.SetCanceledOnTouchOutside (false);
				popupWindowPin.SetView (poupPin, 0, 0, 0, 0);

				// Clients are reloaded from storage each time the popup opens. A null result
				// becomes an empty list, so the adapter and later Single calls still have a list
				// to work with.
				Utils.clients = Utils.LoadClientModules4Loader ();
				if (Utils.clients == null) {
					Utils.clients = new List<ClientModules> ();
				}
				PopupListAdapter adapterList = new PopupListAdapter (this, Utils.clients);
				listClients.Adapter = adapterList;
				listClients.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e) {
					OnListItemClick (sender, e, nameClient);
				};
				// Deleting removes the client at the pressed position, saves the list, and binds a
				// new adapter, so the list shows the change.
				listClients.ItemLongClick += delegate(object sender, AdapterView.ItemLongClickEventArgs e) {
					listClients.InvalidateViews();
					AlertDialog alertDialog = new AlertDialog.Builder(this).Create();

					alertDialog.SetMessage(messagedelete);
					alertDialog.SetButton("OK", (sender1, e1) => {
						Utils.clients.RemoveAt(e.Position);
						Utils.SaveClientModules4Loader(this);
						adapterList = new PopupListAdapter(this, Utils.clients);
						listClients.Adapter = adapterList;

					});
					alertDialog.SetButton2(btnCancelLanguage, (sender1, e1) => {
						alertDialog.Dismiss();
					});
					alertDialog.Show();
				};
				// An empty PIN only gets a red hint, and processing continues whenever a name is
				// present. The PIN must pass both checkPin and the four-character length test.
				// Example: "12345" is rejected even when checkPin accepts it.
				btnOk.Click += delegate(object sender3, EventArgs e3) {

					if(pin.Text == string.Empty){
						pin.Hint = messagePIN ;
						pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
					}
					if(nameClient.Text == string.Empty){
						nameClient.Hint = messageClient;
						nameClient.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
					}else{
						if(Utils.testForInternet()){
							if(Utils.checkPin(this, pin.Text) && pin.Text.Length == 4){
								string clientName = nameClient.Text.ToString();
								try{
									// Single throws when no stored client has this name ignoring
									// case, and the catch then adds a new client, so a name is
									// stored only when it is new.
									var cli = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower ()));
								}catch {
									ClientModules clientModules = new ClientModules ();
									clientModules.Clientname = clientName;
									Utils.clients.Add (clientModules);
								}
								Utils.SaveClientModules4Loader (this);

								// The index passed as ClientIndex is the client's position in
								// Utils.clients after saving.
								var chosenClient = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower ()));
								int index = Utils.clients.IndexOf (chosenClient);

								Intent intentContent = new Intent(this, typeof(ContentLoaderActivity));
								intentContent.SetFlags(ActivityFlags.ReorderToFront);
								intentContent.PutExtra ("nameClient", clientName);
								intentContent.PutExtra ("ClientIndex", index);
								this.StartActivity(intentContent);
								popupWindowPin.Dismiss();
							}else{
								pin.Text = string.Empty;
								pin.Hint =  messageWrongPIN;
								pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
							}
						}else{
							// Without an internet connection the popup closes and an error is
							// shown, and the entered values are not kept.
							popupWindowPin.Dismiss();
							Utils.displayError(messageInternet,this);
						}
					}					
				};

				// Covers every dismissal path, whether OK, Cancel or no connection, so the saved
				// state does not reopen a popup that was closed.
				popupWindowPin.DismissEvent += (sender1, e1) => {
					showPopUpContent = false;
				};

				btnCancel.Click += delegate(object sender4, EventArgs e4) {
					popupWindowPin.Dismiss();
				};
				popupWindowPin.Show();

				showPopUpContent = true;

			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Copies the tapped client's name into the name field. Utils.clients is the list bound to
		/// the adapter, so the positions agree.
		/// </summary>
		private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient){
			txtNameClient.Text = Utils.clients [e.Position].Clientname;
		}

		/// <summary>
		/// Sets the tile labels and messageNoData for Italian or English. Any other language leaves
		/// the labels as they are in the layout and keeps the current messageNoData.
		/// </summary>
		private void ChangeLanguage(){
			if (Utils.selectedLanguage == "it") {
				this.txtChiama.Text = "Chiama";
				this.txtSms.Text = "Invia SMS";
				this.txtNavig.Text = "Navigazione";
				this.txtMap.Text = "Vedi Mappa";
				this.txtViaEmail.Text = "Invia email";
				this.txtAgiungi.Text = "Aggiungi contatto";
				messageNoData = "Nessun dato";

			} else if (Utils.selectedLanguage == "en") {
				this.txtChiama.Text = "Call";
				this.txtSms.Text = "Send SMS";
				this.txtNavig.Text = "Navigation";
				this.txtMap.Text = "View Map";
				this.txtViaEmail.Text = "Send email";
				this.txtAgiungi.Text = "Add contact";
				messageNoData = "No Data";
			}
		}

		/// <summary>
		/// Empty callbacks required by IAnimationListener.
		/// </summary>
		void Android.Views.Animations.Animation.IAnimationListener.OnAnimationEnd (Animation animation)
		{
		}

		void Android.Views.Animations.Animation.IAnimationListener.OnAnimationRepeat (Animation animation)
		{
		}

		void Android.Views.Animations.Animation.IAnimationListener.OnAnimationStart (Animation animation)
		{
			// Starts the given animation on the menu content view held in view.
			view.StartAnimation (animation);
		}

		/// <summary>
		/// Runs on the thread started by OnMenuSliderImgClick. It waits 500 ms, the length of the
		/// slide-out, then dismisses the popup through RunOnUiThread, since the window must be
		/// changed on the UI thread.
		/// </summary>
		private void TimeoutBeforeFinish()
		{
			try{
				System.Threading.Thread.Sleep (500);
				RunOnUiThread (() => {
					popupWindow.Dismiss();
					System.Console.WriteLine("DISMIS");					
				});
			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}
	}

}

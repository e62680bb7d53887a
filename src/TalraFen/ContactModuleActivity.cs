/*
 * Shows one configured contact module. It finds the module's entry in
 * Utils.jsonObject["client_modules"] by the "moduleId" intent extra, CheckDataContent flattens
 * that entry's language-specific fields into string fields, and OnCreate copies those strings into
 * labels, hiding rows that are empty. Each action row (call, SMS, email, map, navigation, add
 * contact) re-reads the same JSON entry when tapped and hands off to dialogs, other apps or the
 * device contacts provider. A bottom bar and a slide-in popup menu are built from
 * Utils.jsonObject["main_menu"] and open other module activities with ReorderToFront, so a reused
 * instance is refreshed through OnNewIntent rather than OnCreate. Location updates are registered
 * in OnCreate and OnResume and removed in OnPause, and the last fix feeds the navigation action,
 * while a PIN dialog for sales agents is tracked by showPopUpContent so that it can be reopened
 * with its typed text after recreation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Threading;
using Android.Views.Animations;
using Android.Locations;
using Java.Interop;
using Android.Support.V4.View;
using Android.Graphics.Drawables;
using System.Text;

namespace TalraFen
{
    /// <summary>
    /// The activity passes itself to LocationManager as the ILocationListener, so the location
    /// callbacks below land on this instance. It also implements Animation.IAnimationListener,
    /// whose only non-empty callback drives the popup menu's content view.
    /// </summary>
    [Activity (Label = "ContactModuleActivity", Theme = "@style/noAnimTheme", HardwareAccelerated = true)]
    public class ContactModuleActivity : BaseFragmentActivity, ILocationListener, Animation.IAnimationListener
    {
        /// <summary>
        /// Shared by the "not set" alerts in the call, SMS and email handlers. Each handler
        /// overwrites the field before showing its dialog, and each OK callback reads the field
        /// when the button is clicked rather than when the lambda was built.
        /// </summary>
        AlertDialog alertDialog;
        LinearLayout bgLayout;
        TextView pageTitle;
        ScrollView scrlContent;
        /// <summary>
        /// These RelativeLayouts act as buttons through raw Touch events, so their pressed look is
        /// managed by hand. Each handler sets the gray_page colour on Down and restores
        /// background_page_module on Cancel and Up, and only Up performs the action.
        /// </summary>
        RelativeLayout imgChiama, imgSms, imgViaEmail, imgAgiungi, imgMap, imgNavig;
        /// <summary>
        /// The entry of client_modules whose "id" matches moduleId. If no entry matches, it stays
        /// null, CheckDataContent skips its work, and every action handler that indexes into it
        /// throws, which its outer catch logs.
        /// </summary>
        JToken currentPageModuleJToken;
        LinearLayout bottomBar;
        LinearLayout linearPhones, linearMail, linearTime;
        TextView txtTopSubtitle;
        TextView txtTopBar;
        TextView lblSubtitle,txtLocation,txtPhones,txtMail,txtMap, txtTime;
        /// <summary>
        /// Filled by CheckDataContent. title, subtitle, bodyTitle and address fall back to
        /// messageNoData when their key is absent. phoneNumber, email and schedule hold one "name
        /// value" line per entry, or an empty string, which OnCreate treats as "hide the row".
        /// </summary>
        String title;
        String subtitle;
        String bodyTitle;
        String address;
        String phoneNumber;
        String schedule;
        String email;
        /// <summary>
        /// Of these, only messageCancel is assigned, in the two dialogs of OnAgiungiTouch, and only
        /// for "it" and "en". For other languages it keeps whatever value it had before.
        /// </summary>
        string messerrorgoogleA, messerrorgoogleI, messAlert, messageCancel;
        PopupWindow popupWindow;
        View popupView;
        ListView menuListView;
        /// <summary>
        /// The list behind the popup menu adapter. OnMenuListViewClick indexes this same list by
        /// position, so the adapter and this list must keep the same order and length.
        /// </summary>
        List<TopMenuListInfo> itemsTop;
        ImageView sliderImgMenu;
        View view;
        LinearLayout layoutBlack, layoutTitleDescr;
        TextView txtSms, txtNavig, txtChiama, txtAgiungi, txtViaEmail;
        /// <summary>
        /// Built by PopulateListRepReq and serialized as XML into the "reqList" extra when
        /// imgReqRep is released. showRequest is true only when at least one request category lists
        /// the current module.
        /// </summary>
        List<CategoryReportRequest> requestReportList;
        bool showRequest;
        ImageView imgReqRep;
        /// <summary>
        /// Taken from the "moduleId" extra, defaulting to 1 when the extra is absent. All
        /// comparisons with JSON ids are done on its string form.
        /// </summary>
        int moduleId;
        /// <summary>
        /// Created only by ShowPinPopUp, so they are null until the PIN dialog has been shown once.
        /// OnSaveInstanceState reads them only while showPopUpContent is true.
        /// </summary>
        EditText pin, nameClient;
        /// <summary>
        /// Set true right after the PIN dialog is shown and back to false by its DismissEvent.
        /// OnSaveInstanceState stores it, and OnCreate uses the stored value to decide whether to
        /// reopen the dialog.
        /// </summary>
        bool showPopUpContent = false;
        HorizontalScrollView scrollSocial;
        /// <summary>
        /// Makes OnWindowFocusChanged build the social icons once per OnCreate. Without it, every
        /// focus change (dialogs, returning from other apps) would append another set of icons.
        /// </summary>
        bool fromCreate;
        List<SocialContact> socialLinkList;
        LinearLayout lylinkSocial,linearSocial;
        bool checkForGps = true;
        /// <summary>
        /// Placeholder shown for missing content. ChangeLanguage replaces it for "it" and "en", so
        /// the text a placeholder gets depends on whether it is read before or after that call.
        /// </summary>
        String messageNoData = "No Data";


        /// <summary>
        /// Builds the whole screen in one pass. It locates the module JSON, flattens its content,
        /// finds the views, sets the language texts, starts location updates, and builds the bottom
        /// bar and popup menu. It then fills the labels and wires the handlers. Any exception
        /// aborts the rest of the setup and is only logged, so a failure early on leaves later
        /// views without handlers.
        /// </summary>
        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);

            try {
                fromCreate = true;
                SetContentView (Resource.Layout.ContactModuleActivity);

                // Runs before any read of the shared Utils data below. The loop that follows
                // iterates Utils.jsonObject["client_modules"] without a null check, so a missing
                // key throws here and the outer catch leaves the page unbuilt.
                Utils.loadApplicationData ();

                // The value 1 is the fallback when the launching intent carries no "moduleId"
                // extra.
                moduleId = Intent.GetIntExtra ("moduleId", 1);

                // Linear search in which both sides are compared as strings. For example, moduleId
                // 7 matches an item whose "id" is the number 7 or the string "7". The first match
                // wins, and no match leaves currentPageModuleJToken null.
                foreach (JToken item in Utils.jsonObject["client_modules"])
                {
                    Console.WriteLine(item["id"]);
                    if (item["id"].ToString().Equals(moduleId.ToString()))
                    {
                        currentPageModuleJToken = item;
                        break;
                    }
                }

                // Must run before the content-loading region below, which only copies the string
                // fields this call fills. ChangeLanguage has not run yet at this point, so the
                // fallback placeholders written here use the initial value of messageNoData.
                CheckDataContent ();

                #region FIND CONTROLS
                bgLayout = FindViewById<LinearLayout> (Resource.Id.bgLayout);
                // The same fade animation is restarted in OnNewIntent, so a reused instance fades
                // in as a fresh one does.
                Animation viewAnimation = AnimationUtils.LoadAnimation (this, Resource.Animator.alpha);
                bgLayout.Animation = viewAnimation;
                bgLayout.StartAnimation (viewAnimation);

                ImageView imgButton = FindViewById<ImageView>(Resource.Id.imgButton);
                pageTitle = FindViewById<TextView> (Resource.Id.pageTitle);
                scrlContent = FindViewById <ScrollView> (Resource.Id.scrlContent);
                ImageView imgCloseContent = FindViewById<ImageView>(Resource.Id.imgCloseContent);
                lblSubtitle = FindViewById<TextView>(Resource.Id.lblSubtitle);
                txtLocation = FindViewById<TextView>(Resource.Id.txtLocation); 
                txtPhones = FindViewById<TextView>(Resource.Id.txtPhones); 
                txtMail = FindViewById<TextView>(Resource.Id.txtMail); 
                txtTime = FindViewById<TextView>(Resource.Id.txtTime); 
                txtMap = FindViewById<TextView> (Resource.Id.txtMap);
                imgChiama = FindViewById<RelativeLayout> (Resource.Id.imgChiama);
                imgMap = FindViewById<RelativeLayout> (Resource.Id.imgMap);
                imgNavig = FindViewById<RelativeLayout> (Resource.Id.imgNavig);
                txtChiama = FindViewById<TextView> (Resource.Id.txtChiama); 
                imgSms = FindViewById<RelativeLayout> (Resource.Id.imgSms);
                txtSms = FindViewById<TextView> (Resource.Id.txtSms); 
                txtNavig = FindViewById<TextView> (Resource.Id.txtNavig);
                imgViaEmail = FindViewById<RelativeLayout> (Resource.Id.imgViaEmail);
                txtViaEmail = FindViewById<TextView> (Resource.Id.txtViaEmail);
                imgAgiungi = FindViewById<RelativeLayout> (Resource.Id.imgAgiungi);
                txtAgiungi = FindViewById<TextView> (Resource.Id.txtAgiungi);
                bottomBar = FindViewById<LinearLayout> (Resource.Id.bottomBar);
                txtTopSubtitle = FindViewById<TextView>(Resource.Id.txtTopSubtitle);
                txtTopBar = FindViewById<TextView> (Resource.Id.txtTopBar);
                layoutBlack = FindViewById<LinearLayout>(Resource.Id.layoutBlack);
                layoutTitleDescr = FindViewById<LinearLayout> (Resource.Id.layoutTitleDescr);
                linearPhones = FindViewById<LinearLayout> (Resource.Id.linearPhones);
                linearMail = FindViewById<LinearLayout> (Resource.Id.linearMail);
                linearTime = FindViewById<LinearLayout> (Resource.Id.linearTime);
                imgReqRep = FindViewById<ImageView> (Resource.Id.imgReqRep);
                scrollSocial = FindViewById<HorizontalScrollView> (Resource.Id.scrollSocial);
                lylinkSocial = FindViewById<LinearLayout>(Resource.Id.lylinkSocial);
                linearSocial = FindViewById<LinearLayout>(Resource.Id.linearSocial);

                txtTopBar.SetTypeface (TypeFaces.getTypeface (this, Consts.fontTitle), TypefaceStyle.Normal);
                #endregion

                // Must run before the visibility check below, because it recomputes showRequest
                // from Utils.requestReportCategories for the current moduleId.
                PopulateListRepReq ();

                if (showRequest) {
                    imgReqRep.Visibility = ViewStates.Visible;
                } else {
                    imgReqRep.Visibility = ViewStates.Gone;
                }

                // ChangeLanguage has to follow the FindViewById calls, since it writes directly
                // into txtChiama, txtSms and the other action labels.
                ChangeLanguage ();
                // On a fresh instance no location callback can have arrived yet, so AddressText
                // only resets _addressText to an empty string. OnNavigTouch calls AddressText
                // again at tap time to use the latest fix.
                InitializeLocationManager();
                AddressText();

                imgReqRep.Touch += (sender, e) => {
                    OnimgReqRepTouch(sender, e);
                };


                // Counts bottom-bar slots. Every main_menu entry increments it, and only
                // "home-page" gives its slot back, so an entry of a type with no branch below
                // still uses a slot. Buttons are added only while the count is at most 5. For
                // example, with home, page, news, contact, events, photos and page, the counts run
                // 0,1,2,3,4,5,6, and the last page gets no button.
                int bootomBtnCount = 0;
                itemsTop = new List<TopMenuListInfo> ();
                TopMenuListInfo itemObject;

                // Collects every non-home entry of main_menu in menu order. The TOP MENUS region
                // later drops the first five, which normally correspond to the bottom-bar buttons.
                if (Utils.jsonObject["main_menu"] != null)
                {
                    foreach(JToken item in Utils.jsonObject["main_menu"])
                    {
                        itemObject = new TopMenuListInfo();

                        itemObject.Name = item["name"].ToString();
                        itemObject.Type = item["type"].ToString();
                        itemObject.Id = item["id"].ToString();

                        // Home is left out here because the TOP MENUS region appends it separately
                        // from Utils.getHomePageModuleMenuEntry, after "invite".
                        if (!itemObject.Type.Equals("home-page"))
                        {
                            itemsTop.Add (itemObject);
                        }
                    }
                }


                // Each entry gets a vertical container holding an icon and a label. Containers and
                // children all use MatchParent with weights, so space is split by weight:
                // containers share bottomBar evenly, and inside each one the label's weight of 2
                // against the icon's 1 decides how they divide the spare space.
                foreach (JToken item in Utils.jsonObject["main_menu"])
                { 
                    Console.WriteLine(item["id"]);
                    Console.WriteLine(item["type"]);
                    Console.WriteLine (item["name"]);

                    LinearLayout llBtnContainer = new LinearLayout (this);
                    llBtnContainer.Orientation = Orientation.Vertical;
                    LinearLayout.LayoutParams params0 = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
                    llBtnContainer.LayoutParameters = params0;
                    ImageView imgView = new ImageView(this);
                    TextView txtView = new TextView(this);
                    LinearLayout.LayoutParams params1 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
                    LinearLayout.LayoutParams params2 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2);
                    imgView.SetAdjustViewBounds (true);
                    // A 5 dp top margin, converted to pixels by Utils.fromDpToPx, which keeps the
                    // icon off the container's top edge.
                    params1.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
                    imgView.LayoutParameters = params1;
                    txtView.LayoutParameters = params2;
                    // The size is given in pixels after converting 12 dp, which has the same
                    // effect as requesting 12 dp directly.
                    txtView.SetTextSize (Android.Util.ComplexUnitType.Px, Utils.fromDpToPx (12));
                    txtView.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
                    txtView.Gravity = GravityFlags.CenterHorizontal;


                    bootomBtnCount++;

                    llBtnContainer.SetBackgroundResource(Resource.Drawable.background_menu);

                    // The home entry takes back the slot it just took, so it never counts toward
                    // the five buttons and gets no view.
                    if (item["type"].ToString ().Equals ("home-page")) {
                        bootomBtnCount--;
                        
                    } else if (item["type"].ToString ().Equals ("page") && bootomBtnCount <= 5) { 
                        // The button of the module being shown is marked Selected and uses the
                        // white icon variant with black text. All other buttons use the plain icon
                        // with white text. Only the id is compared, not the type.
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whitepage);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            // The type and id are copied into locals inside this block so that
                            // each Click lambda captures its own pair rather than values shared
                            // across iterations.
                            var menuType = item["type"].ToString ();
                            var menuid = item["id"].ToString ();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);

                            bottomBar.AddView (llBtnContainer);
                        } else {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_page);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString ();
                            var menuid = item["id"].ToString ();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);

                            bottomBar.AddView (llBtnContainer);
                        }
                    } else if (item["type"].ToString ().Equals ("contact") && bootomBtnCount <= 5)  { 
                        // Each remaining type branch repeats the "page" pattern exactly and
                        // differs only in its pair of drawables (the selected white one and the
                        // normal one). A new menu type needs its own branch here and another in
                        // OnNewIntent, or it will consume a slot without showing a button.
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whitecontact);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString ();
                            var menuid = item["id"].ToString ();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);

                            bottomBar.AddView (llBtnContainer);
                        } else {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_contact);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);                        
                        }
                    } else if (item["type"].ToString().Equals("news") && bootomBtnCount <= 5) {
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whitenews);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        } else {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_news);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        }                      
                    } else if (item["type"].ToString().Equals("events") && bootomBtnCount <= 5) {
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whitecalendar);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        } else {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_calendar);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        }                      
                    } else if (item["type"].ToString().Equals("simple-catalog") && bootomBtnCount <= 5) {
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whitecatalog);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        } else {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_catalog);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        }                      
                    } else if (item["type"].ToString().Equals("photos") && bootomBtnCount <= 5) {
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whitephotos);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        } else {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_photos);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        }                      
                    } else if (item["type"].ToString().Equals("order-catalog") && bootomBtnCount <= 5) {
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whiteorder);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        } else {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_order);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        }                      
                    } else if (item["type"].ToString().Equals("request-report") && bootomBtnCount <= 5) {
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whitereport);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        } else
                        {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_report);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(llBtnContainer);                        
                        }
                    }                        
                }

                                #region TOP MENUS
                // Drops the first five non-home entries, so the popup lists only what did not fit
                // in the bottom bar when all of those five have supported types. For example, 7
                // entries leave entries 6 and 7. Exactly 5, or fewer, leave the list empty.
                if (itemsTop.Count >= 5)
                    itemsTop.RemoveRange (0, 5);
                else
                    itemsTop.Clear ();

                // Fixed entries follow the leftover modules in this order: invite, home (when
                // Utils.getHomePageModuleMenuEntry returns one), settings, and content for sales
                // agents only. OnMenuListViewClick recognises invite, settings and content by
                // Type, while home goes through the module switch.
                itemObject = new TopMenuListInfo ();
                itemObject.Type = "invite";
                itemsTop.Add (itemObject);

                TopMenuListInfo homePageModuleopBar = Utils.getHomePageModuleMenuEntry ();
                if(homePageModuleopBar != null)
                    itemsTop.Add (homePageModuleopBar);
            
                itemObject = new TopMenuListInfo ();
                itemObject.Type = "settings";
                itemsTop.Add (itemObject);

                // The content entry appears only when userInfoJsonObject has a "salesAgent" value
                // whose text is "true", ignoring case, so "True" and the JSON boolean true both
                // qualify.
                if(Utils.userInfoJsonObject != null && 
                    Utils.userInfoJsonObject["salesAgent"] != null && 
                    Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
                {
                    itemObject = new TopMenuListInfo ();
                    itemObject.Type = "content";
                    itemsTop.Add (itemObject);
                }

                // The popup content is inflated once here and kept in popupView. Every press of
                // the menu button wraps the same view in a new PopupWindow.
                LayoutInflater inflater = (LayoutInflater) GetSystemService (Context.LayoutInflaterService);
                popupView = inflater.Inflate (Resource.Layout.PopupMenu, null);

                menuListView = popupView.FindViewById<ListView> (Resource.Id.listView);
                sliderImgMenu = popupView.FindViewById<ImageView> (Resource.Id.sliderImgMenu);
                // The slider image inside the popup plays the slide-out animation and dismisses
                // the window. The list handles the menu choices.
                sliderImgMenu.Click += OnMenuSliderImgClick;
            
                menuListView.Adapter = new TopMenuListAdapter (this, itemsTop);
                menuListView.ItemClick += OnMenuListViewClick;

                #endregion

                #region IMAGEVIEW TOUCH
                ImageViewTouchListner sliderImgTouchListner = new ImageViewTouchListner (scrlContent);
                imgCloseContent.SetOnTouchListener(sliderImgTouchListner);                
                #endregion

                #region CONTENT LOADING
                // This inner try keeps a failure while filling labels from skipping the handler
                // wiring that follows, which the outer catch would otherwise abort.
                try {
                    if(!string.IsNullOrEmpty(title))
                        txtTopBar.Text = title;
                    else 
                        txtTopBar.Text = messageNoData;

                    txtTopSubtitle.SetTypeface (TypeFaces.getTypeface (this, Consts.fontTitle), TypefaceStyle.Normal);

                    if (!string.IsNullOrEmpty(subtitle))
                        txtTopSubtitle.Text = subtitle;
                    else 
                        txtTopSubtitle.Text =  messageNoData;                   

                    lblSubtitle.SetTypeface (TypeFaces.getTypeface (this, Consts.appCustomJustifiedTextFont), TypefaceStyle.Bold);
                    if(!string.IsNullOrEmpty(bodyTitle))
                        lblSubtitle.Text = bodyTitle;
                    else 
                        lblSubtitle.Text =  messageNoData; 

                    txtLocation.SetTypeface(TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Bold);                    
                    // The address row always stays visible and shows the placeholder when empty.
                    // The phone, mail and hours rows are hidden with Gone instead, because
                    // CheckDataContent leaves those strings empty when the JSON has no entries.
                    if(!string.IsNullOrEmpty(address))
                    {
                        txtLocation.Text = address;
                    }
                    else 
                        txtLocation.Text = messageNoData; 

                    txtPhones.SetTypeface(TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Bold);
                    if(!string.IsNullOrEmpty(phoneNumber))
                    {
                        txtPhones.Text = phoneNumber;
                    }
                    else
                    {
                        linearPhones.Visibility = ViewStates.Gone;
                    }

                    txtMail.SetTypeface(TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Bold);
                    if(!string.IsNullOrEmpty(email))
                    {
                        txtMail.Text = email;
                    }
                    else
                    {
                        linearMail.Visibility = ViewStates.Gone;
                    }

                    // txtChiama only gets its font here; its text comes from ChangeLanguage.
                    txtChiama.SetTypeface(TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Bold);
                    txtTime.SetTypeface(TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Bold);
                    if(!string.IsNullOrEmpty(schedule))
                    {
                        txtTime.Text = schedule;
                    }
                    else
                    {
                        linearTime.Visibility = ViewStates.Gone;
                    }

                } catch(Exception ex) {
                    Utils.writeToDeviceLog (ex);
                }
                #endregion

                imgChiama.Touch += OnChimaTouch;
                imgMap.Touch += OnMapTouch;
                imgNavig.Touch += OnNavigTouch;
                txtSms.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Bold);
                txtMap.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Bold); 
                txtNavig.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Bold);
                imgSms.Touch += OnSmsTouch;
                txtViaEmail.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Bold);
                imgViaEmail.Touch += OnViaEmailTouch;
                txtAgiungi.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Bold);

                // Reopens the PIN dialog when the saved state says it was showing. The new thread
                // only posts back to the UI thread, so the dialog is built after OnCreate has
                // returned. pin and nameClient are assigned inside ShowPinPopUp, so the saved
                // texts can be applied only after it runs.
                if (bundle != null) {
                    if (bundle.GetBoolean ("showPopUpContentSave")) {
                        new Thread (new ThreadStart (delegate
                        {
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
                // imgAgiungi and the menu button get their handlers last, after the restore block,
                // so an exception earlier in OnCreate leaves them inactive.
                imgAgiungi.Touch += OnAgiungiTouch;
                imgButton.Touch += OnTopBarMenuBtnTouch; 

            } catch (Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Saves only the PIN dialog state. The flag is always written, and the typed PIN and
        /// client name are added only while the dialog is open. OnCreate reads them back under the
        /// same three keys.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
             if(showPopUpContent)
             {
                outState.PutBoolean("showPopUpContentSave", true);
                if(pin.Text != null)
                    outState.PutString("txtPinSave", pin.Text);
                if(nameClient.Text != null)
                    outState.PutString("txtNameSave", nameClient.Text);
            }
            else
            {
                outState.PutBoolean("showPopUpContentSave", false);
            }
        }

        /// <summary>
        /// Flattens the current module's content for one language into the string fields. The
        /// language is Utils.selectedLanguage when it is non-empty, otherwise whatever
        /// Utils.getAvailableLanguage picks from fields_content. If the chosen language has no
        /// block in fields_content, the first lookup throws and the catch logs it, leaving the
        /// fields with their earlier values.
        /// </summary>
        protected void CheckDataContent()
        {
            try
            {
               if (currentPageModuleJToken != null)
               {
                   if(currentPageModuleJToken["fields_content"] != null)
                   {
                    string selectedLanguage = "";
                    var availableLanguage = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);

                    if(Utils.selectedLanguage != "")
                        selectedLanguage = Utils.selectedLanguage;
                    else
                        selectedLanguage = availableLanguage;

                       if(availableLanguage !="" && selectedLanguage != "")
                       {                                                                                  
                        if(currentPageModuleJToken ["fields_content"][selectedLanguage]["title"] != null)
                            title = currentPageModuleJToken ["fields_content"][selectedLanguage]["title"].ToString();
                        else
                            title = messageNoData;
                        
                        if(currentPageModuleJToken ["fields_content"][selectedLanguage]["subtitle"] != null)
                            subtitle = currentPageModuleJToken ["fields_content"][selectedLanguage]["subtitle"].ToString();
                        else
                            subtitle = messageNoData;
                        
                        if(currentPageModuleJToken ["fields_content"][selectedLanguage]["bodyTitle"] != null)
                            bodyTitle = currentPageModuleJToken ["fields_content"][selectedLanguage]["bodyTitle"].ToString();
                        else
                            bodyTitle = messageNoData;
                        
                        // The displayed address is nested one level down, under address.address,
                        // while the presence check looks only at the outer key.
                        if(currentPageModuleJToken ["fields_content"][selectedLanguage]["address"] != null)
                            address = currentPageModuleJToken ["fields_content"][selectedLanguage]["address"]["address"].ToString();
                        else
                            address = messageNoData;

                        // Each child of "emails" is expected to be a property whose value holds
                        // "name" and "email"; item.First is that value. For example, one entry
                        // with name N and email E adds "N E\n", one with only E adds " E\n", and
                        // one with neither adds nothing. Phones and businessHours below follow the
                        // same pattern.
                        if(currentPageModuleJToken ["fields_content"][selectedLanguage]["emails"] != null && currentPageModuleJToken ["fields_content"][selectedLanguage]["emails"].HasValues)
                        {
                            email = "";
                            foreach (JToken item in currentPageModuleJToken ["fields_content"][selectedLanguage]["emails"])
                            {
                                if (item != null)
                                {
                                    var emailName = (item.First["name"]) != null ? item.First["name"].ToString () : "";
                                    var emailMail = (item.First["email"]) != null ? item.First["email"].ToString () : "";

                                    if (emailName != "" || emailMail != "")
                                        email += emailName + " " + emailMail + "\n";
                                }
                            }
                        }
                        else
                            email = "";


                        if(currentPageModuleJToken ["fields_content"][selectedLanguage]["phones"] != null && currentPageModuleJToken ["fields_content"][selectedLanguage]["phones"].HasValues)
                        {
                            phoneNumber = "";
                            foreach (JToken item in currentPageModuleJToken ["fields_content"][selectedLanguage]["phones"])
                            {
                                if (item != null)
                                {
                                    var phoneName = (item.First["name"]) != null ? item.First["name"].ToString () : "";
                                    var phonePhone = (item.First["phone"]) != null ? item.First["phone"].ToString () : "";

                                    if (phoneName != "" || phonePhone != "")
                                        phoneNumber += phoneName + " " + phonePhone + "\n";
                                }
                            }
                        }
                        else
                            phoneNumber = "";

                        if(currentPageModuleJToken ["fields_content"][selectedLanguage]["businessHours"] != null && currentPageModuleJToken ["fields_content"][selectedLanguage]["businessHours"].HasValues)
                        {
                            schedule = "";
                            foreach (JToken item in currentPageModuleJToken ["fields_content"][selectedLanguage]["businessHours"])
                            {
                                if (item != null)
                                {
                                    var hName = (item.First["name"]) != null ? item.First["name"].ToString () : "";
                                    var hBusinessHour = (item.First["businessHour"]) != null ? item.First["businessHour"].ToString () : "";

                                    if (hName != "" || hBusinessHour != "")
                                        schedule += hName + " " + hBusinessHour + "\n";
                                }
                            }
                        }
                        else
                            schedule = "";

                        // The list is recreated on every call, so it reflects the latest module.
                        // It is assigned only when the language branch runs, and
                        // OnWindowFocusChanged reads its Count. Entries with unknown or empty
                        // names are still added.
                        socialLinkList = new List<SocialContact>();
                        if(currentPageModuleJToken ["fields_content"][selectedLanguage]["socialLinks"] != null && currentPageModuleJToken ["fields_content"][selectedLanguage]["socialLinks"].HasValues)
                        {
                            foreach (JToken item in currentPageModuleJToken ["fields_content"][selectedLanguage]["socialLinks"])
                            {
                                if (item != null)
                                {
                                    SocialContact record = new SocialContact();
                                    record.Type =  (item.First["name"]) != null ? item.First["name"].ToString () : "";
                                    record.Link =  (item.First["socialLink"]) != null ? item.First["socialLink"].ToString () : "";
                                    socialLinkList.Add(record);
                                }
                            }
                        }
                    }
                }
            }
            }
            catch(Exception ex)
            {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Builds the social icons only after the window first gains focus following OnCreate,
        /// because by then the layout has been measured, which canScroll needs. fromCreate is
        /// cleared first, so later focus changes do nothing. With no links, the whole social row is
        /// hidden.
        /// </summary>
        public override void OnWindowFocusChanged (bool hasFocus)
        {
            base.OnWindowFocusChanged (hasFocus);

            try
            {
                if (fromCreate)
                {
                    fromCreate = false;

                    if (socialLinkList.Count > 0)
                    {
                        foreach(SocialContact socialLink in socialLinkList)
                        {
                            View vItem = this.LayoutInflater.Inflate (Resource.Layout.AdapterSocial, null);
                            ImageView imgSocialTypeitem = vItem.FindViewById<ImageView> (Resource.Id.imgSocialTypeitem);

                            // Type strings are matched exactly, case included. A type with no case
                            // keeps whatever image the AdapterSocial layout defines.
                            switch(socialLink.Type)
                            {
                                case "facebook":
                                    imgSocialTypeitem.SetImageResource (Resource.Drawable.social_fb);
                                break;
                                case "pinterest":
                                    imgSocialTypeitem.SetImageResource (Resource.Drawable.social_pint);
                                break;
                                case "instagram":
                                    imgSocialTypeitem.SetImageResource (Resource.Drawable.social_instagram);
                                break;
                                case "youtube":
                                    imgSocialTypeitem.SetImageResource (Resource.Drawable.social_youtube);
                                break;
                                case "twitter":
                                    imgSocialTypeitem.SetImageResource (Resource.Drawable.social_twitter);
                                break;
                                case "linkedin":
                                    imgSocialTypeitem.SetImageResource (Resource.Drawable.social_it);
                                break;
                                case "other":
                                    imgSocialTypeitem.SetImageResource (Resource.Drawable.add);
                                break;
                            }

                            lylinkSocial.AddView(vItem);
                            // C# foreach gives each iteration its own socialLink variable, so
                            // every icon opens its own link rather than the last one.
                            vItem.Click +=delegate {
                                OnClickItemSocial (vItem, EventArgs.Empty, socialLink.Link);
                            };
                        }
                    }
                    else
                        linearSocial.Visibility = ViewStates.Gone;

                    if (canScroll (scrollSocial))
                        Console.WriteLine ("scroll" );
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Reports whether the child is wider than the scroll view's inner width. For example, a
        /// view 300 px wide with 10 px padding on each side and a child 350 px wide gives 300 &lt;
        /// 370, which is true. It returns false when there is no child or before layout has set
        /// widths.
        /// </summary>
        bool canScroll (HorizontalScrollView horizontalScrollView)
        {
            View child = horizontalScrollView.GetChildAt (0);
            if (child != null)
            {
                int childWidth = child.Width;
                return horizontalScrollView.Width < childWidth + horizontalScrollView.PaddingLeft
                    + horizontalScrollView.PaddingRight;
            }
            return false;
        }

        /// <summary>
        /// Opens the link with ACTION_VIEW. An empty or unparsable link, or no app that can handle
        /// it, throws, and the exception is logged with nothing shown to the user.
        /// </summary>
        private void OnClickItemSocial(object sender, System.EventArgs e, string link)
        {
            try
            {
                Android.Net.Uri uri  = Android.Net.Uri.Parse(link);
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Tints the image while pressed and clears the tint on Cancel or Up. On Up it serializes
        /// requestReportList to an XML string and passes it to RequestModuleContentActivity
        /// together with moduleId, so the receiver has to deserialize it as
        /// List&lt;CategoryReportRequest&gt;.
        /// </summary>
        public void OnimgReqRepTouch(object sender, Android.Views.View.TouchEventArgs e) {
            try {
                ImageView img = (ImageView)sender;

                if (e.Event.Action == MotionEventActions.Down) {
                    img.SetColorFilter (new Android.Graphics.Color((int)(this.Resources.GetColor (Resource.Color.blue))), Android.Graphics.PorterDuff.Mode.Multiply);
                }

                if (e.Event.Action == MotionEventActions.Cancel) {
                    img.ClearColorFilter ();
                }

                if (e.Event.Action == MotionEventActions.Up) {
                    img.ClearColorFilter ();

                    System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer (typeof(List<CategoryReportRequest>));
                    StringBuilder sb = new StringBuilder ();

                    using (TextWriter tw = new StringWriter (sb)) {
                        xs.Serialize (tw, requestReportList);
                    }

                    Intent requestListAct = new Intent (this, typeof(RequestModuleContentActivity));
                    requestListAct.SetFlags (ActivityFlags.ReorderToFront);
                    requestListAct.PutExtra ("moduleId", moduleId);
                    requestListAct.PutExtra ("reqList", sb.ToString ());
                    this.StartActivity (requestListAct);
                }

            } catch (Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Keeps categories whose "lang" equals Utils.selectedLanguage (ignoring case) and whose
        /// type is "request", and only when their "modules" include moduleId. Each matching module
        /// entry appends the record again with a one-item ModuleList, so a category listing the
        /// module twice appears twice. A non-numeric id aborts the scan mid-way, keeping whatever
        /// was added so far.
        /// </summary>
        public void PopulateListRepReq() {
            try {
                // Reset first so that a reused instance hides imgReqRep unless the new module
                // matches. requestReportList is replaced only when "categories" exists; otherwise
                // it keeps its previous contents.
                showRequest = false;

                if (Utils.requestReportCategories != null) {
                    if (Utils.requestReportCategories ["categories"] != null) {
                        requestReportList = new List<CategoryReportRequest> ();

                        foreach (JToken categories in Utils.requestReportCategories["categories"]) {
                            CategoryReportRequest record = new CategoryReportRequest ();
                            record.IdCateg = int.Parse(categories ["id"].ToString());
                            record.Description = categories ["description"].ToString ();
                            record.Lang = categories ["lang"].ToString ();
                            record.Type = categories ["type"].ToString ();

                            if (Utils.selectedLanguage.ToLower ().Equals (record.Lang.ToLower ())) {
                                if (categories ["type"].ToString ().ToLower () == "request") {
                                    foreach (JToken modules in categories["modules"]) {
                                        if (modules ["id"].ToString ().Equals (moduleId.ToString ())) {

                                            List<ModuleCategory> itemsModulesCategory = new List<ModuleCategory> ();
                                            ModuleCategory item = new ModuleCategory ();

                                            item.Id = int.Parse (modules ["id"].ToString ());
                                            item.ModuleName = modules ["name"].ToString ();

                                            showRequest = true;

                                            itemsModulesCategory.Add (item);
                                            record.ModuleList = itemsModulesCategory;

                                            requestReportList.Add (record);
                                        }
                                    }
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
        /// Runs instead of OnCreate when another screen starts this activity with ReorderToFront
        /// while an instance exists, for example when switching between two contact modules. It
        /// reloads data, re-resolves moduleId, refreshes the labels and rebuilds the bottom bar.
        /// The popup menu list and the social icons are not rebuilt.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent (intent);

            try
            {
                // Save the running intent for when the activity is resumed
                this.Intent = intent;

                Animation viewAnimation = AnimationUtils.LoadAnimation (this, Resource.Animator.alpha);
                bgLayout.Animation = viewAnimation;
                bgLayout.StartAnimation (viewAnimation);

                Utils.loadApplicationData ();

                // The strings are cleared so that CheckDataContent rebuilds them from scratch for
                // the new module.
                title = "";
                subtitle = "";
                bodyTitle = "";
                address = "";
                phoneNumber = "";
                schedule = "";
                email = "";

                // Here ChangeLanguage runs before CheckDataContent, so placeholders written for
                // missing keys use the localized text.
                ChangeLanguage ();

                moduleId = intent.GetIntExtra("moduleId", 1);

                PopulateListRepReq ();

                if (showRequest) {
                    imgReqRep.Visibility = ViewStates.Visible;
                } else {
                    imgReqRep.Visibility = ViewStates.Gone;
                }

                foreach (JToken item in Utils.jsonObject["client_modules"])
                {
                    Console.WriteLine(item["id"]);
                    if (item["id"].ToString().Equals(moduleId.ToString()))
                    {
                        currentPageModuleJToken = item;
                        break;
                    }
                }

                // This repeats CheckDataContent's own language checks so labels are touched only
                // when content exists. Unlike OnCreate, it assigns the strings directly and does
                // not change fonts or row visibility.
                if (currentPageModuleJToken != null) {
                    if (currentPageModuleJToken ["fields_content"] != null) {
                        string selectedLanguage = "";
                        var availableLanguage = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);

                        if (Utils.selectedLanguage != "")
                            selectedLanguage = Utils.selectedLanguage;
                        else
                            selectedLanguage = availableLanguage;

                        if (availableLanguage != "" && selectedLanguage != "") {
                            CheckDataContent ();

                            txtTopBar.Text = title;
                            txtTopSubtitle.Text = subtitle;

                            lblSubtitle.Text = bodyTitle;

                            txtPhones.Text = phoneNumber;
                            txtMail.Text = email;
                            txtLocation.Text = address;
                            txtTime.Text = schedule;


                        }
                    }
                }

                // topBarShowStatus is a string resource parsed with bool.Parse. Any text other
                // than "true" or "false" throws, and the catch then skips the bottom-bar rebuild
                // below.
                if(bool.Parse(GetString(Resource.String.topBarShowStatus)))
                    layoutBlack.SetBackgroundColor(this.Resources.GetColor (Resource.Color.black));

                // The old buttons are removed before rebuilding. Without this, each new intent
                // would append a second set. The loop that follows is the same as in OnCreate, so
                // the Selected highlight moves to the new moduleId.
                if (bottomBar != null) {
                    bottomBar.RemoveAllViews ();
                }

                int bootomBtnCount = 0;
                foreach (JToken item in Utils.jsonObject["main_menu"])
                {
                    Console.WriteLine(item["id"]);
                    Console.WriteLine(item["type"]);
                    Console.WriteLine (item["name"]);

                    LinearLayout llBtnContainer = new LinearLayout (this);
                    llBtnContainer.Orientation = Orientation.Vertical;
                    LinearLayout.LayoutParams params0 = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
                    llBtnContainer.LayoutParameters = params0;
                    ImageView imgView = new ImageView(this);
                    TextView txtView = new TextView(this);
                    LinearLayout.LayoutParams params1 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
                    LinearLayout.LayoutParams params2 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2);
                    imgView.SetAdjustViewBounds (true);
                    params1.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
                    imgView.LayoutParameters = params1;
                    txtView.LayoutParameters = params2;
                    txtView.SetTextSize (Android.Util.ComplexUnitType.Px, Utils.fromDpToPx (12));
                    txtView.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
                    txtView.Gravity = GravityFlags.CenterHorizontal;

                    bootomBtnCount++;

                    llBtnContainer.SetBackgroundResource (Resource.Drawable.background_menu);

                    if (item["type"].ToString ().Equals ("home-page")) {
                        bootomBtnCount--;

                    } else if (item["type"].ToString ().Equals ("page") && bootomBtnCount <= 5) { 
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whitepage);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString ();
                            var menuid = item["id"].ToString ();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);

                            bottomBar.AddView (llBtnContainer);
                        } else {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_page);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString ();
                            var menuid = item["id"].ToString ();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);

                            bottomBar.AddView (llBtnContainer);
                        }
                    } else if (item["type"].ToString ().Equals ("contact") && bootomBtnCount <= 5)  { 
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whitecontact);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString ();
                            var menuid = item["id"].ToString ();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType, menuid);

                            bottomBar.AddView (llBtnContainer);
                        } else {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_contact);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);                        
                        }
                    } else if (item["type"].ToString().Equals("news") && bootomBtnCount <= 5) {
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whitenews);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        } else {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_news);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        }                      
                    } else if (item["type"].ToString().Equals("events") && bootomBtnCount <= 5) {
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whitecalendar);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        } else {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_calendar);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        }                      
                    } else if (item["type"].ToString().Equals("simple-catalog") && bootomBtnCount <= 5) {
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whitecatalog);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        } else {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_catalog);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        }                      
                    } else if (item["type"].ToString().Equals("photos") && bootomBtnCount <= 5) {
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whitephotos);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        } else {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_photos);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        }                      
                    } else if (item["type"].ToString().Equals("order-catalog") && bootomBtnCount <= 5) {
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whiteorder);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        } else {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_order);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        }                      
                    } else if (item["type"].ToString().Equals("request-report") && bootomBtnCount <= 5) {
                        if (item["id"].ToString().Equals(moduleId.ToString())) {
                            llBtnContainer.Selected = true;
                            imgView.SetImageResource (Resource.Drawable.ic_bar_whitereport);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.black));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(llBtnContainer);
                        } else
                        {
                            imgView.SetImageResource (Resource.Drawable.ic_bar_report);
                            txtView.Text = item["name"].ToString ();
                            txtView.SetTextColor (this.Resources.GetColor (Resource.Color.white));
                            llBtnContainer.AddView (imgView);
                            llBtnContainer.AddView (txtView);

                            var menuType = item["type"].ToString();
                            var menuid = item["id"].ToString();

                            llBtnContainer.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(llBtnContainer);                        
                        }
                    }      
                }
                System.GC.Collect ();
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Re-registers location updates, which OnPause removed. The notification-read call runs on
        /// every resume while the current Intent carries "fromNotification". OnNewIntent replaces
        /// the Intent, so a later intent without the flag stops it.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume ();

            try {
                                InitializeLocationManager();

                if (Intent.GetBooleanExtra("fromNotification", false)) {
                    Api.postReadNotification (Intent.GetStringExtra ("notificationId"));
                }
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }

        }

        /// <summary>
        /// On release, builds a new PopupWindow around the shared popupView. Its width comes from
        /// the total_menu_width dimension and its height is -1, the MatchParent value.
        /// OutsideTouchable is set twice, and the later false is the value in effect when the
        /// window is shown.
        /// </summary>
        private void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
        {
            try {
                ImageView img = (ImageView)sender;

                if (e.Event.Action == MotionEventActions.Down) {
                    img.SetColorFilter (new Android.Graphics.Color (100, 100, 100), Android.Graphics.PorterDuff.Mode.Multiply);
                }

                if (e.Event.Action == MotionEventActions.Cancel) {
                    img.ClearColorFilter ();
                }

                if (e.Event.Action == MotionEventActions.Up) {
                    img.ClearColorFilter ();

                    popupWindow = new PopupWindow (this);
                    popupWindow.Touchable = (true);
                    popupWindow.Focusable = (true);
                    popupWindow.OutsideTouchable = (true);

                    float size = Resources.GetDimension(Resource.Dimension.total_menu_width);
                    popupWindow.Width = (int)size;

                    popupWindow.Height = (-1);
                    popupWindow.OutsideTouchable = (false);

                    popupWindow.ContentView = (popupView);

                    popupWindow.SetBackgroundDrawable (new BitmapDrawable());

                    // A view can have only one parent, so popupView is detached from the window
                    // that showed it last before becoming this window's content.
                    if (popupView.Parent != null) {
                        ((ViewGroup)popupView.Parent).RemoveView (popupView);
                    }

                    // The content view is stored so the slider's slide-out animation in
                    // OnMenuSliderImgClick can run on it.
                    view = popupWindow.ContentView;

                    // The window is placed at the top-right corner of the screen; the touched
                    // image only supplies the window token.
                    popupWindow.ShowAtLocation ((View)sender, GravityFlags.Right | GravityFlags.Top, 0, 0);

                    TranslateAnimation animation = new TranslateAnimation (400, 0, 0, 0);                
                    animation.Duration = 500;                
                    animation.SetAnimationListener (this);
                }

            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Starts a confirmed call. A device without a dialer is told so, and any other failure (such as
        /// a missing call permission) is logged, since a dialog callback runs outside any caller's try.
        /// </summary>
        private void startCall(Intent callIntent)
        {
            // Runs inside the dialog button callbacks, after OnChimaTouch's own try blocks have
            // exited, so it needs its own handlers.
            try {
                StartActivity (callIntent);
            } catch (ActivityNotFoundException) {
                Toast.MakeText (this, "No Application Available", ToastLength.Short).Show ();
            } catch (Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// On release, rebuilds the phone list from the JSON rather than from the phoneNumber field
        /// and rewrites phoneNumber in "name: phone" form. With no phones it shows an alert. With
        /// one phone it asks to confirm that number. With several it first shows a list and then
        /// confirms the tapped one. Titles and messages are set only for "it" and "en".
        /// </summary>
        private void OnChimaTouch(object sender, View.TouchEventArgs e)
        {
            try {
                if (e.Event.Action == MotionEventActions.Down) {
                    imgChiama.SetBackgroundColor (this.Resources.GetColor (Resource.Color.gray_page));
                }

                if (e.Event.Action == MotionEventActions.Cancel) {
                    imgChiama.SetBackgroundResource (Resource.Drawable.background_page_module);
                }

                if (e.Event.Action == MotionEventActions.Up) 
                {
                    imgChiama.SetBackgroundResource (Resource.Drawable.background_page_module);
                    string selectedLanguage = "";
                    // The language choice is the same rule as in CheckDataContent. If the chosen
                    // language has no block, the indexing below throws and the outer catch logs
                    // it.
                    var availableLanguage = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);

                    if(Utils.selectedLanguage != "")
                        selectedLanguage = Utils.selectedLanguage;
                    else
                        selectedLanguage = availableLanguage;

                    string numberToCall = "";

                    List<ContactInfo> phoneList = new List<ContactInfo>();
                    if(currentPageModuleJToken ["fields_content"][selectedLanguage]["phones"] != null && currentPageModuleJToken ["fields_content"][selectedLanguage]["phones"].HasValues)
                    {
                        phoneNumber = "";
                        foreach (JToken item in currentPageModuleJToken ["fields_content"][selectedLanguage]["phones"])
                        {
                            if (item != null)
                            {
                                // The cast assumes each child of "phones" is a JSON property. Any
                                // other token gives null, and the following line throws.
                                JProperty jProprety = item as JProperty;
                                ContactInfo chiamaObj = new ContactInfo();

                                var phoneName = (jProprety.Value ["name"]) != null ? jProprety.Value ["name"].ToString () : "";
                                var phonePhone = (jProprety.Value ["phone"]) != null ? jProprety.Value ["phone"].ToString () : "";

                                // Entries whose name and phone are both empty are skipped. An
                                // entry with a name but no phone is kept, and calling it dials an
                                // empty number.
                                if (phoneName != "" || phonePhone != "")
                                {
                                    phoneNumber += phoneName + ": " + phonePhone + "\n";
                                    chiamaObj.Name = phoneName;
                                    chiamaObj.PhoneMail = phonePhone;
                                    phoneList.Add(chiamaObj);
                                }
                            }
                        }
                    }
                    else
                        phoneNumber = "";

                    if (phoneList == null || phoneList.Count == 0) {
                        alertDialog = new AlertDialog.Builder(this).Create();
                        if(Utils.selectedLanguage =="it")
                        {
                            alertDialog.SetTitle("Avviso!");
                            alertDialog.SetMessage("Numero di telefono non settato");
                        }
                        else if(Utils.selectedLanguage =="en")
                        {
                            alertDialog.SetTitle("Alert!");
                            alertDialog.SetMessage("Phone number is not set");
                        }
                        alertDialog.SetButton("OK", (sender1, e1) =>
                            {
                                alertDialog.Dismiss();
                            });
                        alertDialog.Show();
                    } else {
                        // This catch only covers code that runs right away. The StartActivity
                        // calls inside the dialog callbacks run later, through startCall and its own try.
                        try {
                            // With exactly one number, the confirmation names it directly and the
                            // Italian variant changes the positive button text. For languages
                            // other than "it" and "en", the dialog has only its buttons.
                            if (phoneList.Count == 1) {
                                string yesString = "Yes";
                                numberToCall = phoneList[0].PhoneMail;
                                AlertDialog.Builder myDialog = new AlertDialog.Builder(this);
                                if(Utils.selectedLanguage =="it")
                                {
                                    myDialog.SetTitle("Chiama");
                                    myDialog.SetMessage("Conferma chiamata "+numberToCall.Trim());
                                    yesString = "Sì";
                                }
                                else if(Utils.selectedLanguage =="en") {
                                    myDialog.SetTitle("Call");
                                    myDialog.SetMessage("Confirm your call "+numberToCall.Trim());
                                    yesString = "Yes";
                                }
                                myDialog.SetPositiveButton(yesString, (sender1, e1) =>
                                    {
                                        // The number is trimmed before being put into a tel: URI.
                                        // ACTION_CALL dials without user interaction, which is why
                                        // a confirmation dialog comes first.
                                        var uri = Android.Net.Uri.Parse("tel:"+numberToCall.Trim());
                                        var intent = new Intent(Intent.ActionCall);
                                        intent.SetData(uri);
                                        startCall (intent);
                                    });
                                myDialog.SetNegativeButton("No", (sender1, e1) =>
                                    {

                                    });
                                myDialog.Show();
                                
                            } else
                            {
                                // bgLayout is passed only so the inflated root gets layout
                                // parameters. attachToRoot is false, so the view goes into the
                                // dialog rather than into the page.
                                View InflatedView = ((LayoutInflater)GetSystemService(Context.LayoutInflaterService)).
                                    Inflate(Resource.Layout.ListPopupCallandMailLayout,bgLayout,false);

                                AlertDialog.Builder alert = new AlertDialog.Builder(this);                              
                                alert.SetView(InflatedView);
                                ListView modeList = InflatedView.FindViewById<ListView>(Resource.Id.listPopupCall);
                                var adapter = new ListCallAdapter(this, phoneList);
                                modeList.Adapter = adapter;
                                alert.Show();
                                // The list dialog stays open after a tap and the confirmation
                                // opens on top of it. numberToCall is a captured local, set here
                                // before the confirmation is built, so its Yes button dials the
                                // number that was tapped.
                                modeList.ItemClick += (sender3, e3) =>
                                    {
                                        numberToCall = phoneList[e3.Position].PhoneMail;
                                        AlertDialog.Builder myDialog1 = new AlertDialog.Builder(this);
                                        if(Utils.selectedLanguage =="it")
                                        {
                                            myDialog1.SetTitle("Chiama");
                                            myDialog1.SetMessage("Conferma chiamata "+numberToCall.Trim());
                                        }
                                        else if(Utils.selectedLanguage =="en") {
                                            myDialog1.SetTitle("Call");
                                            myDialog1.SetMessage("Confirm your call "+numberToCall.Trim());
                                        }
                                        myDialog1.SetPositiveButton("Yes", (sender1, e1) =>
                                            {
                                                var uri = Android.Net.Uri.Parse("tel:"+numberToCall.Trim());
                                                var intent = new Intent(Intent.ActionCall);
                                                intent.SetData(uri);
                                                startCall (intent);
                                            });
                                        myDialog1.SetNegativeButton("No", (sender1, e1) =>
                                            {

                                            });
                                        myDialog1.Show();
                                    };
                                }

                        } catch (ActivityNotFoundException) {
                            Toast.MakeText (this, "No Application Available", ToastLength.Short).Show ();
                        } catch (Exception ex) {
                            Utils.writeToDeviceLog (ex);
                        }
                    }
                }
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Stores the newest fix from whichever registered provider (GPS or network) reported last.
        /// AddressText reads _currentLocation only when navigation is tapped.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location location)
        {
            try
            {
                _currentLocation = location;
                if (_currentLocation == null)
                {
                    System.Console.WriteLine("Unable to determine your location.");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Required by ILocationListener. Provider and status changes are ignored, so updates
        /// resume or stop only through InitializeLocationManager and OnPause.
        /// </summary>
        public void OnProviderDisabled(string provider)
        {
           
        }

        public void OnProviderEnabled(string provider)
        {
           
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
           
        }

        void Animation.IAnimationListener.OnAnimationEnd(Animation animation)
        {
        }

        void Animation.IAnimationListener.OnAnimationRepeat(Animation animation)
        {
        }

        /// <summary>
        /// Starts the given animation on the popup content view stored by OnTopBarMenuBtnTouch. The
        /// other two listener callbacks do nothing.
        /// </summary>
        void Animation.IAnimationListener.OnAnimationStart(Animation animation)
        {
            view.StartAnimation (animation);
        }

        private static readonly string LogTag = "GetLocation";
        /// <summary>
        /// The last fix received, or null until the first callback. It is never cleared, so after
        /// OnPause it keeps the fix from before the pause.
        /// </summary>
        Android.Locations.Location _currentLocation;
        LocationManager _locationManager;

        string _locationProvider;
        /// <summary>
        /// Set by AddressText. An empty string means no fix or no geocoder result, which makes
        /// OnNavigTouch show its toast instead of opening directions.
        /// </summary>
        String _addressText;

        bool gpsEnabled = false;
        bool networkEnabled = false;

        /// <summary>
        /// Gets the LocationManager only once and asks each provider separately, each check in its
        /// own try, so a failure for one does not block the other. Updates are requested with a 0
        /// ms interval and 0 m distance, which asks for every fix the provider produces. A missing
        /// location permission surfaces as an exception, which is logged.
        /// </summary>
        private void InitializeLocationManager()
        {
            try
            {
                if (_locationManager == null)
                {
                    _locationManager = (LocationManager)GetSystemService(LocationService);
                }
                try
                {
                    gpsEnabled = _locationManager.IsProviderEnabled (LocationManager.GpsProvider);
                }
                catch(Exception)
                {

                }
                try
                {
                    networkEnabled = _locationManager.IsProviderEnabled (LocationManager.NetworkProvider);
                }
                catch(Exception)
                {

                }
                if (gpsEnabled)
                    _locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0f, this);
                
                if (networkEnabled)
                    _locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, 0, 0f, this);
            }
            catch(Exception ex)
            {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Reverse-geocodes the last fix, asking for up to 10 matches and using only the first.
        /// Each address line is followed by "," and a newline; for example, lines A and B give
        /// "A,\nB,\n". A match with no lines has MaxAddressLineIndex -1 and gives an empty string.
        /// </summary>
        async void AddressText()
        {
            if (_currentLocation == null)
            {
                _addressText = "";                
                return;
            }
            var address = new Geocoder(this).GetFromLocation(_currentLocation.Latitude,_currentLocation.Longitude,10).FirstOrDefault();
            if (address != null)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i <= address.MaxAddressLineIndex; i++)
                    sb.Append(address.GetAddressLine(i)).AppendLine(",");
                _addressText = sb.ToString();
            }
            else
                _addressText = "";
        }
        /// <summary>
        /// On release, refreshes _addressText from the latest fix and, when it is non-empty, opens
        /// a maps directions URI with the current address as the start and the contact's address
        /// field as the destination. Otherwise it shows a toast in Italian or English. Other
        /// languages get no feedback.
        /// </summary>
        private void OnNavigTouch(object sender, View.TouchEventArgs e)
        {
            try {
                if (e.Event.Action == MotionEventActions.Down) {
                    imgNavig.SetBackgroundColor (this.Resources.GetColor (Resource.Color.gray_page));
                }

                if (e.Event.Action == MotionEventActions.Cancel) {
                    imgNavig.SetBackgroundResource (Resource.Drawable.background_page_module);
                }

                if (e.Event.Action == MotionEventActions.Up) 
                {
                    imgNavig.SetBackgroundResource (Resource.Drawable.background_page_module);

					AddressText ();
					if (!string.IsNullOrEmpty (_addressText)) {
						var uri = Android.Net.Uri.Parse(string.Format("http://maps.google.com/maps?saddr={0},&daddr={1}", _addressText, address));
						var intent = new Intent(Intent.ActionView, uri);
						StartActivity(intent);
					}
					else if (Utils.selectedLanguage == "en")
						Toast.MakeText (this, "Can't determine the current address.", ToastLength.Long).Show ();
					else if (Utils.selectedLanguage == "it")
						Toast.MakeText (this, "Non si puo determinare l'indirizzo", ToastLength.Long).Show ();
                }
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }         
        }

        /// <summary>
        /// Passes the contact's address text (which may be the placeholder) to ContactMapActivity
        /// under the "address" extra, and that activity resolves it.
        /// </summary>
        private void OnMapTouch(object sender, View.TouchEventArgs e)
        {
            try {
                if (e.Event.Action == MotionEventActions.Down) {
                    imgMap.SetBackgroundColor (this.Resources.GetColor (Resource.Color.gray_page));
                }

                if (e.Event.Action == MotionEventActions.Cancel) {
                    imgMap.SetBackgroundResource (Resource.Drawable.background_page_module);
                }

                if (e.Event.Action == MotionEventActions.Up) 
                {
                    imgMap.SetBackgroundResource (Resource.Drawable.background_page_module);

                    Intent contactMapAct = new Intent (this, typeof(ContactMapActivity));
                    contactMapAct.SetFlags (ActivityFlags.ReorderToFront);
                    contactMapAct.PutExtra ("address", address);
                    this.StartActivity (contactMapAct);
                }
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Collects phones the same way as OnChimaTouch. With one number, it opens the messaging
        /// app at once with an sms: URI. With several, it shows the same list dialog, and the
        /// tapped entry opens messaging without any confirmation.
        /// </summary>
        private void OnSmsTouch(object sender, View.TouchEventArgs e) 
        {
            try {
                if (e.Event.Action == MotionEventActions.Down) {
                    imgSms.SetBackgroundColor (this.Resources.GetColor (Resource.Color.gray_page));
                }

                if (e.Event.Action == MotionEventActions.Cancel) {
                    imgSms.SetBackgroundResource (Resource.Drawable.background_page_module);
                }

                if (e.Event.Action == MotionEventActions.Up) 
                {
                    imgSms.SetBackgroundResource (Resource.Drawable.background_page_module);

                    string selectedLanguage = "";

                    var availableLanguage = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);

                    if(Utils.selectedLanguage != "")
                        selectedLanguage = Utils.selectedLanguage;
                    else
                        selectedLanguage = availableLanguage;

                   string numberToCall = "";

                   List<ContactInfo> phoneList = new List<ContactInfo>();
                   if(currentPageModuleJToken ["fields_content"][selectedLanguage]["phones"] != null && currentPageModuleJToken ["fields_content"][selectedLanguage]["phones"].HasValues)
                    {
                        phoneNumber = "";
                        foreach (JToken item in currentPageModuleJToken ["fields_content"][selectedLanguage]["phones"])
                        {
                            if (item != null)
                            {
                                JProperty jProprety = item as JProperty;
                                ContactInfo chiamaObj = new ContactInfo();

                                var phoneName = (jProprety.Value ["name"]) != null ? jProprety.Value ["name"].ToString () : "";
                                var phonePhone = (jProprety.Value ["phone"]) != null ? jProprety.Value ["phone"].ToString () : "";

                                if (phoneName != "" || phonePhone != "")
                                {
                                    phoneNumber += phoneName + ": " + phonePhone + "\n";
                                    chiamaObj.Name = phoneName;
                                    chiamaObj.PhoneMail = phonePhone;
                                    phoneList.Add(chiamaObj);
                                }
                            }
                        }
                    }
                    else
                        phoneNumber = messageNoData;

                    if (phoneList == null || phoneList.Count == 0) {
                        alertDialog = new AlertDialog.Builder(this).Create();
                        if(Utils.selectedLanguage =="it")
                        {
                            alertDialog.SetTitle("Avviso!");
                            alertDialog.SetMessage("Numero di telefono non settato");
                        }
                        else if(Utils.selectedLanguage =="en")
                        {
                            alertDialog.SetTitle("Alert!");
                            alertDialog.SetMessage("Phone number is not set");
                        }
                        alertDialog.SetButton("OK", (sender1, e1) =>
                            {
                                alertDialog.Dismiss();
                            });
                        alertDialog.Show();
                    } else {
                        try {
                        if(phoneList.Count ==1)
                        {
                           numberToCall = phoneList[0].PhoneMail;
                       
                        Intent smsIntent = new Intent (Intent.ActionSendto);
                        smsIntent.AddCategory (Intent.CategoryDefault);
                        smsIntent.SetType ("vnd.android-dir/mms-sms");
                        smsIntent.SetData (Android.Net.Uri.Parse ("sms:" + numberToCall.Trim()));
                        StartActivity (smsIntent); 
                        }
                        else
                        {
                                View InflatedViewForSMS = ((LayoutInflater)GetSystemService(Context.LayoutInflaterService)).
                                    Inflate(Resource.Layout.ListPopupCallandMailLayout,bgLayout,false);

                                AlertDialog.Builder alert = new AlertDialog.Builder(this);                              
                                alert.SetView(InflatedViewForSMS);
                                ListView modeList = InflatedViewForSMS.FindViewById<ListView>(Resource.Id.listPopupCall);

                                var adapter = new ListCallAdapter(this, phoneList);
                                modeList.Adapter = adapter;
                                alert.Show();
                                // This lambda runs later on a list tap, outside the try that
                                // surrounds it, so it catches a missing messaging app itself.
                                modeList.ItemClick += (sender3, e3) =>
                                    {
                                        numberToCall = phoneList[e3.Position].PhoneMail;

                                        Intent smsIntent = new Intent (Intent.ActionSendto);
                                        smsIntent.AddCategory (Intent.CategoryDefault);
                                        smsIntent.SetType ("vnd.android-dir/mms-sms");
                                        smsIntent.SetData (Android.Net.Uri.Parse ("sms:" + numberToCall.Trim()));
                                        try {
                                            StartActivity (smsIntent);
                                        } catch (ActivityNotFoundException) {
                                            Toast.MakeText (this, "No Application Available", ToastLength.Short).Show ();
                                        }
                                    };
                        }
                        } catch (ActivityNotFoundException) {
                            Toast.MakeText (this, "No Application Available", ToastLength.Short).Show ();
                        } catch(Exception ex) {
                            Utils.writeToDeviceLog (ex);
                        }
                    }
                }
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Collects emails as OnChimaTouch collects phones. emailToSendTo is taken from the first
        /// child's email whether or not that entry is kept. With one kept entry, a send chooser
        /// opens for emailToSendTo; with several, the tapped entry's address is used.
        /// </summary>
        private void OnViaEmailTouch(object sender, View.TouchEventArgs e)
        {
            try {
                if (e.Event.Action == MotionEventActions.Down) {
                    imgViaEmail.SetBackgroundColor (this.Resources.GetColor (Resource.Color.gray_page));
                }

                if (e.Event.Action == MotionEventActions.Cancel) {
                    imgViaEmail.SetBackgroundResource (Resource.Drawable.background_page_module);
                }

                if (e.Event.Action == MotionEventActions.Up) 
                {
                    imgViaEmail.SetBackgroundResource (Resource.Drawable.background_page_module);

                    string emailToSendTo = "";
                    string selectedLanguage = "";
                    List<ContactInfo> emailList = new List<ContactInfo>();
                    var availableLanguage = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);

                    if(Utils.selectedLanguage != "")
                        selectedLanguage = Utils.selectedLanguage;
                    else
                        selectedLanguage = availableLanguage;

                    if(currentPageModuleJToken ["fields_content"][selectedLanguage]["emails"] != null && currentPageModuleJToken ["fields_content"][selectedLanguage]["emails"].HasValues)
                    {
                        bool setEmail = true;
                        email = "";
                        foreach (JToken item in currentPageModuleJToken ["fields_content"][selectedLanguage]["emails"])
                        {
                            if (item != null)
                            {
                                JProperty jProprety = item as JProperty;
                                ContactInfo chiamaObj = new ContactInfo();

                                var emailName = (jProprety.Value ["name"]) != null ? jProprety.Value ["name"].ToString () : "";
                                var emailMail = (jProprety.Value ["email"]) != null ? jProprety.Value ["email"].ToString () : "";

                                // setEmail makes only the first child of "emails" supply
                                // emailToSendTo, even when that child's email is empty.
                                if (setEmail) {
                                    emailToSendTo = emailMail;
                                    setEmail = false;
                                }

                                if (emailName != "" || emailMail != "")
                                {
                                    email += emailName + ": " + emailMail + "\n";
                                    chiamaObj.Name = emailName;
                                    chiamaObj.PhoneMail = emailMail;
                                    emailList.Add(chiamaObj);
                                }
                            }
                        }
                    }
                    else
                        email = "";

                    if (emailList == null || emailList.Count == 0) {
                        alertDialog = new AlertDialog.Builder(this).Create();
                        if(Utils.selectedLanguage =="it")
                        {
                            alertDialog.SetTitle("Avviso!");
                            alertDialog.SetMessage("Email non settato");
                        }
                        else if(Utils.selectedLanguage =="en")
                        {
                            alertDialog.SetTitle("Alert!");
                            alertDialog.SetMessage("Email is not set");
                        }
                        alertDialog.SetButton("OK", (sender1, e1) =>
                            {
                                alertDialog.Dismiss();
                            });
                        alertDialog.Show();
                    } else {
                        try {
                            if (emailList.Count == 1) {
                                var emailIntent = new Intent (Intent.ActionSend);
                                emailIntent.SetType ("plain/text");
                                emailIntent.PutExtra (Android.Content.Intent.ExtraEmail, new string[]{ emailToSendTo });
                                // A chooser is shown so the user picks the mail app. The address
                                // goes in ExtraEmail as a one-element array, the form that extra
                                // takes.
                                StartActivity (Intent.CreateChooser (emailIntent, "Select email client:"));

                            } else
                            {
                                View InflatedViewEmail = ((LayoutInflater)GetSystemService(Context.LayoutInflaterService)).
                                    Inflate(Resource.Layout.ListPopupCallandMailLayout,bgLayout,false);                                

                                AlertDialog.Builder alert = new AlertDialog.Builder(this);                              
                                alert.SetView(InflatedViewEmail);
                                ListView modeList = InflatedViewEmail.FindViewById<ListView>(Resource.Id.listPopupCall);

                                var adapter = new ListCallAdapter(this, emailList);
                                modeList.Adapter = adapter;
                                alert.Show();
                                modeList.ItemClick += (sender3, e3) =>
                                    {
                                        emailToSendTo = emailList[e3.Position].PhoneMail;

                                        var emailIntent = new Intent (Intent.ActionSend);
                                        emailIntent.SetType ("plain/text");
                                        emailIntent.PutExtra (Android.Content.Intent.ExtraEmail, new string[]{ emailToSendTo });
                                        StartActivity (Intent.CreateChooser (emailIntent, "Select email client:"));
                                    };
                                }
                        } catch (ActivityNotFoundException) {
                            Toast.MakeText (this, "No Application Available", ToastLength.Short).Show ();
                        } catch(Exception ex) {
                            Utils.writeToDeviceLog (ex);
                        }
                    }
                }
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }         
        }

        /// <summary>
        /// On release, builds a device contact from the module. All phones and emails are collected
        /// (empty ones as empty strings) along with the address, and the display name is the
        /// application name, with " - " and the module name added when Utils.ContactModule() is
        /// true. If a contact already has that exact display name, the user may replace it;
        /// otherwise the contact is added right away.
        /// </summary>
        private void OnAgiungiTouch(object sender, View.TouchEventArgs e)
        {
            try { 
                if (e.Event.Action == MotionEventActions.Down) {
                    imgAgiungi.SetBackgroundColor (this.Resources.GetColor (Resource.Color.gray_page));
                }

                if (e.Event.Action == MotionEventActions.Cancel) {
                    imgAgiungi.SetBackgroundResource (Resource.Drawable.background_page_module);
                }

                if (e.Event.Action == MotionEventActions.Up) 
                {
                    imgAgiungi.SetBackgroundResource (Resource.Drawable.background_page_module);

                    List<string> tel = new List<string> ();
                    string selectedLanguage = "";
                    var availableLanguage = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);

                    if(Utils.selectedLanguage != "")
                        selectedLanguage = Utils.selectedLanguage;
                    else
                        selectedLanguage = availableLanguage;

                    // Each part (phones, emails, address) has its own try, so a malformed block
                    // only leaves that part empty instead of cancelling the whole action.
                    try {
                        if (currentPageModuleJToken ["fields_content"][selectedLanguage]["phones"] != null && currentPageModuleJToken ["fields_content"][selectedLanguage]["phones"].HasValues) {
                            foreach (JToken item in currentPageModuleJToken ["fields_content"][selectedLanguage]["phones"]) {
                                if (item != null) {
                                    JProperty jProprety = item as JProperty;
                                    var phonePhone = (jProprety.Value ["phone"]) != null ? jProprety.Value ["phone"].ToString () : "";
                                    tel.Add (phonePhone);                                
                                }
                            }
                        }
                    }
                    catch(Exception ex) {
                        Utils.writeToDeviceLog (ex);
                    }

                    // This local list hides the email field, and the local address below hides the
                    // address field, so inside this method both names refer to values read here.
                    List<string> email = new List<string> ();
                    try{
                        if(currentPageModuleJToken ["fields_content"][selectedLanguage]["emails"] != null && 
                            currentPageModuleJToken ["fields_content"][selectedLanguage]["emails"].HasValues) {
                            foreach (JToken item in currentPageModuleJToken ["fields_content"][selectedLanguage]["emails"])
                            {
                                if (item != null)
                                {
                                    JProperty jProprety = item as JProperty;
                                    var emailMail = (jProprety.Value ["email"]) != null ? jProprety.Value ["email"].ToString () : "";
                                    email.Add (emailMail);                                
                                }
                            }
                        }
                    }
                    catch(Exception ex) {
                        Utils.writeToDeviceLog (ex);
                    }

                    string appName = Utils.getApplicationName();
                    if (Utils.ContactModule ())
                        appName += " - " + Utils.ModuleName (moduleId.ToString ());

                    string address = "";
                    try {
                        if(currentPageModuleJToken ["fields_content"][selectedLanguage]["address"] != null)
                            address = currentPageModuleJToken ["fields_content"][selectedLanguage]["address"]["address"].ToString();
                    }
                    catch(Exception ex) {
                        Utils.writeToDeviceLog (ex);
                    }

                    // Proceeds when any part has content. An entry with an empty phone still
                    // counts, because empty strings are added to the lists.
                    if (tel.Count > 0 || email.Count > 0 || !string.IsNullOrEmpty(address)) {

                        Android.Net.Uri mContactUri = ContactsContract.Contacts.ContentUri;
                        string [] value = { Android.Provider.ContactsContract.Contacts.InterfaceConsts.DisplayName };                    

                        // Reads every display name in the device contacts and compares each with
                        // appName exactly, case included. The first equal name marks a duplicate.
                        var cursor = ManagedQuery (mContactUri, value, null, null, null);
                        List<string> displayname = new List<string> ();

                        if (cursor.MoveToFirst ()) {
                            do {
                                displayname.Add (cursor.GetString (cursor.GetColumnIndex (value [0])));
                            } while (cursor.MoveToNext ());

                        }

                        bool duplicateName = false;
                        foreach (var item in displayname) {
                            if (item.ToString () == appName) {
                                duplicateName = true;
                                break;
                            }

                        }

                        if (!duplicateName) {
                            AddContact (appName, tel, email, address);

                            try {
                                if (Utils.selectedLanguage == "it") {
                                    Toast.MakeText (this, "Contatto aggiunto", ToastLength.Long).Show ();
                                } else if (Utils.selectedLanguage == "en") {
                                    Toast.MakeText (this, "Contact added", ToastLength.Long).Show ();
                                }
                                // Blocks the UI thread for one second after the toast has been
                                // queued.
                                System.Threading.Thread.Sleep (1000);
                            } catch(Exception ex) {
                                Utils.writeToDeviceLog (ex);
                            }

                        } else {
                            AlertDialog alertDialog = new AlertDialog.Builder (this).Create ();
                            if (Utils.selectedLanguage == "it") {
                                alertDialog.SetTitle ("Attenzione!");
                                alertDialog.SetMessage ("'" + appName + "' esiste gia' nella Rubrica telefonica.\n " +
                                "Vuole aggiornare il contatto esistente?");
                                messageCancel = "Esci";

                            } else if (Utils.selectedLanguage == "en") {
                                alertDialog.SetTitle ("Warning!");
                                alertDialog.SetMessage ("'" + appName + "' exists in your Contacts list. \n " +
                                "Do you want to update existing contact?");
                                messageCancel = "Cancel";
                            }

                            alertDialog.SetButton ("OK", (sender1, e1) => {
                                try {
                                    alertDialog.Dismiss ();

                                    // Replacing first deletes every raw contact whose display name
                                    // equals appName, in its own batch and try, so a failed delete
                                    // is logged and the new contact is still added.
                                    string where = ContactsContract.Contacts.InterfaceConsts.DisplayName + " = ? ";
                                    string [] whereParams = new [] { appName };

                                    List<Android.Content.ContentProviderOperation> list = new List<Android.Content.ContentProviderOperation> ();

                                    list.Add (ContentProviderOperation.NewDelete (ContactsContract.RawContacts.ContentUri).WithSelection (where, whereParams).Build ());

                                    try {                                    
                                        ContentResolver.ApplyBatch ("com.android.contacts", list);
                                    } catch(Exception ex) {
                                        Utils.writeToDeviceLog (ex);
                                    }

                                    AddContact (appName, tel, email, address);

                                    if (Utils.selectedLanguage == "it") {
                                        Toast.MakeText (this, "Contatto aggiornamento", ToastLength.Long).Show ();
                                    } else if (Utils.selectedLanguage == "en") {
                                        Toast.MakeText (this, "Contact update", ToastLength.Long).Show ();
                                    }

                                } catch(Exception ex) {
                                    Utils.writeToDeviceLog (ex);
                                }
                            });
                            alertDialog.SetButton2 (messageCancel, (sender1, e1) => {
                                alertDialog.Dismiss ();
                            });
                            alertDialog.Show ();
                        }
                    } else {
                        AlertDialog alertDialog = new AlertDialog.Builder (this).Create ();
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
            } catch(Exception ex) {

                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Adds one contact in a single ApplyBatch. The first operation inserts a raw contact with
        /// no account, and every later row takes its RawContactId from result 0 through
        /// WithValueBackReference, so operation 0 must stay first. For example, 2 phones and 1
        /// email give 7 operations: raw contact, name, 2 phones, 1 email, address and photo.
        /// </summary>
        void AddContact(string appName, List<string> tel, List<string> email, string address) {
            try {
                List<Android.Content.ContentProviderOperation> list = new List<Android.Content.ContentProviderOperation> ();

                list.Add (
                    ContentProviderOperation
                    .NewInsert (ContactsContract.RawContacts.ContentUri)
                    .WithValue (ContactsContract.RawContacts.InterfaceConsts.AccountType, null)
                    .WithValue (ContactsContract.RawContacts.InterfaceConsts.AccountName, null)
                    .Build ()
                );
                // The name goes into both DisplayName and FamilyName, with an empty GivenName.
                list.Add (
                    ContentProviderOperation
                    .NewInsert (ContactsContract.Data.ContentUri)
                    .WithValueBackReference (ContactsContract.Data.InterfaceConsts.RawContactId, 0)
                    .WithValue (ContactsContract.Data.InterfaceConsts.Mimetype, ContactsContract.CommonDataKinds.StructuredName.ContentItemType)
                    .WithValue (ContactsContract.CommonDataKinds.StructuredName.DisplayName, appName)
                    .WithValue (ContactsContract.CommonDataKinds.StructuredName.FamilyName, appName)
                    .WithValue (ContactsContract.CommonDataKinds.StructuredName.GivenName, "")
                    .Build ()
                );
                for (int i = 0; i < tel.Count; i++) {
                    list.Add (
                        ContentProviderOperation
                        .NewInsert (ContactsContract.Data.ContentUri)
                        .WithValueBackReference (ContactsContract.Data.InterfaceConsts.RawContactId, 0)
                        .WithValue (ContactsContract.Data.InterfaceConsts.Mimetype, ContactsContract.CommonDataKinds.Phone.ContentItemType)
                        .WithValue (ContactsContract.CommonDataKinds.Phone.Number, tel[i])
                        .WithValue (Android.Provider.ContactsContract.CommonDataKinds.Phone.InterfaceConsts.Type, (int)ContactsContract.CommonDataKinds.PhoneDataKind.CompanyMain)
                        .Build ()
                    );

                }
                for (int j = 0; j < email.Count; j++) {
                    list.Add (
                        ContentProviderOperation
                        .NewInsert (ContactsContract.Data.ContentUri)
                        .WithValueBackReference (ContactsContract.Data.InterfaceConsts.RawContactId, 0)
                        .WithValue (ContactsContract.Data.InterfaceConsts.Mimetype, ContactsContract.CommonDataKinds.Email.ContentItemType)
                        .WithValue (ContactsContract.CommonDataKinds.Email.Address, email[j])
                        .WithValue (ContactsContract.CommonDataKinds.Email.InterfaceConsts.Type, (int)ContactsContract.CommonDataKinds.PhoneDataKind.Callback)
                        .Build ());

                }
                // The postal row is inserted even when the address is empty.
                list.Add (ContentProviderOperation
                    .NewInsert (ContactsContract.Data.ContentUri)
                    .WithValueBackReference (ContactsContract.Data.InterfaceConsts.RawContactId, 0)
                    .WithValue (ContactsContract.Data.InterfaceConsts.Mimetype, ContactsContract.CommonDataKinds.StructuredPostal.ContentItemType)
                    .WithValue (ContactsContract.CommonDataKinds.StructuredPostal.FormattedAddress, address)
                    .Build ());
                // The launcher icon becomes the contact photo, encoded as PNG; PNG is lossless, so
                // the quality value 100 has no effect.
                Bitmap bm = Android.Graphics.BitmapFactory.DecodeResource (this.Resources, Resource.Drawable.ic_launcher);
                MemoryStream stream = new MemoryStream ();

                bm.Compress (Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
                byte[] bitMapData = stream.ToArray ();
                list.Add (ContentProviderOperation
                    .NewInsert (ContactsContract.Data.ContentUri)
                    .WithValueBackReference (ContactsContract.Data.InterfaceConsts.RawContactId, 0)
                    .WithValue (ContactsContract.Data.InterfaceConsts.Mimetype, ContactsContract.CommonDataKinds.Photo.ContentItemType)
                    .WithValue (ContactsContract.CommonDataKinds.Photo.PhotoBytes, bitMapData)
                    .Build ());
                this.ContentResolver.ApplyBatch ("com.android.contacts", list);
                
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Stops location updates while the activity is not in the foreground. OnResume registers
        /// them again.
        /// </summary>
        protected override void OnPause()
        {
            try {
                base.OnPause ();            

                if (_locationManager != null)
                {
                    _locationManager.RemoveUpdates(this);
                }
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }           
        }

        protected override void OnStop()
        {
            try {
                base.OnStop ();
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Releases the view tree's drawables and child peers before forcing a collection. The work
        /// runs after base.OnDestroy, inside its own try.
        /// </summary>
        protected override void OnDestroy ()
        {
            base.OnDestroy ();

            try {

                if (bgLayout != null)
                    unbindDrawables (bgLayout);

                System.GC.Collect ();
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Walks the view tree depth-first. Each background's callback is cleared, and each child
        /// is recursed into and then has its managed peer disposed. Children are removed only after
        /// the loop, so indices stay valid while iterating.
        /// </summary>
        private void unbindDrawables(View rootView)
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
                        //AdapterViews, ListViews and potentially other ViewGroups don't support the removeAllViews operation
                    }
                }
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Dismisses the popup first, then acts on the chosen entry by Type: settings, content
        /// (check modules, then show the PIN dialog), invite, or a module type that opens that
        /// module's activity. The position indexes itemsTop for the fixed types and the adapter for
        /// module entries, so both must hold the same items.
        /// </summary>
        private void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try {
                popupWindow.Dismiss ();

                if (itemsTop [e.Position].Type.ToLower ().Equals ("settings")) {
                    Intent settings = new Intent (this, typeof(LanguageSetupActivity));
                    settings.SetFlags (ActivityFlags.ReorderToFront);
                    this.StartActivity (settings);
                } else if (itemsTop [e.Position].Type.ToLower ().Equals ("content")) {
                    string strErrorMessage = string.Empty;
                    if (Api.CheckModules4Loader (this, out strErrorMessage)) {
                        ShowPinPopUp ();
                    } else {
                        Utils.displayMessage ("Error", strErrorMessage, this);
                    }
                } else if (itemsTop [e.Position].Type.ToLower ().Equals ("invite")) {
                    string alertDialogMessage = "";
                    if (Utils.selectedLanguage == "it") {
                        alertDialogMessage = "Attendere";
                    } else if (Utils.selectedLanguage == "en") {
                        alertDialogMessage = "Wait";
                    }
                    ProgressDialog progressDialog = ProgressDialog.Show (this, "", alertDialogMessage, false);
                    // The invite work runs on a pool thread after a one-second pause, with
                    // InviteFriendAlert called from that thread. Only the progress dialog's
                    // dismissal is posted back to the UI thread.
                    ThreadPool.QueueUserWorkItem (o => {
                        Thread.Sleep (1000);
                        new InviteFriend ().InviteFriendAlert (this);
                        RunOnUiThread (() => {
                            progressDialog.Dismiss ();
                        });
                    });
                } else {
                    // This local hides the field moduleId. If the entry's Id does not parse,
                    // TryParse sets it to 0, not 1.
                    int moduleId = 1;
                    TopMenuListInfo topListInfo = ((TopMenuListAdapter) ((ListView)
                        sender).Adapter) [e.Position];
                    string menuType = topListInfo.Type;
                    int.TryParse (topListInfo.Id.ToString (), out moduleId);

                    switch (menuType) {
                        case "contact":
                            Intent contactAct = new Intent (this, typeof(ContactModuleActivity));
                            contactAct.SetFlags (ActivityFlags.ReorderToFront);
                            contactAct.PutExtra ("moduleId", moduleId);
                            this.StartActivity (contactAct);
                            break;
                        case "page":
                            Intent pageAct = new Intent (this, typeof(PageModuleActivity));
                            pageAct.SetFlags (ActivityFlags.ReorderToFront);
                            pageAct.PutExtra ("moduleId", moduleId);
                            this.StartActivity (pageAct);
                            break;
                        case "simple-catalog":
                            Intent catalogAct = new Intent (this, typeof(CatalogCategoryListActivity));
                            catalogAct.SetFlags (ActivityFlags.ReorderToFront);
                            catalogAct.PutExtra ("moduleId", moduleId);
                            this.StartActivity (catalogAct);
                            break;
                        case "order-catalog":
                            Intent orderAct;
                            if (Utils.getNumberofOrders ()) {
                                orderAct = new Intent (this, typeof(MyBasketHistoryActivity));
                            } else {
                                orderAct = new Intent (this, typeof(OrderCatalogModuleActivity));
                            }
                            orderAct.SetFlags (ActivityFlags.ReorderToFront);
                            orderAct.PutExtra ("moduleId", moduleId);
                            this.StartActivity (orderAct);
                            break;
                        case "news":
                            Intent newsAct = new Intent (this, typeof(NewsModuleActivity));
                            newsAct.SetFlags (ActivityFlags.ReorderToFront);
                            newsAct.PutExtra ("moduleId", moduleId);
                            this.StartActivity (newsAct);
                            break;
                        case "events":
                            Intent eventsAct = new Intent (this, typeof(EventsModuleActivity));
                            eventsAct.SetFlags (ActivityFlags.ReorderToFront);
                            eventsAct.PutExtra ("moduleId", moduleId);
                            this.StartActivity (eventsAct);
                            break;
                        case "photos":
                            Intent galeryAct = new Intent (this, typeof(PhotoGaleryModuleActivity));
                            galeryAct.SetFlags (ActivityFlags.ReorderToFront);
                            galeryAct.PutExtra ("moduleId", moduleId);
                            this.StartActivity (galeryAct);
                            break;
                        // The request screen opens only when the selected language is "it" and
                        // Utils.downloadRR is true. In every other case a try-later toast appears,
                        // in Italian for "it" and in English otherwise.
                        case "request-report":
                            if (Utils.selectedLanguage == "it") {
                                if (Utils.downloadRR) {
                                    Intent requestAct = new Intent (this, typeof(RequestModuleActivity));
                                    requestAct.SetFlags (ActivityFlags.ReorderToFront);
                                    requestAct.PutExtra ("moduleId", moduleId);
                                    this.StartActivity (requestAct);
                                } else {
                                    if (Utils.selectedLanguage == "it") {
                                        Toast.MakeText (this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show ();
                                    } else {
                                        Toast.MakeText (this, "Please try again later!", ToastLength.Long).Show ();
                                    }
                                }
                            } else {
                                if (Utils.selectedLanguage == "it") {
                                    Toast.MakeText (this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show ();
                                } else {
                                    Toast.MakeText (this, "Please try again later!", ToastLength.Long).Show ();
                                }
                            }

                            break;
                        case "home-page":
                            Intent homeAct = new Intent (this, typeof(HomePageModuelActivity));
                            homeAct.SetFlags (ActivityFlags.ReorderToFront);
                            homeAct.PutExtra ("moduleId", moduleId);
                            this.StartActivity (homeAct);
                            break;
                    }
                }
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Opens the module behind a bottom-bar button, using the type and id captured when the
        /// button was built. A non-numeric id throws in Convert.ToInt32 and nothing opens. Picking
        /// a contact module starts this same activity class with ReorderToFront, so an existing
        /// instance receives it in OnNewIntent.
        /// </summary>
        private void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
        {
            try {
                int moduleId = Convert.ToInt32(id);
                switch (type) {
                    case "contact":
                        Intent contactAct = new Intent (this, typeof(ContactModuleActivity));
                        contactAct.SetFlags (ActivityFlags.ReorderToFront);
                        contactAct.PutExtra ("moduleId", moduleId);
                        this.StartActivity (contactAct);
                        break;
                    case "page":
                        Intent pageAct = new Intent (this, typeof(PageModuleActivity));
                        pageAct.SetFlags (ActivityFlags.ReorderToFront);
                        pageAct.PutExtra ("moduleId", moduleId);
                        this.StartActivity (pageAct);
                        break;
                    case "news":
                        Intent newsAct = new Intent (this, typeof(NewsModuleActivity));
                        newsAct.SetFlags (ActivityFlags.ReorderToFront);
                        newsAct.PutExtra ("moduleId", moduleId);
                        this.StartActivity (newsAct);
                        break;
                    case "simple-catalog":
                        Intent catalogAct = new Intent (this, typeof(CatalogCategoryListActivity));
                        catalogAct.SetFlags (ActivityFlags.ReorderToFront);
                        catalogAct.PutExtra ("moduleId", moduleId);
                        this.StartActivity (catalogAct);
                        break;
                    case "events":
                        Intent eventsAct = new Intent (this, typeof(EventsModuleActivity));
                        eventsAct.SetFlags (ActivityFlags.ReorderToFront);
                        eventsAct.PutExtra ("moduleId", moduleId);
                        this.StartActivity (eventsAct);
                        break;
                    case "photos":
                        Intent galeryAct = new Intent (this, typeof(PhotoGaleryModuleActivity));
                        galeryAct.SetFlags (ActivityFlags.ReorderToFront);
                        galeryAct.PutExtra ("moduleId", moduleId);
                        this.StartActivity (galeryAct);
                        break;
                    // Unlike the popup menu, this path needs only Utils.downloadRR, whatever the
                    // language.
                    case "request-report":
                        if (Utils.downloadRR) {
                            Intent requestAct = new Intent (this, typeof(RequestModuleActivity));
                            requestAct.SetFlags (ActivityFlags.ReorderToFront);
                            requestAct.PutExtra ("moduleId", moduleId);
                            this.StartActivity (requestAct);
                        } else {
                            if (Utils.selectedLanguage == "it") {
                                Toast.MakeText (this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show ();
                            } else {
                                Toast.MakeText (this, "Please try again later!", ToastLength.Long).Show ();
                            }
                        }
                        break;
                    case "order-catalog":
                        Intent orderAct;
                        if (Utils.getNumberofOrders ()) {
                            orderAct = new Intent (this, typeof(MyBasketHistoryActivity));
                        } else {
                            orderAct = new Intent (this, typeof(OrderCatalogModuleActivity));
                        }
                        orderAct.SetFlags (ActivityFlags.ReorderToFront);
                        orderAct.PutExtra ("moduleId", moduleId);
                        this.StartActivity (orderAct);
                        break;
                }
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Slides the popup content 400 px to the right over 500 ms, then dismisses the window.
        /// Both the AnimationEnd handler and a separate thread that waits the same 500 ms call
        /// Dismiss, so Dismiss may run twice.
        /// </summary>
        private void OnMenuSliderImgClick(object sender, EventArgs e)
        {
            Thread timeoutThread = new Thread(new ThreadStart(this.TimeoutBeforeFinish));
            TranslateAnimation animation = new TranslateAnimation (0, 400, 0, 0);                
            animation.Duration = 500;                
            view.StartAnimation (animation);
            animation.AnimationEnd += OnAniamtionEnd;
            timeoutThread.Start();
        }

        private void OnAniamtionEnd(object sender, Animation.AnimationEndEventArgs e)
        {
            popupWindow.Dismiss ();
        }

        /// <summary>
        /// Runs on its own thread and only sleeps. The Dismiss itself is posted to the UI thread,
        /// since the popup must be touched there.
        /// </summary>
        private void TimeoutBeforeFinish()
        {
            try {
                Thread.Sleep(500);
                RunOnUiThread(() => {
                    popupWindow.Dismiss();
                    Console.WriteLine("DISMIS");
                });
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Builds the sales-agent dialog. The user enters a PIN and a client name, or picks or
        /// long-press-deletes a saved client. Select needs a non-empty name, an internet connection
        /// and a PIN that Utils.checkPin accepts and that has exactly 4 characters. It then saves
        /// the client list and opens ContentLoaderActivity with the name and its index.
        /// </summary>
        void ShowPinPopUp()
        {
            try {
                View InflatedViewPin = ((LayoutInflater)GetSystemService(Context.LayoutInflaterService)).
                    Inflate(Resource.Layout.Popup_select_client_layout,null,false);

                TextView Ttictle = InflatedViewPin.FindViewById<TextView>(Resource.Id.select_client_pin_descriptionTV);
                TextView Tlist = InflatedViewPin.FindViewById<TextView>(Resource.Id.select_client_pin_list_descriptionTV);
                TextView Tclient = InflatedViewPin.FindViewById<TextView>(Resource.Id.select_client_pin_Client_DescriptionTV);
                pin = InflatedViewPin.FindViewById<EditText> (Resource.Id.select_client_pin_pinET);
                nameClient = InflatedViewPin.FindViewById<EditText> (Resource.Id.select_client_pin_nameTV);
                Button clientSl = InflatedViewPin.FindViewById<Button> (Resource.Id.popup_select_client_pin_sl);
                Button clientCn = InflatedViewPin.FindViewById<Button> (Resource.Id.popup_select_client_pin_cn);
                ListView listClients = InflatedViewPin.FindViewById<ListView> (Resource.Id.select_client_pin_listView);

                pin.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
                nameClient.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
                clientSl.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
                clientCn.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
                Ttictle.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
                Tlist.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
                Tclient.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);

                string btnCancel = "";
                string messagedelete = "";
                string messagePIN = "";
                string messageClient = "";
                string messageWrongPIN = "";
                string messageInternet = "";
                if (Utils.selectedLanguage == "it") {
                    Ttictle.Text = "Si prega di inserire il PIN:";
                    Tclient.Text = "Nome del cliente:";
                    Tlist.Text = "Elenco clienti:";
                    btnCancel = "Esci";
                    messagedelete = "Vuoi eliminare il record?";
                    messagePIN = "Inserire PIN!";
                    messageClient = "Inserire il nome del cliente!";
                    messageWrongPIN = "PIN sbagliato";
                    messageInternet = "Nessuna connessione Internet!";
                } else if (Utils.selectedLanguage == "en") {
                    Ttictle.Text = "Please insert Pin number:";
                    Tclient.Text = "Client name:";
                    Tlist.Text = "List of Clients:";
                    btnCancel = "Cancel";
                    messagedelete = "Do you want to delete the record?";
                    messagePIN = "Insert PIN!";
                    messageClient = "Insert client name!";
                    messageWrongPIN = "Wrong PIN";
                    messageInternet = "No Internet Connection!";
                }

                clientCn.Text = btnCancel;

                AlertDialog popupWindowPin = new AlertDialog.Builder (this).Create ();
                popupWindowPin.Window.SetBackgroundDrawable (new ColorDrawable (Android.Graphics.Color.Transparent));
                popupWindowPin.SetCanceledOnTouchOutside (false);
                popupWindowPin.SetView (InflatedViewPin, 0, 0, 0, 0);

                // The client list is reloaded from storage each time the dialog opens, and an
                // empty list stands in when nothing is stored. Utils.clients is shared, so the
                // adapter, item click and delete all work on the same list.
                Utils.clients = Utils.LoadClientModules4Loader ();
                if (Utils.clients == null) {
                    Utils.clients = new List<ClientModules> ();
                }
                PopupListAdapter adapterList = new PopupListAdapter (this, Utils.clients);
                listClients.Adapter = adapterList;
                listClients.ItemClick += (sender, e) => OnListItemClick (sender, e, nameClient);
                listClients.ItemLongClick += (sender, e) => {
                    listClients.InvalidateViews ();
                    AlertDialog alertDialog = new AlertDialog.Builder (this).Create ();
                    alertDialog.SetMessage (messagedelete);
                    // Deletes by the position pressed, saves, and rebinds a new adapter so the
                    // list reflects the removal.
                    alertDialog.SetButton ("OK", (sender1, e1) => {
                        Utils.clients.RemoveAt (e.Position);
                        Utils.SaveClientModules4Loader (this);
                        adapterList = new PopupListAdapter (this, Utils.clients);
                        listClients.Adapter = adapterList;
                    });
                    alertDialog.SetButton2 (btnCancel, (sender1, e1) => {
                        alertDialog.Dismiss ();
                    });
                    alertDialog.Show ();
                };

                clientSl.Click += (sender3, e3) => {
                    // An empty PIN only changes the hint. Whether validation continues depends on
                    // the name check below, so with a name filled in, Utils.checkPin receives the
                    // empty text.
                    if (pin.Text == "") {
                        pin.Hint = messagePIN; 
                        pin.SetHintTextColor(Color.ParseColor ("#fffe0000"));
                    }

                    if (nameClient.Text == "") {
                        nameClient.Hint = messageClient;
                        nameClient.SetHintTextColor(Color.ParseColor ("#fffe0000"));
                    } else {                        
                        if (Utils.testForInternet ()) {
                            if (Utils.checkPin (this, pin.Text) && pin.Text.Length == 4) {
                                string clientName = nameClient.Text;

                                try
                                {
                                    // Single throws when no client matches, ignoring case, and the
                                    // catch then adds the name as a new client. If two saved
                                    // clients already match, Single also throws here, a third copy
                                    // is added, and the second Single below throws, which the
                                    // outer catch logs.
                                    var existing = Enumerable.Single (Utils.clients, (cl) => {
                                        return cl.Clientname.ToLower ().Equals (clientName.ToLower ());
                                    });
                                }
                                catch
                                {
                                    ClientModules existingClient = new ClientModules{ Clientname = clientName };
                                    Utils.clients.Add (existingClient);
                                }

                                Utils.SaveClientModules4Loader (this);

                                ClientModules obj = Enumerable.Single (Utils.clients, (cl) => {
                                    return cl.Clientname.ToLower ().Equals (clientName.ToLower ());
                                });
                                // The index is taken after saving, so it refers to the list as
                                // stored, including any client just added.
                                int ClientIndex = Utils.clients.IndexOf (obj);

                                Intent intent = new Intent (this, typeof(ContentLoaderActivity));
                                intent.SetFlags (ActivityFlags.ReorderToFront);
                                intent.PutExtra ("nameClient", clientName);
                                intent.PutExtra ("ClientIndex", ClientIndex);
                                this.StartActivity (intent);
                                popupWindowPin.Dismiss ();

                            } else {                                    
                                pin.Text = "";
                                pin.Hint = messageWrongPIN;
                                pin.SetHintTextColor(Color.ParseColor ("#fffe0000"));
                            }
                        } else {
                            popupWindowPin.Dismiss ();
                            Utils.displayError (messageInternet, this);
                        }
                    }
                };
                // The flag goes back to false however the dialog closes (Cancel, Select or an
                // internet error), so a later save does not try to reopen it.
                popupWindowPin.DismissEvent += delegate { showPopUpContent = false; };
                clientCn.Click += (sender4, e4) => {
                    popupWindowPin.Dismiss ();
                };
                popupWindowPin.Show ();
                showPopUpContent = true;
            } catch(Exception ex) {
                Utils.writeToDeviceLog (ex);
            }
        }

        /// <summary>
        /// Copies the tapped client's name into the name field. This relies on the list adapter
        /// showing Utils.clients in its own order.
        /// </summary>
        void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, EditText txtNameClient)
        {
            txtNameClient.Text = Utils.clients [e.Position].Clientname;
        }

        /// <summary>
        /// Sets the action labels and messageNoData for "it" and "en" only. Any other language
        /// leaves the labels as the layout defines them and messageNoData unchanged.
        /// </summary>
        void ChangeLanguage()
        {

            if(Utils.selectedLanguage =="it")
            {
                txtChiama.Text = "Chiama";
                txtSms.Text = "Invia SMS";
                txtNavig.Text = "Navigazione";
                txtMap.Text = "Vedi Mappa";
                txtViaEmail.Text = "Invia email";
                txtAgiungi.Text = "Aggiungi contatto";
                messageNoData = "Nessun dato";
            }
            else if(Utils.selectedLanguage =="en")
            {
                txtChiama.Text = "Call";
                txtSms.Text = "Send SMS";
                txtNavig.Text = "Navigation";
                txtMap.Text = "View Map";
                txtViaEmail.Text = "Send email";
                txtAgiungi.Text = "Add contact";
                messageNoData = "No Data";
            }
        }

    }
}

/*
 * Shows one module's events as swipeable pages, with a row of bullet indicators, a bottom tab bar
 * and a slide-in side menu, all built from the shared JSON configuration held in Utils. OnCreate
 * and OnNewIntent both parse the events JSON passed in the intent, look up the module entry and
 * its request categories through PopulateListRequestAndReporting, then feed an
 * EventsModulePagerAdapter and rebuild the bullets and tabs. Tab clicks go through
 * OnBottomBarTouch and side-menu picks through OnMenuListViewClick, and each starts the activity
 * for the chosen module type with its id. ShowPinPopUp opens a PIN and client-name dialog whose
 * open state and typed text OnSaveInstanceState stores, so OnCreate can reopen it after the
 * activity is recreated. OnResume posts a read time for a notification on a pool thread when the
 * intent says the screen was opened from one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.View;
using Android.Util;
using Android.Views.InputMethods;
using Android.Support.V4.App;
using Newtonsoft.Json.Linq;
using System.IO;
using Android.Graphics;
using Android.Graphics.Drawables;
using System.Threading;
using Android.Views.Animations;
using Android.Support.V4.Widget;
using System.Net;
using Newtonsoft.Json;
using System.Globalization;
using System.Net.Mail;

namespace LorlaRo
{
    /// <summary>
    /// Registered as an Android activity with hardware acceleration and its own theme. It derives
    /// from BaseFragmentActivity, which supplies the SupportFragmentManager handed to the pager
    /// adapter, and it implements the animation listener interface whose three callbacks sit at the
    /// end of the class.
    /// </summary>
    [Activity(Label = "EventsModuleSubcategoryActivity", HardwareAccelerated = true, Theme = "@style/noAnimTheme")]
    public class EventsModuleSubcategoryActivity : BaseFragmentActivity, Animation.IAnimationListener
    {
        // control fields
        private List<ImageView> listImg = new List<ImageView>();
        /// <summary>
        /// Entry from Utils.jsonObject["client_modules"] whose id equals moduleId. OnCreate and
        /// OnNewIntent set it, and when no entry matches it keeps whatever value it had before.
        /// </summary>
        private JToken currentPageModuleJToken;
        /// <summary>
        /// Looked up from the MasterView layout in OnCreate.
        /// </summary>
        private RelativeLayout topBarLayout;
        /// <summary>
        /// Root content container: it gets the fade animation on open and on each new intent, and
        /// OnDestroy walks it to unbind drawables.
        /// </summary>
        private LinearLayout bgLayout;
        private TextView txtTitle;
        private LinearLayout bottomBar;
        /// <summary>
        /// Side-menu window. OnTopBarMenuBtnTouch creates a fresh instance on each release of the
        /// top-bar button, and the list click, the animation end and the timeout thread all dismiss
        /// whichever instance is stored here at that moment.
        /// </summary>
        private PopupWindow popupWindow;
        /// <summary>
        /// Inflated once in OnCreate and reused as the content of every new popupWindow, which is
        /// why OnTopBarMenuBtnTouch detaches it from any previous parent before showing it again.
        /// </summary>
        private View popupView;
        private ListView menuListView;
        private Android.Support.V4.View.ViewPager viewPager;
        /// <summary>
        /// Adapter over the parsed events array; replaced by a new instance whenever OnNewIntent
        /// receives a non-empty array.
        /// </summary>
        private EventsModulePagerAdapter nmAdapter;
        /// <summary>
        /// Rows of the side menu: main_menu entries that come after the first five, followed by the
        /// fixed invite and settings rows and, for sales agents, a content row. OnMenuListViewClick
        /// maps a module row back into main_menu by adding 5 to its position.
        /// </summary>
        private List<TopMenuListInfo> itemsTop;
        private ImageView sliderImgMenu;
        /// <summary>
        /// Content view of the side menu currently shown; OnMenuSliderImgClick and OnAnimationStart
        /// animate it.
        /// </summary>
        private View view;
        /// <summary>
        /// Set by PopulateListRequestAndReporting when a request category in the selected language
        /// lists this module; passed to the pager adapter's constructor.
        /// </summary>
        private bool showRequest;
        /// <summary>
        /// Container holding one bullet image per event; it is emptied and refilled rather than
        /// updated in place.
        /// </summary>
        private LinearLayout idxSliderImgs;
        /// <summary>
        /// Holds the most recently inflated bullet entry; each loop overwrites it before adding it
        /// to idxSliderImgs.
        /// </summary>
        private View entryLayout;
        /// <summary>
        /// Request categories that apply to this module, built by PopulateListRequestAndReporting
        /// and passed to the pager adapter.
        /// </summary>
        private List<CategoryReportRequest> requestReportList;
        /// <summary>
        /// PIN field of the dialog. It stays null until ShowPinPopUp runs, and OnSaveInstanceState
        /// only reads it while showPopUpContent is true.
        /// </summary>
        private EditText pin;
        /// <summary>
        /// Client-name field of the same dialog, with the same lifetime as pin.
        /// </summary>
        private EditText nameClient;
        /// <summary>
        /// True from the moment the PIN dialog is shown until its DismissEvent fires;
        /// OnSaveInstanceState uses it to decide whether to store the dialog for restoration.
        /// </summary>
        private bool showPopUpContent;
        /// <summary>
        /// Module shown by this screen, taken from the "moduleId" extra with 1 when the extra is
        /// absent. Tabs and request categories are matched against it as a string.
        /// </summary>
        private int moduleId;

        /// <summary>
        /// Builds the whole screen from intent extras and the Utils JSON. Every step sits inside
        /// one try, so an exception at any point is logged and the remaining steps (bullets, tabs,
        /// side menu, restored dialog) are skipped, leaving the screen only partly built.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            try
            {
                // Called before any of the Utils JSON objects are read below.
                Utils.loadApplicationData();
                this.SetContentView(Resource.Layout.MasterView);

                // StateHidden keeps the soft keyboard closed when the screen opens; AdjustPan pans
                // the window instead of resizing it when the keyboard does appear, for example in
                // the PIN dialog.
                this.Window.SetSoftInputMode(SoftInput.StateHidden | SoftInput.AdjustPan);

                // A missing "pageTitle" extra gives an empty title rather than null.
                string pageTitle = this.Intent.GetStringExtra("pageTitle") != null ? this.Intent.GetStringExtra("pageTitle") : string.Empty;

                moduleId = this.Intent.GetIntExtra("moduleId", 1);
                // Linear search with both ids turned into strings, so a JSON number 7 and a JSON
                // string "7" both match moduleId 7. The break keeps the first match when ids
                // repeat.
                foreach (var module in Utils.jsonObject["client_modules"])
                {
                    Console.WriteLine(module["id"]);

                    if (module["id"].ToString().Equals(moduleId.ToString()))
                    {
                        this.currentPageModuleJToken = module;
                        break;
                    }
                }

                // Index of the page to open on, also used to mark which bullet starts black.
                int curentImageItem = 0;
                // A null bundle means a fresh start, so the caller's "eventIndex" extra is used;
                // after recreation, such as a rotation, the pager position saved by
                // OnSaveInstanceState is used, so the user stays on the page they swiped to.
                if (bundle == null)
                {
                    curentImageItem = this.Intent.GetIntExtra("eventIndex", 0);
                }
                else
                {
                    curentImageItem = bundle.GetInt("curentImageItem", 0);
                }

                // The events arrive as a JSON array string in the intent rather than as objects,
                // and are parsed here into a token that the adapter, the bullet loop and the page
                // handler all share.
                string eventsArrayString = this.Intent.GetStringExtra("eventsArrayString");
                JToken eventsArrayJToken = JToken.Parse(eventsArrayString);

                this.bgLayout = this.FindViewById<LinearLayout>(Resource.Id.fragment_container);
                this.txtTitle = this.FindViewById<TextView>(Resource.Id.MasterViewTitle);
                ImageView menuSliderBtn = this.FindViewById<ImageView>(Resource.Id.menuSliderBtn);
                this.topBarLayout = this.FindViewById<RelativeLayout>(Resource.Id.mastertopbar);
                this.viewPager = this.FindViewById<Android.Support.V4.View.ViewPager>(Resource.Id.pager);
                this.idxSliderImgs = FindViewById<LinearLayout>(Resource.Id.idxSliderImgs);

                // Must run before the adapter is built, because it fills requestReportList and
                // showRequest that the constructor receives, and it relies on moduleId having been
                // read above.
                PopulateListRequestAndReporting();

                // With an empty array no adapter is attached and the pager shows nothing, although
                // the bullet and tab code below still runs.
                if (eventsArrayJToken != null && eventsArrayJToken.Count() > 0)
                {
                    this.nmAdapter = new EventsModulePagerAdapter(this.SupportFragmentManager, this, this.viewPager, eventsArrayJToken, moduleId, requestReportList, showRequest);

                    // Set the adapter onto our view pager
                    this.viewPager.Adapter = nmAdapter;
                    // The first argument reverses the drawing order of pages, and
                    // DepthPageTransformer supplies the swipe effect.
                    this.viewPager.SetPageTransformer(true, new DepthPageTransformer());

                    // An out-of-range index is ignored and the pager stays on page 0: with 3
                    // events and an eventIndex of 5, the first event is shown.
                    if (curentImageItem < eventsArrayJToken.Count())
                    {
                        this.viewPager.CurrentItem = curentImageItem;
                    }
                }


                this.bottomBar = this.FindViewById<LinearLayout>(Resource.Id.bottomBar);
                // The fade animation is set on the content container and started immediately, so
                // the pages fade in when the screen opens.
                Animation slide = AnimationUtils.LoadAnimation(this, Resource.Animation.fade);
                bgLayout.Animation = slide;

                bgLayout.StartAnimation(slide);

                // Title font comes from TypeFaces using the name in Consts.fontTitle.
                this.txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);
                // Uses Touch instead of Click so the handler can tint the button on press and
                // clear the tint on release or cancel.
                menuSliderBtn.Touch += this.OnTopBarMenuBtnTouch;

                this.txtTitle.Text = pageTitle;

                // Adds one bullet per event. The bullet at the starting index gets the black image
                // and the rest keep the image from the MasterViewSliderImgIdx layout; with exactly
                // one event the bullet is hidden, since there is nothing to swipe to.
                for (int i = 0; i < eventsArrayJToken.Count(); i++)
                {
                    LayoutInflater inflater = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);
                    // Inflated with idxSliderImgs as parent for layout parameters but not
                    // attached, so the explicit AddView at the end of the loop is the only place
                    // it joins the container.
                    entryLayout = inflater.Inflate(Resource.Layout.MasterViewSliderImgIdx, idxSliderImgs, false);
                    ImageView imgBtn = entryLayout.FindViewById<ImageView>(Resource.Id.imgIndex);

                    listImg.Add(imgBtn);

                    if (i == curentImageItem)
                    {
                        imgBtn.SetImageResource(Resource.Drawable.bullet_black);
                    }

                    if (eventsArrayJToken.Count() == 1)
                    {
                        imgBtn.Visibility = ViewStates.Gone;
                    }

                    this.idxSliderImgs.AddView(entryLayout);
                }

                // On each page change the whole bullet row is cleared and rebuilt, marking the
                // bullet at viewPager.CurrentItem black. The handler closes over this call's
                // eventsArrayJToken, so it redraws for that array's count.
                viewPager.PageSelected += (object sender, Android.Support.V4.View.ViewPager.PageSelectedEventArgs e) =>
                {
                    idxSliderImgs.RemoveAllViews();

                    for (int i = 0; i < eventsArrayJToken.Count(); i++)
                    {

                        LayoutInflater inflater = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);
                        entryLayout = inflater.Inflate(Resource.Layout.MasterViewSliderImgIdx, idxSliderImgs, false);
                        ImageView imgBtn = entryLayout.FindViewById<ImageView>(Resource.Id.imgIndex);

                        listImg.Add(imgBtn);

                        if (i == viewPager.CurrentItem)
                        {
                            imgBtn.SetImageResource(Resource.Drawable.bullet_black);
                        }

                        if (eventsArrayJToken.Count() == 1)
                        {
                            imgBtn.Visibility = ViewStates.Gone;
                        }

                        this.idxSliderImgs.AddView(entryLayout);
                    }
                };


                // Counts every main_menu entry, not only the ones that become tabs, so only
                // entries in the first five positions can become tabs. For example, an entry of a
                // type with no branch at position 2 still uses up a slot, and a "page" entry at
                // position 6 gets no tab.
                int tabCnt = 0;
                // Built before the tabs and trimmed below to the entries that did not fit in the
                // bottom bar.
                this.itemsTop = new List<TopMenuListInfo>();
                if (Utils.jsonObject["main_menu"] != null)
                {
                    foreach (var stuff in Utils.jsonObject["main_menu"])
                    {
                        TopMenuListInfo item = new TopMenuListInfo();
                        // ToString on a string JValue returns the bare text, without JSON quotes.
                        item.Name = stuff["name"].ToString();
                        item.Type = stuff["type"].ToString();
                        itemsTop.Add(item);
                    }
                }

                // Creates the bottom-bar tabs, one vertical icon-and-label layout per recognised
                // menu entry.
                foreach (var stuff in Utils.jsonObject["main_menu"])
                {
                    Console.WriteLine(stuff["id"]);
                    Console.WriteLine(stuff["type"]);
                    Console.WriteLine(stuff["name"]);

                    // Every tab gets a layout weight of 1, so the rendered tabs share the bottom
                    // bar's width equally.
                    LinearLayout ll = new LinearLayout(this);
                    ll.Orientation = Orientation.Vertical;
                    LinearLayout.LayoutParams rend = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
                    ll.LayoutParameters = rend;

                    ImageView icon = new ImageView(this);
                    TextView txt = new TextView(this);

                    // Icon and label both fill the tab and are sized against each other by their
                    // weights inside the vertical tab.
                    LinearLayout.LayoutParams rendIcon = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
                    LinearLayout.LayoutParams rendTxt = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2);
                    icon.SetAdjustViewBounds(true);

                    // A 5 dp top margin, converted to pixels, separates the icon from the top edge
                    // of the tab.
                    rendIcon.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                    icon.LayoutParameters = rendIcon;

                    txt.LayoutParameters = rendTxt;

                    // The size is set in raw pixels, so 12 dp is converted to pixels first.
                    txt.SetTextSize(ComplexUnitType.Px, (float)Utils.fromDpToPx(12));
                    txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                    txt.Gravity = GravityFlags.CenterHorizontal;
                    // Incremented before the type checks, which is what makes the limit positional
                    // rather than a count of rendered tabs.
                    tabCnt++;

                    // Background drawable shared by all tabs; the Selected flag set on the current
                    // tab below lets that drawable show the chosen state.
                    ll.SetBackgroundResource(Resource.Drawable.bottombar_tab_bg);

                    // Each type branch has the same shape and differs only in the drawable pair.
                    // When the entry id equals moduleId, the tab is marked Selected and uses the
                    // enabled icon and the selected colour; otherwise it uses the disabled icon
                    // and the unselected colour.
                    if (stuff["type"].ToString().Equals("page") && tabCnt <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_sites);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            // Type and id are copied into locals declared inside the loop body, so
                            // each click lambda keeps the values of its own entry instead of the
                            // last one.
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            // Clicking the current module's tab also goes through OnBottomBarTouch
                            // and starts its activity with ReorderToFront.
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_sites);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                    }
                    else if (stuff["type"].ToString().Equals("contact") && tabCnt <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_contacts);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_contacts);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                    }
                    else if (stuff["type"].ToString().Equals("news") && tabCnt <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_news);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_news);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                    }
                    else if (stuff["type"].ToString().Equals("events") && tabCnt <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_events);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_events);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                    }
                    else if (stuff["type"].ToString().Equals("simple-catalog") && tabCnt <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_catalog);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_catalog);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                    }
                    else if (stuff["type"].ToString().Equals("photos") && tabCnt <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_photos);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_photos);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                    }
                    else if (stuff["type"].ToString().Equals("order-catalog") && tabCnt <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_basket);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_basket);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                    }
                    else if (stuff["type"].ToString().Equals("request-report") && tabCnt <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_request);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_request);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                    }
                }

                // Drops the first five entries, the ones that could be tabs, so the side menu
                // lists the rest. With 7 entries, main_menu[5] and main_menu[6] become rows 0 and
                // 1, matching the e.Position + 5 lookup in OnMenuListViewClick. With fewer than
                // five entries, all of them sit in the bottom bar and the list is emptied.
                if (this.itemsTop.Count >= 5)
                {
                    this.itemsTop.RemoveRange(0, 5);
                }
                else
                {
                    this.itemsTop.Clear();
                }

                // Fixed rows are appended after the module rows. OnMenuListViewClick checks Type
                // before doing the +5 lookup, so these rows are never mapped into main_menu.
                TopMenuListInfo rendInvite = new TopMenuListInfo();
                rendInvite.Type = "invite";
                this.itemsTop.Add(rendInvite);

                TopMenuListInfo rendSettings = new TopMenuListInfo();
                rendSettings.Type = "settings";
                this.itemsTop.Add(rendSettings);

                // The content row is added only when salesAgent exists and its text is "true" in
                // any letter case; a JSON boolean true prints as "True" and so also qualifies.
                if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null &&
                    Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
                {
                    TopMenuListInfo rendContent = new TopMenuListInfo();
                    rendContent.Type = "content";
                    this.itemsTop.Add(rendContent);
                }

                LayoutInflater layoutInflater = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);
                // Inflated with no parent so it can serve as the content of a PopupWindow later.
                this.popupView = layoutInflater.Inflate(Resource.Layout.PopupMenu, null, false);

                this.menuListView = popupView.FindViewById<ListView>(Resource.Id.menu_list);
                this.sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.menu_sliderBtn);
                // The close image lives inside the menu itself, so its click can only come while a
                // menu is on screen.
                this.sliderImgMenu.Click += this.OnMenuSliderImgClick;

                this.menuListView.Adapter = new TopMenuListAdapter(this, this.itemsTop);
                this.menuListView.ItemClick += this.OnMenuListViewClick;

                // Reopens the PIN dialog when the saved state says it was open. The worker thread
                // only calls RunOnUiThread, which queues the work on the UI thread, so the dialog
                // is built after OnCreate has finished instead of during it.
                if (bundle != null && bundle.GetBoolean("showPopUpContentSave"))
                {
                    ThreadStart rendOnSaveInstance = new ThreadStart(() =>
                    {
                        RunOnUiThread(() =>
                        {
                            ShowPinPopUp();
                            // ShowPinPopUp has just assigned pin and nameClient, so the saved text
                            // can be put back into the new fields.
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
                    new Thread(rendOnSaveInstance).Start();
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Writes the keys OnCreate reads back: the dialog flag, the typed PIN and name when the
        /// dialog is open, and the pager position in every case. An exception is logged, and the
        /// keys written up to that point stay in the bundle.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            try
            {
                if (showPopUpContent)
                {
                    outState.PutBoolean("showPopUpContentSave", true);
                    // A null value writes no key, and OnCreate checks each key for null before
                    // applying it.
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

                // Read back in OnCreate as curentImageItem when the activity is recreated.
                outState.PutInt("curentImageItem", viewPager.CurrentItem);
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }

        }

        /// <summary>
        /// Fills requestReportList with categories from Utils.requestReportCategories["categories"]
        /// whose lang equals Utils.selectedLanguage and whose type is "request", ignoring case, and
        /// whose modules array contains moduleId. Each kept category gets a ModuleList holding just
        /// this module. When "categories" is missing, requestReportList keeps its previous value
        /// (null on the first call) and showRequest stays false. An exception, such as a
        /// non-numeric id, is logged and leaves the list with whatever was added before it.
        /// </summary>
        public void PopulateListRequestAndReporting()
        {
            try
            {
                // Reset first, so a flag from a previous module does not survive into OnNewIntent.
                showRequest = false;
                if (Utils.requestReportCategories != null && Utils.requestReportCategories["categories"] != null)
                {
                    // A new list on each call, so OnNewIntent does not mix in the previous
                    // module's categories.
                    requestReportList = new List<CategoryReportRequest>();
                    foreach (var stuff in Utils.requestReportCategories["categories"])
                    {
                        CategoryReportRequest cat = new CategoryReportRequest();
                        // int.Parse throws on a non-numeric id, which ends the whole loop through
                        // the catch below.
                        cat.IdCateg = int.Parse(stuff["id"].ToString());
                        cat.Description = stuff["description"].ToString();
                        cat.Lang = stuff["lang"].ToString();
                        cat.Type = stuff["type"].ToString();

                        // Both sides are lowercased, so a lang of "IT" matches a selectedLanguage
                        // of "it", and a type of "Request" counts as "request".
                        if (Utils.selectedLanguage.ToLower().Equals(cat.Lang.ToLower()) && stuff["type"].ToString().ToLower() == "request")
                        {
                            JToken modulesList = stuff["modules"];
                            foreach (var module in modulesList)
                            {
                                // Ids are compared as strings, as in OnCreate. A category whose
                                // modules array lists this module twice is added twice.
                                if (module["id"].ToString().Equals(moduleId.ToString()))
                                {
                                    List<ModuleCategory> moduleList = new List<ModuleCategory>();
                                    ModuleCategory mod = new ModuleCategory();
                                    mod.Id = int.Parse(module["id"].ToString());
                                    mod.ModuleName = module["name"].ToString();
                                    showRequest = true;
                                    moduleList.Add(mod);

                                    cat.ModuleList = moduleList;

                                    requestReportList.Add(cat);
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
        /// Runs when an existing instance receives a new intent, for example one started with
        /// ReorderToFront as the handlers here do. It repeats most of OnCreate's set-up for the new
        /// module and events, and rebuilds the bullets and the bottom bar.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            try
            {
                // Replaces the stored intent so that OnResume, which runs after this method, reads
                // the new intent's notification extras.
                this.Intent = intent;

                Animation slide = AnimationUtils.LoadAnimation(this, Resource.Animation.fade);
                bgLayout.Animation = slide;

                bgLayout.StartAnimation(slide);

                Utils.loadApplicationData();
                // Detaches the old adapter before a new one is built for the new events array.
                this.viewPager.Adapter = null;
                string pageTitle = intent.GetStringExtra("pageTitle") != null ? intent.GetStringExtra("pageTitle") : string.Empty;
                this.txtTitle.Text = pageTitle;

                // Updated before PopulateListRequestAndReporting, which filters categories by
                // moduleId.
                moduleId = intent.GetIntExtra("moduleId", 1);

                PopulateListRequestAndReporting();

                foreach (var module in Utils.jsonObject["client_modules"])
                {
                    Console.WriteLine(module["id"]);

                    if (module["id"].ToString().Equals(moduleId.ToString()))
                    {
                        this.currentPageModuleJToken = module;
                        break;
                    }
                }

                // Always taken from the new intent, since there is no saved state on this path.
                int curentImageItem = intent.GetIntExtra("eventIndex", 0);

                string eventsArrayString = intent.GetStringExtra("eventsArrayString");
                JToken eventsArrayJToken = JToken.Parse(eventsArrayString);

                // Same guard as OnCreate: an empty array leaves the pager without an adapter.
                if (eventsArrayJToken != null && eventsArrayJToken.Count() > 0)
                {
                    this.nmAdapter = new EventsModulePagerAdapter(this.SupportFragmentManager, this, this.viewPager, eventsArrayJToken, moduleId, requestReportList, showRequest);

                    // Set the adapter onto our view pager
                    this.viewPager.Adapter = nmAdapter;

                    // Same bounds rule as OnCreate: an index past the end leaves the pager on page
                    // 0.
                    if (curentImageItem < eventsArrayJToken.Count())
                    {
                        this.viewPager.CurrentItem = curentImageItem;
                    }
                }

                // Clears the old bullets before adding one per event in the new array.
                idxSliderImgs.RemoveAllViews();
                for (int i = 0; i < eventsArrayJToken.Count(); i++)
                {
                    LayoutInflater inflater = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);
                    entryLayout = inflater.Inflate(Resource.Layout.MasterViewSliderImgIdx, idxSliderImgs, false);
                    ImageView imgBtn = entryLayout.FindViewById<ImageView>(Resource.Id.imgIndex);

                    listImg.Add(imgBtn);

                    if (i == curentImageItem)
                    {
                        imgBtn.SetImageResource(Resource.Drawable.bullet_black);
                    }

                    if (eventsArrayJToken.Count() == 1)
                    {
                        imgBtn.Visibility = ViewStates.Gone;
                    }

                    this.idxSliderImgs.AddView(entryLayout);
                }

                // Handler bound to this intent's events array that redraws the bullets from
                // viewPager.CurrentItem whenever the page changes.
                viewPager.PageSelected += (object sender, Android.Support.V4.View.ViewPager.PageSelectedEventArgs e) =>
                {
                    idxSliderImgs.RemoveAllViews();
                    for (int i = 0; i < eventsArrayJToken.Count(); i++)
                    {

                        LayoutInflater inflater = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);
                        entryLayout = inflater.Inflate(Resource.Layout.MasterViewSliderImgIdx, idxSliderImgs, false);
                        ImageView imgBtn = entryLayout.FindViewById<ImageView>(Resource.Id.imgIndex);

                        listImg.Add(imgBtn);

                        if (i == viewPager.CurrentItem)
                        {
                            imgBtn.SetImageResource(Resource.Drawable.bullet_black);
                        }

                        if (eventsArrayJToken.Count() == 1)
                        {
                            imgBtn.Visibility = ViewStates.Gone;
                        }

                        this.idxSliderImgs.AddView(entryLayout);
                    }
                };

                // The bottom bar is emptied and rebuilt so the selected tab follows the new
                // moduleId; the side-menu rows built in OnCreate are left as they are.
                if (bottomBar != null)
                {
                    bottomBar.RemoveAllViews();
                }
                // Same positional counting as tabCnt in OnCreate: only the first five main_menu
                // entries can become tabs.
                int tabCount = 0;
                foreach (var stuff in Utils.jsonObject["main_menu"])
                {
                    Console.WriteLine(stuff["id"]);
                    Console.WriteLine(stuff["type"]);
                    Console.WriteLine(stuff["name"]);

                    LinearLayout ll = new LinearLayout(this);
                    ll.Orientation = Orientation.Vertical;
                    LinearLayout.LayoutParams rend = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
                    ll.LayoutParameters = rend;

                    ImageView icon = new ImageView(this);
                    TextView txt = new TextView(this);

                    LinearLayout.LayoutParams rendIcon = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
                    LinearLayout.LayoutParams rendTxt = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2);
                    icon.SetAdjustViewBounds(true);

                    rendIcon.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                    icon.LayoutParameters = rendIcon;

                    txt.LayoutParameters = rendTxt;

                    txt.SetTextSize(ComplexUnitType.Px, (float)Utils.fromDpToPx(12));
                    txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                    txt.Gravity = GravityFlags.CenterHorizontal;
                    tabCount++;

                    ll.SetBackgroundResource(Resource.Drawable.bottombar_tab_bg);

                    if (stuff["type"].ToString().Equals("page") && tabCount <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_sites);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_sites);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                    }
                    else if (stuff["type"].ToString().Equals("contact") && tabCount <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_contacts);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_contacts);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                    }
                    else if (stuff["type"].ToString().Equals("news") && tabCount <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_news);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_news);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }

                    }
                    else if (stuff["type"].ToString().Equals("events") && tabCount <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_events);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_events);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }

                    }
                    else if (stuff["type"].ToString().Equals("simple-catalog") && tabCount <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_catalog);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_catalog);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                    }
                    else if (stuff["type"].ToString().Equals("photos") && tabCount <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_photos);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_photos);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                    }
                    else if (stuff["type"].ToString().Equals("order-catalog") && tabCount <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_basket);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_basket);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                    }
                    else if (stuff["type"].ToString().Equals("request-report") && tabCount <= 5)
                    {
                        if (stuff["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            icon.SetImageResource(Resource.Drawable.bottombar_enabled_tab_request);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_selected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                        else
                        {
                            icon.SetImageResource(Resource.Drawable.bottombar_disabled_tab_request);
                            txt.Text = stuff["name"].ToString();
                            txt.SetTextColor(this.Resources.GetColor(Resource.Color.first_tab_color_unselected));
                            ll.AddView(icon);
                            ll.AddView(txt);
                            var menuType = stuff["type"].ToString();
                            var menuid = stuff["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(ll);
                        }
                    }
                }
                // Requests a full collection after the old adapter and views have been dropped.
                System.GC.Collect();
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// When the current intent says it came from a notification, posts the local time as the
        /// read time for that notification id.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                bool fromNotification = this.Intent.GetBooleanExtra("fromNotification", false);
                if (fromNotification)
                {
                    // Appended directly to Consts.API_POST_NOTIFICATION_URL to form the request
                    // URL.
                    string notificationId = this.Intent.GetStringExtra("notificationId");

                    // Captured on the UI thread before the work is queued; the format is
                    // year-month-day hours:minutes:seconds with invariant culture, so separators
                    // and digits do not follow the device locale.
                    var currentDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

                    // The network call runs on a pool thread to keep it off the UI thread. It has
                    // its own try because exceptions thrown there would not reach the outer catch.
                    System.Threading.ThreadPool.QueueUserWorkItem(state =>
                    {
                        try
                        {
                    var httpWebRequest = (HttpWebRequest)WebRequest.Create(Consts.API_POST_NOTIFICATION_URL + notificationId);
                    httpWebRequest.ContentType = "application/json";
                    httpWebRequest.Method = "POST";
                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        // The body is built by concatenation as a one-field JSON object,
                        // {"dateRead":"<time>"}.
                        string json = "{\"dateRead\":\"" + currentDate + "\"}";
                        streamWriter.Write(json);
                        streamWriter.Flush();
                        // The request stream is closed before GetResponse is called, which
                        // HttpWebRequest requires before it sends the request.
                        streamWriter.Close();

                        // An error status code makes GetResponse throw a WebException, which the
                        // inner catch logs.
                        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            var result = streamReader.ReadToEnd();
                            JObject res = JObject.Parse(result);
                            // Only logs the "success" field of the reply; nothing else on the
                            // screen depends on it.
                            if (res != null && res["success"] != null)
                            {
                                Android.Util.Log.Info("PushSharp-GCM", res["success"].ToString());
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
        /// Adds nothing to the base behaviour.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// Requests a full collection whenever the screen leaves the foreground.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            System.GC.Collect();
        }

        /// <summary>
        /// Detaches drawables and child views under the content container once the base class has
        /// finished destroying the activity; a failure is logged.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            try
            {
                if (this.bgLayout != null)
                {
                    unbindDrawables(this.bgLayout);
                }
                System.GC.Collect();
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Walks the view tree depth first. It clears each background's drawable callback so the
        /// drawable stops referring to the view, disposes each child's managed wrapper after its
        /// subtree is done, and then removes the children from each group.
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
                    // ChildCount is read on each pass; Dispose releases only the managed wrapper
                    // and does not remove the child, so the count holds steady during the loop.
                    for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++)
                    {
                        this.unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
                        ((ViewGroup)rootView).GetChildAt(i).Dispose();
                    }
                    // AdapterView subclasses throw UnsupportedOperationException from
                    // RemoveAllViews, so that case is swallowed while any other exception reaches
                    // the outer catch.
                    try
                    {
                        ((ViewGroup)rootView).RemoveAllViews();
                    }
                    catch (Java.Lang.UnsupportedOperationException)
                    {
                        // AdapterViews, ListViews and potentially other ViewGroups don’t support the removeAllViews operation
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }

        }

        /// <summary>
        /// Gives press feedback and opens the side menu when the top-bar button is released. On
        /// press, a multiply filter of (100,100,100) scales each colour channel to 100/255, about
        /// 39 percent, darkening the icon; cancel and release clear it.
        /// </summary>
        private void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
        {
            try
            {
                ImageView img = (ImageView)sender;
                if (e.Event.Action == MotionEventActions.Down)
                {
                    img.SetColorFilter(new Android.Graphics.Color(100, 100, 100), PorterDuff.Mode.Multiply);
                }
                if (e.Event.Action == MotionEventActions.Cancel)
                {
                    img.ClearColorFilter();
                }
                if (e.Event.Action == MotionEventActions.Up)
                {
                    img.ClearColorFilter();

                    // A new PopupWindow is made on each release, and popupWindow then refers to
                    // the newest one.
                    this.popupWindow = new PopupWindow(this);
                    this.popupWindow.Touchable = true;
                    this.popupWindow.Focusable = true;
                    this.popupWindow.OutsideTouchable = true;

                    // The width comes from a dimension resource already converted to pixels, then
                    // truncated to int.
                    float pixels = this.Resources.GetDimension(Resource.Dimension.top_menu_list_width);
                    this.popupWindow.Width = (int)pixels;
                    this.popupWindow.Height = ViewGroup.LayoutParams.FillParent;
                    // This later assignment overrides the true set above, so the window ends up
                    // not outside-touchable.
                    this.popupWindow.OutsideTouchable = false;
                    this.popupWindow.ContentView = this.popupView;
                    this.popupWindow.SetBackgroundDrawable(new BitmapDrawable());

                    // A view can have only one parent, so the shared popupView is detached from
                    // any earlier popup's container before it becomes this popup's content.
                    if (this.popupView.Parent != null)
                    {
                        ((ViewGroup)this.popupView.Parent).RemoveView(this.popupView);
                    }
                    // Stored so the close button and the animation callback can animate the menu
                    // content.
                    view = this.popupWindow.ContentView;
                    // Shown at the top right of the window that holds the tapped button, with no
                    // offset.
                    popupWindow.ShowAtLocation((View)sender, GravityFlags.Right | GravityFlags.Top, 0, 0);

                    // Slide from 400 px right of the final position to 0 over 500 ms, with this
                    // activity as its listener.
                    TranslateAnimation animation = new TranslateAnimation(400, 0, 0, 0);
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
        /// Dismisses the menu and routes by the tapped row's Type. Settings opens
        /// LanguageSetupActivity, content opens the PIN dialog when Utils.CheckModules4Loader
        /// passes, invite shows a wait dialog and runs InviteFriend, and any other row is a
        /// main_menu entry five places further on, for example row 0 is main_menu[5].
        /// </summary>
        private void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                this.popupWindow.Dismiss();
                if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
                {
                    Intent intent = new Intent(this, typeof(LanguageSetupActivity));
                    // ReorderToFront brings an existing instance of the target activity forward
                    // instead of stacking a new one.
                    intent.SetFlags(ActivityFlags.ReorderToFront);
                    this.StartActivity(intent);
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
                {
                    string errMsg = string.Empty;
                    // The check reports its failure reason through errMsg, which is then shown as
                    // an error message.
                    if (Utils.CheckModules4Loader(this, out errMsg))
                    {
                        ShowPinPopUp();
                    }
                    else
                    {
                        Utils.displayMessage("Error", errMsg, this);
                    }
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
                {
                    string waitMsg = string.Empty;
                    // Only "it" and "en" get a text; any other language shows the progress dialog
                    // with an empty message.
                    if (Utils.selectedLanguage == "it")
                    {
                        waitMsg = "Attendere";
                    }
                    else if (Utils.selectedLanguage == "en")
                    {
                        waitMsg = "Wait";
                    }

                    var progressDialog = ProgressDialog.Show(this, string.Empty, waitMsg, false);

                    // The pool thread waits one second, then calls InviteFriendAlert and posts the
                    // dismissal of the wait dialog back to the UI thread.
                    System.Threading.ThreadPool.QueueUserWorkItem(state =>
                    {
                        System.Threading.Thread.Sleep(1000);
                        InviteFriend inv = new InviteFriend();
                        inv.InviteFriendAlert(this);
                        RunOnUiThread(() => progressDialog.Dismiss());

                    });
                }
                else
                {
                    // The starting value of 1 does not survive a failed parse, because TryParse
                    // sets its out argument to 0 on failure.
                    int id = 1;
                    int.TryParse(Utils.jsonObject["main_menu"][e.Position + 5]["id"].ToString(), out id);
                    // Maps a module type to its activity and passes the id as "moduleId"; an
                    // unknown type starts nothing.
                    switch (Utils.jsonObject["main_menu"][e.Position + 5]["type"].ToString())
                    {
                        case "contact":
                            Intent contactModuleIntent = new Intent(this, typeof(ContactModuleActivity));
                            contactModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                            contactModuleIntent.PutExtra("moduleId", id);
                            this.StartActivity(contactModuleIntent);
                            break;
                        case "page":
                            Intent sitesModuleIntent = new Intent(this, typeof(PageModuleActivity));
                            sitesModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                            sitesModuleIntent.PutExtra("moduleId", id);
                            this.StartActivity(sitesModuleIntent);
                            break;
                        case "simple-catalog":
                            Intent catalogModuleIntent = new Intent(this, typeof(CatalogCategoryListActivity));
                            catalogModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                            catalogModuleIntent.PutExtra("moduleId", id);
                            this.StartActivity(catalogModuleIntent);
                            break;
                        case "order-catalog":
                            Intent orderModuleIntent;
                            // Utils.getNumberofOrders decides between the basket history screen
                            // and the order catalog.
                            if (Utils.getNumberofOrders())
                            {
                                orderModuleIntent = new Intent(this, typeof(MyBasketHistoryActivity));
                            }
                            else
                            {
                                orderModuleIntent = new Intent(this, typeof(OrderCatalogModuleActivity));
                            }
                            orderModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                            orderModuleIntent.PutExtra("moduleId", id);
                            this.StartActivity(orderModuleIntent);
                            break;
                        case "news":
                            Intent newsModuleIntent = new Intent(this, typeof(NewsModuleActivity));
                            newsModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                            newsModuleIntent.PutExtra("moduleId", id);
                            this.StartActivity(newsModuleIntent);
                            break;
                        case "events":
                            Intent eventsModuleIntent = new Intent(this, typeof(EventsModuleActivity));
                            eventsModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                            eventsModuleIntent.PutExtra("moduleId", id);
                            this.StartActivity(eventsModuleIntent);
                            break;
                        case "photos":
                            Intent photogaleryModuleIntent = new Intent(this, typeof(PhotoGaleryModuleActivity));
                            photogaleryModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                            photogaleryModuleIntent.PutExtra("moduleId", id);
                            this.StartActivity(photogaleryModuleIntent);
                            break;
                        case "request-report":
                            Intent requestReportModuleIntent = new Intent(this, typeof(RequestModuleActivity));
                            requestReportModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                            requestReportModuleIntent.PutExtra("moduleId", id);
                            this.StartActivity(requestReportModuleIntent);
                            break;
                        default:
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
        /// Starts the activity for a bottom-bar tab's module type, passing the tab's id as
        /// "moduleId". Convert.ToInt32 throws on a non-numeric id, which is logged and starts
        /// nothing; an unrecognised type also starts nothing.
        /// </summary>
        private void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
        {
            try
            {
                int intentId = Convert.ToInt32(id);
                switch (type)
                {
                    case "contact":
                        Intent contactModuleIntent = new Intent(this, typeof(ContactModuleActivity));
                        contactModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                        contactModuleIntent.PutExtra("moduleId", intentId);
                        this.StartActivity(contactModuleIntent);
                        break;
                    case "page":
                        Intent sitesModuleIntent = new Intent(this, typeof(PageModuleActivity));
                        sitesModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                        sitesModuleIntent.PutExtra("moduleId", intentId);
                        this.StartActivity(sitesModuleIntent);
                        break;
                    case "news":
                        Intent newsIntent = new Intent(this, typeof(NewsModuleActivity));
                        newsIntent.SetFlags(ActivityFlags.ReorderToFront);
                        newsIntent.PutExtra("moduleId", intentId);
                        this.StartActivity(newsIntent);
                        break;
                    case "simple-catalog":
                        Intent catalogModuleIntent = new Intent(this, typeof(CatalogCategoryListActivity));
                        catalogModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                        catalogModuleIntent.PutExtra("moduleId", intentId);
                        this.StartActivity(catalogModuleIntent);
                        break;
                    case "events":
                        Intent eventsModuleIntent = new Intent(this, typeof(EventsModuleActivity));
                        eventsModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                        eventsModuleIntent.PutExtra("moduleId", intentId);
                        this.StartActivity(eventsModuleIntent);
                        break;
                    case "photos":
                        Intent photogaleryModuleIntent = new Intent(this, typeof(PhotoGaleryModuleActivity));
                        photogaleryModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                        photogaleryModuleIntent.PutExtra("moduleId", intentId);
                        this.StartActivity(photogaleryModuleIntent);
                        break;
                    case "request-report":
                        Intent requestReportModuleIntent = new Intent(this, typeof(RequestModuleActivity));
                        requestReportModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                        requestReportModuleIntent.PutExtra("moduleId", intentId);
                        this.StartActivity(requestReportModuleIntent);
                        break;
                    case "order-catalog":
                        Intent orderModuleIntent;
                        // Same choice as in OnMenuListViewClick: Utils.getNumberofOrders picks
                        // basket history over the order catalog.
                        if (Utils.getNumberofOrders())
                        {
                            orderModuleIntent = new Intent(this, typeof(MyBasketHistoryActivity));
                        }
                        else
                        {
                            orderModuleIntent = new Intent(this, typeof(OrderCatalogModuleActivity));
                        }
                        orderModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
                        orderModuleIntent.PutExtra("moduleId", intentId);
                        this.StartActivity(orderModuleIntent);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Slides the menu content 400 px to the right over 500 ms. Two paths dismiss the popup:
        /// the animation's end event and TimeoutBeforeFinish on a separate thread after the same
        /// 500 ms.
        /// </summary>
        private void OnMenuSliderImgClick(object sender, EventArgs e)
        {
            Thread timeoutThread = new Thread(new ThreadStart(this.TimeoutBeforeFinish));
            TranslateAnimation animation = new TranslateAnimation(0, 400, 0, 0);
            animation.Duration = 500;
            // The close image is only reachable inside a shown menu, and showing one sets view
            // first.
            view.StartAnimation(animation);
            // Subscribed just after StartAnimation; the animation runs on later frames, so the end
            // event is still caught.
            animation.AnimationEnd += OnAniamtionEnd;

            timeoutThread.Start();
        }

        /// <summary>
        /// Dismisses the popup once the slide-out animation has ended.
        /// </summary>
        private void OnAniamtionEnd(object sender, Animation.AnimationEndEventArgs e)
        {
            this.popupWindow.Dismiss();
        }

        /// <summary>
        /// Builds and shows the PIN and client-name dialog, sets the pin and nameClient fields and
        /// the showPopUpContent flag, loads the stored client list into Utils.clients, and on a
        /// valid confirm saves the client and opens ContentLoaderActivity with its name and index.
        /// Any exception while building it is logged, and the dialog is not shown.
        /// </summary>
        private void ShowPinPopUp()
        {
            try
            {
                LayoutInflater layoutInflater = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);
                View popupViewPin = layoutInflater.Inflate(Resource.Layout.PopUpContentLoader, null, false);

                TextView txtMessage = popupViewPin.FindViewById<TextView>(Resource.Id.loader_content_message);
                TextView txtListClients = popupViewPin.FindViewById<TextView>(Resource.Id.loader_content_list_clients);
                TextView txtName = popupViewPin.FindViewById<TextView>(Resource.Id.loader_content_name);
                pin = popupViewPin.FindViewById<EditText>(Resource.Id.loader_content_pin);
                nameClient = popupViewPin.FindViewById<EditText>(Resource.Id.loader_content_name_client);
                Button buttonConfirm = popupViewPin.FindViewById<Button>(Resource.Id.buttonPopUpConfirm);
                Button buttonCancel = popupViewPin.FindViewById<Button>(Resource.Id.buttonPopUpCancel);
                ListView listClients = popupViewPin.FindViewById<ListView>(Resource.Id.loader_content_listview);

                pin.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                nameClient.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                buttonConfirm.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                buttonCancel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                txtMessage.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                txtListClients.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                txtName.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);

                string btnCancel = string.Empty;
                string messagedelete = string.Empty;
                string messagePIN = string.Empty;
                string messageClient = string.Empty;
                string messageWrongPIN = string.Empty;
                string messageInternet = string.Empty;

                // Only "it" and "en" get labels and messages; for any other language the labels
                // keep their layout text and all messages, including the cancel button text, stay
                // empty.
                if (Utils.selectedLanguage == "it")
                {
                    txtMessage.Text = "Si prega di inserire il PIN:";
                    txtName.Text = "Nome del cliente:";
                    txtListClients.Text = "Elenco clienti:";
                    btnCancel = "Esci";
                    messagedelete = "Vuoi eliminare il record?";

                    messagePIN = "Inserire PIN!";
                    messageClient = "Inserire il nome del cliente!";
                    messageWrongPIN = "PIN sbagliato";
                    messageInternet = "Nessuna connessione Internet!";
                }
                else if (Utils.selectedLanguage == "en")
                {
                    txtMessage.Text = "Please insert Pin number:";
                    txtName.Text = "Client name:";
                    txtListClients.Text = "List of Clients:";
                    btnCancel = "Cancel";
                    messagedelete = "Do you want to delete the record?";

                    messagePIN = "Insert PIN!";
                    messageClient = "Insert client name!";
                    messageWrongPIN = "Wrong PIN";
                    messageInternet = "No Internet Connection!";
                }

                buttonCancel.Text = btnCancel;

                // A custom-view AlertDialog with a transparent window background and no spacing
                // around the view; touches outside it do not cancel it.
                AlertDialog popupWindowPin = new AlertDialog.Builder(this).Create();
                popupWindowPin.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                popupWindowPin.SetCanceledOnTouchOutside(false);
                popupWindowPin.SetView(popupViewPin, 0, 0, 0, 0);

                // Stored clients are loaded into the shared Utils.clients; a null result becomes
                // an empty list, so the adapter, the lookups and the add below work on an empty
                // store.
                Utils.clients = Utils.LoadClientModules4Loader();
                if (Utils.clients == null)
                {
                    Utils.clients = new List<ClientModules>();
                }

                PopupListAdapter adapterList = new PopupListAdapter(this, Utils.clients);
                listClients.Adapter = adapterList;
                // Tapping a client copies its name into the name field.
                listClients.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) => OnListItemClick(sender, e, nameClient);

                // A long press asks for confirmation. OK removes the client at the pressed
                // position, saves the list and attaches a new adapter built from the updated list.
                listClients.ItemLongClick += (sender, e) =>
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
                    alertDialog.SetButton2(btnCancel, (sender1, e1) => alertDialog.Dismiss());
                    alertDialog.Show();
                };

                // An empty PIN only sets a red hint; the name check below still runs. An empty
                // name sets a red hint and stops there. With a name present, the internet check
                // follows, then the PIN check.
                buttonConfirm.Click += (sender3, e3) =>
                {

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
                        // checkPin runs first, and the PIN must also be exactly 4 characters long.
                        if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4)
                        {
                            string clientName = nameClient.Text.ToString();
                            ClientModules currentClient = null;
                            try
                            {
                                // Single throws when no client matches the typed name ignoring
                                // case, and the catch then adds a new client with that name.
                                currentClient = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                            }
                            catch
                            {
                                ClientModules newClient = new ClientModules()
                                {
                                    Clientname = clientName
                                };
                                Utils.clients.Add(newClient);
                            }

                            // Saves first, then looks the client up again to get its position. A
                            // new client appended to a list of 3 ends up at index 3.
                            Utils.SaveClientModules4Loader(this);
                            ClientModules currentclient = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                            int index = Utils.clients.IndexOf(currentclient);

                            // ContentLoaderActivity receives the client's name and its index in
                            // Utils.clients.
                            Intent intent = new Intent(this, typeof(ContentLoaderActivity));
                            intent.SetFlags(ActivityFlags.ReorderToFront);
                            intent.PutExtra("nameClient", clientName);
                            intent.PutExtra("ClientIndex", index);
                            this.StartActivity(intent);

                            popupWindowPin.Dismiss();
                        }
                        else
                        {
                            // A wrong PIN clears the field and shows the wrong-PIN message as a
                            // red hint; the dialog stays open.
                            pin.Text = string.Empty;
                            pin.Hint = messageWrongPIN;
                            pin.SetHintTextColor(Color.ParseColor("#fffe0000"));
                        }
                    }
                    else
                    {
                        // Without an internet connection the dialog closes and the no-connection
                        // message is shown.
                        popupWindowPin.Dismiss();
                        Utils.displayError(messageInternet, this);
                    }
                };

                // Fires on every dismissal path (confirm, cancel, no internet), so a later
                // OnSaveInstanceState no longer asks OnCreate to reopen the dialog.
                popupWindowPin.DismissEvent += (sender1, e1) =>
                {
                    showPopUpContent = false;
                };

                buttonCancel.Click += (sender4, e4) => popupWindowPin.Dismiss();

                popupWindowPin.Show();
                // Set after Show, marking the dialog as open for OnSaveInstanceState.
                showPopUpContent = true;
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// The position indexes Utils.clients, the list the current adapter was built from, and the
        /// client's name is copied into the name field.
        /// </summary>
        void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
        {
            txtNameClient.Text = Utils.clients[e.Position].Clientname;
        }

        #region Animation.IAnimationListener implementation
        /// <summary>
        /// Does nothing; the slide-out dismissal goes through the AnimationEnd event instead.
        /// </summary>
        void Animation.IAnimationListener.OnAnimationEnd(Animation animation)
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        void Animation.IAnimationListener.OnAnimationRepeat(Animation animation)
        {
        }

        /// <summary>
        /// Starts the given animation on the side-menu view stored in view.
        /// </summary>
        void Animation.IAnimationListener.OnAnimationStart(Animation animation)
        {
            view.StartAnimation(animation);
        }
        #endregion

        /// <summary>
        /// Runs on its own thread: it waits 500 ms, the length of the slide-out animation, then
        /// dismisses the popup on the UI thread.
        /// </summary>
        private void TimeoutBeforeFinish()
        {
            try
            {
                Thread.Sleep(500);
                RunOnUiThread(() =>
                {
                    this.popupWindow.Dismiss();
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

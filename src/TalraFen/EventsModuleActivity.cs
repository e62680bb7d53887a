/*
 * Shows one events module from the app's downloaded content. The activity finds the module in the
 * shared client_modules data by the moduleId extra and builds list rows from its events, each with
 * a formatted date heading, a title and the first image name. It also builds a bottom navigation
 * bar and a slide-in overflow menu from main_menu. OnCreate builds everything once. OnNewIntent
 * rebuilds the title, list and bottom bar when a ReorderToFront Intent, such as the ones built in
 * the handlers below, brings the running instance forward with another moduleId. The click
 * handlers turn a menu entry's type and id into an Intent for the matching module screen, and the
 * overflow menu can open a PIN dialog whose open state and typed text survive recreation through
 * the saved Bundle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Java.Util;
using System.Threading;
using System.Globalization;

namespace TalraFen
{
    /// <summary>
    /// The theme turns off window animations. The class implements Animation.IAnimationListener so
    /// that animations built on menu taps can report back to it. Nearly every lifecycle method and
    /// handler wraps its body in try/catch and passes exceptions to Utils.writeToDeviceLog. A
    /// malformed JSON entry therefore ends that step with a log entry rather than crashing the
    /// screen, and anything built before the failing line stays on screen.
    /// </summary>
    [Activity(Label = "EventsModuleActivity", Theme = "@style/noAnimTheme", HardwareAccelerated = true)]
    public class EventsModuleActivity : BaseActivity, Animation.IAnimationListener
    {

        /// <summary>
        /// Holds the client_modules entry whose id text equals moduleId's text. It stays null when
        /// no entry matches, which leaves the title at "No data" and the events list without an
        /// adapter.
        /// </summary>
        JToken currentPageModuleJToken = null;
        /// <summary>
        /// Holds the events array for the chosen language. The item click handler reads it again to
        /// check the tapped position and to pass the whole array on as JSON text, so it must belong
        /// to the same module the list rows were built from.
        /// </summary>
        JToken eventsArrayJToken;
        RelativeLayout topBarLayout;
        LinearLayout bgLayout;
        TextView txtTitle;
        LinearLayout bottomBar;
        /// <summary>
        /// A new PopupWindow is created on every tap of the top bar menu button. The menu item
        /// handler, the animation end handler and the timer thread all dismiss the one stored here,
        /// so it must be set by a menu tap before any of them run.
        /// </summary>
        PopupWindow popupWindow;
        /// <summary>
        /// Inflated once in OnCreate and reused as the content of every popup window. Because a
        /// view can belong to only one parent, it is detached from any earlier container before
        /// each show.
        /// </summary>
        View popupView;

        /// <summary>
        /// menuListView lists the overflow entries inside popupView, and eventsListView shows one
        /// row per event of the current module.
        /// </summary>
        ListView menuListView, eventsListView;
        /// <summary>
        /// Rebuilt whenever the list is rebuilt. OnStop uses it only to refresh the rows after
        /// clearing their checked state.
        /// </summary>
        EventsModuleItemAdapter eventsListAdapter;

        /// <summary>
        /// Read from the moduleId Intent extra, with 1 as the default. It is compared as text
        /// against the JSON ids to find the module and to mark the active bottom bar button, and it
        /// is forwarded to the details screen.
        /// </summary>
        int moduleId;
        /// <summary>
        /// Holds the overflow menu entries. The menu click handler indexes this list by the tapped
        /// position, so its order must match the list given to TopMenuListAdapter.
        /// </summary>
        List<TopMenuListInfo> itemsTop;
        /// <summary>
        /// Arrow image inside the popup layout; tapping it slides the menu out and closes it.
        /// </summary>
        ImageView sliderImgMenu;
        /// <summary>
        /// Content view of the popup currently shown. It is the target of the slide-out animation
        /// in OnMenuSliderImgClick and of the listener's start callback.
        /// </summary>
        View view;
        /// <summary>
        /// Divider under the title bar. It is removed from the layout when the list ends up with no
        /// rows in OnCreate.
        /// </summary>
        LinearLayout layoutDivider;

        /// <summary>
        /// PIN and client name fields of the most recent PIN dialog. ShowPinPopUp replaces them on
        /// each call, and they stay null until it has run once.
        /// </summary>
        EditText pin;
        EditText nameClient;
        /// <summary>
        /// True from the moment the PIN dialog is shown until it is dismissed. OnSaveInstanceState
        /// stores it so that a recreated activity can reopen the dialog with the same typed text.
        /// </summary>
        Boolean showPopUpContent = false;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            try
            {
                // Reloads the shared Utils.jsonObject first, because every lookup below reads
                // client_modules and main_menu from it.
                Utils.loadApplicationData();

                // Sets the layout before any FindViewById call. Each view lookup below depends on
                // this layout holding those ids.
                SetContentView(Resource.Layout.layout_module_events);
                // An Intent without the extra falls back to module 1.
                moduleId = Intent.GetIntExtra("moduleId", 1);

                // Searches by the id's text form, and the first match wins. Example: moduleId 7
                // matches an entry whose id is the number 7 or the string "7", because
                // JValue.ToString prints both as 7.
                foreach (JToken cmod in Utils.jsonObject["client_modules"])
                {
                    Console.WriteLine(cmod["id"]);
                    if (cmod["id"].ToString().Equals(moduleId.ToString()))
                    {
                        currentPageModuleJToken = cmod;
                        break;
                    }
                }

                // linearLayout1 is the root that the entry animation plays on. OnDestroy also
                // starts unbinding drawables from it.
                bgLayout = FindViewById<LinearLayout>(Resource.Id.linearLayout1);

                txtTitle = FindViewById<TextView>(Resource.Id.txt_page_category_title);
                ImageView topBarMenuBtn = FindViewById<ImageView>(Resource.Id.topbar_menu_button);
                topBarLayout = FindViewById<RelativeLayout>(Resource.Id.topbar_layout);
                eventsListView = FindViewById<ListView>(Resource.Id.eventsList);
                layoutDivider = FindViewById<LinearLayout>(Resource.Id.divider);
                bottomBar = FindViewById<LinearLayout>(Resource.Id.bottomBar);

                // Plays the entry animation on the background layout. OnNewIntent plays it again
                // when the screen is rebuilt for another module.
                Animation animation = AnimationUtils.LoadAnimation(this, Resource.Animation.test);
                bgLayout.Animation = animation;
                bgLayout.StartAnimation(animation);

                // The title uses the title font from Consts, loaded through TypeFaces.
                txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);

                // Uses a raw Touch handler rather than Click so the button can be tinted while
                // pressed and the menu opened on release.
                topBarMenuBtn.Touch += OnTopBarMenuBtnTouch;

                // Placeholder title. It remains when the module, its fields_content or the chosen
                // language block is missing.
                txtTitle.SetText("No data", TextView.BufferType.Normal);

                if (currentPageModuleJToken != null && currentPageModuleJToken["fields_content"] != null)
                {
                    string currentlySelectedLanguage;
                    string availableLanguage = Utils.getAvailableLanguage(currentPageModuleJToken["fields_content"]);

                    // A language the user has picked takes priority. Otherwise the language that
                    // Utils.getAvailableLanguage returns for this module's fields_content is used.
                    if (Utils.selectedLanguage != "")
                    {
                        currentlySelectedLanguage = Utils.selectedLanguage;
                    }
                    else {
                        currentlySelectedLanguage = availableLanguage;
                    }

                    // Both must be non-empty, and the module must hold the chosen language, before
                    // the title and events are read for it.
                    if (availableLanguage != "" && currentlySelectedLanguage != "" && currentPageModuleJToken["fields_content"][currentlySelectedLanguage] != null)
                    {
                        // The language block must have a title key. Its text replaces the "No
                        // data" placeholder.
                        String pageTitle = currentPageModuleJToken["fields_content"][currentlySelectedLanguage]["title"].ToString();
                        txtTitle.SetText(pageTitle, TextView.BufferType.Normal);

                        // Can be null when the language block has no events key. In that case no
                        // adapter is set, the list stays empty and the divider is removed below.
                        eventsArrayJToken = currentPageModuleJToken["fields_content"][currentlySelectedLanguage]["events"];

                        if (eventsArrayJToken != null)
                        {
                            var items = new List<EventsListItem>();
                            // Each array element becomes one row in array order. Row positions
                            // then match the indexes that the item click handler passes to the
                            // details screen.
                            foreach (JToken eventItem in eventsArrayJToken)
                            {
                                if (eventItem != null)
                                {
                                    // Each row carries Heading (the date text), SubHeading (the
                                    // title) and ImageName for EventsModuleItemAdapter.
                                    EventsListItem newItem = new EventsListItem();

                                    DateTime startDate;
                                    // TryParseExact accepts only the exact pattern yyyy-MM-dd
                                    // HH:mm:ss in the invariant culture. A missing date becomes an
                                    // empty string, which fails to parse. On failure the out value
                                    // is DateTime.MinValue, so such an event shows that date at
                                    // 00:00. The return value is not checked.
                                    DateTime.TryParseExact((eventItem["eventStart"]["date"] != null) ? eventItem["eventStart"]["date"].ToString() : "", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate);

                                    DateTime endDate;
                                    DateTime.TryParseExact((eventItem["eventEnd"]["date"] != null) ? eventItem["eventEnd"]["date"].ToString() : "", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out endDate);
                                    
                                    string eventDate = "";
                                    // Compares the two dates as dd/MM/yyyy text to detect a
                                    // single-day event. Example: start 18:00:00 and end 20:30:00
                                    // on the same day give "DAY -- 18:00 - 20:30", while equal
                                    // start and end times give only "DAY -- 18:00". The "/" in
                                    // these patterns prints as the current culture's date
                                    // separator.
                                    if (startDate.ToString("dd/MM/yyyy").Equals(endDate.ToString("dd/MM/yyyy")))
                                    {
                                        eventDate += startDate.ToString("dd/MM/yyyy");

                                        if (startDate.ToString("HH:mm").Equals(endDate.ToString("HH:mm")))
                                        {
                                            eventDate += " -- " + startDate.ToString("HH:mm");
                                        }
                                        else {
                                            eventDate += " -- " + startDate.ToString("HH:mm") + " - " + endDate.ToString("HH:mm");
                                        }
                                    }
                                    else {
                                        // A multi-day event shows each date next to its own time,
                                        // as "start date - start time -- end date - end time".
                                        // Example: a start at 18:00 and an end at 02:00 the next
                                        // day give "DAY1 - 18:00 -- DAY2 - 02:00".
                                        eventDate += startDate.ToString("dd/MM/yyyy") + " - " + startDate.ToString("HH:mm") + " -- " + endDate.ToString("dd/MM/yyyy") + " - " + endDate.ToString("HH:mm");
                                    }

                                    newItem.Heading = eventDate;
                                    // A missing title becomes an empty subheading rather than a
                                    // null.
                                    newItem.SubHeading = eventItem["title"] != null ? eventItem["title"].ToString() : "";
                                    newItem.ImageName = "";
                                    // Only the first image's name is used. A missing, empty or
                                    // nameless images array leaves ImageName as the empty string
                                    // set just above.
                                    if (eventItem["images"] != null && eventItem["images"].HasValues && eventItem["images"][0] != null && eventItem["images"][0]["name"] != null)
                                    {
                                        newItem.ImageName = eventItem["images"][0]["name"].ToString();
                                    }

                                    items.Add(newItem);
                                }
                            }

                            // The adapter is created only when an events array exists. Otherwise
                            // the ListView keeps no adapter.
                            eventsListAdapter = new EventsModuleItemAdapter(this, items);
                            eventsListView.Adapter = eventsListAdapter;
                        }
                    }
                }

                // With no adapter or no rows the ListView reports zero items, and the divider
                // under the title is taken out of the layout.
                if (eventsListView.Count < 1)
                {
                    layoutDivider.Visibility = ViewStates.Gone;
                }

                // Attached once here. OnNewIntent swaps adapters without adding handlers again, so
                // this single handler serves every later list.
                eventsListView.ItemClick += OnEventsListViewItemClick;

                // Counts the main_menu entries that take a bottom bar slot. Only slots 1 to 5 get
                // a button.
                int i = 0;

                // Collects every main_menu entry except home-page, in menu order, as candidates
                // for the overflow menu. The first five are dropped further down because the
                // bottom bar already shows them.
                itemsTop = new List<TopMenuListInfo>();
                if (Utils.jsonObject["main_menu"] != null)
                {
                    foreach (JToken menu in Utils.jsonObject["main_menu"])
                    {
                        TopMenuListInfo infoT = new TopMenuListInfo();
                        infoT.Name = menu["name"].ToString();
                        infoT.Type = menu["type"].ToString();
                        infoT.Id = menu["id"].ToString();

                        if (!infoT.Type.Equals("home-page"))
                        {
                            itemsTop.Add(infoT);
                        }
                    }
                }

                // Creates one button per slot. Each button is a vertical layout with layout weight
                // 1 in the bar, holding an icon above a label.
                foreach (JToken menu2 in Utils.jsonObject["main_menu"])
                {
                    Console.WriteLine(menu2["id"]);
                    Console.WriteLine(menu2["type"]);
                    Console.WriteLine(menu2["name"]);

                    LinearLayout bottomBarLayout = new LinearLayout(this);
                    bottomBarLayout.Orientation = Android.Widget.Orientation.Vertical;
                    LinearLayout.LayoutParams layoutParamsBottomBarLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);
                    bottomBarLayout.LayoutParameters = layoutParamsBottomBarLayout;

                    ImageView imgBottomBar = new ImageView(this);
                    TextView txtBottomBar = new TextView(this);

                    LinearLayout.LayoutParams layoutParamsTop = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);
                    LinearLayout.LayoutParams layoutParamsBottom = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2f);

                    // The icon keeps its aspect ratio, has weight 1 and a 5 dp top margin. The
                    // label has weight 2, is centred horizontally and uses 12 dp text converted to
                    // pixels by Utils.fromDpToPx.
                    imgBottomBar.SetAdjustViewBounds(true);
                    layoutParamsTop.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                    imgBottomBar.LayoutParameters = layoutParamsTop;
                    txtBottomBar.LayoutParameters = layoutParamsBottom;
                    txtBottomBar.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
                    txtBottomBar.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                    txtBottomBar.Gravity = GravityFlags.CenterHorizontal;

                    // i goes up before the type test and comes back down for home-page. Home-page
                    // therefore never uses a slot, while every other entry does, even a type with
                    // no branch below. Example: home-page, page, news, video, events, contact,
                    // photos end at i = 0, 1, 2, 3, 4, 5, 6. video takes slot 3 with no button and
                    // photos at slot 6 is left out, so four buttons appear.
                    i++;
                    bottomBarLayout.SetBackgroundResource(Resource.Drawable.bottom_bar_button_border);

                    if (menu2["type"].ToString().Equals("home-page"))
                    {
                        i--;
                        continue;
                    }
                    else if (menu2["type"].ToString().Equals("page") && i <= 5)
                    {
                        // The entry for the module on screen is marked Selected and gets a white
                        // icon and white text. The other entries use the blue icon and
                        // colorBottomBarMain.
                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_ribbon_white);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            // The lambda hands this entry's type and id to OnBottomBarTouch, which
                            // maps them to the target activity. Tapping the selected button opens
                            // the same module again.
                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            // Buttons are added in menu order, so the bar keeps the order of
                            // main_menu.
                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_page_blue);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                    else if (menu2["type"].ToString().Equals("contact") && i <= 5)
                    {
                        // Same build as the page branch with the contact icon pair. Each known
                        // type after this one follows the same pattern with its own pair of white
                        // and blue drawables.
                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_contact_white);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_contact_blue);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                    else if (menu2["type"].ToString().Equals("news") && i <= 5)
                    {
                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_news_white);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_news_blue);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                    else if (menu2["type"].ToString().Equals("events") && i <= 5)
                    {
                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_events_white);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_events_blue);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                    else if (menu2["type"].ToString().Equals("simple-catalog") && i <= 5)
                    {

                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_catalog_white);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_catalog_blue);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                    else if (menu2["type"].ToString().Equals("photos") && i <= 5)
                    {

                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.fotografii_white_56);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.fotografii_blue_56);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                    else if (menu2["type"].ToString().Equals("order-catalog") && i <= 5)
                    {

                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.comanda_white_56);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.comanda_blue_56);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                    else if (menu2["type"].ToString().Equals("request-report") && i <= 5)
                    {
                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.defect_white_56);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.defect_blue_56);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                }

                // The bottom bar takes the first five non-home-page entries, so only the rest go
                // to the overflow menu. With fewer than five, every entry already has a slot and
                // the list is emptied. Example: seven non-home-page entries leave the sixth and
                // seventh in the menu.
                if (itemsTop.Count >= 5)
                {
                    itemsTop.RemoveRange(0, 5);
                }
                else {
                    itemsTop.Clear();
                }

                // Fixed entries follow in this order: invite, the home page entry when Utils finds
                // one, settings, and content for sales agents. The menu click handler recognises
                // them by Type.
                TopMenuListInfo inviteButton;
                inviteButton = new TopMenuListInfo();
                inviteButton.Type = "invite";
                itemsTop.Add(inviteButton);

                TopMenuListInfo HomePage;
                HomePage = Utils.getHomePageModuleMenuEntry();
                if (HomePage != null)
                {
                    itemsTop.Add(HomePage);
                }

                TopMenuListInfo settingsInfo;
                settingsInfo = new TopMenuListInfo();
                settingsInfo.Type = "settings";
                itemsTop.Add(settingsInfo);

                // The content entry appears only when the user info has salesAgent equal to true,
                // compared as lowercase text. Both a JSON true, which prints as "True", and the
                // string "true" qualify.
                if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
                {
                    TopMenuListInfo contentButton;
                    contentButton = new TopMenuListInfo();
                    contentButton.Type = "content";
                    itemsTop.Add(contentButton);
                }

                LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                // The menu layout is inflated once, without a parent. OnTopBarMenuBtnTouch then
                // places it into each new PopupWindow.
                popupView = layoutInflater.Inflate(Resource.Layout.layout_menu_list, null);
                menuListView = popupView.FindViewById<ListView>(Resource.Id.menu_ListViewTableC);
                sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.popupslidere);
                sliderImgMenu.Click += OnMenuSliderImgClick;

                // The adapter is built over itemsTop itself, so positions from the menu click
                // match indexes into itemsTop.
                menuListView.Adapter = new TopMenuListAdapter(this, itemsTop);
                menuListView.ItemClick += OnMenuListViewClick;

                // Reopens the PIN dialog when the saved state says it was open. A new thread posts
                // the work back to the UI thread, so it runs after OnCreate has returned. pin and
                // nameClient exist only after ShowPinPopUp has run, which is why the saved text is
                // restored after it.
                if (bundle != null && bundle.GetBoolean("showPopUpContentSave"))
                {
                    new Thread(new ThreadStart(delegate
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
                    })).Start();
                }

            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Reached when a ReorderToFront Intent brings this instance to the front, for example from
        /// the events case in either click handler below. It replays the entry animation and
        /// rebuilds the title, list and bottom bar for the new moduleId, but it does not rebuild
        /// the overflow menu made in OnCreate.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            try
            {
                // Replacing Intent makes later reads, such as the notification check in OnResume,
                // see the new extras rather than those of the first launch.
                Intent = intent;

                Animation animation = AnimationUtils.LoadAnimation(this, Resource.Animation.test);
                bgLayout.Animation = animation;
                bgLayout.StartAnimation(animation);

                // Reloads the shared data in case it changed while another screen was in front.
                Utils.loadApplicationData();

                // Clearing the adapter first means the list is empty even when the new module has
                // no events.
                eventsListView.Adapter = null;
                // Same lookup as in OnCreate, comparing ids as text.
                moduleId = intent.GetIntExtra("moduleId", 1);
                foreach (JToken cmod in Utils.jsonObject["client_modules"])
                {
                    Console.WriteLine(cmod["id"]);
                    if (cmod["id"].ToString().Equals(moduleId.ToString()))
                    {
                        currentPageModuleJToken = cmod;
                        break;
                    }
                }

                // Resets the title so that a module without usable content does not keep the
                // previous module's title.
                txtTitle.SetText("No data", TextView.BufferType.Normal);

                if (currentPageModuleJToken != null && currentPageModuleJToken["fields_content"] != null)
                {
                    string currentlySelectedLanguage;
                    string availableLanguage = Utils.getAvailableLanguage(currentPageModuleJToken["fields_content"]);

                    if (Utils.selectedLanguage != "")
                    {
                        currentlySelectedLanguage = Utils.selectedLanguage;
                    }
                    else {
                        currentlySelectedLanguage = availableLanguage;
                    }

                    // Same title and events build as in OnCreate, with the same parse rules and
                    // the same heading for single-day events.
                    if (availableLanguage != "" && currentlySelectedLanguage != "")
                    {
                        String pageTitle = currentPageModuleJToken["fields_content"][currentlySelectedLanguage]["title"].ToString();
                        txtTitle.SetText(pageTitle, TextView.BufferType.Normal);

                        eventsArrayJToken = currentPageModuleJToken["fields_content"][currentlySelectedLanguage]["events"];

                        if (eventsArrayJToken != null)
                        {
                            var items = new List<EventsListItem>();
                            foreach (JToken eventItem in eventsArrayJToken)
                            {
                                if (eventItem != null)
                                {
                                    EventsListItem newItem = new EventsListItem();

                                    DateTime startDate;
                                    DateTime.TryParseExact((eventItem["eventStart"]["date"] != null) ? eventItem["eventStart"]["date"].ToString() : "", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate);

                                    DateTime endDate;
                                    DateTime.TryParseExact((eventItem["eventEnd"]["date"] != null) ? eventItem["eventEnd"]["date"].ToString() : "", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out endDate);

                                    string eventDate = "";
                                    if (startDate.ToString("dd/MM/yyyy").Equals(endDate.ToString("dd/MM/yyyy")))
                                    {
                                        eventDate += startDate.ToString("dd/MM/yyyy");                                        

                                        if (startDate.ToString("HH:mm").Equals(endDate.ToString("HH:mm")))
                                        {
                                            eventDate += " -- " + startDate.ToString("HH:mm");
                                        }
                                        else
                                        {
                                            eventDate += " -- " + startDate.ToString("HH:mm") + " - " + endDate.ToString("HH:mm");
                                        }
                                    }
                                    else{
                                        // Multi-day events here show both dates first and then
                                        // both times, as "start date - end date -- start time -
                                        // end time". Example: 18:00 one day to 02:00 the next
                                        // gives "DAY1 - DAY2 -- 18:00 - 02:00".
                                        eventDate += startDate.ToString("dd/MM/yyyy") + " - " + endDate.ToString("dd/MM/yyyy");
                                        eventDate += " -- " + startDate.ToString("HH:mm") + " - " + endDate.ToString("HH:mm");
                                    }

                                    newItem.Heading = eventDate;
                                    newItem.SubHeading = eventItem["title"] != null ? eventItem["title"].ToString() : "";
                                    newItem.ImageName = "";
                                    if (eventItem["images"] != null && eventItem["images"].HasValues && eventItem["images"][0] != null && eventItem["images"][0]["name"] != null)
                                    {
                                        newItem.ImageName = eventItem["images"][0]["name"].ToString();
                                    }

                                    items.Add(newItem);
                                }
                            }

                            eventsListAdapter = new EventsModuleItemAdapter(this, items);
                            eventsListView.Adapter = eventsListAdapter;
                        }
                    }
                }

                // The old buttons are removed so the loop below does not append a second set. The
                // loop restarts i at zero and uses the same slot rule as OnCreate.
                if (bottomBar != null)
                {
                    bottomBar.RemoveAllViews();
                }

                int i = 0;
                foreach (JToken menu2 in Utils.jsonObject["main_menu"])
                {
                    Console.WriteLine(menu2["id"]);
                    Console.WriteLine(menu2["type"]);
                    Console.WriteLine(menu2["name"]);

                    LinearLayout bottomBarLayout = new LinearLayout(this);
                    bottomBarLayout.Orientation = Android.Widget.Orientation.Vertical;
                    LinearLayout.LayoutParams layoutParamsBottomBarLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);
                    bottomBarLayout.LayoutParameters = layoutParamsBottomBarLayout;

                    ImageView imgBottomBar = new ImageView(this);
                    TextView txtBottomBar = new TextView(this);

                    LinearLayout.LayoutParams layoutParamsTop = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);
                    LinearLayout.LayoutParams layoutParamsBottom = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2f);

                    imgBottomBar.SetAdjustViewBounds(true);
                    layoutParamsTop.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                    imgBottomBar.LayoutParameters = layoutParamsTop;
                    txtBottomBar.LayoutParameters = layoutParamsBottom;
                    txtBottomBar.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
                    txtBottomBar.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                    txtBottomBar.Gravity = GravityFlags.CenterHorizontal;

                    i++;
                    bottomBarLayout.SetBackgroundResource(Resource.Drawable.bottom_bar_button_border);

                    // home-page is skipped without using a slot, exactly as in OnCreate.
                    if (menu2["type"].ToString().Equals("home-page"))
                    {
                        i--;
                        continue;
                    }
                    else if (menu2["type"].ToString().Equals("page") && i <= 5)
                    {
                        // The selected button now follows the new moduleId, so the highlight moves
                        // to the module just opened.
                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_ribbon_white);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_page_blue);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                    else if (menu2["type"].ToString().Equals("contact") && i <= 5)
                    {
                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_contact_white);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_contact_blue);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                    else if (menu2["type"].ToString().Equals("news") && i <= 5)
                    {
                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_news_white);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_news_blue);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                    else if (menu2["type"].ToString().Equals("events") && i <= 5)
                    {
                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_events_white);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_events_blue);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                    else if (menu2["type"].ToString().Equals("simple-catalog") && i <= 5)
                    {

                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_catalog_white);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.bottom_bar_icon_catalog_blue);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                    else if (menu2["type"].ToString().Equals("photos") && i <= 5)
                    {

                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.fotografii_white_56);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.fotografii_blue_56);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                    else if (menu2["type"].ToString().Equals("order-catalog") && i <= 5)
                    {

                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.comanda_white_56);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.comanda_blue_56);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                    else if (menu2["type"].ToString().Equals("request-report") && i <= 5)
                    {

                        if (menu2["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottomBarLayout.Selected = true;
                            imgBottomBar.SetImageResource(Resource.Drawable.defect_white_56);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorWhite));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                        else {
                            imgBottomBar.SetImageResource(Resource.Drawable.defect_blue_56);
                            txtBottomBar.Text = menu2["name"].ToString();
                            txtBottomBar.SetTextColor(Resources.GetColor(Resource.Color.colorBottomBarMain));

                            bottomBarLayout.AddView(imgBottomBar);
                            bottomBarLayout.AddView(txtBottomBar);

                            String menuType = menu2["type"].ToString();
                            String menuid = menu2["id"].ToString();
                            bottomBarLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottomBarLayout);
                        }
                    }
                }
                // Requests a garbage collection after the old adapter and buttons have been
                // dropped.
                GC.Collect();
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        protected override void OnResume()
        {
            try
            {
                base.OnResume();
                // When the screen was opened from a notification, reports that notificationId as
                // read. This runs on every resume while the current Intent carries
                // fromNotification.
                if (Intent.GetBooleanExtra("fromNotification", false))
                {
                    Api.postReadNotification(Intent.GetStringExtra("notificationId"));
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();

            // Clears any checked rows and asks the adapter to redraw, so no row is shown as
            // selected when the screen comes back.
            if (eventsListAdapter != null) { eventsListView.ClearChoices(); eventsListAdapter.NotifyDataSetChanged(); }

            // Requests a collection each time the activity leaves the screen.
            GC.Collect();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            try
            {
                // Skipped when OnCreate never set bgLayout.
                if (bgLayout != null)
                {
                    unbindDrawables(bgLayout);
                }

                GC.Collect();
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Walks the view tree from rootView to release drawables and Java peers when the activity
        /// is destroyed.
        /// </summary>
        private void unbindDrawables(View rootView)
        {

            try
            {

                // Clearing the background drawable's callback stops it from keeping a reference
                // back to the view.
                if (rootView.Background != null)
                {
                    rootView.Background.SetCallback(null);
                }
                if (rootView is ViewGroup)
                {
                    // Recurses depth first, then disposes each child's managed wrapper. The
                    // children are detached only after the loop, so ChildCount and the indexes
                    // stay valid while it runs.
                    for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++)
                    {
                        unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
                        ((ViewGroup)rootView).GetChildAt(i).Dispose();
                    }
                    // AdapterView subclasses such as ListView throw UnsupportedOperationException
                    // from RemoveAllViews, so that case is ignored and the walk goes on.
                    try
                    {

                        ((ViewGroup)rootView).RemoveAllViews();
                    }
                    catch (Java.Lang.UnsupportedOperationException)
                    {
                    }
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
        {
            try
            {
                ImageView me = (ImageView)sender;

                // Down darkens the button by multiplying it with the grey 100,100,100. Cancel and
                // Up clear the tint, and only Up opens the menu.
                if (e.Event.Action == MotionEventActions.Down)
                {
                    me.SetColorFilter(new Android.Graphics.Color(100, 100, 100), Android.Graphics.PorterDuff.Mode.Multiply);
                }

                if (e.Event.Action == MotionEventActions.Cancel)
                {
                    me.ClearColorFilter();
                }

                if (e.Event.Action == MotionEventActions.Up)
                {
                    me.ClearColorFilter();

                    // A fresh window is built on every release. It is as wide as the popupWidth
                    // dimension and as tall as its parent, and Focusable lets it take focus. Of
                    // the two OutsideTouchable assignments, the later one, false, is the one in
                    // effect.
                    popupWindow = new PopupWindow(this);
                    popupWindow.Touchable = true;
                    popupWindow.Focusable = true;
                    popupWindow.OutsideTouchable = true;

                    var ph = Resources.GetDimension(Resource.Dimension.popupWidth);
                    popupWindow.Width = (int)ph;
                    popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
                    popupWindow.OutsideTouchable = false;
                    popupWindow.ContentView = popupView;
                    popupWindow.SetBackgroundDrawable(new Android.Graphics.Drawables.BitmapDrawable());

                    // popupView is reused across windows, so it is first taken out of any
                    // container it still belongs to.
                    if (popupView.Parent != null)
                    {
                        ((ViewGroup)popupView.Parent).RemoveView(popupView);
                    }
                    // Stored so the slide-out in OnMenuSliderImgClick animates this window's
                    // content.
                    view = popupWindow.ContentView;
                    // Shown at the top right of the window holding the tapped button.
                    popupWindow.ShowAtLocation(sender as View, GravityFlags.Right | GravityFlags.Top, 0, 0);

                    TranslateAnimation anim = new TranslateAnimation(400, 0, 0, 0);
                    anim.Duration = 500;
                    anim.SetAnimationListener(this);
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The popup is closed before dispatch for every entry type.
                popupWindow.Dismiss();

                // Fixed entries are matched by Type from itemsTop, ignoring case. Module entries
                // fall through to the switch further down.
                if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
                {
                    // Settings opens the language screen, reordering an existing instance to the
                    // front.
                    Intent newAct = new Intent(this, typeof(LanguageSetupActivity));
                    newAct.SetFlags(ActivityFlags.ReorderToFront);
                    this.StartActivity(newAct);
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
                {

                    string error = string.Empty;
                    // Content loading is offered only when Api.CheckModules4Loader returns true.
                    // Otherwise the error text it returns is shown in a message.
                    bool isModule = Api.CheckModules4Loader(this, out error);
                    if (isModule)
                    {
                        ShowPinPopUp();
                    }
                    else {
                        Utils.displayMessage("Error", error, this);
                    }
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
                {
                    // Wait text in Italian or English. Any other language shows the progress
                    // dialog with an empty message.
                    string ss = "";
                    if (Utils.selectedLanguage == "it")
                    {
                        ss = "Attendere";
                    }
                    else if (Utils.selectedLanguage == "en")
                    {
                        ss = "Wait";
                    }

                    var progressDialog = ProgressDialog.Show(this, "", ss, false);

                    // A pool thread waits one second, calls InviteFriendAlert on that thread, and
                    // then closes the progress dialog back on the UI thread.
                    ThreadPool.QueueUserWorkItem(o =>
                    {
                        Thread.Sleep(1000);

                        new InviteFriend().InviteFriendAlert(this);

                        RunOnUiThread(() =>
                        {
                            progressDialog.Dismiss();
                        });
                    });
                }
                else {
                    int id = 1;
                    TopMenuListAdapter mAdapter = (TopMenuListAdapter)((ListView)sender).Adapter;
                    // The entry is read through the adapter at the tapped position, which wraps
                    // the same itemsTop list.
                    TopMenuListInfo item = mAdapter[e.Position];

                    String type = item.Type;

                    // int.TryParse sets id to 0 when Id is missing or not a number, so the
                    // starting value 1 is always overwritten. Example: Id "12" gives 12 and Id
                    // "abc" gives 0.
                    int.TryParse(item.Id, out id);

                    // Each case starts the matching module screen with ReorderToFront and the
                    // moduleId extra, so an existing instance is brought forward rather than a new
                    // one being stacked. An unknown type does nothing.
                    switch (type)
                    {
                        case "contact":
                            Intent contactModule = new Intent(this, typeof(ContactModuleActivity));
                            contactModule.SetFlags(ActivityFlags.ReorderToFront);
                            contactModule.PutExtra("moduleId", id);
                            this.StartActivity(contactModule);
                            break;
                        case "page":
                            Intent pageModule = new Intent(this, typeof(PageModuleActivity));
                            pageModule.SetFlags(ActivityFlags.ReorderToFront);
                            pageModule.PutExtra("moduleId", id);
                            this.StartActivity(pageModule);
                            break;
                        case "simple-catalog":
                            Intent catalog = new Intent(this, typeof(CatalogCategoryListActivity));
                            catalog.SetFlags(ActivityFlags.ReorderToFront);
                            catalog.PutExtra("moduleId", id);
                            this.StartActivity(catalog);
                            break;
                        case "order-catalog":

                            Intent orderModule;
                            // Utils.getNumberofOrders decides the target: true opens the basket
                            // history and false opens the order catalog.
                            if (Utils.getNumberofOrders())
                            {
                                orderModule = new Intent(this, typeof(MyBasketHistoryActivity));
                            }
                            else {
                                orderModule = new Intent(this, typeof(OrderCatalogModuleActivity));
                            }
                            orderModule.SetFlags(ActivityFlags.ReorderToFront);
                            orderModule.PutExtra("moduleId", id);
                            this.StartActivity(orderModule);
                            break;
                        case "news":
                            Intent news = new Intent(this, typeof(NewsModuleActivity));
                            news.SetFlags(ActivityFlags.ReorderToFront);
                            news.PutExtra("moduleId", id);
                            this.StartActivity(news);
                            break;
                        case "events":
                            Intent events = new Intent(this, typeof(EventsModuleActivity));
                            events.SetFlags(ActivityFlags.ReorderToFront);
                            events.PutExtra("moduleId", id);
                            this.StartActivity(events);
                            break;
                        case "photos":
                            Intent photoGalery = new Intent(this, typeof(PhotoGaleryModuleActivity));
                            photoGalery.SetFlags(ActivityFlags.ReorderToFront);
                            photoGalery.PutExtra("moduleId", id);
                            this.StartActivity(photoGalery);
                            break;
                        case "request-report":

                            // Request-report opens only when Utils.downloadRR is set. Otherwise a
                            // toast asks the user to try later, in Italian or else in English.
                            if (Utils.downloadRR)
                            {
                                Intent request = new Intent(this, typeof(RequestModuleActivity));
                                request.SetFlags(ActivityFlags.ReorderToFront);
                                request.PutExtra("moduleId", id);
                                this.StartActivity(request);
                            }
                            else {
                                if (Utils.selectedLanguage == "it")
                                {
                                    Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show();
                                }
                                else {
                                    Toast.MakeText(this, "Please try again later!", ToastLength.Long).Show();
                                }
                            }
                            break;
                        case "home-page":
                            // Home-page can arrive here only through the entry from
                            // Utils.getHomePageModuleMenuEntry, since main_menu home-page entries
                            // never enter itemsTop.
                            Intent home = new Intent(this, typeof(HomePageModuelActivity));
                            home.SetFlags(ActivityFlags.ReorderToFront);
                            home.PutExtra("moduleId", id);
                            this.StartActivity(home);
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }

        /// <summary>
        /// Receives the type and id captured when a bottom bar button was built and opens that
        /// module with the same rules as the overflow menu.
        /// </summary>
        void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
        {

            try
            {
                // Convert.ToInt32 throws FormatException for text that is not an integer. The
                // catch then logs it and no screen opens. Example: id "15" opens module 15.
                int idint = Convert.ToInt32(id);

                // There is no home-page case because the bottom bar never holds a home-page
                // button.
                switch (type)
                {
                    case "contact":
                        Intent contactModule = new Intent(this, typeof(ContactModuleActivity));
                        contactModule.SetFlags(ActivityFlags.ReorderToFront);
                        contactModule.PutExtra("moduleId", idint);
                        this.StartActivity(contactModule);
                        break;
                    case "page":
                        Intent pageModule = new Intent(this, typeof(PageModuleActivity));
                        pageModule.SetFlags(ActivityFlags.ReorderToFront);
                        pageModule.PutExtra("moduleId", idint);
                        this.StartActivity(pageModule);
                        break;
                    case "news":
                        Intent news = new Intent(this, typeof(NewsModuleActivity));
                        news.SetFlags(ActivityFlags.ReorderToFront);
                        news.PutExtra("moduleId", idint);
                        this.StartActivity(news);
                        break;
                    case "simple-catalog":
                        Intent catalog = new Intent(this, typeof(CatalogCategoryListActivity));
                        catalog.SetFlags(ActivityFlags.ReorderToFront);
                        catalog.PutExtra("moduleId", idint);
                        this.StartActivity(catalog);
                        break;
                    // Opening an events module from this screen reaches OnNewIntent of the running
                    // instance because of ReorderToFront.
                    case "events":
                        Intent events = new Intent(this, typeof(EventsModuleActivity));
                        events.SetFlags(ActivityFlags.ReorderToFront);
                        events.PutExtra("moduleId", idint);
                        this.StartActivity(events);
                        break;
                    case "photos":
                        Intent photoGalery = new Intent(this, typeof(PhotoGaleryModuleActivity));
                        photoGalery.SetFlags(ActivityFlags.ReorderToFront);
                        photoGalery.PutExtra("moduleId", idint);
                        this.StartActivity(photoGalery);
                        break;
                    case "request-report":
                        // Same download check and toast as in the overflow menu handler.
                        if (Utils.downloadRR)
                        {
                            Intent request = new Intent(this, typeof(RequestModuleActivity));
                            request.SetFlags(ActivityFlags.ReorderToFront);
                            request.PutExtra("moduleId", idint);
                            this.StartActivity(request);
                        }
                        else {
                            if (Utils.selectedLanguage == "it")
                            {
                                Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show();
                            }
                            else {
                                Toast.MakeText(this, "Please try again later!", ToastLength.Long).Show();
                            }
                        }
                        break;
                    case "order-catalog":

                        Intent orderModule;
                        // Same basket history or order catalog choice as in the overflow menu
                        // handler.
                        if (Utils.getNumberofOrders())
                        {
                            orderModule = new Intent(this, typeof(MyBasketHistoryActivity));
                        }
                        else {
                            orderModule = new Intent(this, typeof(OrderCatalogModuleActivity));
                        }
                        orderModule.SetFlags(ActivityFlags.ReorderToFront);
                        orderModule.PutExtra("moduleId", idint);
                        this.StartActivity(orderModule);
                        break;
                }
            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }



        void OnEventsListViewItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // Count() minus one is the last valid index, so only positions inside the array go
                // on. Example: three events allow positions 0 to 2.
                if (eventsArrayJToken != null && eventsArrayJToken.Count() - 1 >= e.Position)
                {
                    // The whole array is sent as JSON text together with the tapped index, and the
                    // details screen receives it through the eventsArrayString extra.
                    String eventsArrayString = (eventsArrayJToken).ToString();

                    Intent eventsDtailsIntent = new Intent(this, typeof(EventsModuleSubcategoryActivity));
                    eventsDtailsIntent.SetFlags(ActivityFlags.ReorderToFront);
                    eventsDtailsIntent.PutExtra("moduleId", moduleId);
                    eventsDtailsIntent.PutExtra("eventIndex", e.Position);
                    eventsDtailsIntent.PutExtra("eventsArrayString", eventsArrayString);
                    // Passes the title currently shown, which is "No data" if the module title was
                    // not found.
                    eventsDtailsIntent.PutExtra("pageTitle", txtTitle.Text);
                    this.StartActivity(eventsDtailsIntent);
                }
            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }

        /* slider menu animation */
        void OnMenuSliderImgClick(object sender, EventArgs e)
        {
            // Slides the menu view 400 pixels to the right over 500 ms. Two paths close the
            // window: the AnimationEnd handler and the timer thread, which sleeps for the same 500
            // ms.
            Thread th = new Thread(new ThreadStart(TimeoutBeforeFinish));
            TranslateAnimation anim = new TranslateAnimation(0, 400, 0, 0);
            anim.Duration = 500;
            view.StartAnimation(anim);
            anim.AnimationEnd += OnAniamtionEnd;
            th.Start();
        }

        void OnAniamtionEnd(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
        {
            // Runs when the slide-out finishes. TimeoutBeforeFinish also dismisses the window, so
            // whichever of the two runs first closes it.
            popupWindow.Dismiss();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            try
            {
                // Saves the flag and the typed texts only while the PIN dialog is open. OnCreate
                // reads these three keys back to reopen it.
                if (showPopUpContent)
                {
                    outState.PutBoolean("showPopUpContentSave", true);

                    if (pin.Text != null)
                    {
                        outState.PutString("txtPinSave", pin.Text);
                    }

                    if (nameClient.Text != null)
                    {
                        outState.PutString("txtNameSave", nameClient.Text);
                    }
                }
                else {
                    // Writes false explicitly, so OnCreate's check reads a definite value.
                    outState.PutBoolean("showPopUpContentSave", false);
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        private void ShowPinPopUp()
        {
            try
            {
                LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                // A fresh view and fresh pin and nameClient fields are created on each call,
                // replacing the previous ones.
                View view = layoutInflater.Inflate(Resource.Layout.pin_number_layout, null);

                Button cancelButton;

                TextView txt1 = view.FindViewById<TextView>(Resource.Id.pintx1);
                TextView textView2 = view.FindViewById<TextView>(Resource.Id.pintx2);
                TextView textView3 = view.FindViewById<TextView>(Resource.Id.pintxt3);
                pin = view.FindViewById<EditText>(Resource.Id.pinpin);
                nameClient = view.FindViewById<EditText>(Resource.Id.adeedtxt2);
                Button okButton = view.FindViewById<Button>(Resource.Id.buttonpinok);
                cancelButton = view.FindViewById<Button>(Resource.Id.buttonpinno);
                // List of clients saved on the device; selecting one fills the name field.
                ListView listClients = view.FindViewById<ListView>(Resource.Id.clientlist);

                pin.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                nameClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                okButton.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                cancelButton.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                txt1.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                textView2.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                textView3.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);

                // These texts are chosen by language below and captured by the button and list
                // lambdas.
                String btnCancel = "";

                String messagedelete = "";
                String messagePIN = "";
                String messageClient = "";
                String messageWrongPIN = "";
                String messageInternet = "";
                // Italian and English texts are set here. For any other language the labels keep
                // their layout text, the cancel button text becomes empty and all messages stay
                // empty.
                if (Utils.selectedLanguage == "it")
                {
                    txt1.Text = "Si prega di inserire il PIN:";
                    textView2.Text = "Nome del cliente:";
                    textView3.Text = "Elenco clienti:";

                    btnCancel = "Esci";

                    messagedelete = "Vuoi eliminare il record?";
                    messagePIN = "Inserire PIN!";
                    messageClient = "Inserire il nome del cliente!";
                    messageWrongPIN = "PIN sbagliato";
                    messageInternet = "Nessuna connessione Internet!";
                }
                else if (Utils.selectedLanguage == "en")
                {
                    txt1.Text = "Please insert Pin number:";
                    textView2.Text = "Client name:";
                    textView3.Text = "List of Clients:";

                    btnCancel = "Cancel";

                    messagedelete = "Do you want to delete the record?";
                    messagePIN = "Insert PIN!";
                    messageClient = "Insert client name!";
                    messageWrongPIN = "Wrong PIN";
                    messageInternet = "No Internet Connection!";
                }

                cancelButton.Text = btnCancel;

                // A transparent dialog window, so only the inflated layout shows. Touching outside
                // does not close it.
                AlertDialog popupWindowPin = new AlertDialog.Builder(this).Create();
                popupWindowPin.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
                popupWindowPin.SetCanceledOnTouchOutside(false);
                popupWindowPin.SetView(view, 0, 0, 0, 0);

                // Loads the saved clients into the shared Utils.clients. A null result becomes an
                // empty list, so the adapter and the lookups below always have a list to work
                // with.
                Utils.clients = Utils.LoadClientModules4Loader();

                if (Utils.clients == null)
                {
                    Utils.clients = new List<ClientModules>();
                }
                PopupListAdapter adapterList = new PopupListAdapter(this, Utils.clients);
                listClients.Adapter = adapterList;

                // Tapping a saved client copies its name into the name field.
                listClients.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) =>
                {
                    OnListItemClick(sender, e, nameClient);
                };

                // A long press asks for confirmation before anything changes. OK removes the
                // client at the long-pressed position, saves the list and sets a new adapter over
                // it. Cancel only closes the confirmation.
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

                okButton.Click += (sender3, e3) =>
                {
                    // An empty PIN only marks its field with a red hint and does not stop here. An
                    // empty name marks its field and returns.
                    if (pin.Text == "")
                    {
                        pin.Hint = messagePIN;
                        pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                    }

                    if (nameClient.Text == "")
                    {
                        nameClient.Hint = messageClient;
                        nameClient.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                        return;
                    }

                    if (Utils.testForInternet())
                    {
                        // Utils.checkPin runs first, and the PIN must also be exactly four
                        // characters. An empty PIN therefore ends on the wrong-PIN branch, which
                        // clears the field and shows a red hint.
                        if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4)
                        {
                            string clientName = (nameClient.Text).ToString();

                            try
                            {
                                // Single throws when no saved client matches the name, ignoring
                                // case, and also when more than one does. In either case the catch
                                // adds the name as a new client.
                                var isFound = Utils.clients.Single(_ => _.Clientname.ToLower().Equals(clientName.ToLower()) == true);
                            }
                            catch
                            {
                                ClientModules item = new ClientModules { Clientname = clientName };
                                Utils.clients.Add(item);
                            }
                            // The list is saved on every accepted PIN, whether or not a client was
                            // added.
                            Utils.SaveClientModules4Loader(this);

                            // Finds the client again, ignoring case, and sends its position in
                            // Utils.clients to ContentLoaderActivity along with the typed name.
                            ClientModules matchingClient = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()) == true);
                            int ind = Utils.clients.IndexOf(matchingClient);

                            Intent contentLoader = new Intent(this, typeof(ContentLoaderActivity));
                            contentLoader.SetFlags(ActivityFlags.ReorderToFront);
                            contentLoader.PutExtra("nameClient", clientName);
                            contentLoader.PutExtra("ClientIndex", ind);
                            this.StartActivity(contentLoader);

                            // The dialog closes only after the loader screen has been started.
                            popupWindowPin.Dismiss();
                        }
                        else {
                            pin.Text = "";
                            pin.Hint = messageWrongPIN;
                            pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                        }
                    }
                    else {
                        // Without a connection the dialog closes and the error is shown. The PIN
                        // is not checked in this case.
                        popupWindowPin.Dismiss();

                        Utils.displayError(messageInternet, this);
                    }
                };

                // Any close, through OK, Cancel or the no-connection path, clears the flag, so a
                // later state save records the dialog as closed.
                popupWindowPin.DismissEvent += (sender1, e1) =>
                {
                    showPopUpContent = false;
                };

                cancelButton.Click += (sender4, e4) =>
                {
                    popupWindowPin.Dismiss();
                };

                popupWindowPin.Show();

                // Set after Show so that a state save from now on reports the dialog as open.
                showPopUpContent = true;
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
        {
            // The position indexes Utils.clients directly, the same list the current adapter was
            // built from.
            txtNameClient.Text = Utils.clients[e.Position].Clientname;
        }

        /*  animation  */
        void Animation.IAnimationListener.OnAnimationEnd(Animation animation)
        {
        }

        void Animation.IAnimationListener.OnAnimationRepeat(Animation animation)
        {
        }

        /// <summary>
        /// Whenever an animation that has this activity as its listener starts, it is also started
        /// on the popup content view.
        /// </summary>
        void Animation.IAnimationListener.OnAnimationStart(Animation animation)
        {
            view.StartAnimation(animation);

        }

        void TimeoutBeforeFinish()
        {
            try
            {
                // The 500 ms sleep matches the slide-out duration. The dismiss is posted to the UI
                // thread because window changes must run there.
                Thread.Sleep(500);

                RunOnUiThread(() =>
                {
                    popupWindow.Dismiss();
                    Console.WriteLine("DISMIS");
                });
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

    }
}

/*
 * Shows one news module taken from the loaded application JSON. OnCreate finds the client_modules
 * entry whose id matches the "moduleId" extra and fills the title and a list of news rows in the
 * chosen language. It also builds a bottom bar from the first five main_menu entries, plus a popup
 * menu holding the remaining entries and fixed invite, settings and, for sales agents, content
 * actions. Bottom-bar and popup taps start module activities with ReorderToFront, so a reused
 * instance of this activity gets OnNewIntent, which reloads the module, the list and the bottom
 * bar. The content action opens a PIN dialog whose open state and field texts survive recreation
 * through OnSaveInstanceState and OnCreate. OnResume can report a notification as read to a web
 * API, and OnDestroy unbinds the drawables of the news layout.
 */
using System;
using System.Net;
using System.IO;
using System.Threading;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Views.Animations;
using Android.Graphics.Drawables;
using PullToRefresh;
using Android.Preferences;
using System.Net.NetworkInformation;
using Newtonsoft.Json.Linq;
using Android.Graphics.Drawables;
using CustomizeTextviews;
using System.Globalization;
using Xamarin.Facebook;
using Xamarin.Facebook.Widget;

namespace LorlaRo
{
    /// <summary>
    /// Registers the activity with hardware acceleration and the noAnimTheme style. It implements
    /// Animation.IAnimationListener, so it can be passed to SetAnimationListener when the top menu
    /// opens.
    /// </summary>
    [Activity (Label = "News Module Activity", HardwareAccelerated = true, Theme="@style/noAnimTheme")]            
    public class NewsModuleActivity : BaseActivity, Animation.IAnimationListener
    {
        /// <summary>
        /// Holds one row per news item. OnNewIntent replaces its adapter, and its item clicks go to
        /// OnListViewItemClick.
        /// </summary>
        ListView listview;
        LinearLayout newsbglayout;
        /// <summary>
        /// Receives one button for each main_menu entry that is shown; OnNewIntent empties it and
        /// fills it again.
        /// </summary>
        LinearLayout bottomBar;
        TextView txtTitle;

        /// <summary>
        /// A new PopupWindow is created on every release of the menu button, so dismiss calls act
        /// on the most recently opened popup. It is null until the menu has been opened once.
        /// </summary>
        PopupWindow popupWindow;
        /// <summary>
        /// Inflated once in OnCreate and reused as the content of each new PopupWindow.
        /// </summary>
        View popupView;
        ListView menuListView;

        /// <summary>
        /// The client_modules entry whose id equals moduleId. It stays null in OnCreate when no
        /// entry matches, and then the title and the list stay empty.
        /// </summary>
        JToken currentPageModuleJToken;
        /// <summary>
        /// The news array for the chosen language. OnListViewItemClick serialises it whole and
        /// passes it to the detail activity, so its indexes must match the rows in listview.
        /// </summary>
        JToken eventsArrayJToken;
        NewsModuleItemAdapter newsListAdapter;
        /// <summary>
        /// Read from the "moduleId" extra, defaulting to 1 when the extra is missing, and compared
        /// as text with each JSON id.
        /// </summary>
        int moduleId;
        string title;
        /// <summary>
        /// Entries for the popup menu. First come the main_menu entries after the fifth, then
        /// invite, settings and an optional content entry. The positions of the first part equal
        /// main_menu indexes minus 5, which OnMenuListViewClick relies on.
        /// </summary>
        List<TopMenuListInfo> itemsTop;
        ImageView sliderImgMenu;
        /// <summary>
        /// Content view of the latest popup, stored when the popup opens so OnMenuSliderImgClick
        /// can slide it out.
        /// </summary>
        private View view;

        LinearLayout layoutDivider;

        /// <summary>
        /// Created by ShowPinPopUp, so it is null until the PIN dialog has been shown once.
        /// OnSaveInstanceState reads it while the dialog is open.
        /// </summary>
        EditText pin;
        EditText nameClient;

        /// <summary>
        /// True from the moment the PIN dialog is shown until its DismissEvent fires. It decides
        /// whether OnSaveInstanceState stores the dialog's state.
        /// </summary>
        bool showPopUpContent = false;

        /// <summary>
        /// Builds the whole screen from Utils.jsonObject. Everything runs inside one try, so an
        /// exception is logged and every later step is skipped. For example, a failure while
        /// building the bottom bar leaves the popup menu unbuilt.
        /// </summary>
        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            try {
                // Called before any read of Utils.jsonObject below.
                Utils.loadApplicationData ();
                SetContentView (Resource.Layout.news_module_layout);

                moduleId = this.Intent.GetIntExtra ("moduleId", 1);

                // Ids are compared as strings, so a JSON id 7 matches moduleId 7 whether it is
                // stored as a number or as the text "7". The loop stops at the first match.
                foreach (JToken clientModule in Utils.jsonObject["client_modules"]) {
                    Console.WriteLine (clientModule ["id"]);
                    if (clientModule ["id"].ToString ().Equals (moduleId.ToString ())) {
                        currentPageModuleJToken = clientModule;
                        break;
                    }
                }

                listview = FindViewById<ListView> (Resource.Id.newslistView);
                layoutDivider = FindViewById<LinearLayout> (Resource.Id.layoutDivider);

                newsbglayout = FindViewById<LinearLayout> (Resource.Id.newsbglayout);
                bottomBar = FindViewById<LinearLayout> (Resource.Id.bottomBar);

                // The list animation resource is loaded and played on the news background layout
                // each time the screen is built; OnNewIntent plays it again.
                Animation listAnim = AnimationUtils.LoadAnimation (this, Resource.Drawable.abc_listviewanimation);
                newsbglayout.Animation = listAnim;
                newsbglayout.StartAnimation (listAnim);

                txtTitle = FindViewById<TextView> (Resource.Id.txtTitle);
                ImageView menuBtn = FindViewById<ImageView> (Resource.Id.topBarMenuBtn);

                txtTitle.SetTypeface (TypeFaces.getTypeface (this, Consts.fontTitle), TypefaceStyle.Normal);
                // Touch is used instead of Click so the button can darken on press and act on
                // release.
                menuBtn.Touch += OnTopBarMenuBtnTouch;

                // Without fields_content, the title and the list stay empty and only the menus are
                // built.
                if (currentPageModuleJToken != null && currentPageModuleJToken ["fields_content"] != null) {
                    string usIndex = string.Empty;
                    string availableLanguage = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);

                    // A language the user has chosen wins over the module's own. For example,
                    // selectedLanguage "en" with available "it" gives usIndex "en". Both values
                    // must be non-empty, so a module with no available language shows nothing even
                    // when a language is selected.
                    if (Utils.selectedLanguage != string.Empty) {
                        usIndex = Utils.selectedLanguage;
                    } else {
                        usIndex = availableLanguage;
                    }
                    if (availableLanguage != string.Empty && usIndex != string.Empty) {
                        // If fields_content has no entry for usIndex, the chained lookup throws.
                        // The error is logged, title stays unset, and setup goes on.
                        try {
                            title = currentPageModuleJToken ["fields_content"] [usIndex] ["title"].ToString ();
                        } catch (Exception e) {
                            Utils.writeToDeviceLog(e);
                        }
                        txtTitle.SetText (title, TextView.BufferType.Normal);

                        // A failed lookup here is handled the same way: eventsArrayJToken stays
                        // null and no adapter is set.
                        try {
                            eventsArrayJToken = currentPageModuleJToken ["fields_content"] [usIndex] ["news"];
                        } catch (Exception e) {
                            Utils.writeToDeviceLog(e);
                        }
                        if (eventsArrayJToken != null) {
                            List<EventsListItem> eventsItems = new List<EventsListItem> ();
                            // Adds one EventsListItem per non-null news entry, in array order, so
                            // row positions follow array indexes as OnListViewItemClick expects.
                            foreach (JToken newsItem in eventsArrayJToken) {
                                if (newsItem != null) {
                                    EventsListItem item = new EventsListItem ();
                                    char[] delimiterChars = { ' ' };
                                    // An item with no "date" object gets an empty date text.
                                    string dateTemp = newsItem ["date"] != null && newsItem ["date"] ["date"] != null ? newsItem ["date"] ["date"].ToString() : string.Empty;
                                    // The date text is split on single spaces, and the heading
                                    // keeps only the part before the first space. A day part and a
                                    // time part separated by a space give just the day part; a
                                    // value without a space is kept whole.
                                    string[] words = dateTemp.Split (delimiterChars);
                                  
                                    item.Heading = dateTemp != string.Empty ? words[0].ToString(CultureInfo.InvariantCulture) : string.Empty;
                                    item.SubHeading = newsItem ["title"] != null ? newsItem ["title"].ToString () : string.Empty;
                                    item.ImageName = string.Empty;
                                    // Only the first image's name is used. A missing or empty
                                    // images array, or a first image without a name, leaves
                                    // ImageName empty for the adapter.
                                    if (newsItem ["images"] != null && newsItem ["images"].HasValues && newsItem ["images"] [0] != null && newsItem ["images"] [0] ["name"] != null) {
                                        item.ImageName = newsItem ["images"] [0] ["name"].ToString ();
                                    }
                                    eventsItems.Add (item);
                                }
                            }
                            // The adapter receives the built list. This line is reached only when
                            // the news array exists, even if the array is empty.
                            newsListAdapter = new NewsModuleItemAdapter (this, eventsItems);
                            listview.Adapter = newsListAdapter;
                        }
                    }
                }
                // Hides the divider when the list has no rows, which includes the case where no
                // adapter was set.
                if (listview.Count < 1) {
                    layoutDivider.Visibility = Android.Views.ViewStates.Gone;
                }
                // Item clicks are wired even when the list is empty; OnListViewItemClick guards
                // the position itself.
                listview.ItemClick += OnListViewItemClick;

                // Counts every main_menu entry the bottom-bar loop sees, whether or not that entry
                // gets a button.
                int count = 0;

                itemsTop = new List<TopMenuListInfo>();
                // Copies the name and type of every main_menu entry. The first five are removed
                // once the bottom bar is built, which leaves only the overflow.
                if (Utils.jsonObject["main_menu"] != null)
                {
                    foreach (JToken menuItem in Utils.jsonObject["main_menu"])
                    {
                        TopMenuListInfo item = new TopMenuListInfo();
                        item.Name = menuItem["name"].ToString();
                        item.Type = menuItem["type"].ToString();
                        itemsTop.Add(item);
                    }
                }

                //Bottom Menu
                foreach (JToken menuBarButton in Utils.jsonObject["main_menu"]) {
                    // Writes the id, type and name of each main_menu entry to the console.
                    Console.WriteLine (menuBarButton ["id"]);
                    Console.WriteLine (menuBarButton ["type"]);
                    Console.WriteLine (menuBarButton ["name"]);

                    // Each button is a vertical LinearLayout with an icon above the entry's name.
                    // Size -1 is MATCH_PARENT, and weight 1 lets all buttons share the bar's space
                    // evenly.
                    LinearLayout ll = new LinearLayout (this);
                    ll.Orientation = Orientation.Vertical;
                    LinearLayout.LayoutParams paramsBottomBarButton = new LinearLayout.LayoutParams (-1, -1, 1);
                    ll.LayoutParameters = paramsBottomBarButton;

                    ImageView iv = new ImageView (this);
                    TextView tv = new TextView (this);

                    // The icon and the label share the button's height by weights 1 and 2.
                    LinearLayout.LayoutParams paramsBottomBarButtonsImageView1 = new LinearLayout.LayoutParams (-1, -1, 1);
                    LinearLayout.LayoutParams paramsBottomBarButtonsTxt1 = new LinearLayout.LayoutParams (-1, -1, 2);

                    iv.SetAdjustViewBounds (true);

                    // Pushes the icon down by a top margin of 5 dp, converted to pixels with
                    // Utils.fromDpToPx.
                    paramsBottomBarButtonsImageView1.SetMargins ( 0, Utils.fromDpToPx ( 5 ), 0, 0 );
                    iv.LayoutParameters = paramsBottomBarButtonsImageView1;
                    tv.LayoutParameters = paramsBottomBarButtonsTxt1;
                    // The text size is given in pixel units, so the 12 goes through
                    // Utils.fromDpToPx first.
                    tv.SetTextSize ( Android.Util.ComplexUnitType.Px, Utils.fromDpToPx(12) );
                    tv.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
                    tv.Gravity = GravityFlags.CenterHorizontal;

                    // Incremented before the type check, so only the first five main_menu entries
                    // can get a button. An entry among them whose type matches none of the seven
                    // handled types still uses up a slot and adds nothing. For example, with the
                    // types page, x, news, events, photos, contact, the contact entry is sixth and
                    // gets no button.
                    count++;
                    ll.SetBackgroundResource(Resource.Drawable.bottombarbuttonselected);

                    // Seven branches, one per type, differ only in their icon resources. The entry
                    // whose id equals moduleId is marked Selected and gets the selected icon and
                    // colour; the others get the unselected icon and colour.
                    if (menuBarButton["type"].ToString().Equals("page") && count <= 5)
                    {
                        if ( menuBarButton["id"].ToString().Equals( moduleId.ToString() ) )
                        {
                            // Marks the current module's button as selected against the
                            // bottombarbuttonselected background.
                            ll.Selected = true;
                            
                            iv.SetImageResource(Resource.Drawable.home);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            // Fresh locals in each iteration give each click lambda its own type
                            // and id, which it passes to OnBottomBarTouch.
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e ) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView (ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.home_u);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e ) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                    }
                    else if (menuBarButton["type"].ToString().Equals("contact") && count <= 5)
                    {
                        if ( menuBarButton["id"].ToString().Equals( moduleId.ToString() ) )
                        {
                            ll.Selected = true;
                            
                            iv.SetImageResource(Resource.Drawable.contact);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e ) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView (ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.contact_u);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e ) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                    }
                    else if (menuBarButton["type"].ToString().Equals("news") && count <= 5)
                    {
                        if ( menuBarButton["id"].ToString().Equals( moduleId.ToString() ) )
                        {
                            ll.Selected = true;
                            
                            iv.SetImageResource(Resource.Drawable.newspaper);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e ) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView (ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.newspaper_u);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e ) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                    }
                    else if (menuBarButton["type"].ToString().Equals("events") && count <= 5)
                    {
                        if ( menuBarButton["id"].ToString().Equals( moduleId.ToString() ) )
                        {
                            ll.Selected = true;
                            
                            iv.SetImageResource(Resource.Drawable.calendar);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e ) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView (ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.calendar_u);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e ) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                    }
                    else if (menuBarButton["type"].ToString().Equals("simple-catalog") && count <= 5)
                    {
                        if ( menuBarButton["id"].ToString().Equals( moduleId.ToString() ) )
                        {
                            ll.Selected = true;
                            
                            iv.SetImageResource(Resource.Drawable.catalog);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e ) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView (ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.catalog_u);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e ) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                    }
                    else if (menuBarButton["type"].ToString().Equals("photos") && count <= 5)
                    {
                        if ( menuBarButton["id"].ToString().Equals( moduleId.ToString() ) )
                        {
                            ll.Selected = true;
                            
                            iv.SetImageResource(Resource.Drawable.images);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e ) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView (ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.images_u);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e ) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                    }
                    else if (menuBarButton["type"].ToString().Equals("order-catalog") && count <= 5)
                    {
                        if (menuBarButton["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;

                            iv.SetImageResource(Resource.Drawable.shop);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);

                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.shop_u);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);

                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(ll);
                        }
                    }
                    else if (menuBarButton["type"].ToString().Equals("request-report") && count <= 5)
                    {
                        if (menuBarButton["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;

                            // For request-report the selected icon is request_d and the unselected
                            // one is request, unlike the _u naming of the other types.
                            iv.SetImageResource(Resource.Drawable.request_d);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);

                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.request);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);

                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(ll);
                        }
                    }
                }

                // Removes the five entries the bottom bar already covers. With 7 main_menu
                // entries, itemsTop keeps entries 5 and 6; with 5 or fewer, no main_menu entry
                // remains.
                if (itemsTop.Count >= 5)
                {
                    itemsTop.RemoveRange(0, 5);
                }
                else
                {
                    itemsTop.Clear();
                }

                // The fixed actions are appended after the overflow entries, so they never shift
                // the e.Position + 5 mapping of the overflow part.
                TopMenuListInfo item1 = new TopMenuListInfo();
                item1.Type = "invite";
                itemsTop.Add(item1);

                TopMenuListInfo item2 = new TopMenuListInfo();
                item2.Type = "settings";
                itemsTop.Add(item2);

                // The content entry appears only when the user info has salesAgent equal to "true"
                // in any letter case.
                if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
                {
                    TopMenuListInfo item = new TopMenuListInfo();
                    item.Type = "content";
                    itemsTop.Add(item);
                }

                // The popup content is inflated once with no parent; the menu button handler
                // attaches it to a new PopupWindow each time.
                LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                
                popupView = layoutInflater.Inflate(Resource.Layout.mobilesite_menu_popup, null, false);
                
                menuListView = popupView.FindViewById<ListView>(Resource.Id.popupMenuList);
                sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.sliderImgMenu);
                // Tapping the slider image starts the slide-out and the dismissal of the popup.
                sliderImgMenu.Click += OnMenuSliderImgClick;
                menuListView.Adapter = new TopMenuListAdapter(this, itemsTop);
                menuListView.ItemClick += OnMenuListViewClick;

                // Brings back an open PIN dialog after recreation, using the keys
                // OnSaveInstanceState writes.
                if (bundle != null) {
                    if (bundle.GetBoolean ("showPopUpContentSave")) {
                        // A new thread posts the work with RunOnUiThread, so the dialog is built
                        // on the UI thread after OnCreate has returned. ShowPinPopUp must run
                        // before the field texts are set, because it creates pin and nameClient.
                        ThreadStart threadStart1 = new ThreadStart (
                            delegate {
                                RunOnUiThread (() => {
                                    ShowPinPopUp ();
                                    if (bundle.GetString ("txtPinSave") != null)
                                        pin.Text = bundle.GetString ("txtPinSave");
                                    if (bundle.GetString ("txtNameSave") != null)
                                        nameClient.Text = bundle.GetString ("txtNameSave");
                                });
                            }
                        );
                        new Thread (threadStart1).Start ();
                    }
                }

            } catch (System.Exception e) {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Darkens the icon on press by multiplying it with grey, clears the tint on cancel, and
        /// opens the overflow popup on release. Other actions, such as move, leave the icon as it
        /// is.
        /// </summary>
        void OnTopBarMenuBtnTouch (object sender, View.TouchEventArgs e)
        {
            try {
                var btn = ((ImageView)sender);
                if (e.Event.Action == MotionEventActions.Down) {
                    btn.SetColorFilter (new Color (100, 100, 100), PorterDuff.Mode.Multiply);
                }
                if (e.Event.Action == MotionEventActions.Cancel) {
                    btn.ClearColorFilter ();
                }

                if (e.Event.Action == MotionEventActions.Up) {
                    btn.ClearColorFilter ();
                    
                    // Builds a new PopupWindow on each release and stores it in popupWindow,
                    // replacing the earlier reference.
                    popupWindow = new PopupWindow(this);
                    popupWindow.Touchable = true;
                    popupWindow.Focusable = true;
                    popupWindow.OutsideTouchable = true;
                    
                    // The width comes from the topMenuPopupWidth dimension, which GetDimension
                    // returns in pixels; height -1 is MATCH_PARENT.
                    float popupWidth = (this.Resources.GetDimension(Resource.Dimension.topMenuPopupWidth));
                    popupWindow.Width = (int)popupWidth;
                    popupWindow.Height = -1;
                    popupWindow.OutsideTouchable = false;
                    popupWindow.ContentView = popupView;
                    popupWindow.SetBackgroundDrawable(new BitmapDrawable());
                    
                    // popupView is reused, and Android lets a view have only one parent. It is
                    // therefore detached from the previous popup's container before the new popup
                    // shows it.
                    if (popupView.Parent != null)
                    {
                        ((ViewGroup)popupView.Parent).RemoveView(popupView);
                    }
                    // Kept so OnMenuSliderImgClick can animate the content that is on screen.
                    view = popupWindow.ContentView;
                    // The popup is placed at the top right of the window; the sender view only
                    // supplies the window token.
                    popupWindow.ShowAtLocation(sender as View, GravityFlags.Right | GravityFlags.Top, 0, 0);
                    Android.Views.Animations.TranslateAnimation animation = new Android.Views.Animations.TranslateAnimation(400f, 0f, 0f, 0f);
                    animation.Duration = 500;
                    animation.SetAnimationListener(this);
                }
            } catch (System.Exception ex) {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Handles a tap on a popup menu row. The row's Type, compared in lower case, picks the
        /// action. Any exception, such as an index outside main_menu, is logged and nothing else
        /// happens.
        /// </summary>
        void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The popup is dismissed first, so it is gone whatever action follows, including
                // actions that only show a dialog.
                popupWindow.Dismiss();

                if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
                {
                    Intent i = new Intent(this, typeof(LanguageSetupActivity));
                    i.SetFlags(ActivityFlags.ReorderToFront);
                    StartActivity(i);
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
                {
                    // Utils.CheckModules4Loader decides whether the PIN dialog may open. When it
                    // returns false, its out message is shown in an error dialog.
                    string message = string.Empty;

                    if (Utils.CheckModules4Loader(this, out message))
                    {
                        ShowPinPopUp();
                    }
                    else
                    {
                        Utils.displayMessage("Error", message, this);
                    }
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
                {
                    // The progress text follows the selected language; any language other than it
                    // and en gets an empty message.
                    string message = string.Empty;
                    if (Utils.selectedLanguage == "it")
                    {
                        message = "Attendere";
                    }
                    else if (Utils.selectedLanguage == "en")
                    {
                        message = "Wait";
                    }

                    ProgressDialog pDialog = ProgressDialog.Show(this, string.Empty, message, false);
                    // InviteFriend.InviteFriendAlert runs on a thread-pool thread while the
                    // progress dialog is up. When the call returns, the dialog is dismissed on the
                    // UI thread.
                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        InviteFriend inviteFriend = new InviteFriend();
                        inviteFriend.InviteFriendAlert(this);
                        RunOnUiThread(() =>
                        {
                            pDialog.Dismiss();
                        });
                    });
                }
                else
                {
                    // Overflow row: position p maps to main_menu[p + 5], because itemsTop begins
                    // with the sixth entry. This local moduleId hides the field. int.TryParse
                    // writes 0 into it for a non-numeric id, so the starting value 1 never
                    // survives the call.
                    int moduleId = 1;
                    int.TryParse(Utils.jsonObject["main_menu"][e.Position + 5]["id"].ToString(), out moduleId);

                    // Uses the same type-to-activity mapping as OnBottomBarTouch; a type not
                    // listed does nothing.
                    switch (Utils.jsonObject["main_menu"][e.Position + 5]["type"].ToString())
                    {
                        case "contact":
                            Intent intent2 = new Intent(this, typeof(ContactModuleActivity));
                            intent2.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                            intent2.PutExtra("moduleId", moduleId);
                            this.StartActivity(intent2);
                            break;
                        case "page":
                            Intent intent3 = new Intent(this, typeof(PageModuleActivity));
                            intent3.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                            intent3.PutExtra("moduleId", moduleId);
                            this.StartActivity(intent3);
                            break;
                        case "simple-catalog":
                            Intent intent4 = new Intent(this, typeof(CatalogCategoryListActivity));
                            intent4.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                            intent4.PutExtra("moduleId", moduleId);
                            this.StartActivity(intent4);
                            break;
                        // The result of Utils.getNumberofOrders picks the target: true opens
                        // MyBasketHistoryActivity, false opens OrderCatalogModuleActivity.
                        case "order-catalog":
                            Intent intentStore;

                            if (Utils.getNumberofOrders())
                            {
                                intentStore = new Intent(this, typeof(MyBasketHistoryActivity));
                            }
                            else intentStore = new Intent(this, typeof(OrderCatalogModuleActivity));

                            intentStore.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                            intentStore.PutExtra("moduleId", moduleId);
                            this.StartActivity(intentStore);
                            break;
                        // Starting this same activity type with ReorderToFront brings an existing
                        // instance forward, and that instance then receives OnNewIntent with the
                        // new moduleId.
                        case "news":
                            Intent intent5 = new Intent(this, typeof(NewsModuleActivity));
                            intent5.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                            intent5.PutExtra("moduleId", moduleId);
                            this.StartActivity(intent5);
                            break;
                        case "events":
                            Intent intent6 = new Intent(this, typeof(EventsModuleActivity));
                            intent6.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                            intent6.PutExtra("moduleId", moduleId);
                            this.StartActivity(intent6);
                            break;
                        case "photos":
                            Intent intent7 = new Intent(this, typeof(PhotoGaleryModuleActivity));
                            intent7.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                            intent7.PutExtra("moduleId", moduleId);
                            this.StartActivity(intent7);
                            break;
                        case "request-report":
                            Intent intent8 = new Intent(this, typeof(RequestModuleActivity));
                            intent8.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                            intent8.PutExtra("moduleId", moduleId);
                            this.StartActivity(intent8);
                            break;
                    }
                }
            }
            catch (System.Exception oe)
            {
                Utils.writeToDeviceLog(oe);
            }
        }

        /// <summary>
        /// Opens the module for a tapped bottom-bar button. The id from the JSON goes through
        /// Convert.ToInt32; a non-numeric id throws, is logged, and nothing opens. Every case
        /// passes the id as the "moduleId" extra with ReorderToFront, so a running activity of that
        /// type is reused.
        /// </summary>
        void OnBottomBarTouch(object sender, System.EventArgs e, string type, string id)
        {
            try
            {
                int moduleid = Convert.ToInt32 (id);
                Intent intent;
                switch (type)
                {
                    case "contact":
                        Intent intent2 = new Intent(this, typeof(ContactModuleActivity));
                        intent2.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                        intent2.PutExtra("moduleId", moduleid);
                        this.StartActivity(intent2);
                        break;
                    case "page":
                        Intent intent3 = new Intent(this, typeof(PageModuleActivity));
                        intent3.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                        intent3.PutExtra("moduleId", moduleid);
                        this.StartActivity(intent3);
                        break;
                    case "simple-catalog":
                        Intent intent4 = new Intent(this, typeof(CatalogCategoryListActivity));
                        intent4.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                        intent4.PutExtra("moduleId", moduleid);
                        this.StartActivity(intent4);
                        break;
                    case "news":
                        Intent intent5 = new Intent(this, typeof(NewsModuleActivity));
                        intent5.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                        intent5.PutExtra("moduleId", moduleid);
                        this.StartActivity(intent5);
                        break;
                    case "events":
                        Intent intent6 = new Intent(this, typeof(EventsModuleActivity));
                        intent6.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                        intent6.PutExtra("moduleId", moduleid);
                        this.StartActivity(intent6);
                        break;
                    case "photos":
                        Intent intent7 = new Intent(this, typeof(PhotoGaleryModuleActivity));
                        intent7.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                        intent7.PutExtra("moduleId", moduleid);
                        this.StartActivity(intent7);
                        break;
                    case "request-report":
                        Intent intent8 = new Intent(this, typeof(RequestModuleActivity));
                        intent8.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                        intent8.PutExtra("moduleId", moduleid);
                        this.StartActivity(intent8);
                        break;
                    case "order-catalog":
                        Intent intentStore;

                        if (Utils.getNumberofOrders())
                        {
                            intentStore = new Intent(this, typeof(MyBasketHistoryActivity));
                        }
                        else intentStore = new Intent(this, typeof(OrderCatalogModuleActivity));

                        intentStore.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                        intentStore.PutExtra("moduleId", moduleid);
                        this.StartActivity(intentStore);
                        break;
                }
            }
            catch (System.Exception oe)
            {
                Utils.writeToDeviceLog(oe);
            }
        }

        /// <summary>
        /// Records whether the PIN dialog is open and, if it is, the current PIN and client name
        /// texts, under the keys OnCreate reads back. pin and nameClient exist whenever
        /// showPopUpContent is true, because ShowPinPopUp creates them before it sets the flag.
        /// </summary>
        protected override void OnSaveInstanceState(Android.OS.Bundle outState)
        {      
            if (showPopUpContent) {
                outState.PutBoolean ("showPopUpContentSave", true);
                if (pin.Text != null)
                    outState.PutString ("txtPinSave", pin.Text);
                if (nameClient.Text != null)
                    outState.PutString ("txtNameSave", nameClient.Text);
            } else
                outState.PutBoolean ("showPopUpContentSave", false);
        }

        /// <summary>
        /// Runs when an intent with ReorderToFront brings this activity to the front, for example
        /// from the bottom bar or the popup menu. It reloads the module for the new moduleId and
        /// rebuilds the list and the bottom bar. The popup menu and itemsTop from OnCreate stay as
        /// they were.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            try
            {
                // Replacing Intent makes later reads, such as the fromNotification check in
                // OnResume, see the extras of this intent.
                this.Intent = intent;
                Utils.loadApplicationData();
                // The adapter is cleared first, so a module without news shows an empty list
                // instead of the previous module's rows.
                listview.Adapter = null;
                moduleId = this.Intent.GetIntExtra("moduleId", 1);
                
                // Looks up the module by string comparison of ids, the same way as OnCreate.
                foreach (JToken clientModule in Utils.jsonObject["client_modules"])
                {
                    Console.WriteLine(clientModule["id"]);
                    if (clientModule["id"].ToString().Equals(moduleId.ToString()))
                    {
                        currentPageModuleJToken = clientModule;
                        break;
                    }
                }
                
                if (currentPageModuleJToken != null && currentPageModuleJToken["fields_content"] != null)
                {
                    string usIndex = string.Empty;
                    string availableLanguage = Utils.getAvailableLanguage(currentPageModuleJToken["fields_content"]);
                    
                    if (Utils.selectedLanguage != string.Empty)
                    {
                        usIndex = Utils.selectedLanguage;
                    }
                    else
                    {
                        usIndex = availableLanguage;
                    }
                    
                    // Unlike OnCreate, these lookups have no inner try. A missing language key
                    // throws to the outer catch, which skips the animation and the bottom-bar
                    // rebuild below.
                    if (availableLanguage != string.Empty && usIndex != string.Empty)
                    {
                        title = currentPageModuleJToken["fields_content"][usIndex]["title"].ToString();
                        txtTitle.SetText(title, TextView.BufferType.Normal);
                        
                        // Reads the news array that OnListViewItemClick later serialises, so list
                        // rows and array indexes stay paired for the new module.
                        eventsArrayJToken = currentPageModuleJToken["fields_content"][usIndex]["news"];
                        
                        if (eventsArrayJToken != null)
                        {
                            List<EventsListItem> eventsItems = new List<EventsListItem>();
                            foreach (JToken newsItem in eventsArrayJToken)
                            {
                                if (newsItem != null)
                                {
                                    EventsListItem item = new EventsListItem();
                                    char[] delimiterChars = { ' ' };
                                    // A missing date gives an empty heading, and the heading keeps
                                    // only the text before the first space, as in OnCreate.
                                    string dateTemp = newsItem["date"] != null && newsItem["date"]["date"] != null ? newsItem["date"]["date"].ToString() : string.Empty;
                                    string[] words = dateTemp.Split(delimiterChars);
                                    
                                    item.Heading = dateTemp != string.Empty ? words[0].ToString(CultureInfo.InvariantCulture) : string.Empty;
                                    item.SubHeading = newsItem["title"] != null ? newsItem["title"].ToString() : string.Empty;
                                    item.ImageName = string.Empty;
                                    
                                    if (newsItem["images"] != null && newsItem["images"].HasValues && newsItem["images"][0] != null && newsItem["images"][0]["name"] != null)
                                    {
                                        item.ImageName = newsItem["images"][0]["name"].ToString();
                                    }
                                    eventsItems.Add(item);
                                }
                            }
                            newsListAdapter = new NewsModuleItemAdapter(this, eventsItems);
                            listview.Adapter = newsListAdapter;
                        }
                    }
                }
                Animation listAnim = AnimationUtils.LoadAnimation(this, Resource.Drawable.abc_listviewanimation);
                newsbglayout.Animation = listAnim;
                newsbglayout.StartAnimation(listAnim);
                // The old buttons are removed so the loop below can add new ones with the
                // selection moved to the new moduleId.
                if (bottomBar != null)
                {
                    bottomBar.RemoveAllViews();
                }
                
                // Starts again from zero so the limit of five buttons applies afresh.
                int count = 0;
                
                //Bottom Menu
                foreach (JToken menuBarButton in Utils.jsonObject["main_menu"])
                {
                    Console.WriteLine(menuBarButton["id"]);
                    Console.WriteLine(menuBarButton["type"]);
                    Console.WriteLine(menuBarButton["name"]);
                    
                    LinearLayout ll = new LinearLayout(this);
                    ll.Orientation = Orientation.Vertical;
                    LinearLayout.LayoutParams paramsBottomBarButton = new LinearLayout.LayoutParams(-1, -1, 1);
                    ll.LayoutParameters = paramsBottomBarButton;
                    
                    ImageView iv = new ImageView(this);
                    TextView tv = new TextView(this);
                    
                    LinearLayout.LayoutParams paramsBottomBarButtonsImageView1 = new LinearLayout.LayoutParams(-1, -1, 1);
                    LinearLayout.LayoutParams paramsBottomBarButtonsTxt1 = new LinearLayout.LayoutParams(-1, -1, 2);
                    
                    iv.SetAdjustViewBounds(true);
                    
                    paramsBottomBarButtonsImageView1.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                    iv.LayoutParameters = paramsBottomBarButtonsImageView1;
                    tv.LayoutParameters = paramsBottomBarButtonsTxt1;
                    tv.SetTextSize(Android.Util.ComplexUnitType.Px, Utils.fromDpToPx(12));
                    tv.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                    tv.Gravity = GravityFlags.CenterHorizontal;

                    count++; //num of visible buttons on the main bottom menu
                    ll.SetBackgroundResource(Resource.Drawable.bottombarbuttonselected);

                    // Builds the same seven branches as OnCreate: the button of the current module
                    // is selected, and the others use unselected icons and colour.
                    if (menuBarButton["type"].ToString().Equals("page") && count <= 5)
                    {
                        if (menuBarButton["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            
                            iv.SetImageResource(Resource.Drawable.home);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            // Each rebuilt button gets its own handler; the old buttons and their
                            // handlers were dropped by RemoveAllViews.
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.home_u);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                    }
                    else if (menuBarButton["type"].ToString().Equals("contact") && count <= 5)
                    {
                        if (menuBarButton["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            
                            iv.SetImageResource(Resource.Drawable.contact);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.contact_u);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                    }
                    else if (menuBarButton["type"].ToString().Equals("news") && count <= 5)
                    {
                        if (menuBarButton["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            
                            iv.SetImageResource(Resource.Drawable.newspaper);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.newspaper_u);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                    }
                    else if (menuBarButton["type"].ToString().Equals("events") && count <= 5)
                    {
                        if (menuBarButton["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            
                            iv.SetImageResource(Resource.Drawable.calendar);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.calendar_u);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                    }
                    else if (menuBarButton["type"].ToString().Equals("simple-catalog") && count <= 5)
                    {
                        if (menuBarButton["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            
                            iv.SetImageResource(Resource.Drawable.catalog);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.catalog_u);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                    }
                    else if (menuBarButton["type"].ToString().Equals("photos") && count <= 5)
                    {
                        if (menuBarButton["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;
                            
                            iv.SetImageResource(Resource.Drawable.images);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.images_u);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);
                            
                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            
                            bottomBar.AddView(ll);
                        }
                    }
                    else if (menuBarButton["type"].ToString().Equals("order-catalog") && count <= 5)
                    {
                        if (menuBarButton["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;

                            iv.SetImageResource(Resource.Drawable.shop);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);

                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.shop_u);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);

                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(ll);
                        }
                    }
                    else if (menuBarButton["type"].ToString().Equals("request-report") && count <= 5)
                    {
                        if (menuBarButton["id"].ToString().Equals(moduleId.ToString()))
                        {
                            ll.Selected = true;

                            iv.SetImageResource(Resource.Drawable.request_d);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.bottom_selected));
                            ll.AddView(iv);
                            ll.AddView(tv);

                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(ll);
                        }
                        else
                        {
                            iv.SetImageResource(Resource.Drawable.request);
                            tv.Text = menuBarButton["name"].ToString();
                            tv.SetTextColor(Resources.GetColor(Resource.Color.other_bottom_unselected));
                            ll.AddView(iv);
                            ll.AddView(tv);

                            string menuType = menuBarButton["type"].ToString();
                            string menuid = menuBarButton["id"].ToString();
                            ll.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(ll);
                        }
                    }
                }

                // Forces a full garbage collection once the rebuild is done.
                System.GC.Collect();
            }
            catch (System.Exception oe)
            {
                Utils.writeToDeviceLog(oe);
            }
        }

        /// <summary>
        /// Opens the detail activity for a tapped news row. The guard keeps e.Position inside the
        /// array: with 3 news entries, Count() - 1 is 2, so positions 0 to 2 pass. The whole array
        /// travels as a JSON string together with the index, module id and title, so the detail
        /// screen needs no lookup of its own.
        /// </summary>
        public void OnListViewItemClick (object sender, AdapterView.ItemClickEventArgs e) {
            try {
                if (eventsArrayJToken != null && eventsArrayJToken.Count() - 1 >= e.Position) {
                    string eventsArrayJTokenString = eventsArrayJToken.ToString ();
                    Intent intent = new Intent (this, typeof(NewsModuleSubcategoryActivity));
                    intent.SetFlags (Android.Content.ActivityFlags.ReorderToFront);
                    intent.PutExtra ("moduleId", moduleId);
                    intent.PutExtra ("newsIndex", e.Position);
                    intent.PutExtra ("newsArrayString", eventsArrayJTokenString);
                    intent.PutExtra ("newsTitle", title);
                    StartActivity (intent);
                }
            } catch (System.Exception ee) {
                Utils.writeToDeviceLog(ee);
            }
        }

        /// <summary>
        /// On every resume the current intent is checked for fromNotification. When the flag is
        /// set, the notificationId extra is reported as read in a POST that carries the local time.
        /// </summary>
        protected override void OnResume() {
            base.OnResume();
            try
            {
                bool fromPopUp = Intent.GetBooleanExtra("fromNotification", false);

                if (fromPopUp)
                {
                    string notificationId = Intent.GetStringExtra("notificationId");

                    // Formats the local time with InvariantCulture, so the digits and separators
                    // do not depend on the device locale. The format yields no characters that
                    // need escaping in the JSON built below.
                    string dateRead = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

                    // The request runs on a thread-pool thread, which keeps the network call off
                    // the UI thread. It has its own try because an exception escaping a work item
                    // would end the process instead of reaching the outer catch.
                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        try
                        {
                    // The notification id is appended to the URL unchanged.
                    var request = (HttpWebRequest)HttpWebRequest.Create(Consts.API_POST_NOTIFICATION_URL + notificationId);
                    request.ContentType = "application/json";
                    request.Method = "POST";

                    using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                    {
                        // The body is a JSON object with the single field dateRead.
                        string json = "{\"dateRead\":\"" + dateRead + "\"}";

                        streamWriter.Write(json);
                        streamWriter.Flush();
                        streamWriter.Close();

                        // GetResponse sends the body and throws a WebException for an error
                        // status, which the catch below logs.
                        var httpResponse = (HttpWebResponse)request.GetResponse();
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            var result = streamReader.ReadToEnd();

                            // Only the success field is logged, under the PushSharp-GCM tag. A
                            // body that is not a JSON object makes JObject.Parse throw into the
                            // same catch.
                            JObject jObjectResult = JObject.Parse(result);
                            if (jObjectResult != null && jObjectResult["success"] != null)
                            {
                                Android.Util.Log.Info("PushSharp-GCM", jObjectResult["success"].ToString());
                            }
                        }
                    }
                        }
                        catch (System.Exception ex)
                        {
                            Utils.writeToDeviceLog(ex);
                        }
                    });
                }
            } catch (System.Exception e) {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Only calls the base class.
        /// </summary>
        protected override void OnPause() {
            base.OnPause();
        }

        /// <summary>
        /// On stop, checked rows are cleared, the adapter is told to refresh, and a full collection
        /// is forced. The list itself stays in place for a return to this activity.
        /// </summary>
        protected override void OnStop() {
            base.OnStop();
            if (newsListAdapter != null) {
                listview.ClearChoices();
                newsListAdapter.NotifyDataSetChanged();
            }

            System.GC.Collect();
        }

        /// <summary>
        /// After the base call, releases the view tree under the news background layout; errors are
        /// logged.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            try {
                if (newsbglayout != null) 
                    unbindDrawables(newsbglayout);

                System.GC.Collect();
            } catch(System.Exception ex) { Utils.writeToDeviceLog(ex); }
        }
        /// <summary>
        /// Walks a view tree depth first. Each view's background callback is cleared, each child is
        /// unbound and its managed wrapper disposed, and then the group's children are removed.
        /// </summary>
        private void unbindDrawables(View rootView)
        {
            try{
                if (rootView.Background != null)
                {
                    // Clearing the callback unlinks the background drawable from the view that was
                    // using it.
                    rootView.Background.SetCallback(null);
                }
                if (rootView is ViewGroup)
                {
                    // Children are visited by index while still attached; they are removed
                    // together only after the loop.
                    for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++)
                    {
                        unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
                        ((ViewGroup)rootView).GetChildAt(i).Dispose();
                    }
                    
                    // AdapterView subclasses such as ListView throw UnsupportedOperationException
                    // from RemoveAllViews. That case is ignored, so the rest of the tree is still
                    // released.
                    try{
                        ((ViewGroup)rootView).RemoveAllViews();
                    } catch(Java.Lang.UnsupportedOperationException) {}
                }
            } catch(System.Exception e) { Utils.writeToDeviceLog(e); }
        }

        /// <summary>
        /// Slides the popup content 400 pixels to the right over 500 ms and dismisses the popup
        /// when the animation ends. A background thread running TimeoutBeforeFinish also dismisses
        /// it after 500 ms.
        /// </summary>
        void OnMenuSliderImgClick(object sender, EventArgs e)
        {
            Thread thread = new Thread(TimeoutBeforeFinish);
            TranslateAnimation animation = new TranslateAnimation(0f, 400f, 0f, 0f);
            animation.Duration = 500;
            // view is the content of the most recently opened popup, stored by the menu button
            // handler.
            view.StartAnimation(animation);
            // The handler is attached right after StartAnimation; the end event fires later on the
            // UI thread, so it is not missed.
            animation.AnimationEnd += OnAniamtionEnd;
            thread.Start();
        }

        /// <summary>
        /// Ends the slide-out started in OnMenuSliderImgClick by closing the popup.
        /// </summary>
        void OnAniamtionEnd(object sender, Animation.AnimationEndEventArgs e)
        {
            popupWindow.Dismiss();
        }

        /// <summary>
        /// Builds and shows the PIN dialog used by the content action and by state restore. It
        /// creates pin and nameClient and fills the client list from
        /// Utils.LoadClientModules4Loader. On a valid PIN it saves the client name and opens
        /// ContentLoaderActivity with the name and its list index.
        /// </summary>
        void ShowPinPopUp() {
            try {
                LayoutInflater layoutInflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
                // This local popupView is the dialog's own layout and is separate from the
                // popupView field used by the top menu.
                View popupView = layoutInflater.Inflate (Resource.Layout.lang_password_popup_layout, null, false);
                TextView tv1 = popupView.FindViewById<TextView> (Resource.Id.txtEnterPin);
                TextView tv3 = popupView.FindViewById<TextView> (Resource.Id.txtListClients);
                TextView tv2 = popupView.FindViewById<TextView> (Resource.Id.txtNameClient);
                pin = popupView.FindViewById<EditText> (Resource.Id.pin);
                nameClient = popupView.FindViewById<EditText> (Resource.Id.nameClient);
                Button btnEnter = popupView.FindViewById<Button> (Resource.Id.password_enter);
                Button btnCancel = popupView.FindViewById<Button> (Resource.Id.password_cancel);

                ListView listClients = popupView.FindViewById<ListView> (Resource.Id.listClients);
                
                pin.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
                nameClient.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
                btnEnter.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
                btnCancel.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
                tv1.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
                tv3.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
                tv2.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
                
                string btnCancel_text = string.Empty;
                string messagedelete = string.Empty;
                string messagePIN = string.Empty;
                string messageClient = string.Empty;
                string messageWrongPIN = string.Empty;
                string messageInternet = string.Empty;

                // Texts exist for it and en only. For any other language the labels keep the
                // layout's text, and the cancel button and all messages are empty.
                if (Utils.selectedLanguage == "it")
                {
                    tv1.Text = "Si prega di inserire il PIN:";
                    tv2.Text = "Nome del cliente:";
                    tv3.Text = "Elenco clienti:";
                    btnCancel_text = "Esci";
                    messagedelete = "Vuoi eliminare il record?";
                    messagePIN = "Inserire PIN!";
                    messageClient = "Inserire il nome del cliente!";
                    messageWrongPIN = "PIN sbagliato";
                    messageInternet = "Nessuna connessione Internet!";
                }
                else if (Utils.selectedLanguage == "en")
                {
                    tv1.Text = "Please insert Pin number:";
                    tv2.Text = "Client name:";
                    tv3.Text = "List of Clients:";
                    btnCancel_text = "Cancel";
                    messagedelete = "Do you want to delete the record?";
                    messagePIN = "Insert PIN!";
                    messageClient = "Insert client name!";
                    messageWrongPIN = "Wrong PIN";
                    messageInternet = "No Internet Connection!";
                }

                btnCancel.Text = btnCancel_text;            
                
                // Creates an AlertDialog with a transparent window background and sets the view
                // with zero spacing; touching outside does not close it.
                AlertDialog popupWindowPin = new AlertDialog.Builder (this).Create ();
                popupWindowPin.Window.SetBackgroundDrawable (new ColorDrawable (Color.Transparent));
                popupWindowPin.SetCanceledOnTouchOutside (false);
                popupWindowPin.SetView (popupView, 0, 0, 0, 0);
                
                // A null list from the loader becomes an empty one, so the adapter and later Add
                // calls always have a list.
                Utils.clients = Utils.LoadClientModules4Loader ();
                if (Utils.clients == null)
                {
                    Utils.clients = new List<ClientModules>();
                }

                PopupListAdapter adapterList = new PopupListAdapter (this, Utils.clients);
                listClients.Adapter = adapterList;
                
                // Tapping a saved client copies its name into the name field; row positions index
                // Utils.clients directly.
                listClients.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) => {
                    OnListItemClick(sender, e, nameClient);
                };
                
                // A long press asks for confirmation. OK removes that client, saves the list and
                // sets a new adapter, so the rows match Utils.clients again.
                listClients.ItemLongClick += (object sender, AdapterView.ItemLongClickEventArgs e) => {
                    listClients.InvalidateViews();
                    
                    AlertDialog alertDialog = new AlertDialog.Builder(this).Create();

                    alertDialog.SetMessage(messagedelete);
                    // e.Position comes from the long press and is captured by the OK handler.
                    alertDialog.SetButton("OK", (sender1, e1) => {
                            Utils.clients.RemoveAt(e.Position);
                            Utils.SaveClientModules4Loader(this);
                            adapterList = new PopupListAdapter(this, Utils.clients);
                            listClients.Adapter = adapterList;
                    });

                    alertDialog.SetButton2(btnCancel_text, (sender1, e1) => {
                        alertDialog.Dismiss();
                    });
                    alertDialog.Show();
                };
                
                // The two empty checks are separate. An empty PIN only sets a hint, and if a name
                // is present the code still goes on to the internet and PIN checks. An empty name
                // stops there. Both hints use the colour parsed from the given string.
                btnEnter.Click += (sender3, e3) => {
                    if (pin.Text == string.Empty) {
                        pin.Hint = messagePIN;

                        pin.SetHintTextColor (Color.ParseColor ("#fffe0000"));
                    } 
                    if (nameClient.Text == string.Empty) {
                        nameClient.Hint = messageClient;

                        nameClient.SetHintTextColor (Color.ParseColor ("#fffe0000"));
                    } else if (Utils.testForInternet ()) {
                        // Utils.checkPin must accept the text, and the text must be exactly 4
                        // characters long. A rejected PIN clears the field and shows the wrong-PIN
                        // hint.
                        if (Utils.checkPin (this, pin.Text) && pin.Text.Length == 4) {
                            string clientName = nameClient.Text.ToString ();

                            // Single throws when no client name matches in lower case, and the
                            // catch then adds the typed name; a match leaves the list unchanged.
                            // With clients Alpha and Beta, "beta" finds Beta at index 1, while
                            // "Gamma" is added at index 2.
                            try 
                            {                           
                                ClientModules clientFind = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                            }
                            catch 
                            {
                                ClientModules client = new ClientModules()
                                {
                                    Clientname = clientName
                                };
                                Utils.clients.Add(client);                                
                            }

                            // The list is saved before the lookup, so a new name is stored before
                            // ContentLoaderActivity opens.
                            Utils.SaveClientModules4Loader(this);

                            // The client is looked up again to get its position, which is sent as
                            // ClientIndex together with the typed name.
                            ClientModules clientModulesObject = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));

                            int index = Utils.clients.IndexOf(clientModulesObject);
                            Intent intent10 = new Intent(this, typeof(ContentLoaderActivity));
                            intent10.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
                            intent10.PutExtra("nameClient", clientName);
                            intent10.PutExtra("ClientIndex", index);

                            this.StartActivity(intent10);
                            // The dialog closes only after the loader activity has been started.
                            popupWindowPin.Dismiss ();
                        } else {
                            pin.Text = string.Empty;
                            pin.Hint = messageWrongPIN;

                            pin.SetHintTextColor (Color.ParseColor ("#fffe0000"));
                        }
                    } else {
                        // Without a connection the dialog closes and an error with the language's
                        // message is shown.
                        popupWindowPin.Dismiss ();

                        Utils.displayError(messageInternet, this);
                    }
                };
                
                // Dismissal by any path clears the flag, so a later state save no longer records
                // the dialog.
                popupWindowPin.DismissEvent += (sender1, e1) => {
                    showPopUpContent = false;
                };
                
                btnCancel.Click += (sender4, e4) => {
                    popupWindowPin.Dismiss ();
                };
                
                // The flag is set after Show and cleared again by DismissEvent.
                popupWindowPin.Show ();
                showPopUpContent = true;
            } catch (System.Exception e) {
                Utils.writeToDeviceLog(e);
            }
        }
        
        /// <summary>
        /// Copies the name at the tapped position of Utils.clients into the given field. This
        /// relies on the adapter showing Utils.clients in the same order.
        /// </summary>
        void OnListItemClick (object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
        {
            txtNameClient.Text = Utils.clients[e.Position].Clientname;
        }

        #region Animation.IAnimationListener implementation

        void Animation.IAnimationListener.OnAnimationEnd(Animation animation)
        {
        }

        void Animation.IAnimationListener.OnAnimationRepeat(Animation animation)
        {
        }

        void Animation.IAnimationListener.OnAnimationStart(Animation animation)
        {
            view.StartAnimation(animation);
        }

        #endregion

        /// <summary>
        /// Runs on the thread started by OnMenuSliderImgClick. It waits 500 ms, the length of the
        /// slide-out, and then dismisses the popup through RunOnUiThread, because Android views may
        /// only be changed on the UI thread.
        /// </summary>
        private void TimeoutBeforeFinish()
        {
            try
            {
                System.Threading.Thread.Sleep(500);
                RunOnUiThread(() =>
                    {
                        popupWindow.Dismiss();
                        Console.WriteLine("DISMIS");
                    });
            }
            catch (System.Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }
    }
}

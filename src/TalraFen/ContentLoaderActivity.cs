/*
 * Shows a swipeable pager of content-loader modules for one client, with a bottom tab bar and a
 * slide-in side menu built from the shared main-menu JSON in Utils.jsonObject. OnCreate reads the
 * module list from a JSON file in the personal folder and builds the page indicator dots, the
 * bottom tabs and the side-menu rows. OnResume then attaches a fresh pager adapter and restores
 * the page index that OnPause saved. Bottom tabs and menu rows open other module activities chosen
 * by their type string, passing the module id as an extra. The "content" menu row opens a PIN
 * popup that records a client name in Utils.clients, saves it, and restarts this activity for that
 * client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;

using Android.App;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Media;
using Android.Net;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Android.Content.Res;

namespace TalraFen
{
    [Activity(Label = "ContentLoaderActivity", HardwareAccelerated=true)]
	public class ContentLoaderActivity : BaseFragmentActivity,Animation.IAnimationListener
    {
        LinearLayout contentLoaderModuleBgLayout;

        /// <summary>
        /// Container that OnCreate fills with one tab for each qualifying main-menu entry; tabs
        /// share its width through equal layout weights.
        /// </summary>
        LinearLayout bottomBar;
        /// <summary>
        /// Pager with one page for each entry of modules4Load; its adapter is replaced on every
        /// OnResume.
        /// </summary>
        ViewPager viewPager;
        /// <summary>
        /// Rebuilt in OnResume from modules4Load and clientIndex, so changes to those fields appear
        /// only after the next resume.
        /// </summary>
        ContentLoaderModulePagerAdapter nmAdapter;

        TextView txtTitle;
        /// <summary>
        /// Side-menu popup, created anew on each Up touch of the top-bar menu button. Menu row
        /// clicks, the slider image and the animation-end handler dismiss it.
        /// </summary>
        PopupWindow popupWindow;
        /// <summary>
        /// Inflated once in OnCreate and reused as the content of every new popupWindow, which is
        /// why it is detached from any previous parent before each reuse.
        /// </summary>
        View popupView;
        /// <summary>
        /// Set to the side menu's content view when the menu opens; the close animation and
        /// OnAnimationStart run on it, so it stays null until the menu has opened once.
        /// </summary>
        View view;
        /// <summary>
        /// Side-menu rows in the same order as the TopMenuListAdapter built from this list, which
        /// lets OnMenuListViewClick index it by e.Position.
        /// </summary>
        List<TopMenuListInfo> itemsTop;

        ListView menuListView;
        ImageView sliderImgMenu;
        TextView topBarTxtTitle;

        /// <summary>
        /// One entry per key of contentLoaderModules.txt. Its count sets how many pages and
        /// indicator dots there are, and it stays empty when the file is missing.
        /// </summary>
        List<Module4Load> modules4Load;

        /// <summary>
        /// Position of the current client in Utils.clients, taken from the "ClientIndex" extra and
        /// passed to the pager adapter.
        /// </summary>
        int clientIndex = 0;

        ListContentAdapter adapter;

        /// <summary>
        /// Page index saved in OnPause and restored in OnResume, so returning to the activity shows
        /// the same page. OnCreate resets it to 0.
        /// </summary>
        int currentPage;

        /// <summary>
        /// Collects the indicator images as they are inflated, both in OnCreate and on every page
        /// change.
        /// </summary>
        List<ImageView> listImg = new List<ImageView>();

        /// <summary>
        /// Row holding one indicator dot per module; it is cleared and refilled on every page
        /// selection.
        /// </summary>
        LinearLayout idxSliderImgs;
        /// <summary>
        /// Holds the most recently inflated indicator entry; each loop iteration overwrites it.
        /// </summary>
        View entryLayout;

        /// <summary>
        /// Builds the whole screen from intent extras, the module file and Utils.jsonObject. The
        /// body runs in a single try, so an exception at any step is logged and every later step is
        /// skipped. A failure while parsing the module file, for example, leaves the bottom bar and
        /// the side-menu popup unbuilt.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);

            try
            {

                SetContentView(Resource.Layout.ContentLoadingiLayout);

                // Defaults to 1 when the extra is absent. It is used here only to mark the bottom
                // tab whose id matches as selected.
                int moduleId = Intent.GetIntExtra("moduleId", 1);
                // GetStringExtra returns null when the extra is absent; the value becomes the
                // top-bar title.
                string nameClient = Intent.GetStringExtra("nameClient");
                // Defaults to 0, the first saved client, when no index is passed.
                clientIndex = Intent.GetIntExtra("ClientIndex", 0);
                currentPage = 0;


                // Created before the file check, so with no file the list is empty rather than
                // null; the indicator loop then adds nothing and the adapter gets zero modules.
                modules4Load = new List<Module4Load>();
                idxSliderImgs = FindViewById<LinearLayout>(Resource.Id.idxSliderImgs);

                // The file sits directly in Utils.PersonalFolder; it is read only when it exists.
                if (File.Exists(TalraFen.Utils.PersonalFolder  + "/contentLoaderModules.txt"))
                {

                    // The file must hold one JSON object whose keys are integer module ids and
                    // whose values give the names. For example, {"12":"Catalog","15":"News"}
                    // yields two modules with Id 12 and 15, in property order. A non-integer key
                    // makes Int32.Parse throw, which ends OnCreate through the catch.
                    foreach (KeyValuePair<string, JToken> item in JObject.Parse(File.ReadAllText(TalraFen.Utils.PersonalFolder + "/contentLoaderModules.txt")))
                    {
                        Module4Load module4Load = new Module4Load();
                        // Int32.Parse has no fallback, so a key such as "abc" throws a
                        // FormatException.
                        module4Load.Id = Int32.Parse(item.Key);
                        // For a string value ToString gives its text; an object or array value
                        // would become its JSON text.
                        module4Load.Name = item.Value.ToString();
                        modules4Load.Add(module4Load);
                    }

                }

                //GET CONTENT LOADER BACKGROUND LAYOUT
                contentLoaderModuleBgLayout = FindViewById<LinearLayout>(Resource.Id.ContentLoaderModuleBgLayout);


                //--get needed controlls
                bottomBar = FindViewById<LinearLayout>(Resource.Id.bottomBar);
                // Its adapter is set only in OnResume, not here, so the pager stays empty until
                // the activity resumes.
                viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);




                //TOP BAR
                topBarTxtTitle = FindViewById<TextView>(Resource.Id.txtTitleTopBar);
                // Shows the client name passed by whoever started the activity, for example the
                // PIN popup below.
                topBarTxtTitle.Text = nameClient;

                // Looks up the same view id as topBarTxtTitle, so the typeface set through
                // txtTitle applies to the title set just above.
                txtTitle = FindViewById<TextView>(Resource.Id.txtTitleTopBar);
                ImageView imageButtonMenu = FindViewById<ImageView>(Resource.Id.imgBtnOpenMenuTopBar);

                txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);
                // Subscribes to Touch rather than Click so the handler sees Down, Up and Cancel
                // and can tint the button while it is pressed.
                imageButtonMenu.Touch += OnTopBarMenuBtnTouch;

                //CONTENT VIEW PAGER
                for (int i = 0; i < modules4Load.Count(); i++)
                {

                    // Each iteration inflates one indicator entry for one module, so the dot count
                    // always equals modules4Load.Count().
                    LayoutInflater inflater1 = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                    // attachToRoot is false, so the entry is returned unattached and added
                    // explicitly after it is configured.
                    entryLayout = inflater1.Inflate(Resource.Layout.IdxSliderEntry, idxSliderImgs, false);
                    var imgView = entryLayout.FindViewById<ImageView>(Resource.Id.idxSliderImg);

                    // Kept for later reference together with the dots made on page changes.
                    listImg.Add(imgView);


                    // Only the first dot gets the idx_2 drawable because the pager opens on page 0
                    // after OnCreate; the other dots keep the layout's default image.
                    if (i == 0)
                    {
                        imgView.SetImageResource(Resource.Drawable.idx_2);

                    }

                    // With a single module its only dot is hidden. With zero modules the loop
                    // never runs, so no dots exist at all.
                    if (modules4Load.Count() == 1)
                    {
                        imgView.Visibility = ViewStates.Gone;
                    }

                    // Added in module order, so dot i matches pager page i.
                    idxSliderImgs.AddView(entryLayout);
                }

                // On every page change the indicator row is cleared and rebuilt, highlighting the
                // dot whose index equals viewPager.CurrentItem. For example, with three modules,
                // swiping to page 2 re-inflates dots 0, 1 and 2 and only dot 2 gets idx_2.
                viewPager.PageSelected += (sender, e) =>
                {

                    // Clearing first keeps the row at exactly one dot per module instead of adding
                    // a second set.
                    idxSliderImgs.RemoveAllViews();

                    for (int i = 0; i < modules4Load.Count(); i++)
                    {
                        LayoutInflater inflater1 = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                        entryLayout = inflater1.Inflate(Resource.Layout.IdxSliderEntry, idxSliderImgs, false);
                        var imgView = entryLayout.FindViewById<ImageView>(Resource.Id.idxSliderImg);

                        // Each rebuild appends fresh images here as well.
                        listImg.Add(imgView);

                        // The current item is read inside the handler, so the highlight follows
                        // the page just selected.
                        if (i == viewPager.CurrentItem)
                        {
                            imgView.SetImageResource(Resource.Drawable.idx_2);
                        }
                        // Same rule as in OnCreate: a lone module keeps its dot hidden.
                        if (modules4Load.Count() == 1)
                        {
                            imgView.Visibility = ViewStates.Gone;
                        }
                        idxSliderImgs.AddView(entryLayout);

                    }
                };




                //MENU
                int num = 0;
                // Side-menu rows taken from main_menu, skipping home-page entries; the first five
                // are removed further down.
                itemsTop = new List<TopMenuListInfo>();

                // Only the main_menu key is checked for null here; Utils.jsonObject itself is
                // indexed directly.
                if (Utils.jsonObject["main_menu"] != null)
                {
                    foreach (var topMenuInfo in Utils.jsonObject["main_menu"])
                    {

                        TopMenuListInfo item = new TopMenuListInfo();
                        // Each entry needs name, type and id keys. A missing key yields null and
                        // ToString throws, which ends the setup through the catch.
                        item.Name = topMenuInfo["name"].ToString();
                        item.Type = topMenuInfo["type"].ToString();
                        item.Id = topMenuInfo["id"].ToString();


                        // Home-page entries are left out here; the home entry is added back later
                        // through Utils.getHomePageModuleMenuEntry.
                        if (!item.Type.Equals("home-page"))
                        {

                            itemsTop.Add(item);
                        }
                    }
                }


                //BOTTOM BAR
                foreach (var bottonMenuInfo in Utils.jsonObject["main_menu"])
                {
                    // Writes each entry's id, type and name to the console output.
                    Console.WriteLine(bottonMenuInfo["id"]);
                    Console.WriteLine(bottonMenuInfo["type"]);
                    Console.WriteLine(bottonMenuInfo["name"]);


                    //make tab in a bottom tab bar
                    LinearLayout bottonMenuBtn = new LinearLayout(this);
                    // Each tab is a vertical stack of icon over label.
                    bottonMenuBtn.Orientation = Android.Widget.Orientation.Vertical;
                    // Weight 1.0 for every tab gives all tabs equal shares of the bottom bar's
                    // width.
                    bottonMenuBtn.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);

                    //add img and text to a layout
                    ImageView ButtonImg = new ImageView(this);

                    TextView ButtonText = new TextView(this);
                    // Inside the tab the icon and the label share its height through layout
                    // weights 1.0 and 2.0.
                    LinearLayout.LayoutParams btnParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
                    LinearLayout.LayoutParams txtParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 2.0f);
                    ButtonImg.SetAdjustViewBounds(true);
                    // 5 dp top margin above the icon, converted to pixels for this screen density.
                    btnParams.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                    ButtonImg.LayoutParameters = btnParams;
                    ButtonText.LayoutParameters = txtParams;
                    // The size is given in pixels after converting 12 dp, so it follows screen
                    // density but not the system font-scale setting.
                    ButtonText.SetTextSize(Android.Util.ComplexUnitType.Px, Utils.fromDpToPx(12));
                    Typeface tf = TypeFaces.getTypeface(this, Consts.appMainFont);
                    ButtonText.SetTypeface(tf, TypefaceStyle.Normal);
                    ButtonText.Gravity = GravityFlags.Center;
                    // num counts every main_menu entry except home-page ones, unknown types
                    // included, and only entries with num <= 5 get a tab. For example, with
                    // [home-page, page, news, contact, events, photos, order-catalog], home-page
                    // goes 1 back to 0, the next five reach 1 to 5, and order-catalog reaches 6
                    // and gets no tab.
                    num++;
                    bottonMenuBtn.SetBackgroundResource(Resource.Drawable.tabbg);


                    // The decrement undoes this entry's count, so the home page neither takes a
                    // tab nor uses up one of the five slots.
                    if (bottonMenuInfo["type"].ToString().Equals("home-page"))
                    {

                        num--;

                    }
                    else if (bottonMenuInfo["type"].ToString().Equals("page") && num <= 5)
                    {
                        // Every type branch follows this same shape and differs only in drawables.
                        // The entry whose id string equals moduleId gets Selected, the selected
                        // icon and the "on" text color; all other entries get the plain icon and
                        // the "off" color.
                        if (bottonMenuInfo["id"].ToString().Equals(moduleId.ToString()))
                        {

                            // Marks this tab as the one for the module passed to the activity.
                            bottonMenuBtn.Selected = true;
                            ButtonImg.SetImageResource(Resource.Drawable.page_btn_selected);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_on_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            // Copied into locals inside the branch so each click lambda carries
                            // this entry's own type and id.
                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            // A click hands the captured type and id to OnBottomBarTouch, which
                            // picks the target activity.
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottonMenuBtn);

                        }
                        else
                        {
                            // Unselected variant of the page tab, otherwise built the same way.
                            ButtonImg.SetImageResource(Resource.Drawable.page_btn);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_off_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottonMenuBtn);
                        }
                    }
                    else if (bottonMenuInfo["type"].ToString().Equals("contact") && num <= 5)
                    {
                        // Contact tab: same selection rule as the page tab, using the contact
                        // drawables.
                        if (bottonMenuInfo["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottonMenuBtn.Selected = true;
                            ButtonImg.SetImageResource(Resource.Drawable.contact_btn_selected);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_on_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottonMenuBtn);

                        }
                        else
                        {
                            ButtonImg.SetImageResource(Resource.Drawable.contact_btn);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_off_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottonMenuBtn);
                        }
                    }
                    else if (bottonMenuInfo["type"].ToString().Equals("news") && num <= 5)
                    {

                        // News tab: same selection rule, using the news drawables.
                        if (bottonMenuInfo["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottonMenuBtn.Selected = true;
                            ButtonImg.SetImageResource(Resource.Drawable.news_btn_selected);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_on_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottonMenuBtn);

                        }
                        else
                        {
                            ButtonImg.SetImageResource(Resource.Drawable.news_btn);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_off_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottonMenuBtn);
                        }
                    }
                    else if (bottonMenuInfo["type"].ToString().Equals("events") && num <= 5)
                    {

                        // Events tab: same selection rule, using the events drawables.
                        if (bottonMenuInfo["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottonMenuBtn.Selected = true;
                            ButtonImg.SetImageResource(Resource.Drawable.events_btn_selected);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_on_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottonMenuBtn);

                        }
                        else
                        {
                            ButtonImg.SetImageResource(Resource.Drawable.events_btn);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_off_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottonMenuBtn);
                        }
                    }
                    else if (bottonMenuInfo["type"].ToString().Equals("simple-catalog") && num <= 5)
                    {

                        // Simple-catalog tab: same selection rule, using the catalog drawables.
                        if (bottonMenuInfo["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottonMenuBtn.Selected = true;
                            ButtonImg.SetImageResource(Resource.Drawable.catalog_btn_selected);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_on_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottonMenuBtn);

                        }
                        else
                        {
                            ButtonImg.SetImageResource(Resource.Drawable.catalog_btn);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_off_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottonMenuBtn);
                        }
                    }
                    else if (bottonMenuInfo["type"].ToString().Equals("photos") && num <= 5)
                    {

                        // Photos tab: same selection rule, using the photos drawables.
                        if (bottonMenuInfo["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottonMenuBtn.Selected = true;
                            ButtonImg.SetImageResource(Resource.Drawable.photos_btn_selected);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_on_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottonMenuBtn);

                        }
                        else
                        {
                            ButtonImg.SetImageResource(Resource.Drawable.photos_btn);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_off_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottonMenuBtn);
                        }
                    }
                    else if (bottonMenuInfo["type"].ToString().Equals("order-catalog") && num <= 5)
                    {

                        // Order-catalog tab: same selection rule, using the order drawables.
                        if (bottonMenuInfo["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottonMenuBtn.Selected = true;
                            ButtonImg.SetImageResource(Resource.Drawable.order_btn_selected);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_on_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottonMenuBtn);

                        }
                        else
                        {
                            ButtonImg.SetImageResource(Resource.Drawable.order_btn);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_off_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottonMenuBtn);
                        }
                    }
                    else if (bottonMenuInfo["type"].ToString().Equals("request-report") && num <= 5)
                    {

                        // Request-report tab: same selection rule, using the request-report
                        // drawables.
                        if (bottonMenuInfo["id"].ToString().Equals(moduleId.ToString()))
                        {

                            bottonMenuBtn.Selected = true;
                            ButtonImg.SetImageResource(Resource.Drawable.request_report_btn_selected);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_on_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(bottonMenuBtn);

                        }
                        else
                        {
                            ButtonImg.SetImageResource(Resource.Drawable.request_report_btn);
                            ButtonText.Text = bottonMenuInfo["name"].ToString();
                            ButtonText.SetTextColor(Resources.GetColor(Resource.Color.tab_off_color));
                            bottonMenuBtn.AddView(ButtonImg);
                            bottonMenuBtn.AddView(ButtonText);

                            String menuType = bottonMenuInfo["type"].ToString();
                            String menuid = bottonMenuInfo["id"].ToString();
                            bottonMenuBtn.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottonMenuBtn);
                        }
                    }
                }

                // itemsTop and the bottom bar walk main_menu in the same order and both skip
                // home-page entries. Removing the first five therefore leaves only entries whose
                // num went above 5, which got no tab. Example: seven non-home entries leave
                // entries 6 and 7 in the side menu; fewer than five leave none.
                if (itemsTop.Count >= 5)
                {
                    itemsTop.RemoveRange(0, 5);
                }
                else
                {
                    itemsTop.Clear();

                }

                //manually add some items into menu
                TopMenuListInfo item5 = new TopMenuListInfo();
                // The invite row has only a Type; Name and Id stay unset, and OnMenuListViewClick
                // handles it by type alone.
                item5.Type = "invite";

                itemsTop.Add(item5);



                // The home-page entry is appended only when Utils returns one, so the side menu
                // can still reach the home page.
                TopMenuListInfo entryPageObject = Utils.getHomePageModuleMenuEntry();
                if (entryPageObject != null)
                {
                    itemsTop.Add(entryPageObject);
                }

                TopMenuListInfo item6 = new TopMenuListInfo();
                // Fixed settings row, which opens the language setup screen.
                item6.Type = "settings";
                itemsTop.Add(item6);


                // The "content" row appears only when userInfoJsonObject exists and its salesAgent
                // value reads "true" in any letter case; a missing key or any other text leaves it
                // out.
                if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
                {
                    TopMenuListInfo item7 = new TopMenuListInfo();
                    // The content row leads to the PIN popup in ShowPinPopUp.
                    item7.Type = "content";
                    itemsTop.Add(item7);
                }


                //MENU
                //Menu pop UP and OPEN animation
                LayoutInflater inflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                // Inflated with a null root so it is not attached to any view here; each popup
                // opened from the top-bar button attaches it.
                popupView = inflater.Inflate(Resource.Layout.SideMenuLandingLayout, null);

                menuListView = popupView.FindViewById<ListView>(Resource.Id.menuTopListView);
                sliderImgMenu = (ImageView)popupView.FindViewById<ImageView>(Resource.Id.menuSliderImg);
                // Tapping the slider image closes the menu with the slide-out animation.
                sliderImgMenu.Click += OnMenuSliderImgClick;


                //Set adapter
                menuListView.Adapter = new TopMenuListAdapter(this, itemsTop);
                // Row taps dispatch by the row's Type.
                menuListView.ItemClick += OnMenuListViewClick;


            }
            catch (Exception e)
            {
                // Exceptions from any step of the setup end up here and are only logged.
                Utils.writeToDeviceLog(e);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // A new adapter on every resume picks up the current modules4Load and clientIndex and
            // uses the support fragment manager.
            nmAdapter = new ContentLoaderModulePagerAdapter(this.SupportFragmentManager, this, viewPager, modules4Load, clientIndex);
            viewPager.Adapter = nmAdapter;

            // false turns off smooth scrolling, so the saved page appears at once. After OnCreate
            // currentPage is 0, so the first resume shows the first page.
            viewPager.SetCurrentItem(currentPage, false);

        }

        protected override void OnPause()
        {
            base.OnPause();

            // Saved here so the next OnResume can restore the page after the adapter is replaced.
            currentPage = viewPager.CurrentItem;

        }

        /// <summary>
        /// Gives the menu button pressed-state feedback and opens the side menu on release. Down
        /// tints the image; Cancel and Up clear the tint; Up also builds and shows a new popup with
        /// the shared popupView at the top right. Errors are logged.
        /// </summary>
        void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
        {

            try
            {

                ImageView imgView = (ImageView)sender;

                if (e.Event.Action == MotionEventActions.Down)
                {

                    // A Multiply filter with RGB 100,100,100 scales each color channel to about
                    // 100/255, roughly 39 %, darkening the icon while it is pressed.
                    imgView.SetColorFilter(new Android.Graphics.Color(100, 100, 100), PorterDuff.Mode.Multiply);


                }
                if (e.Event.Action == MotionEventActions.Cancel)
                {

                    // Cancel, for example when the finger slides away, clears the tint without
                    // opening the menu.
                    imgView.ClearColorFilter();
                }
                if (e.Event.Action == MotionEventActions.Up)
                {
                    imgView.ClearColorFilter();

                    // A new PopupWindow is made on each release; the field then points to it for
                    // later dismissal.
                    popupWindow = new PopupWindow(this);
                    popupWindow.Touchable = true;
                    popupWindow.Focusable = true;
                    // OutsideTouchable is set again to false before showing, and that later value
                    // is the one in effect.
                    popupWindow.OutsideTouchable = true;



                    // GetDimension returns the dimension in pixels as a float; the cast below
                    // drops any fraction.
                    float width = this.Resources.GetDimension(Resource.Dimension.side_menu_width);


                    popupWindow.Width = (int)width;
                    // The menu takes the full height of the window.
                    popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
                    popupWindow.OutsideTouchable = false;


                    popupWindow.ContentView = popupView;
                    popupWindow.SetBackgroundDrawable(new BitmapDrawable());


                    // A view can have only one parent, so popupView is detached from wherever a
                    // previous popup left it before this window shows it.
                    if (popupView.Parent != null)
                    {
                        ((ViewGroup)popupView.Parent).RemoveView(popupView);
                    }


                    // Kept so OnMenuSliderImgClick and OnAnimationStart can animate the menu
                    // content.
                    view = popupWindow.ContentView;
                    // The popup is anchored to the top-right corner of the window that holds the
                    // pressed button.
                    popupWindow.ShowAtLocation(sender as View, GravityFlags.Right | GravityFlags.Top, 0, 0);

                    // Slide from 400 px to the right of the final position to 0 over 500 ms, with
                    // this activity as the listener.
                    TranslateAnimation slider = new TranslateAnimation(400, 0.0f, 0.0f, 0.0f);
                    slider.Duration = 500;
                    slider.SetAnimationListener(this);

                }

            }
            catch (Exception exx)
            {

                Utils.writeToDeviceLog(exx);

            }
        }

        /// <summary>
        /// Starts the activity for a bottom tab's type, passing the tab id as "moduleId".
        /// ReorderToFront brings an already running instance of that activity forward instead of
        /// stacking a new one. Convert.ToInt32 throws on a non-numeric id, which is logged, and a
        /// type not listed does nothing.
        /// </summary>
        void OnBottomBarTouch(object sender, EventArgs e, string type, String id)
        {
            try
            {

                // The id arrives as a string from the menu JSON; "12" becomes 12.
                int moduleId = Convert.ToInt32(id);

                switch (type)
                {
                    case "contact":

                        Intent intent6 = new Intent(this, typeof(ContactModuleActivity));
                        intent6.SetFlags(ActivityFlags.ReorderToFront);
                        intent6.PutExtra("moduleId", moduleId);
                        this.StartActivity(intent6);

                        break;
                    case "page":
                        Intent intent5 = new Intent(this, typeof(PageModuleActivity));
                        intent5.SetFlags(ActivityFlags.ReorderToFront);
                        intent5.PutExtra("moduleId", moduleId);
                        this.StartActivity(intent5);
                        break;
                    case "news":
                        Intent intent7 = new Intent(this, typeof(NewsModuleActivity));
                        intent7.SetFlags(ActivityFlags.ReorderToFront);
                        intent7.PutExtra("moduleId", moduleId);
                        this.StartActivity(intent7);
                        break;
                    case "simple-catalog":
                        Intent intent8 = new Intent(this, typeof(CatalogCategoryListActivity));
                        intent8.SetFlags(ActivityFlags.ReorderToFront);
                        intent8.PutExtra("moduleId", moduleId);
                        this.StartActivity(intent8);
                        break;
                    case "events":
                        Intent intent9 = new Intent(this, typeof(EventsModuleActivity));
                        intent9.SetFlags(ActivityFlags.ReorderToFront);
                        intent9.PutExtra("moduleId", moduleId);
                        this.StartActivity(intent9);

                        break;
                    case "photos":
                        Intent intent10 = new Intent(this, typeof(PhotoGaleryModuleActivity));
                        intent10.SetFlags(ActivityFlags.ReorderToFront);
                        intent10.PutExtra("moduleId", moduleId);
                        this.StartActivity(intent10);

                        break;
                    case "request-report":

                        // Opens only when Utils.downloadRR is true; otherwise a short toast is
                        // shown in Italian when the selected language is "it" and in English for
                        // any other language.
                        if (Utils.downloadRR)
                        {
                            Intent intent11 = new Intent(this, typeof(RequestModuleActivity));
                            intent11.SetFlags(ActivityFlags.ReorderToFront);
                            intent11.PutExtra("moduleId", moduleId);
                            this.StartActivity(intent11);
                        }
                        else
                        {
                            if (Utils.selectedLanguage == "it")
                            {
                                Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Short).Show();
                            }
                           else
                            {
                                Toast.MakeText(this, "Please try again later!", ToastLength.Short).Show();
                            }
                        }
                        break;
                    case "order-catalog":
                        Intent intent;

                        // When Utils.getNumberofOrders() returns true the basket history opens;
                        // otherwise the order catalog opens.
                        if (Utils.getNumberofOrders())
                        {

                            intent = new Intent(this, typeof(MyBasketHistoryActivity));

                        }
                        else
                        {
                            intent = new Intent(this, typeof(OrderCatalogModuleActivity));

                        }

                        // Both possible targets get the same flag and moduleId extra.
                        intent.SetFlags(ActivityFlags.ReorderToFront);
                        intent.PutExtra("moduleId", moduleId);
                        this.StartActivity(intent);
                        break;
                }

            }
            catch (Exception ex)
            {

                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Closes the side menu first, then acts on the tapped row. The settings, content and
        /// invite types are compared in lower case; other types go through a case-sensitive switch
        /// on the row from the list adapter. Errors are logged.
        /// </summary>
        void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {

                // popupWindow is the menu that contains this list, so it exists whenever a row can
                // be tapped.
                popupWindow.Dismiss();

                // itemsTop and the adapter share the same order, so e.Position selects the tapped
                // row here.
                if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
                {
                    Intent intent = new Intent(this, typeof(LanguageSetupActivity));
                    intent.SetFlags(ActivityFlags.ReorderToFront);
                    this.StartActivity(intent);

                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
                {
                    // Filled through the out parameter when the check fails.
                    String errorMsg = "";

                    // When the check passes the PIN popup opens; otherwise the error text from the
                    // check is shown under the title "Error".
                    if (Api.CheckModules4Loader(this, out errorMsg))
                    {
                        //WHEN BTN UPDATE IS PRESSED AND THERE IS CONTENT TO DOWNLOAD
                        ShowPinPopUp();
                    }
                    else
                    {
                        Utils.displayMessage("Error", errorMsg, this);
                    }
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
                {
                    // Stays empty for any language other than "it" or "en".
                    String progressMessage = "";
                    if (Utils.selectedLanguage == "it")
                    {
                        progressMessage = "Attendere";
                    }
                    else if (Utils.selectedLanguage == "en")
                    {
                        progressMessage = "Wait";
                    }

                    // Progress dialog with an empty title, shown while the invite work below runs.
                    var progress = ProgressDialog.Show(this, "", progressMessage, false);

                    // On a thread-pool thread it waits 1000 ms, calls InviteFriendAlert from that
                    // thread, then dismisses the progress dialog on the UI thread, since views
                    // must be changed from that thread.
                    ThreadPool.QueueUserWorkItem(o =>
                    {
                        Thread.Sleep(1000);

                        new InviteFriend().InviteFriendAlert(this);

                        this.RunOnUiThread(() => progress.Dismiss());
                    });
                }
                else
                {
                    // Starts at 1, but TryParse sets it to 0 when Id is null or not numeric, so an
                    // entry without a numeric Id passes moduleId 0.
                    int id = 1;
                    ListView listView = sender as ListView;
                    var myAdapter = listView.Adapter as TopMenuListAdapter;

                    // Read through the adapter's indexer, which is built over itemsTop.
                    TopMenuListInfo item = myAdapter[e.Position];

                    String type = item.Type;
                    Int32.TryParse(item.Id, out id);

                    // Only the listed types start an activity; any other type does nothing.
                    // home-page appears only here, because it comes from the entry that Utils
                    // added to the menu.
                    switch (type)
                    {

                        case "contact":

                            Intent intent6 = new Intent(this, typeof(ContactModuleActivity));
                            intent6.SetFlags(ActivityFlags.ReorderToFront);
                            intent6.PutExtra("moduleId", id);
                            this.StartActivity(intent6);

                            break;
                        case "page":
                            Intent intent5 = new Intent(this, typeof(PageModuleActivity));
                            intent5.SetFlags(ActivityFlags.ReorderToFront);
                            intent5.PutExtra("moduleId", id);
                            this.StartActivity(intent5);


                            break;
                        case "simple-catalog":
                            Intent intent8 = new Intent(this, typeof(CatalogCategoryListActivity));
                            intent8.SetFlags(ActivityFlags.ReorderToFront);
                            intent8.PutExtra("moduleId", id);
                            this.StartActivity(intent8);

                            break;
                        case "request-report":

                            if (Utils.downloadRR)
                            {
                                Intent intent9 = new Intent(this, typeof(RequestModuleActivity));
                                intent9.SetFlags(ActivityFlags.ReorderToFront);
                                intent9.PutExtra("moduleId", id);
                                this.StartActivity(intent9);
                            }
                            else
                            {
                                if (Utils.selectedLanguage == "it")
                                {
                                    Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Short).Show();
                                }
                                else
                                {
                                    Toast.MakeText(this, "Please try again later!", ToastLength.Short).Show();
                                }
                            }
                            break;
                        case "order-catalog":
                            Intent intent;

                            if (Utils.getNumberofOrders())
                            {

                                intent = new Intent(this, typeof(MyBasketHistoryActivity));

                            }
                            else
                            {
                                intent = new Intent(this, typeof(OrderCatalogModuleActivity));

                            }

                            intent.SetFlags(ActivityFlags.ReorderToFront);
                            intent.PutExtra("moduleId", id);
                            this.StartActivity(intent);
                            break;
                        case "news":
                            Intent intent10 = new Intent(this, typeof(NewsModuleActivity));
                            intent10.SetFlags(ActivityFlags.ReorderToFront);
                            intent10.PutExtra("moduleId", id);
                            this.StartActivity(intent10);

                            break;
                        case "events":
                            Intent intent11 = new Intent(this, typeof(EventsModuleActivity));
                            intent11.SetFlags(ActivityFlags.ReorderToFront);
                            intent11.PutExtra("moduleId", id);
                            this.StartActivity(intent11);

                            break;
                        case "photos":
                            Intent intent12 = new Intent(this, typeof(PhotoGaleryModuleActivity));
                            intent12.SetFlags(ActivityFlags.ReorderToFront);
                            intent12.PutExtra("moduleId", id);
                            this.StartActivity(intent12);

                            break;
                        // The home entry reaches this case through
                        // Utils.getHomePageModuleMenuEntry.
                        case "home-page":

                            Intent intent4 = new Intent(this, typeof(HomePageModuelActivity));
                            intent4.SetFlags(ActivityFlags.ReorderToFront);
                            intent4.PutExtra("moduleId", id);
                            this.StartActivity(intent4);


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
        /// Starts a 500 ms slide of 400 px to the right on the menu content and, in parallel, a
        /// thread that waits 500 ms. Both the thread and the animation-end handler then dismiss the
        /// popup. view is set by then, because this image lives inside the open menu.
        /// </summary>
        void OnMenuSliderImgClick(object sender, EventArgs e)
        {


            Thread t = new Thread(TimeoutBeforeFinish);
            TranslateAnimation slider = new TranslateAnimation(0.0f, 400, 0.0f, 0.0f);
            slider.Duration = 500;

            // The animation runs on later frames, so subscribing to AnimationEnd on the next line
            // still happens before it ends.
            view.StartAnimation(slider);
            slider.AnimationEnd += OnAniamtionEnd;
            // The timer thread starts after the animation, so the two 500 ms waits run roughly
            // together.
            t.Start();

        }

        /// <summary>
        /// Closes the side menu once the slide-out animation has finished.
        /// </summary>
        void OnAniamtionEnd(object sender, Animation.AnimationEndEventArgs e)
        {
            popupWindow.Dismiss();
        }

        /// <summary>
        /// Runs on its own thread: it waits as long as the slide-out animation, then dismisses the
        /// popup on the UI thread, because PopupWindow may only be changed there. Errors are
        /// logged.
        /// </summary>
        void TimeoutBeforeFinish()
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
            catch (Exception e)
            {

                Utils.writeToDeviceLog(e);

            }
        }

        /// <summary>
        /// Opens a centered popup for a PIN and a client name, above a list of saved clients from
        /// Utils.clients. A row tap fills the name, a long press deletes a client after
        /// confirmation, and OK validates the fields and restarts this activity for the chosen
        /// client. Cancel only closes the popup.
        /// </summary>
        void ShowPinPopUp()
        {
            try
            {

                LayoutInflater inflater1 = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                // This local popupView, like txtTitle below, hides the field of the same name; the
                // side-menu view is left untouched.
                View popupView = inflater1.Inflate(Resource.Layout.PopUpPinLayout, null);

                TextView txtTitle = popupView.FindViewById<TextView>(Resource.Id.txtContentLoaderPopupTitle);
                TextView txtClientName = popupView.FindViewById<TextView>(Resource.Id.txtContentLoaderPopupClientName);

                Button popupBtnOk = popupView.FindViewById<Button>(Resource.Id.popupBtnOk);
                Button popupBtnCancel = popupView.FindViewById<Button>(Resource.Id.popupBtnCancel);
                EditText pin = popupView.FindViewById<EditText>(Resource.Id.ContentLoaderPopupPin);
                EditText nameClient = popupView.FindViewById<EditText>(Resource.Id.ContentLoaderPopupNameClient);

                ListView listClients = popupView.FindViewById<ListView>(Resource.Id.ContentLoaderPopupListClients);

                pin.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                nameClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                popupBtnOk.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                popupBtnCancel.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                txtClientName.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);


                // The PIN popup is a local object; only the handlers below, which capture it, can
                // dismiss it.
                PopupWindow popupWindowPin = new PopupWindow(this);
                popupWindowPin.Touchable = true;
                popupWindowPin.Focusable = true;
                popupWindowPin.OutsideTouchable = true;

                popupWindowPin.Width = ViewGroup.LayoutParams.WrapContent;
                popupWindowPin.Height = ViewGroup.LayoutParams.WrapContent;
                // As in the side menu, the later false value replaces the earlier true.
                popupWindowPin.OutsideTouchable = false;


                popupWindowPin.ContentView = popupView;
                popupWindowPin.SetBackgroundDrawable(new BitmapDrawable());

                // A freshly inflated view has no parent, so this detach does nothing on this path.
                if (popupView.Parent != null)
                {
                    ((ViewGroup)popupView.Parent).RemoveView(popupView);
                }


                // Reads the side menu's content view; popupWindow exists here because the only
                // route in is a side-menu row.
                View view2 = popupWindow.ContentView;
                // Centered on the window's decor view, independent of any pressed control.
                popupWindowPin.ShowAtLocation(Window.DecorView, GravityFlags.Center, 0, 0);

                // The client list is reloaded from storage each time the popup opens. A null
                // result becomes an empty list so the adapter and later Add calls work.
                Utils.clients = Utils.LoadClientModules4Loader();

                if (Utils.clients == null)
                {
                    Utils.clients = new List<ClientModules>() { };
                }

                // The adapter and OnListItemClick both index Utils.clients, so row positions match
                // list indexes.
                PopupListAdapter adapterList = new PopupListAdapter(this, Utils.clients);
                listClients.Adapter = adapterList;

                // A row tap copies that client's stored name into the name field.
                listClients.ItemClick += (sender, e) => OnListItemClick(sender, e, nameClient);
                // A long press asks for confirmation. OK removes the client at the pressed
                // position, saves the list and binds a new adapter so the row disappears; the
                // second button just closes the dialog.
                listClients.ItemLongClick += (sender, e) =>
                {
                    listClients.InvalidateViews();

                    AlertDialog alertDialog = new AlertDialog.Builder(this).Create();
                    alertDialog.SetMessage("Vuoi eliminare il record?");
                    alertDialog.SetButton("OK", (sender1, e1) => {

                        // e is the long-click event captured by the outer lambda, so the removed
                        // index is the row that was pressed.
                        Utils.clients.RemoveAt(e.Position);
                        Utils.SaveClientModules4Loader(this);
                        adapterList = new PopupListAdapter(this, Utils.clients);
                        listClients.Adapter = adapterList;

                    });

                    alertDialog.SetButton2("Cancel", (sender1, e1) => {

                        alertDialog.Dismiss();

                    });

                    alertDialog.Show();

                };

                // An empty PIN only sets a hint and does not stop the flow; only an empty name
                // does. Example: empty PIN with name "Client A" runs the else branch, where the
                // length test fails, so the PIN hint changes to "Wrong PIN".
                popupBtnOk.Click += (sender3, e3) =>
                {
                    Console.WriteLine("Btn ok save");

                    if (pin.Text == "")
                    {
                        pin.Hint = "Insert PIN!";
                        pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                    }
                    // With an empty name nothing else happens; the popup stays open with the hint
                    // shown.
                    if (nameClient.Text == "")
                    {
                        nameClient.Hint = "Insert client name!";
                        nameClient.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                    }
                    else
                    {
                        // A connection is required. Without one the popup closes and an error is
                        // shown.
                        if (Utils.testForInternet())
                        {
                            // The PIN must pass Utils.checkPin and be exactly 4 characters long;
                            // checkPin runs first because of the order of the && operands.
                            if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4)
                            {
                                //UPDATE

                                string clientName = nameClient.Text;
                                try
                                {
                                    // Single throws when no saved name matches case-insensitively,
                                    // and also when more than one does; either way the catch adds
                                    // a new client with the typed name.
                                    ClientModules client = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                                }
                                catch
                                {
                                    ClientModules client = new ClientModules { Clientname = clientName };
                                    Utils.clients.Add(client);
                                }
                                // The list is saved on every successful OK, even when the client
                                // already existed.
                                Utils.SaveClientModules4Loader(this);

                                // Looks the client up again to get its list index. Example:
                                // clients [A, B] and typed "b" match B at index 1, passed as
                                // ClientIndex, while nameClient carries the typed "b".
                                ClientModules c = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                                int index = Utils.clients.IndexOf(c);

                                // With ClearTop the existing ContentLoaderActivity is finished and a
                                // new one created, so OnCreate runs again with these extras.
                                Intent intent1 = new Intent(this, typeof(ContentLoaderActivity));
                                intent1.SetFlags(ActivityFlags.ClearTop);
                                intent1.PutExtra("nameClient", clientName);
                                intent1.PutExtra("ClientIndex", index);
                                this.StartActivity(intent1);

                                // The PIN popup is closed after the restart has been requested.
                                popupWindowPin.Dismiss();

                            }
                            else
                            {
                                // A wrong PIN clears the field and shows the error as its hint;
                                // the popup stays open for another try.
                                pin.Text = "";
                                pin.Hint = "Wrong PIN";
                                pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                            }
                        }

                        else
                        {
                            // The popup is closed before the error shows, so the user must reopen
                            // it from the menu.
                            popupWindowPin.Dismiss();
                            Utils.displayError("No Internet Connection!", this);
                        }
                    }


                };

                // Closes the popup without saving anything.
                popupBtnCancel.Click += (sender4, e4) =>
                {
                    Console.WriteLine("Cancel");
                    popupWindowPin.Dismiss();
                };
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// e.Position indexes Utils.clients, the same list bound to the popup's adapter; the name
        /// field receives that client's stored name.
        /// </summary>
        void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
        {
            txtNameClient.Text = Utils.clients[e.Position].Clientname;
        }

        /// <summary>
        /// Part of Animation.IAnimationListener; no action is taken when an animation ends.
        /// </summary>
        public void OnAnimationEnd(Animation animation)
        {
            
        }

        /// <summary>
        /// Part of Animation.IAnimationListener; repeats need no handling.
        /// </summary>
        public void OnAnimationRepeat(Animation animation)
        {
            
        }

        /// <summary>
        /// Listener callback for the animation registered when the menu opens; it starts the given
        /// animation on the menu content in view.
        /// </summary>
        public void OnAnimationStart(Animation animation)
        {
            view.StartAnimation(animation);
        }
    }
}

/*
 * Shows one news item at a time in a swipeable pager. The item list arrives as a JSON string in
 * the Intent, and the pager sits inside the app's navigation. OnCreate parses that list and builds
 * the pager, a row of position dots, a bottom bar for the first five main_menu entries, and a
 * slide-in top menu. The top menu holds the rest of main_menu plus invite, settings and, for sales
 * agents, content. OnNewIntent rebuilds the pager, dots and bottom bar for new extras. The PIN
 * dialog's open state and text survive recreation. OnResume reports read times for notifications.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using PushSharp.Client;
using Android.Graphics;
using Android.Graphics.Drawables;


namespace LorlaRo
{
    /// <summary>
    /// Activity using the noAnimTheme style with hardware acceleration on. It registers itself as
    /// an animation listener for the top menu. It inherits from BaseFragmentActivity, whose
    /// SupportFragmentManager feeds the news pager adapter.
    /// </summary>
    [Activity(Label = "News Module Subcategory Activity", Theme = "@style/noAnimTheme", HardwareAccelerated=true)]
    public class NewsModuleSubcategoryActivity : BaseFragmentActivity, Android.Views.Animations.Animation.IAnimationListener
    {
        /// <summary>
        /// Root body layout. It plays the entry animation on create and on each new intent, and
        /// OnDestroy walks it to release drawables and children.
        /// </summary>
        private LinearLayout newsModuleLayoutBg;
        /// <summary>
        /// Pager with one page per news item. Its CurrentItem decides which dot is highlighted and
        /// is written out when state is saved.
        /// </summary>
        private ViewPager viewPager;
        /// <summary>
        /// Popup for the top menu. A new instance is made each time the menu button is released,
        /// while its content view popupView is inflated once in OnCreate and reused.
        /// </summary>
        private PopupWindow popupWindow;
		private View popupView;
		/// <summary>
		/// List inside popupView. Its adapter is built from itemsTop, so a tapped position is also
		/// an index into itemsTop.
		/// </summary>
		private ListView menuListView;
        /// <summary>
        /// Container for the module shortcut buttons. OnNewIntent empties it before adding the new
        /// buttons.
        /// </summary>
        private LinearLayout bottomBar;
        /// <summary>
        /// Id of the module this screen belongs to, read from the "moduleId" extra with 1 as
        /// default. It decides which bottom bar button is drawn selected and which request
        /// categories are collected.
        /// </summary>
        private int moduleId;
        /// <summary>
        /// Every dot image inflated for the position row is appended here, on the first build and
        /// on every page change; nothing removes entries.
        /// </summary>
        private List<ImageView> listImg = new List<ImageView>();
        /// <summary>
        /// Entry of client_modules whose id text equals moduleId, found by a linear search in
        /// OnCreate and OnNewIntent.
        /// </summary>
        private JToken currentPageModuleJToken;

        /// <summary>
        /// Page to open first: the "newsIndex" extra on a fresh start, or the saved
        /// "curentImageItem" value after recreation.
        /// </summary>
        private int newsIndex;
        /// <summary>
        /// Parsed news list. Its child count sets both the number of pager pages and the number of
        /// dots.
        /// </summary>
        private JToken newsArrayJToken;

		/// <summary>
		/// Entries of the top slide menu: the main_menu entries that do not fit in the bottom bar,
		/// followed by the static invite, settings and optional content entries.
		/// </summary>
		private List<TopMenuListInfo> itemsTop;
		private TextView txtTitle;
		private ImageView sliderImgMenu;
		/// <summary>
		/// Content view of the currently shown popup; OnMenuSliderImgClick slides it out before the
		/// popup closes.
		/// </summary>
		private View view;

		/// <summary>
		/// Row holding one dot per news item; it is emptied and refilled on every rebuild.
		/// </summary>
		private LinearLayout idxSliderImgs;
		/// <summary>
		/// Most recently inflated dot layout, used only as a temporary while the dot row is filled.
		/// </summary>
		private View entryLayout;

        /// <summary>
        /// Request categories that match the current language and this module, built by
        /// PopulateListRequestAndReporting and handed to the pager adapter. It stays null when no
        /// category data is loaded.
        /// </summary>
        private List<CategoryReportRequest> requestReportList;
        /// <summary>
        /// True when at least one request category lists this moduleId; passed to the pager adapter
        /// with requestReportList.
        /// </summary>
        private bool showRequest;

		/// <summary>
		/// PIN field of the most recently built PIN dialog. ShowPinPopUp replaces it each time, and
		/// OnSaveInstanceState reads it while the dialog is open.
		/// </summary>
		private EditText pin;
        /// <summary>
        /// Client name field of the most recently built PIN dialog, saved and restored together
        /// with the PIN text.
        /// </summary>
        private EditText nameClient;
		/// <summary>
		/// True from the moment the PIN dialog is shown until its dismiss event fires. It decides
		/// whether the dialog and its typed text are kept across recreation.
		/// </summary>
		private bool showPopUpContent;


        /// <summary>
        /// Builds the whole screen in a fixed order. Application data is loaded first, then the
        /// moduleId extra is read. PopulateListRequestAndReporting runs next, and the pager adapter
        /// takes its results. Any exception is logged and the remaining setup is skipped, so a
        /// failure halfway leaves a partly built screen.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            try
            {
                // Runs before any read of Utils.jsonObject or the other Utils data below.
                LorlaRo.Utils.loadApplicationData();

                SetContentView(Resource.Layout.news_module_subcategory_layout);

                //get json post by id using moduleId
                foreach (JToken module in Utils.jsonObject["client_modules"])
                {
                    Console.WriteLine(module["id"]);
                    // Ids are compared as text, so a JSON number 12 and the int 12 both give "12"
                    // and match. The first match ends the search.
                    if (module["id"].ToString().Equals(moduleId.ToString()))
                    {
                        currentPageModuleJToken = module;
                        break;
                    }
                }

                // A null bundle means a fresh start, so the position comes from the launching
                // Intent. Otherwise it comes from the key written by OnSaveInstanceState, spelled
                // "curentImageItem" in both places.
                if (bundle == null)
                {
                    newsIndex = Intent.GetIntExtra("newsIndex", 0);
                }
                else
                {
                    newsIndex = bundle.GetInt("curentImageItem", 0);
                }

                string newsArrayString = Intent.GetStringExtra("newsArrayString");

                string newsTitle = Intent.GetStringExtra("newsTitle");

                // Malformed JSON throws here. The catch below logs it, and the pager, dots and
                // menus are then not built.
                newsArrayJToken = JToken.Parse(newsArrayString);

                // moduleId has to be set before PopulateListRequestAndReporting, which filters
                // request categories by it. A missing extra gives 1.
                moduleId = Intent.GetIntExtra("moduleId", 1);

                PopulateListRequestAndReporting() ;

                this.newsModuleLayoutBg = FindViewById<LinearLayout>(Resource.Id.news_module_subcategory_body_layout);
                // The body layout plays customTransition as the screen appears; OnNewIntent
                // replays the same animation.
                Animation anim = AnimationUtils.LoadAnimation(this, Resource.Animation.customTransition);
                newsModuleLayoutBg.Animation = anim;
                newsModuleLayoutBg.StartAnimation(anim);
                txtTitle = FindViewById<TextView>(Resource.Id.top_bar_menu_txt_title);
                ImageView sliderImgBtn = FindViewById<ImageView>(Resource.Id.top_bar_menu_btn);
				txtTitle.Text = newsTitle;
				// The title uses the font named by Consts.fontTitle. Touches on the menu button go
				// to OnTopBarMenuBtnTouch, which tints the button while pressed and opens the top
				// menu on release.
				txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);
				sliderImgBtn.Touch += this.OnTopBarMenuBtnTouch;

                this.viewPager = FindViewById<ViewPager>(Resource.Id.news_module_pager_viewpager);

                //how many slider images 
                idxSliderImgs = FindViewById<LinearLayout>(Resource.Id.news_module_dots_position);


                // The adapter is made only for a non-empty list. Count() counts the token's
                // children: an array of 3 news items gives 3 pages, and newsIndex 1 opens the
                // second.
                if (newsArrayJToken != null &&  newsArrayJToken.Count() > 0)
                {
                    // The adapter receives the fragment manager, the pager, the parsed list,
                    // moduleId, and the request data computed just before.
                    NewsModulePagerAdapter adapter = new NewsModulePagerAdapter(this.SupportFragmentManager, this, viewPager, newsArrayJToken,moduleId, requestReportList, showRequest);
                    this.viewPager.Adapter = adapter;
                    // The true argument asks the pager to draw pages from last to first, as the
                    // transformer expects.
                    this.viewPager.SetPageTransformer(true, new DepthPageTransformer());
                    // Set after the adapter, since the pager needs pages to select from.
                    this.viewPager.CurrentItem = newsIndex;

                }

                this.bottomBar = FindViewById<LinearLayout>(Resource.Id.bottomBar);
                // One dot per news item, highlighted at newsIndex. With 3 items and newsIndex 2,
                // the third dot gets select_j and the others keep the layout's default image. A
                // list of one item hides its single dot.
                for (int i = 0; i < newsArrayJToken.Count(); i++) {
                    var inflater1 = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                    // Inflating with the row as parent but attachToRoot false gives the dot the
                    // row's layout params; AddView attaches it afterwards.
                    entryLayout = inflater1.Inflate(Resource.Layout.profile_dots_loader, idxSliderImgs, false);
                    var imgItemSlider = entryLayout.FindViewById<ImageView>(Resource.Id.profile_img_dot_loader);
                    listImg.Add(imgItemSlider);
                    if (i == newsIndex)
                    {
                        imgItemSlider.SetImageResource(Resource.Mipmap.select_j);
                    }
                    if (newsArrayJToken.Count() == 1)
                    {
                        imgItemSlider.Visibility = ViewStates.Gone;
                    }
                        

                    idxSliderImgs.AddView(entryLayout);
                }

                // On every page change the whole row is rebuilt instead of two images being
                // swapped. The highlighted index comes from viewPager.CurrentItem. Swiping from
                // page 0 to page 1 of 3 removes three dots and inflates three new ones with the
                // second highlighted.
                viewPager.PageSelected += delegate (object sender, ViewPager.PageSelectedEventArgs e) {
                    idxSliderImgs.RemoveAllViews();
                    for (int i = 0; i < newsArrayJToken.Count(); i++)
                    {
                        var inflater1 = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                        entryLayout = inflater1.Inflate(Resource.Layout.profile_dots_loader, idxSliderImgs, false);
                        var imgItemSlider = entryLayout.FindViewById<ImageView>(Resource.Id.profile_img_dot_loader);
                        listImg.Add(imgItemSlider);
                        if (i == viewPager.CurrentItem)
                        {
                            imgItemSlider.SetImageResource(Resource.Mipmap.select_j);
                        }
                        if (newsArrayJToken.Count() == 1)
                        {
                            imgItemSlider.Visibility = ViewStates.Gone;
                        }

                        idxSliderImgs.AddView(entryLayout);
                    }
                };

                // j counts every main_menu entry seen, whatever its type. Only the first five
                // entries can get a bottom bar button. An entry of an unknown type among those
                // five uses up a count without adding a button.
                int j = 0;
                // itemsTop first receives every main_menu entry with its name and type. The first
                // five are trimmed off further down, so the top menu keeps only what the bottom
                // bar does not show.
                itemsTop = new List<TopMenuListInfo>();
                if (Utils.jsonObject["main_menu"] != null)
                {
                    foreach (JToken menu in Utils.jsonObject["main_menu"])
                    {
                        TopMenuListInfo topMenu = new TopMenuListInfo();
                        // Name and type are read with ToString. An entry lacking either one
                        // throws, and the catch ends OnCreate there.
                        topMenu.Name = menu["name"].ToString();
                        topMenu.Type = menu["type"].ToString();
                        itemsTop.Add(topMenu);

                    }
                }
                foreach (JToken module in Utils.jsonObject["main_menu"])
                {
                Console.WriteLine(module["id"]);
                Console.WriteLine(module["type"]);
                Console.WriteLine(module["name"]);

                // Each shortcut is a vertical LinearLayout with weight 1, so the buttons share the
                // bar's space equally.
                var bottomBarView = new LinearLayout(this);
                bottomBarView.Orientation = Orientation.Vertical;
                var linearParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);
                bottomBarView.LayoutParameters = linearParams;
                var imgIcon = new ImageView(this);
                var txtCaption = new TextView(this);
                var iconParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);
                // Icon weight 1 and caption weight 2 split the button's space between image and
                // text.
                var captionParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2f);

                imgIcon.SetAdjustViewBounds(true);
                // A top margin of 5 dp above the icon, converted to pixels by Utils.fromDpToPx.
                iconParams.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                imgIcon.LayoutParameters = iconParams;
                txtCaption.LayoutParameters = captionParams;
                // The size is given in pixel units because fromDpToPx has already scaled the 12 dp
                // value for the screen density.
                txtCaption.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
                txtCaption.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                txtCaption.Gravity = GravityFlags.CenterHorizontal;
                j++;

                    // The state-list background reacts to the Selected flag set in the branches
                    // below.
                    bottomBarView.SetBackgroundResource(Resource.Drawable.shape_item_state_list_menu_item_no_brdr_downmenu);
                    // Every type branch follows the same pattern and differs only in the icon.
                    // page uses icon_menu3, contact icon_menu1, news icon_menu4, events
                    // icon_menu5, simple-catalog icon_menu7, photos icon_menu9, order-catalog
                    // icon_menu8 and request-report icon_menu2. Each has a _p variant for the
                    // selected button.
                    if (module["type"].ToString().Equals("page") && j <= 5)
                    {

                        // The button whose id equals moduleId is selected, with a white caption
                        // and the _p icon. All other buttons get the plain icon and grey text.
                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu3_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            // Type and id are copied into locals declared inside this block, so
                            // each click lambda keeps its own button's strings.
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            // A click passes the captured type and id to OnBottomBarTouch, which
                            // opens the matching module activity.
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu3);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                    }
                    else if (module["type"].ToString().Equals("contact") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu1_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu1);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                    }

                    else if (module["type"].ToString().Equals("news") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu4_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu4);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                    }
                    else if (module["type"].ToString().Equals("events") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu5_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu5);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                    }
                    else if (module["type"].ToString().Equals("simple-catalog") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu7_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu7);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                    }
                    else if (module["type"].ToString().Equals("photos") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu9_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu9);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                    }
                    else if (module["type"].ToString().Equals("order-catalog") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu8_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu8);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                    }
                    else if (module["type"].ToString().Equals("request-report") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu2_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu2);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            this.bottomBar.AddView(bottomBarView);
                        }
                    }
                }

				//top menu reload
				if (itemsTop.Count >= 5)
				{
					// The first five main_menu entries already sit in the bottom bar, so they are
					// dropped here. With 8 entries, entries 5, 6 and 7 stay at positions 0 to 2.
					// OnMenuListViewClick adds 5 to a tapped position to reach the same main_menu
					// entry again.
					itemsTop.RemoveRange(0, 5);
				}
				else
				{
					// With fewer than five entries all of them fit in the bottom bar, so the top
					// menu starts with only the static entries.
					itemsTop.Clear();
				}
				// Static entries follow the remaining main_menu entries: invite first, then
				// settings. Only their Type is set.
				TopMenuListInfo itemMenu6 = new TopMenuListInfo();
				itemMenu6.Type = "invite";
				itemsTop.Add(itemMenu6);
				//add static menu items
				TopMenuListInfo itemMenu = new TopMenuListInfo();
				itemMenu.Type = "settings";
				itemsTop.Add(itemMenu);
				//content menu condition
				if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
				{
					// The content entry is added only when the user info has salesAgent equal to
					// true, compared as lower-cased text, so "True" and "true" both pass.
					TopMenuListInfo itemMenu2 = new TopMenuListInfo();
					itemMenu2.Type = "content";
					itemsTop.Add(itemMenu2);
				}

				var inflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
				// Inflated once with no parent. Each opening of the top menu places this same view
				// into a new PopupWindow.
				popupView = inflater.Inflate(Resource.Layout.top_menu_layout, null, false);
				menuListView = popupView.FindViewById<ListView>(Resource.Id.top_menu_listview);
				sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.top_menu_btn);
				// The close button inside the menu starts the slide-out.
				sliderImgMenu.Click += this.OnMenuSliderImgClick;

				// Adapter positions equal itemsTop indexes, which OnMenuListViewClick relies on.
				menuListView.Adapter = new TopMenuListAdapter(this, itemsTop);
				menuListView.ItemClick += OnMenuListViewClick;

                // Restores an open PIN dialog after recreation. The worker thread only posts to
                // the UI thread, so the dialog is built after OnCreate returns. The saved PIN and
                // name are then written into the fresh fields ShowPinPopUp has just created.
                if (bundle != null && bundle.GetBoolean("showPopUpContentSave"))
                {
                   
                    var progressLoginThread = new ThreadStart(delegate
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
                    });
                    new Thread(progressLoginThread).Start();
                }

             

            }
            catch (Exception ex)
            {
                // Every setup failure ends here. It is written to the device log and nothing is
                // shown to the user.
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Gives press feedback on the menu button and opens the top menu on release. Down darkens
        /// the image; Cancel and Up clear the tint. Only Up opens the popup, so a touch that ends
        /// in Cancel opens nothing.
        /// </summary>
        void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
        {
            try
            {
                ImageView img = (ImageView)sender;
                if (e.Event.Action == MotionEventActions.Down)
                {
                    // Multiplying by grey 100,100,100 scales each colour channel to 100/255, about
                    // 39 percent of its value.
                    img.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
                }

                if (e.Event.Action == MotionEventActions.Cancel)
                {
                    img.ClearColorFilter();
                }

                if (e.Event.Action == MotionEventActions.Up)
                {
                    img.ClearColorFilter();
                    // A new PopupWindow is made per opening and replaces the field, so later
                    // dismiss calls act on the most recent popup.
                    popupWindow = new PopupWindow(this);
                    popupWindow.Touchable = true;
                    popupWindow.Focusable = true;
                    popupWindow.OutsideTouchable = true;
                    // The width comes from the top_menu_btn_image_width dimension, truncated to
                    // whole pixels. The height fills the parent.
                    float width = Resources.GetDimension(Resource.Dimension.top_menu_btn_image_width);
                    popupWindow.Width = (int)width;
                    popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
                    popupWindow.OutsideTouchable = false;
                    popupWindow.ContentView = popupView;
                    popupWindow.SetBackgroundDrawable(new BitmapDrawable());
                    // A view can have only one parent, and popupView is reused between openings.
                    // It is detached from any earlier parent before the new popup shows it.
                    if (popupView.Parent != null)
                    {
                        ((ViewGroup)popupView.Parent).RemoveView(popupView);
                    }
                    // The popup content is kept so OnMenuSliderImgClick can animate it out.
                    view = popupWindow.ContentView;
                    // Shown at the top-right corner of the window, located through the tapped
                    // view's window, with no offset.
                    popupWindow.ShowAtLocation(((View)sender), GravityFlags.Top | GravityFlags.Right, 0, 0);
                    TranslateAnimation animation = new TranslateAnimation(400, 0, 0, 0);
                    animation.Duration = 500;
                    animation.SetAnimationListener(this);
                }
            }catch(Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

		/// <summary>
		/// Handles a top menu tap according to the tapped itemsTop entry's type. Settings, content
		/// and invite are the static entries. Any other entry is a main_menu module, found again at
		/// position + 5. The popup is dismissed first in every case.
		/// </summary>
		void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
		{
            try
            {
                popupWindow.Dismiss();
                // The static entry types are compared in lower case.
                if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
                {
                    var intent = new Intent(this, typeof(LanguageSetupActivity));
                    intent.SetFlags(ActivityFlags.ReorderToFront);
                    this.StartActivity(intent);
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
                {
                
                 string message = string.Empty;
                 // CheckModules4Loader decides whether the content loader may be used. When it
                 // returns false, its out message is shown as an error instead of the PIN dialog.
                 if (Utils.CheckModules4Loader(this, out message))
                 {
                     //pin popup
                    ShowPinPopUp();

                 }
                 else
                     {
                     Utils.displayMessage("Error", message, this);
                 }
            
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
                {

                    // Only Italian and English have a wait text; any other language leaves the
                    // dialog message empty.
                    string txtWait = string.Empty;
                    if (Utils.selectedLanguage == "it")
                    {
                        txtWait = "Attendere";
                    }
                    else if (Utils.selectedLanguage == "en")
                    {
                        txtWait = "Wait";
                    }
                    // The progress dialog stays up while the pool thread runs the invite, and is
                    // closed from the UI thread afterwards.
                    var progress = ProgressDialog.Show(this, string.Empty, txtWait, false);

                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        // Sleeps one second, then runs InviteFriendAlert on this pool thread,
                        // passing the activity.
                        Thread.Sleep(1000);
                        InviteFriend ifriend = new InviteFriend();
                        ifriend.InviteFriendAlert(this);
                        RunOnUiThread(() => progress.Dismiss());
                    });

                }
                else
                {
                    // int.TryParse sets the out value to 0 on failure, so a non-numeric id yields
                    // 0, not the initial 1. The index adds 5 because itemsTop lost the first five
                    // entries: position 0 maps to main_menu[5].
                    int moduleId = 1;

                    int.TryParse(Utils.jsonObject["main_menu"][e.Position + 5]["id"].ToString(), out moduleId);

                    // Each case opens the activity for the entry's type with ReorderToFront and
                    // passes moduleId. ReorderToFront brings an existing instance forward instead
                    // of stacking a new one. An unknown type opens nothing.
                    switch (Utils.jsonObject["main_menu"][e.Position + 5]["type"].ToString())
                    {
                        case "contact":
                            var intentContact = new Intent(this, typeof(ContactModuleActivity));
                            intentContact.SetFlags(ActivityFlags.ReorderToFront);
                            intentContact.PutExtra("moduleId", moduleId);
                            this.StartActivity(intentContact);
                            break;

                        case "page":
                            var intentPage = new Intent(this, typeof(PageModuleActivity));
                            intentPage.SetFlags(ActivityFlags.ReorderToFront);
                            intentPage.PutExtra("moduleId", moduleId);
                            this.StartActivity(intentPage);
                            break;

                        case "simple-catalog":
                            var intentCatalog = new Intent(this, typeof(CatalogCategoryListActivity));
                            intentCatalog.SetFlags(ActivityFlags.ReorderToFront);
                            intentCatalog.PutExtra("moduleId", moduleId);
                            this.StartActivity(intentCatalog);
                            break;

                        case "order-catalog":

                            Intent intentOrder;
                            // order-catalog picks its target from Utils.getNumberofOrders: true
                            // opens the basket history, false opens the order catalog.
                            if (Utils.getNumberofOrders())
                            {
                                intentOrder = new Intent(this, typeof(MyBasketHistoryActivity));
                            }
                            else

                            {
                                intentOrder = new Intent(this, typeof(OrderCatalogModuleActivity));
                            }
                            intentOrder.SetFlags(ActivityFlags.ReorderToFront);
                            intentOrder.PutExtra("moduleId", moduleId);
                            this.StartActivity(intentOrder);
                            break;

                        case "news":
                            var intentNews = new Intent(this, typeof(NewsModuleActivity));
                            intentNews.SetFlags(ActivityFlags.ReorderToFront);
                            intentNews.PutExtra("moduleId", moduleId);
                            this.StartActivity(intentNews);
                            break;

                        case "events":
                            var intentEvents = new Intent(this, typeof(EventsModuleActivity));
                            intentEvents.SetFlags(ActivityFlags.ReorderToFront);
                            intentEvents.PutExtra("moduleId", moduleId);
                            this.StartActivity(intentEvents);
                            break;

                        case "photos":
                            var intentPhotos = new Intent(this, typeof(PhotoGaleryModuleActivity));
                            intentPhotos.SetFlags(ActivityFlags.ReorderToFront);
                            intentPhotos.PutExtra("moduleId", moduleId);
                            this.StartActivity(intentPhotos);
                            break;

                        case "request-report":
                            var intentRequest = new Intent(this, typeof(RequestModuleActivity));
                            intentRequest.SetFlags(ActivityFlags.ReorderToFront);
                            intentRequest.PutExtra("moduleId", moduleId);
                            this.StartActivity(intentRequest);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Also catches an out-of-range main_menu index or a missing field on the looked-up
                // entry.
                Utils.writeToDeviceLog(ex);
            }



		}

        /// <summary>
        /// Opens the activity for a bottom bar button, using the type and id captured when the
        /// button was built. Convert.ToInt32 throws on a non-numeric id; that is logged and nothing
        /// opens. A null id converts to 0.
        /// </summary>
        void OnBottomBarTouch(object sender, EventArgs e,string type, string id)
        {
            try
            {
                int moduleId = Convert.ToInt32(id);
                // The cases match the top menu switch, so a module opens the same activity from
                // either menu. Types without a case open nothing.
                switch (type)
                {
                    case "contact":
                        var intentContact = new Intent(this, typeof(ContactModuleActivity));
                        intentContact.SetFlags(ActivityFlags.ReorderToFront);
                        intentContact.PutExtra("moduleId", moduleId);
                        this.StartActivity(intentContact);
                        break;

                    case "page":
                        var intentPage = new Intent(this, typeof(PageModuleActivity));
                        intentPage.SetFlags(ActivityFlags.ReorderToFront);
                        intentPage.PutExtra("moduleId", moduleId);
                        this.StartActivity(intentPage);
                        break;

                    case "news":
                        var intentEvents = new Intent(this, typeof(NewsModuleActivity));
                        intentEvents.SetFlags(ActivityFlags.ReorderToFront);
                        intentEvents.PutExtra("moduleId", moduleId);
                        this.StartActivity(intentEvents);
                        break;
                    case "simple-catalog":
                        var intentCategory = new Intent(this, typeof(CatalogCategoryListActivity));
                        intentCategory.SetFlags(ActivityFlags.ReorderToFront);
                        intentCategory.PutExtra("moduleId", moduleId);
                        this.StartActivity(intentCategory);
                        break;
                    case "events":
                        var intentEvents2 = new Intent(this, typeof(EventsModuleActivity));
                        intentEvents2.SetFlags(ActivityFlags.ReorderToFront);
                        intentEvents2.PutExtra("moduleId", moduleId);
                        this.StartActivity(intentEvents2);
                        break;
                    case "order-catalog":

                        Intent intentOrderCatalogModule;
                        // The same order count test as in the top menu selects basket history or
                        // order catalog.
                        if (Utils.getNumberofOrders())
                        {
                            intentOrderCatalogModule = new Intent(this, typeof(MyBasketHistoryActivity));
                        }
                        else

                        {
                        intentOrderCatalogModule = new Intent(this, typeof(OrderCatalogModuleActivity));
                        }
                        intentOrderCatalogModule.SetFlags(ActivityFlags.ReorderToFront);
                        intentOrderCatalogModule.PutExtra("moduleId", moduleId);
                        this.StartActivity(intentOrderCatalogModule);
                        break;
                    case "photos":
                        var intentPhotoGalery = new Intent(this, typeof(PhotoGaleryModuleActivity));
                        intentPhotoGalery.SetFlags(ActivityFlags.ReorderToFront);
                        intentPhotoGalery.PutExtra("moduleId", moduleId);
                        this.StartActivity(intentPhotoGalery);
                        break;
                    case "request-report":
                        var intentRequestModule = new Intent(this, typeof(RequestModuleActivity));
                        intentRequestModule.SetFlags(ActivityFlags.ReorderToFront);
                        intentRequestModule.PutExtra("moduleId", moduleId);
                        this.StartActivity(intentRequestModule);
                        break;
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }

        }
        //save state of app: need for pin pop-up
        protected override void OnSaveInstanceState(Bundle outState)
        {
            // The keys written here are the ones OnCreate reads back: showPopUpContentSave,
            // txtPinSave, txtNameSave and curentImageItem. Typed text is saved only while the PIN
            // dialog is open, as tracked by showPopUpContent.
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
            else
            {
                outState.PutBoolean("showPopUpContentSave", false);
            }

            // The current pager page is always saved, so after a rotation OnCreate reopens the
            // same news item rather than the Intent's newsIndex.
            outState.PutInt("curentImageItem", this.viewPager.CurrentItem);

        }

        /// <summary>
        /// Fills requestReportList with the request categories that apply to this screen. A
        /// category's lang must equal Utils.selectedLanguage ignoring case, its type must be
        /// request, and one of its modules must have this moduleId. Each match gets a ModuleList
        /// holding that one module, and showRequest turns true. showRequest is reset on every call;
        /// the list is replaced only when category data exists.
        /// </summary>
        public void PopulateListRequestAndReporting()
        {
            try
            {
                this.showRequest = false;
                if (Utils.requestReportCategories != null && Utils.requestReportCategories["categories"] != null)
                {
                    requestReportList = new List<CategoryReportRequest>();


                    foreach (JToken categoryModule in Utils.requestReportCategories["categories"])
                    {

                        CategoryReportRequest categoryList = new CategoryReportRequest();
                        // int.Parse throws on a non-numeric id. The catch logs it, and the list
                        // keeps the categories added so far.
                        categoryList.IdCateg = int.Parse(categoryModule["id"].ToString());
                        categoryList.Description = categoryModule["description"].ToString();
                        categoryList.Lang = categoryModule["lang"].ToString();
                        categoryList.Type = categoryModule["type"].ToString();

                        if (Utils.selectedLanguage.ToLower().Equals(categoryList.Lang.ToLower()) && categoryModule["type"].ToString().ToLower() == "request")
                        {
                            JToken modules = categoryModule["modules"];


                            // If one category lists the same module id twice, the category object
                            // is added twice, and its ModuleList ends up holding the last match.
                            foreach (JToken item in modules)
                            {
                                if (item["id"].ToString().Equals(moduleId.ToString()))
                                {
                                    List<ModuleCategory> listModules = new List<ModuleCategory>();
                                    ModuleCategory newModule = new ModuleCategory();
                                    newModule.Id = int.Parse(item["id"].ToString());
                                    newModule.ModuleName = item["name"].ToString();
                                    this.showRequest = true;
                                    listModules.Add(newModule);
                                    categoryList.ModuleList = listModules;
                                    requestReportList.Add(categoryList);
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
        /// Runs when an existing instance is brought forward with a new Intent, as the
        /// ReorderToFront launches here do. It rebuilds the pager, dots and bottom bar for the new
        /// extras. The top menu and its list from OnCreate are kept as they are.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            try
            {
                // Replacing Intent makes later reads, including the notification check in
                // OnResume, see the new extras instead of those the activity was created with.
                this.Intent = intent;

                Animation anim = AnimationUtils.LoadAnimation(this, Resource.Animation.customTransition);
                newsModuleLayoutBg.Animation = anim;
                newsModuleLayoutBg.StartAnimation(anim);
                Utils.loadApplicationData();

                // The old adapter is detached before moduleId and the news list change.
                viewPager.Adapter = null;

                moduleId = intent.GetIntExtra("moduleId", 1);

                // Recomputed after the new moduleId is read, so the new adapter receives
                // categories for the new module.
                PopulateListRequestAndReporting() ;
                //get json post by id using moduleId
                foreach (JToken module in Utils.jsonObject["client_modules"])
                {
                    Console.WriteLine(module["id"]);
                    if (module["id"].ToString().Equals(moduleId.ToString()))
                    {
                        currentPageModuleJToken = module;
                        break;
                    }
                }

                string title = intent.GetStringExtra("newsTitle");
                txtTitle.Text = title;

                // This local newsIndex holds the new extra; the field set in OnCreate is left
                // unchanged.
                int newsIndex = intent.GetIntExtra("newsIndex", 0);

                string newsArrayString = intent.GetStringExtra("newsArrayString");

                newsArrayJToken = JToken.Parse(newsArrayString);
				if (newsArrayJToken != null && newsArrayJToken.Count() > 0)
				{
					NewsModulePagerAdapter adapter = new NewsModulePagerAdapter(this.SupportFragmentManager, this, viewPager, newsArrayJToken,moduleId, requestReportList, showRequest);
                
					// Here the transformer is set before the adapter, the reverse of OnCreate;
					// CurrentItem still comes last.
					this.viewPager.SetPageTransformer(true, new DepthPageTransformer());
					this.viewPager.Adapter = adapter;
					this.viewPager.CurrentItem = newsIndex;

                   
				}

               

                // The dot row is rebuilt as in OnCreate, starting from an empty row.
                idxSliderImgs.RemoveAllViews();
                for (int i = 0; i < newsArrayJToken.Count(); i++)
                {
                    var inflater1 = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                    entryLayout = inflater1.Inflate(Resource.Layout.profile_dots_loader, idxSliderImgs, false);
                    var imgItemSlider = entryLayout.FindViewById<ImageView>(Resource.Id.profile_img_dot_loader);
                    listImg.Add(imgItemSlider);
                    if (i == newsIndex)
                    {
                        imgItemSlider.SetImageResource(Resource.Mipmap.select_j);
                    }
                    if (newsArrayJToken.Count() == 1)
                    {
                        imgItemSlider.Visibility = ViewStates.Gone;
                    }
                    idxSliderImgs.AddView(entryLayout);
                }

                // Rebuilds the dot row on page change, the same way as the handler in OnCreate.
                viewPager.PageSelected += delegate (object sender, ViewPager.PageSelectedEventArgs e) {
                    
                    idxSliderImgs.RemoveAllViews();
                    for (int i = 0; i < newsArrayJToken.Count(); i++)
                    {
                        var inflater1 = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                        entryLayout = inflater1.Inflate(Resource.Layout.profile_dots_loader, idxSliderImgs, false);
                        var imgItemSlider = entryLayout.FindViewById<ImageView>(Resource.Id.profile_img_dot_loader);
                        listImg.Add(imgItemSlider);
                        if (i == viewPager.CurrentItem)
                        {
                            imgItemSlider.SetImageResource(Resource.Mipmap.select_j);
                        }
                        if (newsArrayJToken.Count() == 1)
                        {
                            imgItemSlider.Visibility = ViewStates.Gone;
                        }
                        idxSliderImgs.AddView(entryLayout);
                    }
                };


                // The bar is emptied first, so the build below starts from zero buttons and
                // selects the button for the new moduleId.
                if (bottomBar != null)
                {
                    bottomBar.RemoveAllViews();
                }
                // j restarts at 0, keeping the five-entry limit for the rebuilt bar.
                int j = 0;
                foreach (JToken module in Utils.jsonObject["main_menu"])
                {
                    Console.WriteLine(module["id"]);
                    Console.WriteLine(module["type"]);
                    Console.WriteLine(module["name"]);

                    var bottomBarView = new LinearLayout(this);
                    bottomBarView.Orientation = Orientation.Vertical;

                    var linearParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);
                    bottomBarView.LayoutParameters = linearParams;

                    var imgIcon = new ImageView(this);
                    var txtCaption = new TextView(this);

                    var iconParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);
                    var captionParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2f);

                    imgIcon.SetAdjustViewBounds(true);
                    iconParams.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                    imgIcon.LayoutParameters = iconParams;
                    txtCaption.LayoutParameters = captionParams;
                    txtCaption.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
                    txtCaption.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                    txtCaption.Gravity = GravityFlags.CenterHorizontal;


                    j++;

                    bottomBarView.SetBackgroundResource(Resource.Drawable.shape_item_state_list_menu_item_no_brdr_downmenu);
                    if (module["type"].ToString().Equals("page") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu3_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu3);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                    }
                    else if (module["type"].ToString().Equals("contact") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu1_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu1);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                    }

                    else if (module["type"].ToString().Equals("news") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu4_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu4);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                    }
                    else if (module["type"].ToString().Equals("events") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu5_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu5);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                    }
                    else if (module["type"].ToString().Equals("simple-catalog") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu7_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu7);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                    }
                    else if (module["type"].ToString().Equals("photos") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu9_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu9);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                    }
                    else if (module["type"].ToString().Equals("order-catalog") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu8_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu8);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                    }
                    else if (module["type"].ToString().Equals("request-report") && j <= 5)
                    {

                        if (module["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarView.Selected = true;
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu2_p);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.white));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Mipmap.icon_menu2);
                            txtCaption.Text = module["name"].ToString();
                            txtCaption.SetTextColor(this.Resources.GetColor(Resource.Color.text_color_grey));
                            bottomBarView.AddView(imgIcon);
                            bottomBarView.AddView(txtCaption);
                            string menuType = module["type"].ToString();
                            string menuid = module["id"].ToString();
                            bottomBarView.Click += (object sender, System.EventArgs e) => this.OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(bottomBarView);
                        }
                    }
                }

                // Requests a full managed collection after the old views were dropped.
                GC.Collect();
            
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// When the current Intent came from a notification, posts that notification's read time.
        /// The check runs on every resume and reads whatever Intent is current after OnNewIntent.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                bool fromNotification = Intent.GetBooleanExtra("fromNotification", false);
                if (fromNotification)
                {
                    string notificationId = Intent.GetStringExtra("notificationId");
                    // Local device time in year-month-day, 24-hour form. The invariant culture
                    // keeps digits and separators independent of the device locale.
                    string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    // The request is sent on a pool thread, so a slow server does not hold the
                    // screen. Any network or parse error is only logged.
                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        try
                        {
                    // The notification id is appended directly to
                    // Consts.API_POST_NOTIFICATION_URL.
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(Consts.API_POST_NOTIFICATION_URL + notificationId);
                    httpWebRequest.ContentType = "application/json";
                    httpWebRequest.Method = "POST";
                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        // The body is a single dateRead field built by string concatenation. The
                        // formatted date contains no quotes, so the result stays valid JSON.
                        string json = "{\"dateRead\":\"" + date + "\"}";
                        streamWriter.Write(json);
                        streamWriter.Flush();
                        // The body is written and the stream closed before GetResponse, which
                        // completes the request and waits for the reply.
                        streamWriter.Close();

                        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            var result = streamReader.ReadToEnd();
                            JObject obj = JObject.Parse(result);
                            // Only the success field is logged, under the PushSharp-GCM tag; the
                            // reply changes nothing on screen.
                            if (obj != null && obj["success"] != null)
                            {
                                Android.Util.Log.Info("PushSharp-GCM", obj["success"].ToString());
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


        protected override void OnPause()
        {
            base.OnPause();

            try
            {

            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Requests a full managed collection each time the activity stops.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            GC.Collect();
        }

        /// <summary>
        /// Base teardown runs first, then the body layout tree is released.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            try
            {
                if (newsModuleLayoutBg != null)
                {
                    unbindDrawables(newsModuleLayoutBg);
                }



                GC.Collect();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}



		/// <summary>
		/// Walks a view tree depth first. It clears each background's callback so the drawable no
		/// longer refers back to its view, then recurses into every child. Each child's managed
		/// wrapper is disposed after its own subtree has been handled. Finally every group's
		/// children are removed.
		/// </summary>
		private void unbindDrawables(View rootView)
		{

			try
			{

				// A view without a background is skipped here but still visited for children.
				if (rootView.Background != null)
				{
					rootView.Background.SetCallback(null);
				}

				if (rootView is ViewGroup)
				{
					for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++)
					{
						unbindDrawables(((ViewGroup)rootView).GetChildAt(i));

						((ViewGroup)rootView).GetChildAt(i).Dispose();
					}
					// AdapterView subclasses such as ListView throw UnsupportedOperationException
					// from RemoveAllViews. That case is ignored and those children stay attached.
					try
					{
						((ViewGroup)rootView).RemoveAllViews();
					}
					catch (Java.Lang.UnsupportedOperationException)
					{

					}
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Closes the top menu with a 500 ms slide of 400 px to the right. Two paths call Dismiss:
		/// the animation's end event, and a thread that sleeps 500 ms and then dismisses on the UI
		/// thread.
		/// </summary>
		private void OnMenuSliderImgClick(Object sender, EventArgs e)
		{

			Thread timeout = new Thread(new ThreadStart(TimeoutBeforeFinish));

			TranslateAnimation animation = new TranslateAnimation(0.0f, 400.0f, 0.0f, 0.0f);
			animation.Duration = 500;
			view.StartAnimation(animation);
			// The handler is attached right after StartAnimation. The animation runs on later
			// frames, so its end event still arrives here.
			animation.AnimationEnd += OnAniamtionEndSlider;
			timeout.Start();
		}

		/// <summary>
		/// Dismisses the popup once the slide-out has finished.
		/// </summary>
		void OnAniamtionEndSlider(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
		{
			popupWindow.Dismiss();
		}



		/// <summary>
		/// Builds and shows the PIN dialog that leads to the content loader. It loads the saved
		/// client list. A tap copies a client name into the name field, and a long press deletes a
		/// client after confirmation. On OK it checks the entries, the connection and the PIN, then
		/// starts ContentLoaderActivity with the client's name and list index.
		/// </summary>
		private void ShowPinPopUp()
		{
			try
			{
				var inflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
				View pinView = inflater.Inflate(Resource.Layout.pin_popup_layout, null, false);

				TextView txtTitle = pinView.FindViewById<TextView>(Resource.Id.pin_popup_title);
				TextView txtListClients = pinView.FindViewById<TextView>(Resource.Id.pin_popup_listclient);
				TextView txtClientName = pinView.FindViewById<TextView>(Resource.Id.pin_popup_client_name);
				pin = pinView.FindViewById<EditText>(Resource.Id.pin_popup_txt_pin);
				nameClient = pinView.FindViewById<EditText>(Resource.Id.pin_popup_txt_name);
                Button ok_btn = pinView.FindViewById<Button>(Resource.Id.pin_popup_btn_ok);
                Button cancel_btn = pinView.FindViewById<Button>(Resource.Id.pin_popup_btn_cancel);
				ListView listClients = pinView.FindViewById<ListView>(Resource.Id.pin_listViewClients);

				pin.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				nameClient.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				cancel_btn.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                ok_btn.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                txtListClients.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                txtTitle.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				txtClientName.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);

                string btnCancel = string.Empty;
                var messagedelete = string.Empty;
                var messagePIN = string.Empty;
                var messageClient = string.Empty;
                var messageWrongPIN = string.Empty;
                var messageInternet = string.Empty;
                // Only it and en set texts. Any other language keeps the layout's labels and
                // leaves the messages and the cancel button text empty.
                if (Utils.selectedLanguage == "it")
                {
					txtTitle.Text = "Si prega di inserire il PIN:";
					txtClientName.Text = "Nome del cliente:";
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
					txtTitle.Text = "Please insert Pin number:";
					txtClientName.Text = "Client name:";
                    txtListClients.Text = "List of Clients:";
                    btnCancel = "Cancel";
                    messagedelete = "Do you want to delete the record?";
                    messagePIN = "Insert PIN!";
                    messageClient = "Insert client name!";
                    messageWrongPIN = "Wrong PIN";
                    messageInternet = "No Internet Connection!";
                }



                cancel_btn.Text = btnCancel;

                // The dialog has a transparent window background and zero spacing around pinView,
                // and touches outside it do not close it.
                var popupWindowPin = new AlertDialog.Builder(this).Create();
                popupWindowPin.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
                popupWindowPin.SetCanceledOnTouchOutside(false);
                popupWindowPin.SetView(pinView, 0, 0, 0, 0);


				// The client list is reloaded from storage on every opening. A null result becomes
				// an empty list, so the adapter and the later lookups always have a list.
				Utils.clients = Utils.LoadClientModules4Loader();
				if (Utils.clients == null)
				{
					Utils.clients = new List<ClientModules>();
				}
				PopupListAdapter adapterList = new PopupListAdapter(this, Utils.clients);
				listClients.Adapter = adapterList;
				// The lambda passes the name field so OnListItemClick can fill it from
				// Utils.clients at the tapped position.
				listClients.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) => this.OnListItemClick(sender, e, nameClient);
				listClients.ItemLongClick += (sender, e) =>
				{
					// Redraws the list rows before the delete confirmation opens.
					listClients.InvalidateViews();
					AlertDialog alertDialog = new AlertDialog.Builder(this).Create();
					alertDialog.SetMessage(messagedelete);

					alertDialog.SetButton("OK", (sender1, e1) =>
					{
						// Removes the client at the long-pressed position and saves the list. A
						// new adapter then makes the list show the shorter data.
						Utils.clients.RemoveAt(e.Position);
						Utils.SaveClientModules4Loader(this);
						adapterList = new PopupListAdapter(this, Utils.clients);
						listClients.Adapter = adapterList;
					});

					// The second button carries the localized cancel text and only closes the
					// confirmation.
					alertDialog.SetButton2(btnCancel, (sender1, e1) => { alertDialog.Dismiss(); });
					alertDialog.Show();
                    
				};

				// Empty PIN and empty name each get a red hint. The connection and PIN checks sit
				// under the name check's else, so they run whenever a name is given, even with an
				// empty PIN. An empty PIN then fails the four-character test and shows the
				// wrong-PIN hint.
				ok_btn.Click += (sender3, e3) =>
				{
				// verify first if there is internet connection. 	
								if (pin.Text == string.Empty)
								{
									pin.Hint = messagePIN;
									pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
								}
								if (nameClient.Text == string.Empty)
								{
									nameClient.Hint = messageClient;
									nameClient.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
								}
								else
								{
								if (Utils.testForInternet() == true)
								{
								// checkPin must accept the text and its length must be exactly 4.
								// A 5-character entry is rejected even if checkPin accepts it.
								if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4)
								{
											//add new client
											string clientName = nameClient.Text.ToString();
											try
											{
												// Single throws unless exactly one client matches
												// the name ignoring case. When no client matches,
												// the catch appends a new client with that name.
												ClientModules selItemClient = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
											}
											catch { ClientModules clNew = new ClientModules() { Clientname = clientName }; Utils.clients.Add(clNew); }
											Utils.SaveClientModules4Loader(this);
											ClientModules selItem = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
											// The matched client's position in Utils.clients is
											// passed as ClientIndex, together with the typed name.
											int itemIdx = Utils.clients.IndexOf(selItem);


											var intent = new Intent(this, typeof(ContentLoaderActivity));
											intent.SetFlags(ActivityFlags.ReorderToFront);
											intent.PutExtra("nameClient", clientName);
											intent.PutExtra("ClientIndex", itemIdx);
											this.StartActivity(intent);
											popupWindowPin.Dismiss();

										}
								else
								{
									// A rejected PIN is cleared so the red wrong-PIN hint shows in
									// its place.
									pin.Text = string.Empty;
									pin.Hint = messageWrongPIN;
									pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
								}

							}
							else
						{
									// Without a connection the dialog closes first, then the error
									// is shown.
									popupWindowPin.Dismiss();
									Utils.displayError(messageInternet, this);
								}
							}
						};
					// Any close, whether from OK, Cancel or no connection, clears
					// showPopUpContent, so state saving stops keeping the dialog.
					popupWindowPin.DismissEvent += (sender1, e1) =>
					{
						showPopUpContent = false;
					};

				cancel_btn.Click += (sender4, e4) =>
				{
					popupWindowPin.Dismiss();
				};
				popupWindowPin.Show();
				// Set after Show; OnSaveInstanceState reads it to decide whether to save the
				// dialog and its text.
				showPopUpContent = true;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
		/// <summary>
		/// Copies the name of the client at the tapped position into the name field. Positions
		/// match because the adapter was built on Utils.clients.
		/// </summary>
		private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
		{
			txtNameClient.Text = Utils.clients[e.Position].Clientname;


		}

		/// <summary>
		/// Nothing happens at the end or on repeat; the slide-out relies on the AnimationEnd event
		/// instead.
		/// </summary>
		void Android.Views.Animations.Animation.IAnimationListener.OnAnimationEnd(Android.Views.Animations.Animation animation)
		{
		}

		void Android.Views.Animations.Animation.IAnimationListener.OnAnimationRepeat(Android.Views.Animations.Animation animation)
		{
		}

		/// <summary>
		/// Starts the given animation on the popup content view stored in view.
		/// </summary>
		void Android.Views.Animations.Animation.IAnimationListener.OnAnimationStart(Android.Views.Animations.Animation animation)
		{
			view.StartAnimation(animation);

		}

		/// <summary>
		/// Runs on its own thread, started from OnMenuSliderImgClick. The 500 ms sleep equals the
		/// slide-out duration. The dismiss is posted to the UI thread because the popup belongs to
		/// that thread.
		/// </summary>
		private void TimeoutBeforeFinish()
		{
			try
			{
				Thread.Sleep(500);
				base.RunOnUiThread(() =>
				{
					popupWindow.Dismiss();
                    System.Console.WriteLine("DISMIS");
				});
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
	}
}

/*
 * Runs the order catalog screen. On creation it finds the "client_modules" entry whose id matches
 * the "moduleId" extra, picks a language inside its "fields_content", and hands that language's
 * categories and products to an OrderCatalogModulePagerAdapter shown in a ViewPager, with one
 * indicator dot per category. It also builds a bottom bar from the first five "main_menu" entries,
 * and a popup list holding the remaining entries plus invite, settings and, for sales agents, a
 * content-loader entry; taps in either place open the activity that matches the entry's type.
 * OnNewIntent repeats the lookup and rebuilds the pager, dots and bottom bar when the activity is
 * brought forward with a new intent, while OnResume reports a notification as read when the intent
 * came from one. The PIN dialog collects a PIN and client name before opening the content loader,
 * and its open state and field texts survive recreation through OnSaveInstanceState and the bundle
 * read at the end of OnCreate.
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
using Android.Graphics.Drawables;
using Android.Views.Animations;
using System.Threading;
using Newtonsoft.Json.Linq;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using System.Globalization;
using Android.Graphics;
using Java.Interop;
using Uri = Android.Net.Uri;
using Android.Util;
using Android.Support.V4.View;

namespace LorlaRo
{
    /// <summary>
    /// Registers the activity with Android under this label; the theme and the hardware
    /// acceleration request apply to its whole window.
    /// </summary>
    [Activity(Label = "Order Catalog Module Activity", HardwareAccelerated = true, Theme = "@style/noAnimTheme")]
    public class OrderCatalogModuleActivity : BaseFragmentActivity, Animation.IAnimationListener
    {
        /// <summary>
        /// Root content container. It receives the fade-in animation on create and on each new
        /// intent, and OnDestroy walks its tree to detach background drawables.
        /// </summary>
        private LinearLayout catalogModuleContentbg;
        /// <summary>
        /// Shared with the pager adapter, which also receives this ViewPager in its constructor;
        /// its CurrentItem drives which indicator dot is highlighted.
        /// </summary>
        private ViewPager viewPager;
        /// <summary>
        /// A new PopupWindow is created on every release of the menu button, so
        /// OnMenuListViewClick, OnAniamtionEnd and TimeoutBeforeFinish always dismiss the most
        /// recently created one.
        /// </summary>
        private PopupWindow popupWindow;
        /// <summary>
        /// Inflated once in OnCreate and handed to each new PopupWindow in turn, which is why it
        /// has to be detached from its previous parent before it can be shown again.
        /// </summary>
        private View popupView;
        /// <summary>
        /// Set to the popup's content view each time the popup is shown; the slide-out animation
        /// and OnAnimationStart both run on this view.
        /// </summary>
        private View view;
        private ListView menuListView;
        private LinearLayout bottomBar;
        /// <summary>
        /// The "client_modules" entry whose id equals moduleId. In OnCreate it stays null when
        /// nothing matches, and the title then keeps the no-data text.
        /// </summary>
        private JToken currentPageModuleJToken;
        /// <summary>
        /// Rebuilt whenever module content is loaded, in OnCreate and again in OnNewIntent, and
        /// only when the categories array has elements.
        /// </summary>
        private OrderCatalogModulePagerAdapter nmAdapter;
        private TextView txtTitle;
        private ImageView sliderImgMenu;
        /// <summary>
        /// Localized empty-state title. Only the "it" and "en" language codes assign it, so any
        /// other code leaves it null.
        /// </summary>
        private string messageNoData;
        List<string> menuItems;
        private LinearLayout mybasket;
        private LinearLayout idxSliderImgs;
		/// <summary>
		/// Receives every indicator dot ImageView created, including the ones re-inflated on each
		/// page change.
		/// </summary>
		private List<ImageView> listImg = new List<ImageView>();
        /// <summary>
        /// Id of the module on screen. It is read from the "moduleId" extra with 1 as the default,
        /// and compared as a string against the JSON ids both in the module lookup and in the tab
        /// selection.
        /// </summary>
        private int moduleId;
        /// <summary>
        /// Rows of the popup menu list. It holds the "main_menu" items after the first five,
        /// followed by the fixed invite, settings and optional content entries. Its positions must
        /// line up with the TopMenuListAdapter rows and with the +5 index arithmetic in
        /// OnMenuListViewClick.
        /// </summary>
        private List<TopMenuListInfo> itemsTop;
        /// <summary>
        /// Most recently inflated indicator dot layout; each pass of the dot loops overwrites it.
        /// </summary>
        private View entryLayout;
        /// <summary>
        /// Parsed from the chosen language's "catalogId"; 0 when that key is missing or its text is
        /// not a number. It is passed on to the pager adapter and to MyBasketModuleActivity.
        /// </summary>
        private int catalogId;
        /// <summary>
        /// The "orderId" extra arrives as a string. orderId below holds its parsed value, which is
        /// 0 when the extra is absent or not numeric, because TryParse writes 0 on failure.
        /// </summary>
        private string stringOrderId;
        private int orderId;
        /// <summary>
        /// Fields of the PIN dialog. ShowPinPopUp assigns them and OnSaveInstanceState reads them,
        /// so they stay null until the dialog has been shown at least once.
        /// </summary>
        private EditText pin;
        private EditText nameClient;
        /// <summary>
        /// True while the PIN dialog is open. ShowPinPopUp sets it after Show, and the dialog's
        /// DismissEvent clears it; OnSaveInstanceState stores it so a recreated activity can reopen
        /// the dialog.
        /// </summary>
        private bool showPopUpContent;

        /// <summary>
        /// Builds the whole screen in one pass. The steps run in this order: module lookup, title
        /// and pager, indicator dots, bottom bar, popup menu list, and finally the restore of an
        /// open PIN dialog. Everything after base.OnCreate sits in one try, so an exception in any
        /// step is logged and every later step is skipped.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            try
            {
                SetContentView(Resource.Layout.OrderCatalogModuleLayout);

                // Called before any read of Utils.jsonObject below, since the module lookup and
                // both menu loops read it.
                Utils.loadApplicationData();

                // When the intent carries no "moduleId", the default 1 is used; the lookup below
                // then searches for the module with id "1".
                moduleId = this.Intent.GetIntExtra("moduleId", 1);
                stringOrderId  = this.Intent.GetStringExtra("orderId");
                Int32.TryParse(stringOrderId, out orderId);


                // Linear search by id, with both sides compared as strings. The first match wins
                // and ends the loop.
                foreach(JToken clientModulesJToken in Utils.jsonObject["client_modules"])
                {
                    Console.WriteLine(clientModulesJToken["id"]);

                    if  (clientModulesJToken["id"].ToString().Equals(moduleId.ToString()))
                    {
                        currentPageModuleJToken = clientModulesJToken;

                        break;
                    }
                }

                // The views below come from OrderCatalogModuleLayout; a missing id returns null,
                // and the first later use of that view throws into the outer catch.
                catalogModuleContentbg = FindViewById<LinearLayout>(Resource.Id.orderCatalogModuleContentbgScroll);
                idxSliderImgs = FindViewById<LinearLayout>(Resource.Id.idxSliderImgsOrderCat);

                // The alphadisplay animation is both attached to the container and started right
                // away, so it plays while the layout first appears.
                Animation animation = AnimationUtils.LoadAnimation(this, Resource.Animation.alphadisplay);
                catalogModuleContentbg.Animation = animation;
                catalogModuleContentbg.StartAnimation(animation);

                txtTitle = FindViewById<TextView>(Resource.Id.txtTitleOrderCatalog);
                ImageView leftBarBtn = FindViewById<ImageView>(Resource.Id.leftBarBtnOrderCatalog);

                // The title font comes from Consts.fontTitle through TypeFaces.getTypeface.
                txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), Android.Graphics.TypefaceStyle.Normal);

                // Touch rather than Click is used so the button can be tinted on Down and the
                // popup opened on Up.
                leftBarBtn.Touch += OnTopBarMenuBtnTouch;

                viewPager = FindViewById<ViewPager>(Resource.Id.viewPagerOrderCatalog);
                bottomBar = FindViewById<LinearLayout>(Resource.Id.idxbottombarOrderCatalog);


                mybasket = FindViewById<LinearLayout>(Resource.Id.idxbottombarOrderCatalogmybasket);
                // Same Touch-based pattern as the menu button: the press tints the basket area and
                // the release opens the basket.
                mybasket.Touch += OnMyBasketTouch;


                // Any language code other than "it" or "en" leaves messageNoData null.
                if (Utils.selectedLanguage == "it")
                {
                    messageNoData = "Nessun dato";
                } else
                if (Utils.selectedLanguage == "en")
                {
                    messageNoData = "No data";
                }

                // The no-data text is shown first and is replaced only when a usable title is
                // found below.
                txtTitle.SetText(messageNoData, TextView.BufferType.Normal);



                // Worked case for the language choice: with selectedLanguage "en" and an available
                // code of "it", "en" is used. If fields_content then has no "en" key, the whole
                // block is skipped and the title stays the no-data text.
                if  ((currentPageModuleJToken != null) && (currentPageModuleJToken["fields_content"] != null))
                {
                    string fieldsContentlanguageCode = string.Empty;
                    string fieldsContentavaillanguageCode = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);
                    // A non-empty selected language takes priority and the available code is only
                    // the fallback. Both must be non-empty, and the chosen key must exist, for the
                    // content to load.
                    if  ((Utils.selectedLanguage != string.Empty))
                    {
                        fieldsContentlanguageCode = Utils.selectedLanguage;
                    } else {
                        fieldsContentlanguageCode = fieldsContentavaillanguageCode;
                    }

                    if  ((fieldsContentavaillanguageCode != string.Empty && fieldsContentlanguageCode != string.Empty) && (currentPageModuleJToken["fields_content"][fieldsContentlanguageCode] != null))
                    {
                        // The "title" key is read without a null check, so a language block
                        // without it throws into the outer catch before the pager is built.
                        string title = currentPageModuleJToken["fields_content"][fieldsContentlanguageCode]["title"].ToString();
                        catalogId = 0;
                        // A missing "catalogId" becomes an empty string, so TryParse fails and
                        // catalogId stays 0; a non-numeric value gives 0 the same way.
                        Int32.TryParse (currentPageModuleJToken["fields_content"][fieldsContentlanguageCode]["catalogId"] != null ? currentPageModuleJToken["fields_content"][fieldsContentlanguageCode]["catalogId"].ToString():string.Empty, out catalogId);  

                        txtTitle.SetText(title, TextView.BufferType.Normal);


                        JToken categoriesJToken = currentPageModuleJToken["fields_content"][fieldsContentlanguageCode]["categories"];
                        JToken productJToken = currentPageModuleJToken ["fields_content"] [fieldsContentlanguageCode] ["products"];
                        // The pager adapter is created only when the categories array has at least
                        // one element. With none, the pager keeps no adapter and the loop below
                        // adds no dots.
                        if ((categoriesJToken != null) && (categoriesJToken.HasValues))
                        {
                            // The title passed here is the text now in txtTitle, which at this
                            // point is the module title set just above.
                            nmAdapter = new OrderCatalogModulePagerAdapter(SupportFragmentManager, this, viewPager, categoriesJToken, productJToken, txtTitle.Text, moduleId, catalogId, orderId);

                            // The true argument makes ViewPager draw its pages in reverse order
                            // while DepthPageTransformer animates them.
                            viewPager.SetPageTransformer(true, new DepthPageTransformer());
                            viewPager.Adapter = nmAdapter;
                        }

						// One dot per category. For example, 3 categories give 3 dots with only
						// the first using circlemagentadot, and exactly 1 category gives one dot
						// that is hidden. The null check in the condition lets a missing array
						// skip the loop.
						for (int o=0;categoriesJToken != null && o<categoriesJToken.Count();o++){ 
							LayoutInflater inflater = (LayoutInflater) this.GetSystemService (Context.LayoutInflaterService);
							// Inflated with attachToRoot false, so the parent's layout params
							// apply but the AddView call below does the attaching.
							entryLayout = inflater.Inflate (Resource.Layout.SliderImg, idxSliderImgs, false);

							ImageView sliderImg = (ImageView) entryLayout.FindViewById<ImageView> (Resource.Id.sliderImg);
							listImg.Add (sliderImg);
							if (o == 0) {
								
								sliderImg.SetImageResource(Resource.Drawable.circlemagentadot);
							}
							if (categoriesJToken.Count () == 1) {
								
								sliderImg.Visibility = ViewStates.Gone;
							}
							idxSliderImgs.AddView(entryLayout);
						}

						// On every page change the dots are removed and re-inflated, and the one
						// whose index equals viewPager.CurrentItem is highlighted. The handler
						// captures categoriesJToken, so it always uses this module's category
						// count.
						viewPager.PageSelected += (object sender, ViewPager.PageSelectedEventArgs e) => {

							idxSliderImgs.RemoveAllViews();
							for (int o=0;o<categoriesJToken.Count();o++){ 
								LayoutInflater inflater = (LayoutInflater) GetSystemService (Context.LayoutInflaterService);
								entryLayout = inflater.Inflate (Resource.Layout.SliderImg, idxSliderImgs, false);

								ImageView sliderImg = (ImageView) entryLayout.FindViewById<ImageView> (Resource.Id.sliderImg);
								listImg.Add (sliderImg);
								// Example: moving to the third page sets CurrentItem to 2, so only
								// the dot at o == 2 gets circlemagentadot and the others keep the
								// layout's default image.
								if (o == viewPager.CurrentItem) {
									sliderImg.SetImageResource(Resource.Drawable.circlemagentadot);
								}
								if (categoriesJToken.Count () == 1) {
							
									sliderImg.Visibility = ViewStates.Gone;
								}
								idxSliderImgs.AddView(entryLayout);
							}
						};


                    }
                }

                    
                // Counts every "main_menu" entry, whatever its type, so only entries at positions
                // 1 to 5 can appear in the bottom bar.
                int itemsTopCounter = 0;                

                // Starts from every "main_menu" entry's name and type; the first five are trimmed
                // off after the bottom bar is built, leaving the popup's overflow rows.
                itemsTop = new List<TopMenuListInfo>();

                if (Utils.jsonObject["main_menu"] != null)
                {

                    foreach(JToken maPtoken in Utils.jsonObject["main_menu"])
                    {                        
                        TopMenuListInfo itemTop = new TopMenuListInfo();
                        itemTop.Name = maPtoken["name"].ToString();
                        itemTop.Type = maPtoken["type"].ToString();
                        itemsTop.Add(itemTop);
                    }
                }


                // Each entry becomes a tab. Entries of an unrecognised type, or past the fifth,
                // get a layout that is built but never added to the bar.
                foreach(JToken maPtoken in Utils.jsonObject["main_menu"])
                {
                    Console.WriteLine(maPtoken["id"]);
                    Console.WriteLine(maPtoken["type"]);
                    Console.WriteLine(maPtoken["name"]);


                    // Every tab gets weight 1, so the tabs added to bottomBar share its space
                    // equally; four tabs would each take a quarter.
                    LinearLayout menuItemLayout = new LinearLayout (this);
                    menuItemLayout.Orientation = Android.Widget.Orientation.Vertical;
                    LinearLayout.LayoutParams layoutPrams = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent,LinearLayout.LayoutParams.MatchParent);
                    layoutPrams.Weight = 1;
                    menuItemLayout.LayoutParameters = layoutPrams;

                    ImageView imgMenu = new ImageView (this);

                    TextView textLabel = new TextView (this);
                    // Inside a tab the icon and the label share the tab by weights 1 and 2, and
                    // the icon has a 5 dp top margin.
                    LinearLayout.LayoutParams layoutParam1 = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                    LinearLayout.LayoutParams layoutParam2 = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

                    imgMenu.SetAdjustViewBounds(true);

                    layoutParam1.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
 
                    layoutParam1.Weight = 1;
                    layoutParam2.Weight = 2;

                    imgMenu.LayoutParameters = layoutParam1;
                    textLabel.LayoutParameters = layoutParam2;

                    // The 12 dp size is converted to pixels by Utils.fromDpToPx and then applied
                    // with the Px unit, so no second scaling is done.
                    textLabel.SetTextSize(Android.Util.ComplexUnitType.Px, Utils.fromDpToPx(12));
                    textLabel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), Android.Graphics.TypefaceStyle.Normal);

                    textLabel.Gravity = GravityFlags.CenterHorizontal;

                    // Incremented before the type checks, so the fifth entry still passes
                    // itemsTopCounter <= 5 and the sixth fails it.
                    itemsTopCounter++;

                    menuItemLayout.SetBackgroundResource (Resource.Drawable.BackgroundTabMenuGreenBlue);

                    // Each recognised type follows the same pattern: the tab whose id equals
                    // moduleId is marked Selected and gets the alternate icon and tintcolor2,
                    // while the others get the normal icon and tintcolor.
                    if  (maPtoken["type"].ToString().Equals("page") && (itemsTopCounter <= 5))
                    {
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {
                            
                            menuItemLayout.Selected = true;
                            

                            imgMenu.SetImageResource(Resource.Drawable.Icon2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            // The type and id are copied into locals declared inside this block,
                            // so each Click lambda keeps the values of its own entry and not those
                            // of a later loop pass.
                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.Icon1);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        }
                    }
                    else if (maPtoken["type"].ToString().Equals("contact") && (itemsTopCounter <= 5))
                    {
                        // Contact entries use the contact2 and contact icons; apart from that they
                        // are built exactly like page entries.
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {
                            menuItemLayout.Selected = true;

                            imgMenu.SetImageResource(Resource.Drawable.contact2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.contact);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        }
                    }
                    else if (maPtoken["type"].ToString().Equals("news") && (itemsTopCounter <= 5))
                    {
                        // News entries differ from page entries only in the news2 and news icons.
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {
                            menuItemLayout.Selected = true;

                            imgMenu.SetImageResource(Resource.Drawable.news2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout); 
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.news);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout); 
                        }
                    }
                    else if (maPtoken["type"].ToString().Equals("events") && (itemsTopCounter <= 5))
                    {
                        // Events entries differ from page entries only in the event2 and event1
                        // icons.
                        if (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {
                            menuItemLayout.Selected = true;

                            imgMenu.SetImageResource(Resource.Drawable.event2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.event1);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout); 
                        }
                    }
                    else if (maPtoken["type"].ToString().Equals("simple-catalog") && (itemsTopCounter <= 5))
                    {
                        // Simple-catalog entries differ from page entries only in the catalog2 and
                        // catalog icons.
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {
                            menuItemLayout.Selected = true;

                            imgMenu.SetImageResource(Resource.Drawable.catalog2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout); 
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.catalog);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        }
                    }
                    else if (maPtoken["type"].ToString().Equals("photos") && (itemsTopCounter <= 5))
                    {
                        // Photos entries differ from page entries only in the gallery2 and gallery
                        // icons.
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {   
                            menuItemLayout.Selected = true;

                            imgMenu.SetImageResource(Resource.Drawable.gallery2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.gallery);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        }
                    }
                    else if (maPtoken["type"].ToString().Equals("order-catalog") && (itemsTopCounter <= 5))
                    {
                        // When this tab matches moduleId, it marks the catalog now on screen.
                        // Tapping any order-catalog tab routes through OnBottomBarTouch, which may
                        // bring this same activity back with another moduleId.
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {
                            menuItemLayout.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.order2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.order1);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        }
                    }
                    else if (maPtoken["type"].ToString().Equals("request-report") && (itemsTopCounter <= 5))
                    {
                        // Request-report entries differ from page entries only in the request2 and
                        // request icons.
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {
                            menuItemLayout.Selected = true;

                            imgMenu.SetImageResource(Resource.Drawable.request2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.request);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout); 
                        }
                    }            
                }

                // Worked example: with 8 "main_menu" entries the first 5 are removed here, and the
                // entries at indices 5 to 7 become popup rows 0 to 2. With 5 or fewer entries
                // everything is dropped, because those entries can only appear in the bottom bar.
                if (itemsTop.Count >= 5)
                    itemsTop.RemoveRange(0, 5);
                else
                    itemsTop.Clear();

            // The fixed entries follow the overflow items, so their row positions depend on how
            // many overflow items there are; OnMenuListViewClick therefore matches them by Type
            // and not by position.
            TopMenuListInfo invite = new TopMenuListInfo();
            invite.Type = "invite";
            itemsTop.Add(invite);
            
            TopMenuListInfo setting = new TopMenuListInfo();
            setting.Type = "settings";
            itemsTop.Add(setting);

            // The loader entry appears only when userInfoJsonObject has a "salesAgent" value whose
            // text is "true", ignoring case.
            if  ((Utils.userInfoJsonObject != null) && (Utils.userInfoJsonObject["salesAgent"] != null) && (Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true")))
            {
                TopMenuListInfo loader = new TopMenuListInfo();
                loader.Type = "content";
                itemsTop.Add(loader);
            }
            
            LayoutInflater layoutInflater = (LayoutInflater) GetSystemService (Context.LayoutInflaterService);
            // The popup layout is inflated once, with no parent; OnTopBarMenuBtnTouch reuses this
            // view for each PopupWindow it creates.
            popupView = layoutInflater.Inflate (Resource.Layout.TopMenuList, null, false);
            menuListView = popupView.FindViewById<ListView> (Resource.Id.topmenuList);
            sliderImgMenu = popupView.FindViewById<ImageView> (Resource.Id.sliderImgMenu);
            // The slider image inside the popup closes it with the slide-out animation.
            sliderImgMenu.Click += OnMenuSliderImgClick;

            // The adapter holds the itemsTop list itself. OnNewIntent does not rebuild this list,
            // so the popup keeps the rows built here.
            menuListView.Adapter = new TopMenuListAdapter(this, itemsTop);
            menuListView.ItemClick += OnMenuListViewClick;


            // A bundle flagged by OnSaveInstanceState means the PIN dialog was open before the
            // activity was recreated. The work is posted to the UI thread from a new thread, so
            // ShowPinPopUp runs after OnCreate has returned; the saved PIN and name are then
            // written into the fields it has just created.
            if((bundle != null) && bundle.GetBoolean("showPopUpContentSave"))
            {

                ThreadStart trs1 = delegate ()
                {
                    RunOnUiThread(() =>
                    {

                        ShowPinPopUp();


                        // These keys are present only when the matching EditText text was non-null
                        // at save time.
                        if (bundle.GetString("txtPinSave") != null)
                        {
                            pin.Text = bundle.GetString("txtPinSave");
                        }
                        if (bundle.GetString("txtNameSave") != null)
                        {
                            nameClient.Text = bundle.GetString("txtNameSave");
                        }

                    });
                };
                new Thread(trs1).Start();
            }
                
            }
            catch(Exception e)
            {
                // Any failure is logged and swallowed; the activity stays open with whatever had
                // been built up to that point.
                Utils.writeToDeviceLog (e);
            }
        }

        /// <summary>
        /// Stores whether the PIN dialog is open and, if so, its two field texts, under the keys
        /// that OnCreate reads back when the activity is recreated.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            try
            {
                
                // pin and nameClient are read only when the flag is true, which happens only after
                // ShowPinPopUp has assigned them.
                if (showPopUpContent == true)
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

            }
            catch(Exception e)
            {
                Utils.writeToDeviceLog(e);

            }
        }

        /// <summary>
        /// Gives press feedback on the menu button and, on release, wraps popupView in a new
        /// PopupWindow shown at the top right of the screen.
        /// </summary>
        private void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
        {
            try
            {

                ImageView menuBtn = (ImageView)sender;

                if  (e.Event.Action == Android.Views.MotionEventActions.Down)
                {                
                    // Multiplying by a mid grey darkens the icon while the finger is down; Cancel
                    // and Up both remove the tint.
                    menuBtn.SetColorFilter(new Android.Graphics.Color(100, 100, 100), PorterDuff.Mode.Multiply);
                }

                if  (e.Event.Action == Android.Views.MotionEventActions.Cancel)
                {                
                    menuBtn.ClearColorFilter();
                }

                if  (e.Event.Action == Android.Views.MotionEventActions.Up)
                {
                    menuBtn.ClearColorFilter();

                    popupWindow = new PopupWindow(this);

                    popupWindow.Touchable = true;
                    popupWindow.Focusable = true;
                    popupWindow.OutsideTouchable = true;

                    // The width comes from the width dimension resource, truncated to whole pixels
                    // by the cast. The height -1 is the MatchParent value, so the popup fills the
                    // available height.
                    float width = this.Resources.GetDimension(Resource.Dimension.width);

                    popupWindow.Width = (int) width;
                    popupWindow.Height = -1;
                    popupWindow.OutsideTouchable = false;
                    popupWindow.ContentView = popupView;
                    popupWindow.SetBackgroundDrawable(new BitmapDrawable ());



                    // A view can have only one parent, and popupView may still sit in the
                    // container of an earlier popup, so it is detached before the new popup takes
                    // it.
                    if (popupView.Parent != null)
                    {
                        ((ViewGroup)popupView.Parent).RemoveView(popupView);
                    }

                    // The content view is kept in view so that the slide-out animation and
                    // OnAnimationStart can later run on it.
                    view = popupWindow.ContentView;

                    // The touched view supplies the window to show in; the gravity places the
                    // popup at the top right with no offset.
                    popupWindow.ShowAtLocation (sender as View, GravityFlags.Top | GravityFlags.Right, 0, 0);

                    TranslateAnimation anim = new TranslateAnimation(400f, 0f, 0.0f, 00.0f);
                    anim.Duration = 500;
                    anim.SetAnimationListener(this);
                }
            }
            catch(Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Raised by basketBtnClickHandler with the parsed product id. Because the event is static,
        /// its subscribers are shared across every instance of this activity.
        /// </summary>
        public static event ClickDelegate ClickEvent;
        public delegate void ClickDelegate(int productId);

        /// <summary>
        /// Export makes the method visible to Java under this name, which lets a layout's onClick
        /// attribute call it on this activity.
        /// </summary>
        [Export("basketBtnClickHandler")]
        public void basketBtnClickHandler(View v1)
        {
            try
            {
                Console.WriteLine("basketBtnClickHandler");

                // Expects the button's parent to be a RelativeLayout whose third child (index 2)
                // is a TextView holding the product id. Any other structure makes a cast throw,
                // and the catch logs it.
                RelativeLayout rl = (RelativeLayout)v1.Parent;
                TextView txtProductId = (TextView)rl.GetChildAt(2);
                int productId;
                // A non-numeric id parses to 0, and 0 is what the subscribers receive.
                Int32.TryParse (txtProductId.Text, out productId);
                // When nothing has subscribed, the event is null and this call throws; the catch
                // logs the exception.
                ClickEvent(productId);
            }
            catch(Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }


        /// <summary>
        /// Same press feedback as the menu button, but applied as a filter on the layout's
        /// background drawable; the release opens MyBasketModuleActivity for the current module and
        /// catalog.
        /// </summary>
        private void OnMyBasketTouch(object sender, View.TouchEventArgs e)
        {
            try
            {
                LinearLayout layout = (LinearLayout)sender;

                if  (e.Event.Action == Android.Views.MotionEventActions.Down)
                {                
                    layout.Background.SetColorFilter (this.Resources.GetColor (Resource.Color.brightGreenBlue), PorterDuff.Mode.Multiply);
                }

                if  (e.Event.Action == Android.Views.MotionEventActions.Cancel)
                {                
                    layout.Background.ClearColorFilter();
                }

                if  (e.Event.Action == Android.Views.MotionEventActions.Up)
                {

                    layout.Background.ClearColorFilter();
                    Intent i = new Intent(this, typeof(MyBasketModuleActivity));
                    // ReorderToFront brings an existing instance of the target activity to the
                    // front instead of stacking a new one.
                    i.SetFlags (ActivityFlags.ReorderToFront);
                    i.PutExtra ("moduleId", moduleId);
                    i.PutExtra ("catalogId", catalogId);
                    i.PutExtra ("fromNotification", false);
                    // orderId is sent as the string "-1", matching the string form in which this
                    // activity reads its own "orderId" extra.
                    i.PutExtra ("orderId", "-1");
                    StartActivity (i);
                }
            }
            catch(Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Slides the popup content 400 px to the right over 500 ms and dismisses the popup when
        /// the animation ends. TimeoutBeforeFinish also dismisses it after 500 ms, so whichever
        /// comes first closes it.
        /// </summary>
        private void OnMenuSliderImgClick(object sender, EventArgs e)
        {
            Thread timeoutThread = new Thread(new ThreadStart(TimeoutBeforeFinish));

            Android.Views.Animations.Animation slideTo = new Android.Views.Animations.TranslateAnimation(0f, 400f, 0f, 0f);
            slideTo.Duration = 500;
            view.StartAnimation(slideTo);

            slideTo.AnimationEnd += OnAniamtionEnd;

            timeoutThread.Start();
        }


        /// <summary>
        /// Dismisses the popup first, then dispatches on the row's Type: the fixed entries are
        /// matched by name, ignoring case, and anything else is treated as an overflow "main_menu"
        /// entry.
        /// </summary>
        private void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
        {   
            try
            {
                popupWindow.Dismiss ();

                if  (itemsTop [e.Position].Type.ToLower ().Equals ("settings"))
                {
                    Intent i = new Intent(this, typeof(LanguageSetupActivity));
                    i.SetFlags (ActivityFlags.ReorderToFront);
                    StartActivity (i);
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
                {
                    string messageError = string.Empty;
                    // CheckModules4Loader either allows the PIN dialog or fills messageError,
                    // which is then shown instead.
                    if (Utils.CheckModules4Loader(this, out messageError))
                    {
                        ShowPinPopUp();
                    }
                    else
                    {
                        Utils.displayMessage("Error", messageError, this);
                    }

                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
                {
                    
                    // Only "it" and "en" set the wait text; for any other language the dialog
                    // shows an empty message.
                    string messageWait = string.Empty;
                    if (Utils.selectedLanguage == "it")
                    {
                        messageWait = "Attendere";
                    }
                    else
                    if (Utils.selectedLanguage == "en")
                    {
                        messageWait = "Wait";
                    }

                    // The progress dialog is shown on the UI thread. The pool thread waits 1000
                    // ms, runs the invite alert, and then posts the dismissal back to the UI
                    // thread.
                    ProgressDialog progressDialog = ProgressDialog.Show(this, string.Empty, messageWait, false);

                    ThreadPool.QueueUserWorkItem(o =>
                    {

                        Thread.Sleep(1000);

                        InviteFriend inviteFriend = new InviteFriend();
                        inviteFriend.InviteFriendAlert(this);
                    
                    
                        RunOnUiThread(() =>
                            {
                                progressDialog.Dismiss();
                            });
                    });

                }
                else 
                {
                    // Worked example: popup row 0 maps to main_menu[5], because the first five
                    // entries were removed from itemsTop. TryParse replaces the default 1 with 0
                    // when the id is not numeric.
                    int pageId = 1;

                    int.TryParse(Utils.jsonObject["main_menu"][(e.Position + 5)]["id"].ToString(), out pageId);

                    // Types are matched exactly and case-sensitively here; a type with no case
                    // starts nothing.
                    switch (Utils.jsonObject["main_menu"][(e.Position + 5)]["type"].ToString())
                    {
                        case "contact":                        
                            Intent i2 = new Intent(this, typeof(ContactModuleActivity));
                            i2.SetFlags (ActivityFlags.ReorderToFront);
                            i2.PutExtra("moduleId", pageId);
                            StartActivity(i2);
                            break;

                        case "page":                        
                            Intent i = new Intent(this, typeof(PageModuleActivity));
                            i.SetFlags (ActivityFlags.ReorderToFront);
                            i.PutExtra("moduleId", pageId);
                            StartActivity(i);                        
                            break;

                        case "simple-catalog":
                            Intent i3 = new Intent(this, typeof(CatalogCategoryListActivity));
                            i3.SetFlags (ActivityFlags.ReorderToFront);
                            i3.PutExtra("moduleId", pageId);
                            StartActivity(i3);  
                            break;

                        case "order-catalog":

				// When getNumberofOrders returns true, the order history opens. Otherwise this
				// activity class is started, and with ReorderToFront an existing instance receives
				// the new moduleId through OnNewIntent.
				if  (Utils.getNumberofOrders ()) {
					Intent i4 = new Intent (this, typeof(MyBasketHistoryActivity));
					i4.SetFlags (ActivityFlags.ReorderToFront);
					i4.PutExtra ("moduleId", pageId);
					StartActivity (i4);
				} else {
					Intent i4 = new Intent (this, typeof(OrderCatalogModuleActivity));
					i4.SetFlags (ActivityFlags.ReorderToFront);
					i4.PutExtra ("moduleId", pageId);
					StartActivity (i4);
				}
                            break;

                        case "news":                       
                            Intent i5 = new Intent(this, typeof(NewsModuleActivity));
                            i5.SetFlags (ActivityFlags.ReorderToFront);
                            i5.PutExtra("moduleId", pageId);
                            StartActivity(i5);                       
                            break;

                        case "events":                       
                            Intent i6 = new Intent(this, typeof(EventsModuleActivity));
                            i6.SetFlags (ActivityFlags.ReorderToFront);
                            i6.PutExtra("moduleId", pageId);
                            StartActivity(i6);                       
                            break;

                        case "photos":                        
                            Intent i7 = new Intent(this, typeof(PhotoGaleryModuleActivity));
                            i7.SetFlags (ActivityFlags.ReorderToFront);
                            i7.PutExtra("moduleId", pageId);
                            StartActivity(i7);                        
                            break;

                        case "request-report":                        
                            Intent i8 = new Intent(this, typeof(RequestModuleActivity));
                            i8.SetFlags (ActivityFlags.ReorderToFront);
                            i8.PutExtra("moduleId", pageId);
                            StartActivity(i8);                        
                            break;

                    }
                }

            }
            catch(Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }


        /// <summary>
        /// Handles a bottom-bar tap with the type and id captured when the tab was built.
        /// Convert.ToInt32 throws on a non-numeric id, and the catch logs it without navigating.
        /// </summary>
        private void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
        {
            try
            {
            
                // Example: an id of "12" gives pageId 12, which the started activity receives as
                // its "moduleId" extra.
                int pageId = System.Convert.ToInt32(id);
            
                switch (type)
                {

                    case "contact":                        
                        Intent i2 = new Intent (this, typeof(ContactModuleActivity));
                        i2.SetFlags (ActivityFlags.ReorderToFront);
                        i2.PutExtra ("moduleId", pageId);
                        StartActivity (i2);
                        break;

                    case "page":                        
                        Intent i = new Intent (this, typeof(PageModuleActivity));
                        i.SetFlags (ActivityFlags.ReorderToFront);
                        i.PutExtra ("moduleId", pageId);
                        StartActivity (i);                        
                        break;

                    case "news":                       
                        Intent i5 = new Intent (this, typeof(NewsModuleActivity));
                        i5.SetFlags (ActivityFlags.ReorderToFront);
                        i5.PutExtra ("moduleId", pageId);
                        StartActivity (i5);                       
                        break;

                    case "simple-catalog":                        
                        Intent i3 = new Intent (this, typeof(CatalogCategoryListActivity));
                        i3.SetFlags (ActivityFlags.ReorderToFront);
                        i3.PutExtra ("moduleId", pageId);
                        StartActivity (i3);  
                        break;

                    case "order-catalog":
				// Same history-or-catalog choice as in the popup menu, using the bottom-bar
				// entry's id.
				if  (Utils.getNumberofOrders ()) {
					Intent i4 = new Intent (this, typeof(MyBasketHistoryActivity));
					i4.SetFlags (ActivityFlags.ReorderToFront);
					i4.PutExtra ("moduleId", pageId);
					StartActivity (i4);
				} else {
					Intent i4 = new Intent (this, typeof(OrderCatalogModuleActivity));
					i4.SetFlags (ActivityFlags.ReorderToFront);
					i4.PutExtra ("moduleId", pageId);
					StartActivity (i4);
				}
                            break;

                    case "events":                       
                        Intent i6 = new Intent (this, typeof(EventsModuleActivity));
                        i6.SetFlags (ActivityFlags.ReorderToFront);
                        i6.PutExtra ("moduleId", pageId);
                        StartActivity (i6);                       
                        break;

                    case "photos":                        
                        Intent i7 = new Intent (this, typeof(PhotoGaleryModuleActivity));
                        i7.SetFlags (ActivityFlags.ReorderToFront);
                        i7.PutExtra ("moduleId", pageId);
                        StartActivity (i7);                        
                        break;

                    case "request-report":                        
                        Intent i8 = new Intent (this, typeof(RequestModuleActivity));
                        i8.SetFlags (ActivityFlags.ReorderToFront);
                        i8.PutExtra ("moduleId", pageId);
                        StartActivity (i8);                        
                        break;


                }
            }
            catch(Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }


        /// <summary>
        /// Runs when this activity is brought back to the front with a new intent, for instance
        /// from the order-catalog cases above. It replaces Intent so that later reads, such as the
        /// one in OnResume, see the new extras, then redoes the module lookup, title, pager, dots
        /// and bottom bar for the new moduleId. itemsTop and the popup list built in OnCreate are
        /// left unchanged.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            try
            {
                // Activity.Intent would otherwise keep returning the first intent, and OnResume,
                // which runs after this, would read stale extras.
                this.Intent = intent;

                Animation animation = AnimationUtils.LoadAnimation(this, Resource.Animation.alphadisplay);
                catalogModuleContentbg.Animation = animation;
                catalogModuleContentbg.StartAnimation(animation);

                Utils.loadApplicationData();

                // The adapter is cleared first, so the pager shows nothing when the new module has
                // no categories.
                viewPager.Adapter = null;


                // Read from the new intent with the same default of 1 as in OnCreate.
                moduleId = intent.GetIntExtra("moduleId", 1);

                foreach(JToken clientModulesJToken in Utils.jsonObject["client_modules"])
                {
                    Console.WriteLine(clientModulesJToken["id"]);

                    if  (clientModulesJToken["id"].ToString().Equals(moduleId.ToString()))
                    {
                        currentPageModuleJToken = clientModulesJToken;

                        break;
                    }
                }

                stringOrderId  = this.Intent.GetStringExtra("orderId");
                Int32.TryParse(stringOrderId, out orderId);

                if (Utils.selectedLanguage == "it")
                {
                    messageNoData = "Nessun dato";
                } else
                if (Utils.selectedLanguage == "en")
                {
                    messageNoData = "No data";
                }

                txtTitle.SetText(messageNoData, TextView.BufferType.Normal);


                if  ((currentPageModuleJToken != null) && (currentPageModuleJToken["fields_content"] != null))
                {
                    string fieldsContentlanguageCode = string.Empty;
                    string fieldsContentavaillanguageCode = Utils.getAvailableLanguage (currentPageModuleJToken ["fields_content"]);
                    if  ((Utils.selectedLanguage != string.Empty))
                    {
                        fieldsContentlanguageCode = Utils.selectedLanguage;
                    } else {
                        fieldsContentlanguageCode = fieldsContentavaillanguageCode;
                    }

                    if  ((fieldsContentavaillanguageCode != string.Empty && fieldsContentlanguageCode != string.Empty) && (currentPageModuleJToken["fields_content"][fieldsContentlanguageCode] != null))
                    {
                        string title = currentPageModuleJToken["fields_content"][fieldsContentlanguageCode]["title"].ToString();
                        catalogId = 0;
                        // Same parsing rule as in OnCreate: a missing or non-numeric "catalogId"
                        // leaves 0.
                        Int32.TryParse (currentPageModuleJToken["fields_content"][fieldsContentlanguageCode]["catalogId"] != null ? currentPageModuleJToken["fields_content"][fieldsContentlanguageCode]["catalogId"].ToString():string.Empty, out catalogId);

                        txtTitle.SetText(title, TextView.BufferType.Normal);


                        JToken categoriesJToken = currentPageModuleJToken["fields_content"][fieldsContentlanguageCode]["categories"];
                        JToken productJToken = currentPageModuleJToken ["fields_content"] [fieldsContentlanguageCode] ["products"];
                        if ((categoriesJToken != null) && (categoriesJToken.HasValues))
                        {
                            // The pager is rebuilt with the same SupportFragmentManager and the
                            // new module's data; the transformer set in OnCreate stays on the
                            // ViewPager.
                            nmAdapter = new OrderCatalogModulePagerAdapter(SupportFragmentManager, this, viewPager, categoriesJToken, productJToken, txtTitle.Text, moduleId, catalogId, orderId);

                            viewPager.Adapter = nmAdapter;
                        }

						// The old dots are removed before new ones are added, because here the
						// container already holds the previous module's dots.
						idxSliderImgs.RemoveAllViews ();
						for (int o=0;categoriesJToken != null && o<categoriesJToken.Count();o++){ 
							LayoutInflater inflater = (LayoutInflater) this.GetSystemService (Context.LayoutInflaterService);
							entryLayout = inflater.Inflate(Resource.Layout.SliderImg, idxSliderImgs, false);

							ImageView sliderImg = (ImageView) entryLayout.FindViewById<ImageView> (Resource.Id.sliderImg);
							listImg.Add (sliderImg);
							if (o == 0) {

								sliderImg.SetImageResource(Resource.Drawable.circlemagentadot);
							}
							if (categoriesJToken.Count () == 1) {

								sliderImg.Visibility = ViewStates.Gone;
							}
							idxSliderImgs.AddView(entryLayout);
						}

						viewPager.PageSelected += (object sender, ViewPager.PageSelectedEventArgs e) => {

							idxSliderImgs.RemoveAllViews();

							for (int o=0;o<categoriesJToken.Count();o++){

								LayoutInflater inflater = (LayoutInflater) GetSystemService (Context.LayoutInflaterService);

								entryLayout = inflater.Inflate (Resource.Layout.SliderImg, idxSliderImgs, false);

								ImageView sliderImg = (ImageView) entryLayout.FindViewById<ImageView> (Resource.Id.sliderImg);

								listImg.Add (sliderImg);

								if (o == viewPager.CurrentItem) {

									sliderImg.SetImageResource(Resource.Drawable.circlemagentadot);
								}

								if (categoriesJToken.Count () == 1) {

									sliderImg.Visibility = ViewStates.Gone;
								}

								idxSliderImgs.AddView(entryLayout);
							}
						};


                    }
                }

                    
                // The bar is emptied so the tabs can be rebuilt with the selection for the new
                // moduleId.
                if(bottomBar!=null)
                bottomBar.RemoveAllViews();

                // Reset to 0 so the five-tab limit counts again from the first "main_menu" entry.
                int itemsTopCounter = 0;




                // Same tab-building rules as in OnCreate; only the Selected tab and its tint
                // change with the new moduleId.
                foreach(JToken maPtoken in Utils.jsonObject["main_menu"])
                {
                    Console.WriteLine(maPtoken["id"]);
                    Console.WriteLine(maPtoken["type"]);
                    Console.WriteLine(maPtoken["name"]);


                    LinearLayout menuItemLayout = new LinearLayout (this);
                    menuItemLayout.Orientation = Android.Widget.Orientation.Vertical;
                    LinearLayout.LayoutParams layoutPrams = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent,LinearLayout.LayoutParams.MatchParent);
                    layoutPrams.Weight = 1;
                    menuItemLayout.LayoutParameters = layoutPrams;

                    ImageView imgMenu = new ImageView (this);

                    TextView textLabel = new TextView (this);

                    LinearLayout.LayoutParams layoutParam1 = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                    LinearLayout.LayoutParams layoutParam2 = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

                    imgMenu.SetAdjustViewBounds(true);

                    layoutParam1.SetMargins(0, Utils.fromDpToPx(5), 0, 0);

                    layoutParam1.Weight = 1;
                    layoutParam2.Weight = 2;

                    imgMenu.LayoutParameters = layoutParam1;
                    textLabel.LayoutParameters = layoutParam2;

                    textLabel.SetTextSize(Android.Util.ComplexUnitType.Px, Utils.fromDpToPx(12));
                    textLabel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), Android.Graphics.TypefaceStyle.Normal);

                    textLabel.Gravity = GravityFlags.CenterHorizontal;

                    itemsTopCounter++;

                    menuItemLayout.SetBackgroundResource (Resource.Drawable.BackgroundTabMenuGreenBlue);

                    if  (maPtoken["type"].ToString().Equals("page") && (itemsTopCounter <= 5))
                    {
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {
                            menuItemLayout.Selected = true;

                            imgMenu.SetImageResource(Resource.Drawable.Icon2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.Icon1);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        }
                    }
                    else if (maPtoken["type"].ToString().Equals("contact") && (itemsTopCounter <= 5))
                    {
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {
                            menuItemLayout.Selected = true;

                            imgMenu.SetImageResource(Resource.Drawable.contact2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.contact);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        }
                    }
                    else if (maPtoken["type"].ToString().Equals("news") && (itemsTopCounter <= 5))
                    {
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {
                            menuItemLayout.Selected = true;

                            imgMenu.SetImageResource(Resource.Drawable.news2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.news);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        }
                    }
                    else if (maPtoken["type"].ToString().Equals("events") && (itemsTopCounter <= 5))
                    {
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {
                            menuItemLayout.Selected = true;

                            imgMenu.SetImageResource(Resource.Drawable.event2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.event1);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        }
                    }
                    else if (maPtoken["type"].ToString().Equals("simple-catalog") && (itemsTopCounter <= 5))
                    {
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {
                            menuItemLayout.Selected = true;

                            imgMenu.SetImageResource(Resource.Drawable.catalog2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.catalog);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        }
                    }
                    else if (maPtoken["type"].ToString().Equals("photos") && (itemsTopCounter <= 5))
                    {
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {   
                            menuItemLayout.Selected = true;

                            imgMenu.SetImageResource(Resource.Drawable.gallery2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.gallery);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        }
                    }
                    else if (maPtoken["type"].ToString().Equals("order-catalog") && (itemsTopCounter <= 5))
                    {
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {
                            menuItemLayout.Selected = true;

                            imgMenu.SetImageResource(Resource.Drawable.order2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.order1);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        }
                    }
                    else if (maPtoken["type"].ToString().Equals("request-report") && (itemsTopCounter <= 5))
                    {
                        if  (maPtoken["id"].ToString().Equals(moduleId.ToString()))
                        {
                            menuItemLayout.Selected = true;

                            imgMenu.SetImageResource(Resource.Drawable.request2);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor2));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        } else {
                            imgMenu.SetImageResource(Resource.Drawable.request);
                            textLabel.Text = maPtoken["name"].ToString();
                            textLabel.SetTextColor(this.Resources.GetColor(Resource.Color.tintcolor));

                            menuItemLayout.AddView(imgMenu);
                            menuItemLayout.AddView(textLabel);

                            string menuType = maPtoken["type"].ToString();
                            string menuid = maPtoken["id"].ToString();
                            menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

                            bottomBar.AddView(menuItemLayout);
                        }
                    }            
                }

                // Requests a collection once the old adapter and bar views have been dropped.
                System.GC.Collect();


            }
            catch(Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Posts the read time of a notification to the server when the intent carries
        /// fromNotification set to true; otherwise nothing happens.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                // Because OnNewIntent replaces Intent, a notification delivered to an instance
                // that already exists is handled here as well.
                bool fromNotification = this.Intent.GetBooleanExtra ("fromNotification", false);
                if  (fromNotification)
                {
                    string notificationId = this.Intent.GetStringExtra ("notificationId");
                    // Captured on the calling thread before the request is queued, and formatted
                    // with the invariant culture so the digits and separators do not depend on the
                    // device locale.
                    string dateTimeNow = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    // The request runs on a pool thread, so a slow server does not hold the
                    // screen.
                    ThreadPool.QueueUserWorkItem(o =>
                    {
                        try
                        {
                    // The notification id is appended directly to the base URL; a null id appends
                    // nothing.
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create (Consts.API_POST_NOTIFICATION_URL + notificationId);
                    httpWebRequest.ContentType = "application/json";
                    httpWebRequest.Method = "POST";
                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        // The body is a single JSON field whose value follows the yyyy-MM-dd
                        // HH:mm:ss pattern above.
                        string json = "{\"dateRead\":\"" + dateTimeNow + "\"}";
                        streamWriter.Write(json);
                        streamWriter.Flush();
                        streamWriter.Close();

                        // GetResponse throws for a failed connection or an error status, and the
                        // inner catch logs that on the pool thread.
                        HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            string result = streamReader.ReadToEnd();


                            // Only a "success" field is logged; a reply that is not JSON makes
                            // Parse throw, which the catch below logs.
                            JObject jobject = JObject.Parse(result);

                            if (jobject != null)
                            {
                                if (jobject["success"] != null)
                                {
                                    // The value of "success" is written to the Android log at info
                                    // level.
                                    Android.Util.Log.Info("PushSharp-GCM", jobject["success"].ToString());
                                }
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
            catch(Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();

            try
            {
            }
            catch(Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Requests a garbage collection each time the activity leaves the screen.
        /// </summary>
        protected override void OnStop ()
        {
            base.OnStop ();
            System.GC.Collect();
        }

        /// <summary>
        /// Detaches the drawables under the content container, then requests a collection.
        /// </summary>
        protected override void OnDestroy ()
        {
            base.OnDestroy ();

            try
            {
                if (catalogModuleContentbg != null)
                {
                    unbindDrawables(catalogModuleContentbg);
                }

                System.GC.Collect();
            }
            catch(Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }


        /// <summary>
        /// Walks the view tree depth first. It clears each background's callback so the drawable no
        /// longer points back at its view, disposes each child's managed wrapper after that child's
        /// own subtree is done, and then empties the group.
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
                    for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++)
                    {
                        unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
                        ((ViewGroup)rootView).GetChildAt(i).Dispose();
                    }
                    // AdapterView subclasses such as ListView throw UnsupportedOperationException
                    // from RemoveAllViews, so that one exception is ignored here.
                    try
                    {
                        ((ViewGroup)rootView).RemoveAllViews();
                    }
                    catch (Java.Lang.UnsupportedOperationException)
                    {
                    }
                }
            }
            catch(Exception e)
            {
                Utils.writeToDeviceLog(e);
            }        
        }

        /// <summary>
        /// Required by Animation.IAnimationListener; nothing happens at the end of an animation or
        /// on a repeat.
        /// </summary>
        public void OnAnimationEnd (Animation animation)     
        {
        }


        public void OnAnimationRepeat (Animation animation)   
        {
        }

        /// <summary>
        /// Called when an animation this activity listens to starts; it starts the same animation
        /// on the popup content view.
        /// </summary>
        public void OnAnimationStart (Animation animation)     
        {       
            view.StartAnimation (animation);         
        } 

        /// <summary>
        /// Handler for the end of the slide-out animation; it dismisses the current popup.
        /// </summary>
        private void OnAniamtionEnd(object sender, Animation.AnimationEndEventArgs e)
        {
            popupWindow.Dismiss ();
        }

        /// <summary>
        /// Runs on its own thread. It waits 500 ms, the length of the slide-out animation, then
        /// dismisses the popup on the UI thread, because the PopupWindow must be touched from
        /// there.
        /// </summary>
        private void TimeoutBeforeFinish()
        {
            try
            {
                Thread.Sleep(500);
                this.RunOnUiThread(() => {
                    popupWindow.Dismiss ();
                    Console.WriteLine("DISMIS");
                });
            }
            catch(Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Builds and shows the PIN dialog: localized labels, the saved client list with pick and
        /// delete, and an OK handler that checks connectivity and the PIN before opening
        /// ContentLoaderActivity for the chosen client. pin and nameClient are reassigned on every
        /// call, so they always refer to the latest dialog.
        /// </summary>
        private void ShowPinPopUp()
        {
            try
            {

            
                LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                View popupPintView = layoutInflater.Inflate(Resource.Layout.PopupPinLayout, null, false);

                TextView listTitle = popupPintView.FindViewById<TextView>(Resource.Id.listTitle);
                TextView insertpinTxt = popupPintView.FindViewById<TextView>(Resource.Id.insertpinTxt);
                TextView nameTxt = popupPintView.FindViewById<TextView>(Resource.Id.nameTxt);
                pin = popupPintView.FindViewById<EditText>(Resource.Id.pin);
                nameClient = popupPintView.FindViewById<EditText>(Resource.Id.nameClient);
                Button okBtn = popupPintView.FindViewById<Button>(Resource.Id.okBtn);
                Button cancelBtn = popupPintView.FindViewById<Button>(Resource.Id.cancelBtn);
                ListView listClients = popupPintView.FindViewById<ListView>(Resource.Id.listClients);

                pin.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), Android.Graphics.TypefaceStyle.Normal);
                nameClient.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), Android.Graphics.TypefaceStyle.Normal);
                okBtn.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), Android.Graphics.TypefaceStyle.Normal);
                cancelBtn.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), Android.Graphics.TypefaceStyle.Normal);
                insertpinTxt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), Android.Graphics.TypefaceStyle.Normal);
                nameTxt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), Android.Graphics.TypefaceStyle.Normal);
                listTitle.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), Android.Graphics.TypefaceStyle.Normal);
                string btncancel = string.Empty;
                string messagedelete = string.Empty;
                string messagePIN = string.Empty;
                string messageClient = string.Empty;
                string messageWrongPIN = string.Empty;
                string messageInternet = string.Empty;
                // Only "it" and "en" set these texts. Any other code leaves the labels as defined
                // in the layout and every message string empty.
                if (Utils.selectedLanguage == "it")
                {

                    insertpinTxt.Text = "Si prega di inserire il PIN:";
                    nameTxt.Text = "Nome del cliente:";
                    listTitle.Text = "Elenco clienti:";
                    btncancel = "Esci";
                    messagedelete = "Vuoi eliminare il record?";
                    messagePIN = "Inserire PIN!";
                    messageClient = "Inserire il nome del cliente!";
                    messageWrongPIN = "PIN sbagliato";
                    messageInternet = "Nessuna connessione Internet!";
                }
                else if (Utils.selectedLanguage == "en")
                {

                    insertpinTxt.Text = "Please insert Pin number:";
                    nameTxt.Text = "Client name:";
                    listTitle.Text = "List of Clients:";
                    btncancel = "Cancel";
                    messagedelete = "Do you want to delete the record?";
                    messagePIN = "Insert PIN!";
                    messageClient = "Insert client name!";
                    messageWrongPIN = "Wrong PIN";
                    messageInternet = "No Internet Connection!";
                }
                cancelBtn.Text = btncancel;

                AlertDialog popupWindowPin = new AlertDialog.Builder(this).Create();
                // The transparent window background leaves the look to the inflated layout, and
                // SetView with zero spacing removes the dialog's default padding around it.
                popupWindowPin.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
                // A touch outside the dialog does not close it; the buttons and the no-connection
                // path close it explicitly.
                popupWindowPin.SetCanceledOnTouchOutside(false);
                popupWindowPin.SetView(popupPintView, 0, 0, 0, 0);

                // The list is reloaded each time the dialog opens. A null result becomes an empty
                // list, so the adapter and later Add calls always have a list to work on.
                Utils.clients = Utils.LoadClientModules4Loader();
                if (Utils.clients == null)
                {
                    Utils.clients = new List<ClientModules>();
                }
                PopupListAdapter adapterList = new PopupListAdapter(this, Utils.clients);
                listClients.Adapter = adapterList;

                // Tapping a client copies its name into the name field; the current nameClient is
                // captured when the handler is attached.
                listClients.ItemClick += (sender, e) => OnListItemClick(sender, e, nameClient);
                // A long press asks for confirmation. OK removes the entry at that position, saves
                // the list and replaces the adapter so the rows match the new list.
                listClients.ItemLongClick += (sender, e) =>
                {
                    listClients.InvalidateViews();

                    AlertDialog alertDialog = new AlertDialog.Builder(this).Create();
                    alertDialog.SetMessage(messagedelete);
                    alertDialog.SetButton("OK", (s1, e1) =>
                    {
                        Utils.clients.RemoveAt(e.Position);
                        Utils.SaveClientModules4Loader(this);
                        adapterList = new PopupListAdapter(this, Utils.clients);
                        listClients.Adapter = adapterList;

                    });
                    alertDialog.SetButton2(btncancel, (s1, e1) =>
                    {
                        alertDialog.Dismiss();
                    });
                    alertDialog.Show();
                };

                okBtn.Click += delegate
                {
                    // Trace of the checks: an empty name only sets the name hint and stops there.
                    // With a name present the request goes on even if the PIN is empty, and an
                    // empty PIN then fails the 4-character test and ends in the wrong-PIN hint.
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
                        // The connection test runs before the PIN check.
                        if (Utils.testForInternet())
                        {
                            // The PIN must pass Utils.checkPin and be exactly 4 characters long;
                            // for example, "12345" fails even when checkPin accepts it.
                            if (Utils.checkPin(this, pin.Text) && (pin.Text.Length == 4))
                            {

                                String clientName = nameClient.Text.ToString();
                                try
                                {
                                    // Single throws when no client name matches ignoring case, and
                                    // the catch then adds the typed name as a new client; when one
                                    // client matches, the list is left as it is.
                                    ClientModules clientObj = Utils.clients.
                                           Single((cl) => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                                }
                                catch
                                {
                                    ClientModules clientnew = new ClientModules();
                                    clientnew.Clientname = clientName;
                                    Utils.clients.Add(clientnew);
                                }

                                // Saved before navigating, so a newly added client is kept.
                                Utils.SaveClientModules4Loader(this);

                                // The client is looked up again after saving, so its index in
                                // Utils.clients can be passed to ContentLoaderActivity together
                                // with the name.
                                ClientModules clientO11 = Utils.clients.
                                           Single((cl) => cl.Clientname.ToLower().Equals(clientName.ToLower()));

                                int index = Utils.clients.IndexOf(clientO11);
                                Intent i = new Intent(this, typeof(ContentLoaderActivity));
                                i.SetFlags(ActivityFlags.ReorderToFront);
                                i.PutExtra("nameClient", clientName);
                                i.PutExtra("ClientIndex", index);
                                StartActivity(i);

                                // The dialog is dismissed after the new activity is started, and
                                // its DismissEvent clears showPopUpContent.
                                popupWindowPin.Dismiss();
                            }
                            else
                            {
                                // A wrong PIN clears the field and shows the wrong-PIN message as
                                // its hint, with the hint colour changed.
                                pin.Text = string.Empty;
                                pin.Hint = messageWrongPIN;
                                pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                            }
                        }
                        else
                        {
                            // Without a connection the dialog closes first, and then the error
                            // message is shown.
                            popupWindowPin.Dismiss();
                            Utils.displayError(messageInternet, this);
                        }
                    }
                };

                // The flag is cleared on every dismissal path, so OnSaveInstanceState stops saving
                // the fields once the dialog is gone.
                popupWindowPin.DismissEvent += (s1, e1) => {
                    showPopUpContent = false;
                };
                cancelBtn.Click += delegate { popupWindowPin.Dismiss(); };
                popupWindowPin.Show();
                // Set right after Show, so a save that happens while the dialog is visible records
                // it as open.
                showPopUpContent = true;

            }
            catch(Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// e.Position indexes Utils.clients directly, which lines up because the list's adapter was
        /// built from that same list.
        /// </summary>
        private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
        {
            txtNameClient.Text = Utils.clients[e.Position].Clientname;
        }
    }
}

/*
 * Shows one order-catalog module as a swipeable set of category pages, with a top bar, a bottom
 * navigation bar and a slide-in right-hand menu. OnCreate loads the app's JSON data, finds the
 * module whose id matches the "moduleId" extra, picks a content language, and builds the pager, a
 * row of page dots, the bottom bar from "main_menu" and the popup menu. OnNewIntent repeats the
 * pager, dot and bottom-bar steps for a new module id but leaves the popup menu as it is. Menu
 * entries and bottom-bar buttons start other module activities by type, passing the module id. The
 * sales-agent "content" entry opens a PIN dialog that keeps a saved client list;
 * OnSaveInstanceState and OnCreate carry that dialog and its typed text across activity
 * recreation. basketBtnClickHandler, called from layout XML, raises the static ClickEvent with a
 * product id read from the tapped row.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Runtime;
using Android.Graphics;
using Newtonsoft.Json;
using Android.App;
using Android.OS;
using Android.Content;
using Newtonsoft.Json.Linq;
using Java.Security;
using Android.Util;
using Newtonsoft.Json.Converters;
using System;
using System.Text;
using Android.Graphics.Drawables;
using System.Threading;

namespace TalraFen
{
	/// <summary>
	/// Uses SupportFragmentManager for the pager adapter and implements the animation listener so
	/// the popup menu's slide animation can report back. All view and module state lives in the
	/// fields near the end of the class and is shared by OnCreate, OnNewIntent and the event
	/// handlers.
	/// </summary>
	[Activity (Label = "Order Catalog Module Activity", HardwareAccelerated=true, Theme = "@style/noAnimTheme")]	
	public class OrderCatalogModuleActivity : BaseFragmentActivity, global::Android.Views.Animations.Animation.IAnimationListener
	{
		/// <summary>
		/// Builds the whole screen in one try block. If any step throws (missing JSON keys, for
		/// example), the catch logs it and every later step is skipped, so the screen can stay
		/// partly built.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
            try
            {
                // The layout must be inflated before any FindViewById call below, or those lookups
                // return null.
                SetContentView(Resource.Layout.OrderCatalogModuleLayout);
                // Runs before the first read of Utils.jsonObject, Utils.selectedLanguage and
                // Utils.userInfoJsonObject in this method.
                Utils.loadApplicationData();
                // Falls back to module id 1 when the launching Intent carries no "moduleId".
                moduleId = Intent.GetIntExtra("moduleId", 1);

                stringOrderId = Intent.GetStringExtra("orderId");
                // TryParse leaves orderId at 0 when the extra is missing or not numeric. For
                // example, null gives 0 and "42" gives 42.
                Int32.TryParse(stringOrderId, out orderId);

                // Linear search of client_modules, comparing ids as strings. An id of 7 matches
                // the JSON value "7" but not "07". When nothing matches, currentPageModuleJToken
                // stays null and only the placeholder title is shown. client_modules must exist,
                // because enumerating a null token throws and ends setup through the catch.
                foreach (JToken item in Utils.jsonObject["client_modules"])
                {

                    System.Console.WriteLine(item["id"]);

                    if (item["id"].ToString().Equals(moduleId.ToString()))
                    {
                        currentPageModuleJToken = item;
                        break;
                    }
                }

                // catalogModuleContentbg is the root that OnDestroy later walks to release
                // drawables.
                catalogModuleContentbg = FindViewById<LinearLayout>(Resource.Id.CatalogModuleContentbg);
                idxSliderImgs = FindViewById<LinearLayout>(Resource.Id.idxSliderImgs);
                // The fade is loaded again on each OnCreate and OnNewIntent, so every module shown
                // fades in.
                Animation animationFade = AnimationUtils.LoadAnimation(this, Resource.Animation.fade);
                catalogModuleContentbg.Animation = animationFade;
                catalogModuleContentbg.StartAnimation(animationFade);

                txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
                // This local is the top-bar menu button. The field of the same name, set later, is
                // the close button inside the popup.
                ImageView sliderImgMenu = FindViewById<ImageView>(Resource.Id.sliderImgMenu);
                txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), global::Android.Graphics.TypefaceStyle.Normal);
                // Touch rather than Click, so the handler can tint the button on press and open
                // the menu on release.
                sliderImgMenu.Touch += OnTopBarMenuBtnTouch;
                viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);

                bottomBar = FindViewById<LinearLayout>(Resource.Id.bottombar);

                mybasket = FindViewById<LinearLayout>(Resource.Id.mybasket);
                // The basket area uses the same press-tint and release-to-open pattern as the menu
                // button.
                mybasket.Touch += OnMyBasketTouch;

                // Only "it" and "en" set the placeholder. Any other language code leaves
                // messageNoData unset.
                if (Utils.selectedLanguage == "it")
                {
                    messageNoData = "Nessun dato";
                }
                else if (Utils.selectedLanguage == "en")
                {
                    messageNoData = "No data";
                }

                // The placeholder is shown first and replaced below only when the module has
                // content in a usable language.
                txtTitle.SetText(messageNoData, TextView.BufferType.Normal);

                if (currentPageModuleJToken != null)
                {
                    if (currentPageModuleJToken["fields_content"] != null)
                    {
                        string languageToLoad = "";
                        // The user's chosen language wins. The language offered by the module is
                        // used only when no language is chosen. Both must be non-empty to go on.
                        // For example, selectedLanguage "en" with an available "it" gives
                        // languageToLoad "en". If fields_content then has no "en" key, the
                        // placeholder title stays.
                        string idxSelectedLanguage = Utils.getAvailableLanguage(currentPageModuleJToken["fields_content"]);
                        if (Utils.selectedLanguage != "")
                        {
                            languageToLoad = Utils.selectedLanguage;
                        }
                        else
                        {
                            languageToLoad = idxSelectedLanguage;
                        }

                        if (idxSelectedLanguage != "" && languageToLoad != "")
                        {
                            if (currentPageModuleJToken["fields_content"][languageToLoad] != null)
                            {
                                // "title" is expected under the chosen language. ToString on a
                                // missing key throws and ends setup through the catch.
                                string title = currentPageModuleJToken["fields_content"][languageToLoad]["title"].ToString();
                                // Reset first so a missing or non-numeric "catalogId" ends up as
                                // 0. The null check sends "" to TryParse in that case. A value of
                                // "12" gives 12.
                                catalogId = 0;
                                Int32.TryParse(currentPageModuleJToken["fields_content"][languageToLoad]["catalogId"] != null ? currentPageModuleJToken["fields_content"][languageToLoad]["catalogId"].ToString() : "", out catalogId);

                                txtTitle.SetText(title, TextView.BufferType.Normal);

                                // The categories array drives the number of pager pages and dots.
                                // The products token is handed to the adapter unchanged.
                                JToken categoriesJToken = currentPageModuleJToken["fields_content"][languageToLoad]["categories"];
                                JToken productsJToken = currentPageModuleJToken["fields_content"][languageToLoad]["products"];
                                // The adapter is only created for a non-empty categories array.
                                // Otherwise the pager has no adapter and shows nothing.
                                if (categoriesJToken != null && categoriesJToken.HasValues == true)
                                {
                                    // The adapter receives the pager itself, the title text
                                    // already shown, and the module, catalog and order ids. The
                                    // catalog and order ids were parsed above, so those steps must
                                    // come first.
                                    nmAdapter = new OrderCatalogModulePagerAdapter(SupportFragmentManager, this, viewPager, categoriesJToken, productsJToken, txtTitle.Text, moduleId, catalogId, orderId);
                                    // The transformer is installed once here. OnNewIntent reuses
                                    // the same pager and does not set it again.
                                    viewPager.SetPageTransformer(true, new DepthPageTransformer());
                                    viewPager.Adapter = nmAdapter;

                                }

                                // This loop runs even when the adapter was not created. If
                                // categories is null, no dots are added.
                                for (int i = 0; categoriesJToken != null && i < categoriesJToken.Count(); i++)
                                {
                                    // Fetched on every pass of the loop. The inflater is the same
                                    // service each time.
                                    LayoutInflater inflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);

                                    // Inflated with attachToRoot false, so the dot only joins the
                                    // strip through the explicit AddView below.
                                    entryLayout = inflater.Inflate(Resource.Layout.IdxSliderImgsLayout, idxSliderImgs, false);
                                    ImageView img;
                                    img = entryLayout.FindViewById<ImageView>(Resource.Id.idxImg);
                                    // listImg is only appended to here and in the page-change
                                    // handlers, so it grows on every rebuild.
                                    listImg.Add(img);
                                    // Page 0 is the page shown first, so its dot starts active.
                                    // The other dots keep the layout's default image.
                                    if (i == 0)
                                        img.SetImageResource(Resource.Drawable.timeline_number_active);

                                    // With one category the lone dot is hidden, because one page
                                    // has nothing to indicate. For example, 3 categories give 3
                                    // visible dots and 1 category gives none.
                                    if (categoriesJToken.Count() == 1)
                                    {
                                        img.Visibility = ViewStates.Gone;
                                    }
                                    idxSliderImgs.AddView(entryLayout);
                                }

                                // On every page change the whole strip is rebuilt rather than
                                // updated. The handler captures this call's categoriesJToken and
                                // reads viewPager.CurrentItem. For example, with 3 categories,
                                // swiping to the second page rebuilds 3 dots with index 1 active.
                                viewPager.PageSelected += (sender, e) =>
                                {
                                    // Clearing first keeps the strip at exactly one dot per
                                    // category.
                                    idxSliderImgs.RemoveAllViews();

                                    for (int i = 0; i < categoriesJToken.Count(); i++)
                                    {
                                        LayoutInflater inflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);

                                        entryLayout = inflater.Inflate(Resource.Layout.IdxSliderImgsLayout, idxSliderImgs, false);
                                        ImageView img;
                                        img = entryLayout.FindViewById<ImageView>(Resource.Id.idxImg);
                                        listImg.Add(img);
                                        if (i == viewPager.CurrentItem)
                                            img.SetImageResource(Resource.Drawable.timeline_number_active);

                                        if (categoriesJToken.Count() == 1)
                                        {
                                            img.Visibility = ViewStates.Gone;
                                        }
                                        idxSliderImgs.AddView(entryLayout);
                                    }
                                };
                            }
                        }
                    }
                }

                // Counts the bottom-bar slots used so far. Only the first five non-home-page
                // entries get a button.
                int cntTop = 0;

                // Collects every non-home-page menu entry in order. The first five are removed
                // further down because the bottom bar already shows them, and the rest go into the
                // popup menu.
                itemsTop = new List<TopMenuListInfo>();

                // Each main_menu entry needs "name", "type" and "id". ToString on a missing key
                // throws and ends setup.
                if (Utils.jsonObject["main_menu"] != null)
                {
                    foreach (JToken item in Utils.jsonObject["main_menu"])
                    {
                        TopMenuListInfo topMenuInfo = new TopMenuListInfo();
                        topMenuInfo.Name = item["name"].ToString();
                        topMenuInfo.Type = item["type"].ToString();
                        topMenuInfo.Id = item["id"].ToString();
                        
                        if (!topMenuInfo.Type.Equals("home-page"))
                            itemsTop.Add(topMenuInfo);
                    }
                }

                // A second pass over the same array to build the bottom bar. This pass has no null
                // check, so main_menu must exist or the enumeration throws.
                foreach (JToken item in Utils.jsonObject["main_menu"])
                {
                    System.Console.WriteLine(item["id"]);
                    System.Console.WriteLine(item["type"]);
                    System.Console.WriteLine(item["name"]);

                    
                    // Each button is a vertical LinearLayout with weight 1, so the buttons share
                    // the bar width equally.
                    LinearLayout btnBottom = new LinearLayout(this);
                    btnBottom.Orientation = Orientation.Vertical;
                    LinearLayout.LayoutParams paramsx = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
                    btnBottom.LayoutParameters = paramsx;
                    ImageView imgMenu = new ImageView(this);
                    TextView txtImgMenu = new TextView(this);
                    // The icon has weight 1 and the label weight 2, dividing the button's height
                    // one third to two thirds.
                    LinearLayout.LayoutParams helperParamsImg = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
                    LinearLayout.LayoutParams helperParamsTxt = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2);
                    imgMenu.SetAdjustViewBounds(true);
                    // fromDpToPx gives a 5 dp top margin and a 12 dp text size in pixels, which is
                    // why SetTextSize uses ComplexUnitType.Px.
                    helperParamsImg.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                    imgMenu.LayoutParameters = helperParamsImg;
                    txtImgMenu.LayoutParameters = helperParamsTxt;
                    txtImgMenu.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
                    txtImgMenu.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), global::Android.Graphics.TypefaceStyle.Normal);
                    txtImgMenu.Gravity = GravityFlags.CenterHorizontal;
                    // Every entry first takes a slot. Home-page entries give theirs back just
                    // below, and types that match no branch keep it without getting a button.
                    // Example: home-page, page, news, contact, events, photos, order-catalog. The
                    // home page drops back to 0, the next five reach 1 to 5, and order-catalog
                    // reaches 6 and is skipped.
                    cntTop++;
                    btnBottom.SetBackgroundResource(Resource.Drawable.bg_dboard);

                    // Home-page entries never get a bottom-bar button. The popup menu gets the
                    // home page from Utils.getHomePageModuleMenuEntry instead.
                    if (item["type"].ToString().Equals("home-page"))
                    {
                        cntTop--;
                    }
                    else if (item["type"].ToString().Equals("page") && cntTop <= 5)
                    {
                        // The entry for the module on screen is drawn selected, with the "_on"
                        // icon and the active text color. Tapping it still starts the activity for
                        // that module again.
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_pages_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            // These locals are declared inside the branch, so each button's
                            // closure captures its own type and id and not values from a later
                            // pass of the loop.
                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            // Click passes the captured type and id to OnBottomBarTouch, which
                            // turns the id into an int and starts the matching activity.
                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            // Entries for other modules use the normal icon and text color but are
                            // otherwise built the same way.
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_pages);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                    else if (item["type"].ToString().Equals("contact") && cntTop <= 5)
                    {
                        // Contact entries follow the page pattern, with the contact icon pair.
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_contact_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_contact);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                    else if (item["type"].ToString().Equals("news") && cntTop <= 5)
                    {
                        // News entries follow the page pattern, with the news icon pair.
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_news_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_news);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                    else if (item["type"].ToString().Equals("events") && cntTop <= 5)
                    {
                        // Events entries follow the page pattern, with the events icon pair.
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_events_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_events);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                    else if (item["type"].ToString().Equals("simple-catalog") && cntTop <= 5)
                    {
                        // Simple-catalog entries follow the page pattern, with the catalog icon
                        // pair.
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_catalog_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_catalog);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                    else if (item["type"].ToString().Equals("photos") && cntTop <= 5)
                    {
                        // Photos entries follow the page pattern, with the photos icon pair.
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_photos_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_photos);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                    else if (item["type"].ToString().Equals("order-catalog") && cntTop <= 5)
                    {
                        // Order-catalog entries follow the page pattern with the cart icon pair.
                        // The entry matching this module is the one normally shown as selected.
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_cart_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_cart);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                    else if (item["type"].ToString().Equals("request-report") && cntTop <= 5)
                    {
                        // Request-report entries follow the page pattern, with the rr icon pair.
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_rr_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_rr);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }


                    }



                }

                //ova za right menu
                if (itemsTop.Count >= 5)
                {
                    // Drops the entries the bottom bar already shows. Both lists count
                    // non-home-page entries in the same order, so the first five line up. For
                    // example, 8 such entries leave entries 6 to 8 in the menu. With 5 or fewer
                    // the list is emptied.
                    itemsTop.RemoveRange(0, 5);
                }
                else
                {
                    itemsTop.Clear();
                }

                // Fixed entries always follow any overflow entries: invite, then the home page
                // when Utils has one, then settings.
                TopMenuListInfo inviteMenu = new TopMenuListInfo();
                inviteMenu.Type = "invite";
                itemsTop.Add(inviteMenu);

                TopMenuListInfo home_page = Utils.getHomePageModuleMenuEntry();

                if (home_page != null)
                {
                    itemsTop.Add(home_page);
                }

                TopMenuListInfo settingsMenu = new TopMenuListInfo();
                settingsMenu.Type = "settings";
                itemsTop.Add(settingsMenu);

                // Only sales agents get the "content" entry. A JSON boolean true prints as "True",
                // and ToLower turns that into "true".
                if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
                {
                    TopMenuListInfo contentMenu = new TopMenuListInfo();
                    contentMenu.Type = "content";
                    itemsTop.Add(contentMenu);
                }

                LayoutInflater inflater2 = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);

                // The popup content is inflated once with no parent and reused every time the menu
                // opens.
                popupView = inflater2.Inflate(Resource.Layout.TopMenuListLayout, null, false);
                menuListView = popupView.FindViewById<ListView>(Resource.Id.menuListView);
                // The close image inside the popup. Its click starts the slide-out animation and
                // then dismisses the popup.
                this.sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.sliderImgClose);
                this.sliderImgMenu.Click += OnMenuSliderImgClick;

                // The adapter shows itemsTop, and OnMenuListViewClick indexes the same list by
                // position, so the two must stay in step.
                menuListView.Adapter = new TopMenuListAdapter(this, itemsTop);
                menuListView.ItemClick += OnMenuListViewClick;
                // The PIN dialog was open when the activity was destroyed, according to the flag
                // written by OnSaveInstanceState.
                if (bundle != null)
                {
                    if (bundle.GetBoolean("showPopUpContentSave"))
                    {
                        // The dialog is posted to the UI thread from a short-lived thread, so it
                        // is built after OnCreate returns and not during it.
                        new Thread(new ThreadStart(delegate
                        {
                            // ShowPinPopUp creates new pin and nameClient fields, so the saved
                            // text can only be restored after it returns.
                            RunOnUiThread(() => { ShowPinPopUp();
                                if (bundle.GetString("txtPinSave") != null) {
                                    pin.Text = bundle.GetString("txtPinSave");
                                }
                                if (bundle.GetString("txtNameSave") != null) {
                                    nameClient.Text = bundle.GetString("txtNameSave");
                                }
                            });
                        })).Start();
                    }
                }
                

            } catch(Exception ee)
            {
                // Any failure in setup is logged here. The rest of OnCreate does not run.
                Utils.writeToDeviceLog(ee);
            }
		}

        /// <summary>
        /// Saves only the PIN dialog state: the open flag and the text typed so far. The keys must
        /// match those read in OnCreate. pin and nameClient are only read while the dialog is
        /// marked open, because ShowPinPopUp creates them.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            try
            {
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
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Darkens the button on press and clears the tint on cancel or release. Release opens the
        /// popup menu at the window's top right.
        /// </summary>
        void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
        {
            try
            {

                ImageView imgbtn = (ImageView)sender;
                if (e.Event.Action == MotionEventActions.Down)
                {
                    imgbtn.SetColorFilter(new global::Android.Graphics.Color(100, 100, 100), Android.Graphics.PorterDuff.Mode.Multiply);
                }

                if (e.Event.Action == MotionEventActions.Cancel)
                {
                    imgbtn.ClearColorFilter();
                }

                if (e.Event.Action == MotionEventActions.Up)
                {
                    imgbtn.ClearColorFilter();

                    // A new PopupWindow is created on each release but always shows the same
                    // popupView.
                    popupWindow = new PopupWindow(this);
                    popupWindow.Touchable = true;
                    popupWindow.Focusable = true;
                    popupWindow.OutsideTouchable = true;
                    // The width comes from a dimension resource, and the popup fills the window
                    // height.
                    float x = this.Resources.GetDimension(Resource.Dimension.topLeftMenuWidth);
                    popupWindow.Width = (int)x;
                    popupWindow.Height = WindowManagerLayoutParams.MatchParent;
                    popupWindow.OutsideTouchable = false;

                    popupWindow.ContentView = popupView;
                    popupWindow.SetBackgroundDrawable(new global::Android.Graphics.Drawables.BitmapDrawable());
                    // Detaches the reused popupView from any container it still belongs to,
                    // because a view can have only one parent.
                    if (popupView.Parent != null)
                    {
                        ((ViewGroup)popupView.Parent).RemoveView(popupView);
                    }
                    // view is the shared handle that the close animation and OnAnimationStart act
                    // on.
                    view = popupWindow.ContentView;

                    popupWindow.ShowAtLocation(sender as View, GravityFlags.Right | GravityFlags.Top, 0, 0);
                    TranslateAnimation slide = new TranslateAnimation(400, 0, 0, 0);
                    slide.Duration = 500;
                    slide.SetAnimationListener(this);
                }
            }
            catch (Exception eee)
            {
                Utils.writeToDeviceLog(eee);
            }
        }

        /// <summary>
        /// Opens the basket for this module and catalog. orderId is passed as the string "-1" and
        /// fromNotification as false.
        /// </summary>
        void OnMyBasketTouch(object sender, View.TouchEventArgs e)
        {
            try
            {

                LinearLayout imgbtn = (LinearLayout)sender;
                if (e.Event.Action == MotionEventActions.Down)
                {
                    // The press tint uses a color filter on the background drawable rather than on
                    // the layout itself.
                    imgbtn.Background.SetColorFilter(this.Resources.GetColor(Resource.Color.app_base_dboard_active_bg), Android.Graphics.PorterDuff.Mode.Multiply);
                }

                if (e.Event.Action == MotionEventActions.Cancel)
                {
                    imgbtn.Background.ClearColorFilter();
                }

                if (e.Event.Action == MotionEventActions.Up)
                {
                    imgbtn.Background.ClearColorFilter();
                    var activity = new Intent(this, typeof(MyBasketModuleActivity));
                    activity.SetFlags(ActivityFlags.ClearTop);
                    activity.PutExtra("moduleId", moduleId);
                    activity.PutExtra("catalogId", catalogId);
                    activity.PutExtra("fromNotification", false);
                    activity.PutExtra("orderId", "-1");
                    StartActivity(activity);
                }
            }
            catch (Exception eee)
            {
                Utils.writeToDeviceLog(eee);
            }
        }


        /// <summary>
        /// Handles a tap in the popup menu. The popup is dismissed first, then the entry's Type
        /// decides the action. The fixed entries (settings, content, invite) are handled by Type
        /// alone. All other entries go to the per-module switch below.
        /// </summary>
        private void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
              
                popupWindow.Dismiss();
                if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
                {
                    var activity = new Intent(this, typeof(LanguageSetupActivity));
                    activity.SetFlags(ActivityFlags.ClearTop);
                    StartActivity(activity);
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
                {
                    string errorMessage = string.Empty;
                    // CheckModules4Loader reports through its out parameter why the loader can't
                    // run. That message is shown in place of the PIN dialog.
                    if (Api.CheckModules4Loader(this, out errorMessage))
                    {
                        ShowPinPopUp();
                    }
                    else
                    {
                        Utils.displayMessage("Error", errorMessage, this);
                    }
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
                {
                    // The wait text is set only for "it" and "en". For other languages the
                    // progress dialog shows an empty message.
                    string message = "";
                    if (Utils.selectedLanguage == "it")
                    {
                        message = "Attendere";
                    }
                    else if (Utils.selectedLanguage == "en")
                    {
                        message = "Wait";
                    }
                    //display progress dialog
                    ProgressDialog progressDialog = ProgressDialog.Show(this, "", message, false);
                    // A worker thread waits one second, runs the invite flow, then dismisses the
                    // progress dialog on the UI thread.
                    ThreadPool.QueueUserWorkItem(o =>
                    {
                        Thread.Sleep(1000);
                        new InviteFriend().InviteFriendAlert(this);
                        RunOnUiThread(() => { progressDialog.Dismiss(); });
                    });
                }
                else
                {
                    // TryParse overwrites the starting 1: an Id that is missing or not numeric
                    // gives 0. The fixed entries carry no Id, but they never reach this branch.
                    int parseInt = 1;
                    var listView = (ListView)sender;
                    var t = listView.Adapter;
                    // The entry is read back from the adapter, which holds the same itemsTop list.
                    var x = (TopMenuListAdapter)t;
                    TopMenuListInfo menuInfo = x[e.Position];

                    string type = menuInfo.Type;
                    Int32.TryParse(menuInfo.Id, out parseInt);
                    switch (type)
                    {
                        case "contact":
                            var activity5 = new Intent(this, typeof(ContactModuleActivity));
                            activity5.SetFlags(ActivityFlags.ClearTop);
                            activity5.PutExtra("moduleId", parseInt);
                            StartActivity(activity5);
                            break;
                        case "page":
                            var activity8 = new Intent(this, typeof(PageModuleActivity));
                            activity8.SetFlags(ActivityFlags.ClearTop);
                            activity8.PutExtra("moduleId", parseInt);
                            StartActivity(activity8);
                            break;
                        case "simple-catalog":
                            var activity = new Intent(this, typeof(CatalogCategoryListActivity));
                            activity.SetFlags(ActivityFlags.ClearTop);
                            activity.PutExtra("moduleId", parseInt);
                            StartActivity(activity);
                            break;
                        case "order-catalog":
                            Intent activity6;

                            // getNumberofOrders decides whether an order-catalog entry opens the
                            // order history or a new instance of this screen.
                            if (Utils.getNumberofOrders())
                            {
                                activity6 = new Intent(this, typeof(MyBasketHistoryActivity));
                            }
                            else
                            {
                                activity6 = new Intent(this, typeof(OrderCatalogModuleActivity));
                            }


                            activity6.SetFlags(ActivityFlags.ClearTop);
                            activity6.PutExtra("moduleId", parseInt);
                            StartActivity(activity6);
                            break;
                        case "news":
                            var activity2 = new Intent(this, typeof(NewsModuleActivity));
                            activity2.SetFlags(ActivityFlags.ClearTop);
                            activity2.PutExtra("moduleId", parseInt);
                            StartActivity(activity2);
                            break;
                        case "events":
                            var activity3 = new Intent(this, typeof(EventsModuleActivity));
                            activity3.SetFlags(ActivityFlags.ClearTop);
                            activity3.PutExtra("moduleId", parseInt);
                            StartActivity(activity3);
                            break;
                        case "photos":
                            var activity4 = new Intent(this, typeof(PhotoGaleryModuleActivity));
                            activity4.SetFlags(ActivityFlags.ClearTop);
                            activity4.PutExtra("moduleId", parseInt);
                            StartActivity(activity4);
                            break;
                        case "request-report":
                            // Request-report modules open only when Utils.downloadRR is set.
                            // Otherwise a toast asks the user to retry, in Italian or else in
                            // English.
                            if (Utils.downloadRR)
                            {
                                var activity7 = new Intent(this, typeof(RequestModuleActivity));
                                activity7.SetFlags(ActivityFlags.ClearTop);
                                activity7.PutExtra("moduleId", parseInt);
                                StartActivity(activity7);
                            }
                            else
                            {
                                if (Utils.selectedLanguage == "it")
                                {
                                    Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show();
                                }
                                else
                                {
                                    Toast.MakeText(this, "Please try again later!", ToastLength.Long).Show();
                                }
                            }                          
                            break;
                        // The home page can only arrive here through the entry added from
                        // Utils.getHomePageModuleMenuEntry.
                        case "home-page":
                            var activity9 = new Intent(this, typeof(HomePageModuelActivity));
                            activity9.SetFlags(ActivityFlags.ClearTop);
                            activity9.PutExtra("moduleId", parseInt);
                            StartActivity(activity9);

                            break;
                    }
                }
            }
            catch(Exception ee)
            {
                Utils.writeToDeviceLog(ee);
            }
            
        }

		/// <summary>
		/// Bottom-bar counterpart of the popup switch, with no home-page case. A type with no case
		/// does nothing.
		/// </summary>
		void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
		{
            try
            {

                // Convert.ToInt32 throws on a non-numeric id. The catch logs it and nothing is
                // started.
                int parseInt2 = Convert.ToInt32(id);
                switch (type)
                {
                    case "contact":
                        var activity = new Intent(this, typeof(ContactModuleActivity));
                        activity.SetFlags(ActivityFlags.ClearTop);
                        activity.PutExtra("moduleId", parseInt2);
                        StartActivity(activity);
                        break;
                    case "page":
                        var activity8 = new Intent(this, typeof(PageModuleActivity));
                        activity8.SetFlags(ActivityFlags.ClearTop);
                        activity8.PutExtra("moduleId", parseInt2);
                        StartActivity(activity8);
                        break;
                    case "news":
                        var activity2 = new Intent(this, typeof(NewsModuleActivity));
                        activity2.SetFlags(ActivityFlags.ClearTop);
                        activity2.PutExtra("moduleId", parseInt2);
                        StartActivity(activity2);
                        break;
                    case "simple-catalog":
                        var activity3 = new Intent(this, typeof(CatalogCategoryListActivity));
                        activity3.SetFlags(ActivityFlags.ClearTop);
                        activity3.PutExtra("moduleId", parseInt2);
                        StartActivity(activity3);
                        break;
                    case "order-catalog":
                        Intent activity9;

                        if (Utils.getNumberofOrders())
                        {
                            activity9 = new Intent(this, typeof(MyBasketHistoryActivity));
                        }
                        else
                        {
                            activity9 = new Intent(this, typeof(OrderCatalogModuleActivity));
                        }


                        activity9.SetFlags(ActivityFlags.ClearTop);
                        activity9.PutExtra("moduleId", parseInt2);
                        StartActivity(activity9);
                        break;
                    case "events":
                        var activity4 = new Intent(this, typeof(EventsModuleActivity));
                        activity4.SetFlags(ActivityFlags.ClearTop);
                        activity4.PutExtra("moduleId", parseInt2);
                        StartActivity(activity4);
                        break;
                    case "photos":
                        var activity5 = new Intent(this, typeof(PhotoGaleryModuleActivity));
                        activity5.SetFlags(ActivityFlags.ClearTop);
                        activity5.PutExtra("moduleId", parseInt2);
                        StartActivity(activity5);
                        break;
                    case "request-report":
                        if (Utils.downloadRR)
                        {
                            var activity6 = new Intent(this, typeof(RequestModuleActivity));
                            activity6.SetFlags(ActivityFlags.ClearTop);
                            activity6.PutExtra("moduleId", parseInt2);
                            StartActivity(activity6);
                        }
                        else
                        {
                            if (Utils.selectedLanguage == "it")
                            {
                                Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show();
                            }
                            else
                            {
                                Toast.MakeText(this, "Please try again later!", ToastLength.Long).Show();
                            }
                        }
                        break;

                }
            }
            catch (Exception eee)
            {
                Utils.writeToDeviceLog(eee);
            }
        }

        /// <summary>
        /// Reloads the screen for a new module when a new Intent arrives for this instance. It
        /// repeats OnCreate's steps for the pager, dots and bottom bar. The popup menu list and any
        /// PIN dialog are left as they were.
        /// </summary>
        protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);
            try
            {
                // Replacing Intent makes later reads, such as the notification check in OnResume,
                // see the new extras.
                Intent = intent;
                Animation animationFade = AnimationUtils.LoadAnimation(this, Resource.Animation.fade);
                catalogModuleContentbg.Animation = animationFade;
                catalogModuleContentbg.StartAnimation(animationFade);

                Utils.loadApplicationData();
                // Clearing the adapter first keeps the previous module's pages off screen when the
                // new module has no categories.
                viewPager.Adapter = null;
                moduleId = intent.GetIntExtra("moduleId", 1);
                // When no module matches the new id, currentPageModuleJToken keeps the previous
                // module's token and that content is loaded again.
                foreach (JToken item in Utils.jsonObject["client_modules"])
                {

                    System.Console.WriteLine(item["id"]);

                    if (item["id"].ToString().Equals(moduleId.ToString()))
                    {
                        currentPageModuleJToken = item;
                        break;
                    }
                }

                stringOrderId = intent.GetStringExtra("orderId");
                Int32.TryParse(stringOrderId, out orderId);

                // When the language is neither "it" nor "en", messageNoData keeps whatever value
                // it already has.
                if (Utils.selectedLanguage == "it")
                {
                    messageNoData = "Nessun dato";
                }
                else if (Utils.selectedLanguage == "en")
                {
                    messageNoData = "No data";
                }

                txtTitle.SetText(messageNoData, TextView.BufferType.Normal);

                if (currentPageModuleJToken != null)
                {
                    if (currentPageModuleJToken["fields_content"] != null)
                    {
                        string languageToLoad = "";
                        string idxSelectedLanguage = Utils.getAvailableLanguage(currentPageModuleJToken["fields_content"]);
                        if (Utils.selectedLanguage != "")
                        {
                            languageToLoad = Utils.selectedLanguage;
                        }
                        else
                        {
                            languageToLoad = idxSelectedLanguage;
                        }

                        if (idxSelectedLanguage != "" && languageToLoad != "")
                        {
                            if (currentPageModuleJToken["fields_content"][languageToLoad] != null)
                            {
                                string title = currentPageModuleJToken["fields_content"][languageToLoad]["title"].ToString();
                                catalogId = 0;
                                Int32.TryParse(currentPageModuleJToken["fields_content"][languageToLoad]["catalogId"] != null ? currentPageModuleJToken["fields_content"][languageToLoad]["catalogId"].ToString() : "", out catalogId);

                                txtTitle.SetText(title, TextView.BufferType.Normal);

                                JToken categoriesJToken = currentPageModuleJToken["fields_content"][languageToLoad]["categories"];
                                JToken productsJToken = currentPageModuleJToken["fields_content"][languageToLoad]["products"];
                                if (categoriesJToken != null && categoriesJToken.HasValues == true)
                                {
                                    // Same construction as in OnCreate. The page transformer set
                                    // there stays on the pager.
                                    nmAdapter = new OrderCatalogModulePagerAdapter(SupportFragmentManager, this, viewPager, categoriesJToken, productsJToken, txtTitle.Text, moduleId, catalogId, orderId);
                                    viewPager.Adapter = nmAdapter;

                                }

                                // Unlike OnCreate, the strip already holds the previous module's
                                // dots, so it is cleared before rebuilding.
                                idxSliderImgs.RemoveAllViews();

                                for (int i = 0; categoriesJToken != null && i < categoriesJToken.Count(); i++)
                                {
                                    LayoutInflater inflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);

                                    entryLayout = inflater.Inflate(Resource.Layout.IdxSliderImgsLayout, idxSliderImgs, false);
                                    ImageView img;
                                    img = entryLayout.FindViewById<ImageView>(Resource.Id.idxImg);
                                    listImg.Add(img);
                                    if (i == 0)
                                        img.SetImageResource(Resource.Drawable.timeline_number_active);

                                    if (categoriesJToken.Count() == 1)
                                    {
                                        img.Visibility = ViewStates.Gone;
                                    }
                                    idxSliderImgs.AddView(entryLayout);
                                }

                                // Adds another PageSelected handler alongside those added earlier.
                                // Each one clears the strip before filling it, so the strip holds
                                // the dots from whichever handler runs last.
                                viewPager.PageSelected += (sender, e) =>
                                {
                                    idxSliderImgs.RemoveAllViews();

                                    for (int i = 0; i < categoriesJToken.Count(); i++)
                                    {
                                        LayoutInflater inflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);

                                        entryLayout = inflater.Inflate(Resource.Layout.IdxSliderImgsLayout, idxSliderImgs, false);
                                        ImageView img;
                                        img = entryLayout.FindViewById<ImageView>(Resource.Id.idxImg);
                                        listImg.Add(img);
                                        if (i == viewPager.CurrentItem)
                                            img.SetImageResource(Resource.Drawable.timeline_number_active);

                                        if (categoriesJToken.Count() == 1)
                                        {
                                            img.Visibility = ViewStates.Gone;
                                        }
                                        idxSliderImgs.AddView(entryLayout);
                                    }
                                };
                            }
                        }
                    }
                }

                // Cleared so the rebuilt buttons replace the old ones instead of being added after
                // them.
                if (bottomBar != null)
                {
                    bottomBar.RemoveAllViews();
                }

                // Slots are counted again from zero for the new bar, with the same five-button
                // limit and home-page rule as in OnCreate.
                int cntTop = 0;

                foreach (JToken item in Utils.jsonObject["main_menu"])
                {
                    System.Console.WriteLine(item["id"]);
                    System.Console.WriteLine(item["type"]);
                    System.Console.WriteLine(item["name"]);

                    LinearLayout btnBottom = new LinearLayout(this);
                    btnBottom.Orientation = Orientation.Vertical;
                    LinearLayout.LayoutParams paramsx = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
                    btnBottom.LayoutParameters = paramsx;
                    ImageView imgMenu = new ImageView(this);
                    TextView txtImgMenu = new TextView(this);
                    LinearLayout.LayoutParams helperParamsImg = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1);
                    LinearLayout.LayoutParams helperParamsTxt = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2);
                    imgMenu.SetAdjustViewBounds(true);
                    helperParamsImg.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                    imgMenu.LayoutParameters = helperParamsImg;
                    txtImgMenu.LayoutParameters = helperParamsTxt;
                    txtImgMenu.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
                    txtImgMenu.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), global::Android.Graphics.TypefaceStyle.Normal);
                    txtImgMenu.Gravity = GravityFlags.CenterHorizontal;
                    cntTop++;
                    btnBottom.SetBackgroundResource(Resource.Drawable.bg_dboard);

                    if (item["type"].ToString().Equals("home-page"))
                    {
                        cntTop--;
                    }
                    else if (item["type"].ToString().Equals("page") && cntTop <= 5)
                    {
                        // The selected highlight now follows the new moduleId.
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_pages_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_pages);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                    else if (item["type"].ToString().Equals("contact") && cntTop <= 5)
                    {
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_contact_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_contact);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                    else if (item["type"].ToString().Equals("news") && cntTop <= 5)
                    {
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_news_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_news);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                    else if (item["type"].ToString().Equals("events") && cntTop <= 5)
                    {
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_events_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_events);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                    else if (item["type"].ToString().Equals("simple-catalog") && cntTop <= 5)
                    {
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_catalog_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_catalog);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                    else if (item["type"].ToString().Equals("photos") && cntTop <= 5)
                    {
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_photos_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_photos);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                    else if (item["type"].ToString().Equals("order-catalog") && cntTop <= 5)
                    {
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_cart_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_cart);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                    else if (item["type"].ToString().Equals("request-report") && cntTop <= 5)
                    {
                        if (item["id"].ToString().Equals(moduleId.ToString()))
                        {
                            btnBottom.Selected = true;
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_rr_on);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font_active));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }
                        else
                        {
                            imgMenu.SetImageResource(Resource.Drawable.ico_dboard_rr);

                            txtImgMenu.Text = item["name"].ToString();
                            txtImgMenu.SetTextColor(this.Resources.GetColor(Resource.Color.app_base_dboard_font));
                            btnBottom.AddView(imgMenu);
                            btnBottom.AddView(txtImgMenu);

                            string menuType = item["type"].ToString();
                            string menuid = item["id"].ToString();

                            btnBottom.Click += delegate (object sender, EventArgs e)
                            {
                                OnBottomBarTouch(sender, e, menuType, menuid);
                            };

                            bottomBar.AddView(btnBottom);
                        }

                    }
                }
                // Asks the runtime to collect the views and tokens released by the rebuild.
                GC.Collect();
            }
            catch(Exception ee)
            {
                Utils.writeToDeviceLog(ee);
            }
        }

			
		/// <summary>
		/// Runs on every resume. While the Intent says it came from a notification, that
		/// notification id is posted as read, so it is posted again each time the activity resumes.
		/// </summary>
		protected override void OnResume ()
		{
			base.OnResume ();
            try
            {
                if (Intent.GetBooleanExtra("fromNotification", false))
                {
                    Api.postReadNotification(Intent.GetStringExtra("notificationId"));
                }
            }
            catch (Exception ee)
            {
                Utils.writeToDeviceLog(ee);
            }
        }

		protected override void OnPause ()
		{
			base.OnPause ();
		}

		/// <summary>
		/// base.OnStop runs inside the try here, unlike in the other lifecycle overrides.
		/// </summary>
		protected override void OnStop ()
		{
            try
            {
                base.OnStop();
                GC.Collect();
            }
            catch (Exception ee)
            {
                Utils.writeToDeviceLog(ee);
            }
		}

		/// <summary>
		/// Releases the drawables and child views under the content root after the base class has
		/// handled destruction.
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
                GC.Collect();
            }
            catch (Exception ee)
            {
                Utils.writeToDeviceLog(ee);
            }
		}

		/// <summary>
		/// Walks the view tree depth first. It clears each background's callback so the drawable no
		/// longer refers back to its view. It disposes the managed wrapper of each child after that
		/// child's own subtree is done, then empties the group.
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
                    // ChildCount is read on every pass. Views are only removed after the loop, so
                    // the count stays fixed while iterating.
                    for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++)
                    {
                        unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
                        ((ViewGroup)rootView).GetChildAt(i).Dispose();                        
                    }
                    // AdapterView subclasses such as ListView throw UnsupportedOperationException
                    // from removeAllViews, so that case is ignored and the walk goes on.
                    try
                    {
                        ((ViewGroup)rootView).RemoveAllViews();
                    }
                    catch (Java.Lang.UnsupportedOperationException)
                    {
                    }
                }
            }
            catch (Exception ee)
            {
                Utils.writeToDeviceLog(ee);
            }
        }

        /// <summary>
        /// ClickEvent is static, so subscribers are not tied to one instance of this activity and
        /// receive clicks from any instance.
        /// </summary>
        public delegate void ClickDelegate(int productId);

        public static event ClickDelegate ClickEvent;
        /// <summary>
        /// Exported under this name so a layout's onClick attribute can reach this method from
        /// Java.
        /// </summary>
        [Java.Interop.Export("basketBtnClickHandler")]
		public void basketBtnClickHandler(View v1)
		{
            try
            {
                Console.WriteLine("basketBtnClickHandler");

                int parsedInt = 0;
                // The tapped view's parent must be a RelativeLayout whose child at index 2 is a
                // TextView holding the product id. Text that does not parse gives 0.
                Int32.TryParse(((TextView)((RelativeLayout)v1.Parent).GetChildAt(2)).Text, out parsedInt);
                
                // With no subscriber the invocation throws and the catch logs it.
                ClickEvent(parsedInt);
            }
            catch(Exception eeee)
            {
                Utils.writeToDeviceLog(eeee);
            }
		}

        /// <summary>
        /// The popup menu's list, built once in OnCreate from itemsTop.
        /// </summary>
        ListView menuListView;
        View popupView;
        /// <summary>
        /// The popup content currently shown, set when the menu opens. The slide animations run on
        /// it.
        /// </summary>
        View view;
        LinearLayout catalogModuleContentbg;
        ViewPager viewPager;
        PopupWindow popupWindow;
        LinearLayout bottomBar;
        /// <summary>
        /// The client_modules entry for moduleId, or null when none matched at creation.
        /// </summary>
        JToken currentPageModuleJToken;
        OrderCatalogModulePagerAdapter nmAdapter;
        TextView txtTitle;
        string messageNoData;
        List<string> menuItems;
        LinearLayout mybasket;
        /// <summary>
        /// Id of the module on screen. It picks the content, the selected bottom-bar button and the
        /// extras passed to the basket.
        /// </summary>
        int moduleId;
        /// <summary>
        /// Entries of the popup menu: main_menu entries past the first five, then the fixed
        /// entries.
        /// </summary>
        List<TopMenuListInfo> itemsTop;
        /// <summary>
        /// Parsed from the module's content, 0 when missing. It is passed to the pager adapter and
        /// the basket.
        /// </summary>
        int catalogId;
        string stringOrderId;
        int orderId;
        ImageView sliderImgMenu;
        LinearLayout idxSliderImgs;
        List<ImageView> listImg = new List<ImageView>();
        /// <summary>
        /// The last page dot inflated. It is overwritten on every dot.
        /// </summary>
        View entryLayout;
        /// <summary>
        /// Created by ShowPinPopUp and null until the PIN dialog has been shown once.
        /// </summary>
        EditText pin, nameClient;
        /// <summary>
        /// True while the PIN dialog is showing. The dialog's DismissEvent clears it, and
        /// OnSaveInstanceState reads it.
        /// </summary>
        bool showPopUpContent;

        /// <summary>
        /// End and repeat need no action here. Only the start callback does anything.
        /// </summary>
        public void OnAnimationEnd(Animation animation)
		{

		}
		public void OnAnimationRepeat(Animation animation)
		{

		}

		/// <summary>
		/// Starts the reported animation on the popup content held in view.
		/// </summary>
		public void OnAnimationStart(Animation animation)
		{
			view.StartAnimation (animation);
		}

        /// <summary>
        /// Slides the popup content 400 px to the right over 500 ms. Both the animation's end and a
        /// 500 ms timer dismiss the popup, so it closes even if AnimationEnd is not raised.
        /// </summary>
        void OnMenuSliderImgClick(object sender, EventArgs e)
        {
            var t = new Thread(new ThreadStart(TimeoutBeforeFinish));
            TranslateAnimation slide = new TranslateAnimation(0, 400, 0, 0);
            slide.Duration = 500;
            view.StartAnimation(slide);
            // Subscribing right after StartAnimation is in time, because the animation only begins
            // on the next frame.
            slide.AnimationEnd += OnAniamtionEnd;
            t.Start();
        }

        void OnAniamtionEnd(object sender, Animation.AnimationEndEventArgs e)
        {
            popupWindow.Dismiss();
        }

        /// <summary>
        /// Runs on the thread started by OnMenuSliderImgClick. It sleeps as long as the slide
        /// lasts, then dismisses the popup on the UI thread.
        /// </summary>
        private void TimeoutBeforeFinish()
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
        /// Builds and shows the PIN dialog for the content loader. The dialog lists saved clients
        /// from Utils.clients, lets the user pick or delete one, and starts ContentLoaderActivity
        /// for a checked PIN and client name. It sets the pin, nameClient and showPopUpContent
        /// fields that OnSaveInstanceState uses.
        /// </summary>
        private void ShowPinPopUp()
		{
            try
            {
                LayoutInflater inflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);

                // This local view hides the view field, so the popup-menu animations are not
                // affected.
                View view = inflater.Inflate(Resource.Layout.ContentLoaderPopUp, null, false);

                TextView txtTitle, textClient, txtClient;

                txtTitle = view.FindViewById<TextView> (Resource.Id.txtPin);
                textClient = view.FindViewById<TextView>(Resource.Id.txtClientsList);
                txtClient = view.FindViewById<TextView>(Resource.Id.txtClient);
                pin = view.FindViewById<EditText>(Resource.Id.input);
                nameClient = view.FindViewById<EditText>(Resource.Id.nameClient);
                Button openClient = view.FindViewById<Button>(Resource.Id.btnPopUp1);
                Button test = view.FindViewById<Button>(Resource.Id.btnPopUp2);
                ListView listClients = view.FindViewById<ListView>(Resource.Id.clientsList);

                pin.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), global::Android.Graphics.TypefaceStyle.Normal);
                nameClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), global::Android.Graphics.TypefaceStyle.Normal);
                openClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), global::Android.Graphics.TypefaceStyle.Normal);
                test.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), global::Android.Graphics.TypefaceStyle.Normal);
                txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), global::Android.Graphics.TypefaceStyle.Normal);
                textClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), global::Android.Graphics.TypefaceStyle.Normal);
                txtClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), global::Android.Graphics.TypefaceStyle.Normal);
                
                string btnCancel = "";
                string messagedelete = "";

                string messagePIN = "";
                string messageClient = "";
                string messageWrongPIN = "";
                string messageInternet = "";
                // Only "it" and "en" set the labels and messages. For other languages these
                // strings stay empty.
                if (Utils.selectedLanguage == "it")
                {
                    txtTitle.Text = "Si prega di inserire il PIN:";
                    txtClient.Text = "Nome del cliente:";
                    textClient.Text = "Elenco clienti:";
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
                    txtClient.Text = "Client name:";
                    textClient.Text = "List of Clients:";
                    btnCancel = "Cancel";
                    messagedelete = "Do you want to delete the record?";
                    messagePIN = "Insert PIN!";
                    messageClient = "Insert client name!";
                    messageWrongPIN = "Wrong PIN";
                    messageInternet = "No Internet Connection!";

                }

                test.Text = btnCancel;



                Android.App.AlertDialog popupWindowPin = new Android.App.AlertDialog.Builder(this).Create();
                // A transparent window background lets the inflated layout supply its own look,
                // and zero spacing in SetView keeps the dialog frame from adding padding.
                popupWindowPin.Window.SetBackgroundDrawable(new global::Android.Graphics.Drawables.ColorDrawable(global::Android.Graphics.Color.Transparent));
                // Touching outside does not close the dialog. Only the cancel button or a
                // successful open closes it.
                popupWindowPin.SetCanceledOnTouchOutside(false);
                popupWindowPin.SetView(view, 0, 0, 0, 0);

             

                // Reloads the saved client list each time the dialog opens. A null result becomes
                // an empty list so the adapter and later lookups always have a list.
                Utils.clients = Utils.LoadClientModules4Loader();

                if (Utils.clients == null)
                    Utils.clients = new List<ClientModules>();

                PopupListAdapter adapterList = new PopupListAdapter(this, Utils.clients);
                listClients.Adapter = adapterList;

                // Tapping a client copies its name into the name field. The row position indexes
                // Utils.clients directly.
                listClients.ItemClick += (s, ee) => OnListItemClick((object)s, ee, nameClient);
                listClients.ItemLongClick += (sender, e) =>
                {
                    // A long press asks for confirmation. OK removes that position from
                    // Utils.clients, saves the list and binds a fresh adapter so the list shows
                    // the change.
                    listClients.InvalidateViews();
                    Android.App.AlertDialog alertDialog = new Android.App.AlertDialog.Builder(this).Create();
                    alertDialog.SetMessage(messagedelete);
                    alertDialog.SetButton("OK", delegate (object sender1, DialogClickEventArgs e1)
                    {
                        Utils.clients.RemoveAt(e.Position);
                        Utils.SaveClientModules4Loader(this);

                        adapterList = new PopupListAdapter(this, Utils.clients);
                        listClients.Adapter = adapterList;
						
                    });

                    // The second button uses the localized cancel text and only closes the
                    // confirmation.
                    alertDialog.SetButton2(btnCancel, delegate (object sender1, DialogClickEventArgs e1)
                   {
                        alertDialog.Dismiss();
                   });

                    alertDialog.Show();
                };

                openClient.Click += delegate (object sender3, EventArgs e3)
                {
                    // An empty PIN only gets a colored hint and does not stop the flow. If a name
                    // is present, the checks below still run, and the length check then sends an
                    // empty PIN to the wrong-PIN branch.
                    if (pin.Text == "")
                    {
                        pin.Hint = messagePIN;
                        pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                    }
                    // An empty name stops here with a colored hint. Everything below needs a name.
                    if (nameClient.Text == "")
                    {
                        nameClient.Hint = messageClient;
                        nameClient.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                    }
                    else
                    {
                        
                        // The PIN check and the loader need a connection. Without one the dialog
                        // closes and an error is shown.
                        if (Utils.testForInternet())
                        {
                            // The PIN must pass Utils.checkPin and be exactly 4 characters long.
                            if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4)
                            {

                                string clientName = nameClient.Text;


                                try
								{
									// Names are compared in lower case. Single throws when no
									// saved client matches, and the catch then adds the name as a
									// new client, so "Acme" and "acme" count as the same client.
									Utils.clients.Single (cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                                }
                                catch
								{
									ClientModules newClient = new ClientModules();
									newClient.Clientname = clientName;
									Utils.clients.Add (newClient);
                                }
                                // The list is saved before the lookup below, so a new client is
                                // stored even though the loader is only started afterwards.
                                Utils.SaveClientModules4Loader(this);

                                // Found again to get its position. ContentLoaderActivity receives
                                // both the name and this index into Utils.clients.
                                ClientModules clientModules = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                                int clientIndex = Utils.clients.IndexOf(clientModules);

                                var activity = new Intent(this, typeof(ContentLoaderActivity));
                                activity.SetFlags(ActivityFlags.ClearTop);
                                activity.PutExtra("nameClient", clientName);
                                activity.PutExtra("ClientIndex", clientIndex);
                                StartActivity(activity);
                                popupWindowPin.Dismiss();
                            }
                            else
                            {
                                // A rejected PIN is cleared so the hint can show the wrong-PIN
                                // message.
                                pin.Text = "";
                                pin.Hint = messageWrongPIN;
                                pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                            }
                        }
                        else
                        {
                            popupWindowPin.Dismiss();
                            Utils.displayError(messageInternet, this);
                        }

                    }

                };
                // Every way of closing the dialog clears the flag, so OnSaveInstanceState stops
                // saving its text.
                popupWindowPin.DismissEvent += delegate (object sender1, EventArgs e1)
               {
                   showPopUpContent = false;
               };
                test.Click += delegate (object sender4, EventArgs e4)
                {
                    popupWindowPin.Dismiss();
                };


                // The flag is set only after Show, so it is only true once the dialog is really on
                // screen.
                popupWindowPin.Show();
                showPopUpContent = true;
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
          
		}

        /// <summary>
        /// Copies the tapped client's name into the given field. The position indexes
        /// Utils.clients, the same list the adapter was built from.
        /// </summary>
        private void OnListItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e, TextView txtNameClient)
        {
           txtNameClient.Text = Utils.clients[e.Position].Clientname;
        }

    }
}

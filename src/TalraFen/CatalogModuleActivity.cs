/*
 * Shows one catalog module as a swipeable pager of category pages, with a row of dots marking the
 * current page, a bottom bar of up to five module buttons and a slide-in overflow menu. Setup runs
 * in OnCreate, and OnNewIntent repeats it when the activity is reordered to the front with a new
 * module. Both read the module from the shared Utils.jsonObject by the "moduleId" extra and choose
 * a content language. Taps on the bottom bar and the menu go through a switch on the menu entry's
 * type string that starts the matching module activity. The PIN dialog's open state and field text
 * survive recreation through OnSaveInstanceState and the saved bundle read back in OnCreate.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Pdf;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views.Animations;
using Newtonsoft.Json.Linq;
using Android.Webkit;
using Java.IO;
using System.Threading;
using Exception = System.Exception;
using Object = Java.Lang.Object;

namespace TalraFen
{
	/// <summary>
	/// There is no window animation here: the entry motion comes from the right_to_left animation
	/// that OnCreate and OnNewIntent start on the content root.
	/// </summary>
	[Activity(Label = "Catalog Module Activity", Theme = "@style/noAnimTheme",  HardwareAccelerated = true)]
	public class CatalogModuleActivity : BaseFragmentActivity, Animation.IAnimationListener
	{
		/// <summary>
		/// Root content container: OnCreate and OnNewIntent animate it in, and OnDestroy walks it
		/// to release drawables and child views.
		/// </summary>
		private LinearLayout catalogModuleContentbg;
		private ViewPager viewPager;
		/// <summary>
		/// A new PopupWindow is created on every menu-button release, so this always refers to the
		/// last one opened; the dismiss paths act on that instance.
		/// </summary>
		private PopupWindow popupWindow;
		/// <summary>
		/// The menu layout is inflated once in OnCreate and reused as the content of every popup
		/// created afterwards.
		/// </summary>
		private View popupView;
		private ListView menuListView;
		private LinearLayout bottomBar;
		/// <summary>
		/// The client_modules entry whose id matches the "moduleId" extra; OnNewIntent sets it
		/// again, and it stays null if no entry matches in OnCreate.
		/// </summary>
		private JToken currentPageModuleJToken;
		private CatalogModulePagerAdapter nmAdapter;
		private TextView txtTitle;
		/// <summary>
		/// Overflow menu entries: the main_menu items after the first five non-home entries,
		/// followed by the fixed invite, home, settings and optional content items.
		/// </summary>
		private List<TopMenuListInfo> itemsTop;
		private ImageView sliderImgMenu;
		/// <summary>
		/// Content view of the popup shown last; OnMenuSliderImgClick animates it out before the
		/// popup is dismissed.
		/// </summary>
		private View view;
		/// <summary>
		/// Holds one dot per category; it is rebuilt from scratch whenever the pager changes page.
		/// </summary>
		private LinearLayout idxSliderImgs;
		/// <summary>
		/// Receives each inflated dot row in turn, so after a build it refers to the last dot.
		/// </summary>
		private View entryLayout;

		/// <summary>
		/// Set only when ShowPinPopUp runs; OnSaveInstanceState reads it only while
		/// showPopUpContent is true, which is after ShowPinPopUp has assigned it.
		/// </summary>
		private EditText pin;
		private EditText nameClient;
		/// <summary>
		/// True from the moment the PIN dialog is shown until its DismissEvent fires; it decides
		/// whether the dialog is restored after recreation.
		/// </summary>
		private bool showPopUpContent;
		/// <summary>
		/// Receives every dot ImageView created by the dot-building loops.
		/// </summary>
		private List<ImageView> listImg = new List<ImageView>();

		/// <summary>
		/// Builds the screen in this order: module lookup and title, pager and dots, bottom bar,
		/// overflow menu, then the optional PIN dialog restore. Any exception is logged, and the
		/// rest of the setup after the failing step is skipped.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			try
			{
				SetContentView(Resource.Layout.CatalogModuleActivityLayout);

				// Loads the shared application data that the module lookup and menus below read
				// through Utils.jsonObject.
				Utils.loadApplicationData();

				// Without the extra the activity looks up module id 1.
				int moduleId = Intent.GetIntExtra("moduleId", 1);
				int categIndex = 0;

				// On a fresh start the page comes from the caller's "categIndex" extra; after
				// recreation it comes from "curentImageItem", which OnSaveInstanceState writes
				// from the pager's current item.
				if (bundle == null)
				{
					categIndex = Intent.GetIntExtra("categIndex", 0);
				}
				else
				{
					categIndex = bundle.GetInt("curentImageItem", 0);
				}

				// Ids are compared as text, so a JSON id 7 matches moduleId 7 through
				// "7".Equals("7"). The loop stops at the first match. With no match the field
				// stays null and the title keeps the "No data" placeholder.
				foreach (JToken moduleJToken in Utils.jsonObject["client_modules"])
				{
					System.Console.WriteLine(moduleJToken["id"]);

					if (moduleJToken["id"].ToString().Equals(moduleId.ToString()))
					{
						currentPageModuleJToken = moduleJToken;

						break;
					}
				}

				catalogModuleContentbg =
					FindViewById<LinearLayout>(Resource.Id.catalogModuleContentbgID);
				idxSliderImgs = FindViewById<LinearLayout>(Resource.Id.idxSliderImgs);

				// The same animation object is assigned and then started, so the content root
				// slides in each time the screen is built.
				Animation animation = AnimationUtils.LoadAnimation(this, Resource.Animation.right_to_left);
				catalogModuleContentbg.Animation = animation;
				catalogModuleContentbg.StartAnimation(animation);

				txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
				var menuBtn = FindViewById<ImageView>(Resource.Id.menuBtn);
				txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);
				// A Touch handler rather than Click is used so the button can be darkened on press
				// and restored on release or cancel.
				menuBtn.Touch += OnTopBarMenuBtnTouch;

				viewPager = FindViewById<ViewPager>(Resource.Id.moduleViewPager);

				bottomBar = FindViewById<LinearLayout>(Resource.Id.bottomMenu);

				// The placeholder stays visible when the module, its fields_content or a usable
				// language is missing.
				txtTitle.SetText("No data",
					TextView.BufferType.Normal);

				if (currentPageModuleJToken != null
				    && currentPageModuleJToken["fields_content"] != null)
				{
					string language = "";
					string availableLanguage =
						Utils.getAvailableLanguage(currentPageModuleJToken["fields_content"]);
					// A language the user picked overrides the first one the module offers when
					// the module has content for it. Content loads only when the module offers
					// some language and the chosen one is non-empty.
					if (Utils.selectedLanguage != "" && currentPageModuleJToken["fields_content"][Utils.selectedLanguage] != null)
					{
						language = Utils.selectedLanguage;
					}
					else
					{
						language = availableLanguage;
					}

					// An empty availableLanguage means the module offers no content language, so
					// the title, pager and dots are all skipped.
					if ((availableLanguage != "") && (language != ""))
					{

						// The chosen language block must contain "title"; if it is missing,
						// ToString throws and the outer catch ends the setup here.
						string title = currentPageModuleJToken["fields_content"][language]["title"].ToString();

						txtTitle.SetText(title,
							TextView.BufferType.Normal);

						JToken categoriesJToken = currentPageModuleJToken["fields_content"][language]["categories"];
						JToken productsJToken = currentPageModuleJToken["fields_content"][language]["products"];

						// The pager is built only when there is at least one category.
						// productsJToken is passed as read and may be null.
						if (categoriesJToken != null && categoriesJToken.HasValues)
						{
							nmAdapter = new CatalogModulePagerAdapter(SupportFragmentManager, this, viewPager,
								categoriesJToken, productsJToken, txtTitle.Text, moduleId);
							viewPager.Adapter = nmAdapter;



							// The first argument asks the ViewPager to draw pages in reverse
							// order, so the depth transform shows the incoming page from behind.
							viewPager.SetPageTransformer(true, new DepthPageTransformer());

							// Only an index inside the category range moves the pager. For
							// example, categIndex 5 with 3 categories leaves the pager on page 0.
							if (categIndex < categoriesJToken.Count())
							{
								viewPager.CurrentItem = categIndex;
							}


						}


					// One dot is added per category even when the pager was not built. With 3
					// categories and categIndex 1 the dots are plain, green, plain; plain dots
					// keep the image from the item layout.
					for (int i = 0; categoriesJToken != null && i < categoriesJToken.Count(); i++)
					{
						LayoutInflater layoutInflater1 =
							(LayoutInflater)GetSystemService(Context.LayoutInflaterService);

						entryLayout =
							layoutInflater1.Inflate(Resource.Layout.CatalogModuleSliderImageListItem,
								idxSliderImgs, false);
						ImageView imageView = entryLayout
							.FindViewById<ImageView>(Resource.Id.imageView3);

						listImg.Add(imageView);

						// Highlights the starting page. Its bound is checked separately, so an
						// out-of-range categIndex gives no green dot at all.
						if (i == categIndex)
						{
							imageView.SetImageResource(Resource.Drawable.ic_dot_green_selected);
						}
						// A single category gets a dot that is hidden, so no indicator shows.
						if (categoriesJToken.Count() == 1)
						{
							imageView.Visibility = ViewStates.Gone;
						}
						idxSliderImgs.AddView(entryLayout);

					}
					// Rebuilds every dot on each page change instead of swapping two images. By
					// the time the event fires, viewPager.CurrentItem holds the new page. The
					// lambda keeps the categoriesJToken of this build.
					viewPager.PageSelected += (sender, e) =>
					{
						idxSliderImgs.RemoveAllViews();
						for (int x = 0; x < categoriesJToken.Count(); x++)
						{
							LayoutInflater linflater =
								(LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);

							entryLayout = linflater.Inflate(Resource.Layout.CatalogModuleSliderImageListItem,
								idxSliderImgs, false);
							ImageView imageView = entryLayout
								.FindViewById<ImageView>(Resource.Id.imageView3);

							listImg.Add(imageView);

							if (x == viewPager.CurrentItem)
							{
								imageView.SetImageResource(Resource.Drawable.ic_dot_green_selected);
							}
							if (categoriesJToken.Count() == 1)
							{
								imageView.Visibility = ViewStates.Gone;
							}
							idxSliderImgs.AddView(entryLayout);
						}
					};

					}
				}



				// Counts the non-home entries seen so far. Only entries numbered 1 to 5 get a
				// bottom-bar button.
				int item = 0;
				itemsTop = new List<TopMenuListInfo>();
				// Collects every non-home entry in menu order; the first five of these are removed
				// below because the bottom bar covers them.
				if (Utils.jsonObject["main_menu"] != null)
				{
					foreach (JToken menuJToken in Utils.jsonObject["main_menu"])
					{
						var tempItem = new TopMenuListInfo();
						tempItem.Name = menuJToken["name"].ToString();
						tempItem.Type = menuJToken["type"].ToString();
						tempItem.Id = menuJToken["id"].ToString();
						if (!tempItem.Type.Equals("home-page"))
						{
							itemsTop.Add(tempItem);
						}
					}
				}
				// Builds one weighted button per eligible main_menu entry. A home-page entry
				// decrements the counter back, so it never uses a slot. An unknown type still uses
				// one of the five slots but adds no button. For [home, page, news, contact,
				// events, photos, simple-catalog] the counter reaches 6 at simple-catalog, so that
				// entry gets no button.
				foreach (JToken menuJToken1 in Utils.jsonObject["main_menu"])
				{
					System.Console.WriteLine(menuJToken1["id"]);
					System.Console.WriteLine(menuJToken1["type"]);
					System.Console.WriteLine(menuJToken1["name"]);

					var bottomBarLayout = new LinearLayout(this);
					bottomBarLayout.Orientation = Orientation.Vertical;

                    // Weight 1 on every button gives the bar's width in equal shares to however
                    // many buttons are added.
                    var bottomBarLayoutParams =
                        new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                            LinearLayout.LayoutParams.MatchParent, 1);

					bottomBarLayout.LayoutParameters = bottomBarLayoutParams;

					var image = new ImageView(this);
					var text = new TextView(this);

					var imageLayoutParams =
                    new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                        LinearLayout.LayoutParams.MatchParent, 1);
        
					var textLayoutParams =
                    new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                        LinearLayout.LayoutParams.MatchParent, 2);

					image.SetAdjustViewBounds(true);
					// Pushes the icon 5 dp down from the top edge; the helper converts dp to
					// pixels for this device.
					imageLayoutParams.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
					image.LayoutParameters = imageLayoutParams;
					text.LayoutParameters = textLayoutParams;
					// The size is given in pixels converted from 12 dp, so the label keeps the
					// same physical size across screen densities.
					text.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
					text.SetTypeface(
						TypeFaces.getTypeface(this, Consts.appMainFont),
						TypefaceStyle.Normal);
					text.Gravity = GravityFlags.CenterHorizontal;

					item++;

					// The selector background reacts to the Selected flag set below on the current
					// module's button.
					bottomBarLayout.SetBackgroundResource(Resource.Drawable.selector_bottom_bar);

					if (menuJToken1["type"].ToString().Equals("home-page"))
					{
						item--;
					}



					else if (menuJToken1["type"].ToString().Equals("page") && (item <= 5))
					{ //Text
						// Compares ids as text, the same way as the module lookup in OnCreate.
						if (menuJToken1["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;

							image.SetImageResource(Resource.Drawable.menu_page_selected);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							// The type and id are copied into locals declared inside the loop, so
							// each click delegate keeps the values of its own entry.
							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							// Clicks hand the entry's type and id strings to OnBottomBarTouch,
							// which parses the id and starts the matching activity.
							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_page);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
					else if (menuJToken1["type"].ToString().Equals("contact") && (item <= 5))
					{ //Mail
						if (menuJToken1["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;
							image.SetImageResource(Resource.Drawable.menu_mail_selected);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_mail);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
					else if (menuJToken1["type"].ToString().Equals("news") && (item <= 5))
					{ //News
						if (menuJToken1["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;
							image.SetImageResource(Resource.Drawable.menu_news_selected);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_news);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
					else if (menuJToken1["type"].ToString().Equals("events") && (item <= 5))
					{ //Event
						if (menuJToken1["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;
							image.SetImageResource(Resource.Drawable.menu_event_selected);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_event);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
					else if (menuJToken1["type"].ToString().Equals("simple-catalog") && (item <= 5))
					{ //Simple Catalog
						if (menuJToken1["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;
							image.SetImageResource(Resource.Drawable.menu_catalog_selected);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_catalog);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
					else if (menuJToken1["type"].ToString().Equals("photos") && (item <= 5))
					{ //Photo
						if (menuJToken1["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;
							image.SetImageResource(Resource.Drawable.menu_photo_selected);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_photo);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
					else if (menuJToken1["type"].ToString().Equals("order-catalog") && (item <= 5))
					{ //Catalog Order
						if (menuJToken1["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;
							image.SetImageResource(Resource.Drawable.menu_order_catalog_selected);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_order_catalog);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
					else if (menuJToken1["type"].ToString().Equals("request-report") && (item <= 5))
					{ //Request
						if (menuJToken1["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;
							image.SetImageResource(Resource.Drawable.menu_request_report_selected);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_request_report);

							text.Text = menuJToken1["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken1["type"].ToString();
							var menuid = menuJToken1["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
                    }
                }

                    // The first five non-home entries already appear on the bottom bar, so only
                    // the entries after them stay in the overflow menu. With seven non-home
                    // entries, two remain; with five or fewer, none remain.
                    if (itemsTop.Count >= 5)
                    {
                        itemsTop.RemoveRange(0, 5);
                    }
                    else
                    {
                        itemsTop.Clear();
                    }

                    // Fixed entries follow in this order: invite, the home-page entry when Utils
                    // provides one, settings, and content for sales agents. OnMenuListViewClick
                    // handles invite, settings and content by type.
                    var tempItem1 = new TopMenuListInfo();
                    tempItem1.Type = "invite";
                    itemsTop.Add(tempItem1);

                    var tempItem2 = Utils.getHomePageModuleMenuEntry();
                    if (tempItem2 != null)
                    {
                        itemsTop.Add(tempItem2);
                    }

                    var tempItem3 = new TopMenuListInfo();
                    tempItem3.Type = "settings";
                    itemsTop.Add(tempItem3);

                    // The "content" entry is added only when the user info has a salesAgent value
                    // whose text is "true" in any letter case.
                    if (Utils.userInfoJsonObject != null
                        && Utils.userInfoJsonObject["salesAgent"] != null
                        && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower()
                            .Equals("true"))
                    {
                        var tempItem4 = new TopMenuListInfo();
                        tempItem4.Type = "content";
                        itemsTop.Add(tempItem4);
                    }

                    var layoutInflater =
                        (LayoutInflater) GetSystemService(Context.LayoutInflaterService);
                    // Inflated with no parent so the same view can later be placed into each new
                    // PopupWindow.
                    popupView = layoutInflater.Inflate(Resource.Layout.MainMenuLayout, null);
                    menuListView = popupView.FindViewById<ListView>(Resource.Id.menuListView);
                    sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.sliderImgMenu);
                    sliderImgMenu.Click += OnMenuSliderImgClick;
                    menuListView.Adapter = new TopMenuListAdapter(this, itemsTop);
                    menuListView.ItemClick += OnMenuListViewClick;

                    // Reopens the PIN dialog after recreation when it was open at save time. The
                    // work is posted to the UI thread from a new thread, so it runs after OnCreate
                    // has returned.
                    if (bundle != null && bundle.GetBoolean("showPopUpContentSave"))
                    {
                        new Thread(delegate()
                        {
                            RunOnUiThread(() =>
                            {
                                // ShowPinPopUp assigns the pin and nameClient fields, so it must
                                // run before the saved text is written into them.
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
                        }).Start();
                    }

                }
                catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Saves the PIN dialog state, the text of its fields and the current pager page for
		/// OnCreate to read back.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState)
		{
			try
			{
				// The field text is saved only while the dialog is open, because pin and
				// nameClient are assigned only when the dialog is built.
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

				// Writes the same key again; the value stored is always the current
				// showPopUpContent.
				outState.PutBoolean("showPopUpContentSave", showPopUpContent);
				// Read back in OnCreate as categIndex, so the pager returns to the same category
				// page.
				outState.PutInt("curentImageItem", viewPager.CurrentItem);
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}

		}

		/// <summary>
		/// Darkens the button while it is pressed. On release it opens the overflow menu as a popup
		/// anchored to the top-right of the window.
		/// </summary>
		private void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
		{
			try
			{
				var imageView = (ImageView) sender;
				if (e.Event.Action == MotionEventActions.Down)
				{
					// Multiplying by grey 100,100,100 scales each color channel to about 39
					// percent, which gives the pressed look.
					imageView.SetColorFilter(Color.Rgb(100, 100, 100), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					imageView.ClearColorFilter();
				}

				if (e.Event.Action == MotionEventActions.Up)
				{
					imageView.ClearColorFilter();

					// A new popup is built on each release. It takes the width of the menu_width
					// dimension and the full height, and uses the shared popupView as its content.
					popupWindow = new PopupWindow(this);
					popupWindow.Touchable = true;
					popupWindow.Focusable = true;
					popupWindow.OutsideTouchable = true;
					float width = Resources.GetDimension(Resource.Dimension.menu_width);
					popupWindow.Width = (int) width;
					popupWindow.Height = LinearLayout.LayoutParams.MatchParent;
					popupWindow.OutsideTouchable = false;
					popupWindow.ContentView = popupView;
					popupWindow.SetBackgroundDrawable(new BitmapDrawable());

					// A view can have only one parent, so the shared menu view is detached from
					// the previous popup's container before it is shown again.
					if (popupView.Parent != null)
					{
						((ViewGroup)popupView.Parent).RemoveView(popupView);
					}

					// Kept so the slide-out in OnMenuSliderImgClick can animate the content that
					// is currently shown.
					view = popupWindow.ContentView;

					popupWindow.ShowAtLocation(sender as View, GravityFlags.Top | GravityFlags.Right, 0, 0);
					var animate = new TranslateAnimation(400, 0, 0, 0);
					animate.Duration = 500;
					animate.SetAnimationListener(this);
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Closes the menu and then acts on the tapped entry. Settings, content and invite are
		/// matched by type in lower case. Any other type is treated as a module and dispatched by
		/// its exact type string with its id as "moduleId".
		/// </summary>
		private void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				popupWindow.Dismiss();

				if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
				{
					var intent = new Intent(this, typeof(LanguageSetupActivity));
					intent.SetFlags(ActivityFlags.ReorderToFront);
					StartActivity(intent);
				}
				else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
				{
					// Api.CheckModules4Loader decides whether the PIN dialog may open. If it
					// refuses, the message it returns through the out parameter is shown as an
					// error.
					string message = string.Empty;

					if (Api.CheckModules4Loader(this, out message))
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
                        // The progress text is Italian or English. Any other selected language
                        // shows an empty message.
                        string Wait = "";
                        if (Utils.selectedLanguage == "it")
                        {
                            Wait = "Attendere";
                        }
                        else if (Utils.selectedLanguage == "en")
                        {
                            Wait = "Wait";
                        }
                        var progressDialog = ProgressDialog.Show(this, "", Wait, false);

                        // The invite alert runs on a pool thread after a one-second pause, and the
                        // progress dialog is closed afterwards on the UI thread.
                        ThreadPool.QueueUserWorkItem(o =>
                            {
                                System.Threading.Thread.Sleep(1000);

                                new InviteFriend().InviteFriendAlert(this);

                                RunOnUiThread(() =>
                                {
                                    progressDialog.Dismiss();
                                });
                            });
				}
				else
				{ //menu item with module
					// The entry is read back from the adapter, which holds the same itemsTop list
					// as the field.
					int item = 1;
					ListView lValue = (ListView) sender;
					var itemAdapter = (TopMenuListAdapter) lValue.Adapter;
					TopMenuListInfo info = itemAdapter[e.Position];

					string menuType = info.Type;

					// A non-numeric or missing id makes TryParse store 0, so the started activity
					// receives "moduleId" 0.
					int.TryParse(info.Id, out item);

					// Types that no case matches do nothing. Every started activity uses
					// ReorderToFront, so an instance that is already running is brought forward
					// instead of a new one being created.
					switch (menuType)
					{
						case "contact":
							var contactModule = new Intent(this, typeof(ContactModuleActivity));
							contactModule.SetFlags(ActivityFlags.ReorderToFront);
							contactModule.PutExtra("moduleId", item);
							StartActivity(contactModule);
							break;
						case "page":
							var pageModule = new Intent(this, typeof(PageModuleActivity));
							pageModule.SetFlags(ActivityFlags.ReorderToFront);
							pageModule.PutExtra("moduleId", item);
							StartActivity(pageModule);
							break;
						case "simple-catalog":
							var simpleCatalogModule = new Intent(this, typeof(CatalogCategoryListActivity));
							simpleCatalogModule.SetFlags(ActivityFlags.ReorderToFront);
							simpleCatalogModule.PutExtra("moduleId", item);
							StartActivity(simpleCatalogModule);
							break;
						case "order-catalog":
                                // Utils.getNumberofOrders picks the screen: when it returns true
                                // the basket history opens, otherwise the order catalog does.
                                Intent orderCatalogModule;
                                if (Utils.getNumberofOrders())
                                {
                                    orderCatalogModule = new Intent(this, typeof(MyBasketHistoryActivity));
                                }
                                else
                                {
                                    orderCatalogModule = new Intent(this, typeof(OrderCatalogModuleActivity));
                                }
                            orderCatalogModule.SetFlags(ActivityFlags.ReorderToFront);
                            orderCatalogModule.PutExtra("moduleId", item);
                            StartActivity(orderCatalogModule);
                            break;
						case "news":
							var newsModule = new Intent(this, typeof(NewsModuleActivity));
							newsModule.SetFlags(ActivityFlags.ReorderToFront);
							newsModule.PutExtra("moduleId", item);
							StartActivity(newsModule);
							break;
						case "events":
							var eventsModule = new Intent(this, typeof(EventsModuleActivity));
							eventsModule.SetFlags(ActivityFlags.ReorderToFront);
							eventsModule.PutExtra("moduleId", item);
							StartActivity(eventsModule);
							break;
						case "photos":
							var photoGaleryModule = new Intent(this, typeof(PhotoGaleryModuleActivity));
							photoGaleryModule.SetFlags(ActivityFlags.ReorderToFront);
							photoGaleryModule.PutExtra("moduleId", item);
							StartActivity(photoGaleryModule);
							break;
						case "request-report":
							// The request module opens only when Utils.downloadRR is set;
							// otherwise a localized "try again later" toast is shown.
							if (Utils.downloadRR)
							{
								var requestReportModule = new Intent(this, typeof(RequestModuleActivity));
								requestReportModule.SetFlags(ActivityFlags.ReorderToFront);
								requestReportModule.PutExtra("moduleId", item);
								StartActivity(requestReportModule);
							}
							else
							{
								if (Utils.selectedLanguage == "it")
								{
									Toast.MakeText(this,
										"Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show();
								}
								else
								{
									Toast.MakeText(this,
										"Please try again later!", ToastLength.Long).Show();
								}
							}
							break;
						case "home-page":
							var homePageModule = new Intent(this, typeof(HomePageModuelActivity));
							homePageModule.SetFlags(ActivityFlags.ReorderToFront);
							homePageModule.PutExtra("moduleId", item);
							StartActivity(homePageModule);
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
		/// Dispatch for bottom-bar buttons. It covers the same module types as the menu except
		/// home-page, which never gets a bottom-bar button.
		/// </summary>
		private void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
		{
			try
			{
				// Convert.ToInt32 throws on a non-numeric id. The exception is logged by the catch
				// and no activity starts.
				int item = Convert.ToInt32(id);
				switch (type)
				{
					case "contact":
						var contactModule = new Intent(this, typeof(ContactModuleActivity));
						contactModule.SetFlags(ActivityFlags.ReorderToFront);
						contactModule.PutExtra("moduleId", item);
						StartActivity(contactModule);
						break;
					case "page":
						var pageModule = new Intent(this, typeof(PageModuleActivity));
						pageModule.SetFlags(ActivityFlags.ReorderToFront);
						pageModule.PutExtra("moduleId", item);
						StartActivity(pageModule);
						break;
					case "news":
						var newsModule = new Intent(this, typeof(NewsModuleActivity));
						newsModule.SetFlags(ActivityFlags.ReorderToFront);
						newsModule.PutExtra("moduleId", item);
						StartActivity(newsModule);
						break;
					case "simple-catalog":
						var simpleCatalogModule = new Intent(this, typeof(CatalogCategoryListActivity));
						simpleCatalogModule.SetFlags(ActivityFlags.ReorderToFront);
						simpleCatalogModule.PutExtra("moduleId", item);
						StartActivity(simpleCatalogModule);
						break;
					case "events":
						var eventsModule = new Intent(this, typeof(EventsModuleActivity));
						eventsModule.SetFlags(ActivityFlags.ReorderToFront);
						eventsModule.PutExtra("moduleId", item);
						StartActivity(eventsModule);
						break;
					case "photos":
						var photoGaleryModule = new Intent(this, typeof(PhotoGaleryModuleActivity));
						photoGaleryModule.SetFlags(ActivityFlags.ReorderToFront);
						photoGaleryModule.PutExtra("moduleId", item);
						StartActivity(photoGaleryModule);
						break;
					case "request-report":
						if (Utils.downloadRR)
						{
							var requestReportModule = new Intent(this, typeof(RequestModuleActivity));
							requestReportModule.SetFlags(ActivityFlags.ReorderToFront);
							requestReportModule.PutExtra("moduleId", item);
							StartActivity(requestReportModule);
						}
						else
						{
							if (Utils.selectedLanguage == "it")
							{
								Toast.MakeText(this,
									"Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show();
							}
							else
							{
								Toast.MakeText(this,
									"Please try again later!", ToastLength.Long).Show();
							}
						}
						break;
					case "order-catalog":
                        Intent orderCatalogModule;
                        if (Utils.getNumberofOrders())
                        {
                            orderCatalogModule = new Intent(this, typeof(MyBasketHistoryActivity));
                        }
                        else
                        {
                            orderCatalogModule = new Intent(this, typeof(OrderCatalogModuleActivity));
                        }
                        orderCatalogModule.SetFlags(ActivityFlags.ReorderToFront);
                        orderCatalogModule.PutExtra("moduleId", item);
                        StartActivity(orderCatalogModule);
                        break;
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Runs when a ReorderToFront start reaches this existing instance. It repeats the module
		/// lookup, title, pager, dots and bottom-bar build for the new intent's module. The
		/// overflow menu built in OnCreate is kept as it is.
		/// </summary>
		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);

			try
			{
				// Replacing Intent makes later reads, such as the notification check in OnResume,
				// see the new extras.
				Intent = intent;
				Animation animation = AnimationUtils.LoadAnimation(this, Resource.Animation.right_to_left);
				catalogModuleContentbg.Animation = animation;
				catalogModuleContentbg.StartAnimation(animation);

				Utils.loadApplicationData();

				// Detaches the old adapter first so the pager does not keep showing the previous
				// module's pages when the new module has no categories.
				viewPager.Adapter = null;


				int moduleId = intent.GetIntExtra("moduleId", 1);
				// Unlike OnCreate, there is no saved bundle here, so the page always comes from
				// the intent.
				int categIndex = intent.GetIntExtra("categIndex", 0);

				// If no entry matches, currentPageModuleJToken keeps the module found by the
				// previous lookup.
				foreach (JToken moduleJToken in Utils.jsonObject["client_modules"])
				{
					System.Console.WriteLine(moduleJToken["id"]);

					if (moduleJToken["id"].ToString().Equals(moduleId.ToString()))
					{
						currentPageModuleJToken = moduleJToken;

						break;
					}
				}

				txtTitle.SetText("No data",
					TextView.BufferType.Normal);

				if (currentPageModuleJToken != null
					&& currentPageModuleJToken["fields_content"] != null)
				{
					string language = "";
					string availableLanguage =
						Utils.getAvailableLanguage(currentPageModuleJToken["fields_content"]);
					// Applies the same language choice as OnCreate: the user's language when the
					// module has content for it, otherwise the module's first available language.
					if (Utils.selectedLanguage != "" && currentPageModuleJToken["fields_content"][Utils.selectedLanguage] != null)
					{
						language = Utils.selectedLanguage;
					}
					else
					{
						language = availableLanguage;
					}

					if ((availableLanguage != "") && (language != ""))
					{


						string title = currentPageModuleJToken["fields_content"][language]["title"].ToString();

						txtTitle.SetText(title,
							TextView.BufferType.Normal);

						JToken categoriesJToken = currentPageModuleJToken["fields_content"][language]["categories"];
						JToken productsJToken = currentPageModuleJToken["fields_content"][language]["products"];

						if (categoriesJToken != null && categoriesJToken.HasValues)
						{
							nmAdapter = new CatalogModulePagerAdapter(SupportFragmentManager, this, viewPager,
								categoriesJToken, productsJToken, txtTitle.Text, moduleId);
							// The page transformer set in OnCreate stays on the ViewPager, which
							// is the same instance, so it is not set again here.
							viewPager.Adapter = nmAdapter;

							if (categIndex < categoriesJToken.Count())
							{
								viewPager.CurrentItem = categIndex;
							}
						}

						// Clears the previous module's dots before adding one dot per category of
						// the new module.
						idxSliderImgs.RemoveAllViews();
						for (int i = 0; categoriesJToken != null && i < categoriesJToken.Count(); i++)
						{
							LayoutInflater layoutInflater =
								(LayoutInflater)GetSystemService(Context.LayoutInflaterService);

							entryLayout =
								layoutInflater.Inflate(Resource.Layout.CatalogModuleSliderImageListItem,
									idxSliderImgs, false);
							ImageView imageView = entryLayout
								.FindViewById<ImageView>(Resource.Id.imageView3);

							listImg.Add(imageView);

							if (i == categIndex)
							{
								imageView.SetImageResource(Resource.Drawable.ic_dot_green_selected);
							}
							if (categoriesJToken.Count() == 1)
							{
								imageView.Visibility = ViewStates.Gone;
							}
							idxSliderImgs.AddView(entryLayout);

						}
						// Rebuilds the dots on each page change, using the categoriesJToken of
						// this call.
						viewPager.PageSelected += (sender, e) =>
						{
							idxSliderImgs.RemoveAllViews();
							for (int x = 0; x < categoriesJToken.Count(); x++)
							{
								LayoutInflater linflater =
									(LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);

								entryLayout = linflater.Inflate(Resource.Layout.CatalogModuleSliderImageListItem,
									idxSliderImgs, false);
								ImageView imageView = entryLayout
									.FindViewById<ImageView>(Resource.Id.imageView3);

								listImg.Add(imageView);

								if (x == viewPager.CurrentItem)
								{
									imageView.SetImageResource(Resource.Drawable.ic_dot_green_selected);
								}
								if (categoriesJToken.Count() == 1)
								{
									imageView.Visibility = ViewStates.Gone;
								}
								idxSliderImgs.AddView(entryLayout);
							}
						};
					}

				}

				// Removes the previous buttons so the bar is rebuilt with the new module
				// highlighted.
				if (bottomBar != null)
				{
					bottomBar.RemoveAllViews();
				}

				// Uses the same counting as OnCreate: home-page entries do not use a slot, and
				// only non-home entries numbered 1 to 5 get a button.
				int item = 0;
				foreach (JToken menuJToken in Utils.jsonObject["main_menu"])
				{
					System.Console.WriteLine(menuJToken["id"]);
					System.Console.WriteLine(menuJToken["type"]);
					System.Console.WriteLine(menuJToken["name"]);

					LinearLayout bottomBarLayout = new LinearLayout(this);

					bottomBarLayout.Orientation = Orientation.Vertical;

                    var bottomBarLayoutParams =
                            new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                                LinearLayout.LayoutParams.MatchParent, 1);

                    bottomBarLayout.LayoutParameters = bottomBarLayoutParams;

                    ImageView image = new ImageView(this);
					TextView text = new TextView(this);

					var imageLayoutParams =
                        new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                            LinearLayout.LayoutParams.MatchParent, 1);

                    var textLayoutParams =
                        new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                            LinearLayout.LayoutParams.MatchParent, 2);

                    image.SetAdjustViewBounds(true);
					imageLayoutParams.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
					image.LayoutParameters = imageLayoutParams;
					text.LayoutParameters = textLayoutParams;
					text.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
					text.SetTypeface(
						TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
					text.Gravity = GravityFlags.CenterHorizontal;

					item++;

					bottomBarLayout.SetBackgroundResource(Resource.Drawable.selector_bottom_bar);

					if (menuJToken["type"].ToString().Equals("home-page"))
					{
						item--;
					}
					else if (menuJToken["type"].ToString().Equals("page") && (item <= 5))
					{ //Text
						if (menuJToken["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;

							image.SetImageResource(Resource.Drawable.menu_page_selected);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_page);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
					else if (menuJToken["type"].ToString().Equals("contact") && (item <= 5))
					{ //Mail
						if (menuJToken["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;
							image.SetImageResource(Resource.Drawable.menu_mail_selected);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_mail);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
					else if (menuJToken["type"].ToString().Equals("news") && (item <= 5))
					{ //News
						if (menuJToken["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;
							image.SetImageResource(Resource.Drawable.menu_news_selected);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_news);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
					else if (menuJToken["type"].ToString().Equals("events") && (item <= 5))
					{ //Event
						if (menuJToken["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;
							image.SetImageResource(Resource.Drawable.menu_event_selected);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_event);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
					else if (menuJToken["type"].ToString().Equals("simple-catalog") && (item <= 5))
					{ //Simple Catalog
						if (menuJToken["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;
							image.SetImageResource(Resource.Drawable.menu_catalog_selected);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_catalog);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
					else if (menuJToken["type"].ToString().Equals("photos") && (item <= 5))
					{ //Photo
						if (menuJToken["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;
							image.SetImageResource(Resource.Drawable.menu_photo_selected);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_photo);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
					else if (menuJToken["type"].ToString().Equals("order-catalog") && (item <= 5))
					{ //Catalog Order
						if (menuJToken["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;
							image.SetImageResource(Resource.Drawable.menu_order_catalog_selected);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_order_catalog);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
					else if (menuJToken["type"].ToString().Equals("request-report") && (item <= 5))
					{ //Request
						if (menuJToken["id"].ToString().Equals(moduleId.ToString()))
						{
							bottomBarLayout.Selected = true;
							image.SetImageResource(Resource.Drawable.menu_request_report_selected);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text_selected));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
						else
						{
							image.SetImageResource(Resource.Drawable.menu_request_report);

							text.Text = menuJToken["name"].ToString();
							text.SetTextColor(Resources.GetColor(Resource.Color.home_page_module_menu_text));

							bottomBarLayout.AddView(image);
							bottomBarLayout.AddView(text);

							var menuType = menuJToken["type"].ToString();
							var menuid = menuJToken["id"].ToString();

							bottomBarLayout.Click += delegate
							{
								OnBottomBarTouch(bottomBarLayout, null, menuType, menuid);
							};
							bottomBar.AddView(bottomBarLayout);
						}
					}
				}
				// Requests a collection after the rebuild, since the old pager, dots and buttons
				// are no longer referenced.
				System.GC.Collect();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Marks a notification as read when the current intent came from one.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();

			try
			{
				// Checked on every resume while the current intent carries the flag, not only the
				// first time, so the read call is repeated each time.
				if (Intent.GetBooleanExtra("fromNotification", false))
				{
					Api.postReadNotification(Intent.GetStringExtra("notificationId"));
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
		}

		protected override void OnStop()
		{
			base.OnStop();
			System.GC.Collect();
		}

		/// <summary>
		/// Releases the view tree under the content root after the base teardown.
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();

			try
			{
				if (catalogModuleContentbg != null)
				{
					unbindDrawables(catalogModuleContentbg);
				}
				System.GC.Collect();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Walks a view tree depth-first. It clears each background drawable's callback, disposes
		/// each child's managed wrapper after its own subtree is handled, and then empties each
		/// group.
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
					// Each child is recursed into before it is disposed, so grandchildren are
					// handled while their parent wrapper is still usable.
					for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++)
					{
						unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
						((ViewGroup)rootView).GetChildAt(i).Dispose();
					}
					// Adapter-backed groups such as ListView throw UnsupportedOperationException
					// from RemoveAllViews, so that single case is ignored.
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
		/// Slides the menu content 400 pixels to the right over 500 ms. Two paths close the popup:
		/// the animation's end event, and a thread that dismisses it after the same 500 ms.
		/// </summary>
		private void OnMenuSliderImgClick(object sender, EventArgs e)
		{
			Thread splashThread = new Thread(TimeoutBeforeFinish);
			var animate = new TranslateAnimation(0, 400, 0, 0);
			animate.Duration = 500;
			view.StartAnimation(animate);
			// The handler is attached after StartAnimation but before the first frame is drawn, so
			// the end event still reaches it.
			animate.AnimationEnd += OnAniamtionEnd;
			splashThread.Start();
		}

		private void OnAniamtionEnd(object sender, Animation.AnimationEndEventArgs e)
		{
			popupWindow.Dismiss();
		}

		/// <summary>
		/// Builds the PIN and client-name dialog together with the list of known clients stored by
		/// Utils. It then shows the dialog and sets showPopUpContent so OnSaveInstanceState can
		/// restore it.
		/// </summary>
		private void ShowPinPopUp()
		{
			try
			{
				LayoutInflater layoutInflaterOpenMenu =
					(LayoutInflater)GetSystemService(Context.LayoutInflaterService);

				View popupViewPin = layoutInflaterOpenMenu.Inflate(Resource.Layout.contentDialog, null);

				TextView txtPin = popupViewPin.FindViewById<TextView>(Resource.Id.txtPin);

				TextView txtClientName = popupViewPin.FindViewById<TextView>(Resource.Id.txtClientName);
				TextView txtClients = popupViewPin.FindViewById<TextView>(Resource.Id.txtClients);
				// Stores the fields in members so OnSaveInstanceState and the restore path in
				// OnCreate can read and fill them.
				pin = popupViewPin.FindViewById<EditText>(Resource.Id.editPin);
				nameClient = popupViewPin.FindViewById<EditText>(Resource.Id.editNameClient);
				Button btnOk = popupViewPin.FindViewById<Button>(Resource.Id.btnOk);
				Button btnCancel = popupViewPin.FindViewById<Button>(Resource.Id.btnCancel);
				ListView listClients = popupViewPin.FindViewById<ListView>(Resource.Id.list);


				pin.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
				nameClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
				btnOk.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
				btnCancel.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
				txtPin.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
				txtClients.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
				txtClientName.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);

				// Labels and messages are set for Italian and English only. With any other
				// language the labels keep the layout text, and the messages and cancel caption
				// are empty.
				var btnCancelText = "";
				var messagedelete = "";
				var messagePIN = "";
				var messageClient = "";
				var messageWrongPIN = "";
				var messageInternet = "";
				if (Utils.selectedLanguage == "it")
				{
					txtPin.Text = "Si prega di inserire il PIN:";
					txtClientName.Text = "Nome del cliente:";
					txtClients.Text = "Elenco clienti:";
					btnCancelText = "Esci";
					messagedelete = "Vuoi eliminare il record?";
					messagePIN = "Inserire PIN!";
					messageClient = "Inserire il nome del cliente!";
					messageWrongPIN = "PIN sbagliato";
					messageInternet = "Nessuna connessione Internet!";
				}
				else if (Utils.selectedLanguage == "en")
				{
					txtPin.Text = "Please insert Pin number:";
					txtClientName.Text = "Client name:";
					txtClients.Text = "List of Clients:";
					btnCancelText = "Cancel";
					messagedelete = "Do you want to delete the record?";
					messagePIN = "Insert PIN!";
					messageClient = "Insert client name!";
					messageWrongPIN = "Wrong PIN";
					messageInternet = "No Internet Connection!";
				}
				btnCancel.Text = btnCancelText;

				Android.App.AlertDialog popupWindowPin = new Android.App.AlertDialog.Builder(this).Create();
				// The transparent window background leaves only the inflated layout visible, and
				// the zero spacing in SetView removes the dialog's padding.
				popupWindowPin.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

				// Tapping outside does not close the dialog; it closes only through the cancel
				// button or a successful or failed submit.
				popupWindowPin.SetCanceledOnTouchOutside(false);

				popupWindowPin.SetView(popupViewPin, 0, 0, 0, 0);

				// A null result from the loader is replaced with an empty list, so the list
				// adapter and the later Single and Add calls always have a list.
				Utils.clients = Utils.LoadClientModules4Loader();

				if (Utils.clients == null)
				{
					Utils.clients = new List<ClientModules>();
				}

				var adapterList = new PopupListAdapter(this, Utils.clients);

				listClients.Adapter = adapterList;

				// Tapping a client copies its name into the name field; positions match because
				// the adapter is built from Utils.clients.
				listClients.ItemClick += (sender, e) =>
				{
					OnListItemClick(sender, e, nameClient);
				};

				// A long press asks for confirmation. OK removes the client at that position,
				// saves the list and rebinds a new adapter so the list shows the change.
				listClients.ItemLongClick += (sender, e) =>
				{
					listClients.InvalidateViews();
					Android.App.AlertDialog alertDialog = new Android.App.AlertDialog.Builder(this).Create();
					alertDialog.SetMessage(messagedelete);
					alertDialog.SetButton("OK", (sender1, e1) =>
					{
						Utils.clients.RemoveAt(e.Position);
						Utils.SaveClientModules4Loader(this);

						adapterList = new PopupListAdapter(this, Utils.clients);
						listClients.Adapter = adapterList;
					});

					alertDialog.SetButton2(btnCancelText, (sender1, e1) =>
					{
						alertDialog.Dismiss();
					});
					alertDialog.Show();
				};

				// Checks the fields in order. An empty PIN only sets a red hint and does not stop
				// the check. An empty name sets a hint and returns. A missing connection closes
				// the dialog and shows an error. Otherwise the PIN is verified.
				btnOk.Click += (sender3, e3) =>
				{

					if (pin.Text == "")
					{
						pin.Hint = messagePIN;
						// The color string is ARGB with full alpha, giving an opaque red hint.
						pin.SetHintTextColor(Color.ParseColor("#fffe0000"));
					}

					if (nameClient.Text == "")
					{
						nameClient.Hint = messageClient;
						nameClient.SetHintTextColor(Color.ParseColor("#fffe0000"));
						return;
					}

					if (!Utils.testForInternet())
					{
						popupWindowPin.Dismiss();
						Utils.displayError(messageInternet, this);
					}
					else
					{
						// Utils.checkPin runs first, and the PIN must also be exactly four
						// characters. Both must pass before the client is stored and the loader
						// starts.
						if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4)
						{
							string clientName = nameClient.Text;

							try
							{
								// Names are matched case-insensitively. Single throws unless
								// exactly one client matches, and the catch then appends a new
								// client with this name.
								Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
							}
							catch
							{
								var newClient = new ClientModules() {Clientname = clientName};
								Utils.clients.Add(newClient);
							}

							Utils.SaveClientModules4Loader(this);

							// Looks the client up again after saving, so the index sent to the
							// loader is its position in the saved list.
							ClientModules selectedClient = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
							int selectedClientIndex = Utils.clients.IndexOf(selectedClient);

							// Starts the content loader with the client's name and list index,
							// then closes the dialog.
							var contentLoader = new Intent(this, typeof(ContentLoaderActivity));
							contentLoader.SetFlags(ActivityFlags.ReorderToFront);

							contentLoader.PutExtra("nameClient", clientName);
							contentLoader.PutExtra("ClientIndex", selectedClientIndex);
							StartActivity(contentLoader);

							popupWindowPin.Dismiss();
						}
						else
						{
							// A failed check clears the field so the red "wrong PIN" hint shows in
							// its place.
							pin.Text = "";
							pin.Hint = messageWrongPIN;
							pin.SetHintTextColor(Color.ParseColor("#fffe0000"));
						}
					}
				};

				// Every way the dialog closes resets the flag, so a later save stores false.
				popupWindowPin.DismissEvent += delegate
				{
					showPopUpContent = false;
				};

				btnCancel.Click += (sender4, e4) =>
				{
					popupWindowPin.Dismiss();
				};

				popupWindowPin.Show();
				// The flag is set after Show, so a dialog that fails to build inside this try
				// never marks itself as open.
				showPopUpContent = true;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Copies the tapped client's name from Utils.clients into the supplied field; the position
		/// indexes the same list the adapter shows.
		/// </summary>
		private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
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

		/// <summary>
		/// Starts the animation that reported its start to this listener on the current popup
		/// content view.
		/// </summary>
		void Animation.IAnimationListener.OnAnimationStart(Animation animation)
		{
			view.StartAnimation(animation);
		}

		#endregion

		/// <summary>
		/// Runs on the thread started by OnMenuSliderImgClick. It waits the 500 ms that the
		/// slide-out lasts, then dismisses the popup on the UI thread because the window may only
		/// be changed there.
		/// </summary>
		private void TimeoutBeforeFinish()
		{
			try
			{
				Thread.Sleep(500);
				RunOnUiThread(() =>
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

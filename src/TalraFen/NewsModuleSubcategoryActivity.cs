/*
 * Shows a swipeable pager of news items that the launching Intent passes in as a JSON array
 * string. Beneath it sits a row of dot indicators marking the current page, then a bottom tab bar
 * built from the shared main menu JSON, and there is also a slide-in side menu. OnCreate and
 * OnNewIntent both read the Intent extras, find the module in Utils.jsonObject, and rebuild the
 * request categories before building the pager adapter, which receives them. Bottom tabs and side
 * menu entries open other module activities with ReorderToFront and a "moduleId" extra. A PIN
 * dialog reached from the side menu records client names; whether it is open, its text and the
 * pager position survive recreation through the saved instance state.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Widget;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using System.Threading;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views.Animations;

namespace TalraFen
{
	/// <summary>
	/// Registers the activity with hardware acceleration and the noAnimTheme style. When an
	/// existing instance is started again with ReorderToFront, Android brings it forward and hands
	/// the new Intent to OnNewIntent instead of calling OnCreate, so both entry points must build
	/// the same screen state.
	/// </summary>
	[Activity(Label = "News Module Subcategory Activity", HardwareAccelerated = true, Theme = "@style/noAnimTheme")]
	public class NewsModuleSubcategoryActivity : BaseFragmentActivity, Android.Views.Animations.Animation.IAnimationListener
	{
        /// <summary>
        /// Root layout of the screen; it plays the start animation in OnCreate and OnNewIntent, and
        /// OnDestroy walks it to release drawables and child views.
        /// </summary>
        LinearLayout newsModuleLayoutBg;
		ViewPager viewPager;
		/// <summary>
		/// Side menu window; a new instance is created on every release of the top bar menu button,
		/// and the list click, the slider image and the slide-out animation all dismiss whichever
		/// instance is current.
		/// </summary>
		PopupWindow popupWindow;
		/// <summary>
		/// Side menu content, inflated once in OnCreate and reused by every PopupWindow, so it must
		/// be detached from its previous parent before each show.
		/// </summary>
		View popupView;
		ListView menuListView;
		LinearLayout bottomBar;
		/// <summary>
		/// Module whose news is shown; defaults to 1 when the Intent has no "moduleId" extra, and
		/// is compared as a string with JSON ids in the menu, the module list and the request
		/// categories.
		/// </summary>
		int moduleId;
		/// <summary>
		/// Entry of Utils.jsonObject["client_modules"] whose id matches moduleId; it keeps its
		/// previous value when no entry matches.
		/// </summary>
		JToken currentPageModuleJToken;
		/// <summary>
		/// Page to open: the Intent's "newsIndex" on a first start, or the pager position saved in
		/// the bundle after recreation.
		/// </summary>
		int newsIndex;
		/// <summary>
		/// Parsed news array; its child count sets the number of pager pages and indicator dots,
		/// and both dot builders read this field, so the PageSelected handlers always see the
		/// latest array.
		/// </summary>
		JToken newsArrayJToken;
		/// <summary>
		/// Side menu entries: the main menu entries left after the bottom bar takes the first five
		/// non-home entries, followed by invite, the home page, settings and, for sales agents
		/// only, content.
		/// </summary>
		List<TopMenuListInfo> itemsTop;
		TextView txtTitle;
		ImageView sliderImgMenu;
		/// <summary>
		/// Content view of the current side menu window, used as the target of the slide-out
		/// animation.
		/// </summary>
		View view;
		/// <summary>
		/// Container of the page indicator dots; it is emptied and refilled whenever the page or
		/// the news array changes.
		/// </summary>
		LinearLayout idxSliderImgs;
		View entryLayout;
		/// <summary>
		/// Collects every indicator image view as it is inflated; each rebuild of the dots appends
		/// to it.
		/// </summary>
		List<ImageView> listImg = new List<ImageView>();
		/// <summary>
		/// Builds the whole screen from the Intent and, after recreation, from the saved bundle.
		/// The order matters: the request categories must be populated before the pager adapter is
		/// made, and the side menu list must be built before a saved PIN dialog is reopened.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Any exception during setup is only logged, so a failing step leaves the screen
			// partly built without closing the activity.
			try
			{
				// Runs before any Utils.jsonObject lookup in this method.
				Utils.loadApplicationData();

				// Create your application here
				SetContentView(Resource.Layout.NewsModuleSubcategory_Layout);

				// Falls back to module 1 when the extra is missing, so a bare Intent still selects
				// a module.
				moduleId = this.Intent.GetIntExtra("moduleId", 1);

				// Linear search that stops at the first match. Ids are compared as strings, so a
				// JSON number 7 and a JSON string "7" both match moduleId 7.
				foreach (JToken jToken in Utils.jsonObject["client_modules"])
				{
					Console.WriteLine(jToken["id"]);

					if (jToken["id"].ToString().Equals(moduleId.ToString()))
					{
						currentPageModuleJToken = jToken;
						break;
					}
				}

				// A null bundle means a fresh start, so the Intent's index is used; after
				// recreation, the position that OnSaveInstanceState stored under "curentImageItem"
				// wins, and that key must stay spelled the same in both places.
				if (bundle == null)
				{
					newsIndex = this.Intent.GetIntExtra("newsIndex", 0);
				}
				else
				{
					newsIndex = bundle.GetInt("curentImageItem", 0);
				}

				// A missing or malformed string makes JToken.Parse throw, and the catch below then
				// skips the rest of the setup, including the bottom bar and the side menu.
				string newsArrayString = this.Intent.GetStringExtra("newsArrayString");
				string newsTitle = this.Intent.GetStringExtra("newsTitle");

				newsArrayJToken = JToken.Parse(newsArrayString);

				// Must run before the adapter is created at the pager step, because the adapter is
				// handed requestReportList and showRequest as they stand after this call.
				PopulateListRequestAndReporting();

				newsModuleLayoutBg = FindViewById<LinearLayout>(Resource.Id.newsModuleLayoutBg);
                // The same start animation is replayed in OnNewIntent, so both entry points look
                // alike.
                Animation pageModAnim = AnimationUtils.LoadAnimation(this, Resource.Animation.page_module_start_animation);
				newsModuleLayoutBg.Animation = pageModAnim;
				newsModuleLayoutBg.StartAnimation(pageModAnim);

				txtTitle = FindViewById<TextView>(Resource.Id.txtHomeTitle);
				ImageView btnTopBarMenu = FindViewById<ImageView>(Resource.Id.btnHomeMenu);

				txtTitle.Text = newsTitle;
				txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);

				// Uses Touch rather than Click so that the handler can darken the button while
				// pressed and open the menu only on release.
				btnTopBarMenu.Touch += OnTopBarMenuBtnTouch;

				viewPager = FindViewById<ViewPager>(Resource.Id.viewPager);

				idxSliderImgs = FindViewById<LinearLayout>(Resource.Id.idxSliderImgs);


				// With an empty array the pager gets no adapter and stays blank; Count() counts
				// the token's children, which for a JSON array are its elements.
				if (newsArrayJToken != null && newsArrayJToken.Count() > 0)
				{
					NewsModulePagerAdapter newsModulePagerAdapter = new NewsModulePagerAdapter(this.SupportFragmentManager, this, viewPager, newsArrayJToken, moduleId, requestReportList, showRequest);

					viewPager.Adapter = newsModulePagerAdapter;
					// The page transformer draws pages in reverse order during swipes; it is set
					// again in OnNewIntent when a new adapter is attached.
					viewPager.SetPageTransformer(true, new DepthPageTransformer());
					// Set after the adapter is attached, because a pager without an adapter
					// ignores CurrentItem; out-of-range values are clamped by the pager, so
					// newsIndex 9 with four items opens page 3.
					viewPager.CurrentItem = newsIndex;
				}


				bottomBar = FindViewById<LinearLayout>(Resource.Id.bottomBarLayout);

				// Builds one dot per news item, with the dot at newsIndex using the selected
				// drawable; for three items and newsIndex 1 the middle dot is marked. With a
				// single item the dot is hidden, since one page needs no indicator.
				for (int i = 0; i < newsArrayJToken.Count(); i++)
				{
					LayoutInflater LayoutInflater;
					LayoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
					// Inflated against the container with attachToRoot false, so the container's
					// layout parameters apply but the view is added explicitly at the end of the
					// loop.
					entryLayout = LayoutInflater.Inflate(Resource.Layout.EntryListImage, idxSliderImgs, false);
					ImageView indexImg = entryLayout.FindViewById<ImageView>(Resource.Id.indxImage);
					listImg.Add(indexImg);
					if (i == newsIndex)
					{
						indexImg.SetImageResource(Resource.Drawable.list_images_icon_selected);
					}
					if (newsArrayJToken.Count() == 1)
					{
						indexImg.Visibility = ViewStates.Gone;
					}
					idxSliderImgs.AddView(entryLayout);
				}

				// On every page change all dots are thrown away and rebuilt, with the mark moved
				// to viewPager.CurrentItem, so the row always matches the visible page.
				viewPager.PageSelected += (object sender, ViewPager.PageSelectedEventArgs e) =>
				{
					idxSliderImgs.RemoveAllViews();

					for (int i = 0; i < newsArrayJToken.Count(); i++)
					{
						LayoutInflater LayoutInflater;
						LayoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
						entryLayout = LayoutInflater.Inflate(Resource.Layout.EntryListImage, idxSliderImgs, false);
						ImageView indexImg = entryLayout.FindViewById<ImageView>(Resource.Id.indxImage);
						listImg.Add(indexImg);
						if (i == viewPager.CurrentItem)
						{
							indexImg.SetImageResource(Resource.Drawable.list_images_icon_selected);
						}
						if (newsArrayJToken.Count() == 1)
						{
							indexImg.Visibility = ViewStates.Gone;
						}

						idxSliderImgs.AddView(entryLayout);
					}
				};

				// Counts non-home menu entries in order so that the bottom bar stops adding tabs
				// after the fifth.
				int counter = 0;
				itemsTop = new List<TopMenuListInfo>();
				// Collects every non-home main menu entry in menu order; the first five of them
				// are removed again below because the bottom bar covers them.
				if (Utils.jsonObject["main_menu"] != null)
				{
					foreach (JToken jToken in Utils.jsonObject["main_menu"])
					{
						TopMenuListInfo topMenuListInfo = new TopMenuListInfo();
						topMenuListInfo.Name = jToken["name"].ToString();
						topMenuListInfo.Type = jToken["type"].ToString();
						topMenuListInfo.Id = jToken["id"].ToString();

						if (topMenuListInfo.Type.Equals("home-page"))
						{
							// do nothing
						}
						else
						{
							itemsTop.Add(topMenuListInfo);
						}
					}
				}

				// Builds the bottom tab bar. Each entry gets a vertical cell of weight 1, so the
				// tabs share the bar width equally; inside the cell, the icon takes one part of
				// the height and the label two.
				foreach (JToken jToken in Utils.jsonObject["main_menu"])
				{
					Console.WriteLine(jToken["id"]);
					Console.WriteLine(jToken["type"]);
					Console.WriteLine(jToken["name"]);

					LinearLayout linearLayoutBt = new LinearLayout(this);
					linearLayoutBt.Orientation = Orientation.Vertical;

					LinearLayout.LayoutParams linearLayoutBtparam = new LinearLayout.LayoutParams(
						LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);

					linearLayoutBt.LayoutParameters = linearLayoutBtparam;

					ImageView bottomBtnImg = new ImageView(this);
					TextView bottomBtntxt = new TextView(this);

					LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(
						LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);

					LinearLayout.LayoutParams param2 = new LinearLayout.LayoutParams(
							LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2f);

					bottomBtnImg.SetAdjustViewBounds(true);
					// Gives the icon a top margin of 5 dp, converted to pixels.
					param.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
					bottomBtnImg.LayoutParameters = param;
					bottomBtntxt.LayoutParameters = param2;

					// The label size is given in pixels computed from 12 dp, so it scales with
					// screen density and not with the user's font size setting.
					bottomBtntxt.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
					bottomBtntxt.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
					bottomBtntxt.Gravity = GravityFlags.CenterHorizontal;

					// The counter is raised for every entry and lowered again for home-page, so
					// the home page never takes one of the five slots. An entry of any other
					// unlisted type still uses a slot but adds no tab.
					counter++;
					linearLayoutBt.SetBackgroundResource(Resource.Drawable.bottombar_selector);

					if (jToken["type"].ToString().Equals("home-page"))
					{
						counter--;
					}
					else if (jToken["type"].ToString().Equals("page") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_page_icon_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							// Type and id are copied into fresh locals so that each click lambda
							// captures its own entry's values rather than a variable shared across
							// iterations.
							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_page_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
					}
					else if (jToken["type"].ToString().Equals("contact") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.tab_icon_contacts_icon_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tab_icon_contacts_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}

					}
					else if (jToken["type"].ToString().Equals("news") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.tgb_icon_news_icon_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tgb_icon_news_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}

					}
					else if (jToken["type"].ToString().Equals("events") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_events_icon_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_events_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
					}
					else if (jToken["type"].ToString().Equals("simple-catalog") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_catalog_icon_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_catalog_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
					}
					else if (jToken["type"].ToString().Equals("photos") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_photos_icon_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_photos_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}

					}
					else if (jToken["type"].ToString().Equals("order-catalog") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_order_icon_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_order_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
					}
					else if (jToken["type"].ToString().Equals("request-report") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.lang_btn_requestAndReport_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tab_icon_request_n_report_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
					}
				}

                // Drops the entries already shown as tabs. With seven non-home entries the side
                // menu keeps the sixth and seventh; with three, the bar shows them all and the
                // list is cleared.
                if (itemsTop.Count >= 5)
                    itemsTop.RemoveRange(0, 5);
                else
                    itemsTop.Clear();
                

                // Fixed entries without ids follow; the list click handles them by type before the
                // id-based switch.
                TopMenuListInfo invite = new TopMenuListInfo();
                invite.Type = "invite";
                itemsTop.Add(invite);

                // The home page is reachable from the side menu, because home-page entries were
                // left out of both the bar and this list.
                TopMenuListInfo homePage = Utils.getHomePageModuleMenuEntry();
                if (homePage != null)
                    itemsTop.Add(homePage);

                TopMenuListInfo settings = new TopMenuListInfo();
                settings.Type = "settings";
                itemsTop.Add(settings);

                // Adds the content entry only when the user info carries salesAgent as true; a
                // JSON boolean true prints as "True", which ToLower turns into "true", so both the
                // boolean and the string forms pass.
                if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
                {
                    TopMenuListInfo content = new TopMenuListInfo();
                    content.Type = "content";
                    itemsTop.Add(content);
                }

				// Inflates the side menu content once; every menu opening reuses this view.
				LayoutInflater layoutInflater = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);

				popupView = layoutInflater.Inflate(Resource.Layout.homemodule_pincode_menu, null);

				menuListView = popupView.FindViewById<ListView>(Resource.Id.menuListView);
				sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.sliderImgMenu);

				sliderImgMenu.Click += OnMenuSliderImgClick;

				// The adapter is built from itemsTop, so a click position indexes the same list.
				menuListView.Adapter = new TopMenuListAdapter(this, itemsTop);

				menuListView.ItemClick += OnMenuListViewClick;

				// Reopens the PIN dialog if it was showing when the state was saved. The thread
				// only posts to the UI thread, so the dialog is built after OnCreate returns; the
				// saved PIN and name are written after ShowPinPopUp has assigned the pin and
				// nameClient fields.
				if (bundle != null && bundle.GetBoolean("showPopUpContentSave"))
				{
					Thread thread = new Thread(delegate ()
					{
						RunOnUiThread(() => {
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
					thread.Start();
				}
			}
			catch (Exception e)
			{
				// Logs any setup failure; the activity stays open with whatever was built before
				// the exception.
				Utils.writeToDeviceLog(e);
			}
		}

        /// <summary>
        /// Darkens the menu button while it is pressed, restores it on cancel, and on release opens
        /// the side menu at the top right of the window. Each release creates a new PopupWindow
        /// around the shared popupView.
        /// </summary>
        void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
        {
            try
            {
                ImageView btn = (ImageView)sender;

                if (e.Event.Action == MotionEventActions.Down)
                {
                    // A multiply filter of 100 on each channel scales every colour channel to
                    // about 100/255, roughly 39 percent, darkening the icon.
                    btn.SetColorFilter(new Color(100, 100, 100), Android.Graphics.PorterDuff.Mode.Multiply);
                }

                if (e.Event.Action == MotionEventActions.Cancel)
                {
                    btn.ClearColorFilter();
                }

                if (e.Event.Action == MotionEventActions.Up)
                {
                    btn.ClearColorFilter();
                    // Each release creates a new window; the field then holds only the newest one,
                    // which the dismiss paths act on.
                    popupWindow = new PopupWindow(this);
                    popupWindow.Touchable = true;
                    popupWindow.Focusable = true;
                    popupWindow.OutsideTouchable = true;

                    // The dimension resource is returned in pixels and truncated to int for the
                    // width; the height fills the screen.
                    float popUpMenuWidth = this.Resources.GetDimension(Resource.Dimension.popUpMenuWidth);
                    popupWindow.Width = (int)popUpMenuWidth;
                    popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
                    // This later assignment overrides the earlier true, so the window is shown
                    // with OutsideTouchable false.
                    popupWindow.OutsideTouchable = false;
                    popupWindow.ContentView = popupView;
                    popupWindow.SetBackgroundDrawable(new BitmapDrawable());

                    // The shared content view can have only one parent, so it is detached from the
                    // container of the previous window before this window shows it.
                    if (popupView.Parent != null)
                    {
                        ((ViewGroup)popupView.Parent).RemoveView(popupView);
                    }

                    // Kept so that the slider image handler can animate the menu sliding out.
                    view = popupWindow.ContentView;

                    popupWindow.ShowAtLocation((View)sender, GravityFlags.Top | GravityFlags.Right, 0, 0);

                    // Describes a slide in from 400 pixels to the right over 500 ms, reporting to
                    // this activity's animation listener methods.
                    TranslateAnimation translateAnimation = new TranslateAnimation(400f, 0f, 0, 0);
                    translateAnimation.Duration = 500;
                    translateAnimation.SetAnimationListener(this);
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

		/// <summary>
		/// Closes the side menu first, then acts on the chosen entry. The fixed entries settings,
		/// content and invite are matched case-insensitively; module entries go through an
		/// exact-case switch and open their activity with ReorderToFront.
		/// </summary>
		void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				popupWindow.Dismiss();

                // e.Position indexes itemsTop directly, which holds because the list adapter was
                // built from the same list.
                if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
                {
                    Intent intent = new Intent(this, typeof(LanguageSetupActivity));
                    intent.SetFlags(ActivityFlags.ReorderToFront);
                    this.StartActivity(intent);
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
                {
					// Api.CheckModules4Loader reports success as its result and the reason for a
					// failure through the out string, which is shown in an error dialog.
					string resultingError = string.Empty;
					if (Api.CheckModules4Loader(this, out resultingError))
						ShowPinPopUp();
					else
						Utils.displayMessage("Error", resultingError, this);                    
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
                {
                    // Only Italian and English have a wait text; any other language shows an empty
                    // message.
                    string waitLbl = "";
                    if (Utils.selectedLanguage == "it")
                        waitLbl = "Attendere";
                    else if (Utils.selectedLanguage == "en")
                        waitLbl = "Wait";
                    
                    var progressDialog = Android.App.ProgressDialog.Show(this, "", waitLbl, false);
                    // Runs on a pool thread: it waits one second, then calls InviteFriendAlert on
                    // that same thread, and only the dismissal of the progress dialog is posted
                    // back to the UI thread.
                    ThreadPool.QueueUserWorkItem(o => {
                        //sending invite...
                        Thread.Sleep(1000);

                        InviteFriend m = new InviteFriend();

                        m.InviteFriendAlert(this);
                        RunOnUiThread(() => {
                            progressDialog.Dismiss();
                        });
                    });

                   
                }
                else
                {
                    // int.TryParse sets id to 0 when the entry's Id is missing or not numeric, so
                    // the default of 1 is replaced; "12" gives 12, null gives 0.
                    int id = 1;
                    // Reads the entry through the adapter's indexer rather than itemsTop.
                    TopMenuListInfo topMenuListInfo = ((TopMenuListAdapter)((ListView)sender).Adapter)[e.Position];

                    string type = topMenuListInfo.Type;

                    int.TryParse(topMenuListInfo.Id, out id);

                    switch (type)
                    {
                        case "contact":
                            Intent Contactintent = new Intent(this, typeof(ContactModuleActivity));
                            Contactintent.SetFlags(ActivityFlags.ReorderToFront);
                            Contactintent.PutExtra("moduleId", id);
                            this.StartActivity(Contactintent);
                            break;

                        case "page":
                            Intent Pageintent = new Intent(this, typeof(PageModuleActivity));
                            Pageintent.SetFlags(ActivityFlags.ReorderToFront);
                            Pageintent.PutExtra("moduleId", id);
                            this.StartActivity(Pageintent);
                            break;

                        case "simple-catalog":
                            Intent Catalogintent = new Intent(this, typeof(CatalogCategoryListActivity));
                            Catalogintent.SetFlags(ActivityFlags.ReorderToFront);
                            Catalogintent.PutExtra("moduleId", id);
                            this.StartActivity(Catalogintent);
                            break;

                        case "order-catalog":
                            Intent Orderingintent;

                            // Utils.getNumberofOrders decides whether the user lands on the basket
                            // history or on the order catalog.
                            if (Utils.getNumberofOrders())
                                Orderingintent = new Intent(this, typeof(MyBasketHistoryActivity));
                            else
                                Orderingintent = new Intent(this, typeof(OrderCatalogModuleActivity));

                            Orderingintent.SetFlags(ActivityFlags.ReorderToFront);
                            Orderingintent.PutExtra("moduleId", id);
                            this.StartActivity(Orderingintent);
                            break;

                        case "news":
                            Intent Newsintent = new Intent(this, typeof(NewsModuleActivity));
                            Newsintent.SetFlags(ActivityFlags.ReorderToFront);
                            Newsintent.PutExtra("moduleId", id);
                            this.StartActivity(Newsintent);
                            break;

                        case "events":
                            Intent Eventsintent = new Intent(this, typeof(EventsModuleActivity));
                            Eventsintent.SetFlags(ActivityFlags.ReorderToFront);
                            Eventsintent.PutExtra("moduleId", id);
                            this.StartActivity(Eventsintent);
                            break;

                        case "photos":
                            Intent Galeryintent = new Intent(this, typeof(PhotoGaleryModuleActivity));
                            Galeryintent.SetFlags(ActivityFlags.ReorderToFront);
                            Galeryintent.PutExtra("moduleId", id);
                            this.StartActivity(Galeryintent);
                            break;

                        case "request-report":
                            // Request and report opens only when Utils.downloadRR is set;
                            // otherwise a toast in Italian or English asks the user to try again
                            // later.
                            if (Utils.downloadRR)
                            {
                                Intent RequestAndReportintent = new Intent(this, typeof(RequestModuleActivity));
                                RequestAndReportintent.SetFlags(ActivityFlags.ReorderToFront);
                                RequestAndReportintent.PutExtra("moduleId", id);
                                this.StartActivity(RequestAndReportintent);
                            }
                            else
                            {
                                if (Utils.selectedLanguage == "it") {
                                    Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show();
                                } else {
                                    Toast.MakeText(this, "Please try again later!", ToastLength.Long).Show();
                                }
                            }

                            break;


                        // Home-page entries come only from Utils.getHomePageModuleMenuEntry,
                        // because the main menu's own home-page entries are filtered out of
                        // itemsTop.
                        case "home-page":
                            Intent HomePageintent = new Intent(this, typeof(HomePageModuelActivity));
                            HomePageintent.SetFlags(ActivityFlags.ReorderToFront);
                            HomePageintent.PutExtra("moduleId", id);
                            this.StartActivity(HomePageintent);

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
		/// Routes a bottom tab click to the module's activity using the type and id captured when
		/// the tab was built. The cases cover the seven tab types the bar can contain; there is no
		/// home-page case because no home-page tab is ever added.
		/// </summary>
		void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
		{
			try
			{
				// Convert.ToInt32 returns 0 for null and throws on a non-numeric id, which the
				// catch logs without navigating.
				int newId = Convert.ToInt32(id);

				switch (type)
				{
					case "contact":
						Intent Contactintent = new Intent(this, typeof(ContactModuleActivity));
						Contactintent.SetFlags(ActivityFlags.ReorderToFront);
						Contactintent.PutExtra("moduleId", newId);
						this.StartActivity(Contactintent);
						break;

					case "page":
						Intent Pageintent = new Intent(this, typeof(PageModuleActivity));
						Pageintent.SetFlags(ActivityFlags.ReorderToFront);
						Pageintent.PutExtra("moduleId", newId);
						this.StartActivity(Pageintent);
						break;

					case "news":
						Intent Newsintent = new Intent(this, typeof(NewsModuleActivity));
						Newsintent.SetFlags(ActivityFlags.ReorderToFront);
						Newsintent.PutExtra("moduleId", newId);
						this.StartActivity(Newsintent);
						break;

					case "simple-catalog":
						Intent Catalogintent = new Intent(this, typeof(CatalogCategoryListActivity));
						Catalogintent.SetFlags(ActivityFlags.ReorderToFront);
						Catalogintent.PutExtra("moduleId", newId);
						this.StartActivity(Catalogintent);
						break;

					case "events":
						Intent Eventsintent = new Intent(this, typeof(EventsModuleActivity));
						Eventsintent.SetFlags(ActivityFlags.ReorderToFront);
						Eventsintent.PutExtra("moduleId", newId);
						this.StartActivity(Eventsintent);
						break;

					case "order-catalog":
						Intent Orderingintent;

						if (Utils.getNumberofOrders())
							Orderingintent = new Intent(this, typeof(MyBasketHistoryActivity));
						else
							Orderingintent = new Intent(this, typeof(OrderCatalogModuleActivity));

						Orderingintent.SetFlags(ActivityFlags.ReorderToFront);
						Orderingintent.PutExtra("moduleId", newId);
						this.StartActivity(Orderingintent);
						break;

					case "photos":
						Intent Galeryintent = new Intent(this, typeof(PhotoGaleryModuleActivity));
						Galeryintent.SetFlags(ActivityFlags.ReorderToFront);
						Galeryintent.PutExtra("moduleId", newId);
						this.StartActivity(Galeryintent);
						break;

					case "request-report":
						if (Utils.downloadRR)
						{
							Intent RequestAndReportintent = new Intent(this, typeof(RequestModuleActivity));
							RequestAndReportintent.SetFlags(ActivityFlags.ReorderToFront);
							RequestAndReportintent.PutExtra("moduleId", newId);
							this.StartActivity(RequestAndReportintent);
						}
						else
						{
							if (Utils.selectedLanguage == "it") {
								Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show();
							} else {
								Toast.MakeText(this, "Please try again later!", ToastLength.Long).Show();
							}
						}

						break;
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Stores whether the PIN dialog is open, with its PIN and client name text, and the
		/// current pager page. OnCreate reads these keys back, so the names must match on both
		/// sides.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState)
		{
			// pin and nameClient are read only while showPopUpContent is true, which happens only
			// after ShowPinPopUp has assigned them.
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

			// Saved so that OnCreate reopens the page the user was viewing rather than the
			// Intent's original index.
			outState.PutInt("curentImageItem", viewPager.CurrentItem);
		}

		/// <summary>
		/// Request categories for this module in the selected language, handed to the pager
		/// adapter; it is left unchanged when Utils.requestReportCategories has no categories, so
		/// it stays null on a first run without them.
		/// </summary>
		List<CategoryReportRequest> requestReportList;
		/// <summary>
		/// True when at least one request category of the current language lists this module.
		/// </summary>
		bool showRequest;

		/// <summary>
		/// Keeps each category of type request (any case) whose lang matches the selected language,
		/// for every module entry whose id equals moduleId. For example, lang "EN", type "Request",
		/// modules 4 and 7, moduleId 7 and language "en" give one entry whose ModuleList holds
		/// module 7. A category that lists the module id twice is added twice.
		/// </summary>
		public void PopulateListRequestAndReporting()
		{
			try
			{
				// Reset on every call so that a module without requests hides them even after
				// another module had some.
				showRequest = false;
				if (Utils.requestReportCategories != null && Utils.requestReportCategories["categories"] != null)
				{
					requestReportList = new List<CategoryReportRequest>();
					foreach (JToken jToken6 in Utils.requestReportCategories["categories"])
					{
						CategoryReportRequest cc = new CategoryReportRequest();
						// int.Parse throws on a non-numeric id; the catch logs it, leaving the
						// list with the categories added before the failure.
						cc.IdCateg = int.Parse(jToken6["id"].ToString());
						cc.Description = jToken6["description"].ToString();
						cc.Lang = jToken6["lang"].ToString();
						cc.Type = jToken6["type"].ToString();

						if (Utils.selectedLanguage.ToLower().Equals(cc.Lang.ToLower()) && jToken6["type"].ToString().ToLower() == "request") //loads only requests
						{
							foreach (JToken module in jToken6["modules"])
							{
								if (module["id"].ToString().Equals(moduleId.ToString()))
								{
									List<ModuleCategory> mm = new List<ModuleCategory>();
									ModuleCategory mc = new ModuleCategory();
									mc.Id = int.Parse(module["id"].ToString());
									mc.ModuleName = module["name"].ToString();
									showRequest = true;
									mm.Add(mc);
									cc.ModuleList = mm;
									requestReportList.Add(cc);
								}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Utils.writeToDeviceLog(e);
			}
		}

		/// <summary>
		/// Rebuilds the screen for a new Intent delivered to an existing instance. The pager, dots
		/// and bottom bar are rebuilt from the new extras; the side menu list built in OnCreate is
		/// left unchanged.
		/// </summary>
		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);

			try
			{
				// Replacing Intent makes OnResume read the new extras, such as the notification
				// flag, instead of those of the first launch.
				this.Intent = intent;

				Animation pageModAnim = AnimationUtils.LoadAnimation(this, Resource.Animation.page_module_start_animation);
				newsModuleLayoutBg.Animation = pageModAnim;
				newsModuleLayoutBg.StartAnimation(pageModAnim);

				Utils.loadApplicationData();

				// Detaches the old adapter first so that its pages are dropped before the new news
				// list is attached.
				viewPager.Adapter = null;

				moduleId = intent.GetIntExtra("moduleId", 1);


                PopulateListRequestAndReporting();


				foreach (JToken jToken in Utils.jsonObject["client_modules"])
				{
					Console.WriteLine(jToken["id"]);

					if (jToken["id"].ToString().Equals(moduleId.ToString()))
					{
						currentPageModuleJToken = jToken;
						break;
					}
				}

				string newsTitle = intent.GetStringExtra("newsTitle");

				txtTitle.Text = newsTitle;

				// Unlike OnCreate, the start page comes only from the Intent here, because no
				// saved bundle applies to a delivered Intent.
				int newsIndexl = intent.GetIntExtra("newsIndex", 0);

				string newsArrayStringl = intent.GetStringExtra("newsArrayString");

				newsArrayJToken = JToken.Parse(newsArrayStringl);

				if (newsArrayJToken != null && newsArrayJToken.Count() > 0)
				{
					NewsModulePagerAdapter newsModulePagerAdapter = new NewsModulePagerAdapter(this.SupportFragmentManager, this, viewPager, newsArrayJToken, moduleId,requestReportList, showRequest);

					// Here the transformer is set before the adapter is attached, then CurrentItem
					// is set once the adapter is in place.
					viewPager.SetPageTransformer(true, new DepthPageTransformer());

					viewPager.Adapter = newsModulePagerAdapter;
					viewPager.CurrentItem = newsIndexl;
				}

				// Clears the dots of the previous news list before building one per new item.
				idxSliderImgs.RemoveAllViews();

				for (int i = 0; i < newsArrayJToken.Count(); i++)
				{
					LayoutInflater LayoutInflater;
					LayoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
					entryLayout = LayoutInflater.Inflate(Resource.Layout.EntryListImage, idxSliderImgs, false);
					ImageView indexImg = entryLayout.FindViewById<ImageView>(Resource.Id.indxImage);
					listImg.Add(indexImg);
					if (i == newsIndexl)
					{
						indexImg.SetImageResource(Resource.Drawable.list_images_icon_selected);
					}
					if (newsArrayJToken.Count() == 1)
					{
						indexImg.Visibility = ViewStates.Gone;
					}
					idxSliderImgs.AddView(entryLayout);
				}

				// Subscribes another page change handler; the one added in OnCreate stays
				// subscribed as well. Each clears the container before refilling it, so after both
				// run the row shows one set of dots.
				viewPager.PageSelected += (object sender, ViewPager.PageSelectedEventArgs e) =>
				{
					idxSliderImgs.RemoveAllViews();

					for (int i = 0; i < newsArrayJToken.Count(); i++)
					{
						LayoutInflater LayoutInflater;
						LayoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
						entryLayout = LayoutInflater.Inflate(Resource.Layout.EntryListImage, idxSliderImgs, false);
						ImageView indexImg = entryLayout.FindViewById<ImageView>(Resource.Id.indxImage);
						listImg.Add(indexImg);
						if (i == viewPager.CurrentItem)
						{
							indexImg.SetImageResource(Resource.Drawable.list_images_icon_selected);
						}
						if (newsArrayJToken.Count() == 1)
						{
							indexImg.Visibility = ViewStates.Gone;
						}
						idxSliderImgs.AddView(entryLayout);
					}
				};

				// Empties the bar so that the tabs are rebuilt with the new moduleId marked as
				// selected.
				if (bottomBar != null)
				{
					bottomBar.RemoveAllViews();
				}

				// Restarts the slot count so that the rebuilt bar again holds at most five
				// non-home tabs.
				int counter = 0;

				// Same tab building as in OnCreate: home-page entries take no slot, and the other
				// listed types are added while the counter is at most five.
				foreach (JToken jToken in Utils.jsonObject["main_menu"])
				{
					Console.WriteLine(jToken["id"]);
					Console.WriteLine(jToken["type"]);
					Console.WriteLine(jToken["name"]);

					LinearLayout linearLayoutBt = new LinearLayout(this);
					linearLayoutBt.Orientation = Orientation.Vertical;

					LinearLayout.LayoutParams linearLayoutBtparam = new LinearLayout.LayoutParams(
						LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);

					linearLayoutBt.LayoutParameters = linearLayoutBtparam;

					ImageView bottomBtnImg = new ImageView(this);
					TextView bottomBtntxt = new TextView(this);

					LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(
						LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);

					LinearLayout.LayoutParams param2 = new LinearLayout.LayoutParams(
							LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2f);

					bottomBtnImg.SetAdjustViewBounds(true);
					param.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
					bottomBtnImg.LayoutParameters = param;
					bottomBtntxt.LayoutParameters = param2;

					bottomBtntxt.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
					bottomBtntxt.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
					bottomBtntxt.Gravity = GravityFlags.CenterHorizontal;

					counter++;
					linearLayoutBt.SetBackgroundResource(Resource.Drawable.bottombar_selector);

					// Lowering the counter again keeps the home page from using one of the five
					// tab slots.
					if (jToken["type"].ToString().Equals("home-page"))
					{
						counter--;
					}
					else if (jToken["type"].ToString().Equals("page") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_page_icon_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_page_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
					}
					else if (jToken["type"].ToString().Equals("contact") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.tab_icon_contacts_icon_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tab_icon_contacts_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}

					}
					else if (jToken["type"].ToString().Equals("news") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.tgb_icon_news_icon_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tgb_icon_news_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
					}
					else if (jToken["type"].ToString().Equals("events") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_events_icon_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_events_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
					}
					else if (jToken["type"].ToString().Equals("simple-catalog") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_catalog_icon_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_catalog_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
					}
					else if (jToken["type"].ToString().Equals("photos") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_photos_icon_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_photos_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
					}
					else if (jToken["type"].ToString().Equals("order-catalog") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_order_icon_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tabs_icon_order_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
					}
					else if (jToken["type"].ToString().Equals("request-report") && counter <= 5)
					{
						if (jToken["id"].ToString().Equals(moduleId.ToString()))
						{
							linearLayoutBt.Selected = true;
							bottomBtnImg.SetImageResource(Resource.Drawable.lang_btn_requestAndReport_selected);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.lightAzure));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
						else
						{
							bottomBtnImg.SetImageResource(Resource.Drawable.tab_icon_request_n_report_icon_normal);
							bottomBtntxt.Text = jToken["name"].ToString();
							bottomBtntxt.SetTextColor(this.Resources.GetColor(Resource.Color.white));
							linearLayoutBt.AddView(bottomBtnImg);
							linearLayoutBt.AddView(bottomBtntxt);

							string type = jToken["type"].ToString();
							string id = jToken["id"].ToString();
							linearLayoutBt.Click += (object sender, EventArgs e) => OnBottomBarTouch(sender, e, type, id);
							bottomBar.AddView(linearLayoutBt);
						}
					}
				}

				// Forces a collection after the old adapter, dots and tabs have been replaced.
				GC.Collect();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Marks the notification as read when the screen was opened from one. The check runs on
		/// every resume for as long as the current Intent carries the flag.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();
			try
			{
				if (this.Intent.GetBooleanExtra("fromNotification", false))
				{
					Api.postReadNotification(this.Intent.GetStringExtra("notificationId"));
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

		/// <summary>
		/// Forces a collection whenever the screen leaves the foreground.
		/// </summary>
		protected override void OnStop()
		{
			base.OnStop();
			GC.Collect();
		}

		/// <summary>
		/// Releases the view tree under the root layout after the base teardown, then forces a
		/// collection.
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
			catch (Exception e)
			{
				Utils.writeToDeviceLog(e);
			}
		}

		/// <summary>
		/// Walks the view tree depth first: it clears each background drawable's callback so the
		/// drawable no longer refers to its view, recurses into each child, disposes the child's
		/// managed peer, and finally empties each group.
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
						// Each child is processed before it is disposed, so its own subtree is
						// released while the view is still usable.
						unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
						((ViewGroup)rootView).GetChildAt(i).Dispose();
					}

					// Adapter-backed groups such as ListView throw UnsupportedOperationException
					// from RemoveAllViews, so that exception is swallowed and the walk continues.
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

		/// <summary>
		/// Slides the menu content 400 pixels to the right over 500 ms. The window is closed by the
		/// animation's end event and also by a background thread that waits the same 500 ms, so it
		/// closes even if the end event does not arrive.
		/// </summary>
		void OnMenuSliderImgClick(object sender, EventArgs e)
		{
			Thread t = new Thread(TimeoutBeforeFinish);

			TranslateAnimation translateAnimation = new TranslateAnimation(0, 400f, 0, 0);
			translateAnimation.Duration = 500;
			view.StartAnimation(translateAnimation);

			// Subscribing after StartAnimation still works, because the animation only runs and
			// ends on later frames of the UI thread.
			translateAnimation.AnimationEnd += OnAniamtionEndSlider;

			t.Start();

		}

		/// <summary>
		/// Listener callbacks for animations given this activity as their listener; the end and
		/// repeat callbacks do nothing.
		/// </summary>
		public void OnAnimationEnd(Android.Views.Animations.Animation animation)
		{
		}

		public void OnAnimationRepeat(Android.Views.Animations.Animation animation)
		{
		}

		/// <summary>
		/// Starts the reported animation on the current menu content view.
		/// </summary>
		public void OnAnimationStart(Android.Views.Animations.Animation animation)
		{
			view.StartAnimation(animation);
		}

		void OnAniamtionEndSlider(object sender, Animation.AnimationEndEventArgs e)
		{
			popupWindow.Dismiss();
		}

		/// <summary>
		/// Waits on a worker thread for as long as the slide-out lasts, then closes the side menu
		/// on the UI thread, where views may be touched.
		/// </summary>
		private void TimeoutBeforeFinish()
		{
			try
			{
				System.Threading.Thread.Sleep(500);
				this.RunOnUiThread(() =>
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
		/// Set each time ShowPinPopUp inflates the dialog, and read by the state saving and
		/// restoring code.
		/// </summary>
		EditText pin;
		EditText nameClient;
		/// <summary>
		/// True from the moment the PIN dialog is shown until any of its dismissal paths runs.
		/// </summary>
		bool showPopUpContent;
		/// <summary>
		/// Shows the PIN dialog that lets the user pick or enter a client and, with a correct
		/// four-digit PIN, starts ContentLoaderActivity for that client. Each call inflates fresh
		/// views and rebinds the pin and nameClient fields to them.
		/// </summary>
		void ShowPinPopUp()
		{
			try
			{
				// This local hides the side menu field of the same name; only the dialog uses it.
				View popupView;

				LayoutInflater layoutInflater = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);

				popupView = layoutInflater.Inflate(Resource.Layout.homemodule_content, null);

				TextView textView3 = popupView.FindViewById<TextView>(Resource.Id.textView3);
				TextView textView4 = popupView.FindViewById<TextView>(Resource.Id.textView4);
				TextView textView5 = popupView.FindViewById<TextView>(Resource.Id.textView5);
				pin = popupView.FindViewById<EditText>(Resource.Id.pin);
				nameClient = popupView.FindViewById<EditText>(Resource.Id.nameClient);
				Button continueBtn = popupView.FindViewById<Button>(Resource.Id.btnOk);
				Button cancelBtn = popupView.FindViewById<Button>(Resource.Id.btnCancel);
				ListView listClients = popupView.FindViewById<ListView>(Resource.Id.listClients);

				pin.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
				nameClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
				continueBtn.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
				cancelBtn.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);

				textView3.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
				textView4.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
				textView5.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);

				// Only Italian and English fill these texts; for any other language they stay
				// empty, and the layout's own label text is kept.
				string btnCancel = "", messagedelete = "", messagePIN = "", messageClient = "",
				messageWrongPIN = "", messageInternet = "";

				if (Utils.selectedLanguage == "it")
				{
					textView3.Text = "Si prega di inserire il PIN:";
					textView5.Text = "Nome del cliente:";
					textView4.Text = "Elenco clienti:";
					btnCancel = "Esci";
					messagedelete = "Vuoi eliminare il record?";
					messagePIN = "Inserire PIN!";
					messageClient = "Inserire il nome del cliente!";
					messageWrongPIN = "PIN sbagliato";
					messageInternet = "Nessuna connessione Internet!";
				}
				else if (Utils.selectedLanguage == "en")
				{
					textView3.Text = "Please insert Pin number:";
					textView5.Text = "Client name:";
					textView4.Text = "List of Clients:";
					btnCancel = "Cancel";
					messagedelete = "Do you want to delete the record?";
					messagePIN = "Insert PIN!";
					messageClient = "Insert client name!";
					messageWrongPIN = "Wrong PIN";
					messageInternet = "No Internet Connection!";
				}
				cancelBtn.Text = btnCancel;

				// The dialog has a transparent window and custom content with zero spacing, and a
				// touch outside does not close it, so the user must use its buttons.
				var popupWindowPin = new AlertDialog.Builder(this).Create();

				popupWindowPin.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				popupWindowPin.SetCanceledOnTouchOutside(false);
				popupWindowPin.SetView(popupView, 0, 0, 0, 0);

				// A null result becomes an empty list, so the adapter and the lookups below always
				// have a list.
				Utils.clients = Utils.LoadClientModules4Loader();

				if (Utils.clients == null)
				{
					Utils.clients = new List<ClientModules>();
				}

				PopupListAdapter adapterList = new PopupListAdapter(this, Utils.clients);
				listClients.Adapter = adapterList;

				// Tapping a stored client copies its name into the name field.
				listClients.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) =>
				{
					OnListItemClick(sender, e, nameClient);

				};

				// A long press asks for confirmation, then removes the client at that position,
				// saves the list and replaces the adapter to show the change.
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
					//CANCEL BUTTON

					alertDialog.SetButton2(btnCancel, (sender1, e1) =>
					{
						alertDialog.Dismiss();
					});
					alertDialog.Show();
				};

				// An empty PIN only shows a hint and does not stop the checks, while an empty name
				// stops them. A blank PIN with a name therefore goes on to the PIN check, fails
				// the four-digit length test and is reported as wrong.
				continueBtn.Click += (object sender3, EventArgs e3) =>
				{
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

					// Without internet the dialog closes and an error is shown; the entered text
					// is not kept.
					if (Utils.testForInternet())
					{
						// Both conditions must hold: Utils.checkPin must accept the text and the
						// text must be exactly four characters, so "123" fails even if checkPin
						// accepts it.
						if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4)
						{

							string clientName = nameClient.Text;

							// Single serves as an existence test: when it throws, the client is
							// added. Names are compared in lower case, so "North Shop" matches a
							// stored "north shop".
							try
							{
								Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
							}
							catch
							{
								ClientModules cl = new ClientModules
								{
									Clientname = clientName
								};

								Utils.clients.Add(cl);
							}

							// Saved whether or not a client was added, so the list on storage
							// matches Utils.clients.
							Utils.SaveClientModules4Loader(this);

							ClientModules clientToSend;

							clientToSend = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
							// The index into Utils.clients is passed along with the name, so the
							// content loader can find the same entry.
							int clientIndex = Utils.clients.IndexOf(clientToSend);

							Intent intent = new Intent(this, typeof(ContentLoaderActivity));
							intent.SetFlags(ActivityFlags.ReorderToFront);
							intent.PutExtra("nameClient", clientName);
							intent.PutExtra("ClientIndex", clientIndex);
							this.StartActivity(intent);

							popupWindowPin.Dismiss();
						}
						else
						{
							// A rejected PIN is cleared and replaced by an error hint so the user
							// can type it again.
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
				};

				// Resets the flag for every way the dialog closes, so a later state save does not
				// reopen it.
				popupWindowPin.DismissEvent += (sender1, e1) =>
				{
					showPopUpContent = false;
				};

				cancelBtn.Click += (object sender4, EventArgs e4) =>
				{
					popupWindowPin.Dismiss();
				};

				popupWindowPin.Show();

				// Set after Show so that a state saved from now on reopens the dialog with its
				// text.
				showPopUpContent = true;
			}
			catch (Exception e)
			{
				Utils.writeToDeviceLog(e);
			}
		}

		/// <summary>
		/// Uses the tapped position directly as an index into Utils.clients, the list the adapter
		/// was built from.
		/// </summary>
		void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
		{
			txtNameClient.Text = Utils.clients[e.Position].Clientname;
		}
	}
}

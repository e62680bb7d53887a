/*
 * Shows one catalog module as a swipeable pager of categories, picked by the "moduleId" extra from
 * Utils.jsonObject["client_modules"], with a row of position dots, a bottom bar of navigation
 * buttons and a slide-in "more" menu. OnCreate builds all of this once, and OnNewIntent rebuilds
 * the title, pager, dots and bottom bar when an existing instance receives a new intent, keeping
 * the more-menu list from OnCreate. Bottom-bar taps and more-menu picks start other module
 * activities chosen by the menu item's type and id. The more menu also offers invite, settings
 * and, for sales agents, a PIN popup that leads to ContentLoaderActivity. The popup state, its
 * typed text and the pager position pass through OnSaveInstanceState back into OnCreate.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Views.Animations;
using Newtonsoft.Json.Linq;
using Android.Views.InputMethods;
using System.Threading;
using Android.Graphics.Drawables;
using System.Net;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
namespace LorlaRo
{
	/// <summary>
	/// The theme and hardware acceleration are set here, so every screen that starts this activity
	/// gets the same window setup. The class also acts as the animation listener for the menu slide
	/// it builds in OnTopBarMenuBtnTouch.
	/// </summary>
	[Activity (Label = "Catalog Module Activity", HardwareAccelerated = true, Theme = "@style/noAnimTheme")]			
	public class CatalogModuleActivity : BaseFragmentActivity, Animation.IAnimationListener
	{
		

		/// <summary>
		/// Root content view. It fades in on create and on each new intent, and OnDestroy walks it
		/// to release drawables and child views.
		/// </summary>
		LinearLayout catalogModuleContentbg;
		Android.Support.V4.View.ViewPager viewPager;
		PopupWindow popupWindow;
		View popupView;
		ListView menuListView;
		LinearLayout bottomBar;
		/// <summary>
		/// The client_modules entry whose "id" matches the requested module id. It stays null when
		/// no entry matches, and the title then keeps its "No data" text.
		/// </summary>
		JToken currentPageModuleJToken;
		/// <summary>
		/// Pager adapter built from the chosen language's "categories" and "products" tokens. It is
		/// replaced on each rebuild and is only created when categories has values.
		/// </summary>
		CatalogModulePagerAdapter nmAdapter;
		TextView txtTitle;
		/// <summary>
		/// Entries for the more menu. Every main_menu item is added first, then the first five are
		/// dropped because the bottom bar shows them, and the invite, settings and optional content
		/// entries are appended. Positions in this list are what OnMenuListViewClick maps back to
		/// main_menu.
		/// </summary>
		List<TopMenuListInfo> itemsTop;
		ImageView sliderImgMenu;
		/// <summary>
		/// Content view of the open more-menu popup. The slide-out animation in
		/// OnMenuSliderImgClick and the listener's OnAnimationStart run on this view.
		/// </summary>
		View view;
		LinearLayout idxSliderImgs;
		/// <summary>
		/// Receives every dot image created in OnCreate, in OnNewIntent and in the PageSelected
		/// handlers. Nothing in this class reads it back.
		/// </summary>
		List<ImageView> listImg = new List<ImageView> ();
		/// <summary>
		/// Holds the layout most recently inflated for a slider dot. Each dot is added to
		/// idxSliderImgs right after it is inflated, so only the last one is kept here.
		/// </summary>
		View entryLayout;
		/// <summary>
		/// PIN and client-name fields of the popup. ShowPinPopUp assigns them, so they are null
		/// until the popup has been shown once. OnSaveInstanceState and the restore path in
		/// OnCreate read them.
		/// </summary>
		EditText pin;
		EditText nameClient;
		/// <summary>
		/// True from the moment the PIN popup is shown until its DismissEvent fires.
		/// OnSaveInstanceState uses it to decide whether to store the popup text.
		/// </summary>
		bool showPopUpContent = false;

		static Dictionary<string,int> aka;
		static Dictionary<string,int> akb;

		/// <summary>
		/// Builds the whole screen from the already loaded application JSON. Any exception along
		/// the way is logged, and the screen keeps whatever parts were built before the failure.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			try
			{
				
				SetContentView (Resource.Layout.CatalogModuleLayout);
				
				// Loads Utils.jsonObject and the related data. It must run before the
				// client_modules and main_menu lookups below, which read from it.
				Utils.loadApplicationData();
				
				// get the module id
				int moduleId = Intent.GetIntExtra("moduleId", 1);
				// On a fresh start the category comes from the intent. After recreation it comes
				// from the pager position that OnSaveInstanceState stored under "curentImageItem",
				// so a rotation keeps the current category.
				int categIndex = 0;
				if (bundle == null) {
					categIndex = Intent.GetIntExtra("categIndex", 0);					
				} else {
					categIndex = bundle.GetInt("curentImageItem", 0);
				}
				
				// get the page module default data
				foreach(JToken moduleJToken in Utils.jsonObject["client_modules"]){
					System.Console.WriteLine(moduleJToken["id"]);
					if (moduleJToken["id"].ToString().Equals(moduleId.ToString())) {
						currentPageModuleJToken = moduleJToken;
						break;
					}
				} 
				
				catalogModuleContentbg = FindViewById<LinearLayout>(Resource.Id.catalogModuleContentbg);
				idxSliderImgs = FindViewById<LinearLayout>(Resource.Id.idxSliderImgs);
				// The fade-in is assigned to the view and started at once, so the content appears
				// with the animation rather than popping in.
				Animation animIn = AnimationUtils.LoadAnimation (this, Resource.Drawable.abc_fade_in);
				catalogModuleContentbg.Animation = animIn;
				catalogModuleContentbg.StartAnimation(animIn);
				
				// set the views content
				txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
				ImageView btnTopBarMenu = FindViewById<ImageView>(Resource.Id.btnTopBarMenu);
								
				txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);
				// Touch rather than Click is used so the handler can darken the button on press
				// and restore it on release or cancel.
				btnTopBarMenu.Touch += new EventHandler<View.TouchEventArgs>(OnTopBarMenuBtnTouch);
				
				viewPager = FindViewById<Android.Support.V4.View.ViewPager>(Resource.Id.catalogCategViewPager);
				
				bottomBar = FindViewById<LinearLayout>(Resource.Id.bottomBar);
				
				// set the page title
				txtTitle.SetText("No data", TextView.BufferType.Normal);
				// Each level is checked before it is indexed, so a module without fields_content
				// leaves the title at "No data" and builds no pager or dots.
				if (currentPageModuleJToken != null) {
					if (currentPageModuleJToken["fields_content"] != null) {
						string displayLanguageCode = String.Empty;
						string availableLanguageCode = Utils.getAvailableLanguage(currentPageModuleJToken["fields_content"]);
						// The user's chosen language wins over the first language the module
						// offers when it exists under fields_content; otherwise the available
						// language is used.
						if (Utils.selectedLanguage != String.Empty && currentPageModuleJToken["fields_content"][Utils.selectedLanguage] != null) {
							displayLanguageCode = Utils.selectedLanguage;
						} else {
							displayLanguageCode = availableLanguageCode;
						}
						// Both codes must be non-empty. If getAvailableLanguage returns an empty
						// string, nothing below runs, even when the selected language would have
						// matched.
						if (availableLanguageCode != String.Empty && displayLanguageCode != String.Empty) {
							string module_title = currentPageModuleJToken["fields_content"][displayLanguageCode]["title"].ToString();
							
							txtTitle.SetText(module_title, TextView.BufferType.Normal);
							
							// get the categories
							JToken categoriesJToken = currentPageModuleJToken["fields_content"][displayLanguageCode]["categories"];
							// "products" may be null. It is passed to the adapter as it is, next
							// to the categories that drive the page count.
							JToken prod = currentPageModuleJToken["fields_content"][displayLanguageCode]["products"];
							if (categoriesJToken != null) {
								if (categoriesJToken.HasValues) {								
									
									// The adapter receives the title text just set, the module id
									// and the pager itself, so each category page can show and use
									// them.
									nmAdapter = new CatalogModulePagerAdapter(SupportFragmentManager, this, viewPager, categoriesJToken, prod, txtTitle.Text, moduleId);
									viewPager.Adapter = nmAdapter;
					
									// The first argument asks for the pages to be drawn in reverse
									// order, which the depth effect needs so the incoming page
									// appears behind the outgoing one.
									viewPager.SetPageTransformer(true, new DepthPageTransformer());
									// An index past the end is ignored, and the pager stays on its
									// default page. Example: with 3 categories and categIndex 5
									// the pager shows page 0, and no dot below is highlighted,
									// because i never equals 5.
									if (categIndex < categoriesJToken.Count()) {
										viewPager.CurrentItem = categIndex;
									}
									
																	
								}
							}	
							
							// display image slider dots
							for (int i = 0; categoriesJToken != null && i < categoriesJToken.Count(); i++) {
								LayoutInflater layoutInflater1 = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
								entryLayout = layoutInflater1.Inflate (Resource.Layout.SliderImg, idxSliderImgs, false);
								ImageView sliderBtn = entryLayout.FindViewById<ImageView>(Resource.Id.sliderBtn);
								listImg.Add(sliderBtn);
								if (i == categIndex)
								{
									sliderBtn.SetImageResource(Resource.Drawable.idx_slider_selected_button);
								}
								// With a single category the dots are hidden, since there is
								// nothing to page through, but they stay in the layout.
								if (categoriesJToken.Count() == 1) {
									sliderBtn.Visibility = ViewStates.Gone;
								}
								idxSliderImgs.AddView(entryLayout);
							}
							
							// After each page change every dot is removed and rebuilt, and the dot
							// at viewPager.CurrentItem is highlighted. Example: swiping from page
							// 0 to page 2 of 3 gives the third dot the selected image. The handler
							// captures categoriesJToken, so it keeps using this module's
							// categories.
							viewPager.PageSelected += delegate(object sender, Android.Support.V4.View.ViewPager.PageSelectedEventArgs e) {
								
								idxSliderImgs.RemoveAllViews();
								for (int i = 0; i < categoriesJToken.Count(); i++) {
									LayoutInflater layoutInflater1 = (LayoutInflater)GetSystemService (LayoutInflaterService);
									entryLayout = layoutInflater1.Inflate (Resource.Layout.SliderImg, idxSliderImgs, false);
									ImageView sliderBtn = entryLayout.FindViewById<ImageView>(Resource.Id.sliderBtn);
									listImg.Add(sliderBtn);
									if (i == viewPager.CurrentItem)
									{
										sliderBtn.SetImageResource(Resource.Drawable.idx_slider_selected_button);
									}
									if (categoriesJToken.Count() == 1) {
										sliderBtn.Visibility = ViewStates.Gone;
									}
									idxSliderImgs.AddView(entryLayout);
								}						  		
					  		};
						}			
					}				
				}
				
				// set the top-menu items & actions
				int total = 0;
				// The more-menu list starts with every main_menu entry, including those the bottom
				// bar will show. The first five are removed further down.
				itemsTop = new List<TopMenuListInfo>();
				// Itemurile pentru meniul de sus
				
				if (Utils.jsonObject["main_menu"] != null)
				{
					
					// Every entry must have "name" and "type". A missing key makes ToString throw,
					// which lands in the outer catch and stops the rest of the setup.
					foreach(JToken menuJToken in Utils.jsonObject["main_menu"]){
						TopMenuListInfo infom = new TopMenuListInfo();
						infom.Name = menuJToken["name"].ToString();
						infom.Type = menuJToken["type"].ToString();
						itemsTop.Add(infom);						
					}
				}
				// Builds the bottom bar. `total` counts every main_menu entry, whatever its type,
				// so only entries at positions 1 to 5 can get a button. An entry in those
				// positions with a type not listed below uses up its slot without producing a
				// button.
				foreach(JToken menuJToken in Utils.jsonObject["main_menu"]){
					System.Console.WriteLine(menuJToken["id"]);
					System.Console.WriteLine(menuJToken["type"]);
					System.Console.WriteLine(menuJToken["name"]);
					
					LinearLayout rlBottomButton = new LinearLayout(this);
					rlBottomButton.Orientation = Orientation.Vertical;
					// -1 is MATCH_PARENT. The weight of 1 makes all buttons share the bar's width
					// equally.
					LinearLayout.LayoutParams paramSeparatorBottomBar1 = new LinearLayout.LayoutParams(-1, -1, 1.0f);
					rlBottomButton.LayoutParameters = paramSeparatorBottomBar1;
					
					ImageView cevaImage = new ImageView(this);
					TextView cevaHerTxt = new TextView(this);
					LinearLayout.LayoutParams cevaParamSeparator1 = new LinearLayout.LayoutParams(-1, -1, 1.0f);
					
					
					// The icon and label share the button's height through their weights, 1 and 2.
					LinearLayout.LayoutParams cevaParamSeparator2 = new LinearLayout.LayoutParams(-1, -1, 2);
					cevaImage.SetAdjustViewBounds(true);
					// fromDpToPx turns dp into pixels, so the 5dp top margin keeps the same
					// physical size on every screen density.
					cevaParamSeparator1.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
					cevaImage.LayoutParameters = cevaParamSeparator1;
					cevaHerTxt.LayoutParameters = cevaParamSeparator2;
					
					// The size is already converted to pixels, so Px is the unit passed here.
					// Passing the raw 12 with the default unit would apply the scale twice.
					cevaHerTxt.SetTextSize (Android.Util.ComplexUnitType.Px, Utils.fromDpToPx(12));
					cevaHerTxt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
					cevaHerTxt.Gravity = GravityFlags.CenterHorizontal;
					
					
					total = total + 1;
					rlBottomButton.SetBackgroundResource(Resource.Drawable.keeper_linearlayout_bg);
					// Each recognised type follows the same pattern with its own pair of icons.
					// The item whose id equals the shown moduleId gets the "_full" icon, the
					// titlu_selectie colour and Selected = true, and every other item gets the
					// plain icon and the titlu colour.
					if (menuJToken["type"].ToString().Equals("page") && total <= 5) {
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_page_bar_bottom_full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    // Type and id are copied into locals, so each button's handler keeps
						    // the values of its own menu entry and not those of a later loop pass.
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						    
						} else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_page_bar_bottom);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
					 	    bottomBar.AddView(rlBottomButton);
						}
					}
					else if (menuJToken["type"].ToString().Equals("contact")  && total <= 5) {
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_contact_bar_bottom_full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						    } else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_contact_bar_bottom);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
					     	bottomBar.AddView(rlBottomButton);
						}
					}
					else if (menuJToken["type"].ToString().Equals("news") && total <= 5) {
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_news_bar_bottom_full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						} else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_news_bar_bottom);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						}
					}
					else if (menuJToken["type"].ToString().Equals("events")   && total <= 5)
					{
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_events_bar_bottom_full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						} else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_events_bar_bottom);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
					     	bottomBar.AddView(rlBottomButton);
						}
					}
					else if (menuJToken["type"].ToString().Equals("simple-catalog") && total <= 5) {
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_simple_bull_bar_bottom_full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						} else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_simple_bull_bar_bottom);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						}
					}
					else if (menuJToken["type"].ToString().Equals("photos") && total <= 5) {
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_photos_bar_bottom__full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						} else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_photos_bar_bottom_);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						}
					}
					else if (menuJToken["type"].ToString().Equals("order-catalog")  && total <= 5) {
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_order_bar_bottom_full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						} else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_order_bar_bottom);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						}
					} 
					else if (menuJToken["type"].ToString().Equals("request-report")  && total <= 5) {
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_stats_bull_bottom_full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						} else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_stats_bull_bottom);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						}
					}
				}
				
				
				// the first 5 main_menu items are in the bottom bar, the rest go to the more menu				
				if (itemsTop.Count >= 5) {
					itemsTop.RemoveRange(0, 5);
				} else  {
					itemsTop.Clear();
				}
				
				// add default buttons in more menu
				TopMenuListInfo itemInvite = new TopMenuListInfo();
				itemInvite.Type = "invite";
				itemsTop.Add(itemInvite);
				TopMenuListInfo itemSettings = new TopMenuListInfo();
				itemSettings.Type = "settings";
				itemsTop.Add(itemSettings);
				// The content entry appears only when the user info has salesAgent equal to
				// "true", ignoring case. A missing object or key leaves it out.
				if (Utils.userInfoJsonObject != null) {
					if (Utils.userInfoJsonObject["salesAgent"] != null) {
						if (Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true")) {						
							TopMenuListInfo itemContent = new TopMenuListInfo();
							itemContent.Type = "content";
							itemsTop.Add(itemContent);
						}
					}
				}
				
				LayoutInflater layoutInflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
				// The popup content is inflated once here and reused on every opening of the more
				// menu.
				popupView = layoutInflater.Inflate (Resource.Layout.MenuListView, null,false);
				menuListView = popupView.FindViewById<ListView>(Resource.Id.menuListView);
					
					
					// Tapping this image slides the menu out and closes it, as done in
					// OnMenuSliderImgClick.
					sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.sliderImgMenu);
					
						
						sliderImgMenu.Click += OnMenuSliderImgClick;
				// The adapter shows itemsTop in list order, so the click position is also the
				// index into itemsTop.
				menuListView.Adapter = new TopMenuListAdapter(this, itemsTop);				
				// item click
				menuListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnMenuListViewClick);

				// Restoring the PIN popup is posted through a worker thread and RunOnUiThread, so
				// the dialog is shown after OnCreate has finished, not during it.
				if (bundle != null) {
					
						if (bundle.GetBoolean ("showPopUpContentSave")) {
							
							// ShowPinPopUp must run first, because it assigns the pin and
							// nameClient fields that the saved text is written into.
							ThreadStart showPinPopUpContentStart = delegate
							{
								RunOnUiThread(() =>  { 
									ShowPinPopUp();						
									if (bundle.GetString("txtPinSave") != null) {
										pin.Text = bundle.GetString("txtPinSave");
									}
									if (bundle.GetString("txtNameSave") != null) {
										nameClient.Text = bundle.GetString("txtNameSave");
									}
								});		
							};
							new Thread(showPinPopUpContentStart).Start();
					}
				}
			}
			catch(Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
		
		/// <summary>
		/// Stores the popup's open state and typed text only while showPopUpContent is true. The
		/// pager position is always stored, and OnCreate reads it back as "curentImageItem".
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState)
		{
			try {
				// pin and nameClient are set whenever showPopUpContent is true, because
				// ShowPinPopUp assigns them before it sets the flag.
				if (showPopUpContent) {
					outState.PutBoolean ("showPopUpContentSave", true);
					if (pin.Text != null) {
						outState.PutString("txtPinSave", pin.Text);
					}
					if (nameClient.Text != null) {
						outState.PutString("txtNameSave", nameClient.Text);
					}
				} else {
					outState.PutBoolean ("showPopUpContentSave", false);
				}
				outState.PutBoolean ("showPopUpContentSave", false);			
				// viewPager is set in OnCreate. If OnCreate failed before reaching it, this line
				// throws, and the exception is caught and logged.
				outState.PutInt ("curentImageItem", viewPager.CurrentItem);
			} catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
			
		}
		
		/// <summary>
		/// Darkens the menu button while it is pressed and opens the more-menu popup when the
		/// finger lifts.
		/// </summary>
		void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
		{
			try{
				ImageView btnTopBarMenu = (ImageView)sender;
				// Multiplying by grey (100,100,100) darkens the icon to about 40% of each colour
				// channel while it is held.
				if (e.Event.Action == MotionEventActions.Down) {
					btnTopBarMenu.SetColorFilter (new Color (100,100,100), PorterDuff.Mode.Multiply);
				}
				
				if (e.Event.Action == MotionEventActions.Cancel) {
					btnTopBarMenu.ClearColorFilter();
				}
				
				// The popup opens only on Up, so a press that ends in Cancel (for example a drag
				// off the button) just clears the tint.
				if (e.Event.Action == MotionEventActions.Up) {
					btnTopBarMenu.ClearColorFilter();
					popupWindow = new PopupWindow (this);
					popupWindow.Touchable = true;
					popupWindow.Focusable = true;
					popupWindow.OutsideTouchable = true;
					// The width is taken from a dimension resource and the height fills the
					// screen, so the menu is a full-height panel on the right.
					float setwidthoftablepopUp = Resources.GetDimension(Resource.Dimension.abc_search_view_preferred_width);
					popupWindow.Width = (int)setwidthoftablepopUp;
					popupWindow.Height = (int)ViewGroup.LayoutParams.FillParent;
					popupWindow.OutsideTouchable = false;
					popupWindow.ContentView = popupView;
					popupWindow.SetBackgroundDrawable(new BitmapDrawable());
					// popupView is reused across openings. It can still be attached to the
					// previous popup's container, and Android refuses to place a view that still
					// has a parent.
					if (popupView.Parent != null)
            		{
                		((ViewGroup)popupView.Parent).RemoveView(popupView);                
            		}
					
            		// Kept so the slide-out in OnMenuSliderImgClick and the listener callback can
            		// animate the same content.
            		view = popupWindow.ContentView;
					popupWindow.ShowAtLocation ((View)sender, GravityFlags.Right | GravityFlags.Top, 0, 0);
					
					TranslateAnimation slideImage = new TranslateAnimation(400, 0, 0, 0);
					slideImage.Duration = 500;
					slideImage.SetAnimationListener(this);
					
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}
		
		/// <summary>
		/// Handles a pick in the more menu. The popup is dismissed first, then the action is chosen
		/// by the item's Type, compared in lower case.
		/// </summary>
		void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try{
				popupWindow.Dismiss();
				// settings opens the language setup screen. SingleTop means an instance already on
				// top of the stack receives the intent instead of a new one being created.
				if (itemsTop[e.Position].Type.ToLower().Equals("settings")){
					
					Intent intent = new Intent (this, typeof(LanguageSetupActivity));
					intent.SetFlags(ActivityFlags.SingleTop);
					StartActivity (intent);
				} 
				else if (itemsTop[e.Position].Type.ToLower().Equals("content")){
					string errorLog = string.Empty;
					if (Utils.CheckModules4Loader(this, out errorLog))
					{
					ShowPinPopUp();
					}
					else
					{
						Utils.displayMessage("Error", errorLog, this);
					}
				}
				else if (itemsTop[e.Position].Type.ToLower().Equals("invite")){
					string message = string.Empty;
					// Only "it" and "en" have a text. For any other language the progress dialog
					// has an empty message.
					if (Utils.selectedLanguage == "it")
					{
						message = "Attendere";
					}
					else if (Utils.selectedLanguage == "en")
					{
						message = "Wait";
					}
					
					var progressDialog = ProgressDialog.Show(this, string.Empty, message, false);
					
					// The invite runs off the UI thread after a one-second wait, with the progress
					// dialog visible meanwhile. The dismiss is posted back to the UI thread
					// because dialogs may only be touched there.
					ThreadPool.QueueUserWorkItem(o => {
						
						
						Thread.Sleep(1000);
						
						InviteFriend inviteFriend = new InviteFriend ();
						inviteFriend.InviteFriendAlert (this);
						
						RunOnUiThread(()=>{
							progressDialog.Dismiss();
						});
					});
				}
				else {
					// A position here is a main_menu entry that did not fit in the bottom bar, so
					// its main_menu index is the position plus 5. Example: position 1 maps to
					// main_menu[6]. int.TryParse writes 0 into module_id3 when the id is not a
					// number, so the initial 1 does not survive a failed parse.
					int module_id3 = 1;
					int.TryParse(Utils.jsonObject["main_menu"][e.Position+5]["id"].ToString(), out module_id3);
					
					switch(Utils.jsonObject["main_menu"][e.Position+5]["type"].ToString()){
						case "contact":
							Intent ctIntent = new Intent (this, typeof(ContactModuleActivity));
							ctIntent.SetFlags(ActivityFlags.SingleTop);
							ctIntent.PutExtra("moduleId", module_id3);
							StartActivity (ctIntent);
							break;
						case "page":
							Intent pgIntent = new Intent (this, typeof(PageModuleActivity));
							pgIntent.SetFlags(ActivityFlags.SingleTop);
							pgIntent.PutExtra("moduleId", module_id3);
							StartActivity (pgIntent);
							break;
						case "simple-catalog":
							Intent cgIntent = new Intent (this, typeof(CatalogCategoryListActivity));
							cgIntent.SetFlags(ActivityFlags.SingleTop);
							cgIntent.PutExtra("moduleId", module_id3);
							StartActivity (cgIntent);
							break;
						case "order-catalog":
							// When Utils.getNumberofOrders() is true, the order history screen
							// opens instead of the order catalog. Both receive the same module id.
							Intent bIntent;
							// check for bascket history
							if (Utils.getNumberofOrders()) 
							{
								bIntent = new Intent (this, typeof(MyBasketHistoryActivity));
							}
							else
							{
								bIntent = new Intent (this, typeof(OrderCatalogModuleActivity));
							}					
							bIntent.SetFlags(ActivityFlags.SingleTop);
							bIntent.PutExtra("moduleId", module_id3);
							StartActivity (bIntent);
							break;
						case "news":
							Intent nIntent = new Intent (this, typeof(NewsModuleActivity));
							nIntent.SetFlags(ActivityFlags.SingleTop);
							nIntent.PutExtra("moduleId", module_id3);
							StartActivity (nIntent);
							break;
						case "events":
							Intent eIntent = new Intent (this, typeof(EventsModuleActivity));
							eIntent.SetFlags(ActivityFlags.SingleTop);
							eIntent.PutExtra("moduleId", module_id3);
							StartActivity (eIntent);
							break;
						case "photos":
							Intent pIntent = new Intent (this, typeof(PhotoGaleryModuleActivity));
							pIntent.SetFlags(ActivityFlags.SingleTop);
							pIntent.PutExtra("moduleId", module_id3);
							StartActivity (pIntent);
							break;
						case "request-report":
							Intent rIntent = new Intent (this, typeof(RequestModuleActivity));
							rIntent.SetFlags(ActivityFlags.SingleTop);
							rIntent.PutExtra("moduleId", module_id3);
							StartActivity (rIntent);
							break;
					}
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}
		
		/// <summary>
		/// Opens the module for a bottom-bar button from the type and id that the button captured.
		/// Types not listed do nothing.
		/// </summary>
		void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
		{
			try{
				// A non-numeric id makes Convert.ToInt32 throw. The catch logs it and no screen
				// opens.
				int moduleId = Convert.ToInt32(id);
				switch(type){
					case "contact":
						Intent ctIntent = new Intent (this, typeof(ContactModuleActivity));
						ctIntent.SetFlags(ActivityFlags.SingleTop);
						ctIntent.PutExtra("moduleId", moduleId);
						StartActivity (ctIntent);
						break;
					case "page":
						Intent pgIntent = new Intent (this, typeof(PageModuleActivity));
						pgIntent.SetFlags(ActivityFlags.SingleTop);
						pgIntent.PutExtra("moduleId", moduleId);
						StartActivity (pgIntent);
						break;
					case "news":
						Intent nIntent = new Intent (this, typeof(NewsModuleActivity));
						nIntent.SetFlags(ActivityFlags.SingleTop);
						nIntent.PutExtra("moduleId", moduleId);
						StartActivity (nIntent);
						break;
					case "simple-catalog":
						Intent cgIntent = new Intent (this, typeof(CatalogCategoryListActivity));
						cgIntent.SetFlags(ActivityFlags.SingleTop);
						cgIntent.PutExtra("moduleId", moduleId);
						StartActivity (cgIntent);
						break;
					case "events":
						Intent eIntent = new Intent (this, typeof(EventsModuleActivity));
						eIntent.SetFlags(ActivityFlags.SingleTop);
						eIntent.PutExtra("moduleId", moduleId);
						StartActivity (eIntent);
						break;
					case "photos":
						Intent pIntent = new Intent (this, typeof(PhotoGaleryModuleActivity));
						pIntent.SetFlags(ActivityFlags.SingleTop);
						pIntent.PutExtra("moduleId", moduleId);
						StartActivity (pIntent);
						break;
					case "request-report":
						Intent rIntent = new Intent (this, typeof(RequestModuleActivity));
						rIntent.SetFlags(ActivityFlags.SingleTop);
						rIntent.PutExtra("moduleId", moduleId);
						StartActivity (rIntent);
						break;
					case "order-catalog":
						Intent oIntent;
						// check for bascket history
						if (Utils.getNumberofOrders()) 
						{
							oIntent = new Intent (this, typeof(MyBasketHistoryActivity));
						}
						else
						{
							oIntent = new Intent (this, typeof(OrderCatalogModuleActivity));
						}					
						oIntent.SetFlags(ActivityFlags.SingleTop);
						oIntent.PutExtra("moduleId", moduleId);
						StartActivity (oIntent);
						break;
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}
		
		/// <summary>
		/// Slides the menu content 400 pixels to the right over 500 ms. A worker thread started in
		/// parallel dismisses the popup after the same 500 ms, and the animation's AnimationEnd
		/// also dismisses it.
		/// </summary>
		void OnMenuSliderImgClick (object sender, EventArgs e)
		{
			Thread thread = new Thread(new ThreadStart(this.TimeoutBeforeFinish));
			
			TranslateAnimation slideImage = new TranslateAnimation(0, 400, 0, 0);
			slideImage.Duration = 500;
			view.StartAnimation(slideImage);
			
			slideImage.AnimationEnd += OnAniamtionEnd;
			thread.Start();
		}
		
		/// <summary>
		/// Closes the more-menu popup when the slide-out animation ends.
		/// </summary>
		void OnAniamtionEnd(object sender, Animation.AnimationEndEventArgs e)
		{
			popupWindow.Dismiss ();
		}

		/// <summary>
		/// Runs when an existing instance receives a new intent, for example through SingleTop. It
		/// rebuilds the title, pager, dots and bottom bar for the new module id, but leaves
		/// itemsTop and the more menu as OnCreate built them.
		/// </summary>
		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);
			try {
						// The stored Intent is replaced, so OnResume and any later reads see the
						// extras of the new intent and not the first one.
						Intent = intent;
			Animation animIN = AnimationUtils.LoadAnimation (this, Resource.Drawable.abc_fade_in);
			catalogModuleContentbg.Animation = animIN;
			catalogModuleContentbg.StartAnimation(animIN);
			Utils.loadApplicationData();
			// The old adapter is detached before the lookup, so if the new module has no
			// categories the pager is left empty and does not keep the previous pages.
			viewPager.Adapter = null;
			// get the module id
			int moduleId = intent.GetIntExtra("moduleId", 1);
			// Unlike OnCreate, there is no saved bundle here, so the category always comes from
			// the intent.
			int categIndex = intent.GetIntExtra("categIndex", 0);
				
			// get the page module default data
			foreach(JToken moduleJToken in Utils.jsonObject["client_modules"]){
				System.Console.WriteLine(moduleJToken["id"]);
				if (moduleJToken["id"].ToString().Equals(moduleId.ToString())) {
					currentPageModuleJToken = moduleJToken;
					
					break;
				}
			} 
			txtTitle.SetText("No data", TextView.BufferType.Normal);
				if (currentPageModuleJToken != null) {
					if (currentPageModuleJToken["fields_content"] != null) {
						string displayLanguageCode = String.Empty;
						string availableLanguageCode = Utils.getAvailableLanguage(currentPageModuleJToken["fields_content"]);
						if (Utils.selectedLanguage != String.Empty && currentPageModuleJToken["fields_content"][Utils.selectedLanguage] != null) {
							displayLanguageCode = Utils.selectedLanguage;
						} else {
							displayLanguageCode = availableLanguageCode;
						}
						if (availableLanguageCode != String.Empty && displayLanguageCode != String.Empty) {
							string module_title = currentPageModuleJToken["fields_content"][displayLanguageCode]["title"].ToString();
							
							txtTitle.SetText(module_title, TextView.BufferType.Normal);
							
							// get the categories
							JToken categoriesJToken = currentPageModuleJToken["fields_content"][displayLanguageCode]["categories"];
							JToken prod = currentPageModuleJToken["fields_content"][displayLanguageCode]["products"];
							if (categoriesJToken != null) {
								if (categoriesJToken.HasValues) {								
									
									nmAdapter = new CatalogModulePagerAdapter(SupportFragmentManager, this, viewPager, categoriesJToken, prod, txtTitle.Text, moduleId);
									viewPager.Adapter = nmAdapter;
					
									if (categIndex < categoriesJToken.Count()) {
										viewPager.CurrentItem = categIndex;
									}
									
																	
								}
							}	
							
							// display image slider dots
							idxSliderImgs.RemoveAllViews();
							for (int i = 0; categoriesJToken != null && i < categoriesJToken.Count(); i++) {
								LayoutInflater layoutInflater1 = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
								entryLayout = layoutInflater1.Inflate (Resource.Layout.SliderImg, idxSliderImgs, false);
								ImageView sliderBtn = entryLayout.FindViewById<ImageView>(Resource.Id.sliderBtn);
								listImg.Add(sliderBtn);
								if (i == categIndex)
								{
									sliderBtn.SetImageResource(Resource.Drawable.idx_slider_selected_button);
								}
								if (categoriesJToken.Count() == 1) {
									sliderBtn.Visibility = ViewStates.Gone;
								}
								idxSliderImgs.AddView(entryLayout);
							}
							// This adds another PageSelected handler on top of the one added in
							// OnCreate. Each handler clears and rebuilds the dots, so after all of
							// them have run the row shows the dots of the last handler added.
							viewPager.PageSelected += delegate(object sender, Android.Support.V4.View.ViewPager.PageSelectedEventArgs e) {
								
								idxSliderImgs.RemoveAllViews();
								for (int i = 0; i < categoriesJToken.Count(); i++) {
									LayoutInflater layoutInflater1 = (LayoutInflater)GetSystemService (LayoutInflaterService);
									entryLayout = layoutInflater1.Inflate (Resource.Layout.SliderImg, idxSliderImgs, false);
									ImageView sliderBtn = entryLayout.FindViewById<ImageView>(Resource.Id.sliderBtn);
									listImg.Add(sliderBtn);
									if (i == viewPager.CurrentItem)
									{
										sliderBtn.SetImageResource(Resource.Drawable.idx_slider_selected_button);
									}
									if (categoriesJToken.Count() == 1) {
										sliderBtn.Visibility = ViewStates.Gone;
									}
									idxSliderImgs.AddView(entryLayout);
								}							
							};
						}			
					}				
				}	
				// The bar is emptied before the same five-slot loop as in OnCreate runs again, now
				// marking the new moduleId as selected.
				if (bottomBar != null)
				{
					bottomBar.RemoveAllViews();
				}
				// set the top-menu items & actions
				int total = 0;
				
				// The rules are the same as in OnCreate: `total` counts every entry, only
				// positions 1 to 5 can get a button, and the entry whose id equals moduleId is
				// shown selected.
				foreach(JToken menuJToken in Utils.jsonObject["main_menu"]){
					System.Console.WriteLine(menuJToken["id"]);
					System.Console.WriteLine(menuJToken["type"]);
					System.Console.WriteLine(menuJToken["name"]);
					
					LinearLayout rlBottomButton = new LinearLayout(this);
					rlBottomButton.Orientation = Orientation.Vertical;
					LinearLayout.LayoutParams paramSeparatorBottomBar1 = new LinearLayout.LayoutParams(-1, -1, 1.0f);
					rlBottomButton.LayoutParameters = paramSeparatorBottomBar1;
					
					ImageView cevaImage = new ImageView(this);
					TextView cevaHerTxt = new TextView(this);
					LinearLayout.LayoutParams cevaParamSeparator1 = new LinearLayout.LayoutParams(-1, -1, 1.0f);
					
					
					LinearLayout.LayoutParams cevaParamSeparator2 = new LinearLayout.LayoutParams(-1, -1, 2);
					cevaImage.SetAdjustViewBounds(true);
					cevaParamSeparator1.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
					cevaImage.LayoutParameters = cevaParamSeparator1;
					cevaHerTxt.LayoutParameters = cevaParamSeparator2;
					
					cevaHerTxt.SetTextSize (Android.Util.ComplexUnitType.Px, Utils.fromDpToPx(12));
					cevaHerTxt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
					cevaHerTxt.Gravity = GravityFlags.CenterHorizontal;
					
					
					total = total + 1;
					rlBottomButton.SetBackgroundResource(Resource.Drawable.keeper_linearlayout_bg);
					if (menuJToken["type"].ToString().Equals("page") && total <= 5) {
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_page_bar_bottom_full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						    
						} else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_page_bar_bottom);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
					 	    bottomBar.AddView(rlBottomButton);
						}
					}
					else  if (menuJToken["type"].ToString().Equals("contact")  && total <= 5) {
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_contact_bar_bottom_full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						    } else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_contact_bar_bottom);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
					     	bottomBar.AddView(rlBottomButton);
						}
					}
					else  if (menuJToken["type"].ToString().Equals("news") && total <= 5) {
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_news_bar_bottom_full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						} else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_news_bar_bottom);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						}
					}
					else  if (menuJToken["type"].ToString().Equals("events")   && total <= 5)
					{
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_events_bar_bottom_full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						} else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_events_bar_bottom);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
					     	bottomBar.AddView(rlBottomButton);
						}
					}
					else  if (menuJToken["type"].ToString().Equals("simple-catalog") && total <= 5) {
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_simple_bull_bar_bottom_full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						} else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_simple_bull_bar_bottom);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						}
					}
					else  if (menuJToken["type"].ToString().Equals("photos") && total <= 5) {
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_photos_bar_bottom__full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						} else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_photos_bar_bottom_);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						}
					}
					else  if (menuJToken["type"].ToString().Equals("order-catalog")  && total <= 5) {
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_order_bar_bottom_full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						} else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_order_bar_bottom);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						}
					} 
					else  if (menuJToken["type"].ToString().Equals("request-report")  && total <= 5) {
						if (menuJToken["id"].ToString().Equals(moduleId.ToString())) {
						    rlBottomButton.Selected = true;
						    cevaImage.SetImageResource(Resource.Drawable.buton_stats_bull_bottom_full);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu_selectie));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						} else {
						    cevaImage.SetImageResource(Resource.Drawable.buton_stats_bull_bottom);
						    cevaHerTxt.Text = menuJToken["name"].ToString();
						    cevaHerTxt.SetTextColor(Resources.GetColor (Resource.Color.titlu));
						    rlBottomButton.AddView(cevaImage);
						    rlBottomButton.AddView(cevaHerTxt);
						    string menuType = menuJToken["type"].ToString();
						    string menuid = menuJToken["id"].ToString();
						    rlBottomButton.Click += (sender,  e) => {
								OnBottomBarTouch(sender, e, menuType, menuid);
							};
						    bottomBar.AddView(rlBottomButton);
						}
					}
				}
				
				// Asks the runtime for a collection after the old views and adapter have been
				// dropped.
				GC.Collect ();

			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
			
		}
		
		/// <summary>
		/// If the activity was opened from a notification, the server is told that the notification
		/// was read. The network call runs on a thread-pool thread, so the UI is not blocked.
		/// </summary>
		protected override void OnResume ()
		{
			base.OnResume ();
			try{
				// Read from this.Intent, which OnNewIntent replaces, so the check follows the
				// latest intent.
				bool fromNotification = this.Intent.GetBooleanExtra("fromNotification", false);
				if (fromNotification) {
					// send "I read it" message
					string notificationId = this.Intent.GetStringExtra("notificationId");
					// The time is taken when OnResume runs, before the work is queued, in local
					// time. InvariantCulture keeps the digits and separators the same whatever the
					// device locale is.
					var dateNow = DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
					// The notification id is appended directly to the URL. A null id gives the
					// base URL alone, because string concatenation treats null as empty.
					ThreadPool.QueueUserWorkItem(o => {
					try {
					var request = (HttpWebRequest)WebRequest.Create (Consts.API_POST_NOTIFICATION_URL + notificationId);
					request.ContentType = "application/json";
					request.Method = "POST";
					
					// The request and the response are handled on a worker thread. Any network or
					// parse error is caught and logged, and the screen still shows.
					using (var streamWriter = new StreamWriter (request.GetRequestStream ())) {
						// The body is a one-field JSON object built by hand. The timestamp format
						// contains no quotes or backslashes, so no escaping is needed.
						string json = "{\"dateRead\":\"" + dateNow + "\"}";
						
						streamWriter.Write (json);
						streamWriter.Flush ();
						streamWriter.Close ();
						
						// The response is expected to be a JSON object. Only its "success" value
						// is logged, and a body that is not JSON throws inside the try, where it
						// is logged.
						var httpResponse = (HttpWebResponse)request.GetResponse ();
						using (var streamReader = new StreamReader (httpResponse.GetResponseStream ())) {
							var result = streamReader.ReadToEnd ();
							JObject jsonObject = JObject.Parse (result);	
							if (jsonObject != null) {
								if (jsonObject["success"] != null) {
									Android.Util.Log.Info ("PushSharp-GCM", jsonObject["success"].ToString());
								}
							}
						}
					}
					} catch (Exception ex) {
						Utils.writeToDeviceLog(ex);
					}
					});
					
				}
			}catch(Exception ex){ 
				Utils.writeToDeviceLog(ex);
			}
		}
		
		protected override void OnPause ()
		{
			base.OnPause ();
			
			try{
				
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}
		
		/// <summary>
		/// Asks the runtime for a collection each time the activity leaves the screen.
		/// </summary>
		protected override void OnStop ()
		{
			base.OnStop ();
			GC.Collect ();
		}
		
		/// <summary>
		/// After the base teardown, the content tree is walked to drop drawable callbacks and
		/// dispose the child views' managed wrappers.
		/// </summary>
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			
			try{
				
				
				
				// The root can be null if OnCreate failed before FindViewById assigned it.
				if (catalogModuleContentbg != null){
					unbindDrawables(catalogModuleContentbg);
				}

				GC.Collect ();

			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}

		}
		
		/// <summary>
		/// Works through the view tree depth-first: first the view's own background, then each
		/// child in turn, then the container is emptied.
		/// </summary>
		private void unbindDrawables(View rootView)
		{
			try{			
				if (rootView.Background != null) {
					// A drawable keeps a callback reference to its view. Clearing it stops a
					// drawable shared elsewhere from keeping this view tree alive.
					rootView.Background.SetCallback(null);
				}
				 
				if (rootView is ViewGroup) {
					// Each child is handled first and then disposed, so its own children are
					// released before its managed wrapper goes.
					for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++) {
						unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
						((ViewGroup)rootView).GetChildAt(i).Dispose();
					}
					 
					// AdapterView subclasses such as ListView throw UnsupportedOperationException
					// from RemoveAllViews. That case is ignored so the walk goes on for the other
					// views.
					try {
						((ViewGroup)rootView).RemoveAllViews();
					} catch (Java.Lang.UnsupportedOperationException) {}
				}
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}
		
		/// <summary>
		/// Shows the PIN and client dialog. The client list comes from storage and can be picked
		/// from, deleted from, and added to when a new name passes the PIN check. A valid entry
		/// opens ContentLoaderActivity for that client.
		/// </summary>
		void ShowPinPopUp ()
		{
			try{
				LayoutInflater layoutInflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
				// This local popupView hides the field of the same name, so the more-menu content
				// is not touched here.
				View popupView = layoutInflater.Inflate (Resource.Layout.PopupContentPinNew, null, false);	
		
				TextView txtpinNumber = popupView.FindViewById<TextView>(Resource.Id.txtpinNumber);
				TextView txtPopUpClientListTitle = popupView.FindViewById<TextView>(Resource.Id.txtPopUpClientListTitle);
				TextView txtClientName = popupView.FindViewById<TextView>(Resource.Id.txtClientName);
		
				pin = popupView.FindViewById<EditText> (Resource.Id.pin);
				nameClient = popupView.FindViewById<EditText> (Resource.Id.nameClient);
				
				Button btnPopOk = popupView.FindViewById<Button> (Resource.Id.btnPopOk);
				Button btnPopCancelPin = popupView.FindViewById<Button> (Resource.Id.btnPopCancelPin);
				ListView listClients = popupView.FindViewById<ListView> (Resource.Id.listClients);

				pin.SetTypeface (TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				nameClient.SetTypeface (TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				
				btnPopOk.SetTypeface (TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				btnPopCancelPin.SetTypeface (TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				
				
				txtpinNumber.SetTypeface (TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				txtPopUpClientListTitle.SetTypeface (TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				txtClientName.SetTypeface (TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				
				// Only "it" and "en" fill these texts. For any other language the labels keep the
				// layout's text and the messages stay empty.
				string btnCancel = string.Empty;
				string messagedelete = string.Empty;
				string messagePIN = string.Empty;
				string messageClient = string.Empty;
				string messageWrongPIN = string.Empty;
				string messageInternet = string.Empty;
				if (Utils.selectedLanguage == "it") {
					txtpinNumber.Text = "Si prega di inserire il PIN:";
					txtClientName.Text = "Nome del cliente:";
					txtPopUpClientListTitle.Text = "Elenco clienti:";
					btnCancel = "Esci";
					messagedelete = "Vuoi eliminare il record?";
					messagePIN = "Inserire PIN!";
					messageClient = "Inserire il nome del cliente!";
					messageWrongPIN = "PIN sbagliato";
					messageInternet = "Nessuna connessione Internet!";
				} else if (Utils.selectedLanguage == "en") {
					txtpinNumber.Text = "Please insert Pin number:";
					txtClientName.Text = "Client name:";
					txtPopUpClientListTitle.Text = "List of Clients:";
					btnCancel = "Cancel";
					messagedelete = "Do you want to delete the record?";
					messagePIN = "Insert PIN!";
					messageClient = "Insert client name!";
					messageWrongPIN = "Wrong PIN";
					messageInternet = "No Internet Connection!";
				}
				
				btnPopCancelPin.Text = btnCancel;
				
				//Create PopupWindow
				AlertDialog popupWindowPin = new AlertDialog.Builder (this).Create ();
				// A transparent window background lets the inflated layout define the dialog's
				// look. SetCanceledOnTouchOutside(false) stops a tap outside from closing it while
				// fields are being filled.
				popupWindowPin.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable (Android.Graphics.Color.Transparent));
				popupWindowPin.SetCanceledOnTouchOutside(false);
				popupWindowPin.SetView(popupView, 0, 0, 0, 0);
				
				// load the client from db and fill the popup list
				Utils.clients = Utils.LoadClientModules4Loader();
				if (Utils.clients == null) {
					Utils.clients = new List<ClientModules> ();
				}
		
				PopupListAdapter adapterList = new PopupListAdapter(this, Utils.clients);
				
				listClients.Adapter = adapterList;
				// Tapping a client copies its name into the name field. The index is the same
				// because the adapter shows Utils.clients in order.
				listClients.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e) {
					OnListItemClick (sender, e, nameClient);
				};
				// A long press asks for confirmation. On OK the client at that position is
				// removed, the list is saved, and a new adapter is attached so the list shows the
				// change.
				listClients.ItemLongClick += delegate(object sender, AdapterView.ItemLongClickEventArgs e) {
					listClients.InvalidateViews ();
					AlertDialog alertDialog = new AlertDialog.Builder (this).Create ();
					alertDialog.SetMessage (messagedelete);					
					alertDialog.SetButton("OK", delegate(object sender1, DialogClickEventArgs e1) 
					{
						Utils.clients.RemoveAt(e.Position);
						Utils.SaveClientModules4Loader(this);
						adapterList = new PopupListAdapter(this, Utils.clients);
						listClients.Adapter = adapterList;
					});
					alertDialog.SetButton2(btnCancel, delegate(object sender1, DialogClickEventArgs e1) {alertDialog.Dismiss();});
					alertDialog.Show ();
				};
				
				// Each empty field gets a red hint. The name check decides the path: an empty name
				// stops here, while a filled name goes on to the internet and PIN checks even when
				// the PIN is empty. An empty PIN then fails the length check and shows the
				// wrong-PIN hint.
				btnPopOk.Click += (object sender3, EventArgs e3) => {
					if (pin.Text == string.Empty) {
						pin.Hint = messagePIN;
						pin.SetHintTextColor (Android.Graphics.Color.ParseColor ("#fffe0000"));
					}
					if (nameClient.Text == string.Empty) {
						nameClient.Hint = messageClient;
						nameClient.SetHintTextColor (Android.Graphics.Color.ParseColor ("#fffe0000"));
					} else if (Utils.testForInternet ()) {
						// The PIN must pass Utils.checkPin and be exactly 4 characters long. A
						// failure clears the field and shows the wrong-PIN hint in red, and the
						// dialog stays open.
						if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4) {
							// clientName
							string clientName = nameClient.Text.ToString();
							// save the client into db
							// clientname existent
							try {
								// Single throws when there is no client with this name, ignoring
								// case, and the catch adds one. Example: with clients ["Rossi"],
								// typing "rossi" matches the existing entry, so nothing is added
								// and the index is 0.
								ClientModules cl = Utils.clients.Single (cl1 => cl1.Clientname.ToLower().Equals(clientName.ToLower()));
							} catch {
								ClientModules cl = new ClientModules { Clientname = clientName };
								Utils.clients.Add (cl);
							}
							// Saved before the index is looked up, so a new client is stored
							// before the loader screen starts.
							Utils.SaveClientModules4Loader(this);
							// The second lookup finds the entry just found or added. Its position
							// in the list is the index passed to the loader.
							ClientModules cl3 = Utils.clients.Single(cl1 => cl1.Clientname.ToLower().Equals(clientName.ToLower()));
							int clientIndex = Utils.clients.IndexOf(cl3);
							
							// ContentLoaderActivity receives the typed name and the list index.
							// The dialog closes after the activity has been started.
							Intent intent = new Intent (this, typeof(ContentLoaderActivity));
							intent.SetFlags (ActivityFlags.SingleTop);
							intent.PutExtra ("nameClient", clientName);
							intent.PutExtra ("ClientIndex", clientIndex);
							StartActivity (intent);
							popupWindowPin.Dismiss ();
						} else {
							pin.Text = string.Empty;
							pin.Hint = messageWrongPIN;
							pin.SetHintTextColor (Android.Graphics.Color.ParseColor ("#fffe0000"));
						}
					}
					else {
						// Without an internet connection, the dialog closes and an error is shown.
						// The typed text is not kept.
						popupWindowPin.Dismiss ();
						Utils.displayError (messageInternet, this);
					}
				};
					// Every way the dialog closes (OK path, cancel, no internet) ends up here, so
					// showPopUpContent is false again before the next state save.
					popupWindowPin.DismissEvent += delegate(object sender1, EventArgs e1) {
						showPopUpContent = false;
					};
				btnPopCancelPin.Click += (object sender4, EventArgs e4) => {
					popupWindowPin.Dismiss ();
				};
				
				// The flag is set after Show. If Show throws, the catch logs the exception and the
				// flag stays false.
				popupWindowPin.Show ();
				showPopUpContent = true;
			}catch(Exception ex){
				Utils.writeToDeviceLog(ex);
			}
		}
		
		/// <summary>
		/// Copies the tapped client's name into the given field. The position indexes
		/// Utils.clients, which backs the popup list.
		/// </summary>
		void OnListItemClick (object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
		{
			txtNameClient.Text = Utils.clients[e.Position].Clientname;
		}
		

		// -- ANIM 
		
		void Animation.IAnimationListener.OnAnimationEnd (Android.Views.Animations.Animation animation)
		{
		}
		
		/// <summary>
		/// Only OnAnimationStart does any work in this listener.
		/// </summary>
		void Animation.IAnimationListener.OnAnimationRepeat (Android.Views.Animations.Animation animation)
		{
		}
		
		/// <summary>
		/// When an animation reporting to this listener starts, it is also started on the menu
		/// content held in `view`.
		/// </summary>
		void Animation.IAnimationListener.OnAnimationStart (Android.Views.Animations.Animation animation)
		{
			view.StartAnimation (animation);
		}

		/// <summary>
		/// Runs on the worker thread from OnMenuSliderImgClick. It waits the 500 ms of the
		/// slide-out, then dismisses the popup on the UI thread, because popups may only be touched
		/// there.
		/// </summary>
		private void TimeoutBeforeFinish()
		{
			try {
				Thread.Sleep(500);

				RunOnUiThread(() => { popupWindow.Dismiss (); Console.WriteLine ("DISMIS"); } );
				
			} catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

	
	}
}

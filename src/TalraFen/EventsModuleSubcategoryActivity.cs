/*
 * Shows a swipeable pager of events for one module, with a dot indicator under it, a bottom
 * navigation bar and a sliding top menu, all built from the global JSON held in Utils. OnCreate
 * and OnNewIntent each read the module id, page title, start index and a serialized events array
 * from the intent, rebuild the request/report category list through
 * PopulateListRequestAndReporting, and then hand both to EventsModulePagerAdapter. Bottom bar
 * buttons go through OnBottomBarTouch and top menu rows through OnMenuListViewClick, and both
 * start other activities chosen by module type. The PIN popup opened from the top menu shares its
 * open flag and text fields with OnSaveInstanceState, which lets OnCreate reopen it after the
 * activity is recreated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Android;
using Android.Support.V4;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Android.Views;
using Android.Content;
using Android.App;
using Android.Views.Animations;
using Android.Support.V4.Widget;
using Android.Graphics.Drawables;
using Android.Content.PM;
using Android.Graphics;
using Java.Text;
using Android.Net;
using Android.Provider;
using System.IO;
using Xamarin.Facebook.Share.Widget;
using Android.Database;
using Android.Locations;
using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Gms.Location;
using Xamarin.Facebook;
using Newtonsoft.Json.Linq;
using Com.Pull.To.Refresh;


namespace TalraFen
{
    /// <summary>
    /// The activity implements Animation.IAnimationListener so that it can be passed as the
    /// listener of the slide-in animation built in OnTopBarMenuBtnTouch.
    /// </summary>
    [Activity(Label = "EventsModuleSubcategoryActivity" , Theme = "@style/noAnimTheme", HardwareAccelerated = true)]
	public class EventsModuleSubcategoryActivity : BaseFragmentActivity, Animation.IAnimationListener
    {
	    /// <summary>
	    /// The client_modules entry whose id matches moduleId, found by a linear search in OnCreate
	    /// and in OnNewIntent; it stays null when no entry matches.
	    /// </summary>
	    JToken currentPageModuleJToken;
		RelativeLayout topBarLayout;
		LinearLayout bgLayout;
		TextView txtTitle;
		LinearLayout bottomBar;
		/// <summary>
		/// Rebuilt on every top-bar button release, and closed by a menu row click, by the
		/// slide-out animation end or by TimeoutBeforeFinish.
		/// </summary>
		PopupWindow popupWindow;
		/// <summary>
		/// Inflated once in OnCreate and reused as the content of each new popupWindow, so it must
		/// be detached from its previous parent before each reuse.
		/// </summary>
		View popupView;
		ListView menuListView;
		ViewPager viewPager;
		/// <summary>
		/// Recreated on each OnCreate and OnNewIntent from the parsed events array; it is not built
		/// at all when the array is empty.
		/// </summary>
		EventsModulePagerAdapter nmAdapter;

	    /// <summary>
	    /// Rows of the top menu popup; OnMenuListViewClick indexes this list by row position, so
	    /// its order must match the adapter built from it.
	    /// </summary>
	    List<TopMenuListInfo> itemsTop;
		ImageView sliderImgMenu;
		/// <summary>
		/// The popup's content view, kept so that OnMenuSliderImgClick can run the slide-out
		/// animation on it.
		/// </summary>
		View view;
		/// <summary>
		/// Set by PopulateListRequestAndReporting to true only when some request category in the
		/// selected language lists this module; passed to the pager adapter.
		/// </summary>
		bool showRequest;
		LinearLayout idxSliderImgs;
		/// <summary>
		/// Holds the last inflated indicator dot; each rebuild loop overwrites it on every pass.
		/// </summary>
		View entryLayout;

	    /// <summary>
	    /// The field that PopulateListRequestAndReporting fills; a local variable of the same name
	    /// inside that method holds each single category while it is being built.
	    /// </summary>
	    List<CategoryReportRequest> requestReportList;

	    /// <summary>
	    /// pin and nameClient are assigned only by ShowPinPopUp, so they are null until the popup
	    /// has been opened at least once.
	    /// </summary>
	    EditText pin;
	    EditText nameClient;
	    /// <summary>
	    /// True from the moment ShowPinPopUp builds the dialog until the dialog's DismissEvent
	    /// fires; OnSaveInstanceState reads it to decide whether to save the field texts.
	    /// </summary>
	    private bool showPopUpContent;

	    /// <summary>
	    /// Defaults to 1 when the intent has no moduleId extra; it is compared as a string with the
	    /// id fields in the JSON, so "7" matches 7 but "07" does not.
	    /// </summary>
	    int moduleId;

        protected override void OnCreate(Bundle bundle)
        {
            // Base setup must run before SetContentView and before the intent and bundle are read.
            base.OnCreate(bundle);
          
            try
            {
				// Loads the shared JSON into Utils first, because every later step reads
				// Utils.jsonObject, and the category list is rebuilt from Utils state as well.
				Utils.loadApplicationData();

				SetContentView(Resource.Layout.EventsModuleSubcategoryLayout);
				// Keeps the keyboard hidden when the screen opens and pans the window instead of
				// resizing it when the keyboard does appear.
				Window.SetSoftInputMode(SoftInput.StateAlwaysHidden | SoftInput.AdjustPan);

	            // A missing title extra becomes an empty string, so the title view is always given
	            // a non-null text.
	            string pageTitle = Intent.GetStringExtra("pageTitle") != null ? Intent.GetStringExtra("pageTitle") : "";
                moduleId = Intent.GetIntExtra("moduleId", 1);

	            // Takes the first entry whose id matches and stops there, so with duplicate ids
	            // the earliest entry wins.
	            foreach (JToken clientModule in Utils.jsonObject["client_modules"])
	            {
                    System.Console.WriteLine(clientModule["id"]);
                    if (clientModule["id"].ToString().Equals(moduleId.ToString()))
                    {
                        currentPageModuleJToken = clientModule;
                        break;
                    }
                }
	            // A fresh start takes the index from the intent, while a recreation takes the page
	            // saved by OnSaveInstanceState, so a rotation keeps the user on the same event.
	            int eventIndex = 0;
                
				if (bundle == null)
	            {
					eventIndex = Intent.GetIntExtra("eventIndex", 0);
	            }
				else
		        {
			        // The key spelling "curentImageItem" must stay identical to the key written in
			        // OnSaveInstanceState, or the saved page is lost and 0 is used.
			        eventIndex = bundle.GetInt("curentImageItem", 0);
		        }
					
					
	            var eventString = Intent.GetStringExtra("eventsArrayString");
				// A missing or malformed events string throws here, and the catch at the end of
				// OnCreate logs it and skips all of the remaining setup.
				var eventsArrayJToken = JToken.Parse(eventString);

				bgLayout = FindViewById<LinearLayout>(Resource.Id.bgLayout);
				txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
				ImageView decorator = FindViewById<ImageView>(Resource.Id.topbar_dec_btn);

				topBarLayout = FindViewById<RelativeLayout>(Resource.Id.TopBarLayout);
				viewPager = FindViewById<ViewPager>(Resource.Id.eventsViewPager);
				idxSliderImgs = FindViewById<LinearLayout>(Resource.Id.indexSliderImgs);

				// Must run before the adapter is built, because it sets requestReportList and
				// showRequest, which the adapter constructor receives.
				PopulateListRequestAndReporting();

				// With an empty array no adapter is attached and the pager stays blank; the
				// indicator loop below then adds no dots.
				if (eventsArrayJToken != null && eventsArrayJToken.Count() > 0)
		        {
					nmAdapter = new EventsModulePagerAdapter(this.SupportFragmentManager, this,
						viewPager,  
						eventsArrayJToken, moduleId, requestReportList, showRequest
					);

					viewPager.Adapter = nmAdapter;
					viewPager.SetPageTransformer(true, new DepthPageTransformer());

					// An index past the end is ignored, leaving the pager on its default first
					// page; for example, with 3 events and eventIndex 5 nothing is set.
					if (eventIndex < eventsArrayJToken.Count())
						viewPager.CurrentItem = eventIndex;
		        }

				bottomBar = FindViewById<LinearLayout>(Resource.Id.bottom_bar);

	            // The background layout pops in each time the screen is shown; OnNewIntent repeats
	            // the same animation when the activity is reused.
	            Animation animation = AnimationUtils.LoadAnimation(this, Resource.Animation.pop_in_animation);
				bgLayout.Animation = animation;
				bgLayout.StartAnimation(animation);

				txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);

				// A touch handler rather than a click handler, because it needs the Down, Up and
				// Cancel phases to darken the button and then open the menu.
				decorator.Touch += OnTopBarMenuBtnTouch;

				txtTitle.Text = pageTitle;

				// Builds one dot per event; for example, with 4 events and eventIndex 2 the third
				// dot gets the current-index icon and the others keep the layout's own image.
				for (int i = 0; i < eventsArrayJToken.Count(); i++)
				{
					// The dots are inflated without attaching, so that they can be added
					// explicitly after the icon and visibility have been set.
					LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
					entryLayout = layoutInflater.Inflate(Resource.Layout.IndexbarImageLayout, idxSliderImgs, false);

					ImageView imgEntry = entryLayout.FindViewById<ImageView>(Resource.Id.imgIndex);

					listImg.Add(imgEntry);

					if (i == eventIndex)
						imgEntry.SetImageResource(Resource.Drawable.slider_current_index_icon);
										
					// With a single event the lone dot is hidden, since there is nothing to page
					// between.
					if(eventsArrayJToken.Count() == 1)
						imgEntry.Visibility = ViewStates.Gone;

					idxSliderImgs.AddView(entryLayout);
				}

				// The whole indicator row is cleared and rebuilt on every page change,
				// highlighting the dot whose index equals the pager's current item.
				viewPager.PageSelected += (sender, e) =>
				{

					idxSliderImgs.RemoveAllViews();

					for (int i = 0; i < eventsArrayJToken.Count(); i++)
					{
						LayoutInflater inflater = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);
						entryLayout = inflater.Inflate(Resource.Layout.IndexbarImageLayout, idxSliderImgs, false);

						ImageView imgEntry = entryLayout.FindViewById<ImageView>(Resource.Id.imgIndex);

						listImg.Add(imgEntry);

						if (i == viewPager.CurrentItem)
							imgEntry.SetImageResource(Resource.Drawable.slider_current_index_icon);
												
						if(eventsArrayJToken.Count() == 1)
							imgEntry.Visibility = ViewStates.Gone;

						idxSliderImgs.AddView(entryLayout);
					}
				};
				// k counts the bottom bar slots used so far; items of type home-page are uncounted
				// again, so at most five non-home buttons are built.
				int k = 0;
				itemsTop = new List<TopMenuListInfo>();
				// Collects every non-home main_menu item in order; after the bottom bar is built,
				// the first five of them are removed, and whatever is left goes into the top menu.
				if(Utils.jsonObject["main_menu"]!= null)
                foreach (JToken topMenuItem in Utils.jsonObject["main_menu"])
				{
					TopMenuListInfo item = new TopMenuListInfo();
					item.Name = topMenuItem["name"].ToString();
					item.Type = topMenuItem["type"].ToString();
					item.Id = topMenuItem["id"].ToString();

					if(!item.Type.Equals("home-page"))
					itemsTop.Add(item);
				}

				// Each main_menu item whose type is known and that falls within the first five
				// counted slots gets a vertical button holding an icon and a label; the button for
				// moduleId is marked selected.
				foreach (JToken menuItem in Utils.jsonObject["main_menu"])
				{
                    Console.WriteLine(menuItem["id"]);
                    Console.WriteLine(menuItem["type"]);
                    Console.WriteLine(menuItem["name"]);
                    LinearLayout buttonLayout = new LinearLayout(this);
	                buttonLayout.Orientation = Orientation.Vertical;
	                // Weight 1 with MatchParent gives every bottom bar button an equal share of
	                // the bar's width.
	                LinearLayout.LayoutParams linearLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1);
					buttonLayout.LayoutParameters = linearLayoutParams;
					ImageView imageView = new ImageView(this);
                    TextView textView = new TextView(this);
	                LinearLayout.LayoutParams IVP = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1);
					// Inside a button, the icon gets weight 1 and the label weight 2 of the
					// vertical space.
					LinearLayout.LayoutParams TVP = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 2);
                    
				    imageView.SetAdjustViewBounds(true);
					IVP.SetMargins(0, Utils.fromDpToPx( 5), 0, 0);
	                imageView.LayoutParameters = IVP;
	                textView.LayoutParameters = TVP;
		            // 12 dp is converted to pixels and applied in the Px unit, so the label size
		            // follows screen density but not the system font scale.
		            textView.SetTextSize(ComplexUnitType.Px, (float)Utils.fromDpToPx(12));
					textView.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
					textView.Gravity = GravityFlags.CenterHorizontal;
                    // The counter is raised before the type test, so a later item of an unknown
                    // type still uses up one of the five slots. For example, with items home-page,
                    // page, news, contact, events, photos, order-catalog: home-page ends at k = 0,
                    // page through photos take k = 1 to 5, and order-catalog reaches k = 6 and is
                    // skipped.
                    k++;
                    buttonLayout.SetBackgroundResource(Resource.Drawable.bottombar_bkg);
                    if (menuItem["type"].ToString().Equals("home-page"))
                    {
                        // Undoes the increment above, so the home entry takes no slot and gets no
                        // button here.
                        k--;
                    }
                    else if (menuItem["type"].ToString().Equals("page") && k <= 5)
	                {
                        // The entry for the module being shown gets the selected state, the _sel
                        // icon and the selected font color; every other entry gets the normal icon
                        // and color.
                        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
                        {
                            buttonLayout.Selected = true;
                            imageView.SetImageResource(Resource.Drawable.text_sel);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            // The type and id are copied into locals declared inside this block,
                            // so each button's click lambda keeps its own values rather than
                            // reading the loop variable later.
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                        else
                        {
                            imageView.SetImageResource(Resource.Drawable.text);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
	                }
                    else if (menuItem["type"].ToString().Equals("contact") && k <= 5)
	                {
                        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
                        {
                            buttonLayout.Selected = true;
                            imageView.SetImageResource(Resource.Drawable.contacts_sel);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                        else
                        {
                            imageView.SetImageResource(Resource.Drawable.contacts);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                    }
                    else if (menuItem["type"].ToString().Equals("news") && k <= 5)
                    {
                        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
                        {
                            buttonLayout.Selected = true;
                            imageView.SetImageResource(Resource.Drawable.news_sel);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                        else
                        {
                            imageView.SetImageResource(Resource.Drawable.news);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                    }
                    else if (menuItem["type"].ToString().Equals("events") && k <= 5)
                    {
                        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
                        {
                            buttonLayout.Selected = true;
                            imageView.SetImageResource(Resource.Drawable.events_sel);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                        else
                        {
                            imageView.SetImageResource(Resource.Drawable.events);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                    }
                    else if (menuItem["type"].ToString().Equals("simple-catalog") && k <= 5)
                    {
                        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
                        {
                            buttonLayout.Selected = true;
                            imageView.SetImageResource(Resource.Drawable.catalog_sel);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                        else
                        {
                            imageView.SetImageResource(Resource.Drawable.catalog);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                    }
                    else if (menuItem["type"].ToString().Equals("photos") && k <= 5)
                    {
                        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
                        {
                            buttonLayout.Selected = true;
                            imageView.SetImageResource(Resource.Drawable.photo_gallery_sel);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                        else
                        {
                            imageView.SetImageResource(Resource.Drawable.photo_gallery);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                    }
                    else if (menuItem["type"].ToString().Equals("order-catalog") && k <= 5)
                    {
                        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
                        {
                            buttonLayout.Selected = true;
                            imageView.SetImageResource(Resource.Drawable.order_sel);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                        else
                        {
                            imageView.SetImageResource(Resource.Drawable.order);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                    }
                    else if (menuItem["type"].ToString().Equals("request-report") && k <= 5)
                    {
                        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
                        {
                            buttonLayout.Selected = true;
                            imageView.SetImageResource(Resource.Drawable.request_sel);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                        else
                        {
                            imageView.SetImageResource(Resource.Drawable.request);
                            textView.Text = menuItem["name"].ToString();
                            textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
                            buttonLayout.AddView(imageView);
                            buttonLayout.AddView(textView);
                            String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
                        }
                    }

	            }
                // Drops the items already shown in the bottom bar; for example, with 7 non-home
                // items the top menu keeps items 6 and 7, and with 5 or fewer items it keeps none.
                if(itemsTop.Count >= 5)
                    itemsTop.RemoveRange(0, 5);
                else
                    itemsTop.Clear();
                // The invite row has a type but no name or id; OnMenuListViewClick handles it by
                // its type alone.
                TopMenuListInfo invit = new TopMenuListInfo();
                invit.Type = "invite";
                itemsTop.Add(invit);

                // The home entry is appended only when Utils finds one, so the row count depends
                // on the configuration.
                TopMenuListInfo home = Utils.getHomePageModuleMenuEntry();
                if (home != null)
                    itemsTop.Add(home);
                TopMenuListInfo settings = new TopMenuListInfo();
                settings.Type = "settings";
                itemsTop.Add(settings);
                
                // The content row is added only when the user info has a salesAgent value equal to
                // "true" in any letter case, such as "True".
                if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
                {
                    TopMenuListInfo content = new TopMenuListInfo();
                    content.Type = "content";
                    itemsTop.Add(content);
                }

                LayoutInflater inflater = (LayoutInflater)GetSystemService(LayoutInflaterService);
                // Inflated with no parent, because the view becomes a PopupWindow's content later
                // and gets its layout from there.
                popupView = inflater.Inflate(Resource.Layout.TopMenuLayout, null, false);

				menuListView = popupView.FindViewById<ListView>(Resource.Id.topBarMenuContentListView);
				sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.slideImgMenu);

				// The slider image inside the popup closes the menu with a slide-out animation.
				sliderImgMenu.Click += OnMenuSliderImgClick;

				menuListView.Adapter = new TopMenuListAdapter(this, itemsTop);
				menuListView.ItemClick += OnMenuListViewClick;
                // When the PIN popup was open before the activity was recreated, it is reopened
                // and its field texts are restored from the bundle.
                if (bundle != null)
                    if (bundle.GetBoolean("showPopUpContentSave"))
                        new Thread(new ThreadStart(delegate
                        {
                            RunOnUiThread(new Action(() =>
                            {

                                // ShowPinPopUp must run first, since it assigns the pin and
                                // nameClient fields that the next lines fill.
                                ShowPinPopUp();
                                if (bundle.GetString("txtPinSave") != null)
                                    pin.Text = bundle.GetString("txtPinSave");
                                if (bundle.GetString("txtNameSave") != null)
                                    nameClient.Text = bundle.GetString("txtNameSave");
                            }));

                        })).Start();
            }
			catch (Exception e)
			{
				// Any failure during setup is logged, and the screen is left as far as it got.
				Utils.writeToDeviceLog(e);
			}
        }
        protected override void OnSaveInstanceState(Bundle outState)
        {
            // The base call saves the view hierarchy state before this method adds its own keys.
            base.OnSaveInstanceState(outState);
            try
            {
                // The texts are saved only while the popup is open; when it is closed, an explicit
                // false is stored so that OnCreate does not reopen it.
                if (showPopUpContent)
                {
                    outState.PutBoolean("showPopUpContentSave", true);
                    if (pin.Text != null)
                        outState.PutString("txtPinSave", pin.Text);
                    if (nameClient.Text != null)
                        outState.PutString("txtNameSave", nameClient.Text);
                }
                else
                    outState.PutBoolean("showPopUpContentSave", false);

                // Saved for OnCreate, which reads it under the same key to restore the pager page.
                outState.PutInt("curentImageItem", viewPager.CurrentItem);
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

	    /// <summary>
	    /// Rebuilds the list of request categories that belong to the current module and sets
	    /// showRequest when at least one is found. Only categories whose language matches
	    /// Utils.selectedLanguage and whose type is "request", both compared in lower case, are
	    /// considered; for example, lang "IT" and type "Request" match when the selected language
	    /// is "it". When the categories data is absent, the list is left unchanged and showRequest
	    /// stays false.
	    /// </summary>
	    public void PopulateListRequestAndReporting()
	    {
		    try
		    {
				// Reset first, so that a module without matching categories does not inherit true
				// from an earlier call.
				showRequest = false;
				if (Utils.requestReportCategories != null && Utils.requestReportCategories["categories"] != null)
				{
					// A new list is started on every call that has category data, so the
					// categories of a previous module are not carried over.
					requestReportList = new List<CategoryReportRequest>();
					foreach (JToken category in Utils.requestReportCategories["categories"])
					{
						CategoryReportRequest requestReportList = new CategoryReportRequest();
						// int.Parse throws on a non-numeric id; the catch then logs it, and the
						// list keeps only the categories added before that entry.
						requestReportList.IdCateg = int.Parse( (category["id"].ToString()));
						requestReportList.Description = category["description"].ToString();
						requestReportList.Lang = category["lang"].ToString();
						requestReportList.Type = category["type"].ToString();

						if (Utils.selectedLanguage.ToLower().Equals(requestReportList.Lang.ToLower()) &&
						    category["type"].ToString().ToLower() == "request")
						{
							// The category is added once for each module entry that matches
							// moduleId, and each time its ModuleList holds just that one module.
							foreach (JToken moduleCat in category["modules"])
							{
								if (moduleCat["id"].ToString().Equals(moduleId.ToString()))
								{
									var moduleList = new List<ModuleCategory>();
									ModuleCategory moduleCategory = new ModuleCategory();
									moduleCategory.Id = int.Parse((moduleCat["id"].ToString()));
									moduleCategory.ModuleName = moduleCat["name"].ToString();
									showRequest = true;
									moduleList.Add(moduleCategory);
									requestReportList.ModuleList = moduleList;
									this.requestReportList.Add(requestReportList);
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

		protected override void OnNewIntent(Intent intent)
        {
            // The base call must run before the intent is replaced.
            base.OnNewIntent(intent);
	        try
	        {
		        // Replaces the activity's intent, so that later reads such as the fromNotification
		        // check in OnResume see the new extras instead of the launching ones.
		        Intent = intent;

		        Animation animation = AnimationUtils.LoadAnimation(this, Resource.Animation.pop_in_animation);
		        bgLayout.Animation = animation;
		        bgLayout.StartAnimation(animation);

		        Utils.loadApplicationData();

		        // Detaching the old adapter first keeps the pager from showing the previous
		        // module's events while the new data is loaded.
		        viewPager.Adapter = null;

		        string pageTitle = intent.GetStringExtra("pageTitle") != null ? intent.GetStringExtra("pageTitle") : "";
		        txtTitle.Text = pageTitle;

		        moduleId = intent.GetIntExtra("moduleId", 1);

		        // Called before the adapter is rebuilt, as in OnCreate, because the new moduleId
		        // changes which categories match.
		        PopulateListRequestAndReporting();

		        foreach (JToken clientModule in Utils.jsonObject["client_modules"])
		        {
			        Console.WriteLine(clientModule["id"]);
			        if (clientModule["id"].ToString().Equals(moduleId.ToString()))
			        {
				        currentPageModuleJToken = clientModule;
				        break;
			        }
	            }
		        // Unlike OnCreate, there is no saved bundle here, so the index always comes from
		        // the new intent.
		        int eventIndex = intent.GetIntExtra("eventIndex", 0);
		        var eventString = intent.GetStringExtra("eventsArrayString");

		        var eventsArrayJToken = JToken.Parse(eventString);

		        if (eventsArrayJToken != null && eventsArrayJToken.Count() > 0)
		        {
			        nmAdapter = new EventsModulePagerAdapter(this.SupportFragmentManager, this, viewPager, eventsArrayJToken, moduleId, requestReportList, showRequest);

			        viewPager.Adapter = nmAdapter;
			        if (eventIndex < eventsArrayJToken.Count())
				        viewPager.CurrentItem = eventIndex;
		        }
		        // The old dots are removed before the new set is added, so the indicator matches
		        // the new event count.
		        idxSliderImgs.RemoveAllViews();

		        for (int i = 0; i < eventsArrayJToken.Count(); i++)
		        {
			        LayoutInflater inflater = (LayoutInflater) this.GetSystemService(Context.LayoutInflaterService);
			        entryLayout = inflater.Inflate(Resource.Layout.IndexbarImageLayout, idxSliderImgs, false);

			        ImageView imgEntry = entryLayout.FindViewById<ImageView>(Resource.Id.imgIndex);

			        listImg.Add(imgEntry);

			        if (i == eventIndex)
				        imgEntry.SetImageResource(Resource.Drawable.slider_current_index_icon);

			        if (eventsArrayJToken.Count() == 1)
				        imgEntry.Visibility = ViewStates.Gone;

			        idxSliderImgs.AddView(entryLayout);
		        }

		        // Rebuilds the indicator for the new events array on each page change, in the same
		        // way as the handler in OnCreate.
		        viewPager.PageSelected += (sender, e) =>
		        {
			        idxSliderImgs.RemoveAllViews();

			        for (int i = 0; i < eventsArrayJToken.Count(); i++)
			        {
				        LayoutInflater inflater = (LayoutInflater) GetSystemService(Context.LayoutInflaterService);
				        entryLayout = inflater.Inflate(Resource.Layout.IndexbarImageLayout, idxSliderImgs, false);

				        ImageView imgEntry = entryLayout.FindViewById<ImageView>(Resource.Id.imgIndex);

				        listImg.Add(imgEntry);

				        if (i == viewPager.CurrentItem)
					        imgEntry.SetImageResource(Resource.Drawable.slider_current_index_icon);

				        if (eventsArrayJToken.Count() == 1)
					        imgEntry.Visibility = ViewStates.Gone;

				        idxSliderImgs.AddView(entryLayout);
			        }
		        };
                // The bottom bar is cleared and rebuilt with the new moduleId, so that the
                // selected button follows the module now shown.
                if(bottomBar != null)
		        bottomBar.RemoveAllViews();
		        // Same slot counting as in OnCreate: home-page items are uncounted, and only the
		        // first five counted items of known types get buttons.
		        int k = 0;
		        foreach (JToken menuItem in Utils.jsonObject["main_menu"])
		        {
                    Console.WriteLine(menuItem["id"]);
                    Console.WriteLine(menuItem["type"]);
                    Console.WriteLine(menuItem["name"]);
                    LinearLayout buttonLayout = new LinearLayout(this);
			        buttonLayout.Orientation = Orientation.Vertical;
			        LinearLayout.LayoutParams linearLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1);


			        buttonLayout.LayoutParameters = linearLayoutParams;
			        ImageView imageView = new ImageView(this);
			        TextView textView = new TextView(this);
			        LinearLayout.LayoutParams imgParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1);
			        LinearLayout.LayoutParams textParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 2);

			        imageView.SetAdjustViewBounds(true);
			        imgParams.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
			        imageView.LayoutParameters = imgParams;
			        textView.LayoutParameters = textParams;
			        textView.SetTextSize(Android.Util.ComplexUnitType.Px, Utils.fromDpToPx(12));
			        textView.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
			        textView.Gravity = GravityFlags.CenterHorizontal;
			        k++;
			        buttonLayout.SetBackgroundResource(Resource.Drawable.bottombar_bkg);
			        if (menuItem["type"].ToString().Equals("home-page"))
			        {
				        k--;
			        }
			        else if (menuItem["type"].ToString().Equals("page") && k <= 5)
			        {
				        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
				        {
					        buttonLayout.Selected = true;
					        imageView.SetImageResource(Resource.Drawable.text_sel);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
				        else
				        {
					        imageView.SetImageResource(Resource.Drawable.text);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
			        }
			        else if (menuItem["type"].ToString().Equals("contact") && k <= 5)
			        {
				        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
				        {
					        buttonLayout.Selected = true;
					        imageView.SetImageResource(Resource.Drawable.contacts_sel);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
				        else
				        {
					        imageView.SetImageResource(Resource.Drawable.contacts);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
			        }
			        else if (menuItem["type"].ToString().Equals("news") && k <= 5)
			        {
				        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
				        {
					        buttonLayout.Selected = true;
					        imageView.SetImageResource(Resource.Drawable.news_sel);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
				        else
				        {
					        imageView.SetImageResource(Resource.Drawable.news);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
			        }
			        else if (menuItem["type"].ToString().Equals("events") && k <= 5)
			        {
				        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
				        {
					        buttonLayout.Selected = true;
					        imageView.SetImageResource(Resource.Drawable.events_sel);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
				        else
				        {
					        imageView.SetImageResource(Resource.Drawable.events);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
			        }
			        else if (menuItem["type"].ToString().Equals("simple-catalog") && k <= 5)
			        {
				        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
				        {
					        buttonLayout.Selected = true;
					        imageView.SetImageResource(Resource.Drawable.catalog_sel);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
				        else
				        {
					        imageView.SetImageResource(Resource.Drawable.catalog);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
			        }
			        else if (menuItem["type"].ToString().Equals("photos") && k <= 5)
			        {
				        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
				        {
					        buttonLayout.Selected = true;
					        imageView.SetImageResource(Resource.Drawable.photo_gallery_sel);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
				        else
				        {
					        imageView.SetImageResource(Resource.Drawable.photo_gallery);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
			        }
			        else if (menuItem["type"].ToString().Equals("order-catalog") && k <= 5)
			        {
				        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
				        {
					        buttonLayout.Selected = true;
					        imageView.SetImageResource(Resource.Drawable.order_sel);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
                            String menuid = menuItem["id"].ToString();
                            buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(buttonLayout);
				        }
				        else
				        {
					        imageView.SetImageResource(Resource.Drawable.order);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
			        }
			        else if (menuItem["type"].ToString().Equals("request-report") && k <= 5)
			        {
				        if (menuItem["id"].ToString().Equals(moduleId.ToString()))
				        {
					        buttonLayout.Selected = true;
					        imageView.SetImageResource(Resource.Drawable.request_sel);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_sel_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
				        else
				        {
					        imageView.SetImageResource(Resource.Drawable.request);
					        textView.Text = menuItem["name"].ToString();
					        textView.SetTextColor(Resources.GetColor(Resource.Color.nav_norm_font_color));
					        buttonLayout.AddView(imageView);
					        buttonLayout.AddView(textView);
					        String menuType = menuItem["type"].ToString();
					        String menuid = menuItem["id"].ToString();
					        buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
					        bottomBar.AddView(buttonLayout);
				        }
			        }
		        }
		        // Asks the runtime to collect after the old adapter and views have been replaced.
		        GC.Collect();
		    }
		    catch (Exception e)
		    {
				Utils.writeToDeviceLog(e);
	        }
			
        }
		
		protected override void OnResume()
		{
			base.OnResume();
			try
			{
				// When the screen was opened from a notification, the notification's id is posted
				// as read. This runs on each resume while that intent is current.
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
		    // Requests a collection each time the screen leaves the foreground.
		    GC.Collect();
	    }

		protected override void OnDestroy()
		{
			// The base call runs first; the drawable cleanup that follows only touches the view
			// tree.
			base.OnDestroy();
			try
			{
				// The whole tree under the background layout is unbound, which covers the pager
				// and the bars inside it.
				if (bgLayout != null)
				{
					unbindDrawables(bgLayout);
				}
				GC.Collect();
			}
			catch(Exception e)
			{
				Utils.writeToDeviceLog(e);
			}
		}

		/// <summary>
		/// Walks the view tree depth first: each view's background loses its callback so the
		/// drawable no longer refers to the view, and each child is unbound, then its managed
		/// wrapper is disposed. Finally the group's children are removed.
		/// </summary>
		void unbindDrawables(View rootView)
		{
			try
			{
				if (rootView.Background != null)
				{
					// Without this, a drawable that outlives the view would keep calling back into
					// it.
					rootView.Background.SetCallback(null);
				}
				if (rootView is ViewGroup)
				{
					for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++)
					{
						unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
						((ViewGroup)rootView).GetChildAt(i).Dispose();
					}
					// AdapterView subclasses throw UnsupportedOperationException on
					// RemoveAllViews, so the exception is swallowed here and the walk continues.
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
		/// Gives touch feedback on the top-bar button and opens the slide-in menu when the finger
		/// is lifted; a cancelled gesture only restores the button's color.
		/// </summary>
		void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
		{
			try
			{
				ImageView btn = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down)
				{
					// A multiply filter with (100, 100, 100) scales each color channel by 100/255,
					// darkening the icon to roughly 40 percent while it is pressed.
					btn.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					btn.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					btn.ClearColorFilter();

					// A new PopupWindow is created on each release, reusing the single popupView
					// inflated in OnCreate.
					popupWindow = new PopupWindow(this);
					popupWindow.Touchable = true;
					popupWindow.Focusable = true;
					popupWindow.OutsideTouchable = true;
					// The width comes from a dimension resource, while the height fills the
					// screen.
					float width = Resources.GetDimension(Resource.Dimension.TopMenuWidth);
					popupWindow.Width = (int)width;
					popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
					// This later assignment is the one that takes effect, so touches outside the
					// popup end up with OutsideTouchable set to false.
					popupWindow.OutsideTouchable = false;
					popupWindow.ContentView = popupView;
					popupWindow.SetBackgroundDrawable(new BitmapDrawable());
                    // A view can have only one parent, so the shared popupView is detached from
                    // the previous popup's container before being set again.
                    if (popupView.Parent != null)
                        ((ViewGroup)popupView.Parent).RemoveView(popupView);

                    view = popupWindow.ContentView;
					// Anchored at the top right of the window that holds the button, with no
					// offset.
					popupWindow.ShowAtLocation(sender as ImageView, GravityFlags.Right | GravityFlags.Top, 0, 0);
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
		/// Closes the popup first and then acts on the row's type: settings, content and invite are
		/// handled here, and the other types open the matching module activity with that module's
		/// id.
		/// </summary>
		void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{

				popupWindow.Dismiss();
				// The row type is read from itemsTop by position, so itemsTop must stay in step
				// with the adapter it was given.
				if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
				{
					Intent intent = new Intent(this, typeof(LanguageSetupActivity));
					intent.SetFlags(ActivityFlags.ReorderToFront);
					StartActivity(intent);
				}
				else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
				{
					String clientmessage = string.Empty;
					// The PIN popup opens only when CheckModules4Loader succeeds; otherwise its
					// out message is shown in an error dialog.
					if (Api.CheckModules4Loader(this, out clientmessage))
					{
						ShowPinPopUp();
					}
					else
					{
						Utils.displayMessage("Error", clientmessage, this);
					}
				}
                else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
                {
                    String message = "";
                    // Languages other than it and en leave the progress message empty.
                    if (Utils.selectedLanguage == "it")
                    {
                        message = "Attendere";
                    }
                    else if (Utils.selectedLanguage == "en")
                    {
                        message = "Wait";
                    }
                    ProgressDialog progressDialog = ProgressDialog.Show(this, "", message, false);
                    // The pool thread waits one second, calls InviteFriendAlert from that thread,
                    // and then posts the dismissal of the progress dialog back to the UI thread.
                    ThreadPool.QueueUserWorkItem(new WaitCallback((state) =>
                    {
                        Thread.Sleep(1000);
                        new InviteFriend().InviteFriendAlert(this);
                        RunOnUiThread(new Action(() =>
                        {
                            progressDialog.Dismiss();
                        }));
                    }));
                }

                else
				{
					// TryParse sets menuId to 0 when the id is missing or not a number, so the
					// started activity then receives 0.
					int menuId = 1;
					// The item is taken from the list's adapter indexer rather than from itemsTop.
					TopMenuListInfo menuItem = ((TopMenuListAdapter)((ListView)sender).Adapter)[e.Position];
					string menuType = menuItem.Type;

					int.TryParse(menuItem.Id, out menuId);

					switch (menuType)
					{
						case "contact":
							Intent intent = new Intent(this, typeof(ContactModuleActivity));
							intent.SetFlags(ActivityFlags.ReorderToFront);
							intent.PutExtra("moduleId", menuId);
							StartActivity(intent);
							break;
						case "page":
							Intent intent2 = new Intent(this, typeof(PageModuleActivity));
							intent2.SetFlags(ActivityFlags.ReorderToFront);
							intent2.PutExtra("moduleId", menuId);
							StartActivity(intent2);
							break;
						case "simple-catalog":
							Intent intent3 = new Intent(this, typeof(CatalogCategoryListActivity));
							intent3.SetFlags(ActivityFlags.ReorderToFront);
							intent3.PutExtra("moduleId", menuId);
							StartActivity(intent3);
							break;
						case "order-catalog":
							Intent intent4;
							// When getNumberofOrders returns true, the basket history screen opens
							// instead of the order catalog.
							if (Utils.getNumberofOrders())
							{
								intent4 = new Intent(this, typeof(MyBasketHistoryActivity));
							}
							else
							{
								intent4 = new Intent(this, typeof(OrderCatalogModuleActivity));
							}
							intent4.SetFlags(ActivityFlags.ReorderToFront);
							intent4.PutExtra("moduleId", menuId);
							StartActivity(intent4);
							break;
						case "news":
							Intent intent5 = new Intent(this, typeof(NewsModuleActivity));
							intent5.SetFlags(ActivityFlags.ReorderToFront);
							intent5.PutExtra("moduleId", menuId);
							StartActivity(intent5);
							break;
						case "events":
							Intent intent6 = new Intent(this, typeof(EventsModuleActivity));
							intent6.SetFlags(ActivityFlags.ReorderToFront);
							intent6.PutExtra("moduleId", menuId);
							StartActivity(intent6);
							break;
						case "photos":
							Intent intent7 = new Intent(this, typeof(PhotoGaleryModuleActivity));
							intent7.SetFlags(ActivityFlags.ReorderToFront);
							intent7.PutExtra("moduleId", menuId);
							StartActivity(intent7);
							break;
						case "request-report":
							// Utils.downloadRR gates the request screen; while it is false, a
							// toast asks the user to try again, in Italian or in English.
							if (Utils.downloadRR)
							{
								Intent intent8 = new Intent(this, typeof(RequestModuleActivity));
								intent8.SetFlags(ActivityFlags.ReorderToFront);
								intent8.PutExtra("moduleId", menuId);
								StartActivity(intent8);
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
						// Only the top menu handles home-page, because the bottom bar never gets a
						// button for it.
						case "home-page":
							Intent intent9 = new Intent(this, typeof(HomePageModuelActivity));
							intent9.SetFlags(ActivityFlags.ReorderToFront);
							intent9.PutExtra("moduleId", menuId);
							StartActivity(intent9);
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
		/// Runs when a bottom bar button is clicked; type and id are the values captured when the
		/// button was built. Each known type opens its activity with ReorderToFront and the id as
		/// moduleId, and an unknown type does nothing.
		/// </summary>
		void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
        {
			try
			{
				// A non-numeric id throws a FormatException, which is caught and logged, and no
				// screen is opened.
				var moduleId = Convert.ToInt32(id);
				switch (type)
				{
					case "contact":
						Intent intent = new Intent(this, typeof(ContactModuleActivity));
						intent.SetFlags(ActivityFlags.ReorderToFront);
						intent.PutExtra("moduleId", moduleId);
						StartActivity(intent);
						break;
					case "page":
						Intent intent2 = new Intent(this, typeof(PageModuleActivity));
						intent2.SetFlags(ActivityFlags.ReorderToFront);
						intent2.PutExtra("moduleId", moduleId);
						StartActivity(intent2);
						break;
					case "news":
						Intent intent3 = new Intent(this, typeof(NewsModuleActivity));
						intent3.SetFlags(ActivityFlags.ReorderToFront);
						intent3.PutExtra("moduleId", moduleId);
						StartActivity(intent3);
						break;
					case "simple-catalog":
						Intent intent4 = new Intent(this, typeof(CatalogCategoryListActivity));
						intent4.SetFlags(ActivityFlags.ReorderToFront);
						intent4.PutExtra("moduleId", moduleId);
						StartActivity(intent4);
						break;
					case "events":
						Intent intent5 = new Intent(this, typeof(EventsModuleActivity));
						intent5.SetFlags(ActivityFlags.ReorderToFront);
						intent5.PutExtra("moduleId", moduleId);
						StartActivity(intent5);
						break;
					case "photos":
						Intent intent6 = new Intent(this, typeof(PhotoGaleryModuleActivity));
						intent6.SetFlags(ActivityFlags.ReorderToFront);
						intent6.PutExtra("moduleId", moduleId);
						StartActivity(intent6);
						break;
					case "request-report":
						if (Utils.downloadRR)
						{
							Intent intent7 = new Intent(this, typeof(RequestModuleActivity));
							intent7.SetFlags(ActivityFlags.ReorderToFront);
							intent7.PutExtra("moduleId", moduleId);
							StartActivity(intent7);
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
					case "order-catalog":
						Intent intent8;
						// The same branch as in the top menu: the basket history opens when
						// getNumberofOrders returns true.
						if (Utils.getNumberofOrders())
						{
							intent8 = new Intent(this, typeof(MyBasketHistoryActivity));
						}
						else
						{
							intent8 = new Intent(this, typeof(OrderCatalogModuleActivity));
						}
						intent8.SetFlags(ActivityFlags.ReorderToFront);
						intent8.PutExtra("moduleId", moduleId);
						StartActivity(intent8);
						break;
				}
			}
			catch(Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
		/// <summary>
		/// Every indicator rebuild appends the new dot views to this list.
		/// </summary>
		private List<ImageView> listImg = new List<ImageView>();

		/// <summary>
		/// Slides the popup content 400 px to the right over 500 ms and closes the popup when the
		/// animation ends; the worker thread also closes it after the same 500 ms, whichever runs
		/// first.
		/// </summary>
		void OnMenuSliderImgClick(object sender, EventArgs e)
		{
			Thread workerThread = new Thread(TimeoutBeforeFinish);

			TranslateAnimation animation = new TranslateAnimation(0, 400, 0, 0);
			animation.Duration = 500;
			view.StartAnimation(animation);
			animation.AnimationEnd += OnAniamtionEnd;

			workerThread.Start();
		}

		/// <summary>
		/// Handler for AnimationEnd of the slide-out animation; it closes the popup whose content
		/// has just slid away.
		/// </summary>
		void OnAniamtionEnd(object sender, Animation.AnimationEndEventArgs e)
		{
			popupWindow.Dismiss();
		}

	    /// <summary>
	    /// Builds and shows the PIN dialog for the content loader: the user types a 4-digit PIN and
	    /// a client name, or picks a saved client from the list, and on success the screen for that
	    /// client opens. It also sets showPopUpContent and assigns pin and nameClient, which
	    /// OnSaveInstanceState and the restore path in OnCreate rely on.
	    /// </summary>
	    void ShowPinPopUp()
	    {
            try
            {
                LayoutInflater inflater = (LayoutInflater)GetSystemService(LayoutInflaterService);
                View view = inflater.Inflate(Resource.Layout.ContentLoaderPopUp, null, false);

                TextView header = view.FindViewById<TextView>(Resource.Id.txtPopUp);
                TextView txtListOfClients = view.FindViewById<TextView>(Resource.Id.listOfClients);
                TextView txtClientName = view.FindViewById<TextView>(Resource.Id.txtClientName);

                pin = view.FindViewById<EditText>(Resource.Id.txtPin);
                nameClient = view.FindViewById<EditText>(Resource.Id.nameClient);
                Button btn = view.FindViewById<Button>(Resource.Id.btnClose);
                Button btnclose = view.FindViewById<Button>(Resource.Id.btnCancel);
                ListView listClients = view.FindViewById<ListView>(Resource.Id.listClients);

                pin.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                nameClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                btn.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                btnclose.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                header.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                txtListOfClients.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                txtClientName.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);


                // The texts default to empty strings, so languages other than it and en leave the
                // labels and messages blank.
                String btnCancel = "";
                String messagedelete = "";
                String messagePIN = "";
                String messageClient = "";
                String messageWrongPIN = "";
                String messageInternet = "";
                if (Utils.selectedLanguage == "it")
                {
                    header.Text = "Si prega di inserire il PIN:";
                    txtClientName.Text = "Nome del cliente:";
                    txtListOfClients.Text = "Elenco clienti:";
                    btnCancel = "Esci";
                    messagedelete = "Vuoi eliminare il record?";
                    messagePIN = "Inserire PIN!";
                    messageClient = "Inserire il nome del cliente!";
                    messageWrongPIN = "PIN sbagliato";
                    messageInternet = "Nessuna connessione Internet!";
                    
                }
                else if (Utils.selectedLanguage == "en")
                {
                    header.Text = "Please insert Pin number:";
                    txtClientName.Text = "Client name:";
                    txtListOfClients.Text = "List of Clients:";
                    btnCancel = "Cancel";
                    messagedelete = "Do you want to delete the record?";
                    messagePIN = "Insert PIN!";
                    messageClient = "Insert client name!";
                    messageWrongPIN = "Wrong PIN";
                    messageInternet = "No Internet Connection!";
                }
                btnclose.Text = btnCancel;

                AlertDialog popupWindowPin1 = new AlertDialog.Builder(this)
                    .Create();
                // The transparent window background lets the inflated layout supply the dialog's
                // whole look.
                popupWindowPin1.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
                // A touch outside does not close the dialog; only the buttons or a successful PIN
                // check do.
                popupWindowPin1.SetCanceledOnTouchOutside(false);
                popupWindowPin1.SetView(view, 0, 0, 0, 0);
                // Set before the dialog is shown, so a rotation while it is open saves its state.
                showPopUpContent = true;
                Utils.clients = Utils.LoadClientModules4Loader();

                // A null load result becomes an empty list, so the adapter and the later Add calls
                // always have a list to work on.
                if (Utils.clients == null)
                    Utils.clients = new List<ClientModules>();

                PopupListAdapter adapter = new PopupListAdapter(this, Utils.clients);
                listClients.Adapter = adapter;

                listClients.ItemClick += (sender, e) =>
                {
                    OnListItemClick(sender, e, nameClient);
                };

                // A long press asks for confirmation, then removes that client, saves the list and
                // sets a fresh adapter so the rows follow the new list.
                listClients.ItemLongClick += (sender, e) =>
                {
                    listClients.InvalidateViews();
                    AlertDialog alertDialog = new AlertDialog.Builder(this).Create();

                    alertDialog.SetMessage(messagedelete);
                    alertDialog.SetButton("OK", (sender1, e1) =>
                    {
                        // The position was captured by the long-click event, so it indexes the
                        // list as it was when the row was pressed.
                        Utils.clients.RemoveAt(e.Position);
                        Utils.SaveClientModules4Loader(this);
                        adapter = new PopupListAdapter(this, Utils.clients);
                        listClients.Adapter = adapter;
                    });
                    alertDialog.SetButton2(btnCancel, (sender1, e1) =>
                    {
                        alertDialog.Dismiss();
                    });
                    alertDialog.Show();
                };

                btn.Click += (sender3, e3) =>
                {
                    // An empty PIN only shows a red hint; the handler goes on to the name check,
                    // and a PIN that fails the check below is cleared and marked wrong.
                    if (pin.Text == "")
                    {
                        pin.Hint = messagePIN;
                        pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                    }
                    // An empty client name stops here, after its hint has been turned red.
                    if (nameClient.Text == "")
                    {
                        nameClient.Hint = messageClient;
                        nameClient.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                        return;
                    }
                    if (Utils.testForInternet())
                    {
                        // Both checkPin and an exact length of 4 are required; for example,
                        // "12345" is rejected even if checkPin accepts it.
                        if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4)
                        {
                            string clientName = nameClient.Text;
                            try
                            {
                                // Single throws when no client matches the name in lower case, and
                                // the catch then adds a new client with this name, so "Anna" and
                                // "anna" count as the same client.
                                var x = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                            }
                            catch
                            {
                                ClientModules client = new ClientModules
                                { Clientname = clientName };
                                Utils.clients.Add(client);
                            }
                            Utils.SaveClientModules4Loader(this);
                            // The client is looked up again after saving, so that its index in
                            // Utils.clients can be passed along with its name.
                            ClientModules matchingClient = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                            int clientindex = Utils.clients.IndexOf(matchingClient);
                            Intent intent = new Intent(this, typeof(ContentLoaderActivity));
                            intent.SetFlags(ActivityFlags.ReorderToFront);
                            intent.PutExtra("nameClient", clientName);
                            intent.PutExtra("ClientIndex", clientindex);
                            this.StartActivity(intent);
                            popupWindowPin1.Dismiss();
                        }
                        else
                        {
                            pin.Text = "";
                            pin.Hint = messageWrongPIN;
                            pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                        }
                    }
                    else
                    {
                        // Without an internet connection, the dialog closes before the error is
                        // shown.
                        popupWindowPin1.Dismiss();
                        Utils.displayError(messageInternet, this);
                    }
                };
                // The only place where the open flag is cleared, so every way of closing the
                // dialog resets it.
                popupWindowPin1.DismissEvent += (sender1, e1) =>
                {
                    showPopUpContent = false;
                };

                btnclose.Click += (sender4, e4) =>
                {
                    popupWindowPin1.Dismiss();
                };
                popupWindowPin1.Show();
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

		/// <summary>
		/// Copies the name of the clicked saved client into the name field, indexing Utils.clients
		/// by the row position.
		/// </summary>
		void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
		{
			txtNameClient.Text = Utils.clients[e.Position].Clientname;
		}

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
        /// <summary>
        /// Runs on the worker thread started by OnMenuSliderImgClick: it waits 500 ms, matching the
        /// slide-out duration, and then closes the popup on the UI thread, because PopupWindow may
        /// only be touched there.
        /// </summary>
        void TimeoutBeforeFinish()
        {
            try
            {
                Thread.Sleep(500);
                RunOnUiThread(new Action(() =>
                {
                    popupWindow.Dismiss();
                    Console.WriteLine("DISMIS");
                }));


            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }

        }
    }
}

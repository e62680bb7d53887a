/*
 * Shows a video gallery screen that cues list-chosen clips in an embedded YouTube player, with a
 * slide-in share panel, a bottom tab bar and a right-hand popup menu, both built from the menu
 * JSON held in Utils. OnCreate finds and wires every view, starts player setup and builds both
 * menus; the player library answers later through OnInitializationSuccess or
 * OnInitializationFailure, and until success youtubePlayer stays null and list taps can only
 * record the chosen id. Tabs and popup rows open other module activities through OnBottomBarTouch
 * and OnMenuListViewClick, each passing a "moduleId" extra, and OnNewIntent redraws the tabs when
 * this instance is reused. The popup's content row opens a PIN dialog that keeps a saved client
 * list in Utils.clients before starting the content loader.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Webkit;
using Android.Widget;
using LorlaRo;
using Com.Google.Android.Youtube.Player;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.Linq;

namespace LorlaRo
{
	/// <summary>
	/// Declares the screen to the platform as a non-launcher, hardware-accelerated activity. It
	/// extends YouTubeBaseActivity, the host type the player view requires, and implements the
	/// init, playback and animation listener interfaces so that this activity itself receives all
	/// of those callbacks.
	/// </summary>
	[Activity (Label = "Video Gallery Module Activity", MainLauncher = false, HardwareAccelerated=true)]
    public class VideoGalleryModuleActivity : YouTubeBaseActivity, IYouTubePlayerOnInitializedListener,IYouTubePlayerPlaybackEventListener,Android.Views.Animations.Animation.IAnimationListener
	{
		/// <summary>
		/// Root of the screen's layout; OnDestroy passes it to unbindDrawables to release the whole
		/// drawable and child tree.
		/// </summary>
		private LinearLayout videoGallerybg;
		private ListView videoListView;
		private LinearLayout bottomBar;
		private PopupWindow popupWindow;
		private View popupView;
		private ListView menuListView;
        /// <summary>
        /// Rows behind the video list adapter. ListviewItemClick and OnInitializationSuccess read a
        /// row's Heading as the video id to cue, so list positions must match indexes into this
        /// list.
        /// </summary>
        private List<TableItem> tableItems = new List<TableItem>();
        private RelativeLayout videoLayout;
        private RelativeLayout rlt;
        private FrameLayout frame;
        private LinearLayout l12;
        public MediaController mediaController;
        /// <summary>
        /// Key handed to YouTubePlayerView.Initialize in OnCreate before any player callback can
        /// arrive.
        /// </summary>
        public string API_KEY = "YOUR_YOUTUBE_API_KEY";
        /// <summary>
        /// Id of the clip most recently chosen. It starts with this default, is replaced by
        /// ListviewItemClick, and every share handler builds its watch URL from it, so shares
        /// always refer to the last tapped row.
        /// </summary>
        public string VIDEO_ID = "H7jtC8vjXw8";
        /// <summary>
        /// Player view set up in OnCreate; the play field is looked up from the same resource id
        /// and so refers to the same view.
        /// </summary>
        private Com.Google.Android.Youtube.Player.YouTubePlayerView vvv;
        private ImageView imgshare;
        /// <summary>
        /// Stays null until OnInitializationSuccess stores the player, which is why
        /// ListviewItemClick checks it before cueing.
        /// </summary>
        private IYouTubePlayer youtubePlayer;
        /// <summary>
        /// True only when the package manager finds the YouTube app package in OnCreate; both the
        /// list click and the init callback cue nothing and show a toast while it is false.
        /// </summary>
        private bool hasyoutube;
        /// <summary>
        /// True while the share panel lyShare is hidden and the share bar linearShare is visible.
        /// OnShareClick sets it false; OnEndShareClick and OnPlaying set it back to true.
        /// </summary>
        private bool apper;
        private LinearLayout lyShare;
        private Android.App.AlertDialog alertDialog;
        private LinearLayout linearShare;
        private ImageView backanimation;
        private YouTubePlayerView play;
        /// <summary>
        /// Popup menu rows: the main menu entries after the first five, then a settings row and,
        /// for sales agents, a content row. OnMenuListViewClick relies on this order to map a row
        /// back to its main menu index.
        /// </summary>
        private List<TopMenuListInfo> itemsTop;
        private ImageView sliderImgMenu;
        /// <summary>
        /// Content view of the most recently opened popup menu; the slide animations in
        /// OnMenuSliderImgClick and OnAnimationStart run on it.
        /// </summary>
        private View view;

		/// <summary>
		/// All setup runs in one try block, so any exception is written to the device log and the
		/// steps after it are skipped. The layout must be set before FindViewById, and
		/// Utils.loadApplicationData is called before the menu code reads Utils.jsonObject.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			try {
				SetContentView (Resource.Layout.VideoGalleryLayout);
                Utils.loadApplicationData();
				// Module id of the entry that opened this screen, 1 when the extra is absent. It
				// is compared as a string with each menu entry's id to choose the highlighted tab.
				var moduleId = Intent.GetIntExtra ("moduleId", 1);
                vvv = FindViewById<YouTubePlayerView>(Resource.Id.youtube_view);
                // Starts asynchronous player setup with this activity as listener; the outcome
                // arrives later in OnInitializationSuccess or OnInitializationFailure.
                vvv.Initialize(API_KEY,this);
                videoLayout = FindViewById<RelativeLayout>(Resource.Id.rlt);
                l12 =FindViewById<LinearLayout> (Resource.Id.l12);
                // Moves the video container to the top of its parent's drawing order so it is
                // drawn over its siblings.
                videoLayout.BringToFront();
                rlt = FindViewById<RelativeLayout> (Resource.Id.rl2);
				frame = FindViewById<FrameLayout> (Resource.Id.youtube_view_container);
				play = FindViewById<YouTubePlayerView> (Resource.Id.youtube_view);

                linearShare = FindViewById<LinearLayout>(Resource.Id.linearnaviagionshare);
                backanimation = FindViewById<ImageView>(Resource.Id.animationbackshare);
                // The back arrow slides the share panel out and the share bar slides it in; both
                // handlers coordinate through apper and linearShare.Enabled.
                backanimation.Touch += OnEndShareClick;
                linearShare.Touch += OnShareClick;
                videoListView = FindViewById<ListView>(Resource.Id.videoListView);
                videoGallerybg = FindViewById<LinearLayout>(Resource.Id.videoGallerybg);
                bottomBar = FindViewById<LinearLayout>(Resource.Id.bottomBar);
                TextView textViewTop = FindViewById<TextView>(Resource.Id.topBarTitle);
                ImageView btnMenuTop = FindViewById<ImageView>(Resource.Id.topBarMenu);
                textViewTop.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"),TypefaceStyle.Bold);

                btnMenuTop.Touch += OnTopBarMenuBtnTouch;
                // The adapter and ListviewItemClick share tableItems, so a click position is also
                // an index into that list.
                videoListView.Adapter = new VideoGalleryModuleAdapter(this, tableItems);
                videoListView.ItemClick += (sender, e) => ListviewItemClick(sender, e);
                
                lyShare = FindViewById<LinearLayout>(Resource.Id.lyshare);
                // The share panel starts hidden with apper true, the state OnShareClick expects to
                // change.
                lyShare.Visibility = ViewStates.Gone;
                apper = true;
                var faceShare = FindViewById<ImageView>(Resource.Id.btnfacebooksharevideo);
                // Each share icon posts the watch URL for the current VIDEO_ID through
                // Utils.shareText, each with its own network key.
                faceShare.Click += OnFacebookClick;

                var googleShare = FindViewById<ImageView>(Resource.Id.btngoogleplussharevideo);
                googleShare.Click += OnGoogleClick;

                var linkedInShare = FindViewById<ImageView>(Resource.Id.btnlinkedinsharevideo);
                linkedInShare.Click += OnLinkInClick;

                var twitShare = FindViewById<ImageView>(Resource.Id.btntweetsharevideo);
                twitShare.Click += OnTwitClick;
                try {
                    // GetApplicationInfo throws when the package is not installed; the empty catch
                    // absorbs that and hasyoutube keeps its default false.
                    ApplicationInfo ai = PackageManager.GetApplicationInfo("com.google.android.youtube", 0);
                    if (ai != null) {
                        hasyoutube = true;
                    }
                } catch {
                }
				//------------------------ TOP MENU LIST - HAMBURGER MENU ---------------
				int I = 0;
				// itemsTop first takes every main menu entry in order, with name and type; the top
				// menu step further down removes the entries that are eligible for bottom tabs.
				itemsTop = new List<TopMenuListInfo> ();

				if (Utils.jsonObject ["main_menu"] != null) {
					foreach (var f in Utils.jsonObject["main_menu"].Children()) {
						TopMenuListInfo fs = new TopMenuListInfo ();
						fs.Name = f ["name"].ToString (); 
						fs.Type = f ["type"].ToString ();
						itemsTop.Add (fs);                                                                
					}        
				}
				//--------------------------- BOTTOM MENU ---------------------------------------
				foreach (var f in Utils.jsonObject["main_menu"].Children()) {
					// Writes the entry's id, type and name to the console for debugging.
					System.Console.WriteLine (f["id"]);
					System.Console.WriteLine (f["type"]);
					System.Console.WriteLine (f["name"]);

					LinearLayout bottomBarTab = new LinearLayout (this);
					bottomBarTab.Orientation = Orientation.Vertical;
					// Every tab has weight 1.0, so all tabs receive equal shares of the bar's
					// spare space.
					LinearLayout.LayoutParams lp2 = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
					bottomBarTab.LayoutParameters = lp2;

					ImageView tabImage= new ImageView (this);
					TextView tabText = new TextView (this);
					// Inside a tab the image has weight 1 and the label weight 2, so the label
					// gets twice the image's share of spare space; the image also gets a 5 dp top
					// margin.
					LinearLayout.LayoutParams p = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
					LinearLayout.LayoutParams t = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 2.0f);

					tabImage.SetAdjustViewBounds (true);
					p.SetMargins (0, Utils.fromDpToPx(5), 0, 0);
					tabImage.LayoutParameters = p;
					tabText.LayoutParameters = t;
					// The size is set in pixels converted from 12 dp, so it follows screen density
					// but not the user's font scale setting.
					tabText.SetTextSize(ComplexUnitType.Px,Utils.fromDpToPx(12));
					tabText.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"),TypefaceStyle.Normal);
					tabText.Gravity = GravityFlags.Center;  
					I++;

					bottomBarTab.SetBackgroundResource (Resource.Drawable.lysubmenu);

					// Every type branch follows one pattern and differs only in its icons: when
					// the entry id equals moduleId the tab is marked Selected and uses the active
					// icon with HighlightedColorWhite text, otherwise the plain icon with
					// HighlightedColor text.
					if (f ["type"].ToString ().Equals ("page") && I <= 5) {
						if (f ["id"].ToString ().Equals (moduleId.ToString ())) {
							bottomBarTab.Selected = true;
							tabImage.SetImageResource (Resource.Drawable.pageactive);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColorWhite));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							// The type and id are read into plain strings here, so each tab's
							// delegate carries its own values; OnBottomBarTouch later switches on
							// the type and converts the id.
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						} else {
							tabImage.SetImageResource (Resource.Drawable.page);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColor));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						}
					} else if (f ["type"].ToString ().Equals ("contact") && I <= 5) {
						if (f ["id"].ToString ().Equals (moduleId.ToString ())) {
							bottomBarTab.Selected = true;
							tabImage.SetImageResource (Resource.Drawable.contactactive);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColorWhite));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						} else {
							tabImage.SetImageResource (Resource.Drawable.contact);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColor));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						}
					} else if (f ["type"].ToString ().Equals ("news") && I <= 5) {
						if (f ["id"].ToString ().Equals (moduleId.ToString ())) {
							bottomBarTab.Selected = true;
							tabImage.SetImageResource (Resource.Drawable.newsactive);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColorWhite));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						} else {
							tabImage.SetImageResource (Resource.Drawable.news);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColor));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						}
					} else if (f ["type"].ToString ().Equals ("events") && I <= 5) {
						if (f ["id"].ToString ().Equals (moduleId.ToString ())) {
							bottomBarTab.Selected = true;
							tabImage.SetImageResource (Resource.Drawable.eventsactive);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColorWhite));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						} else {
							tabImage.SetImageResource (Resource.Drawable.events);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColor));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						}
					} else if (f ["type"].ToString ().Equals ("simple-catalog") && I <= 5) {
						if (f ["id"].ToString ().Equals (moduleId.ToString ())) {
							bottomBarTab.Selected = true;
							tabImage.SetImageResource (Resource.Drawable.catalogactive);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColorWhite));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						} else {
							tabImage.SetImageResource (Resource.Drawable.catalog);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColor));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						}
					} else if (f ["type"].ToString ().Equals ("photos") && I <= 5) {
						if (f ["id"].ToString ().Equals (moduleId.ToString ())) {
							bottomBarTab.Selected = true;
							tabImage.SetImageResource (Resource.Drawable.photogalleriesactive);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColorWhite));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						} else {
							tabImage.SetImageResource (Resource.Drawable.photogalleries);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColor));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						}
					} else if (f ["type"].ToString ().Equals ("order-catalog") && I <= 5) {
						if (f ["id"].ToString ().Equals (moduleId.ToString ())) {
							bottomBarTab.Selected = true;
							tabImage.SetImageResource (Resource.Drawable.ordercatalogactive);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColorWhite));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						} else {
							tabImage.SetImageResource (Resource.Drawable.ordercatalog);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColor));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						}
					} else if (f ["type"].ToString ().Equals ("request-report") && I <= 5) {
						if (f ["id"].ToString ().Equals (moduleId.ToString ())) {
							bottomBarTab.Selected = true;
							tabImage.SetImageResource (Resource.Drawable.requestactive);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColorWhite));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						} else {
							tabImage.SetImageResource (Resource.Drawable.requests);
							tabText.Text = f["name"].ToString ();
							tabText.SetTextColor (Resources.GetColor(Resource.Color.HighlightedColor));
							bottomBarTab.AddView (tabImage);
							bottomBarTab.AddView (tabText);
							var menuType = f ["type"].ToString ();
							var menuid = f ["id"].ToString ();   
							bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender,e,menuType,menuid);};
							bottomBar.AddView (bottomBarTab);
						}
					}
				}

				// ------------------------ TOP MENU //
				if(itemsTop.Count >= 5){
					itemsTop.RemoveRange (0, 5);
				}else {
					itemsTop.Clear ();
				}

				//--- settings -----
				TopMenuListInfo tmi1 = new TopMenuListInfo ();
				tmi1.Type ="settings";               
				itemsTop.Add (tmi1);

				// A content row is added only when userInfoJsonObject exists and its salesAgent
				// value, lowercased, equals "true".
				if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true")) {
					TopMenuListInfo tmi2 = new TopMenuListInfo ();
					tmi2.Type ="content";
					itemsTop.Add (tmi2);
				}

				LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);  
				// The popup content is inflated once here and reused each time the menu opens;
				// OnTopBarMenuBtnTouch detaches it from any earlier parent before showing it
				// again.
				popupView = layoutInflater.Inflate(Resource.Layout.TopMenuLayout, null,false);
				menuListView = popupView.FindViewById<ListView>(Resource.Id.listTopMenu);
				sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.sliderTopMenu);
                // The slider image closes the open menu through OnMenuSliderImgClick.
                sliderImgMenu.Click += OnMenuSliderImgClick;

				menuListView.Adapter = new TopMenuListAdapter(this,itemsTop);
				menuListView.ItemClick += OnMenuListViewClick;  

			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

        /// <summary>
        /// With the YouTube app present, stores the tapped row's Heading as VIDEO_ID and, once the
        /// player exists, cues it so it loads without playing; VIDEO_ID is updated even before the
        /// player is ready, so share buttons already use the new id. Without the app only a toast
        /// is shown. Exceptions, such as a position outside tableItems, are logged.
        /// </summary>
        public void ListviewItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try {
                if (hasyoutube)  {
                    VIDEO_ID = tableItems[e.Position].Heading;
                    if (youtubePlayer != null)
                    {
                        youtubePlayer.CueVideo(VIDEO_ID);
                    }
                } else {
                    Toast.MakeText(this,"Plese installazione youtube app",ToastLength.Long).Show();
                }
            }          
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }
        /// <summary>
        /// Player library callback for a failed setup. It shows an alert asking to update the
        /// YouTube app, whose OK button only dismisses it; the result argument is not inspected, so
        /// every failure gets the same message.
        /// </summary>
        public void OnInitializationFailure(IYouTubePlayerProvider provider, YouTubeInitializationResult result)
        {
            try
            {
                alertDialog = new Android.App.AlertDialog.Builder(this).Create();
                alertDialog.SetTitle("Alert");
                alertDialog.SetMessage("'Si prega di aggiornare youtube alla versione più recente");
                alertDialog.SetButton("OK", (object sender1, DialogClickEventArgs e1) => {
                    alertDialog.Dismiss();
                });
                alertDialog.Show();
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }
        /// <summary>
        /// Keeps the player for later cues and registers this activity for playback events, which
        /// is what lets OnPlaying run. If the app is installed and the list has rows, the first
        /// row's Heading is cued; VIDEO_ID is left unchanged here.
        /// </summary>
        public void OnInitializationSuccess(IYouTubePlayerProvider provider, IYouTubePlayer player, bool wasRestored)
        {
            try
            {
                youtubePlayer = player;
                youtubePlayer.SetPlaybackEventListener(this);
                if (hasyoutube) {
                    if (tableItems != null && tableItems.Count > 0) {
                        player.CueVideo(tableItems[0].Heading);
                    }
                } else {
                    Toast.MakeText(this, "Plese installazione youtube app", ToastLength.Long).Show();
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }
        /// <summary>
        /// Gives press feedback by tinting the button on Down and clearing the tint on Cancel or
        /// Up; only Up opens the menu. A new PopupWindow is built on each release and stored in
        /// popupWindow, the window that OnMenuListViewClick, OnAniamtionEndSlider and
        /// TimeoutBeforeFinish later dismiss.
        /// </summary>
        private void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
        {
            try {
                ImageView btnMenu = (ImageView)(sender);

                if (e.Event.Action == MotionEventActions.Down) {
                    // Multiply with gray 100,100,100 scales each color channel by 100/255, about
                    // 39%, darkening the button while it is pressed.
                    btnMenu.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
                }

                if (e.Event.Action == MotionEventActions.Cancel) {
                    btnMenu.ClearColorFilter();
                }

                if (e.Event.Action == MotionEventActions.Up) {
                    btnMenu.ClearColorFilter();

                    popupWindow = new PopupWindow(this);
                    popupWindow.Touchable = true;
                    popupWindow.Focusable = true;
                    popupWindow.OutsideTouchable = true;
                    // A 200 dp wide, full-height panel; OutsideTouchable ends up false because the
                    // later assignment overrides the earlier true.
                    popupWindow.Width = Utils.fromDpToPx(200);
                    popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
                    popupWindow.OutsideTouchable = false;
                    popupWindow.ContentView = popupView;
                    popupWindow.SetBackgroundDrawable(new BitmapDrawable()); 

                    // A view can have only one parent, and the reused popupView may still sit in
                    // the previous popup's window; adding it again while attached would throw, so
                    // it is detached first.
                    if (popupView.Parent != null)
                    {
                        ((ViewGroup)popupView.Parent).RemoveView(popupView);
                    }

                    view = popupWindow.ContentView;
                    // Shown at the top-right corner with no offset.
                    popupWindow.ShowAtLocation(sender as View, GravityFlags.Right | GravityFlags.Top, 0, 0); 


                    // Slides from 400 px right of its place back to 0 over 500 ms, with this
                    // activity registered as the animation listener.
                    TranslateAnimation anim = new TranslateAnimation(400,0,0,0);
                    anim.Duration = 500;
                    anim.SetAnimationListener(this);
                }
            } catch (Exception ex) {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Closes the popup, then acts on the tapped row. Settings, invite and content rows are
        /// matched by lowercased Type; any other row is a main menu entry, found by adding back the
        /// five entries removed in OnCreate. Exceptions, including a position past the end of
        /// main_menu, are logged.
        /// </summary>
        private void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                popupWindow.Dismiss();
                if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
                {
                    Intent intent = new Intent(this, typeof(LanguageSetupActivity));
                    intent.SetFlags(ActivityFlags.ClearTop);
                    StartActivity(intent);
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
                {
                    // The wait text exists for "it" and "en" only; any other language shows the
                    // progress dialog with an empty message.
                    string progress_string_invite = string.Empty;
                    if (Utils.selectedLanguage == "it")
                    {
                        progress_string_invite = "Attendere";
                    }
                    else if (Utils.selectedLanguage == "en")
                    {
                        progress_string_invite = "Wait";
                    }

                    var dialog = ProgressDialog.Show(this, string.Empty, progress_string_invite, false);
                    // A pool thread waits one second while the dialog shows, then runs the invite
                    // step and closes the dialog on the UI thread.
                    ThreadPool.QueueUserWorkItem(o =>
                    {
                        Thread.Sleep(1000);
                        var invite = new InviteFriend();
                        invite.InviteFriendAlert(this);
                        RunOnUiThread(() => dialog.Dismiss());
                    });
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
                {
                    string errorMsg = string.Empty;
                    // When CheckModules4Loader returns false, the reason arrives through errorMsg
                    // and is shown instead of the PIN dialog.
                    if (Utils.CheckModules4Loader(this, out errorMsg))
                    {
                        ShowPinPopUp();
                    }else {
                        Utils.displayMessage("Error",errorMsg,this);
                    }
                }
                else
                {
                    // TryParse overwrites id2 even when parsing fails, so a non-numeric id gives
                    // 0, not the initial 1. Example: with seven main menu entries, position 1
                    // reads main_menu[6].
                    int id2 = 1;
                    Int32.TryParse(Utils.jsonObject["main_menu"][(e.Position + 5)]["id"].ToString(), out id2);
                    // A type with no matching case does nothing, and the popup has already been
                    // dismissed by then.
                    switch (Utils.jsonObject["main_menu"][(e.Position + 5)]["type"].ToString())
                    {
                        case "contact":
                            // ClearTop means that if the target activity is already in this task's
                            // back stack, the activities above it are finished instead of stacking
                            // a new copy on top.
                            Intent i = new Intent(this, typeof(ContactModuleActivity));
                            i.SetFlags(ActivityFlags.ClearTop);
                            i.PutExtra("moduleId", id2);
                            StartActivity(i);
                            break;
                        case "page":
                            Intent i2 = new Intent(this, typeof(PageModuleActivity));
                            i2.SetFlags(ActivityFlags.ClearTop);
                            i2.PutExtra("moduleId", id2);
                            StartActivity(i2);
                            break;
                        case "simple-catalog":
                            Intent i3 = new Intent(this, typeof(CatalogCategoryListActivity));
                            i3.SetFlags(ActivityFlags.ClearTop);
                            i3.PutExtra("moduleId", id2);
                            StartActivity(i3);
                            break;
                        case "order-catalog":
                            // The destination depends on Utils.getNumberofOrders: true opens
                            // MyBasketHistoryActivity, false opens OrderCatalogModuleActivity, and
                            // both receive the same moduleId.
                            Intent i9;
                            if (Utils.getNumberofOrders())
                            {
                                i9 = new Intent(this, typeof(MyBasketHistoryActivity));
                            }
                            else
                            {
                                i9 = new Intent(this, typeof(OrderCatalogModuleActivity));
                            }
                            i9.SetFlags(ActivityFlags.ClearTop);
                            i9.PutExtra("moduleId", id2);
                            StartActivity(i9);
                            break;
                        case "news":
                            Intent i4 = new Intent(this, typeof(NewsModuleActivity));
                            i4.SetFlags(ActivityFlags.ClearTop);
                            i4.PutExtra("moduleId", id2);
                            StartActivity(i4);
                            break;
                        case "events":
                            Intent i5 = new Intent(this, typeof(EventsModuleActivity));
                            i5.SetFlags(ActivityFlags.ClearTop);
                            i5.PutExtra("moduleId", id2);
                            StartActivity(i5);
                            break;
                        case "photos":
                            Intent i6 = new Intent(this, typeof(PhotoGaleryModuleActivity));
                            i6.SetFlags(ActivityFlags.ClearTop);
                            i6.PutExtra("moduleId", id2);
                            StartActivity(i6);
                            break;
                        case "request-report":
                            Intent i7 = new Intent(this, typeof(RequestModuleActivity));
                            i7.SetFlags(ActivityFlags.ClearTop);
                            i7.PutExtra("moduleId", id2);
                            StartActivity(i7);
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
        /// Opens the tapped tab's module with the tab's id as "moduleId", using ClearTop like the
        /// popup menu. Convert.ToInt32 throws on non-numeric text, and the catch then logs without
        /// navigating, whereas the popup path falls back to 0 through TryParse.
        /// </summary>
        private void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
        {
            try
            {
                int id2 = Convert.ToInt32(id);
                switch (type)
                {
                    case "contact":
                        Intent i = new Intent(this, typeof(ContactModuleActivity));
                        i.SetFlags(ActivityFlags.ClearTop);
                        i.PutExtra("moduleId", id2);
                        StartActivity(i);
                        break;
                    case "page":
                        Intent i2 = new Intent(this, typeof(PageModuleActivity));
                        i2.SetFlags(ActivityFlags.ClearTop);
                        i2.PutExtra("moduleId", id2);
                        StartActivity(i2);
                        break;
                    case "news":
                        Intent i3 = new Intent(this, typeof(NewsModuleActivity));
                        i3.SetFlags(ActivityFlags.ClearTop);
                        i3.PutExtra("moduleId", id2);
                        StartActivity(i3);
                        break;
                    case "simple-catalog":
                        Intent i4 = new Intent(this, typeof(CatalogCategoryListActivity));
                        i4.SetFlags(ActivityFlags.ClearTop);
                        i4.PutExtra("moduleId", id2);
                        StartActivity(i4);
                        break; 
                    case "events":
                        Intent i5 = new Intent(this, typeof(EventsModuleActivity));
                        i5.SetFlags(ActivityFlags.ClearTop);
                        i5.PutExtra("moduleId", id2);
                        StartActivity(i5);
                        break;
                    case "photos":
                        Intent i6 = new Intent(this, typeof(PhotoGaleryModuleActivity));
                        i6.SetFlags(ActivityFlags.ClearTop);
                        i6.PutExtra("moduleId", id2);
                        StartActivity(i6);
                        break;
                    case "request-report":
                        Intent i7 = new Intent(this, typeof(RequestModuleActivity));
                        i7.SetFlags(ActivityFlags.ClearTop);
                        i7.PutExtra("moduleId", id2);
                        StartActivity(i7);
                        break;
                    case "order-catalog":
                        Intent i8;
                        if (Utils.getNumberofOrders())
                        {
                            i8 = new Intent(this, typeof(MyBasketHistoryActivity));
                        }
                        else
                        {
                            i8 = new Intent(this, typeof(OrderCatalogModuleActivity));
                        }
                        i8.SetFlags(ActivityFlags.ClearTop);
                        i8.PutExtra("moduleId", id2);
                        StartActivity(i8);
                        break;
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Hides the share panel: starts a 500 ms slide 400 px to the right, disables linearShare
        /// until OnAniamtionEnd re-enables it, shows the share bar again and sets apper true.
        /// </summary>
        private void OnEndShareClick(object sender, View.TouchEventArgs e)
        {
            TranslateAnimation anim = new TranslateAnimation(0, 400, 0, 0);
            anim.Duration = 500;
            anim.AnimationEnd += OnAniamtionEnd;
            lyShare.StartAnimation(anim);
            linearShare.Enabled = false;
            lyShare.Visibility = ViewStates.Gone;
            linearShare.Visibility = ViewStates.Visible;
            apper = true;
        }

        /// <summary>
        /// Shows the panel and slides it in from 400 px right over 500 ms. The share bar is hidden
        /// and disabled, and apper false lets OnPlaying close the panel when playback starts. The
        /// animation only runs on later frames, so the end handler is attached before it can end.
        /// </summary>
        private void OnShareClick(object sender, View.TouchEventArgs e)
        {
            lyShare.Visibility = ViewStates.Visible;
            TranslateAnimation anim = new TranslateAnimation(400, 0, 0, 0);
            anim.Duration = 500;
            lyShare.StartAnimation(anim);
            linearShare.Enabled = false;
            anim.AnimationEnd += OnAniamtionEnd;
            linearShare.Visibility = ViewStates.Gone;
            apper = false;
        }

        /// <summary>
        /// Re-enables the share bar when a panel slide finishes, so it cannot be tapped mid-slide.
        /// </summary>
        private void OnAniamtionEnd(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
        {
            linearShare.Enabled = true;
        }

        /// <summary>
        /// Posts the watch URL for VIDEO_ID under this button's network key; the other three share
        /// handlers follow the same steps with their own keys, and all of them log any exception.
        /// </summary>
        private void OnFacebookClick(object sender, EventArgs e)
        {
            try
            {
                if (VIDEO_ID != null)
                {
                    Utils.shareText("facebook", "http://www.youtube.com/watch?v=" + VIDEO_ID, this);
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        private void OnGoogleClick(object sender, EventArgs e)
        {
            try
            {
                if (VIDEO_ID != null)
                {
                    Utils.shareText("plus", "http://www.youtube.com/watch?v=" + VIDEO_ID, this);
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        private void OnLinkInClick(object sender, EventArgs e)
        {
            try
            {
                if (VIDEO_ID != null)
                {
                    Utils.shareText("linkedin", "http://www.youtube.com/watch?v=" + VIDEO_ID, this);
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        private void OnTwitClick(object sender, EventArgs e)
        {
            try
            {
                if (VIDEO_ID != null)
                {
                    Utils.shareText("twitter", "http://www.youtube.com/watch?v=" + VIDEO_ID, this);
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Runs when this existing instance receives a new launch intent. Assigning this.Intent
        /// makes later reads see the new extras; the bottom bar is cleared and rebuilt so that the
        /// tab matching the new moduleId is highlighted. The player, the video list and the popup
        /// menu are left as they were.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            try
            {
                this.Intent = intent;
                var moduleId = intent.GetIntExtra("moduleId", 1);

                if (bottomBar != null)
                {
                    bottomBar.RemoveAllViews();
                }

                int I = 0;
                foreach (var f in Utils.jsonObject["main_menu"].Children())
                {
                    System.Console.WriteLine(f["id"]);
                    System.Console.WriteLine(f["type"]);
                    System.Console.WriteLine(f["name"]);

                    LinearLayout bottomBarTab = new LinearLayout(this);
                    bottomBarTab.Orientation = Orientation.Vertical;
                    LinearLayout.LayoutParams lp2 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
                    bottomBarTab.LayoutParameters = lp2;

                    ImageView tabImage = new ImageView(this);
                    TextView tabText = new TextView(this);
                    LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
                    LinearLayout.LayoutParams t = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 2.0f);

                    tabImage.SetAdjustViewBounds(true);
                    p.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                    tabImage.LayoutParameters = p;
                    tabText.LayoutParameters = t;
                    tabText.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
                    tabText.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                    tabText.Gravity = GravityFlags.Center;
                    I++;

                    bottomBarTab.SetBackgroundResource(Resource.Drawable.lysubmenu);

                    if (f["type"].ToString().Equals("page") && I <= 5)
                    {
                        if (f["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarTab.Selected = true;
                            tabImage.SetImageResource(Resource.Drawable.pageactive);
                            tabText.Text = f["name"].ToString();
                            tabText.SetTextColor(Resources.GetColor(Resource.Color.HighlightedColorWhite));
                            bottomBarTab.AddView(tabImage);
                            bottomBarTab.AddView(tabText);
                            var menuType = f["type"].ToString();
                            var menuid = f["id"].ToString();
                            bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender, e, menuType, menuid); };
                            bottomBar.AddView(bottomBarTab);
                        }
                        else
                        {
                            tabImage.SetImageResource(Resource.Drawable.page);
                            tabText.Text = f["name"].ToString();
                            tabText.SetTextColor(Resources.GetColor(Resource.Color.HighlightedColor));
                            bottomBarTab.AddView(tabImage);
                            bottomBarTab.AddView(tabText);
                            var menuType = f["type"].ToString();
                            var menuid = f["id"].ToString();
                            bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender, e, menuType, menuid); };
                            bottomBar.AddView(bottomBarTab);
                        }
                    }
                    else if (f["type"].ToString().Equals("contact") && I <= 5)
                    {
                        if (f["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarTab.Selected = true;
                            tabImage.SetImageResource(Resource.Drawable.contactactive);
                            tabText.Text = f["name"].ToString();
                            tabText.SetTextColor(Resources.GetColor(Resource.Color.HighlightedColorWhite));
                            bottomBarTab.AddView(tabImage);
                            bottomBarTab.AddView(tabText);
                            var menuType = f["type"].ToString();
                            var menuid = f["id"].ToString();
                            bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender, e, menuType, menuid); };
                            bottomBar.AddView(bottomBarTab);
                        }
                        else
                        {
                            tabImage.SetImageResource(Resource.Drawable.contact);
                            tabText.Text = f["name"].ToString();
                            tabText.SetTextColor(Resources.GetColor(Resource.Color.HighlightedColor));
                            bottomBarTab.AddView(tabImage);
                            bottomBarTab.AddView(tabText);
                            var menuType = f["type"].ToString();
                            var menuid = f["id"].ToString();
                            bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender, e, menuType, menuid); };
                            bottomBar.AddView(bottomBarTab);
                        }
                    }
                    else if (f["type"].ToString().Equals("news") && I <= 5)
                    {
                        if (f["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarTab.Selected = true;
                            tabImage.SetImageResource(Resource.Drawable.newsactive);
                            tabText.Text = f["name"].ToString();
                            tabText.SetTextColor(Resources.GetColor(Resource.Color.HighlightedColorWhite));
                            bottomBarTab.AddView(tabImage);
                            bottomBarTab.AddView(tabText);
                            var menuType = f["type"].ToString();
                            var menuid = f["id"].ToString();
                            bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender, e, menuType, menuid); };
                            bottomBar.AddView(bottomBarTab);
                        }
                        else
                        {
                            tabImage.SetImageResource(Resource.Drawable.news);
                            tabText.Text = f["name"].ToString();
                            tabText.SetTextColor(Resources.GetColor(Resource.Color.HighlightedColor));
                            bottomBarTab.AddView(tabImage);
                            bottomBarTab.AddView(tabText);
                            var menuType = f["type"].ToString();
                            var menuid = f["id"].ToString();
                            bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender, e, menuType, menuid); };
                            bottomBar.AddView(bottomBarTab);
                        }
                    }
                    else if (f["type"].ToString().Equals("events") && I <= 5)
                    {
                        if (f["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarTab.Selected = true;
                            tabImage.SetImageResource(Resource.Drawable.eventsactive);
                            tabText.Text = f["name"].ToString();
                            tabText.SetTextColor(Resources.GetColor(Resource.Color.HighlightedColorWhite));
                            bottomBarTab.AddView(tabImage);
                            bottomBarTab.AddView(tabText);
                            var menuType = f["type"].ToString();
                            var menuid = f["id"].ToString();
                            bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender, e, menuType, menuid); };
                            bottomBar.AddView(bottomBarTab);
                        }
                        else
                        {
                            tabImage.SetImageResource(Resource.Drawable.events);
                            tabText.Text = f["name"].ToString();
                            tabText.SetTextColor(Resources.GetColor(Resource.Color.HighlightedColor));
                            bottomBarTab.AddView(tabImage);
                            bottomBarTab.AddView(tabText);
                            var menuType = f["type"].ToString();
                            var menuid = f["id"].ToString();
                            bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender, e, menuType, menuid); };
                            bottomBar.AddView(bottomBarTab);
                        }
                    }
                    else if (f["type"].ToString().Equals("simple-catalog") && I <= 5)
                    {
                        if (f["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarTab.Selected = true;
                            tabImage.SetImageResource(Resource.Drawable.catalogactive);
                            tabText.Text = f["name"].ToString();
                            tabText.SetTextColor(Resources.GetColor(Resource.Color.HighlightedColorWhite));
                            bottomBarTab.AddView(tabImage);
                            bottomBarTab.AddView(tabText);
                            var menuType = f["type"].ToString();
                            var menuid = f["id"].ToString();
                            bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender, e, menuType, menuid); };
                            bottomBar.AddView(bottomBarTab);
                        }
                        else
                        {
                            tabImage.SetImageResource(Resource.Drawable.catalog);
                            tabText.Text = f["name"].ToString();
                            tabText.SetTextColor(Resources.GetColor(Resource.Color.HighlightedColor));
                            bottomBarTab.AddView(tabImage);
                            bottomBarTab.AddView(tabText);
                            var menuType = f["type"].ToString();
                            var menuid = f["id"].ToString();
                            bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender, e, menuType, menuid); };
                            bottomBar.AddView(bottomBarTab);
                        }
                    }
                    else if (f["type"].ToString().Equals("photos") && I <= 5)
                    {
                        if (f["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarTab.Selected = true;
                            tabImage.SetImageResource(Resource.Drawable.photogalleriesactive);
                            tabText.Text = f["name"].ToString();
                            tabText.SetTextColor(Resources.GetColor(Resource.Color.HighlightedColorWhite));
                            bottomBarTab.AddView(tabImage);
                            bottomBarTab.AddView(tabText);
                            var menuType = f["type"].ToString();
                            var menuid = f["id"].ToString();
                            bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender, e, menuType, menuid); };
                            bottomBar.AddView(bottomBarTab);
                        }
                        else
                        {
                            tabImage.SetImageResource(Resource.Drawable.photogalleries);
                            tabText.Text = f["name"].ToString();
                            tabText.SetTextColor(Resources.GetColor(Resource.Color.HighlightedColor));
                            bottomBarTab.AddView(tabImage);
                            bottomBarTab.AddView(tabText);
                            var menuType = f["type"].ToString();
                            var menuid = f["id"].ToString();
                            bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender, e, menuType, menuid); };
                            bottomBar.AddView(bottomBarTab);
                        }
                    }
                    else if (f["type"].ToString().Equals("order-catalog") && I <= 5)
                    {
                        if (f["id"].ToString().Equals(moduleId.ToString()))
                        {
                            bottomBarTab.Selected = true;
                            tabImage.SetImageResource(Resource.Drawable.ordercatalogactive);
                            tabText.Text = f["name"].ToString();
                            tabText.SetTextColor(Resources.GetColor(Resource.Color.HighlightedColorWhite));
                            bottomBarTab.AddView(tabImage);
                            bottomBarTab.AddView(tabText);
                            var menuType = f["type"].ToString();
                            var menuid = f["id"].ToString();
                            bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender, e, menuType, menuid); };
                            bottomBar.AddView(bottomBarTab);
                        }
                        else
                        {
                            tabImage.SetImageResource(Resource.Drawable.ordercatalog);
                            tabText.Text = f["name"].ToString();
                            tabText.SetTextColor(Resources.GetColor(Resource.Color.HighlightedColor));
                            bottomBarTab.AddView(tabImage);
                            bottomBarTab.AddView(tabText);
                            var menuType = f["type"].ToString();
                            var menuid = f["id"].ToString();
                            bottomBarTab.Click += delegate (object sender, EventArgs e) { OnBottomBarTouch(sender, e, menuType, menuid); };
                            bottomBar.AddView(bottomBarTab);
                        }
                    }
                }

                // Forces a garbage collection after the old tab views were removed, so their
                // managed wrappers can be reclaimed sooner.
                System.GC.Collect();
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Pausing does only the base work; playback state is left to the player library.
        /// </summary>
        protected override void OnPause()
		{
			base.OnPause ();

		}

        /// <summary>
        /// After the base stop, forces a garbage collection while the screen is not visible.
        /// </summary>
        protected override void OnStop()
		{
			base.OnStop ();
			System.GC.Collect ();

		}

        /// <summary>
        /// The base teardown runs first, then the layout tree under videoGallerybg is released and
        /// a collection is forced; any exception is logged.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            try
            {
                if (videoGallerybg != null)
                {
                    unbindDrawables(videoGallerybg);
                }
                System.GC.Collect();
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Walks the view tree depth first. It clears each background's callback so the drawable no
        /// longer refers back to its view, recurses into every child, disposes the child's managed
        /// wrapper and finally removes all children. AdapterView types such as ListView throw
        /// UnsupportedOperationException from RemoveAllViews, and the inner catch ignores that so
        /// the parent's walk continues.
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
                    // Children are removed only after this loop, so ChildCount and the indexes
                    // stay stable while the loop runs.
                    for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++)
                    {
                        unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
                        ((ViewGroup)rootView).GetChildAt(i).Dispose();
                    }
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
        /// Playback listener members with no action here; only OnPlaying reacts to player events.
        /// </summary>
        public void OnBuffering(bool p0)
        {
           
        }

        public void OnPaused()
        {
        }

        /// <summary>
        /// When playback starts while the share panel is open, it slides the panel out and restores
        /// the share bar with the same steps as OnEndShareClick.
        /// </summary>
        public void OnPlaying()
        {
            if (!apper) {
                TranslateAnimation anim = new TranslateAnimation(0, 400, 0, 0);
                anim.Duration = 500;
                anim.AnimationEnd += OnAniamtionEnd;
                lyShare.StartAnimation(anim);
                linearShare.Enabled = false;
                lyShare.Visibility = ViewStates.Gone;
                linearShare.Visibility = ViewStates.Visible;
                apper = true;
            }
        }

        public void OnSeekTo(int p0)
        {
        }

        public void OnStopped()
        {
        }

        /// <summary>
        /// Slides the popup content 400 px right over 500 ms and closes the popup two ways:
        /// OnAniamtionEndSlider dismisses it when the animation ends, and TimeoutBeforeFinish
        /// dismisses it after a 500 ms sleep on a new thread.
        /// </summary>
        private void OnMenuSliderImgClick(object sender, EventArgs e)
        {
            Thread temp = new Thread(new ThreadStart(TimeoutBeforeFinish));
            TranslateAnimation anim = new TranslateAnimation(0, 400, 0, 0);
            anim.Duration = 500;
            view.StartAnimation(anim);
            anim.AnimationEnd += OnAniamtionEndSlider;
            temp.Start();
        }

        private void OnAniamtionEndSlider(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
        {
            popupWindow.Dismiss();
        }

        /// <summary>
        /// Builds a centered PIN dialog in its own PopupWindow, loads saved clients into
        /// Utils.clients and wires the list and both buttons. A valid submit saves the client list
        /// and starts ContentLoaderActivity with the client's name and index.
        /// </summary>
        private void ShowPinPopUp()
        {
            View newView;
            LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
            newView = layoutInflater.Inflate(Resource.Layout.PopupPinLayout, null, false);



            TextView textEnterPin = newView.FindViewById<TextView>(Resource.Id.textEnterPin);
            TextView textNameOfClient = newView.FindViewById<TextView>(Resource.Id.textNameOfClient);
            EditText editTextPin = newView.FindViewById<EditText>(Resource.Id.editTextPin);
            EditText editTextClientName = newView.FindViewById<EditText>(Resource.Id.editTextClientName);
            Button btnOK = newView.FindViewById<Button>(Resource.Id.btnOK);
            Button btnCancel = newView.FindViewById<Button>(Resource.Id.btnCancel);
            ListView listClients = newView.FindViewById<ListView>(Resource.Id.listViewClient);

            // Applies the Verdana typeface to both inputs, both buttons and both labels.
            editTextPin.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
            editTextClientName.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                
            btnOK.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
            btnCancel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
               
            textEnterPin.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
            textNameOfClient.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);

            PopupWindow popupWindowPin = new PopupWindow(this);

            popupWindowPin.Touchable = true;
            popupWindowPin.Focusable = true;
            popupWindowPin.OutsideTouchable = true;
            // Sized to wrap its content; being focusable lets the edit texts in the dialog take
            // keyboard input.
            popupWindowPin.Width = ViewGroup.LayoutParams.WrapContent;
            popupWindowPin.Height = ViewGroup.LayoutParams.WrapContent;
            popupWindowPin.OutsideTouchable = false;
            popupWindowPin.ContentView = newView;
            popupWindowPin.SetBackgroundDrawable(new BitmapDrawable());

            if (newView.Parent != null)
            {
                ((ViewGroup)newView.Parent).RemoveView(newView);
            }

            View newView2 = popupWindow.ContentView;
            // PopupWindow ignores the anchor view except for its window token. This call uses the
            // activity's decor view as the anchor.
            popupWindowPin.ShowAtLocation(Window.DecorView, GravityFlags.Center, 0, 0);

            //--Read Files is exists
            Utils.clients = (List<ClientModules>)Utils.LoadClientModules4Loader();
            if (Utils.clients == null)
            {
                Utils.clients = new List<ClientModules>();
            }
                
            //fillClientsList

            PopupListAdapter adapterList = new PopupListAdapter(this, Utils.clients);
            // The adapter reads Utils.clients directly, so list positions are indexes into that
            // shared list.
            listClients.Adapter = adapterList;

            // Tapping a saved client copies its name into the name field for reuse.
            listClients.ItemClick += (sender, e) => OnListItemClick(sender, e, editTextClientName);
            // A long press asks for confirmation; OK removes the client at the pressed position,
            // saves the list and binds a fresh adapter so the view shows the change, while Cancel
            // only closes the alert.
            listClients.ItemLongClick +=(sender, e) => {
                listClients.InvalidateViews();
                var alertDialog = new Android.App.AlertDialog.Builder(this).Create();
                alertDialog.SetMessage("Vuoi eliminare il record?");
                alertDialog.SetButton("OK", (object sender1, DialogClickEventArgs e1) =>
                {
                    Utils.clients.RemoveAt(e.Position);
                    Utils.SaveClientModules4Loader(this);
                    adapterList = new PopupListAdapter(this, Utils.clients);
                    listClients.Adapter = adapterList;
                });
                alertDialog.SetButton2("Cancel", (object sender1, DialogClickEventArgs e1) =>
                {
                    alertDialog.Dismiss();
                });
                alertDialog.Show();
            };

            btnOK.Click += (sender3, e3) => {
                System.Console.WriteLine("Btn ok save");

                // The PIN and name checks are separate ifs and only the name check gates
                // submission, so a filled name with an empty PIN goes on to the PIN test, where
                // the length check fails and the "Wrong PIN" hint replaces "Insert PIN!".
                if (editTextPin.Text == string.Empty)
                {
                    editTextPin.Hint = "Insert PIN!";
                    editTextPin.SetHintTextColor(Color.ParseColor("#fffe0000"));
                }
                if (editTextClientName.Text == string.Empty)
                {
                    editTextClientName.Hint = "Insert client name!";
                    editTextClientName.SetHintTextColor(Color.ParseColor("#fffe0000"));
                }
                else
                {
                    // Without a connection the dialog closes and an error message is shown
                    // instead.
                    if (Utils.testForInternet())
                    {
                        // checkPin is called first, and the entered text must also be exactly 4
                        // characters long.
                        if (Utils.checkPin(this,editTextPin.Text) && editTextPin.Text.Length == 4)
                        {
                            string clientName = editTextClientName.Text.ToString();

                            try
                            {
                                // Single throws when no saved client matches the name
                                // case-insensitively; the catch then appends a new client, so a
                                // known name is reused rather than added again.
                                var client = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                            }
                            catch (Exception e)
                            {
                                ClientModules client = new ClientModules() { Clientname = clientName };
                                Utils.clients.Add(client);
                            }
                           
                            Utils.SaveClientModules4Loader(this);

                            // Looked up again after saving so that "ClientIndex" is the client's
                            // position in Utils.clients. Example: a new name added to three saved
                            // clients gets index 3.
                            ClientModules receipt = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                            var indexOfReceipt = Utils.clients.IndexOf(receipt);

                            Intent i = new Intent(this, typeof(ContentLoaderActivity));
                            i.SetFlags(ActivityFlags.ClearTop);
							i.PutExtra("nameClient", clientName);
                            i.PutExtra("ClientIndex", indexOfReceipt);
                            StartActivity(i);

                            popupWindowPin.Dismiss();
                        }
                        else
                        {
                            // A rejected PIN clears the field and shows the reason in red as the
                            // hint.
                            editTextPin.Text = string.Empty;
                            editTextPin.Hint = "Wrong PIN";
                            editTextPin.SetHintTextColor(Color.ParseColor("#fffe0000"));
                        }
                    }
                    else
                    {
                        popupWindowPin.Dismiss();
                        Utils.displayError("No Internet Connection!",this);
                    }
                }
            };
            // Cancel only closes the dialog; clients deleted by long press stay deleted because
            // each deletion was already saved.
            btnCancel.Click += (sender4, e4) => {
                System.Console.WriteLine("Cancel");
                popupWindowPin.Dismiss();
            };
        }

        /// <summary>
        /// Copies the tapped client's name into the name field; the position indexes Utils.clients,
        /// the list the adapter was built from.
        /// </summary>
        private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
        {
            txtNameClient.Text = Utils.clients[e.Position].Clientname;
        }

        /// <summary>
        /// Animation listener members; only OnAnimationStart does anything.
        /// </summary>
        public void OnAnimationEnd(Animation animation)
        {
        }

        public void OnAnimationRepeat(Animation animation)
        {
        }

        /// <summary>
        /// When an animation that uses this listener begins, the same animation is started on the
        /// current popup content view.
        /// </summary>
        public void OnAnimationStart(Animation animation)
        {
            view.StartAnimation(animation);
        }
        /// <summary>
        /// Runs on the thread started by OnMenuSliderImgClick. It sleeps 500 ms, the length of the
        /// slide, then dismisses popupWindow on the UI thread, because views may only be changed
        /// there; exceptions are logged.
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

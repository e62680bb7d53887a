/*
 * Shows a list of YouTube videos with an embedded player, a bottom navigation bar and a slide-in
 * top menu, and sends taps on the bar or menu to other module activities. OnCreate builds
 * everything from Utils.jsonObject["main_menu"]. Known-type entries among the first five
 * non-home-page ones become bottom bar buttons, and the remaining entries plus the home page,
 * settings and an optional content item fill the popup menu. Once the player reports back through
 * OnInitializationSuccess, tapping a list row cues that row's Heading as VIDEO_ID, which the share
 * buttons put into a watch URL. OnNewIntent rebuilds the bottom bar for a new moduleId, and
 * OnDestroy releases drawables and child views under the background layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Com.Google.Android.Youtube.Player;
using Newtonsoft.Json.Linq;

namespace TalraFen
{
	[Activity(Label = "Video Gallery Module Activity", MainLauncher = false, HardwareAccelerated = true)]
	public class VideoGalleryModuleActivity : YouTubeBaseActivity, IYouTubePlayerOnInitializedListener, IYouTubePlayerPlaybackEventListener, Animation.IAnimationListener
	{
		private LinearLayout videoGallerybg;
		private ListView videoListView;
		/// <summary>
		/// Backing list handed to VideoGalleryModuleAdapter in OnCreate. ListviewItemClick and
		/// OnInitializationSuccess index into the same list, so row positions and list indexes must
		/// stay aligned.
		/// </summary>
		private List<TableItem> tableItems = new List<TableItem>();
		private LinearLayout bottomBar;
		private PopupWindow popupWindow;
		private View popupView;

		private ListView menuListView;

		private RelativeLayout videoLayout;

		public string API_KEY = "YOUR_YOUTUBE_API_KEY";
		/// <summary>
		/// Current video identifier. The player cues it, and the four share handlers append it to
		/// the watch URL, so it changes whenever a row is tapped or the first row is cued at player
		/// start.
		/// </summary>
		public string VIDEO_ID = "H7jtC8vjXw8";
		private RelativeLayout rlt;
		private FrameLayout frame;
		private LinearLayout l12;
		public MediaController mediaController;
		private YouTubePlayerView youTubePlayerView;
		private ImageView imgshare;
		private IYouTubePlayer youtubePlayer;
		/// <summary>
		/// Set in OnCreate only when the package manager finds the YouTube app. While false, row
		/// taps and player start show a toast instead of cueing a video.
		/// </summary>
		private bool hasyoutube;
		/// <summary>
		/// True while lyShare is hidden. OnPlaying reads it to decide whether to slide the panel
		/// out when playback begins.
		/// </summary>
		private bool sharePanelHidden;
		private LinearLayout lyShare;
		private AlertDialog alertDialog;
		private LinearLayout linearShare;
		private ImageView backanimation;
		private YouTubePlayerView play;

		/// <summary>
		/// Entries for the popup top menu: the main_menu items that did not fit on the bottom bar,
		/// plus home page, settings and, for sales agents, content.
		/// </summary>
		private List<TopMenuListInfo> itemsTop;
		private ImageView sliderImgMenu;
		/// <summary>
		/// Content view of the popup window, captured when the popup opens. The slider close
		/// animation and OnAnimationStart run their animations on it.
		/// </summary>
		private View view;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			try
			{
				// The layout must be set before any FindViewById call below, or each lookup
				// returns null and the first member access throws into the outer catch.
				SetContentView(Resource.Layout.VideoGalleryModuleLayout);
				Utils.loadApplicationData();

				// Identifies which main_menu entry is the current module. It defaults to 1 when
				// the extra is absent and is compared as a string against each entry's id to pick
				// the highlighted bottom bar button.
				var moduleId = Intent.GetIntExtra("moduleId", 1);

				youTubePlayerView = FindViewById<YouTubePlayerView>(Resource.Id.youtube_player_view2);
				// Initialization completes asynchronously through OnInitializationSuccess or
				// OnInitializationFailure on this activity. youtubePlayer stays null until then,
				// so ListviewItemClick checks it before cueing.
				youTubePlayerView.Initialize(API_KEY, this);

				videoLayout = FindViewById<RelativeLayout>(Resource.Id.videoLayout);
				l12 = FindViewById<LinearLayout>(Resource.Id.l12);
				videoLayout.BringToFront();
				rlt = FindViewById<RelativeLayout>(Resource.Id.rltitem1);

				frame = FindViewById<FrameLayout>(Resource.Id.frame22);

				play = FindViewById<YouTubePlayerView>(Resource.Id.youtube_player_view2);

				//popop share
				linearShare = FindViewById<LinearLayout>(Resource.Id.linearShare);
				// The back arrow and the share button drive the share panel's slide-out and
				// slide-in animations through touch events rather than clicks.
				backanimation = FindViewById<ImageView>(Resource.Id.iback);
				backanimation.Touch += OnEndShareClick;
				linearShare.Touch += OnShareClick;
				//popop share

				videoListView = FindViewById<ListView>(Resource.Id.VideoGalleryListView);
				bottomBar = FindViewById<LinearLayout>(Resource.Id.bottomBar);
				videoGallerybg = FindViewById<LinearLayout>(Resource.Id.videoGalleryBackgroundIPhone);

				TextView capt = FindViewById<TextView>(Resource.Id.toplogotxtid);
				ImageView capimg = FindViewById<ImageView>(Resource.Id.toplogoimg);

				capt.SetTypeface(TypeFaces.getTypeface(this, "AlexBrush-Regular.ttf"), TypefaceStyle.Bold);

				capimg.Touch += OnTopBarMenuBtnTouch;

				// The adapter shares the tableItems instance, so rows reflect whatever that list
				// holds when the list view draws.
				videoListView.Adapter = new VideoGalleryModuleAdapter(this, tableItems);
				videoListView.ItemClick += (sender, e) => ListviewItemClick(sender, e);

				//share

				lyShare = FindViewById<LinearLayout>(Resource.Id.lyshare);
				// The share panel starts hidden, and sharePanelHidden is kept in step with its
				// visibility by every handler that slides it.
				lyShare.Visibility = ViewStates.Gone;
				sharePanelHidden = true;
				ImageView fb = FindViewById<ImageView>(Resource.Id.shareFacebook);
				fb.Click += OnFacebookClick;
				ImageView gle = FindViewById<ImageView>(Resource.Id.shareGoogle);
				gle.Click += OnGoogleClick;
				ImageView lin = FindViewById<ImageView>(Resource.Id.shareLinked);
				lin.Click += OnLinkInClick;
				ImageView tw = FindViewById<ImageView>(Resource.Id.shareTwiter);
				tw.Click += OnTwitClick;
				//share

				try
				{
					// GetApplicationInfo throws when the package is not installed. The empty catch
					// below then leaves hasyoutube false.
					if (PackageManager.GetApplicationInfo("com.google.android.youtube", 0) != null)
					{
						hasyoutube = true;
					}
				}
				catch
				{
				}

				// Running count of non-home-page menu entries seen so far. Only entries reached
				// while it is at most 5 can get a bottom bar button.
				int i = 0;

				itemsTop = new List<TopMenuListInfo>();

				// itemsTop collects every non-home-page entry in menu order, including types the
				// bottom bar does not draw. Its indexes therefore line up with the counter i used
				// in the loop below.
				if (Utils.jsonObject["main_menu"] != null)
				{
					foreach (JToken c in Utils.jsonObject["main_menu"])
					{
						var tm = new TopMenuListInfo();
						tm.Name = c["name"].ToString();
						tm.Type = c["type"].ToString();
						tm.Id = c["id"].ToString();

						if (!tm.Type.Equals("home-page"))
						{
							itemsTop.Add(tm);
						}
					}
				}

				// Builds one vertical button per entry: the icon takes weight 1 and the label
				// weight 2 of the button's height. Each button fills an equal share of the bar's
				// width.
				foreach (JToken c in Utils.jsonObject["main_menu"])
				{
					Console.WriteLine(c["id"]);
					Console.WriteLine(c["type"]);
					Console.WriteLine(c["name"]);

					LinearLayout childLayout = new LinearLayout(this);

					childLayout.Orientation = Orientation.Vertical;
					LinearLayout.LayoutParams childLayoutParams = new LinearLayout.LayoutParams(-1, -1, 1F);
					childLayout.LayoutParameters = childLayoutParams;

					ImageView img = new ImageView(this);

					TextView txt = new TextView(this);
					LinearLayout.LayoutParams imageLayoutParams = new LinearLayout.LayoutParams(-1, -1, 1F);
					LinearLayout.LayoutParams txtLayoutParams = new LinearLayout.LayoutParams(-1, -1, 2F);

					img.SetAdjustViewBounds(true);

					imageLayoutParams.SetMargins(0, Utils.fromDpToPx(5), 0, 0);

					img.LayoutParameters = imageLayoutParams;
					txt.LayoutParameters = txtLayoutParams;
					txt.SetTextSize(Android.Util.ComplexUnitType.Px, Utils.fromDpToPx(12));
					txt.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
					txt.Gravity = GravityFlags.Center;

					// The counter is bumped for every entry and undone for home-page. For example,
					// with entries home-page, page, news, contact, events, photos, simple-catalog,
					// i runs 0,1,2,3,4,5,6, so simple-catalog at 6 gets no button.
					i++;

					childLayout.SetBackgroundResource(Resource.Drawable.bot_selector);

					if (c["type"].ToString().Equals("home-page"))
					{
						i--;
					}
					else if (c["type"].ToString().Equals("page"))
					{
						if (i <= 5)
						{
							// The entry matching moduleId is drawn selected with the white icon
							// variant and white text. Every other entry of the same type uses the
							// grey icon and grey text.
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.picon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);

								// Type and id are copied into locals per iteration so each click
								// lambda captures its own values rather than the loop variable.
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.picon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);

								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
					else if (c["type"].ToString().Equals("contact"))
					{
						if (i <= 5)
						{
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.cicon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.cicon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
					else if (c["type"].ToString().Equals("news"))
					{
						if (i <= 5)
						{
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.nicon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);

								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.nicon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);

								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
					else if (c["type"].ToString().Equals("events"))
					{
						if (i <= 5)
						{
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.eicon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.eicon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
					else if (c["type"].ToString().Equals("simple-catalog"))
					{
						if (i <= 5)
						{
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.ccicon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.ccicon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
					else if (c["type"].ToString().Equals("photos"))
					{
						if (i <= 5)
						{
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.gicon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.gicon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
					else if (c["type"].ToString().Equals("order-catalog"))
					{
						if (i <= 5)
						{
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.ecicon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.ecicon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
					else if (c["type"].ToString().Equals("request-report"))
					{
						if (i <= 5)
						{
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.rricon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.rricon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
				}

				// Drops the first five entries, which already have bottom bar slots, so the popup
				// shows only the overflow. With seven non-home entries, two remain; with four,
				// none remain.
				if (itemsTop.Count >= 5)
				{
					itemsTop.RemoveRange(0, 5);
				}
				else
				{
					itemsTop.Clear();
				}

				// The home page entry is appended after the overflow whenever Utils provides one,
				// then settings always follows.
				var hpm = Utils.getHomePageModuleMenuEntry();

				if (hpm != null)
				{
					itemsTop.Add(hpm);
				}

				var settingsItem = new TopMenuListInfo();
				settingsItem.Type = "settings";
				itemsTop.Add(settingsItem);

				// The content item is only added when the stored user info has salesAgent equal to
				// "true", compared case-insensitively.
				if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null &&
					Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
				{
					var cmenu = new TopMenuListInfo();
					cmenu.Type = "content";
					itemsTop.Add(cmenu);
				}

				LayoutInflater layoutInflater	= (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
				// Inflated once and reused each time the popup opens. OnTopBarMenuBtnTouch
				// detaches it from any earlier parent before showing it again.
				popupView						= layoutInflater.Inflate(Resource.Layout.PopUpWindowLayout, null, false);
				menuListView					= popupView.FindViewById<ListView>(Resource.Id.popupMenuListView);
				sliderImgMenu					= popupView.FindViewById<ImageView>(Resource.Id.sliderimgmenu);

				sliderImgMenu.Click							+= OnMenuSliderImgClick;
				menuListView.Adapter						= new TopMenuListAdapter(this, itemsTop);
				menuListView.ItemClick						+= OnMenuListViewClick;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Uses the tapped row's Heading as the video identifier. If the player has not finished
		/// initializing yet, VIDEO_ID still changes, so sharing already uses the new id.
		/// </summary>
		public void ListviewItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				if (hasyoutube)
				{
					VIDEO_ID = tableItems[e.Position].Heading;
					if (youtubePlayer != null)
					{
						youtubePlayer.CueVideo(VIDEO_ID);
					}
				}
				else
				{
					Toast.MakeText(this, "Plese installazione youtube app", ToastLength.Short).Show();
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Shows an alert asking the user to update the YouTube app. No retry of initialization is
		/// made.
		/// </summary>
		public void OnInitializationFailure(IYouTubePlayerProvider provider, YouTubeInitializationResult result)
		{
			try
			{
				alertDialog = new AlertDialog.Builder(this).Create();
				alertDialog.SetTitle("Alert");
				alertDialog.SetMessage("'Si prega di aggiornare youtube alla versione più recente");
				alertDialog.SetButton("OK", (sender1, e1) =>
				{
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
		/// Keeps the player for later cueing and subscribes to playback events so OnPlaying can
		/// hide the share panel. The first row is cued only when the list is non-empty and the app
		/// is installed.
		/// </summary>
		public void OnInitializationSuccess(IYouTubePlayerProvider provider, IYouTubePlayer player, bool wasRestored)
		{
			try
			{
				youtubePlayer = player;
				youtubePlayer.SetPlaybackEventListener(this);
				if (hasyoutube)
				{
					if (tableItems != null && tableItems.Count > 0)
					{
						VIDEO_ID = tableItems[0].Heading;
						// CueVideo loads the video and its thumbnail without starting playback.
						player.CueVideo(VIDEO_ID);
					}
				}
				else
				{
					Toast.MakeText(this, "Plese installazione youtube app", ToastLength.Short).Show();
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Gives press feedback on the top bar icon. Down darkens it with a multiply filter, Cancel
		/// restores it, and Up restores it and opens the menu popup.
		/// </summary>
		private void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
		{
			try
			{
				var imgSender = (ImageView)sender;

				if (e.Event.Action == MotionEventActions.Down)
				{
					imgSender.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
				}

				if (e.Event.Action == MotionEventActions.Cancel)
				{
					imgSender.ClearColorFilter();
				}

				if (e.Event.Action == MotionEventActions.Up)
				{
					imgSender.ClearColorFilter();
					// A new PopupWindow is created on every Up, but the content view is the shared
					// popupView. popupWindow always refers to the most recently opened popup,
					// which the menu handlers later dismiss.
					popupWindow = new PopupWindow(this) { Touchable = true };
					popupWindow.Focusable = true;
					popupWindow.OutsideTouchable = true;

					// Sets a width for the popup window
					popupWindow.Width = Utils.fromDpToPx(200);
					// The popup is 200dp wide and as tall as the window. It is anchored to the top
					// right corner.
					popupWindow.Height = WindowManagerLayoutParams.MatchParent;
					popupWindow.OutsideTouchable = false;

					popupWindow.ContentView = popupView;
					popupWindow.SetBackgroundDrawable(new BitmapDrawable());

					if (popupView.Parent != null)
					{
						((ViewGroup)popupView.Parent).RemoveView(popupView);
					}

					// Stored so OnMenuSliderImgClick can animate the popup's content as it closes.
					view = popupWindow.ContentView;

					popupWindow.ShowAtLocation((View)sender, GravityFlags.Right | GravityFlags.Top, 0, 00);
					var translate = new TranslateAnimation(400f, 0f, 0f, 0f) { Duration = 500 };
					translate.SetAnimationListener(this);
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// The popup is dismissed first so it is gone whatever the chosen item does. settings,
		/// invite and content are matched case-insensitively on itemsTop, and any other type goes
		/// through the adapter's item and its Id.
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
				else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
				{
					// The progress text is Italian or English. For any other language it stays
					// empty.
					var text = "";

					if (Utils.selectedLanguage == "it")
					{
						text = "Attendere";
					}
					else if (Utils.selectedLanguage == "en")
					{
						text = "Wait";
					}

					var progressDialog = ProgressDialog.Show(this, "", text, false);

					// Waits one second on a pool thread and then runs the invite alert. The
					// progress dialog dismissal is posted back to the UI thread because the dialog
					// belongs to it.
					ThreadPool.QueueUserWorkItem(o =>
					{
						Thread.Sleep(1000);
						var iF = new InviteFriend();
						iF.InviteFriendAlert(this);
						RunOnUiThread(() => { progressDialog.Dismiss(); });
					});
				}
				else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
				{
					var error = string.Empty;

					// Opens the PIN popup only when Api.CheckModules4Loader succeeds. Otherwise
					// the error text it returns is shown in a message.
					if (Api.CheckModules4Loader(this, out error))
					{
						ShowPinPopUp();
					}
					else
					{
						Utils.displayMessage("Error", error, this);
					}
				}
				else
				{
					int menuID = 1;

					var selectedItemView = (TopMenuListAdapter)((ListView)sender).Adapter;
					var selectedItem = selectedItemView[e.Position];
					var selectedType = selectedItem.Type;

					// When Id is not a number, TryParse sets menuID to 0, and that value is passed
					// on as the moduleId extra.
					int.TryParse(selectedItem.Id, out menuID);

					switch (selectedType)
					{
						case "contact":
							var intentContact = new Intent(this, typeof(ContactModuleActivity));
							intentContact.SetFlags(ActivityFlags.ReorderToFront);
							intentContact.PutExtra("moduleId", menuID);
							StartActivity(intentContact);
							break;
						case "page":

							var intentPage = new Intent(this, typeof(PageModuleActivity));
							intentPage.SetFlags(ActivityFlags.ReorderToFront);
							intentPage.PutExtra("moduleId", menuID);
							StartActivity(intentPage);

							break;
						case "simple-catalog":
							var intentNews = new Intent(this, typeof(CatalogCategoryListActivity));
							intentNews.SetFlags(ActivityFlags.ReorderToFront);
							intentNews.PutExtra("moduleId", menuID);
							StartActivity(intentNews);
							break;
						case "order-catalog":

							Intent intentCatalog;

							// The target depends on Utils.getNumberofOrders(): true opens the
							// basket history, false opens the order catalog. Both get the same
							// moduleId.
							if (Utils.getNumberofOrders())
							{
								intentCatalog = new Intent(this, typeof(MyBasketHistoryActivity));
							}
							else
							{
								intentCatalog = new Intent(this, typeof(OrderCatalogModuleActivity));
							}

							intentCatalog.SetFlags(ActivityFlags.ReorderToFront);
							intentCatalog.PutExtra("moduleId", menuID);
							StartActivity(intentCatalog);
							break;
						case "news":
							var intentSimpleCatalog = new Intent(this, typeof(NewsModuleActivity));
							intentSimpleCatalog.SetFlags(ActivityFlags.ReorderToFront);
							intentSimpleCatalog.PutExtra("moduleId", menuID);
							StartActivity(intentSimpleCatalog);
							break;
						case "events":
							var intentEvents = new Intent(this, typeof(EventsModuleActivity));
							intentEvents.SetFlags(ActivityFlags.ReorderToFront);
							intentEvents.PutExtra("moduleId", menuID);
							StartActivity(intentEvents);
							break;
						case "photos":
							var intentPhotos = new Intent(this, typeof(PhotoGaleryModuleActivity));
							intentPhotos.SetFlags(ActivityFlags.ReorderToFront);
							intentPhotos.PutExtra("moduleId", menuID);
							StartActivity(intentPhotos);
							break;
						case "request-report":

							// Only the "it" language opens the request module. Every other
							// language ends in the English toast.
							if (Utils.selectedLanguage == "it")
							{
								var intentRequest = new Intent(this, typeof(RequestModuleActivity));
								intentRequest.SetFlags(ActivityFlags.ReorderToFront);
								intentRequest.PutExtra("moduleId", menuID);
								StartActivity(intentRequest);
							}
							else if (Utils.selectedLanguage == "it")
							{
								Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Short).Show();
							}
							else
							{
								Toast.MakeText(this, "Please try again later!", ToastLength.Short).Show();
							}

							break;
						case "home-page":
							var intentHomePage = new Intent(this, typeof(HomePageModuelActivity));
							intentHomePage.SetFlags(ActivityFlags.ReorderToFront);
							intentHomePage.PutExtra("moduleId", menuID);
							StartActivity(intentHomePage);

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
		/// Navigation for bottom bar buttons, with the same per-type targets as the popup menu
		/// except home-page. ReorderToFront brings an existing instance of the target forward
		/// instead of stacking a new one.
		/// </summary>
		private void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
		{
			try
			{
				// Convert.ToInt32 throws on a non-numeric id, which the catch below logs without
				// navigating.
				var menuID = Convert.ToInt32(id);

				switch (type)
				{
					case "contact":
						var intentContact = new Intent(this, typeof(ContactModuleActivity));
						intentContact.SetFlags(ActivityFlags.ReorderToFront);
						intentContact.PutExtra("moduleId", menuID);
						StartActivity(intentContact);

						break;
					case "page":
						var intentPage = new Intent(this, typeof(PageModuleActivity));
						intentPage.SetFlags(ActivityFlags.ReorderToFront);
						intentPage.PutExtra("moduleId", menuID);
						StartActivity(intentPage);

						break;
					case "news":
						var intentNews = new Intent(this, typeof(NewsModuleActivity));
						intentNews.SetFlags(ActivityFlags.ReorderToFront);
						intentNews.PutExtra("moduleId", menuID);
						StartActivity(intentNews);
						break;
					case "simple-catalog":
						var intentSimpleCatalog = new Intent(this, typeof(CatalogCategoryListActivity));
						intentSimpleCatalog.SetFlags(ActivityFlags.ReorderToFront);

						intentSimpleCatalog.PutExtra("moduleId", menuID);
						StartActivity(intentSimpleCatalog);
						break;
					case "events":
						var intentEvents = new Intent(this, typeof(EventsModuleActivity));
						intentEvents.SetFlags(ActivityFlags.ReorderToFront);
						intentEvents.PutExtra("moduleId", menuID);
						StartActivity(intentEvents);
						break;
					case "photos":
						var intentPhotos = new Intent(this, typeof(PhotoGaleryModuleActivity));
						intentPhotos.SetFlags(ActivityFlags.ReorderToFront);
						intentPhotos.PutExtra("moduleId", menuID);
						StartActivity(intentPhotos);
						break;
					case "request-report":

						if (Utils.selectedLanguage == "it")
						{
							var intentRequest = new Intent(this, typeof(RequestModuleActivity));
							intentRequest.SetFlags(ActivityFlags.ReorderToFront);
							intentRequest.PutExtra("moduleId", menuID);
							StartActivity(intentRequest);
						}
						else if (Utils.selectedLanguage == "it")
						{
							Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Short).Show();
						}
						else
						{
							Toast.MakeText(this, "Please try again later!", ToastLength.Short).Show();
						}

						break;
					case "order-catalog":

						Intent orderIntentCatalog;

						if (Utils.getNumberofOrders())
						{
							orderIntentCatalog = new Intent(this, typeof(MyBasketHistoryActivity));
						}
						else
						{
							orderIntentCatalog = new Intent(this, typeof(OrderCatalogModuleActivity));
						}

						orderIntentCatalog.SetFlags(ActivityFlags.ReorderToFront);
						orderIntentCatalog.PutExtra("moduleId", menuID);
						StartActivity(orderIntentCatalog);
						break;
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		private void OnEndShareClick(object sender, View.TouchEventArgs e)
		{
			// The share panel slides 400px to the right over 500ms and is then hidden. linearShare
			// stays disabled until OnAniamtionEnd enables it again, so repeated touches during the
			// slide do nothing. sharePanelHidden being true means the panel is hidden.
			var translate = new TranslateAnimation(0f, 400f, 0f, 0f) { Duration = 500 };
			translate.AnimationEnd += OnAniamtionEnd;
			lyShare.StartAnimation(translate);
			linearShare.Enabled = false;
			lyShare.Visibility = ViewStates.Gone;
			linearShare.Visibility = ViewStates.Visible;
			sharePanelHidden = true;
		}

		/// <summary>
		/// This mirrors OnEndShareClick: the panel slides in from 400px to the right while the
		/// share button is hidden, and sharePanelHidden becomes false.
		/// </summary>
		private void OnShareClick(object sender, View.TouchEventArgs e)
		{
			lyShare.Visibility = ViewStates.Visible;
			var translate = new TranslateAnimation(400f, 0f, 0f, 0f) { Duration = 500 };
			lyShare.StartAnimation(translate);
			linearShare.Enabled = false;
			translate.AnimationEnd += OnAniamtionEnd;
			linearShare.Visibility = ViewStates.Gone;
			sharePanelHidden = false;
		}

		/// <summary>
		/// Re-enables the share button once either slide animation finishes, ending the window in
		/// which touches are ignored.
		/// </summary>
		private void OnAniamtionEnd(object sender, Animation.AnimationEndEventArgs e)
		{
			linearShare.Enabled = true;
		}

		private void OnFacebookClick(object sender, EventArgs e)
		{
			try
			{
				// VIDEO_ID is appended to the watch URL. The first argument to Utils.shareText
				// names the service to share to.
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
		/// Runs instead of OnCreate when another screen brings this activity forward with
		/// ReorderToFront. Replacing Intent makes later reads see the new extras, and the bottom
		/// bar is rebuilt so the new moduleId is highlighted.
		/// </summary>
		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);

			try
			{
				Intent = intent;
				var moduleId = intent.GetIntExtra("moduleId", 1);

				if (bottomBar != null)
				{
					// Clearing first prevents duplicate buttons, since the loop below appends a
					// fresh set. The popup's itemsTop from OnCreate is left as it was.
					bottomBar.RemoveAllViews();
				}

				int i = 0;

				foreach (JToken c in Utils.jsonObject["main_menu"])
				{
					System.Console.WriteLine(c["id"]);
					System.Console.WriteLine(c["type"]);
					System.Console.WriteLine(c["name"]);

					LinearLayout childLayout = new LinearLayout(this);

					childLayout.Orientation = Orientation.Vertical;
					LinearLayout.LayoutParams childLayoutParams = new LinearLayout.LayoutParams(-1, -1, 1F);
					childLayout.LayoutParameters = childLayoutParams;

					ImageView img = new ImageView(this);

					TextView txt = new TextView(this);
					LinearLayout.LayoutParams imageLayoutParams = new LinearLayout.LayoutParams(-1, -1, 1F);
					LinearLayout.LayoutParams txtLayoutParams = new LinearLayout.LayoutParams(-1, -1, 2F);

					img.SetAdjustViewBounds(true);

					imageLayoutParams.SetMargins(0, Utils.fromDpToPx(5), 0, 0);

					img.LayoutParameters = imageLayoutParams;
					txt.LayoutParameters = txtLayoutParams;
					txt.SetTextSize(Android.Util.ComplexUnitType.Px, Utils.fromDpToPx(12));
					txt.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
					txt.Gravity = GravityFlags.Center;

					// Same counting as in OnCreate: home-page entries do not count, and only
					// entries reached with i at most 5 get a button.
					i++;

					childLayout.SetBackgroundResource(Resource.Drawable.bot_selector);

					if (c["type"].ToString().Equals("home-page"))
					{
						i--;
					}
					else if (c["type"].ToString().Equals("page"))
					{
						if (i <= 5)
						{
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.picon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);

								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.picon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);

								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
					else if (c["type"].ToString().Equals("contact"))
					{
						if (i <= 5)
						{
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.cicon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.cicon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
					else if (c["type"].ToString().Equals("news"))
					{
						if (i <= 5)
						{
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.nicon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);

								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.nicon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);

								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
					else if (c["type"].ToString().Equals("events"))
					{
						if (i <= 5)
						{
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.eicon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.eicon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
					else if (c["type"].ToString().Equals("simple-catalog"))
					{
						if (i <= 5)
						{
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.ccicon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.ccicon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
					else if (c["type"].ToString().Equals("photos"))
					{
						if (i <= 5)
						{
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.gicon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.gicon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
					else if (c["type"].ToString().Equals("order-catalog"))
					{
						if (i <= 5)
						{
							if (c["id"].ToString().Equals(moduleId.ToString()))
							{
								childLayout.Selected = true;
								img.SetImageResource(Resource.Drawable.ecicon);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_white));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
							else
							{
								img.SetImageResource(Resource.Drawable.ecicon_grey);
								txt.Text = c["name"].ToString();
								txt.SetTextColor(Resources.GetColor(Resource.Color.the_grey));
								childLayout.AddView(img);
								childLayout.AddView(txt);
								var menuType = c["type"].ToString();
								var menuid = c["id"].ToString();

								childLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);

								bottomBar.AddView(childLayout);
							}
						}
					}
				}

				GC.Collect();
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
			GC.Collect();
		}

		/// <summary>
		/// Releases drawable callbacks and child views under the background layout once the
		/// activity is gone, then requests a collection.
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

				GC.Collect();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Walks the tree depth first. Each view's background callback is cleared, each child's
		/// subtree is processed before that child is disposed, and finally the group's children are
		/// removed.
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
					// from RemoveAllViews. That case is ignored so the walk keeps going for the
					// other groups.
					try
					{
						((ViewGroup)rootView).RemoveAllViews();
					}
					catch (Java.Lang.UnsupportedOperationException)
					{
						//Don't do anything...
					}
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		public void OnBuffering(bool p0)
		{
		}

		public void OnPaused()
		{
		}

		/// <summary>
		/// When playback starts with the share panel open, the panel slides out with the same steps
		/// as OnEndShareClick, so it does not cover the video.
		/// </summary>
		public void OnPlaying()
		{
			if (!sharePanelHidden)
			{
				var translate = new TranslateAnimation(0f, 400f, 0f, 0f) { Duration = 500 };
				translate.AnimationEnd += OnAniamtionEnd;
				lyShare.StartAnimation(translate);
				linearShare.Enabled = false;
				lyShare.Visibility = ViewStates.Gone;
				linearShare.Visibility = ViewStates.Visible;
				sharePanelHidden = true;
			}
		}

		public void OnSeekTo(int p0)
		{
		}

		public void OnStopped()
		{
		}

		/// <summary>
		/// Slides the popup content 400px to the right over 500ms. Both the animation end handler
		/// and a thread that waits 500ms dismiss popupWindow, so the popup closes even if the end
		/// event is not delivered.
		/// </summary>
		private void OnMenuSliderImgClick(object sender, EventArgs e)
		{
			Thread th = new Thread(new ThreadStart(TimeoutBeforeFinish));

			var translate = new TranslateAnimation(0f, 400f, 0f, 0f) { Duration = 500 };
			view.StartAnimation(translate);
			translate.AnimationEnd += OnAniamtionEndSlider;
			th.Start();
		}

		private void OnAniamtionEndSlider(object sender, Animation.AnimationEndEventArgs e)
		{
			popupWindow.Dismiss();
		}

		/// <summary>
		/// Builds a new PIN dialog on each call and centres it on the window. Its list shows the
		/// saved clients from Utils.LoadClientModules4Loader, falling back to an empty list when
		/// nothing is stored.
		/// </summary>
		private void ShowPinPopUp()
		{
			LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
			// This local popupView is separate from the field of the same name that holds the top
			// menu content.
			View popupView = layoutInflater.Inflate(Resource.Layout.popup_pin_layout, null, false);

			TextView txtMessage = popupView.FindViewById<TextView>(Resource.Id.txtMessage);
			TextView lblClientName = popupView.FindViewById<TextView>(Resource.Id.lblclientname);
			EditText txtPin = popupView.FindViewById<EditText>(Resource.Id.txtpin);
			EditText txtNameClient = popupView.FindViewById<EditText>(Resource.Id.txtnamecl);
			Button btnOk = popupView.FindViewById<Button>(Resource.Id.buttonAddNew);
			Button btnCancel = popupView.FindViewById<Button>(Resource.Id.buttonCancel);
			var listClients = popupView.FindViewById<ListView>(Resource.Id.listClients);

			txtPin.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
			txtNameClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
			btnOk.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
			btnCancel.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
			txtMessage.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
			lblClientName.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);

			PopupWindow popupWindowPin = new PopupWindow(this) { Touchable = true };
			popupWindowPin.Focusable = true;
			popupWindowPin.OutsideTouchable = true;

			// Sets a width for the popup window
			popupWindowPin.Width = WindowManagerLayoutParams.WrapContent;
			popupWindowPin.Height = WindowManagerLayoutParams.WrapContent;
			popupWindowPin.OutsideTouchable = false;

			popupWindowPin.ContentView = popupView;
			popupWindowPin.SetBackgroundDrawable(new BitmapDrawable());

			if (popupView.Parent != null)
			{
				((ViewGroup)popupView.Parent).RemoveView(popupView);
			}

			var _popupWindow = popupWindow.ContentView;

			popupWindowPin.ShowAtLocation(Window.DecorView, GravityFlags.Center, 0, 0);
			Utils.clients = Utils.LoadClientModules4Loader();
			if (Utils.clients == null)
			{
				Utils.clients = new List<ClientModules>();
			}

			var adapterList = new PopupListAdapter(this, Utils.clients);
			listClients.Adapter = adapterList;

			listClients.ItemClick += (sender, e) =>
			{
				OnListItemClick(sender, e, txtNameClient);
			};

			// A long press asks for confirmation. OK removes the client at that position, saves
			// the list and rebinds a new adapter so the rows match Utils.clients again.
			listClients.ItemLongClick += (sender, e) =>
			{
				listClients.InvalidateViews();
				var alertDialog = new AlertDialog.Builder(this).Create();
				alertDialog.SetMessage("Vuoi eliminare il record?");
				alertDialog.SetButton("OK", (sender1, e1) =>
				{
					Utils.clients.RemoveAt(e.Position);
					Utils.SaveClientModules4Loader(this);

					adapterList = new PopupListAdapter(this, Utils.clients);
					listClients.Adapter = adapterList;
				});
				alertDialog.SetButton2("Cancel", (sender1, e1) =>
				{
					alertDialog.Dismiss();
				});
				alertDialog.Show();
			};

			btnOk.Click += (sender3, e3) =>
			{
				Console.WriteLine("Btn ok save");

				// An empty PIN only turns its hint red. An empty client name stops the handler
				// before the network and PIN checks.
				if (txtPin.Text == "")
				{
					txtPin.Hint = "Insert PIN!";
					txtPin.SetHintTextColor(Color.ParseColor("#FE0000"));

				}

				if (txtNameClient.Text == "")
				{
					txtNameClient.Hint = "Insert client name!";
					txtNameClient.SetHintTextColor(Color.ParseColor("#FE0000"));
					return;
				}

				if (Utils.testForInternet())
				{
					// The PIN must pass Utils.checkPin and be exactly four characters long.
					// Otherwise the field is cleared and marked "Wrong PIN".
					if (Utils.checkPin(this, txtPin.Text) && txtPin.Text.Length == 4)
					{
						var clientName = txtNameClient.Text;

						try
						{
							// Single throws when no stored client has this name ignoring case. The
							// catch then adds a new client with it.
							Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
						}
						catch
						{
							var cl = new ClientModules { Clientname = clientName };
							Utils.clients.Add(cl);
						}

						Utils.SaveClientModules4Loader(this);

						// The client is looked up again after saving so its index in Utils.clients
						// can be passed, with the name, to the content loader.
						var oneClient = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));

						var index = Utils.clients.IndexOf(oneClient);

						var intentcN = new Intent(this, typeof(ContentLoaderActivity));
						intentcN.SetFlags(ActivityFlags.ReorderToFront);
						intentcN.PutExtra("nameClient", clientName);
						intentcN.PutExtra("ClientIndex", index);
						StartActivity(intentcN);
						popupWindowPin.Dismiss();
					}
					else
					{
						txtPin.Text = "";
						txtPin.Hint = "Wrong PIN";
						txtPin.SetHintTextColor(Color.ParseColor("#FE0000"));
					}

				}
				else
				{
					// Without an internet connection the dialog closes and an error is shown, with
					// no PIN check.
					popupWindowPin.Dismiss();
					Utils.displayError("No Internet Connection!", this);
					return;
				}
			};

			btnCancel.Click += (sender4, e4) =>
			{
				Console.WriteLine("Cancel");

				popupWindowPin.Dismiss();

			};
		}

		/// <summary>
		/// Copies the tapped saved client's name into the name field, so the user only has to enter
		/// the PIN.
		/// </summary>
		private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, EditText txtNameClient)
		{
			txtNameClient.Text = Utils.clients[e.Position].Clientname;
		}

		void Animation.IAnimationListener.OnAnimationEnd(Animation animation)
		{
		}

		void Animation.IAnimationListener.OnAnimationRepeat(Animation animation)
		{
		}

		/// <summary>
		/// Runs the animation that raised this callback on view, the popup content captured when
		/// the popup opened.
		/// </summary>
		void Animation.IAnimationListener.OnAnimationStart(Animation animation)
		{
			view.StartAnimation(animation);
		}

		/// <summary>
		/// Runs on the thread started by OnMenuSliderImgClick. It waits as long as the slide
		/// animation lasts, then dismisses the popup on the UI thread, since popups must be touched
		/// from it.
		/// </summary>
		private void TimeoutBeforeFinish()
		{
			try
			{
				System.Threading.Thread.Sleep(500);
				RunOnUiThread(() => {

					popupWindow.Dismiss();
					Console.WriteLine("DISMIS");
				});
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
	}
}

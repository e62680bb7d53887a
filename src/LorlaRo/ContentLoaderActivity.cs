/*
 * Shows a pager of content-loader modules, a row of page-indicator dots, a bottom bar and a
 * slide-in popup menu, all built from local data. OnCreate reads the module list from
 * contentLoaderModules.txt and builds the dots from it. It builds the bottom bar and the popup
 * rows from the "main_menu" array in Utils.jsonObject. OnResume attaches a new pager adapter and
 * restores the page that OnPause saved in currentPage. Bottom-bar clicks and popup rows open
 * module activities chosen by entry type, with the entry id as "moduleId". The popup's "content"
 * row opens a PIN popup that saves or picks a client and restarts this activity for that client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.Graphics.Drawables;
using System.IO;
using Newtonsoft.Json;
using System.Threading;
using LorlaRo;
using Android.Graphics;
using Newtonsoft.Json.Linq;
using Android.Support.V4.App;

namespace LorlaRo
{
	/// <summary>
	/// Hardware acceleration is enabled for this activity. The class is also its own animation
	/// listener, which is registered on the menu slide-in animation.
	/// </summary>
	[Activity (Label = "ContentLoaderActivity", HardwareAccelerated = true)]
	public class ContentLoaderActivity : BaseFragmentActivity,Animation.IAnimationListener
	{
		LinearLayout contentLoaderModuleBgLayout;
		/// <summary>
		/// Receives one button for each of the first five main_menu entries whose type is one of
		/// the known module types.
		/// </summary>
		LinearLayout bottomBar;
		/// <summary>
		/// Its CurrentItem picks the highlighted dot on every page change, and OnPause saves it for
		/// the next OnResume.
		/// </summary>
		Android.Support.V4.View.ViewPager viewPager;
		/// <summary>
		/// Replaced by a new instance on every OnResume.
		/// </summary>
		ContentLoaderModulePagerAdapter nmAdapter;
		/// <summary>
		/// Looks up the same view id as topBarTxtTitle, so both fields refer to one TextView.
		/// </summary>
		private TextView txtTitle;
		/// <summary>
		/// Null until the top menu button is first released. Each release replaces it with a new
		/// window, and the dismissal handlers act on the latest one.
		/// </summary>
		private PopupWindow popupWindow;
		/// <summary>
		/// Inflated once in OnCreate and reused as the content of every popup window created for
		/// the menu.
		/// </summary>
		private View popupView;
		/// <summary>
		/// Content view of the most recently opened menu popup, which the slide-out animation
		/// targets.
		/// </summary>
		private View view;
		/// <summary>
		/// Rows of the popup menu. After OnCreate they are the main_menu entries from index 5
		/// onward, then "invite", "settings" and, for sales agents only, "content".
		/// </summary>
		private List<TopMenuListInfo> itemsTop;
		private ListView menuListView;
		private ImageView sliderImgMenu;
		private TextView topBarTxtTitle;
		/// <summary>
		/// One entry per property of the JSON object in contentLoaderModules.txt. It sets both the
		/// number of pager pages and the number of dots.
		/// </summary>
		private List<Module4Load> modules4Load;
		/// <summary>
		/// Client position taken from the "ClientIndex" extra (default 0) and handed to the pager
		/// adapter.
		/// </summary>
		private int clientIndex;
		private ListContentAdapter adapter;
		/// <summary>
		/// Page to show when the adapter is reattached in OnResume. OnCreate sets it to 0 and
		/// OnPause updates it.
		/// </summary>
		private int currentPage;
		/// <summary>
		/// Container for the page-indicator dots. The PageSelected handler empties and refills it.
		/// </summary>
		private LinearLayout idxSliderImgs;
		/// <summary>
		/// Every dot ImageView created so far. Dots are appended in OnCreate and again on each page
		/// change, and the list is not cleared.
		/// </summary>
		private List<ImageView> listImg = new List<ImageView> ();
		/// <summary>
		/// Holds the most recently inflated dot entry and is overwritten for each dot.
		/// </summary>
		private View entryLayout;

		/// <summary>
		/// Does no setup; all initialisation happens in OnCreate.
		/// </summary>
		public ContentLoaderActivity ()
		{

		}

		protected override void OnCreate (Bundle bundle)
		{
			// The base call runs first, as Android requires for OnCreate.
			base.OnCreate (bundle);

			// Any exception below is logged and ends the setup at that point. Later steps, such as
			// building the popup menu, then do not run.
			try
			{
				SetContentView (Resource.Layout.ContentLoaderModuleLayout);

				// Defaults to 1 when the extra is absent. It is compared as text with each
				// main_menu id to mark the selected bottom-bar button.
				var mId = this.Intent.GetIntExtra ("moduleId", 1);
				// Null when the extra is absent. It is shown as the top-bar title.
				var clientName = this.Intent.GetStringExtra ("nameClient");
				this.clientIndex = this.Intent.GetIntExtra ("ClientIndex", 0);
				// Starting at page 0 means the first OnResume shows the first module.
				this.currentPage = 0;
				modules4Load = new List<Module4Load> ();
				idxSliderImgs = FindViewById<LinearLayout> (Resource.Id.idx_desk_images_layout);

				// If the file does not exist, modules4Load stays empty, so no dots are built and
				// the pager adapter gets an empty list.
				if (File.Exists (Utils.PersonalFolder + "/contentLoaderModules.txt")) 
				{
					var modules4LoadStr = File.ReadAllText (Utils.PersonalFolder + "/contentLoaderModules.txt");
					// The text must be a JSON object. Each property key becomes an Id through
					// int.Parse, so a non-numeric key throws and stops OnCreate via the catch. For
					// example, {"12":"Brochure"} yields Id 12 and Name "Brochure".
					JObject modulesJson = JObject.Parse (modules4LoadStr);
					foreach (var item in modulesJson)
					{
						Module4Load m = new Module4Load ();
						m.Id = int.Parse (item.Key);
						m.Name = item.Value.ToString ();
						modules4Load.Add (m);
					}
				}

				contentLoaderModuleBgLayout = FindViewById<LinearLayout>(Resource.Id.contentLoaderModuleBgLayout);
				bottomBar = FindViewById<LinearLayout>(Resource.Id.bottom_bar_layout);
				viewPager = FindViewById<Android.Support.V4.View.ViewPager> (Resource.Id.photo_galery_module_view_pager);
				topBarTxtTitle = FindViewById<TextView>(Resource.Id.topBarTxtTitle);
				topBarTxtTitle.Text = clientName;
				txtTitle = FindViewById<TextView>(Resource.Id.topBarTxtTitle);
				var topIcon = FindViewById<ImageView>(Resource.Id.topBarMenuBtn);

				 
				txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);
				topIcon.Touch += OnTopBarMenuBtnTouch;

				// Builds one dot per module. Only the first dot gets the white circle, so page 0
				// shows as current before any page change.
				for (int i = 0; i < modules4Load.Count(); i++) {
					LayoutInflater layoutInflaterLogin = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);
					// Inflating with the container as parent but attachToRoot false gives the
					// entry the container's layout parameters; AddView below attaches it.
					entryLayout = layoutInflaterLogin.Inflate(Resource.Layout.SliderImagesEntry,idxSliderImgs ,false);
					var indx = entryLayout.FindViewById<ImageView> (Resource.Id.indx_image);
					listImg.Add (indx);
					if (i == 0)
					{
						indx.SetImageResource (Resource.Drawable.white_circle);
					}

					// With exactly one module there is nothing to page between, so its single dot
					// is hidden.
					if (modules4Load.Count () == 1) {
						indx.Visibility = ViewStates.Gone;
					}

					idxSliderImgs.AddView (entryLayout);
				}


				// On each page change the dots are rebuilt from scratch, and only the one at the
				// new CurrentItem is white. For example, with 3 modules and page 2 selected, dots
				// 0 and 1 keep the default image and dot 2 is white.
				viewPager.PageSelected += (sender, e) => {
					// Clearing first keeps the number of dots equal to modules4Load.Count instead
					// of adding a new set each time.
					idxSliderImgs.RemoveAllViews ();
					for (int i = 0; i < modules4Load.Count(); i++) {
						LayoutInflater layoutInflaterLogin = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);
						entryLayout = layoutInflaterLogin.Inflate(Resource.Layout.SliderImagesEntry,idxSliderImgs ,false);
						var indx = entryLayout.FindViewById<ImageView> (Resource.Id.indx_image);
						listImg.Add (indx);

						if (i == viewPager.CurrentItem)
						{
							indx.SetImageResource (Resource.Drawable.white_circle);
						}

						if (modules4Load.Count () == 1) {
							indx.Visibility = ViewStates.Gone;
						}

						idxSliderImgs.AddView (entryLayout);
					}
				};

                // Collects every main_menu entry's name and type in order. The first five are
                // removed further down because those go to the bottom bar.
                itemsTop = new List<TopMenuListInfo>();
                if (Utils.jsonObject["main_menu"] != null)
                {
                    foreach (var item in (Utils.jsonObject["main_menu"]))
                    {
                        TopMenuListInfo topMenuListInfo = new TopMenuListInfo();
                        topMenuListInfo.Name = item["name"].ToString();
                        topMenuListInfo.Type = item["type"].ToString();
                        itemsTop.Add(topMenuListInfo);
                    }
                }
                // Counts every main_menu entry whatever its type. A button is made only while the
                // count is 5 or less.
                int menuPosition =0;

                foreach (var item in (Utils.jsonObject["main_menu"]))
				{
					// Writes each entry's id, type and name to the console.
					System.Console.WriteLine (item["id"]);
					System.Console.WriteLine (item["type"]);
					System.Console.WriteLine (item["name"]);

					// Each button is a vertical layout with weight 1, so the buttons share the
					// bar's width equally.
					var customBarButton = new LinearLayout (this);
					customBarButton.Orientation = Orientation.Vertical;
					LinearLayout.LayoutParams ll = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
					customBarButton.LayoutParameters = ll;

					var menuBtnIcon = new ImageView (this);
					var menuBtnTxt = new TextView (this);
					LinearLayout.LayoutParams iconParam = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
					// The weights 1 and 2 decide how the button's height is shared between the
					// icon and the label.
					LinearLayout.LayoutParams txtParam = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 2.0f);
					menuBtnIcon.SetAdjustViewBounds (true);

					// Gives the icon a 5 dp top margin, converted to pixels.
					iconParam.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
					menuBtnIcon.LayoutParameters = iconParam;
					menuBtnTxt.LayoutParameters = txtParam;

					// The size is already converted from 12 dp to pixels, so the unit passed is
					// Px.
					menuBtnTxt.SetTextSize (Android.Util.ComplexUnitType.Px, Utils.fromDpToPx (12));
					menuBtnTxt.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
					menuBtnTxt.Gravity = GravityFlags.CenterHorizontal;
					// Incremented before the type checks, so the first entry has position 1 and
					// the "<= 5" tests admit positions 1 to 5.
					menuPosition++;
					customBarButton.SetBackgroundResource (Resource.Drawable.bottom_bar_btn_bg);

					// Every type branch has the same shape. When the entry id equals mId, the
					// button is marked Selected and gets the highlighted text colour; otherwise it
					// gets the unselected colour. The page, catalogue, photo, order and request
					// types also switch to a different icon when selected; contact, news and
					// events keep the same icon.
					if (item["type"].ToString ().Equals ("page") && menuPosition <= 5){

						// Comparing as text means a JSON id of 7 and one of "7" both match mId 7.
						if(item["id"].ToString().Equals(mId.ToString())){
						
							customBarButton.Selected = true;
							menuBtnIcon.SetImageResource (Resource.Drawable.info_45x54_selected);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);

							// Copying type and id into locals inside the branch gives each click
							// handler the values of its own entry.
							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();

							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e, menuType, menuid);

							};
							bottomBar.AddView (customBarButton);
							continue;
						}
						else{
						
							menuBtnIcon.SetImageResource (Resource.Drawable.info_45x54);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor_unselected));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);

							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();

							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e,menuType,menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}

					} else if (item["type"].ToString().Equals("contact") && menuPosition<=5){

						if(item["id"].ToString().Equals(mId.ToString())){

							customBarButton.Selected = true;
							menuBtnIcon.SetImageResource (Resource.Drawable.contacts_48x45);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);

							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();

							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e, menuType, menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}
						else{

							menuBtnIcon.SetImageResource (Resource.Drawable.contacts_48x45);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor_unselected));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);
							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();
							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e,menuType,menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}
					}else if (item["type"].ToString().Equals("news") && menuPosition<=5){

						if(item["id"].ToString().Equals(mId.ToString())){

							customBarButton.Selected = true;
							menuBtnIcon.SetImageResource (Resource.Drawable.news_61x54);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);

							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();

							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e, menuType, menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}
						else{

							menuBtnIcon.SetImageResource (Resource.Drawable.news_61x54);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor_unselected));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);
							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();
							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e,menuType,menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}

					}else if (item["type"].ToString().Equals("events") && menuPosition<=5){

						if(item["id"].ToString().Equals(mId.ToString())){

							customBarButton.Selected = true;
							menuBtnIcon.SetImageResource (Resource.Drawable.events_55x55);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);

							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();

							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e, menuType, menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}
						else{

							menuBtnIcon.SetImageResource (Resource.Drawable.events_55x55);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor_unselected));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);
							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();
							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e,menuType,menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}

					}else if (item["type"].ToString().Equals("simple-catalog") && menuPosition<=5){

						if(item["id"].ToString().Equals(mId.ToString())){

							customBarButton.Selected = true;
							menuBtnIcon.SetImageResource (Resource.Drawable.catalogue_56x53_new);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);

							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();

							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e, menuType, menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}
						else{

							menuBtnIcon.SetImageResource (Resource.Drawable.catalogue_56x53);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor_unselected));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);
							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();
							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e,menuType,menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}

					}else if (item["type"].ToString().Equals("photos") && menuPosition<=5){

						if(item["id"].ToString().Equals(mId.ToString())){

							customBarButton.Selected = true;
							menuBtnIcon.SetImageResource (Resource.Drawable.gallery_55x55_new);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);

							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();

							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e, menuType, menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}
						else{

							menuBtnIcon.SetImageResource (Resource.Drawable.gallery_55x55);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor_unselected));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);
							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();
							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e,menuType,menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}
					}else if (item["type"].ToString().Equals("order-catalog") && menuPosition<=5){

						if(item["id"].ToString().Equals(mId.ToString())){

							customBarButton.Selected = true;
							menuBtnIcon.SetImageResource (Resource.Drawable.shopping_cart_60x55_new);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);

							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();

							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e, menuType, menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}
						else{

							menuBtnIcon.SetImageResource (Resource.Drawable.shopping_cart_60x55);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor_unselected));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);
							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();
							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e,menuType,menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}
					}else if (item["type"].ToString().Equals("request-report") && menuPosition<=5){

						if(item["id"].ToString().Equals(mId.ToString())){

							customBarButton.Selected = true;
							menuBtnIcon.SetImageResource (Resource.Drawable.document_56x53_new);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);

							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();

							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e, menuType, menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}
						else{

							menuBtnIcon.SetImageResource (Resource.Drawable.document_56x53);
							menuBtnTxt.Text = item["name"].ToString ();
							menuBtnTxt.SetTextColor(this.Resources.GetColor(Resource.Color.personal_textcolor_unselected));
							customBarButton.AddView (menuBtnIcon);
							customBarButton.AddView (menuBtnTxt);
							var menuType = item ["type"].ToString(); 
							var menuid = item ["id"].ToString();
							customBarButton.Click +=  (object sender, EventArgs e) =>
							{
								OnBottomBarTouch(sender,e,menuType,menuid);
							};
							bottomBar.AddView (customBarButton);
							continue;
						}
					}
				}
                // Drops the first five entries, which belong to the bottom bar. With 8 entries,
                // main_menu[5..7] stay as popup rows 0 to 2, which is why OnMenuListViewClick
                // reads main_menu[Position + 5]. With fewer than five entries, every entry is
                // removed.
                if (itemsTop.Count>=5)
                {
                    itemsTop.RemoveRange(0, 5);
                }
                else
                {
                    itemsTop.Clear();
                }
                // The fixed rows come after the remaining menu entries and have only a Type. Their
                // Name is left unset.
                TopMenuListInfo invite = new TopMenuListInfo ();
				invite.Type = "invite";
				itemsTop.Add (invite);

				TopMenuListInfo settings = new TopMenuListInfo ();
				settings.Type = "settings";
				itemsTop.Add (settings);

				if (Utils.userInfoJsonObject != null) 
				{
					if (Utils.userInfoJsonObject ["salesAgent"] != null) 
					{
						// The value is converted to text and lowercased, so both the JSON boolean
						// true and the string "True" qualify.
						if (Utils.userInfoJsonObject ["salesAgent"].ToString ().ToLower ().Equals ("true")) 
						{
							TopMenuListInfo content = new TopMenuListInfo ();
							content.Type = "content";
							itemsTop.Add (content);
						}
					}
				}

				LayoutInflater popupInflater = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);
				// Inflated without a parent so it can be attached as the content of each new popup
				// window.
				popupView = popupInflater.Inflate(Resource.Layout.PopupMenuLayout, null, false);
				menuListView = popupView.FindViewById<ListView> (Resource.Id.listViewMenu);
				sliderImgMenu = popupView.FindViewById<ImageView> (Resource.Id.btnMenuSliderImg);

				// The slider image inside the popup slides the menu out and closes it.
				sliderImgMenu.Click += OnMenuSliderImgClick;

				// Row positions in the list equal indices in itemsTop, which the click handler
				// relies on.
				menuListView.Adapter = new TopMenuListAdapter (this, itemsTop);
				menuListView.ItemClick += OnMenuListViewClick;

			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog (ex);
			}

		}
		/// <summary>
		/// Builds a new pager adapter each time the activity resumes. It then jumps, without
		/// animation, to the page saved in currentPage.
		/// </summary>
		protected override void OnResume ()
		{
			base.OnResume ();

			nmAdapter = new ContentLoaderModulePagerAdapter (this.SupportFragmentManager, this, viewPager, this.modules4Load, clientIndex);
			this.viewPager.Adapter = this.nmAdapter;
			this.viewPager.SetCurrentItem(this.currentPage, false);

		}

		/// <summary>
		/// Saves the visible page so the adapter created in the next OnResume can restore it.
		/// </summary>
		protected override void OnPause()
		{
			base.OnPause();
			this.currentPage = this.viewPager.CurrentItem;
		}

		/// <summary>
		/// While the menu button is pressed it is darkened, and the tint is cleared on release or
		/// cancel. Releasing the button opens the menu as a popup that is as tall as the screen and
		/// has a fixed width, pinned to the top-right corner.
		/// </summary>
		private void OnTopBarMenuBtnTouch (object sender, View.TouchEventArgs e)
		{
			try
			{
				var _sender = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down)
				{
					// Multiply with grey (100,100,100) scales each colour channel to 100/255 of
					// its value, so white pixels become (100,100,100).
					_sender.SetColorFilter (new Android.Graphics.Color (100, 100, 100), PorterDuff.Mode.Multiply);

				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					_sender.ClearColorFilter ();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					_sender.ClearColorFilter ();

					// A new window is created on every release, while its content is the shared
					// popupView.
					popupWindow = new Android.Widget.PopupWindow (this);
					popupWindow.Touchable = true;
					popupWindow.Focusable = true;
					// OutsideTouchable is set to false a few lines below, so that is the value the
					// window ends up with.
					popupWindow.OutsideTouchable = true;

					// The popup width comes from the SliderMenu_width dimension resource,
					// converted to whole pixels.
					float px = this.Resources.GetDimension (Resource.Dimension.SliderMenu_width);

					popupWindow.Width = (int) px;
					popupWindow.Height = LinearLayout.LayoutParams.MatchParent;

					popupWindow.OutsideTouchable = false;

					popupWindow.ContentView = popupView;
					popupWindow.SetBackgroundDrawable (new Android.Graphics.Drawables.BitmapDrawable ());

					// A view can have only one parent. The shared popupView is detached from any
					// earlier window before it is set again.
					if (popupView.Parent != null)
						((ViewGroup)popupView.Parent).RemoveView (popupView);

					// Stored so OnMenuSliderImgClick can run the slide-out animation on the open
					// menu.
					view = popupWindow.ContentView;

					// The anchor view only supplies the window token. Top-right gravity with zero
					// offsets puts the menu at the top-right edge of the screen.
					popupWindow.ShowAtLocation (sender as ImageView, GravityFlags.Right|GravityFlags.Top, 0, 0);

					// Moves from 400 px to the right back to 0 over 500 ms. Its listener is this
					// activity, whose OnAnimationStart runs it on the stored content view.
					TranslateAnimation animation = new TranslateAnimation (400, 0, 0, 0);
					animation.Duration = 500;
					animation.SetAnimationListener(this);

				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Opens the activity that matches the entry type and passes the numeric id as "moduleId".
		/// ReorderToFront brings an existing instance of that activity forward instead of stacking
		/// a new one. Unknown types do nothing.
		/// </summary>
		private void OnBottomBarTouch (object sender, EventArgs e, string type, string id)
		{
			try
			{
				// A non-numeric id makes Convert.ToInt32 throw. The catch then logs it and nothing
				// is opened.
				int intId = Convert.ToInt32(id);

				switch (type){
				case "contact":
					Intent nextActContact = new Intent (this, typeof (ContactModuleActivity));
					nextActContact.SetFlags (ActivityFlags.ReorderToFront);
					nextActContact.PutExtra ("moduleId", intId);
					StartActivity (nextActContact);
					break;
				case "page":
					Intent nextActPage = new Intent (this, typeof (PageModuleActivity));
					nextActPage.SetFlags (ActivityFlags.ReorderToFront);
					nextActPage.PutExtra ("moduleId", intId);
					StartActivity (nextActPage);
					break;
				case "news":
					Intent nextActNews = new Intent (this, typeof (NewsModuleActivity));
					nextActNews.SetFlags (ActivityFlags.ReorderToFront);
					nextActNews.PutExtra ("moduleId", intId);
					StartActivity (nextActNews);
					break;
				case "simple-catalog":
					Intent nextActSimpleCatalog = new Intent (this, typeof (CatalogCategoryListActivity));
					nextActSimpleCatalog.SetFlags (ActivityFlags.ReorderToFront);
					nextActSimpleCatalog.PutExtra ("moduleId", intId);
					StartActivity (nextActSimpleCatalog);
					break;
				case "events":
					Intent nextActEvents = new Intent (this, typeof (EventsModuleActivity));
					nextActEvents.SetFlags (ActivityFlags.ReorderToFront);
					nextActEvents.PutExtra ("moduleId", intId);
					StartActivity (nextActEvents);
					break;
				case "photos":
					Intent nextActPhotos = new Intent (this, typeof (PhotoGaleryModuleActivity));
					nextActPhotos.SetFlags (ActivityFlags.ReorderToFront);
					nextActPhotos.PutExtra ("moduleId", intId);
					StartActivity (nextActPhotos);
					break;
				case "request-report":
					Intent nextActReqRep = new Intent (this, typeof (RequestModuleActivity));
					nextActReqRep.SetFlags(ActivityFlags.ReorderToFront);
					nextActReqRep.PutExtra ("moduleId", intId);
					StartActivity (nextActReqRep);
					break;
				case "order-catalog":
					Intent nextActOrderCatalog = null;

					// When Utils.getNumberofOrders returns true, the order entry opens the basket
					// history instead of the order catalogue.
					if (Utils.getNumberofOrders())
					{
						nextActOrderCatalog = new Intent (this, typeof (MyBasketHistoryActivity));
					}
					else
					{
						nextActOrderCatalog = new Intent (this, typeof (OrderCatalogModuleActivity));
					}

					nextActOrderCatalog.SetFlags (ActivityFlags.ReorderToFront);
					nextActOrderCatalog.PutExtra ("moduleId", intId);
					StartActivity (nextActOrderCatalog);
					break;	
				}
			    
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog (ex);
			}
		}
		/// <summary>
		/// Closes the menu, then handles the tapped row by type: "settings", "content", "invite",
		/// or otherwise the main_menu entry behind the row.
		/// </summary>
		private void OnMenuListViewClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			try{

				popupWindow.Dismiss ();

				// The type is lowercased before comparing, so these row types match in any case.
				if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
				{
					Intent nextAct = new Intent (this, typeof (LanguageSetupActivity));
					nextAct.SetFlags (ActivityFlags.ReorderToFront);
					StartActivity (nextAct);
				}

				else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
				{
					string message = string.Empty;
					// Shows the PIN popup only when Utils.CheckModules4Loader succeeds. Otherwise
					// the message it filled in is shown as an error.
					if (Utils.CheckModules4Loader(this,out message))
					{
						ShowPinPopUp ();
					} else {
						Utils.displayMessage ("Error", message, this);
					}

				}
				else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
				{
					var waitMsg = string.Empty;
					// Only Italian and English have a wait text. Any other language shows the
					// progress dialog with an empty message.
					if (Utils.selectedLanguage == "it")
					{
						waitMsg = "Attendere";
					}
					else if (Utils.selectedLanguage == "en")
					{
						waitMsg = "Wait";
					}

					var progressDialog = ProgressDialog.Show (this, string.Empty, waitMsg, false);

					// Runs on a pool thread. After waiting one second it calls InviteFriendAlert,
					// then closes the progress dialog through RunOnUiThread, because views may
					// only be touched from the UI thread.
					ThreadPool.QueueUserWorkItem(state => 
						{

							Thread.Sleep(1000);

							InviteFriend objInviteFriend = new InviteFriend();
							objInviteFriend.InviteFriendAlert(this);

							// trigger any updates to UI here because we are working on a thread

							RunOnUiThread(() => 
								{
									progressDialog.Dismiss(); 
								});
						});



				}
				else
				{
					// int.TryParse writes 0 to temp when parsing fails, so a non-numeric id is
					// passed on as 0, not 1.
					int temp = 1;

					// Row position p corresponds to main_menu[p + 5] because the first five
					// entries were removed from itemsTop. For example, row 0 maps to main_menu[5].
					int.TryParse(Utils.jsonObject["main_menu"][e.Position + 5]["id"].ToString(), out temp);


					// Same type-to-activity mapping as OnBottomBarTouch. Types not listed open
					// nothing.
					switch (Utils.jsonObject["main_menu"][e.Position + 5]["type"].ToString ())
					{
					case "contact":
						Intent nextActContact = new Intent (this, typeof (ContactModuleActivity));
						nextActContact.SetFlags(ActivityFlags.ReorderToFront);
						nextActContact.PutExtra("moduleId", temp);
						StartActivity (nextActContact);
						break;
					case "page":
						Intent nextActPage = new Intent (this, typeof (PageModuleActivity));
						nextActPage.SetFlags(ActivityFlags.ReorderToFront);
						nextActPage.PutExtra("moduleId", temp);
						StartActivity (nextActPage);
						break;
					case "simple-catalog":
						Intent nextActSimpleCatalog = new Intent (this, typeof (CatalogCategoryListActivity));
						nextActSimpleCatalog.SetFlags(ActivityFlags.ReorderToFront);
						nextActSimpleCatalog.PutExtra("moduleId", temp);
						StartActivity (nextActSimpleCatalog);
						break;
					case "request-report":
						Intent nextActReqRep = new Intent(this, typeof(RequestModuleActivity));
						nextActReqRep.SetFlags(ActivityFlags.ReorderToFront);
						nextActReqRep.PutExtra("moduleId", temp);
						StartActivity(nextActReqRep);
						break;
					case "order-catalog":
						Intent nextActOrderCatalog = null;

						if (Utils.getNumberofOrders())
						{
							nextActOrderCatalog = new Intent (this, typeof (MyBasketHistoryActivity));
						}
						else
						{
							nextActOrderCatalog = new Intent (this, typeof (OrderCatalogModuleActivity));
						}
						nextActOrderCatalog.SetFlags(ActivityFlags.ReorderToFront);
						nextActOrderCatalog.PutExtra("moduleId", temp);
						StartActivity (nextActOrderCatalog);
						break;	
					case "news":
						Intent nextActNews = new Intent (this, typeof (NewsModuleActivity));
						nextActNews.SetFlags(ActivityFlags.ReorderToFront);
						nextActNews.PutExtra("moduleId", temp);
						StartActivity (nextActNews);
						break;
					case "events":
						Intent nextActEvents = new Intent (this, typeof (EventsModuleActivity));
						nextActEvents.SetFlags(ActivityFlags.ReorderToFront);
						nextActEvents.PutExtra("moduleId", temp);
						StartActivity (nextActEvents);
						break;
					case "photos":
						Intent nextActPhotos = new Intent (this, typeof (PhotoGaleryModuleActivity));
						nextActPhotos.SetFlags(ActivityFlags.ReorderToFront);
						nextActPhotos.PutExtra("moduleId", temp);
						StartActivity (nextActPhotos);
						break;


					}
				}


			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog (ex);
			}
		}
		/// <summary>
		/// Slides the menu content 400 px to the right over 500 ms and closes the window when the
		/// animation ends. A second thread also closes it after 500 ms.
		/// </summary>
		private void OnMenuSliderImgClick (object sender, EventArgs e)
		{
			Thread f = new Thread(new ThreadStart(TimeoutBeforeFinish));

			TranslateAnimation animation = new TranslateAnimation (0, 400, 0, 0);
			animation.Duration = 500;
			view.StartAnimation (animation);
			// Subscribing after StartAnimation still catches the end, because the animation
			// finishes on a later UI frame.
			animation.AnimationEnd += OnAniamtionEnd;

			f.Start();
		}

		/// <summary>
		/// Closes the most recently opened menu popup when the slide-out finishes.
		/// </summary>
		private void OnAniamtionEnd (object sender, Animation.AnimationEndEventArgs e)
		{
			popupWindow.Dismiss ();
		}

		/// <summary>
		/// Opens a centred popup with a PIN field, a client-name field and the saved client list.
		/// Tapping a client fills in its name and a long press offers to delete it. OK validates
		/// the input, saves the client if it is new, and restarts this activity for that client.
		/// </summary>
		private void ShowPinPopUp ()
		{
			try
			{

				LayoutInflater layoutInflaterLogin = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);
				var popupViewPin = layoutInflaterLogin.Inflate(Resource.Layout.InputPinLayout, null, false);
				var popUpTitle = popupViewPin.FindViewById<TextView> (Resource.Id.txtInputPin);
				var popUpTitle2 = popupViewPin.FindViewById<TextView> (Resource.Id.txtSelectClient);

				var edTxtPin = popupViewPin.FindViewById<EditText>(Resource.Id.inputPinEdTxt);
				var edTxtClientName = popupViewPin.FindViewById<EditText>(Resource.Id.newClientNameEdTxtt);

				var btnPinOK = popupViewPin.FindViewById<Button>(Resource.Id.okInputPinBtn);
				var btnPinCancel = popupViewPin.FindViewById<Button>(Resource.Id.cancelInputPinBtn);

				var listClients = popupViewPin.FindViewById<ListView> (Resource.Id.clientsList);


				edTxtPin.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"), TypefaceStyle.Normal);
				edTxtClientName.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"), TypefaceStyle.Normal);
				btnPinOK.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"), TypefaceStyle.Normal);
				btnPinCancel.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"), TypefaceStyle.Normal);
				popUpTitle.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"), TypefaceStyle.Normal);
				popUpTitle2.SetTypeface(TypeFaces.getTypeface(this,"Verdana.ttf"), TypefaceStyle.Normal);

				PopupWindow popupWindowPin = new PopupWindow (this);
				popupWindowPin.Touchable = true;
				popupWindowPin.Focusable = true;
				popupWindowPin.OutsideTouchable = true;
				// Wrap-content sizing lets the popup fit its layout, and it is centred on screen
				// below.
				popupWindowPin.Width = ViewGroup.LayoutParams.WrapContent;
				popupWindowPin.Height = ViewGroup.LayoutParams.WrapContent;

				popupWindowPin.OutsideTouchable = false;

				popupWindowPin.ContentView = popupViewPin;
				popupWindowPin.SetBackgroundDrawable (new Android.Graphics.Drawables.BitmapDrawable ());

				if (popupViewPin.Parent != null)
					((ViewGroup)popupViewPin.Parent).RemoveView (popupViewPin);

				var viewPin = popupWindow.ContentView;

				popupWindowPin.ShowAtLocation (popupViewPin, GravityFlags.Center, 0, 0);

				// The clients are reloaded from storage every time the popup opens. A null result
				// becomes an empty list so the adapter and later Add calls have a list to work on.
				Utils.clients = Utils.LoadClientModules4Loader ();

				if (Utils.clients == null) {
					Utils.clients = new List<ClientModules> ();
				} 

				PopupListAdapter adapterList = new PopupListAdapter (this,Utils.clients);
				listClients.Adapter = adapterList;

				// on item selected
				listClients.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) => {
					OnListItemClick(sender,e,edTxtClientName);
				};


				// on item long press
				listClients.ItemLongClick += (object sender, AdapterView.ItemLongClickEventArgs e) => {

					listClients.InvalidateViews();
					AlertDialog alertDialog = new AlertDialog.Builder(this).Create();
					alertDialog.SetMessage("Vuoi eliminare il record?");
					alertDialog.SetButton("OK", (sender1, e1) => 
						{ 
							// Uses the position from the long-press event, which indexes
							// Utils.clients, the same list the adapter shows.
							Utils.clients.RemoveAt(e.Position);
							Utils.SaveClientModules4Loader(this);
							adapterList = new PopupListAdapter (this,Utils.clients);
							listClients.Adapter = adapterList;
						});                        

					alertDialog.SetButton2("Cancel", (sender1, e1) => 
						{ 
							alertDialog.Dismiss();
						});

					alertDialog.Show();


				};




				// OK button

				btnPinOK.Click += (object sender3, EventArgs e3) => {
					Console.WriteLine("Btn ok save");
					if (edTxtPin.Text == string.Empty)
					{
						edTxtPin.Hint ="Insert PIN!";
						edTxtPin.SetHintTextColor(Color.ParseColor("#fffe0000"));
					}

					if (edTxtClientName.Text == string.Empty)
					{
						edTxtClientName.Hint = "Insert client name!";
						edTxtClientName.SetHintTextColor(Color.ParseColor("#fffe0000"));
					} else if (Utils.testForInternet())
					{
						// Both conditions must hold, and checkPin runs before the length test. A
						// correct PIN must be exactly 4 characters.
						if (Utils.checkPin(this,edTxtPin.Text) && edTxtPin.Text.Length == 4)
						{
							var clientName = edTxtClientName.Text.ToString();

							// Single throws when there is no match, and also when there is more
							// than one. The catch then adds a new client. The match ignores case,
							// so "North Shop" reuses a stored "north shop".
							try
							{
								ClientModules tempClient = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));

							} catch{
								ClientModules newClient = new ClientModules {
									Clientname = clientName
								};
								Utils.clients.Add (newClient);
							}

							// The list is saved before the lookup below, so a newly added client
							// is stored before the activity restarts.
							Utils.SaveClientModules4Loader(this);


							// The client's position in Utils.clients becomes the "ClientIndex"
							// extra read by OnCreate.
							ClientModules client = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));

							var clIndex = Utils.clients.IndexOf(client);
							Intent nextAct = new Intent (this, typeof (ContentLoaderActivity));
							// ClearTop closes any activities above an existing
							// ContentLoaderActivity in the task, so the loader for the chosen
							// client ends up on top.
							nextAct.SetFlags(ActivityFlags.ClearTop);
							nextAct.PutExtra("nameClient", clientName);
							nextAct.PutExtra ("ClientIndex", clIndex);
							StartActivity (nextAct);

							popupWindowPin.Dismiss();

						} else {
							edTxtPin.Text = string.Empty;
							edTxtPin.Hint = "Wrong PIN";
							edTxtPin.SetHintTextColor(Color.ParseColor("#fffe0000"));
						}
					}
					else
					{
						// Without a connection the popup is closed and an error is shown, and
						// nothing is saved.
						popupWindowPin.Dismiss();
						Utils.displayError("No Internet Connection!", this);
					}
				};


				// CANCEL button
				btnPinCancel.Click += (object sender4, EventArgs e4) => {
					Console.WriteLine("Cancel");
					popupWindowPin.Dismiss();
				};

			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog (ex);
			}
		}
		/// <summary>
		/// Copies the name of the tapped client into the name field. The position indexes
		/// Utils.clients, the list the adapter was built from.
		/// </summary>
		private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
		{
			txtNameClient.Text = Utils.clients [e.Position].Clientname;
		}

		#region IAnimationListener implementation

		void Animation.IAnimationListener.OnAnimationEnd (Animation animation)
		{

		}

		void Animation.IAnimationListener.OnAnimationRepeat (Animation animation)
		{

		}

		/// <summary>
		/// Starts the animation it is notified about on the stored menu content view.
		/// </summary>
		void Animation.IAnimationListener.OnAnimationStart (Animation animation)
		{
			view.StartAnimation (animation);
		}

		#endregion

		/// <summary>
		/// Runs on the thread started by OnMenuSliderImgClick. It waits 500 ms, the slide-out
		/// duration, then closes the menu on the UI thread and logs "DISMIS".
		/// </summary>
		private void TimeoutBeforeFinish()
		{
			try{
				Thread.Sleep(500);
				RunOnUiThread(() => {popupWindow.Dismiss ();
					Console.WriteLine("DISMIS");});
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog (ex);
			}
		}

	}

}

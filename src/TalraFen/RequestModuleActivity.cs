/*
 * Shows the pages of one request-report module in a ViewPager, picking the module whose
 * "client_modules" id matches the "moduleId" intent extra. Around the pager it builds a bottom bar
 * and a slide-in side menu from the "main_menu" JSON. The bottom bar takes the first five non-home
 * entries, and the side menu gets the rest plus invite, direct contact, settings and, for sales
 * agents, a content loader item. Taps on either menu start other module activities with
 * ReorderToFront and a "moduleId" extra. A request-report target comes back into this instance
 * through OnNewIntent, which deletes cached answer pictures and rebuilds the pager and bottom bar.
 * The content loader's PIN dialog records whether it is open, and OnSaveInstanceState and OnCreate
 * carry that state and its field text across recreation.
 */
#region Using Directives

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

#endregion

namespace TalraFen
{
	[Activity (Label = "RequestModuleActivity", HardwareAccelerated=true)]			
	public class RequestModuleActivity : BaseFragmentActivity,  Animation.IAnimationListener
	{

		/// <summary>
		/// Pager whose adapter is replaced each time OnNewIntent switches to another module.
		/// </summary>
		ViewPager contentPage;
		LinearLayout bgLayout;
		RequestModuleViewPagerAdapter reAdapter;
		bool popupScreen;
		/// <summary>
		/// Side-menu entries; ListView positions index straight into this list in
		/// OnMenuListViewClick, so its order is the order shown.
		/// </summary>
		List<TopMenuListInfo> itemsTop;
		/// <summary>
		/// The "client_modules" entry whose id matched the requested moduleId; the title is read
		/// from its "id".
		/// </summary>
		JToken currentPageModuleJToken;
		TextView txtTitle;
		ImageView sliderImgMenu;
		ListView menuListView;
		PopupWindow popupWindow;
		/// <summary>
		/// Inflated once in OnCreate and reused as the content of every PopupWindow the menu button
		/// creates.
		/// </summary>
		View popupView;
		/// <summary>
		/// Content view of the most recent side-menu popup; OnMenuSliderImgClick animates it out
		/// before dismissal.
		/// </summary>
		View view;
		View entryLayout;
		LinearLayout bottomBar;
		bool reqOrRep;
		/// <summary>
		/// Fields of the PIN dialog, assigned on each ShowPinPopUp call, so they are null until the
		/// dialog has been shown once; OnSaveInstanceState reads their text.
		/// </summary>
		EditText pin;
		EditText nameClient;
		/// <summary>
		/// True from the moment the PIN dialog is shown until its DismissEvent fires; it decides
		/// what OnSaveInstanceState writes.
		/// </summary>
		bool showPopUpContent;
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			// Everything below runs inside one try, so a missing JSON key or an unmatched module
			// id ends setup at that point and is only logged.
			try {
				
				SetContentView (Resource.Layout.RequestModuleViewPagerLayout);


				// The extra defaults to -1 when absent; the lookup below then finds a module only
				// if one has id "-1", and otherwise currentPageModuleJToken stays null.
				int moduleId = this.Intent.GetIntExtra ("moduleId", -1);
 
				foreach (var o in Utils.jsonObject["client_modules"]) {
					Console.WriteLine(o ["id"]);
					// Ids are compared as strings: moduleId 12 becomes "12", which matches a JSON
					// id of 12 or "12".
					if (o["id"].ToString() == moduleId+"") {
						currentPageModuleJToken = o;
						break;
					}
				}




				txtTitle = FindViewById<TextView> (Resource.Id.txtTitle);
				ImageView imgMenu = FindViewById<ImageView> (Resource.Id.imgMenu);
				bgLayout = FindViewById<LinearLayout> (Resource.Id.bgLayout);
				contentPage = FindViewById<ViewPager> (Resource.Id.contentPage);
				bottomBar = FindViewById<LinearLayout> (Resource.Id.bottomBar);
				ChangeLanguage ();
				// The adapter gets the pager and the module id so its pages can be built for this
				// module.
				reAdapter = new RequestModuleViewPagerAdapter (SupportFragmentManager, this, contentPage, moduleId);
				contentPage.Adapter = reAdapter;
				// The first argument true makes the pager draw pages in reverse order, which the
				// depth transformer's overlap relies on.
				contentPage.SetPageTransformer (true, new DepthPageTransformer ());
				contentPage.CurrentItem = 0;

				txtTitle.SetTypeface(TypeFaces.getTypeface (this, Consts.fontTitle), TypefaceStyle.Normal);



				// Touch is used instead of Click so the button can be tinted on press and the menu
				// opened on release.
				imgMenu.Touch += OnTopBarMenuBtnTouch; 

				string id = currentPageModuleJToken ["id"].ToString ();


				txtTitle.Text = Utils.ModuleName (id);



				// counter counts the non-home entries seen so far; only entries reaching it at 5
				// or less get a bottom-bar cell.
				int counter = 0;
				itemsTop = new List<TopMenuListInfo> ();
				// First pass: every non-home entry goes into itemsTop in menu order; the first
				// five are removed after the bar is built.
				if (Utils.jsonObject ["main_menu"] != null) {
					foreach (var o in Utils.jsonObject["main_menu"]) {

						TopMenuListInfo entry = new TopMenuListInfo ();
						entry.Name = o ["name"].ToString ();
						entry.Type = o ["type"].ToString ();
						entry.Id = o ["id"].ToString ();
						if (!entry.Type.Equals ("home-page")) {
							itemsTop.Add (entry);
						}
					}
				}
				// Second pass builds one vertical cell per entry. Example: menu [home-page, page,
				// news, contact, events, photos, request-report] gives counter 0, 1, 2, 3, 4, 5,
				// 6, so the last entry has no cell. An entry of an unlisted type still uses a
				// slot, because its increment is never undone.
				foreach (var o in Utils.jsonObject["main_menu"]) {
					Console.WriteLine(o ["id"]);
					Console.WriteLine(o ["type"]);
					Console.WriteLine(o ["name"]);
					LinearLayout menu_entry = new LinearLayout (this);
					menu_entry.Orientation = Android.Widget.Orientation.Vertical;
					// Every cell has weight 1 and MatchParent size, so the cells share the bar's
					// width equally.
					LinearLayout.LayoutParams pars = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);
					menu_entry.LayoutParameters = pars;

					ImageView icon = new ImageView (this);
					TextView t = new TextView (this);
					LinearLayout.LayoutParams pars_img = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);
					// The icon and label get weights 1 and 2 inside the vertical cell, which sets
					// how the cell's height is split between them.
					LinearLayout.LayoutParams pars_text = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2f);
					icon.SetAdjustViewBounds (true);
					pars_img.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
					icon.LayoutParameters = pars_img;
					t.LayoutParameters = pars_text;
					// 12 dp is converted to pixels and applied in px units, so the label keeps the
					// same physical size at every screen density.
					t.SetTextSize (ComplexUnitType.Px, (float)Utils.fromDpToPx (12));
					t.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
					t.Gravity = GravityFlags.CenterHorizontal;
					counter++;

					menu_entry.SetBackgroundResource (Resource.Drawable.middle_button_selector);

					// A home-page entry undoes the increment, so it takes no slot and gets no
					// cell.
					if (o ["type"].ToString ().Equals ("home-page")) {
						counter--;
					} else if (o ["type"].ToString ().Equals ("page") && counter <= 5) {
						// The entry for the module being shown gets the selected icon and text
						// colour; the others get the plain ones.
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							icon.SetImageResource (Resource.Drawable.pagina_icon_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							// menuType and menuid are declared inside the branch so each lambda
							// captures its own entry's values, not the last entry's.
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
							menu_entry.BringToFront ();
						} else {
							icon.SetImageResource (Resource.Drawable.pagina_icon);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
							menu_entry.BringToFront ();
						}

					} else if (o ["type"].ToString ().Equals ("contact") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							icon.SetImageResource (Resource.Drawable.contatti_icon_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);

						} else {
							icon.SetImageResource (Resource.Drawable.contatti_icon);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);

						}

					} else if (o ["type"].ToString ().Equals ("news") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							icon.SetImageResource (Resource.Drawable.news_icon_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						} else {
							icon.SetImageResource (Resource.Drawable.news_icon);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						}

					} else if (o ["type"].ToString ().Equals ("events") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							icon.SetImageResource (Resource.Drawable.eventi_icon_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						} else {
							icon.SetImageResource (Resource.Drawable.eventi_icon);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						}

					} else if (o ["type"].ToString ().Equals ("simple-catalog") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							icon.SetImageResource (Resource.Drawable.cataloghi_icon_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						} else {
							icon.SetImageResource (Resource.Drawable.cataloghi_icon);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						}

					} else if (o ["type"].ToString ().Equals ("photos") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							icon.SetImageResource (Resource.Drawable.icon_photos_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						} else {
							icon.SetImageResource (Resource.Drawable.icon_photos);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						}

					} else if (o ["type"].ToString ().Equals ("order-catalog") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							icon.SetImageResource (Resource.Drawable.icon_shopping_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						} else {
							icon.SetImageResource (Resource.Drawable.icon_shopping);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						}

					} else if (o ["type"].ToString ().Equals ("request-report") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							// Only the request-report branch also marks its cell Selected, so the
							// cell's selector background can show the selected state.
							menu_entry.Selected = true;
							icon.SetImageResource (Resource.Drawable.richiesta_icon_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						} else {
							icon.SetImageResource (Resource.Drawable.richiesta_icon);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						}

					}
				}
				// Drops the entries already shown in the bottom bar. Example: seven non-home
				// entries leave the sixth and seventh in the side menu; four or fewer leave it
				// empty.
				if (itemsTop.Count >= 5) {
					itemsTop.RemoveRange (0, 5);
				}
				else {
					itemsTop.Clear ();
				}
					
				// add Invite Friend
				TopMenuListInfo inviteFriend = new TopMenuListInfo ();
				inviteFriend.Type = "invite";
				itemsTop.Add (inviteFriend);

				// The direct contact entry is optional; a null result adds nothing.
				TopMenuListInfo DirectContact = Utils.getHomePageModuleMenuEntry ();
				if (DirectContact != null) {
					itemsTop.Add (DirectContact);
				}



				TopMenuListInfo settings = new TopMenuListInfo ();
				settings.Type = "settings";
				itemsTop.Add (settings);

				// salesAgent is compared as lower-cased text, so both a JSON boolean true (text
				// "True") and the string "true" enable the content loader item.
				if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject ["salesAgent"] != null && Utils.userInfoJsonObject ["salesAgent"].ToString().ToLower().Equals("true")) {
					TopMenuListInfo contentLoader = new TopMenuListInfo ();
					contentLoader.Type = "content";
					itemsTop.Add (contentLoader);
				}
				LayoutInflater layoutInflater = (LayoutInflater) GetSystemService (Context.LayoutInflaterService);
				// Inflated with no parent; each popup window attaches it when it is shown.
				popupView = layoutInflater.Inflate (Resource.Layout.MenuTopSlideButtonLayout, null, false);
				menuListView = popupView.FindViewById<ListView> (Resource.Id.menuListView);

				sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.sliderImgMenu);
				sliderImgMenu.Click += OnMenuSliderImgClick;


				menuListView.Adapter = new TopMenuListAdapter (this, itemsTop);
				menuListView.ItemClick += OnMenuListViewClick;
				// The PIN dialog is reopened only when it was open at save time. The dialog is
				// built first because ShowPinPopUp assigns pin and nameClient, and only then can
				// the saved text be put back. The work is posted from a new thread to the UI
				// thread, so it runs after OnCreate returns.
				if (bundle != null && bundle.GetBoolean ("showPopUpContentSave")) {
					new System.Threading.Thread (new System.Threading.ThreadStart (delegate {
						RunOnUiThread (() => {
							ShowPinPopUp ();
							if (bundle.GetString ("txtPinSave") != null) {
								pin.Text = bundle.GetString ("txtPinSave");
							}
							if (bundle.GetString ("txtNameSave") != null) {
								nameClient.Text = bundle.GetString ("txtNameSave");
							}

						});
					})).Start ();
				}

			} catch (System.Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}
		/// <summary>
		/// Writes the keys OnCreate reads back: the open flag, and while the dialog is open, the
		/// PIN and client-name text.
		/// </summary>
		protected override void OnSaveInstanceState (Bundle outState)
		{
			base.OnSaveInstanceState (outState);
			try {
				// When showPopUpContent is true, ShowPinPopUp has run and set pin and nameClient,
				// so reading their text here needs no null check on the views.
				if (showPopUpContent == true) {
					outState.PutBoolean ("showPopUpContentSave", true);
					if (pin.Text != null) {
						outState.PutString ("txtPinSave", pin.Text);
					} 
					if (nameClient.Text != null) {
						outState.PutString ("txtNameSave", nameClient.Text);
					}
				} else {
				
					outState.PutBoolean ("showPopUpContentSave", false);
				}

			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Only forwards to the base class; an exception from it is logged.
		/// </summary>
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			try {
				base.OnActivityResult(requestCode, resultCode, data);
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}

		}


		private void ChangeLanguage ()
		{
			if (Utils.selectedLanguage == "it") {

			} else if (Utils.selectedLanguage == "en") {
			}


		}
		/// <summary>
		/// Removes the cached answer pictures of loaded-more requests and reports, then clears both
		/// lists. A picture with ServerName "a.jpg" on answer 42 is stored as
		/// REQUESTS_MODULE_IMG_PATH + "/42-a.jpg", or under REPORTS_MODULE_IMG_PATH for a report.
		/// Files that do not exist are skipped.
		/// </summary>
		void deleteLoadedMorePictures ()
		{
			try {
				if (Utils.loadedMoreRequests != null && Utils.loadedMoreRequests.Count > 0) {
					foreach (RequestInfo item in Utils.loadedMoreRequests) {
						if (item.ListAnswer != null && item.ListAnswer.Count > 0) {
							foreach (AnswerRequest a in item.ListAnswer) {
								if (a.Pictures != null && a.Pictures.Count > 0) {
									foreach (ContentPicture p in a.Pictures) {
										if (File.Exists (Consts.REQUESTS_MODULE_IMG_PATH + "/" + a.Id + "-" + p.ServerName)) {
											File.Delete (Consts.REQUESTS_MODULE_IMG_PATH + "/" + a.Id + "-" + p.ServerName);
										}
									}
								}
							}
						}
					}
				}
				Utils.loadedMoreRequests.Clear ();

				if (Utils.loadedMoreReports != null && Utils.loadedMoreReports.Count > 0) {
					foreach (RequestInfo item in Utils.loadedMoreReports) {
						if (item.ListAnswer != null && item.ListAnswer.Count > 0) {
							foreach (AnswerRequest a in item.ListAnswer) {
								if (a.Pictures != null && a.Pictures.Count > 0) {
									foreach (ContentPicture p in a.Pictures) {
										if (File.Exists (Consts.REPORTS_MODULE_IMG_PATH + "/" + a.Id + "-" + p.ServerName)) {
											File.Delete (Consts.REPORTS_MODULE_IMG_PATH + "/" + a.Id + "-" + p.ServerName);
										}
									}
								}
							}
						}
					}
				}
				Utils.loadedMoreReports.Clear ();
			}catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}


		/// <summary>
		/// Runs when a request-report tap starts this activity with ReorderToFront while an
		/// instance already exists. It clears the cached pictures, reloads the application data and
		/// rebuilds the pager, title and bottom bar for the new moduleId. The side menu list built
		/// in OnCreate is not rebuilt.
		/// </summary>
		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);
			try {
			
				deleteLoadedMorePictures (); 
			
				// Replacing Intent is what makes the GetIntExtra below read the new moduleId and
				// not the one the activity was first started with.
				this.Intent = intent;
				Animation anim = AnimationUtils.LoadAnimation (this, Resource.Drawable.model_page_animation);
				// The old adapter is detached before the new one is created, so pages of the
				// previous module are not kept alongside the new ones.
				contentPage.Adapter = null;
				this.bgLayout.Animation = anim;
				this.bgLayout.StartAnimation (anim);
				// Reloads Utils.jsonObject before the lookup, so the module and menu below reflect
				// the refreshed data.
				Utils.loadApplicationData ();
				ChangeLanguage ();

				int moduleId = this.Intent.GetIntExtra ("moduleId", -1);
				foreach (var o in Utils.jsonObject["client_modules"]) {
					Console.WriteLine(o ["id"]);
					if (o["id"].ToString() == moduleId+"") {
						currentPageModuleJToken = o;
						break;
					}
				}


				reAdapter = new RequestModuleViewPagerAdapter (SupportFragmentManager, this, contentPage, moduleId);
				contentPage.Adapter = reAdapter;

	
				txtTitle.Text = Utils.ModuleName (currentPageModuleJToken ["id"].ToString ());

				// Old cells are removed first; without this the rebuilt cells would be added after
				// the previous ones.
				if (this.bottomBar != null) {
					this.bottomBar.RemoveAllViews ();
				}
				// Same slot rule as in OnCreate: home-page entries take no slot and only the first
				// five non-home entries get cells.
				int counter = 0;
				foreach (var o in Utils.jsonObject["main_menu"]) {
					Console.WriteLine(o ["id"]);
					Console.WriteLine(o ["type"]);
					Console.WriteLine(o ["name"]);
					LinearLayout menu_entry = new LinearLayout (this);
					menu_entry.Orientation = Android.Widget.Orientation.Vertical;
					LinearLayout.LayoutParams pars = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);
					menu_entry.LayoutParameters = pars;

					ImageView icon = new ImageView (this);
					TextView t = new TextView (this);
					LinearLayout.LayoutParams pars_img = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);
					LinearLayout.LayoutParams pars_text = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2f);
					icon.SetAdjustViewBounds (true);
					pars_img.SetMargins (0, Utils.fromDpToPx (5), 0, 0);
					icon.LayoutParameters = pars_img;
					t.LayoutParameters = pars_text;
					t.SetTextSize (ComplexUnitType.Px, (float)Utils.fromDpToPx (12));
					t.SetTypeface (TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
					t.Gravity = GravityFlags.CenterHorizontal;
					counter++;

					menu_entry.SetBackgroundResource (Resource.Drawable.middle_button_selector);

					if (o ["type"].ToString ().Equals ("home-page")) {
						counter--;
					} else if (o ["type"].ToString ().Equals ("page") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							icon.SetImageResource (Resource.Drawable.pagina_icon_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						} else {
							icon.SetImageResource (Resource.Drawable.pagina_icon);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						}
							
					} else if (o ["type"].ToString ().Equals ("contact") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							icon.SetImageResource (Resource.Drawable.contatti_icon_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);

						} else {
							icon.SetImageResource (Resource.Drawable.contatti_icon);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
	
						}

					} else if (o ["type"].ToString ().Equals ("news") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							icon.SetImageResource (Resource.Drawable.news_icon_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						} else {
							icon.SetImageResource (Resource.Drawable.news_icon);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						}

					} else if (o ["type"].ToString ().Equals ("events") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							icon.SetImageResource (Resource.Drawable.eventi_icon_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						} else {
							icon.SetImageResource (Resource.Drawable.eventi_icon);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						}

					} else if (o ["type"].ToString ().Equals ("simple-catalog") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							icon.SetImageResource (Resource.Drawable.cataloghi_icon_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						} else {
							icon.SetImageResource (Resource.Drawable.cataloghi_icon);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						}

					} else if (o ["type"].ToString ().Equals ("photos") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							icon.SetImageResource (Resource.Drawable.icon_photos_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						} else {
							icon.SetImageResource (Resource.Drawable.icon_photos);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						}

					} else if (o ["type"].ToString ().Equals ("order-catalog") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							icon.SetImageResource (Resource.Drawable.icon_shopping_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						} else {
							icon.SetImageResource (Resource.Drawable.icon_shopping);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						}

					} else if (o ["type"].ToString ().Equals ("request-report") && counter <= 5) {
						if (o ["id"].ToString ().Equals (moduleId + "")) {
							menu_entry.Selected = true;
							icon.SetImageResource (Resource.Drawable.richiesta_icon_selected);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text_selected));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						} else {
							icon.SetImageResource (Resource.Drawable.richiesta_icon);
							t.Text = o ["name"].ToString ();
							t.SetTextColor (this.Resources.GetColor (Resource.Color.button_text));
							menu_entry.AddView (icon);
							menu_entry.AddView (t);
							string menuType = o ["type"].ToString ();
							string menuid = o ["id"].ToString ();
							menu_entry.Click += (sender, e) => OnBottomBarTouch (sender, e, menuType,  menuid);
							this.bottomBar.AddView (menu_entry);
						}

					}
				}
				// Asks for a collection after the old adapter and cells have been dropped.
				GC.Collect ();

			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Down darkens the button by multiplying with grey (100,100,100), and Cancel clears the
		/// tint. Up clears it too and opens a new side-menu popup on every release.
		/// </summary>
		void OnTopBarMenuBtnTouch (object sender, View.TouchEventArgs e)
		{
			try {
				ImageView imgMenu = (ImageView)sender;

				if (e.Event.Action == MotionEventActions.Down) {
					imgMenu.SetColorFilter (Android.Graphics.Color.Rgb (100, 100, 100), Android.Graphics.PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel) {
					imgMenu.ClearColorFilter ();
				}
				if (e.Event.Action == MotionEventActions.Up) {
					imgMenu.ClearColorFilter ();

					popupWindow = new PopupWindow (this);
					popupWindow.Touchable=true;
					popupWindow.Focusable=true;
					popupWindow.OutsideTouchable = true;

					// The width comes from a dimension resource converted to pixels; the height
					// fills the screen.
					float w = this.Resources.GetDimension(Resource.Dimension.popup_width);
					popupWindow.Width = (int)w;
					popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
					popupWindow.OutsideTouchable = false;
					popupWindow.ContentView = popupView;
					// PopupWindow needs a non-null background to dismiss itself on the back key;
					// an empty BitmapDrawable adds no visible background.
					popupWindow.SetBackgroundDrawable (new BitmapDrawable ());
					// A view can have only one parent, so popupView is detached from the previous
					// popup before this one shows it.
					if (popupView.Parent != null)
					{
						((ViewGroup)popupView.Parent).RemoveView (popupView);
					}
					view = popupWindow.ContentView;
					// Gravity Top|Right with zero offsets pins the popup to the top-right corner
					// of the window.
					popupWindow.ShowAtLocation (sender as View, GravityFlags.Top | GravityFlags.Right, 0, 0);
					TranslateAnimation anim = new TranslateAnimation (400, 0, 0, 0); 
					anim.Duration = 500;
					anim.SetAnimationListener (this);

				}

			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}

		}

		/// <summary>
		/// Closes the side menu first, then acts on the tapped entry's type. The settings, content
		/// and invite items are matched on the lower-cased type in itemsTop. Every other type opens
		/// its module's activity with ReorderToFront and the entry's id.
		/// </summary>
		void OnMenuListViewClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			Console.WriteLine ("OnMenuListViewClick");
			try {
				popupWindow.Dismiss ();
				if (itemsTop [e.Position].Type.ToLower ().Equals ("settings")) {
					Intent languageSetupModuleActivity = new Intent (this, typeof(LanguageSetupActivity));
					languageSetupModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
					StartActivity (languageSetupModuleActivity);
				
				} else if (itemsTop [e.Position].Type.ToLower ().Equals ("content")) {
					// CheckModules4Loader fills message through out; the PIN dialog opens only
					// when it returns true, and otherwise the message is shown.
					string message = string.Empty;
					if (Api.CheckModules4Loader(this,out message)) {
						ShowPinPopUp ();
						popupScreen = true;
					} else {
						Utils.displayMessage ("Error", message, this);
					}
				} else if (itemsTop [e.Position].Type.ToLower ().Equals ("invite")) {
					// The wait text stays empty for any language other than "it" and "en".
					string messageWait ="";
					if (Utils.selectedLanguage == "it") {
						messageWait = "Attendere";
					} else if (Utils.selectedLanguage == "en") {
						messageWait = "Wait";
					}
					// The progress dialog shows while a pool thread waits one second and calls
					// InviteFriendAlert. The dismissal is posted back to the UI thread because
					// dialogs must be closed there.
					var progressDialog = ProgressDialog.Show (this, "", messageWait, false);
					System.Threading.ThreadPool.QueueUserWorkItem (o => {
						System.Threading.Thread.Sleep (1000);
						new InviteFriend().InviteFriendAlert(this);
						RunOnUiThread (() => {
							progressDialog.Dismiss ();
						});
					});

				} else {
					int id = 1;
					ListView l = sender as ListView;
					TopMenuListInfo tempItem = ((TopMenuListAdapter)l.Adapter) [e.Position];
					string type = tempItem.Type;
					// int.TryParse writes 0 to id whenever Id is not a number, so the starting
					// value 1 is always overwritten.
					int.TryParse (tempItem.Id, out id);
					switch (type) {
						case "contact":

						Intent contactModuleActivity = new Intent (this, typeof(ContactModuleActivity));
						contactModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
						contactModuleActivity.PutExtra ("moduleId", id);
						StartActivity (contactModuleActivity);
						break;

						case "page":

						Intent pageModuleActivity = new Intent (this, typeof(PageModuleActivity));
						pageModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
						pageModuleActivity.PutExtra ("moduleId", id);
						StartActivity (pageModuleActivity);
						break;

						case "simple-catalog":

						Intent catalogCategoryListActivity = new Intent (this, typeof(CatalogCategoryListActivity));
						catalogCategoryListActivity.SetFlags (ActivityFlags.ReorderToFront);
						catalogCategoryListActivity.PutExtra ("moduleId", id);
						StartActivity (catalogCategoryListActivity);
						break;

						case "order-catalog":

						Intent orderCatalogModuleActivity;
						// getNumberofOrders decides which screen opens: true opens the basket
						// history, false opens the order catalog.
						if (Utils.getNumberofOrders ()) {
						    orderCatalogModuleActivity = new Intent (this, typeof(MyBasketHistoryActivity));
						}else
						{
						    orderCatalogModuleActivity = new Intent (this, typeof(OrderCatalogModuleActivity));
						}
						orderCatalogModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
						orderCatalogModuleActivity.PutExtra ("moduleId", id);
						StartActivity (orderCatalogModuleActivity);
						break;

						case "news":

						Intent newsModuleActivity = new Intent (this, typeof(NewsModuleActivity));
						newsModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
						newsModuleActivity.PutExtra ("moduleId", id);
						StartActivity (newsModuleActivity);
						break;

						case "events":

						Intent eventsModuleActivity = new Intent (this, typeof(EventsModuleActivity));
						eventsModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
						eventsModuleActivity.PutExtra ("moduleId", id);
						StartActivity (eventsModuleActivity);
						break;

						case "photos":

						Intent photoGaleryModuleActivity = new Intent (this, typeof(PhotoGaleryModuleActivity));
						photoGaleryModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
						photoGaleryModuleActivity.PutExtra ("moduleId", id);
						StartActivity (photoGaleryModuleActivity);
						break;

						case "request-report":
						// When Utils.downloadRR is set, starting this same activity type brings
						// the existing instance forward and runs OnNewIntent with the new id.
						// Otherwise a toast is shown, in Italian for "it" and in English for every
						// other language.
						if (Utils.downloadRR) {
							Intent requestModuleActivity = new Intent (this, typeof(RequestModuleActivity));
							requestModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
							requestModuleActivity.PutExtra ("moduleId", id);
							StartActivity (requestModuleActivity);
						}else {
							if (Utils.selectedLanguage == "it") {
								Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show();
							} else {
								Toast.MakeText(this, "Please try again later!", ToastLength.Long).Show();
							}
						
						}
						break;

						case "home-page":

						Intent homePageModuleActivity = new Intent (this, typeof(HomePageModuelActivity));
						homePageModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
						homePageModuleActivity.PutExtra ("moduleId", id);
						StartActivity (homePageModuleActivity);
						break;
					}
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}

		}


		protected override void OnPause ()
		{
			base.OnPause ();
		}
		protected override void OnStop ()
		{
			base.OnStop ();
			// Asks for a collection each time the activity leaves the screen.
			GC.Collect ();
		}

		/// <summary>
		/// base.OnDestroy runs first; cached pictures are then deleted and the root layout's
		/// drawables and child views are released.
		/// </summary>
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			try {
				deleteLoadedMorePictures ();
				if (bgLayout != null) {
					unbindDrawables (bgLayout);
				}
				
				GC.Collect ();
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Walks the view tree depth-first. It clears each background's callback so the drawable no
		/// longer references its view, and recurses into and disposes each child. It then empties
		/// the group, where AdapterView subclasses such as ListView throw
		/// UnsupportedOperationException, which is caught and ignored.
		/// </summary>
		private void unbindDrawables (View rootView)
		{
			try {
				if (rootView.Background != null) {
					rootView.Background.SetCallback (null);
				}
				if (rootView is ViewGroup) {
					for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++) {
						unbindDrawables (((ViewGroup)rootView).GetChildAt (i));
						((ViewGroup)rootView).GetChildAt (i).Dispose ();
					}
					try {
						((ViewGroup)rootView).RemoveAllViews ();
					} catch (Java.Lang.UnsupportedOperationException) {
						
					}

				}
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Handles taps on the bottom bar. A non-numeric id makes Convert.ToInt32 throw, which is
		/// only logged. "request-report" opens that module here through OnNewIntent while
		/// Utils.downloadRR is set; other unlisted types do nothing here.
		/// </summary>
		private void OnBottomBarTouch (object sender, EventArgs e, string type, string id)
		{
			try {
				// "12" gives 12; a null id gives 0, which is then passed on as the moduleId.
				int moduleId = System.Convert.ToInt32 (id);
				switch (type) {
				case "contact":

					Intent contactModuleActivity = new Intent (this, typeof(ContactModuleActivity));
					contactModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
					contactModuleActivity.PutExtra ("moduleId", moduleId);
					StartActivity (contactModuleActivity);
					break;
				case "page":

					Intent pageModuleActivity = new Intent (this, typeof(PageModuleActivity));
					pageModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
					pageModuleActivity.PutExtra ("moduleId", moduleId);
					StartActivity (pageModuleActivity);
					break;
				case "order-catalog":
					Intent orderCatalogModuleActivity;
				        if (Utils.getNumberofOrders ()) {
						orderCatalogModuleActivity = new Intent (this, typeof(MyBasketHistoryActivity));
				        }else
				        {
						orderCatalogModuleActivity = new Intent (this, typeof(OrderCatalogModuleActivity));
				        }
					orderCatalogModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
					orderCatalogModuleActivity.PutExtra ("moduleId", moduleId);
					StartActivity (orderCatalogModuleActivity);
					break;
				case "news":

					Intent newsModuleActivity = new Intent (this, typeof(NewsModuleActivity));
					newsModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
					newsModuleActivity.PutExtra ("moduleId", moduleId);
					StartActivity (newsModuleActivity);
					break;
				case "simple-catalog":

					Intent catalogCategoryListActivity = new Intent (this, typeof(CatalogCategoryListActivity));
					catalogCategoryListActivity.SetFlags (ActivityFlags.ReorderToFront);
					catalogCategoryListActivity.PutExtra ("moduleId", moduleId);
					StartActivity (catalogCategoryListActivity);
					break;
				case "events":

					Intent eventsModuleActivity = new Intent (this, typeof(EventsModuleActivity));
					eventsModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
					eventsModuleActivity.PutExtra ("moduleId", moduleId);
					StartActivity (eventsModuleActivity);
					break;
				case "photos":

					Intent photoGaleryModuleActivity = new Intent (this, typeof(PhotoGaleryModuleActivity));
					photoGaleryModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
					photoGaleryModuleActivity.PutExtra ("moduleId", moduleId);
					StartActivity (photoGaleryModuleActivity);
					break;
				case "request-report":
					// Another request-report module opens in this screen through OnNewIntent, while
					// Utils.downloadRR is set, as from the side menu.
					if (Utils.downloadRR) {
						Intent requestModuleActivity = new Intent (this, typeof(RequestModuleActivity));
						requestModuleActivity.SetFlags (ActivityFlags.ReorderToFront);
						requestModuleActivity.PutExtra ("moduleId", moduleId);
						StartActivity (requestModuleActivity);
					} else if (Utils.selectedLanguage == "it") {
						Toast.MakeText(this, "Si prega di riprovare piu' tardi. Grazie!", ToastLength.Long).Show();
					} else {
						Toast.MakeText(this, "Please try again later!", ToastLength.Long).Show();
					}
					break;
				} 
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}
		/// <summary>
		/// Slides the popup content 400 px to the right over 500 ms. Two paths close the popup: the
		/// AnimationEnd handler, and a worker thread that sleeps for the same 500 ms and then
		/// dismisses on the UI thread.
		/// </summary>
		void OnMenuSliderImgClick (object sender, EventArgs e)
		{
			System.Threading.Thread closeMenuThread = new System.Threading.Thread (TimeoutBeforeFinish);

			TranslateAnimation animation = new TranslateAnimation (0, 400, 0, 0); 
			animation.Duration = 500;
			view.StartAnimation (animation);
			// The handler can be attached after StartAnimation because the animation only begins
			// on a later frame.
			animation.AnimationEnd+= OnAniamtionEnd; 
			closeMenuThread.Start ();
		}

		/// <summary>
		/// Closes the side menu once the slide-out animation has finished.
		/// </summary>
		void OnAniamtionEnd (object sender, Animation.AnimationEndEventArgs e)
		{
			popupWindow.Dismiss ();
		}
		#region IAnimationListener implementation
		void Android.Views.Animations.Animation.IAnimationListener.OnAnimationEnd(Android.Views.Animations.Animation animation)
		{

		}
		void Android.Views.Animations.Animation.IAnimationListener.OnAnimationRepeat(Android.Views.Animations.Animation animation)
		{

		}
		void Android.Views.Animations.Animation.IAnimationListener.OnAnimationStart(Android.Views.Animations.Animation animation)
		{
			view.StartAnimation (animation);
		}
		#endregion
		/// <summary>
		/// Runs on the worker thread made in OnMenuSliderImgClick. The 500 ms sleep matches the
		/// slide duration, and the dismissal is posted to the UI thread because window changes must
		/// happen there.
		/// </summary>
		void TimeoutBeforeFinish ()
		{
			try {
				System.Threading.Thread.Sleep (500);
				this.RunOnUiThread (() => {
					popupWindow.Dismiss ();
					Console.WriteLine ("DISMIS");

				});
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}
		/// <summary>
		/// Builds and shows the content loader dialog. Each call inflates a fresh layout and
		/// reassigns pin and nameClient, and sets the labels and messages by language. It reloads
		/// the saved client list into Utils.clients and wires list taps, long-press deletion and
		/// the OK and Cancel buttons. Any close clears showPopUpContent through DismissEvent.
		/// </summary>
		void ShowPinPopUp ()
		{
			try {
				entryLayout = (this.GetSystemService (Context.LayoutInflaterService) as LayoutInflater).Inflate (Resource.Layout.PindialogLayout, null, false);
			
				TextView txtPinCode = entryLayout.FindViewById<TextView> (Resource.Id.txtPinCode);
				TextView txtDBList = entryLayout.FindViewById<TextView> (Resource.Id.txtDBList);
				TextView txtDBTitile = entryLayout.FindViewById<TextView> (Resource.Id.txtDBTitile);
				pin = entryLayout.FindViewById<EditText> (Resource.Id.pinCode);
				nameClient = entryLayout.FindViewById<EditText> (Resource.Id.txtClientName);
				Button okButton = entryLayout.FindViewById<Button> (Resource.Id.btnAddOk);
				Button cancelButton = entryLayout.FindViewById<Button> (Resource.Id.btnAddCancel);
				ListView listClients = entryLayout.FindViewById<ListView> (Resource.Id.listClients);

				pin.SetTypeface(TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				nameClient.SetTypeface(TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				okButton.SetTypeface(TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				cancelButton.SetTypeface(TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				txtPinCode.SetTypeface(TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				txtDBList.SetTypeface(TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);
				txtDBTitile.SetTypeface(TypeFaces.getTypeface (this, Consts.appMainFont), TypefaceStyle.Normal);

				// These texts stay empty when the language is neither "it" nor "en".
				string btnCancel="";
				string messagedelete ="";
				string messagePIN ="";
				string messageClient ="";
				string messageWrongPIN ="";
				string messageInternet ="";
				if (Utils.selectedLanguage == "it") {
					txtPinCode.Text = "Si prega di inserire il PIN:";
					txtDBTitile.Text = "Nome del cliente:";
					txtDBList.Text = "Elenco clienti:";
					btnCancel = "Esci";
					messagedelete = "Vuoi eliminare il record?";
					messagePIN ="Inserire PIN!";
					messageClient ="Inserire il nome del cliente!";
					messageWrongPIN ="PIN sbagliato";
					messageInternet ="Nessuna connessione Internet!";
				} else if (Utils.selectedLanguage == "en") {
					txtPinCode.Text = "Please insert Pin number:";
					txtDBTitile.Text = "Client name:";
					txtDBList.Text = "List of Clients:";
					btnCancel = "Cancel";
					messagedelete = "Do you want to delete the record?";
					messagePIN ="Insert PIN!";
					messageClient ="Insert client name!";
					messageWrongPIN ="Wrong PIN";
					messageInternet ="No Internet Connection!";
				}


				cancelButton.Text = btnCancel;


				Android.App.AlertDialog popupWindowPin = new Android.App.AlertDialog.Builder(this)
					.Create();
				popupWindowPin.Window.SetBackgroundDrawable (new ColorDrawable (Android.Graphics.Color.Transparent));
				// Touches outside the dialog do not close it; only OK (on success or with no
				// connection) and Cancel dismiss it.
				popupWindowPin.SetCanceledOnTouchOutside(false);
				popupWindowPin.SetView (entryLayout, 0,0,0,0);	
				// The client list is reloaded from storage on each opening and replaced by an
				// empty list when loading returns null, so the adapter below always gets a list.
				Utils.clients =Utils.LoadClientModules4Loader();
				if (Utils.clients == null) {
					Utils.clients = new List<ClientModules> ();
				}
				PopupListAdapter adapterList = new PopupListAdapter (this, Utils.clients);
				listClients.Adapter = adapterList;
				// A tap copies that client's name into the name field; see OnListItemClick.
				listClients.ItemClick += (sender, e) => { 
					OnListItemClick (sender, e, nameClient); 
				};
				// A long press asks for confirmation. OK removes the client at the pressed
				// position, saves the list and sets a new adapter so the list redraws without that
				// row.
				listClients.ItemLongClick += (sender, e) =>
				{
					listClients.InvalidateViews();
			
					Android.App.AlertDialog alertDialog = new Android.App.AlertDialog.Builder(this)
						.Create();
					alertDialog.SetMessage(messagedelete);
					alertDialog.SetButton("OK", (sender1, e1) =>
						{
							Utils.clients.RemoveAt(e.Position);
							Utils.SaveClientModules4Loader(this);
							adapterList = new PopupListAdapter (this, Utils.clients);
							listClients.Adapter = adapterList;

						});
					alertDialog.SetButton2(btnCancel, (sender1, e1) =>
						{
							alertDialog.Dismiss();

						});
					alertDialog.Show();					
				};
				// An empty PIN only shows a hint and does not stop the check, while an empty name
				// shows a hint and returns. An internet connection is then required, and the PIN
				// must pass Utils.checkPin and be exactly four characters long: "1234" passes the
				// length test, "123" does not.
				okButton.Click += (sender3, e3) => {

					if (pin.Text == "") {
						pin.Hint = messagePIN;
						// The hint text colour changes so the missing-field message stands out.
						pin.SetHintTextColor (Android.Graphics.Color.ParseColor ("#fffe0000"));
					}
					if (nameClient.Text == "") {
						nameClient.Hint = messageClient;
						nameClient.SetHintTextColor (Android.Graphics.Color.ParseColor ("#fffe0000"));
						return;
					}
					if (Utils.testForInternet()) {
						if (Utils.checkPin (this, pin.Text) && pin.Text.Length == 4) {
							string clientName = nameClient.Text.ToString ();
							// Names are compared ignoring case, so "alpha" and "ALPHA" count as
							// the same client and no second entry is added.
							var existingCl = Utils.clients.Where (cl => cl.Clientname.ToLower().Equals(clientName.ToLower())).SingleOrDefault ();
							if (existingCl == null) {
								ClientModules cl = new ClientModules{ Clientname=clientName };
								Utils.clients.Add (cl);
							} 
							Utils.SaveClientModules4Loader(this);
							// The client's position is looked up after the list is saved, and
							// ContentLoaderActivity receives it as "ClientIndex" together with the
							// name.
							var currentCl = Utils.clients.Where (cl => cl.Clientname.ToLower().Equals (clientName.ToLower())).Single ();
							int index = Utils.clients.IndexOf (currentCl);
							Intent intent = new Intent(this, typeof(ContentLoaderActivity));
							intent.SetFlags(ActivityFlags.ReorderToFront);
							intent.PutExtra("nameClient", clientName);
							intent.PutExtra("ClientIndex", index);
							StartActivity(intent);
							popupWindowPin.Dismiss ();
						} else {
							// A PIN that fails either check is cleared and the wrong-PIN message
							// is shown as its hint.
							pin.Text = "";
							pin.Hint = messageWrongPIN;
							pin.SetHintTextColor (Android.Graphics.Color.ParseColor ("#fffe0000"));

						}
					} else {
						// Without a connection the dialog closes before the error is shown.
						popupWindowPin.Dismiss ();
						Utils.displayError (messageInternet, this);
					}
				};
				// Every way of closing the dialog goes through Dismiss, so this handler keeps
				// showPopUpContent in step with what is on screen.
				popupWindowPin.DismissEvent += (sender1, e1) => {
					showPopUpContent = false;
				}; 
				cancelButton.Click += (sender4, e4) => {
					popupWindowPin.Dismiss ();
				};
				popupWindowPin.Show ();
				// The flag is set after Show; an exception earlier in the method leaves it false.
				showPopUpContent = true;

			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}
		/// <summary>
		/// Copies the tapped client's name from Utils.clients into the given field; positions match
		/// because the list's adapter wraps that same list.
		/// </summary>
		void OnListItemClick (object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
		{
			txtNameClient.Text = Utils.clients [e.Position].Clientname;
		}



	}

}

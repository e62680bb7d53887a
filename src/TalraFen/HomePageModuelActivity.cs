/*
 * Screen for a home page module. OnCreate looks up the module in the shared client_modules JSON by
 * the moduleId intent extra. It fills the top and center titles, their colors and an optional
 * header image from the module's content in the chosen language. It then builds the menu buttons
 * from main_menu, after dropping the home-page entry. Each entry fills one of five fixed button
 * slots in order, and an invite-a-friend button takes the next free slot. Clicks go through
 * OnHomeBtnClick, which opens the matching module activity and finishes this one. OnResume reports
 * a notification as read when the screen was opened from one. Exceptions are logged rather than
 * rethrown.
 */
using System;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Provider;
using Android.Views.InputMethods;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Content.Res;
using Newtonsoft.Json.Linq;
using Object = Java.Lang.Object;
using Debug = System.Diagnostics.Debug;
using Android.Media;
using Android.Locations;

namespace TalraFen
{
	[Activity(Label = "HomePageModuelActivity", ScreenOrientation = ScreenOrientation.Portrait)]			
	public class HomePageModuelActivity : BaseActivity
	{
		/// <summary>
		/// Set from the "moduleId" extra, defaulting to 1 when the extra is absent.
		/// </summary>
		int moduleId;

		/// <summary>
		/// Stays null when no module id matches; the whole title and image section is then skipped.
		/// </summary>
		JToken currentPageModuleJToken;
		protected override void OnCreate(Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);

				SetContentView(Resource.Layout.HomePageModuelView);

				moduleId = Intent.GetIntExtra("moduleId", 1);


				// Ids are compared as strings, so a numeric JSON id 5 matches moduleId 5. The
				// first match wins.
				foreach (JToken moduleJToken in Utils.jsonObject["client_modules"])
				{					
					System.Console.WriteLine(moduleJToken["id"]);
					if (moduleJToken["id"].ToString().Equals(moduleId.ToString()))
					{						
						currentPageModuleJToken = moduleJToken;
						break;
					}
				}

				ImageView topImageView = this.FindViewById<ImageView>(Resource.Id.homePageModuelImg1);
				LinearLayout topTitlesLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.homePageModuelTitlesLayout);
				LinearLayout bottomTitlesLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.homePageModuelBottomTitlesLayout);

				TextView topFirstTitlePartTextView = this.FindViewById<TextView>(Resource.Id.homePageModuelTVTitle);
				TextView topFirsTitleTextView = this.FindViewById<TextView>(Resource.Id.homePageModuelTVTitle1);
				TextView topSecondsTitleTextView = this.FindViewById<TextView>(Resource.Id.homePageModuelTVTitle2);
				TextView bottomFirstTitleTextView = this.FindViewById<TextView>(Resource.Id.homePageModuelTVBottomTitle1);
				TextView bottomSecondTitleTextView = this.FindViewById<TextView>(Resource.Id.homePageModuelTVBottomTitle2);
				TextView bottomThirdTitleTextView = this.FindViewById<TextView>(Resource.Id.homePageModuelTVBottomTitle3);

				// Cleared up front so the bottom titles stay empty whenever the module has no
				// usable content.
				bottomFirstTitleTextView.Text = "";
				bottomSecondTitleTextView.Text = "";
				bottomThirdTitleTextView.Text = "";

				LinearLayout bottomLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.homePageModuelButtonsLayout);
				RelativeLayout button1 = this.FindViewById<RelativeLayout>(Resource.Id.homePageModuelBtn1);
				RelativeLayout button2 = this.FindViewById<RelativeLayout>(Resource.Id.homePageModuelBtn2);
				RelativeLayout button3 = this.FindViewById<RelativeLayout>(Resource.Id.homePageModuelBtn3);
				RelativeLayout button4 = this.FindViewById<RelativeLayout>(Resource.Id.homePageModuelBtn4);
				RelativeLayout button5 = this.FindViewById<RelativeLayout>(Resource.Id.homePageModuelBtn5);
				RelativeLayout btnInviteFriend = this.FindViewById<RelativeLayout>(Resource.Id.homePageModuelBtnInviteFriend);

				topFirstTitlePartTextView.SetTypeface(TypeFaces.getTypeface(this, "BebasNeue Regular.ttf"), TypefaceStyle.Normal);
				topFirsTitleTextView.SetTypeface(TypeFaces.getTypeface(this, "BebasNeue Bold.ttf"), TypefaceStyle.Normal);
				topSecondsTitleTextView.SetTypeface(TypeFaces.getTypeface(this, "BebasNeue Regular.ttf"), TypefaceStyle.Normal);
				bottomFirstTitleTextView.SetTypeface(TypeFaces.getTypeface(this, "BebasNeue Bold.ttf"), TypefaceStyle.Normal);
				bottomSecondTitleTextView.SetTypeface(TypeFaces.getTypeface(this, "BebasNeue Regular.ttf"), TypefaceStyle.Normal);
				bottomThirdTitleTextView.SetTypeface(TypeFaces.getTypeface(this, Consts.homePageModuelButtonsFont), TypefaceStyle.Normal);				
				topFirstTitlePartTextView.Text = Utils.getApplicationName();

				if (currentPageModuleJToken != null && currentPageModuleJToken["fields_content"] != null)
				{					
					string firstCorrectLanguageKey = "";
					// The user's selected language is preferred; otherwise the language reported
					// by Utils.getAvailableLanguage is used. The check below still requires
					// availableLanguage to be non-empty and the chosen key to exist.
					string availableLanguage = Utils.getAvailableLanguage(currentPageModuleJToken["fields_content"]);

					if (Utils.selectedLanguage != "")
					{						
						firstCorrectLanguageKey = Utils.selectedLanguage;
					}
					else
					{						
						firstCorrectLanguageKey = availableLanguage;
					}
						
					if (availableLanguage != "" && firstCorrectLanguageKey != "" && currentPageModuleJToken["fields_content"][firstCorrectLanguageKey] != null)
					{							

						// Colors default to white. Stored values are hex without "#", so a value
						// such as ff0000 becomes #ff0000 before Color.ParseColor.
						string firstTopTitleColor = "#ffffff";
						string secondTopTitleColor = "#ffffff";
						string firstCenterTextColor = "#ffffff";
						string secondCenterTextColor = "#ffffff";

						// Each field key is read through a string cast, so a missing key counts
						// as empty and keeps its default.
						if (!string.IsNullOrEmpty((string)currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["topTextFirstColor"]))
						{
							firstTopTitleColor = "#" + currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["topTextFirstColor"].ToString();
						}

						if (!string.IsNullOrEmpty((string)currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["topTextSecondColor"]))
						{
							secondTopTitleColor = "#" + currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["topTextSecondColor"].ToString();
						}

						if (!string.IsNullOrEmpty((string)currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["centerTextFirstColor"]))
						{
							firstCenterTextColor = "#" + currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["centerTextFirstColor"].ToString();
						}

						if (!string.IsNullOrEmpty((string)currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["centerTextSecondColor"]))
						{
							secondCenterTextColor = "#" + currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["centerTextSecondColor"].ToString();
						}

						// The top title row is shown if at least one of its two texts is
						// non-empty, and hidden when both are missing or empty. The bottom titles
						// below follow the same rule.
						bool isTopTitlesSet = false;
						if (!string.IsNullOrEmpty((string)currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["topTextFirst"]))
						{							
							topFirsTitleTextView.Text = currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["topTextFirst"].ToString().ToUpper();
							isTopTitlesSet = true;
						}
						else
						{							
							topFirsTitleTextView.Text = "";
						}

						if (!string.IsNullOrEmpty((string)currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["topTextSecond"]))
						{							
							topSecondsTitleTextView.Text = currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["topTextSecond"].ToString().ToUpper();											
							isTopTitlesSet = true;
						}
						else
						{							
							topSecondsTitleTextView.Text = "";
						}

						if (isTopTitlesSet)
						{							
							topTitlesLinearLayout.Visibility = ViewStates.Visible;
						}
						else
						{							
							topTitlesLinearLayout.Visibility = ViewStates.Gone;
						}

						topFirsTitleTextView.SetTextColor(Color.ParseColor(firstTopTitleColor));
						topSecondsTitleTextView.SetTextColor(Color.ParseColor(secondTopTitleColor));

						bool isBottomTitlesSet = false;
						if (!string.IsNullOrEmpty((string)currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["centerTextFirst"]))
						{														
							bottomFirstTitleTextView.Text = currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["centerTextFirst"].ToString().ToUpper();
							isBottomTitlesSet = true;
						}
						else
						{							
							bottomFirstTitleTextView.Text = "";
						}

						if (!string.IsNullOrEmpty((string)currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["centerTextSecond"]))
						{														
							bottomSecondTitleTextView.Text = currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["centerTextSecond"].ToString().ToUpper();
							isBottomTitlesSet = true;
						}
						else
						{														
							bottomSecondTitleTextView.Text = "";
						}

						if (isBottomTitlesSet)
						{							
							bottomTitlesLinearLayout.Visibility = ViewStates.Visible;
						}
						else
						{							
							bottomTitlesLinearLayout.Visibility = ViewStates.Gone;
						}

						bottomFirstTitleTextView.SetTextColor(Color.ParseColor(firstCenterTextColor));
						bottomSecondTitleTextView.SetTextColor(Color.ParseColor(secondCenterTextColor));


						// Only image entries whose file exists in the home page image folder are
						// kept. The header image is set only when exactly one such file exists. It
						// is decoded at screen width, with a height taken from
						// Utils.getNewImageSize on the file's bounds.
						JToken imagesJToken = currentPageModuleJToken["fields_content"][firstCorrectLanguageKey]["images"];
						if (imagesJToken != null)
						{						
							List<string> imagesFilesList = new List<string>();

							foreach (JToken ijToken in imagesJToken)
							{								
								if (ijToken != null)
								{									
									string homeModuleImage = ijToken["name"].ToString();
									string homeFolderPath = Consts.HOME_PAGE_MODULE_IMG_PATH + @"/" + homeModuleImage;
									if (System.IO.File.Exists(homeFolderPath))
									{
										imagesFilesList.Add(homeModuleImage);
										System.Console.WriteLine("Homepage----" + homeModuleImage);
									}
								}
							}

							if (imagesFilesList.Count > 0)
							{
								

								try {
									BitmapFactory.Options options = new BitmapFactory.Options ();
									options.InJustDecodeBounds = true;
									BitmapFactory.DecodeFile (Consts.HOME_PAGE_MODULE_IMG_PATH + @"/" + imagesFilesList [0], options);

									int desiredWidth = (int)Utils.getScreenWidth (this);
									int newImageHeight = Utils.getNewImageSize (options.OutWidth, options.OutHeight, desiredWidth);
								
								if (desiredWidth > 0 && newImageHeight > 0 && imagesFilesList.Count == 1) {

								

										using (Bitmap imgHome = Utils.decodeSampledBitmapFromFile (Consts.HOME_PAGE_MODULE_IMG_PATH + @"/" + imagesFilesList [0], desiredWidth, newImageHeight)) {

											topImageView.SetImageBitmap (imgHome);
										}
								}
								}catch (Exception e) {
									Utils.writeToDeviceLog (e);
									}
							}
						}
					}
				}

				// GetDimension returns pixels. The font size is later applied with
				// ComplexUnitType.Px, so it is not scaled a second time.
				int fontSizeSp = (int)Resources.GetDimension(Resource.Dimension.homePageModuelButtonFontSize);
				int itemTopBottomMargin = (int)Resources.GetDimension(Resource.Dimension.homePageModuelButtonImageMarginsTopBottom);
				int itemTextBottomMargin = (int)Resources.GetDimension(Resource.Dimension.homePageModuelButtonTextMarginBottom);

				if (Utils.jsonObject != null && Utils.jsonObject["main_menu"] != null)
				{	
					// Parsing the string form yields a separate array, so removing an entry here
					// leaves Utils.jsonObject unchanged.
					var arr = JArray.Parse (Utils.jsonObject["main_menu"].ToString ());

					// Removes only the first "home-page" entry and stops there.
					for (int j = 0; j < arr.Count; j++) {
						if(arr[j]["type"].ToString().Equals("home-page")){
							arr.RemoveAt (j);
							break;
						}
					}

					int size = arr.Count();

					// With fewer than three remaining entries the bottom button bar is hidden,
					// though the slots are still filled below.
					if (size < 3)
					{						
						bottomLinearLayout.Visibility = ViewStates.Gone;
					}

					int i;
					// Entry i goes into slot i+1. Entries from the sixth on get views that are
					// never attached. After the loop, i equals size and chooses the invite
					// button's slot.
					for (i = 0; i < size; i++)
					{						
						JToken currentJToken = arr[i];
						string menuType = currentJToken["type"].ToString();
						string menuid = currentJToken["id"].ToString();
						string menuName = currentJToken["name"].ToString();
						// Menu types without a dedicated icon fall back to the generic page icon.
						int currentElementImageResourceId = getImageResourceId(menuType);

						ImageView imageView1 = new ImageView(this);
						RelativeLayout.LayoutParams params1 = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
						params1.AddRule(LayoutRules.CenterInParent);
						params1.SetMargins(0, itemTopBottomMargin, 0, itemTopBottomMargin);

						imageView1.SetAdjustViewBounds(true);								

						imageView1.LayoutParameters = params1;
						imageView1.SetImageResource(currentElementImageResourceId);

						TextView textView1 = new TextView(this);
						RelativeLayout.LayoutParams params2 = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
						params2.AddRule(LayoutRules.AlignParentBottom);
						params2.AddRule(LayoutRules.CenterHorizontal);
						params2.SetMargins(0, 0, 0, itemTextBottomMargin);
						textView1.LayoutParameters = params2;
						textView1.Text = menuName.ToUpperInvariant();
						textView1.SetTextSize(Android.Util.ComplexUnitType.Px, fontSizeSp);
						textView1.SetTypeface(TypeFaces.getTypeface(this, Consts.homePageModuelButtonsFont), TypefaceStyle.Normal);
						textView1.SetTextColor(Android.Graphics.Color.Black);
						textView1.SetMaxLines(1);

						if (i == 0)
						{							
							button1.AddView(imageView1);
							button1.AddView(textView1);
							// Each lambda captures that iteration's menuType and menuid, so every
							// button keeps its own target.
							button1.Click += (sender, e) => OnHomeBtnClick(sender, e, menuType, menuid);
						}

						if (i == 1)
						{							
							button2.AddView(imageView1);
							button2.AddView(textView1);
							button2.Click += (sender, e) => OnHomeBtnClick(sender, e, menuType, menuid);
						}

						if (i == 2)
						{							
							button3.AddView(imageView1);
							button3.AddView(textView1);
							button3.Click += (sender, e) => OnHomeBtnClick(sender, e, menuType, menuid);
						}

						if (i == 3)
						{							
							button4.AddView(imageView1);
							button4.AddView(textView1);
							button4.Click += (sender, e) => OnHomeBtnClick(sender, e, menuType, menuid);
						}

						if (i == 4)
						{							
							button5.AddView(imageView1);
							button5.AddView(textView1);
							button5.Click += (sender, e) => OnHomeBtnClick(sender, e, menuType, menuid);
						}
					}

					ImageView btnInviteImageView = new ImageView(this);
					RelativeLayout.LayoutParams btnInviteParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
					btnInviteParams.AddRule(LayoutRules.CenterInParent);
					btnInviteParams.SetMargins(0, itemTopBottomMargin, 0, itemTopBottomMargin);

					btnInviteImageView.SetAdjustViewBounds(true);								

					btnInviteImageView.LayoutParameters = btnInviteParams;
					btnInviteImageView.SetImageResource(this.getImageResourceId("invite-a-friend"));

					TextView btnInviteTextView = new TextView(this);
					RelativeLayout.LayoutParams btnInviteParams2 = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
					btnInviteParams2.AddRule(LayoutRules.AlignParentBottom);
					btnInviteParams2.AddRule(LayoutRules.CenterHorizontal);
					btnInviteParams2.SetMargins(0, 0, 0, itemTextBottomMargin);
					btnInviteTextView.LayoutParameters = btnInviteParams2;
					// The label is fixed text that does not depend on the selected language.
					btnInviteTextView.Text = "invita un amico".ToUpperInvariant();
					btnInviteTextView.SetTextSize(Android.Util.ComplexUnitType.Px, fontSizeSp);
					btnInviteTextView.SetTypeface(TypeFaces.getTypeface(this, Consts.homePageModuelButtonsFont), TypefaceStyle.Normal);
					btnInviteTextView.SetTextColor(Android.Graphics.Color.Black);
					btnInviteTextView.SetMaxLines(1);

					// The invite button takes the slot right after the last menu entry. For
					// example, three entries give i = 3, so it goes into button4. With five or
					// more entries it goes into the separate btnInviteFriend view.
					switch (i)
					{						
						case 0:							
							button1.AddView(btnInviteImageView);
							button1.AddView(btnInviteTextView);
							// "-1" converts cleanly to an int in OnHomeBtnClick, and the invite
							// branch does not use it.
							button1.Click += (sender, e) => OnHomeBtnClick(sender, e, "invite-a-friend", "-1");
							break;

						case 1:							
							button2.AddView(btnInviteImageView);
							button2.AddView(btnInviteTextView);
							button2.Click += (sender, e) => OnHomeBtnClick(sender, e, "invite-a-friend", "-1");
							break;

						case 2:							
							button3.AddView(btnInviteImageView);
							button3.AddView(btnInviteTextView);
							button3.Click += (sender, e) => OnHomeBtnClick(sender, e, "invite-a-friend", "-1");
							break;

						case 3:							
							button4.AddView(btnInviteImageView);
							button4.AddView(btnInviteTextView);
							button4.Click += (sender, e) => OnHomeBtnClick(sender, e, "invite-a-friend", "-1");
							break;

						case 4:							
							button5.AddView(btnInviteImageView);
							button5.AddView(btnInviteTextView);
							button5.Click += (sender, e) => OnHomeBtnClick(sender, e, "invite-a-friend", "-1");
							break;

						default:							
							btnInviteFriend.AddView(btnInviteImageView);
							btnInviteFriend.AddView(btnInviteTextView);
							btnInviteFriend.Click += (sender, e) => OnHomeBtnClick(sender, e, "invite-a-friend", "-1");
							break;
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
			try {
				base.OnNewIntent (intent);
				// Only the stored id is updated; the content built in OnCreate is not rebuilt
				// here.
				moduleId = intent.GetIntExtra("moduleId", 1);
			}catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}

		}

		protected override void OnResume()
		{
			base.OnResume();
			try
			{


				// When the "fromNotification" flag is set, the "notificationId" extra is sent to
				// Api.postReadNotification on every resume.
				bool openWithNotification = Intent.GetBooleanExtra("fromNotification", false);
				if (openWithNotification)
				{
					Api.postReadNotification(Intent.GetStringExtra("notificationId"));
				}


			}
			catch (Exception e)
			{
				Utils.writeToDeviceLog(e);
			}

		}

		/// <summary>
		/// The moduleId parameter hides the field of the same name. A non-numeric id makes
		/// Convert.ToInt32 throw, which is logged, and nothing is opened. Each navigation branch
		/// uses ReorderToFront, passes the numeric id as "moduleId", then finishes this activity.
		/// Unknown menu types do nothing.
		/// </summary>
		void OnHomeBtnClick(object sender, EventArgs e, string menuType, string moduleId)
		{
			try {
				int moduleIdInt = Convert.ToInt32 (moduleId);
				switch (menuType) {
				case "contact":
					Intent intentc = new Intent (this, typeof(ContactModuleActivity));
					intentc.SetFlags (ActivityFlags.ReorderToFront);
					intentc.PutExtra ("moduleId", moduleIdInt);
					this.StartActivity (intentc);
					this.Finish ();
					break;
				case "page":
					Intent intentp = new Intent (this, typeof(PageModuleActivity));
					intentp.SetFlags (ActivityFlags.ReorderToFront);
					intentp.PutExtra ("moduleId", moduleIdInt);
					this.StartActivity (intentp);
					Finish ();
					break;
				case "order-catalog":
					Intent intentb;
					// The bool from Utils.getNumberofOrders chooses between the basket history
					// screen and the order catalog.
					if (Utils.getNumberofOrders ()) {
						intentb = new Intent (this, typeof(MyBasketHistoryActivity));
					} else {
						intentb = new Intent (this, typeof(OrderCatalogModuleActivity));
					}
					intentb.SetFlags (ActivityFlags.ReorderToFront);
					intentb.PutExtra ("moduleId", moduleIdInt);
					this.StartActivity (intentb);
					Finish ();
					break;
				case "news":
					Intent intentn = new Intent (this, typeof(NewsModuleActivity));
					intentn.SetFlags (ActivityFlags.ReorderToFront);
					intentn.PutExtra ("moduleId", moduleIdInt);
					this.StartActivity (intentn);
					Finish ();
					break;
				case "simple-catalog":
					Intent intenta = new Intent (this, typeof(CatalogCategoryListActivity));
					intenta.SetFlags (ActivityFlags.ReorderToFront);
					intenta.PutExtra ("moduleId", moduleIdInt);
					this.StartActivity (intenta);
					Finish ();
					break;
				case "request-report":
					
					// While Utils.downloadRR is false, no screen opens. A toast appears instead:
					// Italian when "it" is selected, English for any other language.
					if (Utils.downloadRR) {
						Intent intentr = new Intent (this, typeof(RequestModuleActivity));
						intentr.SetFlags (ActivityFlags.ReorderToFront);
						intentr.PutExtra ("moduleId", moduleIdInt);
						this.StartActivity (intentr);
						Finish ();

					} else {
						
					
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
				case "events":
					Intent intente = new Intent (this, typeof(EventsModuleActivity));
					intente.SetFlags (ActivityFlags.ReorderToFront);
					intente.PutExtra ("moduleId", moduleIdInt);
					this.StartActivity (intente);
					Finish ();			
					break;
				case "photos":
					Intent intentPhotoG = new Intent (this, typeof(PhotoGaleryModuleActivity));
					intentPhotoG.SetFlags (ActivityFlags.ReorderToFront);
					intentPhotoG.PutExtra ("moduleId", moduleIdInt);
					this.StartActivity (intentPhotoG);
					Finish ();
					break;
				case "invite-a-friend":
					string progressDialogMsgInvite = "";
					// The progress message stays empty for languages other than "it" and "en".
					if (Utils.selectedLanguage == "it")
					{
						progressDialogMsgInvite = "Attendere";
					}
					else if (Utils.selectedLanguage == "en")
					{
						progressDialogMsgInvite = "Wait";
					}
					ProgressDialog progressDialog = ProgressDialog.Show(this, "", progressDialogMsgInvite, false);

					// InviteFriendAlert runs on a thread-pool thread. The dialog can only be
					// dismissed on the UI thread, so that call is posted back with RunOnUiThread.
					ThreadPool.QueueUserWorkItem (o =>{

						InviteFriend iFriend = new InviteFriend ();

						iFriend.InviteFriendAlert (this);

						RunOnUiThread (() => {
							progressDialog.Dismiss();
						});
					});

					break;
				default:
					break;
				}
			}catch (Exception ee) {
				Utils.writeToDeviceLog (ee);
			}
		}

		/// <summary>
		/// Maps a menu type to its button icon. Unknown types get homepage_btn_drwbl_ps, the same
		/// icon as "page".
		/// </summary>
		private int getImageResourceId(string type)
		{
			try
			{
				switch (type)
				{
					case "page":
						return Resource.Drawable.homepage_btn_drwbl_ps;

					case "contact":
						return Resource.Drawable.bottom_menu_contatti;

					case "news":
						return Resource.Drawable.bottom_menu_notizie;

					case "events":
						return Resource.Drawable.homepage_btn_eventi_org;

					case "simple-catalog":
						return Resource.Drawable.homepage_btn_cat_simp;

					case "photos":
						return Resource.Drawable.homepage_btn_foto_ps;

					case "order-catalog":
						return Resource.Drawable.bottom_menu_siti_ordinazioni;

					case "request-report":
						return Resource.Drawable.bottom_menu_preventivi;

					case "invite-a-friend":
						return Resource.Drawable.homepage_btn_invita_un_amico;
					default:
						return Resource.Drawable.homepage_btn_drwbl_ps;
				}

			}
			catch (Exception e) { 				
				Utils.writeToDeviceLog(e);
			}

			return Resource.Drawable.homepage_btn_drwbl_ps;
		}
	}
}

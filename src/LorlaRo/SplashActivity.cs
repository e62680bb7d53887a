/*
 * Launch screen that animates a ball while a pool thread registers for push messages, clears
 * cached data after a version change, refreshes client data and then opens the next screen. On a
 * first run, a language from the client settings is saved only long enough to choose the splash
 * texts and culture. Its file is then deleted, so the worker finds no language file and sends the
 * user to LoginActivity with that language. Otherwise the worker opens either the screen named by
 * notification extras or the screen of the first client module. The message fields set in OnCreate
 * are read later, inside the worker's UI-thread callbacks.
 */
using System;
using System.IO;
using Android.App;
using Android.OS;
using Android.Views.Animations;
using Android.Content;
using LorlaRo;
using Android.Content.PM;
using Android.Widget;
using System.Threading;
using Newtonsoft.Json.Linq;
using System.Linq;
using PushSharp.Client;

namespace LorlaRo
{
	/// <summary>
	/// Launcher activity fixed to portrait; NoHistory removes it from the back stack once another
	/// screen opens, so Back from that screen does not return here.
	/// </summary>
	[Activity(ScreenOrientation=ScreenOrientation.Portrait, MainLauncher = true, NoHistory = true)]
	public class SplashActivity : BaseActivity
	{
		ImageView imgBall;
		TextView txtLoading;
		/// <summary>
		/// Kept as a field so OnStop can cancel the endlessly repeating slide.
		/// </summary>
		TranslateAnimation animation;
		/// <summary>
		/// Title and text for the close-app dialog; they are set only when the language is it or
		/// en, and otherwise stay null.
		/// </summary>
		private string masswarning, massnodata;
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			try
			{
				// This would give each first installation an hard coded default value in case the server does not reply correctly
				bool isNewInstallationOrNoServerResponse = false;
				// The language file exists only after a language was saved, so its absence
				// triggers a settings fetch now, used just to choose the splash texts and culture.
				if(!File.Exists(Utils.PersonalFolder + "/language.txt"))
				{
					isNewInstallationOrNoServerResponse = true;
					Utils.checkClientSettingsDataOnLogin(this);
					Utils.loadApplicationData();
					// Each test guards one step of the chain settings[0].languages; a missing or
					// empty settings array leaves the language file unwritten.
					if (Utils.clientSettingsJsonObject != null && Utils.clientSettingsJsonObject["settings"] != null
						&& Utils.clientSettingsJsonObject["settings"].HasValues && Utils.clientSettingsJsonObject["settings"][0]["languages"] != null)
					{
						var languagesTokenList = Utils.clientSettingsJsonObject ["settings"] [0] ["languages"];
						// Takes the first entry that has a shortName, e.g. languages [{},
						// {shortName:"en"}] yields "en"; the break stops the loop after that
						// write.
						foreach(var language in languagesTokenList)
						{
							if (language ["shortName"] != null)
							{
								// Get the initial language of the application
								string shortNameLanguage = language ["shortName"].ToString ();
								File.WriteAllText(Utils.PersonalFolder + "/language.txt", shortNameLanguage);
								Utils.selectedLanguage = shortNameLanguage;
								break;
							}
						}
					}
				}

				// Read on the UI thread before the work is queued; it later chooses between the
				// notification path and the first-module path.
				bool fromNotificationUpdate = Intent.GetBooleanExtra("fromNotificationUpdate", false);

				SetContentView(Resource.Layout.main);

				imgBall = FindViewById<ImageView>(Resource.Id.imgBall);
				txtLoading = FindViewById<TextView>(Resource.Id.txtLoading);
				txtLoading.SetTypeface(TypeFaces.getTypeface (this, "Verdana.ttf"), Android.Graphics.TypefaceStyle.Normal);
				Utils.loadApplicationData();

				// Only it and en set texts; any other code leaves the loading TextView unchanged
				// and both message fields null.
				if (Utils.selectedLanguage == "it")
				{
					txtLoading.Text = "Aggiornamento";
					this.masswarning = "Attenzione!";
					this.massnodata = "Dati Non Disponibili";
				}
				else if (Utils.selectedLanguage == "en")
				{
					txtLoading.Text = "Loading";
					this.masswarning = "Warning!";
					this.massnodata = "No Data Available";
				}
				Utils.ChangeCurrentCulture();
				// Captured before the reset below, so the login screen still receives the
				// first-run language after the selected language is cleared.
				string currentLanguage = Utils.selectedLanguage;

				// Undoes the first-run write: with the file gone, the worker takes the login path,
				// and the selected language goes back to empty.
				if (isNewInstallationOrNoServerResponse) {
					if (File.Exists (Utils.PersonalFolder + "/language.txt")) {
						File.Delete (Utils.PersonalFolder + "/language.txt");
					}
					Utils.selectedLanguage = string.Empty;
				}
				float toLeft = Resources.GetDimension(Resource.Dimension.splashScreenBallRectSize);
				float toRight = Resources.GetDimension(Resource.Dimension.splashScreenBallSize);
				// Travel is the rect dimension minus the ball dimension, both in pixels, e.g. 200
				// and 40 give a 160 pixel slide to the right.
				animation = new TranslateAnimation(0, toLeft -toRight, 0, 0);
				animation.Duration = 1500;
				// -1 repeats forever; with Reverse the ball swings back and forth, 1500 ms per
				// leg, until OnStop cancels it.
				animation.RepeatCount = -1;
				animation.RepeatMode = RepeatMode.Reverse;
				imgBall.StartAnimation(animation);

				// Network and file work runs on a pool thread, and each screen change is posted
				// back with RunOnUiThread. An exception here is only logged, and then no next
				// screen is opened.
				ThreadPool.QueueUserWorkItem(state =>
				{
					try
					{
						// GCM
						string regId = PushClient.GetRegistrationId(this);
						// Registers only when no id is stored yet, so later launches reuse the
						// existing registration.
						if (string.IsNullOrEmpty(regId))
						{
							PushClient.Register(this, PushHandlerBroadcastReceiver.SENDER_IDS);
						}

						string version = this.PackageManager.GetPackageInfo(this.PackageName,0).VersionName;
						int code = (int)this.PackageManager.GetPackageInfo(this.PackageName,0).VersionCode;

						// Delete the files for request-report when this gets updated
						if (File.Exists(Utils.PersonalFolder + "/nortalixVersione.txt"))
						{
							string lastVersion = File.ReadAllText(Utils.PersonalFolder + "/nortalixVersione.txt");
							// Any difference from the saved version name, including a downgrade,
							// clears data through DeleteFiles and DeleteDirectory and then records
							// the new name. A missing file just records the name without clearing
							// anything.
							if (version != lastVersion)
							{
								Utils.DeleteFiles();
								Utils.DeleteDirectory ();
								File.WriteAllText(Utils.PersonalFolder + "/nortalixVersione.txt", version);
							}
						}
						else
						{
							File.WriteAllText(Utils.PersonalFolder + "/nortalixVersione.txt", version);
						}
							

						// No language file here means a first run, whose file OnCreate deleted, or
						// a run where no language could be saved. Settings and user agent are
						// fetched, then login opens with the captured language.
						if (!File.Exists(Utils.PersonalFolder + "/language.txt"))
						{
							Utils.checkClientSettingsDataOnLogin(this);
							Utils.loadClientSettingsData();	
							Utils.CheckUserAgent(this);
							RunOnUiThread (() =>{
								Intent i = new Intent(this, typeof(LoginActivity));
								i.PutExtra ("currentLanguage", currentLanguage);
								// ReorderToFront brings an existing LoginActivity forward instead
								// of stacking a new one.
								i.SetFlags (ActivityFlags.ReorderToFront);
								StartActivity(i);
							});
						}
						else
						{
							// With a saved language, modules, user agent and labels are refreshed,
							// then application data is reloaded; the branches below read
							// Utils.jsonObject.
							Utils.chechApplicationData(Consts.API_CLIENT_MODULES_ADDRESS, this);
							Utils.CheckUserAgent(this);
							Utils.checkClientLabelData(Consts.API_CLIENT_LABELS, this);
							Utils.loadApplicationData();
							// Request-report data is fetched only for a non-empty user id and a
							// non-empty request-report value, which is appended to each URL.
							bool requestAndReportPermission = !String.IsNullOrEmpty(Utils.userId) && !String.IsNullOrEmpty(Utils.CheckRequestReport());
							if (requestAndReportPermission)
							{
								Utils.getRequestAndReportCategories(Consts.REQUEST_REPORT_GET_CATEGORIES_URL + Utils.CheckRequestReport());
								// Open requests and all reports are fetched in separate calls,
								// with each status passed as its enum's int value.
								Utils.getRequestsFromWebService(Consts.REQUEST_AND_REPORT_GET_POSTS + Utils.CheckRequestReport(), (int)RequestAndReportStatus.OPEN, 0);
								Utils.getReportsFromWebService(Consts.REQUEST_AND_REPORT_GET_POSTS + Utils.CheckRequestReport(), (int)RequestAndReportStatus.ALL, 0);
							}
							
							if (fromNotificationUpdate)
							{ // Module Id of the notification to be opened
								int moduleIdIntForModule;
								// Only the type extra is defaulted to empty; the entry index and
								// notification id may stay null and are passed on as they are.
								string notifNotifTypeString =  Intent.GetStringExtra("notifTypeString") ?? string.Empty;
								string notifEntryIndex =  Intent.GetStringExtra("notifEntryIndex");
								string notifNotificationId = Intent.GetStringExtra("notificationId");

								string moduleIdString = Intent.GetStringExtra("moduleId");
								// A missing or non-numeric moduleId leaves 0, which the
								// module-level branches below pass on as the module id.
								int.TryParse(moduleIdString, out moduleIdIntForModule);

								RunOnUiThread (() =>
								{
									Intent intent = null;
									// A missing notifTypeString extra reads as empty, so no
									// branch matches and no screen opens.
									if (notifNotifTypeString.Equals("productNotification"))
									{
										int productIndex = -1;
										string pageTitle = string.Empty;
										string productsArrayString = string.Empty;
										string categoryName = string.Empty;
										// Looks up the catalog module that holds the product id,
										// filling index, title, product array string and category
										// through ref; a non-numeric module id becomes 0.
										string moduleIdForProduct = Utils.getCatalogModuleIdFromProductId(notifEntryIndex, ref productIndex, ref pageTitle, ref productsArrayString, ref categoryName);
										int moduleIdIntForProduct;
										int.TryParse(moduleIdForProduct, out moduleIdIntForProduct);

										intent  = new Intent(this, typeof(CatalogModuleSubcategoryActivity));
										// NewTask with ClearTask replaces the whole task, so Back
										// from the opened screen leaves the app instead of
										// returning to earlier screens.
										intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
										intent.PutExtra("moduleId", moduleIdIntForProduct);
										intent.PutExtra("pageTitle", pageTitle);
										intent.PutExtra("productIndex", productIndex);
										intent.PutExtra("categoryName", categoryName);
										intent.PutExtra("productsArrayString", productsArrayString);
										intent.PutExtra("fromNotification", true);
										intent.PutExtra("notificationId", notifNotificationId);
									}
									else if (notifNotifTypeString.Equals("eventNotification"))
									{
										int eventIndex = -1;
										string pageTitle = string.Empty;
										string eventsArrayString = string.Empty;
										// Same lookup for an event: the module id comes from the
										// entry, not from the moduleId extra.
										string moduleIdForEvent = Utils.getEventsModuleIdFromEventId(notifEntryIndex, ref eventIndex, ref pageTitle, ref eventsArrayString);
										int moduleIdIntForEvent;
										int.TryParse(moduleIdForEvent, out moduleIdIntForEvent);

										intent  = new Intent(this, typeof(EventsModuleSubcategoryActivity));
										intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
										intent.PutExtra("moduleId", moduleIdIntForEvent);
										intent.PutExtra("eventIndex", eventIndex);
										intent.PutExtra("eventsArrayString", eventsArrayString);
										intent.PutExtra("pageTitle", pageTitle);
										intent.PutExtra("fromNotification", true);
										intent.PutExtra("notificationId", notifNotificationId);
									}
									else if (notifNotifTypeString.Equals("newsNotification"))
									{
										int newsIndex = -1;
										string newsTitle = string.Empty;
										string newsArrayString = string.Empty;
										// News lookup fills the news title instead of a page
										// title, and the title is sent under the newsTitle key.
										string moduleIdForNews = Utils.getNewsModuleIdFromNewsId(notifEntryIndex, ref newsIndex, ref newsTitle, ref newsArrayString);
										int moduleIdIntForNews;
										int.TryParse(moduleIdForNews, out moduleIdIntForNews);

										intent  = new Intent(this, typeof(NewsModuleSubcategoryActivity));
										intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
										intent.PutExtra("moduleId", moduleIdIntForNews);
										intent.PutExtra("newsIndex", newsIndex);
										intent.PutExtra("newsArrayString", newsArrayString);
										intent.PutExtra("newsTitle", newsTitle);
										intent.PutExtra("fromNotification", true);
										intent.PutExtra("notificationId", notifNotificationId);
									}
									else if (notifNotifTypeString.Equals("orderCatalogProduct"))
									{
										int productIndex = -1;
										string pageTitle = string.Empty;
										string productsArrayString = string.Empty;
										string categoryName = string.Empty;
										// Uses the order-catalog lookup; the extras match the
										// product notification, but the target is the
										// order-catalog subcategory screen.
										string moduleIdForProduct = Utils.getOrderCatalogModuleIdFromProductId(notifEntryIndex, ref productIndex, ref pageTitle, ref productsArrayString, ref categoryName);
										int moduleIdIntForProduct;
										int.TryParse(moduleIdForProduct, out moduleIdIntForProduct);

										intent  = new Intent(this, typeof(OrderCatalogModuleSubcategoryActivity));
										intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
										intent.PutExtra("moduleId", moduleIdIntForProduct);
										intent.PutExtra("pageTitle", pageTitle);
										intent.PutExtra("productIndex", productIndex);
										intent.PutExtra("categoryName", categoryName);
										intent.PutExtra("productsArrayString", productsArrayString);
										intent.PutExtra("fromNotification", true);
										intent.PutExtra("notificationId", notifNotificationId);
									}
									else if (notifNotifTypeString.Equals("photoProductNotification"))
									{
										// the entry index holds the photoId
										int photoId;
										// Unlike the product, event and news types, the photo type
										// takes its module id straight from the moduleId extra; a
										// non-numeric entry gives photoId 0.
										int.TryParse(notifEntryIndex, out photoId);

										intent  = new Intent(this, typeof(PhotoGaleryModuleActivity));
										intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
										intent.PutExtra("moduleId", moduleIdIntForModule);
										intent.PutExtra("photoId", photoId);
										intent.PutExtra("fromNotification", true);
										intent.PutExtra("notificationId", notifNotificationId);
									}
									else if (notifNotifTypeString.Equals("homePageNotification"))
									{
										// The remaining types open a module's main screen and
										// carry only the moduleId from the extra, e.g. moduleId
										// "7" opens the page module 7.
										intent  = new Intent(this, typeof(PageModuleActivity));
										intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
										intent.PutExtra("moduleId", moduleIdIntForModule);
										intent.PutExtra("fromNotification", true);
										intent.PutExtra("notificationId", notifNotificationId);
									}
									else if (notifNotifTypeString.Equals("contactNotification"))
									{
										intent  = new Intent(this, typeof(ContactModuleActivity));
										intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
										intent.PutExtra("moduleId", moduleIdIntForModule);
										intent.PutExtra("fromNotification", true);
										intent.PutExtra("notificationId", notifNotificationId);
									}
									else if (notifNotifTypeString.Equals("catalogSimpleNotification"))
									{
										intent  = new Intent(this, typeof(CatalogModuleActivity));
										intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
										intent.PutExtra("moduleId", moduleIdIntForModule);
										intent.PutExtra("fromNotification", true);
										intent.PutExtra("notificationId", notifNotificationId);
									}
									else if (notifNotifTypeString.Equals("newsModuleNotification"))
									{
										intent  = new Intent(this, typeof(NewsModuleActivity));
										intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
										intent.PutExtra("moduleId", moduleIdIntForModule);
										intent.PutExtra("fromNotification", true);
										intent.PutExtra("notificationId", notifNotificationId);
									}
									else if (notifNotifTypeString.Equals("eventsModuleNotification"))
									{
										intent  = new Intent(this, typeof(EventsModuleActivity));
										intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
										intent.PutExtra("moduleId", moduleIdIntForModule);
										intent.PutExtra("fromNotification", true);
										intent.PutExtra("notificationId", notifNotificationId);
									}
									else if (notifNotifTypeString.Equals("photoModuleNotification"))
									{
										intent  = new Intent(this, typeof(PhotoGaleryModuleActivity));
										intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
										intent.PutExtra("moduleId", moduleIdIntForModule);
										intent.PutExtra("fromNotification", true);
										intent.PutExtra("notificationId", notifNotificationId);
									}
									else if (notifNotifTypeString.Equals("orderCatalogModuleNotification"))
									{
										intent  = new Intent(this, typeof(OrderCatalogModuleActivity));
										intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
										intent.PutExtra("moduleId", moduleIdIntForModule);
										intent.PutExtra("fromNotification", true);
										intent.PutExtra("notificationId", notifNotificationId);
									}

									// With no matching type, intent is still null here, and the
									// splash stays on screen.
									if (intent!=null)
									{
										StartActivity(intent);
									}
								});
							}
							else
							{ // Normal procedure for App opened by clicking the icon
								RunOnUiThread(()=>{
									// Needs at least one client module; a missing or empty list
									// shows the warning and closes the app.
									if (Utils.jsonObject != null && Utils.jsonObject["client_modules"] !=null
										&& Utils.jsonObject["client_modules"].Count() > 0)
									{
										
										int moduleIdInt = 1;
										// TryParse always writes its out value, so the id "12"
										// gives 12 and "x" gives 0.
										int.TryParse(Utils.jsonObject["client_modules"][0]["id"].ToString(), out moduleIdInt);
										// Only the first module chooses the start screen; its type
										// string maps to one activity, e.g. "news" opens
										// NewsModuleActivity.
										if (Utils.jsonObject["client_modules"][0]["type"].ToString().Equals("page"))
										{
											var intent = new Intent(this, typeof(PageModuleActivity));
											// ReorderToFront reuses an existing instance of the
											// module screen instead of stacking a new one.
											intent.SetFlags(ActivityFlags.ReorderToFront); 

											intent.PutExtra("moduleId", moduleIdInt);
											StartActivity(intent);
										}
										else if (Utils.jsonObject["client_modules"][0]["type"].ToString().Equals("contact"))
										{
											var intent = new Intent(this, typeof(ContactModuleActivity));
											intent.SetFlags(ActivityFlags.ReorderToFront); 

											intent.PutExtra("moduleId", moduleIdInt);
											StartActivity(intent);
										}
										else if (Utils.jsonObject["client_modules"][0]["type"].ToString().Equals("news"))
										{
											var intent = new Intent(this, typeof(NewsModuleActivity));
											intent.SetFlags(ActivityFlags.ReorderToFront); 

											intent.PutExtra("moduleId", moduleIdInt);
											StartActivity(intent);
										}
										else if (Utils.jsonObject["client_modules"][0]["type"].ToString().Equals("events"))
										{
											var intent = new Intent(this, typeof(EventsModuleActivity));
											intent.SetFlags(ActivityFlags.ReorderToFront); 

											intent.PutExtra("moduleId", moduleIdInt);
											StartActivity(intent);
										}
										else if (Utils.jsonObject["client_modules"][0]["type"].ToString().Equals("simple-catalog"))
										{
											var intent = new Intent(this, typeof(CatalogModuleActivity));
											intent.SetFlags(ActivityFlags.ReorderToFront); 

											intent.PutExtra("moduleId", moduleIdInt);
											StartActivity(intent);
										}
										else if (Utils.jsonObject["client_modules"][0]["type"].ToString().Equals("order-catalog"))
										{
											var intent = new Intent(this, typeof(OrderCatalogModuleActivity));
											intent.SetFlags(ActivityFlags.ReorderToFront); 

											intent.PutExtra("moduleId", moduleIdInt);
											StartActivity(intent);
										}
										else if (Utils.jsonObject["client_modules"][0]["type"].ToString().Equals("photos"))
										{
											var intent = new Intent(this, typeof(PhotoGaleryModuleActivity));
											intent.SetFlags(ActivityFlags.ReorderToFront); 

											intent.PutExtra("moduleId", moduleIdInt);
											StartActivity(intent);
										}
										else if (Utils.jsonObject["client_modules"][0]["type"].ToString().Equals("request-report"))
										{
											var intent = new Intent(this, typeof(RequestModuleActivity));
											intent.SetFlags(ActivityFlags.ReorderToFront); 

											intent.PutExtra("moduleId", moduleIdInt);
											StartActivity(intent);
										}
										else
										{
											// An unrecognised type gets the same warning as an
											// empty list; for a language other than it or en, both
											// strings passed here are null.
											Utils.displayMessageAndCloseApp(masswarning, massnodata, this);
										}
									}
									else
									{
										Utils.displayMessageAndCloseApp(masswarning, massnodata, this);
									}
								});
							}
						}
					}
					catch(Exception ee)
					{
						// Failures anywhere in the worker are logged, and no further screen change
						// is posted.
						Utils.writeToDeviceLog(ee);
					}
				});
			}
			catch (Exception error)
			{
				Utils.writeToDeviceLog(error);
			}
		}

		/// <summary>
		/// NoHistory means this runs once the next screen covers the splash; cancelling stops the
		/// endless ball animation, and a collection is then forced.
		/// </summary>
		protected override void OnStop()
		{
			base.OnStop();
			animation.Cancel();
			try
			{
				GC.Collect();
			}
			catch (Exception e)
			{
				Utils.writeToDeviceLog(e);
			}
		}

		/// <summary>
		/// Forces a collection when the splash is destroyed, with any exception only logged.
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();
			try
			{
				GC.Collect();
			}
			catch(Exception e)
			{
				Utils.writeToDeviceLog(e);
			}
		}

	}
}

/*
 * Shows a splash screen with a bouncing ball and a loading text, then decides on a worker thread
 * where the app goes next: the login screen, the screen named by a push notification, or the first
 * module. OnCreate reads or picks the language, starts the animation and queues the background
 * work. The worker registers for push, compares the installed version name with the one saved in
 * the personal folder, and then calls ManageApplicationStart. The flow shares state through the
 * static Utils fields and through the language.txt and version files in Utils.PersonalFolder.
 * Every screen change is marshalled back to the UI thread with RunOnUiThread.
 */
using System;
using System.IO;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.App;
using Android.Views.Animations;
using Android.Net;
using PullToRefreshLibrary;
using Newtonsoft.Json.Linq;
using System.Net.Mail;
using PushSharp.Client;
using System.Threading;
using Android.Gms.Maps;
using Android.Graphics;
using Android.Graphics.Drawables;
using Newtonsoft.Json;

namespace TalraFen
{
    /// <summary>
    /// MainLauncher makes this the app's entry screen. NoHistory keeps it off the back stack, so
    /// pressing Back on the next screen never returns here. The screen is locked to portrait.
    /// </summary>
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SplashActivity : Activity
    {
        //
        // DEFINIZIONE  ELEMENTI ACTIVITY
        //
        ImageView imgBall;
        /// <summary>
        /// Loading label under the ball; its text is set per language in OnCreate, and it keeps the
        /// layout's own text for any other language.
        /// </summary>
        TextView txtLoading;
        /// <summary>
        /// Kept as a field so OnStop can cancel the endless animation started in OnCreate.
        /// </summary>
        TranslateAnimation animation;

        /// <summary>
        /// Warning title and no-data message for the current language; they are only assigned for
        /// "it" and "en" and stay null otherwise.
        /// </summary>
        string masswarning;
        string massnodata;

        /// <summary>
        /// Read from the launching intent; when true, ManageApplicationStart opens the screen
        /// described by the notification extras instead of the first module.
        /// </summary>
        bool fromNotificationUpdate;

        /// <summary>
        /// Snapshot of the language taken before a first launch clears Utils.selectedLanguage, so
        /// the splash texts and the extra passed to LoginActivity still see it.
        /// </summary>
        string currentLanguage;


        /// <summary>
        /// Runs on the UI thread. It does only layout, language and animation work there and hands
        /// the network and file work to the thread pool, so the ball keeps moving meanwhile.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);

            try
            {
                //
                // ATTIVA SERVIZIO GEOMARKETING
                //
                Utils.manageGeoMarketingService(this);

                // Set only when no language file exists yet; it makes the code below throw away
                // the language picked here once the splash texts have used it.
                bool IsFirstLogin = false;

                // Defaults to false when the app is started normally rather than from a
                // notification.
                fromNotificationUpdate = this.Intent.GetBooleanExtra("fromNotificationUpdate", false);

                SetContentView(Resource.Layout.SplashLayout);

                // DEFINIZIONE DELLA PALLINA
                imgBall = FindViewById<ImageView>(Resource.Id.splashBall);

                // DEFINIZIONE DEL TESTO
                txtLoading = FindViewById<TextView>(Resource.Id.txt_loading);
                // Applies the Freehand521.ttf face through TypeFaces.getTypeface before any text
                // is set.
                txtLoading.SetTypeface(TypeFaces.getTypeface(this, "Freehand521.ttf"), TypefaceStyle.Normal);

                // A missing language.txt marks a first launch, or a state where the language must
                // be chosen again.
                if (!File.Exists(Utils.PersonalFolder +  "/language.txt"))//se non viene trovato il file lingua nella cartella personale
                {
                    // On this path the settings are fetched and application data is loaded before
                    // the first language entry is read.
                    IsFirstLogin = true;
                    //
                    // CARICAMENTO DEI DATI SETTING, APPLICATION E LABEL
                    //
                    Utils.checkClientSettingsDataOnLogin();

                    Utils.loadApplicationData();

                    // Each check guards the next index, so missing settings, an empty settings
                    // array or no languages key leave the language unset instead of throwing.
                    if ((Utils.clientSettingsJsonObject != null) && (Utils.clientSettingsJsonObject["settings"] != null) && (Utils.clientSettingsJsonObject["settings"].HasValues) && (Utils.clientSettingsJsonObject["settings"][0]["languages"] != null))
                    {
                        foreach (JToken currentJsonLang in Utils.clientSettingsJsonObject["settings"][0]["languages"])
                        {
                            if (currentJsonLang["shortName"] != null)
                            {
                                string currentLang = currentJsonLang["shortName"].ToString();
                                // Only the first entry that has a shortName is used; the loop
                                // breaks right after writing it to the file and to the global.
                                File.WriteAllText(Utils.PersonalFolder +  "/language.txt", currentLang);//lo salvo
                                Utils.selectedLanguage = currentLang;//assegno la variabile globale
                                break;
                            }
                        }
                    }
                }
                else if (string.IsNullOrEmpty(Utils.selectedLanguage) && File.Exists(Utils.PersonalFolder +  "/language.txt"))
                {
                    // On later launches the file is read only when the global is still empty, so a
                    // language already in memory wins over the file.
                    Utils.selectedLanguage = File.ReadAllText(Utils.PersonalFolder +  "/language.txt");//senno se la variabile è vuota, la carichiamo dal file lingua nella cartella personale
                }

                // For example, with the settings listing "en" first on a first launch,
                // currentLanguage becomes "en" here even though the global is cleared just below.
                currentLanguage = Utils.selectedLanguage;

                // On a first launch the language file just written is deleted again and the global
                // is emptied. This guarantees that ManageApplicationStart finds no language.txt
                // and sends the user to LoginActivity.
                if (IsFirstLogin)
                {
                    //Rimuovo il vecchio file lingua
                    if (File.Exists(Utils.PersonalFolder +  "/language.txt"))
                    {
                        File.Delete(Utils.PersonalFolder +  "/language.txt");
                    }
                    //Cancello la lingua dalla variabile globale
                    Utils.selectedLanguage = "";
                    IsFirstLogin = false;
                }

                // Any other value, including an empty language, leaves the layout's default text
                // and the two message fields null.
                if (currentLanguage == "it")
                {
                    txtLoading.Text = "Aggiornamento";
                    masswarning = "Attenzione!";
                    massnodata = "Dati Non Disponibili";
                }
                else if (currentLanguage == "en")
                {
                    txtLoading.Text = "Loading";
                    masswarning = "Warning!";
                    massnodata = "No Data Available";
                }


                // DEFINIZIONE DELLE PROPRETÀ DELL'ANIMAZIONE
                var ballLandingPosPx = this.Resources.GetDimension(Resource.Dimension.slplashBallLandingPos);//posizione di arrivo
                // GetDimension returns pixels already scaled for the device's density.
                var ballHeigthPx = this.Resources.GetDimension(Resource.Dimension.slplashBallHeigth);//altezza della pallina
                // Moves the ball along X only, from 0 to landing position minus ball height. With
                // a landing position of 300 px and a height of 60 px the ball travels 240 px, so
                // its far edge stops at the landing point.
                animation = new TranslateAnimation(0, ballLandingPosPx - ballHeigthPx, 0, 0);//spostamento
                animation.Duration = 1500;//intervallo di tempo
                // With infinite repeats and Reverse mode the ball swings out for 1500 ms, back for
                // 1500 ms, and so on until OnStop cancels it.
                animation.RepeatCount = Animation.Infinite;//ripetizieni
                animation.RepeatMode = RepeatMode.Reverse;//modalità
                imgBall.StartAnimation(animation);//partenza

                // The lambda runs after OnCreate has returned, so the outer try/catch does not
                // cover it; it has its own handler.
                System.Threading.ThreadPool.QueueUserWorkItem((state) =>
                {
                    try
                    {
                        //
                        // REGISTRAZIONE PER NOTIFICHE PUSH
                        //
                        if (string.IsNullOrEmpty(PushClient.GetRegistrationId(this)))
                        {
                            // The registration id is requested only when none is stored, so later
                            // launches skip the request.
                            PushClient.Register(this, PushHandlerBroadcastReceiver.SENDER_IDS);
                        }

                        //
                        // CONTROLLO DI VERSIONE E DEL FILE
                        //


                        string appVersioneString = this.PackageManager.GetPackageInfo(this.PackageName, 0).VersionName;
                        int appVersioneNumber = this.PackageManager.GetPackageInfo(this.PackageName, 0).VersionCode;
                        // The version name saved in the personal folder is compared with the
                        // installed one to detect an app update.
                        if (File.Exists(Utils.PersonalFolder + "/nortalixVersione.txt"))
                        {
                            string savedAppVersione = File.ReadAllText(Utils.PersonalFolder + "/nortalixVersione.txt");

                            // Any difference in the name string counts as an update, for example
                            // "1.2" saved against "1.3" installed, and the stored data is wiped.
                            if (appVersioneString != savedAppVersione)
                            {
                                //Elimina i dati vecchi


                                //
                                // ELIMINAZIONE FILE VECCHI
                                //
                                Utils.DeleteFiles();
                                // Both cleanup calls run before the new version name is written,
                                // so the next launch compares against the new name.
                                Utils.DeleteDirectory();
                                File.WriteAllText(Utils.PersonalFolder + "/nortalixVersione.txt", appVersioneString);



                                //
                                // CARICAMENTO DEI DATI SETTING, APPLICATION E LABEL
                                //

                                if (File.Exists(Utils.PersonalFolder +  "/language.txt"))
                                {
                                    // Content is reloaded only when a language file exists. On a
                                    // first launch it was deleted in OnCreate, so this reload is
                                    // left to the login path.
                                    Utils.checkClientLabelData();
                                    Utils.getApplicationContent(null);
                                    Utils.loadApplicationData();
                                }
                            }
                        }
                        else
                        {
                            // With no version file, as on a fresh install, the current name is
                            // stored without any cleanup.
                            File.WriteAllText(Utils.PersonalFolder + "/nortalixVersione.txt", appVersioneString);
                        }

                        // Routing runs on this worker thread after push registration and the
                        // version check have finished.
                        ManageApplicationStart();
                    }
                    catch (Exception ex)
                    {
                        // Errors are only logged, so if anything before routing fails the splash
                        // stays on screen with no next activity started.
                        Utils.writeToDeviceLog(ex);
                    }
                                });

            }
            catch (Exception ex)
            {
                // Catches failures in the UI-thread setup only, not in the queued work.
                Utils.writeToDeviceLog(ex);
            }
        }


        /// <summary>
        /// Called from the thread-pool worker. Its data loading runs off the UI thread, and it uses
        /// RunOnUiThread to start the next activity.
        /// </summary>
        private void ManageApplicationStart()
        {
            try
            {
                //
                // SE SI DEVE RIPETERE IL LOGIN (CAMBIO DI LINGUA)
                //
                if (!File.Exists(Utils.PersonalFolder +  "/language.txt"))
                {
                    //
                    // CARICAMENTO DEI DATI SETTING, APPLICATION E LABEL
                    //
                    Utils.checkClientSettingsDataOnLogin();
                    // Settings are loaded before LoginActivity starts so the login screen can use
                    // them.
                    Utils.loadClientSettingsData();

                    //
                    // LANCIO DELL'ACTIVITY DI LOGIN
                    //
                    RunOnUiThread(() =>
                    {
                        // Passes the language captured in OnCreate, since the global was cleared
                        // on a first launch.
                        Intent mainPage = new Intent(this, typeof(LoginActivity));
                        mainPage.PutExtra("currentLanguage", this.currentLanguage);
                        // ReorderToFront brings an existing LoginActivity instance forward instead
                        // of stacking a new one.
                        mainPage.SetFlags(ActivityFlags.ReorderToFront);
                        this.StartActivity(mainPage);
                    });
                }
                else
                {
                    //
                    // COMPLETO L'AGGIORNAMENTO DELL'APPLICATION CONTENT E PRELEVO I DATI DAL DEVICE
                    //
                    Utils.finalizeContentUpdate();
                    // These four steps run before either branch below, so both the notification
                    // routing and the first module see finished content and current labels.
                    Utils.startReqAndRepUpdate();
                    Utils.checkClientLabelData();
                    Utils.loadApplicationData();

                    //
                    // SE SE STESSO L'UTENTE HA APERTO LE NOTIFICHE PUSH
                    //
                    if (fromNotificationUpdate)
                    {
                        // Becomes 0 when the moduleId extra is missing or not a number, because
                        // int.TryParse yields 0 on failure.
                        int moduleIdIntForModule;
                        //
                        // AGGIORNO L'APPLICATION CONTENT
                        //
                        Utils.updateApplicationContent();
                        Utils.finalizeContentUpdate();
                        string notifNotifTypeString = this.Intent.GetStringExtra("notifTypeString");
                        string notifEntryIndex = this.Intent.GetStringExtra("notifEntryIndex");
                        string notifNotificationId = this.Intent.GetStringExtra("notificationId");

                        // The module-level notification types use this module id straight from the
                        // intent.
                        int.TryParse(this.Intent.GetStringExtra("moduleId"), out moduleIdIntForModule);

                        //
                        // LANCIO DELL'HOMEPAGE ANDANDO A CERCARE IL MODULO RELATIVO AL PRODOTTO (CON I VARI ID SETTATI)
                        //
                        RunOnUiThread(() =>
                        {
                            // Stays null when the notification type matches none of the branches,
                            // and then no activity is started.
                            Intent mainPage = null;

                            // The item-level types (product, event, news, order product) look up
                            // the owning module and the item's position from the entry id with a
                            // Utils helper. The module-level types only pass the module id from
                            // the intent.
                            if (notifNotifTypeString.Equals("productNotification"))
                            {
                                int foundProductIndex = -1;
                                string foundPageTitleString = "";
                                string foundProductsArrayString = "";
                                string foundProductCategoryString = "";
                                int foundModuleId;
                                // The helper returns the module id as a string and fills the ref
                                // values. If it leaves them unset they keep -1 and empty strings,
                                // and an unparseable id becomes module 0.
                                int.TryParse(Utils.getCatalogModuleIdFromProductId(notifEntryIndex, ref foundProductIndex, ref foundPageTitleString, ref foundProductsArrayString, ref foundProductCategoryString), out foundModuleId);

                                mainPage = new Intent(this, typeof(CatalogModuleSubcategoryActivity));
                                // NewTask with ClearTask starts the target in a new task and
                                // clears the old one, so Back does not lead to screens left over
                                // from earlier.
                                mainPage.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                                mainPage.PutExtra("moduleId", foundModuleId);
                                mainPage.PutExtra("pageTitle", foundPageTitleString);
                                mainPage.PutExtra("productIndex", foundProductIndex);
                                mainPage.PutExtra("categoryName", foundProductCategoryString);
                                mainPage.PutExtra("productsArrayString", foundProductsArrayString);


                                // Every branch marks the target as opened from a notification and
                                // forwards the notification id.
                                mainPage.PutExtra("fromNotification", true);
                                mainPage.PutExtra("notificationId", notifNotificationId);
                            }
                            else if (notifNotifTypeString.Equals("eventNotification"))
                            {
                                int foundEventIndex = -1;
                                string foundPageTitleString = "";
                                string foundEventsArrayString = "";
                                int foundModuleId;
                                int.TryParse(Utils.getEventsModuleIdFromEventId(notifEntryIndex, ref foundEventIndex, ref foundPageTitleString, ref foundEventsArrayString), out foundModuleId);

                                mainPage = new Intent(this, typeof(EventsModuleSubcategoryActivity));
                                mainPage.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                                mainPage.PutExtra("moduleId", foundModuleId);
                                mainPage.PutExtra("eventIndex", foundEventIndex);
                                mainPage.PutExtra("eventsArrayString", foundEventsArrayString);
                                mainPage.PutExtra("pageTitle", foundPageTitleString);


                                mainPage.PutExtra("fromNotification", true);
                                mainPage.PutExtra("notificationId", notifNotificationId);
                            }
                            else if (notifNotifTypeString.Equals("newsNotification"))
                            {
                                int foundNewsIndex = -1;
                                string foundNewsTitleString = "";
                                string foundNewsArrayString = "";
                                int foundModuleId;
                                int.TryParse(Utils.getNewsModuleIdFromNewsId(notifEntryIndex, ref foundNewsIndex, ref foundNewsTitleString, ref foundNewsArrayString), out foundModuleId);

                                mainPage = new Intent(this, typeof(NewsModuleSubcategoryActivity));
                                mainPage.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                                mainPage.PutExtra("moduleId", foundModuleId);
                                mainPage.PutExtra("newsIndex", foundNewsIndex);
                                mainPage.PutExtra("newsArrayString", foundNewsArrayString);
                                mainPage.PutExtra("newsTitle", foundNewsTitleString);


                                mainPage.PutExtra("fromNotification", true);
                                mainPage.PutExtra("notificationId", notifNotificationId);
                            }
                            else if (notifNotifTypeString.Equals("orderCatalogProduct"))
                            {
                                int foundProductIndex = -1;
                                string foundPageTitleString = "";
                                string foundProductsArrayString = "";
                                string foundProductCategoryString = "";
                                int foundModuleId;
                                int.TryParse(Utils.getOrderCatalogModuleIdFromProductId(notifEntryIndex, ref foundProductIndex, ref foundPageTitleString, ref foundProductsArrayString, ref foundProductCategoryString), out foundModuleId);

                                mainPage = new Intent(this, typeof(OrderCatalogModuleSubcategoryActivity));
                                mainPage.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                                mainPage.PutExtra("moduleId", foundModuleId);
                                mainPage.PutExtra("pageTitle", foundPageTitleString);
                                mainPage.PutExtra("productIndex", foundProductIndex);
                                mainPage.PutExtra("categoryName", foundProductCategoryString);
                                mainPage.PutExtra("productsArrayString", foundProductsArrayString);


                                mainPage.PutExtra("fromNotification", true);
                                mainPage.PutExtra("notificationId", notifNotificationId);
                            }
                            else if (notifNotifTypeString.Equals("photoProductNotification"))
                            {
                                int foundPhotoIndex;
                                // Here the entry index is the photo id itself, parsed directly; a
                                // non-numeric value gives 0.
                                int.TryParse(notifEntryIndex, out foundPhotoIndex);

                                mainPage = new Intent(this, typeof(PhotoGaleryModuleActivity));
                                mainPage.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                                mainPage.PutExtra("moduleId", moduleIdIntForModule);
                                mainPage.PutExtra("photoId", foundPhotoIndex);


                                mainPage.PutExtra("fromNotification", true);
                                mainPage.PutExtra("notificationId", notifNotificationId);
                            }
                            else if (notifNotifTypeString.Equals("homePageNotification"))
                            {
                                // This and the following branches differ only in the activity
                                // class opened for the module id.
                                mainPage = new Intent(this, typeof(PageModuleActivity));
                                mainPage.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                                mainPage.PutExtra("moduleId", moduleIdIntForModule);

                                mainPage.PutExtra("fromNotification", true);
                                mainPage.PutExtra("notificationId", notifNotificationId);
                            }
                            else if (notifNotifTypeString.Equals("newHomePageModuleNotification"))
                            {
                                mainPage = new Intent(this, typeof(HomePageModuelActivity));
                                mainPage.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                                mainPage.PutExtra("moduleId", moduleIdIntForModule);

                                mainPage.PutExtra("fromNotification", true);
                                mainPage.PutExtra("notificationId", notifNotificationId);
                            }
                            else if (notifNotifTypeString.Equals("contactNotification"))
                            {
                                mainPage = new Intent(this, typeof(ContactModuleActivity));
                                mainPage.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                                mainPage.PutExtra("moduleId", moduleIdIntForModule);

                                mainPage.PutExtra("fromNotification", true);
                                mainPage.PutExtra("notificationId", notifNotificationId);
                            }
                            else if (notifNotifTypeString.Equals("catalogSimpleNotification"))
                            {
                                mainPage = new Intent(this, typeof(CatalogModuleActivity));
                                mainPage.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                                mainPage.PutExtra("moduleId", moduleIdIntForModule);

                                mainPage.PutExtra("fromNotification", true);
                                mainPage.PutExtra("notificationId", notifNotificationId);
                            }
                            else if (notifNotifTypeString.Equals("newsModuleNotification"))
                            {
                                mainPage = new Intent(this, typeof(NewsModuleActivity));
                                mainPage.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                                mainPage.PutExtra("moduleId", moduleIdIntForModule);

                                mainPage.PutExtra("fromNotification", true);
                                mainPage.PutExtra("notificationId", notifNotificationId);
                            }
                            else if (notifNotifTypeString.Equals("eventsModuleNotification"))
                            {
                                mainPage = new Intent(this, typeof(EventsModuleActivity));
                                mainPage.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                                mainPage.PutExtra("moduleId", moduleIdIntForModule);

                                mainPage.PutExtra("fromNotification", true);
                                mainPage.PutExtra("notificationId", notifNotificationId);
                            }
                            else if (notifNotifTypeString.Equals("photoModuleNotification"))
                            {
                                mainPage = new Intent(this, typeof(PhotoGaleryModuleActivity));
                                mainPage.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                                mainPage.PutExtra("moduleId", moduleIdIntForModule);

                                mainPage.PutExtra("fromNotification", true);
                                mainPage.PutExtra("notificationId", notifNotificationId);
                            }
                            else if (notifNotifTypeString.Equals("orderCatalogModuleNotification"))
                            {
                                mainPage = new Intent(this, typeof(OrderCatalogModuleActivity));
                                mainPage.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                                mainPage.PutExtra("moduleId", moduleIdIntForModule);

                                mainPage.PutExtra("fromNotification", true);
                                mainPage.PutExtra("notificationId", notifNotificationId);
                            }

                            // Nothing is started for an unknown type, so the user stays on the
                            // splash.
                            if (mainPage != null)
                            {
                                this.StartActivity(mainPage);
                            }

                        });
                    }
                    //
                    // SENNON SI TRATTA DI REINDIRIZZAMENTO DEI DATI
                    //
                    else
                    {
                        //
                        // AVVIO L'AGGIORNAMENTO DEI CONTENUTI E APRO IL PRIMO MODULO
                        //
                        Utils.startContentUpdate();
                        // On a normal start the content update is started first, and then
                        // Utils.startFirstModule is given this activity to open the first module.
                        Utils.startFirstModule(this);
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions from the loading steps stop routing and are only written to the
                // device log.
                Utils.writeToDeviceLog(ex);
            }
        }

        //******************************************************************************
        //
        // GESTIONE STATI
        //
        //******************************************************************************

        protected override void OnStop()
        {
            try
            {
                base.OnStop();

                // Stops the endless animation once the splash is no longer visible.
                animation.Cancel();
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            try
            {
                // Asks the runtime for an immediate garbage collection when the splash is
                // destroyed; any exception it throws is logged.
                System.GC.Collect();

            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }
    }
}

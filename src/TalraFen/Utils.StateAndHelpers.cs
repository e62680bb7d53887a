using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Graphics;
using Android.Util;
using Newtonsoft.Json.Linq;
using ProtoBuf;

namespace TalraFen
{
    public static partial class Utils
    {
        #region State

        /// <summary>
        /// The app's private folder; every saved file of the app lives under it. Xamarin.Android
        /// gives it as SpecialFolder.Personal; .NET maps Personal to ~/Documents (empty when
        /// missing), so the home folder itself is taken.
        /// </summary>
        public static string PersonalFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);

        // Parsed copies of jsonData.txt, clientJsonSettings.txt and userInfoJson.txt.
        public static JObject jsonObject;
        public static JObject clientSettingsJsonObject;
        public static JObject userInfoJsonObject;

        /// <summary>
        /// Empty, never null, until a language is chosen: the screens compare it with "".
        /// </summary>
        public static string selectedLanguage = "";
        public static string userId;

        // Content loader: the clients with their modules, and the agent PIN once checked.
        public static List<ClientModules> clients;
        public static string PIN;

        public static List<OrderBasketItem> BasketItems = new List<OrderBasketItem>();

        // Requests and reports: the first pages as received, and the pages loaded after them.
        public static JObject requestReportCategories;
        public static JObject firstSetOfRequests;
        public static JObject firstSetOfReports;
        public static List<RequestInfo> loadedMoreRequests = new List<RequestInfo>();
        public static List<RequestInfo> loadedMoreReports = new List<RequestInfo>();
        /// <summary>
        /// True once the request and report data of startReqAndRepUpdate is downloaded.
        /// </summary>
        public static bool downloadRR;
        /// <summary>
        /// The language requestReportCategories was loaded in.
        /// </summary>
        public static string currentLanguageReportRequest;

        public static bool loginWithFb;
        public static bool invite_stsSend;
        /// <summary>
        /// Path of the Facebook profile picture saved by SaveUrlProfilImage, null until then.
        /// </summary>
        public static string NameImageProfil;

        // Which Facebook profile fields (name, gender, e-mail, location) are shared on registration.
        public static bool shareFacebookName, shareFacebookGender, shareFacebookEmail, shareFacebookLocation;

        /// <summary>
        /// Highest speed, in km/h, at which a geo-marketing location is still sent.
        /// </summary>
        public static double DB_SPEED = 50;

        /// <summary>
        /// Raised when a downloaded content update is ready to be installed.
        /// </summary>
        public static event Action UpdateIsReadyEvent;

        private static readonly object installUpdateLaterTimerLock = new object();
        private static System.Threading.Timer updateContentTimer;

        /// <summary>
        /// The id of the last content update received, as loadApplicationData reads it from updateId.txt;
        /// empty when none.
        /// </summary>
        public static string UpdateID = "";

        public enum GooglePlayServicesEnum { good, old, notinstalled }

        public enum PhotosAdapterModuleType { addContent, request, report, reqRepChat }

        public enum RequestReportType { request, report }

        #endregion

        #region Loading

        /// <summary>
        /// Reads what the app saved in PersonalFolder. The module and settings JSON are parsed only
        /// while not loaded yet (finalizeContentUpdate clears them); language, user id and user info
        /// are read again on every call, so they follow what registration and settings save.
        /// </summary>
        public static void loadApplicationData()
        {
            try
            {
                // A first start has no content yet: the modules and their images are downloaded.
                if (jsonObject == null && !File.Exists(PersonalFolder + "/jsonData.txt"))
                {
                    getApplicationContent();
                }
                if (jsonObject == null && File.Exists(PersonalFolder + "/jsonData.txt"))
                {
                    jsonObject = JObject.Parse(File.ReadAllText(PersonalFolder + "/jsonData.txt"));
                }
                if (clientSettingsJsonObject == null)
                {
                    loadClientSettingsData();
                }
                if (File.Exists(PersonalFolder + "/userInfoJson.txt"))
                {
                    userInfoJsonObject = JObject.Parse(File.ReadAllText(PersonalFolder + "/userInfoJson.txt"));
                }
                if (File.Exists(PersonalFolder + "/userid.txt"))
                {
                    userId = File.ReadAllText(PersonalFolder + "/userid.txt").Trim();
                }
                if (File.Exists(PersonalFolder + "/language.txt"))
                {
                    selectedLanguage = File.ReadAllText(PersonalFolder + "/language.txt").Trim();
                }
                UpdateID = File.Exists(PersonalFolder + "/updateId.txt") ? File.ReadAllText(PersonalFolder + "/updateId.txt").Trim() : "";
                if (NameImageProfil == null && File.Exists(PersonalFolder + "/profileImage.jpg"))
                {
                    NameImageProfil = PersonalFolder + "/profileImage.jpg";
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Fetches the client settings (languages, links) before a login, so the login and
        /// registration screens offer what the server has now. Offline the saved copy stays.
        /// </summary>
        public static void checkClientSettingsDataOnLogin()
        {
            try
            {
                string jsonString = Api.getJsonStringFromWebService(Consts.API_CLIENT_ADDRESS).Trim();
                if (!string.IsNullOrEmpty(jsonString))
                {
                    clientSettingsJsonObject = JObject.Parse(jsonString);
                    File.WriteAllText(PersonalFolder + "/clientJsonSettings.txt", jsonString);
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
        }

        public static void loadClientSettingsData()
        {
            try
            {
                if (File.Exists(PersonalFolder + "/clientJsonSettings.txt"))
                {
                    clientSettingsJsonObject = JObject.Parse(File.ReadAllText(PersonalFolder + "/clientJsonSettings.txt"));
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Fetches the client's custom labels and keeps them in clientLabels.txt; offline, or on an
        /// empty reply, the saved copy stays.
        /// </summary>
        public static void checkClientLabelData()
        {
            try
            {
                string jsonString = Api.getJsonStringFromWebService(Consts.API_CLIENT_LABELS).Trim();
                if (!string.IsNullOrEmpty(jsonString))
                {
                    File.WriteAllText(PersonalFolder + "/clientLabels.txt", jsonString);
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Opens the screen of the first entry of client_modules, by its type. It may be called from
        /// a worker thread, so the screen is started on the UI thread. With no module, or a type
        /// that has no screen, the no-data message is shown and the app closes.
        /// </summary>
        public static void startFirstModule(Activity activity)
        {
            loadApplicationData();
            activity.RunOnUiThread(() =>
            {
                try
                {
                    Type moduleActivity = null;
                    int moduleIdInt = 1;
                    if (jsonObject != null && jsonObject["client_modules"] != null && jsonObject["client_modules"].Count() > 0)
                    {
                        JToken firstModule = jsonObject["client_modules"][0];
                        int.TryParse(firstModule["id"].ToString(), out moduleIdInt);
                        switch (firstModule["type"].ToString())
                        {
                            case "home-page": moduleActivity = typeof(HomePageModuelActivity); break;
                            case "page": moduleActivity = typeof(PageModuleActivity); break;
                            case "contact": moduleActivity = typeof(ContactModuleActivity); break;
                            case "news": moduleActivity = typeof(NewsModuleActivity); break;
                            case "events": moduleActivity = typeof(EventsModuleActivity); break;
                            case "simple-catalog": moduleActivity = typeof(CatalogCategoryListActivity); break;
                            // As in the menus, the order history opens instead of the catalog once
                            // orders were sent.
                            case "order-catalog": moduleActivity = getNumberofOrders() ? typeof(MyBasketHistoryActivity) : typeof(OrderCatalogModuleActivity); break;
                            case "photos": moduleActivity = typeof(PhotoGaleryModuleActivity); break;
                            case "request-report": moduleActivity = typeof(RequestModuleActivity); break;
                        }
                    }

                    if (moduleActivity != null)
                    {
                        var intent = new Intent(activity, moduleActivity);
                        intent.SetFlags(ActivityFlags.ReorderToFront);
                        intent.PutExtra("moduleId", moduleIdInt);
                        activity.StartActivity(intent);
                    }
                    else if (selectedLanguage == "it")
                    {
                        displayMessageAndCloseApp("Attenzione!", "Dati Non Disponibili", activity);
                    }
                    else
                    {
                        displayMessageAndCloseApp("Warning!", "No Data Available", activity);
                    }
                }
                catch (Exception ex)
                {
                    writeToDeviceLog(ex);
                }
            });
        }

        /// <summary>
        /// Returns the first language a module's fields_content offers, or "" when it offers none.
        /// </summary>
        public static string getAvailableLanguage(JToken fieldsContent)
        {
            try
            {
                if (fieldsContent != null)
                {
                    foreach (JToken language in fieldsContent)
                    {
                        JProperty languageProperty = language as JProperty;
                        if (languageProperty != null)
                        {
                            return languageProperty.Name;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return "";
        }

        /// <summary>
        /// Formats dates and numbers in the selected language.
        /// </summary>
        public static void ChangeCurrentCulture()
        {
            try
            {
                if (!string.IsNullOrEmpty(selectedLanguage))
                {
                    CultureInfo culture = new CultureInfo(selectedLanguage);
                    Thread.CurrentThread.CurrentCulture = culture;
                    Thread.CurrentThread.CurrentUICulture = culture;
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Deletes the downloaded content and request-report files after an app update, so they
        /// are fetched again. The user's own files (user id, user info, language, orders, content
        /// loader) stay.
        /// </summary>
        public static void DeleteFiles()
        {
            try
            {
                string[] fileNames = { "jsonData.txt", "jsonData.txt_bk", "clientJsonSettings.txt", "clientJsonSettings.txt_bk",
                    "clientLabels.txt", "updateId.txt", "installLater.txt", Consts.REQUEST_AND_REPORT_CATEOGRIES_FILE_NAME,
                    Consts.REQUESTS_FILE_NAME, Consts.REPORTS_FILE_NAME };
                foreach (string fileName in fileNames)
                {
                    if (File.Exists(PersonalFolder + "/" + fileName))
                    {
                        File.Delete(PersonalFolder + "/" + fileName);
                    }
                }
                jsonObject = null;
                clientSettingsJsonObject = null;
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Deletes the downloaded images and any staged update of them.
        /// </summary>
        public static void DeleteDirectory()
        {
            try
            {
                if (Directory.Exists(Consts.IMAGES_DIRECTORY_PATH))
                {
                    Directory.Delete(Consts.IMAGES_DIRECTORY_PATH, true);
                }
                if (Directory.Exists(Consts.UPDATE_IMAGES_DIRECTORY_PATH))
                {
                    Directory.Delete(Consts.UPDATE_IMAGES_DIRECTORY_PATH, true);
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
        }

        #endregion

        #region Display

        public static void writeToDeviceLog(Exception ex)
        {
            writeToDeviceLog(ex.ToString());
        }

        public static void writeToDeviceLog(string message)
        {
            try
            {
                Log.Error("TalraFen", message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows a dialog with an OK button. It may be called from a worker thread: an activity
        /// shows it on its UI thread.
        /// </summary>
        public static void displayMessage(string title, string message, Context context)
        {
            showAlert(title, message, context, null);
        }

        public static void displayError(string message, Context context)
        {
            showAlert(null, message, context, null);
        }

        /// <summary>
        /// Shows the message; its OK closes the activity, which ends the app from the splash screen.
        /// </summary>
        public static void displayMessageAndCloseApp(string title, string message, Activity activity)
        {
            showAlert(title, message, activity, () => activity.Finish());
        }

        private static void showAlert(string title, string message, Context context, Action onOk)
        {
            Action show = () =>
            {
                try
                {
                    AlertDialog alertDialog = new AlertDialog.Builder(context).Create();
                    if (title != null)
                    {
                        alertDialog.SetTitle(title);
                    }
                    alertDialog.SetMessage(message);
                    alertDialog.SetButton("OK", (sender, e) =>
                    {
                        alertDialog.Dismiss();
                        if (onOk != null)
                        {
                            onOk();
                        }
                    });
                    alertDialog.Show();
                }
                catch (Exception ex)
                {
                    writeToDeviceLog(ex);
                }
            };
            Activity activity = context as Activity;
            if (activity != null)
            {
                activity.RunOnUiThread(show);
            }
            else
            {
                show();
            }
        }

        public static bool testForInternet()
        {
            try
            {
                var connectivityManager = (Android.Net.ConnectivityManager)ApplicationContextProvider.getContext().GetSystemService(Context.ConnectivityService);
                Android.Net.NetworkInfo activeConnection = connectivityManager.ActiveNetworkInfo;
                return activeConnection != null && activeConnection.IsConnected;
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return false;
        }

        #endregion

        #region Images

        public static int fromDpToPx(int dp)
        {
            return (int)(dp * ApplicationContextProvider.getContext().Resources.DisplayMetrics.Density + 0.5f);
        }

        /// <summary>
        /// Returns the height that keeps the proportions of a width x height image at newWidth,
        /// e.g. 800x600 at 400 gives 300. An image of no width gives 0.
        /// </summary>
        public static int getNewImageSize(int width, int height, int newWidth)
        {
            if (width <= 0)
            {
                return 0;
            }
            return (int)((long)height * newWidth / width);
        }

        /// <summary>
        /// Decodes the file at the largest power-of-two reduction that still covers reqWidth x
        /// reqHeight, so a big picture never fills the memory.
        /// </summary>
        public static Bitmap decodeSampledBitmapFromFile(string path, int reqWidth, int reqHeight)
        {
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InJustDecodeBounds = true;
            BitmapFactory.DecodeFile(path, options);

            int inSampleSize = 1;
            if (reqWidth > 0 && reqHeight > 0)
            {
                // Halves while both halves stay at least as large as asked, e.g. 4000x3000 for
                // 800x600 gives 4.
                while ((options.OutHeight / (inSampleSize * 2)) >= reqHeight && (options.OutWidth / (inSampleSize * 2)) >= reqWidth)
                {
                    inSampleSize *= 2;
                }
            }
            options.InSampleSize = inSampleSize;
            options.InJustDecodeBounds = false;
            return BitmapFactory.DecodeFile(path, options);
        }

        /// <summary>
        /// Returns a copy of the bitmap with its corners rounded by the given radius in pixels.
        /// </summary>
        public static Bitmap getRoundedCornerImage(Bitmap bitmap, float pixels)
        {
            try
            {
                Bitmap output = Bitmap.CreateBitmap(bitmap.Width, bitmap.Height, Bitmap.Config.Argb8888);
                Canvas canvas = new Canvas(output);
                Paint paint = new Paint();
                Rect rect = new Rect(0, 0, bitmap.Width, bitmap.Height);
                paint.AntiAlias = true;
                canvas.DrawARGB(0, 0, 0, 0);
                canvas.DrawRoundRect(new RectF(rect), pixels, pixels, paint);
                // SrcIn keeps the picture only where the rounded rectangle was drawn.
                paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
                canvas.DrawBitmap(bitmap, rect, rect, paint);
                return output;
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return bitmap;
        }

        #endregion

        #region Share

        public static void shareImage(string socialNetwork, string imagePath, Activity activity)
        {
            Intent share = new Intent(Intent.ActionSend);
            share.SetType("image/*");
            share.PutExtra(Intent.ExtraStream, Android.Net.Uri.FromFile(new Java.IO.File(imagePath)));
            startShareIntent(socialNetwork, share, activity);
        }

        public static void shareText(string socialNetwork, string text, Activity activity)
        {
            Intent share = new Intent(Intent.ActionSend);
            share.SetType("text/plain");
            share.PutExtra(Intent.ExtraText, text);
            startShareIntent(socialNetwork, share, activity);
        }

        /// <summary>
        /// Hands the share to the app of the social network; when that app is missing, the user
        /// picks one.
        /// </summary>
        private static void startShareIntent(string socialNetwork, Intent share, Activity activity)
        {
            string packageName = null;
            switch (socialNetwork)
            {
                case "facebook": packageName = "com.facebook.katana"; break;
                case "twitter": packageName = "com.twitter.android"; break;
                case "plus": packageName = "com.google.android.apps.plus"; break;
                case "linkedin": packageName = "com.linkedin.android"; break;
            }
            try
            {
                share.SetPackage(packageName);
                activity.StartActivity(share);
            }
            catch (Exception)
            {
                try
                {
                    share.SetPackage(null);
                    activity.StartActivity(Intent.CreateChooser(share, ""));
                }
                catch (Exception ex)
                {
                    writeToDeviceLog(ex);
                }
            }
        }

        public static void setshareFacebook(bool name, bool gender, bool email, bool location)
        {
            shareFacebookName = name;
            shareFacebookGender = gender;
            shareFacebookEmail = email;
            shareFacebookLocation = location;
        }

        /// <summary>
        /// Saves the Facebook profile picture at the url as profileImage.jpg, on a pool thread, and
        /// points NameImageProfil at it.
        /// </summary>
        public static void SaveUrlProfilImage(string url)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    string imagePath = PersonalFolder + "/profileImage.jpg";
                    using (Stream stream = new Java.Net.URL(url).OpenStream())
                    using (FileStream file = File.Create(imagePath))
                    {
                        stream.CopyTo(file);
                    }
                    NameImageProfil = imagePath;
                }
                catch (Exception ex)
                {
                    writeToDeviceLog(ex);
                }
            });
        }

        #endregion

        #region Basket and orders

        /// <summary>
        /// Puts the item in the basket, or sets the quantity of the line with the same product and
        /// price (a zero quantity removes it): the order dialogs start from the quantity already in
        /// the basket.
        /// </summary>
        public static void addProductIntoBasket(OrderBasketItem item)
        {
            try
            {
                foreach (OrderBasketItem basketItem in BasketItems)
                {
                    if (basketItem.ProductId == item.ProductId && basketItem.PriceId == item.PriceId)
                    {
                        // A zero quantity takes the line out of the basket.
                        if (item.Quantity > 0)
                            basketItem.Quantity = item.Quantity;
                        else
                            BasketItems.Remove(basketItem);
                        return;
                    }
                }
                BasketItems.Add(item);
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// True when orders were sent from this device (the Orders folder holds their files).
        /// </summary>
        public static bool getNumberofOrders()
        {
            try
            {
                return Directory.Exists(PersonalFolder + "/Orders") && Directory.GetFiles(PersonalFolder + "/Orders").Length > 0;
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return false;
        }

        /// <summary>
        /// The title of the order-catalog module whose content has this catalogId, or "".
        /// </summary>
        public static string getOrderCatalogTitleFromOrderCatalogId(int catalogId)
        {
            try
            {
                foreach (JToken module in jsonObject["client_modules"])
                {
                    JToken content = module["type"] != null && module["type"].ToString().Equals("order-catalog") ? getModuleContent(module) : null;
                    if (content != null && content["catalogId"] != null && content["catalogId"].ToString().Equals(catalogId.ToString()))
                    {
                        return content["title"] != null ? content["title"].ToString() : "";
                    }
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return "";
        }

        /// <summary>
        /// The parametric labels of a module: entries of "label_name" and one text per language.
        /// Those of the module's content, else the client's custom labels of the module (kept in
        /// clientLabels.txt by checkClientLabelData). An empty list when the module has none.
        /// </summary>
        public static JToken getParametricsLabels(string moduleId)
        {
            try
            {
                foreach (JToken module in jsonObject["client_modules"])
                {
                    if (module["id"] != null && module["id"].ToString().Equals(moduleId))
                    {
                        JToken content = getModuleContent(module);
                        if (content != null && content["parametricLabels"] != null)
                        {
                            return content["parametricLabels"];
                        }
                        break;
                    }
                }
                if (File.Exists(PersonalFolder + "/clientLabels.txt"))
                {
                    JToken customLabels = JObject.Parse(File.ReadAllText(PersonalFolder + "/clientLabels.txt"))[moduleId];
                    if (customLabels != null)
                    {
                        return customLabels;
                    }
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return new JArray();
        }

        #endregion

        #region Modules

        /// <summary>
        /// The content of a module in the selected language, or in the first one it offers; null
        /// when it has none.
        /// </summary>
        private static JToken getModuleContent(JToken module)
        {
            JToken fieldsContent = module["fields_content"];
            if (fieldsContent == null || !fieldsContent.HasValues || !(fieldsContent is JObject))
            {
                return null;
            }
            if (!string.IsNullOrEmpty(selectedLanguage) && fieldsContent[selectedLanguage] != null)
            {
                return fieldsContent[selectedLanguage];
            }
            string availableLanguage = getAvailableLanguage(fieldsContent);
            return availableLanguage != "" ? fieldsContent[availableLanguage] : null;
        }

        /// <summary>
        /// The main-menu name of the module with this id, or "".
        /// </summary>
        public static string ModuleName(string moduleId)
        {
            try
            {
                foreach (JToken menuEntry in jsonObject["main_menu"])
                {
                    if (menuEntry["id"] != null && menuEntry["id"].ToString().Equals(moduleId))
                    {
                        return menuEntry["name"] != null ? menuEntry["name"].ToString() : "";
                    }
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return "";
        }

        /// <summary>
        /// True when the app has more than one contact module, so a saved contact needs the module
        /// name beside the app name.
        /// </summary>
        public static bool ContactModule()
        {
            try
            {
                return jsonObject["client_modules"].Count(module => module["type"] != null && module["type"].ToString().Equals("contact")) > 1;
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return false;
        }

        /// <summary>
        /// The side-menu entry of the home-page module, or null when the menu has none.
        /// </summary>
        public static TopMenuListInfo getHomePageModuleMenuEntry()
        {
            try
            {
                if (jsonObject != null && jsonObject["main_menu"] != null)
                {
                    foreach (JToken menuEntry in jsonObject["main_menu"])
                    {
                        if (menuEntry["type"] != null && menuEntry["type"].ToString().Equals("home-page"))
                        {
                            var homePage = new TopMenuListInfo();
                            homePage.Name = menuEntry["name"].ToString();
                            homePage.Type = menuEntry["type"].ToString();
                            homePage.Id = menuEntry["id"].ToString();
                            return homePage;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return null;
        }

        public static GooglePlayServicesEnum getGooglePlayServicesStatus()
        {
            try
            {
                int resultCode = GooglePlayServicesUtil.IsGooglePlayServicesAvailable(ApplicationContextProvider.getContext());
                if (resultCode == ConnectionResult.Success)
                {
                    return GooglePlayServicesEnum.good;
                }
                if (resultCode == ConnectionResult.ServiceVersionUpdateRequired)
                {
                    return GooglePlayServicesEnum.old;
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return GooglePlayServicesEnum.notinstalled;
        }

        public static T XmlDeserializeFromString<T>(string objectData)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (TextReader reader = new StringReader(objectData))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Builds the "in" list of a query with count parameters, e.g. 3 gives "(?,?,?)".
        /// </summary>
        public static string getQuerySelectionArgs(int count)
        {
            return "(" + string.Join(",", Enumerable.Repeat("?", count)) + ")";
        }

        #endregion

        #region Notifications

        // A notification names an entry by its id; these find the module that holds it and fill
        // in what its detail screen takes: the entry's index in its list, that list as JSON, the
        // page title and, for products, the category name. They return the module id, or "".

        public static string getCatalogModuleIdFromProductId(string productId, ref int productIndex, ref string pageTitle, ref string productsArrayString, ref string categoryName)
        {
            return getModuleIdFromProductId("simple-catalog", productId, ref productIndex, ref pageTitle, ref productsArrayString, ref categoryName);
        }

        public static string getOrderCatalogModuleIdFromProductId(string productId, ref int productIndex, ref string pageTitle, ref string productsArrayString, ref string categoryName)
        {
            return getModuleIdFromProductId("order-catalog", productId, ref productIndex, ref pageTitle, ref productsArrayString, ref categoryName);
        }

        public static string getEventsModuleIdFromEventId(string eventId, ref int eventIndex, ref string pageTitle, ref string eventsArrayString)
        {
            return getModuleIdFromEntryId("events", "events", eventId, ref eventIndex, ref pageTitle, ref eventsArrayString);
        }

        public static string getNewsModuleIdFromNewsId(string newsId, ref int newsIndex, ref string newsTitle, ref string newsArrayString)
        {
            return getModuleIdFromEntryId("news", "news", newsId, ref newsIndex, ref newsTitle, ref newsArrayString);
        }

        private static string getModuleIdFromEntryId(string moduleType, string listName, string entryId, ref int entryIndex, ref string pageTitle, ref string arrayString)
        {
            try
            {
                foreach (JToken module in jsonObject["client_modules"])
                {
                    JToken content = module["type"] != null && module["type"].ToString().Equals(moduleType) ? getModuleContent(module) : null;
                    if (content == null || content[listName] == null)
                    {
                        continue;
                    }
                    int index = findEntryIndex(content[listName], entryId);
                    if (index >= 0)
                    {
                        entryIndex = index;
                        arrayString = content[listName].ToString();
                        pageTitle = content["title"] != null ? content["title"].ToString() : "";
                        return module["id"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return "";
        }

        private static string getModuleIdFromProductId(string moduleType, string productId, ref int productIndex, ref string pageTitle, ref string productsArrayString, ref string categoryName)
        {
            try
            {
                foreach (JToken module in jsonObject["client_modules"])
                {
                    JToken content = module["type"] != null && module["type"].ToString().Equals(moduleType) ? getModuleContent(module) : null;
                    if (content == null || !(content["products"] is JObject))
                    {
                        continue;
                    }
                    // Products are grouped by the id of their category.
                    foreach (JProperty categoryProducts in content["products"].Children<JProperty>())
                    {
                        int index = findEntryIndex(categoryProducts.Value, productId);
                        if (index >= 0)
                        {
                            productIndex = index;
                            productsArrayString = categoryProducts.Value.ToString();
                            pageTitle = content["title"] != null ? content["title"].ToString() : "";
                            JToken category = content["categories"] is JObject ? content["categories"][categoryProducts.Name] : null;
                            categoryName = category != null && category["name"] != null ? category["name"].ToString() : "";
                            return module["id"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return "";
        }

        private static int findEntryIndex(JToken entries, string entryId)
        {
            int index = 0;
            foreach (JToken entry in entries)
            {
                if (entry != null && entry.Type == JTokenType.Object && entry["id"] != null && entry["id"].ToString().Equals(entryId))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        #endregion

        #region Requests and reports

        // The posts of a request-report module come from its "all" address as {"requests":[...]},
        // newest first, for the user, type ("request" or "report"), language and page asked; each
        // post carries its answers under "answers". An answer is {id, description, status, sender
        // ("app" or "web"), date, pictures: [{id, name, path}]}.

        public static void getRequestsFromWebService(string requestUrl, int limit, int offset)
        {
            JObject posts = getRequestReportPosts(requestUrl, limit, offset, RequestReportType.request, Consts.REQUESTS_FILE_NAME);
            if (posts != null)
            {
                firstSetOfRequests = posts;
            }
        }

        public static void getReportsFromWebService(string requestUrl, int limit, int offset)
        {
            JObject posts = getRequestReportPosts(requestUrl, limit, offset, RequestReportType.report, Consts.REPORTS_FILE_NAME);
            if (posts != null)
            {
                firstSetOfReports = posts;
            }
        }

        /// <summary>
        /// Adds the next page of requests or reports to loadedMoreRequests or loadedMoreReports,
        /// with their answers and answer pictures.
        /// </summary>
        public static void getMoreRequestsFromWebService(string requestUrl, int limit, int offset, RequestReportType type)
        {
            JObject posts = getRequestReportPosts(requestUrl, limit, offset, type, null);
            if (posts == null || posts["requests"] == null)
            {
                return;
            }
            try
            {
                foreach (JToken post in posts["requests"])
                {
                    RequestInfo requestInfo = new RequestInfo();
                    requestInfo.Id = int.Parse(post["id"].ToString());
                    requestInfo.Date = post["date"]["date"].ToString();
                    requestInfo.Type = post["type"].ToString();
                    requestInfo.Status = post["status"].ToString();
                    requestInfo.Title = post["title"].ToString();
                    requestInfo.ContentModuleID = post["module"] != null ? post["module"].ToString() : "";
                    requestInfo.ContentId = post["contentId"] != null ? post["contentId"].ToString() : "";
                    requestInfo.ContentTitle = post["contentTitle"] != null ? post["contentTitle"].ToString() : "";
                    requestInfo.ModuleTitle = post["moduleTitle"] != null ? post["moduleTitle"].ToString() : "";
                    requestInfo.CategoryID = post["categoryId"] != null ? post["categoryId"].ToString() : "";
                    requestInfo.ListAnswer = getAnswersFromJson(post["answers"], type);
                    (type == RequestReportType.request ? loadedMoreRequests : loadedMoreReports).Add(requestInfo);
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Posts the page query to the module's address and returns the reply. A first page
        /// (fileName given) is saved in that file, which is read instead when offline or failing.
        /// </summary>
        private static JObject getRequestReportPosts(string requestUrl, int limit, int offset, RequestReportType type, string fileName)
        {
            try
            {
                if (testForInternet())
                {
                    JObject query = new JObject();
                    query["userId"] = userId;
                    query["type"] = type.ToString();
                    query["lang"] = selectedLanguage;
                    query["limit"] = limit;
                    query["offset"] = offset;
                    query["answersLimit"] = type == RequestReportType.request ? Consts.REQUEST_ANSWERS_LIMIT : Consts.REPORT_ANSWERS_LIMIT;
                    string receivedJson = postJsonToWebService(requestUrl, query.ToString());
                    if (!string.IsNullOrEmpty(receivedJson))
                    {
                        JObject posts = JObject.Parse(receivedJson);
                        if (fileName != null)
                        {
                            File.WriteAllText(PersonalFolder + "/" + fileName, receivedJson);
                        }
                        return posts;
                    }
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            try
            {
                if (fileName != null && File.Exists(PersonalFolder + "/" + fileName))
                {
                    return JObject.Parse(File.ReadAllText(PersonalFolder + "/" + fileName));
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return null;
        }

        /// <summary>
        /// The answers of a request or report of the first page, oldest last as received.
        /// </summary>
        public static List<AnswerRequest> getReportRequestAnswersById(int id, RequestReportType type)
        {
            try
            {
                JObject posts = type == RequestReportType.request ? firstSetOfRequests : firstSetOfReports;
                if (posts != null && posts["requests"] != null)
                {
                    foreach (JToken post in posts["requests"])
                    {
                        if (post["id"] != null && post["id"].ToString().Equals(id.ToString()))
                        {
                            return getAnswersFromJson(post["answers"], type);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return new List<AnswerRequest>();
        }

        /// <summary>
        /// Fetches a page of older answers of one request or report from apiMethod, which replies
        /// {"answers":[...]}.
        /// </summary>
        public static List<AnswerRequest> getRequestReportAnswersList(string apiMethod, string requestReportId, int limit, int offset, RequestReportType type)
        {
            try
            {
                JObject query = new JObject();
                query["userId"] = userId;
                query["request_report_id"] = requestReportId;
                query["limit"] = limit;
                query["offset"] = offset;
                string receivedJson = postJsonToWebService(apiMethod, query.ToString());
                if (!string.IsNullOrEmpty(receivedJson))
                {
                    return getAnswersFromJson(JObject.Parse(receivedJson)["answers"], type);
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return new List<AnswerRequest>();
        }

        /// <summary>
        /// Reads answers, downloading each missing picture as "answerId-name" into the requests or
        /// reports folder, where the chat and the full-screen gallery look for it.
        /// </summary>
        private static List<AnswerRequest> getAnswersFromJson(JToken answers, RequestReportType type)
        {
            List<AnswerRequest> answerList = new List<AnswerRequest>();
            if (answers == null)
            {
                return answerList;
            }
            string folder = type == RequestReportType.request ? Consts.REQUESTS_MODULE_IMG_PATH : Consts.REPORTS_MODULE_IMG_PATH;
            foreach (JToken answer in answers)
            {
                AnswerRequest answerRequest = new AnswerRequest();
                answerRequest.Id = int.Parse(answer["id"].ToString());
                answerRequest.Description = answer["description"] != null ? answer["description"].ToString() : "";
                answerRequest.Status = answer["status"] != null ? answer["status"].ToString() : "";
                answerRequest.Sender = answer["sender"] != null ? answer["sender"].ToString() : "";
                // The date comes as "yyyy-MM-dd HH:mm:ss", alone or as {"date": ...}.
                JToken answerDate = answer["date"] is JObject ? answer["date"]["date"] : answer["date"];
                DateTime date;
                DateTime.TryParseExact(answerDate != null ? answerDate.ToString() : "", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
                answerRequest.Date = date;
                if (answer["pictures"] != null)
                {
                    foreach (JToken image in answer["pictures"])
                    {
                        ContentPicture picture = new ContentPicture();
                        picture.Id = image["id"] != null ? image["id"].ToString() : "";
                        picture.ServerName = image["name"].ToString();
                        answerRequest.Pictures.Add(picture);
                        try
                        {
                            Directory.CreateDirectory(folder);
                            string imageFile = getImageFilePath(folder, answerRequest.Id + "-" + picture.ServerName);
                            if (imageFile != null && !File.Exists(imageFile))
                            {
                                string partPath = imageFile + ".part";
                                using (Stream stream = new Java.Net.URL(Consts.SITE_ADDRESS + image["path"] + System.Uri.EscapeUriString(picture.ServerName)).OpenStream())
                                using (FileStream file = File.Create(partPath))
                                {
                                    stream.CopyTo(file);
                                }
                                File.Move(partPath, imageFile);
                            }
                        }
                        catch (Exception ex)
                        {
                            writeToDeviceLog(ex);
                        }
                    }
                }
                answerList.Add(answerRequest);
            }
            return answerList;
        }

        /// <summary>
        /// Drops a hidden request or report from the saved first page and from the loaded pages.
        /// </summary>
        public static void deleteRequestReport(string id, bool isReport)
        {
            try
            {
                JObject posts = isReport ? firstSetOfReports : firstSetOfRequests;
                if (posts != null && posts["requests"] != null)
                {
                    foreach (JToken post in posts["requests"].ToList())
                    {
                        if (post["id"] != null && post["id"].ToString().Equals(id))
                        {
                            post.Remove();
                        }
                    }
                    File.WriteAllText(PersonalFolder + "/" + (isReport ? Consts.REPORTS_FILE_NAME : Consts.REQUESTS_FILE_NAME), posts.ToString());
                }
                (isReport ? loadedMoreReports : loadedMoreRequests).RemoveAll(requestInfo => requestInfo.Id.ToString().Equals(id));
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// The description of the report category with this id, or "".
        /// </summary>
        public static string GetCategoryNameForReport(string categoryId)
        {
            try
            {
                if (requestReportCategories != null && requestReportCategories["categories"] != null)
                {
                    foreach (JToken category in requestReportCategories["categories"])
                    {
                        if (category["id"] != null && category["id"].ToString().Equals(categoryId))
                        {
                            return category["description"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return "";
        }

        /// <summary>
        /// Posts a JSON body and returns the reply as UTF-8 text, or "" for a status other than OK.
        /// </summary>
        private static string postJsonToWebService(string requestUrl, string json)
        {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(requestUrl);
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Method = "POST";
            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                streamWriter.Write(json);
                streamWriter.Flush();
                streamWriter.Close();
            }
            var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            if (httpResponse.StatusCode != HttpStatusCode.OK)
            {
                return "";
            }
            using (var streamReader = new StreamReader(httpResponse.GetResponseStream(), Encoding.UTF8))
            {
                return streamReader.ReadToEnd();
            }
        }

        #endregion

        #region Content loader

        /// <summary>
        /// Reads the content loader's clients, saved with protobuf; null when none were saved.
        /// </summary>
        public static List<ClientModules> LoadClientModules4Loader()
        {
            try
            {
                if (File.Exists(Consts.CONTEN_LOADER_ClIENT_MODULES_PATH))
                {
                    using (FileStream file = File.OpenRead(Consts.CONTEN_LOADER_ClIENT_MODULES_PATH))
                    {
                        return Serializer.Deserialize<List<ClientModules>>(file);
                    }
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return null;
        }

        public static void SaveClientModules4Loader(Context context)
        {
            try
            {
                using (FileStream file = File.Create(Consts.CONTEN_LOADER_ClIENT_MODULES_PATH))
                {
                    Serializer.Serialize(file, clients ?? new List<ClientModules>());
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Asks the server whether the PIN is the sales agent's; a PIN it accepts is kept in PIN
        /// for the uploads.
        /// </summary>
        public static bool checkPin(Context context, string pin)
        {
            try
            {
                JObject query = new JObject();
                query["userId"] = userId;
                query["pin"] = pin;
                string receivedJson = postJsonToWebService(Consts.API_CONTEN_LOADER_AUTH, query.ToString());
                JObject reply = string.IsNullOrEmpty(receivedJson) ? null : JObject.Parse(receivedJson);
                if (reply != null && reply["success"] != null && reply["success"].ToString().ToLower().Equals("true"))
                {
                    PIN = pin;
                    return true;
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
            return false;
        }

        #endregion

        #region Update helpers

        private static int countStringOccurrences(string text, string pattern)
        {
            int count = 0;
            int index = text.IndexOf(pattern, StringComparison.Ordinal);
            while (index >= 0)
            {
                count++;
                index = text.IndexOf(pattern, index + pattern.Length, StringComparison.Ordinal);
            }
            return count;
        }

        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            Directory.CreateDirectory(destDirName);
            foreach (FileInfo file in dir.GetFiles())
            {
                file.CopyTo(System.IO.Path.Combine(destDirName, file.Name), false);
            }
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dir.GetDirectories())
                {
                    DirectoryCopy(subdir.FullName, System.IO.Path.Combine(destDirName, subdir.Name), copySubDirs);
                }
            }
        }

        /// <summary>
        /// True when the staged module data (jsonData.txt_bk) already holds a module with this id.
        /// </summary>
        private static bool moduleExists(string moduleId)
        {
            JObject jsonObjectTemp = JObject.Parse(File.ReadAllText(PersonalFolder + "/jsonData.txt_bk"));
            return jsonObjectTemp["client_modules"] != null && jsonObjectTemp["client_modules"].Any(module => module["id"] != null && module["id"].ToString().Equals(moduleId));
        }

        /// <summary>
        /// Throws a failed update away: the staged copies go, so the live data stays as it was and
        /// finalizeContentUpdate has nothing to install.
        /// </summary>
        public static void restoreBackup()
        {
            try
            {
                if (File.Exists(PersonalFolder + "/jsonData.txt_bk"))
                {
                    File.Delete(PersonalFolder + "/jsonData.txt_bk");
                }
                if (File.Exists(PersonalFolder + "/clientJsonSettings.txt_bk"))
                {
                    File.Delete(PersonalFolder + "/clientJsonSettings.txt_bk");
                }
                if (Directory.Exists(Consts.UPDATE_IMAGES_DIRECTORY_PATH))
                {
                    Directory.Delete(Consts.UPDATE_IMAGES_DIRECTORY_PATH, true);
                }
            }
            catch (Exception ex)
            {
                writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Deletes the pictures of one catalog product from its module's folder and drops the
        /// product from jsonData.txt.
        /// </summary>
        private static void removeItemPicturesAndJson(string moduleId, string itemId)
        {
            JObject jo = JObject.Parse(File.ReadAllText(PersonalFolder + "/jsonData.txt"));
            JToken module = jo["client_modules"].FirstOrDefault(m => m["id"] != null && m["id"].ToString().Equals(moduleId));
            if (module == null || module["type"] == null || module["fields_content"] == null)
            {
                return;
            }
            string folder = module["type"].ToString().ToLower().Equals("order-catalog") ? Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH : Consts.CATALOG_SIMPLE_MODULE_IMG_PATH;
            foreach (ImageInfo image in getItemPictures(moduleId, itemId))
            {
                deleteImageInFolder(folder, image.ImageName);
            }
            foreach (JToken languageContent in module["fields_content"].Children())
            {
                JToken products = languageContent.First["products"];
                if (products is JObject)
                {
                    foreach (JProperty categoryProducts in products.Children<JProperty>())
                    {
                        foreach (JToken product in categoryProducts.Value.ToList())
                        {
                            if (product["id"] != null && product["id"].ToString().Equals(itemId))
                            {
                                product.Remove();
                            }
                        }
                    }
                }
            }
            File.WriteAllText(PersonalFolder + "/jsonData.txt", jo.ToString());
        }

        #endregion
    }
}

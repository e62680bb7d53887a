/*
 * Holds the app-wide settings. These are the client id and per-module limits, local folder paths
 * for module images, and the staging copies of those folders used during an update. They also
 * include the server endpoint addresses, font file names and the names of cached data files.
 * Almost every value is a static field built from other static fields. C# runs static field
 * initializers in textual order on first access to Consts, so a field must be declared below any
 * field it reads. Any exception from Utils during that run surfaces as a
 * TypeInitializationException.
 */
using Android.OS;

namespace TalraFen
{
    public class Consts
    {
        //SETUP
        public static string CLIENT_ID = "69"; //aggiungere il client id qui
        /// <summary>
        /// These four are const, so their values are copied into calling code at build time; the
        /// fields below are read at run time instead.
        /// </summary>
        public const int REQUESTS_API_LIMIT = 6;
        public const int REPORTS_API_LIMIT = 5;
        public const int REQUEST_ANSWERS_LIMIT = 5;
        public const int REPORT_ANSWERS_LIMIT = 5;
        
        //IMAGES PATH
        public static string IMAGES_DIRECTORY_PATH = Utils.PersonalFolder + "/Images";
        /// <summary>
        /// Each module folder is Utils.PersonalFolder plus a fixed subpath joined with "/". It is
        /// evaluated once, when Consts is first touched.
        /// </summary>
        public static string HOME_PAGE_MODULE_IMG_PATH = Utils.PersonalFolder + "/Images/HomePage";
        public static string PAGE_MODULE_IMG_PATH = Utils.PersonalFolder + "/Images/Page";
        public static string CATALOG_SIMPLE_MODULE_IMG_PATH = Utils.PersonalFolder + "/Images/CatalogSimple";
        public static string ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH = Utils.PersonalFolder + "/Images/OrderCatalog";
        public static string NEWS_MODULE_IMG_PATH = Utils.PersonalFolder + "/Images/News";
        public static string EVENTS_MODULE_IMG_PATH = Utils.PersonalFolder + "/Images/Events";
        public static string PHOTO_MODULE_IMG_PATH = Utils.PersonalFolder + "/Images/PhotoGallery";
        /// <summary>
        /// Computed by calling Utils when the class is initialized, not on each read.
        /// </summary>
        public static string APP_NAME = Utils.getApplicationName();
        public static string REQUEST_AND_REPORTING_MODULE_IMG_PATH = Utils.PersonalFolder + "/Images/RequestAndReporting";
        public static string REQUESTS_MODULE_IMG_PATH = Utils.PersonalFolder + "/Images/RequestsImages";
        public static string REPORTS_MODULE_IMG_PATH = Utils.PersonalFolder + "/Images/ReportsImages";

        //UPDATE IMAGES PATH
        /// <summary>
        /// Staging copy of the images folder for a content update; its subfolders mirror the ones
        /// above, because the whole folder is moved in place of IMAGES_DIRECTORY_PATH.
        /// </summary>
        public static string UPDATE_IMAGES_DIRECTORY_PATH = Utils.PersonalFolder + "/UpdateImages";
        /// <summary>
        /// Only these seven module folders have staging counterparts. The request-and-reporting,
        /// requests, reports and content-loader image folders have none here.
        /// </summary>
        public static string HOME_PAGE_MODULE_UPDATE_IMG_PATH = Utils.PersonalFolder + "/UpdateImages/HomePage";
        public static string PAGE_MODULE_UPDATE_IMG_PATH = Utils.PersonalFolder + "/UpdateImages/Page";
        public static string CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH = Utils.PersonalFolder + "/UpdateImages/CatalogSimple";
        public static string ORDER_CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH = Utils.PersonalFolder + "/UpdateImages/OrderCatalog";
        public static string NEWS_MODULE_UPDATE_IMG_PATH = Utils.PersonalFolder + "/UpdateImages/News";
        public static string EVENTS_MODULE_UPDATE_IMG_PATH = Utils.PersonalFolder + "/UpdateImages/Events";
        public static string PHOTO_MODULE_UPDATE_IMG_PATH = Utils.PersonalFolder + "/UpdateImages/PhotoGallery";

        //URLS
        public static string SITE_ADDRESS = "http://api.server.example/";
        /// <summary>
        /// SITE_ADDRESS already ends in "/", so paths are appended without a leading slash. With
        /// CLIENT_ID "69" this becomes SITE_ADDRESS + "api/client/69/modules". Changing CLIENT_ID
        /// after initialization does not rebuild strings already concatenated.
        /// </summary>
        public static string API_CLIENT_MODULES_ADDRESS = SITE_ADDRESS + "api/client/" + CLIENT_ID + "/modules";
        public static string API_CLIENT_ADDRESS = SITE_ADDRESS + "api/client/" + CLIENT_ID;
        public static string API_APPLICATION_UPDATED_ADDRESS = SITE_ADDRESS + "api/application-updated/" + CLIENT_ID;
        public static string API_CLIENT_LABELS = SITE_ADDRESS + "api/custom-labels/" + CLIENT_ID;
        public static string API_CONTEN_LOADER_AUTH = SITE_ADDRESS + "api/content-loader/auth-agent";
        public static string API_SEND_ORDER_ADDRESS = SITE_ADDRESS + "api/order-catalog/order";
        public static string API_CONTEN_LOADER_MODULES = SITE_ADDRESS + "api/content-loader/available-modules";
        /// <summary>
        /// Unlike the client addresses above, the content-loader, order and save addresses carry no
        /// CLIENT_ID. This one ends with "/", so any further segment is added where it is used.
        /// </summary>
        public static string API_CONTEN_LOADER_MODULES_UPLOAD = SITE_ADDRESS + "api/content-loader/content/save/";

        /// <summary>
        /// The module list file sits directly in the personal folder, while content-loader images
        /// go under IMAGES_DIRECTORY_PATH in their own subfolder.
        /// </summary>
        public static string CONTEN_LOADER_ClIENT_MODULES_PATH = Utils.PersonalFolder + "/ClientModules.txt";
        public static string CONTEN_LOADER_IMAGES_PATH = Utils.PersonalFolder + "/Images/ContentLoader";

        /// <summary>
        /// These are a bare folder name and bare file names, not full paths, so they must be
        /// combined with a base directory where used.
        /// </summary>
        public static string SETUP_PRIVACY_PDF_DIRECTORY_NAME = "downloads";
        public static string SETUP_PRIVACY_PDF_FILE_NAME = "appPrivacy.pdf";
        public static string SETUP_INFO_PDF_FILE_NAME = "info_user_page.pdf";

        public static string EVENT_CONFIRMATION = SITE_ADDRESS + "api/event-confirm/";

        /// <summary>
        /// Reading a user is scoped by CLIENT_ID in the path, while posting a user uses the
        /// unscoped address.
        /// </summary>
        public static string API_GET_USER_URL = SITE_ADDRESS + "api/user/" + CLIENT_ID;
        public static string API_POST_USER_URL = SITE_ADDRESS + "api/user";

        /// <summary>
        /// The request-report addresses all end in "/" and contain no client id.
        /// </summary>
        public static string API_REQUEST = SITE_ADDRESS + "api/request-report/new/";
        public static string REQUEST_AND_REPORT_GET_POSTS = SITE_ADDRESS + "api/request-report/all/";
        public static string REQUEST_AND_REPORT_GET_ANSWERS = SITE_ADDRESS + "api/request-report/request-get-answers/";
        public static string REQUEST_REPORT_GET_CATEGORIES_URL = SITE_ADDRESS + "api/request-report/request-categories/";

        public static string API_SEND_ANSWER = SITE_ADDRESS + "api/request-report/answer/";
        public static string API_DELETE_ANSWER = SITE_ADDRESS + "api/request-report/delete/";
        public static string API_UPDATE_ANSWER = SITE_ADDRESS + "api/request-report/update-status/";
        public static string API_HIDE_REQUEST_REPORT = SITE_ADDRESS + "api/request-report/hide-request/";
        
        public static string API_POST_NOTIFICATION_URL = SITE_ADDRESS + "api/notification/edit/";

        /// <summary>
        /// Both the updates check and location upload append CLIENT_ID with no trailing slash.
        /// </summary>
        public static string API_UPDATES = SITE_ADDRESS + "api/get-updates/" + CLIENT_ID;

        public static string API_SEND_LOCATION = SITE_ADDRESS + "api/location/" + CLIENT_ID;

        //FONTS
        public static string fontTitle = "Verdana.ttf";
        /// <summary>
        /// Fonts are file names; the button font name contains a space, which must match the asset
        /// file exactly.
        /// </summary>
        public static string appMainFont = "Verdana.ttf";
        /// <summary>
        /// Used both as a typeface file and as the @font-face of the justified web texts, so the
        /// family name must match the file.
        /// </summary>
        public static string appCustomJustifiedTextFont = "Verdana.ttf";
        public static string appCustomJustifiedTextFontFamily = "Verdana";
        public static string homePageModuelButtonsFont = "BebasNeue Regular.ttf";

        //FILENAMES     
        public static string REQUEST_AND_REPORT_CATEOGRIES_FILE_NAME = "RequestAndReportCategories.txt";
        /// <summary>
        /// Plain file names with no directory, for the cached categories, requests, reports and
        /// their answers.
        /// </summary>
        public static string REQUESTS_FILE_NAME = "Requests.txt";
        public static string REPORTS_FILE_NAME = "Reports.txt";
        public static string REQUESTS_ANSWERS_FILE_NAME = "RequestsAnswers.txt";
        public static string REPORTS_ANSWERS_FILE_NAME = "ReportsAnswers.txt";

    }
}

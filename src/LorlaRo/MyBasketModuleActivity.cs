/*
 * Shows the basket of an order catalog, sends it as an order, and then tracks that order through
 * numbered steps saved as files in the app's personal folder. OnCreate and OnNewIntent read the
 * intent extras, load the localized labels and build the bottom bar. They then either draw the
 * editable basket with the step 1 form, or, when a file Orders/<orderId>-<step>.txt matches the
 * order id, draw that step through setBottomContent. Sending goes through OnBtnOkClick and
 * sendOrderThroughAPI, which saves the step 2 file. After a notification, OnResume records the
 * notified time and renames the order file to the notified step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Telephony;
using Android.Webkit;
using Android.Util;

using System.Net;
using Java.Net;

using System.Threading;

using System.IO;
using System.Globalization;
using Newtonsoft.Json.Linq;

using LorlaRo;
using Android.Print;
using Android.Graphics;
using Android.Provider;
using Android.Text;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.V4.App;

namespace LorlaRo
{
    /// <summary>
    /// Activity for the basket and order-status screen. It implements Animation.IAnimationListener
    /// only for the animation callbacks at the end of the class.
    /// </summary>
    [Activity(Label = "MyBasketModuleActivity", MainLauncher = false,  HardwareAccelerated = true, Theme = "@style/noAnimTheme")]
    public class MyBasketModuleActivity : BaseActivity, Animation.IAnimationListener
    {
        /// <summary>
        /// Root layout of the screen. It gets the flip-in animation on create and on each new
        /// intent, it is the parent used when dialog layouts are inflated, and OnDestroy walks it
        /// to release drawables.
        /// </summary>
        LinearLayout MyBasketModulebg;
        /// <summary>
        /// Side menu popup. A new one is built each time the top-bar menu button is released. It is
        /// closed by a menu pick, by the end of the slide-out animation or by the timeout thread.
        /// </summary>
        PopupWindow popupWindow;
        /// <summary>
        /// Side menu content. It is inflated once in OnCreate and reused by every popupWindow,
        /// which is why it is detached from any old parent before each show.
        /// </summary>
        View popupView;
        ListView MenuListView;
        LinearLayout BottomBar;
        TextView txtTitle;
        List<String> MenuItems;
        TextView quantityLabel;
        TextView pizzaOrdinataLabel;
        TextView priceLabel;
        TextView totalLabel;
        TextView totalQuantityLabel;
        TextView totalPriceLabel;
        LayoutInflater inflater;
        LinearLayout basketLayoutInsideProductsScroll;
        /// <summary>
        /// Entries of the side menu: the main_menu entries beyond the first five, followed by
        /// invite, settings and, for sales agents, content. OnMenuListViewClick relies on this
        /// order to map a list position p back to main_menu[p + 5].
        /// </summary>
        List<TopMenuListInfo> itemsTop;
        TextView basketModuleTitleTxt;
        /// <summary>
        /// Set to true when a basket line's quantity is changed or a line is deleted. OnBackPressed
        /// returns it to the caller in the result intent.
        /// </summary>
        bool contentHasChanged;
        /// <summary>
        /// Container for the step panel. setBottomContent clears it before adding the panel for a
        /// step, so only one panel is shown at a time.
        /// </summary>
        LinearLayout basketBottomContentLayout;
        ImageView basketModuleImgBottomChangelanguage;

        /// <summary>
        /// Order catalog id from the intent, 1 when the extra is absent. It selects the screen
        /// title and is sent as catalog with a new order.
        /// </summary>
        int catalogId;
        /// <summary>
        /// Raw intent extras that can arrive with a notification. Each is replaced by an empty
        /// string when missing, so later code compares against empty rather than null.
        /// </summary>
        string orderIdString;
        string messageString;
        string dateString;
        /// <summary>
        /// Parsed from orderIdString. int.TryParse leaves 0 for a missing or non-numeric value, and
        /// 0 means no sent order, so the editable basket and step 1 are shown.
        /// </summary>
        int orderId;
        /// <summary>
        /// Status code carried by the notification, such as oco_confirmed or oco_ready. OnResume
        /// uses it to decide which time line to record and which step the order file moves to.
        /// </summary>
        string statusString;

        /// <summary>
        /// Localized label texts, filled in OnCreate and OnNewIntent from this module's parametric
        /// labels for the selected language. A label that is absent, or has no text for that
        /// language, keeps its previous value, which starts as an empty string.
        /// </summary>
        private string oco_ready = string.Empty;
        private string oco_confirmed = string.Empty;
        private string oco_ready_pickup = string.Empty;
        private string oco_pending = string.Empty;
        private string oco_confirm_pickup = string.Empty;

        private string oco_quantity = string.Empty;
        private string oco_price = string.Empty;
        private string oco_total = string.Empty;
        private string oco_deliver_to = string.Empty;

        private string oco_cancelled = string.Empty;
        private string oco_end_time = string.Empty;
        private string oco_item = string.Empty;
        private string oco_send = string.Empty;
        private string oco_delivery_hour = string.Empty;
        private string oco_status = string.Empty;
        private string oco_user_time_request = string.Empty;
        private string oco_cancel = string.Empty;
        private string oco_pick_from_shop = string.Empty;
        private string oco_confirmed_hour = string.Empty;
        private string oco_pick_up_time = string.Empty;
        
        /// <summary>
        /// Image inside the side menu; tapping it slides the menu out and closes it.
        /// </summary>
        ImageView sliderImgMenu;
        /// <summary>
        /// Content view of the last popupWindow shown. OnMenuSliderImgClick and OnAnimationStart
        /// animate it.
        /// </summary>
        View view;

        /// <summary>
        /// Date and time parts that UpdateDisplay combines into basketStep1DataOraTxt. Only the two
        /// picker callbacks set them.
        /// </summary>
        private DateTime date;
        private int hour;
        private int minute;
        /// <summary>
        /// Start and end date-time fields of the step 1 form. Whenever this class writes them, they
        /// hold text in yyyy-MM-dd HH:mm:ss form, the exact form OnBtnOkClick parses.
        /// </summary>
        EditText basketStep1DataOraTxt;
        EditText basketStep1EndDataOraTxt;
        /// <summary>
        /// Fields of the PIN dialog. ShowPinPopUp assigns them each time it runs, and
        /// OnSaveInstanceState saves their text while that dialog is open.
        /// </summary>
        EditText pin;
        EditText nameClient;
        /// <summary>
        /// True from the moment the PIN dialog is shown until it is dismissed. OnSaveInstanceState
        /// uses it to record whether the dialog must be rebuilt after the activity is recreated.
        /// </summary>
        bool showPopUpContent;
        RelativeLayout relativeLay2;
        LinearLayout basketBottomContentLayoutScroll;
        /// <summary>
        /// Delivery address field of the step 1 form. getUserAddressAndPhone prefills it, and
        /// OnBtnOkClick sends its text as the order's delivery address.
        /// </summary>
        EditText basketStep1AddressTxt;
        
        /// <summary>
        /// Controls of the contact dialog opened by the step 1 send button. They are assigned when
        /// that dialog is built and read by OnBtnOkClick.
        /// </summary>
        LinearLayout popupContentLayout;
        EditText txtEmail;
        EditText txtMobile;
        EditText txtName;
        EditText txtAddress;
        Button btnPopupOk;
        Button btnPopupCancel;

        /// <summary>
        /// Header image that ChangeLanguage swaps between the Italian and English artwork.
        /// </summary>
        ImageView imgBasketModuleMybasket;  
        /// <summary>
        /// True when the current intent came from a notification. OnResume shows the status dialog
        /// once and then resets this flag.
        /// </summary>
        bool fromNotification;

        /// <summary>
        /// Builds the whole screen from the launching intent: reads the extras, loads labels,
        /// builds the bottom bar and side menu, restores an open PIN dialog, and picks which order
        /// step to draw. Any exception is logged and leaves the screen only partly built.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            try
            {
                // StateAlwaysHidden keeps the soft keyboard closed when the screen opens.
                // AdjustPan shifts the window rather than resizing it when a field takes focus.
                Window.SetSoftInputMode(SoftInput.StateAlwaysHidden | SoftInput.AdjustPan);
                SetContentView(Resource.Layout.mybasket_module_layout);
                // Runs before any of the Utils data below is read.
                Utils.loadApplicationData();

                this.basketBottomContentLayout = FindViewById<LinearLayout>(Resource.Id.basketBottomContentLayout);
                contentHasChanged = false;
                inflater = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);
                // The module id marks which bottom-bar cell is selected and chooses the label set.
                // Both ids default to 1 when their extra is missing.
                int moduleIdSet = base.Intent.GetIntExtra("moduleId", 1);
                catalogId = base.Intent.GetIntExtra("catalogId", 1);
                orderIdString = base.Intent.GetStringExtra("orderId");
                messageString = base.Intent.GetStringExtra("message");
                dateString = base.Intent.GetStringExtra("date");
                statusString = base.Intent.GetStringExtra("status");

                if (orderIdString == null)
                {
                    orderIdString = string.Empty;
                }
                if (messageString == null)
                {
                    messageString = string.Empty;
                }
                if (dateString == null)
                {
                    dateString = string.Empty;
                }
                if (statusString == null)
                {
                    statusString = string.Empty;
                }
                // Examples: "57" gives 57, while "" or "abc" gives 0, which the step choice at the
                // end treats as a new basket.
                int.TryParse(orderIdString, out orderId);

                // The extra is cleared on the intent right after it is read, so a later read of
                // this same intent no longer counts as coming from a notification.
                fromNotification = base.Intent.GetBooleanExtra("fromNotification", false);
                base.Intent.PutExtra("fromNotification", false);

                MyBasketModulebg = FindViewById<LinearLayout>(Resource.Id.MyBasketModulebg);
                // Plays the flip-in animation on the root layout each time the screen is built.
                Animation anim = AnimationUtils.LoadAnimation(this, Resource.Drawable.flip_right_in);
                MyBasketModulebg.Animation = anim;
                MyBasketModulebg.StartAnimation(anim);

                // Header title and menu button come from the top bar of the inflated layout.
                txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
                ImageView imgMenuBtn = FindViewById<ImageView>(Resource.Id.imgMenuBtn);

                // The title uses the title font named in Consts. The labels below use the bundled
                // font file in bold.
                txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);
              
                basketModuleTitleTxt = FindViewById<TextView>(Resource.Id.basketModuleTitleTxt);

                // Header image whose artwork ChangeLanguage switches by language.
                imgBasketModuleMybasket = FindViewById<ImageView>(Resource.Id.imgBasketModuleMyBasket);

                pizzaOrdinataLabel = FindViewById<TextView>(Resource.Id.pizzaOrdinataLabel);
                quantityLabel = FindViewById<TextView>(Resource.Id.quantityLabel);
                priceLabel = FindViewById<TextView>(Resource.Id.priceLabel);

                // These two panels are touched here only to be recoloured in single-screen mode.
                relativeLay2 = FindViewById<RelativeLayout>(Resource.Id.relativeLay2);
                basketBottomContentLayoutScroll = FindViewById<LinearLayout>(Resource.Id.BasketBottomContentLayoutScroll);

                // single_screen_layout is a boolean string resource; when it is true, the two
                // panels get the top-bar colour. Boolean.Parse throws on any text other than true
                // or false, and the outer catch would then log it.
                if (Boolean.Parse(GetString(Resource.String.single_screen_layout)))
                {
                    relativeLay2.SetBackgroundColor(this.Resources.GetColor(Resource.Color.topbar_background));
                    basketBottomContentLayoutScroll.SetBackgroundColor(this.Resources.GetColor(Resource.Color.topbar_background));

                }


                // Total labels. updateTotals rewrites the quantity and price labels whenever rows
                // change.
                totalLabel = FindViewById<TextView>(Resource.Id.totalLabel);
                totalQuantityLabel = FindViewById<TextView>(Resource.Id.totalQuantityLabel);
                totalPriceLabel = FindViewById<TextView>(Resource.Id.totalPriceLabel);

                pizzaOrdinataLabel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                quantityLabel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                priceLabel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                totalLabel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                totalQuantityLabel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                totalPriceLabel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                basketModuleTitleTxt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);

                // The title is looked up by order catalog id, not by module id.
                string title = Utils.getOrderCatalogTitleFromOrderCatalogId(catalogId);
                txtTitle.Text = title;

                // Sets the header image for the current language before the labels are loaded.
                ChangeLanguage();

                // The language code is used as the property name inside each label object. For
                // example, an item with label_name oco_send and properties it and en gives
                // oco_send the text stored under the current code.
                string language = Utils.selectedLanguage.ToString();

                JToken labels = Utils.getParametricsLabels(moduleIdSet.ToString());
                
	            // Each label entry is matched by label_name to one field. Entries with other names
	            // are ignored, and a name that appears twice keeps the later text.
	            foreach (var mainItem in labels)
	            {
	                if (mainItem != null && mainItem["label_name"] != null)
	                {
	                    switch (mainItem["label_name"].ToString())
	                    {
	                        case "oco_ready":
	                            if (mainItem[language] != null)
	                            {
	                                oco_ready = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_confirmed":
	                            if (mainItem[language] != null)
	                            {
	                                oco_confirmed = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_ready_pickup":
	                            if (mainItem[language] != null)
	                            {
	                                oco_ready_pickup = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_pending":
	                            if (mainItem[language] != null)
	                            {
	                                oco_pending = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_confirm_pickup":
	                            if (mainItem[language] != null)
	                            {
	                                oco_confirm_pickup = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_quantity":
	                            if (mainItem[language] != null)
	                            {
	                                oco_quantity = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_price":
	                            if (mainItem[language] != null)
	                            {
	                                oco_price = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_total":
	                            if (mainItem[language] != null)
	                            {
	                                oco_total = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_deliver_to":
	                            if (mainItem[language] != null)
	                            {
	                                oco_deliver_to = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_item":
	                            if (mainItem[language] != null)
	                            {
	                                oco_item = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_send":
	                            if (mainItem[language] != null)
	                            {
	                                oco_send = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_delivery_hour":
	                            if (mainItem[language] != null)
	                            {
	                                oco_delivery_hour = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_status":
	                            if (mainItem[language] != null)
	                            {
	                                oco_status = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_user_time_request":
	                            if (mainItem[language] != null)
	                            {
	                                oco_user_time_request = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_cancel":
	                            if (mainItem[language] != null)
	                            {
	                                oco_cancel = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_pick_from_shop":
	                            if (mainItem[language] != null)
	                            {
	                                oco_pick_from_shop = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_confirmed_hour":
	                            if (mainItem[language] != null)
	                            {
	                                oco_confirmed_hour = mainItem[language].ToString();
	                            }
	                            break;
	                        // The label named oco_pickup_time fills the field oco_pick_up_time.
	                        case "oco_pickup_time":
	                            if (mainItem[language] != null)
	                            {
	                                oco_pick_up_time = mainItem[language].ToString();
	                            }
	                            break;
	                        case "oco_end_time":
	                            if (mainItem[language] != null)
	                            {
	                                oco_end_time = mainItem[language].ToString();
	                            }
	                            break;
                            case "oco_cancelled":
                                if (mainItem[language] != null)
                                {
                                    oco_cancelled = mainItem[language].ToString();
                                }
                                break;

	                    }


	                    // Writes every recognised label entry to the console log.
	                    Console.WriteLine(mainItem);
	                }

	            }

                // Column headers take the loaded texts. The totals show zero until updateTotals
                // runs for the drawn lines.
                pizzaOrdinataLabel.Text = oco_item;
                quantityLabel.Text = oco_quantity;
                priceLabel.Text = oco_price;
                totalLabel.Text = oco_total;
                totalQuantityLabel.Text = "0";
                totalPriceLabel.Text = "00.00 ";

                // Touch rather than Click, so the button can be tinted while pressed and open the
                // menu on release.
                imgMenuBtn.Touch += OnTopBarMenuBtnTouch;

                // Bottom bar container; cells are appended in main_menu order.
                BottomBar = FindViewById<LinearLayout>(Resource.Id.BottomBar);
                // Counts every main_menu entry, including types with no icon, so only entries
                // among the first five can get a bottom-bar cell.
                int counter = 0;

                // itemsTop first gets every main_menu entry with its name and type. The first five
                // are removed further down because they already sit in the bottom bar.
                itemsTop = new List<TopMenuListInfo>();
                MenuItems = new List<string>();
                if (Utils.jsonObject["main_menu"] != null)
                {
                    foreach (JToken jch in Utils.jsonObject["main_menu"])
                    {
                        TopMenuListInfo item = new TopMenuListInfo();
                        item.Name = jch["name"].ToString();
                        item.Type = jch["type"].ToString();

                        itemsTop.Add(item);
                    }
                }

                // Builds one bottom-bar cell per main_menu entry: a vertical layout holding an
                // icon and a caption. Every cell has weight 1, so the cells share the bar's width
                // equally.
                foreach (JToken jc in Utils.jsonObject["main_menu"])
                {
                    Console.WriteLine(jc["id"]);
                    Console.WriteLine(jc["type"]);
                    Console.WriteLine(jc["name"]);

                    // Cell wrapper, vertical with weight 1.
                    LinearLayout l1 = new LinearLayout(this);
                    l1.Orientation = Orientation.Vertical;
                    LinearLayout.LayoutParams l2Param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1F);
                    l1.LayoutParameters = l2Param;

                    ImageView imgBottomBarBtm = new ImageView(this);
                    TextView txtBottomBarBtm = new TextView(this);
                    LinearLayout.LayoutParams l1Param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1F);
                    LinearLayout.LayoutParams txtParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 2F);
                    imgBottomBarBtm.SetAdjustViewBounds(true);
                    // Sizes are given in dp and converted to pixels, so the 5 dp top margin and
                    // the 12 dp caption stay the same physical size across screen densities.
                    l1Param.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                    imgBottomBarBtm.LayoutParameters = l1Param;
                    txtBottomBarBtm.LayoutParameters = txtParam;
                    txtBottomBarBtm.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
                    txtBottomBarBtm.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                    txtBottomBarBtm.Gravity = GravityFlags.CenterHorizontal;
                    // Incremented before the type checks, so the fifth entry still gets a cell but
                    // a sixth never does.
                    counter++;
                    // The cell background is the selector_rectangle drawable; setting Selected
                    // below puts the current module's cell in the selected state.
                    l1.SetBackgroundResource(Resource.Drawable.selector_rectangle);
                    // Each known type has its own icon pair. The entry whose id equals the module
                    // id is marked selected and gets the white icon and highlight text colour; the
                    // others get the black icon and the normal bar text colour. Example: with
                    // moduleIdSet 12, an entry of type news and id 12 shows ic_news_white_new.
                    if (jc["type"].ToString().Equals("page") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_page_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            // Type and id are captured for this cell, so a tap passes this entry's
                            // values to OnBottomBarTouch.
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_page_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                    else if (jc["type"].ToString().Equals("contact") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_chat_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_chat_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                    else if (jc["type"].ToString().Equals("news") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_news_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_news_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                    else if (jc["type"].ToString().Equals("events") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_events_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_events_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                    else if (jc["type"].ToString().Equals("simple-catalog") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_catalog_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_catalog_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                    else if (jc["type"].ToString().Equals("photos") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_gallery_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_gallery_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                    else if (jc["type"].ToString().Equals("order-catalog") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_order_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_order_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                    else if (jc["type"].ToString().Equals("request-report") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_report_request_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_report_request_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }


                }
                // Drops the entries already shown in the bottom bar. Example: 7 main_menu entries
                // leave entries 5 and 6 in itemsTop, while 5 or fewer entries leave none.
                if (itemsTop.Count >= 5)
                {
                    itemsTop.RemoveRange(0, 5);
                }
                else
                {
                    itemsTop.Clear();
                }
                // These fixed entries always follow the remaining main_menu ones.
                // OnMenuListViewClick checks their Type first.
                TopMenuListInfo inviteItem = new TopMenuListInfo();
                inviteItem.Type = "invite";
                itemsTop.Add(inviteItem);
                TopMenuListInfo settingsItem = new TopMenuListInfo();
                settingsItem.Type = "settings";
                itemsTop.Add(settingsItem);
                // The content entry is added only when the user info's salesAgent value, read as
                // text, equals true ignoring case.
                if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
                {
                    TopMenuListInfo contentItem = new TopMenuListInfo();
                    contentItem.Type = "content";
                    itemsTop.Add(contentItem);
                }

                // The menu content is inflated once without a parent. OnTopBarMenuBtnTouch places
                // it in a new PopupWindow each time.
                popupView = inflater.Inflate(Resource.Layout.menulist_module_layout, null, false);
                MenuListView = popupView.FindViewById<ListView>(Resource.Id.MenuListView);
                // Tapping the slider image inside the menu slides the menu away.
                sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.imgSliderMenu);

                sliderImgMenu.Click += OnMenuSliderImgClick;
                // The adapter holds itemsTop, so list positions equal indexes into it.
                MenuListView.Adapter = new TopMenuListAdapter(this, itemsTop);
                // Item taps go to OnMenuListViewClick with positions into itemsTop.
                MenuListView.ItemClick += OnMenuListViewClick;

                // When the activity is recreated while the PIN dialog was open, the dialog is
                // rebuilt and its PIN and client name are restored from the saved state.
                if (bundle != null)
                {
                    if (bundle.GetBoolean("showPopUpContentSave"))
                    {
                        // The new thread only posts to the UI thread, so the dialog is built after
                        // OnCreate has finished rather than in the middle of it.
                        ThreadStart childref = new ThreadStart(() =>
                        {
                            RunOnUiThread(() =>
                            {
                                this.ShowPinPopUp();
                                if (bundle.GetString("txtPinSave") != null)
                                {
                                    this.pin.Text = bundle.GetString("txtPinSave");
                                }
                                if (bundle.GetString("txtNameSave") != null)
                                {
                                    this.nameClient.Text = bundle.GetString("txtNameSave");
                                }

                            });
                        });

                        Thread child = new Thread(childref);
                        child.Start();
                    }

                }

                // Step choice. With a saved order id, the file in Orders whose name starts with
                // that id decides the step. Without an order id, or without any order files, the
                // editable basket and step 1 are shown.
                if (this.basketBottomContentLayout != null)
                {
                    this.basketBottomContentLayout.RemoveAllViews();
                }
                if (orderId > 0)
                {

                    if (System.IO.Directory.Exists(Utils.PersonalFolder + "/Orders"))
                    {
                        // Each order file name is checked against orderId.
                        string[] files = System.IO.Directory.GetFiles(Utils.PersonalFolder + "/Orders");
                        if (files != null && files.Length > 0)
                        {
                            foreach (string file in files)
                            {
                                System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
                                string infoFileName = fileInfo.Name;
                                // Order files are named <orderId>-<step>.txt, so splitting on '-'
                                // and '.' gives [orderId, step, extension]. Example: 123-3.txt
                                // gives order 123 at step 3.
                                string[] details = infoFileName.Split('-', '.');
                                // If details[1] is not a number, TryParse sets step to 0, and
                                // setBottomContent draws nothing for step 0.
                                int step = 2;
                                int orderIdResponse = 0;
                                if (details != null && details.Length > 1)
                                {
                                    int.TryParse(details[1], out step);
                                    int.TryParse(details[0], out orderIdResponse);
                                }
                                // Only files of this order are drawn. Each call clears the panel
                                // first, so if several files match, the last one listed stays on
                                // screen. When files exist but none match, neither the basket nor
                                // any step panel is drawn.
                                if (orderId == orderIdResponse)
                                {
                                    setBottomContent(step, infoFileName, string.Empty);
                                }
                            }
                        }
                        else
                        {
                            //step 1
                            addOrderLines();
                            // The rows are drawn first and the send form is added under them.
                            setBottomContent(1, string.Empty, string.Empty);
                        }
                    }
                    else
                    {
                        //step 1
                        addOrderLines();
                        // No Orders folder exists yet, so a new basket is shown.
                        setBottomContent(1, string.Empty, string.Empty);
                    }
                }
                else
                {
                    //step 1
                    addOrderLines();
                    // orderId is 0, so a new basket is shown.
                    setBottomContent(1, string.Empty, string.Empty);
                }
            }
            catch (System.Exception e)
            {
                // Any failure while building the screen is logged, and the screen stays as far as
                // it got.
                Utils.writeToDeviceLog(e);
            }

        }

        /// <summary>
        /// Handles a new intent reaching the running activity, such as a notification tap, by
        /// repeating most of the OnCreate setup for the new extras. It rebuilds the bottom bar but
        /// keeps the side menu entries built in OnCreate.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            try
            {
                // Replaces the activity's intent, so later reads of Intent, such as in
                // sendOrderThroughAPI, use the new extras.
                Intent = intent;
                contentHasChanged = false;
                // Same flip-in animation as on create.
                Animation anim = AnimationUtils.LoadAnimation(this, Resource.Drawable.flip_right_in);
                MyBasketModulebg.Animation = anim;
                MyBasketModulebg.StartAnimation(anim);
                // Reloads the shared data before it is read again below.
                Utils.loadApplicationData();
                int moduleIdSet = intent.GetIntExtra("moduleId", 1);
                catalogId = intent.GetIntExtra("catalogId", 1);

                // Same single-screen colouring as in OnCreate.
                if (Boolean.Parse(GetString(Resource.String.single_screen_layout)))
                {
                    relativeLay2.SetBackgroundColor(this.Resources.GetColor(Resource.Color.topbar_background));
                    basketBottomContentLayoutScroll.SetBackgroundColor(this.Resources.GetColor(Resource.Color.topbar_background));
                }

                fromNotification = intent.GetBooleanExtra("fromNotification", false);
                // As in OnCreate, the notification flag is cleared on the intent once it has been
                // read.
                intent.PutExtra("fromNotification", false);
                orderIdString = intent.GetStringExtra("orderId");
                messageString = intent.GetStringExtra("message");
                dateString = intent.GetStringExtra("date");
                statusString = intent.GetStringExtra("status");
                if (orderIdString == null)
                {
                    orderIdString = string.Empty;
                }
                if (messageString == null)
                {
                    messageString = string.Empty;
                }
                if (dateString == null)
                {
                    dateString = string.Empty;
                }
                if (statusString == null)
                {
                    statusString = string.Empty;
                }
                // The header image follows the current language, which may have changed since the
                // screen was created.
                ChangeLanguage();
                string title = Utils.getOrderCatalogTitleFromOrderCatalogId(catalogId);
                txtTitle.Text = title;


                string language = Utils.selectedLanguage.ToString();

                JToken labels = Utils.getParametricsLabels(moduleIdSet.ToString());

                // Same label matching as in OnCreate, so a language change takes effect here.
                foreach (var mainItem in labels)
                {
                    if (mainItem != null && mainItem["label_name"] != null)
                    {
                        switch (mainItem["label_name"].ToString())
                        {
                            case "oco_ready":
                                if (mainItem[language] != null)
                                {
                                    oco_ready = mainItem[language].ToString();
                                }
                                break;
                            case "oco_confirmed":
                                if (mainItem[language] != null)
                                {
                                    oco_confirmed = mainItem[language].ToString();
                                }
                                break;
                            case "oco_ready_pickup":
                                if (mainItem[language] != null)
                                {
                                    oco_ready_pickup = mainItem[language].ToString();
                                }
                                break;
                            case "oco_pending":
                                if (mainItem[language] != null)
                                {
                                    oco_pending = mainItem[language].ToString();
                                }
                                break;
                            case "oco_confirm_pickup":
                                if (mainItem[language] != null)
                                {
                                    oco_confirm_pickup = mainItem[language].ToString();
                                }
                                break;
                            case "oco_quantity":
                                if (mainItem[language] != null)
                                {
                                    oco_quantity = mainItem[language].ToString();
                                }
                                break;
                            case "oco_price":
                                if (mainItem[language] != null)
                                {
                                    oco_price = mainItem[language].ToString();
                                }
                                break;
                            case "oco_total":
                                if (mainItem[language] != null)
                                {
                                    oco_total = mainItem[language].ToString();
                                }
                                break;
                            case "oco_deliver_to":
                                if (mainItem[language] != null)
                                {
                                    oco_deliver_to = mainItem[language].ToString();
                                }
                                break;
                            case "oco_item":
                                if (mainItem[language] != null)
                                {
                                    oco_item = mainItem[language].ToString();
                                }
                                break;
                            case "oco_send":
                                if (mainItem[language] != null)
                                {
                                    oco_send = mainItem[language].ToString();
                                }
                                break;
                            case "oco_delivery_hour":
                                if (mainItem[language] != null)
                                {
                                    oco_delivery_hour = mainItem[language].ToString();
                                }
                                break;
                            case "oco_status":
                                if (mainItem[language] != null)
                                {
                                    oco_status = mainItem[language].ToString();
                                }
                                break;
                            case "oco_user_time_request":
                                if (mainItem[language] != null)
                                {
                                    oco_user_time_request = mainItem[language].ToString();
                                }
                                break;
                            case "oco_cancel":
                                if (mainItem[language] != null)
                                {
                                    oco_cancel = mainItem[language].ToString();
                                }
                                break;
                            case "oco_pick_from_shop":
                                if (mainItem[language] != null)
                                {
                                    oco_pick_from_shop = mainItem[language].ToString();
                                }
                                break;
                            case "oco_confirmed_hour":
                                if (mainItem[language] != null)
                                {
                                    oco_confirmed_hour = mainItem[language].ToString();
                                }
                                break;
                            case "oco_pickup_time":
                                if (mainItem[language] != null)
                                {
                                    oco_pick_up_time = mainItem[language].ToString();
                                }
                                break;
                            case "oco_end_time":
                                if (mainItem[language] != null)
                                {
                                    oco_end_time = mainItem[language].ToString();
                                }
                                break;
                            case "oco_cancelled":
                                if (mainItem[language] != null)
                                {
                                    oco_cancelled = mainItem[language].ToString();
                                }
                                break;

                        }

                        Console.WriteLine(mainItem);
                    }
                }

                // orderId is parsed after the labels are loaded. With no orderId extra it becomes
                // 0, and the new-basket path is taken.
                int.TryParse(orderIdString, out orderId);

                // Existing cells are removed first; otherwise each new intent would add another
                // set of cells.
                if (this.BottomBar != null)
                {
                    this.BottomBar.RemoveAllViews();
                }

                // counter restarts at 0, so the same five-cell limit applies.
                int counter = 0;
                foreach (JToken jc in Utils.jsonObject["main_menu"])
                {
                    Console.WriteLine(jc["id"]);
                    Console.WriteLine(jc["type"]);
                    Console.WriteLine(jc["name"]);

                    LinearLayout l1 = new LinearLayout(this);
                    l1.Orientation = Orientation.Vertical;
                    LinearLayout.LayoutParams l2Param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1F);
                    l1.LayoutParameters = l2Param;

                    ImageView imgBottomBarBtm = new ImageView(this);
                    TextView txtBottomBarBtm = new TextView(this);
                    LinearLayout.LayoutParams l1Param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1F);
                    LinearLayout.LayoutParams txtParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 2F);
                    imgBottomBarBtm.SetAdjustViewBounds(true);
                    l1Param.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                    imgBottomBarBtm.LayoutParameters = l1Param;
                    txtBottomBarBtm.LayoutParameters = txtParam;
                    txtBottomBarBtm.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
                    txtBottomBarBtm.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                    txtBottomBarBtm.Gravity = GravityFlags.CenterHorizontal;
                    counter++;
                    l1.SetBackgroundResource(Resource.Drawable.selector_rectangle);
                    if (jc["type"].ToString().Equals("page") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_page_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_page_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                    else if (jc["type"].ToString().Equals("contact") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_chat_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_chat_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                    else if (jc["type"].ToString().Equals("news") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_news_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_news_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                    else if (jc["type"].ToString().Equals("events") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_events_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_events_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                    else if (jc["type"].ToString().Equals("simple-catalog") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_catalog_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_catalog_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                    else if (jc["type"].ToString().Equals("photos") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_gallery_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_gallery_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                    else if (jc["type"].ToString().Equals("order-catalog") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_order_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_order_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                    else if (jc["type"].ToString().Equals("request-report") && counter <= 5)
                    {
                        if (jc["id"].ToString().Equals(moduleIdSet.ToString()))
                        {
                            l1.Selected = true;
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_report_request_white_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.highlight_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                        else
                        {
                            imgBottomBarBtm.SetImageResource(Resource.Drawable.ic_report_request_black_new);
                            txtBottomBarBtm.Text = jc["name"].ToString();
                            txtBottomBarBtm.SetTextColor(this.Resources.GetColor(Resource.Color.botbaritem_text));
                            l1.AddView(imgBottomBarBtm);
                            l1.AddView(txtBottomBarBtm);
                            String menuType = jc["type"].ToString();
                            String menuid = jc["id"].ToString();
                            l1.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            BottomBar.AddView(l1);
                        }
                    }
                }
                // Same step choice as at the end of OnCreate, now using the new intent's order id.
                if (this.basketBottomContentLayout != null)
                {
                    this.basketBottomContentLayout.RemoveAllViews();
                }
                if (orderId > 0)
                {

                    if (System.IO.Directory.Exists(Utils.PersonalFolder + "/Orders"))
                    {
                        string[] files = System.IO.Directory.GetFiles(Utils.PersonalFolder + "/Orders");
                        if (files != null && files.Length > 0)
                        {
                            foreach (string file in files)
                            {
                                System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
                                string infoFileName = fileInfo.Name;
                                // Same <orderId>-<step>.txt parsing as in OnCreate.
                                string[] details = infoFileName.Split('-', '.');
                                int step = 2;
                                int orderIdResponse = 0;
                                if (details != null && details.Length > 1)
                                {
                                    int.TryParse(details[1], out step);
                                    int.TryParse(details[0], out orderIdResponse);
                                }
                                if (orderId == orderIdResponse)
                                {
                                    setBottomContent(step, infoFileName, string.Empty);
                                }
                            }
                        }
                        else
                        {
                            //step 1
                            addOrderLines();
                            setBottomContent(1, string.Empty, string.Empty);
                        }
                    }
                    else
                    {
                        //step 1
                        addOrderLines();
                        setBottomContent(1, string.Empty, string.Empty);
                    }
                }
                else
                {
                    //step 1
                    addOrderLines();
                    setBottomContent(1, string.Empty, string.Empty);
                }

                // Requests a garbage collection after the views are rebuilt.
                System.GC.Collect();
            }
            catch (System.Exception e)
            {
                Utils.writeToDeviceLog(e);
            }

        }

        /// <summary>
        /// Touch handler of the top-bar menu button. It darkens the image while pressed and, on
        /// release, opens the side menu anchored at the top right of the window.
        /// </summary>
        void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
        {
            try
            {
                ImageView image = (ImageView)sender;
                if (e.Event.Action == MotionEventActions.Down)
                {
                    // Multiply with grey (100,100,100) scales each colour channel to 100/255,
                    // about 39%, which darkens the icon while the finger is down.
                    image.SetColorFilter(new Android.Graphics.Color(100, 100, 100), Android.Graphics.PorterDuff.Mode.Multiply);
                }
                if (e.Event.Action == MotionEventActions.Cancel)
                {
                    image.ClearColorFilter();
                }
                if (e.Event.Action == MotionEventActions.Up)
                {
                    image.ClearColorFilter();

                    // A new PopupWindow is built each time. Its width comes from a dimension
                    // resource and its height fills the screen.
                    popupWindow = new PopupWindow(this);
                    popupWindow.Touchable = true;
                    popupWindow.Focusable = true;
                    popupWindow.OutsideTouchable = true;
                    float Width = this.Resources.GetDimension(Resource.Dimension.TopBarMenuListLayoutWidth);
                    popupWindow.Width = (int)(Width);
                    popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
                    popupWindow.OutsideTouchable = false;
                    popupWindow.ContentView = popupView;
                    popupWindow.SetBackgroundDrawable(new BitmapDrawable());
                    // A view can have only one parent, so popupView is removed from the old
                    // popup's container before it becomes this popup's content.
                    if (popupView.Parent != null)
                        ((ViewGroup)popupView.Parent).RemoveView(popupView);
                    // Kept so the slide-out animation in OnMenuSliderImgClick can target the shown
                    // content.
                    view = popupWindow.ContentView;
                    popupWindow.ShowAtLocation((View)sender, GravityFlags.Top | GravityFlags.Right, 0, 0);
                    TranslateAnimation anim = new TranslateAnimation(400f, 0, 0, 0f);
                    anim.Duration = 500;
                    anim.SetAnimationListener(this);
                }
            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }

        /// <summary>
        /// Side menu item handler. It closes the menu, handles the three fixed entries by Type, and
        /// maps any other position back to main_menu to open that module.
        /// </summary>
        void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
              
                // The menu closes before any action is taken.
                popupWindow.Dismiss();
               
          
               // Type is compared in lower case. main_menu entries keep their JSON type, so they
               // reach the final branch unless their type is one of these three names.
               if (this.itemsTop[e.Position].Type.ToLower().Equals("settings"))
                {
                    // Settings opens the language setup screen.
                    Intent myIntent = new Intent(this, typeof(LanguageSetupActivity));
                    myIntent.SetFlags(ActivityFlags.ReorderToFront);
                    StartActivity(myIntent);
                }
                else if (this.itemsTop[e.Position].Type.ToLower().Equals("content"))
                {

                    string errMess = string.Empty;
                    // The PIN dialog opens only when Utils.CheckModules4Loader returns true;
                    // otherwise the error text it returns is shown.
                    if (Utils.CheckModules4Loader(this, out errMess))
                    {
                        ShowPinPopUp();
                    }
                    else
                    {
                        Utils.displayMessage("Error", errMess, this);
                    }
                }
                else if (this.itemsTop[e.Position].Type.ToLower().Equals("invite"))
                {
                    // Only it and en get a wait text; other languages show the progress dialog
                    // with an empty message.
                    string pleasWaitText = string.Empty;

                    if (Utils.selectedLanguage == "it")
                    {
                        pleasWaitText = "Attendere";
                    }
                    else if (Utils.selectedLanguage == "en")
                    {
                        pleasWaitText = "Wait";
                    }
                    ProgressDialog bar = ProgressDialog.Show(this, string.Empty, pleasWaitText, false);
                    // The invite runs on a pool thread after a one-second pause while the progress
                    // dialog shows. Dismissing the dialog is posted back to the UI thread, because
                    // views may only be touched there.
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        Thread.Sleep(1 * 1000);
                        InviteFriend invite = new InviteFriend();
                        invite.InviteFriendAlert(this);
                        RunOnUiThread(() =>
                        {
                            bar.Dismiss();
                        });
                    });
                }
                else
                {

                    // List positions are offset by the five entries moved to the bottom bar; for
                    // example, position 0 is main_menu[5]. If the id does not parse, TryParse sets
                    // 0 in place of the initial 1.
                    int moduleToStoreInRecents = 1;

                    int.TryParse(Utils.jsonObject["main_menu"][e.Position + 5]["id"].ToString(), out moduleToStoreInRecents);
                    switch (Utils.jsonObject["main_menu"][e.Position + 5]["type"].ToString())
                    {
                        case "contact":

                            // Each module type opens its own activity and passes the module id
                            // under moduleId.
                            Intent contactIntent = new Intent(this, typeof(ContactModuleActivity));
                            contactIntent.SetFlags(ActivityFlags.ReorderToFront);

                            contactIntent.PutExtra("moduleId", moduleToStoreInRecents);
                            this.StartActivity(contactIntent);
                            break;

                        case "page":

                            Intent pageIntent = new Intent(this, typeof(PageModuleActivity));
                            pageIntent.SetFlags(ActivityFlags.ReorderToFront);

                            pageIntent.PutExtra("moduleId", moduleToStoreInRecents);
                            this.StartActivity(pageIntent);
                            break;

                        case "simple-catalog":

                            Intent simpleCatalogIntent = new Intent(this, typeof(CatalogCategoryListActivity));
                            simpleCatalogIntent.SetFlags(ActivityFlags.ReorderToFront);

                            simpleCatalogIntent.PutExtra("moduleId", moduleToStoreInRecents);
                            this.StartActivity(simpleCatalogIntent);
                            break;
                        // order-catalog opens the basket history when Utils.getNumberofOrders()
                        // returns true, and the catalog otherwise.
                        case "order-catalog":
                            Intent orderCatalogIntent;
                            if (Utils.getNumberofOrders())
                            {
                                orderCatalogIntent = new Intent(this, typeof(MyBasketHistoryActivity));
                            }
                            else
                            {
                                orderCatalogIntent = new Intent(this, typeof(OrderCatalogModuleActivity));
                            }
                            orderCatalogIntent.SetFlags(ActivityFlags.ReorderToFront);

                            orderCatalogIntent.PutExtra("moduleId", moduleToStoreInRecents);
                            this.StartActivity(orderCatalogIntent);
                            break;
                        case "news":
                            Intent newsIntent = new Intent(this, typeof(NewsModuleActivity));
                            newsIntent.SetFlags(ActivityFlags.ReorderToFront);

                            newsIntent.PutExtra("moduleId", moduleToStoreInRecents);
                            this.StartActivity(newsIntent);
                            break;

                        case "events":

                            Intent eventsIntent = new Intent(this, typeof(EventsModuleActivity));
                            eventsIntent.SetFlags(ActivityFlags.ReorderToFront);

                            eventsIntent.PutExtra("moduleId", moduleToStoreInRecents);
                            this.StartActivity(eventsIntent);

                            break;
                        case "photos":

                            Intent photosIntent = new Intent(this, typeof(PhotoGaleryModuleActivity));
                            photosIntent.SetFlags(ActivityFlags.ReorderToFront);

                            photosIntent.PutExtra("moduleId", moduleToStoreInRecents);
                            this.StartActivity(photosIntent);

                            break;

                        case "request-report":

                            Intent requestReportIntent = new Intent(this, typeof(RequestModuleActivity));
                            requestReportIntent.SetFlags(ActivityFlags.ReorderToFront);

                            requestReportIntent.PutExtra("moduleId", moduleToStoreInRecents);
                            this.StartActivity(requestReportIntent);
                            break;

                    }

                }
              
            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }

        /// <summary>
        /// Sets the header image for it or en. Any other language leaves the current image in
        /// place.
        /// </summary>
        private void ChangeLanguage()
        {
            try
            {
                if (Utils.selectedLanguage == "it")
                {
                    imgBasketModuleMybasket.SetImageResource(Resource.Drawable.il_tuo_ordine_it);
                }
                else if (Utils.selectedLanguage == "en")
                {
                    imgBasketModuleMybasket.SetImageResource(Resource.Drawable.your_order_en);
                }
            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }

        /// <summary>
        /// Bottom-bar cell handler. It converts the cell's id and opens the activity for its type
        /// with that module id. Convert.ToInt32 throws on a non-numeric id; the catch logs it and
        /// nothing opens. Types not listed do nothing.
        /// </summary>
        void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
        {
            try
            {
                int idMod = Convert.ToInt32(id);
                switch (type)
                {
                    case "contact":

                        Intent contactIntent = new Intent(this, typeof(ContactModuleActivity));
                        // ReorderToFront brings an existing instance of the target activity
                        // forward instead of stacking a new one.
                        contactIntent.SetFlags(ActivityFlags.ReorderToFront);

                        contactIntent.PutExtra("moduleId", idMod);

                        this.StartActivity(contactIntent);
                        break;

                    case "page":

                        Intent pageIntent = new Intent(this, typeof(PageModuleActivity));
                        pageIntent.SetFlags(ActivityFlags.ReorderToFront);

                        pageIntent.PutExtra("moduleId", idMod);
                        this.StartActivity(pageIntent);
                        break;
                    case "news":

                        Intent newsIntent = new Intent(this, typeof(NewsModuleActivity));
                        newsIntent.SetFlags(ActivityFlags.ReorderToFront);

                        newsIntent.PutExtra("moduleId", idMod);
                        this.StartActivity(newsIntent);

                        break;

                    case "simple-catalog":

                        Intent simpleCatalogIntent = new Intent(this, typeof(CatalogCategoryListActivity));
                        simpleCatalogIntent.SetFlags(ActivityFlags.ReorderToFront);

                        simpleCatalogIntent.PutExtra("moduleId", idMod);

                        this.StartActivity(simpleCatalogIntent);
                        break;
                    case "order-catalog":
                        Intent orderCatalogIntent;
                        if (Utils.getNumberofOrders())
                        {
                            orderCatalogIntent = new Intent(this, typeof(MyBasketHistoryActivity));
                        }
                        else
                        {
                            orderCatalogIntent = new Intent(this, typeof(OrderCatalogModuleActivity));
                        }
                        orderCatalogIntent.SetFlags(ActivityFlags.ReorderToFront);

                        orderCatalogIntent.PutExtra("moduleId", idMod);
                        this.StartActivity(orderCatalogIntent);
                        break;

                    case "events":
                        Intent eventsIntent = new Intent(this, typeof(EventsModuleActivity));
                        eventsIntent.SetFlags(ActivityFlags.ReorderToFront);

                        eventsIntent.PutExtra("moduleId", idMod);

                        this.StartActivity(eventsIntent);

                        break;
                    case "photos":

                        Intent photosIntent = new Intent(this, typeof(PhotoGaleryModuleActivity));
                        photosIntent.SetFlags(ActivityFlags.ReorderToFront);

                        photosIntent.PutExtra("moduleId", idMod);
                        this.StartActivity(photosIntent);

                        break;

                    case "request-report":

                        Intent requestReportIntent = new Intent(this, typeof(RequestModuleActivity));
                        requestReportIntent.SetFlags(ActivityFlags.ReorderToFront);

                        requestReportIntent.PutExtra("moduleId", idMod);

                        this.StartActivity(requestReportIntent);
                        break;

                }
            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }

        /// <summary>
        /// Saves whether the PIN dialog is open and, if it is, the dialog's PIN and client name
        /// text. OnCreate reads these back under the same keys.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            try
            {
                if (this.showPopUpContent)
                {
                    outState.PutBoolean("showPopUpContentSave", true);
                    // ShowPinPopUp assigns pin and nameClient before it sets showPopUpContent, so
                    // both are assigned whenever this branch runs.
                    if (this.pin.Text != null)
                    {
                        outState.PutString("txtPinSave", this.pin.Text);
                    }
                    if (this.nameClient.Text != null)
                    {
                        outState.PutString("txtNameSave", this.nameClient.Text);
                    }
                }
                else
                {
                    outState.PutBoolean("showPopUpContentSave", false);
                }

            }
            catch (System.Exception exc)
            {
                Utils.writeToDeviceLog(exc);

            }

        }

        /// <summary>
        /// When the activity was reached from a notification, records the notified time for the
        /// order and shows a status dialog once. Tapping the dialog moves the order file to the
        /// step for the notified status.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                if (this.fromNotification)
                {
                    // Reset at once, so coming back to the screen later does not repeat the
                    // dialog.
                    this.fromNotification = false;

                    string showDateString = string.Empty;
                    if (dateString != null && dateString != string.Empty)
                    {
                        DateTime localDate;
                        // The notification date arrives as yyyy-MM-dd HH:mm:ss and is shown
                        // without seconds. If it does not match, TryParseExact leaves
                        // DateTime.MinValue, and that value is formatted instead.
                        DateTime.TryParseExact(dateString, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None, out localDate);

                        showDateString = localDate.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
                    }
                    if (!System.IO.Directory.Exists(Utils.PersonalFolder + "/OrdersConfirmTime"))
                    {
                        System.IO.Directory.CreateDirectory(Utils.PersonalFolder + "/OrdersConfirmTime");
                    }

                    // There is one file per order: OrdersConfirmTime/confirmTime-<orderId>.txt.
                    // AppendText creates it when missing.
                    string confirmTimePath = Utils.PersonalFolder + "/OrdersConfirmTime/confirmTime-" + orderId.ToString(CultureInfo.InvariantCulture) + ".txt";

                    // The using block closes the writer, so the appended line is on disk before
                    // the file is read again.
                    using (var tw = System.IO.File.AppendText(confirmTimePath))
                    {
                        switch (statusString)
                        {
                            case "oco_confirmed":
                                tw.WriteLine(showDateString);
                                break;
                            case "oco_ready":
                                tw.WriteLine(showDateString);
                                break;
                            case "oco_ready_pickup":
                                tw.WriteLine(showDateString);
                                break;
                        }
                        
                    }

                    string[] textAll = System.IO.File.ReadAllLines(confirmTimePath);
                    
                    // A plain AlertDialog whose whole view is the custom notification layout.
                    AlertDialog.Builder builderOk = new AlertDialog.Builder(this);
                    AlertDialog popupWindowOk = builderOk.Create();

                    LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                    // MyBasketModulebg is passed only for layout parameters; attachToRoot false
                    // leaves the view unattached for the dialog to take.
                    View v = layoutInflater.Inflate(Resource.Layout.notification_mybasket_module_layout, MyBasketModulebg, false);

                    // Zero spacing lets the custom view fill the dialog.
                    popupWindowOk.SetView(v, 0, 0, 0, 0);
                    ImageView imgStatus = v.FindViewById<ImageView>(Resource.Id.imgStatus);
                    TextView txtBottomStepDescriptionOnMap = v.FindViewById<TextView>(Resource.Id.txtBottomStepDescriptionOnMap);
                    TextView txtClickHere = v.FindViewById<TextView>(Resource.Id.txtClickHere);
                    txtBottomStepDescriptionOnMap.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                    txtClickHere.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);

                    // Tap prompts exist only for it and en; other languages leave them empty.
                    string cancelText = string.Empty;
                    string confirmPickText = string.Empty;
                    string confirmText = string.Empty;

                    if (Utils.selectedLanguage == "it")
                    {
                        cancelText = "Clicca qui per Annullare definitivante";
                        confirmPickText = "Clicca qui per Confermare";
                        confirmText = "Clicca qui per aggiornare i dati";
                    }
                    else if (Utils.selectedLanguage == "en")
                    {
                        cancelText = "press here to cancel it permanently";
                        confirmPickText = "Click here to confirm";
                        confirmText = "Click here to update info";
                    }

                    // oco_canceled shows the cancelled image. oco_confirm_pickup and every other
                    // status show the picked image, each with its own prompt.
                    switch (statusString)
                    {
                        case "oco_canceled":
                            imgStatus.SetImageResource(Resource.Drawable.canceled);
                            txtClickHere.Text = cancelText;

                            break;
                        case "oco_confirm_pickup":
                            imgStatus.SetImageResource(Resource.Drawable.order_picked);
                            txtClickHere.Text = confirmPickText;
                            break;
                        default:
                            imgStatus.SetImageResource(Resource.Drawable.order_picked);
                            txtClickHere.Text = confirmText;
                             break;
                    }
                    // The body text is the notification message itself, not a label.
                    txtBottomStepDescriptionOnMap.Text = messageString;

                    // Tapping anywhere on the dialog content applies the status: the matching
                    // order file is renamed to the new step, and that step is drawn with the
                    // notified time.
                    v.Click += (sender, e) =>
                    {
                        if (System.IO.Directory.Exists(Utils.PersonalFolder + "/Orders"))
                        {
                            string[] files = System.IO.Directory.GetFiles(Utils.PersonalFolder + "/Orders");
                            if (files != null && files.Length > 0)
                            {
                                // Status to step: oco_confirmed 3, oco_ready 4, oco_canceled 5,
                                // oco_confirm_pickup 6, oco_ready_pickup 7. Any other status moves
                                // nothing and only closes the dialog.
                                switch (statusString)
                                {
                                    case "oco_confirmed":
                                        foreach (string file in files)
                                        {
                                            System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
                                            string infoFileName = fileInfo.Name;
                                            string[] details = infoFileName.Split('-', '.');
                                            string newFilName = infoFileName;
                                            int id = 0;
                                            // Names with fewer than three parts are skipped.
                                            // Example: 123-2.txt with oco_confirmed becomes
                                            // 123-3.txt, while files of other orders keep their
                                            // names.
                                            if (details.Length > 2)
                                            {
                                                newFilName = details[0] + "-3." + details[2];
                                                int.TryParse(details[0], out id);
                                                if (orderId == id)
                                                {
                                                    // Moves the file, then draws the new step
                                                    // immediately with the notified time.
                                                    System.IO.File.Move(file, Utils.PersonalFolder + "/Orders/" + newFilName);
                                                    setBottomContent(3, newFilName, showDateString);
                                                }
                                            }
                                            // The notification extras are cleared on every pass
                                            // through the loop, whether or not the file matched.
                                            orderIdString = string.Empty;
                                            messageString = string.Empty;
                                            dateString = string.Empty;
                                        }
                                        break;
                                    case "oco_ready":
                                        foreach (string file in files)
                                        {
                                            System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
                                            string infoFileName = fileInfo.Name;
                                            string[] details = infoFileName.Split('-', '.');
                                            string newFilName = infoFileName;
                                            int id = 0;
                                            if (details.Length > 2)
                                            {
                                                newFilName = details[0] + "-4." + details[2];
                                                int.TryParse(details[0], out id);
                                                if (orderId == id)
                                                {
                                                    System.IO.File.Move(file, Utils.PersonalFolder + "/Orders/" + newFilName);
                                                    setBottomContent(4, newFilName, showDateString);
                                                }
                                            }
                                            orderIdString = string.Empty;
                                            messageString = string.Empty;
                                            dateString = string.Empty;
                                        }
                                        break;
                                    case "oco_canceled":
                                        foreach (string file in files)
                                        {
                                            System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
                                            string infoFileName = fileInfo.Name;
                                            string[] details = infoFileName.Split('-', '.');
                                            string newFilName = infoFileName;
                                            int id = 0;
                                            if (details.Length > 2)
                                            {
                                                newFilName = details[0] + "-5." + details[2];
                                                int.TryParse(details[0], out id);
                                                if (orderId == id)
                                                {
                                                    System.IO.File.Move(file, Utils.PersonalFolder + "/Orders/" + newFilName);
                                                    setBottomContent(5, newFilName, showDateString);
                                                }
                                            }
                                            orderIdString = string.Empty;
                                            messageString = string.Empty;
                                            dateString = string.Empty;
                                        }
                                         break;
                                    case "oco_ready_pickup":
                                        foreach (string file in files)
                                        {
                                            System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
                                            string infoFileName = fileInfo.Name;
                                            string[] details = infoFileName.Split('-', '.');
                                            string newFilName = infoFileName;
                                            int id = 0;
                                            if (details.Length > 2)
                                            {
                                                newFilName = details[0] + "-7." + details[2];
                                                int.TryParse(details[0], out id);
                                                if (orderId == id)
                                                {
                                                    System.IO.File.Move(file, Utils.PersonalFolder + "/Orders/" + newFilName);
                                                    setBottomContent(7, newFilName, showDateString);
                                                }
                                            }
                                            orderIdString = string.Empty;
                                            messageString = string.Empty;
                                            dateString = string.Empty;
                                        }
                                        break;
                                    case "oco_confirm_pickup":
                                        foreach (string file in files)
                                        {
                                            System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
                                            string infoFileName = fileInfo.Name;
                                            string[] details = infoFileName.Split('-', '.');
                                            string newFilName = infoFileName;
                                            int id = 0;
                                            if (details.Length > 2)
                                            {
                                                newFilName = details[0] + "-6." + details[2];
                                                int.TryParse(details[0], out id);
                                                if (orderId == id)
                                                {
                                                    System.IO.File.Move(file, Utils.PersonalFolder + "/Orders/" + newFilName);
                                                    setBottomContent(6, newFilName, showDateString);
                                                }
                                            }
                                            orderIdString = string.Empty;
                                            messageString = string.Empty;
                                            dateString = string.Empty;
                                        }
                                        break;
                                }
                            }
                        }
                        // The dialog closes after the file work, including when the Orders folder
                        // is missing or empty.
                        popupWindowOk.Dismiss();
                    };

                    // Stretches the dialog across the screen width, with its height wrapping its
                    // content.
                    popupWindowOk.Show();
                    popupWindowOk.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                }
            }
            catch (System.Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }

        /// <summary>
        /// No pause work is done beyond the base call.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            try
            {
            }
            catch (System.Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }

        /// <summary>
        /// Requests a garbage collection each time the screen stops.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            System.GC.Collect();
        }

        /// <summary>
        /// Releases the drawables of the view tree from the root layout, then requests a final
        /// collection.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            try
            {
                if (this.MyBasketModulebg != null)
                {
                    this.unbindDrawables(this.MyBasketModulebg);

                }
                
                System.GC.Collect();
            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }

        /// <summary>
        /// Walks the view tree depth first. It clears each background's callback so the drawable no
        /// longer refers back to its view, disposes each child's managed wrapper, and finally
        /// removes the children.
        /// </summary>
        void unbindDrawables(View rootView)
        {
            try
            {
                if (rootView.Background != null)
                {
                    rootView.Background.SetCallback(null);
                }
                if (rootView is ViewGroup)
                {
                    // Each child is disposed only after its own subtree is handled. The index
                    // still covers every child, because nothing is removed inside the loop.
                    for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++)
                    {
                        unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
                        ((ViewGroup)rootView).GetChildAt(i).Dispose();
                    }
                    // AdapterView subclasses such as ListView throw UnsupportedOperationException
                    // from RemoveAllViews. That case is ignored, so the walk of the parent
                    // continues.
                    try
                    {
                        ((ViewGroup)rootView).RemoveAllViews();
                    }
                    catch (Java.Lang.UnsupportedOperationException)
                    {
                    }

                }
            }
            catch (System.Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }

        /// <summary>
        /// Draws an editable row for each item in Utils.BasketItems, wires quantity editing and
        /// deletion to change those items directly, and refreshes the totals. Calling it again
        /// replaces all rows.
        /// </summary>
        void addOrderLines()
        {
            try
            {
                basketLayoutInsideProductsScroll = FindViewById<LinearLayout>(Resource.Id.basketLayoutInsideProductsScroll);
                if (this.basketLayoutInsideProductsScroll != null)
                {
                    this.basketLayoutInsideProductsScroll.RemoveAllViews();
                }

                // The first non-empty item currency becomes the total's currency. The handlers
                // below capture this variable and see its final value.
                string totalCurrency = string.Empty;

                if (Utils.BasketItems != null)
                {
                    foreach (OrderBasketItem ordrItem in Utils.BasketItems)
                    {
                        View entryLayout = inflater.Inflate(Resource.Layout.mybasket_main_order_lines_layout, basketLayoutInsideProductsScroll, false);
                        TextView prodTitle = entryLayout.FindViewById<TextView>(Resource.Id.prodTitle);
                        TextView prodQuantity = entryLayout.FindViewById<TextView>(Resource.Id.prodQuantity);
                        TextView prodPrice = entryLayout.FindViewById<TextView>(Resource.Id.prodPrice);
                        Button deleteItem = entryLayout.FindViewById<Button>(Resource.Id.deleteItem);

                       

                        prodTitle.Text = ordrItem.Title;
                        prodQuantity.Text = ordrItem.Quantity.ToString("");
                        // Row price is unit price times quantity, formatted with two decimals in
                        // the current culture. Example: 2.5 × 3 shows 7.50 EUR under an English
                        // culture.
                        prodPrice.Text = string.Format("{0:0.00} {1}", ordrItem.Price * ordrItem.Quantity, ordrItem.Currency);
                        if (totalCurrency == string.Empty)
                        {
                            totalCurrency = ordrItem.Currency;
                        }

                        // Tapping the quantity opens a number picker dialog seeded with the
                        // quantity shown.
                        prodQuantity.Click += (sender, e) =>
                        {
                            TextView txt = (TextView)sender;
                            AlertDialog.Builder builderPicker = new AlertDialog.Builder(this);
                            AlertDialog popupWin = builderPicker.Create();

                            View pickerView = LayoutInflater.Inflate(Resource.Layout.numberpicker_layout, null);
                            EditText textPicker = pickerView.FindViewById<EditText>(Resource.Id.textPicker);
                            Button pickerButton = pickerView.FindViewById<Button>(Resource.Id.ok);
                            Button cancelButton = pickerView.FindViewById<Button>(Resource.Id.cancel);
                            ImageView plus = pickerView.FindViewById<ImageView>(Resource.Id.plus);
                            ImageView minus = pickerView.FindViewById<ImageView>(Resource.Id.minus);

                            textPicker.InputType = Android.Text.InputTypes.ClassNumber;
                            textPicker.Text = txt.Text;

                            // Plus adds one to whatever the text parses to. Text that does not
                            // parse counts as 0, so the first tap then gives 1.
                            plus.Click += (sender3, e3) =>
                            {
                                int currentValue;
                                int.TryParse(textPicker.Text, out currentValue);

                                currentValue++;
                                textPicker.Text = currentValue.ToString();
                            };

                            // Minus never goes below 1: at 1 or less the text is left unchanged.
                            minus.Click += (sender4, e5) =>
                            {
                                int currentValue;
                                int.TryParse(textPicker.Text, out currentValue);
                                if (currentValue > 1)
                                {
                                    currentValue--;
                                    textPicker.Text = currentValue.ToString();
                                }
                            };

                            // OK clamps to at least 1, so a typed 0 or text that does not parse
                            // both become 1. It writes the quantity into the basket item itself,
                            // then reprices the row and the totals.
                            pickerButton.Click += (sender4, e5) =>
                            {
                                int value;
                                int.TryParse(textPicker.Text, out value);

                                value = value < 1 ? 1 : value;

                                txt.Text = value.ToString();
                                int prodQuantityInt;
                                int.TryParse(txt.Text, out prodQuantityInt);
                                txt.Text = prodQuantityInt.ToString("");
                                ordrItem.Quantity = prodQuantityInt;

                                prodPrice.Text = string.Format("{0:0.00} {1}", ordrItem.Price * ordrItem.Quantity, ordrItem.Currency);

                                updateTotals(totalCurrency, Utils.BasketItems);
                                this.contentHasChanged = true;
                                popupWin.Dismiss();

                            };
                            cancelButton.Click += (sender4, e5) =>
                            {
                                popupWin.Dismiss();

                            };

                            popupWin.SetView(pickerView, 0, 0, 0, 0);
                            popupWin.Show();
                            popupWin.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                        };

                        // Removes the item from the shared basket and its row from the list, then
                        // recomputes the totals over what is left.
                        deleteItem.Click += (sender, e) =>
                        {
                            Utils.BasketItems.Remove(ordrItem);
                            basketLayoutInsideProductsScroll.RemoveView(entryLayout);
                            contentHasChanged = true;
                            updateTotals(totalCurrency, Utils.BasketItems);

                        };

                        basketLayoutInsideProductsScroll.AddView(entryLayout);
                    }
                }

                updateTotals(totalCurrency, Utils.BasketItems);
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Draws the rows of a saved order with the delete button hidden and no quantity editing,
        /// and computes the totals from that order's items rather than the basket.
        /// </summary>
        void addOrderLinesNonEditable(List<OrderBasketItem> orderItemsFromJson)
        {
            try
            {
                basketLayoutInsideProductsScroll = FindViewById<LinearLayout>(Resource.Id.basketLayoutInsideProductsScroll);
                if (this.basketLayoutInsideProductsScroll != null)
                {
                    this.basketLayoutInsideProductsScroll.RemoveAllViews();
                }

                string totalCurrency = string.Empty;

                if (orderItemsFromJson != null)
                {
                    foreach (OrderBasketItem ordrItem in orderItemsFromJson)
                    {
                        View entryLayout = inflater.Inflate(Resource.Layout.mybasket_main_order_lines_layout, basketLayoutInsideProductsScroll, false);
                        TextView prodTitle = entryLayout.FindViewById<TextView>(Resource.Id.prodTitle);
                        TextView prodQuantity = entryLayout.FindViewById<TextView>(Resource.Id.prodQuantity);
                        TextView prodPrice = entryLayout.FindViewById<TextView>(Resource.Id.prodPrice);
                        Button deleteItem = entryLayout.FindViewById<Button>(Resource.Id.deleteItem);

                        // Invisible, unlike Gone, keeps the button's space, so these rows line up
                        // with the editable ones.
                        deleteItem.Visibility = ViewStates.Invisible;

                        prodTitle.Text = ordrItem.Title;
                        prodQuantity.Text = ordrItem.Quantity.ToString("");
                        prodPrice.Text = string.Format("{0:0.00} {1}", ordrItem.Price * ordrItem.Quantity, ordrItem.Currency);
                        if (totalCurrency == string.Empty)
                        {
                            totalCurrency = ordrItem.Currency;
                        }
                        basketLayoutInsideProductsScroll.AddView(entryLayout);
                    }
                }

                updateTotals(totalCurrency, orderItemsFromJson);
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Sums quantities and line prices over the given list and writes them to the total labels.
        /// Example: items 2.00 × 1 and 3.50 × 2 give quantity 3 and price 9.00. A null list throws
        /// inside the loop; the catch logs it and the labels keep their old text.
        /// </summary>
        private void updateTotals(string totalCurrency, List<OrderBasketItem> orderBasketItems)
        {
            try
            {
                int totalQty = 0;
                double totalPrice = 0;
                foreach (OrderBasketItem ordrItm in orderBasketItems)
                {
                    totalQty = totalQty + ordrItm.Quantity;
                    totalPrice = totalPrice + (ordrItm.Price * ordrItm.Quantity);
                }

                totalQuantityLabel.Text = totalQty.ToString("");
                // The total text is the number, a space, then the currency. OnBtnOkClick splits it
                // on that space to recover both.
                totalPriceLabel.Text = string.Format("{0:0.00} {1}", totalPrice, totalCurrency);
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Returns contentHasChanged to the activity that started this one, so the caller can tell
        /// whether the basket was edited.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                Intent returnIntent = new Intent();
                returnIntent.PutExtra("contentHasChanged", contentHasChanged);
                this.SetResult(Result.Ok, returnIntent);

                base.OnBackPressed();
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }

        }

        /// <summary>
        /// Replaces the bottom panel with the one for a step. Step 1 is the editable send form.
        /// Steps 2 to 7 read the saved order file orderFileName, show its lines read-only, and take
        /// times from the confirm-time file. A missing order file leaves the panel empty, and any
        /// exception is logged.
        /// </summary>
        private void setBottomContent(int step, string orderFileName, string showTimeStep3)
        {
            try
            {
            
                if (this.basketBottomContentLayout != null)
                {
                    this.basketBottomContentLayout.RemoveAllViews();
                }
                switch (step)
                {
                    case 1:
                        // Step 1 panel: address, start and end times, and the send button.
                        View entryLayout1 = inflater.Inflate(Resource.Layout.mybasket_order_layersno1_layout, basketBottomContentLayout, false);
                        TextView basketStep1AddressTitleTxt = entryLayout1.FindViewById<TextView>(Resource.Id.basketStep1AddressTitleTxt);
                        // Kept in fields so OnBtnOkClick can read the address and the two times.
                        basketStep1AddressTxt = entryLayout1.FindViewById<EditText>(Resource.Id.basketStep1AddressTxt);
                        Button basketStep1ConfirmBtn = entryLayout1.FindViewById<Button>(Resource.Id.basketStep1ConfirmBtn);
                        TextView basketStep1Title2Txt = entryLayout1.FindViewById<TextView>(Resource.Id.basketStep1Title2Txt);
                        TextView basketStep1Title3Txt = entryLayout1.FindViewById<TextView>(Resource.Id.basketStep1Title3Txt);
                        basketStep1DataOraTxt = entryLayout1.FindViewById<EditText>(Resource.Id.basketStep1DataOraTxt);
                        basketStep1EndDataOraTxt = entryLayout1.FindViewById<EditText>(Resource.Id.basketStep1EndDataOraTxt);
                        

                        basketStep1AddressTitleTxt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                        basketStep1AddressTxt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                        basketStep1Title2Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                        basketStep1Title3Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                        basketStep1ConfirmBtn.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);

                        // The send button shows the oco_send label, and the three titles below
                        // show their label texts.
                        basketStep1ConfirmBtn.Text = oco_send;
                        basketStep1AddressTxt.SetSingleLine(false);
                        // Prefilled from the stored user info as name; address; phone, and made
                        // multi-line so all of it shows.
                        basketStep1AddressTxt.Text = getUserAddressAndPhone();
                        // Both times start at the current moment, in the exact form OnBtnOkClick
                        // parses.
                        basketStep1DataOraTxt.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                        basketStep1EndDataOraTxt.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

                        basketStep1AddressTitleTxt.Text = oco_deliver_to;
                        basketStep1Title2Txt.Text = oco_delivery_hour;
                        basketStep1Title3Txt.Text = oco_end_time;

                        // Tapping the start field opens a dialog with date and time pickers; OK
                        // writes the chosen values back in that same form.
                        basketStep1DataOraTxt.Click += (sender, e) =>
                        {
                            EditText txtDataOraPicker = (EditText)sender;
                            AlertDialog.Builder builderPickerTime = new AlertDialog.Builder(this);
                            AlertDialog popupWindowTime = builderPickerTime.Create();

                            // The root layout is passed only for layout parameters; the dialog
                            // takes the view.
                            View entryLayoutTime = inflater.Inflate(Resource.Layout.mybasket_date_layout, MyBasketModulebg, false);
                            popupWindowTime.SetView(entryLayoutTime, 0, 0, 0, 0);

                            DatePicker datePicker = entryLayoutTime.FindViewById<DatePicker>(Resource.Id.date_picker);
                            TimePicker timePicker = entryLayoutTime.FindViewById<TimePicker>(Resource.Id.time_picker);
                            Button btnTimeOk = entryLayoutTime.FindViewById<Button>(Resource.Id.btnTimeOk);
                            Button btnTimeCancel = entryLayoutTime.FindViewById<Button>(Resource.Id.btnTimeCancel);
                            if (Utils.selectedLanguage == "it")
                            {
                                // Only the Italian setting switches the time picker to 24-hour
                                // view; other languages keep the picker's default.
                                timePicker.SetIs24HourView(Java.Lang.Boolean.True);
                            }
                            btnTimeOk.Touch += (sender2, e2) =>
                            {
                                try
                                {
                                    Button btnSelectedTimeOk = (Button)sender2;
                                    if (e2.Event.Action == MotionEventActions.Down)
                                    {
                                        // Pressed tint on the button background, cleared on
                                        // release or cancel.
                                        btnSelectedTimeOk.Background.SetColorFilter(new Android.Graphics.Color(100, 100, 100), Android.Graphics.PorterDuff.Mode.Multiply);

                                    }
                                    if (e2.Event.Action == MotionEventActions.Cancel)
                                    {
                                        btnSelectedTimeOk.Background.ClearColorFilter();
                                    }
                                    if (e2.Event.Action == MotionEventActions.Up)
                                    {
                                        btnSelectedTimeOk.Background.ClearColorFilter();
                                        // Hour and minute are zero-padded and seconds are fixed at
                                        // 00. Example: 9 h 5 min on the picked date gives
                                        // yyyy-MM-dd 09:05:00, which ParseExact in OnBtnOkClick
                                        // accepts.
                                        string time = String.Format("{0}:{1}:{2}", timePicker.CurrentHour.ToString().PadLeft(2, '0'), timePicker.CurrentMinute.ToString().PadLeft(2, '0'), "00");
                                        basketStep1DataOraTxt.Text = datePicker.DateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " " + time;

                                        for (int j = 0; j < timePicker.ChildCount; j++)
                                        {
                                            if ((timePicker.GetChildAt(j) is EditText))
                                            {
                                                Console.WriteLine("vasfdad asd");
                                            }
                                        }
                                        // The picker closes only after the value is written.
                                        popupWindowTime.Dismiss();
                                    }
                                }
                                catch (Exception exc)
                                {
                                    Utils.writeToDeviceLog(exc);
                                }
                            };
                            btnTimeCancel.Touch += (sender1, e1) =>
                            {
                                try
                                {
                                    Button selectedBtn1 = (Button)sender1;
                                    if (e1.Event.Action == MotionEventActions.Down)
                                    {
                                        selectedBtn1.Background.SetColorFilter(new Android.Graphics.Color(100, 100, 100), Android.Graphics.PorterDuff.Mode.Multiply);
                                    }
                                    if (e1.Event.Action == MotionEventActions.Cancel)
                                    {
                                        selectedBtn1.Background.ClearColorFilter();
                                    }
                                    if (e1.Event.Action == MotionEventActions.Up)
                                    {
                                        selectedBtn1.Background.ClearColorFilter();
                                        // Cancel closes the picker without changing the field.
                                        popupWindowTime.Dismiss();
                                    }
                                }
                                catch (Exception exc)
                                {
                                    Utils.writeToDeviceLog(exc);
                                }
                            };
                            popupWindowTime.Show();
                            popupWindowTime.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                        };

                        // Same dialog for the end field, without the 24-hour switch.
                        basketStep1EndDataOraTxt.Click += (sender, e) =>
                        {
                            EditText txtDataOraPicker = (EditText)sender;
                            AlertDialog.Builder builderPickerTime = new AlertDialog.Builder(this);
                            AlertDialog popupWindowTime = builderPickerTime.Create();

                            View entryLayoutTime = inflater.Inflate(Resource.Layout.mybasket_date_layout, MyBasketModulebg, false);
                            popupWindowTime.SetView(entryLayoutTime, 0, 0, 0, 0);

                            DatePicker datePicker = entryLayoutTime.FindViewById<DatePicker>(Resource.Id.date_picker);
                            TimePicker timePicker = entryLayoutTime.FindViewById<TimePicker>(Resource.Id.time_picker);
                            Button btnTimeOk = entryLayoutTime.FindViewById<Button>(Resource.Id.btnTimeOk);
                            Button btnTimeCancel = entryLayoutTime.FindViewById<Button>(Resource.Id.btnTimeCancel);
                            
                            btnTimeOk.Touch += (sender2, e2) =>
                            {
                                try
                                {
                                    Button btnSelectedTimeOk = (Button)sender2;
                                    if (e2.Event.Action == MotionEventActions.Down)
                                    {
                                        btnSelectedTimeOk.Background.SetColorFilter(new Android.Graphics.Color(100, 100, 100), Android.Graphics.PorterDuff.Mode.Multiply);
                                    }
                                    if (e2.Event.Action == MotionEventActions.Cancel)
                                    {
                                        btnSelectedTimeOk.Background.ClearColorFilter();
                                    }
                                    if (e2.Event.Action == MotionEventActions.Up)
                                    {
                                        btnSelectedTimeOk.Background.ClearColorFilter();
                                        string time = String.Format("{0}:{1}:{2}", timePicker.CurrentHour.ToString().PadLeft(2, '0'), timePicker.CurrentMinute.ToString().PadLeft(2, '0'), "00");
                                        // Writes the end time in the same form as the start time.
                                        basketStep1EndDataOraTxt.Text = datePicker.DateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " " + time;
                                        popupWindowTime.Dismiss();
                                    }
                                }
                                catch (Exception exc)
                                {
                                    Utils.writeToDeviceLog(exc);
                                }
                            };
                            btnTimeCancel.Touch += (sender1, e1) =>
                            {
                                try
                                {
                                    Button selectedBtn1 = (Button)sender1;
                                    if (e1.Event.Action == MotionEventActions.Down)
                                    {
                                        selectedBtn1.Background.SetColorFilter(new Android.Graphics.Color(100, 100, 100), Android.Graphics.PorterDuff.Mode.Multiply);
                                    }
                                    if (e1.Event.Action == MotionEventActions.Cancel)
                                    {
                                        selectedBtn1.Background.ClearColorFilter();
                                    }
                                    if (e1.Event.Action == MotionEventActions.Up)
                                    {
                                        selectedBtn1.Background.ClearColorFilter();
                                        popupWindowTime.Dismiss();
                                    }
                                }
                                catch (Exception exc)
                                {
                                    Utils.writeToDeviceLog(exc);
                                }
                            };
                            popupWindowTime.Show();
                            popupWindowTime.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                        };
                        // Sending requires at least one basket item; otherwise a toast asks for a
                        // product, for it and en only.
                        basketStep1ConfirmBtn.Click += (sender, e) =>
                        {
                            try
                            {
                                if (Utils.BasketItems == null || Utils.BasketItems.Count < 1)
                                {
                                    if (Utils.selectedLanguage == "it")
                                    {
                                        Toast.MakeText(this, "Seleziona almento un prodotto", ToastLength.Long).Show();
                                    }
                                    else if (Utils.selectedLanguage == "en")
                                    {
                                        Toast.MakeText(this, "Select at least one product", ToastLength.Long).Show();
                                    }
                                }
                                else
                                {
                                    //send order - step 2
                                    AlertDialog.Builder builderOk = new AlertDialog.Builder(this);
                                    // Opens the contact dialog. Its controls are kept in fields so
                                    // OnBtnOkClick can read and check them.
                                    AlertDialog popupWindowConfirm = builderOk.Create();

                                    LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                                    View v = layoutInflater.Inflate(Resource.Layout.popup_mybasket_module_layout, null, false);

                                    popupWindowConfirm.SetView(v, 0, 0, 0, 0);
                                    popupContentLayout = v.FindViewById<LinearLayout>(Resource.Id.popupContentLayout);
                                    txtName = v.FindViewById<EditText>(Resource.Id.txtName);
                                    txtMobile = v.FindViewById<EditText>(Resource.Id.txtMobile);
                                    txtEmail = (EditText)v.FindViewById(Resource.Id.txtEmail);
                                    btnPopupOk = v.FindViewById<Button>(Resource.Id.btnPopupOk);
                                    btnPopupCancel = v.FindViewById<Button>(Resource.Id.btnPopupCancel);
                                    TextView popupLabel = v.FindViewById<TextView>(Resource.Id.popupLabel);
                                    TextView popupLabelMobile = v.FindViewById<TextView>(Resource.Id.popupLabelMobile);
                                    TextView popupLabelEmail = v.FindViewById<TextView>(Resource.Id.popupLabelEmail);
                                    txtName.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                                    txtMobile.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                                    txtEmail.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                                    btnPopupOk.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                                    btnPopupCancel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);


                                    // Labels are set for it and en; the leading * marks required
                                    // fields.
                                    if (Utils.selectedLanguage == "it")
                                    {
                                        btnPopupCancel.Text = "Esci";
                                        popupLabel.Text = "*Nome";
                                        popupLabelMobile.Text = "*Telefono";
                                        popupLabelEmail.Text = "*Email";

                                    }
                                    else if (Utils.selectedLanguage == "en")
                                    {
                                        btnPopupCancel.Text = "Cancel";
                                        popupLabel.Text = "*Name";
                                        popupLabelMobile.Text = "*Phone";
                                        popupLabelEmail.Text = "*E-mail";
                                    }

                                    // Name, phone and email are prefilled from the stored user
                                    // info when present.
                                    if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject.HasValues)
                                    {
                                        if (Utils.userInfoJsonObject["email"] != null)
                                        {
                                            txtEmail.Text = Utils.userInfoJsonObject["email"].ToString();

                                        }
                                        if (Utils.userInfoJsonObject["mobileNumber"] != null)
                                        {
                                            txtMobile.Text = Utils.userInfoJsonObject["mobileNumber"].ToString();
                                        }
                                        if (Utils.userInfoJsonObject["name"] != null)
                                        {
                                            txtName.Text = Utils.userInfoJsonObject["name"].ToString();
                                        }


                                    }

                                    popupWindowConfirm.Show();
                                    popupWindowConfirm.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                                    // The handler receives the dialog so it can close it after a
                                    // successful send.
                                    btnPopupOk.Click += (sender2, e2) => OnBtnOkClick(sender2, e2, popupWindowConfirm);

                                    // Cancel only closes the dialog; nothing is sent.
                                    btnPopupCancel.Click += delegate
                                    {
                                        try
                                        {
                                            Console.WriteLine("Cancel");
                                            popupWindowConfirm.Dismiss();

                                        }
                                        catch (Exception exc)
                                        {
                                            Utils.writeToDeviceLog(exc);
                                        }
                                    };
                                }

                            }
                            catch (System.Exception exc)
                            {
                                Utils.writeToDeviceLog(exc);
                            }
                        };

                        // The form is added under the editable rows drawn by addOrderLines.
                        this.basketBottomContentLayout.AddView(entryLayout1);
                        break;

                    // Step 2, sent and waiting: shows the saved request's items, time and address
                    // with the pending status.
                    case 2:
                        if (System.IO.Directory.Exists(Utils.PersonalFolder + "/Orders") && System.IO.File.Exists(Utils.PersonalFolder + "/Orders/" + orderFileName))
                        {
                            // The file holds the JSON body that sendOrderThroughAPI posted, so
                            // orderItems, orderTime and deliveryAddress are read back from it.
                            string file = System.IO.File.ReadAllText(Utils.PersonalFolder + "/Orders/" + orderFileName);
                            JObject jsonOrderObject = JObject.Parse(file);

                            // Order lines are drawn from the file, replacing the editable basket
                            // rows.
                            List<OrderBasketItem> orderItems = gerOrderItemsFromJson(jsonOrderObject);
                            addOrderLinesNonEditable(orderItems);
                            string requestTime;
                            string requestAddress;
                            // requestTime comes from the file's orderTime, the moment the order
                            // was sent.
                            getTimeAndAddressFromJson(out requestTime, out requestAddress, jsonOrderObject);
                            // Step 2 layout with three title and description pairs.
                            View entryLayout2 = inflater.Inflate(Resource.Layout.mybasket_order_step2_layout, basketBottomContentLayout, false);
                            TextView basketStep2Title1Txt = entryLayout2.FindViewById<TextView>(Resource.Id.basketStep2Title1Txt);
                            TextView basketStep2Title2Txt = entryLayout2.FindViewById<TextView>(Resource.Id.basketStep2Title2Txt);
                            TextView basketStep2Title3Txt = entryLayout2.FindViewById<TextView>(Resource.Id.basketStep2Title3Txt);
                            TextView basketStep2Desc1Txt = entryLayout2.FindViewById<TextView>(Resource.Id.basketStep2Desc1Txt);
                            TextView basketStep2Desc2Txt = entryLayout2.FindViewById<TextView>(Resource.Id.basketStep2Desc2Txt);
                            TextView basketStep2Desc3Txt = entryLayout2.FindViewById<TextView>(Resource.Id.basketStep2Desc3Txt);
                            
                            basketStep2Title1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep2Title2Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep2Title3Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep2Desc1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep2Desc2Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep2Desc3Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);

                            
                            // Titles take label texts; the status line shows oco_pending.
                            basketStep2Title1Txt.Text = oco_user_time_request;
                            basketStep2Title2Txt.Text =oco_status;
                            basketStep2Title3Txt.Text = oco_deliver_to;
                            basketStep2Desc2Txt.Text = oco_pending;
                            basketStep2Desc1Txt.Text = requestTime;
                            basketStep2Desc3Txt.Text = requestAddress;
                            this.basketBottomContentLayout.AddView(entryLayout2);
                        }
                        break;
                    // Step 3, confirmed: the same header data plus the confirmed time, and buttons
                    // to cancel or to confirm pickup.
                    case 3:

                        if (System.IO.Directory.Exists(Utils.PersonalFolder + "/Orders") && System.IO.File.Exists(Utils.PersonalFolder + "/Orders/" + orderFileName))
                        {
                            string file = System.IO.File.ReadAllText(Utils.PersonalFolder + "/Orders/" + orderFileName);
                            JObject jsonOrderObject = JObject.Parse(file);

                            List<OrderBasketItem> orderItems = gerOrderItemsFromJson(jsonOrderObject);
                            addOrderLinesNonEditable(orderItems);
                            string requestTime;
                            string requestAddress;
                            getTimeAndAddressFromJson(out requestTime, out requestAddress, jsonOrderObject);
                            View entryLayout3 = inflater.Inflate(Resource.Layout.mybasket_order_step3_layout, basketBottomContentLayout, false);

                            TextView basketStep3Title1Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Title1Txt);
                            TextView basketStep3Title2Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Title2Txt);
                            TextView basketStep3Title3Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Title3Txt);
                            TextView basketStep3Title3_1Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Title3_1Txt);
                            TextView basketStep3Desc1Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Desc1Txt);
                            TextView basketStep3Desc2Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Desc2Txt);
                            TextView basketStep3Desc3Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Desc3Txt);
                            TextView basketStep3Desc3_1Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Desc3_1Txt);
                            Button btnCancelOrderTxt = entryLayout3.FindViewById<Button>(Resource.Id.btnCancelOrderTxt);
                            Button btnConfirmPickupOrderTxt = entryLayout3.FindViewById<Button>(Resource.Id.btnConfirmPickupOrderTxt);

                            basketStep3Title1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title2Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title3Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title3_1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            
                            basketStep3Desc1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc2Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc3Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc3_1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            btnCancelOrderTxt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            btnConfirmPickupOrderTxt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);

                            // Labels for step 3: user time request, confirmed hour, status and
                            // delivery address, with oco_confirmed as the status text.
                            basketStep3Title1Txt.Text = oco_user_time_request;
                            basketStep3Title2Txt.Text = oco_confirmed_hour;
                            basketStep3Title3Txt.Text = oco_status;
                            basketStep3Title3_1Txt.Text = oco_deliver_to;
                            basketStep3Desc3Txt.Text = oco_confirmed;
                            btnCancelOrderTxt.Text = oco_cancel;
                            btnConfirmPickupOrderTxt.Text = oco_pick_from_shop;
                            // Confirm-time files are named confirmTime-<orderId>.txt, so
                            // details[1] is the order id, and only this order's file supplies the
                            // times. If the OrdersConfirmTime folder does not exist, GetFiles
                            // throws, the exception is logged, and the panel is not added.
                            foreach (string file1 in System.IO.Directory.GetFiles(Utils.PersonalFolder+ "/OrdersConfirmTime"))
                            {
                                System.IO.FileInfo fileInfo = new System.IO.FileInfo(file1);
                                string infoFileName = fileInfo.Name;
                                string[] details = infoFileName.Split('-', '.');
                                int id = 0;
                                if (details != null && details.Length > 1)
                                {
                                    int.TryParse(details[1], out id);
                                }
                                if (id == orderId)
                                {
                                    // The path rebuilt from orderId names the same file as file1
                                    // once the ids match.
                                    if (System.IO.File.Exists(Utils.PersonalFolder + "/OrdersConfirmTime/confirmTime-" + orderId + ".txt"))
                                    {
                                        string[] textAll = System.IO.File.ReadAllLines(file1);
                                        if (textAll.Length > 0)
                                        {
                                            basketStep3Desc1Txt.Text = requestTime;
                                            basketStep3Desc2Txt.Text = textAll[0];
                                            basketStep3Desc3_1Txt.Text = requestAddress;
                                        }
                                    }
                                }
                            }


                            // Sends the oco_canceled status for this order to the server. Nothing
                            // local changes here, so the panel stays at step 3 until OnResume
                            // moves the order file.
                            btnCancelOrderTxt.Touch += delegate(object sender, View.TouchEventArgs e)
                            {
                                try
                                {
                                    Button selectedBtn1 = (Button)sender;
                                    if (e.Event.Action == MotionEventActions.Down)
                                    {
                                        // The pressed tint multiplies by (110,215,215): green and
                                        // blue stay near full, and red drops to about 43%.
                                        selectedBtn1.Background.SetColorFilter(new Android.Graphics.Color(110, 215, 215), Android.Graphics.PorterDuff.Mode.Multiply);
                                    }
                                    if (e.Event.Action == MotionEventActions.Cancel)
                                    {
                                        selectedBtn1.Background.ClearColorFilter();
                                    }
                                    if (e.Event.Action == MotionEventActions.Up)
                                    {
                                        selectedBtn1.Background.ClearColorFilter();

                                        // Status codes sent to the server use the same oco_ names
                                        // as the notifications.
                                        string thisStatus = "oco_canceled";

                                        // Each status update uses a new device order number, built
                                        // from the user id and
                                        // Utils.getAndSetCurrentOrderNumber().
                                        string orderDeviceOrdNum = Utils.userId + "_" + Utils.getAndSetCurrentOrderNumber().ToString();
                                        sendOrderThroughAPIStep4(orderDeviceOrdNum, thisStatus, orderId.ToString());
                                    }
                                }
                                catch (Exception exc)
                                {
                                    Utils.writeToDeviceLog(exc);
                                }
                            };

                            btnConfirmPickupOrderTxt.Touch += delegate(object sender, View.TouchEventArgs e1)
                            {
                                try
                                {
                                    Button selectedBtn = (Button)sender;
                                    if (e1.Event.Action == MotionEventActions.Down)
                                    {
                                        selectedBtn.Background.SetColorFilter(new Android.Graphics.Color(110, 215, 215), Android.Graphics.PorterDuff.Mode.Multiply);
                                    }
                                    if (e1.Event.Action == MotionEventActions.Cancel)
                                    {
                                        selectedBtn.Background.ClearColorFilter();
                                    }
                                    if (e1.Event.Action == MotionEventActions.Up)
                                    {
                                        selectedBtn.Background.ClearColorFilter();

                                        string thisStatus = "oco_confirm_pickup";

                                        string orderDeviceOrdNum = Utils.userId + "_" + Utils.getAndSetCurrentOrderNumber().ToString();
                                        sendOrderThroughAPIStep4(orderDeviceOrdNum, thisStatus, orderId.ToString());
                                    }
                                }
                                catch (Exception exc)
                                {
                                    Utils.writeToDeviceLog(exc);
                                }
                            };

                            // The panel is added only after both button handlers are attached.
                            this.basketBottomContentLayout.AddView(entryLayout3);
                        }

                        break;

                   
                    // Step 4, reached from oco_ready: shows delivery, confirmed and pickup times
                    // with the oco_ready_pickup status text.
                    case 4:
                          if (System.IO.Directory.Exists(Utils.PersonalFolder + "/Orders") && System.IO.File.Exists(Utils.PersonalFolder + "/Orders/" + orderFileName))
                        {
                            string file = System.IO.File.ReadAllText(Utils.PersonalFolder + "/Orders/" + orderFileName);
                            JObject jsonOrderObject = JObject.Parse(file);

                            List<OrderBasketItem> orderItems = gerOrderItemsFromJson(jsonOrderObject);
                            addOrderLinesNonEditable(orderItems);
                            string requestTime;
                            string requestAddress;
                            getTimeAndAddressFromJson(out requestTime, out requestAddress, jsonOrderObject);

                            // The step 4 layout adds a fourth title and description row for the
                            // pickup time.
                            View entryLayout4 = inflater.Inflate(Resource.Layout.mybasket_order_step4_layout, basketBottomContentLayout, false);

                            TextView basketStep3Title1Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Title1Txt);
                            TextView basketStep3Title2Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Title2Txt);
                            TextView basketStep3Title3Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Title3Txt);
                            TextView basketStep3Title4Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Title4Txt);
                            TextView basketStep3Title3_1Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Title3_1Txt);
                            TextView basketStep3Desc1Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Desc1Txt);
                            TextView basketStep3Desc2Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Desc2Txt);
                            TextView basketStep3Desc3Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Desc3Txt);
                            TextView basketStep3Desc4Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Desc4Txt);
                            TextView basketStep3Desc3_1Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Desc3_1Txt);
                            
                            basketStep3Title1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title2Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title3Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title4Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title3_1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);

                            basketStep3Desc1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc2Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc3Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc4Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc3_1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);

                            
                            // Title rows: delivery hour, confirmed hour, pickup time, status and
                            // address.
                            basketStep3Title1Txt.Text = oco_delivery_hour;
                            basketStep3Title2Txt.Text = oco_confirmed_hour;
                            basketStep3Title3Txt.Text = oco_pick_up_time;
                            basketStep3Title4Txt.Text = oco_status;
                            basketStep3Title3_1Txt.Text = oco_deliver_to;
                            basketStep3Desc4Txt.Text = oco_ready_pickup;

                            foreach (string file1 in System.IO.Directory.GetFiles(Utils.PersonalFolder + "/OrdersConfirmTime"))
                            {
                                System.IO.FileInfo fileInfo = new System.IO.FileInfo(file1);
                                string infoFileName = fileInfo.Name;
                                string[] details = infoFileName.Split('-', '.');
                                int id = 0;
                                if (details != null && details.Length > 1)
                                {
                                    int.TryParse(details[1], out id);
                                }
                                if (id == orderId)
                                {
                                    if (System.IO.File.Exists(Utils.PersonalFolder + "/OrdersConfirmTime/confirmTime-" + orderId + ".txt"))
                                    {
                                        string[] textAll = System.IO.File.ReadAllLines(file1);
                                        if (textAll.Length > 1)
                                        {
                                            basketStep3Desc1Txt.Text = requestTime;
                                            basketStep3Desc2Txt.Text = textAll[0];
                                            basketStep3Desc3Txt.Text = textAll[1];
                                            basketStep3Desc3_1Txt.Text = requestAddress;
                                        }
                                        else
                                        {
                                            basketStep3Desc1Txt.Text = requestTime;
                                            basketStep3Desc2Txt.Text = string.Empty;
                                            basketStep3Desc3Txt.Text = textAll[0];
                                            basketStep3Desc3_1Txt.Text = requestAddress;
                                        }
                                    }
                                }
                            }

                            this.basketBottomContentLayout.AddView(entryLayout4);
                        }

                        break;

                    // Step 5, cancelled: shows the request data with the oco_cancelled text and no
                    // buttons.
                    case 5:

                        if (System.IO.Directory.Exists(Utils.PersonalFolder + "/Orders") && System.IO.File.Exists(Utils.PersonalFolder + "/Orders/" + orderFileName))
                        {
                            string file = System.IO.File.ReadAllText(Utils.PersonalFolder + "/Orders/" + orderFileName);
                            JObject jsonOrderObject = JObject.Parse(file);

                            List<OrderBasketItem> orderItems = gerOrderItemsFromJson(jsonOrderObject);
                            addOrderLinesNonEditable(orderItems);
                            string requestTime;
                            string requestAddress;
                            getTimeAndAddressFromJson(out requestTime, out requestAddress, jsonOrderObject);

                            // Step 5 has its own layout, without buttons.
                            View entryLayout4 = inflater.Inflate(Resource.Layout.mybasket_order_step5_layout, basketBottomContentLayout, false);

                            TextView basketStep3Title1Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Title1Txt);
                            TextView basketStep3Title2Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Title2Txt);
                            TextView basketStep3Title3Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Title3Txt);
                            TextView basketStep3Title3_1Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Title3_1Txt);
                            TextView basketStep3Desc1Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Desc1Txt);
                            TextView basketStep3Desc2Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Desc2Txt);
                            TextView basketStep3Desc3Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Desc3Txt);
                            TextView basketStep3Desc3_1Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Desc3_1Txt);
                            
                            basketStep3Title1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title2Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title3Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title3_1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);

                            basketStep3Desc1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc2Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc3Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc3_1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            
                            basketStep3Title1Txt.Text = oco_user_time_request;
                            basketStep3Title2Txt.Text = oco_delivery_hour;
                            basketStep3Title3Txt.Text = oco_status;
                            basketStep3Title3_1Txt.Text = oco_deliver_to;
                            basketStep3Desc3Txt.Text = oco_cancelled;

                            foreach (string file1 in System.IO.Directory.GetFiles(Utils.PersonalFolder + "/OrdersConfirmTime"))
                            {
                                System.IO.FileInfo fileInfo = new System.IO.FileInfo(file1);
                                string infoFileName = fileInfo.Name;
                                string[] details = infoFileName.Split('-', '.');
                                int id = 0;
                                if (details != null && details.Length > 1)
                                {
                                    int.TryParse(details[1], out id);
                                }
                                if (id == orderId)
                                {
                                    if (System.IO.File.Exists(Utils.PersonalFolder + "/OrdersConfirmTime/confirmTime-" + orderId + ".txt"))
                                    {
                                        string[] textAll = System.IO.File.ReadAllLines(file1);
                                        if (textAll.Length > 0)
                                        {
                                            basketStep3Desc1Txt.Text = requestTime;
                                            basketStep3Desc2Txt.Text = textAll[0];
                                            basketStep3Desc3_1Txt.Text = requestAddress;
                                        }
                                    }
                                }
                            }
                            this.basketBottomContentLayout.AddView(entryLayout4);
                        }
                        break;

                    // Step 6 reuses the step 3 layout with both buttons removed and the
                    // confirm-pickup text.
                    case 6:

                        if (System.IO.Directory.Exists(Utils.PersonalFolder + "/Orders") && System.IO.File.Exists(Utils.PersonalFolder + "/Orders/" + orderFileName))
                        {
                            string file = System.IO.File.ReadAllText(Utils.PersonalFolder + "/Orders/" + orderFileName);
                            JObject jsonOrderObject = JObject.Parse(file);

                            List<OrderBasketItem> orderItems = gerOrderItemsFromJson(jsonOrderObject);
                            addOrderLinesNonEditable(orderItems);
                            string requestTime;
                            string requestAddress;
                            getTimeAndAddressFromJson(out requestTime, out requestAddress, jsonOrderObject);
                            View entryLayout3 = inflater.Inflate(Resource.Layout.mybasket_order_step3_layout, basketBottomContentLayout, false);

                            TextView basketStep3Title1Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Title1Txt);
                            TextView basketStep3Title2Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Title2Txt);
                            TextView basketStep3Title3Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Title3Txt);
                            TextView basketStep3Title3_1Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Title3_1Txt);
                            TextView basketStep3Desc1Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Desc1Txt);
                            TextView basketStep3Desc2Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Desc2Txt);
                            TextView basketStep3Desc3Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Desc3Txt);
                            TextView basketStep3Desc3_1Txt = entryLayout3.FindViewById<TextView>(Resource.Id.basketStep3Desc3_1Txt);
                            Button btnCancelOrderTxt = entryLayout3.FindViewById<Button>(Resource.Id.btnCancelOrderTxt);
                            Button btnConfirmPickupOrderTxt = entryLayout3.FindViewById<Button>(Resource.Id.btnConfirmPickupOrderTxt);

                            basketStep3Title1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title2Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title3Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title3_1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc2Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc3Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc3_1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);


                            basketStep3Title1Txt.Text = oco_user_time_request;
                            basketStep3Title2Txt.Text = oco_confirmed_hour;
                            basketStep3Title3Txt.Text = oco_status;
                            basketStep3Title3_1Txt.Text = oco_deliver_to;
                            basketStep3Desc3Txt.Text = oco_confirm_pickup;

                            // Gone also frees the buttons' space, so no further status can be sent
                            // from this step.
                            btnConfirmPickupOrderTxt.Visibility = ViewStates.Gone;
                            btnCancelOrderTxt.Visibility = ViewStates.Gone;

                            foreach (string file1 in System.IO.Directory.GetFiles(Utils.PersonalFolder + "/OrdersConfirmTime"))
                            {
                                System.IO.FileInfo fileInfo = new System.IO.FileInfo(file1);
                                string infoFileName = fileInfo.Name;
                                string[] details = infoFileName.Split('-', '.');
                                int id = 0;
                                if (details != null && details.Length > 1)
                                {
                                    int.TryParse(details[1], out id);
                                }
                                if (id == orderId)
                                {
                                    if (System.IO.File.Exists(Utils.PersonalFolder + "/OrdersConfirmTime/confirmTime-" + orderId + ".txt"))
                                    {
                                        string[] textAll = System.IO.File.ReadAllLines(file1);
                                        if (textAll.Length > 0)
                                        {
                                            basketStep3Desc1Txt.Text = requestTime;
                                            basketStep3Desc2Txt.Text = textAll[0];
                                            basketStep3Desc3_1Txt.Text = requestAddress;

                                        }
                                    }
                                }
                            }
                            this.basketBottomContentLayout.AddView(entryLayout3);
                        }
                        break;

                    // Step 7, reached from oco_ready_pickup, shows the same panel as step 4.
                    case 7:
                        if (System.IO.Directory.Exists(Utils.PersonalFolder + "/Orders") && System.IO.File.Exists(Utils.PersonalFolder + "/Orders/" + orderFileName))
                        {

                            string file = System.IO.File.ReadAllText(Utils.PersonalFolder + "/Orders/" + orderFileName);
                            JObject jsonOrderObject = JObject.Parse(file);

                            List<OrderBasketItem> orderItems = gerOrderItemsFromJson(jsonOrderObject);
                            addOrderLinesNonEditable(orderItems);
                            string requestTime;
                            string requestAddress;
                            getTimeAndAddressFromJson(out requestTime, out requestAddress, jsonOrderObject);
                            View entryLayout4 = inflater.Inflate(Resource.Layout.mybasket_order_step4_layout, basketBottomContentLayout, false);

                            TextView basketStep3Title1Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Title1Txt);
                            TextView basketStep3Title2Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Title2Txt);
                            TextView basketStep3Title3Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Title3Txt);
                            TextView basketStep3Title4Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Title4Txt);
                            TextView basketStep3Title3_1Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Title3_1Txt);
                            TextView basketStep3Desc1Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Desc1Txt);
                            TextView basketStep3Desc2Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Desc2Txt);
                            TextView basketStep3Desc3Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Desc3Txt);
                            TextView basketStep3Desc4Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Desc4Txt);
                            TextView basketStep3Desc3_1Txt = entryLayout4.FindViewById<TextView>(Resource.Id.basketStep3Desc3_1Txt);

                            basketStep3Title1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title2Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title3Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title4Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Title3_1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);

                            basketStep3Desc1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc2Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc3Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc4Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
                            basketStep3Desc3_1Txt.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);

                            
                            basketStep3Title1Txt.Text = oco_delivery_hour;
                            basketStep3Title2Txt.Text = oco_confirmed_hour;
                            basketStep3Title3Txt.Text = oco_pick_up_time;
                            basketStep3Title4Txt.Text = oco_status;
                            basketStep3Title3_1Txt.Text = oco_deliver_to;
                            basketStep3Desc4Txt.Text = oco_ready_pickup;
                            basketStep3Desc4Txt.Text = oco_ready_pickup;

                            foreach (string file1 in System.IO.Directory.GetFiles(Utils.PersonalFolder + "/OrdersConfirmTime"))
                            {
                                System.IO.FileInfo fileInfo = new System.IO.FileInfo(file1);
                                string infoFileName = fileInfo.Name;
                                string[] details = infoFileName.Split('-', '.');
                                int id = 0;
                                if (details != null && details.Length > 1)
                                {
                                    int.TryParse(details[1], out id);
                                }
                                if (id == orderId)
                                {
                                    if (System.IO.File.Exists(Utils.PersonalFolder + "/OrdersConfirmTime/confirmTime-" + orderId + ".txt"))
                                    {
                                        string[] textAll = System.IO.File.ReadAllLines(file1);
                                        if (textAll.Length > 1)
                                        {
                                            basketStep3Desc1Txt.Text = requestTime;
                                            basketStep3Desc2Txt.Text = textAll[0];
                                            basketStep3Desc3Txt.Text = textAll[1];
                                            basketStep3Desc3_1Txt.Text = requestAddress;
                                        }
                                        else
                                        {
                                            basketStep3Desc1Txt.Text = requestTime;
                                            basketStep3Desc2Txt.Text = string.Empty;
                                            basketStep3Desc3Txt.Text = textAll[0];
                                            basketStep3Desc3_1Txt.Text = requestAddress;
                                        }
                                    }
                                }
                            }
                            this.basketBottomContentLayout.AddView(entryLayout4);
                        }

                        break;

                    // Any other step, including 0 from a file name whose step does not parse,
                    // leaves the panel empty.
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }

        }

        /// <summary>
        /// Checks the contact dialog, updates the user record, then builds the order from the
        /// basket and the step 1 form and sends it. Only the first failing check is reported: a red
        /// hint on an empty field, or an error for a bad email.
        /// </summary>
        private void OnBtnOkClick(object sender, EventArgs e, AlertDialog popupWindowConfirm)
        {
            
            string badEmail = string.Empty;
            string badMobile = string.Empty;
            string badName = string.Empty;
            string badEmailValid = string.Empty;
            string pleasewait = string.Empty;

            // Messages exist for it and en; other languages get empty hints.
            if (Utils.selectedLanguage == "it")
            {
                badName = "Compilare il Nome";
                badMobile = "Compilare il Telefono";
                badEmail = "Compilare il Email";
                badEmailValid = "Inserire una Email valida";
                pleasewait = "Attendere";
            }
            else if (Utils.selectedLanguage == "en")
            {
                badName = "Fill in the Name";
                badMobile = "Fill in the Phone";
                badEmail = "Fill in the Email";
                badEmailValid = "Enter a valid Email";
                pleasewait = "Await";
            }

            // Values are trimmed before checking, so text made only of spaces counts as empty.
            string email = txtEmail.Text.Trim();
            string mobile = txtMobile.Text.Trim();
            string name = txtName.Text.Trim();
            RegexUtilities regexUtilities = new RegexUtilities();

            // Checks run in order: name, phone, email, then email format. The red hint is visible
            // because the failing field is empty.
            if (string.IsNullOrEmpty(name))
            {
                txtName.Hint = badName;
                txtName.SetHintTextColor(Android.Graphics.Color.ParseColor("#ff0000"));
            }
            else if (string.IsNullOrEmpty(mobile))
            {
                txtMobile.Hint = badMobile;
                txtMobile.SetHintTextColor(Android.Graphics.Color.ParseColor("#ff0000"));
            }
            else if (string.IsNullOrEmpty(email))
            {
                txtEmail.Hint = badEmail;
                txtEmail.SetHintTextColor(Android.Graphics.Color.ParseColor("#ff0000"));
            }
            else if (!regexUtilities.IsValidEmail(email))
            {
                Utils.displayError(badEmailValid, this);
            }
            else
            {
                // User details are posted first. A failure there is only logged, and the order is
                // still sent.
                UpdateUserInfo(txtName.Text, txtMobile.Text, txtEmail.Text);
                // Progress dialog shown while the order is sent.
                ProgressDialog bar = ProgressDialog.Show(this, string.Empty, pleasewait, false);
                // The device order number has the form <userId>_<counter>.
                string orderDeviceOrdNum = Utils.userId+"_" + Utils.getAndSetCurrentOrderNumber().ToString();
                int totalQty = 0;
                // Totals are read back from the labels updateTotals wrote, so they match the rows
                // on screen.
                int.TryParse(totalQuantityLabel.Text, out totalQty);
                double totalPrice = 0;
                string totalCurrency = string.Empty;

                // ParseExact needs exactly yyyy-MM-dd HH:mm:ss and throws FormatException for any
                // other text.
                DateTime userRequestedTime = DateTime.ParseExact(basketStep1DataOraTxt.Text, "yyyy-MM-dd HH:mm:ss",
                                System.Globalization.CultureInfo.InvariantCulture);

                DateTime userRequestedEndTime = DateTime.ParseExact(basketStep1EndDataOraTxt.Text, "yyyy-MM-dd HH:mm:ss",
                                System.Globalization.CultureInfo.InvariantCulture);

                // orderTime is the current moment; steps 2 to 7 later show it as the request time.
                string orderTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                // The address is sent as the field holds it, including the name and phone if they
                // were prefilled.
                string orderAddress = basketStep1AddressTxt.Text;
                // New orders always start as oco_pending.
                string status = "oco_pending";
                int catalog = catalogId;
                // A non-numeric user id gives user 0.
                int user=0;
                int.TryParse(Utils.userId,out user);
                string orderItems = "[";

                // Formatting the parsed times again gives the same yyyy-MM-dd HH:mm:ss text in the
                // invariant culture.
                string userRequestedTimeString = userRequestedTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                string userRequestedEndTimeString = userRequestedEndTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

                // Splits the total label into number and currency. Example: "9.00 EUR" gives 9.00
                // and EUR, while "9.00 " with no currency gives 9.00 and an empty currency.
                // double.TryParse uses the current culture, the same one that formatted the label.
                string[] totalPrices = totalPriceLabel.Text.Split(new char[] { ' ' });
                if (totalPrices != null && totalPrices.Length > 0)
                {
                    if (totalPrices.Length > 1)
                    {
                        double.TryParse(totalPrices[0].Trim(), out totalPrice);
                        totalCurrency = totalPrices[1].Trim();
                    }
                    else
                    {
                        double.TryParse(totalPrices[0].Trim(), out totalPrice);
                    }

                }

                // Builds the orderItems JSON array by hand. Prices use the invariant culture, so
                // the decimal separator is always '.', and titles go through escapeJson. Example
                // for one item: [{"price": 2.5, "priceId": 7, "qty": 3, "currency": "EUR",
                // "title": "Tea", "product": 12}].
                for (int i = 0; i < Utils.BasketItems.Count; i++)
                {

                    orderItems += "{";
                    orderItems += "\"price\": " + Utils.BasketItems[i].Price.ToString(CultureInfo.InvariantCulture) + ", ";
                    orderItems += "\"priceId\": " + Utils.BasketItems[i].PriceId + ", ";
                    orderItems += "\"qty\": " + Utils.BasketItems[i].Quantity + ", ";
                    orderItems += "\"currency\": \"" + Utils.BasketItems[i].Currency + "\", ";
                    orderItems += "\"title\": \"" + escapeJson(Utils.BasketItems[i].Title) + "\", ";
                    orderItems += "\"product\": " + Utils.BasketItems[i].ProductId;
                    orderItems += "}";
                    // A comma goes between objects but not after the last one.
                    if (i < Utils.BasketItems.Count - 1)
                    {
                        orderItems += ", ";
                    }
                }
                orderItems += "]";
                // The send runs synchronously. The progress dialog and the contact dialog close
                // after it returns, whether or not it succeeded, since sendOrderThroughAPI handles
                // its own errors.
                sendOrderThroughAPI(orderDeviceOrdNum, totalQty, totalPrice, totalCurrency, orderTime, orderAddress, status, catalog, user, orderItems, userRequestedTimeString, userRequestedEndTimeString);
                bar.Dismiss();
                popupWindowConfirm.Dismiss();
            }
        }

        /// <summary>
        /// Writes the date in the short date pattern, immediately followed by the hour and a
        /// two-digit minute with no space between. Example: hour 9 and minute 5 give the time text
        /// 9:05.
        /// </summary>
        void UpdateDisplay()
        {
            string time = String.Format("{0}:{1}", hour, minute.ToString().PadLeft(2, '0'));
                            
            basketStep1DataOraTxt.Text = date.ToString("d")+time;
        }

        /// <summary>
        /// Picker callback: stores the chosen hour and minute and refreshes the field.
        /// </summary>
        void TimePickerCallback(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            hour = e.HourOfDay;
            minute = e.Minute;
            UpdateDisplay();
        }

        /// <summary>
        /// Picker callback: stores the chosen date and refreshes the field.
        /// </summary>
        void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            date = e.Date;
            UpdateDisplay();
        }

        /// <summary>
        /// Joins name, address and mobile number from the stored user info, putting a semicolon and
        /// two spaces before each later part. Example: name N, address A and phone P give "N;  A;
        /// P"; without a name the text starts with ";  A". Returns an empty string when there is no
        /// user info.
        /// </summary>
        private string getUserAddressAndPhone()
        {
            string storedAddress = string.Empty;
            try
            {
                if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject.HasValues)
                {
                    if (Utils.userInfoJsonObject["name"] != null)
                    {
                        storedAddress += Utils.userInfoJsonObject["name"].ToString();

                    }

                    if (Utils.userInfoJsonObject["address"] != null)
                    {
                        storedAddress = storedAddress +";  "+ Utils.userInfoJsonObject["address"].ToString();

                    }
                    if (Utils.userInfoJsonObject["mobileNumber"] != null)
                    {
                        storedAddress = storedAddress + ";  " + Utils.userInfoJsonObject["mobileNumber"].ToString();
                    }
                    
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
            return storedAddress;
        }
        
       
        /// <summary>
        /// Posts a new order as JSON, then stores the posted body as the step 2 file under the
        /// returned order id, shows step 2 and empties the basket. On any failure the error is
        /// logged, its message is shown, and the basket is kept.
        /// </summary>
        private void sendOrderThroughAPI(string deviceOrdNum, int totalQty, double totalPrice, string currency, string orderTime, string deliveryAddress, string status, int catalog, int user, string orderItems, string deliveryTime, string endDeliveryTime)
        {

            try
            {
                // The endpoint address comes from Consts.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Consts.API_SEND_ORDER_ADDRESS);

                request.ContentType = "application/json";

                request.Method = "POST";
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    // Currency and address go through escapeJson, totalPrice is written in the
                    // invariant culture, and orderItems is inserted as already-built JSON.
                    string json = "{\"deviceOrdNum\": \"" + deviceOrdNum + "\", \"totalQty\": " + totalQty + ", \"totalPrice\": " + totalPrice.ToString(CultureInfo.InvariantCulture) + ", \"currency\": \"" + escapeJson(currency) + "\", \"orderTime\": \"" + orderTime + "\", \"userRequestedTime\": \"" + deliveryTime + "\", \"userRequestedEndTime\": \"" + endDeliveryTime + "\", \"deliveryAddress\": \"" + escapeJson(deliveryAddress) + "\", \"status\": \"" + status + "\", \"catalog\": " + catalog + ", \"user\": " + user + ", \"orderItems\": " + orderItems + "}";

                    streamWriter.Write(json);
                    streamWriter.Flush();
                    // The request body is complete and closed before GetResponse sends the
                    // request.
                    streamWriter.Close();

                    // GetResponse throws WebException for HTTP error statuses, and the catch turns
                    // that into a message for the user.
                    var httpResponse = (HttpWebResponse)request.GetResponse();

                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        var result = streamReader.ReadToEnd();
                        // JObject.Parse throws on a reply that is not a JSON object, which also
                        // ends in the catch.
                        JObject jsonOrderObject = JObject.Parse(result);
                        // Without an orderId in the response, the file is saved as 0-2.txt.
                        string receivedOrderId = "0";
                        if (jsonOrderObject != null && jsonOrderObject["orderId"] != null)
                        {
                            receivedOrderId = jsonOrderObject["orderId"].ToString();
                        }


                        // Creates the Orders folder the first time an order is saved.
                        if (!System.IO.Directory.Exists(Utils.PersonalFolder + "/Orders"))
                        {
                            System.IO.Directory.CreateDirectory(Utils.PersonalFolder + "/Orders");
                        }

                        // The saved text is the request JSON, not the response. Steps 2 to 7 read
                        // items, orderTime and deliveryAddress from it, and the -2 suffix marks
                        // step 2.
                        System.IO.File.WriteAllText(Utils.PersonalFolder + "/Orders/" + receivedOrderId + "-2.txt", json);
                        // Stores the new id under the same orderId key that OnCreate reads.
                        base.Intent.PutExtra("orderId", receivedOrderId);

                        // Draws step 2 from the file just written.
                        setBottomContent(2, receivedOrderId + "-2.txt", string.Empty);
                        // The basket is cleared only after the file is written and step 2 is
                        // drawn.
                        Utils.BasketItems.Clear();
                    }
                }

            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
                Utils.displayMessage("Error", exc.Message, this);
            }
        }

        /// <summary>
        /// Returns value escaped for use inside a JSON string literal. JsonConvert.ToString wraps
        /// its result in double quotes, which Substring strips. Example: He said "hi" becomes He
        /// said \"hi\". Null is treated as empty and gives an empty string.
        /// </summary>
        private static string escapeJson(string value)
        {
            string quoted = Newtonsoft.Json.JsonConvert.ToString(value ?? string.Empty);
            return quoted.Substring(1, quoted.Length - 2);
        }

        /// <summary>
        /// Posts only a status to the order's URL, the base address plus /orderId. The response is
        /// parsed but changes nothing on screen or on disk, apart from making sure the Orders
        /// folder exists. Failures are only logged.
        /// </summary>
        private void sendOrderThroughAPIStep4(string deviceOrdNum, string status, string orderId)
        {

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Consts.API_SEND_ORDER_ADDRESS + "/" + orderId);

                request.ContentType = "application/json";

                request.Method = "POST";
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    // The body carries only the status.
                    string json = "{\"status\": \"" + status + "\" }";

                    streamWriter.Write(json);
                    streamWriter.Flush();
                    streamWriter.Close();

                    var httpResponse = (HttpWebResponse)request.GetResponse();

                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        var result = streamReader.ReadToEnd();
                        JObject jsonOrderObject = JObject.Parse(result);
                        string receivedOrderId = "0";
                        if (jsonOrderObject != null && jsonOrderObject["orderId"] != null)
                        {
                            receivedOrderId = jsonOrderObject["orderId"].ToString();
                        }


                        if (!System.IO.Directory.Exists(Utils.PersonalFolder + "/Orders"))
                        {
                            System.IO.Directory.CreateDirectory(Utils.PersonalFolder + "/Orders");
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }

        /// <summary>
        /// Turns the orderItems array of a saved order into OrderBasketItem objects. Each property
        /// is optional: a missing one keeps the item's default, and a number that does not parse
        /// becomes 0. Returns an empty list for null input or a missing or empty array, and the
        /// items built so far if an exception is logged.
        /// </summary>
        private List<OrderBasketItem> gerOrderItemsFromJson(JObject orderJsonObject)
        {
            List<OrderBasketItem> itemList = new List<OrderBasketItem>();
            try
            {
                if (orderJsonObject != null && orderJsonObject.HasValues && orderJsonObject["orderItems"] != null && orderJsonObject["orderItems"].HasValues)
                {
                    foreach (JToken productPrice in orderJsonObject["orderItems"])
                    {
                        OrderBasketItem item = new OrderBasketItem();
                        if (productPrice["price"] != null)
                        {
                            double productPricePrice;
                            double.TryParse(productPrice["price"].ToString(), out productPricePrice);

                            item.Price = productPricePrice;
                        }
                        if (productPrice["priceId"] != null)
                        {

                            int productPricePriceId;
                            int.TryParse(productPrice["priceId"].ToString(), out productPricePriceId);

                            item.PriceId = productPricePriceId;
                        }
                        if (productPrice["qty"] != null)
                        {

                            int productPriceQty;
                            int.TryParse(productPrice["qty"].ToString(), out productPriceQty);

                            item.Quantity = productPriceQty;
                        }
                        if (productPrice["currency"] != null)
                        {

                            item.Currency = productPrice["currency"].ToString();
                        }
                        if (productPrice["title"] != null)
                        {

                            item.Title = productPrice["title"].ToString();
                        }
                        if (productPrice["product"] != null)
                        {

                            int productPriceId;
                            int.TryParse(productPrice["product"].ToString(), out productPriceId);

                            item.ProductId = productPriceId;
                        }
                        // An item is added even when all its properties are missing, with default
                        // values.
                        itemList.Add(item);
                    }
                }
            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
            return itemList;
        }

        /// <summary>
        /// Reads orderTime, reformatted to yyyy-MM-dd HH:mm, and deliveryAddress as stored. Both
        /// outputs start empty, so a missing property leaves its output empty. An orderTime that
        /// does not match yyyy-MM-dd HH:mm:ss yields DateTime.MinValue formatted.
        /// </summary>
        private void getTimeAndAddressFromJson(out string requestTime, out string requestAddress, JObject orderJsonObject)
        {
            requestTime = string.Empty;
            requestAddress = string.Empty;
            try
            {
                if (orderJsonObject != null && orderJsonObject.HasValues && orderJsonObject["orderTime"] != null)
                {
                    string oTime = orderJsonObject["orderTime"].ToString().Trim();
                    
                    string showDateString = string.Empty;
                    if (oTime != null && oTime != string.Empty)
                    {
                        DateTime localDate;
                        DateTime.TryParseExact(oTime, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None, out localDate);

                        showDateString = localDate.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
                    }
                    requestTime = showDateString;
                }
                if (orderJsonObject != null && orderJsonObject.HasValues && orderJsonObject["deliveryAddress"] != null)
                {
                    requestAddress = orderJsonObject["deliveryAddress"].ToString();
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Slides the menu content 400 px to the right over 500 ms and closes the popup when the
        /// animation ends. TimeoutBeforeFinish also closes it after the same 500 ms, so whichever
        /// comes first closes it.
        /// </summary>
        private void OnMenuSliderImgClick(object sender, EventArgs e)
        {
            Thread timeThread = new Thread(new ThreadStart(TimeoutBeforeFinish));
            TranslateAnimation anim = new TranslateAnimation(0f, 400f, 0, 0f);
            anim.Duration = 500;
            view.StartAnimation(anim);
            anim.AnimationEnd += OnAniamtionEnd;
            timeThread.Start();
        }

        /// <summary>
        /// Closes the side menu once the slide-out animation has finished.
        /// </summary>
        private void OnAniamtionEnd(object sender, Animation.AnimationEndEventArgs e)
        {
            popupWindow.Dismiss();

        }

        /// <summary>
        /// Opens the PIN dialog used by the content entry. The user enters a four-digit PIN and a
        /// client name, and can pick or delete saved clients from the list. A valid PIN starts
        /// ContentLoaderActivity for that client.
        /// </summary>
        private void ShowPinPopUp()
        {
            try
            {
                LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
                // Inflated without a parent; the dialog takes it as its view.
                View v = layoutInflater.Inflate(Resource.Layout.showpin_layout, null, false);
                TextView please = v.FindViewById<TextView>(Resource.Id.textView1);
                TextView client = v.FindViewById<TextView>(Resource.Id.txtClients);
                TextView names = v.FindViewById<TextView>(Resource.Id.txtNameClients);
                // Stored in fields so OnSaveInstanceState and the restore in OnCreate can reach
                // them.
                this.pin = v.FindViewById<EditText>(Resource.Id.editText1);
                this.nameClient = v.FindViewById<EditText>(Resource.Id.nameClient);
                Button btnOk = (Button)v.FindViewById<Button>(Resource.Id.btnPopupOk);
                Button btnCancel = (Button)v.FindViewById<Button>(Resource.Id.btnPopupCancel);
                ListView listClients = v.FindViewById<ListView>(Resource.Id.listClients);
                this.pin.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                this.nameClient.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                btnOk.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                btnCancel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                please.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                names.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                client.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);


                string btnCancelString = string.Empty;
                string messagedelete = string.Empty;
                string messagePIN = string.Empty;
                string messageClient = string.Empty;
                string messageWrongPIN = string.Empty;
                string messageInternet = string.Empty;

                // Texts are set for it and en only.
                if (Utils.selectedLanguage == "it")
                {
                    please.Text = "Si prega di inserire il PIN:";
                    names.Text = "Nome del cliente:";
                    client.Text = "Elenco clienti:";
                    btnCancelString = "Esci";
                    messagedelete = "Vuoi eliminare il record?";
                    messagePIN = "Inserire PIN!";
                    messageClient = "Inserire il nome del cliente!";
                    messageWrongPIN = "PIN sbagliato";
                    messageInternet = "Nessuna connessione Internet!";

                }
                else if (Utils.selectedLanguage == "en")
                {
                    please.Text = "Please insert Pin number:";
                    names.Text = "Client name:";
                    client.Text = "List of Clients:";
                    btnCancelString = "Cancel";
                    messagedelete = "Do you want to delete the record?";
                    messagePIN = "Insert PIN!";
                    messageClient = "Insert client name!";
                    messageWrongPIN = "Wrong PIN";
                    messageInternet = "No Internet Connection!";

                }
                btnCancel.Text = btnCancelString;

                AlertDialog popupWindowPin = new AlertDialog.Builder(this).Create();
                // The transparent window background lets the layout's own background show, and a
                // tap outside does not close the dialog.
                popupWindowPin.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
                popupWindowPin.SetCanceledOnTouchOutside(false);
                popupWindowPin.SetView(v, 0, 0, 0, 0);
                // Saved clients are reloaded each time. A null result becomes an empty list, so
                // the adapter always has a list.
                Utils.clients = Utils.LoadClientModules4Loader();
                if (Utils.clients == null)
                {
                    Utils.clients = new List<ClientModules>();
                }
                PopupListAdapter adapterList = new PopupListAdapter(this, Utils.clients);
                listClients.Adapter = adapterList;

                // Tapping a saved client copies its name into the name field.
                listClients.ItemClick += (sender, e) => OnListItemClick(sender, e, nameClient);
                // A long press asks for confirmation, then removes that client by position, saves
                // the list and binds a new adapter so the list shows the change.
                listClients.ItemLongClick += (sender, e) =>
                {
                    listClients.InvalidateViews();

                    Android.App.AlertDialog alertDialog = new AlertDialog.Builder(this).Create();
                    alertDialog.SetMessage(messagedelete);
                    alertDialog.SetButton("OK", (sender1, e1) =>
                    {
                        // e.Position is the long-pressed row, which matches the index in
                        // Utils.clients because the adapter was built from that list.
                        Utils.clients.RemoveAt(e.Position);

                        Utils.SaveClientModules4Loader(this);
                        adapterList = new PopupListAdapter(this, Utils.clients);
                        listClients.Adapter = adapterList;
                    });

                    alertDialog.SetButton2(btnCancelString, (sender1, e1) =>
                    {

                        alertDialog.Dismiss();
                    });

                    alertDialog.Show();
                };
                // OK: an empty PIN or an empty name gets a red hint. When a name is given and an
                // internet connection is found, the PIN must pass Utils.checkPin and be exactly 4
                // characters long.
                btnOk.Click += (sender3, e3) =>
                {
                    if (this.pin.Text == string.Empty)
                    {
                        this.pin.Hint = messagePIN;
                        this.pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                    }
                    if (this.nameClient.Text == string.Empty)
                    {
                        this.nameClient.Hint = messageClient;
                        this.nameClient.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                    }
                    else if (Utils.testForInternet())
                    {

                        if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4)
                        {
                            string clientName = ((object)this.nameClient.Text).ToString();

                            // Single throws when no saved client has this name, ignoring case, and
                            // the catch then adds the name. Example: a saved Alpha and a typed
                            // alpha count as the same client.
                            try
                            {
                                //it means it does exist 
                                ClientModules test = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                            }
                            catch
                            {
                                //it means it does not exist - add it
                                ClientModules client = new ClientModules { Clientname = clientName };
                                Utils.clients.Add(client);
                            }
                            // The list is saved, and the client's index in it is passed to the
                            // loader along with the name.
                            Utils.SaveClientModules4Loader(this);
                            // Looked up again after the save; the name is now in the list.
                            ClientModules clientUsed = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                            int indexOf = Utils.clients.IndexOf(clientUsed);

                            // ContentLoaderActivity receives the client name and its index in the
                            // saved list.
                            Intent intentLoader = new Intent(this, typeof(ContentLoaderActivity));
                            intentLoader.SetFlags(ActivityFlags.ReorderToFront);

                            intentLoader.PutExtra("nameClient", clientName);
                            intentLoader.PutExtra("ClientIndex", indexOf);
                            this.StartActivity(intentLoader);
                            popupWindowPin.Dismiss();

                        }
                        else
                        {

                            // A rejected PIN is cleared so that the red hint shows.
                            this.pin.Text = string.Empty;
                            this.pin.Hint = messageWrongPIN;
                            this.pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                        }
                    }
                    else
                    {
                        // Without internet, the dialog closes and an error is shown.
                        popupWindowPin.Dismiss();
                        Utils.displayError(messageInternet, this);
                    }

                };

                // Any close, whether by OK, by cancel or from code, clears showPopUpContent.
                popupWindowPin.DismissEvent += (sender1, e1) =>
                {
                    this.showPopUpContent = false;
                };


                btnCancel.Click += (sender4, e5) =>
                {
                    popupWindowPin.Dismiss();
                };

                popupWindowPin.Show();

                // Set after Show, so OnSaveInstanceState treats the dialog as open until
                // DismissEvent clears the flag.
                this.showPopUpContent = true;

            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Posts name, phone and email to the user record, together with the client id. When the
        /// reply has success true and a userId, the user JSON is fetched again, written to
        /// userInfoJson.txt and made the current Utils.userInfoJsonObject, so the next prefill uses
        /// it. Failures are only logged.
        /// </summary>
        private void UpdateUserInfo(string userName, string userPhone, string userEmail)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Consts.API_POST_USER_URL + "/" + Utils.userId);

                request.ContentType = "application/json";

                request.Method = "POST";
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    // client_id comes from Consts; name, phone and email are inserted as given.
                    string json = "{\"client_id\":" + Consts.CLIENT_ID + ",\"name\":\"" + userName + "\",\"mobileNumber\":\"" + userPhone + "\",\"email\":\"" + userEmail + "\"}";

                    streamWriter.Write(json);
                    streamWriter.Flush();
                    streamWriter.Close();

                    var httpResponse = (HttpWebResponse)request.GetResponse();

                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        var result = streamReader.ReadToEnd();
                        JObject jsonObject = JObject.Parse(result);
                        if (jsonObject != null && jsonObject["success"] != null && jsonObject["success"].ToString().ToLower().Equals("true") && jsonObject["userId"] != null)
                        {
                            // The fresh record is fetched from the same user URL.
                            string jsonGenerated = Utils.getJsonStringFromWebService(Consts.API_POST_USER_URL + "/" + Utils.userId, this).Trim();
                            if (!string.IsNullOrEmpty(jsonGenerated))
                            {
                                System.IO.File.WriteAllText(Utils.PersonalFolder + "/userInfoJson.txt", jsonGenerated);
                                Utils.userInfoJsonObject = JObject.Parse(jsonGenerated);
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

        /// <summary>
        /// Copies the tapped saved client's name into the given field. Positions match
        /// Utils.clients because the adapter was built from that list.
        /// </summary>
        private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
        {
            txtNameClient.Text = Utils.clients[e.Position].Clientname;
        }

        /// <summary>
        /// Animation listener callbacks; only OnAnimationStart does anything.
        /// </summary>
        void Animation.IAnimationListener.OnAnimationEnd(Animation animation)
        {

        }

        void Animation.IAnimationListener.OnAnimationRepeat(Animation animation)
        {

        }

        /// <summary>
        /// Starts the given animation on the popup content view.
        /// </summary>
        void Animation.IAnimationListener.OnAnimationStart(Animation animation)
        {
            view.StartAnimation(animation);
        }

        /// <summary>
        /// Runs on its own thread. It waits the 500 ms that the slide-out animation takes, then
        /// closes the popup on the UI thread, where views must be touched.
        /// </summary>
        private void TimeoutBeforeFinish()
        {
            try
            {
                System.Threading.Thread.Sleep(500);

                RunOnUiThread(() =>
                {
                    popupWindow.Dismiss();
                    Console.WriteLine("DISMIS");
                });
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }
    }
}

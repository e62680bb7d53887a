  /*
   * Shows the basket for one order catalog and takes an order through numbered steps: step 1 is
   * the editable basket with delivery details and a send button, and steps 2 to 7 are read-only
   * views of a sent order in later states. OnCreate and OnNewIntent read the Intent extras, load
   * label texts into the oco_ fields, and build the bottom bar and the side menu. They then pick a
   * step by matching the order id against file names of the form <id>-<step>.txt in the Orders
   * folder. Sending posts the basket as JSON, saves the request body as <id>-2.txt and switches to
   * step 2. Opening the screen from a notification appends a time to
   * OrdersConfirmTime/confirmTime-<id>.txt and, after a tap, renames the order file to the new
   * step, which steps 3 to 7 read back. Many methods wrap their body in a catch-all that passes
   * the exception to Utils.writeToDeviceLog, so a failure ends that method quietly.
   */
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Net;
  using System.Text;

  using Android.App;
  using Android.Content;
  using Android.Content.PM;
  using Android.Graphics.Drawables;
  using Android.OS;
  using Android.Runtime;
  using Android.Util;
  using Android.Views;
  using Android.Widget;
  using Android.Graphics;
  using Newtonsoft.Json;
  using Newtonsoft.Json.Linq;
  using System.IO;
  using Android.Views.Animations;
  using System.Threading;
  using System.Globalization;

  namespace TalraFen
  {
    /// <summary>
    /// MainLauncher is false, so the screen opens only through an Intent. The extras it reads are
    /// moduleId and catalogId (both default 1), orderId, message, date, status and
    /// fromNotification.
    /// </summary>
    [Activity(Label = "MyBasketModuleActivity", MainLauncher = false, HardwareAccelerated = true, Theme = "@style/noAnimTheme")]


    public class MyBasketModuleActivity : BaseActivity, Animation.IAnimationListener
    {
      /// <summary>
      /// Root layout of the screen. It plays the entry animation in OnCreate and OnNewIntent,
      /// serves as the layout root when dialog views are inflated, and is where unbindDrawables
      /// starts in OnDestroy.
      /// </summary>
      private LinearLayout myBasketModulebg;
      /// <summary>
      /// Side menu shown from the top bar. A new PopupWindow is created on each release of the
      /// top-bar image, and menu clicks, the slider image and the timeout thread all dismiss
      /// whichever one this field holds last.
      /// </summary>
      private PopupWindow popupWindow;
      /// <summary>
      /// Inflated once in OnCreate and reused as the content of every popupWindow, so it has to be
      /// detached from its previous parent before it is shown again.
      /// </summary>
      private View popupView;
      private ListView menuListView;
      private LinearLayout bottomBar;
      private TextView txtTitle;
      private List<string> menuItems;

      //basketModuleLayout variables
      private TextView pizzaOrdinataLabel;
      private TextView quantityLabel;
      private TextView priceLabel;
      private TextView totalLabel;
      /// <summary>
      /// totalQuantityLabel and totalPriceLabel are written by updateTotals and later parsed back
      /// by OnBtnOkClick. Their text format, a whole number and "amount currency" separated by one
      /// space, is therefore part of how an order is sent.
      /// </summary>
      private TextView totalQuantityLabel;
      private TextView totalPriceLabel;
      /// <summary>
      /// System layout inflater taken in OnCreate; every basket row, step view and form below is
      /// inflated through it.
      /// </summary>
      private LayoutInflater inflater;
      /// <summary>
      /// Container of the basket rows. It is looked up again each time rows are rebuilt, and the
      /// remove handlers also read it to drop one row.
      /// </summary>
      private LinearLayout basketLayoutInsideProductsScroll;
      /// <summary>
      /// Entries of the side menu. It starts as every main_menu entry except the home page, loses
      /// the first five, and gets fixed entries appended. Its positions match the rows of
      /// menuListView.
      /// </summary>
      List<TopMenuListInfo> itemsTop;

      private TextView basketModuleTitleTxt;

      /// <summary>
      /// Set to true when a quantity is changed or a row is removed, reset in each OnCreate and
      /// OnNewIntent, and handed back to the caller in OnBackPressed.
      /// </summary>
      private bool contentHasChanged;

      /// <summary>
      /// Host for the view of the current order step. setBottomContent clears it before adding a
      /// step view, so it shows one step at a time.
      /// </summary>
      private LinearLayout basketBottomContentLayout;

      //ordery id catalog
      private int catalogId;

      //from notification related data
      private String oco_ready = "";
      private String oco_confirmed = "";
      private String oco_ready_pickup = "";

      private String oco_pending = "";
      private String oco_confirm_pickup = "";
      private String oco_quantity = "";
      private String oco_price = "";
      private String oco_total = "";
      private String oco_deliver_to = "";
      private String oco_cancelled = "";
      private String oco_end_time = "";


      private String oco_item = "";
      private String oco_send = "";
      private String oco_delivery_hour = "";
      private String oco_status = "";
      private String oco_user_time_request = "";
      private String oco_cancel = "";
      private String oco_pick_from_shop = "";
      private String oco_confirmed_hour = "";
      private String oco_pick_up_time = "";

      /// <summary>
      /// Extras of the current Intent; each null value is replaced by an empty string as soon as it
      /// is read.
      /// </summary>
      private string orderIdString;
      private string messageString;
      private string dateString;

      /// <summary>
      /// orderIdString parsed as a number. int.TryParse leaves 0 when the extra is missing or not
      /// numeric, for example "" or "abc".
      /// </summary>
      private int orderId;
      private string statusString;

      /// <summary>
      /// Image inside the side menu that slides the menu out and closes it.
      /// </summary>
      private ImageView sliderImgMenu;
      /// <summary>
      /// Content view of the current popupWindow; the slide animations run on it.
      /// </summary>
      private View view;

      /// <summary>
      /// State used only by UpdateDisplay and the two picker callbacks that feed it.
      /// </summary>
      private DateTime date;
      private int hour, minute;
      /// <summary>
      /// Date and time fields of the step 1 form. setBottomContent step 1 sets them, and
      /// OnBtnOkClick reads them to build the requested start and end times.
      /// </summary>
      private TextView basketStep1DataOraTxt;
      private TextView basketStep1EndDataOraTxt;
      private TextView basketStep1OraTxt;
      private TextView basketStep1EndOraTxt;

      //PopUp Content
      private EditText pin;
      /// <summary>
      /// Client name field of the PIN popup built in ShowPinPopUp; tapping a saved client copies
      /// its name into it.
      /// </summary>
      private EditText nameClient;
      //popup content for confirmation dialog
      private bool showPopUpContent;
      /// <summary>
      /// True while the contact form dialog of OnConfirmationClick is open; OnSaveInstanceState
      /// saves the form only in that case.
      /// </summary>
      private bool showPopUpContentC;

      //step 1 Views

      RelativeLayout relativeLay2;
      /// <summary>
      /// Recolored together with relativeLay2 when the nr_colours resource is true.
      /// </summary>
      LinearLayout basketBottomContentLayoutScroll;


      /// <summary>
      /// Delivery details field of step 1. It is filled from the stored user info and rewritten
      /// when the contact form is accepted.
      /// </summary>
      private EditText basketStep1AddressTxt;
      private LinearLayout popupContentLayout;
      private EditText txtEmail;
      private EditText txtMobile;
      private EditText txtName;
      private EditText txtAddress;
      private Button btnPopupOk; //Ok
      private Button btnPopupCancel; //Cancel

      //imageView for open basket on top
      private ImageView imgBasketModuleMybasket;

      //FromNotification
      private bool fromNotification = false;


      /// <summary>
      /// Gender checkboxes of the contact form. The two CheckedChange handlers keep at most one of
      /// them checked.
      /// </summary>
      CheckBox sexMChBox;
      CheckBox sexFChBox;
      String gender;

      /// <summary>
      /// Setup runs in a fixed order. Views are found before ChangeLanguage and the label loop use
      /// them, labels load before any step view reads the oco_ fields, and popupView is inflated
      /// before the saved-state restore or a touch can show it. An exception is logged and ends
      /// setup at that point, leaving later views unset.
      /// </summary>
      protected override void OnCreate(Bundle bundle)
      {
        base.OnCreate(bundle);

        try
        {
          // AdjustPan moves the window instead of resizing it when the keyboard opens, and
          // StateAlwaysHidden keeps the keyboard closed when the screen appears.
          Window.SetSoftInputMode(SoftInput.AdjustPan | SoftInput.StateAlwaysHidden);
          SetContentView(Resource.Layout.MyBasketModuleLayout);
          // Called before any Utils data, such as jsonObject or the labels, is read further down.
          Utils.loadApplicationData();

          basketBottomContentLayout = FindViewById<LinearLayout>(Resource.Id.basketBottomContentLayout);

          contentHasChanged = false;

          // Kept in a field because rows, step views and the contact form are inflated later from
          // event handlers.
          inflater = (LayoutInflater)GetSystemService(LayoutInflaterService);

          // moduleId defaults to 1. It selects the label set and the highlighted bottom bar entry
          // but is not stored in a field.
          int moduleId = Intent.GetIntExtra("moduleId", 1);
          catalogId = Intent.GetIntExtra("catalogId", 1);
          // String extras may be null; the checks below turn each null into an empty string.
          orderIdString = Intent.GetStringExtra("orderId");
          messageString = Intent.GetStringExtra("message");
          dateString = Intent.GetStringExtra("date");
          statusString = Intent.GetStringExtra("status");

          Utils.ChangeCurrentCulture();

          // With empty strings in place, later comparisons and the confirm-time file name need no
          // null checks; an absent orderId becomes "" and then 0.
          if (orderIdString == null)
          {
            orderIdString = "";
          }

          if (messageString == null)
          {
            messageString = "";
          }

          if (dateString == null)
          {
            dateString = "";
          }

          if (statusString == null)
          {
            statusString = "";
          }

          // A missing or non-numeric id leaves orderId at 0, and the step chosen further down
          // depends on this value.
          int.TryParse(orderIdString, out orderId);

          // The flag is read and then reset in the Intent, so a later read of this same Intent
          // finds false.
          fromNotification = Intent.GetBooleanExtra("fromNotification", false);
          Intent.PutExtra("fromNotification", false);

          myBasketModulebg = FindViewById<LinearLayout>(Resource.Id.myBasketModulebg);
          // The entry animation is loaded from resources and run on the root layout.
          Animation animation = AnimationUtils.LoadAnimation(this, Resource.Animator.anim);
          myBasketModulebg.Animation = animation;
          myBasketModulebg.StartAnimation(animation);


          txtTitle = FindViewById<TextView>(Resource.Id.txtMyBasketModuleTitle);
          ImageView imgBackBtn = FindViewById<ImageView>(Resource.Id.imgHomePageModuleBack);
          txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);

          basketModuleTitleTxt = FindViewById<TextView>(Resource.Id.basketModuleTitleTxt);
          imgBasketModuleMybasket = FindViewById<ImageView>(Resource.Id.imgBasketModuleMybasket);

          pizzaOrdinataLabel = FindViewById<TextView>(Resource.Id.pizzaOrdinataLabel);
          quantityLabel = FindViewById<TextView>(Resource.Id.quantityLabel);
          priceLabel = FindViewById<TextView>(Resource.Id.priceLabel);

          relativeLay2 = FindViewById<RelativeLayout>(Resource.Id.relativeLay2);
          basketBottomContentLayoutScroll = FindViewById<LinearLayout>(Resource.Id.basketBottomContentLayoutScroll);

          // nr_colours is a string resource parsed with bool.Parse. "true" or "false" in any
          // letter case work; any other text throws FormatException, and the outer catch then
          // skips the rest of OnCreate.
          if (bool.Parse(GetString(Resource.String.nr_colours)))
          {
            relativeLay2.SetBackgroundColor(Resources.GetColor(Resource.Color.colorPrimary));
            basketBottomContentLayoutScroll.SetBackgroundColor(Resources.GetColor(Resource.Color.nrColor));
          }

          totalLabel = FindViewById<TextView>(Resource.Id.totalLabel);
          totalQuantityLabel = FindViewById<TextView>(Resource.Id.totalQuantityLabel);
          totalPriceLabel = FindViewById<TextView>(Resource.Id.totalPriceLabel);

          pizzaOrdinataLabel.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
          quantityLabel.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
          priceLabel.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
          totalLabel.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
          totalQuantityLabel.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
          totalPriceLabel.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
          basketModuleTitleTxt.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
          // The screen title is the catalog title looked up for catalogId.
          var catalogTitle = Utils.getOrderCatalogTitleFromOrderCatalogId(catalogId);//catalogTitle
          txtTitle.Text = catalogTitle;

          // Needs imgBasketModuleMybasket, which is found above.
          ChangeLanguage();

          // Language code used as the key into each label object, so with "it" a label's text is
          // read from p["it"].
          var selectedLang = Utils.selectedLanguage.ToString();

          // Each label object is matched by label_name. A name without a case here is ignored, and
          // a missing language key leaves the field as it was.
          foreach (var p in Utils.getParametricsLabels(moduleId.ToString()))
          {
            if (p != null)
            {
              if (p["label_name"] != null)
              {
                switch (p["label_name"].ToString())
                {
                  case "oco_ready":

                    if (p[selectedLang] != null) oco_ready = p[selectedLang].ToString();

                    break;
                  case "oco_confirmed":

                    if (p[selectedLang] != null) oco_confirmed = p[selectedLang].ToString();

                    break;
                  case "oco_ready_pickup":

                    if (p[selectedLang] != null) oco_ready_pickup = p[selectedLang].ToString();

                    break;
                  case "oco_pending":

                    if (p[selectedLang] != null) oco_pending = p[selectedLang].ToString();

                    break;
                  case "oco_confirm_pickup":

                    if (p[selectedLang] != null) oco_confirm_pickup = p[selectedLang].ToString();

                    break;
                  case "oco_quantity":

                    if (p[selectedLang] != null) oco_quantity = p[selectedLang].ToString();

                    break;
                  case "oco_price":

                    if (p[selectedLang] != null) oco_price = p[selectedLang].ToString();

                    break;
                  case "oco_total":

                    if (p[selectedLang] != null) oco_total = p[selectedLang].ToString();

                    break;
                  case "oco_deliver_to":

                    if (p[selectedLang] != null) oco_deliver_to = p[selectedLang].ToString();

                    break;
                  case "oco_item":

                    if (p[selectedLang] != null) oco_item = p[selectedLang].ToString();

                    break;
                  case "oco_send":

                    if (p[selectedLang] != null) oco_send = p[selectedLang].ToString();

                    break;
                  case "oco_delivery_hour":

                    if (p[selectedLang] != null) oco_delivery_hour = p[selectedLang].ToString();

                    break;
                  case "oco_status":

                    if (p[selectedLang] != null) oco_status = p[selectedLang].ToString();

                    break;
                  case "oco_user_time_request":

                    if (p[selectedLang] != null) oco_user_time_request = p[selectedLang].ToString();

                    break;
                  case "oco_cancel":

                    if (p[selectedLang] != null) oco_cancel = p[selectedLang].ToString();

                    break;
                  case "oco_pick_from_shop":

                    if (p[selectedLang] != null) oco_pick_from_shop = p[selectedLang].ToString();

                    break;
                  case "oco_confirmed_hour":

                    if (p[selectedLang] != null) oco_confirmed_hour = p[selectedLang].ToString();

                    break;
                  // The label name oco_pickup_time fills the field oco_pick_up_time.
                  case "oco_pickup_time":

                    if (p[selectedLang] != null) oco_pick_up_time = p[selectedLang].ToString();

                    break;
                  case "oco_end_time":

                    if (p[selectedLang] != null) oco_end_time = p[selectedLang].ToString();

                    break;
                  case "oco_cancelled":

                    if (p[selectedLang] != null) oco_cancelled = p[selectedLang].ToString();

                    break;

                }
              }
              // Every non-null label object is written to the console, whether matched or not.
              Console.WriteLine(p);
            }
          }



          // Column headers of the basket list come from the labels just loaded.
          pizzaOrdinataLabel.Text = oco_item;
          quantityLabel.Text = oco_quantity;
          priceLabel.Text = oco_price;
          totalLabel.Text = oco_total;


          // Placeholder totals; updateTotals replaces them once the rows or a saved order are
          // shown.
          totalQuantityLabel.Text = "0";
          totalPriceLabel.Text = "00.00 ";


          // The top-bar image opens the side menu when a touch is released; see
          // OnTopBarMenuBtnTouch.
          imgBackBtn.Touch += OnTopBarMenuBtnTouch;

          bottomBar = FindViewById<LinearLayout>(Resource.Id.myBasketModulebottomBar);

          // Counts the main_menu entries that take a bottom bar slot; only slots 1 to 5 are drawn.
          int menuCount = 0;

          itemsTop = new List<TopMenuListInfo>();


          menuItems = new List<string>();
          // First pass: every main_menu entry except the home page goes into itemsTop, in menu
          // order, for the side menu.
          if (Utils.jsonObject["main_menu"] != null)
          {
            foreach (var pair in Utils.jsonObject["main_menu"])
            {
              TopMenuListInfo itemTop = new TopMenuListInfo();

              itemTop.Name = pair["name"].ToString();
              itemTop.Type = pair["type"].ToString();
              itemTop.Id = pair["id"].ToString();
              if (!itemTop.Type.Equals("home-page"))
                itemsTop.Add(itemTop);
            }
          }
          // Second pass: builds the bottom bar from the same main_menu entries.
          foreach (var pair in Utils.jsonObject["main_menu"])
          {
            Console.WriteLine(pair["id"]);
            Console.WriteLine(pair["type"]);
            Console.WriteLine(pair["name"]);
            LinearLayout menuItemLayout = new LinearLayout(this);
            menuItemLayout.Orientation = Orientation.Vertical;
            // Each entry has weight 1 in the bar; inside it the image and title get weights 1 and
            // 2.
            LinearLayout.LayoutParams menuItemParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);
            menuItemLayout.LayoutParameters = menuItemParams;
            ImageView menuImage = new ImageView(this);
            TextView menuTitle = new TextView(this);

            LinearLayout.LayoutParams imageParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);
            LinearLayout.LayoutParams titleParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2.0f);

            menuImage.SetAdjustViewBounds(true);
            // The image gets a 5dp top margin, converted to pixels by Utils.fromDpToPx.
            imageParams.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
            menuImage.LayoutParameters = imageParams;

            menuTitle.LayoutParameters = titleParams;
            // Size is passed as Px because fromDpToPx has already converted the 12dp value.
            menuTitle.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
            menuTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
            menuTitle.Gravity = GravityFlags.CenterHorizontal;

            // Every entry takes a slot and a home-page entry gives it back. With main_menu
            // [home-page, page, news, contact, events, photos, order-catalog] the counts run 0, 1,
            // 2, 3, 4, 5, 6, so order-catalog at 6 is not drawn. An entry of an unlisted type also
            // takes a slot without being drawn.
            menuCount++;
            menuItemLayout.SetBackgroundResource(Resource.Drawable.toolbarmenubtn);
            if (pair["type"].ToString().Equals("home-page"))
            {
              menuCount--;
            }
            else if (pair["type"].ToString().Equals("page") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.page_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                // Type and id are copied into locals declared in this block, so each click handler
                // keeps the values of its own entry.
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.page);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
            else if (pair["type"].ToString().Equals("contact") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.contact_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.contact);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
            else if (pair["type"].ToString().Equals("news") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.news_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.news);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
            else if (pair["type"].ToString().Equals("events") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.events_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.events);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
            else if (pair["type"].ToString().Equals("simple-catalog") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.simple_catalog_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.simple_catalog);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
            else if (pair["type"].ToString().Equals("photos") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.gallery_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.gallery);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
            else if (pair["type"].ToString().Equals("order-catalog") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.order_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.order);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
            else if (pair["type"].ToString().Equals("request-report") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.request_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.request);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
          }
          // The first five non-home entries are removed, matching the five bottom bar slots. With
          // seven such entries two remain for the side menu; with four the list is cleared. The
          // count ignores which entries were actually drawn, so an unlisted type still uses one of
          // the five.
          if (itemsTop.Count >= 5)
          {
            itemsTop.RemoveRange(0, 5);
          }
          else
          {
            itemsTop.Clear();
          }


          // Fixed side menu entries follow in this order: invite, the home page entry when Utils
          // returns one, settings, and content for sales agents.
          TopMenuListInfo invite = new TopMenuListInfo();
          invite.Type = "invite";
          itemsTop.Add(invite);

          TopMenuListInfo homePageEntryItemTop = Utils.getHomePageModuleMenuEntry();
          if (homePageEntryItemTop != null)
          {
            itemsTop.Add(homePageEntryItemTop);
          }

          TopMenuListInfo settings = new TopMenuListInfo();
          settings.Type = "settings";
          itemsTop.Add(settings);

          // salesAgent is compared as lowercase text, so both a JSON true, printed as "True", and
          // the string "true" qualify.
          if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
          {
            TopMenuListInfo content = new TopMenuListInfo();
            content.Type = "content";
            itemsTop.Add(content);
          }

          // Inflated without a parent; OnTopBarMenuBtnTouch attaches it to each new PopupWindow.
          popupView = inflater.Inflate(Resource.Layout.PopupMenu, null, false);
          menuListView = popupView.FindViewById<ListView>(Resource.Id.menuListView);
          sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.sliderImageMenu);
          sliderImgMenu.Click += OnMenuSliderImgClick;
          // The adapter is given itemsTop itself, and OnMenuListViewClick indexes itemsTop by the
          // clicked position, so both see the same order.
          menuListView.Adapter = new TopMenuListAdapter(this, itemsTop);
          menuListView.ItemClick += OnMenuListViewClick;

          //Restore the fields if we should
          if (bundle != null)
          {
            if (bundle.GetBoolean("showPopUpContentSave"))
            {
              // RunOnUiThread called from the new thread posts the work to the UI thread, so it
              // runs after OnCreate has returned. OnConfirmationClick must run first because it
              // creates txtName and the other fields being refilled.
              new System.Threading.Thread(new ThreadStart(delegate
              {
                RunOnUiThread(() =>
                {
                  OnConfirmationClick(null, null);
                  if (bundle.GetString("editInsertName") != null) txtName.Text = bundle.GetString("editInsertName");
                  if (bundle.GetString("editInsertAddress") != null) txtAddress.Text = bundle.GetString("editInsertAddress");
                  if (bundle.GetString("editInsertPhone") != null) txtMobile.Text = bundle.GetString("editInsertPhone");
                  if (bundle.GetString("editInsertEmail") != null) txtEmail.Text = bundle.GetString("editInsertEmail");
                  // Only "male" or "female" checks a box; the CheckedChange handlers then clear
                  // the other one.
                  if (bundle.GetString("editInsertGeneder") == "male") sexMChBox.Checked = true;
                  else if (bundle.GetString("editInsertGeneder") == "female") sexFChBox.Checked = true;
                });
              })).Start();
            }
          }


          // Clears any step view before the one chosen below is added.
          if (basketBottomContentLayout != null)
          {
            basketBottomContentLayout.RemoveAllViews();
          }

          //set order status
          if (orderId != -1) //step 1 and step 2
          {
            if (Directory.Exists(Utils.PersonalFolder + "/Orders"))
            {
              // Directory.GetFiles returns full paths; only the name part is parsed.
              string[] uploadedOrders = Directory.GetFiles(Utils.PersonalFolder + "/Orders");

              if (uploadedOrders != null && uploadedOrders.Length != 0)
              {
                foreach (string orderFilePath in uploadedOrders)
                {
                  string oderFileName = new FileInfo(orderFilePath).Name;
                  // Splitting on '-' and '.' turns "1234-3.txt" into ["1234", "3", "txt"], giving
                  // step 3 for order 1234.
                  string[] parts = oderFileName.Split('-', '.');
                  // These defaults last only for a name with neither '-' nor '.'. Otherwise
                  // TryParse overwrites both, and a non-numeric part gives 0.
                  int orderStep = 2;
                  int orderIdN = 0;
                  if (parts != null && parts.Length > 1)
                  {
                    int.TryParse(parts[1], out orderStep);
                    int.TryParse(parts[0], out orderIdN);
                  }
                  if (orderId == orderIdN)
                  {
                    // setBottomContent clears the host before adding its view, so when several
                    // files match, the last one listed decides the step.
                    setBottomContent(orderStep, oderFileName, "");
                  }
                }
              }
              else
              {
                // With no saved orders, the editable basket and the step 1 form are shown.
                addOrderLines();
                setBottomContent(1, "", "");
              }
            }
            else
            {
              addOrderLines();
              setBottomContent(1, "", "");
            }
          }
          else
          {
            // Step 1: editable rows from Utils.BasketItems and the form with the send button.
            addOrderLines(); //step 1
            setBottomContent(1, "", "");
          }
        }
        catch (Exception ex)
        {
          // A failure above ends the setup here; only the log records it.
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Runs when a new Intent is delivered to this existing instance. It repeats the extras,
      /// labels, bottom bar and step choice of OnCreate, but keeps the views found there, does not
      /// rebuild the side menu list and does not restore saved form state.
      /// </summary>
      protected override void OnNewIntent(Intent intent)
      {
        base.OnNewIntent(intent);
        try
        {
          // Replacing Intent makes later reads, and the PutExtra in sendOrderThroughAPI, work on
          // the new extras.
          this.Intent = intent;

          // A new Intent starts a new edit session, so the change flag is reset.
          contentHasChanged = false;
          Animation animation = AnimationUtils.LoadAnimation(this, Resource.Animator.anim);
          myBasketModulebg.Animation = animation;
          myBasketModulebg.StartAnimation(animation);

          // Reloaded before jsonObject and the labels are read again.
          Utils.loadApplicationData();
          int moduleId = intent.GetIntExtra("moduleId", 1);
          catalogId = intent.GetIntExtra("catalogId", 1);
          if (bool.Parse(GetString(Resource.String.nr_colours)))
          {
            relativeLay2.SetBackgroundColor(Resources.GetColor(Resource.Color.colorPrimary));
            basketBottomContentLayoutScroll.SetBackgroundColor(Resources.GetColor(Resource.Color.nrColor));
          }
          // Read and then cleared in the Intent, as in OnCreate.
          fromNotification = intent.GetBooleanExtra("fromNotification", false);
          intent.PutExtra("fromNotification", false);
          orderIdString = intent.GetStringExtra("orderId");
          messageString = intent.GetStringExtra("message");
          dateString = intent.GetStringExtra("date");
          statusString = intent.GetStringExtra("status");

          if (orderIdString == null)
          {
            orderIdString = "";
          }

          if (messageString == null)
          {
            messageString = "";
          }

          if (dateString == null)
          {
            dateString = "";
          }

          if (statusString == null)
          {
            statusString = "";
          }

          ChangeLanguage();

          var catalogTitle = Utils.getOrderCatalogTitleFromOrderCatalogId(catalogId);//catalogTitle
          txtTitle.Text = catalogTitle;

          var selectedLang = Utils.selectedLanguage.ToString();

          // The oco_ fields are not emptied first, so a label absent from the new set keeps the
          // text it had from the previous load.
          foreach (var p in Utils.getParametricsLabels(moduleId.ToString()))
          {
            if (p != null)
            {
              if (p["label_name"] != null)
              {
                switch (p["label_name"].ToString())
                {
                  case "oco_ready":

                    if (p[selectedLang] != null) oco_ready = p[selectedLang].ToString();

                    break;
                  case "oco_confirmed":

                    if (p[selectedLang] != null) oco_confirmed = p[selectedLang].ToString();

                    break;
                  case "oco_ready_pickup":

                    if (p[selectedLang] != null) oco_ready_pickup = p[selectedLang].ToString();

                    break;
                  case "oco_pending":

                    if (p[selectedLang] != null) oco_pending = p[selectedLang].ToString();

                    break;
                  case "oco_confirm_pickup":

                    if (p[selectedLang] != null) oco_confirm_pickup = p[selectedLang].ToString();

                    break;
                  case "oco_quantity":

                    if (p[selectedLang] != null) oco_quantity = p[selectedLang].ToString();

                    break;
                  case "oco_price":

                    if (p[selectedLang] != null) oco_price = p[selectedLang].ToString();

                    break;
                  case "oco_total":

                    if (p[selectedLang] != null) oco_total = p[selectedLang].ToString();

                    break;
                  case "oco_deliver_to":

                    if (p[selectedLang] != null) oco_deliver_to = p[selectedLang].ToString();

                    break;
                  case "oco_item":

                    if (p[selectedLang] != null) oco_item = p[selectedLang].ToString();

                    break;
                  case "oco_send":

                    if (p[selectedLang] != null) oco_send = p[selectedLang].ToString();

                    break;
                  case "oco_delivery_hour":

                    if (p[selectedLang] != null) oco_delivery_hour = p[selectedLang].ToString();

                    break;
                  case "oco_status":

                    if (p[selectedLang] != null) oco_status = p[selectedLang].ToString();

                    break;
                  case "oco_user_time_request":

                    if (p[selectedLang] != null) oco_user_time_request = p[selectedLang].ToString();

                    break;
                  case "oco_cancel":

                    if (p[selectedLang] != null) oco_cancel = p[selectedLang].ToString();

                    break;
                  case "oco_pick_from_shop":

                    if (p[selectedLang] != null) oco_pick_from_shop = p[selectedLang].ToString();

                    break;
                  case "oco_confirmed_hour":

                    if (p[selectedLang] != null) oco_confirmed_hour = p[selectedLang].ToString();

                    break;
                  case "oco_pickup_time":

                    if (p[selectedLang] != null) oco_pick_up_time = p[selectedLang].ToString();

                    break;
                  case "oco_end_time":

                    if (p[selectedLang] != null) oco_end_time = p[selectedLang].ToString();

                    break;
                  case "oco_cancelled":

                    if (p[selectedLang] != null) oco_cancelled = p[selectedLang].ToString();

                    break;

                }
              }
              Console.WriteLine(p);
            }
          }

          // orderId is parsed again from the new extra before the step is chosen.
          int.TryParse(orderIdString, out orderId);


          // The bar is emptied first; otherwise the rebuilt entries would be added after the old
          // ones.
          if (bottomBar != null)
          {
            bottomBar.RemoveAllViews();
          }

          // Same slot counting and entry drawing as in OnCreate.
          int menuCount = 0;
          foreach (var pair in Utils.jsonObject["main_menu"])
          {
            Console.WriteLine(pair["id"]);
            Console.WriteLine(pair["type"]);
            Console.WriteLine(pair["name"]);
            LinearLayout menuItemLayout = new LinearLayout(this);
            menuItemLayout.Orientation = Orientation.Vertical;
            LinearLayout.LayoutParams menuItemParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);
            menuItemLayout.LayoutParameters = menuItemParams;
            ImageView menuImage = new ImageView(this);
            TextView menuTitle = new TextView(this);

            LinearLayout.LayoutParams imageParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);
            LinearLayout.LayoutParams titleParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 2.0f);

            menuImage.SetAdjustViewBounds(true);

            imageParams.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
            menuImage.LayoutParameters = imageParams;

            menuTitle.LayoutParameters = titleParams;
            menuTitle.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
            menuTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
            menuTitle.Gravity = GravityFlags.CenterHorizontal;

            menuCount++;
            menuItemLayout.SetBackgroundResource(Resource.Drawable.toolbarmenubtn);

            if (pair["type"].ToString().Equals("home-page"))
            {
              menuCount--;
            }
            else if (pair["type"].ToString().Equals("page") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.page_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.page);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
            else if (pair["type"].ToString().Equals("contact") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.contact_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.contact);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
            else if (pair["type"].ToString().Equals("news") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.news_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.news);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
            else if (pair["type"].ToString().Equals("events") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.events_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.events);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
            else if (pair["type"].ToString().Equals("simple-catalog") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.simple_catalog_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.simple_catalog);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
            else if (pair["type"].ToString().Equals("photos") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.gallery_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.gallery);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
            else if (pair["type"].ToString().Equals("order-catalog") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.order_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.order);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
            else if (pair["type"].ToString().Equals("request-report") && menuCount <= 5)
            {
              if (pair["id"].ToString().Equals(moduleId.ToString()))
              {
                menuItemLayout.Selected = true;
                menuImage.SetImageResource(Resource.Mipmap.request_Red);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.selectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
              else
              {
                menuImage.SetImageResource(Resource.Mipmap.request);
                menuTitle.Text = pair["name"].ToString();
                menuTitle.SetTextColor(Resources.GetColor(Resource.Color.unselectedMenuTextColor));
                menuItemLayout.AddView(menuImage);
                menuItemLayout.AddView(menuTitle);
                var menuType = pair["type"].ToString();
                var menuid = pair["id"].ToString();
                menuItemLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                bottomBar.AddView(menuItemLayout);
              }
            }
          }

          // Same step choice as in OnCreate, using the new orderId.
          if (basketBottomContentLayout != null)
          {
            basketBottomContentLayout.RemoveAllViews();
          }

          //set order status
          if (orderId != -1) //step 1 and step 2
          {
            if (Directory.Exists(Utils.PersonalFolder + "/Orders"))
            {
              string[] uploadedOrders = Directory.GetFiles(Utils.PersonalFolder + "/Orders");
              if (uploadedOrders != null && uploadedOrders.Length != 0)
              {
                foreach (string orderFilePath in uploadedOrders)
                {
                  string oderFileName = new FileInfo(orderFilePath).Name;
                  string[] parts = oderFileName.Split('-', '.');
                  int orderStep = 2;
                  int orderIdN = 0;
                  if (parts != null && parts.Length > 1)
                  {
                    int.TryParse(parts[1], out orderStep);
                    int.TryParse(parts[0], out orderIdN);
                  }
                  if (orderId == orderIdN)
                  {
                    setBottomContent(orderStep, oderFileName, "");
                  }
                }
              }
              else
              {
                addOrderLines();
                setBottomContent(1, "", "");
              }
            }
            else
            {
              addOrderLines();
              setBottomContent(1, "", "");
            }
          }
          else
          {
            addOrderLines(); //step 1
            setBottomContent(1, "", "");
          }

          // Requests a full garbage collection once the new views are built.
          System.GC.Collect();
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }
      /// <summary>
      /// Touch handler of the top-bar image. It darkens the image on press, restores it on cancel,
      /// and on release builds and shows the side menu.
      /// </summary>
      private void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
      {
        try
        {
          // The handler is attached only to the top-bar image, so the sender is an ImageView.
          ImageView senderImg = (ImageView)sender;

          if (e.Event.Action == MotionEventActions.Down)
          {
            // Multiply with gray 100 scales each color channel by 100/255, about 0.39, so white
            // shows as gray 100.
            senderImg.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
          }
          if (e.Event.Action == MotionEventActions.Cancel)
          {
            senderImg.ClearColorFilter();
          }
          if (e.Event.Action == MotionEventActions.Up)
          {
            senderImg.ClearColorFilter();

            // A new PopupWindow is built on each release, and popupWindow is pointed at it.
            popupWindow = new PopupWindow(this);
            popupWindow.Touchable = true;
            popupWindow.Focusable = true;
            popupWindow.OutsideTouchable = true;

            // The dimension is in pixels; the cast drops the fraction, so 250.7 becomes 250.
            float widthh = this.Resources.GetDimension(Resource.Dimension.popUpmenuWidthSize);

            popupWindow.Width = (int)widthh;
            popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
            popupWindow.OutsideTouchable = false;
            popupWindow.ContentView = popupView;
            popupWindow.SetBackgroundDrawable(new BitmapDrawable());
            // A view can have only one parent, so popupView is detached from the previous popup
            // before it becomes this one's content.
            if (popupView.Parent != null)
            {
              ((ViewGroup)popupView.Parent).RemoveView(popupView);
            }
            // Stored so the slide animations can reach the popup content.
            view = popupWindow.ContentView;
            // The popup is placed at the top right of the window that the sender belongs to, with
            // no offset.
            popupWindow.ShowAtLocation(sender as View, GravityFlags.Top | GravityFlags.Right, 0, 0);

            // Slides in from 400 pixels to the right back to its place over 500 ms; the listener's
            // OnAnimationStart applies it to view.
            TranslateAnimation animation = new TranslateAnimation(400, 0, 0, 0);
            animation.Duration = 500;
            animation.SetAnimationListener(this);
          }
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }
      /// <summary>
      /// Handles a side menu row. The popup closes first, then the row type picks settings, the
      /// content loader PIN popup, the invite flow or one of the module screens.
      /// </summary>
      private void OnMenuListViewClick(object sender, global::Android.Widget.AdapterView.ItemClickEventArgs e)
      {
        try
        {
          popupWindow.Dismiss();
          // Type is compared in lowercase for these three fixed entries; the module types below
          // are matched exactly as written.
          if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
          {
            // ReorderToFront brings an existing instance of the target forward instead of stacking
            // a new one; every navigation here uses it.
            var nextActivity = new Intent(this, typeof(LanguageSetupActivity));
            nextActivity.SetFlags(ActivityFlags.ReorderToFront);
            this.StartActivity(nextActivity);
          }
          else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
          {
            string message = string.Empty;
            // ShowPinPopUp opens only when Api.CheckModules4Loader returns true; otherwise its
            // message is shown under an Error title.
            if (Api.CheckModules4Loader(this, out message))
              ShowPinPopUp();
            else
              Utils.displayMessage("Error", message, this);
          }
          else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
          {
            string loadingMessage = "";

            // Only Italian and English have a text; with any other language the dialog shows no
            // text.
            if (Utils.selectedLanguage == "it")
            {
              loadingMessage = "Attendere";
            }
            else if (Utils.selectedLanguage == "en")
            {
              loadingMessage = "Wait";
            }

            ProgressDialog progressDialog = ProgressDialog.Show(this, "", loadingMessage, false);
            // A pool thread waits 1000 ms, runs InviteFriendAlert with this activity, and then
            // closes the progress dialog through the UI thread.
            ThreadPool.QueueUserWorkItem(state =>
            {
              Thread.Sleep(1000);
              new InviteFriend().InviteFriendAlert(this);

              RunOnUiThread(() =>
              {
                progressDialog.Dismiss();
              });
            });
          }
          else
          {
            // The initial 1 is replaced by int.TryParse, which stores 0 when Id is not a number.
            int moduleId = 1;
            // The item comes from the adapter's indexer at the clicked position.
            TopMenuListInfo itemP = ((TopMenuListAdapter)((ListView)sender).Adapter)[e.Position];
            var menuType = itemP.Type;
            int.TryParse(itemP.Id, out moduleId);
            switch (menuType)
            {
              case "contact":
                var nextActivity1 = new Intent(this, typeof(ContactModuleActivity));
                nextActivity1.SetFlags(ActivityFlags.ReorderToFront);
                nextActivity1.PutExtra("moduleId", moduleId);
                this.StartActivity(nextActivity1);
                break;
              case "page":
                var nextActivity2 = new Intent(this, typeof(PageModuleActivity));
                nextActivity2.SetFlags(ActivityFlags.ReorderToFront);
                nextActivity2.PutExtra("moduleId", moduleId);
                this.StartActivity(nextActivity2);
                break;
              case "simple-catalog":
                var nextActivity3 = new Intent(this, typeof(CatalogCategoryListActivity));
                nextActivity3.SetFlags(ActivityFlags.ReorderToFront);
                nextActivity3.PutExtra("moduleId", moduleId);
                this.StartActivity(nextActivity3);
                break;
              case "order-catalog":
                Intent nextActivity4;
                // Utils.getNumberofOrders decides the target: true opens the order history, false
                // the order catalog.
                if (Utils.getNumberofOrders())
                {
                  nextActivity4 = new Intent(this, typeof(MyBasketHistoryActivity));
                }
                else
                {
                  nextActivity4 = new Intent(this, typeof(OrderCatalogModuleActivity));
                }
                nextActivity4.SetFlags(ActivityFlags.ReorderToFront);

                nextActivity4.PutExtra("moduleId", moduleId);
                this.StartActivity(nextActivity4);
                break;
              case "news":
                var nextActivity5 = new Intent(this, typeof(NewsModuleActivity));
                nextActivity5.SetFlags(ActivityFlags.ReorderToFront);
                nextActivity5.PutExtra("moduleId", moduleId);
                this.StartActivity(nextActivity5);
                break;
              case "events":
                var nextActivity6 = new Intent(this, typeof(EventsModuleActivity));
                nextActivity6.SetFlags(ActivityFlags.ReorderToFront);
                nextActivity6.PutExtra("moduleId", moduleId);
                this.StartActivity(nextActivity6);
                break;
              case "photos":
                var nextActivity7 = new Intent(this, typeof(PhotoGaleryModuleActivity));
                nextActivity7.SetFlags(ActivityFlags.ReorderToFront);
                nextActivity7.PutExtra("moduleId", moduleId);
                this.StartActivity(nextActivity7);
                break;
              case "request-report":
                // The request screen opens only when Utils.downloadRR is true. Otherwise a toast
                // asks to try later, in Italian, or in English for any other language.
                if (Utils.downloadRR)
                {
                  var nextActivity8 = new Intent(this, typeof(RequestModuleActivity));
                  nextActivity8.SetFlags(ActivityFlags.ReorderToFront);
                  nextActivity8.PutExtra("moduleId", moduleId);
                  this.StartActivity(nextActivity8);
                }
                else
                {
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
              // A home page entry can come only from the side menu, since the bottom bar skips
              // home-page entries.
              case "home-page":
                var nextActivity9 = new Intent(this, typeof(HomePageModuelActivity));
                nextActivity9.SetFlags(ActivityFlags.ReorderToFront);
                nextActivity9.PutExtra("moduleId", moduleId);
                this.StartActivity(nextActivity9);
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
      /// Part of Animation.IAnimationListener; nothing is done at the end or on repeat.
      /// </summary>
      public void OnAnimationEnd(Animation animation)
      {

      }

      public void OnAnimationRepeat(Animation animation)
      {

      }

      /// <summary>
      /// Applies the starting animation to the popup content view.
      /// </summary>
      public void OnAnimationStart(Animation animation)
      {
        view.StartAnimation(animation);
      }
      /// <summary>
      /// Runs on the thread started by OnMenuSliderImgClick. It waits 500 ms, the length of the
      /// slide-out, then closes the popup on the UI thread.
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
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Picks the open-basket image for Italian or English; for any other language the image set
      /// in the layout stays.
      /// </summary>
      private void ChangeLanguage()
      {
        try
        {
          if (Utils.selectedLanguage == "it")
          {
            imgBasketModuleMybasket.SetImageResource(Resource.Drawable.mybasket_open_it);
          }
          else if (Utils.selectedLanguage == "en")
          {
            imgBasketModuleMybasket.SetImageResource(Resource.Drawable.mybasket_open_en);
          }
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Click handler of the bottom bar entries; type and id come from the closure built for each
      /// entry.
      /// </summary>
      private void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
      {
        try
        {
          // Convert.ToInt32 throws FormatException for a non-numeric id; the catch logs it and no
          // screen opens.
          int moduleId = Convert.ToInt32(id);
          // Same targets as the side menu, except that home-page has no case because the bar skips
          // such entries. An unlisted type does nothing.
          switch (type)
          {
            case "contact":
              var nextActivity1 = new Intent(this, typeof(ContactModuleActivity));
              nextActivity1.SetFlags(ActivityFlags.ReorderToFront);
              nextActivity1.PutExtra("moduleId", moduleId);
              this.StartActivity(nextActivity1);
              break;
            case "page":
              var nextActivity2 = new Intent(this, typeof(PageModuleActivity));
              nextActivity2.SetFlags(ActivityFlags.ReorderToFront);
              nextActivity2.PutExtra("moduleId", moduleId);
              this.StartActivity(nextActivity2);
              break;
            case "news":
              var nextActivity5 = new Intent(this, typeof(NewsModuleActivity));
              nextActivity5.SetFlags(ActivityFlags.ReorderToFront);
              nextActivity5.PutExtra("moduleId", moduleId);
              this.StartActivity(nextActivity5);
              break;
            case "simple-catalog":
              var nextActivity3 = new Intent(this, typeof(CatalogCategoryListActivity));
              nextActivity3.SetFlags(ActivityFlags.ReorderToFront);
              nextActivity3.PutExtra("moduleId", moduleId);
              this.StartActivity(nextActivity3);
              break;
            case "order-catalog":
              Intent nextActivity4;
              // As in the side menu, getNumberofOrders chooses between the order history and the
              // catalog.
              if (Utils.getNumberofOrders())
              {
                nextActivity4 = new Intent(this, typeof(MyBasketHistoryActivity));
              }
              else
              {
                nextActivity4 = new Intent(this, typeof(OrderCatalogModuleActivity));
              }
              nextActivity4.SetFlags(ActivityFlags.ReorderToFront);
              nextActivity4.PutExtra("moduleId", moduleId);
              this.StartActivity(nextActivity4);
              break;
            case "events":
              var nextActivity6 = new Intent(this, typeof(EventsModuleActivity));
              nextActivity6.SetFlags(ActivityFlags.ReorderToFront);
              nextActivity6.PutExtra("moduleId", moduleId);
              this.StartActivity(nextActivity6);
              break;
            case "photos":
              var nextActivity7 = new Intent(this, typeof(PhotoGaleryModuleActivity));
              nextActivity7.SetFlags(ActivityFlags.ReorderToFront);
              nextActivity7.PutExtra("moduleId", moduleId);
              this.StartActivity(nextActivity7);
              break;
            case "request-report":
              if (Utils.downloadRR)
              {
                var nextActivity8 = new Intent(this, typeof(RequestModuleActivity));
                nextActivity8.SetFlags(ActivityFlags.ReorderToFront);
                nextActivity8.PutExtra("moduleId", moduleId);
                this.StartActivity(nextActivity8);
              }
              else
              {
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
          }
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Saves the contact form only while it is open: a flag, the text of each field and the
      /// checked gender. OnCreate reads the same keys to reopen and refill the form.
      /// </summary>
      protected override void OnSaveInstanceState(Bundle outState)
      {
        try
        {
          if (showPopUpContentC)
          {
            outState.PutBoolean("showPopUpContentSave", true);
            // Key names, including "editInsertGeneder", must match the ones read in OnCreate.
            if (txtName.Text != null) outState.PutString("editInsertName", txtName.Text);
            if (txtAddress.Text != null) outState.PutString("editInsertAddress", txtAddress.Text);
            if (txtMobile.Text != null) outState.PutString("editInsertPhone", txtMobile.Text);
            if (txtEmail.Text != null) outState.PutString("editInsertEmail", txtEmail.Text);
            // No gender key is written when neither box is checked, so the restored form keeps
            // whatever OnConfirmationClick prefilled.
            if (sexMChBox.Checked) outState.PutString("editInsertGeneder", "male");
            else if (sexFChBox.Checked) outState.PutString("editInsertGeneder", "female");
          }
          else
          {
            // An explicit false keeps OnCreate from reopening the form.
            outState.PutBoolean("showPopUpContentSave", false);
          }
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// When the screen was opened from a notification, it records the status time and shows a
      /// dialog with the message. Tapping the dialog moves the order file to the step that matches
      /// the status and shows that step.
      /// </summary>
      protected override void OnResume()
      {
        base.OnResume();
        try
        {
          if (fromNotification)
          {
            // Reset at once, so the dialog appears once per notification Intent and not again on a
            // later resume.
            fromNotification = false;

            string showDateString = "";

            // The date extra must be in dd-MM-yyyy HH:mm:ss form and is shown without seconds as
            // dd-MM-yyyy HH:mm. When parsing fails, orderTime holds the default DateTime, and that
            // value is formatted instead.
            if (dateString != null && dateString != "")
            {
              DateTime orderTime;
              DateTime.TryParseExact(dateString.ToString(), "dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out orderTime);
              showDateString = orderTime.ToString("dd-MM-yyyy HH:mm", CultureInfo.InvariantCulture);
            }

            // The confirm-time folder is created on first use.
            if (!Directory.Exists(Utils.PersonalFolder + "/OrdersConfirmTime"))
            {
              Directory.CreateDirectory(Utils.PersonalFolder + "/OrdersConfirmTime");
            }
            // For orderIdString "1234" the path ends in OrdersConfirmTime/confirmTime-1234.txt;
            // steps 3 to 7 look for this name.
            string fileNameTime = Utils.PersonalFolder + "/OrdersConfirmTime/confirmTime-" + orderIdString + ".txt";

            // AppendText creates the file when needed and appends. A line is written only for the
            // confirmed, ready and ready_pickup statuses. After a confirmation and a ready
            // notification the file holds two lines, which steps 4 and 7 read as the confirm and
            // ready times.
            using (StreamWriter outputFile = File.AppendText(fileNameTime))
            {
              switch (statusString)
              {
                case "oco_confirmed":
                  outputFile.WriteLine(showDateString);
                  break;
                case "oco_ready":
                  outputFile.WriteLine(showDateString);
                  break;
                case "oco_ready_pickup":
                  outputFile.WriteLine(showDateString);
                  break;
              }
            }
            var contentTime = File.ReadAllLines(fileNameTime);

            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            AlertDialog builder = alert.Create();
            // Inflated against the root layout without attaching, so the layout parameters from
            // the resource apply.
            View entryView = ((LayoutInflater)GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.BasketStepPop, myBasketModulebg, false);
            builder.SetView(entryView, 0, 0, 0, 0);

            var logoImageView = entryView.FindViewById<ImageView>(Resource.Id.custommPushImage);
            var messageTxt = entryView.FindViewById<TextView>(Resource.Id.custommessagePushtxt);
            var clickMessageText = entryView.FindViewById<TextView>(Resource.Id.clickPushtxt);

            messageTxt.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
            clickMessageText.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

            string cancelTitle = "";
            string confirmTile = "";
            string updateTitle = "";

            // Tap hints exist only in Italian and English; other languages get empty hints.
            if (Utils.selectedLanguage == "it")
            {
              cancelTitle = "Clicca qui per Annullare definitivante";
              confirmTile = "Clicca qui per Confermare";
              updateTitle = "Clicca qui per aggiornare i dati";
            }
            else if (Utils.selectedLanguage == "en")
            {
              cancelTitle = "Press here to cancel it permanently";
              confirmTile = "Click here to confirm";
              updateTitle = "Click here to update info";
            }

            // Status strings are the raw values from the extra. Cancel and confirm-pickup get
            // their own image and hint; every other status uses the confirm-pickup image with the
            // update hint.
            switch (statusString)
            {
              case "oco_canceled":
                logoImageView.SetImageResource(Resource.Mipmap.notifica_ordinecanceled);
                clickMessageText.Text = cancelTitle;
                break;

              case "oco_confirm_pickup":
                logoImageView.SetImageResource(Resource.Mipmap.notifica_ordineconfirmpicup);
                clickMessageText.Text = confirmTile;
                break;

              default:
                logoImageView.SetImageResource(Resource.Mipmap.notifica_ordineconfirmpicup);
                clickMessageText.Text = updateTitle;
                break;
            }

            messageTxt.Text = messageString;
            // The step change happens when the dialog is tapped, so the order file is renamed only
            // after the user responds.
            entryView.Click += (object sender, EventArgs e) =>
            {
              if (Directory.Exists(Utils.PersonalFolder + "/Orders"))
              {
                string[] uploadedOrders = Directory.GetFiles(Utils.PersonalFolder + "/Orders");
                if (uploadedOrders != null && uploadedOrders.Length != 0)
                {
                  // Each status puts a new step in the file name: confirmed 3, ready 4, canceled
                  // 5, confirm_pickup 6, ready_pickup 7. The extension part is kept.
                  switch (statusString)
                  {
                    case "oco_confirmed":

                      foreach (string orderFilePath in uploadedOrders)
                      {
                        string oderFileName = new FileInfo(orderFilePath).Name;
                        string[] parts = oderFileName.Split('-', '.');
                        string oderFileNewName = oderFileName;
                        int orderNr = 0;
                        // A name needs at least three parts: the id, the step and the extension.
                        // "1234-2.txt" with oco_confirmed becomes "1234-3.txt".
                        if (parts.Length > 2)
                        {
                          oderFileNewName = parts[0] + "-3." + parts[2];
                          int.TryParse(parts[0], out orderNr);
                          if (orderId == orderNr)
                          {
                            // File.Move throws IOException when a file with the new name already
                            // exists.
                            File.Move(orderFilePath, Utils.PersonalFolder + "/Orders/" + oderFileNewName);

                            // The renamed file is then shown as step 3 with its items and times.
                            setBottomContent(3, oderFileNewName, showDateString);
                          }
                        }
                        // These three extras are cleared for each file looked at; statusString
                        // keeps its value.
                        orderIdString = "";
                        messageString = "";
                        dateString = "";
                      }
                      break;
                    case "oco_ready":

                      foreach (string orderFilePath in uploadedOrders)
                      {
                        string oderFileName = new FileInfo(orderFilePath).Name;
                        string[] parts = oderFileName.Split('-', '.');
                        string oderFileNewName = oderFileName;
                        int orderNr = 0;
                        if (parts.Length > 2)
                        {
                          oderFileNewName = parts[0] + "-4." + parts[2];
                          int.TryParse(parts[0], out orderNr);
                          if (orderId == orderNr)
                          {
                            File.Move(orderFilePath, Utils.PersonalFolder + "/Orders/" + oderFileNewName);
                            setBottomContent(4, oderFileNewName, showDateString);
                          }
                        }
                        orderIdString = "";
                        messageString = "";
                        dateString = "";
                      }
                      break;
                    case "oco_canceled":

                      foreach (string orderFilePath in uploadedOrders)
                      {
                        string oderFileName = new FileInfo(orderFilePath).Name;
                        string[] parts = oderFileName.Split('-', '.');
                        string oderFileNewName = oderFileName;
                        int orderNr = 0;
                        if (parts.Length > 2)
                        {
                          oderFileNewName = parts[0] + "-5." + parts[2];
                          int.TryParse(parts[0], out orderNr);
                          if (orderId == orderNr)
                          {
                            File.Move(orderFilePath, Utils.PersonalFolder + "/Orders/" + oderFileNewName);
                            setBottomContent(5, oderFileNewName, showDateString);
                          }
                        }
                        orderIdString = "";
                        messageString = "";
                        dateString = "";
                      }
                      break;
                    case "oco_ready_pickup":

                      foreach (string orderFilePath in uploadedOrders)
                      {
                        string oderFileName = new FileInfo(orderFilePath).Name;
                        string[] parts = oderFileName.Split('-', '.');
                        string oderFileNewName = oderFileName;
                        int orderNr = 0;
                        if (parts.Length > 2)
                        {
                          oderFileNewName = parts[0] + "-7." + parts[2];
                          int.TryParse(parts[0], out orderNr);
                          if (orderId == orderNr)
                          {
                            File.Move(orderFilePath, Utils.PersonalFolder + "/Orders/" + oderFileNewName);
                            setBottomContent(7, oderFileNewName, showDateString);
                          }
                        }
                        orderIdString = "";
                        messageString = "";
                        dateString = "";
                      }
                      break;
                    case "oco_confirm_pickup":

                      foreach (string orderFilePath in uploadedOrders)
                      {
                        string oderFileName = new FileInfo(orderFilePath).Name;
                        string[] parts = oderFileName.Split('-', '.');
                        string oderFileNewName = oderFileName;
                        int orderNr = 0;
                        if (parts.Length > 2)
                        {
                          oderFileNewName = parts[0] + "-6." + parts[2];
                          int.TryParse(parts[0], out orderNr);
                          if (orderId == orderNr)
                          {
                            File.Move(orderFilePath, Utils.PersonalFolder + "/Orders/" + oderFileNewName);
                            setBottomContent(6, oderFileNewName, showDateString);
                          }
                        }
                        orderIdString = "";
                        messageString = "";
                        dateString = "";
                      }
                      break;
                  }
                }
              }

              // The dialog closes after the loop, whether or not a file matched.
              builder.Dismiss();
            };

            // The width is set after Show, so the dialog spans the screen width with its height
            // fitted to the content.
            builder.Show();
            builder.Window.SetLayout(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
          }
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

      /// <summary>
      /// Requests a garbage collection each time the screen is stopped.
      /// </summary>
      protected override void OnStop()
      {
        base.OnStop();

        System.GC.Collect();
      }

      /// <summary>
      /// After the base call, the view tree under the root layout is unbound and a collection is
      /// requested.
      /// </summary>
      protected override void OnDestroy()
      {
        base.OnDestroy();
        try
        {
          if (myBasketModulebg != null)
          {
            unbindDrawables(myBasketModulebg);
          }

          System.GC.Collect();
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Walks the view tree depth first. Each background drops its callback, each child is unbound
      /// and then disposed, and each group is emptied.
      /// </summary>
      private void unbindDrawables(View rootView)
      {
        try
        {
          if (rootView.Background != null)
          {
            // Clearing the callback detaches the drawable from the view it would otherwise notify.
            rootView.Background.SetCallback(null);
          }
          if (rootView is ViewGroup)
          {
            // Children are handled before the group's own RemoveAllViews, so every level is
            // unbound before it is emptied.
            for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++)
            {
              unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
              ((ViewGroup)rootView).GetChildAt(i).Dispose();
            }
            // AdapterView subclasses such as ListView throw UnsupportedOperationException from
            // RemoveAllViews; that case is ignored.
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
      /// Rebuilds the editable rows from the shared Utils.BasketItems list and sets the totals.
      /// Each row edits its OrderBasketItem in place, so the quantities and removals made here are
      /// what OnBtnOkClick later sends.
      /// </summary>
      private void addOrderLines()
      {
        try
        {
          // Looked up on each call and kept in the field, which the remove handlers use.
          basketLayoutInsideProductsScroll = FindViewById<LinearLayout>(Resource.Id.basketLayoutInsideProductsScroll);

          if (basketLayoutInsideProductsScroll != null)
          {
            basketLayoutInsideProductsScroll.RemoveAllViews();
          }
          // Currency of the first item, used for the total; it stays empty when the basket is
          // empty.
          string totalCurrency = "";

          if (Utils.BasketItems != null)
          {
            foreach (OrderBasketItem item in Utils.BasketItems)
            {
              // Inflated with the container as root but not attached; AddView at the end of the
              // loop body adds it.
              View entryLayout = inflater.Inflate(Resource.Layout.BasketEntry, basketLayoutInsideProductsScroll, false);

              TextView productTitleTxt = entryLayout.FindViewById<TextView>(Resource.Id.entryProdName);
              TextView quantityTxt = entryLayout.FindViewById<TextView>(Resource.Id.entryQuantityTxt);
              TextView prodPrice = entryLayout.FindViewById<TextView>(Resource.Id.entryPriceTxt);
              Button removeProductBtn = entryLayout.FindViewById<Button>(Resource.Id.entryRemoveBtn);

              productTitleTxt.Text = item.Title;
              quantityTxt.Text = item.Quantity.ToString();
              // Row price is unit price times quantity with two decimals, so 2.5 × 3 shows as 7.50
              // followed by the currency.
              prodPrice.Text = string.Format("{0:0.00} {1}", item.Price * item.Quantity, item.Currency);

              if (totalCurrency == "")
              {
                totalCurrency = item.Currency;
              }

              // Tapping the quantity opens a number picker dialog for that row. The handler
              // captures this iteration's item and prodPrice, plus the shared totalCurrency, which
              // holds the first currency by the time any tap happens.
              quantityTxt.Click += (object sender, EventArgs e) =>
              {
                TextView txt = (TextView)sender;

                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                AlertDialog builder = alert.Create();
                View NewMyBasketView = LayoutInflater.Inflate(Resource.Layout.NewMyBasket, null);
                EditText textPicker = NewMyBasketView.FindViewById<EditText>(Resource.Id.textPicker);
                Button btnOk = NewMyBasketView.FindViewById<Button>(Resource.Id.btnOk);
                Button btnCancel = NewMyBasketView.FindViewById<Button>(Resource.Id.btnCancel);
                ImageView minusImage = NewMyBasketView.FindViewById<ImageView>(Resource.Id.minusImg);
                ImageView plusImage = NewMyBasketView.FindViewById<ImageView>(Resource.Id.plusImg);

                textPicker.InputType = Android.Text.InputTypes.ClassNumber;
                textPicker.Text = txt.Text;

                // Plus adds one to the current text; an empty or non-numeric text counts as 0, so
                // it becomes 1.
                plusImage.Click += (object sender3, EventArgs e3) =>
                {
                  int numberUp;
                  int.TryParse(textPicker.Text, out numberUp);
                  numberUp++;
                  textPicker.Text = numberUp.ToString();

                };

                // Minus stops at 1: "2" becomes "1", and at "1" nothing changes.
                minusImage.Click += (object sender4, EventArgs e5) =>
                {
                  int number;
                  int.TryParse(textPicker.Text, out number);
                  if (number > 1)
                  {
                    number--;
                    textPicker.Text = number.ToString();
                  }
                };

                // OK clamps the typed value to at least 1, so "0" or "" saves 1. It then updates
                // the row, the item and the row price, recomputes the totals and marks the content
                // as changed.
                btnOk.Click += (object sender4, EventArgs e5) =>
                {
                  int newQuantity;
                  int.TryParse(textPicker.Text, out newQuantity);
                  newQuantity = newQuantity < 1 ? 1 : newQuantity;
                  txt.Text = newQuantity.ToString();


                  // The value is parsed from the row text once more; that text already holds the
                  // clamped number, so the result is the same.
                  int.TryParse(txt.Text, out newQuantity);
                  txt.Text = newQuantity.ToString();
                  // Writes into the shared OrderBasketItem, so Utils.BasketItems sees the new
                  // quantity.
                  item.Quantity = newQuantity;
                  prodPrice.Text = string.Format("{0:0.00} {1}", item.Price * item.Quantity, item.Currency);
                  updateTotals(totalCurrency, Utils.BasketItems);
                  contentHasChanged = true;
                  builder.Dismiss();
                };

                btnCancel.Click += (object sender4, EventArgs e5) =>
                {
                  builder.Dismiss();

                };


                builder.SetView(NewMyBasketView, 0, 0, 0, 0);
                builder.Show();
                builder.Window.SetLayout(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
              };

              // Remove drops the item from the shared list and its row from the container, then
              // recomputes the totals from the items left.
              removeProductBtn.Click += (object sender, EventArgs e) =>
              {
                Utils.BasketItems.Remove(item);
                basketLayoutInsideProductsScroll.RemoveView(entryLayout);
                contentHasChanged = true;
                updateTotals(totalCurrency, Utils.BasketItems);
              };


              basketLayoutInsideProductsScroll.AddView(entryLayout);
            }
          }

          // Totals are recomputed even for an empty basket, giving 0 and 0.00 with no currency.
          updateTotals(totalCurrency, Utils.BasketItems);
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Shows a saved order's items as read-only rows. It uses the same layout and price format as
      /// addOrderLines, attaches no handlers and takes its totals from the given list.
      /// </summary>
      private void addOrderLinesNonEditable(List<OrderBasketItem> orderItemsFromJson)
      {
        try
        {
          basketLayoutInsideProductsScroll = FindViewById<LinearLayout>(Resource.Id.basketLayoutInsideProductsScroll);

          if (basketLayoutInsideProductsScroll != null)
          {
            basketLayoutInsideProductsScroll.RemoveAllViews();
          }
          string totalCurrency = "";

          if (orderItemsFromJson != null)
          {
            foreach (OrderBasketItem item in orderItemsFromJson)
            {
              View entryLayout = inflater.Inflate(Resource.Layout.BasketEntry, basketLayoutInsideProductsScroll, false);

              TextView productTitleTxt = entryLayout.FindViewById<TextView>(Resource.Id.entryProdName);
              TextView quantityTxt = entryLayout.FindViewById<TextView>(Resource.Id.entryQuantityTxt);
              TextView prodPrice = entryLayout.FindViewById<TextView>(Resource.Id.entryPriceTxt);
              Button removeProductBtn = entryLayout.FindViewById<Button>(Resource.Id.entryRemoveBtn);

              // Invisible rather than Gone, so the button still takes its space and the columns
              // line up with the editable rows.
              removeProductBtn.Visibility = ViewStates.Invisible;

              productTitleTxt.Text = item.Title;
              quantityTxt.Text = item.Quantity.ToString();
              prodPrice.Text = string.Format("{0:0.00} {1}", item.Price * item.Quantity, item.Currency);

              if (totalCurrency == "")
              {
                totalCurrency=item.Currency;
              }
              basketLayoutInsideProductsScroll.AddView(entryLayout);
            }
          }

          // Totals come from the saved order's items, not from Utils.BasketItems.
          updateTotals(totalCurrency, orderItemsFromJson);
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Sums the quantities and quantity times price over the list and writes both totals. For
      /// items 2.50 × 2 and 1.00 × 3 with currency EUR, the labels read 5 and "8.00 EUR", with the
      /// single space that OnBtnOkClick splits on.
      /// </summary>
      private void updateTotals(string totalCurrency, List<OrderBasketItem> orderBasketItems)
      {
        try
        {
          int totalQuantity = 0;
          double totalPrice = 0;
          foreach (OrderBasketItem item in orderBasketItems)
          {
            totalQuantity = totalQuantity + item.Quantity;
            totalPrice = totalPrice + (item.Price * item.Quantity);
          }

          totalQuantityLabel.Text = totalQuantity.ToString();
          totalPriceLabel.Text = string.Format("{0:0.00} {1}", totalPrice, totalCurrency);

        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Returns contentHasChanged to the activity that started this one with result Ok, then lets
      /// the base class handle the back press.
      /// </summary>
      public override void OnBackPressed()
      {
        try
        {
          Intent intent = new Intent();
          intent.PutExtra("contentHasChanged", contentHasChanged);
          this.SetResult(Result.Ok, intent);

          base.OnBackPressed();
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      //- - - - - - - - - - - - - - - - - - //

      private void OnConfirmationClick(object sender, EventArgs e)
      {
        // Opens the contact form in a dialog, prefilled from Utils.userInfoJsonObject. Accepting
        // posts the details with UpdateUserInfo and writes them into the step 1 delivery field.
        // sender and e are not read, so callers also pass nulls.
        try
        {
          // Inflated against the step host for its layout parameters, but shown in its own dialog
          // rather than in the host.
          View confirmation = inflater.Inflate(Resource.Layout.BasketConfirmation, basketBottomContentLayout, false);

          //firstPopup
          popupContentLayout = confirmation.FindViewById<LinearLayout>(Resource.Id.popupContentLayout);
          txtName = confirmation.FindViewById<EditText>(Resource.Id.txtName);
          txtAddress = confirmation.FindViewById<EditText>(Resource.Id.txtAddress);
          txtMobile = confirmation.FindViewById<EditText>(Resource.Id.txtMobile);
          txtEmail = confirmation.FindViewById<EditText>(Resource.Id.txtEmail);
          sexMChBox = confirmation.FindViewById<CheckBox>(Resource.Id.sexMCheckbox);
          sexFChBox = confirmation.FindViewById<CheckBox>(Resource.Id.sexFCheckbox);
          Button btnPopupOk = confirmation.FindViewById<Button>(Resource.Id.btnPopupOk); //Ok
          Button btnPopupCancel = confirmation.FindViewById<Button>(Resource.Id.btnPopupCancel); //Cancel
          EditText sexM = confirmation.FindViewById<EditText>(Resource.Id.sexM);
          EditText sexF = confirmation.FindViewById<EditText>(Resource.Id.sexF);
          TextView txtName1 = confirmation.FindViewById<TextView>(Resource.Id.txtName1);
          TextView txtAddress1 = confirmation.FindViewById<TextView>(Resource.Id.txtAddress1);
          TextView txtMobile1 = confirmation.FindViewById<TextView>(Resource.Id.txtMobile1);
          TextView txtEmail1 = confirmation.FindViewById<TextView>(Resource.Id.txtEmail1);
          TextView txtSex = confirmation.FindViewById<TextView>(Resource.Id.txtSex);
          TextView txtNrInv = confirmation.FindViewById<TextView>(Resource.Id.txtNrInv);
          TextView txtDate = confirmation.FindViewById<TextView>(Resource.Id.txtDate);
          TextView txtHour = confirmation.FindViewById<TextView>(Resource.Id.txtHour);
          LinearLayout textDataNr = confirmation.FindViewById<LinearLayout>(Resource.Id.textDataNr);
          LinearLayout numberInvView = confirmation.FindViewById<LinearLayout>(Resource.Id.numberInvView);
          // The row for the number of people is hidden in this form.
          numberInvView.Visibility = ViewStates.Gone;

          txtName.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
          txtAddress.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
          txtMobile.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
          txtEmail.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
          sexM.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
          sexF.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
          btnPopupOk.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
          btnPopupCancel.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);

          // Prompts exist for Italian and English; with any other language the layout texts stay.
          if (Utils.selectedLanguage == "it")
          {
            txtName1.Text = "*Inserisci Nome";
            txtAddress1.Text = "*Inserisci Indirizzo";
            txtMobile1.Text = "*Inserisci Telefono";
            txtEmail1.Text = "*Inserisci Email";
            txtSex.Text = "*Genere";
            txtNrInv.Text = "*Numero di Persone";
            sexF.Hint = " Nota";
            btnPopupCancel.Text = "Esci";
            txtDate.Text = "*Data";
            txtHour.Text = "*Ora";
          }
          else if (Utils.selectedLanguage == "en")
          {
            txtName1.Text = "*Insert Name";
            txtAddress1.Text = "*Insert Address";
            txtMobile1.Text = "*Insert Phone";
            txtEmail1.Text = "*Insert Email";
            txtSex.Text = "*Gender";
            txtNrInv.Text = "*Number of People";
            sexF.Hint = " Note";
            btnPopupCancel.Text = "Cancel";
            txtDate.Text = "*Date";
            txtHour.Text = "*Hour";
          }

          //Checkbox Gender
          sexMChBox.CheckedChange += OnSexMCheckChanged;
          // Both handlers are attached before the prefill below, so checking one box there clears
          // the other.
          sexFChBox.CheckedChange += OnSexFCheckChanged;

          // Each known key fills its field. HasValues is false for an empty object, which leaves
          // the fields as the layout defines them.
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
            if (Utils.userInfoJsonObject["address"] != null)
            {
              txtAddress.Text = Utils.userInfoJsonObject["address"].ToString();
            }
            if (Utils.userInfoJsonObject["gender"] != null)
            {
              // M is cleared first. "male" checks M; "female" checks F, which clears M through the
              // handler. Any other value leaves F as it was and M unchecked.
              string gdr = Utils.userInfoJsonObject["gender"].ToString();
              sexMChBox.Checked = false;
              if (gdr.Equals("male"))
                {
                    sexMChBox.Checked = true;
                    gender = gdr;
                }
              else if (gdr.Equals("female"))
                {
                    sexFChBox.Checked = true;
                    gender = gdr;
                }
            }
          }

          Android.App.AlertDialog popupWindowPin;
          AlertDialog.Builder alertPin = new AlertDialog.Builder(this);
          popupWindowPin = alertPin.Create();
          // Transparent window background, so only the inflated layout is drawn.
          popupWindowPin.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
          // Touches outside the dialog do not close the form.
          popupWindowPin.SetCanceledOnTouchOutside(false);


          popupWindowPin.SetView(confirmation, 0, 0, 0, 0);

          // Flag for OnSaveInstanceState; the dismiss handler resets it however the dialog closes.
          showPopUpContentC = true;
          popupWindowPin.DismissEvent += (sender1, e1) =>
          {
            showPopUpContentC = false;
          };

          // OK checks the fields in order and stops at the first problem. An empty name, address,
          // phone or email gets a red hint; an invalid email or a missing gender gets an error
          // message. The details are posted and the dialog closed only when every check passes.
          btnPopupOk.Click +=
          (sender2, e2) =>
							{
								try
								{
									string requiredName = "";
									string requiredAddress = "";
									string requiredPhone = "";
									string requiredEmail = "";
									string InvalidEmail = "";
									string requiredGender = "";


									// Messages exist in Italian and English; other languages get
									// empty ones.
									if (Utils.selectedLanguage == "it")
									{
										requiredName = "Compilare il Nome";
										requiredAddress = "Compilare il Indirizzo";
										requiredPhone = "Compilare il Telefono";
										requiredEmail = "Compilare il Email";
										InvalidEmail = "Inserire una Email valida";
										requiredGender = "Selezionare il genere";
									}
									else if (Utils.selectedLanguage == "en")
									{
										requiredName = "Fill in the Name";
										requiredAddress = "Fill in the address";
										requiredPhone = "Fill in the Phone";
										requiredEmail = "Fill in the Email";
										InvalidEmail = "Enter a valid Email ";
										requiredGender = "Select the gendere";
									}
									// Values are trimmed, so a field holding only spaces counts as
									// empty.
									string email = txtEmail.Text.Trim();
									string phone = txtMobile.Text.Trim();
									string fullName = txtName.Text.Trim();
									string fullAddress = txtAddress.Text.Trim();
									string gender = "";
									if (sexMChBox.Checked) gender = "male";
									else if (sexFChBox.Checked) gender = "female";

									RegexUtilities regex = new RegexUtilities();
									if (string.IsNullOrEmpty(fullName))
									{
										txtName.Hint = requiredName;
										// The hint shows only while the field is empty, which is
										// the case that reaches this branch.
										txtName.SetHintTextColor(Color.ParseColor("#ff0000"));
									}
									else if (string.IsNullOrEmpty(fullAddress))
									{
										txtAddress.Hint = requiredAddress;
										txtAddress.SetHintTextColor(Color.ParseColor("#ff0000"));

									}
									else if (string.IsNullOrEmpty(phone))
									{
										txtMobile.Hint = requiredPhone;
										txtMobile.SetHintTextColor(Color.ParseColor("#ff0000"));
									}
									else if (string.IsNullOrEmpty(email))
									{
										txtEmail.Hint = requiredEmail;
										txtEmail.SetHintTextColor(Color.ParseColor("#ff0000"));

									}
									else if (!regex.IsValidEmail(email))
									{
										// RegexUtilities.IsValidEmail decides validity; a failure
										// shows an error message instead of a hint.
										Utils.displayError(InvalidEmail, this);
									}
									else if ((!sexMChBox.Checked) && (!sexFChBox.Checked))
									{
										Utils.displayError(requiredGender, this);
									}
									else
									{
										try
										{
											// UpdateUserInfo logs its own failures, so the
											// delivery field is updated and the dialog closes even
											// when the post did not succeed. Accepting the form
											// does not send the order; the send button must be
											// pressed again.
											UpdateUserInfo(fullName, phone, email, fullAddress, gender);
											// Joined with ", ", while the text built by
											// getUserAddressAndPhone uses ";  ".
											basketStep1AddressTxt.Text = fullName + ", " + fullAddress + ", " + phone + ", " + email;

											popupWindowPin.Dismiss();
										}
										catch (Exception ex)
										{
											Utils.writeToDeviceLog(ex);
										}
									}
                }
								catch (Exception ex)
								{
										Utils.writeToDeviceLog(ex);
								}
              };

          // Cancel closes the form through OnBtnCancelClick.
          btnPopupCancel.Click += (sender4, e4) =>
            {
              OnBtnCancelClick(sender4, e4, popupWindowPin);
            };

          popupWindowPin.DismissEvent += (sender1, e1) =>
          {
          };

          // The dialog is shown last, after every handler is attached.
          popupWindowPin.Show();
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Fires when M changes either way and unchecks F. The F handler is detached around that
      /// change so it cannot react and uncheck M; together the two handlers keep at most one box
      /// checked.
      /// </summary>
      void OnSexMCheckChanged(object sender, CompoundButton.CheckedChangeEventArgs e)
      {
        try
        {
          sexFChBox.CheckedChange -= OnSexFCheckChanged;
          sexFChBox.Checked = false;
          sexFChBox.CheckedChange += OnSexFCheckChanged;
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Closes the contact form and sets the phone field's background to AliceBlue.
      /// </summary>
      void OnBtnCancelClick(object sender, EventArgs e, AlertDialog popupWindowConfirm)
      {
        try
        {
          Console.WriteLine("Cancel");
          popupWindowConfirm.Dismiss();
          txtMobile.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.AliceBlue));
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }
      /// <summary>
      /// Mirror of OnSexMCheckChanged: clears M while the M handler is detached.
      /// </summary>
      void OnSexFCheckChanged(object sender, CompoundButton.CheckedChangeEventArgs e)
      {
        try
        {
          sexMChBox.CheckedChange -= OnSexMCheckChanged;
          sexMChBox.Checked = false;
          sexMChBox.CheckedChange += OnSexMCheckChanged;
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Replaces the step host's content with the view for one order step. Step 1 is the editable
      /// form; steps 2 to 7 read the saved request from Orders/&lt;orderFileName&gt;, show its
      /// items read-only and fill the labels. A step without a case, or a missing file, leaves the
      /// host empty.
      /// </summary>
      private void setBottomContent(int step, string orderFileName, string showTimeStep3)
      {
        try
        {
          if (basketBottomContentLayout != null)
          {
            basketBottomContentLayout.RemoveAllViews();
          }

          switch (step)
          {
            // Step 1: delivery details, requested start date and time, end date and time, and the
            // send button.
            case 1:
              View confirmBtnView = inflater.Inflate(Resource.Layout.BasketOrderBtn, basketBottomContentLayout, false);
              TextView deliverHeader = confirmBtnView.FindViewById<TextView>(Resource.Id.deliverHeader);
              // Kept in fields because the contact form and OnBtnOkClick read or write these views
              // later.
              basketStep1AddressTxt = confirmBtnView.FindViewById<EditText>(Resource.Id.basketStep1AddressTxt);
              Button basketConfirmBtn = confirmBtnView.FindViewById<Button>(Resource.Id.basketConfirmBtn);
              TextView basketStep1DateTxtTitle = confirmBtnView.FindViewById<TextView>(Resource.Id.basketStep1TimeTxt);
              TextView endTimetitle = confirmBtnView.FindViewById<TextView>(Resource.Id.endTimeTxt);
              basketStep1DataOraTxt = confirmBtnView.FindViewById<TextView>(Resource.Id.basketStep1DataOraTxt);
              basketStep1EndDataOraTxt = confirmBtnView.FindViewById<TextView>(Resource.Id.basketStep1EndDataOraTxt);
              basketStep1OraTxt = confirmBtnView.FindViewById<TextView>(Resource.Id.basketStep1OraTommTxt);
              basketStep1EndOraTxt = confirmBtnView.FindViewById<TextView>(Resource.Id.basketStep1EndOraTommTxt);


              deliverHeader.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
              basketStep1AddressTxt.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
              basketStep1DateTxtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
              endTimetitle.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
              basketConfirmBtn.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

              // Button and header texts come from the oco_ labels loaded in OnCreate.
              basketConfirmBtn.Text = oco_send;
              // Delivery details start from the stored user info, joined by
              // getUserAddressAndPhone.
              basketStep1AddressTxt.Text = getUserAddressAndPhone();
              // The start date defaults to today as dd-MM-yyyy; the time fields keep the layout's
              // text until a time is picked.
              basketStep1DataOraTxt.Text = DateTime.Now.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);

              deliverHeader.Text = oco_deliver_to;
              basketStep1DateTxtTitle.Text = oco_delivery_hour;
              endTimetitle.Text = oco_end_time;

              // Tapping the details opens the contact form.
              basketStep1AddressTxt.Click += OnConfirmationClick;
              // Start date picker: the shared Time layout is shown with its time picker hidden,
              // and OK writes the chosen date as dd-MM-yyyy.
              basketStep1DataOraTxt.Click += (object sender, EventArgs e) =>
              {
                TextView txt = (TextView)sender;
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                AlertDialog builder = alert.Create();
                View Time = inflater.Inflate(Resource.Layout.Time, myBasketModulebg, false);
                builder.SetView(Time, 0, 0, 0, 0);
                DatePicker datePicker = Time.FindViewById<DatePicker>(Resource.Id.datePicker);
                TimePicker timePicker = Time.FindViewById<TimePicker>(Resource.Id.timePicker);
                Button BtnOk = Time.FindViewById<Button>(Resource.Id.btnTimeOk);
                Button BtnCancel = Time.FindViewById<Button>(Resource.Id.btnCancelTime);

                timePicker.Visibility = ViewStates.Gone;
                if (Utils.selectedLanguage == "it")
                {
                  timePicker.SetIs24HourView(new Java.Lang.Boolean(true));
                }

                // Buttons react to touch phases: Down darkens the background, Cancel restores it,
                // and Up restores it and acts.
                BtnOk.Touch += (object sender2, View.TouchEventArgs e2) =>
                 {
                   try
                   {
                     Button senderImg = (Button)sender2;

                     if (e2.Event.Action == MotionEventActions.Down)
                     {
                       (senderImg).Background.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
                     }
                     if (e2.Event.Action == MotionEventActions.Cancel)
                     {
                       (senderImg).Background.ClearColorFilter();
                     }
                     if (e2.Event.Action == MotionEventActions.Up)
                     {
                       (senderImg).Background.ClearColorFilter();

                       // DatePicker.DateTime gives the selected date; only its date part is
                       // formatted.
                       basketStep1DataOraTxt.Text = datePicker.DateTime.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
                       for (int i = 0; i < timePicker.ChildCount; i++)
                       {
                         if (timePicker.GetChildAt(i) is EditText)
                         {
                           Console.WriteLine("vasfdad asd");
                         }

                       }

                       builder.Dismiss();
                     }
                   }
                   catch (Exception ex)
                   {
                     Utils.writeToDeviceLog(ex);
                   }
                 };
                BtnCancel.Touch += (object sender1, View.TouchEventArgs e1) =>
                {
                  try
                  {
                    Button senderImg = (Button)sender1;

                    if (e1.Event.Action == MotionEventActions.Down)
                    {
                      (senderImg).Background.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
                    }
                    if (e1.Event.Action == MotionEventActions.Cancel)
                    {
                      (senderImg).Background.ClearColorFilter();
                    }
                    if (e1.Event.Action == MotionEventActions.Up)
                    {
                      (senderImg).Background.ClearColorFilter();
                      builder.Dismiss();
                    }
                  }
                  catch (Exception ex)
                  {
                    Utils.writeToDeviceLog(ex);
                  }
                };

                builder.Show();
                builder.Window.SetLayout(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
              };
              // Start time picker: the date picker is hidden and the time is shown in 24-hour
              // form.
              basketStep1OraTxt.Click +=
              (sender, e) =>
              {
                TextView txt = (TextView)sender;
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                AlertDialog builder = alert.Create();
                View Time = inflater.Inflate(Resource.Layout.Time, myBasketModulebg, false);
                builder.SetView(Time, 0, 0, 0, 0);
                DatePicker datePicker = Time.FindViewById<DatePicker>(Resource.Id.datePicker);
                TimePicker timePicker = Time.FindViewById<TimePicker>(Resource.Id.timePicker);
                Button BtnOk = Time.FindViewById<Button>(Resource.Id.btnTimeOk);
                Button BtnCancel = Time.FindViewById<Button>(Resource.Id.btnCancelTime);


                datePicker.Visibility = ViewStates.Gone;

                timePicker.SetIs24HourView(new Java.Lang.Boolean(true));
                if (Utils.selectedLanguage == "it")
                {
                  timePicker.SetIs24HourView(new Java.Lang.Boolean(true));

                }
                BtnOk.Touch += (object sender2, View.TouchEventArgs e2) =>
                {
                  try
                  {
                    Button senderImg = (Button)sender2;

                    if (e2.Event.Action == MotionEventActions.Down)
                    {
                      (senderImg).Background.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
                    }
                    if (e2.Event.Action == MotionEventActions.Cancel)
                    {
                      (senderImg).Background.ClearColorFilter();
                    }
                    if (e2.Event.Action == MotionEventActions.Up)
                    {
                      (senderImg).Background.ClearColorFilter();
                      // The hour is written as is, the minutes are padded to two digits, and ":00"
                      // seconds are added, so 9 and 5 give "9:05:00" and 14 and 30 give
                      // "14:30:00".
                      string time = string.Format("{0}:{1}:{2}", timePicker.CurrentHour, timePicker.CurrentMinute.ToString().PadLeft(2, '0'), "00");
                      basketStep1OraTxt.Text = time;
                      for (int i = 0; i < timePicker.ChildCount; i++)
                      {
                        if (timePicker.GetChildAt(i) is EditText)
                        {
                          Console.WriteLine("vasfdad asd");
                        }

                      }

                      builder.Dismiss();
                    }
                  }
                  catch (Exception ex)
                  {
                    Utils.writeToDeviceLog(ex);
                  }
                };
                BtnCancel.Touch += (object sender1, View.TouchEventArgs e1) =>
                {
                  try
                  {
                    Button senderImg = (Button)sender1;

                    if (e1.Event.Action == MotionEventActions.Down)
                    {
                      (senderImg).Background.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
                    }
                    if (e1.Event.Action == MotionEventActions.Cancel)
                    {
                      (senderImg).Background.ClearColorFilter();
                    }
                    if (e1.Event.Action == MotionEventActions.Up)
                    {
                      (senderImg).Background.ClearColorFilter();
                      builder.Dismiss();
                    }
                  }
                  catch (Exception ex)
                  {
                    Utils.writeToDeviceLog(ex);
                  }
                };

                builder.Show();
                builder.Window.SetLayout(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
              };

              // End date picker; it works like the start date picker but writes into the end date
              // field.
              basketStep1EndDataOraTxt.Click +=
              (sender, e) =>
              {
                TextView txt = (TextView)sender;
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                AlertDialog builder = alert.Create();
                View Time = inflater.Inflate(Resource.Layout.Time, myBasketModulebg, false);
                builder.SetView(Time, 0, 0, 0, 0);
                DatePicker datePicker = Time.FindViewById<DatePicker>(Resource.Id.datePicker);
                TimePicker timePicker = Time.FindViewById<TimePicker>(Resource.Id.timePicker);
                Button BtnOk = Time.FindViewById<Button>(Resource.Id.btnTimeOk);
                Button BtnCancel = Time.FindViewById<Button>(Resource.Id.btnCancelTime);

                timePicker.Visibility = ViewStates.Gone;

                BtnOk.Touch += (object sender2, View.TouchEventArgs e2) =>
                 {
                   try
                   {
                     Button senderImg = (Button)sender2;

                     if (e2.Event.Action == MotionEventActions.Down)
                     {
                       (senderImg).Background.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
                     }
                     if (e2.Event.Action == MotionEventActions.Cancel)
                     {
                       (senderImg).Background.ClearColorFilter();
                     }
                     if (e2.Event.Action == MotionEventActions.Up)
                     {
                       (senderImg).Background.ClearColorFilter();
                       basketStep1EndDataOraTxt.Text = datePicker.DateTime.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
                       builder.Dismiss();
                     }
                   }
                   catch (Exception ex)
                   {
                     Utils.writeToDeviceLog(ex);
                   }
                 };
                BtnCancel.Touch += (object sender1, View.TouchEventArgs e1) =>
                {
                  try
                  {
                    Button senderImg = (Button)sender1;

                    if (e1.Event.Action == MotionEventActions.Down)
                    {
                      (senderImg).Background.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
                    }
                    if (e1.Event.Action == MotionEventActions.Cancel)
                    {
                      (senderImg).Background.ClearColorFilter();
                    }
                    if (e1.Event.Action == MotionEventActions.Up)
                    {
                      (senderImg).Background.ClearColorFilter();
                      builder.Dismiss();
                    }
                  }
                  catch (Exception ex)
                  {
                    Utils.writeToDeviceLog(ex);
                  }
                };

                builder.Show();
                builder.Window.SetLayout(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
              };

              // End time picker; it uses the same format as the start time.
              basketStep1EndOraTxt.Click +=
              (sender, e) =>
              {
                TextView txt = (TextView)sender;
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                AlertDialog builder = alert.Create();
                View Time = inflater.Inflate(Resource.Layout.Time, myBasketModulebg, false);
                builder.SetView(Time, 0, 0, 0, 0);
                DatePicker datePicker = Time.FindViewById<DatePicker>(Resource.Id.datePicker);
                TimePicker timePicker = Time.FindViewById<TimePicker>(Resource.Id.timePicker);
                Button BtnOk = Time.FindViewById<Button>(Resource.Id.btnTimeOk);
                Button BtnCancel = Time.FindViewById<Button>(Resource.Id.btnCancelTime);

                datePicker.Visibility = ViewStates.Gone;

                timePicker.SetIs24HourView(new Java.Lang.Boolean(true));
                BtnOk.Touch += (object sender2, View.TouchEventArgs e2) =>
                {
                  try
                  {
                    Button senderImg = (Button)sender2;

                    if (e2.Event.Action == MotionEventActions.Down)
                    {
                      (senderImg).Background.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
                    }
                    if (e2.Event.Action == MotionEventActions.Cancel)
                    {
                      (senderImg).Background.ClearColorFilter();
                    }
                    if (e2.Event.Action == MotionEventActions.Up)
                    {
                      (senderImg).Background.ClearColorFilter();
                      string time = string.Format("{0}:{1}:{2}", timePicker.CurrentHour, timePicker.CurrentMinute.ToString().PadLeft(2, '0'), "00");
                      basketStep1EndOraTxt.Text = time;
                      builder.Dismiss();
                    }
                  }
                  catch (Exception ex)
                  {
                    Utils.writeToDeviceLog(ex);
                  }
                };
                BtnCancel.Touch += (object sender1, View.TouchEventArgs e1) =>
                {
                  try
                  {
                    Button senderImg = (Button)sender1;

                    if (e1.Event.Action == MotionEventActions.Down)
                    {
                      (senderImg).Background.SetColorFilter(new Color(100, 100, 100), PorterDuff.Mode.Multiply);
                    }
                    if (e1.Event.Action == MotionEventActions.Cancel)
                    {
                      (senderImg).Background.ClearColorFilter();
                    }
                    if (e1.Event.Action == MotionEventActions.Up)
                    {
                      (senderImg).Background.ClearColorFilter();
                      builder.Dismiss();
                    }
                  }
                  catch (Exception ex)
                  {
                    Utils.writeToDeviceLog(ex);
                  }
                };

                builder.Show();
                builder.Window.SetLayout(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
              };

              // Send. An empty basket gets a toast. Otherwise, with complete stored details the
              // order is sent at once, and with any of email, phone, name or address empty the
              // contact form opens instead.
              basketConfirmBtn.Click += (object sender, EventArgs e) =>
              {
                try
                {
                  // A null list and an empty list get the same toast, in Italian or English only.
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
                  else if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject.HasValues)
                  {
                    if (!string.IsNullOrEmpty(Utils.userInfoJsonObject["email"].ToString()) && !string.IsNullOrEmpty(Utils.userInfoJsonObject["mobileNumber"].ToString()) && !string.IsNullOrEmpty(Utils.userInfoJsonObject["name"].ToString()) && !string.IsNullOrEmpty(Utils.userInfoJsonObject["address"].ToString()))
                      OnBtnOkClick();
                    else OnConfirmationClick(null, null);
                  }
                }
                catch (Exception ex)
                {
                  Utils.writeToDeviceLog(ex);
                }

              };

              // Added to the host that was just cleared.
              basketBottomContentLayout.AddView(confirmBtnView);
              break;
            // Step 2: the order is sent and waiting. The view shows the requested time, the status
            // label, the pending label and the address.
            case 2:
              // Nothing is shown unless the saved file exists.
              if (Directory.Exists(Utils.PersonalFolder + "/Orders") && File.Exists(Utils.PersonalFolder + "/Orders/" + orderFileName))
              {

                // The file holds the request body written by sendOrderThroughAPI, so it has
                // orderItems, orderTime and deliveryAddress.
                JObject orderRequestJSON = JObject.Parse(File.ReadAllText(Utils.PersonalFolder + "/Orders/" + orderFileName));
                // The rows and totals switch to the saved items; Utils.BasketItems is not touched.
                var basketBottomItems = gerOrderItemsFromJson(orderRequestJSON);
                addOrderLinesNonEditable(basketBottomItems);

                string requestTime;
                string requestAddress;
                // requestTime is orderTime without seconds; requestAddress is the saved delivery
                // text.
                getTimeAndAddressFromJson(out requestTime, out requestAddress, orderRequestJSON);

                View confirmLayout = inflater.Inflate(Resource.Layout.BasketConfirmationLayout, basketBottomContentLayout, false);

                TextView infoTitleTxt1 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt1);
                TextView infoTitleTxt2 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt2);
                TextView infoTitleTxt3 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt3);
                TextView infoTitleTxt4 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt4);
                TextView infoTitleTxt5 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt5);
                TextView infoTitleTxt6 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt6);

                infoTitleTxt1.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt2.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt3.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt4.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt5.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt6.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

                infoTitleTxt1.Text = oco_user_time_request;
                infoTitleTxt2.Text = oco_status;
                infoTitleTxt3.Text = oco_deliver_to;
                infoTitleTxt5.Text = oco_pending;

                infoTitleTxt4.Text = requestTime;
                infoTitleTxt6.Text = requestAddress;

                basketBottomContentLayout.AddView(confirmLayout);
              }

              break;
            // Step 3: confirmed order. Besides the times and address, it offers cancel and pick-up
            // buttons.
            case 3:
              if (Directory.Exists(Utils.PersonalFolder + "/Orders") && File.Exists(Utils.PersonalFolder + "/Orders/" + orderFileName))
              {

                JObject orderRequestJSON = JObject.Parse(File.ReadAllText(Utils.PersonalFolder + "/Orders/" + orderFileName));
                var basketBottomItems = gerOrderItemsFromJson(orderRequestJSON);
                addOrderLinesNonEditable(basketBottomItems);

                string requestTime;
                string requestAddress;
                getTimeAndAddressFromJson(out requestTime, out requestAddress, orderRequestJSON);

                View confirmLayout = inflater.Inflate(Resource.Layout.BasketStep3, basketBottomContentLayout, false);

                TextView infoTitleTxt1 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt1);
                TextView infoTitleTxt2 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt2);
                TextView infoTitleTxt3 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt3);

                TextView infoTitleTxt5 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt5);
                TextView infoTitleTxt7 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt7);

                TextView infoTitleTxt6 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt6);
                TextView infoTitleTxt8 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt8);
                TextView infoTitleTxt10 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt10);

                Button btnCancel = confirmLayout.FindViewById<Button>(Resource.Id.btnCancel);
                Button btnRetire = confirmLayout.FindViewById<Button>(Resource.Id.btnRetire);

                infoTitleTxt1.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt2.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt3.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

                infoTitleTxt5.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt7.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

                infoTitleTxt6.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt8.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt10.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

                btnCancel.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                btnRetire.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

                infoTitleTxt1.Text = oco_user_time_request;
                infoTitleTxt2.Text = oco_confirmed_hour;
                infoTitleTxt3.Text = oco_status;
                infoTitleTxt5.Text = oco_deliver_to;
                infoTitleTxt7.Text = oco_confirmed;

                btnCancel.Text = oco_cancel;
                btnRetire.Text = oco_pick_from_shop;

                // Confirm-time files are named confirmTime-<id>.txt, so parts[1] is the id:
                // "confirmTime-1234.txt" gives 1234.
                string[] uploadedOrders2 = Directory.GetFiles(Utils.PersonalFolder + "/OrdersConfirmTime");
                foreach (string orderFilePath in uploadedOrders2)
                {
                  string oderFileName = new FileInfo(orderFilePath).Name;
                  string[] parts = oderFileName.Split('-', '.');
                  int orderNr = 0;
                  if (parts != null && parts.Length > 1)
                  {
                    int.TryParse(parts[1], out orderNr);
                  }
                  if (orderNr == orderId)
                  {
                    // The first line of the matching file is the confirmation time written in
                    // OnResume.
                    if (File.Exists(Utils.PersonalFolder + "/OrdersConfirmTime/confirmTime-" + orderId + ".txt"))
                    {
                      var contentTime = File.ReadAllLines(orderFilePath);
                      if (contentTime.Length != 0)
                      {
                        infoTitleTxt6.Text = requestTime;
                        infoTitleTxt8.Text = contentTime[0];
                        infoTitleTxt10.Text = requestAddress;
                      }
                    }
                  }
                }

                // Cancel posts status oco_canceled for this order, which OnResume maps to step 5
                // when it arrives in a notification. The local file and view are left unchanged
                // here.
                btnCancel.Touch += (sender, e) =>
                {
                  try
                  {
                    Button senderImg = (Button)sender;

                    if (e.Event.Action == MotionEventActions.Down)
                    {
                      (senderImg).Background.SetColorFilter(new Color(110, 215, 215), PorterDuff.Mode.Multiply);
                    }
                    if (e.Event.Action == MotionEventActions.Cancel)
                    {
                      (senderImg).Background.ClearColorFilter();
                    }
                    if (e.Event.Action == MotionEventActions.Up)
                    {
                      (senderImg).Background.ClearColorFilter();
                      string status = "oco_canceled";
                      // deviceOrdNum is userId, an underscore and the number from
                      // Utils.getAndSetCurrentOrderNumber, for example "42_7".
                      string deviceOrdNum = Utils.userId + "_" + Utils.getAndSetCurrentOrderNumber().ToString();
                      sendOrderThroughAPIStep4(deviceOrdNum, status, orderId.ToString());
                    }
                  }
                  catch (Exception ex)
                  {
                    Utils.writeToDeviceLog(ex);
                  }
                };

                // Pick-up posts status oco_confirm_pickup, which OnResume maps to step 6.
                btnRetire.Touch += (sender, e) =>
                {
                  try
                  {
                    Button senderImg = (Button)sender;

                    if (e.Event.Action == MotionEventActions.Down)
                    {
                      (senderImg).Background.SetColorFilter(new Color(110, 215, 215), PorterDuff.Mode.Multiply);
                    }
                    if (e.Event.Action == MotionEventActions.Cancel)
                    {
                      (senderImg).Background.ClearColorFilter();
                    }
                    if (e.Event.Action == MotionEventActions.Up)
                    {
                      (senderImg).Background.ClearColorFilter();
                      string status = "oco_confirm_pickup";
                      string deviceOrdNum = Utils.userId + "_" + Utils.getAndSetCurrentOrderNumber().ToString();
                      sendOrderThroughAPIStep4(deviceOrdNum, status, orderId.ToString());
                    }
                  }
                  catch (Exception ex)
                  {
                    Utils.writeToDeviceLog(ex);
                  }
                };

                basketBottomContentLayout.AddView(confirmLayout);

              }

              break;

            // Step 4: order ready. It shows the requested time, up to two recorded times and the
            // address.
            case 4:

              if (Directory.Exists(Utils.PersonalFolder + "/Orders") && File.Exists(Utils.PersonalFolder + "/Orders/" + orderFileName))
              {

                JObject orderRequestJSON = JObject.Parse(File.ReadAllText(Utils.PersonalFolder + "/Orders/" + orderFileName));
                var basketBottomItems = gerOrderItemsFromJson(orderRequestJSON);
                addOrderLinesNonEditable(basketBottomItems);

                string requestTime;
                string requestAddress;
                getTimeAndAddressFromJson(out requestTime, out requestAddress, orderRequestJSON);

                View confirmLayout = inflater.Inflate(Resource.Layout.BasketStep4, basketBottomContentLayout, false);

                TextView infoTitleTxt1 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt1);
                TextView infoTitleTxt2 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt2);
                TextView infoTitleTxt3 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt3);
                TextView infoTitleTxt4 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt4);
                TextView infoTitleTxt5 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt5);

                TextView infoTitleTxt6 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt6);
                TextView infoTitleTxt7 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt7);
                TextView infoTitleTxt8 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt8);
                TextView infoTitleTxt9 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt9);
                TextView infoTitleTxt10 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt10);


                infoTitleTxt1.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt2.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt3.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt4.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt5.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

                infoTitleTxt6.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt7.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt8.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt9.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt10.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

                infoTitleTxt1.Text = oco_delivery_hour;
                infoTitleTxt2.Text = oco_confirmed_hour;
                infoTitleTxt3.Text = oco_pick_up_time;
                infoTitleTxt4.Text = oco_status;
                infoTitleTxt5.Text = oco_deliver_to;

                // infoTitleTxt10 carries the ready_pickup label.
                infoTitleTxt10.Text = oco_ready_pickup;

                string[] uploadedOrders2 = Directory.GetFiles(Utils.PersonalFolder + "/OrdersConfirmTime");
                foreach (string orderFilePath in uploadedOrders2)
                {
                  string oderFileName = new FileInfo(orderFilePath).Name;
                  string[] parts = oderFileName.Split('-', '.');
                  int orderNr = 0;
                  if (parts != null && parts.Length > 1)
                  {
                    int.TryParse(parts[1], out orderNr);
                  }
                  if (orderNr == orderId)
                  {
                    if (File.Exists(Utils.PersonalFolder + "/OrdersConfirmTime/confirmTime-" + orderId + ".txt"))
                    {
                      var contentTime = File.ReadAllLines(orderFilePath);
                      // With two or more lines, the first is the confirmation time and the second
                      // the ready time. With one line, that line goes into the second slot and the
                      // first is left empty.
                      if (contentTime.Length > 1)
                      {
                        infoTitleTxt6.Text = requestTime;
                        infoTitleTxt7.Text = contentTime[0];
                        infoTitleTxt8.Text = contentTime[1];
                        infoTitleTxt9.Text = requestAddress;
                      }
                      else
                      {
                        infoTitleTxt6.Text = requestTime;
                        infoTitleTxt7.Text = "";
                        infoTitleTxt8.Text = contentTime[0];
                        infoTitleTxt9.Text = requestAddress;
                      }
                    }
                  }
                }

                basketBottomContentLayout.AddView(confirmLayout);
              }
              break;

            // Step 5: cancelled order, with the requested time, the recorded time and the address.
            case 5:
              if (Directory.Exists(Utils.PersonalFolder + "/Orders") && File.Exists(Utils.PersonalFolder + "/Orders/" + orderFileName))
              {

                JObject orderRequestJSON = JObject.Parse(File.ReadAllText(Utils.PersonalFolder + "/Orders/" + orderFileName));
                var basketBottomItems = gerOrderItemsFromJson(orderRequestJSON);
                addOrderLinesNonEditable(basketBottomItems);

                string requestTime;
                string requestAddress;
                getTimeAndAddressFromJson(out requestTime, out requestAddress, orderRequestJSON);

                View confirmLayout = inflater.Inflate(Resource.Layout.BasketStep5, basketBottomContentLayout, false);

                TextView infoTitleTxt1 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt1);
                TextView infoTitleTxt2 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt2);
                TextView infoTitleTxt3 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt3);
                TextView infoTitleTxt4 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt4);

                TextView infoTitleTxt5 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt5);
                TextView infoTitleTxt6 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt6);
                TextView infoTitleTxt7 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt7);
                TextView infoTitleTxt8 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt8);


                infoTitleTxt1.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt2.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt3.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt4.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

                infoTitleTxt5.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt6.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt7.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt8.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

                infoTitleTxt1.Text = oco_user_time_request;
                infoTitleTxt2.Text = oco_delivery_hour;
                infoTitleTxt3.Text = oco_status;
                infoTitleTxt4.Text = oco_deliver_to;
                // The cancelled label; the remaining slots are filled from the saved order and the
                // confirm-time file.
                infoTitleTxt7.Text = oco_cancelled;
                foreach (string orderFilePath in Directory.GetFiles(Utils.PersonalFolder + "/OrdersConfirmTime"))
                {
                  string oderFileName = new FileInfo(orderFilePath).Name;
                  string[] parts = oderFileName.Split('-', '.');
                  int orderNr = 0;
                  if (parts != null && parts.Length > 1)
                  {
                    int.TryParse(parts[1], out orderNr);
                  }
                  if (orderNr == orderId)
                  {
                    if (File.Exists(Utils.PersonalFolder + "/OrdersConfirmTime/confirmTime-" + orderId + ".txt"))
                    {
                      var contentTime = File.ReadAllLines(orderFilePath);
                      if (contentTime.Length != 0)
                      {
                        infoTitleTxt5.Text = requestTime;
                        infoTitleTxt6.Text = contentTime[0];
                        infoTitleTxt8.Text = requestAddress;
                      }
                    }
                  }
                }

                basketBottomContentLayout.AddView(confirmLayout);
              }
              break;
            // Step 6: pick-up confirmed. It reuses the step 3 layout with both buttons hidden and
            // the confirm_pickup label.
            case 6:
              if (Directory.Exists(Utils.PersonalFolder + "/Orders") && File.Exists(Utils.PersonalFolder + "/Orders/" + orderFileName))
              {

                JObject orderRequestJSON = JObject.Parse(File.ReadAllText(Utils.PersonalFolder + "/Orders/" + orderFileName));
                var basketBottomItems = gerOrderItemsFromJson(orderRequestJSON);
                addOrderLinesNonEditable(basketBottomItems);

                string requestTime;
                string requestAddress;
                getTimeAndAddressFromJson(out requestTime, out requestAddress, orderRequestJSON);

                View confirmLayout = inflater.Inflate(Resource.Layout.BasketStep3, basketBottomContentLayout, false);

                TextView infoTitleTxt1 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt1);
                TextView infoTitleTxt2 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt2);
                TextView infoTitleTxt3 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt3);

                TextView infoTitleTxt5 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt5);
                TextView infoTitleTxt7 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt7);

                TextView infoTitleTxt6 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt6);
                TextView infoTitleTxt8 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt8);
                TextView infoTitleTxt10 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt10);

                Button btnCancel = confirmLayout.FindViewById<Button>(Resource.Id.btnCancel);
                Button btnRetire = confirmLayout.FindViewById<Button>(Resource.Id.btnRetire);


                infoTitleTxt1.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt2.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt3.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

                infoTitleTxt5.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt7.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

                infoTitleTxt6.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt8.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt10.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);


                infoTitleTxt1.Text = oco_user_time_request;
                infoTitleTxt2.Text = oco_confirmed_hour;
                infoTitleTxt3.Text = oco_status;
                infoTitleTxt5.Text = oco_deliver_to;
                infoTitleTxt7.Text = oco_confirm_pickup;


                // Gone removes the buttons and their space, so no further status can be posted
                // from this step.
                btnRetire.Visibility = ViewStates.Gone;
                btnCancel.Visibility = ViewStates.Gone;



                string[] uploadedOrders2 = Directory.GetFiles(Utils.PersonalFolder + "/OrdersConfirmTime");
                foreach (string orderFilePath in uploadedOrders2)
                {
                  string oderFileName = new FileInfo(orderFilePath).Name;
                  string[] parts = oderFileName.Split('-', '.');
                  int orderNr = 0;
                  if (parts != null && parts.Length > 1)
                  {
                    int.TryParse(parts[1], out orderNr);
                  }
                  if (orderNr == orderId)
                  {
                    if (File.Exists(Utils.PersonalFolder + "/OrdersConfirmTime/confirmTime-" + orderId + ".txt"))
                    {
                      var contentTime = File.ReadAllLines(orderFilePath);
                      if (contentTime.Length != 0)
                      {
                        infoTitleTxt6.Text = requestTime;
                        infoTitleTxt8.Text = contentTime[0];
                        infoTitleTxt10.Text = requestAddress;
                      }
                    }
                  }
                }
                basketBottomContentLayout.AddView(confirmLayout);

              }
              break;
            // Step 7: ready for pick-up, laid out like step 4.
            case 7:

              if (Directory.Exists(Utils.PersonalFolder + "/Orders") && File.Exists(Utils.PersonalFolder + "/Orders/" + orderFileName))
              {

                JObject orderRequestJSON = JObject.Parse(File.ReadAllText(Utils.PersonalFolder + "/Orders/" + orderFileName));
                var basketBottomItems = gerOrderItemsFromJson(orderRequestJSON);
                addOrderLinesNonEditable(basketBottomItems);

                string requestTime;
                string requestAddress;
                getTimeAndAddressFromJson(out requestTime, out requestAddress, orderRequestJSON);

                View confirmLayout = inflater.Inflate(Resource.Layout.BasketStep4, basketBottomContentLayout, false);

                TextView infoTitleTxt1 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt1);
                TextView infoTitleTxt2 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt2);
                TextView infoTitleTxt3 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt3);
                TextView infoTitleTxt4 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt4);
                TextView infoTitleTxt5 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt5);

                TextView infoTitleTxt6 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt6);
                TextView infoTitleTxt7 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt7);
                TextView infoTitleTxt8 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt8);
                TextView infoTitleTxt9 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt9);
                TextView infoTitleTxt10 = confirmLayout.FindViewById<TextView>(Resource.Id.infoTitleTxt10);

                infoTitleTxt1.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt2.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt3.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt4.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt5.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

                infoTitleTxt6.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt7.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt8.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt9.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);
                infoTitleTxt10.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Bold);

                infoTitleTxt1.Text = oco_delivery_hour;
                infoTitleTxt2.Text = oco_confirmed_hour;
                infoTitleTxt3.Text = oco_pick_up_time;
                infoTitleTxt4.Text = oco_status;
                infoTitleTxt5.Text = oco_deliver_to;

                infoTitleTxt10.Text = oco_ready_pickup;

                infoTitleTxt10.Text = oco_ready_pickup;

                string[] uploadedOrders2 = Directory.GetFiles(Utils.PersonalFolder + "/OrdersConfirmTime");
                foreach (string orderFilePath in uploadedOrders2)
                {
                  string oderFileName = new FileInfo(orderFilePath).Name;
                  string[] parts = oderFileName.Split('-', '.');
                  int orderNr = 0;
                  if (parts != null && parts.Length > 1)
                  {
                    int.TryParse(parts[1], out orderNr);
                  }
                  if (orderNr == orderId)
                  {
                    if (File.Exists(Utils.PersonalFolder + "/OrdersConfirmTime/confirmTime-" + orderId + ".txt"))
                    {
                      var contentTime = File.ReadAllLines(orderFilePath);
                      if (contentTime.Length > 1)
                      {
                        infoTitleTxt6.Text = requestTime;
                        infoTitleTxt7.Text = contentTime[0];
                        infoTitleTxt8.Text = contentTime[1];
                        infoTitleTxt9.Text = requestAddress;
                      }
                      else
                      {
                        infoTitleTxt6.Text = requestTime;
                        infoTitleTxt7.Text = "";
                        infoTitleTxt8.Text = contentTime[0];
                        infoTitleTxt9.Text = requestAddress;
                      }
                    }
                  }
                }

                basketBottomContentLayout.AddView(confirmLayout);
              }
              break;
          }
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Collects the basket, totals, times and delivery text into an order. It sends the order
      /// with sendOrderThroughAPI on the calling thread, between showing and closing a progress
      /// dialog.
      /// </summary>
      private void OnBtnOkClick()
      {
        try
        {
          string loadingMessage = "";

          if (Utils.selectedLanguage == "it")
          {
            loadingMessage = "Attendere";
          }
          else if (Utils.selectedLanguage == "en")
          {
            // Only Italian and English have a text.
            loadingMessage = "Await";
          }

          ProgressDialog progressDialog = ProgressDialog.Show(this, "", loadingMessage, false);

          // Same deviceOrdNum form as in the step 3 buttons: userId, an underscore, then the order
          // number.
          string deviceOrdNum = Utils.userId + "_" + Utils.getAndSetCurrentOrderNumber().ToString();
          int totalQty = 0;
          // The total quantity is read back from its label; a non-numeric text gives 0.
          int.TryParse(totalQuantityLabel.Text, out totalQty);
          double totalPrice = 0;
          string currency = "";
          // Written as invariant dd-MM-yyyy HH:mm:ss, the exact format that
          // getTimeAndAddressFromJson parses.
          string orderTime = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
          // The delivery text is sent as shown in the step 1 field, whether edited by hand or
          // filled from the form.
          string deliveryAddress = basketStep1AddressTxt.Text;
          string status = "oco_pending";
          int catalog = catalogId;
          int user;
          // A non-numeric userId is sent as user 0.
          int.TryParse(Utils.userId, out user);
          string orderItems = "[";
          // The date and time fields are joined by one space, so a date field and "14:30:00"
          // become "<date> 14:30:00".
          string deliveryTime = basketStep1DataOraTxt.Text + " " + basketStep1OraTxt.Text;
          string endDeliveryTime = basketStep1EndDataOraTxt.Text + " " + basketStep1EndOraTxt.Text;
          // Splits the total label on spaces: "8.00 EUR" gives 8.00 and "EUR", and "8.00 " with an
          // empty currency gives 8.00 and "". The amount is parsed in the current culture, the
          // same one updateTotals used to format it.
          string[] priceStr = totalPriceLabel.Text.Split(' ');
          if (priceStr != null && priceStr.Length > 0)
          {
            if (priceStr.Length > 1)
            {
              double.TryParse(priceStr[0].Trim(), out totalPrice);
              currency = priceStr[1].Trim();
            }
            else
            {
              double.TryParse(priceStr[0].Trim(), out totalPrice);
            }
          }

          // One object per basket item, separated by ", " with none after the last, so two items
          // give [{...}, {...}].
          for (int i = 0; i < Utils.BasketItems.Count; i++)
          {
            orderItems += "{";
            // The JSON is built by string concatenation with no escaping, so a quote in a title
            // breaks the body. Price is written with the invariant number format, whatever the
            // culture.
            orderItems += "\"price\": " + Utils.BasketItems[i].Price.ToString(CultureInfo.InvariantCulture) + ", ";
            orderItems += "\"priceId\": " + Utils.BasketItems[i].PriceId + ", ";
            orderItems += "\"qty\": " + Utils.BasketItems[i].Quantity + ", ";
            orderItems += "\"currency\": \"" + Utils.BasketItems[i].Currency + "\", ";
            orderItems += "\"title\": \"" + Utils.BasketItems[i].Title + "\", ";
            orderItems += "\"product\": " + Utils.BasketItems[i].ProductId + "";
            orderItems += "}";
            if (i < Utils.BasketItems.Count - 1)
            {
              orderItems += ", ";
            }
          }
          orderItems += "]";

          // Sent on this thread; the progress dialog is closed when the call returns, whether it
          // succeeded or logged an error.
          sendOrderThroughAPI(deviceOrdNum, totalQty, totalPrice, currency, orderTime, deliveryAddress, status, catalog, user, orderItems, deliveryTime, endDeliveryTime);
          progressDialog.Dismiss();
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Writes the date in the current culture's short date pattern followed directly by H:mm,
      /// with no space between; hour 9 and minute 5 add "9:05".
      /// </summary>
      void UpdateDisplay()
      {
        string time = string.Format("{0}:{1}", hour, minute.ToString().PadLeft(2, '0'));
        basketStep1DataOraTxt.Text = date.ToString("d") + time;
      }

      /// <summary>
      /// Stores the picked hour and minute, then refreshes the field.
      /// </summary>
      void TimePickerCallback(object sender, TimePickerDialog.TimeSetEventArgs e)
      {
        hour = e.HourOfDay;
        minute = e.Minute;
        UpdateDisplay();
      }

      /// <summary>
      /// Stores the picked date, then refreshes the field.
      /// </summary>
      void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
      {
        date = e.Date;
        UpdateDisplay();
      }

      /// <summary>
      /// Joins name, address, mobile number and email from the stored user info with ";  "
      /// separators, skipping missing keys. With only name and address the result is "name;
      /// address"; with the name missing it begins with the separator. Without user info it returns
      /// "".
      /// </summary>
      private string getUserAddressAndPhone()
      {
        string retString = "";

        try
        {
          if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject.HasValues)
          {
            if (Utils.userInfoJsonObject["name"] != null)
            {
              retString += Utils.userInfoJsonObject["name"].ToString();
            }
            if (Utils.userInfoJsonObject["address"] != null)
            {
              retString += ";  " + Utils.userInfoJsonObject["address"].ToString();
            }
            if (Utils.userInfoJsonObject["mobileNumber"] != null)
            {
              retString += ";  " + Utils.userInfoJsonObject["mobileNumber"].ToString();
            }
            if (Utils.userInfoJsonObject["email"] != null)
            {
              retString += ";  " + Utils.userInfoJsonObject["email"].ToString();
            }
          }
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }

        return retString;
      }

      /// <summary>
      /// Posts the order as JSON. On a reply it saves the request body as
      /// Orders/&lt;orderId&gt;-2.txt, records the id in the Intent, shows step 2 from that file
      /// and empties the basket. A failure is logged and shown in an Error message.
      /// </summary>
      private void sendOrderThroughAPI(string deviceOrdNum, int totalQty, double totalPrice, string currency,
          string orderTime, string deliveryAddress, string status, int catalog, int user, string orderItems, string deliveryTime, string endDeliveryTime)
      {
        try
        {
          HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Consts.API_SEND_ORDER_ADDRESS);
          request.ContentType = "application/json";
          request.Method = "POST";

          using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
          {
            // deliveryAddress goes through JsonConvert.ToString, which adds the quotes and escapes
            // the text. totalPrice is written with the invariant format, so 8.5 appears as 8.5 in
            // any culture.
            string jsonBodyForPost = "{\"deviceOrdNum\": \"" + deviceOrdNum + "\", " +
                                     "\"totalQty\": " + totalQty + ", " +
                                     "\"totalPrice\": " + totalPrice.ToString(CultureInfo.InvariantCulture) + ", " +
                                     "\"currency\": \"" + currency + "\", " +
                                     "\"orderTime\": \"" + orderTime + "\", " +
                                     "\"userRequestedTime\": \"" + deliveryTime + "\", " +
                                     "\"userRequestedEndTime\": \"" + endDeliveryTime + "\", " +
                                     "\"deliveryAddress\": " + JsonConvert.ToString(deliveryAddress) + ", " +
                                     "\"status\": \"" + status + "\", " +
                                     "\"catalog\": " + catalog + ", " +
                                     "\"user\": " + user + ", " +
                                     "\"orderItems\": " + orderItems + "}";
            // A write failure is only logged, and the request still waits for a reply.
            try
            {
              streamWriter.Write(jsonBodyForPost);
              streamWriter.Flush();
              streamWriter.Close();

            }
            catch (Exception exArr)
            {
              Utils.writeToDeviceLog(exArr);
            }

            // A non-2xx reply throws WebException. The outer catch then logs and shows it, no
            // file is written, and the basket is kept.
            var httpResponse = (HttpWebResponse)request.GetResponse();

            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
              // The reply must parse as a JSON object; an orderId in it names the saved file.
              var jsonData = JObject.Parse(streamReader.ReadToEnd());

              // Without an orderId in the reply, the file becomes Orders/0-2.txt.
              string newOrderId = "0";
              if (jsonData != null && jsonData["orderId"] != null)
              {
                newOrderId = jsonData["orderId"].ToString();
              }

              if (!Directory.Exists(Utils.PersonalFolder + "/Orders"))
              {
                Directory.CreateDirectory(Utils.PersonalFolder + "/Orders");
              }
              // The saved text is the request body, not the reply, so setBottomContent can read
              // orderItems, orderTime and deliveryAddress back from it.
              File.WriteAllText(Utils.PersonalFolder + "/Orders/" + newOrderId + "-2.txt", jsonBodyForPost);
              // The new id is put into this activity's Intent, under the orderId key that OnCreate
              // reads.
              Intent.PutExtra("orderId", newOrderId);
              setBottomContent(2, newOrderId+ "-2.txt", "");

              // Cleared after the step view is built; step 2 reads its rows from the file.
              Utils.BasketItems.Clear();
            }
          }
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
          Utils.displayMessage("Error", ex.Message, this);
        }
      }

      /// <summary>
      /// Posts only a status for an existing order, to the order address followed by
      /// /&lt;orderId&gt;. The reply is read and the Orders folder is created if missing, but no
      /// file or view changes here; failures are only logged.
      /// </summary>
      private void sendOrderThroughAPIStep4(string deviceOrdNum, string status, string orderId)
      {
        try
        {
          HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Consts.API_SEND_ORDER_ADDRESS + "/" + orderId);
          request.ContentType = "application/json";
          request.Method = "POST";

          using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
          {
            // The body is a single field, for example {"status": "oco_canceled" }.
            string jsonBodyForPost = "{\"status\": \"" + status + "\" }";

            streamWriter.Write(jsonBodyForPost);
            streamWriter.Flush();
            streamWriter.Close();



            var httpResponse = (HttpWebResponse)request.GetResponse();

            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
              var jsonData = JObject.Parse(streamReader.ReadToEnd());

              string newOrderId = "0";
              if (jsonData != null && jsonData["orderId"] != null)
              {
                newOrderId = jsonData["orderId"].ToString();
              }

              if (!Directory.Exists(Utils.PersonalFolder + "/Orders"))
              {
                Directory.CreateDirectory(Utils.PersonalFolder + "/Orders");
              }
            }
          }
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Turns the orderItems array of a saved order back into OrderBasketItem objects, one per
      /// element and in order. Missing keys leave the item's defaults, and a value that does not
      /// parse as a number becomes 0: qty "3" gives 3, qty "x" gives 0.
      /// </summary>
      private List<OrderBasketItem> gerOrderItemsFromJson(JObject orderJsonObject)
      {
        List<OrderBasketItem> orderItemsFromJson = new List<OrderBasketItem>();

        try
        {
          // A missing or empty orderItems array gives an empty list.
          if (orderJsonObject != null && orderJsonObject.HasValues && orderJsonObject["orderItems"] != null && orderJsonObject["orderItems"].HasValues)
          {

            foreach (var orderJson in orderJsonObject["orderItems"])
            {
              OrderBasketItem orderItem = new OrderBasketItem();

              if (orderJson["price"] != null)
              {
                double priceRes;
                // The token prints and parses in the current culture, so a saved 4.5 reads back
                // as 4.5.
                double.TryParse(orderJson["price"].ToString(), out priceRes);
                orderItem.Price = priceRes;
              }

              if (orderJson["priceId"] != null)
              {
                int priceIdRes;
                int.TryParse(orderJson["priceId"].ToString(), out priceIdRes);
                orderItem.PriceId = priceIdRes;
              }

              if (orderJson["qty"] != null)
              {
                int quantityRes;
                int.TryParse(orderJson["qty"].ToString(), out quantityRes);
                orderItem.Quantity = quantityRes;
              }

              if (orderJson["currency"] != null)
              {
                orderItem.Currency = orderJson["currency"].ToString();
              }

              if (orderJson["title"] != null)
              {
                orderItem.Title = orderJson["title"].ToString();
              }

              if (orderJson["product"] != null)
              {
                int productId;
                int.TryParse(orderJson["product"].ToString(), out productId);
                orderItem.ProductId = productId;
              }

              orderItemsFromJson.Add(orderItem);
            }
          }
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
        // On an exception, the items built so far are returned.
        return orderItemsFromJson;
      }
      /// <summary>
      /// Reads orderTime and deliveryAddress from a saved order. Both outputs start as empty
      /// strings and stay empty when their key is absent.
      /// </summary>
      private void getTimeAndAddressFromJson(out string requestTime, out string requestAddress, JObject orderJsonObject)
      {
        requestTime = "";
        requestAddress = "";

        try
        {
          if (orderJsonObject != null && orderJsonObject.HasValues && orderJsonObject["orderTime"] != null)
          {
            string orderTime = orderJsonObject["orderTime"].ToString().Trim();
            string retRequestTime = "";

            if (orderTime != null && orderTime != "")
            {
              DateTime orderTimeParsed;
              // Parsed as exact dd-MM-yyyy HH:mm:ss in the invariant culture, the form
              // OnBtnOkClick writes, and reformatted without seconds. A time that fails to parse
              // yields the default DateTime, which is then formatted.
              DateTime.TryParseExact(orderTime, "dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out orderTimeParsed);
              retRequestTime = orderTimeParsed.ToString("dd-MM-yyyy HH:mm", CultureInfo.InvariantCulture);
            }

            requestTime = retRequestTime;
          }

          if (orderJsonObject != null && orderJsonObject.HasValues && orderJsonObject["deliveryAddress"] != null)
          {
            // For a string token, ToString gives the text without the JSON quotes.
            requestAddress = orderJsonObject["deliveryAddress"].ToString();
          }

        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Slides the side menu 400 pixels to the right over 500 ms and closes it. Two routes reach
      /// Dismiss: the AnimationEnd handler and the TimeoutBeforeFinish thread, which waits the same
      /// 500 ms.
      /// </summary>
      void OnMenuSliderImgClick(object sender, EventArgs e)
      {
        System.Threading.Thread timeoutThread = new System.Threading.Thread(new ThreadStart(TimeoutBeforeFinish));

        TranslateAnimation animation = new TranslateAnimation(0, 400, 0, 0);
        animation.Duration = 500;
        view.StartAnimation(animation);
        // The handler is attached after StartAnimation; it still runs when the animation ends.
        animation.AnimationEnd += OnAniamtionEnd;
        timeoutThread.Start();
      }

      /// <summary>
      /// Closes the current popup when the slide-out ends.
      /// </summary>
      void OnAniamtionEnd(object sender, Animation.AnimationEndEventArgs e)
      {
        popupWindow.Dismiss();
      }

      /// <summary>
      /// Shows the PIN dialog for the content loader, with a list of saved clients that can be
      /// picked or deleted and fields for PIN and client name. A correct four-character PIN with
      /// internet access opens ContentLoaderActivity for the named client, first adding a new name
      /// to the saved list.
      /// </summary>
      private void ShowPinPopUp()
      {
        try
        {
          // Local view inflated with no parent; it hides the view field within this method.
          View view = ((LayoutInflater)GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.loader_pin, null, false);

          TextView txtTilte = view.FindViewById<TextView>(Resource.Id.txtTilte);
          TextView txtListClient = view.FindViewById<TextView>(Resource.Id.txtListClient);
          TextView txtNameClient = view.FindViewById<TextView>(Resource.Id.txtNameClient);
          pin = view.FindViewById<EditText>(Resource.Id.editPin);
          nameClient = view.FindViewById<EditText>(Resource.Id.editNameClient);
          Button btnAdd = view.FindViewById<Button>(Resource.Id.btnPopupOk);
          Button btnCancel = view.FindViewById<Button>(Resource.Id.btnPopupCancel);
          ListView listClients = view.FindViewById<ListView>(Resource.Id.clientsList);

          pin.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
          nameClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
          btnAdd.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
          btnCancel.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
          txtTilte.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
          txtListClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
          txtNameClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);

          string btnCancelText = "";
          string messagedelete = "";
          string messagePIN = "";
          string messageClient = "";
          string messageWrongPIN = "";
          string messageInternet = "";
          // Texts exist in Italian and English only.
          if (Utils.selectedLanguage == "it")
          {
            txtTilte.Text = "Si prega di inserire il PIN:";
            txtNameClient.Text = "Nome del cliente:";
            txtListClient.Text = "Elenco clienti:";
            btnCancelText = "Esci";
            messagedelete = "Vuoi eliminare il record?";
            messagePIN = "Inserire PIN!";
            messageClient = "Inserire il nome del cliente!";
            messageWrongPIN = "PIN sbagliato";
            messageInternet = "Nessuna connessione Internet!";
          }
          else if (Utils.selectedLanguage == "en")
          {
            txtTilte.Text = "Please insert Pin number:";
            txtNameClient.Text = "Client name:";
            txtListClient.Text = "List of Clients:";
            btnCancelText = "Cancel";
            messagedelete = "Do you want to delete the record?";
            messagePIN = "Insert PIN!";
            messageClient = "Insert client name!";
            messageWrongPIN = "Wrong PIN";
            messageInternet = "No Internet Connection!";
          }
          btnCancel.Text = btnCancelText;

          Android.App.AlertDialog popupWindowPin;
          AlertDialog.Builder alertConfirm = new AlertDialog.Builder(this);
          popupWindowPin = alertConfirm.Create();
          popupWindowPin.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
          popupWindowPin.SetCanceledOnTouchOutside(false);
          popupWindowPin.SetView(view, 0, 0, 0, 0);
          // The client list is reloaded each time; a null result becomes an empty list, so the
          // adapter has a list to show.
          Utils.clients = Utils.LoadClientModules4Loader();
          if (Utils.clients == null) Utils.clients = new List<ClientModules>();
          PopupListAdapter adapterList = new PopupListAdapter(this, Utils.clients);
          listClients.Adapter = adapterList;

          // Tapping a client copies its name into the name field.
          listClients.ItemClick += (object sender, ListView.ItemClickEventArgs e) => OnListItemClick(sender, e, nameClient);

          // A long press asks for confirmation; OK removes the client at that position, saves the
          // list and sets a new adapter.
          listClients.ItemLongClick += (object sender, AdapterView.ItemLongClickEventArgs e) =>
          {
            listClients.InvalidateViews();

            AlertDialog alertDialog = new AlertDialog.Builder(this).Create();
            alertDialog.SetMessage(messagedelete);
            alertDialog.SetButton("OK", (s, ev) =>
            {
              Utils.clients.RemoveAt(e.Position);
              Utils.SaveClientModules4Loader(this);
              adapterList = new PopupListAdapter(this, Utils.clients);
              listClients.Adapter = adapterList;
            });

            alertDialog.SetButton2(btnCancelText, (s, ev) => { alertDialog.Dismiss(); });

            alertDialog.Show();
          };

          btnAdd.Click += (object sender3, EventArgs e3) =>
          {
            // An empty PIN only gets a red hint and the checks go on; an empty name returns at
            // once.
            if (pin.Text == "")
            {
              pin.Hint = messagePIN;
              pin.SetHintTextColor(Color.ParseColor("#fffe0000"));
            }

            if (nameClient.Text == "")
            {
              nameClient.Hint = messageClient;
              nameClient.SetHintTextColor(Color.ParseColor("#fffe0000"));
              return;
            }

            // Without internet, the dialog closes and an error is shown.
            if (Utils.testForInternet())
            {
              // Utils.checkPin runs first and the length test second, so a PIN must pass both and
              // be exactly four characters long.
              if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4)
              {
                string clientName = (nameClient.Text).ToString();
                try
                {
                  // The name match ignores case. Single throws when no client matches, and the
                  // catch then adds a new one.
                  ClientModules existCient = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                }
                catch
                {
                  ClientModules cl = new ClientModules { Clientname = clientName };
                  Utils.clients.Add(cl);
                }
                // The list is saved whether or not a client was added.
                Utils.SaveClientModules4Loader(this);

                ClientModules client = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                // The client's position in the saved list goes to the loader as ClientIndex, along
                // with the name.
                int index = Utils.clients.IndexOf(client);
                Intent i = new Intent(this, typeof(ContentLoaderActivity));
                i.SetFlags(ActivityFlags.ReorderToFront);
                i.PutExtra("nameClient", clientName);
                i.PutExtra("ClientIndex", index);
                StartActivity(i);

                popupWindowPin.Dismiss();
              }
              else
              {
                // A wrong PIN is cleared and replaced by a red hint.
                pin.Text = "";
                pin.Hint = messageWrongPIN;
                pin.SetHintTextColor(Color.ParseColor("#fffe0000"));
              }
            }
            else
            {
              popupWindowPin.Dismiss();
              Utils.displayError(messageInternet, this);
            }

          };

          // Resets the popup flag however the dialog closes.
          popupWindowPin.DismissEvent += (sender1, e1) =>
          {
            showPopUpContent = false;
          };

          btnCancel.Click += (sender4, e4) =>
            {
              popupWindowPin.Dismiss();
            };

          popupWindowPin.Show();
          showPopUpContent = true;

        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Posts the contact details of the current user to the user address followed by
      /// /&lt;userId&gt;. When the reply reports success and carries userId, the user record is
      /// fetched again, written to userInfoJson.txt and parsed into Utils.userInfoJsonObject. Any
      /// failure is only logged.
      /// </summary>
      private void UpdateUserInfo(string userName, string userPhone, string userEmail, string address,  string gender)
      {
        try
        {
          HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Consts.API_POST_USER_URL + "/" + Utils.userId);
          request.ContentType = "application/json";
          request.Method = "POST";

          using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
          {
            // client_id is written without quotes, exactly as Consts.CLIENT_ID prints; the other
            // values are placed between quotes.
            string jsonBodyForPost = "{\"client_id\":" + Consts.CLIENT_ID + ",\"name\":\"" + userName + "\",\"address\":\"" + address +
                                     "\",\"mobileNumber\":\"" + userPhone + "\",\"email\":\"" + userEmail + "\",\"gender\":\"" + gender + "\"}";

            streamWriter.Write(jsonBodyForPost);
            streamWriter.Flush();
            streamWriter.Close();

            var httpResponse = (HttpWebResponse)request.GetResponse();

            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
              var jsonData = JObject.Parse(streamReader.ReadToEnd());
              // success is compared as lowercase text, so a JSON true, printed "True", passes.
              if (jsonData != null && jsonData["success"] != null && jsonData["success"].ToString().ToLower().Equals("true"))
              {
                if (jsonData["userId"] != null)
                {
                  // The record is fetched from the same URL it was posted to.
                  string jsonStringRetToAdd = Api.getJsonStringFromWebService(Consts.API_POST_USER_URL + "/" + Utils.userId).Trim(); ;
                  if (!string.IsNullOrEmpty(jsonStringRetToAdd))
                  {
                    // The file and Utils.userInfoJsonObject are replaced only when the fetch
                    // returned non-empty text.
                    File.WriteAllText(Utils.PersonalFolder + "/userInfoJson.txt", jsonStringRetToAdd);
                    Utils.userInfoJsonObject = JObject.Parse(jsonStringRetToAdd);
                  }
                }
              }
            }
          }
        }
        catch (Exception ex)
        {
          Utils.writeToDeviceLog(ex);
        }
      }

      /// <summary>
      /// Copies the clicked client's name into the given name field; the position indexes
      /// Utils.clients, the list behind the adapter.
      /// </summary>
      private void OnListItemClick(object sender, ListView.ItemClickEventArgs e, TextView txtNameClient)
      {
        txtNameClient.Text = Utils.clients[e.Position].Clientname;
      }
    }
  }

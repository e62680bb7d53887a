/*
 * Shows the screen for one module. The Intent's int moduleId picks an entry in
 * Utils.jsonObject["client_modules"]. A ViewPager gets a RequestModuleViewPagerAdapter for that
 * id, and a bottom tab bar and a slide-in top menu are built from Utils.jsonObject["main_menu"].
 * The first five menu entries can become tabs; later entries, followed by invite, settings and,
 * for sales agents, content rows, fill the top menu. Tabs and menu rows start the matching module
 * screen with ReorderToFront, so a return to this screen with another id arrives through
 * OnNewIntent, which rebuilds the pager and tabs. Most handlers catch every exception and pass it
 * to Utils.writeToDeviceLog.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Runtime;
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Android.Support.V4.App;
using System.Collections.Generic;
using Android.Views;
using System.IO;
using Android.Views.Animations;
using Android.Support.V4.View;
using Newtonsoft.Json;
using Android.Graphics;
using System.Threading;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;

namespace LorlaRo
{
    /// <summary>
    /// Other screens open this activity with an Intent carrying an int "moduleId" extra. Its own
    /// tabs and menu start it the same way with ReorderToFront, so an instance already in the task
    /// is brought forward and receives OnNewIntent instead of being created again.
    /// </summary>
    [Activity(Label = "RequestModuleActivity", HardwareAccelerated = true)]
    public class RequestModuleActivity : BaseFragmentActivity, Animation.IAnimationListener
    {
        /// <summary>
        /// Root layout that OnNewIntent animates when switching module and that OnDestroy walks to
        /// release drawables and child views.
        /// </summary>
        private LinearLayout bgLayout;
        /// <summary>
        /// Entry of client_modules whose id text matches the Intent's moduleId. It stays null in
        /// OnCreate when nothing matches, and then reading its id throws, so the rest of setup is
        /// skipped through the catch.
        /// </summary>
        private JToken currentPageModuleJToken;
        /// <summary>
        /// Content view of the most recently shown top-menu PopupWindow, kept so
        /// OnMenuSliderImgClick can slide it out before the window is dismissed.
        /// </summary>
        private View view;
        /// <summary>
        /// Horizontal container that receives one weighted child view per tab; OnNewIntent empties
        /// it and fills it again for the new module.
        /// </summary>
        private LinearLayout bottomBar;
        private TextView txtTitle;
        private ViewPager contentPage;
        private View entryLayout;
        /// <summary>
        /// Pager adapter for the current module id. It is replaced, not updated, whenever
        /// OnNewIntent switches module.
        /// </summary>
        private RequestModuleViewPagerAdapter reAdapter;
        private RequestModulePagerAdapter adapterRequest;
        private RequestModulePagerAdapter adapterReport;
        private bool popupScreen;
        /// <summary>
        /// Rows of the top menu: main_menu entries past the first five, then the fixed invite,
        /// settings and optional content rows. Row p of a main_menu entry maps back to main_menu[p
        /// + 5], and OnMenuListViewClick depends on that offset.
        /// </summary>
        private List<TopMenuListInfo> itemsTop;
        private ImageView sliderImgMenu;
        private ListView menuListView;
        /// <summary>
        /// A new PopupWindow is made on every release of the menu button; this field holds the
        /// latest one so the slider image and the row clicks can dismiss it.
        /// </summary>
        private PopupWindow popupWindow;
        /// <summary>
        /// Inflated once in OnCreate and handed to every PopupWindow in turn, so it has to be
        /// detached from its previous parent before it is shown again.
        /// </summary>
        private View popupView;
        private bool reqOrRep;
        /// <summary>
        /// Points at the PIN box of the most recent PIN dialog. OnSaveInstanceState reads it, and
        /// the restore path in OnCreate writes the saved text back into it.
        /// </summary>
        private EditText pin;
        /// <summary>
        /// Points at the client-name box of the most recent PIN dialog, saved and restored together
        /// with pin.
        /// </summary>
        private EditText nameClient;
        /// <summary>
        /// True from the moment the PIN dialog is shown until its DismissEvent fires. It decides
        /// whether OnSaveInstanceState asks for the dialog to be reopened after recreation.
        /// </summary>
        private bool showPopUpContent;

        /// <summary>
        /// Builds the whole screen in one pass: resolve the module entry, wire the pager and title,
        /// build the tabs and the top menu, then reopen the PIN dialog if saved state says it was
        /// open. An exception stops the pass at the line that throws and is only logged, so a
        /// failure part way leaves the later widgets unbuilt.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            try
            {
                SetContentView(Resource.Layout.requestModuleActivityLayout);

                // GetIntExtra gives -1 when the extra is missing. The lookup below then only
                // matches an entry whose id text is "-1".
                int currentModuleId = Intent.GetIntExtra("moduleId", -1);

                // Ids are compared as text, so a JSON id written as 12 or as "12" both match
                // moduleId 12, while "012" does not. The break keeps the first matching entry.
                foreach (JToken content in Utils.jsonObject["client_modules"])
                {
                    System.Console.WriteLine(content["id"]);
                    if (content["id"].ToString().Equals(currentModuleId.ToString()))
                    {
                        currentPageModuleJToken = content;
                        break;
                    }
                }

                txtTitle = FindViewById<TextView>(Resource.Id.title);
                ImageView btn_TopMenu = FindViewById<ImageView>(Resource.Id.btn_TopMenu);
                bgLayout = FindViewById<LinearLayout>(Resource.Id.bgLayout);

                contentPage = FindViewById<ViewPager>(Resource.Id.contenPage);

                bottomBar = FindViewById<LinearLayout>(Resource.Id.botton_bar);

                ChangeLanguage();

                // The pager's pages come from this adapter, which is handed the support fragment
                // manager, this activity, the pager itself and the module id.
                reAdapter = new RequestModuleViewPagerAdapter(this.SupportFragmentManager, this, contentPage, currentModuleId);

                contentPage.Adapter = reAdapter;
                // DepthPageTransformer runs on every page scroll. The true argument makes the
                // pager draw its pages from last to first.
                contentPage.SetPageTransformer(true, new DepthPageTransformer());

                contentPage.CurrentItem = 0;

                txtTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);

                // Touch is used instead of Click so the button can darken while pressed and clear
                // on release or cancel; the popup only opens on release.
                btn_TopMenu.Touch += OnTopBarMenuBtnTouch;

                // Throws when no client_modules entry matched, which ends OnCreate through the
                // catch before the tabs and the menu are built.
                string id = currentPageModuleJToken["id"].ToString();

                // The title text comes from Utils.ModuleName, which receives the module id as
                // text.
                txtTitle.Text = Utils.ModuleName(id);

                // Counts main_menu entries in order, whatever their type. Only entries whose count
                // is five or less can become tabs.
                int i = 0;

                // Filled with the name and type of every main_menu entry in menu order. The
                // entries that become tabs are removed from the front after the tab loop.
                itemsTop = new List<TopMenuListInfo>();

                if (Utils.jsonObject["main_menu"] != null)
                {
                    foreach (JToken jsonContentMenu in Utils.jsonObject["main_menu"])
                    {
                        var c = new TopMenuListInfo();
                        c.Name = jsonContentMenu["name"].ToString();
                        c.Type = jsonContentMenu["type"].ToString();
                        itemsTop.Add(c);
                    }
                }

                // Each pass builds a vertical tab holding an icon and a label. Every tab has
                // weight 1, so the tabs split the bar's width evenly; for example five tabs each
                // get a fifth. Inside a tab, the weights 1 and 2 share its height between the icon
                // and the label.
                foreach (JToken content in Utils.jsonObject["main_menu"])
                {
                    System.Console.WriteLine(content["id"]);
                    System.Console.WriteLine(content["type"]);
                    System.Console.WriteLine(content["name"]);

                    LinearLayout singleBottomBar = new LinearLayout(this);

                    singleBottomBar.Orientation = Orientation.Vertical;
                    var parA = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
                    singleBottomBar.LayoutParameters = parA;

                    ImageView imgIcon = new ImageView(this);
                    TextView barItemName = new TextView(this);
                    var img = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
                    var txt = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 2.0f);
                    imgIcon.SetAdjustViewBounds(true);
                    // A top margin of 5 dp, converted to pixels by Utils.fromDpToPx, keeps the
                    // icon off the top edge of the tab.
                    img.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                    imgIcon.LayoutParameters = img;
                    barItemName.LayoutParameters = txt;

                    // The size is given in raw pixels because the value was already converted from
                    // 12 dp; passing it as sp would scale it a second time.
                    barItemName.SetTextSize(Android.Util.ComplexUnitType.Px, Utils.fromDpToPx(12));
                    barItemName.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                    barItemName.Gravity = GravityFlags.CenterHorizontal;

                    // Incremented before the type tests, so an entry of a type not listed below
                    // still uses up one of the five slots without making a tab. For example, if
                    // the third of six entries has an unlisted type, only four tabs appear and the
                    // sixth entry still gets no tab.
                    i++;
                    singleBottomBar.SetBackgroundResource(Resource.Color.bottom_item_color);

                    // Each listed type has its own icon pair. The entry whose id equals the
                    // current module gets the _sel icon and a logoColor label; the others get the
                    // plain icon and a bottomColor label. Entries past the fifth, or of any other
                    // type, add nothing to the bar.
                    if (content["type"].ToString().Equals("page") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            imgIcon.SetImageResource(Resource.Drawable.page42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));

                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);

                            // The type and id are copied into locals declared inside the loop
                            // body, so each tab's click lambda captures its own pair rather than
                            // the values of the last pass.
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);

                            singleBottomBar.BringToFront();
                        }
                        else
                        {

                            imgIcon.SetImageResource(Resource.Drawable.page42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));

                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);

                            string menuType = content["type"].ToString();

                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);

                            singleBottomBar.BringToFront();
                        }
                    }
                    else if (content["type"].ToString().Equals("contact") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            imgIcon.SetImageResource(Resource.Drawable.contact42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);

                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                        else
                        {

                            imgIcon.SetImageResource(Resource.Drawable.contact42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);

                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                    else if (content["type"].ToString().Equals("news") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            imgIcon.SetImageResource(Resource.Drawable.news42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);

                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);

                        }
                        else
                        {

                            imgIcon.SetImageResource(Resource.Drawable.news42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);

                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                    else if (content["type"].ToString().Equals("events") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            imgIcon.SetImageResource(Resource.Drawable.events42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));

                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Drawable.events42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                    else if (content["type"].ToString().Equals("simple-catalog") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            imgIcon.SetImageResource(Resource.Drawable.catalog42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Drawable.catalog42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                    else if (content["type"].ToString().Equals("photos") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            imgIcon.SetImageResource(Resource.Drawable.gallery42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Drawable.gallery42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                    else if (content["type"].ToString().Equals("order-catalog") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            imgIcon.SetImageResource(Resource.Drawable.basket42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Drawable.basket42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                    else if (content["type"].ToString().Equals("request-report") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            // Only the request-report tab of the current module also marks the tab
                            // view as Selected, in addition to the _sel icon and the logoColor
                            // label.
                            singleBottomBar.Selected = true;
                            imgIcon.SetImageResource(Resource.Drawable.requests42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Drawable.requests42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                }
                // Drops the entries already covered by the tab slots. For example, 7 main_menu
                // entries leave entries 5 and 6 in the list, 5 entries leave it empty, and 3
                // entries also end empty through Clear.
                if (itemsTop.Count >= 5)
                {
                    itemsTop.RemoveRange(0, 5);
                }
                else
                {
                    itemsTop.Clear();
                }

                // Fixed rows appended after the overflow entries. OnMenuListViewClick recognises
                // them by Type alone, so they carry no name and no id.
                TopMenuListInfo tml = new TopMenuListInfo();
                tml.Type = "invite";
                itemsTop.Add(tml);

                TopMenuListInfo tml2 = new TopMenuListInfo();
                tml2.Type = "settings";
                itemsTop.Add(tml2);

                // The content row is added only when user info exists and its salesAgent value
                // reads "true" in any letter case, for example "True".
                if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
                {
                    TopMenuListInfo tml1 = new TopMenuListInfo();
                    tml1.Type = "content";
                    itemsTop.Add(tml1);
                }

                LayoutInflater inflater = (LayoutInflater)GetSystemService(LayoutInflaterService);
                // Inflated with no parent so the view can later be given to a PopupWindow as its
                // content.
                popupView = inflater.Inflate(Resource.Layout.top_bar_menu_list_layout, null, false);
                menuListView = popupView.FindViewById<ListView>(Resource.Id.menu_list);
                sliderImgMenu = popupView.FindViewById<ImageView>(Resource.Id.slider_img);
                // Tapping the slider image slides the menu out and then dismisses the popup.
                sliderImgMenu.Click += OnMenuSliderImgClick;

                // The adapter is given the same list object that OnMenuListViewClick indexes, so
                // row positions in the list view match positions in itemsTop.
                menuListView.Adapter = new TopMenuListAdapter(this, itemsTop);
                menuListView.ItemClick += OnMenuListViewClick;


                // Restoring after recreation: if the PIN dialog was open when state was saved, it
                // is opened again and the typed PIN and client name are put back.
                if (bundle != null) {
                    if (bundle.GetBoolean("showPopUpContentSave")) {
                        // The thread only posts the work to the UI thread, so the dialog is built
                        // on a later turn of the UI message loop, after OnCreate has returned.
                        ThreadStart threadStart = new ThreadStart(() =>
                            {
                                RunOnUiThread(() =>
                                {
                                    // ShowPinPopUp assigns pin and nameClient, so the saved texts
                                    // can only be written after it runs; the null checks skip keys
                                    // that were never saved.
                                    ShowPinPopUp();
                                    if (bundle.GetString("txtPinSave") != null) {
                                        pin.Text = bundle.GetString("txtPinSave");
                                    }
                                    if (bundle.GetString("txtNameSave") != null) {
                                        nameClient.Text = bundle.GetString("txtNameSave");
                                    }
                                    
                                });
                            }
                        );
                        Thread thread = new Thread(threadStart);
                        thread.Start();
                    }
                }
            }
            catch (System.Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Records whether the PIN dialog is showing and, if it is, the contents of its two text
        /// boxes, under the keys OnCreate reads back.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            try
            {
                if (showPopUpContent)
                {
                    outState.PutBoolean("showPopUpContentSave", true);
                    // A null value leaves its key out of the bundle, which OnCreate treats as
                    // nothing to restore for that box.
                    if (pin.Text != null) {
                        outState.PutString("txtPinSave", pin.Text);
                    }
                    if (nameClient.Text != null) {
                        outState.PutString("txtNameSave", nameClient.Text);
                    }
                }
                else {
                    outState.PutBoolean("showPopUpContentSave", false);
                }
            }
            catch (System.Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Only forwards the result to the base class; any exception thrown there is logged and not
        /// rethrown.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
            }
            catch (System.Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        void ChangeLanguage()
        {
            if (Utils.selectedLanguage=="it")
            {
            }
            else if (Utils.selectedLanguage == "en")
            {
            }
        }

        /// <summary>
        /// Removes image files cached for the answers of Utils.loadedMoreRequests and
        /// Utils.loadedMoreReports, then empties both lists. Each path is the module's image
        /// folder, a slash, the answer id, a dash and the picture's server name; for example answer
        /// 17 with server name a.jpg gives folder/17-a.jpg. Paths with no file on disk are passed
        /// over.
        /// </summary>
        private void deleteLoadedMorePictures()
        {
            try
            {
                // The nested null and empty checks let requests without answers, or answers
                // without pictures, pass without touching the disk.
                if (Utils.loadedMoreRequests != null && Utils.loadedMoreRequests.Count > 0)
                {
                    foreach (RequestInfo request in Utils.loadedMoreRequests)
                    {
                        if (request.ListAnswer != null && request.ListAnswer.Count > 0)
                        {
                            foreach (AnswerRequest answer in request.ListAnswer)
                            {
                                if (answer.Pictures != null && answer.Pictures.Count > 0)
                                {
                                    foreach (ContentPicture picture in answer.Pictures)
                                    {
                                        string picturePath = Consts.REQUESTS_MODULE_IMG_PATH + "/" + answer.Id + "-" + picture.ServerName;
                                        if (File.Exists(picturePath))
                                        {
                                            File.Delete(picturePath);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Emptied after its files are deleted, so a later call does not walk the same
                // entries again.
                Utils.loadedMoreRequests.Clear();

                if (Utils.loadedMoreReports != null && Utils.loadedMoreReports.Count > 0)
                {
                    foreach (RequestInfo report in Utils.loadedMoreReports)
                    {
                        if (report.ListAnswer != null && report.ListAnswer.Count > 0)
                        {
                            foreach (AnswerRequest answer in report.ListAnswer)
                            {
                                if (answer.Pictures != null && answer.Pictures.Count > 0)
                                {
                                    foreach (ContentPicture picture in answer.Pictures)
                                    {
                                        // Reports use their own image folder, so the same answer
                                        // id and server name in both lists point to different
                                        // files.
                                        string picturePath = Consts.REPORTS_MODULE_IMG_PATH + "/" + answer.Id + "-" + picture.ServerName;
                                        if (File.Exists(picturePath))
                                        {
                                            File.Delete(picturePath);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                Utils.loadedMoreReports.Clear();
            }
            catch (System.Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Runs when this instance is brought back by a ReorderToFront intent, for example a
        /// request-report tab carrying another id. It deletes cached pictures, takes the new
        /// Intent, reloads application data and rebuilds the pager and the bottom tabs for the new
        /// module id. The title and the top menu built in OnCreate are not rebuilt here.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            try
            {
                deleteLoadedMorePictures();

                // Replacing Intent makes the GetIntExtra below read the new moduleId; otherwise
                // the id of the first launch would be read again.
                this.Intent = intent;

                Android.Views.Animations.Animation animation = AnimationUtils.LoadAnimation(this, Resource.Drawable.LocatorFragmentAnim);
                // Detaching the adapter leaves the pager empty while the background animation
                // plays, until the new adapter is attached below.
                contentPage.Adapter = null;
                bgLayout.Animation = animation;
                bgLayout.StartAnimation(animation);

                // Application data is reloaded before the lookup, so the Utils.jsonObject read
                // below reflects that load.
                Utils.loadApplicationData();

                ChangeLanguage();

                int currentModuleId = Intent.GetIntExtra("moduleId", -1);

                // The same text comparison as in OnCreate. If nothing matches,
                // currentPageModuleJToken is not reset and keeps the entry of the previous module.
                foreach (JToken content in Utils.jsonObject["client_modules"])
                {
                    System.Console.WriteLine(content["id"]);
                    if (content["id"].ToString().Equals(currentModuleId.ToString()))
                    {
                        currentPageModuleJToken = content;
                        break;
                    }
                }

                // A new adapter is created on the same support fragment manager; the one it
                // replaces is dropped.
                reAdapter = new RequestModuleViewPagerAdapter(this.SupportFragmentManager, this, contentPage, currentModuleId);

                contentPage.Adapter = reAdapter;

                if (bottomBar != null)
                {
                    // Old tabs are removed before the loop, so the bar ends with only the tabs
                    // built in this pass.
                    bottomBar.RemoveAllViews();
                }

                // Counting restarts at zero, giving the same five-slot limit as in OnCreate.
                int i = 0;

                // Applies the same type, icon and colour rules as OnCreate's loop, now marking the
                // tab of the new module as the selected one.
                foreach (JToken content in Utils.jsonObject["main_menu"])
                {
                    System.Console.WriteLine(content["id"]);
                    System.Console.WriteLine(content["type"]);
                    System.Console.WriteLine(content["name"]);

                    LinearLayout singleBottomBar = new LinearLayout(this);

                    singleBottomBar.Orientation = Orientation.Vertical;
                    var parA = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
                    singleBottomBar.LayoutParameters = parA;

                    ImageView imgIcon = new ImageView(this);
                    TextView barItemName = new TextView(this);
                    var img = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
                    var txt = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 2.0f);

                    imgIcon.SetAdjustViewBounds(true);
                    img.SetMargins(0, Utils.fromDpToPx(5), 0, 0);
                    imgIcon.LayoutParameters = img;
                    barItemName.LayoutParameters = txt;
                    barItemName.SetTextSize(Android.Util.ComplexUnitType.Px, Utils.fromDpToPx(12));
                    barItemName.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                    barItemName.Gravity = GravityFlags.CenterHorizontal;

                    i++;
                    singleBottomBar.SetBackgroundResource(Resource.Color.bottom_item_color);

                    if (content["type"].ToString().Equals("page") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            imgIcon.SetImageResource(Resource.Drawable.page42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));

                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);

                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            // Each new tab gets a new closure; the old tabs and their handlers
                            // went out with RemoveAllViews.
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                        else
                        {

                            imgIcon.SetImageResource(Resource.Drawable.page42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));

                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);

                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                    else if (content["type"].ToString().Equals("contact") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            imgIcon.SetImageResource(Resource.Drawable.contact42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);

                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                        else
                        {

                            imgIcon.SetImageResource(Resource.Drawable.contact42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);

                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                    else if (content["type"].ToString().Equals("news") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            imgIcon.SetImageResource(Resource.Drawable.news42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);

                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);

                        }
                        else
                        {

                            imgIcon.SetImageResource(Resource.Drawable.news42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);

                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                    else if (content["type"].ToString().Equals("events") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            imgIcon.SetImageResource(Resource.Drawable.events42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));

                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Drawable.events42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                    else if (content["type"].ToString().Equals("simple-catalog") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            imgIcon.SetImageResource(Resource.Drawable.catalog42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Drawable.catalog42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                    else if (content["type"].ToString().Equals("photos") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            imgIcon.SetImageResource(Resource.Drawable.gallery42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Drawable.gallery42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                    else if (content["type"].ToString().Equals("order-catalog") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            imgIcon.SetImageResource(Resource.Drawable.basket42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Drawable.basket42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                    else if (content["type"].ToString().Equals("request-report") && i <= 5)
                    {
                        if (content["id"].ToString().Equals(currentModuleId.ToString()))
                        {
                            // Selected is set only on the current request-report tab, as in
                            // OnCreate.
                            singleBottomBar.Selected = true;
                            imgIcon.SetImageResource(Resource.Drawable.requests42_sel);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.logoColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                        else
                        {
                            imgIcon.SetImageResource(Resource.Drawable.requests42);
                            barItemName.Text = content["name"].ToString();
                            barItemName.SetTextColor(this.Resources.GetColor(Resource.Color.bottomColor));
                            singleBottomBar.AddView(imgIcon);
                            singleBottomBar.AddView(barItemName);
                            string menuType = content["type"].ToString();
                            string menuid = content["id"].ToString();
                            singleBottomBar.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
                            bottomBar.AddView(singleBottomBar);
                        }
                    }
                }

                // Forces a managed collection after the old adapter and tab views have been
                // dropped.
                System.GC.Collect();
            }
            catch (System.Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Handles raw touches on the top menu button: it darkens on press, the tint clears on
        /// cancel or release, and a release opens the menu popup at the top right of the screen.
        /// </summary>
        private void OnTopBarMenuBtnTouch(object sender, View.TouchEventArgs e)
        {
            try
            {
                ImageView btn = (ImageView)sender;
                if (e.Event.Action == MotionEventActions.Down)
                {
                    // Multiply by grey (100, 100, 100) scales each colour channel by 100/255,
                    // about 39 percent; white 255 becomes 100.
                    btn.SetColorFilter(new Android.Graphics.Color(100, 100, 100),
                        Android.Graphics.PorterDuff.Mode.Multiply);
                }

                if (e.Event.Action == MotionEventActions.Cancel)
                {
                    btn.ClearColorFilter();
                }
                if (e.Event.Action == MotionEventActions.Up)
                {
                    btn.ClearColorFilter();

                    // A new window is built on each release, and the shared popupView moves into
                    // it.
                    popupWindow = new PopupWindow(this);
                    popupWindow.Touchable = true;
                    popupWindow.Focusable = true;
                    popupWindow.OutsideTouchable = true;
                    // The width comes from the popup_width dimension, already in pixels; the
                    // height fills the parent.
                    float width = this.Resources.GetDimension(Resource.Dimension.popup_width);
                    popupWindow.Width = (int)width;
                    popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
                    // This later assignment overrides the true set a few lines above, so the
                    // window is shown with OutsideTouchable false.
                    popupWindow.OutsideTouchable = false;
                    popupWindow.ContentView = popupView;
                    // An empty BitmapDrawable gives the window a background that draws nothing.
                    popupWindow.SetBackgroundDrawable(new BitmapDrawable());
                    // A view can have only one parent; detaching it from the window used last time
                    // avoids the exception Android throws when a view that already has a parent is
                    // added again.
                    if (popupView.Parent != null)
                    {
                        ((ViewGroup)popupView.Parent).RemoveView(popupView);
                    }
                    view = popupWindow.ContentView;
                    // Shown through the button's window, pinned to the top right corner with no
                    // offset.
                    popupWindow.ShowAtLocation(sender as View, GravityFlags.Top | GravityFlags.Right, 0, 0);
                    TranslateAnimation rightImage = new TranslateAnimation(400, 0, 0, 0);
                    rightImage.Duration = 500;
                    rightImage.SetAnimationListener(this);
                }

            }
            catch (System.Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Slides the menu content 400 px to the right over 500 ms and starts a thread that
        /// dismisses the popup after the same 500 ms. The AnimationEnd handler dismisses it as
        /// well, so whichever fires first closes the window.
        /// </summary>
        private void OnMenuSliderImgClick(object sender, EventArgs e)
        {
            Thread thread = new Thread(new ThreadStart(TimeoutBeforeFinish));
            TranslateAnimation leftImage = new TranslateAnimation(0, 400, 0, 0);
            leftImage.Duration = 500;

            view.StartAnimation(leftImage);
            // The handler is attached right after starting; the animation only advances on later
            // frames, so its end is still caught.
            leftImage.AnimationEnd += OnAniamtionEnd;

            thread.Start();
        }

        /// <summary>
        /// Called on the UI thread when the slide-out animation ends, closing the latest popup.
        /// </summary>
        private void OnAniamtionEnd(object sender, Animation.AnimationEndEventArgs e)
        {
            popupWindow.Dismiss();
        }

        void Animation.IAnimationListener.OnAnimationEnd(Animation animation)
        {

        }

        void Animation.IAnimationListener.OnAnimationRepeat(Animation animation)
        {
        }

        void Animation.IAnimationListener.OnAnimationStart(Animation animation)
        {
            view.StartAnimation(animation);
        }

        /// <summary>
        /// Runs on the worker thread started by OnMenuSliderImgClick. The sleep matches the 500 ms
        /// slide, and the dismissal is posted to the UI thread because a PopupWindow may only be
        /// changed there.
        /// </summary>
        private void TimeoutBeforeFinish()
        {
            try
            {
                Thread.Sleep(500);
                this.RunOnUiThread(() =>
                {
                    popupWindow.Dismiss();
                    System.Console.WriteLine("DISMIS");

                });
            }
            catch (System.Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Builds and shows the PIN dialog for picking or typing a client. It fills the pin and
        /// nameClient fields, lists saved clients from Utils.clients and lets a long press delete
        /// one. On login with a PIN that Utils.checkPin accepts and that has four characters, it
        /// stores the client and opens ContentLoaderActivity with the client's name and list index.
        /// showPopUpContent tracks whether the dialog is open.
        /// </summary>
        private void ShowPinPopUp()
        {
            try
            {
                LayoutInflater inflater = (LayoutInflater)GetSystemService(LayoutInflaterService);

                View pinPopupWindow = inflater.Inflate(Resource.Layout.verify_pin_layout, null, false);

                var enterM = pinPopupWindow.FindViewById<TextView>(Resource.Id.txtEnterPin);
                var listM = pinPopupWindow.FindViewById<TextView>(Resource.Id.txtListOfClients);
                var txtName = pinPopupWindow.FindViewById<TextView>(Resource.Id.txtClientName);
                // Stored in fields rather than locals so saved-state handling can read and restore
                // the boxes of this dialog.
                pin = pinPopupWindow.FindViewById<EditText>(Resource.Id.txtpin);
                nameClient = pinPopupWindow.FindViewById<EditText>(Resource.Id.clientName);
                var btnLogin = pinPopupWindow.FindViewById<Button>(Resource.Id.btnLogin);
                var btnCancel = pinPopupWindow.FindViewById<Button>(Resource.Id.btnCancel);
                var listClients = pinPopupWindow.FindViewById<ListView>(Resource.Id.list_of_Clients);
                pin.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                nameClient.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                btnLogin.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                btnCancel.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                enterM.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                listM.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                txtName.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
                // The messages start empty. For a language other than "it" or "en" they stay
                // empty, and the three labels keep the text from the layout.
                string btnCancelMsg = string.Empty;
                string messagedelete = string.Empty;
                string messagePIN = string.Empty;
                string messageClient = string.Empty;
                string messageWrongPIN = string.Empty;
                string messageInternet = string.Empty;
                if (Utils.selectedLanguage == "it")
                {
                    enterM.Text = "Si prega di inserire il PIN:";
                    txtName.Text = "Nome del cliente:";
                    listM.Text = "Elenco clienti:";
                    btnCancelMsg = "Esci";
                    messagedelete = "Vuoi eliminare il record?";
                    messagePIN = "Inserire PIN!";
                    messageClient = "Inserire il nome del cliente!";
                    messageWrongPIN = "PIN sbagliato";
                    messageInternet = "Nessuna connessione Internet!";
                }
                else if (Utils.selectedLanguage == "en")
                {
                    enterM.Text = "Please insert Pin number:";
                    txtName.Text = "Client name:";
                    listM.Text = "List of Clients:";
                    btnCancelMsg = "Cancel";
                    messagedelete = "Do you want to delete the record?";
                    messagePIN = "Insert PIN!";
                    messageClient = "Insert client name!";
                    messageWrongPIN = "Wrong PIN";
                    messageInternet = "No Internet Connection!";
                }

                btnCancel.Text = btnCancelMsg;

                // Created without builder content; the custom view supplies every control. The
                // transparent window background lets the layout's own background show, and outside
                // touches do not close the dialog.
                Android.App.AlertDialog popupWindowPin = new Android.App.AlertDialog.Builder(this).Create();
                popupWindowPin.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(
                    Android.Graphics.Color.Transparent));
                popupWindowPin.SetCanceledOnTouchOutside(false);
                // Zero spacing on every side places the custom view flush with the dialog's edges.
                popupWindowPin.SetView(pinPopupWindow, 0, 0, 0, 0);

                // Reloaded each time the dialog opens. A null result becomes an empty list, so the
                // adapter and the name lookups below always get a list.
                Utils.clients = Utils.LoadClientModules4Loader();
                if (Utils.clients == null)
                {
                    Utils.clients = new List<ClientModules>();
                }
                var adapterList = new PopupListAdapter(this, Utils.clients);
                listClients.Adapter = adapterList;
                // Tapping a saved client copies its name into the name box.
                listClients.ItemClick += (sender, e) => OnListItemClick(sender, e, nameClient);
                // A long press asks for confirmation and, on OK, removes the client at the pressed
                // position, saves the list and binds a new adapter over it. e is the long-click
                // event, so e.Position is still the pressed row when OK is tapped later.
                listClients.ItemLongClick += (sender, e) =>
                {
                    listClients.InvalidateViews();
                    var alertDialog = new AlertDialog.Builder(this).Create();
                    alertDialog.SetMessage(messagedelete);

                    alertDialog.SetButton("OK", (sender1, e1) =>
                    {
                        Utils.clients.RemoveAt(e.Position);
                        Utils.SaveClientModules4Loader(this);
                        adapterList = new PopupListAdapter(this, Utils.clients);
                        listClients.Adapter = adapterList;
                    });
                    // The second button is labelled with the language's cancel text and only
                    // closes the confirmation.
                    alertDialog.SetButton2(btnCancelMsg, (sender1, e1) =>
                    {
                        alertDialog.Dismiss();
                    });

                    alertDialog.Show();

                };
                // Order of validation: an empty PIN only turns its hint red, and the separate name
                // test decides what happens next. With a name present, the code goes on to the
                // internet and PIN checks even when the PIN is empty; the length test then fails
                // and the wrong-PIN hint replaces the first one.
                btnLogin.Click += (sender3, e3) =>
                {
                    if (pin.Text == string.Empty)
                    {
                        pin.Hint = messagePIN;
                        // #fffe0000 is an opaque red written in ARGB form.
                        pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                    }
                    if (nameClient.Text == string.Empty)
                    {
                        nameClient.Hint = messageClient;
                        nameClient.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                    }
                    else if (Utils.testForInternet())
                    {
                        // Utils.checkPin runs first and the length test second; both must pass, so
                        // a PIN of 123 is refused even if checkPin accepts it.
                        if (Utils.checkPin(this, pin.Text) && pin.Text.Length == 4)
                        {
                            string clientName = nameClient.Text.ToString();

                            try
                            {
                                // Single throws when no saved client has this name, ignoring
                                // letter case, and the catch then adds one. An existing "NORTH
                                // SHOP" matches a typed "North Shop", and nothing is added.
                                ClientModules main = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                            }
                            catch
                            {
                                ClientModules m = new ClientModules();
                                m.Clientname = clientName;
                                Utils.clients.Add(m);
                            }
                            // The list is saved before the client's position is looked up. That
                            // position is sent as ClientIndex together with the typed name.
                            Utils.SaveClientModules4Loader(this);
                            ClientModules client = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
                            int index = Utils.clients.IndexOf(client);
                            var intent = new Intent(this, typeof(ContentLoaderActivity));
                            intent.SetFlags(ActivityFlags.ReorderToFront);
                            intent.PutExtra("nameClient", clientName);
                            intent.PutExtra("ClientIndex", index);
                            StartActivity(intent);
                            popupWindowPin.Dismiss();
                        }
                        else
                        {
                            // A refused PIN is wiped so the red hint shows in the empty box.
                            pin.Text = string.Empty;
                            pin.Hint = messageWrongPIN;
                            pin.SetHintTextColor(Android.Graphics.Color.ParseColor("#fffe0000"));
                        }
                    }
                    else
                    {
                        // With no connection the dialog closes before the error is shown, and the
                        // typed values are not kept.
                        popupWindowPin.Dismiss();
                        Utils.displayError(messageInternet, this);
                    }
                };
                // Dismissal by any route, whether Cancel, a successful login or a missing
                // connection, clears the flag, so a later save records the dialog as closed.
                popupWindowPin.DismissEvent += (sender1, e1) =>
                {
                    showPopUpContent = false;
                };
                btnCancel.Click += (sender4, e4) =>
                {
                    popupWindowPin.Dismiss();
                };
                popupWindowPin.Show();
                // Set after Show, so the flag is only true once the dialog is on screen.
                showPopUpContent = true;
            }
            catch (System.Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Copies the tapped client's name from Utils.clients by row position, which matches the
        /// adapter only while it shows Utils.clients in the same order.
        /// </summary>
        private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
        {
            txtNameClient.Text = Utils.clients[e.Position].Clientname;
        }

        /// <summary>
        /// Handles a top-menu row. The popup closes first, then the row's Type selects settings,
        /// the content PIN flow, an invite, or navigation to an overflow main_menu entry. Type is
        /// compared in lower case, so "SETTINGS" also matches.
        /// </summary>
        private void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            System.Console.WriteLine("OnMenuListViewClick");
            try
            {
                popupWindow.Dismiss();
                if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
                {
                    var intent = new Intent(this, typeof(LanguageSetupActivity));
                    intent.SetFlags(ActivityFlags.ReorderToFront);
                    StartActivity(intent);

                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("content"))
                {
                    string errors = string.Empty;
                    // CheckModules4Loader reports problems through errors. Only when it returns
                    // true does the PIN dialog open; otherwise the text is shown under an Error
                    // title.
                    if (Utils.CheckModules4Loader(this, out errors))
                    {
                        ShowPinPopUp();
                        popupScreen = true;

                    }
                    else
                    {
                        Utils.displayMessage("Error", errors, this);
                    }
                }
                else if (itemsTop[e.Position].Type.ToLower().Equals("invite"))
                {
                    string msg = string.Empty;
                    if (Utils.selectedLanguage == "it")
                    {
                        msg = "Attendere";

                    }
                    else if (Utils.selectedLanguage == "en")
                    {
                        msg = "Wait";
                    }

                    // The progress dialog is not cancelable; it closes only when the worker posts
                    // its dismissal.
                    var progressDialog = Android.App.ProgressDialog.Show(this, string.Empty, msg, false);

                    // A pool thread waits one second, calls InviteFriendAlert with this activity,
                    // then posts the dismissal of the progress dialog back to the UI thread.
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        System.Threading.Thread.Sleep(1000);
                        InviteFriend inv = new InviteFriend();
                        inv.InviteFriendAlert(this);
                        RunOnUiThread(() =>
                        {
                            progressDialog.Dismiss();
                        });
                    });
                }
                else
                {
                    // Overflow rows map back to main_menu by adding 5, the number of entries taken
                    // for tabs. For example, with 7 entries, row 0 is main_menu[5] and row 1 is
                    // main_menu[6]. TryParse always writes indexElement, so a non-numeric id gives
                    // 0 rather than the initial 1.
                    int indexElement = 1;
                    int.TryParse(Utils.jsonObject["main_menu"][(e.Position + 5)]["id"].ToString(), out indexElement);
                    // Types not named below match no case and do nothing; the popup was already
                    // dismissed.
                    switch (Utils.jsonObject["main_menu"][(e.Position + 5)]["type"].ToString())
                    {
                        case "contact":
                            var intentContactActivity = new Intent(this, typeof(ContactModuleActivity));
                            intentContactActivity.SetFlags(ActivityFlags.ReorderToFront);
                            intentContactActivity.PutExtra("moduleId", indexElement);
                            StartActivity(intentContactActivity);
                            break;
                        case "page":

                            var intentPageActivity = new Intent(this, typeof(PageModuleActivity));
                            intentPageActivity.SetFlags(ActivityFlags.ReorderToFront);
                            intentPageActivity.PutExtra("moduleId", indexElement);
                            StartActivity(intentPageActivity);
                            break;
                        case "simple-catalog":
                            var intentCatalogActivity = new Intent(this, typeof(CatalogCategoryListActivity));
                            intentCatalogActivity.SetFlags(ActivityFlags.ReorderToFront);
                            intentCatalogActivity.PutExtra("moduleId", indexElement);
                            StartActivity(intentCatalogActivity);
                            break;
                        case "order-catalog":
                            Intent intentOrderCatalogActivity;
                            // Utils.getNumberofOrders decides between basket history and the order
                            // catalog; both screens receive the same moduleId.
                            if (Utils.getNumberofOrders())
                            {
                                intentOrderCatalogActivity = new Intent(this, typeof(MyBasketHistoryActivity));
                            }
                            else
                            {
                                intentOrderCatalogActivity = new Intent(this, typeof(OrderCatalogModuleActivity));
                            }
                            intentOrderCatalogActivity.SetFlags(ActivityFlags.ReorderToFront);
                            intentOrderCatalogActivity.PutExtra("moduleId", indexElement);
                            StartActivity(intentOrderCatalogActivity);
                            break;
                        case "news":
                            var intentNewsActivity = new Intent(this, typeof(NewsModuleActivity));
                            intentNewsActivity.SetFlags(ActivityFlags.ReorderToFront);
                            intentNewsActivity.PutExtra("moduleId", indexElement);
                            StartActivity(intentNewsActivity);
                            break;
                        case "events":
                            var intentEventActivity = new Intent(this, typeof(EventsModuleActivity));
                            intentEventActivity.SetFlags(ActivityFlags.ReorderToFront);
                            intentEventActivity.PutExtra("moduleId", indexElement);
                            StartActivity(intentEventActivity);
                            break;
                        case "photos":
                            var intentPhotoGaleryActivity = new Intent(this, typeof(PhotoGaleryModuleActivity));
                            intentPhotoGaleryActivity.SetFlags(ActivityFlags.ReorderToFront);
                            intentPhotoGaleryActivity.PutExtra("moduleId", indexElement);
                            StartActivity(intentPhotoGaleryActivity);
                            break;
                        // Starting this same class with ReorderToFront brings this instance
                        // forward and hands the intent to OnNewIntent.
                        case "request-report":
                            var intentRequestModuleActivity = new Intent(this, typeof(RequestModuleActivity));
                            intentRequestModuleActivity.SetFlags(ActivityFlags.ReorderToFront);
                            intentRequestModuleActivity.PutExtra("moduleId", indexElement);
                            StartActivity(intentRequestModuleActivity);
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// Forces a managed collection whenever the screen stops being visible.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            System.GC.Collect();
        }

        /// <summary>
        /// On destruction, the cached answer pictures are removed, every view under bgLayout loses
        /// its drawable callbacks and children, and a collection is forced.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            try
            {
                deleteLoadedMorePictures();
                if (bgLayout != null) {
                    unbindDrawables(bgLayout);
                }
                System.GC.Collect();
            }
            catch (System.Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Walks the view tree depth first. Each background's callback is cleared so the drawable
        /// no longer points at its view. Each child is processed and then its managed wrapper
        /// disposed, and finally the group's children are removed.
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
                    // ChildCount is read on every pass, and children are only removed after the
                    // loop, so indexes stay valid while iterating.
                    for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++)
                    {
                        unbindDrawables(((ViewGroup)rootView).GetChildAt(i));
                        ((ViewGroup)rootView).GetChildAt(i).Dispose();
                    }
                    // AdapterView subclasses such as ListView throw UnsupportedOperationException
                    // from RemoveAllViews. That case is ignored so the walk continues with the
                    // other views.
                    try
                    {
                        ((ViewGroup)rootView).RemoveAllViews();
                    }
                    catch (Java.Lang.UnsupportedOperationException)
                    {
                    }
                }
            }
            catch (System.Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Starts the screen for a tapped tab. type selects the activity class, and id is passed on
        /// as the int moduleId extra.
        /// </summary>
        private void OnBottomBarTouch(object sender, EventArgs e, string type, string id)
        {
            try
            {
                // Convert.ToInt32 throws on text that is not a whole number, for example "12a".
                // The catch then logs the exception, and no screen opens.
                int moduleId = System.Convert.ToInt32(id);

                // A "request-report" tab brings this screen back to the front with that module's
                // id, and OnNewIntent rebuilds it for that module.
                switch (type)
                {
                    // Every branch uses ReorderToFront, so a screen already in the task is brought
                    // forward instead of a second copy being started.
                    case "contact":
                        var intentContactActivity = new Intent(this, typeof(ContactModuleActivity));
                        intentContactActivity.SetFlags(ActivityFlags.ReorderToFront);

                        intentContactActivity.PutExtra("moduleId", moduleId);
                        StartActivity(intentContactActivity);

                        break;

                    case "page":
                        var intentPageActivity = new Intent(this, typeof(PageModuleActivity));
                        intentPageActivity.SetFlags(ActivityFlags.ReorderToFront);

                        intentPageActivity.PutExtra("moduleId", moduleId);
                        StartActivity(intentPageActivity);

                        break;

                    // As in the top menu, the basket history screen is opened instead of the order
                    // catalog when Utils.getNumberofOrders returns true.
                    case "order-catalog":
                        Intent intentOrderCatalogActivity;
                        if (Utils.getNumberofOrders())
                        {
                            intentOrderCatalogActivity = new Intent(this, typeof(MyBasketHistoryActivity));
                        }
                        else
                        {
                            intentOrderCatalogActivity = new Intent(this, typeof(OrderCatalogModuleActivity));
                        }
                        intentOrderCatalogActivity.SetFlags(ActivityFlags.ReorderToFront);

                        intentOrderCatalogActivity.PutExtra("moduleId", moduleId);
                        StartActivity(intentOrderCatalogActivity);

                        break;

                    case "news":
                        var intentNewsActivity = new Intent(this, typeof(NewsModuleActivity));
                        intentNewsActivity.SetFlags(ActivityFlags.ReorderToFront);

                        intentNewsActivity.PutExtra("moduleId", moduleId);
                        StartActivity(intentNewsActivity);

                        break;

                    case "simple-catalog":
                        var intentCatalogActivity = new Intent(this, typeof(CatalogCategoryListActivity));
                        intentCatalogActivity.SetFlags(ActivityFlags.ReorderToFront);

                        intentCatalogActivity.PutExtra("moduleId", moduleId);
                        StartActivity(intentCatalogActivity);

                        break;

                    case "events":
                        var intentEventActivity = new Intent(this, typeof(EventsModuleActivity));
                        intentEventActivity.SetFlags(ActivityFlags.ReorderToFront);

                        intentEventActivity.PutExtra("moduleId", moduleId);
                        StartActivity(intentEventActivity);

                        break;

                    case "photos":
                        var intentPhotoGaleryActivity = new Intent(this, typeof(PhotoGaleryModuleActivity));
                        intentPhotoGaleryActivity.SetFlags(ActivityFlags.ReorderToFront);

                        intentPhotoGaleryActivity.PutExtra("moduleId", moduleId);
                        StartActivity(intentPhotoGaleryActivity);

                        break;

                    // For this same class the intent reaches OnNewIntent of the running instance,
                    // which rebuilds the screen for the tapped id.
                    case "request-report":
                        var intentRequestModuleActivity = new Intent(this, typeof(RequestModuleActivity));
                        intentRequestModuleActivity.SetFlags(ActivityFlags.ReorderToFront);

                        intentRequestModuleActivity.PutExtra("moduleId", moduleId);
                        StartActivity(intentRequestModuleActivity);

                        break;
                }
            }
            catch (System.Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }


    }
}

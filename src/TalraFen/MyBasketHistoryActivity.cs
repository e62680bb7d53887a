/*
 * Lists the orders saved as JSON files under the personal folder's Orders directory and builds the
 * shared navigation chrome around that list: a bottom bar made from the "main_menu" entries of
 * Utils.jsonObject, and a slide-in top menu for the entries the bar has no room for. OnCreate does
 * the full setup. OnNewIntent rebuilds only the order list and the bottom bar when the activity is
 * brought back to the front. The list, the bottom bar and the top menu all navigate by starting
 * other activities with a "moduleId" extra. A PIN dialog used to start the content loader records
 * whether it is open in showPopUpContent, so that OnSaveInstanceState can store the typed PIN and
 * client name and OnCreate can reopen the dialog after the activity is recreated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;

using Android.OS;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Net;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

using Newtonsoft.Json.Linq;
using Android.Views.Animations;
using System.Threading;

namespace TalraFen
{
		/// <summary>
		/// The activity also implements IAnimationListener so that it can be passed to
		/// SetAnimationListener when the top menu is shown; the listener callbacks are at the end
		/// of the class.
		/// </summary>
		[Activity(Label = "MyBasketHistoryActivity",Theme="@style/noAnimTheme", HardwareAccelerated=true)]			
		public class MyBasketHistoryActivity : BaseActivity, Android.Views.Animations.Animation.IAnimationListener
		{
				/// <summary>
				/// Holds the "client_modules" entry whose id equals moduleId; it is set in OnCreate
				/// and OnNewIntent and stays at its previous value (initially null) when no entry
				/// matches.
				/// </summary>
				private JToken currentPageModuleJToken;
				/// <summary>
				/// Read from the "moduleId" intent extra with a default of 1; it marks which
				/// bottom-bar button is shown as selected and is forwarded to every activity
				/// started from here.
				/// </summary>
				private int moduleId;
				private ListView basketHistoryListview;
				private LinearLayout basketHistoryModuleBgLayout;
				private LinearLayout bottomBar;
				private ImageView topBarMenuBtn;
				/// <summary>
				/// A new PopupWindow is created on each release of the top-bar menu button; the
				/// menu item click, the slide-out animation end and TimeoutBeforeFinish all dismiss
				/// whichever instance is current.
				/// </summary>
				private PopupWindow popupWindow;
				/// <summary>
				/// The top menu layout is inflated once in OnCreate and reused by every
				/// PopupWindow, so it must be detached from its old parent before each reuse.
				/// </summary>
				private View popupView;
				private ListView menuListView;
				private List<string> menuItems;
				/// <summary>
				/// Top menu entries: first every non-home-page "main_menu" entry, then trimmed of
				/// the first five, which the bottom bar shows, then extended with the home page,
				/// settings and optionally "content" entries.
				/// </summary>
				private List<TopMenuListInfo> itemsTop;
				/// <summary>
				/// One entry per order file, in the order Directory.GetFiles returned the files; a
				/// ListView position indexes this list directly in OnListViewItemClick.
				/// </summary>
				private List<MyBasketHistoryItem> historyOrders;
				/// <summary>
				/// Reused across loop iterations; it receives the part of the file name before the
				/// first '-' or '.', or 0 when that part is not an integer.
				/// </summary>
				private int orderNumber;
				private TextView txtBasketHistoryTitle;
				private ImageView sliderImgMenu;
				/// <summary>
				/// The popup content view captured when the top menu opens; the slide-out animation
				/// in OnMenuSliderImgClick runs on it.
				/// </summary>
				private View view;
				private Button btnNewOrder;
				/// <summary>
				/// txtProduce and txtOrder are set by ChangeLanguage and concatenated into every
				/// order label, so ChangeLanguage has to run before the order files are read; for
				/// languages other than "it" and "en" they stay null, and string concatenation
				/// treats null as empty.
				/// </summary>
				private string txtProduce;
				private string txtOrder;
				private ImageView imgBasketModuleMybasket;
		
			    /// <summary>
			    /// pin and nameClient are assigned by ShowPinPopUp and read by OnSaveInstanceState
			    /// and by the restore code in OnCreate.
			    /// </summary>
			    private EditText pin;
				private EditText nameClient;
				/// <summary>
				/// True from the moment the PIN dialog is shown until its DismissEvent fires;
				/// OnSaveInstanceState uses it to decide whether the dialog has to be restored.
				/// </summary>
				private bool showPopUpContent;
			
				/// <summary>
				/// Setup order matters: application data is loaded first, then views are looked up,
				/// the language strings are set, orders are read from disk, the bottom bar and top
				/// menu are built, and finally a PIN dialog that was open before recreation is
				/// reopened. Any exception is logged and ends the setup at the point where it was
				/// thrown.
				/// </summary>
				protected override void OnCreate (Bundle bundle)
				{
						base.OnCreate (bundle);				
						try {
								// Utils.jsonObject must be populated before the "client_modules"
								// and "main_menu" lookups below.
								Utils.loadApplicationData();
								SetContentView(Resource.Layout.MyBasketHistoryLayout);

								basketHistoryModuleBgLayout = FindViewById<LinearLayout>(Resource.Id.BasketHistoryModuleSelectedLayout);
								bottomBar = FindViewById<LinearLayout>(Resource.Id.BottomBar);
								TextView txtTopBarTitle = FindViewById<TextView> (Resource.Id.topbarTextView);
								txtBasketHistoryTitle = FindViewById<TextView>(Resource.Id.txtBasketHistoryTitle);
								topBarMenuBtn = FindViewById<ImageView>(Resource.Id.topbarMenuButton);
								
								imgBasketModuleMybasket = FindViewById<ImageView>(Resource.Id.imgBasketModuleMybasket);

								
								txtTopBarTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);
								
								topBarMenuBtn.Touch += OnTopBarMenuBtnTouch;
								// The slide-and-fade animation is assigned to the background
								// layout and started on it, so the page content animates in when
								// it opens.
								Animation fadeInAnimation = AnimationUtils.LoadAnimation(this, Resource.Drawable.slide_fade_in);
								basketHistoryModuleBgLayout.Animation = fadeInAnimation;
								basketHistoryModuleBgLayout.StartAnimation(fadeInAnimation);

								// With no "moduleId" extra the activity behaves as module 1.
								moduleId = Intent.GetIntExtra("moduleId", 1);
								bottomBar = FindViewById<LinearLayout>(Resource.Id.BottomBar);
								basketHistoryListview = FindViewById<ListView>(Resource.Id.basketHistoryListView);
								btnNewOrder = FindViewById<Button>(Resource.Id.btnNewOrder);
								// The new-order button gets both this Click handler and the Touch
								// handler below; the Touch handler is the one that clears the
								// basket before navigating.
								btnNewOrder.Click += OnNewOrderClick;
								btnNewOrder.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
								txtBasketHistoryTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);

								// Must come before the file loop, because the loop reads txtOrder
								// and txtProduce to build each label.
								ChangeLanguage();

								// Ids are compared as strings, so a JSON id 7, whether stored as a
								// number or as "7", matches moduleId 7.
								foreach (JToken item in Utils.jsonObject["client_modules"])
								{
										Console.WriteLine(item["id"]);
										if (item["id"].ToString().Equals(moduleId.ToString()))
										{
												currentPageModuleJToken = item;
												break;
										}
								}

								historyOrders = new List<MyBasketHistoryItem>();

								int counter = 1;
								// When the Orders directory does not exist the list stays empty
								// and the adapter shows no rows.
								if (Directory.Exists(Utils.PersonalFolder + "/Orders"))
								{
										// The code does not sort the file list, so "Order 1",
										// "Order 2" and so on follow the enumeration order of the
										// files and not any number stored inside them.
										foreach (string filename in Directory.GetFiles(Utils.PersonalFolder + "/Orders"))
										{
												string basketString = System.IO.File.ReadAllText(filename);
												// A name such as "12-3.json" splits into "12", "3"
												// and "json", which gives orderNumber 12 and
												// outvalue 3; a name with no '-' or '.' leaves
												// outvalue at 2, and a non-numeric second part sets
												// it to 0.
												string[] paths = new FileInfo(filename).Name.Split(new[] { '-', '.' });
												int outvalue = 2;
												if (paths != null && paths.Length > 1)
												{
														int.TryParse(paths[1], out outvalue);
												}
												// OrderId comes from the file name, not from the
												// JSON content, and it is the value passed on as
												// "orderId" when a row is tapped.
												int.TryParse(paths[0], out orderNumber);

												Console.WriteLine(basketString);

												// Malformed JSON makes JObject.Parse throw; the
												// outer catch logs it, and the remaining files, the
												// adapter, the bottom bar and the menu are then not
												// set up.
												JObject basketObject = JObject.Parse(basketString);

												// Calling ToString on a missing key throws, because
												// the indexer returns null, so every order file must
												// contain "status", "catalog", "totalQty",
												// "totalPrice", "currency" and "orderTime".
												string status = basketObject["status"].ToString();


												MyBasketHistoryItem item = new MyBasketHistoryItem();
												JToken order_items = basketObject["orderItems"];

												string catalogString = basketObject["catalog"].ToString();
												// int.Parse throws on a non-integer catalog value; a
												// value that parses is assigned again below from the
												// TryParse result, which is the same number.
												item.CatalogId = int.Parse(catalogString);

												string orderTotalQuantity = basketObject["totalQty"].ToString();
												string orderTotalPrice = basketObject["totalPrice"].ToString();

												// For example, with English selected and counter at
												// 3 the title is "Order 3".
												item.OrderNumber = txtOrder + (counter).ToString();
												// For example, totalQty "4", totalPrice "12.50" and
												// currency "EUR" in English give "4
												// Produce/12.50EUR", with no space before the
												// currency.
												item.OrderDescription = orderTotalQuantity + txtProduce + orderTotalPrice + basketObject["currency"].ToString();

												DateTime orderTime;
												// The stored time must match "dd-MM-yyyy HH:mm:ss"
												// exactly; otherwise TryParseExact leaves orderTime
												// at DateTime.MinValue and the label shows that
												// value.
												DateTime.TryParseExact(basketObject["orderTime"].ToString(), "dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out orderTime);
												string orderTimeString = orderTime.ToString("HH:mm", CultureInfo.InvariantCulture);
												string dateString = orderTime.ToString("dd/MM", CultureInfo.InvariantCulture);


												// The label combines day/month with hours:minutes;
												// the year and seconds are dropped.
												item.OrderTime = dateString + " " + orderTimeString;
												item.OrderId = orderNumber;
												int catalogId;
												int.TryParse(basketObject["catalog"].ToString(), out catalogId);
												item.CatalogId = catalogId;
												historyOrders.Add(item);
												counter++;
										}
								}
								// The adapter gets the same list instance that OnListViewItemClick
								// indexes, which keeps row positions and historyOrders aligned.
								var basketHistoryOrderAdapter = new MyBasketHistoryOrderAdapter(this, historyOrders);
								basketHistoryListview.Adapter = basketHistoryOrderAdapter;
								basketHistoryListview.ItemClick += OnListViewItemClick;
								
								// Gives touch feedback by multiplying the button background with a
								// dark colour on Down and clearing it on Cancel or Up; on Up it
								// also opens the order catalog.
								btnNewOrder.Touch += (object sender, View.TouchEventArgs e) => {
										Button btnNewOrder = (Button)sender;
										if (e.Event.Action == MotionEventActions.Down)
										{
											btnNewOrder.Background.SetColorFilter(Resources.GetColor(Resource.Color.DarkBlueSelectColor), PorterDuff.Mode.Multiply);
										}
										if (e.Event.Action == MotionEventActions.Cancel)
										{
											btnNewOrder.Background.ClearColorFilter();
										}
									
										if (e.Event.Action == MotionEventActions.Up)
										{
												btnNewOrder.Background.ClearColorFilter();
												// Empties the shared basket, so the catalog opens
												// with a new, empty order rather than an earlier
												// one.
												Utils.BasketItems.Clear();
												Intent intent = new Intent(this, typeof(OrderCatalogModuleActivity));
												intent.SetFlags(ActivityFlags.ReorderToFront);
												intent.PutExtra("moduleId", moduleId);
												StartActivity(intent);
												
												
										}
								};

								// Counts the non-home-page entries seen so far, so that only the
								// first five get a bottom-bar button.
								int counterMenu = 0;

								itemsTop = new List<TopMenuListInfo>();
								menuItems = new List<string>();

								// Every non-home-page entry is collected here in menu order; the
								// first five are removed later, because the bottom bar already
								// shows them.
								if (Utils.jsonObject["main_menu"] != null)
								{
										foreach (JToken menuItem in Utils.jsonObject["main_menu"])
										{
												TopMenuListInfo topMenuItem = new TopMenuListInfo();
												topMenuItem.Name = menuItem["name"].ToString();
												topMenuItem.Type = menuItem["type"].ToString();
												topMenuItem.Id = menuItem["id"].ToString();
												if (!topMenuItem.Type.Equals("home-page"))  {
														itemsTop.Add(topMenuItem);
												}
										}
								}

								// Example: with menu types home-page, page, news, contact, events,
								// photos and order-catalog, home-page leaves counterMenu at 0, the
								// next five reach 1 to 5 and get buttons, and order-catalog
								// reaches 6 and is skipped. A type not listed below still
								// increments the counter but gets no button.
								foreach (JToken menuItem in Utils.jsonObject["main_menu"])
								{
										Console.WriteLine(menuItem["id"]);
										Console.WriteLine(menuItem["type"]);
										Console.WriteLine(menuItem["name"]);

										LinearLayout buttonLayout = new LinearLayout(this);
										buttonLayout.Orientation = Android.Widget.Orientation.Vertical;
										// Each button has weight 1 inside bottomBar, so the
										// buttons that are added share its space equally.
										LinearLayout.LayoutParams layoutParamsLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);

										buttonLayout.LayoutParameters = layoutParamsLayout;

										ImageView buttonImg = new ImageView(this);
										TextView buttonTtile = new TextView(this);

										LinearLayout.LayoutParams layoutParamsImage = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);
										// The icon and the title share the button's height through
										// their weights of 1 and 2.
										LinearLayout.LayoutParams layoutParamsTitle = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,LinearLayout.LayoutParams.MatchParent, 2f);
										
										buttonImg.SetAdjustViewBounds(true);
										layoutParamsImage.SetMargins(0, Utils.fromDpToPx(5), 0, 0);			
										buttonImg.LayoutParameters = layoutParamsImage;			
										buttonTtile.LayoutParameters = layoutParamsTitle;
										// The size is set in pixels converted from 12dp, so it
										// follows screen density but not the user's font scale
										// setting.
										buttonTtile.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
										buttonTtile.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
										buttonTtile.Gravity = GravityFlags.CenterHorizontal;
										
										counterMenu++;

										// The buttonLayout is created and styled for every entry,
										// but it is added to bottomBar only inside the branches
										// below.
										buttonLayout.SetBackgroundResource(Resource.Drawable.selection_shadow_droid);

										// Reverses the increment above, so home-page entries use
										// no slot and get no button.
										if (menuItem["type"].ToString().Equals("home-page"))
										{
												counterMenu--;
										}
										else if (menuItem["type"].ToString().Equals("page") && counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.page_selected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));

														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														// Copying type and id into locals declared inside
														// the loop body gives each click lambda its own
														// values, rather than the values of the last menu
														// item.
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.page);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));

														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
										else if (menuItem["type"].ToString().Equals("contact")&& counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.contact_android_selected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
												 string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
												bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.contact_android);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
										else if (menuItem["type"].ToString().Equals("news") && counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.news_selected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.news);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
										else if (menuItem["type"].ToString().Equals("events") && counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.calendar_selected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.calendar);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
										else if (menuItem["type"].ToString().Equals("simple-catalog")&& counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.catalog_selected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.catalog);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
										else if (menuItem["type"].ToString().Equals("photos")&& counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.gallery_selected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.gallery);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
										else if (menuItem["type"].ToString().Equals("order-catalog") && counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.basket_moduleselected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.basket_moduleimg);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
										else if (menuItem["type"].ToString().Equals("request-report") && counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.report_requestmoduleselected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												      buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.report_requestmoduleimg);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
														buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
								}

								// Removes the same first five non-home-page entries that
								// counterMenu admitted to the bottom bar; for example, 7 entries
								// leave 2 for the top menu, and 3 entries leave none.
								if(itemsTop.Count >=5)
									itemsTop.RemoveRange(0, 5);
								else
									itemsTop.Clear();

								// The home page entry is appended after the overflow entries,
								// because the bottom bar never shows it.
								TopMenuListInfo homePageEntry = Utils.getHomePageModuleMenuEntry();
								if (homePageEntry != null)
								{
										itemsTop.Add(homePageEntry);
								}
								// Only Type is set; OnMenuListViewClick recognises this entry by
								// the "settings" type alone.
								TopMenuListInfo settingsEntry = new TopMenuListInfo();
								settingsEntry.Type = "settings";
								itemsTop.Add(settingsEntry);
								
								// JSON true becomes "True" through ToString, and ToLower turns it
								// into "true", so both a boolean true and the string "TRUE" enable
								// the "content" entry for sales agents.
								if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
								{
									TopMenuListInfo invitationLoaderEntry = new TopMenuListInfo();
									invitationLoaderEntry.Type = "content";
									itemsTop.Add(invitationLoaderEntry);
								}
								
								// Inflated with a null root, so the view has no parent until a
								// PopupWindow takes it as its content.
								LayoutInflater inflater = (LayoutInflater) this.GetSystemService(Context.LayoutInflaterService);
								popupView = inflater.Inflate(Resource.Layout.MenuTopSliderLayout, null, false);
								menuListView = popupView.FindViewById<ListView>(Resource.Id.slider_menuListView);
								sliderImgMenu = popupView.FindViewById<ImageView> (Resource.Id.sliderMenuImgView);
								sliderImgMenu.Click += OnMenuSliderImgClick;				
								menuListView.Adapter = new TopMenuListAdapter(this, itemsTop);
								menuListView.ItemClick += OnMenuListViewClick;
								
								// A true flag means the PIN dialog was open when the state was
								// saved; the dialog is rebuilt and the saved texts are put back.
								if (bundle != null && bundle.GetBoolean("showPopUpContentSave"))
								{
									// Posting through RunOnUiThread from a new thread queues the
									// dialog on the UI thread's message queue, so it is created
									// after the current lifecycle callback has returned rather
									// than inside OnCreate.
									new Thread(new ThreadStart(delegate {
												RunOnUiThread(() => {
													 ShowPinPopUp();
															
													if (bundle.GetString("txtPinSave") != null)
													{
														// This must come after ShowPinPopUp, which is what
														// assigns the pin and nameClient fields.
														pin.Text = bundle.GetString("txtPinSave");
													}
													if (bundle.GetString("txtNameSave") != null)
													{
														nameClient.Text = bundle.GetString("txtNameSave");
													}
													
								});
							}
							)).Start();
								}
								
								
						} catch (Exception ex) {Utils.writeToDeviceLog(ex);}
				}
				
				/// <summary>
				/// Stores the PIN dialog state that OnCreate reads back: the flag always, and the
				/// two texts only while the dialog is open.
				/// </summary>
				protected override void OnSaveInstanceState(Bundle outState) {
						try {
								if (showPopUpContent) {
										outState.PutBoolean("showPopUpContentSave", true);
										// pin and nameClient are non-null whenever
										// showPopUpContent is true, because ShowPinPopUp assigns
										// them before it shows the dialog and sets the flag.
										if (pin.Text != null)
										{
												outState.PutString("txtPinSave", pin.Text);
										}
										if (nameClient.Text != null)
										{
												outState.PutString("txtNameSave", nameClient.Text);
										}
								}
								else
								{
										outState.PutBoolean("showPopUpContentSave", false);
								}
						} catch (Exception ex) {Utils.writeToDeviceLog(ex);}
				}
				
				/// <summary>
				/// Opens the basket screen for the tapped order, passing the order id from the file
				/// name as a string, the row position, the module and the catalog id.
				/// </summary>
				private void OnListViewItemClick (object sender, AdapterView.ItemClickEventArgs e)
				{		
						try {
								Intent intent = new Intent(this, typeof(MyBasketModuleActivity));
								intent.SetFlags(ActivityFlags.ReorderToFront);
								intent.PutExtra("orderId", historyOrders[e.Position].OrderId.ToString());
								intent.PutExtra("historyIndex", e.Position);
								intent.PutExtra("moduleId", moduleId);
								intent.PutExtra("catalogId", historyOrders[e.Position].CatalogId);
								
								StartActivity(intent);
						} catch (Exception ex) {Utils.writeToDeviceLog(ex);}
				}
				
				/// <summary>
				/// Runs when an Intent with ReorderToFront reaches the existing instance. It
				/// reloads the data, rebuilds the order list and clears and rebuilds the bottom bar
				/// for the new moduleId; itemsTop and the top menu popup keep what OnCreate built.
				/// </summary>
				protected override void OnNewIntent (Intent intent)
				{
						base.OnNewIntent (intent);
						try
						{
								// Replacing Intent means later reads of this.Intent see the new
								// extras instead of the ones the activity was first started with.
								this.Intent = intent;
                                
                            Utils.loadApplicationData();
                            // The adapter is detached before the list is replaced, so the ListView
                            // does not keep showing the old list while the files are read.
                            basketHistoryListview.Adapter = null;
                            moduleId = intent.GetIntExtra("moduleId", 1);
                            foreach (JToken item in Utils.jsonObject["client_modules"])
                            {
                                Console.WriteLine(item["id"]);
                                if (item["id"].ToString().Equals(moduleId.ToString()))
                                {
                                    currentPageModuleJToken = item;
                                    break;
                                }
                            }

                            historyOrders = new List<MyBasketHistoryItem>();

                            // Re-applies the language before the labels are built, in case the
                            // language changed while the activity was in the background.
                            ChangeLanguage();

                            // Numbering restarts at 1, so the labels are recomputed from the
                            // current files each time.
                            int counter = 1;
							if (Directory.Exists(Utils.PersonalFolder + "/Orders"))
							{
								foreach (string filename in Directory.GetFiles(Utils.PersonalFolder + "/Orders"))
								{
										string basketString = System.IO.File.ReadAllText(filename);
										string[] paths = new FileInfo(filename).Name.Split(new[] { '-', '.' });
										int outvalue = 2;
										if (paths != null && paths.Length > 1)
										{
												int.TryParse(paths[1], out outvalue);
										}
										int.TryParse(paths[0], out orderNumber);
								   
									   Console.WriteLine(basketString);

                                        // Unlike OnCreate, this loop neither reads "status" nor
                                        // int.Parses the catalog; the catalog id comes only from
                                        // TryParse, which gives 0 for a non-integer value.
                                        JObject basketObject = JObject.Parse(basketString);

                                        
                                        MyBasketHistoryItem item = new MyBasketHistoryItem();
                                        JToken order_items = basketObject["orderItems"];

                                        string orderTotalQuantity = basketObject["totalQty"].ToString();
                                        string orderTotalPrice = basketObject["totalPrice"].ToString();

                                        item.OrderNumber = txtOrder + (counter).ToString();
                                        item.OrderDescription = orderTotalQuantity + txtProduce + orderTotalPrice + basketObject["currency"].ToString();

                                        DateTime orderTime;
                                        DateTime.TryParseExact(basketObject["orderTime"].ToString(), "dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out orderTime);
                                        string orderTimeString = orderTime.ToString("HH:mm", CultureInfo.InvariantCulture);
                                        string dateString = orderTime.ToString("dd/MM", CultureInfo.InvariantCulture);


                                        item.OrderTime = dateString + " " + orderTimeString;
										item.OrderId = orderNumber;

										int catalogId;
										int.TryParse(basketObject["catalog"].ToString(), out catalogId);
										item.CatalogId = catalogId;


										historyOrders.Add(item);

										counter++;
								}
							}
								// A new adapter over the new list keeps row positions matched to
								// historyOrders for OnListViewItemClick.
								var basketHistoryOrderAdapter = new MyBasketHistoryOrderAdapter(this, historyOrders);
								basketHistoryListview.Adapter = basketHistoryOrderAdapter;

								// Clears the buttons from the previous build, so the loop below
								// does not add a second set.
								if (bottomBar != null)
								{
										bottomBar.RemoveAllViews();
								}

								// The counter restarts, so the five-slot limit applies to this
								// rebuild alone.
								int counterMenu = 0;

								// This follows the same rules as the bottom-bar loop in OnCreate:
								// home-page entries are skipped without using a slot, and at most
								// five entries get buttons.
								foreach (JToken menuItem in Utils.jsonObject["main_menu"])
								{
										Console.WriteLine(menuItem["id"]);
										Console.WriteLine(menuItem["type"]);
										Console.WriteLine(menuItem["name"]);

										LinearLayout buttonLayout = new LinearLayout(this);
										buttonLayout.Orientation = Android.Widget.Orientation.Vertical;
										LinearLayout.LayoutParams layoutParamsLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);

										buttonLayout.LayoutParameters = layoutParamsLayout;

										ImageView buttonImg = new ImageView(this);
										TextView buttonTtile = new TextView(this);

										LinearLayout.LayoutParams layoutParamsImage = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f);
										LinearLayout.LayoutParams layoutParamsTitle = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,LinearLayout.LayoutParams.MatchParent, 2f);
										
										buttonImg.SetAdjustViewBounds(true);
										layoutParamsImage.SetMargins(0, Utils.fromDpToPx(5), 0, 0);			
										buttonImg.LayoutParameters = layoutParamsImage;			
										buttonTtile.LayoutParameters = layoutParamsTitle;
										buttonTtile.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
										buttonTtile.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
										buttonTtile.Gravity = GravityFlags.CenterHorizontal;

										counterMenu++;

										buttonLayout.SetBackgroundResource(Resource.Drawable.selection_shadow_droid);

										if (menuItem["type"].ToString().Equals("home-page"))
										{
												counterMenu--;
										}
										else if (menuItem["type"].ToString().Equals("page") && counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.page_selected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));

														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												     buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.page);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));

														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												     buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
										else if (menuItem["type"].ToString().Equals("contact") && counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.contact_android_selected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												     buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.contact_android);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												     buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
										else if (menuItem["type"].ToString().Equals("news") && counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.news_selected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												     buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.news);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												      buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
										else if (menuItem["type"].ToString().Equals("events") && counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.calendar_selected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												      buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.calendar);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												      buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
										else if (menuItem["type"].ToString().Equals("simple-catalog") && counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.catalog_selected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												      buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.catalog);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												      buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
										else if (menuItem["type"].ToString().Equals("photos") && counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.gallery_selected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												     buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.gallery);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												      buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
										else if (menuItem["type"].ToString().Equals("order-catalog") && counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.basket_moduleselected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												      buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.basket_moduleimg);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												      buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
										else if (menuItem["type"].ToString().Equals("request-report") && counterMenu <= 5)
										{
												if (menuItem["id"].ToString().Equals(moduleId.ToString()))
												{
														buttonLayout.Selected = true;
														buttonImg.SetImageResource(Resource.Drawable.report_requestmoduleselected);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlackColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												      buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
												else
												{
														buttonImg.SetImageResource(Resource.Drawable.report_requestmoduleimg);
														buttonTtile.Text = menuItem["name"].ToString();
														buttonTtile.SetTextColor(Resources.GetColor(Resource.Color.BlueColor));
														buttonLayout.AddView(buttonImg);
														buttonLayout.AddView(buttonTtile);
														string menuType = menuItem["type"].ToString();
														string menuid = menuItem["id"].ToString();
												      buttonLayout.Click += (sender, e) => OnBottomBarTouch(sender, e, menuType, menuid);
														bottomBar.AddView(buttonLayout);
												}
										}
								}
						}
						catch (Exception ex) {Utils.writeToDeviceLog(ex);}
				}
				
				/// <summary>
				/// Darkens the menu icon while it is pressed; on release it builds a fresh
				/// PopupWindow around the shared popupView and shows it at the top right of the
				/// screen.
				/// </summary>
				private void OnTopBarMenuBtnTouch(object sender, Android.Views.View.TouchEventArgs e)
				{
						try {
								ImageView button = (ImageView) sender;
								if (e.Event.Action == MotionEventActions.Down)
								{
										// Multiply with grey (100,100,100) scales each colour
										// channel of the icon to about 100/255, roughly 39
										// percent.
										button.SetColorFilter(new Android.Graphics.Color(100, 100, 100), PorterDuff.Mode.Multiply);
								}
								if (e.Event.Action == MotionEventActions.Cancel)
								{
										button.ClearColorFilter();
								}
								if (e.Event.Action == MotionEventActions.Up)
								{

										button.ClearColorFilter();
										popupWindow = new PopupWindow(this);
										popupWindow.Touchable = true;
										popupWindow.Focusable = true;
										popupWindow.OutsideTouchable = true;
										// The popup is 200dp wide and fills the height of the
										// window.
										popupWindow.Width = Utils.fromDpToPx(200);
										popupWindow.Height = LinearLayout.LayoutParams.MatchParent;
										// This assignment overrides the true set a few lines
										// above, so OutsideTouchable ends up false.
										popupWindow.OutsideTouchable = false;
										popupWindow.ContentView = popupView;
										popupWindow.SetBackgroundDrawable(new BitmapDrawable());
										// A View can have only one parent, so the view is removed
										// from the previous popup's container before this popup
										// shows it again; adding a view that still has a parent
										// throws.
										if (popupView.Parent != null)
										{
												((ViewGroup) popupView.Parent).RemoveView(popupView);
										}
										view = popupWindow.ContentView;
										popupWindow.ShowAtLocation((View) sender, GravityFlags.Right | GravityFlags.Top, 0, 0);
										TranslateAnimation animation = new TranslateAnimation(400, 0, 0, 0);
										animation.Duration = 500;
										animation.SetAnimationListener(this);
								}
						}
						catch (Exception ex) {Utils.writeToDeviceLog(ex);}
				}

				/// <summary>
				/// Always dismisses the menu first, then dispatches on the entry type: settings,
				/// content and invite are handled specially, and every other type is mapped to a
				/// module activity with its id.
				/// </summary>
				private void OnMenuListViewClick(object sender, AdapterView.ItemClickEventArgs e)
				{
						try {
								popupWindow.Dismiss();
								// Type is lowercased for the three special entries only; the
								// switch further down compares the type exactly as stored.
								if (itemsTop[e.Position].Type.ToLower().Equals("settings"))
								{
										Intent intent = new Intent(this, typeof(LanguageSetupActivity));
										intent.SetFlags(ActivityFlags.ReorderToFront);
										StartActivity(intent);
								}
								else if (itemsTop[e.Position].Type.ToLower().Equals("content")){
										string message = string.Empty;
										// Api.CheckModules4Loader decides whether the PIN dialog
										// may open; when it refuses, the message it returns is
										// shown as an error.
										if(Api.CheckModules4Loader(this, out message)){
												ShowPinPopUp();
										}else{
												Utils.displayMessage("Error", message, this);
										}
								}
								else if (itemsTop[e.Position].Type.ToLower().Equals("invite")){
										string progressText = "";

										// For any language other than "it" or "en" the progress
										// text stays empty.
										if (Utils.selectedLanguage == "it")
										{
												progressText = "Attendere";
										}
										else if (Utils.selectedLanguage == "en")
										{
												progressText = "Wait";
										}

										ProgressDialog progressDialog = ProgressDialog.Show(this, "", progressText, false);
										// Waits one second on a thread-pool thread before calling
										// InviteFriendAlert, then dismisses the progress dialog
										// back on the UI thread.
										ThreadPool.QueueUserWorkItem(o =>
										{
												System.Threading.Thread.Sleep(1000);
												new InviteFriend().InviteFriendAlert(this);
												// dismis dialog
												RunOnUiThread(() => {
													progressDialog.Dismiss();
											});
								});
								}
								else
								{	int moduleId = 1;
										ListView senderListView = (ListView)sender;
										// The entry is read from the adapter instead of itemsTop;
										// both come from the same list that OnCreate passed to
										// TopMenuListAdapter.
										TopMenuListInfo menuItem = ((TopMenuListAdapter)senderListView.Adapter)[e.Position];
										string moduleType = menuItem.Type;
										// TryParse overwrites the initial 1: an id of "12" gives
										// 12, while a null or non-numeric id gives 0.
										int.TryParse(menuItem.Id, out moduleId);
										switch (moduleType)
										{
												case ("contact"):
														Intent contactIntent = new Intent(this, typeof(ContactModuleActivity));
														contactIntent.SetFlags(ActivityFlags.ReorderToFront);
														contactIntent.PutExtra("moduleId", moduleId);
												StartActivity(contactIntent);
														break;
												case ("page"):
														Intent pageIntent = new Intent(this, typeof(PageModuleActivity));
														pageIntent.SetFlags(ActivityFlags.ReorderToFront);
														pageIntent.PutExtra("moduleId", moduleId);
												StartActivity(pageIntent);
														break;
												case ("simple-catalog"):
														Intent simpleCatalogIntent = new Intent(this, typeof(CatalogCategoryListActivity));
														simpleCatalogIntent.SetFlags(ActivityFlags.ReorderToFront);
														simpleCatalogIntent.PutExtra("moduleId", moduleId);
												StartActivity(simpleCatalogIntent);
														break;
												case ("order-catalog"):
														Intent orderCatalogIntent;
														// When Utils.getNumberofOrders returns true the
														// order module opens on this history screen;
														// otherwise it opens straight on the catalog.
														if(Utils.getNumberofOrders()){
															orderCatalogIntent = new Intent(this, typeof(MyBasketHistoryActivity));
														}else{
															orderCatalogIntent = new Intent(this, typeof(OrderCatalogModuleActivity));
														}
														orderCatalogIntent.SetFlags(ActivityFlags.ReorderToFront);
														orderCatalogIntent.PutExtra("moduleId", moduleId);
												StartActivity(orderCatalogIntent);
														break;
												case ("news"):
														Intent newsIntent = new Intent(this, typeof(NewsModuleActivity));
														newsIntent.SetFlags(ActivityFlags.ReorderToFront);
														newsIntent.PutExtra("moduleId", moduleId);
												StartActivity(newsIntent);
														break;
												case ("events"):
														Intent eventsIntent = new Intent(this, typeof(EventsModuleActivity));
														eventsIntent.SetFlags(ActivityFlags.ReorderToFront);
														eventsIntent.PutExtra("moduleId", moduleId);
												StartActivity(eventsIntent);
														break;
												case ("photos"):
														Intent phOModuleIntent = new Intent(this, typeof(PhotoGaleryModuleActivity));
														phOModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
														phOModuleIntent.PutExtra("moduleId", moduleId);
												StartActivity(phOModuleIntent);
														break;
												case ("request-report"):

														
																
																// Utils.downloadRR gates the request-report module;
																// while it is false, a toast asks the user to retry,
																// in Italian for "it" and in English for every other
																// language.
																if (Utils.downloadRR)
																{
																		Intent requestModuleIntent = new Intent(this, typeof(RequestModuleActivity));
																		requestModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
																		requestModuleIntent.PutExtra("moduleId", moduleId);
																		StartActivity(requestModuleIntent);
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
												
												case ("home-page"):
														Intent homePageIntent = new Intent(this, typeof(HomePageModuelActivity));
														homePageIntent.SetFlags(ActivityFlags.ReorderToFront);
														homePageIntent.PutExtra("moduleId", moduleId);
												StartActivity(homePageIntent);
														break;
										}
								}
						} catch (Exception ex) {Utils.writeToDeviceLog(ex);}
				}
				
				/// <summary>
				/// Navigation for bottom-bar buttons, using the type and id captured when the
				/// button was built. Convert.ToInt32 gives 0 for a null id and throws
				/// FormatException for a non-numeric one; the catch logs that exception and nothing
				/// opens. The bottom bar creates no button for home-page, so no case handles it.
				/// </summary>
				private void OnBottomBarTouch(object sender, EventArgs e, string type, string id) {
						try {
								int outId = Convert.ToInt32(id);
								switch (type)
								{
										case ("contact"):
												Intent contactIntent = new Intent(this, typeof(ContactModuleActivity));
												contactIntent.SetFlags(ActivityFlags.ReorderToFront);
												contactIntent.PutExtra("moduleId", outId);
										StartActivity(contactIntent);
												break;
										case ("page"):
												Intent pageIntent = new Intent(this, typeof(PageModuleActivity));
												pageIntent.SetFlags(ActivityFlags.ReorderToFront);
												pageIntent.PutExtra("moduleId", outId);
										StartActivity(pageIntent);
												break;
										case ("news"):
												Intent newsIntent = new Intent(this, typeof(NewsModuleActivity));
												newsIntent.SetFlags(ActivityFlags.ReorderToFront);
												newsIntent.PutExtra("moduleId", outId);
										StartActivity(newsIntent);
												break;
										case ("simple-catalog"):
												Intent catalogIntent = new Intent(this, typeof(CatalogCategoryListActivity));
												catalogIntent.SetFlags(ActivityFlags.ReorderToFront);
												catalogIntent.PutExtra("moduleId", outId);
										StartActivity(catalogIntent);
												break;
										case ("order-catalog"):
													Intent odIntent;
													// Same choice as in the top menu: this history
													// screen when Utils.getNumberofOrders returns true,
													// the catalog otherwise.
													if(Utils.getNumberofOrders()){
														odIntent = new Intent(this, typeof(MyBasketHistoryActivity));
													}else{
														odIntent = new Intent(this, typeof(OrderCatalogModuleActivity));
													}
													odIntent.SetFlags(ActivityFlags.ReorderToFront);
													odIntent.PutExtra("moduleId", outId);
												StartActivity(odIntent);
												break;
										case ("events"):
												Intent eventsIntent = new Intent(this, typeof(EventsModuleActivity));
												eventsIntent.SetFlags(ActivityFlags.ReorderToFront);
												eventsIntent.PutExtra("moduleId", outId);
										StartActivity(eventsIntent);
												break;
										case ("photos"):
												Intent photoIntent = new Intent(this, typeof(PhotoGaleryModuleActivity));
												photoIntent.SetFlags(ActivityFlags.ReorderToFront);
												photoIntent.PutExtra("moduleId", outId);
										StartActivity(photoIntent);
												break;
										case ("request-report"):
																if (Utils.downloadRR)
																{
																		Intent requestModuleIntent = new Intent(this, typeof(RequestModuleActivity));
																		requestModuleIntent.SetFlags(ActivityFlags.ReorderToFront);
																		requestModuleIntent.PutExtra("moduleId", outId);
																		StartActivity(requestModuleIntent);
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
						} catch (Exception ex) {Utils.writeToDeviceLog(ex);}
				}
				
				/// <summary>
				/// Opens the catalog for the current module; unlike the Touch handler's release
				/// branch, this handler leaves Utils.BasketItems untouched.
				/// </summary>
				private void OnNewOrderClick (object sender, EventArgs e)
				{
						try {
								Intent intent = new Intent(this, typeof(OrderCatalogModuleActivity));
								intent.SetFlags(ActivityFlags.ReorderToFront);
								intent.PutExtra("moduleId", moduleId);
								StartActivity(intent);
								
								
						} catch (Exception ex) {Utils.writeToDeviceLog(ex);}
				}
				
				protected override void OnPause ()
				{
						base.OnPause();
				}
				
				/// <summary>
				/// Forces a garbage collection once the activity is no longer visible.
				/// </summary>
				protected override void OnStop ()
				{
						base.OnStop ();
						GC.Collect ();
				}
				
				/// <summary>
				/// Releases the view tree under the background layout before forcing a collection;
				/// base.OnDestroy runs first, so the cleanup happens after the framework's own
				/// teardown.
				/// </summary>
				protected override void OnDestroy ()
				{
						base.OnDestroy ();
						
						try {
								if (basketHistoryModuleBgLayout != null)
								{
										unbindDrawables(basketHistoryModuleBgLayout);
								}
								GC.Collect();
						} catch (Exception ex) {Utils.writeToDeviceLog(ex);}
				}

				/// <summary>
				/// Sets the visible title, the button text and the basket image, plus the two label
				/// fragments used for order rows, for "it" or "en". Any other language leaves the
				/// layout texts and the previous fragment values unchanged; on the first call those
				/// fragments are null, so a label would read "4" followed directly by the price.
				/// </summary>
				private void ChangeLanguage()
				{
						try {
								if (Utils.selectedLanguage == "it")
								{
										txtBasketHistoryTitle.Text = "Riepilogo Ordinazione";
										btnNewOrder.Text = "Nuovo Ordine";
										imgBasketModuleMybasket.SetImageResource(Resource.Drawable.basketBarMyBasketIt);
										txtProduce = " Prodotto/";
										txtOrder = "Ordine ";

								}
								else if (Utils.selectedLanguage == "en")
								{
										txtBasketHistoryTitle.Text = "Summary Order";
										btnNewOrder.Text = "New Order";
										imgBasketModuleMybasket.SetImageResource(Resource.Drawable.basketBarMyBasketEn);
										txtProduce = " Produce/";
										txtOrder = "Order ";
								}
						} catch (Exception ex) {Utils.writeToDeviceLog(ex);}
				}
				
				//unbind images from memory
				void unbindDrawables(View rootView)
                {
						// Works depth first: every child is unbound and disposed before the
						// parent's RemoveAllViews call, and a drawable's callback is cleared
						// before its view is detached.
						try {
								if (rootView.Background != null)
								{
										// Clearing the callback removes the drawable's reference
										// back to the view, so a drawable held elsewhere does not
										// keep this view, and through it the activity, reachable.
										rootView.Background.SetCallback(null);
								}
								if (rootView is ViewGroup)
								{
										for (int i = 0; i < ((ViewGroup) rootView).ChildCount; i++)
										{
												unbindDrawables(((ViewGroup) rootView).GetChildAt(i));
												((ViewGroup) rootView).GetChildAt(i).Dispose();
										}
										// AdapterView subclasses such as ListView throw
										// UnsupportedOperationException from RemoveAllViews; that
										// exception is ignored, so the walk continues for the
										// other views.
										try {
												((ViewGroup) rootView).RemoveAllViews();
										}
										catch (Java.Lang.UnsupportedOperationException)
										{
												//Do nothing
										}
								}
						} catch (Exception ex) {Utils.writeToDeviceLog(ex);}
				}
				
				/// <summary>
				/// Slides the menu 400px to the right over 500 ms and then dismisses it. Both the
				/// AnimationEnd handler and a background thread sleeping for the same 500 ms call
				/// Dismiss.
				/// </summary>
				private void OnMenuSliderImgClick(object sender, EventArgs e)
				{
						Thread t = new Thread(new ThreadStart(TimeoutBeforeFinish));
						TranslateAnimation animate = new TranslateAnimation(0, 400, 0, 0);
						animate.Duration = 500;
						view.StartAnimation(animate);
						// Attaching the handler just after StartAnimation still works, because the
						// animation only begins on a later frame.
						animate.AnimationEnd += OnAniamtionEnd;
						t.Start();
				}
				
				/// <summary>
				/// Dismisses the popup when the slide-out animation finishes.
				/// </summary>
				private void OnAniamtionEnd(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
				{
						popupWindow.Dismiss();
				}

				/// <summary>
				/// Builds and shows the PIN and client dialog for the content loader. It assigns
				/// the pin and nameClient fields, loads the saved client list into Utils.clients,
				/// lets a tap fill in the client name and a long press delete a client, and on
				/// submit checks the PIN and starts ContentLoaderActivity for the chosen client.
				/// </summary>
				private void ShowPinPopUp()
                {
						try {
								LayoutInflater layoutInflater = (LayoutInflater) GetSystemService(Context.LayoutInflaterService);
								// This local popupView hides the field of the same name, so the
								// top menu's shared view is left untouched.
								View popupView = layoutInflater.Inflate(Resource.Layout.PinPopUpLoader, null, false);
								TextView txtTextPin = popupView.FindViewById<TextView> (Resource.Id.txtTextPin);
								
								TextView txtListClients = popupView.FindViewById<TextView> (Resource.Id.txtListClients);
								TextView txtTextClient = popupView.FindViewById<TextView> (Resource.Id.txtTextClient);
								
								pin = popupView.FindViewById<EditText> (Resource.Id.pin);
								nameClient = popupView.FindViewById<EditText> (Resource.Id.nameClient);
								
								Button submitButtonPopUp = popupView.FindViewById<Button>(Resource.Id.submitButtonPopUp);
								Button buttonCancelPopUp = popupView.FindViewById<Button>(Resource.Id.buttonCancelPopUp);
								
								ListView listClients = popupView.FindViewById<ListView>(Resource.Id.popUpListClients);
							
								pin.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
								nameClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
								submitButtonPopUp.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
								buttonCancelPopUp.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
								txtTextPin.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
								txtListClients.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
								txtTextClient.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);

								// These strings stay empty for languages other than "it" and "en",
								// so the cancel button and the validation hints would then show no
								// text.
								string btnCancel = "";
								string messagedelete = "";
								string messagePIN = "";
								string messageClient = "";
								string messageWrongPIN = "";
								string messageInternet = "";

                                if (Utils.selectedLanguage == "it")
                                {
										txtTextPin.Text = "Si prega di inserire il PIN:";
										txtTextClient.Text = "Nome del cliente:";
										txtListClients.Text = "Elenco clienti:";
										btnCancel = "Esci";
										messagedelete = "Vuoi eliminare il record?";
										messagePIN = "Inserire PIN!";
										messageClient = "Inserire il nome del cliente!";
										messageWrongPIN = "PIN sbagliato";
										messageInternet = "Nessuna connessione Internet!";
                                }
                                else if (Utils.selectedLanguage == "en")
                                {
										txtTextPin.Text = "Please insert Pin number:";
										txtTextClient.Text = "Client name:";
										txtListClients.Text = "List of Clients:";
										btnCancel = "Cancel";
										messagedelete = "Do you want to delete the record?";
										messagePIN = "Insert PIN!";
										messageClient = "Insert client name!";
										messageWrongPIN = "Wrong PIN";
										messageInternet = "No Internet Connection!";
                                }
								
								buttonCancelPopUp.Text = btnCancel;


								
								var popupWindowPin = new AlertDialog.Builder(this).Create();                              
							 
								// A transparent window background lets the inflated layout supply
								// the dialog's whole visible appearance.
								popupWindowPin.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
								// Touches outside the dialog do not close it; only the cancel
								// button, a successful submit or the no-connection path do.
								popupWindowPin.SetCanceledOnTouchOutside(false);
								popupWindowPin.SetView(popupView, 0,0,0,0);



								// The client list is reloaded from storage each time the dialog
								// opens; a null result is replaced by an empty list so the adapter
								// and the later Add calls have a list to work on.
								Utils.clients = Utils.LoadClientModules4Loader();
								if(Utils.clients == null){
										Utils.clients = new List<ClientModules>();
								}
								var adapterList = new PopupListAdapter(this, Utils.clients);
								listClients.Adapter = adapterList;
								
								// A tapped row copies that client's name into the name field
								// through OnListItemClick, where Utils.clients is indexed by the
								// row position.
								listClients.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) => OnListItemClick(sender, e, nameClient);
                                // A long press asks for confirmation; OK removes the client at the
                                // pressed position, saves the list and rebinds a new adapter so
                                // the rows match the shortened list.
                                listClients.ItemLongClick += (object sender, AdapterView.ItemLongClickEventArgs e) =>
                                {
                                    listClients.InvalidateViews();
									
                                    //Show alertDialog
                                    var alertDialog = new AlertDialog.Builder(this).Create();
                                    alertDialog.SetMessage(messagedelete);
                                    alertDialog.SetButton("OK", (sender1, e1) =>
                                    {
                                        Utils.clients.RemoveAt (e.Position);
                                        Utils.SaveClientModules4Loader(this);
												
										adapterList = new PopupListAdapter(this, Utils.clients);
										listClients.Adapter = adapterList;
                                    });
                                    alertDialog.SetButton2(btnCancel, (sender1, e1) =>
                                    {
                                        alertDialog.Dismiss();
                                    });
                                    alertDialog.Show();
                                };
								
								submitButtonPopUp.Click += (sender3, e3) =>
								{
										// The empty-PIN check stands on its own, while the else
										// below belongs only to the name check. With an empty PIN
										// and a filled name the code therefore still goes on to
										// the PIN check, which fails on the length test, clears
										// the field and shows the wrong-PIN hint.
										if (pin.Text == "")
										{
												pin.Hint = messagePIN;
												pin.SetHintTextColor(Color.ParseColor("#FE0000"));
										}
                                    
										if (nameClient.Text == "")
										{
												nameClient.Hint = messageClient;
												nameClient.SetHintTextColor(Color.ParseColor("#FE0000"));
										}
                                        
										else
										{
												// Without an Internet connection the dialog is
												// closed and an error is shown instead of checking
												// the PIN.
												if (Utils.testForInternet ())
												{
														// Utils.checkPin runs first; the PIN must also be
														// exactly four characters long, so for example a
														// five-character value is rejected even if checkPin
														// accepts it.
														if (Utils.checkPin(this, pin.Text)&& pin.Text.Length == 4)
														{
																var clientName = nameClient.Text;

																try
																{
																	 // Single throws both when no client matches the name
																	 // case-insensitively and when several do; the catch
																	 // treats either case as a new client and appends it.
																	 var check = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
																}
																catch
																{
																		var newClient = new ClientModules { Clientname = clientName };
																		Utils.clients.Add(newClient);
																}

																// The list is saved before the lookup, so a client
																// added above is on storage before the loader
																// starts.
																Utils.SaveClientModules4Loader(this);
																
																// If more than one client matches
																// case-insensitively, this Single throws, the outer
																// catch logs it, and the loader is not started.
																var result = Utils.clients.Single(cl => cl.Clientname.ToLower().Equals(clientName.ToLower()));
																
																// The loader receives the client's position in
																// Utils.clients as "ClientIndex" along with the
																// typed name.
																int indexClient = Utils.clients.IndexOf(result);
																
																Intent intent = new Intent(this, typeof(ContentLoaderActivity));
																intent.SetFlags(ActivityFlags.ReorderToFront);
																intent.PutExtra("nameClient", clientName);
																intent.PutExtra("ClientIndex", indexClient);
																
																this.StartActivity(intent);
                                                
																popupWindowPin.Dismiss();
														}
														else
														{
																// A rejected PIN is cleared and the hint turns red
																// with the wrong-PIN message; the dialog stays open
																// for another try.
																pin.Text = "";
																pin.Hint = messageWrongPIN;
																pin.SetHintTextColor(Color.ParseColor("#FE0000"));
														}
                                                            
												}
												else
												{
														popupWindowPin.Dismiss();
														Utils.displayError(messageInternet, this);
												}
										}
                                    
								};

								// Every way the dialog closes, whether by submit, cancel or the
								// no-connection path, clears the flag, so a later state save does
								// not reopen the dialog.
								popupWindowPin.DismissEvent += (sender1, e1) => {
									showPopUpContent = false;
								}; 


							buttonCancelPopUp.Click += (sender4, e4) => popupWindowPin.Dismiss();

                            popupWindowPin.Show();
							// The flag is set right after Show and stays true until the
							// DismissEvent clears it.
							showPopUpContent = true;

						} catch (Exception ex) {Utils.writeToDeviceLog(ex);}
                }

				/// <summary>
				/// Copies the name of the client at the tapped position into the given field, using
				/// the same Utils.clients list the adapter shows.
				/// </summary>
				private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e, TextView txtNameClient)
                {
						txtNameClient.Text = Utils.clients[e.Position].Clientname;
                }




				//--Slider Menu
				public void OnAnimationEnd(Animation animation)
				{
				}

				/// <summary>
				/// No action is needed when the animation repeats.
				/// </summary>
				public void OnAnimationRepeat(Animation animation)
				{
				}

				/// <summary>
				/// Starts the notified animation on the popup content view captured when the menu
				/// was shown.
				/// </summary>
				public void OnAnimationStart(Animation animation)
				{
						view.StartAnimation(animation);
				}

				/// <summary>
				/// Runs on its own thread: it waits the same 500 ms as the slide-out animation,
				/// then dismisses the popup on the UI thread, where PopupWindow calls have to be
				/// made.
				/// </summary>
				private void TimeoutBeforeFinish()
				{
						try {
								Thread.Sleep(500);
								RunOnUiThread(() =>
                                      {
										popupWindow.Dismiss();
										System.Console.WriteLine("DISMIS");
								});
						} catch (Exception ex) {Utils.writeToDeviceLog(ex);}
				}
		}
}

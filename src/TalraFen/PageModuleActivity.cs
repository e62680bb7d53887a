/*
 * Shows one "page" module from the loaded app data, and holds the navigation the module screens
 * share. OnCreate and OnNewIntent both reload the data and call showPage, which clears the views,
 * finds the module whose id matches the moduleId extra, fills texts and images from its content in
 * the chosen language and rebuilds the bottom bar. The static fillBottomBar, showSideMenu,
 * showPinPopUp and openModule all read Utils.jsonObject "main_menu" and are also called from other
 * screens. The bar takes the first five non-home entries of a known type, the side menu lists the
 * non-home entries after the first five, and both open screens through openModule.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;

namespace TalraFen
{
	/// <summary>
	/// Screen of a module of type "page": title, subtitle, body title and text and the page's
	/// images, from the module's "fields_content" in the chosen language, with the bottom bar and
	/// the side menu.
	/// </summary>
	[Activity(Label = "PageModuleActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	public class PageModuleActivity : BaseActivity
	{
		//
		// DEFINIZIONE ELEMENTI ACTIVITY
		//
		TextView txtTopTitle;
		TextView txtSubtitle;
		TextView txtBodyTitle;
		TextView txtBodyText;
		LinearLayout imagesLayout;
		LinearLayout bottomBar;

		protected override void OnCreate(Bundle bundle)
		{
			// Any exception below is only logged, so a missing view or bad data leaves the screen
			// partly built instead of closing it.
			base.OnCreate(bundle);

			try
			{
				SetContentView(Resource.Layout.PageModuleLayout);
				// The views are filled from Utils.jsonObject, so the data is loaded before
				// showPage reads it.
				Utils.loadApplicationData();

				txtTopTitle = FindViewById<TextView>(Resource.Id.pageModuleTitle);
				txtSubtitle = FindViewById<TextView>(Resource.Id.pageModuleSubtitle);
				txtBodyTitle = FindViewById<TextView>(Resource.Id.txtTitle);
				txtBodyText = FindViewById<TextView>(Resource.Id.pageModuleContentText);
				imagesLayout = FindViewById<LinearLayout>(Resource.Id.pageModuleContentLayout);
				bottomBar = FindViewById<LinearLayout>(Resource.Id.bottomBar);
				ImageView btnMenu = FindViewById<ImageView>(Resource.Id.btnMenu);
				btnMenu.Click += delegate { showSideMenu(this, btnMenu); };

				txtTopTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);
				txtSubtitle.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);
				txtBodyTitle.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Bold);
				txtBodyText.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);

				showPage();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// A menu reopening this screen (ReorderToFront) brings the page of the new moduleId.
		/// </summary>
		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);
			try
			{
				// Replacing Intent makes showPage and later OnResume calls read the new extras;
				// without it they would keep the first intent's moduleId.
				Intent = intent;
				Utils.loadApplicationData();
				showPage();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		protected override void OnResume()
		{
			base.OnResume();
			try
			{
				// Opened from a notification: the server is told it was read, once per intent.
				if (Intent.GetBooleanExtra("fromNotification", false))
				{
					Api.postReadNotification(Intent.GetStringExtra("notificationId"));
					// Later resumes of the same intent find the flag false and post nothing.
					Intent.PutExtra("fromNotification", false);
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		private void showPage()
		{
			// With no moduleId extra, module 1 is shown. Everything is cleared first so a page
			// reached through OnNewIntent keeps nothing of the previous module.
			int moduleId = Intent.GetIntExtra("moduleId", 1);
			txtTopTitle.Text = "";
			txtSubtitle.Text = "";
			txtBodyTitle.Text = "";
			txtBodyText.Text = "";
			imagesLayout.RemoveAllViews();

			JToken page = null;
			if (Utils.jsonObject != null && Utils.jsonObject["client_modules"] != null)
			{
				foreach (JToken module in Utils.jsonObject["client_modules"])
				{
					// Ids are compared as text, so a JSON id of 3 or "3" both match moduleId 3.
					if (module["id"] != null && module["id"].ToString().Equals(moduleId.ToString()))
					{
						page = module;
						break;
					}
				}
			}

			if (page != null && page["fields_content"] != null)
			{
				string availableLanguage = Utils.getAvailableLanguage(page["fields_content"]);
				string language = Utils.selectedLanguage != "" ? Utils.selectedLanguage : availableLanguage;
				// When fields_content has no entry for the language, content is null and only the
				// bottom bar is filled.
				JToken content = language != "" ? page["fields_content"][language] : null;
				if (content != null)
				{
					txtTopTitle.Text = content["title"] != null ? content["title"].ToString() : "";
					txtSubtitle.Text = content["subTitle"] != null ? content["subTitle"].ToString() : "";
					txtBodyTitle.Text = content["bodyTitle"] != null ? content["bodyTitle"].ToString() : "";
					txtBodyText.Text = content["bodyText"] != null ? content["bodyText"].ToString() : "";

					// Each image is shown at screen width, in the order of the "images" array.
					if (content["images"] != null)
					{
						int screenWidth = (int)Utils.getScreenWidth(this);
						foreach (JToken image in content["images"])
						{
							string path = Consts.PAGE_MODULE_IMG_PATH + "/" + (image["name"] != null ? image["name"].ToString() : "");
							// Entries with no name, or with no file on disk, are skipped without
							// notice.
							if (image["name"] != null && File.Exists(path))
							{
								BitmapFactory.Options options = new BitmapFactory.Options();
								options.InJustDecodeBounds = true;
								BitmapFactory.DecodeFile(path, options);
								// Only the bounds were read; getNewImageSize turns them into a
								// height for screenWidth, and a result of 0 or less skips the
								// image.
								int height = Utils.getNewImageSize(options.OutWidth, options.OutHeight, screenWidth);
								if (height > 0)
								{
									ImageView imageView = new ImageView(this);
									// The bitmap is decoded toward screenWidth by height and the
									// view is given exactly that size.
									imageView.SetImageBitmap(Utils.decodeSampledBitmapFromFile(path, screenWidth, height));
									imageView.LayoutParameters = new LinearLayout.LayoutParams(screenWidth, height);
									imagesLayout.AddView(imageView);
								}
							}
						}
					}
				}
			}

			// The bar is rebuilt even when no page was found, so the navigation stays available.
			fillBottomBar(this, bottomBar, moduleId);
		}

		//******************************************************************************
		//
		// BARRA DEI MODULI E MENU LATERALE (anche di PhotoGaleryModuleActivity)
		//
		//******************************************************************************

		static readonly Dictionary<string, int[]> bottomBarIcons = new Dictionary<string, int[]>
		{
			{ "page", new[] { Resource.Drawable.Module_Page, Resource.Drawable.Module_Page_HL } },
			{ "contact", new[] { Resource.Drawable.Module_Contacts, Resource.Drawable.Module_Contacts_HL } },
			{ "news", new[] { Resource.Drawable.Module_News, Resource.Drawable.Module_News_HL } },
			{ "events", new[] { Resource.Drawable.Module_Events, Resource.Drawable.Module_Events_HL } },
			{ "simple-catalog", new[] { Resource.Drawable.Module_Store, Resource.Drawable.Module_Store_HL } },
			{ "photos", new[] { Resource.Drawable.Module_Photos, Resource.Drawable.Module_Photos_HL } },
			{ "order-catalog", new[] { Resource.Drawable.Module_Order, Resource.Drawable.Module_Order_HL } },
			{ "request-report", new[] { Resource.Drawable.Module_Request, Resource.Drawable.Module_Request_HL } },
		};

		/// <summary>
		/// Fills the bottom bar as the other module screens do: one tab for each of the first five
		/// "main_menu" entries of a known type (the home page has none), the current module's tab
		/// highlighted.
		/// </summary>
		internal static void fillBottomBar(Activity activity, LinearLayout bottomBar, int moduleId)
		{
			// Cleared first because showPage calls this again on each new module.
			bottomBar.RemoveAllViews();
			if (Utils.jsonObject == null || Utils.jsonObject["main_menu"] == null)
			{
				// Without menu data the bar stays empty.
				return;
			}
			int countBottomBar = 0;
			foreach (JToken menuJToken in Utils.jsonObject["main_menu"])
			{
				string menuType = menuJToken["type"].ToString();
				string menuId = menuJToken["id"].ToString();
				// The counter is incremented only after the first two tests pass, so home-page and
				// unknown types take no slot. Example: [home-page, news, foo, page, contact,
				// events, photos, order-catalog] gives tabs news, page, contact, events, photos;
				// order-catalog makes the count 6 and is skipped.
				if (menuType.Equals("home-page") || !bottomBarIcons.ContainsKey(menuType) || ++countBottomBar > 5)
				{
					continue;
				}
				// The tab is highlighted when its menu id equals the shown module's id as text.
				bool selected = menuId.Equals(moduleId.ToString());

				LinearLayout l = new LinearLayout(activity);
				l.Orientation = Orientation.Vertical;
				l.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);
				l.SetBackgroundResource(Resource.Drawable.tabSelector);
				l.Selected = selected;

				ImageView iv = new ImageView(activity);
				iv.SetAdjustViewBounds(true);
				// Index 1 of each icon pair is the highlighted drawable, index 0 the plain one.
				iv.SetImageResource(bottomBarIcons[menuType][selected ? 1 : 0]);
				TextView tv = new TextView(activity);
				// The size is set in pixels from Utils.fromDpToPx(12), so the user's font scale is
				// not applied.
				tv.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
				tv.SetTypeface(TypeFaces.getTypeface(activity, Consts.appMainFont), TypefaceStyle.Normal);
				tv.Gravity = GravityFlags.CenterHorizontal;
				tv.Text = menuJToken["name"].ToString();
				tv.SetTextColor(activity.Resources.GetColor(selected ? Resource.Color.footer_text_selected : Resource.Color.footer_text));
				l.AddView(iv);
				l.AddView(tv);

				// menuType and menuId are declared inside the loop body, so each tab's handler
				// opens its own entry.
				l.Click += delegate { openModule(activity, menuType, menuId); };
				bottomBar.AddView(l);
			}
		}

		/// <summary>
		/// The side menu, as the other screens have it: the "main_menu" entries after the bottom
		/// bar's five, then invite, the home page, settings and, for a sales agent, the content.
		/// </summary>
		internal static void showSideMenu(Activity activity, View anchor)
		{
			List<TopMenuListInfo> itemsTop = new List<TopMenuListInfo>();
			if (Utils.jsonObject != null && Utils.jsonObject["main_menu"] != null)
			{
				foreach (JToken menuJToken in Utils.jsonObject["main_menu"])
				{
					// Home-page entries are left out here; the home page is added at most once
					// below from getHomePageModuleMenuEntry.
					if (!menuJToken["type"].ToString().Equals("home-page"))
					{
						itemsTop.Add(new TopMenuListInfo { Type = menuJToken["type"].ToString(), Name = menuJToken["name"].ToString(), Id = menuJToken["id"].ToString() });
					}
				}
			}
			// The first five entries are dropped; Math.Min keeps RemoveRange in range, so 3
			// entries leave an empty list.
			itemsTop.RemoveRange(0, Math.Min(5, itemsTop.Count));
			// The fixed items follow in this order: invite, the home page if one exists, settings,
			// then content.
			itemsTop.Add(new TopMenuListInfo { Type = "invite" });
			TopMenuListInfo homeBtn = Utils.getHomePageModuleMenuEntry();
			if (homeBtn != null)
			{
				itemsTop.Add(homeBtn);
			}
			itemsTop.Add(new TopMenuListInfo { Type = "settings" });
			// salesAgent counts when its text is "true" in any case, so a JSON true (text "True")
			// or "true" both qualify.
			if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject["salesAgent"] != null && Utils.userInfoJsonObject["salesAgent"].ToString().ToLower().Equals("true"))
			{
				itemsTop.Add(new TopMenuListInfo { Type = "content" });
			}

			View popupView = activity.LayoutInflater.Inflate(Resource.Layout.top_main_menu, null, false);
			PopupWindow popupWindow = new PopupWindow(activity);
			popupWindow.Focusable = true;
			popupWindow.Width = (int)activity.Resources.GetDimension(Resource.Dimension.top_menu_width);
			popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
			popupWindow.ContentView = popupView;
			ListView menuListView = popupView.FindViewById<ListView>(Resource.Id.listMenu);
			menuListView.Adapter = new TopMenuListAdapter(activity, itemsTop);
			menuListView.ItemClick += (sender, e) =>
			{
				// The popup closes before the choice is handled; e.Position indexes itemsTop, the
				// same list the adapter shows.
				popupWindow.Dismiss();
				TopMenuListInfo item = itemsTop[e.Position];
				switch (item.Type)
				{
				case "settings":
					Intent intent = new Intent(activity, typeof(LanguageSetupActivity));
					intent.SetFlags(ActivityFlags.ReorderToFront);
					activity.StartActivity(intent);
					break;
				case "invite":
					// InviteFriendAlert runs on a thread-pool thread, not on the UI thread.
					ThreadPool.QueueUserWorkItem(state => new InviteFriend().InviteFriendAlert(activity));
					break;
				case "content":
					string message;
					// On failure, message carries the text shown in the error dialog; the PIN is
					// asked only on success.
					if (Api.CheckModules4Loader(activity, out message))
					{
						showPinPopUp(activity);
					}
					else
					{
						Utils.displayMessage("Error", message, activity);
					}
					break;
				default:
					openModule(activity, item.Type, item.Id);
					break;
				}
			};
			popupView.FindViewById<ImageView>(Resource.Id.sliderMenu).Click += delegate { popupWindow.Dismiss(); };
			// The popup is placed at the top right of the anchor's window, with no offset.
			popupWindow.ShowAtLocation(anchor, GravityFlags.Right | GravityFlags.Top, 0, 0);
		}

		/// <summary>
		/// The sales agent's PIN and the client's name, as the other screens ask them, then the
		/// content loader for that client.
		/// </summary>
		static void showPinPopUp(Activity activity)
		{
			// The texts are Italian only when the chosen language is "it", English otherwise.
			bool it = Utils.selectedLanguage == "it";
			View view = activity.LayoutInflater.Inflate(Resource.Layout.pin_number_layout, null);
			EditText pin = view.FindViewById<EditText>(Resource.Id.pinpin);
			EditText nameClient = view.FindViewById<EditText>(Resource.Id.adeedtxt2);
			Button btnCancel = view.FindViewById<Button>(Resource.Id.buttonpinno);
			view.FindViewById<TextView>(Resource.Id.pintx1).Text = it ? "Si prega di inserire il PIN:" : "Please insert Pin number:";
			view.FindViewById<TextView>(Resource.Id.pintx2).Text = it ? "Nome del cliente:" : "Client name:";
			btnCancel.Text = it ? "Esci" : "Cancel";

			// The saved client list is reloaded each time the popup opens, and starts empty when
			// nothing loads.
			Utils.clients = Utils.LoadClientModules4Loader() ?? new List<ClientModules>();
			AlertDialog popupWindowPin = new AlertDialog.Builder(activity).Create();
			popupWindowPin.SetView(view, 0, 0, 0, 0);
			view.FindViewById<Button>(Resource.Id.buttonpinok).Click += delegate
			{
				string clientName = nameClient.Text.Trim();
				// An empty name is checked first and keeps the typed PIN; the PIN must have
				// exactly 4 characters before checkPin is asked.
				if (clientName == "")
				{
					nameClient.Hint = it ? "Inserire il nome del cliente!" : "Insert client name!";
					nameClient.SetHintTextColor(Color.ParseColor("#fffe0000"));
				}
				else if (pin.Text.Length == 4 && Utils.checkPin(activity, pin.Text))
				{
					// A new client is added to the saved list; the loader gets its index.
					ClientModules client = Utils.clients.Find(c => c.Clientname.ToLower().Equals(clientName.ToLower()));
					// Names match without regard to case, so "Shop" and "SHOP" are one client.
					if (client == null)
					{
						client = new ClientModules { Clientname = clientName };
						Utils.clients.Add(client);
					}
					// The list is saved even when the client already existed.
					Utils.SaveClientModules4Loader(activity);

					Intent contentLoader = new Intent(activity, typeof(ContentLoaderActivity));
					contentLoader.SetFlags(ActivityFlags.ReorderToFront);
					contentLoader.PutExtra("nameClient", clientName);
					// The index is taken after any Add, so a new client gets the last index.
					contentLoader.PutExtra("ClientIndex", Utils.clients.IndexOf(client));
					activity.StartActivity(contentLoader);
					popupWindowPin.Dismiss();
				}
				else
				{
					// A wrong or short PIN is cleared and the hint turns red; the dialog stays
					// open for another try.
					pin.Text = "";
					pin.Hint = it ? "PIN sbagliato" : "Wrong PIN";
					pin.SetHintTextColor(Color.ParseColor("#fffe0000"));
				}
			};
			btnCancel.Click += delegate { popupWindowPin.Dismiss(); };
			popupWindowPin.Show();
		}

		/// <summary>
		/// Opens the screen of a module by its menu type, as the other screens' bottom bars do.
		/// </summary>
		internal static void openModule(Activity activity, string type, string id)
		{
			try
			{
				// An unknown type leaves screen null, and nothing opens.
				Type screen = null;
				switch (type)
				{
				case "contact": screen = typeof(ContactModuleActivity); break;
				case "page": screen = typeof(PageModuleActivity); break;
				case "simple-catalog": screen = typeof(CatalogCategoryListActivity); break;
				case "news": screen = typeof(NewsModuleActivity); break;
				case "events": screen = typeof(EventsModuleActivity); break;
				case "photos": screen = typeof(PhotoGaleryModuleActivity); break;
				case "home-page": screen = typeof(HomePageModuelActivity); break;
				case "order-catalog":
					// A true result from Utils.getNumberofOrders opens the basket history instead
					// of the catalog.
					screen = Utils.getNumberofOrders() ? typeof(MyBasketHistoryActivity) : typeof(OrderCatalogModuleActivity);
					break;
				case "request-report":
					// Requests and reports open only once they have been downloaded.
					if (Utils.downloadRR)
					{
						screen = typeof(RequestModuleActivity);
					}
					else
					{
						Toast.MakeText(activity, Utils.selectedLanguage == "it" ? "Si prega di riprovare piu' tardi. Grazie!" : "Please try again later!", ToastLength.Long).Show();
					}
					break;
				}
				if (screen != null)
				{
					Intent intent = new Intent(activity, screen);
					// ReorderToFront brings a running screen of that type forward, which gets this
					// intent through OnNewIntent, as this class and the gallery handle it.
					intent.SetFlags(ActivityFlags.ReorderToFront);
					// A null id gives 0; a non-numeric id makes Convert throw, the catch logs it
					// and nothing opens.
					intent.PutExtra("moduleId", Convert.ToInt32(id));
					activity.StartActivity(intent);
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.IO;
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
	/// images, from the module's "fields_content" in the chosen language, with the bottom bar.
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
			base.OnCreate(bundle);

			try
			{
				SetContentView(Resource.Layout.PageModuleLayout);
				Utils.loadApplicationData();

				txtTopTitle = FindViewById<TextView>(Resource.Id.pageModuleTitle);
				txtSubtitle = FindViewById<TextView>(Resource.Id.pageModuleSubtitle);
				txtBodyTitle = FindViewById<TextView>(Resource.Id.txtTitle);
				txtBodyText = FindViewById<TextView>(Resource.Id.pageModuleContentText);
				imagesLayout = FindViewById<LinearLayout>(Resource.Id.pageModuleContentLayout);
				bottomBar = FindViewById<LinearLayout>(Resource.Id.bottomBar);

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
							if (image["name"] != null && File.Exists(path))
							{
								BitmapFactory.Options options = new BitmapFactory.Options();
								options.InJustDecodeBounds = true;
								BitmapFactory.DecodeFile(path, options);
								int height = Utils.getNewImageSize(options.OutWidth, options.OutHeight, screenWidth);
								if (height > 0)
								{
									ImageView imageView = new ImageView(this);
									imageView.SetImageBitmap(Utils.decodeSampledBitmapFromFile(path, screenWidth, height));
									imageView.LayoutParameters = new LinearLayout.LayoutParams(screenWidth, height);
									imagesLayout.AddView(imageView);
								}
							}
						}
					}
				}
			}

			fillBottomBar(this, bottomBar, moduleId);
		}

		//******************************************************************************
		//
		// BARRA DEI MODULI (anche di PhotoGaleryModuleActivity)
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
			bottomBar.RemoveAllViews();
			if (Utils.jsonObject == null || Utils.jsonObject["main_menu"] == null)
			{
				return;
			}
			int countBottomBar = 0;
			foreach (JToken menuJToken in Utils.jsonObject["main_menu"])
			{
				string menuType = menuJToken["type"].ToString();
				string menuId = menuJToken["id"].ToString();
				if (menuType.Equals("home-page") || !bottomBarIcons.ContainsKey(menuType) || ++countBottomBar > 5)
				{
					continue;
				}
				bool selected = menuId.Equals(moduleId.ToString());

				LinearLayout l = new LinearLayout(activity);
				l.Orientation = Orientation.Vertical;
				l.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1.0f);
				l.SetBackgroundResource(Resource.Drawable.tabSelector);
				l.Selected = selected;

				ImageView iv = new ImageView(activity);
				iv.SetAdjustViewBounds(true);
				iv.SetImageResource(bottomBarIcons[menuType][selected ? 1 : 0]);
				TextView tv = new TextView(activity);
				tv.SetTextSize(ComplexUnitType.Px, Utils.fromDpToPx(12));
				tv.SetTypeface(TypeFaces.getTypeface(activity, Consts.appMainFont), TypefaceStyle.Normal);
				tv.Gravity = GravityFlags.CenterHorizontal;
				tv.Text = menuJToken["name"].ToString();
				tv.SetTextColor(activity.Resources.GetColor(selected ? Resource.Color.footer_text_selected : Resource.Color.footer_text));
				l.AddView(iv);
				l.AddView(tv);

				l.Click += delegate { openModule(activity, menuType, menuId); };
				bottomBar.AddView(l);
			}
		}

		/// <summary>
		/// Opens the screen of a module by its menu type, as the other screens' bottom bars do.
		/// </summary>
		internal static void openModule(Activity activity, string type, string id)
		{
			try
			{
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
					intent.SetFlags(ActivityFlags.ReorderToFront);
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

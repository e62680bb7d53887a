/*
 * Shows a "photos" module: showGallery collects the names and descriptions of the module's images
 * into two parallel lists, hands them to a PhotoGaleryAdapter on the pager and shows one photo
 * large. sharedImage holds the name of the photo to share; the adapter's BtnShareImage replaces it
 * when another photo is picked, and the four share buttons pass it with a network name to
 * Utils.shareImage. OnNewIntent swaps in the new intent and rebuilds everything, and the bottom
 * bar and side menu come from PageModuleActivity.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.View;
using Android.Widget;
using Newtonsoft.Json.Linq;

namespace TalraFen
{
	/// <summary>
	/// Screen of a module of type "photos": pages of six thumbnails (PhotoGaleryAdapter), the
	/// tapped photo shown large with its description, and sharing of the photo shown. Opened from a
	/// notification, the photo of the "photoId" extra is shown first.
	/// </summary>
	[Activity(Label = "PhotoGaleryModuleActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	public class PhotoGaleryModuleActivity : BaseFragmentActivity
	{
		//
		// DEFINIZIONE ELEMENTI ACTIVITY
		//
		TextView txtTopTitle;
		ViewPager galleryPager;
		ImageView imgMain;
		TextView photoDescription;
		LinearLayout bottomBar;
		List<string> photoNames;
		List<string> photoDescriptions;
		/// <summary>
		/// Null until showGallery finds a photo; while it is null or empty, sharing does nothing.
		/// </summary>
		string sharedImage;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			try
			{
				SetContentView(Resource.Layout.PhotoGaleryModuleLayout);
				Utils.loadApplicationData();

				txtTopTitle = FindViewById<TextView>(Resource.Id.topBarTxtTitle);
				galleryPager = FindViewById<ViewPager>(Resource.Id.galleryModuleViewPager);
				imgMain = FindViewById<ImageView>(Resource.Id.imgMain);
				photoDescription = FindViewById<TextView>(Resource.Id.photoDescription);
				bottomBar = FindViewById<LinearLayout>(Resource.Id.bottomBar);
				ImageView btnMenu = FindViewById<ImageView>(Resource.Id.btnMenu);
				// The side menu is the one PageModuleActivity builds for every module screen.
				btnMenu.Click += delegate { PageModuleActivity.showSideMenu(this, btnMenu); };
				txtTopTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);
				photoDescription.SetTypeface(TypeFaces.getTypeface(this, "Verdana.ttf"), TypefaceStyle.Normal);

				// CONDIVISIONE DELLA FOTO MOSTRATA
				FindViewById<ImageView>(Resource.Id.imageViewFacebook).Click += delegate { sharePhoto("facebook"); };
				FindViewById<ImageView>(Resource.Id.imageViewGoogle).Click += delegate { sharePhoto("plus"); };
				FindViewById<ImageView>(Resource.Id.imageViewTwit).Click += delegate { sharePhoto("twitter"); };
				FindViewById<ImageView>(Resource.Id.imageViewLink).Click += delegate { sharePhoto("linkedin"); };

				showGallery();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);
			try
			{
				// Without replacing Intent, showGallery would read the first intent's moduleId and
				// photoId again.
				Intent = intent;
				Utils.loadApplicationData();
				showGallery();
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

		/// <summary>
		/// Reads the module's "images" (name, description) in the chosen language and shows the
		/// first photo large, or the one of the notification's photoId.
		/// </summary>
		private void showGallery()
		{
			int moduleId = Intent.GetIntExtra("moduleId", 1);
			// Kept as text so it can be compared with the JSON ids; with no photoId extra it is
			// "-1".
			string photoId = Intent.GetIntExtra("photoId", -1).ToString();
			photoNames = new List<string>();
			photoDescriptions = new List<string>();
			// Stays 0, the first photo, unless an image's id matches photoId.
			int shownIndex = 0;
			txtTopTitle.Text = "";

			if (Utils.jsonObject != null && Utils.jsonObject["client_modules"] != null)
			{
				foreach (JToken module in Utils.jsonObject["client_modules"])
				{
					if (module["id"] != null && module["id"].ToString().Equals(moduleId.ToString()) && module["fields_content"] != null)
					{
						string language = Utils.selectedLanguage != "" ? Utils.selectedLanguage : Utils.getAvailableLanguage(module["fields_content"]);
						JToken content = language != "" ? module["fields_content"][language] : null;
						if (content != null)
						{
							txtTopTitle.Text = content["title"] != null ? content["title"].ToString() : "";
							if (content["images"] != null)
							{
								foreach (JToken image in content["images"])
								{
									if (image != null && image["name"] != null)
									{
										if (image["id"] != null && image["id"].ToString().Equals(photoId))
										{
											// Taken before the Add, so it is the index this image
											// gets; images without a name are never added and do
											// not shift it.
											shownIndex = photoNames.Count;
										}
										photoNames.Add(image["name"].ToString());
										photoDescriptions.Add(image["description"] != null ? image["description"].ToString() : "");
									}
								}
							}
						}
						// Only the first module with a matching id and fields_content is read; a
						// matching module without fields_content is passed over.
						break;
					}
				}
			}

			PhotoGaleryAdapter adapter = new PhotoGaleryAdapter(SupportFragmentManager, photoNames, this, imgMain, galleryPager, photoDescription, photoDescriptions);
			// Each photo picked in the adapter replaces the image the share buttons send.
			adapter.BtnShareImage += (string imageName) => { sharedImage = imageName; };
			galleryPager.Adapter = adapter;

			imgMain.SetImageBitmap(null);
			photoDescription.Text = "";
			// Reset first so an empty gallery shows no old photo, no old description and shares
			// nothing.
			sharedImage = null;
			if (photoNames.Count > 0)
			{
				// Six thumbnails a page: the shown photo's page is the pager's first.
				galleryPager.CurrentItem = shownIndex / 6;
				int imageSize = Utils.fromDpToPx((int)Utils.getScreenWidth(this));
				using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.PHOTO_MODULE_IMG_PATH + "/" + photoNames[shownIndex], imageSize, imageSize))
				{
					// When decoding returns null, imgMain stays empty while the description and
					// share name are still set.
					if (bitmap != null)
					{
						imgMain.SetImageBitmap(bitmap);
					}
				}
				photoDescription.Text = photoDescriptions[shownIndex];
				sharedImage = photoNames[shownIndex];
			}

			// The bar is rebuilt even for a module with no photos.
			PageModuleActivity.fillBottomBar(this, bottomBar, moduleId);
		}

		private void sharePhoto(string network)
		{
			try
			{
				// With no photo shown, the share buttons do nothing.
				if (!string.IsNullOrEmpty(sharedImage))
				{
					Utils.shareImage(network, Consts.PHOTO_MODULE_IMG_PATH + "/" + sharedImage, this);
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
	}
}

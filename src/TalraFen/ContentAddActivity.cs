using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;

namespace TalraFen
{
	/// <summary>
	/// The content loader's add and edit screen: title, subtitle, description and photos of one
	/// entry of a client's module (moduleIndex, or a new one when absent). Saving marks the entry
	/// "To send" in Utils.clients and stores them; the loader's list sends it later.
	/// </summary>
	[Activity(Label = "ContentAddActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	public class ContentAddActivity : BaseFragmentActivity
	{
		//
		// DEFINIZIONE ELEMENTI ACTIVITY
		//
		TextView txtTopTitle;
		EditText txtTitle, txtSubtitle, txtDescription;
		Button btnSave, btnEsc, btnAddPhoto;
		ViewPager photosPager;

		string typeModule;
		int moduleId, clientIndex, moduleIndex;
		List<ContentPicture> images = new List<ContentPicture>();

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			try
			{
				SetContentView(Resource.Layout.ContentAddLayout);

				txtTopTitle = FindViewById<TextView>(Resource.Id.topBarTxtTitle);
				txtTitle = FindViewById<EditText>(Resource.Id.txtTitleAdd);
				txtSubtitle = FindViewById<EditText>(Resource.Id.txtSubtitle);
				txtDescription = FindViewById<EditText>(Resource.Id.txtDescAdd);
				btnSave = FindViewById<Button>(Resource.Id.btnSaveAdd);
				btnEsc = FindViewById<Button>(Resource.Id.btnEscAdd);
				btnAddPhoto = FindViewById<Button>(Resource.Id.btnAddPhoto);
				photosPager = FindViewById<ViewPager>(Resource.Id.ContentAddViewPager);
				txtTopTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);

				bool it = Utils.selectedLanguage == "it";
				txtTitle.Hint = it ? "Titolo" : "Title";
				txtSubtitle.Hint = it ? "Sottotitolo" : "Subtitle";
				txtDescription.Hint = it ? "Descrizione" : "Description";
				btnSave.Text = it ? "Salva" : "Save";
				btnEsc.Text = it ? "Esci" : "Cancel";
				btnAddPhoto.Text = it ? "Aggiungi foto" : "Add photo";

				btnSave.Click += OnBtnSaveClick;
				btnEsc.Click += (sender, e) => Finish();
				btnAddPhoto.Click += OnBtnAddPhotoClick;

				loadEntry();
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
				Intent = intent;
				loadEntry();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Shows the entry to edit, or an empty form for a new one.
		/// </summary>
		private void loadEntry()
		{
			typeModule = Intent.GetStringExtra("typeModule");
			moduleId = Intent.GetIntExtra("moduleId", 0);
			clientIndex = Intent.GetIntExtra("clientIndex", 0);
			moduleIndex = Intent.GetIntExtra("moduleIndex", -1);
			txtTopTitle.Text = typeModule;

			ContentLoadModule entry = moduleIndex >= 0 ? Utils.clients[clientIndex].Modules[moduleIndex] : null;
			txtTitle.Text = entry != null ? entry.Title : "";
			txtSubtitle.Text = entry != null ? entry.Subtitle : "";
			txtDescription.Text = entry != null ? entry.Description : "";
			// A copy, so leaving without saving keeps the entry's pictures as they were.
			images = entry != null ? entry.Pictures.Select(p => new ContentPicture { Id = p.Id, LocalName = p.LocalName, ServerName = p.ServerName }).ToList() : new List<ContentPicture>();
			refreshPager();
		}

		private void OnBtnSaveClick(object sender, EventArgs e)
		{
			try
			{
				if (string.IsNullOrEmpty(txtTitle.Text.Trim()))
				{
					txtTitle.Hint = Utils.selectedLanguage == "it" ? "Titolo obbligatorio" : "Title required";
					txtTitle.SetHintTextColor(Color.ParseColor("#ff0000"));
					return;
				}

				ContentLoadModule entry = moduleIndex >= 0 ? Utils.clients[clientIndex].Modules[moduleIndex] : new ContentLoadModule();
				entry.Client = Utils.clients[clientIndex].Clientname;
				entry.ModuleType = typeModule;
				entry.ModuleID = moduleId;
				entry.Title = txtTitle.Text.Trim();
				entry.Subtitle = txtSubtitle.Text.Trim();
				entry.Description = txtDescription.Text.Trim();
				entry.Pictures = images;
				// Edited or new, the entry is sent again by the loader's "send".
				entry.Status = "To send";
				if (moduleIndex < 0)
				{
					Utils.clients[clientIndex].Modules.Add(entry);
				}
				Utils.SaveClientModules4Loader(this);
				Finish();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		//******************************************************************************
		//
		// GESTIONE FOTO
		//
		//******************************************************************************

		private void OnBtnAddPhotoClick(object sender, EventArgs e)
		{
			try
			{
				startPhotoChooser();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			try
			{
				if (resultCode == Result.Ok)
				{
					// A gallery pick brings a content URI; a camera shot writes App._file.
					string path = data != null && data.Data != null ? GetPathToImage(this, data.Data) : App._file.Path;
					if (path != string.Empty && !images.Any(x => x.LocalName == path))
					{
						images.Add(new ContentPicture { LocalName = path, ServerName = Guid.NewGuid().ToString() + ".jpg" });
						refreshPager();
					}
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Rebuilds the photos pager; ContentAddFragment calls it after emptying a deleted photo's
		/// file name.
		/// </summary>
		public void refreshPager()
		{
			try
			{
				images = images.Where(img => !string.IsNullOrEmpty(img.LocalName)).ToList();
				photosPager.Adapter = new ContentAddViewPager(SupportFragmentManager, this, images, Utils.PhotosAdapterModuleType.addContent);
				photosPager.Visibility = images.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// The file of a gallery URI, from the MediaStore data column; empty when not found.
		/// </summary>
		internal static string GetPathToImage(Activity activity, Android.Net.Uri uri)
		{
			string path = string.Empty;
			using (ICursor cursor = activity.ContentResolver.Query(uri, new[] { MediaStore.Images.Media.InterfaceConsts.Data }, null, null, null))
			{
				if (cursor != null && cursor.MoveToFirst())
				{
					path = cursor.GetString(cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Data));
				}
			}
			return path;
		}
	}
}

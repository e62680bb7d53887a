/*
 * Builds the form for a new request. OnCreate finds the views, labels them in Italian or English,
 * and fills the category spinner from the XML extra, keeping only categories of RequestType in the
 * chosen language. Picked photos arrive in OnActivityResult, go into images and are shown by the
 * pager. Send checks the title, description and connection, then runs SendRequest on a pool
 * thread; SendRequest posts the JSON, throws on a reply whose success is not true, and reloads the
 * cached request and report pages, and the outcome is shown back on the UI thread. The virtual
 * members let the report screen change the layout, type, categories extra, photo type and
 * position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;

namespace TalraFen
{
	/// <summary>
	/// New request about a module or one of its contents (extras moduleId, contentId, and reqList:
	/// the request-report categories as XML): category, title, description and photos, sent to
	/// Consts.API_REQUEST. ReportModuleContentActivity is the same screen for a new report.
	/// </summary>
	[Activity(Label = "RequestModuleContentActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	public class RequestModuleContentActivity : BaseFragmentActivity
	{
		//
		// DEFINIZIONE ELEMENTI ACTIVITY
		//
		protected TextView txtTopTitle;
		Spinner spinnerCategory;
		EditText txtTitle, txtDescription;
		Button btnSend, btnEsc, btnPhoto;
		LinearLayout photosContainer;
		ViewPager photosPager;
		ProgressDialog progressDialog;

		/// <summary>
		/// Kept in the spinner's order, so the selected position indexes it directly when sending.
		/// </summary>
		List<CategoryReportRequest> categories = new List<CategoryReportRequest>();
		/// <summary>
		/// Photos of this form: LocalName is the device path and is unique in the list, and
		/// ServerName is a fresh GUID name sent with the data.
		/// </summary>
		List<ContentPicture> images = new List<ContentPicture>();

		/// <summary>
		/// "request" here, "report" for the report screen: the categories shown and the type sent.
		/// </summary>
		protected virtual string RequestType { get { return "request"; } }
		protected virtual int LayoutId { get { return Resource.Layout.RequestModuleContentLayout; } }
		protected virtual string CategoriesExtra { get { return "reqList"; } }
		protected virtual Utils.PhotosAdapterModuleType PhotosType { get { return Utils.PhotosAdapterModuleType.request; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			try
			{
				SetContentView(LayoutId);
				// Loads selectedLanguage and userId, which the labels, the category filter and the
				// POST address read.
				Utils.loadApplicationData();

				txtTopTitle = FindViewById<TextView>(Resource.Id.topBarTxtTitle);
				spinnerCategory = FindViewById<Spinner>(Resource.Id.spinnerSubtitle);
				txtTitle = FindViewById<EditText>(Resource.Id.txtTitle);
				txtDescription = FindViewById<EditText>(Resource.Id.editTextMessage);
				btnSend = FindViewById<Button>(Resource.Id.btnRRSend);
				btnEsc = FindViewById<Button>(Resource.Id.btnRREsc);
				btnPhoto = FindViewById<Button>(Resource.Id.btnRRPhoto);
				photosContainer = FindViewById<LinearLayout>(Resource.Id.lnLyPhotosSliderContainer);
				photosPager = FindViewById<ViewPager>(Resource.Id.answerAddViewPager);
				txtTopTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);

				bool it = Utils.selectedLanguage == "it";
				txtTopTitle.Text = RequestType == "request" ? (it ? "Nuova richiesta" : "New request") : (it ? "Nuova segnalazione" : "New report");
				txtTitle.Hint = it ? "Titolo" : "Title";
				txtDescription.Hint = it ? "Descrizione" : "Description";
				btnSend.Text = it ? "Invia" : "Send";
				btnEsc.Text = it ? "Esci" : "Cancel";
				btnPhoto.Text = it ? "Foto" : "Photo";

				btnSend.Click += OnBtnSendClick;
				btnEsc.Click += (sender, e) => Finish();
				btnPhoto.Click += OnBtnPhotoClick;

				// The views must be found first, since loadCategories and refreshPager use the
				// spinner and the pager.
				loadCategories();
				refreshPager();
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
				// Reached again through ReorderToFront, from another content: a new form.
				Intent = intent;
				txtTitle.Text = "";
				txtDescription.Text = "";
				images = new List<ContentPicture>();
				// Runs after Intent is replaced, so the categories and the later post follow the
				// extras of the new intent.
				loadCategories();
				refreshPager();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		protected override void OnPause()
		{
			base.OnPause();
			// Dismissed so the dialog does not stay attached to a window that is going away.
			if (progressDialog != null)
			{
				progressDialog.Dismiss();
			}
		}

		/// <summary>
		/// The categories of this type in the chosen language, from the XML list of the extra.
		/// </summary>
		private void loadCategories()
		{
			categories = new List<CategoryReportRequest>();
			string xml = Intent.GetStringExtra(CategoriesExtra);
			// With no extra, or an empty one, the spinner stays empty and the post goes with an
			// empty categoryId.
			if (!string.IsNullOrEmpty(xml))
			{
				// The category's Type is lowered before comparing, so a Type of "Report" passes
				// for RequestType "report". A category with no Lang is shown in every language.
				categories = Utils.XmlDeserializeFromString<List<CategoryReportRequest>>(xml)
					.Where(c => c.Type != null && c.Type.ToLower() == RequestType && (string.IsNullOrEmpty(c.Lang) || c.Lang == Utils.selectedLanguage)).ToList();
			}
			// The spinner shows the descriptions, in the same order as categories.
			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Resource.Layout.SpinnerItem, categories.Select(c => c.Description).ToList());
			adapter.SetDropDownViewResource(Resource.Layout.SpinnerDropDownItem);
			spinnerCategory.Adapter = adapter;
		}

		private void OnBtnSendClick(object sender, EventArgs e)
		{
			try
			{
				bool it = Utils.selectedLanguage == "it";
				string title = txtTitle.Text.Trim();
				string description = txtDescription.Text.Trim();
				// The values are trimmed first, so text made only of spaces counts as empty.
				if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(description))
				{
					Toast.MakeText(this, it ? "Titolo e descrizione sono obbligatori!" : "Title and description are required!", ToastLength.Long).Show();
					return;
				}
				if (!Utils.testForInternet())
				{
					Utils.displayMessage(it ? "Attenzione!" : "Warning!", it ? "Nessun accesso a internet." : "No access to the internet.", this);
					return;
				}
				// A position outside the list, such as -1 when nothing is selected or any position
				// when categories is empty, sends an empty category.
				string categoryId = spinnerCategory.SelectedItemPosition >= 0 && spinnerCategory.SelectedItemPosition < categories.Count ? categories[spinnerCategory.SelectedItemPosition].IdCateg.ToString() : "";

				progressDialog = ProgressDialog.Show(this, string.Empty, it ? "Attendere!" : "Wait!");
				// The network work runs off the UI thread, and every step that touches views goes
				// back through RunOnUiThread.
				ThreadPool.QueueUserWorkItem(o =>
				{
					try
					{
						// getGps also runs on the worker thread, so the report screen's wait for a
						// position fix does not hold up the UI.
						SendRequest(categoryId, title, description, getGps());
						RunOnUiThread(() =>
						{
							progressDialog.Dismiss();
							Toast.MakeText(this, it ? "Inviata!" : "Sent!", ToastLength.Long).Show();
							// Result.Ok tells the calling screen that a post was sent.
							SetResult(Result.Ok);
							Finish();
						});
					}
					catch (Exception exWeb)
					{
						// Any failure, including a reply whose success is not true, keeps the form
						// filled so the user can send again.
						Utils.writeToDeviceLog(exWeb);
						RunOnUiThread(() =>
						{
							progressDialog.Dismiss();
							Utils.displayMessage(it ? "Attenzione!" : "Warning!", it ? "Invio non riuscito, riprovare." : "Sending failed, please try again.", this);
						});
					}
				});
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// The position sent with the post: "null" for a request, as the chat's answers send it.
		/// </summary>
		protected virtual string getGps()
		{
			return "null";
		}

		/// <summary>
		/// POSTs the new request or report, with its photos as base64 JPEGs keyed "0", "1"...,
		/// then reloads the first pages of requests and reports so the list shows it.
		/// </summary>
		private void SendRequest(string categoryId, string title, string description, string gps)
		{
			JObject imagesJson = new JObject();
			// Each photo is decoded at the largest power-of-two reduction that still covers
			// 800x800, then re-encoded as JPEG at quality 70. Keys are the list indexes, so the
			// first photo is "0".
			for (int i = 0; i < images.Count; i++)
			{
				using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(images[i].LocalName, 800, 800))
				using (MemoryStream stream = new MemoryStream())
				{
					bitmap.Compress(Bitmap.CompressFormat.Jpeg, 70, stream);
					imagesJson[i.ToString()] = new JObject { { "name", images[i].ServerName }, { "data", Convert.ToBase64String(stream.ToArray()) } };
				}
			}
			// The keys are those the posts are read back with.
			JObject body = new JObject
			{
				{ "type", RequestType },
				{ "module", Intent.GetIntExtra("moduleId", -1).ToString() },
				{ "contentId", Intent.GetStringExtra("contentId") ?? "" },
				{ "categoryId", categoryId },
				{ "title", title },
				{ "description", description },
				{ "lang", Utils.selectedLanguage },
				{ "gps", gps },
				{ "images", imagesJson }
			};

			// The user id is appended directly to the address.
			HttpWebRequest request = WebRequest.Create(Consts.API_REQUEST + Utils.userId) as HttpWebRequest;
			request.ContentType = "application/json";
			request.Method = "POST";
			using (var writer = new StreamWriter(request.GetRequestStream()))
			{
				writer.Write(body.ToString());
			}
			using (var reader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
			{
				JObject json = JObject.Parse(reader.ReadToEnd());
				// Only a success field other than "true" fails; a reply with no success field
				// counts as saved.
				if (json["success"] != null && !json["success"].ToString().ToLower().Equals("true"))
				{
					throw new Exception("Request not saved: " + json);
				}
			}

			// The reloads run only when CheckRequestReport gives an id. They fetch the categories
			// and the first pages of requests and of reports, so the lists show the new post.
			if (!string.IsNullOrEmpty(Utils.CheckRequestReport()))
			{
				Utils.getRequestAndReportCategories(Consts.REQUEST_REPORT_GET_CATEGORIES_URL + Utils.CheckRequestReport());
				Utils.getRequestsFromWebService(Consts.REQUEST_AND_REPORT_GET_POSTS + Utils.CheckRequestReport(), Consts.REQUESTS_API_LIMIT, 0);
				Utils.getReportsFromWebService(Consts.REQUEST_AND_REPORT_GET_POSTS + Utils.CheckRequestReport(), Consts.REPORTS_API_LIMIT, 0);
			}
		}

		//******************************************************************************
		//
		// GESTIONE FOTO
		//
		//******************************************************************************

		private void OnBtnPhotoClick(object sender, EventArgs e)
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
				if (requestCode == 0 && resultCode == Result.Ok)
				{
					// Without a Uri in data, the path of App._file is used instead.
					string path = data != null && data.Data != null ? ContentAddActivity.GetPathToImage(this, data.Data) : App._file.Path;
					// An empty path, or one already in the list, is ignored, so picking the same
					// photo twice adds it only once.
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
		/// Rebuilds the photos pager; ContentAddFragment calls it after a photo's deletion.
		/// </summary>
		public void refreshPager()
		{
			try
			{
				// Entries whose LocalName became empty are dropped before the adapter is rebuilt.
				images = images.Where(img => !string.IsNullOrEmpty(img.LocalName)).ToList();
				// A new adapter is built each time, so the pager always shows the current list.
				photosPager.Adapter = new ContentAddViewPager(SupportFragmentManager, this, images, PhotosType);
				// The photo strip is hidden while there are no photos.
				photosContainer.Visibility = images.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
	}
}

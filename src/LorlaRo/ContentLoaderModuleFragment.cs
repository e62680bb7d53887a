/*
 * Shows one page of a pager with one page per module type: the records of the selected client
 * whose type matches this page's module name, plus buttons to add a record, open one, or upload
 * every pending record. newInstance stores the pager, the activity, the module list and the client
 * index in static fields shared by all instances. Only the page number goes into the fragment
 * arguments. OnCreate reads that number, OnCreateView binds the views, and OnActivityCreated fills
 * the labels, the list and the neighbouring titles. OnResume rebuilds the list each time the page
 * comes back. Uploading runs on a pool thread, posts each pending record, marks successful ones
 * Sent, saves, then refreshes the list on the UI thread.
 */
using Android.App;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Content;
using System;
using System.IO;
using System.Net;
using System.Threading;
using ProtoBuf;
using Org.Json;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Newtonsoft.Json.Linq;

namespace LorlaRo
{
	public class ContentLoaderModuleFragment: Android.Support.V4.App.Fragment {
		
		const string IMAGE_DATA_EXTRA = "resId";
		/// <summary>
		/// These are static, so the most recent newInstance call sets the pager, activity, module
		/// list and client index seen by every page of this type.
		/// </summary>
		static ViewPager viewpg;
		static   Activity context;
		int mImageNum;
		TextView txtTitle, txtPrevtitle, txtNextTitle,txtDate,txtTitleMenu,txtStatus;
		Button btnAddNew;
		ListView listView;
		Button btnSend;
		ListContentAdapter adapter;
		static List<Module4Load> names;
		List<ContentLoadModule> productsListItem;
		static int clientIndex = 0;
		
		public static ContentLoaderModuleFragment newInstance (int imageNum, Activity _context, ViewPager viewPager, List<Module4Load> _modules, int _clientIndex) {
			var f = new ContentLoaderModuleFragment ();
			viewpg = viewPager;
			clientIndex = _clientIndex;
			context = _context;
			names = _modules; 
			try {
				var args = new Bundle ();
				// Only the page index is kept in the Bundle; OnCreate reads nothing else back from
				// the arguments.
				args.PutInt (IMAGE_DATA_EXTRA, imageNum);
				f.Arguments = args;
			} catch (Exception e) {
				Utils.writeToDeviceLog(e);
			}
			

			return f;
		}

		public override void OnCreate(Bundle savedInstanceState) {
			try {
				base.OnCreate (savedInstanceState);
				// Without arguments the index becomes -1, and the later names[mImageNum] lookup
				// then throws inside the try of OnActivityCreated, where it is logged.
				mImageNum = Arguments != null ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;
			} catch (Exception e) {
				Utils.writeToDeviceLog(e);
			}
		}
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.ContentLoaderPreviewLayout, container, false);
			try {
				txtTitle = view.FindViewById<TextView> (Resource.Id.txtTitle);
				txtPrevtitle = view.FindViewById<TextView> (Resource.Id.txtPrevTitle);
				txtNextTitle = view.FindViewById<TextView> (Resource.Id.txtNextTitle);
				txtDate = view.FindViewById<TextView> (Resource.Id.txtDate);
				txtTitleMenu = view.FindViewById<TextView> (Resource.Id.txtTitleMenu);
				txtStatus = view.FindViewById<TextView> (Resource.Id.txtStatus);

				btnAddNew = view.FindViewById<Button> (Resource.Id.btnAddNew);
				listView = view.FindViewById<ListView> (Resource.Id.listView);
				btnSend = view.FindViewById<Button> (Resource.Id.btnSendContent);
			} catch (Exception e) {
				Utils.writeToDeviceLog(e);
			}
			return view;
		}

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			try {
				
				// Only "it" and "en" set label text; any other language keeps the text defined in
				// the layout.
				switch (Utils.selectedLanguage) {
					case "it":
						{
							txtDate.Text = "Data";
							txtStatus.Text = "Stato";
							txtTitleMenu.Text = "Titolo";
							btnSend.Text = "Invia";
							btnAddNew.Text = "Nuovo";
						}
						break;
					case "en":
						{
							txtDate.Text = "Date";
							txtStatus.Text = "Status";
							txtTitleMenu.Text = "Title";
							btnSend.Text = "Send";
							btnAddNew.Text = "Add New";
						}
						break;
				}

				productsListItem = new List<ContentLoadModule>();
				// Records are matched by comparing ModuleType with this page's module name; for
				// example page 2 of names [A, B, C] shows the records whose ModuleType equals "C".
				productsListItem = Utils.clients[clientIndex].Modules.Where(m => m.ModuleType.Equals(names[mImageNum].Name)).ToList();
				adapter = new ListContentAdapter(Activity, productsListItem, Resources.GetColor(Resource.Color.cartRedColor), Resources.GetColor(Resource.Color.bluecolor_1));
				listView.Adapter = adapter;
				listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListModulesClick);
				txtTitle.Text = names[mImageNum].Name;
				txtPrevtitle.Text = string.Empty;
				txtNextTitle.Text = string.Empty;
				// Neighbour titles: with three names, page 0 leaves the previous title empty and
				// shows names[1] as next, and page 2 shows names[1] as previous and leaves next
				// empty.
				if (mImageNum > 0) {txtPrevtitle.Text = names[mImageNum - 1].Name;}
				if (mImageNum < names.Count() - 1) {txtNextTitle.Text = names[mImageNum + 1].Name;}

				base.OnActivityCreated (savedInstanceState);

				txtDate.SetTypeface (TypeFaces.getTypeface (Activity, "Verdana.ttf"), TypefaceStyle.Normal);

				txtTitle.SetTypeface (TypeFaces.getTypeface (Activity, Consts.fontTitle), TypefaceStyle.Normal);
				txtNextTitle.SetTypeface (TypeFaces.getTypeface (Activity, Consts.fontTitle), TypefaceStyle.Normal);
				txtPrevtitle.SetTypeface (TypeFaces.getTypeface (Activity, Consts.fontTitle), TypefaceStyle.Normal);

				txtStatus.SetTypeface (TypeFaces.getTypeface (Activity, "Verdana.ttf"), TypefaceStyle.Normal);
				txtTitleMenu.SetTypeface (TypeFaces.getTypeface (Activity, "Verdana.ttf"), TypefaceStyle.Normal);
				btnAddNew.SetTypeface (TypeFaces.getTypeface (Activity, "Verdana.ttf"), TypefaceStyle.Normal);
				btnSend.SetTypeface (TypeFaces.getTypeface (Activity, "Verdana.ttf"), TypefaceStyle.Normal);

				btnAddNew.Touch += OnBtnAddTouch;
				btnSend.Click += OnBtnSaveClick;
			} catch (Exception e) {
				Utils.writeToDeviceLog(e);
			}
		}

		void OnBtnSaveClick (object sender, EventArgs e)
		{
			uploadAllContent();
		}

		public void OnNextEventTouch (object sender, EventArgs e)
		{
			try {
				// Moves the shared static pager one page forward from this fragment's own index.
				viewpg.CurrentItem = mImageNum + 1;
			} catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		public void OnPrevEventTouch (object sender, EventArgs e)
		{
			try {
				// Moves the shared static pager one page back from this fragment's own index.
				viewpg.CurrentItem = mImageNum - 1;
			} catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Opens the editor for a new record of this page's type; unlike OnListModulesClick, it
		/// passes no moduleIndex extra.
		/// </summary>
		void OnBtnAddTouch (object sender, View.TouchEventArgs e)
		{
			Intent readContent = new Intent (Activity, typeof(ContentAddActivity));
			readContent.PutExtra ("typeModule", names[mImageNum].Name);
			readContent.PutExtra ("moduleId", names [mImageNum].Id);
			readContent.PutExtra ("clientIndex", clientIndex);
			readContent.AddFlags (ActivityFlags.ReorderToFront);
			StartActivity(readContent);
		}

		/// <summary>
		/// Re-queries the client's modules and builds a fresh adapter, so changes made to
		/// Utils.clients become visible; it is called from OnResume and after an upload finishes.
		/// </summary>
		public void RefreshListView() {
			productsListItem = new List<ContentLoadModule>();
			productsListItem = Utils.clients[clientIndex].Modules.Where(m => m.ModuleType.Equals(names[mImageNum].Name)).ToList();
			adapter = new ListContentAdapter(Activity, productsListItem, Resources.GetColor(Resource.Color.cartRedColor), Resources.GetColor(Resource.Color.bluecolor_1));
			listView.Adapter = adapter;
		}

		public override void OnResume ()
		{
			base.OnResume ();
			RefreshListView();
		}

		public override void OnDestroyView ()
		{
			base.OnDestroyView ();
			System.GC.Collect ();
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
			System.GC.Collect ();
		}

		void OnListModulesClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			// e.Position indexes the list held by the ListView's adapter. The record's place in
			// the client's full list is then found with IndexOf, which uses reference equality
			// because ContentLoadModule does not override Equals, and is passed as moduleIndex.
			ContentLoadModule item = productsListItem [e.Position];
			var clientModulesIndex = Utils.clients[clientIndex].Modules.IndexOf(item);
			Intent open_record = new Intent (Activity, typeof(ContentAddActivity));
			open_record.PutExtra ("typeModule", names [mImageNum].Name);
			open_record.PutExtra ("moduleId", names [mImageNum].Id);
			open_record.PutExtra ("moduleIndex", clientModulesIndex);
			open_record.PutExtra ("clientIndex", clientIndex);
			open_record.AddFlags (ActivityFlags.ReorderToFront);
			StartActivity (open_record);
		}

		void uploadAllContent () {
			// Three early exits, each with a message: no connection, no modules for the client, or
			// no module still pending.
			if (!Utils.testForInternet()) {
				Utils.displayMessage("Attenzione!", "Nessun accesso a internet.", context);
				return;
			}
			if (Utils.clients[clientIndex].Modules == null || Utils.clients[clientIndex].Modules.Count == 0) {
				Utils.displayMessage("Attention", "No content to send!", context);
				return;
			}
			// Status is lower-cased before the comparison, so "To send" and "TO SEND" both count
			// as pending.
			List<ContentLoadModule> toSendList = Utils.clients[clientIndex].Modules.Where(m => m.Status.ToLower().Equals("to send")).ToList();
			if (toSendList == null || toSendList.Count == 0) {
				Utils.displayMessage("Attention", "All content was send!", context);
				return;
			}
			ProgressDialog progressDialog = ProgressDialog.Show(context, string.Empty, "Upload...", false);
			// Network calls run on a thread-pool thread, and the list refresh and dialog dismissal
			// are posted back through RunOnUiThread.
			ThreadPool.QueueUserWorkItem (o => {
				foreach(ContentLoadModule module in toSendList) {
					string idSend = string.Empty;
					idSend = UploadModuleOnServer(module);
					// An empty id means the upload failed or returned nothing; that record keeps
					// its status and stays pending for the next send.
					if (!string.IsNullOrEmpty(idSend)) {
						// IndexOf finds the same object that sits in toSendList, so these
						// assignments change the record held in Utils.clients.
						var moduleIndex = Utils.clients[clientIndex].Modules.IndexOf(module);
						Utils.clients[clientIndex].Modules[moduleIndex].Status = "Sent";
						Utils.clients[clientIndex].Modules[moduleIndex].IdSend = idSend;
					}
				}
				// Saving happens once after the whole batch, even when every upload returned
				// empty.
				Utils.SaveClientModules4Loader(context);
				context.RunOnUiThread(() => {
					RefreshListView();
					progressDialog.Dismiss();
				});
			});
		}

		/// <summary>
		/// Posts one record as hand-built JSON to the upload URL, with the user id appended and a
		/// Pin header. It then reads contentId from the reply and copies the server's image ids and
		/// names back into the module's pictures. Returns the contentId text, or an empty string
		/// when any exception is caught.
		/// </summary>
		public String UploadModuleOnServer(ContentLoadModule module){
			try {
				HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(Consts.API_CONTEN_LOADER_MODULES_UPLOAD + Utils.userId);
				httpWebRequest.ContentType = "application/json";
				httpWebRequest.Headers.Add("Pin", Utils.PIN);
				httpWebRequest.Method = "POST";
				String returnString = string.Empty;
				using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
				{
					// The status field is always sent as "to send", and client comes from the
					// client at the shared clientIndex rather than from module.Client.
					string json = "{\"id\":\""+ module.IdSend +"\",\"client\":\"" + Utils.clients[clientIndex].Clientname + "\",\"status\":\"to send\",\"moduleType\":\"" + module.ModuleID + "\",\"title\": \"" + module.Title + "\",\"subtitle\": \""
						+ module.Subtitle + "\", \"description\": \"" + module.Description + "\",\"images\":{";
					String imagesString = string.Empty;
					// Images form an object keyed by position: two pictures give
					// {"0":{...},"1":{...}}, and the comma is left out after the last entry.
					for (int i=0; i<module.Pictures.Count; i++) {
						imagesString += "\""+ i +"\":{\"id\":\"" + module.Pictures[i].Id + "\",\"data\":\"";
						// A picture without a local file sends an empty data string but still
						// sends its id.
						if (string.IsNullOrEmpty(module.Pictures[i].LocalName)) {
							imagesString += string.Empty;
						} else {
							// A local image is decoded through the sampling helper with 800 by 800
							// as the target size, JPEG-compressed at quality 70 and
							// Base64-encoded.
							using (Android.Graphics.Bitmap bitmap = Utils.decodeSampledBitmapFromFile (module.Pictures[i].LocalName, 800, 800)) {
								byte[] bitmapData = getBytesFromBitmap (bitmap);
								string _encodedImage = Convert.ToBase64String (bitmapData);
								imagesString += _encodedImage;
							}
						}
						imagesString += "\",\"name\":\"" + module.Pictures[i];
						if (i==module.Pictures.Count - 1) {
							imagesString += "\"}";
						} else {
							imagesString += "\"},";
						}
					}
					json += imagesString + "}}";
					streamWriter.Write(json);
					Console.Write(json);

					streamWriter.Flush();
					// The request body is closed before GetResponse, which sends the request and
					// waits for the reply.
					streamWriter.Close();

					var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
					using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
					{
						returnString = streamReader.ReadToEnd();
						var json_string = JObject.Parse (returnString);
						returnString = json_string ["contentId"].ToString();
						// When contentId is present, pictures without a local file are dropped, so
						// the reply's images array is matched by index against the remaining
						// pictures.
						if(json_string ["contentId"] != null){
							var picturesFiltered = module.Pictures.Where (p => !string.IsNullOrEmpty (p.LocalName)).ToList ();;
							module.Pictures = picturesFiltered;
						}
						// An images array that does not fit the pictures list is logged here
						// without failing the upload; the contentId is still returned.
						try{
							for(int i=0; i<json_string ["images"].Count();i++){
								module.Pictures [i].Id = json_string ["images"][i]["id"].ToString ();
								module.Pictures [i].ServerName = json_string ["images"][i]["name"].ToString ();
							}
						
						}catch(Exception e){
							Utils.writeToDeviceLog (e.ToString ());
						}
					}
				}

				return returnString;
			} catch (Exception e) {
				Utils.writeToDeviceLog(e);
			}
			return string.Empty;
		}
		public byte[] getBytesFromBitmap(Bitmap bitmap)
		{
			MemoryStream stream = new MemoryStream();
			// Quality 70 JPEG; the bytes written to the memory stream are returned as an array.
			bitmap.Compress(Bitmap.CompressFormat.Jpeg, 70, stream);
			return stream.ToArray();
		}
	}
}

/*
 * Lists one client's content items for one module type as a page in a ViewPager, and uploads
 * pending items to a server. newInstance stores the pager, activity, module list and client index
 * in static fields that every instance shares, and puts only the page index in the fragment's
 * arguments. OnCreate reads that index back. OnActivityCreated filters
 * Utils.clients[clientIndex].Modules by the page's module name, binds the list and wires the
 * buttons. Tapping an item or the add button opens ContentAddActivity, and OnResume rebuilds the
 * list so that edits show on return. The send button posts each pending item on a worker thread
 * and saves the updated statuses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Com.Github.Johnpersano.Supertoasts;
using Com.Google.Android.Gms.Maps;
using Com.Google.Android.Gms.Maps.Model;
using MobisiteAPI;
using Newtonsoft.Json.Linq;

namespace TalraFen
{
	public class ContentLoaderModuleFragment : Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// Key under which the page index travels in the fragment's arguments Bundle.
		/// </summary>
		private static string IMAGE_DATA_EXTRA = "resId";
		/// <summary>
		/// Static, so each newInstance call overwrites it and every page then uses the pager from
		/// the latest call.
		/// </summary>
		private static ViewPager viewpg;
		private static Activity context;
		/// <summary>
		/// Position of this page in names. It is set to -1 when the fragment has no arguments.
		/// </summary>
		private int mImageNum;
		private TextView txtTitle;
		private TextView txtPrevtitle;
		private TextView txtNextTitle;
		private TextView txtDate;
		private TextView txtTitleMenu;
		private TextView txtStatus;
		private Button btnAddNew;
		private ListView listView;
		private Button btnSend;
		private ListContentAdapter adapter;
		/// <summary>
		/// Shared by all pages: mImageNum indexes into this list to find the page's module name and
		/// Id.
		/// </summary>
		private static List<Module4Load> names;
		private List<ContentLoadModule> productsListItem;
		/// <summary>
		/// Index into Utils.clients. It is static, so the latest newInstance call decides the
		/// client for every page.
		/// </summary>
		private static int clientIndex;
		public static ContentLoaderModuleFragment newInstance(int imageNum, Activity _context, ViewPager viewPager, List<Module4Load> _modules, int _clientIndex)
		{
			var f = new ContentLoaderModuleFragment ();
			ContentLoaderModuleFragment.viewpg = viewPager;
			clientIndex = _clientIndex;
			context = _context;
			ContentLoaderModuleFragment.names = _modules;
			try{
			// supply index input as an argument
			var args = new Bundle ();
			args.PutInt (IMAGE_DATA_EXTRA, imageNum);
			f.Arguments = args;
			}catch(Exception e){
			Utils.writeToDeviceLog(e);
			}
			return f;
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			try{
			base.OnCreate (savedInstanceState);
			// Restores the index from the arguments rather than from a static field, so each page
			// keeps its own position.
			mImageNum = Arguments != null ? Arguments.GetInt (IMAGE_DATA_EXTRA) : -1;
			}catch(Exception e){
			Utils.writeToDeviceLog(e);
			}
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate (Resource.Layout.fragment_loader_module, container, false);
			try{
			txtTitle = view.FindViewById<TextView>(Resource.Id.txtTitle);
			txtPrevtitle = view.FindViewById<TextView>(Resource.Id.txtPrevtitle);
			txtNextTitle = view.FindViewById<TextView>(Resource.Id.txtNextTitle);
			txtDate= view.FindViewById<TextView>(Resource.Id.txtMenuDate);
			txtTitleMenu= view.FindViewById<TextView>(Resource.Id.txtTitleMenu);
			txtStatus= view.FindViewById<TextView>(Resource.Id.txtMenuStatus);
			btnAddNew=view.FindViewById<Button>(Resource.Id.btnAddNew);

			listView=view.FindViewById<ListView>(Resource.Id.list);
			btnSend = view.FindViewById<Button>(Resource.Id.btnSend);

			}catch(Exception e){
			Utils.writeToDeviceLog(e);
			}
			return view;
		}

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			try{
			// Only "it" and "en" replace the labels; any other language keeps the text from the
			// layout.
			if (Utils.selectedLanguage == "it") {
					txtDate.Text = "Data";
					txtStatus.Text = "Stato";
					txtTitleMenu.Text = "Titolo";
					btnSend.Text = "Invia";
					btnAddNew.Text = "Nuovo";
				} else if (Utils.selectedLanguage == "en") {
					txtDate.Text = "Date";
					txtStatus.Text = "Status";
					txtTitleMenu.Text = "Title";
					btnSend.Text = "Send";
					btnAddNew.Text = "Add New";
				}
			productsListItem=new List<ContentLoadModule>();
			// Keeps only modules whose ModuleType exactly matches this page's name. For example, a
			// page named "News" shows only items whose ModuleType is "News", and the match is
			// case-sensitive.
			productsListItem=Utils.clients[clientIndex].Modules.Where(m=>m.ModuleType.Equals(names[mImageNum].Name)).ToList();
			adapter=new ListContentAdapter(Activity, productsListItem,Resources.GetColor(Resource.Color.main_buttons_color_1),Resources.GetColor(Resource.Color.main_buttons_color_2));
			listView.Adapter=adapter;
			listView.ItemClick+= new EventHandler<AdapterView.ItemClickEventArgs>(OnListModulesClick);

			txtTitle.Text = names[mImageNum].Name;
			txtPrevtitle.Text="";
			txtNextTitle.Text="";
			// The first page has no previous title, so the label stays empty.
			if (mImageNum> 0)
			{
					txtPrevtitle.Text = names[mImageNum-1].Name;
			}

			// With three modules, page 2 is the last page (2 < 2 is false), so its next title
			// stays empty.
			if (mImageNum < names.Count()-1)
			{
					txtNextTitle.Text = names[mImageNum + 1].Name;
			}
			base.OnActivityCreated (savedInstanceState);

			txtDate.SetTypeface (TypeFaces.getTypeface(Activity,Consts.appMainFont),Android.Graphics.TypefaceStyle.Normal);
			txtTitle.SetTypeface (TypeFaces.getTypeface(Activity,Consts.fontTitle),Android.Graphics.TypefaceStyle.Normal);
			txtNextTitle.SetTypeface (TypeFaces.getTypeface(Activity,Consts.fontTitle),Android.Graphics.TypefaceStyle.Normal);
			txtPrevtitle.SetTypeface (TypeFaces.getTypeface(Activity,Consts.fontTitle),Android.Graphics.TypefaceStyle.Normal);
			txtStatus.SetTypeface (TypeFaces.getTypeface(Activity,Consts.appMainFont),Android.Graphics.TypefaceStyle.Normal);
			txtTitleMenu.SetTypeface (TypeFaces.getTypeface(Activity,Consts.appMainFont),Android.Graphics.TypefaceStyle.Normal);
			btnAddNew.SetTypeface (TypeFaces.getTypeface(Activity,Consts.appMainFont),Android.Graphics.TypefaceStyle.Normal);
			btnSend.SetTypeface (TypeFaces.getTypeface(Activity,Consts.appMainFont),Android.Graphics.TypefaceStyle.Normal);

			// Adding reacts to Touch, not Click.
			btnAddNew.Touch+= new EventHandler<View.TouchEventArgs>(OnBtnAddTouch);
			btnSend.Click+= new EventHandler(OnBtnSaveClick);
			// The handler acts only on the up event, so one tap starts ContentAddActivity once.
			}catch(Exception e){
			Utils.writeToDeviceLog(e);
			}
		}

		void OnBtnSaveClick (object sender, EventArgs e)
		{
			uploadAllContent();
		}

		public void OnNextEventTouch (object sender, EventArgs e)
		{
			try{
			// Moves the pager one page on from this fragment's own index, not from the pager's
			// current item.
			ContentLoaderModuleFragment.viewpg.CurrentItem=mImageNum+1;
			}catch(Exception em){
			Utils.writeToDeviceLog(em);
			}
		}

		public void OnPrevEventTouch (object sender, EventArgs e)
		{
			try{
			ContentLoaderModuleFragment.viewpg.CurrentItem=mImageNum-1;
			}catch(Exception em){
			Utils.writeToDeviceLog(em);
			}
		}

		void OnBtnAddTouch (object sender, View.TouchEventArgs e){
			if (e.Event.Action != MotionEventActions.Up)
				return;
			Intent intent=new Intent(Activity,typeof(ContentAddActivity));
			// No moduleIndex extra is sent here, unlike the list click, so ContentAddActivity gets
			// no existing item to open.
			intent.PutExtra("typeModule",ContentLoaderModuleFragment.names[mImageNum].Name);
			intent.PutExtra("moduleId",ContentLoaderModuleFragment.names[mImageNum].Id);
			intent.PutExtra("clientIndex",clientIndex);
			// ReorderToFront brings an already running ContentAddActivity to the front instead of
			// stacking a new one.
			intent.AddFlags(ActivityFlags.ReorderToFront);
			StartActivity(intent);

		}
		public void RefreshListView ()
		{

			// Rebuilds both the filtered list and the adapter from Utils.clients, so changes made
			// elsewhere to the shared modules appear.
			productsListItem = new List<ContentLoadModule> ();
			productsListItem = Utils.clients [clientIndex].Modules.Where (m => m.ModuleType.Equals (names [mImageNum].Name)).ToList ();
			adapter = new ListContentAdapter (Activity, productsListItem, Resources.GetColor (Resource.Color.main_buttons_color_1), Resources.GetColor (Resource.Color.main_buttons_color_2));
			listView.Adapter = adapter;
		}

		public override void OnResume ()
		{
			base.OnResume ();
			// Runs on every return to the fragment, including coming back from ContentAddActivity.
			RefreshListView ();
		}

		public override void OnDestroyView ()
		{
			base.OnDestroyView ();
			GC.Collect ();
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
			// Clears the shared static only when it still points at this fragment's own activity,
			// so a context set by a newer page is left in place.
			if (context == Activity)
				context = null;
			GC.Collect ();
		}
		void OnListModulesClick(object sender, AdapterView.ItemClickEventArgs  e){
			ContentLoadModule itemSelected=adapter[e.Position];
			// Converts the filtered position to an index in the client's full Modules list. For
			// example, row 0 here may be index 5 there, and ContentAddActivity receives 5.
			int indexModule=Utils.clients [clientIndex].Modules.IndexOf (itemSelected);
			Intent intent=new Intent(Activity,typeof(ContentAddActivity));
			intent.PutExtra("typeModule",ContentLoaderModuleFragment.names[mImageNum].Name);
			intent.PutExtra("moduleId",ContentLoaderModuleFragment.names[mImageNum].Id);
			intent.PutExtra("moduleIndex",indexModule);
			intent.PutExtra("clientIndex",clientIndex);
			intent.AddFlags(ActivityFlags.ReorderToFront);
			StartActivity(intent);
		}

		private void uploadAllContent ()
		{
			var activity = Activity;
			// Checks connectivity before anything else; without a connection the user sees a
			// message and nothing is queued.
			if (!Utils.testForInternet()) {
				Utils.displayMessage ("Attenzione!", "Nessun accesso a internet.",activity);
				return;
			}
			if ((Utils.clients [clientIndex].Modules != null) && (Utils.clients [clientIndex].Modules.Count > 0)) {
				// Lower-casing means "To Send" also counts; items already marked "Sent" are
				// skipped.
				List<ContentLoadModule> toSendList = Utils.clients [clientIndex].Modules.Where (m => m.Status.ToLower ().Equals ("to send")).ToList ();
				if ((toSendList != null) && (toSendList.Count > 0)) {
					var progressDialog = ProgressDialog.Show (activity, "", "Upload...", false);
					// The uploads run on a thread-pool thread so the network calls stay off the UI
					// thread.
					System.Threading.ThreadPool.QueueUserWorkItem((state)=>{
						foreach(ContentLoadModule module in toSendList){
							string result=string.Empty;
							result=UploadModuleOnServer(module);
							// An empty result means the upload failed. The item keeps its old
							// status, so the next press of Send tries it again.
							if(!string.IsNullOrEmpty(result)){
							int moduleIndex= Utils.clients [clientIndex].Modules.IndexOf(module);
							Utils.clients [clientIndex].Modules[moduleIndex].Status="Sent";
							Utils.clients [clientIndex].Modules[moduleIndex].IdSend=result;
							}
						}
						 // Saves once, after every item has been tried, whether or not some of
						 // them failed.
						 Utils.SaveClientModules4Loader(activity);

						// The list and the dialog belong to the UI thread, so they are updated
						// through RunOnUiThread.
						activity.RunOnUiThread (() => {
							this.RefreshListView ();
							progressDialog.Dismiss ();
						});
					});
				} else {
					Utils.displayMessage ("Attention", "All content was send!",activity);
				}
			} else {
				Utils.displayMessage ("Attention", "No content to send!",activity);
			}
		}


		/// <summary>
		/// Posts one item as JSON and returns the server's contentId. Any exception is logged and
		/// turns the result into an empty string.
		/// </summary>
		public string UploadModuleOnServer(ContentLoadModule module){
			try{
			// The target address is the upload constant with the user id appended, and the PIN
			// goes in a header.
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create (Consts.API_CONTEN_LOADER_MODULES_UPLOAD+Utils.userId);
			request.ContentType = "application/json";
			request.Headers.Add("Pin", Utils.PIN);
			request.Method = "POST";
			string contentId=string.Empty;
			using (var streamWriter = new StreamWriter (request.GetRequestStream ())) {
							// The JSON body is built by string concatenation; text fields are
							// escaped before they are inserted.
							var sendString = "{\"id\":\""+module.IdSend+"\",\"client\":\""+JsonEscape(Utils.clients[clientIndex].Clientname)+"\",\"status\":\"to send\",\"moduleType\":\""+module.ModuleID+"\",\"title\": \""+JsonEscape(module.Title)+"\",\"subtitle\": \""+ JsonEscape(module.Subtitle) + "\", \"description\": \"" + JsonEscape(module.Description) + "\",\"images\":{";
							string images = string.Empty;

						for (int i = 0; i < module.Pictures.Count; i++) {
					// Builds keys "0", "1", and so on. Two pictures give
					// {"0":{"id":..,"data":..,"name":..},"1":{...}}, with no comma after the last
					// entry.
					images = images + "\"" + i + "\":{\"id\":\"" + module.Pictures [i].Id +"\",\"data\":\"";
								// A picture with no local file is still sent with its id and name,
								// but with empty data.
								if(string.IsNullOrEmpty(module.Pictures[i].LocalName))
									images = images+string.Empty;
								else{
				// The image file is decoded with an 800 by 800 request, then JPEG-encoded and
				// Base64-encoded into the data field.
				using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile (module.Pictures [i].LocalName, 800, 800)) {
						string imageString=Convert.ToBase64String(getBytesFromBitmap(bitmap));
						images=images+imageString;
									}
					}
					images = images + "\",\"name\":\"" + module.Pictures [i].ServerName;
								if (i == module.Pictures.Count - 1) {
						images = images + "\"}";
									} else {
						images = images + "\"},";
								}
							}
							// The first brace closes the images object and the second closes the
							// root object.
							sendString=sendString + images + "}}";
							streamWriter.Write (sendString);
							Console.Write (sendString);
							streamWriter.Flush ();
							streamWriter.Close ();

							// HttpWebRequest throws a WebException for an error status, and the
							// outer catch then returns an empty string.
							var httpResponse = (HttpWebResponse)request.GetResponse ();
							using (var streamReader = new StreamReader (httpResponse.GetResponseStream ())) {
									var result = streamReader.ReadToEnd ();

							contentId=result;
						JObject jObjectResult=JObject.Parse(result);
						// If the response has no contentId, calling ToString on the null value
						// throws, so the method returns an empty string.
						contentId=jObjectResult["contentId"].ToString();
								if(jObjectResult["contentId"]!=null){
								// Keeps only pictures that have a local file, and the response's
								// images are then matched to them by position. For example,
								// pictures [A, B without file, C] become [A, C], so images[0]
								// updates A and images[1] updates C.
								List<ContentPicture> tempList=module.Pictures.Where(p=>!string.IsNullOrEmpty(p.LocalName)).ToList();
								module.Pictures=tempList;
							}
					// Errors while reading the images array are only logged; the contentId already
					// read is still returned.
					try {
							for (int i = 0; i < jObjectResult["images"].Count(); i++) {
								module.Pictures [i].Id = jObjectResult ["images"] [i] ["id"].ToString ();
								module.Pictures [i].ServerName = jObjectResult ["images"] [i] ["name"].ToString ();
							}
					} catch (Exception e) {
						Utils.writeToDeviceLog(e.ToString());
					}
				}
			}
						return contentId;
					}catch(Exception e){
						Utils.writeToDeviceLog(e);
					}
					return "";
		}

		/// <summary>
		/// JsonConvert.ToString returns a quoted JSON string literal, and Substring removes the two
		/// outer quotes. For example, a"b becomes a\"b, and null becomes an empty string.
		/// </summary>
		private static string JsonEscape(string value) {
			string quoted = Newtonsoft.Json.JsonConvert.ToString(value ?? string.Empty);
			return quoted.Substring(1, quoted.Length - 2);
		}

		public byte[] getBytesFromBitmap(Bitmap bitmap) {
			MemoryStream stream = new MemoryStream();
			// JPEG at quality 70 keeps the Base64 payload smaller than a lossless format would.
			bitmap.Compress(Bitmap.CompressFormat.Jpeg,70, stream);
			return stream.ToArray();
		}

	}
}

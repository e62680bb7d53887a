/*
 * Shows one request or report conversation and lets the user answer it. setControls is the central
 * rebind: Initialize looks the item up by id in the Utils caches and stores it in requestListItem,
 * PopulateAnswers fills allLoadedAnswers and the list adapter from it, and
 * setLastAnswerForDeletion picks the answer the delete button acts on; OnCreate and OnNewIntent
 * then bind the header from that same item. Network calls (sending, deleting, status updates,
 * hiding the conversation, loading older answers) run on ThreadPool threads behind the shared
 * progressDialog and come back to the UI through RunOnUiThread. The images list of pending photos
 * is shared by the picker, the pager, state saving and SendAnswer, which empties it after posting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Text;
using System.Net;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Provider;
using Android.Webkit;
using Android.Net;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using PullToRefresharp.Android.Views;
using Android.Support.V4.View;

namespace TalraFen
{	
	/// <summary>
	/// The extras "moduleId" and "reqOrRep" select the conversation. repOrReq false means a request
	/// and true a report, and it picks the cache Initialize searches, the answer type, the image
	/// folder and whether the module image is shown.
	/// </summary>
	[Activity (Label = "RequestReportChatActivity", HardwareAccelerated = true)]			
	public class RequestReportChatActivity : BaseFragmentActivity
	{
		#region global members
		private LinearLayout bgLayout;
		private JToken currentPageModuleJToken;
		private TextView topBarTxtTitle;
		private TextView lblDate, lblTitle, lblStatus, textMonth, textDay, textTitle, textStatus, textChatModuleRequest;
		private ListView lvChatAnswers;
		private EditText editTextMessage;
		/// <summary>
		/// Initialize replaces this list and adds at most one entry, so index 0 and Count - 1 both
		/// name the same item; it stays empty when the id is not found in any cache.
		/// </summary>
		private List<RequestInfo> requestListItem = new List<RequestInfo>();
		private IPullToRefresharpView ptr_lvChatAnswers;
		private ImageView imgDelMessage, imageChatModuleRequest;
		private LinearLayout topBarLayMenuBtn;
		private ImageButton btnSendMessage;
		private Button btnDeleteMessage;
		private ImageButton imgDeleteChat;
		/// <summary>
		/// Only messageConvColsed is initialized here; the other three stay null until
		/// ChangeLanguage fills them, which it does only for the "it" and "en" languages.
		/// </summary>
		private string netErrorTitle, netErrorMessage, titleProgress, messageConvColsed = string.Empty;
		/// <summary>
		/// Photos queued for the next answer: LocalName is the device path and ServerName a new
		/// GUID file name sent to the server. OnSaveInstanceState saves this list and OnCreate
		/// restores it.
		/// </summary>
		private List<ContentPicture> images;
		/// <summary>
		/// Content id of the item a request refers to; an empty value selects the module's pictures
		/// instead of the item's.
		/// </summary>
		private string itemId;
		private int moduleId;
		private bool repOrReq;
		/// <summary>
		/// Type of the client module linked to a request, used only to choose the local image
		/// folder; it stays empty when no module matches.
		/// </summary>
		private string moduleType;
		/// <summary>
		/// Answers fetched by pull-to-refresh, accumulated across pulls. Their count is part of the
		/// next pull's offset, and OnDestroy deletes the image files of exactly these answers.
		/// </summary>
		private List<AnswerRequest> reqAnswerLoadedMore = new List<AnswerRequest>();
		/// <summary>
		/// The answers the list shows, sorted by Date; positions match the adapter rows, so
		/// OnGalleryIconClick can index it with a row's tag.
		/// </summary>
		private List<AnswerRequest> allLoadedAnswers = new List<AnswerRequest>();
		private ReqRepChatListViewAdapter adapterReqRepChat;
		private LinearLayout lnLyPhotosSliderContainer;
		private ViewPager answerAddViewPager;
		/// <summary>
		/// Last answer in the item's answer list as stored, not as sorted for display; the delete
		/// button removes this one.
		/// </summary>
		private AnswerRequest ansReqForDeletion;
		/// <summary>
		/// Each network action assigns a new dialog here, and the background callbacks read the
		/// field when they run, so they dismiss whichever dialog is current at that moment.
		/// </summary>
		private ProgressDialog progressDialog;
		#endregion

		/// <summary>
		/// Binds the views and handlers and restores pending photos, then calls setControls before
		/// reading requestListItem, because Initialize is what fills it; header binding, the module
		/// image and the answer status update follow.
		/// </summary>
		protected override void OnCreate (Bundle bundle) 
		{
			base.OnCreate (bundle);
			try {
				// Localize software input mode
				this.Window.SetSoftInputMode (Android.Views.SoftInput.AdjustPan |
					Android.Views.SoftInput.StateAlwaysHidden);

				// Set our view from the "RequestReportChatLayout" layout resource
				SetContentView(Resource.Layout.RequestReportChatLayout);
				// Load general info
				Utils.loadApplicationData();
				images = new List<ContentPicture>();
				// get the module id
				moduleId = Intent.GetIntExtra ("moduleId", 1);
				repOrReq = Intent.GetBooleanExtra ("reqOrRep", false);
				// Data bounding
				bgLayout = FindViewById<LinearLayout> (Resource.Id.bgLayout);
				topBarTxtTitle = FindViewById<TextView> (Resource.Id.txtTopTitle);
				// --
				lblDate = FindViewById<TextView> (Resource.Id.lblDate);
				lblTitle = FindViewById<TextView> (Resource.Id.lblTitle);
				lblStatus = FindViewById<TextView> (Resource.Id.lblStatus);
				textMonth = FindViewById<TextView> (Resource.Id.reqRepChatTextMonth);
				textDay = FindViewById<TextView> (Resource.Id.reqRepChatTextDay);
				textTitle = FindViewById<TextView> (Resource.Id.reqRepChatTextTitle);
				textStatus = FindViewById<TextView> (Resource.Id.reqRepChatTextStatus);
				topBarLayMenuBtn = FindViewById<LinearLayout> (Resource.Id.topBarLayMenuBtn);
				// --
				lvChatAnswers = FindViewById<ListView> (Resource.Id.lvChatAnswers);
				ScrollView scroll = FindViewById<ScrollView> (Resource.Id.reqRepChatScrollView);
				if (scroll != null) {
					scroll.ScrollTo (0, scroll.Bottom);
				}
				// Subscribes only when the ListView implements the pull-to-refresh interface; the
				// null check keeps the handler from being attached a second time.
				if (ptr_lvChatAnswers == null && lvChatAnswers is IPullToRefresharpView) {
					ptr_lvChatAnswers = (IPullToRefresharpView)lvChatAnswers;
					ptr_lvChatAnswers.RefreshActivated += ptr_view_RefreshActivated;
				}
				// --
				editTextMessage = FindViewById<EditText> (Resource.Id.editTextMessage);
				imgDelMessage = FindViewById<ImageView> (Resource.Id.btnDelMessage);
				btnSendMessage = FindViewById<ImageButton> (Resource.Id.btnSendMessage);
				btnDeleteMessage = FindViewById<Button> (Resource.Id.btndDeleteMessage);
				imgDeleteChat = FindViewById<ImageButton>(Resource.Id.imgDeleteChat);
				imageChatModuleRequest = FindViewById<ImageView>(Resource.Id.imgInfoModuleRequest);
				textChatModuleRequest = FindViewById<TextView>(Resource.Id.textInfoModuleRequest);
				var linLayChatModuleRequest = FindViewById<LinearLayout>(Resource.Id.linLayInfoModuleRequest);
				var reqRepImgDay = FindViewById<ImageView>(Resource.Id.reqRepImgDay);
				var chatModuleRequestInfoDescIcon = FindViewById<ImageView>(Resource.Id.chatModuleRequestInfoDescIcon);
				// The touch listener is built with the ScrollView, so it is attached only when
				// that view exists in the layout.
				if (scroll != null) {
					// Set touch listener for ListView
					ImageViewTouchListner imgViewTouchListner = new ImageViewTouchListner (scroll);
					lvChatAnswers.SetOnTouchListener(imgViewTouchListner);
				}
				lnLyPhotosSliderContainer = FindViewById<LinearLayout>(Resource.Id.lnLyPhotosSliderContainer);
				answerAddViewPager = FindViewById<ViewPager>(Resource.Id.viewPagerAnswerAddPhotos);

				// --
				ImageView btnAddImageIcon = FindViewById<ImageView>(Resource.Id.btnGetPicture);
				// Change TypeFase
				topBarTxtTitle.SetTypeface (TypeFaces.getTypeface (this, Consts.fontTitle), TypefaceStyle.Normal);
				lblDate.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				lblTitle.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				lblStatus.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				textMonth.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				textDay.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				textTitle.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				textStatus.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				editTextMessage.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				textChatModuleRequest.SetTypeface (TypeFaces.getTypeface (this, "Verdana.ttf"), TypefaceStyle.Normal);
				//---
				btnSendMessage.Click += OnBtnSendClick;
				topBarLayMenuBtn.Click += OnBtnBackClick;
				btnDeleteMessage.Click += OnBtnDeleteClick;
				imgDelMessage.Click += OnBtnClearDescriptionClick;
				imgDeleteChat.Click += OnBtnDeleteChatClick;
				// Reports have no linked content, so the module image is hidden for them;
				// OnNewIntent sets it back to visible when a request is shown.
				if(repOrReq) {
					imageChatModuleRequest.Visibility = ViewStates.Gone;
				}

				// Restore objects if previously saved and orientation changed
				if (bundle != null) {
					string imagesXML = bundle.GetString ("imagesArray", string.Empty);
					if (!string.IsNullOrEmpty (imagesXML)) {
						images = Utils.XmlDeserializeFromString<List<ContentPicture>> (imagesXML);
					}	
				}

				setControls ();

				// With no matching item the header stays empty and ChangeLanguage is skipped,
				// since it reads requestListItem[0]; the answer status update below still runs.
				if (requestListItem.Count > 0) {
					// Date holds the nested "date"."date" string of the JSON item and is parsed
					// with the current culture.
					DateTime date = Convert.ToDateTime (requestListItem [0].Date);
					textDay.Text = date.Day.ToString ();

					// GetMonthName takes the month number, so a date in March gives "March" under
					// an English culture.
					string monthName =
						System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName (date.Month);
					textMonth.Text = monthName;

					textTitle.Text = requestListItem [0].Title;

					// we set the page title according to the module type
					if (requestListItem [0].Type == "request") {
						// we set the text according with the type related with request
						topBarTxtTitle.Text = requestListItem [0].Title;
						// ContentTitle stays null if the try in Initialize failed; the module
						// title is shown then.
						if (String.IsNullOrEmpty (requestListItem [0].ContentTitle)) {
							textChatModuleRequest.Text = requestListItem [0].ModuleTitle;
						} else {
							textChatModuleRequest.Text = requestListItem [0].ContentTitle;
						}
					} else if (requestListItem [0].Type == "report") {
						// A report's top title is its category name, and its own title moves into
						// the info text instead.
						topBarTxtTitle.Text = Utils.GetCategoryNameForReport (requestListItem [0].CategoryID.ToString ());
						textChatModuleRequest.Text = requestListItem [0].Title;
					}

					ChangeLanguage ();

					moduleType = string.Empty;
					// Only requests link to module content, so the module type lookup and image
					// binding are skipped for reports.
					if (!repOrReq) {
						// Search client modules for this module id
						try {
							// Takes the type of the first client module whose id string equals the
							// item's ContentModuleID; a failing lookup is logged and moduleType
							// stays empty.
							if (Utils.jsonObject != null && Utils.jsonObject ["client_modules"] != null) {
								foreach (JToken jToken in Utils.jsonObject["client_modules"]) {
									if (jToken != null && jToken ["id"] != null && jToken ["id"].ToString () == requestListItem [0].ContentModuleID.ToString ()) {
										moduleType = jToken ["type"].ToString ();
										break;
									}
								}
							}
						}
						catch (Exception ex) {
							Utils.writeToDeviceLog (ex);
						}
						itemId = requestListItem [0].ContentId.ToString ();

						// Set image content
						if (!requestListItem [0].ContentModuleID.ToString ().Equals (string.Empty)) {
							List<ImageInfo> moduleImagesList = null;
							// An empty ContentId means the request points at the module as a
							// whole, so the module's pictures are used; otherwise the pictures of
							// that one item.
							if (itemId.Equals (string.Empty)) {
								moduleImagesList = Utils.getModulePictures (requestListItem [0].ContentModuleID.ToString ());
							} else {
								moduleImagesList = Utils.getItemPictures (requestListItem [0].ContentModuleID.ToString (), itemId);
							}
							// Check if images list exists and is not empty
							if (moduleImagesList != null && moduleImagesList.Count != 0) {
								// The local store path of the image to bind
								string imageToPath = string.Empty;

								// Any type not listed leaves imageToPath empty, so the file check
								// below runs on "/" followed by the image name.
								switch (moduleType) {
								case "page":
									imageToPath = Consts.PAGE_MODULE_IMG_PATH;
									break;
								case "news":
									imageToPath = Consts.NEWS_MODULE_IMG_PATH;
									break;
								case "events":
									imageToPath = Consts.EVENTS_MODULE_IMG_PATH;
									break;
								case "photos":
									imageToPath = Consts.PHOTO_MODULE_IMG_PATH;
									break;
								case "simple-catalog":
									imageToPath = Consts.CATALOG_SIMPLE_MODULE_IMG_PATH;
									break;
								case "order-catalog":
									imageToPath = Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH;
									break;
								}

								Bitmap img = null;
								// Only the first picture is shown, decoded sampled toward 70 by 50
								// and given corners of radius 10. When the file is not on disk, or
								// there are no pictures, or no module id, iconZero is shown
								// instead.
								if (File.Exists (imageToPath + "/" + moduleImagesList [0].ImageName)) {
									img = Utils.decodeSampledBitmapFromFile (imageToPath + "/" + moduleImagesList [0].ImageName, 70, 50);
									imageChatModuleRequest.SetImageBitmap (Utils.getRoundedCornerImage (img, 10f));
								} else {
									imageChatModuleRequest.SetImageResource (Resource.Drawable.iconZero);
								}
							} else {
								imageChatModuleRequest.SetImageResource (Resource.Drawable.iconZero);
							}
						} else {
							imageChatModuleRequest.SetImageResource (Resource.Drawable.iconZero);
						}
					}
				}
				// Add button behavior
				btnAddImageIcon.Click += OnBtnGetPictureClick;

				// Update answer status
				updateAnswerStatus();
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Dismisses a progress dialog still showing so it is not left on a window the activity is
		/// leaving; queued background work is not stopped.
		/// </summary>
		protected override void OnPause ()
		{
			base.OnPause ();
			try {
				if (progressDialog != null) {
					progressDialog.Dismiss ();
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Removes the image files downloaded for answers loaded by pull-to-refresh. Names follow
		/// "&lt;answerId&gt;-&lt;ServerName&gt;" inside the requests or reports folder, the same
		/// form OnGalleryIconClick passes to the gallery. Files of the answers shown from the start
		/// are left in place.
		/// </summary>
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			try {
				// delete loaded images for answers
				if (reqAnswerLoadedMore != null) {
					string path = string.Empty;
					if (!repOrReq) {
						path = Consts.REQUESTS_MODULE_IMG_PATH;
					} else {
						path = Consts.REPORTS_MODULE_IMG_PATH;
					}
					foreach(AnswerRequest ans in reqAnswerLoadedMore) {
						if (ans.Pictures != null) {
							foreach (ContentPicture contentPicture in ans.Pictures) {
								if (File.Exists (path + "/" + ans.Id + "-" + contentPicture.ServerName)) {
									File.Delete (path + "/" + ans.Id + "-" + contentPicture.ServerName);
								}
							}
						}
					}
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		// ptr_lvChatAnswers handling of RefreshActivated event
		private void ptr_view_RefreshActivated(object sender, EventArgs args)
		{
			// Handle refresh (take a breath, then get the new stuff)
			// Note refresh has to be stopped by calling OnRefreshCompleted
			// when done refreshing. Otherwise the panel will just stay at
			// the "Release to refresh" position
			try {
				// Waits 2000 ms on the UI thread, then loads on a ThreadPool thread so the network
				// call does not block the UI.
				bgLayout.PostDelayed (() => 
					{
						// Handle ListView refresh if any
						if (ptr_lvChatAnswers != null) {
							ThreadPool.QueueUserWorkItem (o => 
								{
									try {
										// moduleId is appended to the answers endpoint and also
										// passed as the id argument.
										string apiMethod = Consts.REQUEST_AND_REPORT_GET_ANSWERS + moduleId;
										Utils.RequestReportType reqType = Utils.RequestReportType.request;
										if (repOrReq) {
											reqType = Utils.RequestReportType.report;
										}
										// Page size 5, offset = initial answers plus all pulled ones. Example: 2
										// initial answers, so the first pull asks for offset 2; if
										// 5 come back the list holds 7 and the next pull asks for
										// offset 7.
										reqAnswerLoadedMore.AddRange (Utils.getRequestReportAnswersList (apiMethod,
												moduleId.ToString (), 5, requestListItem [0].ListAnswer.Count + reqAnswerLoadedMore.Count, reqType));
										// The shown list is rebuilt from the item's own answers
										// plus every pulled answer, then sorted ascending by Date.
										// If no item is loaded, requestListItem[0] throws and the
										// catch below still ends the refresh.
										allLoadedAnswers.Clear();
										// Initial first two
										allLoadedAnswers.AddRange(requestListItem[0].ListAnswer);
										// Add new answers
										allLoadedAnswers.AddRange(reqAnswerLoadedMore);
										// Order by date   
										allLoadedAnswers = allLoadedAnswers.OrderBy (s => s.Date).ToList ();
										// Update UI
										RunOnUiThread (() => 
											{
												// The adapter gets the new sorted list and the view
												// scrolls to the first row, which holds the oldest
												// answer.
												adapterReqRepChat.Items = allLoadedAnswers;
												adapterReqRepChat.NotifyDataSetChanged ();						
												lvChatAnswers.SmoothScrollToPosition (0);		
												// Stop refreshing here
												((IPullToRefresharpView)ptr_lvChatAnswers).OnRefreshCompleted ();
											});
									}
									catch (Exception ex) {
										Utils.writeToDeviceLog (ex);
										// OnRefreshCompleted also runs on failure; without it the
										// panel would stay at its pulled position.
										RunOnUiThread (() => 
											{
												((IPullToRefresharpView)ptr_lvChatAnswers).OnRefreshCompleted ();
											});
									}
								});
						}
					}, 2000);
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Sets the fixed labels, error texts and progress title for "it" or "en" only; any other
		/// language keeps the layout texts and leaves those strings null. The status text comes
		/// from the parametric labels: entry 0 for "rr_open", entry 1 for "rr_closed" (compared in
		/// lower case), each keyed by the language code; any other status leaves textStatus as it
		/// was.
		/// </summary>
		private void ChangeLanguage ()
		{
			try {
				if (Utils.selectedLanguage == "it") {
					lblDate.Text = "Data";
					lblStatus.Text = "Stato:";
					lblTitle.Text = "Titolo";
					btnDeleteMessage.Text = "Elimina";

					// Set error message for display
					netErrorTitle = "Attenzione!";
					netErrorMessage = "Nessun accesso a internet.";

					// Set waite progress message
					titleProgress = "Attendere!";

				} else if (Utils.selectedLanguage == "en") {
					lblDate.Text = "Date";
					lblStatus.Text = "Status:";
					lblTitle.Text = "Title";
					btnDeleteMessage.Text = "Delete";

					// Set error message for display
					netErrorTitle = "Warning!";
					netErrorMessage = "No access to the internet.";

					// Set waite progress message
					titleProgress = "Wait!";
				}

				// The labels are looked up by the value Utils.CheckRequestReport returns, the same
				// value OnBtnBackClick converts to a module id.
				string type = Utils.CheckRequestReport ().ToString ();
				string idioma = Utils.selectedLanguage.ToString ();
				JToken parametricLabels = Utils.getParametricsLabels (type.ToString ());
				// change language label for status
				if (requestListItem [0].Status.ToLower ().Equals ("rr_open")) {
					textStatus.Text = parametricLabels [0] [idioma].ToString ();
				} else if (requestListItem [0].Status.ToLower ().Equals ("rr_closed")) {
					textStatus.Text = parametricLabels [1] [idioma].ToString ();
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Runs when an existing instance receives a new intent: it rereads the extras, takes
		/// pending photos from the intent's "imagesArray" extra instead of a bundle, rebinds
		/// through setControls and then repeats the header binding done in OnCreate.
		/// </summary>
		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);
			try {

				// Load general info
				Utils.loadApplicationData();
				// get the module id
				moduleId = intent.GetIntExtra ("moduleId", 1);
				repOrReq = intent.GetBooleanExtra ("reqOrRep", false);

				// Pending photos start empty, so photos chosen for the previously shown
				// conversation are dropped unless the intent carries a list.
				images = new List<ContentPicture>();
				if (intent != null) {
					string imagesXML = intent.GetStringExtra ("imagesArray");
					if (!string.IsNullOrEmpty (imagesXML)) {
						images = Utils.XmlDeserializeFromString<List<ContentPicture>> (imagesXML);
					}
				}

				setControls ();

				if (repOrReq) {
					imageChatModuleRequest.Visibility = ViewStates.Gone;
				} else {
					// Visibility is set both ways because the conversation shown before may have
					// been a report that hid the image.
					imageChatModuleRequest.Visibility = ViewStates.Visible;
				}

				ChangeLanguage();

				// Change language
				ChangeLanguage ();

				// Load rest of data about the request
				if (requestListItem.Count > 0) {
					DateTime date = Convert.ToDateTime (requestListItem [0].Date);
					textDay.Text = date.Day.ToString ();

					string monthName =
						System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName (date.Month);
					textMonth.Text = monthName;

					textTitle.Text = requestListItem [0].Title;

					// we set the page title according to the module type
					if (requestListItem [0].Type == "request") {
						topBarTxtTitle.Text = requestListItem [0].Title;
						if (String.IsNullOrEmpty (requestListItem [0].ContentTitle.ToString ())) {
							textChatModuleRequest.Text = requestListItem [0].ModuleTitle;
						} else {
							textChatModuleRequest.Text = requestListItem [0].ContentTitle;
						}
					} else if (requestListItem [0].Type == "report") {
						topBarTxtTitle.Text = Utils.GetCategoryNameForReport (requestListItem [0].CategoryID.ToString ());
						textChatModuleRequest.Text = requestListItem [0].Title;
					}

					if (!repOrReq) {

						// Search client modules for this module id
						try {
							if (Utils.jsonObject != null && Utils.jsonObject ["client_modules"] != null) {	
								foreach (JToken jToken in Utils.jsonObject["client_modules"]) {
									if (jToken != null &&  jToken ["id"] != null && jToken ["id"].ToString () == requestListItem [0].ContentModuleID.ToString ()) {
										moduleType = jToken ["type"].ToString ();
										break;
									}
								}
							}
						}
						catch (Exception ex) {
							Utils.writeToDeviceLog (ex);
						}
						itemId = requestListItem [0].ContentId.ToString ();
						// Set image content
						if (!requestListItem [0].ContentModuleID.ToString ().Equals (string.Empty)) {
							List<ImageInfo> moduleImagesList = null;
							if (itemId.Equals (string.Empty)) {
								moduleImagesList = Utils.getModulePictures (requestListItem [0].ContentModuleID.ToString ());
							} else {
								moduleImagesList = Utils.getItemPictures (requestListItem [0].ContentModuleID.ToString (), itemId);
							}
							// Check if images list exists and is not empty
							if (moduleImagesList != null && moduleImagesList.Count != 0) {
								// The local store path of the image to bind
								string imageToPath = string.Empty;

								switch (moduleType) {
								case "page":
									imageToPath = Consts.PAGE_MODULE_IMG_PATH;
									break;
								case "news":
									imageToPath = Consts.NEWS_MODULE_IMG_PATH;
									break;
								case "events":
									imageToPath = Consts.EVENTS_MODULE_IMG_PATH;
									break;
								case "photos":
									imageToPath = Consts.PHOTO_MODULE_IMG_PATH;
									break;
								case "simple-catalog":
									imageToPath = Consts.CATALOG_SIMPLE_MODULE_IMG_PATH;
									break;
								case "order-catalog":
									imageToPath = Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH;
									break;
								}

								Bitmap img = null;
								if (File.Exists (imageToPath + "/" + moduleImagesList [0].ImageName)) {
									img = Utils.decodeSampledBitmapFromFile (imageToPath + "/" + moduleImagesList [0].ImageName, 70, 50);
									imageChatModuleRequest.SetImageBitmap (Utils.getRoundedCornerImage (img, 10f));
								} else {
									imageChatModuleRequest.SetImageResource (Resource.Drawable.iconZero);
								}
							} else {
								imageChatModuleRequest.SetImageResource (Resource.Drawable.iconZero);
							}
						} else {
							imageChatModuleRequest.SetImageResource (Resource.Drawable.iconZero);
						}
					}
				}

				// Update answer status
				updateAnswerStatus();
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Only the pending photos are saved, as XML under "imagesArray"; everything else is
		/// rebuilt from the Utils caches by setControls after recreation.
		/// </summary>
		protected override void OnSaveInstanceState (Bundle outState)
		{
			try {
				base.OnSaveInstanceState (outState);
				var imgsSerializer = new XmlSerializer (typeof(List<ContentPicture>));
				var imgsOutputString = new StringBuilder ();
				using (TextWriter textWriter = new StringWriter (imgsOutputString)) {
					imgsSerializer.Serialize (textWriter, images);
				}
				outState.PutString ("imagesArray", imgsOutputString.ToString ());
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		// Uses the serialized DTOs to bind data to the UI elements
		private void setControls ()
		{
			try {
				
				// Initialize
				Initialize ();
				//popolate the answer 
				PopulateAnswers (); 
				// Must follow Initialize and PopulateAnswers, because it reads the requestListItem
				// that Initialize builds.
				setLastAnswerForDeletion ();
				// Clearing the text here empties the message box after every send or delete that
				// rebinds.
				editTextMessage.Text = String.Empty; 
				// Set slider image      
				ContentAddViewPager adapter = new ContentAddViewPager (this.SupportFragmentManager, this, images, Utils.PhotosAdapterModuleType.reqRepChat);
				answerAddViewPager.Adapter = adapter;
				// check if images > 0, and then change visibility
				if (images != null && images.Count > 0) {
					lnLyPhotosSliderContainer.Visibility = ViewStates.Visible;
				} else {
					lnLyPhotosSliderContainer.Visibility = ViewStates.Gone;
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// On a worker thread, walks the item's answers from last to first and calls UpdateAnswer
		/// for each one whose Sender is "web" and whose Status is "sent" in any case. Local answer
		/// data is not changed, and the dialog is dismissed on success and on failure.
		/// </summary>
		private void updateAnswerStatus(){
			try{

				// Now get all Requests/Reports (already loaded ones) for this module 
				progressDialog = ProgressDialog.Show (this, string.Empty, titleProgress);
				ThreadPool.QueueUserWorkItem (o => 
					{
						try {
							// Without internet the user sees the error message and no answer is
							// updated.
							if (!Utils.testForInternet ()) {
								RunOnUiThread (() => 
									{
										Utils.displayMessage (netErrorTitle, netErrorMessage, this);
										progressDialog.Dismiss ();
									});
								return;
							}
							// Find in the loaded ones
							if(requestListItem != null && requestListItem.Count > 0 &&
								requestListItem [requestListItem.Count - 1].ListAnswer != null &&
								requestListItem [requestListItem.Count - 1].ListAnswer.Count > 0) {
								for(int i = requestListItem [requestListItem.Count - 1].ListAnswer.Count - 1; i >= 0; i--){
									AnswerRequest ansReq = requestListItem [requestListItem.Count - 1].ListAnswer[i];
									if (ansReq != null &&
										ansReq.Sender.Equals ("web") && 
										ansReq.Status.ToLower ().Equals ("sent")) {
										UpdateAnswer (ansReq.Id.ToString());
									}
								}
							}
							RunOnUiThread (() => 
								{
									progressDialog.Dismiss ();
								});
						}
						catch (Exception exWeb) {
							Utils.writeToDeviceLog (exWeb);
							RunOnUiThread (() => 
								{
									progressDialog.Dismiss ();
								});
						}
					});
			}catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Simulates a Request/Report for display from the already loaded ones in Utils
		/// </summary>
		private void Initialize ()
		{
			// Replaces requestListItem and searches the "requests" array of the first loaded set
			// (reports are stored under "requests" too); the first id match becomes a RequestInfo
			// holding its answers from Utils. If none matches, the list of later-loaded items is
			// searched. Finally the send controls are enabled or disabled from the item's status.
			try {
				requestListItem = new List<RequestInfo> ();

				// Search in Utils the requests/reports tables for a request with the id given
				if (!repOrReq) {
					if (Utils.firstSetOfRequests != null && Utils.firstSetOfRequests ["requests"] != null) {
						bool found = false;
						foreach (JToken jToken in Utils.firstSetOfRequests["requests"]) {
							// Ids are compared as strings, so an id of 12 in the JSON matches
							// moduleId 12.
							if (jToken ["id"].ToString () == moduleId.ToString ()) {
								// We found the FIRST Request with this ID, ADD to local media store 
								RequestInfo requestInfo = new RequestInfo ();
								requestInfo.Id = Int32.Parse (jToken ["id"].ToString ());
								requestInfo.Date = jToken ["date"] ["date"].ToString ();
								requestInfo.Type = jToken ["type"].ToString ();
								requestInfo.Status = jToken ["status"].ToString ();
								requestInfo.Title = jToken ["title"].ToString ();
								requestInfo.ContentModuleID = jToken ["module"].ToString ();

								// Only requests have a contentId
								try {
									// If contentTitle is missing, both fields stay null and the
									// error is logged; if only contentId is missing, ContentTitle
									// is set and ContentId stays null.
									requestInfo.ContentTitle = jToken ["contentTitle"].ToString ();
									requestInfo.ContentId = jToken ["contentId"].ToString ();
								}
								catch (Exception ex) {
									Utils.writeToDeviceLog (ex);
								}
								requestInfo.ModuleTitle = jToken ["moduleTitle"].ToString ();
								// Load the corresponding answers
								List<AnswerRequest> answers = Utils.getReportRequestAnswersById(requestInfo.Id, Utils.RequestReportType.request);
								requestInfo.ListAnswer = answers;
								// ADD to the simualted module request
								requestListItem.Add (requestInfo);
								found = true;
								break;
							}
						}

						// Items loaded by later pages are kept as RequestInfo objects, so the
						// match is added as it is, with the answers it already holds.
						if (!found && Utils.loadedMoreRequests != null && Utils.loadedMoreRequests.Count > 0) {
							// Search in already loaded items
							foreach(RequestInfo requestInfo in Utils.loadedMoreRequests) {
								if (requestInfo.Id == moduleId) {
									requestListItem.Add (requestInfo);
									break;
								}
							}
						}

					}
				} else {
					if (Utils.firstSetOfReports != null && Utils.firstSetOfReports ["requests"] != null) {
						bool found = false;
						foreach (JToken jToken in Utils.firstSetOfReports["requests"]) {
							if (jToken ["id"].ToString () == moduleId.ToString ()) {
								// We found the FIRST Report with this ID, ADD to local media store 
								RequestInfo requestInfo = new RequestInfo ();
								requestInfo.Id = Int32.Parse (jToken ["id"].ToString ());
								requestInfo.Date = jToken ["date"] ["date"].ToString ();
								requestInfo.Type = jToken ["type"].ToString ();
								requestInfo.Status = jToken ["status"].ToString ();
								requestInfo.Title = jToken ["title"].ToString ();
								requestInfo.ContentModuleID = jToken ["module"].ToString ();
								// Only reports read categoryId; OnCreate and OnNewIntent turn it
								// into the top title.
								requestInfo.CategoryID = jToken ["categoryId"].ToString ();
								// Only requests have a contentId
								try {
									requestInfo.ContentTitle = jToken ["contentTitle"].ToString ();
									requestInfo.ContentId = jToken ["contentId"].ToString ();
								}
								catch (Exception ex) {
									Utils.writeToDeviceLog (ex);
								}
								requestInfo.ModuleTitle = jToken ["moduleTitle"].ToString ();
								// Load the corresponding answers
								List<AnswerRequest> answers = Utils.getReportRequestAnswersById(requestInfo.Id, Utils.RequestReportType.report);
								requestInfo.ListAnswer = answers;
								// ADD to the simualted module report
								requestListItem.Add (requestInfo);
								found = true;
								break;
							}
						}

						if (!found && Utils.loadedMoreReports != null && Utils.loadedMoreReports.Count > 0) {
							// Search in already loaded items
							foreach(RequestInfo requestInfo in Utils.loadedMoreReports) {
								if (requestInfo.Id == moduleId) {
									requestListItem.Add (requestInfo);
									break;
								}
							}
						}
					}
				}
				// Add extra behavicor if Request/Report status is not open
				if(requestListItem != null && requestListItem.Count > 0) {
					// A status other than "rr_open" in lower case disables sending, the text box
					// and the delete button. For an open item the delete button is left alone
					// here, because setLastAnswerForDeletion, called right after by setControls,
					// decides it.
					if (!requestListItem [0].Status.ToLower ().Equals ("rr_open")) {
						
						btnSendMessage.Enabled = false;
						btnSendMessage.Focusable = false;
						btnSendMessage.Clickable = false;

						if (Utils.selectedLanguage == "it") {
							editTextMessage.Hint = "Conversazione chiusa . Impossibile inviare altri messaggi";
						} else if (Utils.selectedLanguage == "en") {			
							editTextMessage.Hint = "Conversation closed. Unable to send other messages";
						}
						editTextMessage.Enabled = false;

						btnDeleteMessage.Enabled = false;
						btnDeleteMessage.Focusable = false;
						btnDeleteMessage.Clickable = false;
					} else {													
						if (Utils.selectedLanguage == "it") {
							editTextMessage.Hint = "Scrivi un messaggio";
						} else if (Utils.selectedLanguage == "en") {
							editTextMessage.Hint = "Write a message";
						}
						editTextMessage.Enabled = true;
						btnSendMessage.Enabled = true;
						btnSendMessage.Focusable = true;
						btnSendMessage.Clickable = true;
					}					
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Bound by name from the layout through the export attribute. The clicked view's Tag is
		/// the row position in allLoadedAnswers; a tag that does not parse leaves 0, the first
		/// answer.
		/// </summary>
		[Java.Interop.ExportAttribute("OnGalleryIconClick")]
		public void OnGalleryIconClick(View imgView)
		{
			try {

				// This local moduleType and the images list below shadow the fields of the same
				// names; the fields are not changed.
				string moduleType = "request";
				if (repOrReq) {
					moduleType = "report";
				}

				int item = 0;
				Int32.TryParse(imgView.Tag.ToString(), out item);
				if (allLoadedAnswers != null && allLoadedAnswers.Count > item) {
					AnswerRequest ansReq = allLoadedAnswers [item];
					if (ansReq != null && ansReq.Pictures != null) {
						List<string> images = new List<string> ();
						foreach (ContentPicture img in ansReq.Pictures) {
							// Names match the files stored for answers: answer 42 with picture
							// "a.jpg" gives "42-a.jpg".
							images.Add (string.Format ("{0}-{1}", ansReq.Id, img.ServerName));
						}	
						// The names go to FullScreenGalleryActivity as an XML string, together
						// with "request" or "report" as the module type.
						var itemImagesSerializer = new XmlSerializer (typeof(List<string>));
						var itemImagesOutputString = new StringBuilder ();
						using (TextWriter textWriter = new StringWriter (itemImagesOutputString)) {
							itemImagesSerializer.Serialize (textWriter, images);
						}
						// Next screen with selected images
						Intent intent = new Intent (this, typeof (FullScreenGalleryActivity));
						intent.PutExtra ("imagesList", itemImagesOutputString.ToString ());
						intent.PutExtra ("moduleType", moduleType);
						StartActivity (intent);
					}
				}
			}
			catch(Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Brings RequestModuleActivity to the front with the id from Utils.CheckRequestReport; a
		/// value that is not a number makes Convert.ToInt32 throw, which is logged and no
		/// navigation happens. This activity is not finished.
		/// </summary>
		public void OnBtnBackClick (object sender, EventArgs e)
		{
			try {
				int defFromId;
				String fromId = Utils.CheckRequestReport ();
				defFromId = Convert.ToInt32 (fromId);
				Intent RequestReportChatIntent = new Intent (this, typeof(RequestModuleActivity));
				RequestReportChatIntent.SetFlags (ActivityFlags.ReorderToFront);
				RequestReportChatIntent.PutExtra ("moduleId", defFromId);
				StartActivity (RequestReportChatIntent);
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// An empty message only shows a toast, in "it" or "en". Otherwise the answer is posted on
		/// a worker thread and setControls rebinds from the caches SendAnswer refreshed; SendAnswer
		/// logs its own errors, so the rebind and dismiss run even when posting failed.
		/// </summary>
		public void OnBtnSendClick (object sender, EventArgs e)
		{
			try {
				if (string.IsNullOrEmpty (editTextMessage.Text)) {
					RunOnUiThread (() => 
						{
							if (Utils.selectedLanguage == "it") {					
								Toast msg = Toast.MakeText (this, "Il messaggio non può essere vuoto!", ToastLength.Long);			
								msg.Show ();
							} else if (Utils.selectedLanguage == "en") {
								Toast msg = Toast.MakeText (this, "The message can not be empty!", ToastLength.Long);			
								msg.Show ();
							}
						});
					return;
				}
				progressDialog = ProgressDialog.Show (this, string.Empty, titleProgress);
				ThreadPool.QueueUserWorkItem (o => 
					{
						try {
							if (!Utils.testForInternet ()) {
								RunOnUiThread (() => 
									{
										Utils.displayMessage (netErrorTitle, netErrorMessage, this);
										progressDialog.Dismiss ();
									});
								return;
							}
							// The gps value is sent as the literal text "null" inside quotes.
							string gps = "null";
							// Now send the answer
							SendAnswer(moduleId.ToString(), editTextMessage.Text, gps);
							RunOnUiThread (() => 
								{
									setControls ();
									progressDialog.Dismiss ();
								});
						}
						catch (Exception exWeb) {
							Utils.writeToDeviceLog (exWeb);
							RunOnUiThread (() => 
								{
									progressDialog.Dismiss ();
								});
						}
					});
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}		

		/// <summary>
		/// App._dir is shared static state, and OnBtnGetPictureClick creates the camera file inside
		/// it, so this must run first. Mkdirs also creates missing parent directories.
		/// </summary>
		private void CreateDirectoryForPictures ()
		{
			try {
				// Photos taken with the camera go to a "nortalix" folder in the public Pictures
				// directory.
				App._dir = new Java.IO.File (
					Android.OS.Environment.GetExternalStoragePublicDirectory (
						Android.OS.Environment.DirectoryPictures), "nortalix");
				if (!App._dir.Exists ()) {
					App._dir.Mkdirs ();
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Opens a chooser whose main choice is a gallery pick and whose extra choice is the
		/// camera, which writes to a new App._file with a GUID name. OnActivityResult reads the
		/// outcome: a returned Uri means a gallery pick, none means the camera file.
		/// </summary>
		public void OnBtnGetPictureClick (object sender, EventArgs e)
		{
			try {
				CreateDirectoryForPictures ();

				Intent gallery = new Intent ();
				gallery.SetType ("image/*");
				gallery.SetAction (Intent.ActionGetContent);

				Intent intent = new Intent (MediaStore.ActionImageCapture);
				App._file = new Java.IO.File (App._dir, String.Format ("myPhoto_{0}.jpg", Guid.NewGuid ()));
				intent.PutExtra (MediaStore.ExtraOutput, Android.Net.Uri.FromFile (App._file));

				// Stating Intent
				Intent chooserIntent = Intent.CreateChooser (gallery, "Select photo");
				chooserIntent.PutExtra (Intent.ExtraInitialIntents, new Intent[] {
					intent
				});
				StartActivityForResult (chooserIntent, 0);
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		// set last answer for deletion from adapterReqRepChat
		private void setLastAnswerForDeletion() {
			try{
				if(requestListItem != null && requestListItem.Count > 0 &&
					requestListItem[requestListItem.Count-1].ListAnswer != null && 
					requestListItem[requestListItem.Count-1].ListAnswer.Count > 0) {
					ansReqForDeletion = requestListItem[requestListItem.Count-1].ListAnswer[requestListItem[requestListItem.Count-1].ListAnswer.Count-1];
					if (ansReqForDeletion != null && ansReqForDeletion.Sender.Equals("app") && requestListItem[0].Status.ToLower ().Equals ("rr_open")) {
						btnDeleteMessage.Enabled = true;
						btnDeleteMessage.Focusable = true;
						btnDeleteMessage.Clickable = true;
					} else {
						btnDeleteMessage.Enabled = false;
						btnDeleteMessage.Focusable = false;
						btnDeleteMessage.Clickable = false;
					} 
				}
			} catch(Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Offline, only a notice dialog appears. Online, a confirmation runs the hide call on a
		/// worker thread, removes the item from the local caches, and finishes with Result.Ok and
		/// "deleted" set to true so the calling screen can refresh.
		/// </summary>
		public void OnBtnDeleteChatClick (object sender, EventArgs e)
		{
			try {
				AlertDialog alertDialog;
				string cancel = "Cancel";
				if (Utils.testForInternet ()) {
					alertDialog = new AlertDialog.Builder (this).Create ();
					if (Utils.selectedLanguage == "it") {
						alertDialog.SetTitle ("Cancella conversazione?");
						alertDialog.SetMessage ("E'sicuro di voler cancellare questa conversazione?");
						cancel = "Anullare";
					} else if (Utils.selectedLanguage == "en") {
						alertDialog.SetTitle ("Remove message?");
						alertDialog.SetMessage ("Are you sure you want to remove this message?");
						cancel = "Cancel";
					}
					alertDialog.SetButton ("OK", (sender1, e1) => {
						try {
							progressDialog = ProgressDialog.Show (this, string.Empty, titleProgress);
							ThreadPool.QueueUserWorkItem (oo => 
								{
									// The confirmation is dismissed through the UI thread because
									// this code runs on a worker thread.
									RunOnUiThread (() => 
										{															
											alertDialog.Dismiss ();
										});
									try {
									// Delete in the web service
									string url = Consts.API_HIDE_REQUEST_REPORT + moduleId.ToString();
									var webRequest = WebRequest.Create(url);
									webRequest.Method = "GET";
									webRequest.ContentType = "application/json";
				
									// An error status makes GetResponse throw, which skips the
									// local delete; the body of a 200 response is only written to
									// the console.
									HttpWebResponse response = webRequest.GetResponse () as HttpWebResponse;
									if ((int)response.StatusCode == 200) {
										using (Stream streamResp = response.GetResponseStream ())  {
				     						StreamReader readerResp = new StreamReader (streamResp, Encoding.UTF8);
				     						string resultResp = readerResp.ReadToEnd ();
				     						Console.WriteLine (resultResp);
										}
									}
									// Delete locally the request/report
									Utils.deleteRequestReport(moduleId.ToString(), repOrReq);

									RunOnUiThread (() => 
										{											
											progressDialog.Dismiss ();
											// Pass parameter about to refresh Request/Report module
											Intent intent = new Intent ();
											intent.PutExtra ("deleted", true);
											// ok from this screen
											SetResult (Result.Ok, intent);
											// Finish
											Finish ();
										});
									}
									catch (Exception exWeb) {
										Utils.writeToDeviceLog (exWeb);
										RunOnUiThread (() => 
											{
												progressDialog.Dismiss ();
											});
									}
								});
						}
						catch (Exception ex) {
							Utils.writeToDeviceLog (ex);
							RunOnUiThread (() => 
								{
									progressDialog.Dismiss ();
								});
						}
					});
					alertDialog.SetButton2 (cancel, (sender1, e1) => {
						alertDialog.Dismiss ();
					});
					alertDialog.Show ();
				} else {
					alertDialog = new AlertDialog.Builder (this).Create ();
					if (Utils.selectedLanguage == "it") {
						alertDialog.SetTitle ("Nessun accesso a internet.");
					} else if (Utils.selectedLanguage == "en") {						
						alertDialog.SetTitle ("No access to the internet.");
					}
					alertDialog.SetButton ("OK", (sender1, e1) => {
						alertDialog.Dismiss ();
					});
					alertDialog.Show ();
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Sends the delete for ansReqForDeletion, when one is set, on a worker thread, then
		/// rebinds with setControls so the list and the delete button follow the refreshed caches.
		/// </summary>
		public void OnBtnDeleteClick (object sender, EventArgs e)
		{
			try {
				progressDialog = ProgressDialog.Show (this, string.Empty, titleProgress);
				ThreadPool.QueueUserWorkItem (o => 
					{
						try {
							if (!Utils.testForInternet ()) {
								RunOnUiThread (() => 
									{
										Utils.displayMessage (netErrorTitle, netErrorMessage, this);
										progressDialog.Dismiss ();
									});
								return;
							}
							if(ansReqForDeletion != null) {
								DeleteAnswer(ansReqForDeletion.Id.ToString());
							}
							RunOnUiThread (() => 
								{
									setControls ();
									progressDialog.Dismiss ();
								});
						}
						catch (Exception exWeb) {
							Utils.writeToDeviceLog (exWeb);
						}
					});
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		public void OnBtnClearDescriptionClick (object sender, EventArgs e)
		{
			try {
				editTextMessage.Text = string.Empty;
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// The request code is not checked, so any Ok result is treated as a picked photo. A
		/// returned Uri is resolved to a file path; without one the camera file in App._file is
		/// used. A path already queued, or an empty one, is ignored; otherwise a new entry with a
		/// GUID ".jpg" server name is added and the pager rebuilt.
		/// </summary>
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{			
			try {			 
				base.OnActivityResult (requestCode, resultCode, data);
				if (resultCode == Result.Ok) {

					string path = string.Empty;
					if (data != null && data.Data != null) {
						path = GetPathToImage (data.Data);
					} else {
						path = App._file.Path;
					}

					// Check if image path is not repeated. Add to collection otherwise.				
					if (!images.Where (x => x.LocalName == path).Any () && path != string.Empty) {
						// Add to collection and refresh the pager
						ContentPicture contentPicture = new ContentPicture ();
						string serverName = Guid.NewGuid ().ToString () + ".jpg";
						contentPicture.LocalName = path;
						contentPicture.ServerName = serverName;
						images.Add (contentPicture);
						ContentAddViewPager adapter = new ContentAddViewPager (this.SupportFragmentManager, this, images, Utils.PhotosAdapterModuleType.reqRepChat);
						answerAddViewPager.Adapter = adapter;
						lnLyPhotosSliderContainer.Visibility = ViewStates.Visible;
					}
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		// Refresh the pager after a deletion
		public void refreshPager ()
		{
			try {
				images = images.Where (img => !string.IsNullOrEmpty (img.LocalName)).ToList ();
				// Set slider image      
				ContentAddViewPager adapter = new ContentAddViewPager (this.SupportFragmentManager, this, images, Utils.PhotosAdapterModuleType.reqRepChat);
				answerAddViewPager.Adapter = adapter;
				answerAddViewPager.SetCurrentItem (0, false);
				// check if images not empty, hide pager
				if (images != null && images.Count == 0) {
					lnLyPhotosSliderContainer.Visibility = ViewStates.Gone;
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}
			
		/// <summary>
		/// Queries the MediaStore data column for the Uri and returns the first row's path. It
		/// returns an empty string when the cursor is null or the query fails, and OnActivityResult
		/// then ignores the result.
		/// </summary>
		private string GetPathToImage (Android.Net.Uri uri)
		{
			try {
				string path = string.Empty;
				string[] proj = {
					MediaStore.Images.Media.InterfaceConsts.Data
				};

				using (ICursor cursor = ManagedQuery (uri, proj, null, null, null)) {
					if (cursor != null) {
						// The using block closes the cursor, so the activity must not requery it.
						StopManagingCursor (cursor);
						int columnIndex = cursor.GetColumnIndexOrThrow (MediaStore.Images.Media.InterfaceConsts.Data);
						cursor.MoveToFirst ();
						path = cursor.GetString (columnIndex);
					}
				}
				return path;
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
				return string.Empty;
			}
		}

		/// <summary>
		/// Shows only the item's cached answers, sorted by Date; answers from earlier pulls are not
		/// added back, but stay in reqAnswerLoadedMore and still count toward the next pull's
		/// offset. With no item the list is cleared and the adapter is not replaced.
		/// </summary>
		private void PopulateAnswers ()
		{
			try {
				// Set adapter
				if (allLoadedAnswers != null) {
					allLoadedAnswers.Clear ();
				}
				if (requestListItem != null && requestListItem.Count > 0) {
					allLoadedAnswers.AddRange (requestListItem [0].ListAnswer);
					// Re-order by date
					allLoadedAnswers = allLoadedAnswers.OrderBy (s => s.Date).ToList ();
					adapterReqRepChat = new ReqRepChatListViewAdapter (this, allLoadedAnswers);
					lvChatAnswers.Adapter = adapterReqRepChat;	
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}			

		#region Webservice Client Requests
		/// <summary>
		/// Method for POST Requests client: answer of request/report
		/// </summary>
		/// <param name="reqId">Request or Report id</param>
		private void SendAnswer (string reqId, string description, string gps)
		{
			try {
				// The body posted to the send endpoint, with the user id on the URL, is JSON built
				// by hand: request_report_id, the escaped description, gps, and an images object
				// keyed by index.
				if (Utils.testForInternet ()) {
					// Create the web request
					HttpWebRequest request = WebRequest.Create (Consts.API_SEND_ANSWER + Utils.userId) as HttpWebRequest;
					request.ContentType = "application/json";
					request.Method = "POST";
					// POST request
					using (var writer = new StreamWriter (request.GetRequestStream ())) {
						// Build parameters
						string parameters = "{\"request_report_id\":\"" + reqId + 
							"\",\"description\":\"" + description.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\",\"gps\":\"" + gps + "\",\"images\":{";
						// The description escapes backslashes before quotes and newlines so the
						// added escapes are not doubled: a"b becomes a\"b. Each photo becomes
						// "index":{"name":ServerName,"data":base64}, for example
						// {"0":{"name":"x.jpg","data":"..."}}.
						string arrRows = string.Empty;
						for (int iter = 0; iter < images.Count; iter++) {
							arrRows += "\"" + iter + "\":{\"name\":\"" + images[iter].ServerName + "\",\"data\":\"";
							// A photo without LocalName sends empty data; one with a path is
							// decoded sampled toward 800 by 800 and re-encoded as JPEG at quality
							// 70.
							if(string.IsNullOrEmpty(images[iter].LocalName)) {
								// New item
								arrRows += string.Empty;
							} else {
								// Edit or missing picture from imageURL
								using (Bitmap imageAsBitmap = Utils.decodeSampledBitmapFromFile(images[iter].LocalName, 800, 800)) {
									byte[] bytes = getBytesFromBitmap (imageAsBitmap);
									string base64String = Convert.ToBase64String (bytes);
									arrRows += base64String;
								}
							}                             
							// The last entry gets no trailing comma, so the entries stay valid
							// JSON.
							if(iter == images.Count - 1) {
								arrRows += "\"}";
							} else {
								arrRows += "\"},";
							}
						}
						// "}}" closes the images object and the root; with no photos the body ends
						// in "images":{}}.
						parameters += arrRows += "}}";

						writer.Write (parameters);
						writer.Flush ();
						writer.Close ();
						var httpResponse = (HttpWebResponse) request.GetResponse ();
						using (var reader = new StreamReader (httpResponse.GetResponseStream ())) {
							var result = reader.ReadToEnd ();
							// The response is parsed only as a check; text that is not JSON throws
							// and skips the cache refresh and the photo reset below.
							JObject json = JObject.Parse (result);
						}
						// Answer created, should refresh the request/report
						if(!string.IsNullOrEmpty(Utils.userId) && !string.IsNullOrEmpty (Utils.CheckRequestReport()) ){
							Utils.getRequestAndReportCategories (Consts.REQUEST_REPORT_GET_CATEGORIES_URL + Utils.CheckRequestReport ());
							Utils.getRequestsFromWebService (Consts.REQUEST_AND_REPORT_GET_POSTS + Utils.CheckRequestReport (), 6, 0);
							Utils.getReportsFromWebService (Consts.REQUEST_AND_REPORT_GET_POSTS + Utils.CheckRequestReport (), 5, 0);
						}
						// Reset the images list
						images = new List<ContentPicture> ();
					}
				} else {
					Utils.displayMessage (netErrorTitle, netErrorMessage, this);
				}

			}
			catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Posts {"answer_id":&lt;id&gt;} with the id unquoted, for example {"answer_id":42}; the
		/// parsed response is not used. Errors are logged here, so updateAnswerStatus goes on with
		/// the next answer.
		/// </summary>
		private void UpdateAnswer(string answerId) {
			try {
				// Create the web request
				HttpWebRequest request = WebRequest.Create (Consts.API_UPDATE_ANSWER + Utils.userId) as HttpWebRequest;
				request.ContentType = "application/json";
				request.Method = "POST";
				// POST request
				using (var writer = new StreamWriter (request.GetRequestStream ())) {
					// Build parameters
					string parameters = "{\"answer_id\":" + answerId + "}";
					writer.Write (parameters);
					writer.Flush ();
					writer.Close ();
					var httpResponse = (HttpWebResponse) request.GetResponse ();
					using (var reader = new StreamReader (httpResponse.GetResponseStream ())) {
						var result = reader.ReadToEnd ();
						JObject json = JObject.Parse (result);
					}	
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Sends the same body as UpdateAnswer with the DELETE method; on success the caches are
		/// refreshed as in SendAnswer, so the rebind no longer shows the answer.
		/// </summary>
		private void DeleteAnswer(string answerId) {
			try {
				// Create the web request
				HttpWebRequest request = WebRequest.Create (Consts.API_DELETE_ANSWER + Utils.userId) as HttpWebRequest;
				request.ContentType = "application/json";
				request.Method = "DELETE";
				// DELETE request
				using (var writer = new StreamWriter (request.GetRequestStream ())) {
					// Build parameters
					string parameters = "{\"answer_id\":" + answerId + "}";
					writer.Write (parameters);
					writer.Flush ();
					writer.Close ();
					var httpResponse = (HttpWebResponse) request.GetResponse ();
					using (var reader = new StreamReader (httpResponse.GetResponseStream ())) {
						var result = reader.ReadToEnd ();
						JObject json = JObject.Parse (result);
					}	
					// Answer deleted, should refresh the request/report
					if(!string.IsNullOrEmpty(Utils.userId) && !string.IsNullOrEmpty (Utils.CheckRequestReport()) ){
						Utils.getRequestAndReportCategories (Consts.REQUEST_REPORT_GET_CATEGORIES_URL + Utils.CheckRequestReport ());
						Utils.getRequestsFromWebService (Consts.REQUEST_AND_REPORT_GET_POSTS + Utils.CheckRequestReport (), 6, 0);
						Utils.getReportsFromWebService (Consts.REQUEST_AND_REPORT_GET_POSTS + Utils.CheckRequestReport (), 5, 0);
					}	
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

		/// <summary>
		/// Compresses the bitmap to JPEG at quality 70 in memory and returns the bytes that
		/// SendAnswer encodes as Base64.
		/// </summary>
		public byte[] getBytesFromBitmap(Bitmap bitmap) {			
			MemoryStream stream = new MemoryStream();
			bitmap.Compress(Bitmap.CompressFormat.Jpeg, 70, stream);
			return stream.ToArray();
		}
		#endregion
	}	
}

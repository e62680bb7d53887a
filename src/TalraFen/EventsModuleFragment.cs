using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Gms.Maps.Model;
using System.Net;
using System.IO;
using System.Xml;
using Android.Gms.Maps;
using Android.Runtime;
using Java.Util;
using Newtonsoft.Json.Linq;
using Xamarin;

using Environment = Android.OS.Environment;
using Android.Provider;
using Android.Net;
using System.Xml.Serialization;
using System.Text;
using Android.Database;
using Android.Graphics.Drawables;
using Android.Content.PM;
using System.Globalization;

namespace TalraFen
{
	/// <summary>
	/// Implements ILocationListener so that this fragment can receive location updates for the
	/// directions route. Most fields are per page, but the static ones are overwritten by every
	/// newInstance call and so always reflect the last page created.
	/// </summary>
	internal class EventsModuleFragment: Android.Support.V4.App.Fragment, ILocationListener
	{
		/// <summary>
		/// Index of this page's event in eventsJToken. OnCreate reads it from Arguments and sets -1
		/// when there are no arguments.
		/// </summary>
		private int mImageNum;
		private ImageView imgItem;
		private TextView txtSubTitle;
		private TextView txtImgDesc;
		private TextView txtBodyTitle;
		private TextView txtLocation;
		private TextView txtTime;
		private TextView txtHour;
		private TextView txtBodyText;
		private TextView txtPrevtitle;
		private TextView txtnextTitle;
		private RelativeLayout imageLayoutClick;
		private ImageView locationdirections;
		private LinearLayout layoutConferma;
		private LinearLayout layoutTitle;
		private Button buttonAlert;
		private Button buttonConfirmation;
		private LinearLayout contentLayout;
		private LinearLayout shareLayout;
		private RelativeLayout mapDirections;
		private LinearLayout pictureLayout;
		/// <summary>
		/// Shared by all instances. newInstance sets it, and OnDestroy clears it only when it still
		/// refers to this fragment's own activity.
		/// </summary>
		static Activity context;
		//Share buttons
		private ImageView imgFace;
		private ImageView imgGoogle;
		private ImageView imgLink;
		private ImageView imgTwit;
		//Next and Prev controls
		private ImageView imgNext;
		private ImageView imgPrev;
		//ViewPager

		static Android.Support.V4.View.ViewPager viewpg;

		/// <summary>
		/// Static, so every page indexes into the array passed to the most recent newInstance call.
		/// </summary>
		private static JToken eventsJToken;
		/// <summary>
		/// Target of the link text and of the four share buttons. OnActivityCreated resets it to
		/// empty, and OnUrlLinkTouch may prepend a scheme to it in place.
		/// </summary>
		private string urlLink;
		private DateTime eventStartDate;
		private DateTime eventEndDate;
		/// <summary>
		/// Unix epoch in UTC, the reference point for TimeInMillis.
		/// </summary>
		private static readonly DateTime jan1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		/// <summary>
		/// Bundle key under which newInstance stores the page index and OnCreate reads it back.
		/// </summary>
		private static string IMAGE_DATA_EXTRA = "resId"; //drawable res
		/// <summary>
		/// Holds only the last JustifiedTextView that was added; each paragraph gets its own
		/// instance in linearTextBody.
		/// </summary>
		private JustifiedTextView justifiedTextView; // custom justified text control

		//MAPS
		private MarkerOptions marker;
		private double lat_finish;
		private double lon_finish;
		/// <summary>
		/// Text of the geocoded location, used as the destination marker title in SetupMapIfNeeded.
		/// </summary>
		private string adress;


		/// <summary>
		/// Countdown for the wait dialog, set to 30 and decremented once per one-second timer tick
		/// in OnTimedEvent.
		/// </summary>
		private int _countSeconds;
		private System.Timers.Timer _timer;
		private ProgressDialog progressDialog1;
		/// <summary>
		/// Set to true by updateCameraView once a route has been framed. OnTimedEvent reads it to
		/// decide whether to show the location warning when the countdown ends.
		/// </summary>
		private bool found;
		private GoogleMap _map;
		private SupportMapFragment _mapFragment;
		private Android.Locations.Location _currentLocation;
		private LocationManager _locationManager;
		/// <summary>
		/// Route polyline currently on the map. ShowRoute removes it before adding a new one, so
		/// there is at most one route line at a time.
		/// </summary>
		private Android.Gms.Maps.Model.Polyline route;
		//Share Popup
		private LinearLayout layout1;
		private LinearLayout linearTextBody;
		private LinearLayout pageModuleLayoutInsideScroll;
		private LinearLayout layoutDetails;
		private LinearLayout layoutBlack;
		//Alert Popup
		LinearLayout popupContentLayout;
		/// <summary>
		/// Created only by OnConfirmationClick and are null until the popup has been opened once;
		/// OnSaveInstanceState and SaveSafe rely on this.
		/// </summary>
		private EditText txtEmail, txtMobile, txtName, txtAddress;
		private CheckBox sexMChBox, sexFChBox;
		EditText txtNrPeople;
		EditText txtDetails;
		ImageView image1;
		ImageView image2;
		ImageView image3;
		TextView editDate;
		TextView editHour;
		TextView txtLinkImg1;
		String gender;

		String eventId;
		String errorCalendar;
		String messageNoImage;
		string confirm;
		Button btnPopupOk, btnPopupCancel;


		//Set Alert
		private bool sharePanelHidden = true;
		/// <summary>
		/// Request icon, shown only when showRequest is true; touching it opens
		/// RequestModuleContentActivity.
		/// </summary>
		private ImageView imgReqRep;
		/// <summary>
		/// Static module id passed as an extra to the request activity.
		/// </summary>
		private static int _moduleId;
		private string idcontent;
		/// <summary>
		/// Static list serialized to XML and passed as the "reqList" extra when the request icon is
		/// released.
		/// </summary>
		static List<CategoryReportRequest> requestReportList;
		static bool showRequest;

		/// <summary>
		/// Builds a page for the event at imageNum. Everything except the index goes into static
		/// fields, so creating a page for another module or array changes what existing pages read.
		/// The index goes into the Bundle because the framework keeps arguments when it recreates a
		/// fragment.
		/// </summary>
		public static EventsModuleFragment newInstance(int imageNum, Activity _context, Android.Support.V4.View.ViewPager viewPager, JToken eventsArrayJToken, int moduleId, List<CategoryReportRequest> reqReportList, bool showReq)
		{
			EventsModuleFragment frag = new EventsModuleFragment();
			viewpg = viewPager;
			eventsJToken = eventsArrayJToken;
			context = _context;
			_moduleId = moduleId;
			requestReportList = reqReportList;
			showRequest = showReq;
			try
			{
				// Exceptions here are only logged, so the fragment is still returned; without
				// arguments OnCreate then falls back to index -1.
				Bundle args = new Bundle();
				args.PutInt(IMAGE_DATA_EXTRA, imageNum);
				frag.Arguments = args;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
			return frag;
		}

		/// <summary>
		/// The framework recreates fragments through a public parameterless constructor. After such
		/// a recreation the static fields still hold whatever the last newInstance call set.
		/// </summary>
		public EventsModuleFragment()
		{
    
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);
				// Falls back to -1 when the fragment has no arguments.
				mImageNum = Arguments != null ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
		//RunOnUiThread
		private void SaveSafe(Bundle savedInstanceState)
		{
			try
			{
				// Posted to the UI thread because this method is called from the background thread
				// started at the end of OnActivityCreated. The restore therefore runs after the
				// page setup has finished.
				Activity.RunOnUiThread(() =>
				{
					if (savedInstanceState != null)
					{
						if (savedInstanceState.GetBoolean("isShowing"))
						{
							// Must run before the field restores: OnConfirmationClick creates the
							// EditText and CheckBox fields and fills them from the stored user
							// profile, and the saved values then overwrite that prefill.
							OnConfirmationClick(null, null);
							if (savedInstanceState.GetString("txtNameSave") != null)
							{
								txtName.Text = savedInstanceState.GetString("txtNameSave");
							}
							if (savedInstanceState.GetString("txtAddressSave") != null)
							{
								txtAddress.Text = savedInstanceState.GetString("txtAddressSave");
							}
							if (savedInstanceState.GetString("txtMobileeSave") != null)
							{
								txtMobile.Text = savedInstanceState.GetString("txtMobileeSave");
							}
							if (savedInstanceState.GetString("txtNrPeopleSave") != null)
							{
								txtNrPeople.Text = savedInstanceState.GetString("txtNrPeopleSave");
							}		
							if (savedInstanceState.GetString("txtDetailsSave") != null)
							{
								txtDetails.Text = savedInstanceState.GetString("txtDetailsSave");
							}
							if (savedInstanceState.GetString("txtEmailSave") != null)
							{
								txtEmail.Text = savedInstanceState.GetString("txtEmailSave");
							}

							// Only one box is checked. Its CheckedChange handler, attached in
							// OnConfirmationClick, clears the other box.
							if (savedInstanceState.GetString("sexBoxSave") != null)
							{
								if (savedInstanceState.GetString("sexBoxSave") == "male")
								{
									sexMChBox.Checked = true;
								}
								else if (savedInstanceState.GetString("sexBoxSave") == "female")
								{
									sexFChBox.Checked = true;
								}
							}
						}
					}
				});
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
		/// <summary>
		/// True while the confirmation dialog is open. The dialog's dismiss event clears it,
		/// OnBtnOkClick's background work clears it when sending starts, and that work sets it back
		/// to true on failure.
		/// </summary>
		bool popIsShowing = false;
		//here i store the profile changes
		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			try
			{
				// The keys written here must match those read in SaveSafe exactly, including the
				// spelling "txtMobileeSave". The popup text is saved only while the dialog is
				// showing.
				if (popIsShowing)
				{
					outState.PutBoolean("isShowing", true);
					if (txtName.Text != null)
					{
						outState.PutString("txtNameSave", txtName.Text);
					}
					if (txtAddress.Text != null)
					{
						outState.PutString("txtAddressSave", txtAddress.Text);
					}
					if (txtMobile.Text != null)
					{
						outState.PutString("txtMobileeSave", txtMobile.Text);
					}
					if (txtNrPeople.Text != null)
					{
						outState.PutString("txtNrPeopleSave", txtNrPeople.Text);
					}
					if (txtDetails.Text != null)
					{
						outState.PutString("txtDetailsSave", txtDetails.Text);
					}
					if (txtEmail.Text != null)
					{
						outState.PutString("txtEmailSave", txtEmail.Text);
					}
					// Male is saved first. The check handlers keep at most one box checked, so the
					// else branch covers the female case.
					if (sexMChBox.Checked)
					{
						outState.PutString("sexBoxSave", "male");
					}
					else if (sexFChBox.Checked)
					{
						outState.PutString("sexBoxSave", "female");
					}

				}
				else
				{
					outState.PutBoolean("isShowing", false);
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Only inflates the layout and caches the view references. The event data is filled in
		/// later, in OnActivityCreated.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.page_events_module, container, false);
			try
			{
				imgItem = view.FindViewById<ImageView>(Resource.Id.pictureEventsModuleView);
				txtSubTitle = view.FindViewById<TextView>(Resource.Id.txtPageEventsSubTitle);
				txtImgDesc = view.FindViewById<TextView>(Resource.Id.txtPageEventsImgDesc);
				txtBodyTitle = view.FindViewById<TextView>(Resource.Id.txtPageEventsBodyTitle);
				txtLocation = view.FindViewById<TextView>(Resource.Id.txtPageEventsLocation);
				txtPrevtitle = view.FindViewById<TextView>(Resource.Id.txtPrevTitle);
				txtnextTitle = view.FindViewById<TextView>(Resource.Id.txtNextTitle);
				image1 = view.FindViewById<ImageView>(Resource.Id.image1);
				image2 = view.FindViewById<ImageView>(Resource.Id.image2);
				image3 = view.FindViewById<ImageView>(Resource.Id.image3);
				txtLinkImg1 = view.FindViewById<TextView>(Resource.Id.txtPageEventsLinkImg1);
				txtTime = view.FindViewById<TextView>(Resource.Id.txtPageEventsTime);
				imageLayoutClick = view.FindViewById<RelativeLayout>(Resource.Id.imageLayoutEvent);
				buttonAlert = view.FindViewById<Button>(Resource.Id.btnPageEventsSetAlert);
				buttonConfirmation = view.FindViewById<Button>(Resource.Id.btnPageEventsConfirmation);
				layoutConferma = view.FindViewById<LinearLayout>(Resource.Id.layoutConferma);
				layoutTitle = view.FindViewById<LinearLayout>(Resource.Id.layoutTitle);
				layout1 = view.FindViewById<LinearLayout>(Resource.Id.pageModuleLayout);
				pageModuleLayoutInsideScroll = view.FindViewById<LinearLayout>(Resource.Id.pageModuleLayoutInsideScrollView);
				layoutDetails = view.FindViewById<LinearLayout>(Resource.Id.layoutDetails);
				layoutBlack = view.FindViewById<LinearLayout>(Resource.Id.layoutBlack);
				imgFace = view.FindViewById<ImageView>(Resource.Id.imgPageEventsfacebook);
				imgGoogle = view.FindViewById<ImageView>(Resource.Id.imgPageEventsgoogle);
				imgLink = view.FindViewById<ImageView>(Resource.Id.imgPageEventslink);
				imgTwit = view.FindViewById<ImageView>(Resource.Id.imgPageEventsLtwitter);
				linearTextBody = view.FindViewById<LinearLayout>(Resource.Id.linearTextBody);
				txtBodyText = view.FindViewById<TextView>(Resource.Id.txtPageEventsText);
				locationdirections = view.FindViewById<ImageView>(Resource.Id.getDirections);
				imgNext = view.FindViewById<ImageView>(Resource.Id.imgNext);
				imgPrev = view.FindViewById<ImageView>(Resource.Id.imgPrev);
				mapDirections = view.FindViewById<RelativeLayout>(Resource.Id.mapEventViewLayout);
				pictureLayout = view.FindViewById<LinearLayout>(Resource.Id.pagePictureLayout);
				contentLayout = view.FindViewById<LinearLayout>(Resource.Id.contentLayout);
				shareLayout = view.FindViewById<LinearLayout>(Resource.Id.shareLayout);
				// Boolean.Parse accepts only "true" or "false", in any letter case. Any other
				// resource text throws into the catch below, which skips the lookups after this
				// point.
				if (Boolean.Parse(GetString(Resource.String.timerBool)))
				{
					layout1.SetBackgroundColor(Resources.GetColor(Resource.Color.timerBackColor));
					pageModuleLayoutInsideScroll.SetBackgroundColor(Resources.GetColor(Resource.Color.timerBackColor));
					layoutDetails.SetBackgroundColor(Resources.GetColor(Resource.Color.timerFrontColor));
					layoutTitle.SetBackgroundColor(Resources.GetColor(Resource.Color.timerBackColor));
				}
				imgReqRep = view.FindViewById<ImageView>(Resource.Id.reqRepView);
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
			return view;
		}

		/// <summary>
		/// Fills every view from eventsJToken[mImageNum], attaches the handlers, converts the event
		/// times for calendar use, and finally queues the popup restore. The whole body is one try
		/// block, so an exception stops the remaining setup and is only logged.
		/// </summary>
		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			try
			{
				base.OnActivityCreated(savedInstanceState);

				// The map stays hidden until the directions handler shows it in place of the
				// picture.
				mapDirections.Visibility = ViewStates.Gone;

				if (showRequest)
				{
					imgReqRep.Visibility = ViewStates.Visible;
				}
				else
				{
					imgReqRep.Visibility = ViewStates.Gone;
				}
				// The page is filled only when its index is inside the array. For example, with 5
				// events the valid indexes are 0 to 4.
				if (eventsJToken.Count() - 1 >= mImageNum)
				{
					imageName = new List<string>();

					if (eventsJToken[mImageNum]["images"] != null)
					{
						foreach (var names in eventsJToken[mImageNum]["images"])
						{
							imageName.Add(names["name"].ToString());
						}
					}

					eventId = eventsJToken[mImageNum]["id"] != null ? eventsJToken[mImageNum]["id"].ToString() : "";

					//get image size
					var options = new BitmapFactory.Options();
					// Decodes only the dimensions of the first image without loading its pixels.
					// OutWidth and OutHeight then feed the height calculation for the screen
					// width.
					options.InJustDecodeBounds = true;
					if (imageName.Count > 0)
					{
						BitmapFactory.DecodeFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + imageName[0], options);
					}
					int targetWidth = (int)Utils.getScreenWidth(Activity);
					int targetHeight = Utils.getNewImageSize(options.OutWidth, options.OutHeight, targetWidth);

					// When either computed size is not positive, the placeholder drawable is shown
					// in image1 and the other two image views are hidden.
					if (targetWidth > 0 && targetHeight > 0)
					{
						if (imageName.Count > 0)
						{
							// Up to three images are shown, and unused slots are made Invisible so
							// they keep their space. Names beyond the third are still kept in
							// imageName for the full-screen gallery.
							if (imageName.Count == 1)
							{
								using (Bitmap b = Utils.decodeSampledBitmapFromFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + imageName[0], targetWidth, targetHeight))
								{
									image1.SetImageBitmap(b);
								}
								image2.Visibility = ViewStates.Invisible;
								image3.Visibility = ViewStates.Invisible;
							}
							else if (imageName.Count == 2)
							{
								using (Bitmap b = Utils.decodeSampledBitmapFromFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + imageName[0], targetWidth, targetHeight))
								{
									image1.SetImageBitmap(b);
								}
								using (Bitmap bm = Utils.decodeSampledBitmapFromFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + imageName[1], targetWidth, targetHeight))
								{
									image2.SetImageBitmap(bm);
								}
								image3.Visibility = ViewStates.Invisible;
							}
							else if (imageName.Count >= 3)
							{
								using (Bitmap b = Utils.decodeSampledBitmapFromFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + imageName[0], targetWidth, targetHeight))
								{
									image1.SetImageBitmap(b);
								}
								using (Bitmap bm = Utils.decodeSampledBitmapFromFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + imageName[1], targetWidth, targetHeight))
								{
									image2.SetImageBitmap(bm);
								}
								using (Bitmap bm1 = Utils.decodeSampledBitmapFromFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + imageName[2], targetWidth, targetHeight))
								{
									image3.SetImageBitmap(bm1);
								}
							}
						}
					}
					else
					{
						using (Bitmap b = BitmapFactory.DecodeResource(Resources, Resource.Drawable.noimage))
						{
							image1.SetImageBitmap(b);
						}
						image2.Visibility = ViewStates.Invisible;
						image3.Visibility = ViewStates.Invisible;
					}
						              
					// Holds the same "id" value as eventId and is sent as "contentId" to the
					// request activity.
					idcontent = eventsJToken[mImageNum]["id"] != null ? eventsJToken[mImageNum]["id"].ToString() : "";
					txtSubTitle.Text = eventsJToken[mImageNum]["title"] != null ? eventsJToken[mImageNum]["title"].ToString() : "";
					confirm = eventsJToken[mImageNum]["canConfirm"] != null ? eventsJToken[mImageNum]["canConfirm"].ToString() : "";
					// JToken.ToString gives "1" for either the number 1 or the string "1", so only
					// those values keep the confirmation row visible. A boolean true, for example,
					// turns into "True" and hides it.
					if (confirm != "1")
					{
						layoutConferma.Visibility = ViewStates.Gone;
					}

					//Previous and next

					if (mImageNum == 0)
					{
						// First page: there is never a previous button, and the next title is
						// filled only when at least one more event follows. With a single event,
						// both buttons are hidden.
						txtPrevtitle.Text = "";
						txtnextTitle.Text = "";
						if (eventsJToken.Count() > 1 && eventsJToken.Count() - 1 > mImageNum)
						{
							txtnextTitle.Text = eventsJToken[mImageNum + 1] != null && eventsJToken[mImageNum + 1]["title"] != null ? eventsJToken[mImageNum + 1]["title"].ToString() : "";
						}
						else
						{
							imgNext.Visibility = ViewStates.Gone;
						}
						imgPrev.Visibility = ViewStates.Gone;
					}
					else if (mImageNum == eventsJToken.Count() - 1)
					{
						// Last page (index Count - 1): only the previous title is filled. Next is
						// made Invisible rather than Gone, so it keeps its layout space.
						txtPrevtitle.Text = "";
						txtnextTitle.Text = "";

						txtPrevtitle.Text = eventsJToken[mImageNum - 1] != null && eventsJToken[mImageNum - 1]["title"] != null ? eventsJToken[mImageNum - 1]["title"].ToString() : "";
						imgNext.Visibility = ViewStates.Invisible;
					}
					else
					{
						// Middle pages show the titles of both neighbours.
						txtPrevtitle.Text = eventsJToken[mImageNum - 1] != null && eventsJToken[mImageNum - 1]["title"] != null ? eventsJToken[mImageNum - 1]["title"].ToString() : "";
						txtnextTitle.Text = eventsJToken[mImageNum + 1] != null && eventsJToken[mImageNum + 1]["title"] != null ? eventsJToken[mImageNum + 1]["title"].ToString() : "";
					}
						
					//Image Link Section
					txtImgDesc.Text = "";
					// An event without a "url" object leaves urlLink empty, and the share handlers
					// then show messageNoImage instead of sharing.
					urlLink = "";
					if (eventsJToken[mImageNum]["url"] != null)
					{
						txtImgDesc.Text = eventsJToken[mImageNum]["url"]["mask"] != null ? eventsJToken[mImageNum]["url"]["mask"].ToString() : "";
						urlLink = eventsJToken[mImageNum]["url"]["link"] != null ? eventsJToken[mImageNum]["url"]["link"].ToString() : "";
					}

					txtLinkImg1.Text = "";
					// The link label is hidden when the mask is missing or empty. The same mask
					// text also goes to txtImgDesc above.
					if (eventsJToken[mImageNum]["url"] != null && eventsJToken[mImageNum]["url"]["mask"] != null)
					{
						txtLinkImg1.Text = eventsJToken[mImageNum]["url"]["mask"] != null ? eventsJToken[mImageNum]["url"]["mask"].ToString() : "";	
						if (txtLinkImg1.Text == "")
						{
							txtLinkImg1.Visibility = ViewStates.Gone;	
						}
					}
					else
					{
						txtLinkImg1.Visibility = ViewStates.Gone;
					}
					//Body Section
					txtBodyTitle.Text = eventsJToken[mImageNum]["bodyTitle"] != null ? eventsJToken[mImageNum]["bodyTitle"].ToString() : "";

					// The title row is hidden only when there is no body title and the request
					// icon is not shown either.
					if (String.IsNullOrEmpty(txtBodyTitle.Text) && showRequest == false)
					{
						layoutTitle.Visibility = ViewStates.Gone;
					}

					txtLocation.Text = eventsJToken[mImageNum]["location"] != null ? eventsJToken[mImageNum]["location"].ToString() : "";

					// Utils.ListTextView splits the body into pieces, and each piece becomes its
					// own JustifiedTextView. CRLF pairs are turned into "<br />" before the text
					// is set.
					var BodyText = eventsJToken[mImageNum]["bodyText"] != null ? eventsJToken[mImageNum]["bodyText"].ToString() : "";
					if (!String.IsNullOrEmpty(BodyText))
					{
						foreach (String arr in Utils.ListTextView(BodyText))
						{
							justifiedTextView = new JustifiedTextView(Activity, null);
							justifiedTextView.setText(arr.Replace("\r\n", "<br />"));
							linearTextBody.AddView(justifiedTextView);
						}
					}
					else
					{
						linearTextBody.Visibility = ViewStates.Gone;
					}

					// This first parse uses the current culture and feeds only the displayed text.
					// When parsing fails, TryParseExact leaves DateTime.MinValue, so start and end
					// compare equal and a single date and time is shown.
					DateTime.TryParseExact(eventsJToken[mImageNum]["eventStart"] != null && eventsJToken[mImageNum]["eventStart"]["date"] != null ? eventsJToken[mImageNum]["eventStart"]["date"].ToString() : "",
					                       "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture.DateTimeFormat, System.Globalization.DateTimeStyles.None, out eventStartDate);

					DateTime.TryParseExact(eventsJToken[mImageNum]["eventEnd"] != null && eventsJToken[mImageNum]["eventEnd"]["date"] != null ? eventsJToken[mImageNum]["eventEnd"]["date"].ToString() : "",
					                       "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture.DateTimeFormat, System.Globalization.DateTimeStyles.None, out eventEndDate);
					string timeString = "";
					// On the same day the result looks like "dd/MM/yyyy -- 09:00 - 11:30", or
					// "dd/MM/yyyy -- 09:00" when both times match. On different days it is two
					// lines of date and time. The "/" in these formats is replaced by the
					// culture's date separator.
					if (eventStartDate.ToString("dd/MM/yyyy").Equals(eventEndDate.ToString("dd/MM/yyyy")))
					{
						timeString += eventStartDate.ToString("dd/MM/yyyy");
						if (eventStartDate.ToString("HH:mm").Equals(eventEndDate.ToString("HH:mm")))
						{
							timeString += " -- " + eventStartDate.ToString("HH:mm");
						}
						else
						{
							timeString += " -- " + eventStartDate.ToString("HH:mm") + " - " + eventEndDate.ToString("HH:mm");
						}
					}
					else
					{
						timeString += eventStartDate.ToString("dd/MM/yyyy") + " - " + eventStartDate.ToString("HH:mm") + " \n"
						+ eventEndDate.ToString("dd/MM/yyyy") + " - " + eventEndDate.ToString("HH:mm");
					}
			
					// Sets the button captions for the current language before the fonts are
					// applied.
					ChangeLanguage();

					txtTime.Text = timeString;

					txtPrevtitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
					txtnextTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
					txtSubTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);

					txtBodyTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appCustomJustifiedTextFont), TypefaceStyle.Bold);
					txtLocation.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);
					txtTime.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);
					txtImgDesc.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Bold);
					txtLinkImg1.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Bold);
					txtBodyText.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Bold);
					buttonAlert.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);
					buttonConfirmation.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);

					// Keeps the content above the share panel, which starts hidden.
					contentLayout.BringToFront();
					shareLayout.Visibility = ViewStates.Gone;

					buttonAlert.Click += OnSetAlertClick;
			

					// The message is set only for "en" and "it"; for any other language it keeps
					// its previous value.
					if (Utils.selectedLanguage == "en")
					{
						messageNoImage = "There is no url available";
					}
					else if (Utils.selectedLanguage == "it")
					{
						messageNoImage = "Non ci sono url disponibili";
					}

					imgFace.Touch += OnFacebookTouch;
					imgGoogle.Touch += OnGoogleTouch;
					imgLink.Touch += OnLinkedInTouch;
					imgTwit.Touch += OnTwitterTouch;
					// Wrapped in a lambda because the handler is public and takes the same
					// arguments; the effect is the same as attaching it directly.
					imgReqRep.Touch += (sender, e) =>
					{
						OnimgReqRepTouch(sender, e);
					};


					imageLayoutClick.Click += OnImageCLick;


					txtImgDesc.Touch += OnUrlLinkTouch;
					txtLinkImg1.Touch += OnUrlLinkTouch;
					buttonConfirmation.Click += OnConfirmationClick;
					imgNext.Click += OnNextEventTouch;
					imgPrev.Click += OnPrevEventTouch;
					// Device default time zone. Only its offset is computed below, and the stored
					// dates use the event's own zone.
					Java.Util.TimeZone timeZone = Java.Util.TimeZone.Default;

					//BEGIN CHECKING TIMEZONE
					if (eventsJToken[mImageNum]["eventStart"] != null)
					{
						// Re-parses the start date with the invariant culture and then subtracts
						// the offset of the event's own time zone. The result is a UTC wall time
						// that TimeInMillis can read directly. For example, 20:00 in a zone at +1
						// hour gives an offset of 3,600,000 ms, and eventStartDate becomes 19:00.
						string eventStartDateStr = eventsJToken[mImageNum]["eventStart"]["date"] != null ? eventsJToken[mImageNum]["eventStart"]["date"].ToString() : "";
						string eventStartTimezoneStr = eventsJToken[mImageNum]["eventStart"]["timezone"] != null ? eventsJToken[mImageNum]["eventStart"]["timezone"].ToString() : "";
						DateTime.TryParseExact(eventStartDateStr, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out eventStartDate);
						// Java's TimeZone.getTimeZone returns GMT for an unknown or empty ID, so
						// the offset is then 0 and the date is not changed.
						int eventStartTimezone = Java.Util.TimeZone.GetTimeZone(eventStartTimezoneStr).GetOffset(TimeInMillis(eventStartDate));
						int userTimezone = timeZone.GetOffset(TimeInMillis(eventStartDate));
						eventStartDate = eventStartDate.AddMilliseconds(-eventStartTimezone);
					}

					// Same conversion for the end date. These UTC values become dtstart and dtend
					// in OnSetAlertClick, while txtTime keeps the unconverted text built earlier.
					if (eventsJToken[mImageNum]["eventEnd"] != null)
					{
						string eventEndDateStr = eventsJToken[mImageNum]["eventEnd"]["date"] != null ? eventsJToken[mImageNum]["eventEnd"]["date"].ToString() : "";
						string eventEndTimezoneStr = eventsJToken[mImageNum]["eventEnd"]["timezone"] != null ? eventsJToken[mImageNum]["eventEnd"]["timezone"].ToString() : "";
						DateTime.TryParseExact(eventEndDateStr, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out eventEndDate);
						int eventEndTimezone = Java.Util.TimeZone.GetTimeZone(eventEndTimezoneStr).GetOffset(TimeInMillis(eventEndDate));
						int userTimezone = timeZone.GetOffset(TimeInMillis(eventEndDate));
						eventEndDate = eventEndDate.AddMilliseconds(-eventEndTimezone);
					}
					//END CHECKING DATA
				}


				// SaveSafe is started from a new thread and posts its work back to the UI thread.
				// The popup restore therefore runs only after this method has returned.
				new Thread(new ThreadStart(delegate
				{
					SaveSafe(savedInstanceState);
				})).Start();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Down tints the icon, Cancel clears the tint, and Up clears it and opens the request
		/// activity. The receiving activity gets the module id, this event's id and the request
		/// list as an XML string, which must be deserialized as List&lt;CategoryReportRequest&gt;.
		/// </summary>
		public void OnimgReqRepTouch(object sender, View.TouchEventArgs e)
		{
			try
			{
				ImageView button = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down)
				{
					button.SetColorFilter(new Color(110, 215, 215), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					button.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
			
					button.ClearColorFilter();
					// XmlSerializer turns the static list into text so that it can travel as a
					// string intent extra.
					XmlSerializer xSerializer = new XmlSerializer(typeof(List<CategoryReportRequest>));
					StringBuilder output = new StringBuilder();
					using (TextWriter writer = new StringWriter(output))
					{
						xSerializer.Serialize(writer, requestReportList);
					}
					Intent assistantIntent = new Intent(Activity, typeof(RequestModuleContentActivity));
				
					// ReorderToFront brings an existing instance of the activity forward instead
					// of stacking a new one.
					assistantIntent.SetFlags(ActivityFlags.ReorderToFront);		              
					assistantIntent.PutExtra("moduleId", _moduleId);
					assistantIntent.PutExtra("contentId", idcontent);
					assistantIntent.PutExtra("reqList", output.ToString());

					this.StartActivity(assistantIntent);
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
    
		//Next and Prev
		public void OnNextEventTouch(object sender, EventArgs e)
		{
			try
			{
				// Moves the shared pager one page forward; the next button is not shown on the
				// last page.
				viewpg.CurrentItem = mImageNum + 1;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
		/// <summary>
		/// Opens the full-screen gallery with every image name of this event, including those
		/// beyond the three shown, serialized as XML. The "events" module type travels with the
		/// list.
		/// </summary>
		public void OnImageCLick(object sender, EventArgs e)
		{
			string moduleType = "events";
		
			XmlSerializer xSerializer = new XmlSerializer(typeof(List<string>));
			StringBuilder output = new StringBuilder();
			using (TextWriter writer = new StringWriter(output))
			{
				xSerializer.Serialize(writer, imageName);
			}
			Intent assistantIntent = new Intent(Activity, typeof(FullScreenGalleryActivity));
			assistantIntent.PutExtra("moduleType", moduleType);
			assistantIntent.PutExtra("imagesList", output.ToString());
			this.StartActivity(assistantIntent);
		}
		/// <summary>
		/// Moves the shared pager one page back; the previous button is Gone on the first page.
		/// </summary>
		public void OnPrevEventTouch(object sender, EventArgs e)
		{
			try
			{
				viewpg.CurrentItem = mImageNum - 1;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
		/// <summary>
		/// Searches the calendar provider for the calendar whose _id is "1". Within it, the event
		/// is added only when no event with _id equal to eventId exists yet. The stored times are
		/// the UTC-adjusted dates from OnActivityCreated. The "not found" toast appears only when
		/// no calendar with that id was found.
		/// </summary>
		private void OnSetAlertClick(object sender, EventArgs e)
		{
			try
			{
				bool opened = false;
				//Find The ID
				String[] projection = new String[] { "_id", "name" };
				Android.Net.Uri calendars = Android.Net.Uri.Parse("content://com.android.calendar/calendars");

				// Returns every calendar row with just the id and name columns. ManagedQuery ties
				// the cursor to the activity's lifecycle.
				ICursor managedCursor = Activity.ManagedQuery(calendars, projection, null, null, null);

				if (managedCursor.MoveToFirst())
				{
					String calName;
					String calId;
					int nameColumn = managedCursor.GetColumnIndex("name");
					int idColumn = managedCursor.GetColumnIndex("_id");
					do
					{
						calName = managedCursor.GetString(nameColumn);
						calId = managedCursor.GetString(idColumn);

						// Only the calendar whose id is the string "1" is used; all other rows are
						// skipped.
						if (calId == "1")
						{
							bool existsEvent = false;
							//GET existing EVENTS
							#region GET existing EVENTS
							Android.Net.Uri Events = CalendarContract.Events.ContentUri;
							string[] select = new string[] { "_id", "title", "dtstart" };
							// Restricts the rows to this calendar and sorts them by start time.
							// Only the id, title and start columns are read.
							ICursor cursor = Activity.ManagedQuery(Events, select, String.Format("calendar_id={0}", calId), null, "dtstart ASC");
							if (cursor.Count > 0)
							{
								if (cursor.MoveToFirst())
								{
									do
									{
										// Column 0 is "_id", the first entry of the select array,
										// so this matches the event by its own id.
										if (cursor.GetString(0) == eventId)
										{
											existsEvent = true;
									
											if (Utils.selectedLanguage == "it")
											{
												Toast.MakeText(Activity, "Questo evento è stato già aggiunto.", ToastLength.Long).Show();
											}
											else if (Utils.selectedLanguage == "en")
											{
												Toast.MakeText(Activity, "This event has already been added.", ToastLength.Long).Show();
											}
											// Leaves the event loop; existsEvent then prevents a
											// second insert.
											break;
										}
									}
									while (cursor.MoveToNext());
								}
							}
							#endregion
							if (!existsEvent)
							{
								//New EVENT
								ContentValues event1 = new ContentValues();
								event1.Put("calendar_id", calId);
								// The calendar row is given the event's id, which is how the
								// duplicate check above recognises it on a later tap.
								event1.Put("_id", eventId);
								event1.Put("title", txtBodyTitle.Text);
								event1.Put("description", txtLocation.Text + " - " + txtTime.Text);
								// dtstart and dtend are milliseconds since the epoch, taken from
								// the converted UTC values.
								event1.Put("dtstart", TimeInMillis(eventStartDate));
								event1.Put("dtend", TimeInMillis(eventEndDate));
								event1.Put("eventTimezone", Java.Util.TimeZone.Default.ID);

								Android.Net.Uri eventsUri = Android.Net.Uri.Parse("content://com.android.calendar/events");

								Android.Net.Uri url = Activity.ContentResolver.Insert(eventsUri, event1);
								if (Utils.selectedLanguage == "it")
								{
									Toast.MakeText(Activity, "Evento aggiunto", ToastLength.Long).Show();
								}
								else if (Utils.selectedLanguage == "en")
								{
									Toast.MakeText(Activity, "Event added", ToastLength.Long).Show();
								}
							}
							// Counts as handled whether or not the event already existed, so the
							// "no calendar" message is skipped in both cases.
							opened = true;
							break;
						}

					}
					while (managedCursor.MoveToNext());

				}
				// Reached when the cursor is empty or no calendar has id "1". The error text is
				// set only for "it" and "en".
				if (!opened)
				{
					if (Utils.selectedLanguage == "it")
					{
						errorCalendar = "Nessun app calendario presente";
					}
					else if (Utils.selectedLanguage == "en")
					{
						errorCalendar = "No calendar found to add the event";
					}
					Toast.MakeText(Activity, errorCalendar, ToastLength.Short).Show();
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
		/// <summary>
		/// Both flags stay false until InitializeLocationManager runs, so OnResume and the
		/// directions handler request no updates before then. _locationManager is also null until
		/// that point.
		/// </summary>
		bool gpsEnabled = false;
		bool networkEnabled = false;
		/// <summary>
		/// Re-registers this fragment for location updates from whichever providers were enabled
		/// when InitializeLocationManager last checked.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();
			if (gpsEnabled)
			{
				_locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0, this);
			}
			if (networkEnabled)
			{
				_locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, 0, 0, this);
			}
		}
		
		//Destory method for releasing the memory
		public override void OnDestroyView()
		{
			base.OnDestroyView();
			// Forces a garbage collection after the view hierarchy is released.
			GC.Collect();
		}
		/// <summary>
		/// The static context is cleared only when it still belongs to this fragment's activity,
		/// because another page may have replaced it since. The view fields are then set to null.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			if (context == Activity)
				context = null;
			try
			{
				if (imgItem != null)
				{
					imgItem = null;
				}
				if (txtSubTitle != null)
				{
					txtSubTitle = null;
				}
				if (txtImgDesc != null)
				{
					txtImgDesc = null;
				}
				if (txtLinkImg1 != null)
				{
					txtLinkImg1 = null;
				}
				if (txtBodyTitle != null)
				{
					txtBodyTitle = null;
				}
				if (txtLocation != null)
				{
					txtLocation = null;
				}
				if (txtTime != null)
				{
					txtTime = null;
				}
				GC.Collect();
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
		/// <summary>
		/// Treats the DateTime as UTC whatever its Kind, because subtracting two DateTimes ignores
		/// Kind. One day after the epoch gives 86,400,000. Fractions of a millisecond are cut off,
		/// and dates before 1970 give negative values.
		/// </summary>
		private static long TimeInMillis(DateTime dateTime)
		{
			var t = dateTime - jan1970;
			var milliseconds = (long)t.TotalMilliseconds;
			return milliseconds;
		}
		/// <summary>
		/// Down tints the icon, Cancel clears the tint, and Up clears it and either passes urlLink
		/// to Utils.shareText with the key "facebook" or, when the link is empty, shows
		/// messageNoImage. The other three share handlers follow the same pattern with their own
		/// key.
		/// </summary>
		private void OnFacebookTouch(object sender, View.TouchEventArgs e)
		{
			ImageView button = (ImageView)sender;
			try
			{
				if (e.Event.Action == MotionEventActions.Down)
				{
					button.SetColorFilter(Resources.GetColor(Resource.Color.callUsBottomColor), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					button.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					button.ClearColorFilter();
					if (!String.IsNullOrEmpty(urlLink))
					{
						Utils.shareText("facebook", urlLink, Activity);
					}
					else
					{
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show();
					}
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
		/// <summary>
		/// Same touch pattern as the other share handlers, using the share key "plus".
		/// </summary>
		private void OnGoogleTouch(object sender, View.TouchEventArgs e)
		{
			ImageView button = (ImageView)sender;
			try
			{
				if (e.Event.Action == MotionEventActions.Down)
				{
					button.SetColorFilter(Resources.GetColor(Resource.Color.callUsBottomColor), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					button.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					button.ClearColorFilter();
					if (!String.IsNullOrEmpty(urlLink))
					{
						Utils.shareText("plus", urlLink, Activity);
					}
					else
					{
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show();
					}
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
		/// <summary>
		/// Same touch pattern as the other share handlers, using the share key "linkedin".
		/// </summary>
		private void OnLinkedInTouch(object sender, View.TouchEventArgs e)
		{
			ImageView button = (ImageView)sender;
			try
			{
				if (e.Event.Action == MotionEventActions.Down)
				{
					button.SetColorFilter(Resources.GetColor(Resource.Color.callUsBottomColor), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					button.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					button.ClearColorFilter();
					if (!String.IsNullOrEmpty(urlLink))
					{
						Utils.shareText("linkedin", urlLink, Activity);
					}
					else
					{
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show();
					}
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
		/// <summary>
		/// Same touch pattern as the other share handlers, using the share key "twitter".
		/// </summary>
		private void OnTwitterTouch(object sender, View.TouchEventArgs e)
		{
			ImageView button = (ImageView)sender;
			try
			{
				if (e.Event.Action == MotionEventActions.Down)
				{
					button.SetColorFilter(Resources.GetColor(Resource.Color.callUsBottomColor), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					button.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					button.ClearColorFilter();
					if (!String.IsNullOrEmpty(urlLink))
					{
						Utils.shareText("twitter", urlLink, Activity);
					}
					else
					{
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show();
					}
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		private void OnUrlLinkTouch(object sender, View.TouchEventArgs e)
		{
			try
			{
				if (e.Event.Action == MotionEventActions.Down)
				{
					txtLinkImg1.SetTextColor(new Android.Graphics.Color(100, 100, 100));
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					txtLinkImg1.SetTextColor(Android.Graphics.Color.ParseColor("#ffffff"));
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					txtLinkImg1.SetTextColor(Android.Graphics.Color.ParseColor("#ffffff"));
					// Contains checks anywhere in the string, not only at the start.
					if (!urlLink.Contains("http://") && !urlLink.Contains("https://"))
					{
						urlLink = "http://" + urlLink;
					}            
					Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(urlLink));
					Activity.StartActivity(intent);
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		//MAPS 
		//map
		private void OnGetDirectionsTouch(object sender, View.TouchEventArgs e)
		{
			// On Up, the picture is swapped for the map, the location text is geocoded, and the
			// first result becomes the route destination. A one-second timer then counts down 30
			// seconds behind a wait dialog while the location manager and a new map fragment are
			// set up. The route itself is drawn later, from OnLocationChanged.
			ImageView button = (ImageView)sender;
			try
			{
				if (e.Event.Action == MotionEventActions.Down)
				{
					button.SetColorFilter(Resources.GetColor(Resource.Color.callUsBottomColor), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					button.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					button.ClearColorFilter();
					String errMsg = "Error ";
					pictureLayout.Visibility = ViewStates.Gone;
					mapDirections.Visibility = ViewStates.Visible;

					//adding the position to the Map
					marker = new MarkerOptions();

					// Takes the first geocoding result. A null or empty list throws here, and the
					// outer catch logs it and ends the handler with the map already visible.
					LatLng lt = GetLocations(txtLocation.Text, out errMsg)[0];
					marker.SetPosition(lt);



					LatLng m = marker.Position;
					string latAdress = m.Latitude.ToString();
					string lonAdress = m.Longitude.ToString();

					string title = marker.Title;

					adress = txtLocation.Text;
					lat_finish = System.Convert.ToDouble(latAdress);
					lon_finish = System.Convert.ToDouble(lonAdress);
		
					_timer = new System.Timers.Timer();
					// Ticks every 1000 ms; OnTimedEvent stops the timer after 30 ticks.
					_timer.Interval = 1 * 1000; // 1 seconds

					_timer.Elapsed += (sender1, e1) => OnTimedEvent(sender1, e1);

					_countSeconds = 30;

					_timer.Enabled = true;

					// These calls run only on later taps, after InitializeLocationManager has set
					// the flags and the manager.
					if (gpsEnabled)
						_locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0, this);
					if (networkEnabled)
						_locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, 0, 0, this);

					try
					{
						// Looks up the map fragment by the "map" tag that InitMap gives it. On the
						// first tap no such fragment exists yet, so the null access throws and is
						// swallowed, and _map stays unset. Only a fragment committed by an earlier
						// InitMap can be found here.
						var mapFragment = (SupportMapFragment)Activity.SupportFragmentManager.FindFragmentByTag("map");
						_map = mapFragment.Map;

						if (_map == null)
						{
							Console.WriteLine("The _map cannot be null!");
						}

						SetupMapIfNeeded();
					}
					catch (Exception)
					{
						
					}

					// Dismissed either by updateCameraView when a route is framed or by
					// OnTimedEvent when the countdown reaches zero.
					progressDialog1 = ProgressDialog.Show(Activity, "", "Attendere (massimo 30 secondi)", false);

					// Sets the provider flags and registers for updates, so OnLocationChanged can
					// start feeding ShowRoute.
					InitializeLocationManager();

					// Replaces the map container with a new map fragment tagged "map", ready for
					// the lookup on the next tap.
					InitMap();
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}

		}

		/// <summary>
		/// Sends the location text to the Google Maps geocode XML service and returns one LatLng
		/// per result element. It returns null when there is no connection, on a non-OK HTTP
		/// status, on an empty body, on a status element other than "ok", or on any exception;
		/// errMsg describes the first four cases.
		/// </summary>
		public List<LatLng> GetLocations(string location, out string errMsg)
		{
			errMsg = "";
			List<LatLng> points = null;
			// The address text is appended to the query string as it is.
			var request = (HttpWebRequest)WebRequest.Create("http://maps.google.com/maps/api/geocode/xml?address=" + location + "&sensor=true");
			request.ContentType = "text/xml";
			request.Method = "GET";
			try
			{
				if (Utils.testForInternet())
				{
					using (var response = request.GetResponse() as HttpWebResponse)
					{
						if (response.StatusCode != HttpStatusCode.OK)
						{
							errMsg += "Server returned status code:" + response.StatusCode;
						}
						else
						{
							using (var reader = new StreamReader(response.GetResponseStream()))
							{
								var content = reader.ReadToEnd();
								if (string.IsNullOrEmpty(content))
								{
									errMsg += "Response is empty";
								}
								else
								{
									var doc = new XmlDocument();
									doc.LoadXml(content);
									// The status check ignores letter case. On failure, points is
									// still null, and that is what the caller receives.
									if (!doc.GetElementsByTagName("status")[0].InnerText.ToLower().Equals("ok"))
									{
										errMsg += "Location could not be found!";
										return points;
									}

									// Insert Places
									points = new List<LatLng>();
									foreach (XmlNode node in doc.GetElementsByTagName("result"))
									{
										// Reads latitude from the first child and longitude from
										// the last child of geometry/location.
										XmlNode current = node.SelectSingleNode("./geometry/location");
										string lat = current.FirstChild.InnerText;
										string log = current.LastChild.InnerText;
										double l1 = 0;
										// Both values are parsed with the invariant culture,
										// accepting a sign and a decimal point. A value that fails
										// to parse stays 0.
										var result = double.TryParse(lat, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out l1);
										double l2 = 0;
										result = double.TryParse(log, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out l2);
										var point = new LatLng(l1, l2);
										points.Add(point);
									}
								}
							}
						}
					}
				}
				else
				{
					errMsg += "No internet";
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
			return points;
		}


		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread, so the message is posted to
		/// the UI thread. When the countdown reaches 0 the dialog is closed, the warning appears
		/// only if no route was framed, and the timer stops. Any exception here is swallowed.
		/// </summary>
		void OnTimedEvent(System.Object sender, System.Timers.ElapsedEventArgs e)
		{
			try
			{
				_countSeconds--;

				if (_countSeconds == 0)
				{
					progressDialog1.Dismiss();

					if (!found)
					{

						Activity.RunOnUiThread(() =>
						{
							Utils.displayMessage("Attenzione", "Google maps ha bisogno di accedere alla tua posizione. " +
								 "Fare in modo che i servizi di localizzazione è attivata per favore.", Activity);
						});
					}
					_timer.Stop();
				}
			}
			catch
			{
			}
		}


		/// <summary>
		/// Provider checks run in separate try blocks, so a failure on one provider leaves its flag
		/// false without affecting the other. Updates use a 0 ms interval and 0 m distance, which
		/// asks for every fix the provider reports.
		/// </summary>
		private void InitializeLocationManager()
		{
			_locationManager = (LocationManager)Activity.GetSystemService(Context.LocationService);

			try
			{
				gpsEnabled = _locationManager.IsProviderEnabled(LocationManager.GpsProvider);
			}
			catch (Exception) { }
			try
			{
				networkEnabled = _locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
			}
			catch (Exception) { }

			if (gpsEnabled)
				_locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0, this);
			if (networkEnabled)
				_locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, 0, 0, this);
		}


		/// <summary>
		/// Builds a normal map with zoom controls and a compass and puts it in the Resource.Id.map
		/// container under the "map" tag. Commit is not immediate, so the new fragment cannot be
		/// found by tag in the same call.
		/// </summary>
		private void InitMap()
		{
			try
			{

				var co = new GoogleMapOptions().InvokeMapType(GoogleMap.MapTypeNormal).InvokeZoomControlsEnabled(true).InvokeCompassEnabled(true);

				Android.Support.V4.App.FragmentTransaction fragmentTx = Activity.SupportFragmentManager.BeginTransaction();

				var mapFragment = SupportMapFragment.NewInstance(co);
				fragmentTx.Replace(Resource.Id.map, mapFragment, "map");
				fragmentTx.Commit();

				GC.Collect();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Requests a route from the current location to the stored destination, decodes its
		/// overview polyline, replaces the previous route line and frames the route bounds. Every
		/// error here is either shown as a message or swallowed.
		/// </summary>
		void ShowRoute()
		{
			try
			{
				// ToString uses the current culture, which may give a decimal comma; replacing it
				// with a point gives, for example, 45,5 -> 45.5 for the query.
				var lat1s = _currentLocation.Latitude.ToString().Replace(",", ".");
				var lon1s = _currentLocation.Longitude.ToString().Replace(",", ".");
				var lat2s = lat_finish.ToString().Replace(",", ".");
				var lon2s = lon_finish.ToString().Replace(",", ".");


				var request = (HttpWebRequest)WebRequest
								 .Create("\t\t\t\t\t\t\t\t"
										 + "http://maps.googleapis.com/maps/api/directions/xml?"
										 + "origin=" + lat1s + "," + lon1s
										 + "&destination=" + lat2s + "," + lon2s
										 + "&sensor=true&alternatives=false"
								  );

				request.ContentType = "text/xml";
				request.Method = "GET";

				using (var response = request.GetResponse() as HttpWebResponse)
				{
					if (response.StatusCode != HttpStatusCode.OK)
						Utils.displayMessage("Error fetching data", "Server returned status code:" + response.StatusCode, Activity);
					else
					{
						using (var reader = new StreamReader(response.GetResponseStream()))
						{
							var content = reader.ReadToEnd();
							if (string.IsNullOrEmpty(content))
								Utils.displayError("Response is empty:", Activity);
							else
							{
								var doc = new XmlDocument();
								doc.LoadXml(content);

								if (!doc.GetElementsByTagName("status")[0].InnerText.ToLower().Equals("ok"))
								{
									Utils.displayError("Route could not be found", Activity);
									return;
								}

								// Only the first route's overview_polyline is used, decoded into
								// map points by Utils.DecodePolylinePoints.
								var points = Utils.DecodePolylinePoints(doc.GetElementsByTagName("route")[0].SelectSingleNode("./overview_polyline").FirstChild.InnerText).ToArray<LatLng>();

								// Removing the old line first keeps a single route on the map
								// across repeated location updates.
								if (route != null)
									route.Remove();

								using (var plo = new PolylineOptions().InvokeColor(-0x10000).InvokeWidth(2))
								{
									plo.Add(points);
									route = _map.AddPolyline(plo);
								}

								// Uses the first bounds element in the document, which
								// updateCameraView reads as two corners.
								var bounds = doc.GetElementsByTagName("bounds")[0];
								updateCameraView(bounds);
							}

						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Reads the first child of the bounds node as northeast and the last child as southwest;
		/// in each, the first child is latitude and the last is longitude. The wait dialog is
		/// closed and found is set before the camera moves. Any error is shown with its message and
		/// stack trace.
		/// </summary>
		void updateCameraView(XmlNode boundsNode)
		{
			try
			{
				var northeast = boundsNode.FirstChild;
				var lat1 = northeast.FirstChild;
				var lon1 = northeast.LastChild;

				var southwest = boundsNode.LastChild;
				var lat2 = southwest.FirstChild;
				var lon2 = southwest.LastChild;

				double l1 = 0;
				var result = double.TryParse(lat1.InnerText, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out l1);
				double l2 = 0;
				result = double.TryParse(lon1.InnerText, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out l2);
				double l3 = 0;
				result = double.TryParse(lat2.InnerText, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out l3);
				double l4 = 0;
				result = double.TryParse(lon2.InnerText, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out l4);

				var ne = new LatLng(l1, l2);
				var sw = new LatLng(l3, l4);

				LatLngBounds _bounds = new LatLngBounds(ne, sw);


				Display display = Activity.WindowManager.DefaultDisplay;
				float DeviceWidth = display.Width;
				// The usable height excludes the status bar; getStatusBarHeight returns 0 when
				// that value is unavailable.
				float DeviceHeight = display.Height - getStatusBarHeight();

				progressDialog1.Dismiss();
				found = true;
				// Fits the bounds into the usable display size with 20 pixels of padding.
				using (var cu = CameraUpdateFactory.NewLatLngBounds(_bounds, (int)DeviceWidth, (int)DeviceHeight, 20))
				{
					_map.MoveCamera(cu);
				}
			}
			catch (Exception ex)
			{
				Utils.displayError(ex.Message + "   ---   " + ex.StackTrace, Activity);
			}
		}
		/// <summary>
		/// Does nothing until _map has been assigned. Clears every marker and line, adds the
		/// draggable destination marker titled with the address, and centres the camera on it at
		/// zoom 15.
		/// </summary>
		private void SetupMapIfNeeded()
		{

			try
			{
				if (_map != null)
				{
					_map.Clear();
					using (MarkerOptions markerOpt1 = new MarkerOptions())
					{
						markerOpt1.SetPosition(new LatLng(lat_finish, lon_finish));
						markerOpt1.SetTitle(adress);
						markerOpt1.SetSnippet("Fine");
						markerOpt1.Draggable(true);
						_map.AddMarker(markerOpt1);
					}
					using (Android.Gms.Maps.CameraUpdate cu = Android.Gms.Maps.CameraUpdateFactory.NewLatLngZoom(new LatLng(lat_finish, lon_finish), 15))
					{
						_map.MoveCamera(cu);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Each update adds another green start marker at the reported position and then calls
		/// ShowRoute, which replaces only the route line. The markers therefore pile up while the
		/// line is always the latest route.
		/// </summary>
		public void OnLocationChanged(Android.Locations.Location location)
		{
			try
			{
				_currentLocation = location;
				if (_currentLocation == null)
				{
					Console.WriteLine("Unable to determine your location.");
				}
				else
				{
					using (MarkerOptions markerOpt1 = new MarkerOptions())
					{
						markerOpt1.SetPosition(new LatLng(_currentLocation.Latitude, _currentLocation.Longitude));
						markerOpt1.SetTitle("La mia posizione");
						markerOpt1.SetSnippet("Inizio");
						markerOpt1.Draggable(true);
						markerOpt1.InvokeIcon(BitmapDescriptorFactory.DefaultMarker(BitmapDescriptorFactory.HueGreen));
						_map.AddMarker(markerOpt1);
					}
					ShowRoute();
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Required by ILocationListener; provider and status changes are ignored.
		/// </summary>
		public void OnProviderDisabled(string provider)
		{
		}

		public void OnProviderEnabled(string provider)
		{
		}

		public void OnStatusChanged(string provider, Availability status, Bundle extras)
		{
		}

		/// <summary>
		/// Looks up the system dimension by name and returns 0 when the identifier is not found.
		/// </summary>
		private int getStatusBarHeight()
		{
			int result = 0;
			int resourceId = Resources.GetIdentifier("status_bar_height", "dimen", "android");
			if (resourceId > 0)
			{
				result = Resources.GetDimensionPixelSize(resourceId);
			}
			return result;
		}
		/// <summary>
		/// Inflates a fresh popup on every call and reassigns the shared fields, so OnBtnOkClick,
		/// OnSaveInstanceState and SaveSafe always use the latest dialog. Labels are localised, the
		/// fields are prefilled from the stored user profile, and handlers are attached. The dialog
		/// cannot be closed by touching outside it.
		/// </summary>
		private void OnConfirmationClick(object sender, EventArgs e)
		{
			try
			{
				View v = ((LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.eventsModulePopup, null, false);
				popupContentLayout = v.FindViewById<LinearLayout>(Resource.Id.popupContentLayout);
				txtName = v.FindViewById<EditText>(Resource.Id.txtName);
				txtAddress = v.FindViewById<EditText>(Resource.Id.txtAddress);
				txtMobile = v.FindViewById<EditText>(Resource.Id.txtMobile);
				txtEmail = v.FindViewById<EditText>(Resource.Id.txtEmail);
				editDate = v.FindViewById<TextView>(Resource.Id.editDate);
				editHour = v.FindViewById<TextView>(Resource.Id.editHour);
				sexMChBox = v.FindViewById<CheckBox>(Resource.Id.sexMCheckBox);
				sexFChBox = v.FindViewById<CheckBox>(Resource.Id.sexFCheckBox);
				btnPopupOk = v.FindViewById<Button>(Resource.Id.btnPopupOk);
				btnPopupCancel = v.FindViewById<Button>(Resource.Id.btnPopupCancel);
				txtNrPeople = v.FindViewById<EditText>(Resource.Id.txtNrPeople);
				txtDetails = v.FindViewById<EditText>(Resource.Id.txtDetails);

				//Texview matching the chars of the textboxes
				TextView txtNameMatch = v.FindViewById<TextView>(Resource.Id.txtNameMatch);
				TextView txtAddressMatch = v.FindViewById<TextView>(Resource.Id.txtAddressMatch);
				TextView txtPhoneMatch = v.FindViewById<TextView>(Resource.Id.txtPhoneMatch);
				TextView txtEmailMatch = v.FindViewById<TextView>(Resource.Id.txtEmailMatch);
				TextView txtSexMatch = v.FindViewById<TextView>(Resource.Id.txtSexMatch);
				TextView txtNrMatch = v.FindViewById<TextView>(Resource.Id.txtNrMatch);
				TextView txtDateMatch = v.FindViewById<TextView>(Resource.Id.txtDateMatch);
				TextView txtHourMatch = v.FindViewById<TextView>(Resource.Id.txtHourMatch);
				LinearLayout linPeople = v.FindViewById<LinearLayout>(Resource.Id.linearPeopleNr);

				txtName.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);
				editDate.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);
				editHour.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);
				txtAddress.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);
				txtMobile.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);
				txtEmail.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);
				txtNrPeople.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);
				txtDetails.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);

				btnPopupOk.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);
				btnPopupCancel.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);

				if (Utils.selectedLanguage == "it")
				{
					txtNameMatch.Text = "*Inserisci Nome";
					txtAddressMatch.Text = "*Inserisci Indirizzo";
					txtPhoneMatch.Text = "*Inserisci Telefono";
					txtEmailMatch.Text = "*Inserisci Email";
					txtSexMatch.Text = "*Genere";
					txtNrMatch.Text = "*Numero di Persone";
					txtDetails.Hint = " Nota";
					btnPopupCancel.Text = "Esci";
					txtDateMatch.Text = "*Data";
					txtHourMatch.Text = "*Ora";
				}
				else if (Utils.selectedLanguage == "en")
				{
					txtNameMatch.Text = "*Insert Name";
					txtAddressMatch.Text = "*Insert Address";
					txtPhoneMatch.Text = "*Insert Phone";
					txtEmailMatch.Text = "*Insert Email";
					txtSexMatch.Text = "*Gender";
					txtNrMatch.Text = "*Number of People";
					txtDetails.Hint = " Note";
					btnPopupCancel.Text = "Cancel";
					txtDateMatch.Text = "*Date";
					txtHourMatch.Text = "*Hour";
				}

				// The two handlers keep the boxes mutually exclusive.
				sexMChBox.CheckedChange += OnSexMCheckChanged;
				sexFChBox.CheckedChange += OnSexFCheckChanged;

				// Prefill happens only when the stored profile object exists and has values.
				// Missing keys leave their fields as the layout defines them.
				if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject.HasValues)
				{
					if (Utils.userInfoJsonObject["email"] != null)
					{
						txtEmail.Text = Utils.userInfoJsonObject["email"].ToString();
					}
					if (Utils.userInfoJsonObject["mobileNumber"] != null)
					{
						txtMobile.Text = Utils.userInfoJsonObject["mobileNumber"].ToString();
					}
					if (Utils.userInfoJsonObject["name"] != null)
					{
						txtName.Text = Utils.userInfoJsonObject["name"].ToString();
					}
					if (Utils.userInfoJsonObject["address"] != null)
					{
						txtAddress.Text = Utils.userInfoJsonObject["address"].ToString();
					}
					if (Utils.userInfoJsonObject["gender"] != null)
					{
						string gen = Utils.userInfoJsonObject["gender"].ToString();
						// Setting one box next fires its handler, which clears the other box.
						// gender is set only for the exact values "male" and "female".
						sexMChBox.Checked = false;
						if (gen.Equals("male"))
						{
							sexMChBox.Checked = true;
							gender = gen;
						}
						else if (gen.Equals("female"))
						{
							sexFChBox.Checked = true;
							gender = gen;
						}
					}
				}

	
			
				AlertDialog popupWindowPin = new AlertDialog.Builder(Activity).Create();
				// A transparent window background lets the inflated layout define the visible
				// shape.
				popupWindowPin.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				popupWindowPin.SetCanceledOnTouchOutside(false);
				// The view is set with zero spacing on every side.
				popupWindowPin.SetView(v, 0, 0, 0, 0);

				btnPopupOk.Click += (sender2, e2) =>
				{
					OnBtnOkClick(sender2, e2, popupWindowPin);
				};

				editDate.Click += (senderD, eD) =>
				{
					OnShowTimeClick(senderD, eD, "date");
				};
				editHour.Click += (senderH, eH) =>
				{
					OnShowTimeClick(senderH, eH, "hour");
				};



				btnPopupCancel.Click += (sender4, e4) =>
				{
					OnBtnCancelClick(sender4, e4, popupWindowPin);
				};
				// Fires for every kind of closing, including Cancel and a successful submit.
				popupWindowPin.DismissEvent += (sender1, e1) =>
				{
					popIsShowing = false;
				};
				popupWindowPin.Show();
				// Set after Show, so a restore from saved state reopens the dialog with this flag
				// true again.
				popIsShowing = true;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

			
		/// <summary>
		/// Runs on every change, including when the box is unchecked. The female handler is
		/// detached while the female box is cleared, so the two handlers do not call each other in
		/// a loop.
		/// </summary>
		private void OnSexMCheckChanged(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			try
			{
				sexFChBox.CheckedChange -= OnSexFCheckChanged;
				sexFChBox.Checked = false;
				sexFChBox.CheckedChange += OnSexFCheckChanged;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Mirror of OnSexMCheckChanged: clears the male box with its handler detached.
		/// </summary>
		private void OnSexFCheckChanged(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			try
			{
				sexMChBox.CheckedChange -= OnSexMCheckChanged;
				sexMChBox.Checked = false;
				sexMChBox.CheckedChange += OnSexMCheckChanged;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Closes the dialog, which also clears popIsShowing through the dismiss event.
		/// </summary>
		private void OnBtnCancelClick(object sender, EventArgs e, AlertDialog popupWindowConfirm)
		{
			try
			{
				Console.WriteLine("Cancel");
				popupWindowConfirm.Dismiss();
				txtMobile.SetBackgroundDrawable(new ColorDrawable(Color.AliceBlue));
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
	
		/// <summary>
		/// One dialog layout holds both pickers, and the one that does not match type is hidden. On
		/// Ok, the date is written as invariant "yyyy-MM-dd", and the time as the hour without
		/// padding and the minute padded to two digits, so 9 and 5 give "9:05". Italian switches
		/// the time picker to 24-hour mode.
		/// </summary>
		private void OnShowTimeClick(object sender, EventArgs e, string type)
		{
			AlertDialog.Builder alert = new AlertDialog.Builder(Activity);
			AlertDialog builder = alert.Create();
			View inflate = ((LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.date_time_picker, null, false);
			builder.SetView(inflate, 0, 0, 0, 0);
			Button btnOk = inflate.FindViewById<Button>(Resource.Id.btnGalleryOk);
			Button btnCancel = inflate.FindViewById<Button>(Resource.Id.btnGalleryCancel);
			TimePicker orderTimePicker = inflate.FindViewById<TimePicker>(Resource.Id.orderTimePicker);
			DatePicker orderDatePicker = inflate.FindViewById<DatePicker>(Resource.Id.orderDatePicker);
			if (Utils.selectedLanguage == "it")
			{
				btnCancel.Text = "Esci";
				orderTimePicker.SetIs24HourView(Java.Lang.Boolean.True);
			}
			else if (Utils.selectedLanguage == "en")
			{
				btnCancel.Text = "Cancel";
			}

			switch (type)
			{

				case "date":
					{
						orderTimePicker.Visibility = ViewStates.Gone;
						break;
					}
				case "hour":
					{
						orderDatePicker.Visibility = ViewStates.Gone;
						break;
					}
			}

			btnOk.Click += (senderOk, eOk) =>
			{
				switch (type)
				{
					case "date":
						{
							editDate.Text = orderDatePicker.DateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
							break;
						}
					case "hour":
						{
							editHour.Text = orderTimePicker.CurrentHour + ":" + orderTimePicker.CurrentMinute.ToString().PadLeft(2, '0');
							break;
						}
				}
				builder.Dismiss();
			};
			btnCancel.Click += (senderC, eC) =>
			{
				builder.Dismiss();
			};
			builder.Show();
			// -1 and -2 are Android's MATCH_PARENT and WRAP_CONTENT, so the dialog is full width
			// and as tall as its content.
			builder.Window.SetLayout(-1, -2); //x y resize

		}

		/// <summary>
		/// Checks the fields in a fixed order and stops at the first problem: name, address, phone,
		/// email (empty, then format), gender, number of people. Empty text fields get a red hint,
		/// and the other problems show an error dialog. Date and hour are passed on without being
		/// checked. The send runs on a thread-pool thread behind a progress dialog.
		/// </summary>
		private void OnBtnOkClick(object sender, EventArgs e, AlertDialog popupWindowConfirm)
		{
			try
			{
				string nrOfPeopleStr = txtNrPeople.Text;
				string detailsStr = txtDetails.Text;

				var nameMatch = "";
				var addressMatch = "";
				var mobileMatch = "";
				var emailMatch = "";
				var emailInvalidMatch = "";
				var sexMatch = "";
				var nrPeopleMatch = "";
				if (Utils.selectedLanguage == "it")
				{
					nameMatch = "Compilare il Nome";
					addressMatch = "Compilare il Indirizzo";
					mobileMatch = "Compilare il Telefono";
					emailMatch = "Compilare il Email";
					emailInvalidMatch = "Inserire una Email valida";
					sexMatch = "Selezionare il genere";
					nrPeopleMatch = "Inserire N° pers.";
				}
				else if (Utils.selectedLanguage == "en")
				{
					nameMatch = "Fill in the Name";
					addressMatch = "Fill in the address";
					mobileMatch = "Fill in the Phone";
					emailMatch = "Fill in the Email";
					emailInvalidMatch = "Enter a valid Email ";
					sexMatch = "Select the gendere";
					nrPeopleMatch = "Insert N° pers.";
				}

				// Values are trimmed, so text made only of spaces counts as empty.
				string insertedEmail = txtEmail.Text.Trim();
				string insertedMobile = txtMobile.Text.Trim();
				string insertedName = txtName.Text.Trim();
				string insertedAddress = txtAddress.Text.Trim();
				string insertedDate = editDate.Text.Trim();
				string insertedHour = editHour.Text.Trim();

				RegexUtilities util = new RegexUtilities();

				if (String.IsNullOrEmpty(insertedName))
				{
					txtName.Hint = nameMatch;
					txtName.SetHintTextColor(Android.Graphics.Color.ParseColor("#ff0000"));
					return;
				}

				if (String.IsNullOrEmpty(insertedAddress))
				{
					txtAddress.Hint = addressMatch;
					txtAddress.SetHintTextColor(Android.Graphics.Color.ParseColor("#ff0000"));
					return;
				}
				if (String.IsNullOrEmpty(insertedMobile))
				{
					txtMobile.Hint = mobileMatch;
					txtMobile.SetHintTextColor(Android.Graphics.Color.ParseColor("#ff0000"));
					return;
				}
				if (String.IsNullOrEmpty(insertedEmail))
				{
					txtEmail.Hint = emailMatch;
					txtEmail.SetHintTextColor(Android.Graphics.Color.ParseColor("#ff0000"));
					return;
				}
				else
				{
					if (!util.IsValidEmail(insertedEmail))
					{
						Utils.displayError(emailInvalidMatch, Activity);
						return;
					}
				}
				if (!sexMChBox.Checked && !sexFChBox.Checked)
				{
					Utils.displayError(sexMatch, Activity);
					return;
				}
				if (String.IsNullOrEmpty(nrOfPeopleStr))
				{
					txtNrPeople.Hint = nrPeopleMatch;
					txtNrPeople.SetHintTextColor(Android.Graphics.Color.ParseColor("#ff0000"));
					return;
				}
				// The check above guarantees that one box is checked, so anything other than male
				// is female.
				gender = sexMChBox.Checked ? "male" : "female";

				ProgressDialog progressDialog1 = ProgressDialog.Show(Activity, "", "Attendere", false);
				// Network work runs off the UI thread, and the dialogs are closed through
				// RunOnUiThread.
				ThreadPool.QueueUserWorkItem((state) =>
				{
					try
					{
						// Cleared before the send so that a state save during the request does not
						// reopen the popup.
						popIsShowing = false;
						if (!Utils.testForInternet())
						{
							progressDialog1.Dismiss();
							Utils.displayMessage("Attenzione!", "Nessun accesso a internet.", Activity);
							return;
						}
						PostEventConfirmation(insertedName, insertedAddress, insertedMobile, insertedEmail, gender, nrOfPeopleStr, detailsStr, insertedDate, insertedHour);
						Activity.RunOnUiThread(() =>
						{
							progressDialog1.Dismiss();
							popupWindowConfirm.Dismiss();
						});
					}
					catch (Exception ex)
					{
						Utils.writeToDeviceLog(ex);
						Activity.RunOnUiThread(() =>
						{
							progressDialog1.Dismiss();
							// On failure the popup stays open, so the flag is set again and a
							// later state save keeps its contents.
							popIsShowing = true;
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
		/// Captions are set only for "it" and "en"; other languages keep the layout's text.
		/// </summary>
		private void ChangeLanguage()
		{
			if (Utils.selectedLanguage == "it")
			{
				buttonAlert.Text = "Impostazione Avviso";
				buttonConfirmation.Text = "Conferma la tua Participazione";
			}
			else if (Utils.selectedLanguage == "en")
			{
				buttonAlert.Text = "Set Alert";
				buttonConfirmation.Text = "Confirm Participation";
			}
		}
		/// <summary>
		/// POSTs the confirmation as JSON to the event confirmation URL built from eventId and the
		/// user id, and parses the reply as a JSON object. It then downloads the user profile again
		/// and stores it both in the cache file and in Utils.userInfoJsonObject, so the next popup
		/// is prefilled with the new data. The date and hour arguments are not part of the body.
		/// </summary>
		private void PostEventConfirmation(String name, string address, String phone, string email, String genders, String nrpeopleText, string note, string date, string hour)
		{
			try
			{
				var httpWebRequestUpload = (HttpWebRequest)WebRequest.Create(Consts.EVENT_CONFIRMATION + eventId + "/" + Utils.userId);
				httpWebRequestUpload.ContentType = "application/json";
				httpWebRequestUpload.Method = "POST";
				int nrpeople = 0;
				if(!String.IsNullOrEmpty(nrpeopleText)) {
					// "3" gives 3. Non-numeric text throws FormatException, which the catch below
					// rethrows to OnBtnOkClick.
					nrpeople = Int32.Parse(nrpeopleText);
				}
				using (var streamWriter = new StreamWriter(httpWebRequestUpload.GetRequestStream()))
				{
					// The body is built by hand. User text is written as escaped JSON strings,
					// and peopleNumber is written as a bare number.
					string json = "{\"name\":" + Newtonsoft.Json.JsonConvert.ToString(name)
						+ ",\"address\":" + Newtonsoft.Json.JsonConvert.ToString(address)
						+ ",\"mobileNumber\":" + Newtonsoft.Json.JsonConvert.ToString(phone)
						+ ",\"email\":" + Newtonsoft.Json.JsonConvert.ToString(email)
						+ ",\"gender\":" + Newtonsoft.Json.JsonConvert.ToString(genders)
						+ ",\"peopleNumber\":" + nrpeople
						+ ",\"note\":" + Newtonsoft.Json.JsonConvert.ToString(note)

						+ "}";
					streamWriter.Write(json);
					streamWriter.Flush();
					streamWriter.Close();
					// HttpWebRequest.GetResponse throws a WebException for error statuses, and
					// that exception's text is what the catch below searches for "Bad Request".
					var httpResponseDownload = (HttpWebResponse)httpWebRequestUpload.GetResponse();
					using (var streamReaderDownload = new StreamReader(httpResponseDownload.GetResponseStream()))
					{
						var jsonEventConfirmation = JObject.Parse(streamReaderDownload.ReadToEnd());
					}
				
				}
				// The profile is refreshed only after the confirmation request has succeeded, and
				// an empty reply leaves the cached profile unchanged.
				string jsonuserInfoStr = Api.getJsonStringFromWebService(Consts.API_POST_USER_URL + "/" + Utils.userId);
				if (!String.IsNullOrEmpty(jsonuserInfoStr))
				{
					System.IO.File.WriteAllText(Utils.PersonalFolder + "/userInfoJson.txt", jsonuserInfoStr);
					Utils.userInfoJsonObject = JObject.Parse(jsonuserInfoStr);
				}
			}
			catch(Exception ex) {
				// Logs the full exception text before the Bad Request check and the rethrow.
				Utils.writeToDeviceLog(ex.ToString());
				// An HTTP 400 from the server is treated as an already-confirmed participation.
				// All failures are logged and passed on to the caller.
				if(ex.ToString().Contains("Bad Request")){
					Utils.displayError("Partecipazione all’evento già confermata!", Activity);
				}
				throw;
			}



		}

		/// <summary>
		/// Filled in OnActivityCreated and read by OnImageCLick; it stays null when the page index
		/// is outside the event array.
		/// </summary>
		private System.Collections.Generic.List<string> imageName; 
	}



}

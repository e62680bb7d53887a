/*
 * Shows one event from a shared JSON array as a page of a ViewPager. newInstance puts the array,
 * pager, activity and request settings in static fields and passes only the page index through the
 * fragment's arguments. OnCreate reads the index back, and OnActivityCreated fills in the texts,
 * up to three images, the neighbouring titles and the parsed start and end times. Taps open a
 * gallery, a link, share targets or a request screen, add a calendar event, or open a confirmation
 * popup whose fields survive recreation through OnSaveInstanceState and SaveSafe, with the
 * confirmation posted as JSON on a pool thread. A directions path geocodes the location text,
 * listens for device fixes and draws a route on a map fragment.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using System.Timers;
using System.Xml;
using System.IO;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Java.Util;
using Bugsnag.Android;
using EventArgs = System.EventArgs;
using Fragment = Android.Support.V4.App.Fragment;
using Math = System.Math;
using Timer = System.Timers.Timer;
using Android.Support.V4.View;
using Newtonsoft.Json.Linq;

namespace LorlaRo
{
	/// <summary>
	/// Implements ILocationListener so the fragment itself can be handed to
	/// LocationManager.RequestLocationUpdates, and OnLocationChanged then drives the marker and
	/// route drawing for each fix.
	/// </summary>
	class EventsModuleFragment : Android.Support.V4.App.Fragment, ILocationListener
	{
		/// <summary>
		/// Index of this page's event in eventsJToken and also the pager position used by the
		/// previous/next handlers. It is read from the arguments in OnCreate and is -1 when the
		/// fragment has none.
		/// </summary>
		private int mImageNum;

		/// <summary>
		/// Bundle key under which newInstance stores the index and OnCreate reads it back.
		/// </summary>
		private static String IMAGE_DATA_EXTRA = "resId";
		private ImageView imgItem;
		private TextView txtSubTitle, txtImgDesc, txtBodyTitle, txtLocation, txtTime, txtHour, txtBodyText, txtPrevtitle, txtnextTitle;
		private RelativeLayout imageLayoutClick;
		private ImageView locationdirections;
		private LinearLayout layoutConferma, layoutTitle;
		private Button buttonAlert, buttonConfirmation;
		private LinearLayout contentLayout, shareLayout;
		private RelativeLayout mapDirections;
		private LinearLayout pictureLayout;
		/// <summary>
		/// Static, so it is shared by every page. Each newInstance call overwrites it, together
		/// with viewpg, eventsJToken, _moduleId, requestReportList and showRequest, and every page
		/// then uses the values from the latest call.
		/// </summary>
		private static Activity context;
		private ImageView imgFace, imgGoogle, imgLink, imgTwit, imgNext, imgPrev;
		private static ViewPager viewpg;
		/// <summary>
		/// JSON array of events. Each element is read by keys such as "id", "title", "images",
		/// "url", "bodyTitle", "location", "bodyText", "canConfirm", "eventStart" and "eventEnd".
		/// </summary>
		private static JToken eventsJToken;
		private String urlLink;
		/// <summary>
		/// Calendar start and end, parsed from the event and shifted by their zone's offset in
		/// OnActivityCreated. OnSetAlertClick turns them into epoch milliseconds for the inserted
		/// calendar row.
		/// </summary>
		private DateTime eventStartDate, eventEndDate;
		/// <summary>
		/// Epoch reference used by TimeInMillis; subtracting it from a DateTime gives milliseconds
		/// since the Unix epoch.
		/// </summary>
		private static readonly DateTime jan1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		private JustifiedTextView J;
		private ProgressDialog progressDialog1;
		/// <summary>
		/// Destination found by geocoding the location text; SetupMapIfNeeded places its marker and
		/// ShowRoute sends it as the route end.
		/// </summary>
		private MarkerOptions marker;
		private double lat_finish;
		private double lon_finish;
		private string adress;
		/// <summary>
		/// Countdown in one-second ticks: OnGetDirectionsTouch starts it at 30 and OnTimedEvent
		/// stops the timer when it reaches zero.
		/// </summary>
		private int _countSeconds;
		private Timer _timer;
		/// <summary>
		/// Set by updateCameraView once the route bounds are shown. If it is still false when the
		/// countdown ends, a location warning is displayed.
		/// </summary>
		private bool found;
		private GoogleMap _map;
		private SupportMapFragment _mapFragment;
		private Location _currentLocation;
		private LocationManager _locationManager;

		/// <summary>
		/// Current route line, kept so ShowRoute can remove it before drawing a new one, leaving
		/// one polyline on the map.
		/// </summary>
		private Polyline route;

		private LinearLayout layout1, linearTextBody, pageModuleLayoutInsideScroll, layoutDetails, layoutBlack;
		private LinearLayout popupContentLayout;
		private EditText txtEmail, txtMobile, txtName, txtAddress;
		private CheckBox sexMChBox, sexFChBox;
		private EditText txtNrPeople, txtDetails;
		private string messageNoImage;

		private Button btnPopupOk, btnPopupCancel;
		private ImageView image1, image2, image3;
		private TextView editDate, editHour;
		private TextView txtLinkImg1;
		private string gender, eventId, errorCalendar, confirm;
		private ImageView imgReqRep;
		/// <summary>
		/// Module-level settings shared by all pages through static fields and set by newInstance.
		/// </summary>
		private static int _moduleId;
		private string idcontent;
		private static List<CategoryReportRequest> requestReportList;
		private static bool showRequest;
		/// <summary>
		/// File names from the event's "images" array, relative to Consts.EVENTS_MODULE_IMG_PATH.
		/// The first three fill the image slots, and the whole list is passed to the gallery.
		/// </summary>
		private List<string> imageName;
		/// <summary>
		/// Provider flags, set only by InitializeLocationManager. Until it runs they are false, so
		/// OnResume and the first directions tap request no updates.
		/// </summary>
		private bool gpsEnabled;
		private bool networkEnabled;
		private bool popIsShowing;
		private bool apper = true;
		/// <summary>
		/// Cleared at the start of PostEventConfirmation and set only after the server response is
		/// read, then checked on the UI thread to decide whether to close the popup.
		/// </summary>
		private bool confirmationSent;

		/// <summary>
		/// Parameterless constructor that the framework uses when it recreates the fragment. Such
		/// an instance gets its index from Arguments but relies on the static fields still holding
		/// values from an earlier newInstance call.
		/// </summary>
		public EventsModuleFragment() { }

		/// <summary>
		/// Factory used by the pager. Only imageNum travels in the fragment's arguments; everything
		/// else goes into static fields.
		/// </summary>
		public static EventsModuleFragment newInstance(int imageNum, Activity _context, ViewPager viewPager, JToken eventsArrayJToken,
			int moduleId, List<CategoryReportRequest> reqReportList, bool showReq)
		{
			EventsModuleFragment fragment = new EventsModuleFragment();
			// These assignments affect every existing page, not just the new one, because the
			// fields are static.
			viewpg = viewPager;
			eventsJToken = eventsArrayJToken;
			context = _context;
			_moduleId = moduleId;
			requestReportList = reqReportList;
			showRequest = showReq;
			try
			{
				// Supply index input as an argument.
				Bundle args = new Bundle();
				args.PutInt(IMAGE_DATA_EXTRA, imageNum);
				fragment.Arguments = args;
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
			return fragment;
		}

		/// <summary>
		/// Restores the index from the arguments; views do not exist yet, so binding waits for
		/// OnActivityCreated.
		/// </summary>
		public override void OnCreate(Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);
				// With no arguments the index becomes -1, which the bounds check in
				// OnActivityCreated compares against the array size.
				mImageNum = Arguments != null ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Reopens the confirmation popup after recreation. It is started on a new thread at the
		/// end of OnActivityCreated and immediately posts its work to the UI thread, so it runs
		/// after binding has finished.
		/// </summary>
		private void SaveSafe(Bundle savedInstanceState)
		{
			try
			{
                this.Activity.RunOnUiThread(() =>
                {
                    if (savedInstanceState != null)
                    {
                        bool isShowing = savedInstanceState.GetBoolean("isShowing");
                        if (isShowing)
                        {
                            // Must come first: OnConfirmationClick inflates the popup and assigns
                            // the EditText and CheckBox fields that the lines below fill. It also
                            // prefills from the stored profile, which these saved values then
                            // overwrite wherever a key exists.
                            OnConfirmationClick(null, null);
                            //save the selected data in edittexts
                            if (savedInstanceState.GetString("txtNameSave") != null)
                            {
                                this.txtName.Text = savedInstanceState.GetString("txtNameSave");
                            }
                            if (savedInstanceState.GetString("txtAddressSave") != null)
                            {
                                this.txtAddress.Text = savedInstanceState.GetString("txtAddressSave");
                            }
                            if (savedInstanceState.GetString("txtMobileeSave") != null)
                            {
                                this.txtMobile.Text = savedInstanceState.GetString("txtMobileeSave");
                            }
                            if (savedInstanceState.GetString("txtNrPeopleSave") != null)
                            {
                                this.txtNrPeople.Text = savedInstanceState.GetString("txtNrPeopleSave");
                            }
                            if (savedInstanceState.GetString("txtDetailsSave") != null)
                            {
                                this.txtDetails.Text = savedInstanceState.GetString("txtDetailsSave");
                            }
                            if (savedInstanceState.GetString("txtEmailSave") != null)
                            {
                                this.txtEmail.Text = savedInstanceState.GetString("txtEmailSave");
                            }
                            // Only "male" ticks the male box; any other saved value ticks the
                            // female one. Ticking fires the CheckedChange handlers, which untick
                            // the other box.
                            if (savedInstanceState.GetString("sexBoxSave") != null)
                            {                                
                                if (savedInstanceState.GetString("sexBoxSave") == "male")
                                {
                                    this.sexMChBox.Checked = true;
                                }
                                else
                                {
                                    this.sexFChBox.Checked = true;
                                }
                            }
                        }
                    }
                });
            }
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Writes the popup's field values under the same keys that SaveSafe reads, including the
		/// "txtMobileeSave" spelling. A key renamed here must be renamed there too.
		/// </summary>
		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			try
			{
				// popIsShowing is set when the popup is shown, cleared when it is dismissed or
				// when sending starts, and set again when sending fails with the popup still
				// open. When it is false, no field values are saved.
				if (popIsShowing)
				{
					//save the selected data
					outState.PutBoolean("isShowing", true);
					if (txtName.Text != null) { outState.PutString("txtNameSave", txtName.Text); }
					if (txtAddress.Text != null) { outState.PutString("txtAddressSave", txtAddress.Text); }
					if (txtMobile.Text != null) { outState.PutString("txtMobileeSave", txtMobile.Text); }
					if (txtNrPeople.Text != null) { outState.PutString("txtNrPeopleSave", txtNrPeople.Text); }
					if (txtDetails.Text != null) { outState.PutString("txtDetailsSave", txtDetails.Text); }
					if (txtEmail.Text != null) { outState.PutString("txtEmailSave", txtEmail.Text); }
					// At most one gender key is written, and none when neither box is ticked, so
					// SaveSafe then leaves the boxes as the profile prefill set them.
					if (sexMChBox.Checked) { outState.PutString("sexBoxSave", "male"); }
					else if (sexFChBox.Checked) { outState.PutString("sexBoxSave", "female"); }                    
				}
				else
				{
					// Saved explicitly so SaveSafe reads false and does not reopen the popup.
					outState.PutBoolean("isShowing", false);
				}
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Only inflates EventLayout and caches view references; the event data is bound later in
		/// OnActivityCreated.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View v = inflater.Inflate(Resource.Layout.EventLayout, container, false);
			try
			{
                imgItem = v.FindViewById<ImageView>(Resource.Id.img);
				txtSubTitle = v.FindViewById<TextView>(Resource.Id.txtSubTitle);
				txtImgDesc = v.FindViewById<TextView>(Resource.Id.txtImgDesc);
				txtBodyTitle = v.FindViewById<TextView>(Resource.Id.txtBodyTitle);
				txtLocation = v.FindViewById<TextView>(Resource.Id.txtLocation);
				txtPrevtitle = v.FindViewById<TextView>(Resource.Id.txtPrevtitle);
				txtnextTitle = v.FindViewById<TextView>(Resource.Id.txtnextTitle);
				image1 = v.FindViewById<ImageView>(Resource.Id.image1);
				image2 = v.FindViewById<ImageView>(Resource.Id.image2);
				image3 = v.FindViewById<ImageView>(Resource.Id.image3);
				txtLinkImg1 = v.FindViewById<TextView>(Resource.Id.txtLinkImg1);
				txtTime = v.FindViewById<TextView>(Resource.Id.txtTime);
				imageLayoutClick = v.FindViewById<RelativeLayout>(Resource.Id.imageLayout);
				buttonAlert = v.FindViewById<Button>(Resource.Id.btnAddAlert);
				buttonConfirmation = v.FindViewById<Button>(Resource.Id.btnConfirmation);
				layoutConferma = v.FindViewById<LinearLayout>(Resource.Id.layoutConfermazione);
				layoutTitle = v.FindViewById<LinearLayout>(Resource.Id.layoutTitle);
				layout1 = v.FindViewById<LinearLayout>(Resource.Id.layout1);
				pageModuleLayoutInsideScroll = v.FindViewById<LinearLayout>(Resource.Id.pageModuleLayoutInsideScroll);
				layoutDetails = v.FindViewById<LinearLayout>(Resource.Id.details);
				layoutBlack = v.FindViewById<LinearLayout>(Resource.Id.layoutBlack);

				imgFace = v.FindViewById<ImageView>(Resource.Id.imgFace);
				imgGoogle = v.FindViewById<ImageView>(Resource.Id.imgGoogle);
				imgLink = v.FindViewById<ImageView>(Resource.Id.imgLink);
				imgTwit = v.FindViewById<ImageView>(Resource.Id.imgTwit);
				linearTextBody = v.FindViewById<LinearLayout>(Resource.Id.linearTextBody);
				txtBodyText = v.FindViewById<TextView>(Resource.Id.txtBodyText);
				locationdirections = v.FindViewById<ImageView>(Resource.Id.locationdirections);
				imgNext = v.FindViewById<ImageView>(Resource.Id.imgViewNext);
				imgPrev = v.FindViewById<ImageView>(Resource.Id.imgViewPrevious);
				mapDirections = v.FindViewById<RelativeLayout>(Resource.Id.mapDirections);
				pictureLayout = v.FindViewById<LinearLayout>(Resource.Id.pictureLayout);
				contentLayout = v.FindViewById<LinearLayout>(Resource.Id.contentLayout);
				shareLayout = v.FindViewById<LinearLayout>(Resource.Id.shareLayout);

				// The isTablet string resource must read "true" or "false" (bool.Parse ignores
				// case); any other text throws and is logged, skipping the rest of this block.
				if (bool.Parse(GetString(Resource.String.isTablet)))
				{
					layout1.SetBackgroundColor(Resources.GetColor(Resource.Color.tablet_background));
					pageModuleLayoutInsideScroll.SetBackgroundColor(Resources.GetColor(Resource.Color.tablet_background));
					layoutDetails.SetBackgroundColor(Resources.GetColor(Resource.Color.ColorDescTablet));
					layoutTitle.SetBackgroundColor(Resources.GetColor(Resource.Color.tablet_background));
				}
				imgReqRep = v.FindViewById<ImageView>(Resource.Id.imgReqRep);
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
			return v;
		}

		/// <summary>
		/// Binds the event at mImageNum into the cached views and attaches all click and touch
		/// handlers.
		/// </summary>
		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			try
			{
				base.OnActivityCreated(savedInstanceState);
				// The map area stays hidden until OnGetDirectionsTouch shows it in place of the
				// pictures.
				mapDirections.Visibility = ViewStates.Gone;
				if (showRequest)
				{
					imgReqRep.Visibility = ViewStates.Visible;
				}
				else
				{
					imgReqRep.Visibility = ViewStates.Gone;
				}

				// Binds only when the index is inside the array. Otherwise the views keep their
				// layout defaults, although the SaveSafe thread below is still started.
				if (eventsJToken.Count() - 1 >= mImageNum)
				{
					imageName = new List<string>();
					foreach (var image in eventsJToken[mImageNum]["images"])
					{
						imageName.Add(image["name"].ToString());
					}

					eventId = eventsJToken[mImageNum]["id"] != null ? eventsJToken[mImageNum]["id"].ToString() : string.Empty;

					// With InJustDecodeBounds set, DecodeFile reads only the image size into
					// OutWidth and OutHeight and allocates no bitmap; the size is used to derive
					// the display height.
					var options = new BitmapFactory.Options { InJustDecodeBounds = true };
					if (imageName.Count > 0)
					{
						BitmapFactory.DecodeFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + imageName[0], options);
					}
					// The width comes from the screen. Utils.getNewImageSize derives the height
					// from the first image's bounds and that width, and both are passed through
					// fromDpToPx when decoding.
					int width = (int)Utils.getScreenWidth(this.Activity);
					int height = Utils.getNewImageSize(options.OutWidth, options.OutHeight, width);

					// A non-positive width or height hides the whole image area. Otherwise each
					// available image fills one slot, and unused slots become Invisible, so they
					// keep their space in the layout.
					if (width > 0 && height > 0)
					{
						if (imageName.Count > 0)
						{
							if (imageName.Count == 1)
							{
								// The using block releases the managed Bitmap wrapper once
								// SetImageBitmap has handed the bitmap to the ImageView.
								using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + imageName[0],
								Utils.fromDpToPx(width),
								Utils.fromDpToPx(height)))
								{
									image1.SetImageBitmap(bitmap);
								}
								image2.Visibility = ViewStates.Invisible;
								image3.Visibility = ViewStates.Invisible;
							}
							else if (imageName.Count == 2)
							{
								using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + imageName[0],
								Utils.fromDpToPx(width), Utils.fromDpToPx(height)))
								{
									image1.SetImageBitmap(bitmap);
								}
								using (Bitmap bitmap2 = Utils.decodeSampledBitmapFromFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + imageName[1],
								Utils.fromDpToPx(width), Utils.fromDpToPx(height)))
								{
									image2.SetImageBitmap(bitmap2);
								}
								image3.Visibility = ViewStates.Invisible;
							}
							else if (imageName.Count >= 3)
							{
								using (Bitmap bitmap3 = Utils.decodeSampledBitmapFromFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + imageName[0],
								Utils.fromDpToPx(width), Utils.fromDpToPx(height)))
								{
									image1.SetImageBitmap(bitmap3);
								}
								using (Bitmap bitmap4 = Utils.decodeSampledBitmapFromFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + imageName[1],
								Utils.fromDpToPx(width), Utils.fromDpToPx(height)))
								{
									image2.SetImageBitmap(bitmap4);
								}
								using (Bitmap bitmap5 = Utils.decodeSampledBitmapFromFile(Consts.EVENTS_MODULE_IMG_PATH + "/" + imageName[2],
								Utils.fromDpToPx(width), Utils.fromDpToPx(height)))
								{
									image3.SetImageBitmap(bitmap5);
								}
							}
						}
					}
					else
					{
						imageLayoutClick.Visibility = ViewStates.Gone;
					}

					// Same "id" value as eventId; it is sent as contentId to the request screen.
					idcontent = eventsJToken[mImageNum]["id"] != null ? eventsJToken[mImageNum]["id"].ToString() : string.Empty;

					txtSubTitle.Text = eventsJToken[mImageNum]["title"] != null ? eventsJToken[mImageNum]["title"].ToString() : string.Empty;
					// Compared as text, so only the string "1" keeps the confirmation section; a
					// missing key gives an empty string and hides it.
					confirm = eventsJToken[mImageNum]["canConfirm"] != null ? eventsJToken[mImageNum]["canConfirm"].ToString() : string.Empty;
					if (confirm != "1")
					{
						layoutConferma.Visibility = ViewStates.Gone;
					}
					// First page: no previous arrow, and the next title appears only when another
					// event follows. For example, with three events, page 0 shows only the next
					// title, page 1 shows both titles and page 2 shows only the previous one. With
					// a single event, both arrows are Gone.
					if (mImageNum == 0)
					{
						txtPrevtitle.Text = string.Empty;
						txtnextTitle.Text = string.Empty;
						if (eventsJToken.Count() > 1 && eventsJToken.Count() - 1 > mImageNum)
						{
							txtnextTitle.Text = eventsJToken[mImageNum + 1] != null && eventsJToken[mImageNum + 1]["title"] != null ? eventsJToken[mImageNum + 1]["title"].ToString() : string.Empty;
						}
						else
						{
							imgNext.Visibility = ViewStates.Gone;
						}
						imgPrev.Visibility = ViewStates.Gone;
					}
					else if (mImageNum == eventsJToken.Count() - 1)
					{
						// Last page of two or more events (index 0 is handled above). The next
						// arrow is made Invisible rather than Gone, so it keeps its space.
						txtPrevtitle.Text = string.Empty;
						txtnextTitle.Text = string.Empty;
						txtPrevtitle.Text = eventsJToken[mImageNum - 1] != null && eventsJToken[mImageNum - 1]["title"] != null ? eventsJToken[mImageNum - 1]["title"].ToString() : string.Empty;
						imgNext.Visibility = ViewStates.Invisible;
					}
					else
					{
						txtPrevtitle.Text = eventsJToken[mImageNum - 1] != null && eventsJToken[mImageNum - 1]["title"] != null ? eventsJToken[mImageNum - 1]["title"].ToString() : string.Empty;
						txtnextTitle.Text = eventsJToken[mImageNum + 1] != null && eventsJToken[mImageNum + 1]["title"] != null ? eventsJToken[mImageNum + 1]["title"].ToString() : string.Empty;
					}

					// Inside "url", "mask" is the text shown to the user and "link" is the address
					// used for opening and sharing. Both fall back to empty strings.
					txtImgDesc.Text = string.Empty;
					urlLink = string.Empty;
					if (eventsJToken[mImageNum]["url"] != null)
					{
						txtImgDesc.Text = eventsJToken[mImageNum]["url"]["mask"] != null ? eventsJToken[mImageNum]["url"]["mask"].ToString() : string.Empty;
						urlLink = eventsJToken[mImageNum]["url"]["link"] != null ? eventsJToken[mImageNum]["url"]["link"].ToString() : string.Empty;
					}

					txtLinkImg1.Text = string.Empty;
					// The link label is hidden when "url" or its "mask" is missing, or when the
					// mask text is empty.
					if (eventsJToken[mImageNum]["url"] != null && eventsJToken[mImageNum]["url"]["mask"] != null)
					{
						txtLinkImg1.Text = eventsJToken[mImageNum]["url"]["mask"] != null ? eventsJToken[mImageNum]["url"]["mask"].ToString() : string.Empty;
						if (txtLinkImg1.Text == string.Empty)
						{ txtLinkImg1.Visibility = ViewStates.Gone; }
					}
					else
					{
						txtLinkImg1.Visibility = ViewStates.Gone;
					}

					txtBodyTitle.Text = eventsJToken[mImageNum]["bodyTitle"] != null ? eventsJToken[mImageNum]["bodyTitle"].ToString() : string.Empty;
					// The title area stays visible despite an empty body title when the request
					// icon must be shown in it.
					if (string.IsNullOrEmpty(txtBodyTitle.Text) && !showRequest)
					{
						layoutTitle.Visibility = ViewStates.Gone;
					}
					txtLocation.Text = eventsJToken[mImageNum]["location"] != null ? eventsJToken[mImageNum]["location"].ToString() : string.Empty;
					string bodyText = eventsJToken[mImageNum]["bodyText"] != null ? eventsJToken[mImageNum]["bodyText"].ToString() : string.Empty;
					// Utils.ListTextView splits the body into paragraphs. Each one gets its own
					// JustifiedTextView, built with the static context, and its CR LF pairs are
					// turned into "<br />" tags before setText.
					if (!string.IsNullOrEmpty(bodyText))
					{
						List<string> paragraphs = Utils.ListTextView(bodyText);
						foreach (var paragr in paragraphs)
						{
							J = new JustifiedTextView(context, null);
							J.setText(paragr.Replace("\r\n", "<br />"));
							linearTextBody.AddView(J);
						}
					}
					else
					{
						linearTextBody.Visibility = ViewStates.Gone;
					}
					// Display times use a fixed pattern. Because the ":" in the pattern stands for
					// the current culture's time separator, a culture whose separator differs
					// makes parsing fail, leaving DateTime.MinValue. The calendar values further
					// down use the invariant culture instead.
					DateTime startDate;
					string iniDateString = eventsJToken[mImageNum]["eventStart"]["date"] != null ? eventsJToken[mImageNum]["eventStart"]["date"].ToString() : string.Empty;
					DateTime.TryParseExact(iniDateString, "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out startDate);

					DateTime endDate;
					string endDateString = eventsJToken[mImageNum]["eventEnd"]["date"] != null ? eventsJToken[mImageNum]["eventEnd"]["date"].ToString() : string.Empty;
					DateTime.TryParseExact(endDateString, "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out endDate);

					string time = string.Empty;
					// The "/" in "dd/MM/yyyy" is replaced by the culture's date separator. The
					// same day and time gives "day -- 18:00", the same day with different times
					// gives "day -- 18:00 - 20:00", and different days give two lines, each "day -
					// time".
					if (startDate.ToString("dd/MM/yyyy").Equals(endDate.ToString("dd/MM/yyyy")))
					{
						time += startDate.ToString("dd/MM/yyyy");
						if (startDate.ToString("HH:mm").Equals(endDate.ToString("HH:mm")))
						{
							time += " -- " + startDate.ToString("HH:mm");
						}
						else
						{
							time += " -- " + startDate.ToString("HH:mm") + " - " + endDate.ToString("HH:mm");
						}
					}
					else
					{
						time += startDate.ToString("dd/MM/yyyy") + " - " + startDate.ToString("HH:mm")
						+ " \n" + endDate.ToString("dd/MM/yyyy") + " - " + endDate.ToString("HH:mm");
					}
					// Sets the localized button labels before the fonts are applied below.
					ChangeLanguage();
					txtTime.Text = time;

					txtPrevtitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
					txtnextTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
					txtSubTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
					txtBodyTitle.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Bold);
					txtLocation.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);
					txtTime.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);
					txtImgDesc.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Bold);
					txtLinkImg1.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Bold);
					txtBodyText.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Bold);
					buttonAlert.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);
					buttonConfirmation.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);

					// The share row is hidden here, and the social-network touch handlers attached
					// below act on its icons.
					contentLayout.BringToFront();
					shareLayout.Visibility = ViewStates.Gone;

					buttonAlert.Click += OnSetAlertClick;

					// Toast text for the share handlers when urlLink is empty. It is set only for
					// "en" and "it".
					if (Utils.selectedLanguage == "en")
					{
						messageNoImage = "There is no url available";
					}
					else if (Utils.selectedLanguage == "it")
					{
						messageNoImage = "Non ci sono url disponibili";
					}
					// Handlers are attached each time this runs, which happens for the freshly
					// inflated views of each OnCreateView.
					imgFace.Touch += OnFacebookTouch;
					imgGoogle.Touch += OnGoogleTouch;
					imgLink.Touch += OnLinkedInTouch;
					imgTwit.Touch += OnTwitterTouch;
					imgReqRep.Touch += (sender, e) => OnimgReqRepTouch(sender, e);
					imageLayoutClick.Click += OnImageCLick;

					txtImgDesc.Touch += OnUrlLinkTouch;
					txtLinkImg1.Touch += OnUrlLinkTouch;
					buttonConfirmation.Click += OnConfirmationClick;

					// Calendar times: the wall-clock time is parsed with the invariant culture,
					// then the event zone's offset is subtracted. For example, 20:00 in a zone one
					// hour ahead of UTC has an offset of 3,600,000 ms and becomes 19:00, which
					// TimeInMillis then turns into the epoch value of that UTC instant.
					Java.Util.TimeZone targetTimeZone = Java.Util.TimeZone.Default;
					if (eventsJToken[mImageNum]["eventStart"] != null)
					{
						string inidate = eventsJToken[mImageNum]["eventStart"]["date"] != null ? eventsJToken[mImageNum]["eventStart"]["date"].ToString() : string.Empty;
						string initimezone = eventsJToken[mImageNum]["eventStart"]["timezone"] != null ? eventsJToken[mImageNum]["eventStart"]["timezone"].ToString() : string.Empty;
						DateTime.TryParseExact(inidate, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out eventStartDate);

						// Java's TimeZone.GetTimeZone returns GMT for an unknown or empty ID, so a
						// missing "timezone" gives an offset of 0 and leaves the time unchanged.
						Java.Util.TimeZone tz = Java.Util.TimeZone.GetTimeZone(initimezone);
						int offset = tz.GetOffset(TimeInMillis(eventStartDate));
						int offsetLocal = targetTimeZone.GetOffset(TimeInMillis(eventStartDate));
						eventStartDate = eventStartDate.AddMilliseconds(0 - offset);
					}

					if (eventsJToken[mImageNum]["eventEnd"] != null)
					{
						string enddate = eventsJToken[mImageNum]["eventEnd"]["date"] != null ? eventsJToken[mImageNum]["eventEnd"]["date"].ToString() : string.Empty;
						string endtimezone = eventsJToken[mImageNum]["eventEnd"]["timezone"] != null ? eventsJToken[mImageNum]["eventEnd"]["timezone"].ToString() : string.Empty;
						DateTime.TryParseExact(enddate, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out eventEndDate);

						Java.Util.TimeZone tz = Java.Util.TimeZone.GetTimeZone(endtimezone);
						int offset = tz.GetOffset(TimeInMillis(eventEndDate));
						int offsetLocal = targetTimeZone.GetOffset(TimeInMillis(eventEndDate));
						eventEndDate = eventEndDate.AddMilliseconds(0 - offset);
					}
				}

				// Popup restoration runs on a separate thread that posts back to the UI thread, so
				// it happens after this method returns and the views are bound.
				ThreadStart ts = () => SaveSafe(savedInstanceState);
                new Thread(ts).Start();
            }
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}
		/// <summary>
		/// Tints the icon while pressed and clears the tint on Cancel or Up. On Up it serializes
		/// requestReportList to XML text and starts RequestModuleContentActivity with the module
		/// id, content id and that list; ReorderToFront brings an existing instance of it to the
		/// front.
		/// </summary>
		public void OnimgReqRepTouch(Object sender, View.TouchEventArgs e)
		{
			try
			{
				ImageView img = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down)
				{
					img.SetColorFilter(new Color(110, 215, 215), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					img.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					img.ClearColorFilter();
					XmlSerializer listSerializer = new XmlSerializer(typeof(List<CategoryReportRequest>));
					StringBuilder xmlString = new StringBuilder();
					using (TextWriter writer = new StringWriter(xmlString))
					{
						listSerializer.Serialize(writer, requestReportList);
					}
					Intent intent = new Intent(Activity, typeof(RequestModuleContentActivity));
					intent.SetFlags(ActivityFlags.ReorderToFront);
					intent.PutExtra("moduleId", _moduleId);
					intent.PutExtra("contentId", idcontent);
					intent.PutExtra("reqList", xmlString.ToString()); ;
					StartActivity(intent);
				}
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}
		/// <summary>
		/// Moves the pager one page forward from this fragment's index; OnPrevEventTouch does the
		/// same backwards.
		/// </summary>
		public void OnNextEventTouch(object sender, EventArgs e)
		{
			try
			{
				viewpg.CurrentItem = mImageNum + 1;
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Opens the full-screen gallery with the moduleType "events" and the image names
		/// serialized as an XML List&lt;string&gt;.
		/// </summary>
		public void OnImageCLick(object sender, EventArgs e)
		{
			string moduleType= "events";
			XmlSerializer listSerializer = new XmlSerializer(typeof(List<string>));
			StringBuilder xmlString = new StringBuilder();
			using (TextWriter writer = new StringWriter(xmlString))
			{
				listSerializer.Serialize(writer, imageName);
			}
			Intent intent = new Intent(this.Activity, typeof(FullScreenGalleryActivity));
			intent.PutExtra("moduleType", moduleType);
			intent.PutExtra("imagesList",xmlString.ToString());
			StartActivity(intent);
		}
		public void OnPrevEventTouch(object sender, EventArgs e)
		{
			try
			{
				viewpg.CurrentItem = mImageNum - 1;
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Adds the event to the device calendar. Only the calendar whose _id is "1" is used: its
		/// events are scanned for an _id equal to eventId, and when there is a match a toast says
		/// the event was already added. Otherwise a row is inserted with that _id. isAdd turns true
		/// once calendar 1 is found, whether or not a row was inserted.
		/// </summary>
		void OnSetAlertClick(object sender, EventArgs e)
		{
			try
			{
				bool isAdd = false;
				String[] projection = new String[] { "_id", "name" };
				Android.Net.Uri calendars = Android.Net.Uri.Parse("content://com.android.calendar/calendars");

				// ManagedQuery returns a cursor whose lifecycle is managed by the activity.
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
						if (calId == "1")
						{
							bool isEventalreadyAdded = false;

							Android.Net.Uri incons = Android.Provider.CalendarContract.Events.ContentUri;
							String[] eProjection = new String[] { "_id",
								Android.Provider.CalendarContract.EventsColumns.Title,
								Android.Provider.CalendarContract.EventsColumns.Dtstart
							};
							// Lists this calendar's events ordered by start time; only the first
							// column (_id) is compared below.
							ICursor evemCursor = Activity.ManagedQuery(incons, eProjection, String.Format("calendar_id={0}", calId),
								null, Android.Provider.CalendarContract.EventsColumns.Dtstart + " ASC");
							if (evemCursor.Count > 0 && evemCursor.MoveToFirst())
							{
								do
								{
									String resIdStr = evemCursor.GetString(0);
									if (resIdStr == eventId)
									{
										isEventalreadyAdded = true;
										if (Utils.selectedLanguage == "it")
											Toast.MakeText(Activity, "Questo evento è stato già aggiunto.", ToastLength.Long).Show();
										else if (Utils.selectedLanguage == "en")
											Toast.MakeText(Activity, "This event has already been added.", ToastLength.Long).Show();

										break;
									}
								} while (evemCursor.MoveToNext());
							}
							if (isEventalreadyAdded == false)
							{
								ContentValues eventValues = new ContentValues();
								eventValues.Put(Android.Provider.CalendarContract.EventsColumns.CalendarId, calId);
								// The calendar row's _id is set to the event's id, which is what
								// the duplicate check above compares against.
								eventValues.Put("_id", eventId);
								eventValues.Put(Android.Provider.CalendarContract.EventsColumns.Title, txtBodyTitle.Text);
								eventValues.Put(Android.Provider.CalendarContract.EventsColumns.Description, txtLocation.Text + " - " + txtTime.Text);
								eventValues.Put(Android.Provider.CalendarContract.EventsColumns.Dtstart, TimeInMillis(eventStartDate));
								eventValues.Put(Android.Provider.CalendarContract.EventsColumns.Dtend, TimeInMillis(eventEndDate));
								eventValues.Put(Android.Provider.CalendarContract.EventsColumns.EventTimezone, Java.Util.TimeZone.Default.ID);
								Android.Net.Uri eUri = Android.Net.Uri.Parse("content://com.android.calendar/events");
								Android.Net.Uri resultEvent = this.Activity.ContentResolver.Insert(eUri, eventValues);
								if (Utils.selectedLanguage == "it")
									Toast.MakeText(Activity, "Evento aggiunto", ToastLength.Long).Show();
								else if (Utils.selectedLanguage == "en")
									Toast.MakeText(Activity, "Event added", ToastLength.Long).Show();
							}
							isAdd = true;
							break;
						}
					} while (managedCursor.MoveToNext());
				}
				// Reached when no calendar with _id "1" exists. The message is set only for "it"
				// and "en".
				if (isAdd == false)
				{
					if (Utils.selectedLanguage == "it") errorCalendar = "Nessun app calendario presente";
					else if (Utils.selectedLanguage == "en") errorCalendar = "No calendar found to add the event";

					Toast.MakeText(Activity, errorCalendar, ToastLength.Short).Show();
				}

			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Re-registers for location updates on resume, but only for the providers that
		/// InitializeLocationManager found enabled; this fragment is the listener.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();
			if (gpsEnabled)
				_locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0, this);
			if (networkEnabled)
				_locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, 0, 0, this);
			try
			{
			}
			catch (Exception exc)
			{

			}
		}

		/// <summary>
		/// Forces a garbage collection after the view hierarchy is torn down.
		/// </summary>
		public override void OnDestroyView()
		{
			base.OnDestroyView();
			GC.Collect();
		}

		/// <summary>
		/// Drops references to several views before forcing a collection, so their managed wrappers
		/// can be reclaimed.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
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
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Milliseconds between the value and the Unix epoch. Subtraction ignores DateTime.Kind, so
		/// the value is treated as UTC; one hour after the epoch gives 3,600,000.
		/// </summary>
		private static long TimeInMillis(DateTime dateTime)
		{
			return (long)(dateTime - jan1970).TotalMilliseconds;
		}

		/// <summary>
		/// Social share handler: it tints on Down and clears on Cancel or Up. On Up it passes
		/// urlLink to Utils.shareText with the target key "facebook", or shows messageNoImage when
		/// the link is empty.
		/// </summary>
		void OnFacebookTouch(Object sender, View.TouchEventArgs e)
		{
			ImageView img = (ImageView)sender;
			try
			{
				if (e.Event.Action == MotionEventActions.Down)
				{
					img.SetColorFilter(Resources.GetColor(Resource.Color.menu_icon_selected), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					img.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					img.ClearColorFilter();
					if (!string.IsNullOrEmpty(urlLink))
					{
						Utils.shareText("facebook", urlLink, this.Activity);
					}
					else
					{
						Toast.MakeText(context, messageNoImage, ToastLength.Short).Show();
					}
				}
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Same flow as OnFacebookTouch, with the share key "plus".
		/// </summary>
		void OnGoogleTouch(Object sender, View.TouchEventArgs e)
		{
			ImageView img = (ImageView)sender;
			try
			{
				if (e.Event.Action == MotionEventActions.Down)
				{
					img.SetColorFilter(Resources.GetColor(Resource.Color.menu_icon_selected), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					img.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					img.ClearColorFilter();
					if (!string.IsNullOrEmpty(urlLink))
					{
						Utils.shareText("plus", urlLink, this.Activity);
					}
					else
					{
						Toast.MakeText(context, messageNoImage, ToastLength.Short).Show();
					}
				}
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Same flow as OnFacebookTouch, with the share key "linkedin".
		/// </summary>
		void OnLinkedInTouch(Object sender, View.TouchEventArgs e)
		{
			ImageView img = (ImageView)sender;
			try
			{
				if (e.Event.Action == MotionEventActions.Down)
				{
					img.SetColorFilter(Resources.GetColor(Resource.Color.menu_icon_selected), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					img.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					img.ClearColorFilter();
					if (!string.IsNullOrEmpty(urlLink))
					{
						Utils.shareText("linkedin", urlLink, this.Activity);
					}
					else
					{
						Toast.MakeText(context, messageNoImage, ToastLength.Short).Show();
					}
				}
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Same flow as OnFacebookTouch, with the share key "twitter".
		/// </summary>
		void OnTwitterTouch(Object sender, View.TouchEventArgs e)
		{
			ImageView img = (ImageView)sender;
			try
			{
				if (e.Event.Action == MotionEventActions.Down)
				{
					img.SetColorFilter(Resources.GetColor(Resource.Color.menu_icon_selected), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					img.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					img.ClearColorFilter();
					if (!string.IsNullOrEmpty(urlLink))
					{
						Utils.shareText("twitter", urlLink, this.Activity);
					}
					else
					{
						Toast.MakeText(context, messageNoImage, ToastLength.Short).Show();
					}
				}
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Shared by txtImgDesc and txtLinkImg1, but the press colour is always applied to
		/// txtLinkImg1. On Up it opens urlLink with ACTION_VIEW.
		/// </summary>
		void OnUrlLinkTouch(Object sender, View.TouchEventArgs e)
		{
			try
			{
				if (e.Event.Action == MotionEventActions.Down)
				{
					txtLinkImg1.SetTextColor(new Color(100, 100, 100));
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					txtLinkImg1.SetTextColor(Android.Graphics.Color.ParseColor("#ffffff"));
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					txtLinkImg1.SetTextColor(Android.Graphics.Color.ParseColor("#ffffff"));
					if (!urlLink.Contains("http://") && !urlLink.Contains("https://"))
					{
						urlLink = "http://" + urlLink;
					}
					Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(urlLink));
					this.Activity.StartActivity(intent);
				}
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Directions flow. It swaps the pictures for the map and geocodes the location text on the
		/// calling thread, taking the first result as the destination. It then starts a 30-second
		/// countdown, requests location updates, marks the destination on the existing "map"
		/// fragment, shows a wait dialog and finally runs InitializeLocationManager and InitMap,
		/// which replaces that fragment.
		/// </summary>
		void OnGetDirectionsTouch(Object sender, View.TouchEventArgs e)
		{
			ImageView img = (ImageView)sender;
			try
			{
				if (e.Event.Action == MotionEventActions.Down)
				{
					img.SetColorFilter(Resources.GetColor(Resource.Color.menu_icon_selected), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					img.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					img.ClearColorFilter();
					string error = "Error ";
					pictureLayout.Visibility = ViewStates.Gone;
					mapDirections.Visibility = ViewStates.Visible;

					marker = new MarkerOptions();
					// Network geocoding done synchronously; positions[0] is the destination used
					// for the marker and the route.
					List<LatLng> positions = GetLocations(txtLocation.Text, out error);
					LatLng ansPosition = positions[0];
					marker.SetPosition(ansPosition);
					LatLng posiz = marker.Position;
					string latitude = posiz.Latitude.ToString();
					string longitude = posiz.Longitude.ToString();
					string title = marker.Title;

					adress = txtLocation.Text;
					lat_finish = Convert.ToDouble(latitude);
					lon_finish = Convert.ToDouble(longitude);

					// Thirty ticks of 1000 ms give roughly 30 seconds before OnTimedEvent
					// dismisses the dialog.
					_timer = new Timer();
					_timer.Interval = 1000;
					_timer.Elapsed += OnTimedEvent;
					_countSeconds = 30;
					_timer.Enabled = true;

					if (gpsEnabled)
						_locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0, this);
					if (networkEnabled)
						_locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, 0, 0, this);

					try
					{
						{
							// The map is taken from the fragment tagged "map" before InitMap below
							// replaces that fragment with a new one.
							SupportMapFragment frag = this.Activity.SupportFragmentManager.FindFragmentByTag("map") as SupportMapFragment;
							_map = frag.Map;
							if (_map == null)
							{
								Console.WriteLine("The _map cannot be null!");
							}
							SetupMapIfNeeded();
						}
					}
					catch (Exception exc)
					{
					}
					// The dialog text matches the 30-second limit set by _countSeconds.
					progressDialog1 = ProgressDialog.Show(this.Activity, "", "Attendere (massimo 30 secondi)", false);
					InitializeLocationManager();
					InitMap();
				}
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Geocodes a free-text address through the XML geocoding API. It returns null, with errMsg
		/// set, when there is no internet, the status code is not OK, the body is empty or the
		/// status element is not "ok". On an exception it logs and returns null without a message.
		/// Otherwise it returns one LatLng per result element.
		/// </summary>
		public List<LatLng> GetLocations(string location, out string errMsg)
		{
			errMsg = string.Empty;
			List<LatLng> locations = null;

			// The location text is appended to the query as given.
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://maps.google.com/maps/api/geocode/xml?address=" + location + "&sensor=true");
			request.ContentType = "text/xml";
			request.Method = "GET";
			try
			{
				if (Utils.testForInternet())
				{
					using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
					{
						if (response.StatusCode != HttpStatusCode.OK)
						{
							errMsg += "Server returned status code:" + response.StatusCode;
						}
						else
						{
							using (StreamReader reader = new StreamReader(response.GetResponseStream()))
							{
								string sResponse = reader.ReadToEnd();
								if (string.IsNullOrEmpty(sResponse))
								{
									errMsg += "Response is empty";
								}
								else
								{
									XmlDocument xmlDoc = new XmlDocument();
									xmlDoc.LoadXml(sResponse);
									// Status is read from the first "status" element and compared
									// in lower case.
									XmlNode statusNode = xmlDoc.GetElementsByTagName("status")[0];
									if (!statusNode.InnerText.ToLower().Equals("ok"))
									{
										errMsg += "Location could not be found!";
										return locations;
									}
									locations = new List<LatLng>();
									XmlNodeList xnList = xmlDoc.GetElementsByTagName("result");
									foreach (XmlNode xn in xnList)
									{
										// The first child of geometry/location is read as the
										// latitude and the last child as the longitude.
										XmlNode n = xn.SelectSingleNode("./geometry/location");
										String latitudeText = n.FirstChild.InnerText;
										String longitudeText = n.LastChild.InnerText;
										double latitude;
										// Parsing uses the invariant culture, so "." is the
										// decimal point; an unparsable value leaves 0.
										double.TryParse(latitudeText, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out latitude);
										double longitude;
										double.TryParse(longitudeText, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out longitude);
										LatLng position = new LatLng(latitude, longitude);
										locations.Add(position);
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
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
			finally
			{

			}
			return locations;
		}

		/// <summary>
		/// Runs on a timer thread once per second. When the count hits zero it closes the wait
		/// dialog, shows a location warning on the UI thread if no route was framed, and stops the
		/// timer. Any exception is swallowed.
		/// </summary>
		private void OnTimedEvent(object sender, ElapsedEventArgs e)
		{
			try
			{
				_countSeconds--;
				if (_countSeconds == 0)
				{
					progressDialog1.Dismiss();
					if (!found)
					{
						this.Activity.RunOnUiThread(() =>
						{
							Utils.displayMessage("Attenzione", "Google maps ha bisogno di accedere alla tua posizione. Fare in modo che i servizi di localizzazione è attivata per favore.", this.Activity);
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
		/// Gets the LocationManager, then reads each provider's enabled state separately, so a
		/// failure for one leaves only that flag false. Updates are requested with a minimum time
		/// and distance of 0, which reports every fix.
		/// </summary>
		void InitializeLocationManager()
		{
			_locationManager = (LocationManager)Activity.GetSystemService(Context.LocationService);
			try
			{
				gpsEnabled = _locationManager.IsProviderEnabled(LocationManager.GpsProvider);
			}
			catch (Exception exc)
			{
			}
			try
			{
				networkEnabled = _locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
			}
			catch (Exception exc)
			{
			}
			if (gpsEnabled)
				_locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0, this);
			if (networkEnabled)
				_locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, 0, 0, this);

		}

		/// <summary>
		/// Builds map options (normal type, zoom controls, compass) and puts a new
		/// SupportMapFragment into Resource.Id.map under the tag "map", the tag that
		/// OnGetDirectionsTouch looks up.
		/// </summary>
		void InitMap()
		{
			try
			{
				GoogleMapOptions mapOptions = new GoogleMapOptions()
				.InvokeMapType(GoogleMap.MapTypeNormal)
				.InvokeZoomControlsEnabled(true)
				.InvokeCompassEnabled(true);

				Android.Support.V4.App.FragmentTransaction fragTx = this.Activity.SupportFragmentManager.BeginTransaction();
				SupportMapFragment _mapFragment = SupportMapFragment.NewInstance(mapOptions);
				fragTx.Replace(Resource.Id.map, _mapFragment, "map");
				fragTx.Commit();
                GC.Collect();
			}
			catch
			{

			}
		}

		private void ShowRoute()
		{
			try
			{
				string latitude, longitude;
				string latitude_finish, longitude_finish;
				latitude = _currentLocation.Latitude.ToString().Replace(",", ".");    // start latitude text - comma is replaced with dot
				longitude = _currentLocation.Longitude.ToString().Replace(",", ".");

				latitude_finish = (lat_finish.ToString()).Replace(",", ".");    // end latitude
				longitude_finish = (lon_finish.ToString()).Replace(",", ".");

				// The coordinates are joined as "lat,lng" pairs, which is why the decimal commas
				// are replaced above: "45,1" would otherwise split the pair.
				string url = "\t\t\t\t\t\t\t\thttp://maps.googleapis.com/maps/api/directions/xml?" +
				"origin=" + latitude + "," + longitude + "&destination=" + latitude_finish + "," + longitude_finish +
				"&sensor=true&alternatives=false";

				// prepara richiesta per Google Maps
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.ContentType = "text/xml";
				request.Method = "GET";
				using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
				{
					if (response.StatusCode != HttpStatusCode.OK)
					{
						Utils.displayMessage("Error fetching data", "Server returned status code:" + response.StatusCode, this.Activity);
					}
					else
					{
						using (StreamReader reader = new StreamReader(response.GetResponseStream()))
						{
							string sResponse = reader.ReadToEnd();
							if (string.IsNullOrEmpty(sResponse))
							{
								Utils.displayError("Response is empty:", this.Activity);
							}
							else
							{
								XmlDocument xmlDoc = new XmlDocument();
								xmlDoc.LoadXml(sResponse);
								XmlNode statusNode = xmlDoc.GetElementsByTagName("status")[0];
								if (!statusNode.InnerText.ToLower().Equals("ok"))
								{
									Utils.displayError("Route could not be found", this.Activity);
									return;
								}
								// Only the first route is used, since alternatives are switched
								// off in the request.
								XmlNode routeNode = xmlDoc.GetElementsByTagName("route")[0];

								XmlNode overview_polylineNode = routeNode.SelectSingleNode("./overview_polyline");
								XmlNode pointsNode = overview_polylineNode.FirstChild;
								// The overview polyline is an encoded string, which
								// Utils.DecodePolylinePoints expands into the points drawn below.
								LatLng[] points = Utils.DecodePolylinePoints(pointsNode.InnerText).ToArray();

								// Removing the old line first keeps a single route on the map as
								// fixes keep arriving.
								if (route != null)
								{
									route.Remove();
								}

								using (PolylineOptions polOptions = new PolylineOptions().InvokeColor((int)Android.Graphics.Color.Red).InvokeWidth(2))
								{
									polOptions.Add(points);
									route = _map.AddPolyline(polOptions);
								}

								// The first "bounds" element is the box that updateCameraView fits
								// the camera to.
								XmlNode bounds = xmlDoc.GetElementsByTagName("bounds")[0];
								updateCameraView(bounds);
							}
						}
					}
				}
			}
			catch (Exception exc)
			{
			}
		}

		/// <summary>
		/// Reads the bounds as a southwest node followed by a northeast node, each holding latitude
		/// first and longitude last. It fits that box into the screen size minus the status bar
		/// with a 20 px padding, and closes the wait dialog.
		/// </summary>
		private void updateCameraView(XmlNode boundsNode)
		{
			try
			{
				XmlNode southWestNode = boundsNode.FirstChild;
				XmlNode swLatitudeNode = southWestNode.FirstChild;
				XmlNode swLongitudeNode = southWestNode.LastChild;
				XmlNode northEastNode = boundsNode.LastChild;
				XmlNode neLatitudeNode = northEastNode.FirstChild;
				XmlNode neLongitudeNode = northEastNode.LastChild;
				double swLatitude;
				double.TryParse(swLatitudeNode.InnerText, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out swLatitude);
				double swLongitude;
				double.TryParse(swLongitudeNode.InnerText, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out swLongitude);
				double neLatitude;
				double.TryParse(neLatitudeNode.InnerText, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out neLatitude);
				double neLongitude;
				double.TryParse(neLongitudeNode.InnerText, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out neLongitude);

				Android.Gms.Maps.Model.LatLng southwest = new Android.Gms.Maps.Model.LatLng(swLatitude, swLongitude);
				Android.Gms.Maps.Model.LatLng northeast = new Android.Gms.Maps.Model.LatLng(neLatitude, neLongitude);
				LatLngBounds boundss = new LatLngBounds(southwest, northeast);

				// Uses the whole display size rather than the map view's size; the status bar
				// height is subtracted from the height.
				Display display = ((Activity)Activity).WindowManager.DefaultDisplay;
				//Get width of device screen in pixels
				float width = display.Width;
				//Get height of device screen in pixels
				var height = display.Height - getStatusBarHeight();
				// Setting found here keeps OnTimedEvent from showing its warning when the
				// countdown ends.
				progressDialog1.Dismiss();
				found = true;
				using (CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngBounds(boundss, (int)width, (int)height, 20))
				{
					_map.MoveCamera(cameraUpdate);
				}
			}
			catch (Exception exc)
			{
				Utils.displayError(exc.Message + "   ---   " + exc.StackTrace, this.Activity);
			}
		}

		/// <summary>
		/// Does nothing until a map is available. It clears the map, adds a draggable destination
		/// marker titled with the address, and centres on it at zoom 15.
		/// </summary>
		void SetupMapIfNeeded()
		{
			try
			{
				if (_map != null)
				{
					// create a marker for the destination
					_map.Clear();
					using (MarkerOptions optFrom = new MarkerOptions())
					{
						optFrom.SetPosition(new Android.Gms.Maps.Model.LatLng(lat_finish, lon_finish));
						optFrom.SetTitle(adress);
						optFrom.SetSnippet("Fine");
						optFrom.Draggable(true);
						_map.AddMarker(optFrom);
					}
					// Zoom 15 is a street-level view; updateCameraView later refits the camera to
					// the route bounds.
					using (CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngZoom(new Android.Gms.Maps.Model.LatLng(lat_finish, lon_finish), 15))
					{
						_map.MoveCamera(cameraUpdate);
					}
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Stores each fix, adds a draggable start marker there and redraws the route. Only the
		/// previous polyline is removed, not earlier start markers.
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
					using (MarkerOptions optFrom = new MarkerOptions())
					{
						optFrom.SetPosition(new Android.Gms.Maps.Model.LatLng(_currentLocation.Latitude, _currentLocation.Longitude));
						optFrom.SetTitle("La mia posizione");
						optFrom.SetSnippet("Inizio");
						optFrom.Draggable(true);
						// A hue of 120 gives a green marker, which sets the start apart from the
						// default destination marker.
						optFrom.InvokeIcon(BitmapDescriptorFactory.DefaultMarker(120f));
						_map.AddMarker(optFrom);
					}
					// Directions are requested again for every fix, because updates were requested
					// with zero time and distance limits.
					ShowRoute();
				}
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// These provider callbacks are required by ILocationListener and take no action.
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

		//Returns the status bar height when the activity's view is not in the full screen mode.
		private int getStatusBarHeight()
		{
			int result = 0;
			int resourceId = this.Resources.GetIdentifier("status_bar_height", "dimen", "android");
			// GetIdentifier returns 0 when the resource is not found, so the height then stays 0.
			if (resourceId > 0)
			{
				result = this.Resources.GetDimensionPixelSize(resourceId);
			}
			return result;
		}

		/// <summary>
		/// Builds the confirmation popup. Each call inflates a new layout and reassigns the field
		/// references, so OnSaveInstanceState, SaveSafe and OnBtnOkClick always act on the latest
		/// popup. Labels are localized, fields are prefilled from Utils.userInfoJsonObject, and
		/// popIsShowing follows the dialog's visibility.
		/// </summary>
		void OnConfirmationClick(Object sender, EventArgs e)
		{
			try
			{
				LayoutInflater layoutInflater = (LayoutInflater)this.Activity.GetSystemService(Context.LayoutInflaterService);
				// Inflated with no parent; the dialog below takes ownership of the view through
				// SetView.
				View popUpView = layoutInflater.Inflate(Resource.Layout.popupLayout, null);
				popupContentLayout = popUpView.FindViewById<LinearLayout>(Resource.Id.popupContentLayout);
				txtName = popUpView.FindViewById<EditText>(Resource.Id.txtName);
				txtAddress = popUpView.FindViewById<EditText>(Resource.Id.txtAddress);
				txtMobile = popUpView.FindViewById<EditText>(Resource.Id.txtMobile);
				txtEmail = popUpView.FindViewById<EditText>(Resource.Id.txtEmail);
				editDate = popUpView.FindViewById<TextView>(Resource.Id.orderDate);
				editHour = popUpView.FindViewById<TextView>(Resource.Id.orderHour);
				sexMChBox = popUpView.FindViewById<CheckBox>(Resource.Id.sexM_chbox);
				sexFChBox = popUpView.FindViewById<CheckBox>(Resource.Id.sexF_chbox);
				btnPopupOk = popUpView.FindViewById<Button>(Resource.Id.btn_sendOrder);
				btnPopupCancel = popUpView.FindViewById<Button>(Resource.Id.btn_cancel);
				txtNrPeople = popUpView.FindViewById<EditText>(Resource.Id.txtPersonsOrder);
				txtDetails = popUpView.FindViewById<EditText>(Resource.Id.txtDetailsOrder);
				TextView txtLabel = popUpView.FindViewById<TextView>(Resource.Id.txtLabel);
				TextView txtAddressLabel = popUpView.FindViewById<TextView>(Resource.Id.txtAddressLabel);
				TextView txtMobileLabel = popUpView.FindViewById<TextView>(Resource.Id.txtMobileLabel);
				TextView txtEmailLabel = popUpView.FindViewById<TextView>(Resource.Id.txtEmailLabel);
				TextView txtSexLabel = popUpView.FindViewById<TextView>(Resource.Id.txtSexLabel);
				TextView txtPersonOrderLabel = popUpView.FindViewById<TextView>(Resource.Id.txtPersonOrderLabel);
				TextView txtDateLabel = popUpView.FindViewById<TextView>(Resource.Id.editDateLabel);
				TextView txtHourLabel = popUpView.FindViewById<TextView>(Resource.Id.editHourLabel);
				LinearLayout layWithMorePeople = popUpView.FindViewById<LinearLayout>(Resource.Id.layWithMorePeople);

				txtName.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);
				editDate.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);
				editHour.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);
				txtAddress.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);
				txtMobile.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);
				txtEmail.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);
				txtNrPeople.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);
				txtDetails.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);
				btnPopupOk.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);
				btnPopupCancel.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);

				if (Utils.selectedLanguage == "it")
				{
					txtLabel.Text = "*Inserisci Nome";
					txtAddressLabel.Text = "*Inserisci Indirizzo";
					txtMobileLabel.Text = "*Inserisci Telefono";
					txtEmailLabel.Text = "*Inserisci Email";
					txtSexLabel.Text = "*Genere";
					txtPersonOrderLabel.Text = "*Numero di Persone";
					txtDetails.Hint = " Nota";
					btnPopupCancel.Text = "Esci";
					txtDateLabel.Text = "*Data";
					txtHourLabel.Text = "*Ora";
				}
				else if (Utils.selectedLanguage == "en")
				{
					txtLabel.Text = "*Insert Name";
					txtAddressLabel.Text = "*Insert Address";
					txtMobileLabel.Text = "*Insert Phone";
					txtEmailLabel.Text = "*Insert Email";
					txtSexLabel.Text = "*Gender";
					txtPersonOrderLabel.Text = "*Number of People";
					txtDetails.Hint = " Note";
					btnPopupCancel.Text = "Cancel";
					txtDateLabel.Text = "*Date";
					txtHourLabel.Text = "*Hour";
				}
				// These handlers make the two gender boxes behave as a single choice.
				sexMChBox.CheckedChange += OnSexMCheckChanged;
				sexFChBox.CheckedChange += OnSexFCheckChanged;

				//get and fill personal info
				if (Utils.userInfoJsonObject != null && Utils.userInfoJsonObject.HasValues)
				{
					// Only keys present in the stored profile are copied; the other fields keep
					// their layout defaults.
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
						String sexString = Utils.userInfoJsonObject["gender"].ToString();
						// The male box is cleared first. "male" ticks it, and "female" ticks the
						// female box, whose handler unticks the male one. Any other value leaves
						// both boxes unticked and gender unchanged.
						sexMChBox.Checked = false;
						if (sexString.Equals("male"))
						{
							sexMChBox.Checked = true;
							gender = sexString;
						}
						else if (sexString.Equals("female"))
						{
							sexFChBox.Checked = true;
							gender = sexString;
						}
					}
				}
				//load the popup
				AlertDialog popupWindowPin = new AlertDialog.Builder(this.Activity).Create();
				// A transparent window background lets the layout's own background show. Outside
				// touches do not close the dialog, so only the buttons or a system dismissal end
				// it.
				popupWindowPin.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				popupWindowPin.SetCanceledOnTouchOutside(false);
				popupWindowPin.SetView(popUpView, 0, 0, 0, 0);
				// The lambdas capture this dialog instance, so OK and Cancel close the popup they
				// belong to.
				btnPopupOk.Click += (sender2, e2) => OnBtnOkClick(sender2, e2, popupWindowPin);
				editDate.Click += (senderD, eD) => OnShowTimeClick(senderD, eD, "date");
				editHour.Click += (senderH, eH) => OnShowTimeClick(senderH, eH, "hour");
				btnPopupCancel.Click += (sender4, e4) => OnBtnCancelClick(sender4, e4, popupWindowPin);
				// Any dismissal clears popIsShowing, so a later state save records the popup as
				// closed.
				popupWindowPin.DismissEvent += (sender1, e1) =>
				{
					popIsShowing = false;
				};
				popupWindowPin.Show();
				popIsShowing = true;
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Unticks the other box with its handler detached, so that box's handler does not untick
		/// this one in return.
		/// </summary>
		void OnSexMCheckChanged(Object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			try
			{
				sexFChBox.CheckedChange -= OnSexFCheckChanged;
				sexFChBox.Checked = false;
				sexFChBox.CheckedChange += OnSexFCheckChanged;
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}
		/// <summary>
		/// Mirror of OnSexMCheckChanged for the female box.
		/// </summary>
		void OnSexFCheckChanged(Object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			try
			{
				sexMChBox.CheckedChange -= OnSexMCheckChanged;
				sexMChBox.Checked = false;
				sexMChBox.CheckedChange += OnSexMCheckChanged;
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Closing the dialog fires its DismissEvent, which clears popIsShowing.
		/// </summary>
		void OnBtnCancelClick(Object sender, EventArgs e, AlertDialog popupWindowConfirm)
		{
			try
			{
				Console.WriteLine("Cancel");
				popupWindowConfirm.Dismiss();
				txtMobile.SetBackgroundDrawable(new ColorDrawable(Color.AliceBlue));
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}
		/// <summary>
		/// Shows a picker dialog over the popup. The layout holds both a date and a time picker,
		/// and type hides the one not needed. OK writes the chosen value into editDate or editHour
		/// and closes the dialog; Cancel only closes it.
		/// </summary>
		void OnShowTimeClick(Object sender, EventArgs e, string type)
		{
			AlertDialog.Builder dialogBuilder = new AlertDialog.Builder(this.Activity);
			var builder = dialogBuilder.Create();
			LayoutInflater layoutInflater = (LayoutInflater)this.Activity.GetSystemService(Context.LayoutInflaterService);
			View popupLayout = layoutInflater.Inflate(Resource.Layout.orderTimeLayout, null);
			builder.SetView(popupLayout, 0, 0, 0, 0);
			var btnOk = popupLayout.FindViewById<Button>(Resource.Id.btnOrderOk);
			var btnCancel = popupLayout.FindViewById<Button>(Resource.Id.btnOrderCancel);
			var orderTimePicker = popupLayout.FindViewById<TimePicker>(Resource.Id.orderTimePicker);
			var orderDatePicker = popupLayout.FindViewById<DatePicker>(Resource.Id.orderDatePicker);
			// Only the Italian setting switches the time picker to 24-hour view; otherwise the
			// device default applies.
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
					orderTimePicker.Visibility = ViewStates.Gone;
					break;
				case "hour":
					orderDatePicker.Visibility = ViewStates.Gone;
					break;
				default:
					break;
			}
			btnOk.Click += (senderOk, eOk) =>
			{
				switch (type)
				{
					case "date":
						// Date text is always written as yyyy-MM-dd with the invariant culture.
						editDate.Text = orderDatePicker.DateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
						break;
					case "hour":
						// The hour is not padded but the minute is, so 9 and 5 give "9:05".
						editHour.Text = orderTimePicker.CurrentHour + ":" + orderTimePicker.CurrentMinute.ToString().PadLeft(2, '0');
						break;
					default:
						break;
				}
				builder.Dismiss();
			};
			btnCancel.Click += (senderC, eC) => { builder.Dismiss(); };
			builder.Show();
			// -1 and -2 are MatchParent and WrapContent, so the dialog spans the screen width; the
			// layout is applied after Show.
			builder.Window.SetLayout(-1, -2);
		}

		/// <summary>
		/// Checks the form and sends the confirmation. Only the first missing or invalid field is
		/// reported: as a red hint for empty text, or as a dialog for email, gender and a
		/// non-numeric people count.
		/// </summary>
		void OnBtnOkClick(Object sender, EventArgs e, AlertDialog popupWindowConfirm)
		{
			try
			{
				String nrOfPeopleStr = txtNrPeople.Text;
				String detailsStr = txtDetails.Text;
				string error1 = string.Empty, error2 = string.Empty, error3 = string.Empty, error4 = string.Empty, error5 = string.Empty;
				string error6 = string.Empty, error7 = string.Empty, error8 = string.Empty, error9 = string.Empty;

				if (Utils.selectedLanguage == "it")
				{
					error1 = "Compilare il Nome";
					error2 = "Compilare il Indirizzo";
					error3 = "Compilare il Telefono";
					error4 = "Compilare il Email";
					error8 = "Inserire Data";
					error9 = "Inserire Ora";
					error5 = "Inserire una Email valida";
					error6 = "Selezionare il genere";
					error7 = "Inserire N° pers.";
				}
				else if (Utils.selectedLanguage == "en")
				{
					error1 = "Fill in the Name";
					error2 = "Fill in the address";
					error3 = "Fill in the Phone";
					error8 = "Insert Date";
					error9 = "Insert Hour";
					error4 = "Fill in the Email";
					error5 = "Enter a valid Email ";
					error6 = "Select the gendere";
					error7 = "Insert N° pers.";
				}
				// Text fields are trimmed, so text made only of spaces counts as empty. The people
				// count is not trimmed, but int.TryParse accepts surrounding white space by
				// default.
				String insertedEmail = txtEmail.Text.Trim();
				String insertedMobile = txtMobile.Text.Trim();
				String insertedName = txtName.Text.Trim();
				String insertedAddress = txtAddress.Text.Trim();
				String insertedDate = editDate.Text.Trim();
				String insertedHour = editHour.Text.Trim();
				RegexUtilities reUtilities = new RegexUtilities();
				int parsedPeople;
				// The checks run in a fixed order and stop at the first failure: name, address,
				// phone, email, email format, gender, people count, numeric count.
				if (string.IsNullOrEmpty(insertedName))
				{
					txtName.Hint = error1;
					txtName.SetHintTextColor(Android.Graphics.Color.ParseColor("#ff0000"));
				}
				else if (string.IsNullOrEmpty(insertedAddress))
				{
					txtAddress.Hint = error2;
					txtAddress.SetHintTextColor(Android.Graphics.Color.ParseColor("#ff0000"));
				}
				else if (string.IsNullOrEmpty(insertedMobile))
				{
					txtMobile.Hint = error3;
					txtMobile.SetHintTextColor(Android.Graphics.Color.ParseColor("#ff0000"));
				}
				else if (string.IsNullOrEmpty(insertedEmail))
				{
					txtEmail.Hint = error4;
					txtEmail.SetHintTextColor(Android.Graphics.Color.ParseColor("#ff0000"));
				}
				else if (!reUtilities.IsValidEmail(insertedEmail))
				{
					Utils.displayError(error5, this.Activity);
				}
				else if (!sexMChBox.Checked && !sexFChBox.Checked)
				{
					Utils.displayError(error6, this.Activity);
				}
				else if (string.IsNullOrEmpty(nrOfPeopleStr))
				{
					txtNrPeople.Hint = error7;
					txtNrPeople.SetHintTextColor(Android.Graphics.Color.ParseColor("#ff0000"));
				}
				else if (!int.TryParse(nrOfPeopleStr, out parsedPeople))
				{
					Utils.displayError(error7, this.Activity);
				}
				else
				{
					// The male box takes priority, although the mutual-exclusion handlers keep
					// only one box ticked.
					string selectedGender = sexMChBox.Checked ? "male" : "female";
					// A local dialog, separate from the progressDialog1 field used by the
					// directions countdown.
					ProgressDialog progressDialog1 = Android.App.ProgressDialog.Show(this.Activity, "", "Attendere", false);
					// The network calls run on a pool thread. The dialogs are closed through the
					// UI thread only on the path where the post was made; the popup only when it
					// was sent.
					ThreadPool.QueueUserWorkItem(state =>
					{
						try
						{
							popIsShowing = false;
							if (!Utils.testForInternet())
							{
								progressDialog1.Dismiss();
								Utils.displayMessage("Attenzione!", "Nessun accesso a internet.", this.Activity);
							}
							else
							{
								// selectedGender is taken from the box ticked in the popup.
								PostEventConfirmation(insertedName, insertedAddress, insertedMobile, insertedEmail, selectedGender, nrOfPeopleStr, detailsStr, insertedDate, insertedHour);
								// confirmationSent was set by PostEventConfirmation on this pool
								// thread and is read here on the UI thread. When it is false,
								// popIsShowing is set back to true, so a state save keeps the
								// popup's fields.
								this.Activity.RunOnUiThread(() =>
								{
									progressDialog1.Dismiss();
									if (confirmationSent)
									{
										popupWindowConfirm.Dismiss();
									}
									else
									{
										popIsShowing = true;
									}
								});
							}
						}
						catch (Exception exc)
						{
							Utils.writeToDeviceLog(exc);
						}
					});
				}
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc);
			}
		}

		/// <summary>
		/// Localizes the labels of the alert and confirmation buttons; other languages keep the
		/// layout's text.
		/// </summary>
		void ChangeLanguage()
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
		/// Runs on a pool thread. It POSTs the form as JSON to Consts.EVENT_CONFIRMATION followed
		/// by the event id and the user id, then fetches the user record and stores it in a file
		/// and in Utils.userInfoJsonObject, so later popups prefill from the server copy.
		/// </summary>
		private void PostEventConfirmation(string name, string address, string phone, string email, string genders, string nrpeopleText, string note, string date, string hour)
		{
			// Reset first, so any failure before the response has been parsed leaves the flag
			// false and the popup stays open.
			confirmationSent = false;
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Consts.EVENT_CONFIRMATION + eventId + "/" + Utils.userId);
				request.ContentType = "application/json";
				request.Method = "POST";
				// The count was already checked with int.TryParse in OnBtnOkClick; an empty text
				// becomes 0.
				int nrpeople = 0;
				if (!string.IsNullOrEmpty(nrpeopleText))
				{
					nrpeople = int.Parse(nrpeopleText);
				}
				// The request stream is written and closed before GetResponse sends the request.
				using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
				{
					// Null strings become empty ones and the people count is written as a JSON
					// number, for example "peopleNumber": 3.
					JObject body = new JObject
					{
						{ "name", name ?? string.Empty },
						{ "address", address ?? string.Empty },
						{ "mobileNumber", phone ?? string.Empty },
						{ "email", email ?? string.Empty },
						{ "gender", genders ?? string.Empty },
						{ "peopleNumber", nrpeople },
						{ "note", note ?? string.Empty }
					};
					// Formatting.None writes the JSON compactly on a single line.
					string json = body.ToString(Newtonsoft.Json.Formatting.None);
					writer.Write(json);
					writer.Flush();
					writer.Close();
					HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();

					using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
					{
						var result = streamReader.ReadToEnd();
						// The body is parsed only to check that it is JSON; a parse failure throws
						// before confirmationSent is set.
						JObject jsonObject = JObject.Parse(result);
					}
					// Set after a readable response, even if the profile refresh below fails.
					confirmationSent = true;
				}
				//get user details - update personal data json file
				string str = Utils.getJsonStringFromWebService(Consts.API_POST_USER_URL + "/" + Utils.userId, this.Activity);
				// The file and the in-memory profile are updated only when the service returned
				// text.
				if (!string.IsNullOrEmpty(str))
				{
					File.WriteAllText(Utils.PersonalFolder + "/userInfoJson.txt", str);
					Utils.userInfoJsonObject = JObject.Parse(str);
				}
			}
			catch (Exception exc)
			{
				Utils.writeToDeviceLog(exc.ToString());
				// A WebException for HTTP 400 carries "Bad Request" in its text; that case is
				// reported as a confirmation that was already made.
				if (exc.ToString().Contains("Bad Request"))
				{
					Utils.displayError("Partecipazione all’evento già confermata!", this.Activity);
				}
			}
		}
	}
}

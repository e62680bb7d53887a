/*
 * Shows one news article as a page of a ViewPager, reading it from a JSON array of articles by the
 * index stored in the fragment arguments. newInstance puts the pager, article array, module id,
 * request list, request flag and activity into static fields that every instance shares, and puts
 * only the index into a Bundle. OnCreate reads that index back, OnCreateView finds the views, and
 * OnActivityCreated fills them and subscribes the touch and click handlers. The handlers tint a
 * view on Down and restore it on Cancel or Up, and they act only on Up. On Up they open a link in
 * a browser, share the first image, open the gallery or request screen, or move the pager by one
 * page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace LorlaRo
{
	class NewsModuleFragment : Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// Bundle key under which newInstance stores the article index and OnCreate reads it back.
		/// </summary>
		static string IMAGE_DATA_EXTRA = "resId";
		/// <summary>
		/// Index of this page's article in newsArrayJToken, or -1 when the fragment was created
		/// without arguments.
		/// </summary>
		private int mImageNum;

		public delegate void ImageIdDelegate(int imgNum, string imageid);
		public event ImageIdDelegate ImageIdEvent;

		private ImageView imgItem;
		private TextView txtTitle, txtPrevtitle, txtnextTitle, txtImgDesc, txtContentTitle;
		private LinearLayout txtContentPage;
		private ImageView nextItem, prevItem;
		/// <summary>
		/// Static, so every page shares it: each newInstance call replaces the pager and article
		/// array seen by all existing instances, not only the new one.
		/// </summary>
		private static Android.Support.V4.View.ViewPager viewpager;
		private static Newtonsoft.Json.Linq.JToken newsArrayJToken;
		private string urlLink;

		private LinearLayout contentLayout, layoutTitle, layoutGradient, layoutDetails;
		private List<string> imageName;
		JustifiedTextView J;
		private ImageView facebookShare, googleShare, twitterShare, linkedinShare;
		private LinearLayout layoutBlack;
		private static Activity context;
		private RelativeLayout imageLayoutClick;
		private TextView  linkMask;
		private string linkUrl;

		private ImageView image1;
		private ImageView image2;
		private ImageView image3;
		private TextView txtLinkImg1;
		private ImageView imgReqRep;
		private static int _moduleId;
		private string idcontent;
		/// <summary>
		/// Serialized as XML and passed to the request activity when the request button is
		/// released.
		/// </summary>
		private static List<CategoryReportRequest> requestReportList;
		private static bool showRequest;

		/// <summary>
		/// Toast text shown by the share handlers when the article has no image. Only the "en" and
		/// "it" languages assign it.
		/// </summary>
		private string messageNoImage;
		/// <summary>
		/// Only imageNum travels in the Bundle and survives re-creation by the framework. The other
		/// arguments are kept in statics and are not restored from the Bundle. If building the
		/// Bundle throws, the error is logged, the fragment is returned without arguments, and
		/// OnCreate then sets its index to -1.
		/// </summary>
		public static NewsModuleFragment newInstance(int imageNum, Activity _context, ViewPager viewpgr, Newtonsoft.Json.Linq.JToken newsArrayJTokenN, int moduleId, List<CategoryReportRequest> reqReportList, bool showReq)
		{
			NewsModuleFragment f = new NewsModuleFragment();
			viewpager=viewpgr;
			newsArrayJToken = newsArrayJTokenN;
			_moduleId = moduleId;
			requestReportList = reqReportList;
			showRequest = showReq;
			context = _context;
			try
			{
				// Supply num input as an argument.
				Bundle args = new Bundle();
				args.PutInt(IMAGE_DATA_EXTRA, imageNum);
				f.Arguments = args;
			}
			catch (Exception e) {
				Utils.writeToDeviceLog(e);
			}
			return f;
		}
		public override void OnCreate(Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);
				// Reads the index written by newInstance; a missing Bundle gives -1.
				mImageNum = (Arguments != null) ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;
			}
			catch (Exception e) {
				Utils.writeToDeviceLog(e);
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// attachToRoot is false because the pager adds the returned view to its container
			// itself.
			View v = inflater.Inflate(Resource.Layout.news_model_item_detail_new, container, false);
			try
			{
				imgItem = v.FindViewById<ImageView>(Resource.Id.FragImage);
				txtTitle = v.FindViewById<TextView>(Resource.Id.txtSubTitle);
				txtPrevtitle = v.FindViewById<TextView>(Resource.Id.txtPrevTitle);
				txtnextTitle = v.FindViewById<TextView>(Resource.Id.txtNextTitle);
				txtImgDesc = v.FindViewById<TextView>(Resource.Id.txtbodyImageDescr);
				txtContentTitle = v.FindViewById<TextView>(Resource.Id.txtTitle);
				txtContentPage = v.FindViewById<LinearLayout>(Resource.Id.page);
				nextItem = v.FindViewById<ImageView>(Resource.Id.nextImage);
				prevItem = v.FindViewById<ImageView>(Resource.Id.prevImage);
				contentLayout = v.FindViewById<LinearLayout>(Resource.Id.layoutContent);
				imageLayoutClick = v.FindViewById<RelativeLayout>(Resource.Id.imageLayoutClick);
				layoutTitle = v.FindViewById<LinearLayout>(Resource.Id.layoutTitle);
				layoutGradient = v.FindViewById<LinearLayout>(Resource.Id.layoutGradient);
				layoutDetails = v.FindViewById<LinearLayout>(Resource.Id.layoutDetails);

				facebookShare = v.FindViewById<ImageView>(Resource.Id.facebookShare);
				googleShare = v.FindViewById<ImageView>(Resource.Id.googleShare);
				twitterShare = v.FindViewById<ImageView>(Resource.Id.twitterShare);
				linkedinShare = v.FindViewById<ImageView>(Resource.Id.linkedinShare);
				// Uses the same resource id as txtImgDesc, so linkMask and txtImgDesc name one
				// TextView: text set through either shows on it, and both OnTouchLinkUrl and
				// OnTouchImgDesc receive its touches.
				linkMask = v.FindViewById<TextView>(Resource.Id.txtbodyImageDescr);

				layoutBlack = v.FindViewById<LinearLayout>(Resource.Id.layoutblack);
				image1 = v.FindViewById<ImageView>(Resource.Id.image1);
				image2 = v.FindViewById<ImageView>(Resource.Id.image2);
				image3 = v.FindViewById<ImageView>(Resource.Id.image3);
				txtLinkImg1 = v.FindViewById<TextView>(Resource.Id.txtLinkImg1);

				// bool.Parse accepts only "true" or "false", ignoring case. Any other value
				// throws, and the catch then skips the lookup of imgReqRep below.
				if (bool.Parse(GetString(Resource.String.darktheme)))
				{
					layoutTitle.SetBackgroundColor(Resources.GetColor(Resource.Color.top_bg_color));
					layoutDetails.SetBackgroundColor(Resources.GetColor(Resource.Color.detail_bg_color));
				}

				imgReqRep = v.FindViewById<ImageView>(Resource.Id.imgReqRep);
				if(showRequest) {
					imgReqRep.Visibility = ViewStates.Visible;
				} else {
					imgReqRep.Visibility = ViewStates.Gone;
				}
			}
			catch (Exception e) {
				Utils.writeToDeviceLog(e);
			}
			return v;
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			try
			{
				base.OnActivityCreated(savedInstanceState);

				// Binds the page only when the index lies inside the array. With 5 articles,
				// indices 0 to 4 pass and 5 skips all binding.
				if (newsArrayJToken.Count() - 1 >= mImageNum)
				{
					// First page: there is no previous article, so the previous arrow is removed
					// and only the next title can be filled.
					if (mImageNum == 0)
					{
						txtPrevtitle.Text = string.Empty;
						txtnextTitle.Text = string.Empty;
						// Both tests reduce to Count() > 1 here. With a single article the next
						// arrow is removed as well.
						if (newsArrayJToken.Count() > 1 && (newsArrayJToken.Count() - 1) > mImageNum)
						{
							txtnextTitle.Text = (newsArrayJToken[mImageNum+1] != null && newsArrayJToken[mImageNum + 1]["title"]!=null) ? newsArrayJToken[mImageNum + 1]["title"].ToString() : string.Empty ;
						}
						else
						{
							nextItem.Visibility = ViewStates.Gone;
						}
						prevItem.Visibility = ViewStates.Gone;
					}
					else if (mImageNum == (newsArrayJToken.Count() - 1))
					{
						txtPrevtitle.Text = string.Empty;
						txtnextTitle.Text = string.Empty;
						txtPrevtitle.Text = (newsArrayJToken[mImageNum - 1] != null && newsArrayJToken[mImageNum - 1]["title"] != null) ? newsArrayJToken[mImageNum - 1]["title"].ToString() : string.Empty;
						nextItem.Visibility = ViewStates.Invisible;
					}
					else
					{
						// Middle page: both neighbours exist, so both titles are read. A neighbour
						// without a "title" gives empty text.
						txtPrevtitle.Text = (newsArrayJToken[mImageNum - 1] != null && newsArrayJToken[mImageNum - 1]["title"] != null) ? newsArrayJToken[mImageNum - 1]["title"].ToString() : string.Empty;
						txtnextTitle.Text = (newsArrayJToken[mImageNum + 1] != null && newsArrayJToken[mImageNum + 1]["title"] != null) ? newsArrayJToken[mImageNum + 1]["title"].ToString() : string.Empty;
					}

					imageName = new List<string>();
					// Each entry of "images" must carry a "name". A missing "images" array or name
					// throws, and the catch leaves the rest of the page unbound.
					foreach (var item in newsArrayJToken[mImageNum]["images"])
					{
						imageName.Add(item["name"].ToString());
					}

					// InJustDecodeBounds makes DecodeFile fill only OutWidth and OutHeight without
					// allocating pixels. Only the first image is measured.
					BitmapFactory.Options options = new BitmapFactory.Options();
					options.InJustDecodeBounds = true;

					if (imageName.Count > 0)
					{
						BitmapFactory.DecodeFile(Consts.NEWS_MODULE_IMG_PATH + "/" + imageName[0], options);

						// Every image is decoded at this one target size: the screen width, and a
						// height derived by Utils.getNewImageSize from the first image's
						// proportions. Both values pass through Utils.fromDpToPx.
						int width = (int)Utils.getScreenWidth(Activity);
						int height = Utils.getNewImageSize(options.OutWidth,  options.OutHeight, width);

						// When either size is zero or negative, no image view is filled, but the
						// image area stays visible.
						if(width > 0 && height > 0) {
							// With one image, image1 shows it and image2 and image3 turn
							// Invisible, keeping their slots in the layout.
							if (imageName.Count == 1)
							{
								using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.NEWS_MODULE_IMG_PATH + "/" + imageName[0], Utils.fromDpToPx(width), Utils.fromDpToPx(height)))
								{
									image1.SetImageBitmap(bitmap);
								}
								image2.Visibility = ViewStates.Invisible;
								image3.Visibility = ViewStates.Invisible;
							}
							else if (imageName.Count == 2)
							{
								using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.NEWS_MODULE_IMG_PATH + "/" + imageName[0], Utils.fromDpToPx(width), Utils.fromDpToPx(height)))
								{
									image1.SetImageBitmap(bitmap);
								}
								using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.NEWS_MODULE_IMG_PATH + "/" + imageName[1], Utils.fromDpToPx(width), Utils.fromDpToPx(height)))
								{
									image2.SetImageBitmap(bitmap);
								}
								image3.Visibility = ViewStates.Invisible;
							}
							else if (imageName.Count >= 3)
							{
								using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.NEWS_MODULE_IMG_PATH + "/" + imageName[0], Utils.fromDpToPx(width), Utils.fromDpToPx(height)))
								{
									image1.SetImageBitmap(bitmap);
								}
								using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.NEWS_MODULE_IMG_PATH + "/" + imageName[1], Utils.fromDpToPx(width), Utils.fromDpToPx(height)))
								{
									image2.SetImageBitmap(bitmap);
								}
								using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.NEWS_MODULE_IMG_PATH + "/" + imageName[2], Utils.fromDpToPx(width), Utils.fromDpToPx(height)))
								{
									image3.SetImageBitmap(bitmap);
								}
							}
						}
						
					}
					else
					{
						// With no images the whole image area is removed, so the gallery click
						// cannot fire.
						imageLayoutClick.Visibility = ViewStates.Gone;
					}

					// Sent as contentId when the request button is released.
					idcontent = newsArrayJToken[mImageNum]["id"] != null ? newsArrayJToken[mImageNum]["id"].ToString() : string.Empty;
					txtTitle.Text = newsArrayJToken[mImageNum]["title"] != null ? newsArrayJToken[mImageNum]["title"].ToString() : string.Empty;
					// An article without a url object leaves the mask and link empty.
					linkMask.Text = newsArrayJToken[mImageNum]["url"] != null && newsArrayJToken[mImageNum]["url"]["mask"] != null ? newsArrayJToken[mImageNum]["url"]["mask"].ToString() : string.Empty;
					// Read by OnTouchLinkUrl on Up. It is independent of urlLink, although both
					// come from the same url.link value.
					linkUrl = newsArrayJToken[mImageNum]["url"] != null && newsArrayJToken[mImageNum]["url"]["link"] != null ? newsArrayJToken[mImageNum]["url"]["link"].ToString() : string.Empty;
					linkMask.Touch += OnTouchLinkUrl;

					//BODY IMAGE DESCRIPTION
					txtImgDesc.Text = string.Empty;
					// urlLink is the link opened by OnUrlLinkTouch. It is reset first so that an
					// article without "url" opens no previous value.
					urlLink = string.Empty;
					if (newsArrayJToken[mImageNum]["url"] != null)
					{
						txtImgDesc.Text = newsArrayJToken[mImageNum]["url"]["mask"] != null ? newsArrayJToken[mImageNum]["url"]["mask"].ToString() : string.Empty;
						urlLink = newsArrayJToken[mImageNum]["url"]["link"] != null ? newsArrayJToken[mImageNum]["url"]["link"].ToString() : string.Empty;
					}

					txtLinkImg1.Text = string.Empty;
					// The image link caption is removed when the article has no url.mask or when
					// the mask is empty.
					if (newsArrayJToken[mImageNum]["url"] != null && newsArrayJToken[mImageNum]["url"]["mask"] != null)
					{
						txtLinkImg1.Text = newsArrayJToken[mImageNum]["url"]["mask"] != null ? newsArrayJToken[mImageNum]["url"]["mask"].ToString() : string.Empty;
						if (txtLinkImg1.Text == string.Empty)
						{
							txtLinkImg1.Visibility = ViewStates.Gone;
						}
					}
					else
					{
						txtLinkImg1.Visibility = ViewStates.Gone;
					}

					//BODY TITLE
					txtContentTitle.Text = (newsArrayJToken[mImageNum]["bodyTitle"] != null) ? newsArrayJToken[mImageNum]["bodyTitle"].ToString() : string.Empty;
					// The title bar stays when showRequest is true, even with an empty body title.
					if (string.IsNullOrEmpty(txtContentTitle.Text) && (showRequest== false))
					{
						layoutTitle.Visibility = ViewStates.Gone;
					}
					//BODY TEXT
					string text = (newsArrayJToken[mImageNum]["bodyText"] != null) ? newsArrayJToken[mImageNum]["bodyText"].ToString() : string.Empty;

					// Each string returned by Utils.ListTextView becomes its own
					// JustifiedTextView, appended to the page in order. CRLF pairs are turned into
					// <br /> before setText.
					var paragraph = Utils.ListTextView(text);

					foreach (var para in paragraph)
					{
						J = new JustifiedTextView(context, null);
						J.setText(para.Replace("\r\n", "<br />"));
						txtContentPage.AddView(J);
					}

					//TYPEFACES
					txtContentTitle.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Bold);
					txtImgDesc.SetTypeface(TypeFaces.getTypeface(Activity, "Verdana.ttf"), TypefaceStyle.Normal);
					txtnextTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
					txtPrevtitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
					txtTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);

					nextItem.Click += CatalogNextItem;
					prevItem.Click += CatalogPrevItem;
					txtImgDesc.Touch += OnTouchImgDesc;

					txtLinkImg1.Touch += OnUrlLinkTouch;

					//EVENT HANDLER SHARE
					string imageShare = string.Empty;
					if(imageName.Count>0)
					{
						imageShare = imageName[0].ToString();
					}

					if (Utils.selectedLanguage == "en")
					{
						messageNoImage = "There is no picture available";
					}
					else if (Utils.selectedLanguage == "it")
					{
						messageNoImage = "Non ci sono immagini disponibili";
					}

					// Each lambda captures imageShare from this call, so the handlers share the
					// image of this article.
					facebookShare.Touch += (object sender, View.TouchEventArgs e) => { OnFacebookTouch(sender, e, imageShare); };
					googleShare.Touch += (object sender, View.TouchEventArgs e) => { OnGoogleTouch(sender, e, imageShare); };
					twitterShare.Touch += (object sender, View.TouchEventArgs e) => { OnTwitterTouch(sender, e, imageShare); };
					linkedinShare.Touch += (object sender, View.TouchEventArgs e) => { OnLinkedinTouch(sender, e, imageShare); };
					imgReqRep.Touch += (object sender, View.TouchEventArgs e) => { OnimgReqRepTouch(sender, e); };

					// The full list of image names is serialized to an XML string, because the
					// gallery activity receives it as a single string extra.
					imageLayoutClick.Click += (object sender, EventArgs e) =>
					{
						string moduleType = "news";
						System.Xml.Serialization.XmlSerializer listSer = new System.Xml.Serialization.XmlSerializer(typeof(List<string>));
						StringBuilder sbList = new StringBuilder();

						using (TextWriter writer = new StringWriter(sbList))
						{
							listSer.Serialize(writer, imageName);
						}

						Context ctx = Activity;
						Intent i = new Intent(ctx, typeof(FullScreenGalleryActivity));
						i.PutExtra("moduleType", moduleType);
						i.PutExtra("imagesList", sbList.ToString());
						StartActivity(i);
					};
					// Raises the content layout above its siblings in the parent's drawing order
					// after binding.
					contentLayout.BringToFront();
				}
			}
			catch (Exception e) {
				Utils.writeToDeviceLog(e);
			}
		}

		void OnUrlLinkTouch(object sender, View.TouchEventArgs e)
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
					if (!urlLink.Contains("http://") && !urlLink.Contains("https://"))
					{
						urlLink = "http://" + urlLink;
					}
					Intent browserIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(urlLink));
					Activity.StartActivity(browserIntent);
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}

		}

		/// <summary>
		/// On Up this serializes requestReportList to XML and starts the request activity with the
		/// module id, this article's id and that list. ReorderToFront brings an already running
		/// instance of that activity forward instead of stacking a new one.
		/// </summary>
		public void OnimgReqRepTouch(object sender, Android.Views.View.TouchEventArgs e)
		{
			try
			{
				ImageView innerImg = (ImageView)sender;

				if (e.Event.Action == MotionEventActions.Down)
				{
					innerImg.SetColorFilter(new Android.Graphics.Color(110, 215, 215), PorterDuff.Mode.Multiply);
				}

				if (e.Event.Action == MotionEventActions.Cancel)
				{
					innerImg.ClearColorFilter();
				}

				if (e.Event.Action == MotionEventActions.Up)
				{
					innerImg.ClearColorFilter();
					System.Xml.Serialization.XmlSerializer listSer = new System.Xml.Serialization.XmlSerializer(typeof(List<CategoryReportRequest>));
					StringBuilder sbList = new StringBuilder();

					using (TextWriter writer = new StringWriter(sbList))
					{
						listSer.Serialize(writer, requestReportList);
					}

					Intent i = new Intent(Activity, typeof(RequestModuleContentActivity));
					i.SetFlags(ActivityFlags.ReorderToFront);
					i.PutExtra("moduleId", _moduleId);
					i.PutExtra("contentId", idcontent);
					i.PutExtra("reqList", sbList.ToString());
					StartActivity(i);

				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Tints the icon while pressed. On Up it shares the image file under NEWS_MODULE_IMG_PATH,
		/// or shows messageNoImage when imageName is empty. The first argument of Utils.shareImage
		/// selects the target, and the next three handlers differ only in that argument.
		/// </summary>
		public void OnFacebookTouch(object sender, Android.Views.View.TouchEventArgs e, string imageName)
		{
			try
			{
				ImageView innerImg = (ImageView)sender;

				if (e.Event.Action == MotionEventActions.Down)
				{
					innerImg.SetColorFilter(Resources.GetColor(Resource.Color.orange_RenlaTecAndroid), PorterDuff.Mode.Multiply);
				}

				if (e.Event.Action == MotionEventActions.Cancel)
				{
					innerImg.ClearColorFilter();
				}

				if (e.Event.Action == MotionEventActions.Up)
				{
					innerImg.ClearColorFilter();
					if (!string.IsNullOrEmpty(imageName))
					{
						Utils.shareImage("facebook", Consts.NEWS_MODULE_IMG_PATH + "/" + imageName, (Activity)this.Activity);
					}
					else
					{
						Toast.MakeText(context, messageNoImage, ToastLength.Short).Show();
					}

				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Same flow as OnFacebookTouch, passing "plus" as the share target.
		/// </summary>
		public void OnGoogleTouch(object sender, Android.Views.View.TouchEventArgs e, string imageName)
		{
			try
			{
				ImageView innerImg = (ImageView)sender;

				if (e.Event.Action == MotionEventActions.Down)
				{
					innerImg.SetColorFilter(Resources.GetColor(Resource.Color.orange_RenlaTecAndroid), PorterDuff.Mode.Multiply);
				}

				if (e.Event.Action == MotionEventActions.Cancel)
				{
					innerImg.ClearColorFilter();
				}

				if (e.Event.Action == MotionEventActions.Up)
				{
					innerImg.ClearColorFilter();

					if (!string.IsNullOrEmpty(imageName))
					{
						Utils.shareImage("plus", Consts.NEWS_MODULE_IMG_PATH + "/" + imageName, (Activity)this.Activity);
					}
					else
					{
						Toast.MakeText(context, messageNoImage, ToastLength.Short).Show();
					}
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}


		/// <summary>
		/// Same flow as OnFacebookTouch, passing "twitter" as the share target.
		/// </summary>
		public void OnTwitterTouch(object sender, Android.Views.View.TouchEventArgs e, string imageName)
		{
			try
			{
				ImageView innerImg = (ImageView)sender;

				if (e.Event.Action == MotionEventActions.Down)
				{
					innerImg.SetColorFilter(Resources.GetColor(Resource.Color.orange_RenlaTecAndroid), PorterDuff.Mode.Multiply);
				}

				if (e.Event.Action == MotionEventActions.Cancel)
				{
					innerImg.ClearColorFilter();
				}

				if (e.Event.Action == MotionEventActions.Up)
				{
					innerImg.ClearColorFilter();

					if (!string.IsNullOrEmpty(imageName))
					{
						Utils.shareImage("twitter", Consts.NEWS_MODULE_IMG_PATH + "/" + imageName, (Activity)this.Activity);
					}
					else
					{
						Toast.MakeText(context, messageNoImage, ToastLength.Short).Show();
					}
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Same flow as OnFacebookTouch, passing "linkedin" as the share target.
		/// </summary>
		public void OnLinkedinTouch(object sender, Android.Views.View.TouchEventArgs e, string imageName)
		{
			try
			{
				ImageView innerImg = (ImageView)sender;

				if (e.Event.Action == MotionEventActions.Down)
				{
					innerImg.SetColorFilter(Resources.GetColor(Resource.Color.orange_RenlaTecAndroid), PorterDuff.Mode.Multiply);
				}

				if (e.Event.Action == MotionEventActions.Cancel)
				{
					innerImg.ClearColorFilter();
				}

				if (e.Event.Action == MotionEventActions.Up)
				{
					innerImg.ClearColorFilter();

					if (!string.IsNullOrEmpty(imageName))
					{
						Utils.shareImage("linkedin", Consts.NEWS_MODULE_IMG_PATH + "/" + imageName, (Activity)this.Activity);
					}
					else
					{
						Toast.MakeText(context, messageNoImage, ToastLength.Short).Show();
					}
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Only recolors the description text. Opening its link happens in OnTouchLinkUrl, which
		/// receives touches on the same view.
		/// </summary>
		public void OnTouchImgDesc(object sender, Android.Views.View.TouchEventArgs e)
		{
			try
			{
				if (e.Event.Action == MotionEventActions.Down)
				{
					txtImgDesc.SetTextColor(new Android.Graphics.Color(100, 100, 100));
				}

				if (e.Event.Action == MotionEventActions.Cancel)
				{
					txtImgDesc.SetTextColor(Android.Graphics.Color.ParseColor("#4F9CB6"));
				}

				if (e.Event.Action == MotionEventActions.Up)
				{
					txtImgDesc.SetTextColor(Android.Graphics.Color.ParseColor("#4F9CB6"));
				}
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Moves the shared static pager to the page after this fragment's index. The static is
		/// replaced by each newInstance call, so the pager moved is the one passed in the latest
		/// call.
		/// </summary>
		public void CatalogNextItem(object sender, EventArgs e)
		{
			try
			{
				viewpager.CurrentItem = mImageNum + 1;
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Mirror of CatalogNextItem: moves the pager to the page before this fragment's index.
		/// </summary>
		public void CatalogPrevItem(object sender, EventArgs e)
		{
			try
			{
				viewpager.CurrentItem = mImageNum - 1;
			}
			catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		public void OnTouchLinkUrl(object sender, Android.Views.View.TouchEventArgs e)
		{
			TextView urlClicked = (TextView)sender;

			if (e.Event.Action == MotionEventActions.Down)
			{
				urlClicked.SetTextColor(Android.Graphics.Color.Blue);
			}

			if (e.Event.Action == MotionEventActions.Up)
			{
				if (!string.IsNullOrEmpty(linkMask.Text))
				{
					urlClicked.SetTextColor(Android.Graphics.Color.ParseColor("#ffDE0000"));

					if (!linkUrl.Contains("http://") && !linkUrl.Contains("https://"))
					{
						linkUrl = "http://" + linkUrl;
					}
					Android.Net.Uri uri = Android.Net.Uri.Parse(linkUrl);

					Intent webIntent = new Intent(Intent.ActionView, uri);
					StartActivity(webIntent);
				}
			}
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			// Requests a full garbage collection after the view hierarchy is released.
			GC.Collect();
		}

		/// <summary>
		/// Drops this fragment's references to several views before forcing a collection. The
		/// static fields are not cleared here.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			if (imgItem != null)
				imgItem = null;
			if (txtTitle != null)
			{
				txtTitle = null;
			}
			if (txtPrevtitle != null)
			{
				txtPrevtitle = null;
			}
			if (txtnextTitle != null)
			{
				txtnextTitle = null;
			}
			if (txtImgDesc != null)
			{
				txtImgDesc = null;
			}
			if (txtContentTitle != null)
			{
				txtContentTitle = null;
			}
			GC.Collect();
		}

	}
}

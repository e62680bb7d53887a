/*
 * Shows one news item from a JSON array as a page inside a ViewPager, with its images, title, body
 * text, link, share buttons and previous/next navigation. newInstance stores the pager, the JSON
 * array, the module id, the request list, the request flag and the activity in static fields that
 * every instance shares; only the page index goes into the fragment's arguments. OnCreate reads
 * that index back, OnCreateView looks up the views into fields, and OnActivityCreated fills them
 * from the item at the index and attaches the handlers. The touch handlers tint their view on
 * Down, restore it on Cancel or Up, and act only on Up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Text;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalraFen;

namespace TalraFen
{
	/// <summary>
	/// A pager page for one news item; the page index is per instance, while the shared data lives
	/// in the static fields set by newInstance.
	/// </summary>
	class NewsModuleFragment : Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// Each call overwrites the static fields, so all existing instances then read the latest
		/// array, pager, module id, request list and flag; only imageNum is kept per fragment, in
		/// its arguments bundle.
		/// </summary>
		public static NewsModuleFragment newInstance (int imageNum, Activity _context, ViewPager viewpgr, JToken newsArrayJTokenN, int moduleId, List<CategoryReportRequest> reqReportList, bool showReq)
		{
			NewsModuleFragment fragment = new NewsModuleFragment ();
			viewpager = viewpgr;
			newsArrayJToken = newsArrayJTokenN;
			_moduleId = moduleId;
			requestReportList = reqReportList;
			showRequest = showReq;
			context = _context;
			try {
				Bundle args = new Bundle ();
				// The index is stored under IMAGE_DATA_EXTRA so that OnCreate can read it back
				// from Arguments instead of from a field.
				args.PutInt (IMAGE_DATA_EXTRA, imageNum);
				fragment.Arguments = args;
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
			return fragment;
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			try {
				base.OnCreate (savedInstanceState);
				// -1 marks a fragment created without arguments; otherwise this is the position of
				// the item in newsArrayJToken.
				mImageNum = (Arguments != null) ? Arguments.GetInt (IMAGE_DATA_EXTRA) : -1;
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}

        /// <summary>
        /// Signature of ImageIdEvent: an image number and an image id string.
        /// </summary>
        public delegate void ImageIdDelegate(int imgNum, string imageid);

        public event ImageIdDelegate ImageIdEvent;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Passing false to Inflate leaves attaching the view to the container, which the pager
            // does itself.
            var view = inflater.Inflate(Resource.Layout.frInit_module_news, container, false);
            try
            {
                imgItem = view.FindViewById<ImageView>(Resource.Id.newsItemImage);
                txtTitle = view.FindViewById<TextView>(Resource.Id.newsitemTitle);
                txtPrevtitle = view.FindViewById<TextView>(Resource.Id.previoustitle);
                txtnextTitle = view.FindViewById<TextView>(Resource.Id.nextTitle);
                txtImgDesc = view.FindViewById<TextView>(Resource.Id.txtImgDesc);
                txtContentTitle = view.FindViewById<TextView>(Resource.Id.txtContentText);
                txtContentPage = view.FindViewById<LinearLayout>(Resource.Id.txtContentPage);
                nextItem = view.FindViewById<ImageView>(Resource.Id.imgNextimg);
                prevItem = view.FindViewById<ImageView>(Resource.Id.imgPreimg);
                contentLayout = view.FindViewById<LinearLayout>(Resource.Id.newsDetailLayout);
                imageLayoutClick = view.FindViewById<RelativeLayout>(Resource.Id.NewsImgLayout);
                layoutTitle = view.FindViewById<LinearLayout>(Resource.Id.newsDetailHeaderitemLayout);
                layoutGradient = view.FindViewById<LinearLayout>(Resource.Id.layoutGradient);
                layoutDetails = view.FindViewById<LinearLayout>(Resource.Id.layoutDetails);
                facebookShare = view.FindViewById<ImageView>(Resource.Id.imgFacebook);
                googleShare = view.FindViewById<ImageView>(Resource.Id.imgGooglePLus);
                twitterShare = view.FindViewById<ImageView>(Resource.Id.imgTwitter);
                linkedinShare = view.FindViewById<ImageView>(Resource.Id.imgLinkedin);
                // This looks up the same id as txtImgDesc, so linkMask and txtImgDesc are one
                // TextView: text and touch handlers set through either field act on the same
                // widget.
                linkMask = view.FindViewById<TextView>(Resource.Id.txtImgDesc);
                layoutBlack = view.FindViewById<LinearLayout>(Resource.Id.blacklayout);
                image1 = view.FindViewById<ImageView>(Resource.Id.image1);
                image2 = view.FindViewById<ImageView>(Resource.Id.image2);
                image3 = view.FindViewById<ImageView>(Resource.Id.image3);
                txtLinkImg1 = view.FindViewById<TextView>(Resource.Id.txtLinkImg1);

                // The string resource must read "true" or "false"; any other value makes
                // bool.Parse throw, and the catch then skips the remaining lookups, including
                // imgReqRep.
                if (bool.Parse(GetString(Resource.String.is_top_bar_blue)))
                {
                    layoutTitle.SetBackgroundColor(Resources.GetColor(Resource.Color.mainBackgourndColor));
                    layoutDetails.SetBackgroundColor(Resources.GetColor(Resource.Color.mainBLUETEXT));
                }
                imgReqRep = view.FindViewById<ImageView>(Resource.Id.imgReportRequest);
                // The static showRequest flag from newInstance decides whether the report/request
                // button shows at all.
                if (showRequest)
                {
                    imgReqRep.Visibility = ViewStates.Visible;
                }
                else
                {
                    imgReqRep.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }

            return view;
        }

        /// <summary>
        /// Fills the views looked up in OnCreateView from the item at mImageNum and attaches every
        /// handler, so it depends on OnCreateView having completed first.
        /// </summary>
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            try
            {
                base.OnActivityCreated(savedInstanceState);
                // Only indexes inside the array are filled; with 5 items, index 4 is shown and
                // index 5 leaves the page empty.
                if ((newsArrayJToken.Count() - 1) >= mImageNum)
                {
                    // The first item has no previous neighbour; a next title is shown only when a
                    // second item exists. With 1 item, index 0 hides the next arrow with Gone.
                    if (mImageNum == 0)
                    {
                        txtPrevtitle.Text = "";
                        txtnextTitle.Text = "";
                        if (newsArrayJToken.Count() > 1 && (newsArrayJToken.Count() - 1) > mImageNum)
                        {
                            txtnextTitle.Text = (newsArrayJToken[mImageNum + 1] != null) && (newsArrayJToken[mImageNum + 1]["title"] != null) ? newsArrayJToken[mImageNum + 1]["title"].ToString() : "";
                        }
                        else
                        {
                            nextItem.Visibility = ViewStates.Gone;
                        }

                        prevItem.Visibility = ViewStates.Gone;
                    }
                    else if (mImageNum == (newsArrayJToken.Count() - 1))
                    {
                        txtPrevtitle.Text = "";
                        txtnextTitle.Text = "";
                        txtPrevtitle.Text = newsArrayJToken[mImageNum - 1] != null && newsArrayJToken[mImageNum - 1]["title"] != null ? newsArrayJToken[mImageNum - 1]["title"].ToString() : "";
                        nextItem.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        txtPrevtitle.Text = (newsArrayJToken[mImageNum - 1] != null) && (newsArrayJToken[mImageNum - 1]["title"] != null) ? newsArrayJToken[mImageNum - 1]["title"].ToString() : "";
                        txtnextTitle.Text = (newsArrayJToken[mImageNum + 1] != null) && (newsArrayJToken[mImageNum + 1]["title"] != null) ? newsArrayJToken[mImageNum + 1]["title"].ToString() : "";
                    }
                    // The item needs an "images" array whose entries each carry "name"; if it does
                    // not, the exception goes to the catch and the rest of the page stays
                    // unfilled.
                    imageName = new List<String>();
                    foreach (var c in newsArrayJToken[mImageNum]["images"])
                    {
                        imageName.Add(c["name"].ToString());
                    }
                    // With InJustDecodeBounds set, DecodeFile returns no pixels and only fills
                    // OutWidth and OutHeight, which size the real decode against the screen width.
                    BitmapFactory.Options options = new BitmapFactory.Options();
                    options.InJustDecodeBounds = true;
                    if (imageName.Count > 0)
                    {
                        BitmapFactory.DecodeFile(Consts.NEWS_MODULE_IMG_PATH + "/" + imageName[0], options);
                        int intW = (int)Utils.getScreenWidth(Activity);
                        int intH = Utils.getNewImageSize(options.OutWidth, options.OutHeight, intW);
                        // A zero or negative width or height (for example, a file that could not
                        // be read, which leaves both bounds unset) skips every SetImageBitmap, so
                        // the image views keep whatever the layout gives them.
                        if (intW > 0 && intH > 0 && imageName.Count > 0)
                        {
                            // At most three image slots exist: one image hides slots 2 and 3, two
                            // images hide slot 3, and a fourth or later image is never shown here.
                            if (imageName.Count == 1)
                            {
                                // The using block disposes only the managed Bitmap wrapper after
                                // the view receives the bitmap; the ImageView keeps drawing it.
                                using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.NEWS_MODULE_IMG_PATH + "/" + imageName[0], intW, intH))
                                    image1.SetImageBitmap(bitmap);
                                image2.Visibility = ViewStates.Invisible;
                                image3.Visibility = ViewStates.Invisible;
                            }
                            else if (imageName.Count == 2)
                            {
                                using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.NEWS_MODULE_IMG_PATH + "/" + imageName[0], intW, intH))
                                    image1.SetImageBitmap(bitmap);
                                using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.NEWS_MODULE_IMG_PATH + "/" + imageName[1], intW, intH))
                                    image2.SetImageBitmap(bitmap);
                                image3.Visibility = ViewStates.Invisible;
                            }
                            else if (imageName.Count >= 3)
                            {
                                using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.NEWS_MODULE_IMG_PATH + "/" + imageName[0], intW, intH))
                                    image1.SetImageBitmap(bitmap);
                                using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.NEWS_MODULE_IMG_PATH + "/" + imageName[1], intW, intH))
                                    image2.SetImageBitmap(bitmap);
                                using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.NEWS_MODULE_IMG_PATH + "/" + imageName[2], intW, intH))
                                    image3.SetImageBitmap(bitmap);
                            }
                        }
                    }
                    else
                    {
                        // With no images, a bundled drawable fills the first slot and the other
                        // two are hidden.
                        using (Bitmap b = BitmapFactory.DecodeResource(Resources, Resource.Drawable.fasher))
                            image1.SetImageBitmap(b);
                        image2.Visibility = ViewStates.Invisible;
                        image3.Visibility = ViewStates.Invisible;
                    }
                    // idcontent is sent later as "contentId" by OnimgReqRepTouch.
                    idcontent = newsArrayJToken[mImageNum]["id"] != null ? newsArrayJToken[mImageNum]["id"].ToString() : "";
                    txtTitle.Text = newsArrayJToken[mImageNum]["title"] != null ? newsArrayJToken[mImageNum]["title"].ToString() : "";

                    // An item without a "url" object leaves the link mask and url empty.
                    linkMask.Text = newsArrayJToken[mImageNum]["url"] != null && newsArrayJToken[mImageNum]["url"]["mask"] != null ? newsArrayJToken[mImageNum]["url"]["mask"].ToString() : "";
                    linkUrl = newsArrayJToken[mImageNum]["url"] != null && newsArrayJToken[mImageNum]["url"]["link"] != null ? newsArrayJToken[mImageNum]["url"]["link"].ToString() : "";
                    // The same TextView also gets OnTouchImgDesc further down; both handlers run
                    // on each touch, this one first because it was added first.
                    linkMask.Touch += OnTouchLinkUrl;
                    // txtImgDesc is the same view as linkMask, so this writes the same mask text
                    // again; urlLink gets the same link as linkUrl and serves OnUrlLinkTouch.
                    txtImgDesc.Text = "";
                    urlLink = "";
                    if (newsArrayJToken[mImageNum]["url"] != null)
                    {
                        txtImgDesc.Text = newsArrayJToken[mImageNum]["url"]["mask"] != null ? newsArrayJToken[mImageNum]["url"]["mask"].ToString() : "";
                        urlLink = newsArrayJToken[mImageNum]["url"]["link"] != null ? newsArrayJToken[mImageNum]["url"]["link"].ToString() : "";
                    }

                    // txtLinkImg1 is only ever hidden here, never made visible, so with a mask it
                    // keeps the visibility set in the layout.
                    txtLinkImg1.Text = "";
                    if (newsArrayJToken[mImageNum]["url"] != null && newsArrayJToken[mImageNum]["url"]["mask"] != null)
                    {
                        txtLinkImg1.Text = newsArrayJToken[mImageNum]["url"]["mask"] != null ? newsArrayJToken[mImageNum]["url"]["mask"].ToString() : "";
                        if (txtLinkImg1.Text == "")
                        {
                            txtLinkImg1.Visibility = ViewStates.Gone;
                        }
                    }
                    else
                    {
                        txtLinkImg1.Visibility = ViewStates.Gone;
                    }
                    txtContentTitle.Text = newsArrayJToken[mImageNum]["bodyTitle"] != null ? newsArrayJToken[mImageNum]["bodyTitle"].ToString() : "";
                    // The header row stays visible when the request button is shown, even if there
                    // is no body title.
                    if (string.IsNullOrEmpty(txtContentTitle.Text) && !showRequest)
                    {
                        layoutTitle.Visibility = ViewStates.Gone;
                    }
                    // Utils.ListTextView splits the body into pieces, and each piece becomes its
                    // own JustifiedTextView with CRLF turned into an HTML line break; the
                    // justifiedTextView field ends up holding only the last one.
                    string txt = newsArrayJToken[mImageNum]["bodyText"] != null ? newsArrayJToken[mImageNum]["bodyText"].ToString() : "";

                    foreach (var str in Utils.ListTextView(txt))
                    {
                        justifiedTextView = new JustifiedTextView(Activity, null);
                        justifiedTextView.setText(str.Replace("\r\n", "<br />"));
                        txtContentPage.AddView(justifiedTextView);
                    }

                    txtContentTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appCustomJustifiedTextFont), TypefaceStyle.Bold);
                    txtImgDesc.SetTypeface(TypeFaces.getTypeface(Activity, Consts.appMainFont), TypefaceStyle.Normal);
                    txtnextTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
                    txtPrevtitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
                    txtTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
                    // The arrows move the pager by one; they are hidden at the ends of the array
                    // above.
                    nextItem.Click += CatalogNextItem;
                    prevItem.Click += CatalogPrevItem;
                    txtImgDesc.Touch += OnTouchImgDesc;
                    txtLinkImg1.Touch += OnUrlLinkTouch;

                    // The lambdas below capture this local, so all four share buttons post the
                    // first image, or show messageNoImage when the item has no images.
                    string imageShare = "";
                    if (imageName.Count > 0)
                    {
                        imageShare = imageName[0].ToString();
                    }
                    // Only "en" and "it" set a message; any other language leaves messageNoImage
                    // unset for the share toasts.
                    if (Utils.selectedLanguage == "en")
                    {
                        messageNoImage = "There is no picture available";
                    }
                    else if (Utils.selectedLanguage == "it")
                    {
                        messageNoImage = "Non ci sono immagini disponibili";
                    }
                    facebookShare.Touch += (sender, e) => OnFacebookTouch(sender, e,imageShare);
                    googleShare.Touch += (sender, e) => OnGoogleTouch(sender, e, imageShare);
                    twitterShare.Touch += (sender, e) => OnTwitterTouch(sender, e, imageShare);
                    linkedinShare.Touch += (sender, e) => OnLinkedinTouch(sender, e, imageShare);
                    imgReqRep.Touch += (sender, e) => OnimgReqRepTouch(sender, e);
                    // Opens the full-screen gallery with all of this item's image names serialized
                    // to one XML string extra, tagged with moduleType "news".
                    imageLayoutClick.Click += (sender, e) =>
                    {    
                        var moduleType="news";
                        XmlSerializer xsSubmit = new XmlSerializer(typeof(List<String>));
                        StringBuilder sb = new StringBuilder();
                        using (var writer = new System.IO.StringWriter(sb)) { xsSubmit.Serialize(writer, imageName); }
                        var intent = new Intent(Activity, typeof(FullScreenGalleryActivity));
                        intent.PutExtra("moduleType", moduleType);
                        intent.PutExtra("imagesList", sb.ToString());
                        StartActivity(intent);
                    };

                    // bring forward main content
                    contentLayout.BringToFront();
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Down greys the link text, and Cancel or Up restores white; only Up opens the link, in
        /// whatever app handles a view intent for it.
        /// </summary>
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
                    var uri = Android.Net.Uri.Parse(urlLink);
                    var intent = new Intent(Intent.ActionView, uri);
                    Activity.StartActivity(intent);
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Tints the button while pressed; on Up it opens RequestModuleContentActivity for this
        /// module and item.
        /// </summary>
        public void OnimgReqRepTouch(object sender, View.TouchEventArgs e)
        {
            try
            {
                var imageView = (ImageView)sender;
                if (e.Event.Action == MotionEventActions.Down)
                {
                    imageView.SetColorFilter(new Android.Graphics.Color(110, 215, 215), Android.Graphics.PorterDuff.Mode.Multiply);
                }
                if (e.Event.Action == MotionEventActions.Cancel)
                {
                    imageView.ClearColorFilter();
                }
                if (e.Event.Action == MotionEventActions.Up)
                {
                    imageView.ClearColorFilter();
                    // The shared request list crosses the Intent as one XML string, which the
                    // receiving activity has to deserialize with the same type.
                    XmlSerializer xsSubmit = new XmlSerializer(typeof(List<CategoryReportRequest>));
                    StringBuilder sb = new StringBuilder();
                    using (var writer = new System.IO.StringWriter(sb)) { xsSubmit.Serialize(writer, requestReportList); }
                    var intent = new Intent(Activity, typeof(RequestModuleContentActivity));
                    // ReorderToFront brings a running RequestModuleContentActivity forward instead
                    // of stacking a new one.
                    intent.SetFlags(ActivityFlags.ReorderToFront);
                    intent.PutExtra("moduleId", _moduleId);
                    intent.PutExtra("contentId", idcontent);
                    intent.PutExtra("reqList", sb.ToString());
                    StartActivity(intent);
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// The four share handlers are identical except for the target string passed to
        /// Utils.shareImage; each shares the file under NEWS_MODULE_IMG_PATH named by the captured
        /// first image.
        /// </summary>
        public void OnFacebookTouch(object sender, View.TouchEventArgs e, string imageName)
        {
            try
            {
                var imageView = (ImageView)sender;
                if (e.Event.Action == MotionEventActions.Down)
                {
                    imageView.SetColorFilter(Resources.GetColor(Resource.Color.mainColor), Android.Graphics.PorterDuff.Mode.Multiply);
                }
                if (e.Event.Action == MotionEventActions.Cancel)
                {
                    imageView.ClearColorFilter();
                }
                if (e.Event.Action == MotionEventActions.Up)
                {
                    imageView.ClearColorFilter();
                    // An empty name means the item had no images, so a toast replaces the share.
                    if (!string.IsNullOrEmpty(imageName))
                    {
                        Utils.shareImage("facebook", Consts.NEWS_MODULE_IMG_PATH + "/" + imageName, Activity);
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
        /// Same flow as OnFacebookTouch, with "plus" as the share target.
        /// </summary>
        public void OnGoogleTouch(object sender, View.TouchEventArgs e, string imageName)
        {
            try
            {
                var imageView = (ImageView)sender;
                if (e.Event.Action == MotionEventActions.Down)
                {
                    imageView.SetColorFilter(Resources.GetColor(Resource.Color.mainColor), Android.Graphics.PorterDuff.Mode.Multiply);
                }
                if (e.Event.Action == MotionEventActions.Cancel)
                {
                    imageView.ClearColorFilter();
                }
                if (e.Event.Action == MotionEventActions.Up)
                {
                    imageView.ClearColorFilter();
                    if (!string.IsNullOrEmpty(imageName))
                    {
                        Utils.shareImage("plus", Consts.NEWS_MODULE_IMG_PATH + "/" + imageName, Activity);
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
        /// Same flow as OnFacebookTouch, with "twitter" as the share target.
        /// </summary>
        public void OnTwitterTouch(object sender, View.TouchEventArgs e, string imageName)
        {
            try
            {
                var imageView = (ImageView)sender;
                if (e.Event.Action == MotionEventActions.Down)
                {
                    imageView.SetColorFilter(Resources.GetColor(Resource.Color.mainColor), Android.Graphics.PorterDuff.Mode.Multiply);
                }
                if (e.Event.Action == MotionEventActions.Cancel)
                {
                    imageView.ClearColorFilter();
                }
                if (e.Event.Action == MotionEventActions.Up)
                {
                    imageView.ClearColorFilter();
                    if (!string.IsNullOrEmpty(imageName))
                    {
                        Utils.shareImage("twitter", Consts.NEWS_MODULE_IMG_PATH + "/" + imageName, Activity);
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
        /// Same flow as OnFacebookTouch, with "linkedin" as the share target.
        /// </summary>
        public void OnLinkedinTouch(object sender, View.TouchEventArgs e, string imageName)
        {
            try
            {
                var imageView = (ImageView)sender;
                if (e.Event.Action == MotionEventActions.Down)
                {
                    imageView.SetColorFilter(Resources.GetColor(Resource.Color.mainColor), Android.Graphics.PorterDuff.Mode.Multiply);
                }
                if (e.Event.Action == MotionEventActions.Cancel)
                {
                    imageView.ClearColorFilter();
                }
                if (e.Event.Action == MotionEventActions.Up)
                {
                    imageView.ClearColorFilter();
                    if (!string.IsNullOrEmpty(imageName))
                    {
                        Utils.shareImage("linkedin", Consts.NEWS_MODULE_IMG_PATH + "/" + imageName, Activity);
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
        /// Recolours only; navigation for this view is done by OnTouchLinkUrl. Because this handler
        /// runs second, its colours win: Down ends grey rather than blue, and Up ends #4F9CB6
        /// rather than red.
        /// </summary>
        public void OnTouchImgDesc(object sender, View.TouchEventArgs e)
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
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Moves the pager to the following page; the arrow is hidden on the last item, so this
        /// normally stays within range.
        /// </summary>
        public void CatalogNextItem(object sender, EventArgs e)
        {
            try
            {
                viewpager.CurrentItem = (mImageNum + 1);
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Moves the pager to the preceding page; the arrow is hidden on the first item.
        /// </summary>
        public void CatalogPrevItem(object sender, EventArgs e)
        {
            try
            {
                viewpager.CurrentItem = (mImageNum - 1);
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        public void OnTouchLinkUrl(object sender, View.TouchEventArgs e)
        {
            var txtView = (TextView)sender;
            if (e.Event.Action == MotionEventActions.Down)
            {
                txtView.SetTextColor(Android.Graphics.Color.Blue);
            }
            if (e.Event.Action == MotionEventActions.Up)
            {
                if (!string.IsNullOrEmpty(linkMask.Text))
                {
                    txtView.SetTextColor(Android.Graphics.Color.ParseColor("#ffDE0000"));
                    if (!linkUrl.Contains("http://") && !linkUrl.Contains("https://"))
                    {
                        linkUrl = "http://" + linkUrl;
                    }
                    Android.Net.Uri uri = Android.Net.Uri.Parse(linkUrl);
                    Intent intent = new Intent(Intent.ActionView, uri);
                    StartActivity(intent);
                }
            }	
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Forces a full garbage collection each time a page's view is torn down.
            System.GC.Collect();
        }

        /// <summary>
        /// Drops the references to the main text and image views after destruction.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            if (imgItem != null)
            {
                imgItem = null;
            }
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
            // The static context is cleared only when it still points at this fragment's activity,
            // so a newer activity stored by a later newInstance call is kept.
            if (context != null && context == Activity)
            {
                context = null;
            }
            System.GC.Collect();
        }

        /// <summary>
        /// The key under which newInstance stores the page index and OnCreate reads it back.
        /// </summary>
        private static string IMAGE_DATA_EXTRA = "resId";
		private int mImageNum;
        private ImageView imgItem;
        private TextView txtTitle;
        private TextView txtPrevtitle;
        private TextView txtnextTitle;
        private TextView txtImgDesc;
        private TextView txtContentTitle;
        private LinearLayout txtContentPage;
        private ImageView nextItem;
        private ImageView prevItem;
        /// <summary>
        /// These static fields are shared by all instances and are overwritten by each newInstance
        /// call.
        /// </summary>
        static ViewPager viewpager;
        static JToken newsArrayJToken;
        /// <summary>
        /// Set from the item's "url"."link" and used by OnUrlLinkTouch; linkUrl holds the same
        /// value for OnTouchLinkUrl.
        /// </summary>
        string urlLink;
        private LinearLayout contentLayout;
        private LinearLayout layoutTitle;
        private LinearLayout layoutGradient;
        private LinearLayout layoutDetails;
        /// <summary>
        /// File names from the item's "images" array, in order; the first name is the one shared,
        /// and all of them go to the gallery.
        /// </summary>
        private List<string> imageName;
        /// <summary>
        /// Holds only the last body chunk view created in OnActivityCreated.
        /// </summary>
        JustifiedTextView justifiedTextView;
        private ImageView facebookShare;
        private ImageView googleShare;
        private ImageView twitterShare;
        private ImageView linkedinShare;
        private LinearLayout layoutBlack;
        static Activity context;
        private RelativeLayout imageLayoutClick;
        private TextView linkMask;
        private string linkUrl;
        private ImageView image1;
        private ImageView image2;
        private ImageView image3;
        private TextView txtLinkImg1;
        private ImageView imgReqRep;
        static int _moduleId;
        string idcontent;
        static List<CategoryReportRequest> requestReportList;
        static bool showRequest;
        string messageNoImage;
    }
}

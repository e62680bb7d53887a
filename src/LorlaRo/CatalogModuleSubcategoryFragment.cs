/*
 * Shows one catalog product as a page of a ViewPager, with up to three images, name, subtitle, an
 * HTML long description, custom fields, price, the titles of the neighbouring products, share
 * icons, a link and an optional request icon. newInstance puts the product array, category name,
 * module id, request list and request flag into static fields, so every instance shares them and
 * the latest call sets them for all. Only the page index travels per instance, through the
 * arguments Bundle. OnCreate reads the index back, OnCreateView looks up the views, and
 * OnActivityCreated fills them from productsJToken at that index and attaches the touch and click
 * handlers. Those handlers share the first on-disk image, open a full-screen gallery or the
 * request screen with XML-serialized lists as intent extras, or open the product link; most
 * methods log exceptions through Utils.writeToDeviceLog instead of letting them propagate.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Provider;
using Android.Content;
using Android.Graphics;
using System.Collections.Generic;
using System.IO;
using Android.Support.V4.App;
using Newtonsoft.Json.Linq;
using Android.Support.V4.View;
using Uri = Android.Net.Uri;
using Java.Util;
using System.Linq;
using Newtonsoft.Json;
using Android.Webkit;
using System.Xml.Serialization;
using System.Text;



namespace LorlaRo
{
	class CatalogModuleSubcategoryFragment: Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// Signature of ImageIdEvent: the page index and the file name of the page's first image.
		/// </summary>
		public delegate void ImageIdDelegate(int imgNum, string imageid);

		/// <summary>
		/// Bundle key under which newInstance stores the page index and OnCreate reads it back.
		/// </summary>
		private static String IMAGE_DATA_EXTRA = "resId";
		/// <summary>
		/// Index of this page's product in productsJToken; -1 when the fragment has no arguments.
		/// </summary>
		private int mImageNum;

		LinearLayout catalogModuleViewPagerLayout;

        private CatalogSliderImageAdapter adapterSlider;

        TextView txtCategoryName;
        TextView txtImgDescValue;
        TextView txtItemName;
        TextView txtImgDescLabel;
        ImageView imgShareFacebook;
		ImageView imgShareGoogle;
		ImageView imgShareTwitter;
		ImageView imgShareLinkedin;
		LinearLayout layoutDescr;
		TextView descriptionTitle;
		WebView longDescriptionWebView;
		TextView linkMask;
		/// <summary>
		/// Pager hosting the pages; CatalogNextItem and CatalogPrevItem move it relative to
		/// mImageNum.
		/// </summary>
		static ViewPager viewpg;
		/// <summary>
		/// Shared product array; each element is read by key (images, title, name, id,
		/// longDescription, customFields, price, currency, linkMask, linkUrl and others) with a
		/// null check per key.
		/// </summary>
		static JToken productsJToken;
		static string catName;
		string linkUrl;
		string messageNoImage;
		/// <summary>
		/// File names of this product's images that exist under the catalog image folder, in the
		/// order of the JSON images array.
		/// </summary>
		List<string> sliderImages;
		TextView nextItemTitle;
		TextView prevItemTitle;
		LinearLayout layShadow;
		LinearLayout catalogModuleProductFragmentContentLayout;
		LinearLayout imageContentLayout;
        ScrollView scrollViewCatalogSubcateg;
        ImageView img;

        ImageView imgReqRep;
        static int _moduleId;
        /// <summary>
        /// Product "id" read in OnActivityCreated and sent as the contentId extra when the request
        /// screen is opened.
        /// </summary>
        string idcontent;
        static List<CategoryReportRequest> requestReportList;
        static bool showRequest;
	    static List<List<string>> lstImages;
        ImageView image1;
        ImageView image2;
        ImageView image3;
        RelativeLayout imageLayoutClick;



        /// <summary>
        /// Static fields are set before the instance gets its Bundle, so the shared data is already
        /// in place by the time the new fragment's lifecycle reads it.
        /// </summary>
        public static CatalogModuleSubcategoryFragment newInstance(int imageNum, Activity context,ViewPager viewpgr, JToken productsArrayJToken, string categoryName, int moduleId, List<CategoryReportRequest> reqReportList, bool showReq)
		{
			
			viewpg = viewpgr;

			var mImage = new CatalogModuleSubcategoryFragment();
			productsJToken = productsArrayJToken;
			catName = categoryName;
			_moduleId = moduleId;
			requestReportList = reqReportList;
			showRequest = showReq;

			// The list is created only on the first call and then kept for later instances.
			if(lstImages == null){
				lstImages = new List<List<string>>();
			}

			try{
				var bundle=new Bundle ();
				bundle.PutInt (IMAGE_DATA_EXTRA, imageNum);
				mImage.Arguments=bundle;
			}catch(Exception ex){
                Utils.writeToDeviceLog(ex);
			}
			return mImage;
		}
			
		public override void OnCreate(Bundle savedInstanceState)
		{
			try{
				base.OnCreate(savedInstanceState); 

				// Arguments survive re-creation of the fragment, so the index is read from the
				// Bundle rather than passed through a field.
				mImageNum=((Arguments != null) ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1); 
			}catch(Exception ex){
                Utils.writeToDeviceLog(ex);
			}
		}

		public override View OnCreateView(LayoutInflater inflater,ViewGroup container,Bundle savedInstanceState)
		{
			// Inflated with attachToRoot false because the framework attaches the returned view to
			// the container itself.
			View v=inflater.Inflate(Resource.Layout.CatalogModuleSubcategoryFragment,container,false);
			try{
				txtCategoryName = v.FindViewById<TextView>(Resource.Id.catalogModuleHeaderProdcutTitleText);
				catalogModuleViewPagerLayout = v.FindViewById<LinearLayout>(Resource.Id.catalogModuleViewPagerLayout);
				txtItemName = v.FindViewById<TextView>(Resource.Id.catalogModuleHeaderVerticalBarsTitleText);
				txtImgDescValue = v.FindViewById<TextView>(Resource.Id.catalogModuleImageDescValue);
				txtImgDescLabel = v.FindViewById<TextView>(Resource.Id.catalogModuleImageDescText);
				layoutDescr = v.FindViewById<LinearLayout>(Resource.Id.catalogModuleLayoutDescription);
				descriptionTitle = v.FindViewById<TextView>(Resource.Id.textView1);
				longDescriptionWebView = v.FindViewById<WebView>(Resource.Id.catalogModuleExtendedDescText);
				linkMask = v.FindViewById<TextView>(Resource.Id.catalogModuleLinkMaskText);
				// Keeps the WebView out of focus handling; with a transparent background the
				// surrounding layout shows through behind the description text.
				longDescriptionWebView.Focusable = false;

				longDescriptionWebView.FocusableInTouchMode = false;
				longDescriptionWebView.SetBackgroundColor(Color.Transparent);
				longDescriptionWebView.SetLayerType (LayerType.Software, null);
				longDescriptionWebView.Settings.SetRenderPriority (WebSettings.RenderPriority.High);
				imgShareFacebook = v.FindViewById<ImageView>(Resource.Id.imgCatalogModuleSimpleShareFacebook);
				imgShareGoogle = v.FindViewById<ImageView>(Resource.Id.imgCatalogModuleSimpleShareGoogle);
				imgShareTwitter = v.FindViewById<ImageView>(Resource.Id.imgCatalogModuleSimpleShareTwitter);
				imgShareLinkedin = v.FindViewById<ImageView>(Resource.Id.imgCatalogModuleSimpleShareLinkedin);
				nextItemTitle = v.FindViewById<TextView>(Resource.Id.catalogNextItemTitle);
				prevItemTitle = v.FindViewById<TextView>(Resource.Id.catalogPrevItemTitle);
				imageContentLayout = v.FindViewById<LinearLayout>(Resource.Id.catalogImageContentLayout);
				catalogModuleProductFragmentContentLayout = v.FindViewById<LinearLayout>(Resource.Id.catalogModuleProductFragmentContentLayout);
				
				image1 = v.FindViewById<ImageView>(Resource.Id.imageView1);
                image2 = v.FindViewById<ImageView>(Resource.Id.imageView2);
                image3 = v.FindViewById<ImageView>(Resource.Id.imageView3);
                imageLayoutClick = v.FindViewById<RelativeLayout>(Resource.Id.imageLayout);

				layShadow = v.FindViewById<LinearLayout>(Resource.Id.catalogModuleImageShadow);
                scrollViewCatalogSubcateg = v.FindViewById<ScrollView>(Resource.Id.scrollViewCatalogSubcateg);

                imgReqRep = v.FindViewById<ImageView>(Resource.Id.catalogModuleRefRej);

                // The request icon only takes space in the layout when the showReq flag given to
                // newInstance was true; otherwise it is Gone.
                if(showRequest){
                    imgReqRep.Visibility = ViewStates.Visible;
                }else{
                    imgReqRep.Visibility = ViewStates.Gone;
                }
			}catch(Exception ex){
                Utils.writeToDeviceLog(ex);
			}
			return v;
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			try{
				base.OnActivityCreated(savedInstanceState);

				var inflater = (LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService);

				Typeface _typeface;
			    _typeface= TypeFaces.getTypeface(Activity,"Verdana.ttf");

				// Only images whose file exists on disk are kept, so a product with three listed
				// images but one missing file gets two slider entries.
				var images = productsJToken[mImageNum]["images"];
				sliderImages = new List<string>();
				foreach (var image in images){
					if(image != null){
						var imagename = image["name"].ToString();
						if(File.Exists(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH+"/"+imagename)){
							sliderImages.Add(imagename);
						}
					}
				}

				if(sliderImages.Count > 0){
					var bmOptions = new BitmapFactory.Options();
					// With InJustDecodeBounds set, DecodeFile only fills OutWidth and OutHeight
					// without loading pixels; the first image's size is then used to pick the
					// target height for every image.
					bmOptions.InJustDecodeBounds = true;
					BitmapFactory.DecodeFile(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH+ "/" + sliderImages[0],bmOptions);

					var sW = Utils.getScreenWidth ((Activity)this.Activity);
					var newSize = Utils.getNewImageSize(bmOptions.OutWidth, bmOptions.OutHeight, (Int32)sW);
					// Which image views get a bitmap depends on the count: one image fills image1
					// and hides 2 and 3, two images fill 1 and 2 and hide 3, and three or more
					// fill all three, ignoring any beyond the third.
					if (sW > 0 && newSize > 0 && sliderImages.Count > 0){
						if (sliderImages.Count == 1)
						{
							using (var bitmap1 = Utils.decodeSampledBitmapFromFile(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages[0], Utils.fromDpToPx((Int32)sW), Utils.fromDpToPx((Int32)newSize))){
								image1.SetImageBitmap(bitmap1);
							}
							image2.Visibility = ViewStates.Invisible;
							image3.Visibility = ViewStates.Invisible;
						}
						else if (sliderImages.Count == 2)
						{
							using (var bitmap1 = Utils.decodeSampledBitmapFromFile(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages[0], Utils.fromDpToPx((Int32)sW), Utils.fromDpToPx((Int32)newSize))){
								image1.SetImageBitmap(bitmap1);
							}
							using (var bitmap2 = Utils.decodeSampledBitmapFromFile(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages[1], Utils.fromDpToPx((Int32)sW), Utils.fromDpToPx((Int32)newSize))){
								image2.SetImageBitmap(bitmap2);
							}
							image3.Visibility = ViewStates.Invisible;
						}
						else if (sliderImages.Count >= 3)
						{
							using (var bitmap1 = Utils.decodeSampledBitmapFromFile(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages[0], Utils.fromDpToPx((Int32)sW), Utils.fromDpToPx((Int32)newSize))){
								image1.SetImageBitmap(bitmap1);
							}
							using (var bitmap2 = Utils.decodeSampledBitmapFromFile(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages[1], Utils.fromDpToPx((Int32)sW), Utils.fromDpToPx((Int32)newSize))){
								image2.SetImageBitmap(bitmap2);
							}
							using (var bitmap3 = Utils.decodeSampledBitmapFromFile(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages[2], Utils.fromDpToPx((Int32)sW), Utils.fromDpToPx((Int32)newSize))){
								image3.SetImageBitmap(bitmap3);
							}
						}			
					}
				}else{
					// Without any on-disk image the whole image area is removed from the layout,
					// although the click handler below is still attached to it.
					imageLayoutClick.Visibility = ViewStates.Gone;
				}
				imageLayoutClick.Click += OnImageCLick;

                // Works only when the index lies inside the product array; otherwise everything
                // below is skipped and the page keeps its inflated defaults.
                if (productsJToken.Count() - 1 >= mImageNum)
				{
					// Neighbour titles: the first page shows only the next title, and only when
					// there is a second product; the last page shows only the previous title and
					// hides the next one; pages in between show both. For 3 products at index 2,
					// prevItemTitle gets products[1].title and nextItemTitle is made Invisible.
					if(mImageNum == 0){
						prevItemTitle.Text = string.Empty;
						nextItemTitle.Text = string.Empty;
						
						if (productsJToken.Count() > 1 && productsJToken.Count() - 1 > mImageNum)
						{
							nextItemTitle.Text = (productsJToken[mImageNum + 1] != null && productsJToken[mImageNum + 1]["title"] != null) ? productsJToken[mImageNum + 1]["title"].ToString() : string.Empty;
						}
					}else if(mImageNum == productsJToken.Count()-1){
						prevItemTitle.Text = string.Empty;
						nextItemTitle.Text = string.Empty;
						prevItemTitle.Text = (productsJToken[mImageNum - 1] != null && productsJToken[mImageNum - 1]["title"] != null) ? productsJToken[mImageNum - 1]["title"].ToString() : string.Empty;
                        nextItemTitle.Visibility = ViewStates.Invisible;
					}else{
						prevItemTitle.Text = (productsJToken[mImageNum - 1] != null && productsJToken[mImageNum - 1]["title"] != null) ? productsJToken[mImageNum - 1]["title"].ToString() : string.Empty;
						nextItemTitle.Text = (productsJToken[mImageNum + 1] != null && productsJToken[mImageNum + 1]["title"] != null) ? productsJToken[mImageNum + 1]["title"].ToString() : string.Empty;
					}

					txtCategoryName.Text = catName;
					txtItemName.Text = (productsJToken[mImageNum] != null && productsJToken[mImageNum]["name"] != null) ? productsJToken[mImageNum]["name"].ToString() : string.Empty;
					idcontent = (productsJToken[mImageNum] != null && productsJToken[mImageNum]["id"] != null) ? productsJToken[mImageNum]["id"].ToString() : string.Empty;
					descriptionTitle.SetTypeface(_typeface, TypefaceStyle.Bold);
					descriptionTitle.Text = (productsJToken[mImageNum] != null && productsJToken[mImageNum]["longDescriptionLabel"] != null) ? productsJToken[mImageNum]["longDescriptionLabel"].ToString() : string.Empty;
					string longDesc = (productsJToken[mImageNum] != null && productsJToken[mImageNum]["longDescription"] != null) ? productsJToken[mImageNum]["longDescription"].ToString() : string.Empty;

					// Template for String.Format: {0} and {1} are filled with literal braces
					// because the CSS @font-face block needs { and }, which would otherwise be
					// read as format placeholders; {2} is the body font size in px and {3} the
					// product HTML.
					string s0 =
						"<html>\r\n" +
						"<head>\r\n" +
						"<style >\r\n" +
						"@font-face {0}" +
						"font-family: Verdana; " + 
						"src: url(Verdana.ttf);" +
						"{1}\r\n" +
						"</style >\r\n" +
						"</head>\r\n" +
						"<body style='font-family:Verdana; text-align:justify;font-size:{2}px;margin: 0px 0px 0px 0px;'>" +
						"{3}" +
						"</body>\r\n" +
						"</html>";
					string[] lines = s0.Split('\n');
					for (int i = 0; i < lines.Count(); i++)
					{
						System.Console.WriteLine(lines[i]);
					}
					// Relative URLs in the HTML, such as the font source, resolve against this
					// asset folder.
					string baseURL = "file:///android_asset/Fonts/";
					// GetDimension returns pixels, so dividing by density gives a
					// device-independent size; a 24px dimension on a density of 2.0 gives 12,
					// written into the CSS as font-size:12px.
					float dpLong = Resources.GetDimension(Resource.Dimension.text_description_font) / Resources.DisplayMetrics.Density;
					longDescriptionWebView.LoadDataWithBaseURL(baseURL, String.Format(s0, "{", "}", (dpLong), longDesc), "text/html", "UTF-8", null);

					linkMask.Text = (productsJToken[mImageNum] != null && productsJToken[mImageNum]["linkMask"] != null) ? productsJToken[mImageNum]["linkMask"].ToString() : string.Empty;
					// Stored in a field because OnTouchLinkUrl reads it later when the link text
					// is tapped.
					linkUrl = (productsJToken[mImageNum] != null && productsJToken[mImageNum]["linkUrl"] != null) ? productsJToken[mImageNum]["linkUrl"].ToString() : string.Empty;

					linkMask.Touch += OnTouchLinkUrl;

					if(String.IsNullOrEmpty(descriptionTitle.Text))
					{
						descriptionTitle.Visibility = ViewStates.Gone;
					}

					if(String.IsNullOrEmpty(linkMask.Text)){
						linkMask.Visibility = ViewStates.Gone;
					}
					// The whole description block is hidden only when the label, the long
					// description and the link text are all empty.
					if(String.IsNullOrEmpty(descriptionTitle.Text) && String.IsNullOrEmpty(longDesc) && String.IsNullOrEmpty(linkMask.Text) ){
						layoutDescr.Visibility = ViewStates.Gone;
					}

					string skuNumber = string.Empty;
					string imgDesc = string.Empty;

					imgDesc = (productsJToken[mImageNum] != null && productsJToken[mImageNum]["subTitle"] != null) ? productsJToken[mImageNum]["subTitle"].ToString() : string.Empty;
					var countLayout = 0;
					// Each custom field with both a non-empty label and a non-empty value adds one
					// CatalogCustomField row; entries missing either one are skipped.
					if(productsJToken[mImageNum]["customFields"] != null && productsJToken[mImageNum]["customFields"].HasValues){
						foreach (var itm in productsJToken[mImageNum]["customFields"]){
							if(itm != null && itm["label"] != null && itm["value"] != null && ((itm["label"]).ToString() != string.Empty) && ((itm["value"]).ToString() != string.Empty)){
								var label = (itm["label"] != null) ? itm["label"].ToString() : string.Empty;
								var text = (itm["value"] != null) ? itm["value"].ToString() : string.Empty;

								// Inflated against the content layout only for its layout
								// parameters; AddView below attaches it.
								var view1 = inflater.Inflate(Resource.Layout.CatalogCustomField, catalogModuleProductFragmentContentLayout,false);
								TextView lbl = view1.FindViewById<TextView>(Resource.Id.customFieldLabel);
								TextView value = view1.FindViewById<TextView>(Resource.Id.customFieldDescValue);
								TextView lblTxt = view1.FindViewById<TextView>(Resource.Id.customFieldText);

								// Custom-field rows use only the label and value views, so the
								// third text view is hidden.
								lblTxt.Visibility = ViewStates.Gone;

								lbl.Text = label;
								value.Text = text;
								lbl.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Bold);
								value.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Bold);
								lblTxt.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
								catalogModuleProductFragmentContentLayout.AddView(view1);
								if(view1 == null){
									catalogModuleProductFragmentContentLayout.Visibility = ViewStates.Gone;
								}
							}
						}
					}
						txtImgDescLabel.Visibility = ViewStates.Invisible;
						txtImgDescValue.Text = imgDesc;
						// A price row is always added after the custom fields, even when there is
						// no price.
						var view = inflater.Inflate(Resource.Layout.CatalogCustomField, catalogModuleProductFragmentContentLayout,false);
						var price = (productsJToken[mImageNum]!= null && productsJToken[mImageNum]["price"] != null) ? productsJToken[mImageNum]["price"].ToString() : string.Empty;
						var currency = (productsJToken[mImageNum] != null && productsJToken[mImageNum]["currency"] != null) ? productsJToken[mImageNum]["currency"].ToString() : string.Empty;
						TextView priceLabel = view.FindViewById<TextView>(Resource.Id.customFieldLabel);
						TextView priceValue = view.FindViewById<TextView>(Resource.Id.customFieldDescValue);
						TextView priceText = view.FindViewById<TextView>(Resource.Id.customFieldText);
						priceLabel.SetTypeface(TypeFaces.getTypeface(Activity,Consts.fontTitle), TypefaceStyle.Bold);
						priceValue.SetTypeface(TypeFaces.getTypeface(Activity,Consts.fontTitle), TypefaceStyle.Bold);
						priceText.SetTypeface(TypeFaces.getTypeface(Activity,Consts.fontTitle), TypefaceStyle.Bold);
						priceValue.Text = string.Empty;
						// Without a price the label and currency are blanked, so priceText becomes
						// a single space; with price "12.50" and currency "EUR" it becomes "12.50
						// EUR". The label is the Italian word for language "it" and the English
						// one for every other language.
						if(string.IsNullOrEmpty(price)){
							priceLabel.Text = string.Empty;
							currency = string.Empty;
						}else if(Utils.selectedLanguage == "it"){
							priceLabel.Text = "Prezzo";
						}else{
							priceLabel.Text = "Price";
						}
						priceText.Text = price + " " + currency;
						catalogModuleProductFragmentContentLayout.AddView(view);
				
					txtCategoryName.SetTypeface(TypeFaces.getTypeface(Activity,Consts.fontTitle), TypefaceStyle.Normal);
					txtItemName.SetTypeface(_typeface, TypefaceStyle.Bold);
					txtImgDescLabel.SetTypeface(_typeface, TypefaceStyle.Bold);
					txtImgDescValue.SetTypeface(_typeface, TypefaceStyle.Bold);
					prevItemTitle.SetTypeface(TypeFaces.getTypeface(Activity,Consts.fontTitle), TypefaceStyle.Normal);
					nextItemTitle.SetTypeface(TypeFaces.getTypeface(Activity,Consts.fontTitle), TypefaceStyle.Normal);

					
					// Only "en" and "it" set the toast text used by the share handlers; for any
					// other language messageNoImage stays null.
					if(Utils.selectedLanguage == "en")
						messageNoImage = "There is no picture available";
					else if(Utils.selectedLanguage == "it")
						messageNoImage = "Non ci sono immagini disponibili";

					// Captured by the share lambdas below, so every share icon shares the first
					// on-disk image, or shows the no-image toast when the product has none.
					var imageShare = "";
					if(sliderImages.Count > 0){
						imageShare = sliderImages[0].ToString();
					}

					imgShareFacebook.Touch += (sender, e) => OnimgShareFacebookTouch(sender, e, imageShare);
					imgShareGoogle.Touch += (sender, e) => OnimgShareGoogleTouch(sender, e, imageShare);
					imgShareTwitter.Touch += (sender, e) => OnimgShareTwitterTouch(sender, e, imageShare);
					imgShareLinkedin.Touch += (sender, e) => OnimgShareLinkedinTouch(sender, e, imageShare);
					imgReqRep.Touch += (sender, e) => OnimgReqRepTouch(sender, e);

					// Draws the image layer above its sibling views in the same parent.
					imageContentLayout.BringToFront();

					// Raised once setup is done, with this page's index and its first image name,
					// for whoever subscribed after newInstance.
					if (this.ImageIdEvent != null){
						ImageIdEvent(mImageNum, sliderImages[0]);
					}
				}

			}catch(Exception ex){
                Utils.writeToDeviceLog(ex);
			}
		}
		public event ImageIdDelegate ImageIdEvent;

        /// <summary>
        /// Down tints the icon with the selection colour, Cancel and Up remove the tint, and only
        /// Up shares; the other share handlers follow the same pattern with a different network
        /// key.
        /// </summary>
        public void OnimgShareFacebookTouch(object sender, View.TouchEventArgs e, string imageShare){
			try{
				ImageView imgShareFacebook =(ImageView) sender;
				if (e.Event.Action == MotionEventActions.Down)
				{
					imgShareFacebook.SetColorFilter(Resources.GetColor(Resource.Color.selectedItemX), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					imgShareFacebook.ClearColorFilter();
				}

				if (e.Event.Action == MotionEventActions.Up)
				{
					imgShareFacebook.ClearColorFilter();

					if(!String.IsNullOrEmpty(imageShare)){
						// The first argument selects the target network inside Utils.shareImage;
						// the second is the full path of the image file.
						Utils.shareImage("facebook", Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageShare, (Activity)Activity);
					}else{
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show();
					}
				}
			}catch(Exception ex){
                Utils.writeToDeviceLog(ex);
			}
		}

        /// <summary>
        /// Same tint and share sequence as the Facebook handler, passing "plus" as the network key.
        /// </summary>
        public void OnimgShareGoogleTouch(object sender, View.TouchEventArgs e, string imageShare){
			try{
				ImageView imgShareGoogle =(ImageView) sender;
				if (e.Event.Action == MotionEventActions.Down)
				{
					imgShareGoogle.SetColorFilter(Resources.GetColor(Resource.Color.selectedItemX), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					imgShareGoogle.ClearColorFilter();
				}

				if (e.Event.Action == MotionEventActions.Up)
				{
					imgShareGoogle.ClearColorFilter();

					if(!String.IsNullOrEmpty(imageShare)){
						Utils.shareImage("plus", Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageShare, (Activity)Activity);
					}else{
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show();
					}
				}
			}catch(Exception ex){
                Utils.writeToDeviceLog(ex);
			}
		}

        /// <summary>
        /// The image list is written to an XML string because an intent extra can carry a string
        /// but not a List; the gallery activity gets it together with a module type tag.
        /// </summary>
        public void OnImageCLick(object sender, EventArgs e){
           
            var moduleType = "simple-catalog";

            XmlSerializer serializer = new XmlSerializer(typeof(List<string>));
            StringBuilder sb = new StringBuilder();
            using (TextWriter writer = new StringWriter(sb))
            {
                serializer.Serialize(writer, sliderImages);
            }

            Intent intent = new Intent(this.Activity, typeof(FullScreenGalleryActivity));
            intent.PutExtra("moduleType", moduleType);
            intent.PutExtra("imagesList", sb.ToString());
            StartActivity(intent);
		}

        /// <summary>
        /// Same tint and share sequence as the Facebook handler, passing "twitter" as the network
        /// key.
        /// </summary>
        public void OnimgShareTwitterTouch(object sender, View.TouchEventArgs e, string imageShare){
			try{
				ImageView imgShareTwitter =(ImageView) sender;
				if (e.Event.Action == MotionEventActions.Down)
				{
					imgShareTwitter.SetColorFilter(Resources.GetColor(Resource.Color.selectedItemX), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					imgShareTwitter.ClearColorFilter();
				}

				if (e.Event.Action == MotionEventActions.Up)
				{
					imgShareTwitter.ClearColorFilter();
					if(!String.IsNullOrEmpty(imageShare)){
						Utils.shareImage("twitter", Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageShare, (Activity)Activity);
					}else{
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show();
					}
				}
			}catch(Exception ex){
                Utils.writeToDeviceLog(ex);
			}
		}

        /// <summary>
        /// Same tint and share sequence as the Facebook handler, passing "linkedin" as the network
        /// key.
        /// </summary>
        public void OnimgShareLinkedinTouch(object sender, View.TouchEventArgs e, string imageShare){
			try{
				ImageView imgShareLinkedin =(ImageView) sender;
				if (e.Event.Action == MotionEventActions.Down)
				{
					imgShareLinkedin.SetColorFilter(Resources.GetColor(Resource.Color.selectedItemX), PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel)
				{
					imgShareLinkedin.ClearColorFilter();
				}

				if (e.Event.Action == MotionEventActions.Up)
				{
					imgShareLinkedin.ClearColorFilter();
					if(!String.IsNullOrEmpty(imageShare)){
						Utils.shareImage("linkedin", Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageShare, (Activity)Activity);
					}else{
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show();
					}
				}
			}catch(Exception ex){
                Utils.writeToDeviceLog(ex);
			}
		}

        /// <summary>
        /// On Up, starts the request screen with the module id, this product's id and the shared
        /// request list serialized to XML.
        /// </summary>
        public void OnimgReqRepTouch(object sender, View.TouchEventArgs e)
        {
            try{
                ImageView imgRepRes =(ImageView) sender;
                if (e.Event.Action == MotionEventActions.Down)
                {
                    imgRepRes.SetColorFilter(Resources.GetColor(Resource.Color.selectedItemX), PorterDuff.Mode.Multiply);
                }
                if (e.Event.Action == MotionEventActions.Cancel)
                {
                    imgRepRes.ClearColorFilter();
                }

                if (e.Event.Action == MotionEventActions.Up)
                {
                    imgRepRes.ClearColorFilter();

                    XmlSerializer serializer = new XmlSerializer(typeof(List<CategoryReportRequest>));
                    StringBuilder sb = new StringBuilder();
                    using (TextWriter writer = new StringWriter(sb))
                    {
                        serializer.Serialize(writer, requestReportList);
                    }
                    Intent intent = new Intent(this.Activity, typeof(RequestModuleContentActivity));
                    // ReorderToFront brings an already running instance of the request activity to
                    // the top of the task instead of stacking another one.
                    intent.SetFlags(ActivityFlags.ReorderToFront);
                    intent.PutExtra("moduleId", _moduleId);
                    intent.PutExtra("contentId", idcontent);
                    intent.PutExtra("reqList", sb.ToString());
                    StartActivity(intent);
                }
            }catch(Exception ex){
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Moves the pager one page forward from this fragment's own index rather than from the
        /// pager's current page.
        /// </summary>
        public void CatalogNextItem(object sender, EventArgs e)
        {
            try{
                viewpg.CurrentItem = mImageNum + 1;
            }catch(Exception ex){
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Moves the pager one page back from this fragment's own index; at index 0 this asks for
        /// page -1.
        /// </summary>
        public void CatalogPrevItem(object sender, EventArgs e)
        {
            try{
                viewpg.CurrentItem = mImageNum - 1;
            }catch(Exception ex){
                Utils.writeToDeviceLog(ex);
            }
        }

		/// <summary>
		/// Down turns the link text blue and Up sets a fixed colour; Up also opens the URL in
		/// whatever app handles ACTION_VIEW, provided the link text is not empty.
		/// </summary>
		public void OnTouchLinkUrl(object sender, View.TouchEventArgs e)
		{
			var lblLinkMask = (TextView)sender;
			if (e.Event.Action == MotionEventActions.Down)
			{
				lblLinkMask.SetTextColor(Android.Graphics.Color.Blue);
			}

			if (e.Event.Action == MotionEventActions.Up && !string.IsNullOrEmpty(linkMask.Text))
			{
				lblLinkMask.SetTextColor(Color.ParseColor("#ffDE0000"));
				if(!linkUrl.Contains("http://") && !linkUrl.Contains("https://")){
					linkUrl = "http://"+linkUrl;
				}
				var uri = Android.Net.Uri.Parse(linkUrl);
				var intent = new Intent(Intent.ActionView, uri);

				StartActivity(intent);
			}
		}

		public override void OnDestroyView ()
		{
			base.OnDestroyView ();
		}

		/// <summary>
		/// Drops the category title reference and then asks the runtime for a garbage collection.
		/// </summary>
		public override void OnDestroy ()
		{
			base.OnDestroy ();

			if(txtCategoryName != null){
				txtCategoryName = null;
			}
			GC.Collect ();
		}

	}
}

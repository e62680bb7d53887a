/*
 * Shows one catalog product as a page inside a ViewPager. newInstance puts the page index into the
 * fragment arguments and stores the product array, category name, module id, request list and
 * request flag in static fields. OnCreateView then looks up the views, and OnActivityCreated fills
 * them from the product at that index: up to three local images, the neighbours' titles, a
 * justified HTML description, custom fields and the price. Touch handlers tint their icon while
 * pressed and, on release, share the first image, open the gallery, open a link or start the
 * request screen. Because the shared data is static, every instance reads the values stored by the
 * latest newInstance call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.IO;
using Android.Util;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Graphics;
using Android.Net;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;
using Android.Webkit;
using Newtonsoft.Json;

namespace TalraFen
{
	class CatalogModuleSubcategoryFragment : Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// Bundle key under which newInstance stores the page index and OnCreate reads it back.
		/// </summary>
		private static string IMAGE_DATA_EXTRA = "resId";
		/// <summary>
		/// Index of this page's product in productsJToken; OnCreate sets it to -1 when the fragment
		/// has no arguments.
		/// </summary>
		int mImageNum;

		/// <summary>
		/// Signature of ImageIdEvent: the page index and the file name of the first slider image.
		/// </summary>
		public delegate void ImageIdDelegate(int imgNum, string imageid);
		/// <summary>
		/// Raised once at the end of OnActivityCreated, after the page is filled, only if a handler
		/// is attached.
		/// </summary>
		public event ImageIdDelegate ImageIdEvent;

		/// <summary>
		/// Only the page index travels in the Bundle; everything else goes into static fields
		/// shared by all instances. Create every page with the same product array, since each
		/// instance indexes it with its own mImageNum.
		/// </summary>
		public static CatalogModuleSubcategoryFragment newInstance (int imageNum, Activity context, ViewPager viewpgr, JToken productsArrayJToken, string categoryName, int moduleId, List<CategoryReportRequest> reqReportList, bool showReq) {
			viewpg = viewpgr;
            CatalogModuleSubcategoryFragment f = new CatalogModuleSubcategoryFragment ();
			productsJToken = productsArrayJToken;
			catName = categoryName;
			_moduleId = moduleId;
			requestReportList = reqReportList;
			showRequest = showReq;

			// The image list is created only on the first call and then kept for all later
			// instances.
			if (lstImages == null) {
				lstImages = new List<List<string>> ();
			}
            try
            {
                Bundle args = new Bundle();
                args.PutInt(IMAGE_DATA_EXTRA, imageNum);
                f.Arguments = args;
            } catch (Exception e) {
                Utils.writeToDeviceLog(e);
            }

            return f;
        }

		Android.Widget.LinearLayout catalogModuleViewPagerLayout;
		CatalogSliderImageAdapter adapterSlider;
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
		string linkUrl;
		string messageNoImage;
		TextView nextItemTitle;
		TextView prevItemTitle;
		LinearLayout catalogModuleProductFragmentContentLayout;
		LinearLayout imageContentLayout;
		/// <summary>
		/// Static fields written by newInstance; OnCreateView and OnActivityCreated read them, so
		/// they hold whatever the most recent newInstance call stored.
		/// </summary>
		static ViewPager viewpg;
		static JToken productsJToken;
		static string catName;
		/// <summary>
		/// File names of this product's images that exist on disk, in JSON order; filled in
		/// OnActivityCreated and reused by the share handlers and the gallery click.
		/// </summary>
		List<string> sliderImages;
		Android.Widget.LinearLayout layShadow;
		Android.Widget.ScrollView scrollViewCatalogSubcateg;
		Android.Widget.ImageView img;
		Android.Widget.ImageView imgReqRep;
		static int _moduleId;
		/// <summary>
		/// Id of the shown product, sent as "contentId" by the request handler; empty when the
		/// product has no "id".
		/// </summary>
		string idcontent;
		static List<CategoryReportRequest> requestReportList;
		static bool showRequest;
		static List<List<string>> lstImages;
		ImageView image1;
		ImageView image2;
		ImageView image3;
		RelativeLayout imageLayoutClick;

		public override void OnCreate (Bundle savedInstanceState) {
			try {
				base.OnCreate(savedInstanceState);
                // -1 marks a fragment created without arguments; OnActivityCreated then indexes
                // productsJToken with -1, which throws, and its catch only logs.
                mImageNum = Arguments != null ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Only finds the views and sets the request icon's visibility. The views are filled later
		/// in OnActivityCreated, which relies on the lookups made here.
		/// </summary>
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			View v = inflater.Inflate (Resource.Layout.categoryModuleSubcategAndProdView, container, false);
			try {
				txtCategoryName = v.FindViewById<TextView> (Resource.Id.txtCategoryName);
				catalogModuleViewPagerLayout = v.FindViewById<LinearLayout>(Resource.Id.catalogLayoutViewPager);

				txtItemName = v.FindViewById<TextView> (Resource.Id.txtItemName);
				txtImgDescValue = v.FindViewById<TextView> (Resource.Id.txtImgDescValue);
				txtImgDescLabel = v.FindViewById<TextView> (Resource.Id.txtImgDescLabel);
				layoutDescr = v.FindViewById<LinearLayout> (Resource.Id.layoutDescr);
				descriptionTitle = v.FindViewById<TextView> (Resource.Id.descriptionTitle);
				longDescriptionWebView = v.FindViewById<WebView>(Resource.Id.longDescriptionWebView);
				linkMask = v.FindViewById<TextView> (Resource.Id.linkMask);
				// The WebView only displays the description, so it is kept from taking focus.
				longDescriptionWebView.Focusable = false;
				longDescriptionWebView.FocusableInTouchMode = false;
				longDescriptionWebView.SetBackgroundColor(Android.Graphics.Color.Transparent);

				// manage transparent background in android 4.0.3
				longDescriptionWebView.SetLayerType(LayerType.Software, null);
				longDescriptionWebView.Settings.SetRenderPriority (WebSettings.RenderPriority.High);

				imgShareFacebook = v.FindViewById<ImageView>(Resource.Id.imgShareFacebook);
				imgShareGoogle = v.FindViewById<ImageView>(Resource.Id.imgShareGoogle);
				imgShareTwitter = v.FindViewById<ImageView>(Resource.Id.imgShareTwitter);
				imgShareLinkedin = v.FindViewById<ImageView>(Resource.Id.imgShareLinkedin);

				nextItemTitle = v.FindViewById<TextView>(Resource.Id.txtNext);
				prevItemTitle = v.FindViewById<TextView>(Resource.Id.txtPrev);

				imageContentLayout = v.FindViewById<LinearLayout>(Resource.Id.imageContentLayout);

				catalogModuleProductFragmentContentLayout = v.FindViewById<LinearLayout>(Resource.Id.catalogModuleProductFragmentContentLayout);

				image1 = v.FindViewById<ImageView>(Resource.Id.img1);
				image2 = v.FindViewById<ImageView>(Resource.Id.img2);
				image3 = v.FindViewById<ImageView>(Resource.Id.img3);

				imageLayoutClick = v.FindViewById<RelativeLayout>(Resource.Id.imageLayoutClick);

				layShadow = v.FindViewById<LinearLayout> (Resource.Id.layShadow);
				scrollViewCatalogSubcateg = v.FindViewById<ScrollView>(Resource.Id.scrollViewCatalogSubcateg);
				imgReqRep = v.FindViewById<ImageView>(Resource.Id.imgReqRep);
				// The static showRequest flag from newInstance decides whether the request icon is
				// shown; Gone also removes its space from the layout.
				if(showRequest) {
					imgReqRep.Visibility = ViewStates.Visible;
				} else {
					imgReqRep.Visibility = ViewStates.Gone;
				}

			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}

			return v;
		}

		/// <summary>
		/// Fills the page from productsJToken[mImageNum]. Any exception, such as an index out of
		/// range or a missing "images" key, is logged, and the views filled so far stay as they
		/// are.
		/// </summary>
		public override void OnActivityCreated (Bundle savedInstanceState) {
			try {
				base.OnActivityCreated(savedInstanceState);
				LayoutInflater inflater = (LayoutInflater)Activity.GetSystemService (Context.LayoutInflaterService);
				Typeface robotoLightTypeface = TypeFaces.getTypeface (Activity, Consts.appMainFont);

                // Each element of the product's "images" array has a "name". Only names whose file
                // exists under the catalog image folder are kept, so a missing file shifts the
                // later images forward.
                JToken custFields = productsJToken[mImageNum]["images"];
                sliderImages = new List<string>();

				//get the slider image
				
				foreach (var custField in custFields) {
					if (custField != null) {
						var fName = custField["name"].ToString ();
						if (File.Exists (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + fName)) {
							sliderImages.Add (fName);
						}
					}
				}
					
				// InJustDecodeBounds makes DecodeFile read only the size into OutWidth and
				// OutHeight without building a bitmap. The first image's size and the screen width
				// give the scale used for every slider image.
				if (sliderImages.Count > 0) {
					BitmapFactory.Options options = new BitmapFactory.Options ();
					options.InJustDecodeBounds = true;
					var dimg2 = BitmapFactory.DecodeFile (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages [0], options);
					int currentWidth = (int)Utils.getScreenWidth (Activity);
					var imgScaleRatio = Utils.getNewImageSize (options.OutWidth, options.OutHeight, currentWidth);
					// With a zero width or scale nothing is decoded, and the image views keep
					// their layout content.
					if (currentWidth > 0 && imgScaleRatio > 0 && sliderImages.Count > 0) {
						// One image fills image1 and hides the other two; two fill image1 and
						// image2; three or more show only the first three.
						switch(sliderImages.Count) {
						case 1:
							// The using block disposes the managed Bitmap wrapper once it is
							// handed to the ImageView.
							using (Android.Graphics.Bitmap bmpSlideImg1 = Utils.decodeSampledBitmapFromFile (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages [0], currentWidth, imgScaleRatio)) {
								image1.SetImageBitmap (bmpSlideImg1);
							}
							image2.Visibility = Android.Views.ViewStates.Invisible;
							image3.Visibility = Android.Views.ViewStates.Invisible;
							break;
						case 2:
							using (Android.Graphics.Bitmap bmpSlideImg1 = Utils.decodeSampledBitmapFromFile (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages [0], currentWidth, imgScaleRatio)) {
								image1.SetImageBitmap (bmpSlideImg1);
							}
							using (Android.Graphics.Bitmap bmpSlideImg2 = Utils.decodeSampledBitmapFromFile (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages [1], currentWidth, imgScaleRatio)) {
								image2.SetImageBitmap (bmpSlideImg2);
							}
							image3.Visibility = Android.Views.ViewStates.Invisible;
							break;
						default:
							using (Android.Graphics.Bitmap bmpSlideImg1 = Utils.decodeSampledBitmapFromFile (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages [0], currentWidth, imgScaleRatio)) {
								image1.SetImageBitmap (bmpSlideImg1);
							}
							using (Android.Graphics.Bitmap bmpSlideImg2 = Utils.decodeSampledBitmapFromFile (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages [1], currentWidth, imgScaleRatio)) {
								image2.SetImageBitmap (bmpSlideImg2);
							}
							using (Android.Graphics.Bitmap bmpSlideImg3 = Utils.decodeSampledBitmapFromFile (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + sliderImages [2], currentWidth, imgScaleRatio)) {
								image3.SetImageBitmap (bmpSlideImg3);
							}
							break;
						}
					} 
				} else {
					// With no image file on disk, a landscape placeholder fills image1 and the
					// other two slots are hidden.
					using (Bitmap bmp = BitmapFactory.DecodeResource (Resources, Resource.Drawable.image_placeholder_landscape)) {
						image1.SetImageBitmap (bmp);
					}
						image2.Visibility = Android.Views.ViewStates.Invisible;
						image3.Visibility = Android.Views.ViewStates.Invisible;
				}
					
                //Click on the image
                imageLayoutClick.Click += OnImageCLick;

                // Index guard: with 5 products, pages 0 to 4 pass and a larger index skips all
                // filling below.
                if (productsJToken.Count() - 1 >= mImageNum) {
					
                    // First page: the previous caption stays empty, and the next caption gets the
                    // title of product 1 only when there are at least two products. With a single
                    // product both captions stay empty.
                    if (mImageNum == 0) {
                        prevItemTitle.Text = "";
                        nextItemTitle.Text = "";
						if(productsJToken.Count() > 1) {
							if(productsJToken.Count() - 1 > mImageNum){
								nextItemTitle.Text = productsJToken[mImageNum + 1] != null && productsJToken[mImageNum + 1]["title"] != null ? productsJToken[mImageNum + 1]["title"].ToString(): "";	
							}
						}
                    }
                    else if (mImageNum == productsJToken.Count() - 1) {
                        prevItemTitle.Text = "";
                        nextItemTitle.Text = "";
                        prevItemTitle.Text = productsJToken[mImageNum - 1] != null && productsJToken[mImageNum - 1]["title"] != null ? productsJToken[mImageNum - 1]["title"].ToString(): "";
                        nextItemTitle.Visibility = Android.Views.ViewStates.Invisible;
                    }
                    else {
                        prevItemTitle.Text = productsJToken[mImageNum - 1] != null && productsJToken[mImageNum - 1]["title"] != null ? productsJToken[mImageNum - 1]["title"].ToString(): "";
                        nextItemTitle.Text = productsJToken[mImageNum + 1] != null && productsJToken[mImageNum + 1]["title"] != null ? productsJToken[mImageNum + 1]["title"].ToString(): "";
                    }

                    txtCategoryName.Text = catName;

                    //set the information
                    txtItemName.Text = productsJToken[mImageNum]["name"] != null ? productsJToken[mImageNum]["name"].ToString():"";

					idcontent = productsJToken[mImageNum]["id"] != null ? productsJToken[mImageNum]["id"].ToString() : "";
					descriptionTitle.SetTypeface (robotoLightTypeface, TypefaceStyle.Bold);
                    descriptionTitle.Text = productsJToken[mImageNum] ["longDescriptionLabel"] != null ? productsJToken[mImageNum]["longDescriptionLabel"].ToString():"";

					string longDescription = productsJToken[mImageNum]["longDescription"] != null ? productsJToken[mImageNum]["longDescription"].ToString():"";


                    // Composite-format template. Placeholders 0 and 1 receive the literal braces
                    // of the CSS @font-face block, because braces written directly would be read
                    // as format items. Placeholder 2 is the font size and 3 is the description
                    // HTML.
                    string stringDesc = @"<html><head><style>@font-face {0}font-family: " + 
                        Consts.appCustomJustifiedTextFontFamily + "; src: url(" + Consts.appCustomJustifiedTextFont + ");{1}" +
                        "</style></head><body style='font-family:" + Consts.appCustomJustifiedTextFontFamily + "; line-height: 110%; text-align:justify;font-size:{2}px;margin: 0px 0px 0px 0px;'>{3}</body></html>";
					string[] lines = stringDesc.Split ('\n');
					for (int i = 0; i < lines.Count (); i++) {
						System.Console.WriteLine (lines [i]);
					}

					// The font url in the template is resolved against this asset folder.
					string baseUrl = "file:///android_asset/Fonts/";

					// use pixels as fontsize
					float fontSizeJustifiedTextCatalog = Resources.GetDimension(Resource.Dimension.fontSizeJustifiedTextCatalog) / Resources.DisplayMetrics.Density;
					// The description is inserted as raw HTML, so markup in "longDescription" is
					// rendered.
					longDescriptionWebView.LoadDataWithBaseURL (baseUrl, string.Format (stringDesc, '{', '}', fontSizeJustifiedTextCatalog, longDescription), "text/html", "UTF-8", null);


					// linkMask is the visible link text and linkUrl the target; OnTouchLinkUrl
					// opens it.
					linkMask.Text = productsJToken[mImageNum]["linkMask"] != null ? productsJToken[mImageNum]["linkMask"].ToString():"";
					linkUrl = productsJToken[mImageNum]["linkUrl"] != null ? productsJToken[mImageNum]["linkUrl"].ToString():"";
					linkMask.Touch += OnTouchLinkUrl;
					// Empty parts are collapsed. The whole description block is hidden only when
					// the title, the long description and the link text are all empty.
					if(string.IsNullOrEmpty(descriptionTitle.Text)) {
						descriptionTitle.Visibility = ViewStates.Gone;
					}
					if(string.IsNullOrEmpty(linkMask.Text)) {
						linkMask.Visibility = ViewStates.Gone;
					}
					if(string.IsNullOrEmpty(descriptionTitle.Text) && string.IsNullOrEmpty(longDescription) && string.IsNullOrEmpty(linkMask.Text)) {
						layoutDescr.Visibility = ViewStates.Gone;
					}

					string firstLineData = "";
					firstLineData = productsJToken[mImageNum]["subTitle"] != null ? productsJToken[mImageNum]["subTitle"].ToString():"";

					//*********   ADD ADDITIONAL TEXTVIEWS  ****************

					if(productsJToken[mImageNum] ["customFields"] != null && productsJToken[mImageNum]["customFields"].HasValues) {
                        foreach (var custField in productsJToken[mImageNum]["customFields"]) {
							if (custField != null && custField ["label"] != null && custField ["value"] != null && custField ["label"].ToString () != "" && custField ["value"].ToString () != "") {
								string custFieldLabel = custField ["label"] != null ? custField ["label"].ToString () : "";
								string custFieldValue = custField ["value"] != null ? custField ["value"].ToString () : "";

								// Passing the parent with attachToRoot false applies its layout
								// params; AddView below attaches the row.
								View newProdDescTextViewsView = inflater.Inflate (Resource.Layout.catalogProdDescTextViews, catalogModuleProductFragmentContentLayout, false);
								TextView txtNewView1 = newProdDescTextViewsView.FindViewById<TextView> (Resource.Id.txtNewView1);
								TextView txtNewView2 = newProdDescTextViewsView.FindViewById<TextView> (Resource.Id.txtNewView2);
								TextView txtNewView3 = newProdDescTextViewsView.FindViewById<TextView> (Resource.Id.txtNewView3);
								txtNewView3.Visibility = ViewStates.Gone;

								txtNewView1.Text = custFieldLabel;
								txtNewView2.Text = custFieldValue;

								txtNewView1.SetTypeface (TypeFaces.getTypeface (Activity, Consts.fontTitle), TypefaceStyle.Bold);
								txtNewView2.SetTypeface (TypeFaces.getTypeface (Activity, Consts.fontTitle), TypefaceStyle.Bold);
								txtNewView3.SetTypeface (TypeFaces.getTypeface (Activity, Consts.fontTitle), TypefaceStyle.Normal);

								catalogModuleProductFragmentContentLayout.AddView (newProdDescTextViewsView);

								if(newProdDescTextViewsView == null){
									catalogModuleProductFragmentContentLayout.Visibility = ViewStates.Gone;
								}
							}
                        }
                    }

					//***********************************

					txtImgDescLabel.Visibility = ViewStates.Invisible;

					txtImgDescValue.Text = firstLineData;

					// The price reuses the row layout: the first view holds the label, the second
					// is left empty and the third shows price and currency.
					View prodTaxAndPrice = inflater.Inflate (Resource.Layout.catalogProdDescTextViews, catalogModuleProductFragmentContentLayout, false);
					string catalog_price = productsJToken[mImageNum]["price"] != null ? productsJToken[mImageNum]["price"].ToString():"";
					string catalog_currency = productsJToken[mImageNum]["currency"] != null ? productsJToken[mImageNum]["currency"].ToString():"";

					TextView txtProdTax = prodTaxAndPrice.FindViewById<TextView> (Resource.Id.txtNewView1);
					TextView txtProdTaxVal = prodTaxAndPrice.FindViewById<TextView> (Resource.Id.txtNewView2);
					TextView txtProdPrice = prodTaxAndPrice.FindViewById<TextView>(Resource.Id.txtNewView3);

					txtProdTax.SetTypeface (TypeFaces.getTypeface (Activity, Consts.fontTitle), TypefaceStyle.Bold);
					txtProdTaxVal.SetTypeface (TypeFaces.getTypeface (Activity, Consts.fontTitle), TypefaceStyle.Bold);
					txtProdPrice.SetTypeface (TypeFaces.getTypeface (Activity, Consts.fontTitle), TypefaceStyle.Bold);

					txtProdTaxVal.Text = "";

					// With no price, the label and currency are cleared, so the third view shows a
					// lone space. Otherwise "12.50" with "EUR" shows "12.50 EUR", labelled
					// "Prezzo" for Italian and "Price" for any other language.
					if(string.IsNullOrEmpty(catalog_price)) {
						txtProdTax.Text = "";
						catalog_currency = "";
					}
					else{
						if(Utils.selectedLanguage == "it"){
							txtProdTax.Text = "Prezzo";
						}
						else{
							txtProdTax.Text = "Price";
						}
					}

					txtProdPrice.Text = catalog_price + " " + catalog_currency;

					catalogModuleProductFragmentContentLayout.AddView (prodTaxAndPrice);
					
					txtCategoryName.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
					txtItemName.SetTypeface (robotoLightTypeface, TypefaceStyle.Bold);
					txtImgDescLabel.SetTypeface (robotoLightTypeface, TypefaceStyle.Bold);
					txtImgDescValue.SetTypeface (robotoLightTypeface, TypefaceStyle.Bold);
					prevItemTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
					nextItemTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);

					// Only "en" and "it" set the no-image message; for other languages
					// messageNoImage is not set here.
					if (Utils.selectedLanguage == "en") {
						messageNoImage = "There is no picture available";
					} else if (Utils.selectedLanguage == "it") {
						messageNoImage = "Non ci sono immagini disponibili";
					}

					// The share handlers receive the first slider file name, captured when the
					// handlers are attached; it is empty when no image file exists.
					string imageShare = "";
					if (sliderImages.Count > 0) {
						imageShare = sliderImages [0].ToString ();
					}

					imgShareFacebook.Touch += (object sender, View.TouchEventArgs e) => OnimgShareFacebookTouch(sender, e, imageShare);

					imgShareGoogle.Touch += (object sender, View.TouchEventArgs e) => OnimgShareGoogleTouch(sender, e, imageShare);

					imgShareTwitter.Touch += (object sender, View.TouchEventArgs e) => OnimgShareTwitterTouch(sender, e, imageShare);

					imgShareLinkedin.Touch += (object sender, View.TouchEventArgs e) => OnimgShareLinkedinTouch(sender, e, imageShare);

					// Opens the request screen with this product's id; see OnimgReqRepTouch.
					imgReqRep.Touch += (object sender, View.TouchEventArgs e) => OnimgReqRepTouch(sender, e);

					imageContentLayout.BringToFront ();

					// sliderImages[0] assumes at least one image; with none the access throws and
					// the catch logs it.
					if(ImageIdEvent != null){
						ImageIdEvent(mImageNum, sliderImages[0]);
					}
				}
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Same pattern in each share handler: Down tints the icon orange, Cancel clears the tint,
		/// and Up clears it and shares the image file or shows messageNoImage when there is none.
		/// Move and other actions change nothing.
		/// </summary>
		public void OnimgShareFacebookTouch(object sender, View.TouchEventArgs e, string imageShare) {
			try {
				ImageView imgView = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down) {
					// Multiply mode darkens the icon's pixels by the orange color while the finger
					// is down.
					imgView.SetColorFilter(Resources.GetColor(Resource.Color.generic_orange), Android.Graphics.PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel) {
					imgView.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up) {
					imgView.ClearColorFilter();
					if (!string.IsNullOrEmpty(imageShare)) {
						// The first argument selects the target service inside Utils.shareImage;
						// the path is the folder plus the captured file name.
						Utils.shareImage("facebook", (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageShare), Activity);
					} else {
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show();
					}
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		public void OnimgShareGoogleTouch(object sender, View.TouchEventArgs e, string imageShare) {
			try {
				ImageView imgView = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down) {
					imgView.SetColorFilter(Resources.GetColor(Resource.Color.generic_orange), Android.Graphics.PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel) {
					imgView.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up) {
					imgView.ClearColorFilter();
					if (!string.IsNullOrEmpty(imageShare)) {
						// "plus" is the target key passed to Utils.shareImage for this button.
						Utils.shareImage("plus", (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageShare), Activity);
					} else {
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show();
					}
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

        /// <summary>
        /// Serializes the file-name list to an XML string, since the list cannot be put in an
        /// Intent extra directly. The gallery receives it as "imagesList" with the module type
        /// "simple-catalog". It runs outside a try block, so its exceptions are not logged here.
        /// </summary>
        public void OnImageCLick(object sender, EventArgs e)
        {
            string moduleName = "simple-catalog";
            XmlSerializer writer = new XmlSerializer(typeof(List<string>));
            var sb = new StringBuilder();
            using (TextWriter sWriter = new StringWriter(sb))
            {
                writer.Serialize(sWriter, sliderImages);
            }
            Intent intent = new Intent(Activity, typeof(FullScreenGalleryActivity));
            intent.PutExtra("moduleType", moduleName);
            intent.PutExtra("imagesList", sb.ToString());
            StartActivity(intent);
        }

        public void OnimgShareTwitterTouch(object sender, View.TouchEventArgs e, string imageShare) {
			try {
				ImageView imgView = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down) {
					imgView.SetColorFilter(Resources.GetColor(Resource.Color.generic_orange), Android.Graphics.PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel) {
					imgView.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up) {
					imgView.ClearColorFilter();
					if (!string.IsNullOrEmpty(imageShare)) {
						// "twitter" is the target key passed to Utils.shareImage for this button.
						Utils.shareImage("twitter", (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageShare), Activity);
					} else {
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show();
					}
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		public void OnimgShareLinkedinTouch(object sender, View.TouchEventArgs e, string imageShare) {
			try {
				ImageView imgView = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down) {
					imgView.SetColorFilter(Resources.GetColor(Resource.Color.generic_orange), Android.Graphics.PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel) {
					imgView.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up) {

					imgView.ClearColorFilter();
					if (!string.IsNullOrEmpty(imageShare)) {
						// "linkedin" is the target key passed to Utils.shareImage for this button.
						Utils.shareImage("linkedin", (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imageShare), Activity);
					} else {
						Toast.MakeText(Activity, messageNoImage, ToastLength.Short).Show();
					}
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// On release, sends the static request list as XML together with the module id and this
		/// product's id to RequestModuleContentActivity.
		/// </summary>
		public void OnimgReqRepTouch(object sender, View.TouchEventArgs e) {
			try {
				ImageView imgView = (ImageView)sender;
				if (e.Event.Action == MotionEventActions.Down) {
					imgView.SetColorFilter(Resources.GetColor(Resource.Color.generic_orange), Android.Graphics.PorterDuff.Mode.Multiply);
				}
				if (e.Event.Action == MotionEventActions.Cancel) {
					imgView.ClearColorFilter();
				}
				if (e.Event.Action == MotionEventActions.Up) {
					imgView.ClearColorFilter();
					XmlSerializer writer = new XmlSerializer(typeof(List<CategoryReportRequest>));
					var sb = new StringBuilder();
					using (TextWriter sWriter = new StringWriter(sb))
					{
						writer.Serialize(sWriter, requestReportList);
					}
					Intent intent = new Intent(Activity, typeof(RequestModuleContentActivity));
                    // ReorderToFront brings an already running instance of the request activity to
                    // the top instead of stacking a new one.
                    intent.SetFlags(ActivityFlags.ReorderToFront);
					intent.PutExtra("moduleId", _moduleId);
					intent.PutExtra ("contentId", idcontent);
					intent.PutExtra("reqList", sb.ToString());
					StartActivity(intent);
				}
			} catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Moves the shared ViewPager to the adjacent page. Past either end, the ViewPager clamps
		/// the index to its own range.
		/// </summary>
		public void CatalogNextItem(object sender, EventArgs e) {
			try {
				viewpg.CurrentItem = mImageNum + 1;
			} catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		public void CatalogPrevItem(object sender, EventArgs e) {
			try {
				viewpg.CurrentItem = mImageNum - 1;
			} catch (Exception ex) {
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Turns the link text blue while pressed and red on release, then opens linkUrl in an
		/// external viewer. There is no Cancel branch, so a cancelled touch leaves it blue.
		/// </summary>
		public void OnTouchLinkUrl(object sender, View.TouchEventArgs e) {
			TextView txtView = (TextView)sender;
			if (e.Event.Action == MotionEventActions.Down) {
				txtView.SetTextColor(Android.Graphics.Color.Blue);
			}
			if (e.Event.Action == MotionEventActions.Up) {
				if (!string.IsNullOrEmpty(linkMask.Text)) {
					txtView.SetTextColor(Android.Graphics.Color.ParseColor("#ffDE0000"));
					if(!(linkUrl.Contains("http://") || linkUrl.Contains("https://"))) {
						linkUrl = "http://" + linkUrl;
					}
					Android.Net.Uri uriUrl = Android.Net.Uri.Parse (linkUrl);
					Intent webIntent = new Intent (Intent.ActionView, uriUrl);
					StartActivity (webIntent);
				}
			}
		}

		public override void OnDestroyView () {			
			base.OnDestroyView ();
		}

		/// <summary>
		/// After the base call, the category text view reference is dropped and a garbage
		/// collection is requested.
		/// </summary>
		public override void OnDestroy () {
			base.OnDestroy ();
			if(txtCategoryName != null) {
				txtCategoryName = null;
			}
			GC.Collect ();
		}
	}
}

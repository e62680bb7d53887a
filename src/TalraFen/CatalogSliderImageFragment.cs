/*
 * Shows one image from a list of slider image file names at screen width and opens a full-screen
 * gallery when it is tapped. newInstance puts the pager, scroll view, preview and catalog-type
 * settings into static fields shared by every instance, and packs the image index and the
 * XML-serialized name list into the fragment arguments. The lifecycle then runs in order: OnCreate
 * reads the arguments back, OnCreateView turns the XML into a list and finds the views, and
 * OnActivityCreated loads the bitmap and wires the click. All three do their work only when
 * CatalogModuleSubcategoryActivity.fromInnerPageSlide is true or there is no saved state, and its
 * innerPagerFragmentsLeft counter is above zero.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using System.Collections.Generic;
using System;

using System.IO;
using System.Xml.Serialization;
using System.Text;

namespace TalraFen
{
    public class CatalogSliderImageFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Index into theSliderImagesName of the image this page shows; -1 when the fragment has no
        /// arguments.
        /// </summary>
        private int mImageNum;
        /// <summary>
        /// Bundle keys: the index goes under resId and the XML name list under imgList.
        /// </summary>
        private static string IMAGE_DATA_EXTRA = "resId";
        private static string STRINGIMAGE_DATA_EXTRA = "imgList";


        /// <summary>
        /// Static, so all instances share it; each OnCreateView overwrites it with its own
        /// ImageView, and OnDestroy clears it.
        /// </summary>
        private static ImageView theImage;
        private LinearLayout layoutPhoto;
        static List<List<string>> lstelem = new List<List<string>>();
        private List<string> theSliderImagesName;
        private string sldImgsName;
        /// <summary>
        /// Set by every newInstance call, so the most recent call decides preview and catalogType
        /// for every instance. When preview is true, list entries are full paths; otherwise they
        /// are file names under a catalog image folder.
        /// </summary>
        private static bool preview;
        static List<string> lst = new List<string>();
        private LinearLayout layShadow;
        private LinearLayout contentLayout;
        static ViewPager mainViewPager;
        static ScrollView scrollViewCatalogSubcateg;
        static ViewPager viewPagerSlider;
        private View entryLayout;
        static bool catalogType;
        /// <summary>
        /// Holds the XML text built by the most recent newInstance call.
        /// </summary>
        private static StringBuilder sbItems;



        /// <summary>
        /// The name list is serialized to an XML string and stored with the index in the Bundle.
        /// RetainInstance is false, so the fragment is rebuilt from these arguments instead of
        /// being kept across configuration changes.
        /// </summary>
        public static CatalogSliderImageFragment newInstance(int imageNum, List<string> sliderImagesName, bool prev, ViewPager mainpgr, ScrollView scrollView, ViewPager viewpgslider, bool catalogtype)
        {
            CatalogSliderImageFragment fragment = new CatalogSliderImageFragment();
            preview = prev;
            mainViewPager = mainpgr;
            scrollViewCatalogSubcateg = scrollView;
            viewPagerSlider = viewpgslider;
            catalogType = catalogtype;
            XmlSerializer serializer = new XmlSerializer(typeof(List<string>));
            sbItems = new StringBuilder();
            using (TextWriter sww = new StringWriter(sbItems))
            {
                serializer.Serialize(sww, sliderImagesName);
            }

            try
            {
                Bundle args = new Bundle();
                args.PutInt(IMAGE_DATA_EXTRA, imageNum);
                args.PutString(STRINGIMAGE_DATA_EXTRA, sbItems.ToString());
                fragment.Arguments = args;
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
            fragment.RetainInstance = false;
            return fragment;
        }


        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                // The same two-part check is repeated in OnCreateView and OnActivityCreated. A
                // fragment rejected here never reads its arguments, gets no view, and does not
                // load an image.
                if (CatalogModuleSubcategoryActivity.fromInnerPageSlide == true || savedInstanceState == null)
                {
                    if (CatalogModuleSubcategoryActivity.innerPagerFragmentsLeft > 0)
                    {
                        // Without arguments, the index falls back to -1 and the XML to "", which
                        // OnCreateView turns into an empty list.
                        mImageNum = Arguments != null ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;
                        sldImgsName = Arguments != null ? Arguments.GetString(STRINGIMAGE_DATA_EXTRA) : "";

                    }
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            try
            {
                if (CatalogModuleSubcategoryActivity.fromInnerPageSlide == true || savedInstanceState == null)
                {
                    if (CatalogModuleSubcategoryActivity.innerPagerFragmentsLeft > 0)
                    {
                        View v = inflater.Inflate(Resource.Layout.slider_image_fragment, container, false);
                        System.Console.WriteLine("test");

                        List<string> tempItems = new List<string>();
                        // An empty or null string skips deserializing and leaves the list empty,
                        // so no name is looked up later.
                        if (!string.IsNullOrEmpty(sldImgsName))
                        {
                            tempItems = Utils.XmlDeserializeFromString<List<string>>(sldImgsName);
                        }

                        theSliderImagesName = tempItems;

                        try
                        {
                            layoutPhoto = v.FindViewById<LinearLayout>(Resource.Id.indicatorLayout);
                            theImage = v.FindViewById<ImageView>(Resource.Id.image1);
                            layShadow = v.FindViewById<LinearLayout>(Resource.Id.layoutShadowImage);
                            contentLayout = v.FindViewById<LinearLayout>(Resource.Id.content);

                        }
                        catch (Exception ex)
                        {
                            Utils.writeToDeviceLog(ex);
                        }
                        return v;
                    }

                }
            }
            catch (Exception ex)
            {
                return null;
            }

            return null;

        }
        public override void OnActivityCreated(Bundle savedInstanceState)
        {

            try
            {
                base.OnActivityCreated(savedInstanceState);
                if (CatalogModuleSubcategoryActivity.fromInnerPageSlide == true || savedInstanceState == null)
                {

                    if (CatalogModuleSubcategoryActivity.innerPagerFragmentsLeft > 0)
                    {
                        // Hides the shadow overlay and makes the content background fully
                        // transparent.
                        layShadow.Visibility = ViewStates.Gone;
                        contentLayout.SetBackgroundColor(Android.Graphics.Color.ParseColor("#00000000"));

                        // With InJustDecodeBounds set, DecodeFile fills only OutWidth and
                        // OutHeight and returns no pixels. The three branches only pick which path
                        // to measure, using the same folder choice as the real load below.
                        BitmapFactory.Options options = new BitmapFactory.Options();
                        options.InJustDecodeBounds = true;

                        int screenWidth = (int)Utils.getScreenWidth(Activity);
                        if (preview == false)
                        {
                            if (catalogType == false)
                            {
                                var temp = BitmapFactory.DecodeFile(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + this.theSliderImagesName[mImageNum], options);
                            }
                            else
                            {
                                var temp = BitmapFactory.DecodeFile(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + this.theSliderImagesName[mImageNum], options);

                            }
                        }
                        else
                        {
                            var temp = BitmapFactory.DecodeFile(this.theSliderImagesName[mImageNum], options);
                        }

                        // The target height comes from the measured size and the screen width.
                        // Loading is skipped unless both sides are positive.
                        int preferredWidth = (int)Utils.getScreenWidth(Activity);
                        int preferredHeight = Utils.getNewImageSize(options.OutWidth, options.OutHeight, preferredWidth);

                        if (preferredWidth > 0 && preferredHeight > 0)
                        {
                            if (preview == true)
                            {
                                // In preview mode the list entry is used as the full path.
                                // Otherwise CATALOG_SIMPLE_MODULE_IMG_PATH or
                                // ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH is prefixed, depending on
                                // catalogType.
                                using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(this.theSliderImagesName[mImageNum], (int)preferredWidth, (int)preferredHeight))
                                {
                                    theImage.SetImageBitmap(bitmap);
                                }
                            }
                            else
                            {
                                if (catalogType == false)
                                {
                                    using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + this.theSliderImagesName[mImageNum], (int)preferredWidth, (int)preferredHeight))
                                    {
                                        theImage.SetImageBitmap(bitmap);
                                    }
                                }
                                else
                                {
                                    using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + this.theSliderImagesName[mImageNum], (int)preferredWidth, (int)preferredHeight))
                                    {
                                        theImage.SetImageBitmap(bitmap);
                                    }
                                }

                            }
                        }

                        // Runs after a fragment passes the gate. It clears the slide flag and
                        // lowers the remaining count, so later lifecycle calls pass the gate only
                        // if the activity sets the flag again or the count is still above zero.
                        CatalogModuleSubcategoryActivity.fromInnerPageSlide = false;
                        CatalogModuleSubcategoryActivity.innerPagerFragmentsLeft--;

                        // The tap sends the whole name list again as XML, with "simple-catalog" or
                        // "order-catalog" and the current index, to FullScreenGalleryActivity. The
                        // local sbItems here hides the static field of the same name.
                        theImage.Click += delegate
                        {
                            if (theSliderImagesName != null)
                            {
                                if (this.theSliderImagesName.Count > 0)
                                {
                                    var intent = new Intent(Activity, typeof(FullScreenGalleryActivity));

                                    string moduleTypestring;

                                    if (catalogType == false)
                                    {
                                        moduleTypestring = "simple-catalog";
                                    }
                                    else
                                    {
                                        moduleTypestring = "order-catalog";
                                    }



                                    XmlSerializer serializer = new XmlSerializer(typeof(List<string>));
                                    StringBuilder sbItems = new StringBuilder();
                                    using (TextWriter sww = new StringWriter(sbItems))
                                    {
                                        serializer.Serialize(sww, theSliderImagesName);
                                    }


                                    intent.PutExtra("imagesList", sbItems.ToString());
                                    intent.PutExtra("moduleType", moduleTypestring);
                                    intent.PutExtra("currentItm", this.mImageNum);
                                    StartActivity(intent);

                                }
                            }
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }


        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
        }
        /// <summary>
        /// Drops the shared static ImageView reference when this instance is destroyed.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            if (theImage != null)
            {
                theImage = null;
            }

        }


    }
}

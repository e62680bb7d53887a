/*
 * Shows one image from a list at full screen, with a "position / total" counter above it.
 * newInstance puts the index, the file name list and the section type into the arguments bundle
 * and also into static fields. OnCreate reads them back from Arguments, and OnCreateView fills the
 * counter labels. OnActivityCreated then maps the section type to a folder, reads the image's size
 * and decodes a sampled bitmap sized to the screen width. Because imagesNames and moduleType are
 * static, every instance sees the values set most recently, and each lifecycle step logs
 * exceptions and swallows them.
 */
using System;

using Android.OS;

using Android.Widget;

using Android.Views;

using Android.Graphics;

using Android.Support.V4.App;
using System.Collections.Generic;

namespace TalraFen
{
    public class FullScreenGalleryFragment : Fragment
    {
        /// <summary>
        /// Bundle key under which the zero-based image index is stored.
        /// </summary>
        private static String IMAGE_DATA_EXTRA = "resId";
        private int mImageNum;
        /// <summary>
        /// Static, so it is shared by all instances and reassigned from each fragment's own
        /// Arguments in OnCreate.
        /// </summary>
        private static List<String> imagesNames;
        private ImageView imageView;
        private static String moduleType;

        public FullScreenGalleryFragment()
        {

        }

        /// <summary>
        /// imageNum indexes into imagesList; if building the bundle throws, the fragment is still
        /// returned after logging.
        /// </summary>
        public static FullScreenGalleryFragment newInstance(int imageNum, List<String> imagesList, String mdlType)
        {
            FullScreenGalleryFragment f = new FullScreenGalleryFragment();
            try
            {
                
                Bundle args = new Bundle();
                args.PutInt(IMAGE_DATA_EXTRA, imageNum);
                // The list and section type live in static fields and are also kept in the bundle
                // so they are restored from Arguments after the process is recreated.
                args.PutStringArrayList("imagesNames", imagesList);
                args.PutString("moduleType", mdlType);
                imagesNames = imagesList;
                moduleType = mdlType;
                f.Arguments = args;

            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
            return f;

        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                // Uses -1 when the fragment was created without arguments.
                mImageNum = Arguments != null ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;
                if (Arguments != null && Arguments.ContainsKey("imagesNames"))
                {
                    // The static list is replaced only when the bundle holds a non-null list;
                    // otherwise the existing static value stays.
                    IList<String> savedNames = Arguments.GetStringArrayList("imagesNames");
                    if (savedNames != null)
                    {
                        imagesNames = new List<String>(savedNames);
                    }
                    moduleType = Arguments.GetString("moduleType");
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        // Create and Configure your image
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View V = inflater.Inflate(TalraFen.Resource.Layout.fullscreen_gallery_image_view, container, false);
            try
            {
                imageView = V.FindViewById<ImageView>(TalraFen.Resource.Id.singleimageView);
                var lblCounter = V.FindViewById<TextView>(TalraFen.Resource.Id.lblCounter);
                var lblFirstCounter = V.FindViewById<TextView>(TalraFen.Resource.Id.lblFirstCounter);
                // The counter is one-based, so index 2 of a 5-name list shows "3" and " / 5".
                lblFirstCounter.Text = " / " + imagesNames.Count.ToString();
                lblCounter.Text = (mImageNum + 1).ToString();        

            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }            
            return V;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            try
            {
                base.OnActivityCreated(savedInstanceState);
                String path = "";
                // A type not listed here, or null, leaves path empty just like "content", so the
                // file is opened as "/" followed by the name.
                switch (moduleType)
                {
                    case "page":
                        path = Consts.PAGE_MODULE_IMG_PATH;
                        break;
                    case "news":
                        path = Consts.NEWS_MODULE_IMG_PATH;
                        break;
                    case "events":
                        path = Consts.EVENTS_MODULE_IMG_PATH;
                        break;
                    case "photos":
                        path = Consts.PHOTO_MODULE_IMG_PATH;
                        break;
                    case "simple-catalog":
                        path = Consts.CATALOG_SIMPLE_MODULE_IMG_PATH;
                        break;
                    case "order-catalog":
                        path = Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH;
                        break;
                    case "content":
                        path = "";
                        break;
                    case "request":
                        path = Consts.REQUESTS_MODULE_IMG_PATH;
                        break;
                    case "report":
                        path = Consts.REPORTS_MODULE_IMG_PATH;
                        break;
                }

               
                BitmapFactory.Options options = new BitmapFactory.Options();
                // Decode first with inJustDecodeBounds=true to check dimensions
                options.InJustDecodeBounds = true;                
                // With InJustDecodeBounds set, this call only fills OutWidth and OutHeight in
                // options and does not keep a bitmap.
                BitmapFactory.DecodeFile(path + "/" + imagesNames[mImageNum], options);

                int width = (int)Utils.getScreenWidth(Activity);                
                // The target height is computed from the image's own dimensions and the screen
                // width, so the aspect ratio drives the decode size.
                int height = Utils.getNewImageSize(options.OutWidth, options.OutHeight, width);
                
                // Decoding is skipped unless both the screen width and the computed height are
                // positive.
                if (width > 0 && height > 0)
                {
             
                    // The sampled decode uses the screen-sized target so the loaded bitmap is not
                    // larger than needed for display.
                    using (Bitmap bmp = Utils.decodeSampledBitmapFromFileForFullScreen(path + "/" + imagesNames[mImageNum], width, height))
                    {
                        imageView.SetImageBitmap(bmp);
                    }
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }           
        }

        public override void OnDestroyView()
        {
            try
            {
                base.OnDestroyView();
                if (imageView != null)
                {
                    imageView = null;
                }
                // Requests a full garbage collection once the view reference is cleared, so the
                // memory held by the image can be reclaimed.
                GC.Collect();
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }       

    }
}

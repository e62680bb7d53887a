/*
 * Shows one page of a thumbnail strip that holds three pictures per page, taken from a
 * ContentPicture list, with a delete button under each slot. newInstance stores only the page
 * number in the fragment arguments; the picture list, the host context and the module type go into
 * static fields shared by every instance. OnCreateView works out which list indices belong to the
 * page, decodes scaled thumbnails, and shows only the slots it fills. Deleting a picture blanks
 * its LocalName and asks the host activity, chosen by adapterForModuleType, to refresh its pager.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Graphics;

namespace TalraFen
{
    public class ContentAddFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Bundle key under which newInstance stores the page number.
        /// </summary>
        private static string IMAGE_DATA_EXTRA = "resId";
        /// <summary>
        /// Zero-based page number; page p covers list indices 3p, 3p+1 and 3p+2.
        /// </summary>
        private int mImageNum;
        private ImageView imgLeft;
        private ImageView imgRight;
        private ImageView imgCenter;
        private ImageView PrevItem;
        private ImageView NextItem;

        /// <summary>
        /// Static and shared by every page, so the most recent newInstance call decides the list,
        /// context and module type that all pages use.
        /// </summary>
        static List<ContentPicture> images;
        static Context contex;

        /// <summary>
        /// Decides which activity type contex is cast to when a delete needs a pager refresh.
        /// </summary>
        public static Utils.PhotosAdapterModuleType adapterForModuleType;

        /// <summary>
        /// Events that carry an image string; OnLeftClick and OnRightClick raise them.
        /// </summary>
        public delegate void OnLeftSelect(string item);
        public event OnLeftSelect OnLeftSelectEvent;

        public delegate void OnRightSelect(string item);
        public event OnRightSelect OnRightSelectEvent;


        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                mImageNum = Arguments != null ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

       
        /// <summary>
        /// Only the page number goes into the Bundle. The list and context stay in static fields
        /// and are not rebuilt from the arguments.
        /// </summary>
        public static ContentAddFragment newInstance(int imageNum, Context _context, List<ContentPicture> imagesList, Utils.PhotosAdapterModuleType _adapterForModuleType)
        {
            ContentAddFragment cmvf = new ContentAddFragment();
            try
            {
                Bundle args = new Bundle();
                args.PutInt(IMAGE_DATA_EXTRA, imageNum);

                images = imagesList;
                cmvf.Arguments = args;
                contex = _context;
                adapterForModuleType = _adapterForModuleType;
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }

            return cmvf;
        }

        void OnLeftClick(string image)
        {
            OnLeftSelectEvent(image);
        }

        void OnRightClick(string image)
        {
            OnRightSelectEvent(image);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = inflater.Inflate(Resource.Layout.content_add_fragment, container, false);

            try
            {
                imgLeft = v.FindViewById<ImageView>(Resource.Id.imgLeft);
                imgRight = v.FindViewById<ImageView>(Resource.Id.imgRight);
                imgCenter = v.FindViewById<ImageView>(Resource.Id.imgCenter);


                ImageButton deleteBtnLeft = v.FindViewById<ImageButton>(Resource.Id.deleteBtnLeft);
                ImageButton deleteBtnCenter = v.FindViewById<ImageButton>(Resource.Id.deleteBtnCenter);
                ImageButton deleteBtnRight = v.FindViewById<ImageButton>(Resource.Id.deleteBtnRight);

                RelativeLayout layout1 = v.FindViewById<RelativeLayout>(Resource.Id.layout1);
                RelativeLayout layout2 = v.FindViewById<RelativeLayout>(Resource.Id.layout2);
                RelativeLayout layout3 = v.FindViewById<RelativeLayout>(Resource.Id.layout3);

                // Each thumbnail's target size is one third of the screen width, passed through
                // fromDpToPx before sampled decoding.
                int fromDpToPiselWidth = (int)(Utils.getScreenWidth(Activity) / 3f);
                // (Count - 1) / 3 is the last page number. With 7 pictures it is 2, and 7 % 3 = 1,
                // so that page shows only index 6, in the left slot. With 6 pictures the last page
                // is 1 and 6 % 3 = 0, so it shows indices 3, 4 and 5.
                if (mImageNum == (images.Count - 1) / 3)
                {
                    // A full last page: the last three pictures fill left, center and right.
                    if (images.Count % 3 == 0)
                    {
                        Bitmap bmp = Utils.decodeSampledBitmapFromFile(images[images.Count - 3].LocalName, Utils.fromDpToPx(fromDpToPiselWidth), Utils.fromDpToPx(fromDpToPiselWidth));
                        if (bmp != null)
                        {
                            imgLeft.SetImageBitmap(bmp);
                        }
                        deleteBtnLeft.Click += delegate
                        {
                            OnDelete1Click(images.Count - 3);
                        };
                        Bitmap bmp1 = Utils.decodeSampledBitmapFromFile(images[images.Count - 2].LocalName, Utils.fromDpToPx(fromDpToPiselWidth), Utils.fromDpToPx(fromDpToPiselWidth));
                        if (bmp1 != null)
                        {
                            imgCenter.SetImageBitmap(bmp1);
                        }
                        deleteBtnCenter.Click += delegate
                        {
                            OnDelete1Click(images.Count - 2);
                        };
                        Bitmap bmp2 = Utils.decodeSampledBitmapFromFile(images[images.Count - 1].LocalName, Utils.fromDpToPx(fromDpToPiselWidth), Utils.fromDpToPx(fromDpToPiselWidth));
                        if (bmp2 != null)
                        {
                            imgRight.SetImageBitmap(bmp2);
                        }
                        deleteBtnRight.Click += delegate
                        {
                            OnDelete1Click(images.Count - 1);
                        };
                        layout1.Visibility = ViewStates.Visible;
                        layout2.Visibility = ViewStates.Visible;
                        layout3.Visibility = ViewStates.Visible;
                    }
                    else if (images.Count % 3 == 2)
                    {
                        Bitmap bmp = Utils.decodeSampledBitmapFromFile(images[images.Count - 2].LocalName, Utils.fromDpToPx(fromDpToPiselWidth), Utils.fromDpToPx(fromDpToPiselWidth));
                        if (bmp != null)
                        {
                            imgLeft.SetImageBitmap(bmp);
                        }
                        deleteBtnLeft.Click += delegate
                        {
                            OnDelete1Click(images.Count - 2);
                        };
                        Bitmap bmp1 = Utils.decodeSampledBitmapFromFile(images[images.Count - 1].LocalName, Utils.fromDpToPx(fromDpToPiselWidth), Utils.fromDpToPx(fromDpToPiselWidth));
                        if (bmp1 != null)
                        {
                            imgCenter.SetImageBitmap(bmp1);
                        }
                        deleteBtnCenter.Click += delegate
                        {
                            OnDelete1Click(images.Count - 1);
                        };
                        layout1.Visibility = ViewStates.Visible;
                        layout2.Visibility = ViewStates.Visible;
                    }
                    else if (images.Count % 3 == 1)
                    {
                        layout1.Visibility = ViewStates.Visible;
                        Bitmap bmp = Utils.decodeSampledBitmapFromFile(images[images.Count - 1].LocalName, Utils.fromDpToPx(fromDpToPiselWidth), Utils.fromDpToPx(fromDpToPiselWidth));
                        if (bmp != null)
                        {
                            imgLeft.SetImageBitmap(bmp);
                        }
                        deleteBtnLeft.Click += delegate
                        {
                            OnDelete1Click(images.Count - 1);
                        };
                    }
                }
                else
                {
                    // A page before the last is always full. For page 1, (1 + 1) * 3 - 3 = 3, so
                    // it shows indices 3, 4 and 5.
                    Bitmap bmp = Utils.decodeSampledBitmapFromFile(images[(mImageNum + 1) * 3 - 3].LocalName, Utils.fromDpToPx(fromDpToPiselWidth), Utils.fromDpToPx(fromDpToPiselWidth));
                    if (bmp != null)
                    {
                        imgLeft.SetImageBitmap(bmp);
                    }
                    deleteBtnLeft.Click += delegate
                    {
                        OnDelete1Click((mImageNum + 1) * 3 - 3);
                    };
                    Bitmap bmp1 = Utils.decodeSampledBitmapFromFile(images[(mImageNum + 1) * 3 - 2].LocalName, Utils.fromDpToPx(fromDpToPiselWidth), Utils.fromDpToPx(fromDpToPiselWidth));
                    if (bmp1 != null)
                    {
                        imgCenter.SetImageBitmap(bmp1);
                    }
                    deleteBtnCenter.Click += delegate
                    {
                        OnDelete1Click((mImageNum + 1) * 3 - 2);
                    };
                    Bitmap bmp2 = Utils.decodeSampledBitmapFromFile(images[(mImageNum + 1) * 3 - 1].LocalName, Utils.fromDpToPx(fromDpToPiselWidth), Utils.fromDpToPx(fromDpToPiselWidth));
                    if (bmp2 != null)
                    {
                        imgRight.SetImageBitmap(bmp2);
                    }
                    deleteBtnRight.Click += delegate
                    {
                        OnDelete1Click((mImageNum + 1) * 3 - 1);
                    };

                    // Only the slots filled here are set Visible; the rest keep the visibility the
                    // layout gives them.
                    layout1.Visibility = ViewStates.Visible;
                    layout2.Visibility = ViewStates.Visible;
                    layout3.Visibility = ViewStates.Visible;



                }

            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }

            return v;
        }

       

        /// <summary>
        /// Blanking LocalName keeps the list length and every index unchanged, so the delete
        /// handlers on other pages still point at the right entries. If contex is not the activity
        /// type matching adapterForModuleType, the cast throws and the exception is logged.
        /// </summary>
        private void OnDelete1Click(int index)
        {
            try
            {
                System.Console.WriteLine("delete");

                images[index].LocalName = string.Empty;

                if (ContentAddFragment.adapterForModuleType == Utils.PhotosAdapterModuleType.addContent)
                {
                    ((ContentAddActivity)contex).refreshPager();
                }
                else if (ContentAddFragment.adapterForModuleType == Utils.PhotosAdapterModuleType.request)
                {
                    ((RequestModuleContentActivity)contex).refreshPager();
                }
                else if (ContentAddFragment.adapterForModuleType == Utils.PhotosAdapterModuleType.report)
                {
                    ((ReportModuleContentActivity)contex).refreshPager();
                }
                else if (ContentAddFragment.adapterForModuleType == Utils.PhotosAdapterModuleType.reqRepChat)
                {
                    ((RequestReportChatActivity)contex).refreshPager();
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// CenterCrop fills each slot and crops whatever part of the thumbnail does not fit its
        /// aspect ratio.
        /// </summary>
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            try
            {
                base.OnActivityCreated(savedInstanceState);
                imgLeft.SetScaleType(ImageView.ScaleType.CenterCrop);
                imgRight.SetScaleType(ImageView.ScaleType.CenterCrop);
                imgCenter.SetScaleType(ImageView.ScaleType.CenterCrop);
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Forces a garbage collection once the page's views are released.
            GC.Collect();
        }
        public override void OnDestroy()
        {
            // Clears the view references this instance holds, then forces another collection.
            base.OnDestroy();
            try
            {
                if (imgLeft != null)
                    imgLeft = null;
                if (imgRight != null)
                    imgRight = null;
                if (imgCenter != null)
                    imgCenter = null;
                if (PrevItem != null)
                    PrevItem = null;
                if (NextItem != null)
                    NextItem = null;
                GC.Collect();
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }
    }
}

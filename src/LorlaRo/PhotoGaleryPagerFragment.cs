/*
 * Shows one page of the photo gallery: up to six thumbnails in six fixed slots. Tapping one
 * decodes it at full screen width into the shared main image, shows its description, raises
 * ImageIdEvent and records it in SaveImage. Prev/next arrows move the pager one page and are
 * hidden on the first and last pages. The item lists, pager and context are static, so every page
 * fragment shares whatever the most recent constructor passed in. The parameterless constructor
 * leaves them unset.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Support.V4.App;
using Android.Widget;
using Android.OS;
using Android.Support.V4.View;
using Android.Graphics;
using Android.Views;

namespace TalraFen
{
    public class PhotoGaleryPagerFragment : Fragment
    {
        private static string IMAGE_DATA_EXTRA = "resId";
        private static string symbol = string.Empty;

        int pageNum;
        LinearLayout mImageView;
        /// <summary>
        /// Static fields are shared by every page instance; each new fragment overwrites them,
        /// while pageNum and the description lists stay per instance.
        /// </summary>
        private static Context galleryContext;
        private static List<string> items;
        private static List<string> pageItems;
		private static List<RelativeLayout> layouts;
		ImageView imgNext;
		ImageView imgPrev;
        List<int> spinnerArray;
        ImageView imgMain;
        private static ViewPager galleryPager;
		TextView photoDescription;
        private List<string> itemsDesc;
        private List<string> pageItemsDesc;

		public static string SaveImage
		{
			get;
			set;
		}

		public PhotoGaleryPagerFragment()
		{
		}
        public PhotoGaleryPagerFragment(Context context,List<string> _items,int pgNum,ImageView _imgMain, 
                                        ViewPager _galleryPager, TextView _photoDescription,List<string> _itemsDesc)
		{
			galleryContext = context;
			items = _items;
            galleryPager = _galleryPager;
			pageItems = new List<string>();	
			layouts = new List<RelativeLayout>();
			pageNum = pgNum;
            imgMain = _imgMain;
			photoDescription = _photoDescription;
            itemsDesc = _itemsDesc;
            pageItemsDesc = new List<string>();
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}
		public override Android.Views.View OnCreateView (Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
		{
            
            string desc = itemsDesc.Count.ToString();
            // Both slices must exist before the loop, which reads pageItemsDesc[i] alongside
            // pageItems[i], so descriptions must line up one-to-one with items.
            getItems();
			getItemsDesc();

			layouts = new List<RelativeLayout>();
            
			var view = inflater.Inflate(Resource.Layout.PhotoGallery, container, false);

            // Six slots match the page size of six; slot i receives pageItems[i].
            layouts.Add(view.FindViewById<RelativeLayout>(Resource.Id.ll1));
            layouts.Add(view.FindViewById<RelativeLayout>(Resource.Id.ll2));
            layouts.Add(view.FindViewById<RelativeLayout>(Resource.Id.ll3));
            layouts.Add(view.FindViewById<RelativeLayout>(Resource.Id.ll4));
            layouts.Add(view.FindViewById<RelativeLayout>(Resource.Id.ll5));
            layouts.Add(view.FindViewById<RelativeLayout>(Resource.Id.ll6));

            imgNext = view.FindViewById<ImageView>(Resource.Id.imgPhotoGalleryNext);
            imgPrev = view.FindViewById<ImageView>(Resource.Id.imgPhotoGalleryPrev);

            // Thumbnails are decoded near a third of the screen width.
            int imageSize = (int)(Utils.getScreenWidth(Activity) / 3);

            for (int i = 0; i < pageItems.Count; i++)
            {
                View newView = inflater.Inflate(Resource.Layout.PhotoGalleryPage, container, false);
                try
                {
                    var img = newView.FindViewById<ImageView>(Resource.Id.mainimage);
					var ll = newView.FindViewById<LinearLayout>(Resource.Id.galleryLayoutId);
					ll.BringToFront();

                    string imageName = pageItems[i];
                    string imageDesc = pageItemsDesc[i];
                    
                    using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.PHOTO_MODULE_IMG_PATH+"/"+pageItems[i], Utils.fromDpToPx(imageSize), Utils.fromDpToPx(imageSize)))
                    {
                        if (bitmap != null)
                        {
                            img.SetImageBitmap(bitmap);
                        }
                    }
                    // imageName and imageDesc are new locals each iteration, so each handler keeps
                    // its own image and description.
                    img.Click += (sender, e) => ShowImageLarge(sender,e,imageName,imageDesc);

                    layouts[i].AddView(newView);
                }
                catch(Exception e)
                {
                    // A failure in one slot is logged and the remaining slots are still filled.
                    Utils.writeToDeviceLog(e);
                }
            }

            return view;
		}

        private void ShowImageLarge(object sender, EventArgs e,string str, string imgdesc)
        {
			try
			{
                // Decodes the large view near the full screen width.
                int imageSize = (int)(Utils.getScreenWidth(Activity));
                using (Bitmap bitmap = Utils.decodeSampledBitmapFromFile(Consts.PHOTO_MODULE_IMG_PATH+"/"+str, Utils.fromDpToPx(imageSize), Utils.fromDpToPx(imageSize)))
				{
					if (bitmap != null)
					{
						imgMain.SetImageBitmap(bitmap);
						photoDescription.Text = imgdesc;
						// ImageIdEvent is raised directly; the adapter subscribes to it in GetItem
						// before the page is shown.
						ImageIdEvent(str);
						SaveImage = str;
					}
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex.ToString());
			}
		} 

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
                  
			base.OnActivityCreated(savedInstanceState);
           
			try
			{
                // Same ceiling as the adapter: with 13 items there are 3 pages, so page 2 hides
                // next, page 0 hides prev, and a single page hides both.
                int pages = (items.Count + 5) / 6;

                if (pageNum == 0)
				{
					imgPrev.Visibility = ViewStates.Invisible;
				}
				else
				{
					imgPrev.Visibility = ViewStates.Visible;
				}
				if (pageNum == (pages - 1))
				{
					imgNext.Visibility = ViewStates.Invisible;
				}
				else
				{
					imgNext.Visibility = ViewStates.Visible;
				}

				// Handlers are attached here because imgNext and imgPrev are only found in
				// OnCreateView, which runs first.
				imgNext.Click += OnNextEventTouch;
				imgPrev.Click += OnPrevEventTouch;
			}
			catch
			{
			}
		}

		public override void OnPause()
		{
			base.OnPause();
			Console.WriteLine(" OnPausepg num="+pageNum);
		}
		public override void OnDestroyView()
		{
			base.OnDestroyView();
			GC.Collect();
		}
		public override void OnDestroy()
		{
			base.OnDestroy();
			if (mImageView != null)
			{
                mImageView = null;
			}
			GC.Collect();
		}

		public void OnNextEventTouch(object sender, EventArgs e)
		{
			try
			{   
                // Moves the pager to the adjacent page; the arrows are hidden at the ends, so this
                // stays within 0..pages-1.
                galleryPager.CurrentItem = pageNum + 1;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}
		public void OnPrevEventTouch(object sender, EventArgs e)
		{
            try
			{
                galleryPager.CurrentItem = pageNum-1;
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		#region getItemsMethods

		public void getItems()
		{
			pageItems = new List<string>();

			// For a last partial page, rest is the item count on that page. With 13 items and
			// pageNum 2, 18 > 13 gives rest = 6 - 5 = 1, so only item 12 is taken. Otherwise page
			// n takes items 6n to 6n+5.
			if ((pageNum + 1) * 6 > items.Count)
			{
				int rest = 6 - ((pageNum + 1) * 6 - items.Count);
				for (int i = (items.Count - rest); i < items.Count; i++)
				{
					pageItems.Add(items[i]);
				}
			}
			else
			{
                int currentIndex = (pageNum + 1) * 6;
				for (int i = currentIndex-6; i <currentIndex; i++)
				{
					pageItems.Add(items[i]);
				}
			}

		}
    
		public void getItemsDesc()
		{
			pageItemsDesc = new List<string>();

			// Uses the same slicing but computes from itemsDesc.Count on its own, so equal-length
			// lists give matching slices.
			if ((pageNum + 1) * 6 > itemsDesc.Count)
			{
				int rest = 6 - ((pageNum + 1) * 6 - itemsDesc.Count);
				for (int i = (itemsDesc.Count - rest); i < itemsDesc.Count; i++)
				{
					pageItemsDesc.Add(itemsDesc[i]);
				}
			}
			else
			{
                int currentIndex = (pageNum + 1) * 6;
				for (int i = currentIndex-6; i < currentIndex; i++)
				{
					pageItemsDesc.Add(itemsDesc[i]);
				}
			}

		}

		#endregion

        public delegate void ImageIdDelegate(string imageid);
        /// <summary>
        /// Raised with the tapped image's file name; the adapter relays it as BtnShareImage.
        /// </summary>
        public event ImageIdDelegate ImageIdEvent;
    }
}

/*
 * Pages a list of photo file names six at a time. It creates one PhotoGaleryPagerFragment per page
 * and passes each fragment the shared main image, pager and description views. When a fragment
 * reports a tapped image, the adapter re-raises it through its own BtnShareImage event.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.App;
using Android.Widget;
using Android.Support.V4.View;

namespace TalraFen
{
    public class PhotoGaleryAdapter : FragmentStatePagerAdapter
    {
        public PhotoGaleryAdapter(FragmentManager fm,List<string> items,Context context,ImageView _imgMain,ViewPager _gallerypager,TextView _photoDescription,List<string> _itemsDesc) : base(fm)
        {    
            this.items = items;
            this.context = context;
            this.imgMain = _imgMain;
            this.galleryPager = _gallerypager;
            this.photoDescription = _photoDescription;
            this.itemsDesc = _itemsDesc;
        }

		private List<string> items;
        private Context context;
		private ImageView imgMain;
		private ViewPager galleryPager;
		private TextView photoDescription;
		private List<string> itemsDesc;

		public override Android.Support.V4.App.Fragment GetItem(int p0)
		{
            PhotoGaleryPagerFragment fragment = new PhotoGaleryPagerFragment(context,items,p0,imgMain,galleryPager,photoDescription,itemsDesc);
            fragment.ImageIdEvent += BtnBasketAddTouch;
            return fragment;
		}
		private int Pages()
		{
			int pgs = 0;

            // Ceiling division by six: 13 items give (13+5)/6 = 3 pages, 6 give 1, and 0 give
            // none.
            pgs = (items.Count + 5) / 6;
            
			return pgs;
		}
		public override int Count
		{
			get{
				return Pages();
			}
		}

        public delegate void ImageIdDelegateDuplicate(string imageid);
        public event ImageIdDelegateDuplicate BtnShareImage;
        /// <summary>
        /// BtnShareImage is invoked directly, so it needs a subscriber before any thumbnail is
        /// tapped.
        /// </summary>
        private void BtnBasketAddTouch(string item)
        {
            BtnShareImage(item);
        }
	}

}

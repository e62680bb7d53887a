/*
 * Supplies a ViewPager with one fragment per child of the products JSON token and relays each
 * fragment's image event outward through BtnShareImage. GetItem builds a fresh
 * CatalogModuleSubcategoryFragment from the constructor's values and subscribes BtnBasketAddTouch,
 * which forwards the image number and id to any subscribers.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using Android.Views.InputMethods;

namespace TalraFen
{
    class CatalogModuleSubcategoryPagerAdapter : FragmentStatePagerAdapter
    {
		private Activity context;
		private ViewPager pgr;
		private JToken productsArrayJToken;
		private string categoryName;
		private int _moduleId;
		private List<CategoryReportRequest> requestReportList;
		private bool showRequest;

		public CatalogModuleSubcategoryPagerAdapter(FragmentManager fm, Activity context, ViewPager viewpgr, JToken productsArrayJToken, string categoryName, int moduleId, List<CategoryReportRequest> reqReportList, bool showReq) : base(fm)
		{
			this.context = context;
			this.pgr = viewpgr;
			this.productsArrayJToken = productsArrayJToken;
			this.categoryName = categoryName;
			_moduleId = moduleId;
			requestReportList = reqReportList;
			showRequest = showReq;
		}
        public override int Count
        {
			// Counts the token's direct children, which sets the range of positions GetItem
			// receives.
			get { return productsArrayJToken.Count(); }
        }

        public delegate void ImageIdDelegateDuplicate(int imageNum, string imageid);
        public event ImageIdDelegateDuplicate BtnShareImage;

        public override Android.Support.V4.App.Fragment GetItem(int p0)
        {
			CatalogModuleSubcategoryFragment f = CatalogModuleSubcategoryFragment.newInstance(p0, context, pgr, productsArrayJToken, categoryName, _moduleId, requestReportList, showRequest);
				// Each new fragment gets its own subscription, so events from fragments the pager
				// creates again still reach BtnShareImage.
				f.ImageIdEvent += new CatalogModuleSubcategoryFragment.ImageIdDelegate(BtnBasketAddTouch);

            return f;
        }

		private void BtnBasketAddTouch(int nr, string item)
		{
			// With no subscribers the event is dropped.
			if (BtnShareImage != null)
			{
				BtnShareImage(nr, item);
			}

        }
    }
}

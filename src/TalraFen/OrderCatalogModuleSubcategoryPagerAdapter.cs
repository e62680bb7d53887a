/*
 * Pages through one subcategory's product array with one fragment per element, each given its
 * position, the shared array, the category name and the request/report settings. Every fragment
 * this adapter creates has its ImageIdEvent routed through ImageIdReceived to BtnShareImage, so
 * one subscriber here hears the image taps of each page the pager builds.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Newtonsoft.Json.Linq;

namespace TalraFen
{
	/// <summary>
	/// Pager over one order catalog subcategory's products, as CatalogModuleSubcategoryPagerAdapter
	/// for the simple catalog: one page per product, each page's image taps raised as BtnShareImage.
	/// </summary>
	class OrderCatalogModuleSubcategoryPagerAdapter : FragmentStatePagerAdapter
	{
		private Activity context;
		private ViewPager pgr;
		private JToken productsArrayJToken;
		private string categoryName;
		private int _moduleId;
		private List<CategoryReportRequest> requestReportList;
		private bool showRequest;

		public OrderCatalogModuleSubcategoryPagerAdapter(FragmentManager fm, Activity context, ViewPager viewpgr, JToken productsArrayJToken, string categoryName, int moduleId, List<CategoryReportRequest> reqReportList, bool showReq) : base(fm)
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
			// Counts the token's children, so an empty array gives a pager with no pages.
			get { return productsArrayJToken.Count(); }
		}

		public delegate void ImageIdDelegateDuplicate(int imageNum, string imageid);
		public event ImageIdDelegateDuplicate BtnShareImage;

		public override Android.Support.V4.App.Fragment GetItem(int p0)
		{
			OrderCatalogModuleSubcategoryFragment f = OrderCatalogModuleSubcategoryFragment.newInstance(p0, context, pgr, productsArrayJToken, categoryName, _moduleId, requestReportList, showRequest);
			// The handler is attached in GetItem, so it reaches the fragments this method creates.
			f.ImageIdEvent += new OrderCatalogModuleSubcategoryFragment.ImageIdDelegate(ImageIdReceived);
			return f;
		}

		private void ImageIdReceived(int nr, string item)
		{
			// With no subscriber the tap is dropped instead of being raised on a null event.
			if (BtnShareImage != null)
			{
				BtnShareImage(nr, item);
			}
		}
	}
}

using System.Collections.Generic;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Widget;

namespace TalraFen
{
	/// <summary>
	/// Pager over a product's images: one CatalogSliderImageFragment per image name (or full path
	/// when preview is set), from the simple or the order catalog's folder as catalogType says.
	/// </summary>
	public class CatalogSliderImageAdapter : FragmentStatePagerAdapter
	{
		private List<string> sliderImagesName;
		private bool preview;
		private ViewPager mainViewPager;
		private ScrollView scrollView;
		private ViewPager viewPagerSlider;
		private bool catalogType;

		public CatalogSliderImageAdapter(FragmentManager fm, List<string> sliderImagesName, bool preview, ViewPager mainViewPager, ScrollView scrollView, ViewPager viewPagerSlider, bool catalogType) : base(fm)
		{
			this.sliderImagesName = sliderImagesName;
			this.preview = preview;
			this.mainViewPager = mainViewPager;
			this.scrollView = scrollView;
			this.viewPagerSlider = viewPagerSlider;
			this.catalogType = catalogType;
		}

		public override int Count
		{
			get { return sliderImagesName.Count; }
		}

		public override Fragment GetItem(int p0)
		{
			// Each page built here is one more that the slider's fragments count down as they
			// show their image.
			CatalogModuleSubcategoryActivity.innerPagerFragmentsLeft++;
			return CatalogSliderImageFragment.newInstance(p0, sliderImagesName, preview, mainViewPager, scrollView, viewPagerSlider, catalogType);
		}
	}
}

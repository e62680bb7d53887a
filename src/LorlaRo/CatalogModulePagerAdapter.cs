using System;
using Android.App;
using Java.Net;
using Android.Graphics;
using Android.Widget;
using System.Linq;
using System.Xml.Serialization;
using Android.Graphics.Drawables;
using Android.Media;
using Android.Gestures;
using Android.Content;
using Android.Runtime;
using Android.Support.V4;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Android.Locations;
using Android.Animation;
using Newtonsoft.Json.Linq;

namespace TalraFen
{
		/// <summary>
		/// Builds one CatalogModuleFragment per category, and FragmentStatePagerAdapter saves and
		/// destroys pages once they leave the offscreen range.
		/// </summary>
		class CatalogModulePagerAdapter : FragmentStatePagerAdapter
		{
			//Fragments get destroyed when out of the viewpager range... but adapter is instantiated again
			//Create a constructor to retrieve data
			Android.App.Activity context;
			ViewPager viewpgr;
			JToken categoriesJToken, productsJToken;
			string screenTitle;
			int moduleId;

			public CatalogModulePagerAdapter(Android.Support.V4.App.FragmentManager fm, Android.App.Activity context, ViewPager viewpager, JToken categoriesJToken, JToken productsJToken, string screenTitle, int moduleId) : base(fm)
			{
				this.context = context;
				viewpgr = viewpager;
				this.categoriesJToken = categoriesJToken;
				this.productsJToken = productsJToken;
				this.screenTitle = screenTitle;
				this.moduleId = moduleId;
			}

			//When ViewPager preloads an item, it will be created again calling instantiateItem
			public override int Count
			{
				get
				{
					int count = categoriesJToken.Count();
					return count;
				}
			}
				
			/// <summary>
			/// Every call runs newInstance, which overwrites the fragment statics with this
			/// adapter's data and pager.
			/// </summary>
			public override Android.Support.V4.App.Fragment GetItem(int p0)
			{
				CatalogModuleFragment catalogFrag = CatalogModuleFragment.newInstance(p0, context, viewpgr, categoriesJToken, productsJToken, screenTitle, moduleId);
				return catalogFrag;
			}
	}
}

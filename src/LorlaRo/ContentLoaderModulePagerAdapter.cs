using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Support.V4.App;
using Android.Support.V4.View;

namespace TalraFen
{
	/// <summary>
	/// One page per module of the list; each page index is used to look up a module in that list.
	/// </summary>
	public class ContentLoaderModulePagerAdapter : FragmentStatePagerAdapter
	{
		Activity context;
		ViewPager viewpager;
		List<Module4Load> modules;
		int clientIndex;

		public ContentLoaderModulePagerAdapter (Android.Support.V4.App.FragmentManager fm, Activity context, ViewPager viewpgr, List<Module4Load> _modules, int _clientIndex) : base(fm) {
			this.context = context;
			this.viewpager = viewpgr;
			this.modules = _modules;
			this.clientIndex = _clientIndex;
		}
		public override int Count {
			// The fragments index the module list by page number.
			get { return modules.Count; }
		}

		public override Android.Support.V4.App.Fragment GetItem (int p0)
		{
			ContentLoaderModuleFragment tabMenu = ContentLoaderModuleFragment.newInstance (p0, context, viewpager, modules, clientIndex);
			return tabMenu;
		}

	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Newtonsoft.Json.Linq;

namespace TalraFen
{
	/// <summary>
	/// Pager adapter that builds one news page per element of the news array, as
	/// EventsModulePagerAdapter does for events.
	/// </summary>
	class NewsModulePagerAdapter : FragmentStatePagerAdapter
	{
		Activity context;
		ViewPager viewpager;
		JToken newsArrayJToken;
		int _moduleId;
		List<CategoryReportRequest> requestReportList;
		bool showRequest;

		public NewsModulePagerAdapter(Android.Support.V4.App.FragmentManager fm, Activity context, ViewPager viewpgr, JToken newsArrayJToken, int moduleId, List<CategoryReportRequest> reqReportList, bool showReq) : base(fm)
		{
			this.context = context;
			viewpager = viewpgr;
			this.newsArrayJToken = newsArrayJToken;
			_moduleId = moduleId;
			requestReportList = reqReportList;
			showRequest = showReq;
		}

		public override int Count
		{
			get { return newsArrayJToken.Count(); }
		}

		public override Android.Support.V4.App.Fragment GetItem(int p0)
		{
			// The position becomes the page's index into the news array.
			return NewsModuleFragment.newInstance(p0, context, viewpager, newsArrayJToken, _moduleId, requestReportList, showRequest);
		}
	}
}

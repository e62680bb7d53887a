/*
 * Feeds a ViewPager one page per element of an events JSON array, building each page's fragment
 * through EventsModuleFragment.newInstance with its position plus the shared array, pager, module
 * id, request list and flag captured at construction.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalraFen
{
    class EventsModulePagerAdapter : FragmentStatePagerAdapter
    {
        Activity context;
        ViewPager viewpager;
        JToken eventsArrayJToken;
        Int32 _moduleId;
        List<CategoryReportRequest> requestReportList;
        Boolean showRequest;

        public EventsModulePagerAdapter(Android.Support.V4.App.FragmentManager fm, Activity context, ViewPager viewpgr, JToken eventsArrayJToken, Int32 moduleId, List<CategoryReportRequest> reqReportList, Boolean showReq) : base(fm)
        {
            this.context = context;
            viewpager = viewpgr;
            this.eventsArrayJToken = eventsArrayJToken;
            _moduleId = moduleId;
            requestReportList = reqReportList;
            showRequest = showReq;
        }



        /// <summary>
        /// Counts the array's children on each call, so an empty array gives no pages.
        /// </summary>
        public override int Count
        {
            get
            {
                return eventsArrayJToken.Count();
            }
        }

        public override Android.Support.V4.App.Fragment GetItem(int p0)
        {
            // Each page gets the whole array and its own index; the state adapter may call this
            // again for a position after destroying that off-screen page.
            Android.Support.V4.App.Fragment fragment = EventsModuleFragment.newInstance(p0, context, viewpager, eventsArrayJToken, _moduleId, requestReportList, showRequest);
            return fragment;
        }
    }
}

/*
 * Feeds a two-page ViewPager, where page 0 lists requests and page 1 lists reports with an add
 * button. Each page is a GenericViewPagerFragment. OnCreate reads its position, OnCreateView finds
 * the views, OnActivityCreated sets up the page and its handlers, and OnResume localizes the
 * labels and rebuilds the lists. The rows come from JSON held in static Utils fields, filtered by
 * the selected language into RequestInfo lists. Each list is followed by any extra items loaded
 * earlier and is handed to a list adapter. Overscrolling a list far enough fetches more items on a
 * thread-pool thread and rebuilds that list on the UI thread. Tapping a row opens a chat screen,
 * and the add button opens a report screen with the serialized categories.
 */
using System;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Graphics;
using Android.Text;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Java.Util;
using Android.App;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using System.Linq;

namespace TalraFen
{
  class RequestModuleViewPagerAdapter : FragmentStatePagerAdapter
  {
    Activity context;
    ViewPager viewpager;
    int moduleId;
    public RequestModuleViewPagerAdapter(Android.Support.V4.App.FragmentManager fm, Activity context,ViewPager viewpgr,int moduleId) : base(fm)
    {
      this.context = context;
      this.viewpager = viewpgr;
      this.moduleId = moduleId;
    }
    /// <summary>
    /// Always two pages: position 0 is requests, position 1 is reports.
    /// </summary>
    public override int Count
    {
      get
      {
        return 2;
      }
    }
    /// <summary>
    /// Each call builds a new fragment that gets this adapter's activity, pager and moduleId.
    /// </summary>
    public override Android.Support.V4.App.Fragment GetItem(int p0)
    {
      var genericFrag = GenericViewPagerFragment.newInstance(p0,context,viewpager,moduleId);
      return genericFrag;
    }
  }
    
    class GenericViewPagerFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Static, so every fragment shares one pager reference, and the latest newInstance call
        /// sets it.
        /// </summary>
        static Android.Support.V4.View.ViewPager viewpager;
        int pos;
        TextView txtDate, txtTitleMenu, txtStatus;
        String txtRequest = String.Empty, txtReporting = String.Empty;
        Button btnAddNew;
        ScrollListView listView,listViewReport;
        List<RequestInfo> requestListItem;
        List<RequestInfo> reportListItem;
        /// <summary>
        /// Stays -1 when the fragment is made without newInstance.
        /// </summary>
        int moduleId = -1;
        LinearLayout bottomPartLayout,layoutprev,layouttitle,linearnext;
        TextView txtPrev, txtTitle, txtNext;
        /// <summary>
        /// Only the position survives in Arguments; context is not stored, and moduleId is kept
        /// on the fragment for the new report.
        /// </summary>
        public static GenericViewPagerFragment newInstance(int position, Activity context, Android.Support.V4.View.ViewPager viewpgr, int _moduleId)
        {
            GenericViewPagerFragment fragment = new GenericViewPagerFragment();
            GenericViewPagerFragment.viewpager = viewpgr;
            fragment.moduleId = _moduleId;
            try
            {
                Bundle args = new Bundle();
                args.PutInt(PAGE_DATA_EXTRA, position);
                fragment.Arguments = args;
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
            return fragment;
        }
        static String PAGE_DATA_EXTRA = "position";
        Newtonsoft.Json.Linq.JToken currentPageModuleJToken;

        RequestModulePagerAdapter adapterRequest,adapterReport;
        private List<CategoryReportRequest> requestReportList;

        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // Without arguments pos is -1, which matches no case in OnActivityCreated or
                // ChangeLanguage, so no page-specific setup happens.
                pos = Arguments != null ? Arguments.GetInt(PAGE_DATA_EXTRA) : -1;
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
          // The layout holds both lists and the button bar; the page position later decides which
          // are visible.
          View view = inflater.Inflate(Resource.Layout.RequestLayout, container, false);
          
            try
            {
                txtDate = view.FindViewById<TextView>(Resource.Id.TxtDateList);
                txtTitleMenu = view.FindViewById<TextView>(Resource.Id.TxtTitleMenu);
                txtStatus = view.FindViewById<TextView>(Resource.Id.TxtStatusList);
                btnAddNew = view.FindViewById<Button>(Resource.Id.BtnAddNew);

                listView = view.FindViewById<ScrollListView>(Resource.Id.RequestListView);
                listViewReport = view.FindViewById<ScrollListView>(Resource.Id.ReportListView);

                bottomPartLayout = view.FindViewById<LinearLayout>(Resource.Id.linearLayoutbtnNew);
                layoutprev = view.FindViewById<LinearLayout>(Resource.Id.layoutprev);
                layouttitle = view.FindViewById<LinearLayout>(Resource.Id.layouttitle);
                linearnext = view.FindViewById<LinearLayout>(Resource.Id.linearnext);
                txtPrev = view.FindViewById<TextView>(Resource.Id.txtprev);
                txtTitle = view.FindViewById<TextView>(Resource.Id.txttitle);
                txtNext = view.FindViewById<TextView>(Resource.Id.txtnext);
                txtPrev.SetTypeface(TypeFaces.getTypeface(this.Activity, Consts.fontTitle), TypefaceStyle.Normal);
                txtTitle.SetTypeface(TypeFaces.getTypeface(this.Activity, Consts.fontTitle), TypefaceStyle.Normal);
                txtNext.SetTypeface(TypeFaces.getTypeface(this.Activity, Consts.fontTitle), TypefaceStyle.Normal);
                // The bottom bar starts hidden, and only page 1 shows it again.
                bottomPartLayout.Visibility = ViewStates.Gone;
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
            return view;
        }
        /// <summary>
        /// OnResume runs after OnActivityCreated, so the item lists exist by now. Labels and lists
        /// are rebuilt on each resume, which picks up a changed language or new Utils data.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            try
            {
                ChangeLanguage();
                PopulateReportsandRequest();
                PopulateListCategoriesReport();
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        View footerRequests;
        View footerReports;
        bool fromActivityCreated = false;
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            try
            {
                fromActivityCreated = true;
                base.OnActivityCreated(savedInstanceState);
                // Runs before the switch so txtRequest and txtReporting already hold the localized
                // words the cases put in the header.
                ChangeLanguage();

                requestListItem = new List<RequestInfo>();
                reportListItem = new List<RequestInfo>();

                var infalInflater = (LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService);

                switch (pos)
                {
                    case 0:
                        txtPrev.Visibility = ViewStates.Invisible;
                        txtTitle.Text = txtRequest;
                        txtNext.Text =  txtReporting;
                        listViewReport.Visibility = ViewStates.Gone;
                        listView.Visibility = ViewStates.Visible;
                        btnAddNew.Visibility = ViewStates.Gone;
                        bottomPartLayout.Visibility = ViewStates.Gone;

                        // The footer row is the loading indicator; it stays hidden until an
                        // overscroll starts a load.
                        footerRequests = infalInflater.Inflate(Resource.Layout.extra_row_list_view, null);
                        footerRequests.Visibility = ViewStates.Gone;
                        listView.AddFooterView(footerRequests);

                        downloadingDataRequest = false;

                        // The check runs before the add, so the load fires on the event after the
                        // total drops below -80. For example, deltaY 30 per event gives -30, -60,
                        // -90, and the fourth event triggers the load. Positive deltaY pushes the
                        // total down.
                        listView.OverScrolled += (int deltaY) =>
                        {
                            if (!downloadingDataRequest)
                            {
                                if (accumulatedDeltaYRequests < -80)
                                {
                                    footerRequests.Visibility = ViewStates.Visible;
                                    System.Console.WriteLine("Do backGround Activity");
                                    downloadingDataRequest = true;
                                    // The current item count is passed as the offset for the next
                                    // batch.
                                    loadBackgroundData(allRequestsAvailable.Count);
                                }

                                accumulatedDeltaYRequests += -deltaY;
                            }
                        };

                        break;
                    case 1:
                        txtPrev.Text =  txtRequest;
                        txtTitle.Text = txtReporting;
                        txtNext.Visibility = ViewStates.Invisible;
                        listViewReport.Visibility = ViewStates.Visible;
                        listView.Visibility = ViewStates.Gone;
                        btnAddNew.Visibility = ViewStates.Visible;
                        bottomPartLayout.Visibility = ViewStates.Visible;

                        footerReports = infalInflater.Inflate(Resource.Layout.extra_row_list_view, null);
                        footerReports.Visibility = ViewStates.Gone;
                        listViewReport.AddFooterView(footerReports);

                        downloadingDataReport = false;

                        listViewReport.OverScrolled += (int deltaY) =>
                        {
                            if (!downloadingDataReport)
                            {
                                if (accumulatedDeltaYReports < -80)
                                {
                                    footerReports.Visibility = ViewStates.Visible;
                                    System.Console.WriteLine("Do backGround Activity");
                                    downloadingDataReport = true;
                                    loadBackgroundDataReports(allReportsAvailable.Count);
                                }

                                accumulatedDeltaYReports += -deltaY;
                            }
                        };

                        break;
                }

                // The handler is attached on both pages, but only page 1 shows the button.
                btnAddNew.Click += (sender, e) =>
                {
                    var reports = new List<String>();
                    // Without categories a toast is shown, and only for "it" or "en"; other
                    // languages show nothing.
                    if (requestReportList == null || requestReportList.Count == 0)
                    {
                        if (Utils.selectedLanguage == "it")
                        {
                            Android.Widget.Toast.MakeText(this.Activity, "Spiacenti! Servizio non disponible", ToastLength.Long).Show();
                        }
                        else if (Utils.selectedLanguage == "en")
                        {
                            Android.Widget.Toast.MakeText(this.Activity, "Sorry! Service not disponible", ToastLength.Long).Show();
                        }
                    }
                    else
                    {
                        foreach (CategoryReportRequest cat in requestReportList)
                        {
                            // Type is compared in lower case, so "Report" and "REPORT" also count.
                            if (cat.Type.ToLower() == "report")
                            {
                                reports.Add(cat.Description);
                            }
                        }

                        if (reports == null || reports.Count == 0)
                        {
                            if (Utils.selectedLanguage == "it")
                            {
                                Android.Widget.Toast.MakeText(this.Activity, "Spiacenti! Servizio non disponible", ToastLength.Long).Show();
                            }
                            else if (Utils.selectedLanguage == "en")
                            {
                                Android.Widget.Toast.MakeText(this.Activity, "Sorry! Service not disponible", ToastLength.Long).Show();
                            }
                        }
                        else
                        {
							// The whole category list is serialized to XML, not only the report
							// entries; the reports list only checks that at least one exists.
							XmlSerializer oXmlSerializer = new XmlSerializer(typeof(List<CategoryReportRequest>));

							System.Text.StringBuilder sb = new System.Text.StringBuilder();

							using (var writer = new StringWriter(sb))
							{
								oXmlSerializer.Serialize(writer, requestReportList);
							}

							Intent intent = new Intent(Activity, typeof(ReportModuleContentActivity));
							intent.SetFlags(ActivityFlags.ReorderToFront);
                            intent.PutExtra("moduleId", moduleId);
							intent.PutExtra("reportList",sb.ToString());
							// Request code 23 is not handled in OnActivityResult, which reacts
							// only to CHAT_INTENT_CODE.
							StartActivityForResult(intent, 23);
                        }
                    }
                };

                listView.ItemClick += OnListViewItemClick;
                listViewReport.ItemClick += OnListViewReportItemClick;

            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }

        }
        /// <summary>
        /// The web call runs on a thread-pool thread with Consts.REQUESTS_API_LIMIT as its limit
        /// and lastIndex as its offset, and Utils.loadedMoreRequests is read afterwards.
        /// </summary>
        public void loadBackgroundData(int lastIndex)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(o =>
                {
                    try
                    {
                        Utils.getMoreRequestsFromWebService(Consts.REQUEST_AND_REPORT_GET_POSTS + Utils.CheckRequestReport(),Consts.REQUESTS_API_LIMIT, lastIndex, Utils.RequestReportType.request);
                        System.Console.WriteLine(Utils.loadedMoreRequests.Count());
                        // The adapter holds the same list instance, so the list is rebuilt on
                        // the UI thread, together with the refresh.
                        Activity.RunOnUiThread(() =>
                        {
                            // The list becomes the first-set items followed by whatever
                            // Utils.loadedMoreRequests now holds.
                            allRequestsAvailable.Clear();
                            allRequestsAvailable.AddRange(requestListItem);
                            allRequestsAvailable.AddRange(Utils.loadedMoreRequests);
                            // Resetting the total means another overscroll past the threshold is
                            // needed before the next load.
                            accumulatedDeltaYRequests = 0;
                            adapterRequest.Items = allRequestsAvailable;
                            adapterRequest.NotifyDataSetChanged();

                            footerRequests.Visibility = ViewStates.Gone;
                            // Cleared with the rebuilt list, so the next load starts from its
                            // count. If an exception occurs first, the flag stays true and no
                            // further loads start.
                            downloadingDataRequest = false;
                        });

                    }
                    catch (Exception e)
                    {
                        // A failing web call is only logged; the footer stays visible, because
                        // hiding it happens in the UI-thread block.
                        Utils.writeToDeviceLog(e);
                    }
                });
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Mirrors loadBackgroundData for the report list, with a fixed batch size of 6 and
        /// Utils.loadedMoreReports as the source.
        /// </summary>
        public void loadBackgroundDataReports(int lastIndex)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(o =>
                {
                    try
                    {
                        Utils.getMoreRequestsFromWebService(Consts.REQUEST_AND_REPORT_GET_POSTS + Utils.CheckRequestReport(),6, lastIndex, Utils.RequestReportType.report);
                        System.Console.WriteLine(Utils.loadedMoreReports.Count());
                        Activity.RunOnUiThread(() =>
                        {
                            allReportsAvailable.Clear();
                            allReportsAvailable.AddRange(reportListItem);
                            allReportsAvailable.AddRange(Utils.loadedMoreReports);
                            accumulatedDeltaYReports = 0;
                            adapterReport.Items = allReportsAvailable;
                            adapterReport.NotifyDataSetChanged();

                            footerReports.Visibility = ViewStates.Gone;
                            downloadingDataReport = false;
                        });
                    }
                    catch (Exception e)
                    {
                        Utils.writeToDeviceLog(e);
                    }
                });
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Both row-click handlers start the chat screen with this code, and OnActivityResult
        /// matches results by it.
        /// </summary>
        private const int CHAT_INTENT_CODE = 14;
        bool downloadingDataRequest = false, downloadingDataReport = false;
        /// <summary>
        /// These instances are handed to the adapters, so Clear and AddRange here change what the
        /// adapters show once they are notified.
        /// </summary>
        List<RequestInfo> allRequestsAvailable = new List<RequestInfo>(), allReportsAvailable = new List<RequestInfo>();

        /// <summary>
        /// Running overscroll totals per list; a load starts once a total is below -80.
        /// </summary>
        int accumulatedDeltaYRequests = 0, accumulatedDeltaYReports = 0;

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                // Only chat-screen results with RESULT_OK are read; a null data here throws and is
                // logged by the catch.
                if (requestCode == CHAT_INTENT_CODE && resultCode == (int)Result.Ok)
                {
                    var deleted = data.GetBooleanExtra("deleted", false);
                    if (deleted)
                    {

                    }
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        bool reqOrRep = false;
        /// <summary>
        /// The tapped position indexes adapterRequest.Items. The item's Id is sent under the key
        /// "moduleId", with reqOrRep false marking a request.
        /// </summary>
        private void OnListViewItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                reqOrRep = false;
                var intent = new Intent(Activity, typeof(RequestReportChatActivity));
                intent.SetFlags(ActivityFlags.ReorderToFront);
                intent.PutExtra("moduleId", adapterRequest.Items[e.Position].Id);
                intent.PutExtra("reqOrRep", reqOrRep);
                StartActivityForResult(intent, CHAT_INTENT_CODE);
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }
        /// <summary>
        /// Same as the request click, but reads adapterReport and sends reqOrRep true to mark a
        /// report.
        /// </summary>
        private void OnListViewReportItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                reqOrRep = true;
                var intent = new Intent(Activity, typeof(RequestReportChatActivity));
                intent.SetFlags(ActivityFlags.ReorderToFront);
                intent.PutExtra("moduleId", adapterReport.Items[e.Position].Id);
                intent.PutExtra("reqOrRep", reqOrRep);
                StartActivityForResult(intent, CHAT_INTENT_CODE);
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }
        /// <summary>
        /// Only "it" and "en" set texts; for any other language the labels keep their old values,
        /// and txtRequest and txtReporting stay empty on first use.
        /// </summary>
        private void ChangeLanguage()
        {
            try
            {
                if (Utils.selectedLanguage == "it")
                {
                  txtDate.Text = "Data";
                    txtStatus.Text = "Stato";
                    txtTitleMenu.Text = "Titolo";
                    txtRequest = "Richiesta";
                    txtReporting = "Segnalazione";
                    btnAddNew.Text = "Aggiungi Nuova";
                }
                else if (Utils.selectedLanguage == "en")
                {
                  txtDate.Text = "Date";
                    txtStatus.Text = "Status";
                    txtTitleMenu.Text = "Title";
                    txtRequest = "Request";
                    txtReporting = "Reporting";
                    btnAddNew.Text = "Add New";
                }
                // Refreshes the header texts for this page, since the localized words may have
                // changed since OnActivityCreated.
                switch (pos)
                {
                    case 0:
                        txtTitle.Text = txtRequest;
                        txtNext.Text = txtReporting;
                        break;
                    case 1:
                        txtPrev.Text = txtRequest;
                        txtTitle.Text = txtReporting;
                        break;
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }
        /// <summary>
        /// Rebuilds both first-set lists from Utils.firstSetOfRequests and Utils.firstSetOfReports,
        /// keeping only entries whose "lang" equals the selected language. Each entry gets its
        /// answers through Utils.getReportRequestAnswersById. A new adapter is then bound over the
        /// combined list.
        /// </summary>
        private void PopulateReportsandRequest()
        {
            try
            {
                if (requestListItem != null)
                {
                    requestListItem.Clear();
                }
                if (reportListItem != null)
                {
                    reportListItem.Clear();
                }
                // Both JSON sets keep their entries under the "requests" key.
                if (Utils.firstSetOfRequests != null && Utils.firstSetOfRequests["requests"] != null)
                {
                    foreach (JToken req in Utils.firstSetOfRequests["requests"])
                    {
                        if (req["lang"].ToString() == Utils.selectedLanguage)
                        {
                            RequestInfo requestItem = new RequestInfo();
                            // A non-numeric id makes int.Parse throw; the outer catch logs it, and
                            // the build stops with the items added so far and the previous adapter
                            // left in place.
                            requestItem.Id = int.Parse(req["id"].ToString());
                            requestItem.Date = req["date"]["date"].ToString();
                            requestItem.Type = req["type"].ToString();
                            requestItem.Status = req["status"].ToString();
                            requestItem.Title = req["title"].ToString();
                            // Content fields are optional: if a key is missing, ToString on the
                            // null token throws, and the inner catch logs it while the item is
                            // still added.
                            try
                            {
                                requestItem.ContentId = req["contentId"].ToString();
                                requestItem.ContentTitle = req["contentTitle"].ToString();
                            }
                            catch (Exception e)
                            {
                                Utils.writeToDeviceLog(e);
                            }
                            requestItem.ModuleTitle = req["moduleTitle"].ToString();

                            List<AnswerRequest> answerList = Utils.getReportRequestAnswersById(requestItem.Id, Utils.RequestReportType.request);
                            requestItem.ListAnswer = answerList;
                            requestListItem.Add(requestItem);
                        }

                    }
                    
                    allRequestsAvailable.Clear();
                    allRequestsAvailable.AddRange(requestListItem);
                    allRequestsAvailable.AddRange(Utils.loadedMoreRequests);

                    // A new adapter is created on each populate, wrapping the shared
                    // allRequestsAvailable list.
                    adapterRequest = new RequestModulePagerAdapter(Activity, allRequestsAvailable);
                    listView.Adapter = adapterRequest;
                }

                if (Utils.firstSetOfReports != null && Utils.firstSetOfReports["requests"] != null)
                {
                    foreach (JToken req in Utils.firstSetOfReports["requests"])
                    {
                        if (req["lang"].ToString() == Utils.selectedLanguage)
                        {
                            RequestInfo requestItem = new RequestInfo();
                            requestItem.Id = int.Parse(req["id"].ToString());
                            requestItem.Date = req["date"]["date"].ToString();
                            requestItem.Type = req["type"].ToString();
                            requestItem.Status = req["status"].ToString();
                            requestItem.Title = req["title"].ToString();
                            // Reports carry a category id instead of the content fields that
                            // requests have.
                            requestItem.CategoryID = req["categoryId"].ToString();

                            List<AnswerRequest> answerList = Utils.getReportRequestAnswersById(requestItem.Id, Utils.RequestReportType.report);
                            requestItem.ListAnswer = answerList;
                            reportListItem.Add(requestItem);
                        }
                    }

                    allReportsAvailable.Clear();
                    allReportsAvailable.AddRange(reportListItem);
                    allReportsAvailable.AddRange(Utils.loadedMoreReports);

                    adapterReport = new RequestModulePagerAdapter(Activity, allReportsAvailable);
                    listViewReport.Adapter = adapterReport;
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }
        /// <summary>
        /// Sorts the given list in place, newest first, and returns that same list; e.g. 1 Jan, 3
        /// Jan, 2 Jan becomes 3 Jan, 2 Jan, 1 Jan.
        /// </summary>
        private static List<DateTime> SortDescending(List<DateTime> list)
        {
            list.Sort((a, b) => b.CompareTo(a));
            return list;
        }
        /// <summary>
        /// Replaces requestReportList with every category, with no language filter, only when the
        /// categories JSON exists. Otherwise the previous list, or null at first, is kept, and the
        /// add button then shows its toast.
        /// </summary>
        public void PopulateListCategoriesReport()
        {
            try
            {
                if (Utils.requestReportCategories != null && Utils.requestReportCategories["categories"] != null)
                {
                    requestReportList = new List<CategoryReportRequest>();
                    foreach (JToken cat in Utils.requestReportCategories["categories"])
                    {
                        CategoryReportRequest c = new CategoryReportRequest();
                        // A non-numeric id throws here; the catch logs it and leaves
                        // requestReportList holding only the categories parsed before it.
                        c.IdCateg = int.Parse(cat["id"].ToString());
                        c.Description = cat["description"].ToString();
                        c.Lang = cat["lang"].ToString();
                        c.Type = cat["type"].ToString();
                        requestReportList.Add(c);
                    }
                }
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }
        /// <summary>
        /// Drops the title view reference and forces a full garbage collection after the base
        /// teardown.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            if (txtTitle != null)
            {
                txtTitle = null;
            }

            GC.Collect();
        }
    }
}

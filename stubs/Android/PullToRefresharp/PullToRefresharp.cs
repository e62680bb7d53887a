// Stand-in for PullToRefresharp: a ListView that a pull at its top sets refreshing; the app ends it with OnRefreshCompleted.
using System;
using System.Text;
using Android.Content;
using Android.Util;

namespace PullToRefresharp.Android.Views
{
    public interface IPullToRefresharpView
    {
        event EventHandler RefreshActivated;
        /// <summary>Ends the refresh: the header goes back up.</summary>
        void OnRefreshCompleted();
    }
}

namespace PullToRefresharp.Android.Widget
{
    public partial class ListView : global::Android.Widget.ListView, Views.IPullToRefresharpView
    {
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler RefreshActivated;
        public bool IsRefreshing { get; private set; }

        public void ForceRefresh()
        {
            if (IsRefreshing) return;
            IsRefreshing = true;
            RefreshActivated?.Invoke(this, EventArgs.Empty);
        }

        public void OnRefreshCompleted() { IsRefreshing = false; }

        /// <summary>A finger pulling down past the top starts the refresh.</summary>
        protected override bool OverScrollBy(int deltaX, int deltaY, int scrollX, int scrollY, int scrollRangeX, int scrollRangeY, int maxOverScrollX, int maxOverScrollY, bool isTouchEvent)
        {
            if (isTouchEvent && deltaY < 0 && scrollY == 0) ForceRefresh();
            return base.OverScrollBy(deltaX, deltaY, scrollX, scrollY, scrollRangeX, scrollRangeY, maxOverScrollX, maxOverScrollY, isTouchEvent);
        }

        /// <summary>While refreshing, the header shows above the list.</summary>
        public override void Describe(StringBuilder sb, int depth)
        {
            if (IsRefreshing && Visibility == global::Android.Views.ViewStates.Visible) sb.Append(' ', 2 * depth).Append("Refreshing...\n");
            base.Describe(sb, depth);
        }
    }
}

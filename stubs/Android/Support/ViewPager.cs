// Stand-in for the support library's ViewPager and PagerAdapter (Android.Support.V4.View): the pager builds its
// current page through its adapter and raises PageSelected when the page changes.
using System;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    public abstract partial class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        public abstract int Count { get; }
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            throw new NotSupportedException("Required method InstantiateItem was not overridden");
        }
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            throw new NotSupportedException("Required method DestroyItem was not overridden");
        }
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual int GetItemPosition(Java.Lang.Object @object) { return PositionUnchanged; }
        internal event EventHandler DataSetChanged;
    }

    public partial class ViewPager : ViewGroup
    {
        public ViewPager(Context context) : base(context) { }

        PagerAdapter adapter;
        int currentItem;
        Java.Lang.Object page;        // the adapter's object of the page built, or null
        int pagePosition = -1;
        bool populatePending;
        IPageTransformer transformer;

        public PagerAdapter Adapter
        {
            get { return adapter; }
            set
            {
                if (adapter != null)
                {
                    adapter.DataSetChanged -= OnDataSetChanged;
                    if (page != null) { adapter.StartUpdate(this); adapter.DestroyItem(this, pagePosition, page); adapter.FinishUpdate(this); }
                    page = null; pagePosition = -1;
                }
                adapter = value;
                currentItem = 0;
                if (adapter != null) { adapter.DataSetChanged += OnDataSetChanged; RequestPopulate(); }
            }
        }

        /// <summary>Setting another page builds it and raises PageSelected (and PageScrolled).</summary>
        public int CurrentItem { get { return currentItem; } set { SetCurrentItem(value, true); } }
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count <= 0) return;
            item = Math.Max(0, Math.Min(item, adapter.Count - 1));
            if (item == currentItem && page != null) return;
            bool changed = item != currentItem;
            currentItem = item;
            Populate();
            if (!changed) return;
            // smoothScroll is ignored. The page changes at once and PageScrolled fires a single
            // time with zero offsets, whereas the real ViewPager animates a smooth scroll and
            // reports many intermediate offsets.
            PageScrolled?.Invoke(this, new PageScrolledEventArgs(item, 0, 0));
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }
        /// <summary>
        /// The reverseDrawingOrder argument is ignored here. The real ViewPager uses it to set the
        /// order in which pages are drawn, and calls the transformer with each page's scroll offset
        /// while scrolling; this stub calls it only with 0, after each Populate.
        /// </summary>
        public void SetPageTransformer(bool reverseDrawingOrder, IPageTransformer transformer) { this.transformer = transformer; }

        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public event EventHandler<PageScrolledEventArgs> PageScrolled;

        // The page is built on the main thread after the adapter is set (the pager's first layout), or when drawn.
        void RequestPopulate() { populatePending = true; Host.Post(() => { if (populatePending) Populate(); }); }

        void OnDataSetChanged(object sender, EventArgs e)
        {
            int count = adapter.Count;
            if (page == null) { RequestPopulate(); return; }
            int position = adapter.GetItemPosition(page);
            if (position == PagerAdapter.PositionNone || currentItem >= count) { currentItem = Math.Max(0, Math.Min(currentItem, count - 1)); Populate(); }
            else if (position >= 0) { currentItem = position; pagePosition = position; }
        }

        /// <summary>Builds the current page through the adapter, after destroying the one built before.</summary>
        void Populate()
        {
            populatePending = false;
            if (adapter == null) return;
            adapter.StartUpdate(this);
            // Only the current page exists at any time, because the previous one is destroyed
            // first. The real ViewPager also keeps neighbouring pages built, up to its offscreen
            // page limit, which defaults to one on each side.
            if (page != null) { adapter.DestroyItem(this, pagePosition, page); page = null; pagePosition = -1; }
            if (adapter.Count > 0)
            {
                currentItem = Math.Max(0, Math.Min(currentItem, adapter.Count - 1));
                page = adapter.InstantiateItem(this, currentItem);
                pagePosition = currentItem;
                adapter.SetPrimaryItem(this, currentItem, page);
            }
            adapter.FinishUpdate(this);
            if (transformer != null) foreach (var v in PageViews()) transformer.TransformPage(v, 0);
        }

        /// <summary>The views of the current page (its children that the adapter says are the page).</summary>
        System.Collections.Generic.IEnumerable<Android.Views.View> PageViews()
        {
            return Children.ToArray().Where(c => page != null && adapter != null && adapter.IsViewFromObject(c, page));
        }

        protected override string DescribeDetail()
        {
            if (populatePending) Populate();
            return "page " + currentItem + "/" + (adapter?.Count ?? 0);
        }
        protected override void DescribeChildren(StringBuilder sb, int depth) { foreach (var v in PageViews()) v.Describe(sb, depth); }

        public interface IPageTransformer : IJavaObject
        {
            void TransformPage(Android.Views.View page, float position);
        }
        public partial class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
        public partial class PageScrolledEventArgs : EventArgs
        {
            public PageScrolledEventArgs(int position, float positionOffset, int positionOffsetPixels) { Position = position; PositionOffset = positionOffset; PositionOffsetPixels = positionOffsetPixels; }
            public int Position { get; }
            public float PositionOffset { get; }
            public int PositionOffsetPixels { get; }
        }
    }
}

namespace Android.Support.V4.Widget
{
    /// <summary>A layout with a drawer at its side (the app imports the namespace and calls nothing of it).</summary>
    public partial class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }
    }
}

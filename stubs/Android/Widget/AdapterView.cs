// Stand-in for Android.Widget's adapters and adapter views: a list builds all its rows through its adapter's
// GetView (on the main thread after the adapter is set or changes, or when the screen is drawn).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial interface IAdapter
    {
        int Count { get; }
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public partial interface IListAdapter : IAdapter
    {
    }

    public partial interface ISpinnerAdapter : IAdapter
    {
    }

    public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        /// <summary>Tells the views showing this adapter to build their rows again.</summary>
        public virtual void NotifyDataSetChanged() { DataSetChanged?.Invoke(this, EventArgs.Empty); }
        internal event EventHandler DataSetChanged;
    }

    public abstract partial class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public abstract partial class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;
        public const long InvalidRowId = long.MinValue;

        protected AdapterView(Context context) : base(context) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        /// <summary>The adapter, whatever its kind.</summary>
        public abstract IAdapter RawAdapter { get; set; }
        public int Count => RawAdapter?.Count ?? 0;
        public long GetItemIdAtPosition(int position) { return RawAdapter == null || position < 0 || position >= Count ? InvalidRowId : RawAdapter.GetItemId(position); }
        public int GetPositionForView(View view)
        {
            for (View v = view; v != null; v = v.Parent)
                if (v.Parent == this) return rows.IndexOf(v);
            return InvalidPosition;
        }

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }
        /// <summary>A finger's tap on row position (a footer after the adapter's rows): raises ItemClick.</summary>
        public virtual bool TapItem(int position)
        {
            LayoutRows();
            if (position < 0 || position >= rows.Count) throw new ArgumentOutOfRangeException(nameof(position), "no row " + position + " in " + this);
            return PerformItemClick(rows[position], position, GetItemIdAtPosition(position));
        }
        protected void OnItemSelected(View view, int position, long id) { ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, id)); }

        // The rows: the adapter's, then the footers.
        readonly List<View> rows = new List<View>();
        readonly List<View> footers = new List<View>();
        bool rowsDirty;
        BaseAdapter observed;

        protected void AdapterChanged(IAdapter adapter)
        {
            if (observed != null) observed.DataSetChanged -= OnDataSetChanged;
            observed = adapter as BaseAdapter;
            if (observed != null) observed.DataSetChanged += OnDataSetChanged;
            OnDataSetChanged(adapter, EventArgs.Empty);
        }
        void OnDataSetChanged(object sender, EventArgs e) { RequestRows(); }
        /// <summary>The rows are built again on the main thread (or when the screen is drawn).</summary>
        protected void RequestRows()
        {
            rowsDirty = true;
            Host.Post(LayoutRows);
        }
        /// <summary>Builds the rows through the adapter's GetView, when the adapter was set or changed.</summary>
        public void LayoutRows()
        {
            if (!rowsDirty) return;
            rowsDirty = false;
            foreach (var row in rows) RemoveView(row);
            rows.Clear();
            var adapter = RawAdapter;
            int count = adapter?.Count ?? 0;
            for (int i = 0; i < count; i++)
            {
                // convertView is always null here, so every row is a new view; Android may pass a
                // recycled row.
                var row = adapter.GetView(i, null, this);
                if (row == null) throw new InvalidOperationException("The adapter's GetView returned null for position " + i);
                if (row.Parent != null) row.Parent.RemoveView(row);
                base.AddView(row, rows.Count, row.LayoutParameters ?? GenerateDefaultLayoutParams());
                rows.Add(row);
            }
            foreach (var footer in footers) { rows.Add(footer); if (footer.Parent == null) base.AddView(footer, -1, footer.LayoutParameters ?? GenerateDefaultLayoutParams()); }
        }
        protected void AddFooter(View v) { footers.Add(v); RequestRows(); }

        public override void AddView(View child, int index, LayoutParams @params) { throw new NotSupportedException("addView(View, int, LayoutParams) is not supported in AdapterView"); }
        /// <summary>
        /// Removing a child is allowed here; Android's AdapterView throws
        /// UnsupportedOperationException for RemoveView.
        /// </summary>
        public override void RemoveView(View child) { base.RemoveView(child); }

        protected override string DescribeDetail() { LayoutRows(); return "rows: " + rows.Count(r => r.Visibility == ViewStates.Visible); }
        protected override void DescribeChildren(StringBuilder sb, int depth)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i].Visibility != ViewStates.Visible) continue;
                sb.Append(' ', 2 * depth).Append("row ").Append(i).Append('\n');
                rows[i].Describe(sb, depth + 1);
            }
        }

        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public partial class ItemLongClickEventArgs : EventArgs
        {
            public int Position { get; }
        }
        public partial class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract partial class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        T adapter;
        public virtual T Adapter { get { return adapter; } set { adapter = value; AdapterChanged(value); } }
        public override IAdapter RawAdapter { get { return adapter; } set { Adapter = (T)value; } }
    }

    public enum ChoiceMode { None = 0, Single = 1 }

    public abstract partial class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
        public ChoiceMode ChoiceMode { get; set; }
        readonly HashSet<int> checkedItems = new HashSet<int>();
        public void SetItemChecked(int position, bool value)
        {
            // Positions are recorded in every choice mode here; Android ignores SetItemChecked
            // when the mode is None.
            if (ChoiceMode == ChoiceMode.Single) checkedItems.Clear();
            if (value) checkedItems.Add(position); else checkedItems.Remove(position);
        }
        public bool IsItemChecked(int position) { return checkedItems.Contains(position); }
        public void ClearChoices() { checkedItems.Clear(); }
        /// <summary>
        /// Empty body: nothing scrolls here, unlike Android.
        /// </summary>
        public void SmoothScrollToPosition(int position) { }
        /// <summary>A finger pulling the list deltaY pixels past its end (positive past the bottom), in moves of 20 pixels.</summary>
        public bool Pull(int deltaY)
        {
            bool past = false;
            for (int step; deltaY != 0; deltaY -= step)
            {
                step = Math.Sign(deltaY) * Math.Min(Math.Abs(deltaY), 20);
                past |= OverScrollBy(0, step, 0, ScrollY, 0, 0, 0, 0, true);
            }
            return past;
        }
        /// <summary>Builds the rows again through the adapter.</summary>
        public void InvalidateViews() { RequestRows(); }
        public override bool PerformItemClick(View view, int position, long id)
        {
            if (ChoiceMode != ChoiceMode.None) SetItemChecked(position, ChoiceMode == ChoiceMode.Single || !IsItemChecked(position));
            return base.PerformItemClick(view, position, id);
        }
    }

    public partial class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        /// <summary>
        /// The attribute set is ignored, unlike Android, which reads the XML attributes.
        /// </summary>
        public ListView(Context context, IAttributeSet attrs) : base(context) { }
        public void AddFooterView(View v) { AddFooter(v); }
    }

    /// <summary>Shows the adapter's selected row; a pick (SetSelection, TapItem) raises ItemSelected on the main thread.</summary>
    public partial class Spinner : AdapterView<ISpinnerAdapter>
    {
        public Spinner(Context context) : base(context) { }

        int selected = InvalidPosition, notified = InvalidPosition;
        public override ISpinnerAdapter Adapter
        {
            get { return base.Adapter; }
            set { base.Adapter = value; selected = value != null && value.Count > 0 ? 0 : InvalidPosition; Host.Post(CheckSelectionChanged); }
        }
        public int SelectedItemPosition => selected;
        public long SelectedItemId => GetItemIdAtPosition(selected);
        public View SelectedView { get { LayoutRows(); return selected >= 0 && selected < ChildCount ? GetChildAt(selected) : null; } }
        public void SetSelection(int position) { selected = position; Host.Post(CheckSelectionChanged); }
        /// <summary>A pick from the drop-down list: selects the row and raises ItemSelected.</summary>
        public override bool PerformItemClick(View view, int position, long id) { return TapItem(position); }
        public override bool TapItem(int position)
        {
            if (position < 0 || position >= Count) throw new ArgumentOutOfRangeException(nameof(position), "no row " + position + " in " + this);
            selected = position;
            CheckSelectionChanged();
            return true;
        }
        void CheckSelectionChanged()
        {
            if (selected >= Count) selected = Count > 0 ? Count - 1 : InvalidPosition;
            if (selected == notified) return;
            notified = selected;
            if (selected >= 0) OnItemSelected(SelectedView, selected, SelectedItemId);
        }
        protected override string DescribeDetail() { LayoutRows(); return "selected " + selected + "/" + Count; }
        protected override void DescribeChildren(StringBuilder sb, int depth) { SelectedView?.Describe(sb, depth); }
    }

    /// <summary>Rows of the layout resource, each showing its item's ToString in its TextView (the stand-in
    /// draws no drop-down list).</summary>
    public partial class ArrayAdapter<T> : BaseAdapter
    {
        readonly Context context;
        readonly int resource;
        int dropDownResource;
        readonly List<T> objects;
        public ArrayAdapter(Context context, int resource, IList<T> objects)
        {
            this.context = context; this.resource = dropDownResource = resource;
            this.objects = new List<T>(objects);
        }
        public override int Count => objects.Count;
        public override long GetItemId(int position) { return position; }
        /// <summary>
        /// Stored only; Android builds its drop-down rows from this resource.
        /// </summary>
        public void SetDropDownViewResource(int resource) { dropDownResource = resource; }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false);
            var text = view as TextView;
            if (text == null) throw new InvalidOperationException("ArrayAdapter requires the resource ID to be a TextView");
            var item = objects[position];
            text.Text = item == null ? "" : item.ToString();
            return view;
        }
    }
}

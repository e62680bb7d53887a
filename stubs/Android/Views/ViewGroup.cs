// Stand-in for Android.Views.ViewGroup and its layout params.
using System;
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public partial class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }
        /// <summary>
        /// The attribute set is ignored here, so no XML attribute reaches the view, unlike Android,
        /// which applies them.
        /// </summary>
        public ViewGroup(Context context, IAttributeSet attrs) : base(context) { }

        protected readonly List<View> Children = new List<View>();
        public int ChildCount => Children.Count;
        public View GetChildAt(int index) { return index >= 0 && index < Children.Count ? Children[index] : null; }

        public virtual void AddView(View child) { AddView(child, -1); }
        public virtual void AddView(View child, int index) { AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams()); }
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            // Android throws when the child already has a parent; the app detaches it first.
            if (child.Parent != null) throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params;
            // An index past the end appends here, while Android throws for an index greater than
            // the child count.
            if (index < 0 || index > Children.Count) Children.Add(child); else Children.Insert(index, child);
            child.Parent = this;
        }
        public virtual void RemoveView(View child) { if (Children.Remove(child)) child.Parent = null; }
        public virtual void RemoveAllViews() { foreach (var c in Children.ToArray()) RemoveView(c); }
        protected virtual LayoutParams GenerateDefaultLayoutParams() { return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent); }
        /// <summary>The layout params this group gives a child of its layout XML.</summary>
        internal virtual LayoutParams GenerateLayoutParams(int width, int height) { return new MarginLayoutParams(width, height); }
        /// <summary>
        /// Only stored here; Android also passes the request up to the parent.
        /// </summary>
        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { DisallowIntercept = disallowIntercept; }
        /// <summary>What the last RequestDisallowInterceptTouchEvent asked.</summary>
        public bool DisallowIntercept { get; private set; }

        public override View FindViewById(int id)
        {
            if (id != 0 && Id == id) return this;
            foreach (var c in Children) { var v = c.FindViewById(id); if (v != null) return v; }
            return null;
        }

        /// <summary>A finger on a layout that listens to nothing lands on the first shown view in it that listens.</summary>
        public override bool Tap()
        {
            var target = HasOnClickListeners || HasTouchListeners ? null : FirstListening(this);
            return target != null ? target.Tap() : base.Tap();
        }
        static View FirstListening(ViewGroup group)
        {
            foreach (var c in group.Children.ToArray())
            {
                if (c.Visibility != ViewStates.Visible) continue;
                if (c.HasOnClickListeners || c.HasTouchListeners) return c;
                var inner = c is ViewGroup g && !(c is Android.Widget.AdapterView) ? FirstListening(g) : null;
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>A plain layout (no id, nothing of its own to show) leaves its line out; its children stay.</summary>
        protected virtual bool PlainLayout => false;
        protected override string DescribeLine() { return PlainLayout && IdName == null && !HasOnClickListeners && !HasTouchListeners ? null : base.DescribeLine(); }
        protected override void DescribeChildren(StringBuilder sb, int depth) { foreach (var c in Children.ToArray()) c.Describe(sb, depth); }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }
}

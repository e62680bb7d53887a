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
        public ViewGroup(Context context, IAttributeSet attrs) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyle) : base(context) { }

        protected readonly List<View> Children = new List<View>();
        public int ChildCount => Children.Count;
        public View GetChildAt(int index) { return index >= 0 && index < Children.Count ? Children[index] : null; }
        public int IndexOfChild(View child) { return Children.IndexOf(child); }
        public bool ClipChildren { get; set; } = true;
        public DescendantFocusability DescendantFocusability { get; set; }

        public virtual void AddView(View child) { AddView(child, -1); }
        public virtual void AddView(View child, int index) { AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams()); }
        public virtual void AddView(View child, LayoutParams @params) { AddView(child, -1, @params); }
        public virtual void AddView(View child, int width, int height) { AddView(child, -1, new LayoutParams(width, height)); }
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            // Android throws when the child already has a parent; the app detaches it first.
            if (child.Parent != null) throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params;
            if (index < 0 || index > Children.Count) Children.Add(child); else Children.Insert(index, child);
            child.Parent = this;
        }
        public virtual void RemoveView(View child) { if (Children.Remove(child)) child.Parent = null; }
        public virtual void RemoveViewAt(int index) { RemoveView(Children[index]); }
        public virtual void RemoveViews(int start, int count) { foreach (var c in Children.GetRange(start, count)) RemoveView(c); }
        public virtual void RemoveAllViews() { foreach (var c in Children.ToArray()) RemoveView(c); }
        public void RemoveAllViewsInLayout() { RemoveAllViews(); }
        public void RemoveViewInLayout(View child) { RemoveView(child); }
        protected virtual LayoutParams GenerateDefaultLayoutParams() { return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent); }
        /// <summary>The layout params this group gives a child of its layout XML.</summary>
        internal virtual LayoutParams GenerateLayoutParams(int width, int height) { return new MarginLayoutParams(width, height); }
        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { DisallowIntercept = disallowIntercept; }
        /// <summary>What the last RequestDisallowInterceptTouchEvent asked.</summary>
        public bool DisallowIntercept { get; private set; }
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) { return false; }

        public override View FindViewById(int id)
        {
            if (id != 0 && Id == id) return this;
            foreach (var c in Children) { var v = c.FindViewById(id); if (v != null) return v; }
            return null;
        }
        public override View FindViewWithTag(Java.Lang.Object tag)
        {
            if (Equals(Tag, tag)) return this;
            foreach (var c in Children) { var v = c.FindViewWithTag(tag); if (v != null) return v; }
            return null;
        }
        public override bool HasFocus { get { if (IsFocused) return true; foreach (var c in Children) if (c.HasFocus) return true; return false; } }

        /// <summary>A plain layout (no id, nothing of its own to show) leaves its line out; its children stay.</summary>
        protected virtual bool PlainLayout => false;
        protected override string DescribeLine() { return PlainLayout && IdName == null && !HasOnClickListeners && !HasTouchListeners ? null : base.DescribeLine(); }
        protected override void DescribeChildren(StringBuilder sb, int depth) { foreach (var c in Children.ToArray()) c.Describe(sb, depth); }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int FillParent = -1;
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) { Width = source.Width; Height = source.Height; }
            public LayoutParams(Context c, IAttributeSet attrs) { }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                var m = source as MarginLayoutParams;
                if (m != null) SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
            }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public int MarginStart { get { return LeftMargin; } set { LeftMargin = value; } }
            public int MarginEnd { get { return RightMargin; } set { RightMargin = value; } }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    public enum DescendantFocusability { BeforeDescendants = 131072, AfterDescendants = 262144, BlockDescendants = 393216 }
}

// Stand-in for the Android support library v4 (Android.Support.V4.App): fragments, their manager and the
// fragment state pager adapter; a fragment's lifecycle follows its activity's (or parent fragment's).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public partial class FragmentActivity : Activity
    {
        public FragmentActivity() { SupportFragmentManager = new FragmentManager(this, null); }

        public FragmentManager SupportFragmentManager { get; }
        readonly List<Fragment> requestFragments = new List<Fragment>();

        protected override void OnCreate(Bundle savedInstanceState) { base.OnCreate(savedInstanceState); SupportFragmentManager.MoveTo(Fragment.Created); }
        protected override void OnStart() { base.OnStart(); SupportFragmentManager.ExecutePendingTransactions(); SupportFragmentManager.MoveTo(Fragment.Started); }
        protected override void OnPostResume() { base.OnPostResume(); SupportFragmentManager.MoveTo(Fragment.Resumed); }
        protected override void OnPause() { base.OnPause(); SupportFragmentManager.MoveTo(Fragment.Started); }
        protected override void OnStop() { base.OnStop(); SupportFragmentManager.MoveTo(Fragment.ActivityCreated); }
        protected override void OnDestroy() { base.OnDestroy(); SupportFragmentManager.MoveTo(Fragment.Initializing); }

        /// <summary>Back pops the fragment back stack first.</summary>
        public override void OnBackPressed() { if (!SupportFragmentManager.PopBackStackImmediate()) base.OnBackPressed(); }

        /// <summary>The fragment's request code carries the fragment's number in its upper bits, as on Android.</summary>
        public void StartActivityFromFragment(Fragment fragment, Intent intent, int requestCode)
        {
            if (requestCode == -1) { StartActivity(intent); return; }
            if (!requestFragments.Contains(fragment)) requestFragments.Add(fragment);
            // The support library throws when requestCode uses bits above the lower 16; here those
            // bits are dropped. Code 0x10005 from the second listed fragment becomes (2 << 16) + 5
            // = 0x20005.
            StartActivityForResult(intent, ((requestFragments.IndexOf(fragment) + 1) << 16) + (requestCode & 0xffff));
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            int index = (requestCode >> 16) - 1;
            // A result that names no listed fragment goes to the activity with its full code here;
            // the support library logs it and drops it.
            if (index >= 0 && index < requestFragments.Count) requestFragments[index].OnActivityResult(requestCode & 0xffff, (int)resultCode, data);
            else base.OnActivityResult(requestCode, resultCode, data);
        }
    }

    public partial class Fragment : Java.Lang.Object
    {
        internal const int Initializing = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4;
        internal int state;
        internal int containerId;
        internal ViewGroup container;
        FragmentManager child;

        public Fragment() { }

        public FragmentActivity Activity { get; internal set; }
        public View View { get; internal set; }
        public Bundle Arguments { get; set; }
        public FragmentManager FragmentManager { get; internal set; }
        public FragmentManager ChildFragmentManager => child ?? (child = new FragmentManager(Activity, this));
        public string Tag { get; internal set; }
        public bool IsAdded { get; internal set; }
        public bool IsHidden { get; internal set; }
        public bool IsRemoving { get; internal set; }
        public bool RetainInstance { get; set; }
        public Android.Content.Res.Resources Resources => Activity.Resources;
        public string GetString(int resId) { return Resources.GetString(resId); }
        public LayoutInflater LayoutInflater => LayoutInflater.From(Activity);

        public void StartActivity(Intent intent) { Activity.StartActivity(intent); }
        public void StartActivityForResult(Intent intent, int requestCode) { Activity.StartActivityFromFragment(this, intent, requestCode); }

        public virtual void OnAttach(Android.App.Activity activity) { }
        public virtual void OnAttach(Context context) { if (context is Android.App.Activity a) OnAttach(a); }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        /// <summary>Runs the callbacks from this fragment's state to the new one, one step at a time.</summary>
        internal void MoveTo(int target)
        {
            while (state < target)
            {
                switch (state)
                {
                    case Initializing:
                        Activity = FragmentManager.activity;
                        OnAttach((Context)Activity);
                        // Every callback gets null saved state here. Android passes the Bundle
                        // from OnSaveInstanceState when the fragment is recreated.
                        OnCreate(null);
                        break;
                    case Created:
                        if (container == null && containerId != 0)
                            container = (FragmentManager.parent != null ? FragmentManager.parent.View?.FindViewById(containerId) : Activity.FindViewById(containerId)) as ViewGroup;
                        View = OnCreateView(LayoutInflater, container, null);
                        if (View != null)
                        {
                            if (container != null && View.Parent == null) container.AddView(View);
                            if (IsHidden) View.Visibility = ViewStates.Gone;
                            OnViewCreated(View, null);
                        }
                        OnActivityCreated(null);
                        break;
                    case ActivityCreated: OnStart(); break;
                    case Started: OnResume(); break;
                }
                state++;
                child?.MoveTo(state);
            }
            while (state > target)
            {
                child?.MoveTo(state - 1);
                switch (state)
                {
                    case Resumed: OnPause(); break;
                    case Started: OnStop(); break;
                    case ActivityCreated:
                        OnDestroyView();
                        if (View != null) container?.RemoveView(View);
                        View = null;
                        break;
                    // RetainInstance is not read: OnDestroy always runs here, while Android skips
                    // it for a retained fragment across activity recreation.
                    case Created: OnDestroy(); OnDetach(); break;
                }
                state--;
            }
        }
    }

    public partial class FragmentManager : Java.Lang.Object
    {
        internal readonly FragmentActivity activity;
        internal readonly Fragment parent;
        readonly List<Fragment> added = new List<Fragment>();
        readonly Stack<FragmentTransaction> backStack = new Stack<FragmentTransaction>();
        int state;

        internal FragmentManager(FragmentActivity activity, Fragment parent) { this.activity = activity; this.parent = parent; state = parent?.state ?? 0; }

        public FragmentTransaction BeginTransaction() { return new FragmentTransaction(this); }
        /// <summary>
        /// Only added fragments are searched; the support library also finds fragments held only on
        /// the back stack.
        /// </summary>
        public Fragment FindFragmentByTag(string tag) { return added.LastOrDefault(f => f.Tag == tag); }
        internal readonly List<Action> pending = new List<Action>();
        /// <summary>Runs the committed transactions now, as FragmentActivity.OnStart does.</summary>
        public bool ExecutePendingTransactions()
        {
            var runs = pending.ToList();
            pending.Clear();
            foreach (var run in runs) run();
            return runs.Count > 0;
        }
        public bool PopBackStackImmediate()
        {
            // Pending commits are not run first, unlike in the support library, so a transaction
            // that is committed but not yet run cannot be popped.
            if (backStack.Count == 0) return false;
            backStack.Pop().Undo();
            return true;
        }

        internal void MoveTo(int newState)
        {
            state = newState;
            foreach (var f in added.ToList()) f.MoveTo(newState);
        }

        internal void Add(Fragment f, int containerId, ViewGroup container, string tag)
        {
            f.FragmentManager = this;
            f.containerId = containerId != 0 ? containerId : container?.Id ?? 0;
            f.container = container;
            f.Tag = tag ?? f.Tag;
            f.IsAdded = true; f.IsRemoving = false;
            added.Add(f);
            f.MoveTo(state);
        }

        internal void Remove(Fragment f)
        {
            if (!added.Remove(f)) return;
            f.IsRemoving = true;
            // A removed fragment always goes down to Initializing. The support library holds one
            // kept by a back-stack entry at Created, so a pop there does not rerun OnAttach and
            // OnCreate.
            f.MoveTo(Fragment.Initializing);
            f.IsAdded = false;
        }

        internal void AddToBackStack(FragmentTransaction t) { backStack.Push(t); }
        internal IEnumerable<Fragment> InContainer(int containerId) { return added.Where(f => f.containerId == containerId).ToList(); }
    }

    /// <summary>Commit runs the operations on the main thread after the current callback, as on Android.</summary>
    public partial class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> doOps = new List<Action>(), undoOps = new List<Action>();
        bool toBackStack;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        FragmentTransaction Op(Action run, Action undo) { doOps.Add(run); undoOps.Insert(0, undo); return this; }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            List<Fragment> old = null;
            return Op(() =>
            {
                old = manager.InContainer(containerViewId).ToList();
                foreach (var f in old) manager.Remove(f);
                manager.Add(fragment, containerViewId, null, tag);
            }, () =>
            {
                manager.Remove(fragment);
                foreach (var f in old) manager.Add(f, f.containerId, null, f.Tag);
            });
        }

        public int Commit() { manager.pending.Add(Run); Host.Post(() => manager.ExecutePendingTransactions()); return 0; }

        void Run()
        {
            foreach (var op in doOps) op();
            if (toBackStack) manager.AddToBackStack(this);
        }

        internal void Undo() { foreach (var op in undoOps) op(); }
    }

    /// <summary>Each page is the fragment GetItem gives; it's added to the manager (its view in the pager) when the
    /// page is made and removed when it's destroyed.</summary>
    public abstract partial class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager manager;
        protected FragmentStatePagerAdapter(FragmentManager fm) { manager = fm; }
        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            manager.Add(fragment, 0, container, null);
            return fragment;
        }

        /// <summary>
        /// Nothing is saved and the fragment leaves at once; the support library saves its state
        /// for when the page returns.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { manager.Remove((Fragment)@object); }
        public override bool IsViewFromObject(View view, Java.Lang.Object @object) { return ((Fragment)@object).View == view; }
    }
}

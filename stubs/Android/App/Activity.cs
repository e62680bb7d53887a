// Stand-in for Android.App.Activity: its lifecycle and back stack are run by Host (Host.Activities.cs).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public partial class Activity : ContextThemeWrapper
    {
        public Activity() { }

        public Intent Intent { get; set; }
        /// <summary>The root of the content view, or null before SetContentView.</summary>
        public View ContentView { get; private set; }
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get; internal set; }

        // What Host keeps of this activity: its state, who waits for its result, results waiting for it.
        internal bool resumed, stopped;
        internal Activity resultTo;
        internal int requestCode = -1;
        internal Result resultCode = Result.Canceled;
        internal Intent resultData;
        internal readonly List<Action> pendingResults = new List<Action>();

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnBackPressed() { Finish(); }

        // Host calls the lifecycle through these (the callbacks are protected, as on Android).
        internal void PerformCreate(Bundle b) { OnCreate(b); if (!IsFinishing) OnPostCreate(b); }
        internal void PerformStart() { OnStart(); }
        internal void PerformRestart() { OnRestart(); }
        // The window takes the focus once the resumed activity is shown, and loses it when it pauses.
        internal void PerformResume() { OnResume(); OnPostResume(); Host.Post(() => { if (resumed) OnWindowFocusChanged(true); }); }
        internal void PerformPause() { OnPause(); OnWindowFocusChanged(false); }
        internal void PerformStop() { if (!IsFinishing) OnSaveInstanceState(new Bundle()); OnStop(); }
        internal void PerformDestroy() { OnDestroy(); }
        internal void PerformNewIntent(Intent intent) { OnNewIntent(intent); }
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) { OnActivityResult(requestCode, resultCode, data); }

        public virtual void Finish() { IsFinishing = true; Host.Finish(this); }
        public void SetResult([GeneratedEnum] Result resultCode) { SetResult(resultCode, null); }
        public void SetResult([GeneratedEnum] Result resultCode, Intent data) { this.resultCode = resultCode; resultData = data; }
        public virtual void StartActivityForResult(Intent intent, int requestCode) { Host.StartActivity(this, intent, requestCode); }

        /// <summary>Runs the action now on the main thread, else queues it there.</summary>
        public void RunOnUiThread(Action action) { if (Host.IsMainThread) action(); else Host.Post(action); }

        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public virtual void SetContentView(int layoutResId) { SetContentView(LayoutInflater.Inflate(layoutResId, null)); }
        public virtual void SetContentView(View view) { ContentView = view; }
        public T FindViewById<T>(int id) where T : View { return ContentView?.FindViewById<T>(id); }
        public View FindViewById(int id) { return ContentView?.FindViewById(id); }
    }

    public enum Result { Canceled = 0, Ok = -1 }
}

namespace Android.Views
{
    public partial class ContextThemeWrapper : Android.Content.ContextWrapper { }
}

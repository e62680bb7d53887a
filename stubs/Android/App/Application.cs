// Stand-in for Android.App.Application, Service and IntentService: Host creates them and runs their callbacks.
using System;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public partial class Application : ContextWrapper
    {
        public Application() { }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) { }
        public override Context ApplicationContext => this;
        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        public virtual void OnLowMemory() { }
        internal void PerformCreate() { OnCreate(); }
    }

    public enum StartCommandResult { ContinuationMask = 15, StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }

    [Flags]
    public enum StartCommandFlags { None = 0, Redelivery = 1, Retry = 2 }

    public abstract partial class Service : ContextWrapper
    {
        protected Service() { }
        protected Service(IntPtr javaReference, JniHandleOwnership transfer) { }
        internal int StartId;
        public Application Application => Host.Application;
        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) { return StartCommandResult.Sticky; }
        public abstract IBinder OnBind(Intent intent);
        public virtual bool OnUnbind(Intent intent) { return false; }
        public virtual void OnDestroy() { }
        public void StopSelf() { Host.StopService(this); }
        public void StopSelf(int startId) { if (startId == StartId) StopSelf(); }
        public void StartForeground(int id, Notification notification) { }
        public void StopForeground(bool removeNotification) { }
    }

    /// <summary>Handles each intent on a worker thread, one after the other; stops when none is left.</summary>
    public abstract partial class IntentService : Service
    {
        readonly object work = new object();
        int pending;
        protected IntentService() { }
        protected IntentService(string name) { }
        protected IntentService(IntPtr javaReference, JniHandleOwnership transfer) { }
        public override IBinder OnBind(Intent intent) { return null; }
        protected abstract void OnHandleIntent(Intent intent);
        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            Interlocked.Increment(ref pending);
            new Thread(() =>
            {
                lock (work) OnHandleIntent(intent);
                if (Interlocked.Decrement(ref pending) == 0) StopSelf(startId);
            }) { IsBackground = true }.Start();
            return StartCommandResult.NotSticky;
        }
    }
}

namespace Android.OS
{
    public partial interface IBinder : IJavaObject { }

    public partial class Binder : Java.Lang.Object, IBinder { }
}

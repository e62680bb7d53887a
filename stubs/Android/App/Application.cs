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
        internal void PerformCreate() { OnCreate(); }
    }

    public enum StartCommandResult { Sticky = 1, NotSticky = 2 }

    [Flags]
    public enum StartCommandFlags { None = 0 }

    public abstract partial class Service : ContextWrapper
    {
        protected Service() { }
        internal int StartId;
        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) { return StartCommandResult.Sticky; }
        public abstract IBinder OnBind(Intent intent);
        public virtual void OnDestroy() { }
        public void StopSelf() { Host.StopService(this); }
        public void StopSelf(int startId) { if (startId == StartId) StopSelf(); }
    }

    /// <summary>Handles each intent on a worker thread, one after the other; stops when none is left.</summary>
    public abstract partial class IntentService : Service
    {
        readonly object work = new object();
        int pending;
        protected IntentService() { }
        public override IBinder OnBind(Intent intent) { return null; }
        protected abstract void OnHandleIntent(Intent intent);
        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            Interlocked.Increment(ref pending);
            // Each intent gets its own thread. The lock runs one OnHandleIntent at a time, but in
            // no set order, whereas Android's IntentService handles intents on one worker thread
            // in arrival order.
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
}

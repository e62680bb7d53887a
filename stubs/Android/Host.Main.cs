// Stand-in for the Android device: the app's main thread and its queue, and waiting until the app is idle.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.OS;

namespace Android.Runtime
{
    public static partial class Host
    {
        static Looper mainLooper;
        static readonly object startLock = new object();

        /// <summary>The main thread's looper; starts the main thread on first use.</summary>
        public static Looper MainLooper
        {
            get
            {
                lock (startLock)
                {
                    if (mainLooper == null)
                    {
                        mainLooper = Looper.StartThread("android.main");
                        RunOnMain(() =>
                        {
                            SynchronizationContext.SetSynchronizationContext(new MainContext());
                            appContext.Value = appWork;
                        });
                    }
                    return mainLooper;
                }
            }
        }

        public static bool IsMainThread => MainLooper.IsCurrentThread;

        /// <summary>Exceptions the app let escape on the main thread (the app would have crashed).</summary>
        public static readonly List<string> Crashes = new List<string>();

        internal static void Crash(Exception ex)
        {
            lock (Crashes) Crashes.Add(ex.GetType().Name + ": " + ex.Message);
            Console.Error.WriteLine("[crash] " + ex);
        }

        public static void Post(Action action) { MainLooper.Enqueue(action, 0, action); }
        public static void PostDelayed(Action action, long ms) { MainLooper.Enqueue(action, ms, action); }

        /// <summary>Runs the action on the main thread and waits for it; its exception is thrown here.</summary>
        public static void RunOnMain(Action action)
        {
            if (MainLooper.IsCurrentThread) { action(); return; }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                MainLooper.Enqueue(() => { try { action(); } catch (Exception ex) { error = ex; } finally { done.Set(); } }, 0, null);
                done.Wait();
            }
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static T RunOnMain<T>(Func<T> func) { T result = default(T); RunOnMain(() => { result = func(); }); return result; }

        /// <summary>Waits until the main queue is empty, no delayed post is due soon, the app's own work on other
        /// threads has ended (or has run on for 10 s: it's then left to run) and nothing was posted for 300 ms.
        /// False when the timeout passed first.</summary>
        public static bool WaitIdle(int timeoutMs = 15000)
        {
            if (MainLooper.IsCurrentThread) return false;
            long start = Looper.Now, quietSince = start;
            while (Looper.Now - start < timeoutMs)
            {
                long next = MainLooper.NextDue;
                bool busy = MainLooper.Running || (next >= 0 && next < 2000) || Looper.Now - MainLooper.LastEnqueue < 300
                    || working.Any(w => w.Key != MainLooper.Thread && Looper.Now - w.Value < 10000);
                if (busy) quietSince = Looper.Now;
                else if (Looper.Now - quietSince >= 300) return true;
                Thread.Sleep(20);
            }
            return false;
        }

        // The app's work: what the main thread starts (threads, thread-pool items, timers, tasks) carries its
        // execution context, so it carries appContext too; each thread running such work is in `working`
        // (with the time it began) until it's done.
        static readonly object appWork = new object();
        static readonly ConcurrentDictionary<Thread, long> working = new ConcurrentDictionary<Thread, long>();
        static readonly AsyncLocal<object> appContext = new AsyncLocal<object>(e =>
        {
            if (!e.ThreadContextChanged) return;
            if (e.CurrentValue != null && e.PreviousValue == null) working[Thread.CurrentThread] = Looper.Now;
            else if (e.CurrentValue == null && e.PreviousValue != null) working.TryRemove(Thread.CurrentThread, out _);
        });

        /// <summary>await on the main thread comes back to the main thread, as on the device.</summary>
        class MainContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { Host.Post(() => d(state)); }
            public override void Send(SendOrPostCallback d, object state) { RunOnMain(() => d(state)); }
            public override SynchronizationContext CreateCopy() { return this; }
        }
    }
}

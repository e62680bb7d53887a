// Stand-in for the Android device: the app's main thread and its queue, and waiting until the app is idle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.OS;

namespace Android.Runtime
{
    public static partial class Host
    {
        const string MainThreadName = "android.main";
        static Looper mainLooper;
        static int mainTid;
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
                        mainLooper = Looper.StartThread(MainThreadName);
                        RunOnMain(() =>
                        {
                            SynchronizationContext.SetSynchronizationContext(new MainContext());
                            try { mainTid = int.Parse(Path.GetFileName(new DirectoryInfo("/proc/thread-self").LinkTarget ?? "0")); } catch { }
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

        /// <summary>Waits until the main queue is empty, no delayed post is due soon and the app's own threads
        /// and thread-pool work have ended (or run on for long: they're then left to run), and nothing was
        /// posted for 300 ms. False when the timeout passed first.</summary>
        public static bool WaitIdle(int timeoutMs = 15000)
        {
            if (MainLooper.IsCurrentThread) return false;
            long start = Looper.Now, quietSince = start;
            int self = Thread.CurrentThread.IsThreadPoolThread ? 1 : 0;
            while (Looper.Now - start < timeoutMs)
            {
                long next = MainLooper.NextDue;
                bool busy = MainLooper.Running || (next >= 0 && next < 2000) || Looper.Now - MainLooper.LastEnqueue < 300;
                if (!busy && Looper.Now - start < 10000)
                {
                    int max, io, available;
                    ThreadPool.GetMaxThreads(out max, out io);
                    ThreadPool.GetAvailableThreads(out available, out io);
                    busy = max - available > self || ThreadPool.PendingWorkItemCount > 0 || AppThreadsRunning();
                }
                if (busy) quietSince = Looper.Now;
                else if (Looper.Now - quietSince >= 300) return true;
                Thread.Sleep(20);
            }
            return false;
        }

        static readonly Dictionary<string, long> threadSeen = new Dictionary<string, long>();

        /// <summary>Threads started from the main thread (they carry its name) that have run less than 10 s.</summary>
        static bool AppThreadsRunning()
        {
            if (!Directory.Exists("/proc/self/task")) return false;
            bool running = false;
            foreach (var dir in Directory.GetDirectories("/proc/self/task"))
            {
                string name;
                try { name = File.ReadAllText(Path.Combine(dir, "comm")).Trim(); } catch { continue; }
                string tid = Path.GetFileName(dir);
                if (name != MainThreadName || tid == mainTid.ToString()) continue;
                lock (threadSeen)
                {
                    long seen;
                    if (!threadSeen.TryGetValue(tid, out seen)) threadSeen[tid] = seen = Looper.Now;
                    if (Looper.Now - seen < 10000) running = true;
                }
            }
            return running;
        }

        /// <summary>await on the main thread comes back to the main thread, as on the device.</summary>
        class MainContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { Host.Post(() => d(state)); }
            public override void Send(SendOrPostCallback d, object state) { RunOnMain(() => d(state)); }
            public override SynchronizationContext CreateCopy() { return this; }
        }
    }
}

// Stand-in for Android.OS.Looper, Handler and Message: a queue of work per thread; the main thread's is Host's.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
    public sealed partial class Looper : Java.Lang.Object
    {
        class Entry { public long Due, Seq; public Action Action; public object Token; }

        [ThreadStatic] static Looper current;
        static long seq;
        readonly List<Entry> entries = new List<Entry>();
        bool quitting;

        Looper() { Thread = System.Threading.Thread.CurrentThread; }

        public System.Threading.Thread Thread { get; private set; }
        /// <summary>The main thread's looper (started by Host).</summary>
        public static Looper MainLooper => Host.MainLooper;
        public static Looper MyLooper() { return current; }
        public static void Prepare() { if (current != null) throw new Java.Lang.RuntimeException("Only one Looper may be created per thread"); current = new Looper(); }
        /// <summary>
        /// Without Prepare on this thread, this throws NullReferenceException. Android throws a
        /// RuntimeException saying that Looper.prepare() was not called.
        /// </summary>
        public static void Loop() { current.Run(); }
        public void Quit() { lock (entries) { quitting = true; Monitor.PulseAll(entries); } }
        public bool IsCurrentThread => Thread == System.Threading.Thread.CurrentThread;

        internal static Looper StartThread(string name)
        {
            Looper looper = null;
            var ready = new ManualResetEventSlim();
            var t = new System.Threading.Thread(() => { Prepare(); looper = current; ready.Set(); Loop(); }) { Name = name, IsBackground = true };
            t.Start();
            ready.Wait();
            return looper;
        }

        internal static long Now => System.Environment.TickCount64;

        internal void Enqueue(Action action, long delayMs, object token)
        {
            lock (entries)
            {
                var e = new Entry { Due = Now + Math.Max(0, delayMs), Seq = seq++, Action = action, Token = token };
                int i = entries.FindIndex(x => x.Due > e.Due);
                entries.Insert(i < 0 ? entries.Count : i, e);
                LastEnqueue = Now;
                Monitor.PulseAll(entries);
            }
        }

        /// <summary>When work was last queued (Environment.TickCount64).</summary>
        internal long LastEnqueue { get; private set; }
        /// <summary>True while an entry runs.</summary>
        internal bool Running { get; private set; }
        /// <summary>Milliseconds until the next entry is due (0: due now), or -1 when the queue is empty.</summary>
        internal long NextDue { get { lock (entries) return entries.Count == 0 ? -1 : Math.Max(0, entries[0].Due - Now); } }

        void Run()
        {
            while (true)
            {
                Entry next;
                lock (entries)
                {
                    while (!quitting && (entries.Count == 0 || entries[0].Due > Now))
                        Monitor.Wait(entries, entries.Count == 0 ? 1000 : (int)Math.Min(1000, Math.Max(1, entries[0].Due - Now)));
                    if (quitting) return;
                    next = entries[0];
                    entries.RemoveAt(0);
                    Running = true;
                }
                try { next.Action(); }
                catch (Exception ex) { Host.Crash(ex); }
                finally { Running = false; }
            }
        }
    }

    public partial class Message : Java.Lang.Object
    {
        public int What { get; set; }
        public Handler Target { get; set; }
    }

    public partial class Handler : Java.Lang.Object
    {
        public interface ICallback : IJavaObject
        {
            bool HandleMessage(Message msg);
        }

        readonly ICallback callback;

        /// <summary>
        /// A thread without a looper gets the main looper here; Android's Handler throws on such a
        /// thread instead.
        /// </summary>
        public Handler(ICallback callback) : this(Looper.MyLooper() ?? Looper.MainLooper, callback) { }
        public Handler(Looper looper) : this(looper, null) { }
        public Handler(Looper looper, ICallback callback) { Looper = looper; this.callback = callback; }

        public Looper Looper { get; }

        /// <summary>
        /// This returns true every time, even after Quit, as SendMessageDelayed does; Android
        /// returns false when the looper is quitting.
        /// </summary>
        public bool PostDelayed(Action action, long delayMillis) { Looper.Enqueue(action, delayMillis, action); return true; }

        public bool SendEmptyMessage(int what) { return SendMessageDelayed(new Message { What = what }, 0); }
        public bool SendMessageDelayed(Message msg, long delayMillis)
        {
            msg.Target = this;
            Looper.Enqueue(() => DispatchMessage(msg), delayMillis, msg);
            return true;
        }

        public virtual void DispatchMessage(Message msg) { if (callback == null || !callback.HandleMessage(msg)) HandleMessage(msg); }
        public virtual void HandleMessage(Message msg) { }
    }
}

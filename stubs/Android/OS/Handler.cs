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

        internal void Remove(Func<object, Action, bool> match)
        {
            lock (entries) entries.RemoveAll(e => match(e.Token, e.Action));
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
        public int Arg1 { get; set; }
        public int Arg2 { get; set; }
        public Java.Lang.Object Obj { get; set; }
        public Handler Target { get; set; }
        public Bundle Data { get; set; } = new Bundle();
        public static Message Obtain() { return new Message(); }
        public static Message Obtain(Handler h, int what) { return new Message { Target = h, What = what }; }
        public void SendToTarget() { Target.SendMessage(this); }
    }

    public partial class Handler : Java.Lang.Object
    {
        public interface ICallback : IJavaObject
        {
            bool HandleMessage(Message msg);
        }

        readonly ICallback callback;

        /// <summary>A handler on this thread's looper (the main thread's, when this thread has none).</summary>
        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper, null) { }
        public Handler(ICallback callback) : this(Looper.MyLooper() ?? Looper.MainLooper, callback) { }
        public Handler(Looper looper) : this(looper, null) { }
        public Handler(Looper looper, ICallback callback) { Looper = looper; this.callback = callback; }
        public Handler(Action<Message> handler) : this(new ActionCallback(handler)) { }

        public Looper Looper { get; }

        public bool Post(Action action) { return PostDelayed(action, 0); }
        public bool Post(Java.Lang.IRunnable r) { return PostDelayed(r, 0); }
        public bool PostDelayed(Action action, long delayMillis) { Looper.Enqueue(action, delayMillis, action); return true; }
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) { Looper.Enqueue(r.Run, delayMillis, r); return true; }
        public bool PostAtFrontOfQueue(Action action) { return Post(action); }
        public void RemoveCallbacks(Action action) { Looper.Remove((t, a) => Equals(t, action)); }
        public void RemoveCallbacks(Java.Lang.IRunnable r) { Looper.Remove((t, a) => ReferenceEquals(t, r)); }
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) { Looper.Remove((t, a) => token == null ? t is Action || t is Java.Lang.IRunnable || (t as Message)?.Target == this : ReferenceEquals(t, token) || (t as Message)?.Obj == token); }
        public void RemoveMessages(int what) { Looper.Remove((t, a) => t is Message m && m.Target == this && m.What == what); }

        public Message ObtainMessage() { return new Message { Target = this }; }
        public Message ObtainMessage(int what) { return new Message { Target = this, What = what }; }
        public Message ObtainMessage(int what, Java.Lang.Object obj) { return new Message { Target = this, What = what, Obj = obj }; }
        public bool SendEmptyMessage(int what) { return SendMessageDelayed(new Message { What = what }, 0); }
        public bool SendEmptyMessageDelayed(int what, long delayMillis) { return SendMessageDelayed(new Message { What = what }, delayMillis); }
        public bool SendMessage(Message msg) { return SendMessageDelayed(msg, 0); }
        public bool SendMessageDelayed(Message msg, long delayMillis)
        {
            msg.Target = this;
            Looper.Enqueue(() => DispatchMessage(msg), delayMillis, msg);
            return true;
        }

        public virtual void DispatchMessage(Message msg) { if (callback == null || !callback.HandleMessage(msg)) HandleMessage(msg); }
        public virtual void HandleMessage(Message msg) { }

        class ActionCallback : Java.Lang.Object, ICallback
        {
            readonly Action<Message> handler;
            public ActionCallback(Action<Message> handler) { this.handler = handler; }
            public bool HandleMessage(Message msg) { handler(msg); return true; }
        }
    }
}

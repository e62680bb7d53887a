// Stand-in for Java.Util: Timer and TimerTask (on their own thread) and TimeZone (from this machine's zones).
using System;
using System.Threading;

namespace Java.Util
{
    public abstract partial class TimerTask : Java.Lang.Object
    {
        internal System.Threading.Timer timer;
        public abstract void Run();
        public virtual bool Cancel()
        {
            var t = Interlocked.Exchange(ref timer, null);
            t?.Dispose();
            return t != null;
        }
    }

    /// <summary>Runs its tasks on a pool thread once their delay has passed.</summary>
    public partial class Timer : Java.Lang.Object
    {
        readonly System.Collections.Generic.List<TimerTask> tasks = new System.Collections.Generic.List<TimerTask>();
        bool cancelled;

        public void Schedule(TimerTask task, long delay)
        {
            lock (tasks)
            {
                if (cancelled) throw new InvalidOperationException("Timer was canceled");
                tasks.Add(task);
                task.timer = new System.Threading.Timer(_ => { if (task.Cancel()) task.Run(); }, null, delay, Timeout.Infinite);
            }
        }

        public void Cancel()
        {
            lock (tasks)
            {
                cancelled = true;
                foreach (var t in tasks) t.Cancel();
                tasks.Clear();
            }
        }
    }

    public partial class TimeZone : Java.Lang.Object
    {
        readonly TimeZoneInfo zone;
        TimeZone(TimeZoneInfo zone, string id) { this.zone = zone; ID = id; }

        public string ID { get; }
        public static TimeZone Default => new TimeZone(TimeZoneInfo.Local, TimeZoneInfo.Local.Id);

        /// <summary>The zone of that id, or GMT when there is none.</summary>
        public static TimeZone GetTimeZone(string id)
        {
            try { return new TimeZone(TimeZoneInfo.FindSystemTimeZoneById(id), id); }
            catch (Exception) { return new TimeZone(TimeZoneInfo.Utc, "GMT"); }
        }

        /// <summary>The offset from UTC in milliseconds at that time (milliseconds since 1970).</summary>
        public int GetOffset(long date)
        {
            return (int)zone.GetUtcOffset(DateTimeOffset.FromUnixTimeMilliseconds(date)).TotalMilliseconds;
        }
    }
}

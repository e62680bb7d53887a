// Stand-in for Android.Views.Animations: an animation ends at once. Start posts its start and end on the main
// thread, to its listener and its events; one that repeats for ever only starts, until it is cancelled.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Views.Animations
{
    public enum RepeatMode { Restart = 1, Reverse = 2 }

    public abstract partial class Animation : Java.Lang.Object
    {
        public const int Infinite = -1;

        public interface IAnimationListener
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }

        IAnimationListener listener;
        int run;        // counts the starts, so a cancelled run's posted end is dropped
        bool running;

        public long Duration { get; set; }
        public int RepeatCount { get; set; }
        public RepeatMode RepeatMode { get; set; } = RepeatMode.Restart;
        public bool HasStarted { get; private set; }
        public bool HasEnded { get; private set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public void SetAnimationListener(IAnimationListener listener) { this.listener = listener; }

        /// <summary>Starts the animation (View.StartAnimation calls it). A start while it runs, as from its own
        /// listener, keeps the run going.</summary>
        public void Start()
        {
            if (running) return;
            running = true;
            HasStarted = true;
            HasEnded = false;
            int mine = ++run;
            Host.Post(() =>
            {
                if (mine != run) return;
                listener?.OnAnimationStart(this);
                AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
                if (RepeatCount != Infinite) End();
            });
        }

        /// <summary>Ends a running animation at once.</summary>
        public void Cancel()
        {
            if (!running) return;
            run++;
            End();
        }

        void End()
        {
            running = false;
            HasEnded = true;
            listener?.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }
    }

    public partial class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }
    }

    public partial class AnimationSet : Animation
    {
        public AnimationSet(bool shareInterpolator) { }
    }

    public partial class AnimationUtils : Java.Lang.Object
    {
        /// <summary>Animation resources need no file: each loads as an empty set.</summary>
        public static Animation LoadAnimation(Context context, int id) { return new AnimationSet(true); }
    }
}

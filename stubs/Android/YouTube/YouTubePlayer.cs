// Stand-in for the YouTube Android Player API (Com.Google.Android.Youtube.Player): a player view that shows the cued video.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Com.Google.Android.Youtube.Player
{
    public interface IYouTubePlayerProvider
    {
    }

    public interface IYouTubePlayerOnInitializedListener
    {
        void OnInitializationSuccess(IYouTubePlayerProvider provider, IYouTubePlayer player, bool wasRestored);
        void OnInitializationFailure(IYouTubePlayerProvider provider, YouTubeInitializationResult result);
    }

    public interface IYouTubePlayerPlaybackEventListener
    {
        void OnPlaying();
        void OnPaused();
        void OnStopped();
        void OnBuffering(bool isBuffering);
        void OnSeekTo(int newPositionMillis);
    }

    public interface IYouTubePlayer
    {
        void CueVideo(string videoId);
        void SetPlaybackEventListener(IYouTubePlayerPlaybackEventListener listener);
    }

    public sealed partial class YouTubeInitializationResult : Java.Lang.Object { }

    public partial class YouTubeBaseActivity : global::Android.App.Activity { }

    public partial class YouTubePlayerView : ViewGroup, IYouTubePlayerProvider
    {
        Player player;

        public YouTubePlayerView(Context context, IAttributeSet attrs) : base(context, attrs) { Click += delegate { player?.Play(); }; }

        /// <summary>Gives the listener a player once the view's turn on the main thread comes, as the real service answers later.</summary>
        public void Initialize(string developerKey, IYouTubePlayerOnInitializedListener listener)
        {
            Post(() => listener.OnInitializationSuccess(this, player = new Player(), false));
        }

        protected override string DescribeDetail()
        {
            return player?.VideoId == null ? "no video" : (player.Playing ? "playing " : "cued ") + player.VideoId;
        }

        /// <summary>Holds the cued video; a tap on the view plays it.</summary>
        class Player : Java.Lang.Object, IYouTubePlayer
        {
            IYouTubePlayerPlaybackEventListener listener;
            public string VideoId { get; private set; }
            public bool Playing { get; private set; }

            public void CueVideo(string videoId) { VideoId = videoId; Playing = false; }
            public void SetPlaybackEventListener(IYouTubePlayerPlaybackEventListener listener) { this.listener = listener; }
            public void Play() { if (VideoId == null || Playing) return; Playing = true; listener?.OnPlaying(); }
        }
    }
}

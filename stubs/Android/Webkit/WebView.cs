// Stand-in for Android.Webkit.WebView: keeps what it is given to load and shows its text (nothing is fetched).
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public partial class WebView : ViewGroup
    {
        public WebView(Context context, IAttributeSet attrs) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();
        /// <summary>The base address of the data last loaded.</summary>
        public string Url { get; private set; }
        /// <summary>The HTML last loaded, or null.</summary>
        public string Data { get; private set; }

        public virtual void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) { Url = baseUrl; Data = data; }

        /// <summary>On the screen: the text of the HTML it was given.</summary>
        protected override string DescribeDetail() { return Data == null ? null : Android.Widget.TextView.Quote(Android.Text.Html.FromHtml(Data).ToString()); }
    }

    public partial class WebSettings : Java.Lang.Object
    {
        public enum RenderPriority { Normal, High }

        internal WebSettings() { }
        public RenderPriority Priority { get; private set; }
        public void SetRenderPriority(RenderPriority priority) { Priority = priority; }
    }
}

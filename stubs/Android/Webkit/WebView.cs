// Stand-in for Android.Webkit.WebView: keeps what it is given to load (nothing is rendered or fetched).
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public partial class WebView : ViewGroup
    {
        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();
        /// <summary>The address last loaded, or the base address of the data last loaded.</summary>
        public string Url { get; private set; }
        /// <summary>The HTML last loaded as data, or null.</summary>
        public string Data { get; private set; }

        public virtual void LoadUrl(string url) { Url = url; Data = null; }
        public virtual void LoadData(string data, string mimeType, string encoding) { Url = null; Data = data; }
        public virtual void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) { Url = baseUrl; Data = data; }
    }

    public partial class WebSettings : Java.Lang.Object
    {
        public enum RenderPriority { Normal, High, Low }

        internal WebSettings() { }
        public bool JavaScriptEnabled { get; set; }
        public RenderPriority Priority { get; private set; }
        public void SetRenderPriority(RenderPriority priority) { Priority = priority; }
    }
}

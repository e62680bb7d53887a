// Stand-in for PullToRefresharp's resource table; the app's Resource.UpdateIdValues gives these fields the app's values.
namespace PullToRefresharp
{
    public partial class Resource
    {
        public partial class Attribute
        {
            /// <summary>
            /// Each field starts at 0 until the app assigns it, while the library's own generated
            /// table starts with its ids.
            /// </summary>
            public static int contentViewId;
            public static int fastScrollThumbWidth;
            public static int headerIconDrawable;
            public static int headerId;
            public static int headerTextColor;
            public static int ptrHeaderBackground;
            public static int pullDownProgressIndicatorId;
            public static int pullDownTension;
            public static int pullEnabled;
            public static int pullToRefreshText;
            public static int refreshingText;
            public static int releaseToRefreshText;
            public static int snapbackDuration;
        }
        public partial class Color
        {
            public static int ptrsharp_sb_gradient_end;
            public static int ptrsharp_sb_gradient_start;
            public static int ptrsharp_sb_header_text;
            public static int ptrsharp_sb_header_text_shadow;
        }
        public partial class Dimension
        {
            public static int fastscroll_thumb_width;
        }
        public partial class Drawable
        {
            public static int progress_medium_holo;
            public static int ptrsharp_serious_business_gradient;
            public static int serious_business_arrow;
            public static int serious_business_arrow2;
            public static int spinner_20_inner_holo;
            public static int spinner_20_outer_holo;
        }
        public partial class Id
        {
            public static int header;
            public static int header_container;
            public static int icon;
            public static int pullDownProgressIndicator;
            public static int text;
        }
        public partial class Layout
        {
            public static int ptrsharp_header;
        }
        public partial class String
        {
            public static int library_name;
            public static int ptrsharp_pull_to_refresh;
            public static int ptrsharp_refreshing;
            public static int ptrsharp_release_to_refresh;
        }
        public partial class Style
        {
            public static int HoloProgressMedium;
        }
        public partial class Styleable
        {
            /// <summary>
            /// This stays null until it is assigned, while the library's table starts with its
            /// attribute ids.
            /// </summary>
            public static int[] PullToRefresharpWrapper;
            public static int PullToRefresharpWrapper_contentViewId;
            public static int PullToRefresharpWrapper_fastScrollThumbWidth;
            public static int PullToRefresharpWrapper_headerIconDrawable;
            public static int PullToRefresharpWrapper_headerId;
            public static int PullToRefresharpWrapper_headerTextColor;
            public static int PullToRefresharpWrapper_ptrHeaderBackground;
            public static int PullToRefresharpWrapper_pullDownProgressIndicatorId;
            public static int PullToRefresharpWrapper_pullDownTension;
            public static int PullToRefresharpWrapper_pullEnabled;
            public static int PullToRefresharpWrapper_pullToRefreshText;
            public static int PullToRefresharpWrapper_refreshingText;
            public static int PullToRefresharpWrapper_releaseToRefreshText;
            public static int PullToRefresharpWrapper_snapbackDuration;
        }
    }
}

#pragma warning disable 1591

namespace TalraFen {
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			global::PullToRefresharp.Resource.Attribute.contentViewId = global::TalraFen.Resource.Attribute.contentViewId;
			global::PullToRefresharp.Resource.Attribute.fastScrollThumbWidth = global::TalraFen.Resource.Attribute.fastScrollThumbWidth;
			global::PullToRefresharp.Resource.Attribute.headerIconDrawable = global::TalraFen.Resource.Attribute.headerIconDrawable;
			global::PullToRefresharp.Resource.Attribute.headerId = global::TalraFen.Resource.Attribute.headerId;
			global::PullToRefresharp.Resource.Attribute.headerTextColor = global::TalraFen.Resource.Attribute.headerTextColor;
			global::PullToRefresharp.Resource.Attribute.ptrHeaderBackground = global::TalraFen.Resource.Attribute.ptrHeaderBackground;
			global::PullToRefresharp.Resource.Attribute.pullDownProgressIndicatorId = global::TalraFen.Resource.Attribute.pullDownProgressIndicatorId;
			global::PullToRefresharp.Resource.Attribute.pullDownTension = global::TalraFen.Resource.Attribute.pullDownTension;
			global::PullToRefresharp.Resource.Attribute.pullEnabled = global::TalraFen.Resource.Attribute.pullEnabled;
			global::PullToRefresharp.Resource.Attribute.pullToRefreshText = global::TalraFen.Resource.Attribute.pullToRefreshText;
			global::PullToRefresharp.Resource.Attribute.refreshingText = global::TalraFen.Resource.Attribute.refreshingText;
			global::PullToRefresharp.Resource.Attribute.releaseToRefreshText = global::TalraFen.Resource.Attribute.releaseToRefreshText;
			global::PullToRefresharp.Resource.Attribute.snapbackDuration = global::TalraFen.Resource.Attribute.snapbackDuration;
			global::PullToRefresharp.Resource.Color.ptrsharp_sb_gradient_end = global::TalraFen.Resource.Color.ptrsharp_sb_gradient_end;
			global::PullToRefresharp.Resource.Color.ptrsharp_sb_gradient_start = global::TalraFen.Resource.Color.ptrsharp_sb_gradient_start;
			global::PullToRefresharp.Resource.Color.ptrsharp_sb_header_text = global::TalraFen.Resource.Color.ptrsharp_sb_header_text;
			global::PullToRefresharp.Resource.Color.ptrsharp_sb_header_text_shadow = global::TalraFen.Resource.Color.ptrsharp_sb_header_text_shadow;
			global::PullToRefresharp.Resource.Dimension.fastscroll_thumb_width = global::TalraFen.Resource.Dimension.fastscroll_thumb_width;
			global::PullToRefresharp.Resource.Drawable.progress_medium_holo = global::TalraFen.Resource.Drawable.progress_medium_holo;
			global::PullToRefresharp.Resource.Drawable.ptrsharp_serious_business_gradient = global::TalraFen.Resource.Drawable.ptrsharp_serious_business_gradient;
			global::PullToRefresharp.Resource.Drawable.serious_business_arrow = global::TalraFen.Resource.Drawable.serious_business_arrow;
			global::PullToRefresharp.Resource.Drawable.serious_business_arrow2 = global::TalraFen.Resource.Drawable.serious_business_arrow2;
			global::PullToRefresharp.Resource.Drawable.spinner_20_inner_holo = global::TalraFen.Resource.Drawable.spinner_20_inner_holo;
			global::PullToRefresharp.Resource.Drawable.spinner_20_outer_holo = global::TalraFen.Resource.Drawable.spinner_20_outer_holo;
			global::PullToRefresharp.Resource.Id.header = global::TalraFen.Resource.Id.header;
			global::PullToRefresharp.Resource.Id.header_container = global::TalraFen.Resource.Id.header_container;
			global::PullToRefresharp.Resource.Id.icon = global::TalraFen.Resource.Id.icon;
			global::PullToRefresharp.Resource.Id.pullDownProgressIndicator = global::TalraFen.Resource.Id.pullDownProgressIndicator;
			global::PullToRefresharp.Resource.Id.text = global::TalraFen.Resource.Id.text;
			global::PullToRefresharp.Resource.Layout.ptrsharp_header = global::TalraFen.Resource.Layout.ptrsharp_header;
			global::PullToRefresharp.Resource.String.library_name = global::TalraFen.Resource.String.library_name;
			global::PullToRefresharp.Resource.String.ptrsharp_pull_to_refresh = global::TalraFen.Resource.String.ptrsharp_pull_to_refresh;
			global::PullToRefresharp.Resource.String.ptrsharp_refreshing = global::TalraFen.Resource.String.ptrsharp_refreshing;
			global::PullToRefresharp.Resource.String.ptrsharp_release_to_refresh = global::TalraFen.Resource.String.ptrsharp_release_to_refresh;
			global::PullToRefresharp.Resource.Style.HoloProgressMedium = global::TalraFen.Resource.Style.HoloProgressMedium;
			global::PullToRefresharp.Resource.Styleable.PullToRefresharpWrapper = global::TalraFen.Resource.Styleable.PullToRefresharpWrapper;
			global::PullToRefresharp.Resource.Styleable.PullToRefresharpWrapper_contentViewId = global::TalraFen.Resource.Styleable.PullToRefresharpWrapper_contentViewId;
			global::PullToRefresharp.Resource.Styleable.PullToRefresharpWrapper_fastScrollThumbWidth = global::TalraFen.Resource.Styleable.PullToRefresharpWrapper_fastScrollThumbWidth;
			global::PullToRefresharp.Resource.Styleable.PullToRefresharpWrapper_headerIconDrawable = global::TalraFen.Resource.Styleable.PullToRefresharpWrapper_headerIconDrawable;
			global::PullToRefresharp.Resource.Styleable.PullToRefresharpWrapper_headerId = global::TalraFen.Resource.Styleable.PullToRefresharpWrapper_headerId;
			global::PullToRefresharp.Resource.Styleable.PullToRefresharpWrapper_headerTextColor = global::TalraFen.Resource.Styleable.PullToRefresharpWrapper_headerTextColor;
			global::PullToRefresharp.Resource.Styleable.PullToRefresharpWrapper_ptrHeaderBackground = global::TalraFen.Resource.Styleable.PullToRefresharpWrapper_ptrHeaderBackground;
			global::PullToRefresharp.Resource.Styleable.PullToRefresharpWrapper_pullDownProgressIndicatorId = global::TalraFen.Resource.Styleable.PullToRefresharpWrapper_pullDownProgressIndicatorId;
			global::PullToRefresharp.Resource.Styleable.PullToRefresharpWrapper_pullDownTension = global::TalraFen.Resource.Styleable.PullToRefresharpWrapper_pullDownTension;
			global::PullToRefresharp.Resource.Styleable.PullToRefresharpWrapper_pullEnabled = global::TalraFen.Resource.Styleable.PullToRefresharpWrapper_pullEnabled;
			global::PullToRefresharp.Resource.Styleable.PullToRefresharpWrapper_pullToRefreshText = global::TalraFen.Resource.Styleable.PullToRefresharpWrapper_pullToRefreshText;
			global::PullToRefresharp.Resource.Styleable.PullToRefresharpWrapper_refreshingText = global::TalraFen.Resource.Styleable.PullToRefresharpWrapper_refreshingText;
			global::PullToRefresharp.Resource.Styleable.PullToRefresharpWrapper_releaseToRefreshText = global::TalraFen.Resource.Styleable.PullToRefresharpWrapper_releaseToRefreshText;
			global::PullToRefresharp.Resource.Styleable.PullToRefresharpWrapper_snapbackDuration = global::TalraFen.Resource.Styleable.PullToRefresharpWrapper_snapbackDuration;
		}
		
		public class Attribute {
			
			// aapt resource value: 0x7f010001
			public const int cameraBearing = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int cameraTargetLat = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int cameraTargetLng = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int cameraTilt = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int cameraZoom = 2130771973;
			
			// aapt resource value: 0x7f010012
			public const int circleCrop = 2130771986;
			
			// aapt resource value: 0x7f01001f
			public const int confirm_logout = 2130771999;
			
			// aapt resource value: 0x7f010026
			public const int contentViewId = 2130772006;
			
			// aapt resource value: 0x7f010019
			public const int done_button_background = 2130771993;
			
			// aapt resource value: 0x7f010017
			public const int done_button_text = 2130771991;
			
			// aapt resource value: 0x7f010014
			public const int extra_fields = 2130771988;
			
			// aapt resource value: 0x7f010031
			public const int fastScrollThumbWidth = 2130772017;
			
			// aapt resource value: 0x7f010020
			public const int fetch_user_info = 2130772000;
			
			// aapt resource value: 0x7f01002f
			public const int headerIconDrawable = 2130772015;
			
			// aapt resource value: 0x7f010025
			public const int headerId = 2130772005;
			
			// aapt resource value: 0x7f01002e
			public const int headerTextColor = 2130772014;
			
			// aapt resource value: 0x7f010011
			public const int imageAspectRatio = 2130771985;
			
			// aapt resource value: 0x7f010010
			public const int imageAspectRatioAdjust = 2130771984;
			
			// aapt resource value: 0x7f010024
			public const int is_cropped = 2130772004;
			
			// aapt resource value: 0x7f010006
			public const int liteMode = 2130771974;
			
			// aapt resource value: 0x7f010021
			public const int login_text = 2130772001;
			
			// aapt resource value: 0x7f010022
			public const int logout_text = 2130772002;
			
			// aapt resource value: 0x7f010000
			public const int mapType = 2130771968;
			
			// aapt resource value: 0x7f01001a
			public const int multi_select = 2130771994;
			
			// aapt resource value: 0x7f010023
			public const int preset_size = 2130772003;
			
			// aapt resource value: 0x7f01002d
			public const int ptrHeaderBackground = 2130772013;
			
			// aapt resource value: 0x7f010027
			public const int pullDownProgressIndicatorId = 2130772007;
			
			// aapt resource value: 0x7f010029
			public const int pullDownTension = 2130772009;
			
			// aapt resource value: 0x7f010030
			public const int pullEnabled = 2130772016;
			
			// aapt resource value: 0x7f01002a
			public const int pullToRefreshText = 2130772010;
			
			// aapt resource value: 0x7f01001b
			public const int radius_in_meters = 2130771995;
			
			// aapt resource value: 0x7f01002c
			public const int refreshingText = 2130772012;
			
			// aapt resource value: 0x7f01002b
			public const int releaseToRefreshText = 2130772011;
			
			// aapt resource value: 0x7f01001c
			public const int results_limit = 2130771996;
			
			// aapt resource value: 0x7f01001d
			public const int search_text = 2130771997;
			
			// aapt resource value: 0x7f010013
			public const int show_pictures = 2130771987;
			
			// aapt resource value: 0x7f01001e
			public const int show_search_box = 2130771998;
			
			// aapt resource value: 0x7f010015
			public const int show_title_bar = 2130771989;
			
			// aapt resource value: 0x7f010028
			public const int snapbackDuration = 2130772008;
			
			// aapt resource value: 0x7f010018
			public const int title_bar_background = 2130771992;
			
			// aapt resource value: 0x7f010016
			public const int title_text = 2130771990;
			
			// aapt resource value: 0x7f010007
			public const int uiCompass = 2130771975;
			
			// aapt resource value: 0x7f01000f
			public const int uiMapToolbar = 2130771983;
			
			// aapt resource value: 0x7f010008
			public const int uiRotateGestures = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int uiScrollGestures = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int uiTiltGestures = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int uiZoomControls = 2130771979;
			
			// aapt resource value: 0x7f01000c
			public const int uiZoomGestures = 2130771980;
			
			// aapt resource value: 0x7f01000d
			public const int useViewLifecycle = 2130771981;
			
			// aapt resource value: 0x7f01000e
			public const int zOrderOnTop = 2130771982;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f050020
			public const int bgColor = 2131034144;
			
			// aapt resource value: 0x7f050021
			public const int bgSubcategory = 2131034145;
			
			// aapt resource value: 0x7f050015
			public const int btnDownColor = 2131034133;
			
			// aapt resource value: 0x7f050014
			public const int btnMainColor = 2131034132;
			
			// aapt resource value: 0x7f05001a
			public const int btndowncolor = 2131034138;
			
			// aapt resource value: 0x7f050019
			public const int btnmaincolor = 2131034137;
			
			// aapt resource value: 0x7f05000a
			public const int com_facebook_blue = 2131034122;
			
			// aapt resource value: 0x7f05000e
			public const int com_facebook_loginview_text_color = 2131034126;
			
			// aapt resource value: 0x7f05000c
			public const int com_facebook_usersettingsfragment_connected_shadow_color = 2131034124;
			
			// aapt resource value: 0x7f05000b
			public const int com_facebook_usersettingsfragment_connected_text_color = 2131034123;
			
			// aapt resource value: 0x7f05000d
			public const int com_facebook_usersettingsfragment_not_connected_text_color = 2131034125;
			
			// aapt resource value: 0x7f050009
			public const int common_action_bar_splitter = 2131034121;
			
			// aapt resource value: 0x7f050000
			public const int common_signin_btn_dark_text_default = 2131034112;
			
			// aapt resource value: 0x7f050002
			public const int common_signin_btn_dark_text_disabled = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int common_signin_btn_dark_text_focused = 2131034115;
			
			// aapt resource value: 0x7f050001
			public const int common_signin_btn_dark_text_pressed = 2131034113;
			
			// aapt resource value: 0x7f050008
			public const int common_signin_btn_default_background = 2131034120;
			
			// aapt resource value: 0x7f050004
			public const int common_signin_btn_light_text_default = 2131034116;
			
			// aapt resource value: 0x7f050006
			public const int common_signin_btn_light_text_disabled = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int common_signin_btn_light_text_focused = 2131034119;
			
			// aapt resource value: 0x7f050005
			public const int common_signin_btn_light_text_pressed = 2131034117;
			
			// aapt resource value: 0x7f05002b
			public const int common_signin_btn_text_dark = 2131034155;
			
			// aapt resource value: 0x7f05002c
			public const int common_signin_btn_text_light = 2131034156;
			
			// aapt resource value: 0x7f050028
			public const int homePageButtonDefault = 2131034152;
			
			// aapt resource value: 0x7f050029
			public const int homePageButtonPressed = 2131034153;
			
			// aapt resource value: 0x7f050017
			public const int lblBasketScreen = 2131034135;
			
			// aapt resource value: 0x7f05001c
			public const int lblbasketscreen = 2131034140;
			
			// aapt resource value: 0x7f050027
			public const int lightGray = 2131034151;
			
			// aapt resource value: 0x7f050013
			public const int menuColor = 2131034131;
			
			// aapt resource value: 0x7f050018
			public const int menucolor = 2131034136;
			
			// aapt resource value: 0x7f050026
			public const int pageModuleContentText = 2131034150;
			
			// aapt resource value: 0x7f050010
			public const int ptrsharp_sb_gradient_end = 2131034128;
			
			// aapt resource value: 0x7f05000f
			public const int ptrsharp_sb_gradient_start = 2131034127;
			
			// aapt resource value: 0x7f050011
			public const int ptrsharp_sb_header_text = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int ptrsharp_sb_header_text_shadow = 2131034130;
			
			// aapt resource value: 0x7f05002a
			public const int settingsCheckboxDefaultTextColor = 2131034154;
			
			// aapt resource value: 0x7f050025
			public const int submenuColor = 2131034149;
			
			// aapt resource value: 0x7f050016
			public const int tableCellColor = 2131034134;
			
			// aapt resource value: 0x7f05001b
			public const int tablecellcolor = 2131034139;
			
			// aapt resource value: 0x7f05001e
			public const int topBarColor = 2131034142;
			
			// aapt resource value: 0x7f05001d
			public const int transparent = 2131034141;
			
			// aapt resource value: 0x7f05001f
			public const int txtColor = 2131034143;
			
			// aapt resource value: 0x7f050023
			public const int txtMenuSelected = 2131034147;
			
			// aapt resource value: 0x7f050024
			public const int txtMenuUnselected = 2131034148;
			
			// aapt resource value: 0x7f050022
			public const int txtOrderColor = 2131034146;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Dimension {
			
			// aapt resource value: 0x7f070007
			public const int com_facebook_loginview_height = 2131165191;
			
			// aapt resource value: 0x7f070005
			public const int com_facebook_loginview_padding_bottom = 2131165189;
			
			// aapt resource value: 0x7f070002
			public const int com_facebook_loginview_padding_left = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int com_facebook_loginview_padding_right = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int com_facebook_loginview_padding_top = 2131165188;
			
			// aapt resource value: 0x7f070008
			public const int com_facebook_loginview_text_size = 2131165192;
			
			// aapt resource value: 0x7f070006
			public const int com_facebook_loginview_width = 2131165190;
			
			// aapt resource value: 0x7f07000b
			public const int com_facebook_profilepictureview_preset_size_large = 2131165195;
			
			// aapt resource value: 0x7f07000a
			public const int com_facebook_profilepictureview_preset_size_normal = 2131165194;
			
			// aapt resource value: 0x7f070009
			public const int com_facebook_profilepictureview_preset_size_small = 2131165193;
			
			// aapt resource value: 0x7f070001
			public const int com_facebook_usersettingsfragment_profile_picture_height = 2131165185;
			
			// aapt resource value: 0x7f070000
			public const int com_facebook_usersettingsfragment_profile_picture_width = 2131165184;
			
			// aapt resource value: 0x7f07000c
			public const int fastscroll_thumb_width = 2131165196;
			
			// aapt resource value: 0x7f070019
			public const int homePageModuleTopLogoBackgroundRadius = 2131165209;
			
			// aapt resource value: 0x7f070016
			public const int homepagemodulebuttontextsize = 2131165206;
			
			// aapt resource value: 0x7f070017
			public const int homepagemoduleiconmargin = 2131165207;
			
			// aapt resource value: 0x7f070018
			public const int homepagemoduletextbottommargin = 2131165208;
			
			// aapt resource value: 0x7f070014
			public const int imageChatUser = 2131165204;
			
			// aapt resource value: 0x7f070015
			public const int paddingChat = 2131165205;
			
			// aapt resource value: 0x7f07000f
			public const int popupmenutop = 2131165199;
			
			// aapt resource value: 0x7f07001a
			public const int settingsCheckboxTextSize = 2131165210;
			
			// aapt resource value: 0x7f07000e
			public const int splashBallImg = 2131165198;
			
			// aapt resource value: 0x7f07000d
			public const int splashBallParent = 2131165197;
			
			// aapt resource value: 0x7f070013
			public const int textsize = 2131165203;
			
			// aapt resource value: 0x7f070011
			public const int textsizechat = 2131165201;
			
			// aapt resource value: 0x7f070012
			public const int textsizechatdetails = 2131165202;
			
			// aapt resource value: 0x7f070010
			public const int textsizehtml = 2131165200;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int answerGalleryIconSelector = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int NortaLixBlueWhite = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int nortalixLogo = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int back = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int backButtonChat = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int backContentAdd = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int backgroundPhotosAdd = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int basket = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int basket_transparent = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int basket_transparent_en = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int BasketBtnSelector = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int basketeditableBg = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int basketModuleOrderdetail = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int basketPopupBg = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int basketPopupCancelIcon = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int basketPopupOkIcon = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int basketRemoveBtnSelector = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int basketSendBtnBg = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int basketSendBtnBgPressed = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int basketStatusIcon = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int bgEditText = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int bgLoginbutton = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int bgPopup = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int bottomBarBg = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int bottomBarCellBg = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int bottomGradientBackground = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int bottomMenuSelector = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int bottomOrderGradientBackground = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int btnAddPhoto = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int btnBackBg = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int btnBackBgBackgroung = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int btnLoginWithZenrira = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int btnLoginWithZenrira_pressed = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int btnLoginWithFacebook = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int btnLoginWithFacebook_pressed = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int BtnOkBasketOrder = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int camera = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int catalogIcon = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int catalogIcon1 = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int catalogIconSel = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int catalogIconSel1 = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int CatalogRectangle = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int catalogTop = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int cerc = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int cercdefault = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int chatIconNew1 = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int chatIconNewSel1 = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int ChatRemoveSelector = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int chatTop = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int clientLogoImage = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int clockIconEvents = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int clockIconEventsNew = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int closeGalleryIcon = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int closeGalleryIconPressed = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int closeGalleryImgSelector = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int com_facebook_button_check = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int com_facebook_button_check_off = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int com_facebook_button_check_on = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int com_facebook_button_grey_focused = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int com_facebook_button_grey_normal = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int com_facebook_button_grey_pressed = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int com_facebook_close = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int com_facebook_icon = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int com_facebook_list_divider = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int com_facebook_list_section_header_background = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int com_facebook_loginbutton_blue = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int com_facebook_loginbutton_blue_focused = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int com_facebook_loginbutton_blue_normal = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int com_facebook_loginbutton_blue_pressed = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int com_facebook_loginbutton_silver = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int com_facebook_logo = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int com_facebook_picker_item_background = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int com_facebook_picker_list_focused = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int com_facebook_picker_list_longpressed = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int com_facebook_picker_list_pressed = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int com_facebook_picker_list_selector = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int com_facebook_picker_list_selector_background_transition = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int com_facebook_picker_list_selector_disabled = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int com_facebook_picker_top_button = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int com_facebook_place_default_icon = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int com_facebook_profile_default_icon = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int com_facebook_profile_picture_blank_portrait = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int com_facebook_profile_picture_blank_square = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int com_facebook_top_background = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int com_facebook_top_button = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int com_facebook_usersettingsfragment_background_gradient = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int common_full_open_on_phone = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int common_ic_googleplayservices = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int common_signin_btn_icon_dark = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int common_signin_btn_icon_disabled_dark = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int common_signin_btn_icon_disabled_focus_dark = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int common_signin_btn_icon_disabled_focus_light = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int common_signin_btn_icon_disabled_light = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int common_signin_btn_icon_focus_dark = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int common_signin_btn_icon_focus_light = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int common_signin_btn_icon_light = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int common_signin_btn_icon_normal_dark = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int common_signin_btn_icon_normal_light = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int common_signin_btn_icon_pressed_dark = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int common_signin_btn_icon_pressed_light = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int common_signin_btn_text_dark = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int common_signin_btn_text_disabled_dark = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int common_signin_btn_text_disabled_focus_dark = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int common_signin_btn_text_disabled_focus_light = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int common_signin_btn_text_disabled_light = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int common_signin_btn_text_focus_dark = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int common_signin_btn_text_focus_light = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int common_signin_btn_text_light = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int common_signin_btn_text_normal_dark = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int common_signin_btn_text_normal_light = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int common_signin_btn_text_pressed_dark = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int common_signin_btn_text_pressed_light = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int contact_BtnBg = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int contact_BtnBgPressed = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int contact_calendar = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int contact_callIc = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int contact_locationIc = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int contact_mailIc = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int contact_mapBg = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int contact_transparetBg = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int contactcall = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int contactcontacts = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int contactemail = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int contactIcon = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int contactIcon1 = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int contactIconNew = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int contactIconNew1 = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int contactIconNewSel = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int contactIconNewSel1 = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int contactIconSel = 2130837633;
			
			// aapt resource value: 0x7f020082
			public const int contactIconSel1 = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int contactmap = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int contactnavigazione = 2130837636;
			
			// aapt resource value: 0x7f020085
			public const int contactRectangle = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int contactsms = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int contactTop = 2130837639;
			
			// aapt resource value: 0x7f020088
			public const int dadaApplogo = 2130837640;
			
			// aapt resource value: 0x7f020089
			public const int zenriraLogoHomePage = 2130837641;
			
			// aapt resource value: 0x7f02008a
			public const int delete = 2130837642;
			
			// aapt resource value: 0x7f02008b
			public const int details_sep = 2130837643;
			
			// aapt resource value: 0x7f02008c
			public const int downArrow = 2130837644;
			
			// aapt resource value: 0x7f02008d
			public const int eventi_getlocation = 2130837645;
			
			// aapt resource value: 0x7f02008e
			public const int eventiIcon = 2130837646;
			
			// aapt resource value: 0x7f02008f
			public const int eventiIcon1 = 2130837647;
			
			// aapt resource value: 0x7f020090
			public const int eventiIconSel = 2130837648;
			
			// aapt resource value: 0x7f020091
			public const int eventiIconSel1 = 2130837649;
			
			// aapt resource value: 0x7f020092
			public const int eventsTop = 2130837650;
			
			// aapt resource value: 0x7f020093
			public const int facebook = 2130837651;
			
			// aapt resource value: 0x7f020094
			public const int FadeInAniamtion = 2130837652;
			
			// aapt resource value: 0x7f020095
			public const int fullGradientBackground = 2130837653;
			
			// aapt resource value: 0x7f020096
			public const int fullOrderGradientBackground = 2130837654;
			
			// aapt resource value: 0x7f020097
			public const int homePageButtonSelector = 2130837655;
			
			// aapt resource value: 0x7f020098
			public const int HomePageTopLogoBackground = 2130837656;
			
			// aapt resource value: 0x7f020099
			public const int homeTop = 2130837657;
			
			// aapt resource value: 0x7f02009a
			public const int icon = 2130837658;
			
			// aapt resource value: 0x7f02009b
			public const int imagebackgroundback = 2130837659;
			
			// aapt resource value: 0x7f02009c
			public const int imagebackgroundfront = 2130837660;
			
			// aapt resource value: 0x7f02009d
			public const int ImageLayoutFrame = 2130837661;
			
			// aapt resource value: 0x7f02009e
			public const int imageSharesageata = 2130837662;
			
			// aapt resource value: 0x7f02009f
			public const int imgNortaLix = 2130837663;
			
			// aapt resource value: 0x7f0200a0
			public const int imgFrameBottomShadow = 2130837664;
			
			// aapt resource value: 0x7f0200a1
			public const int indicator_tags = 2130837665;
			
			// aapt resource value: 0x7f0200a2
			public const int instagram = 2130837666;
			
			// aapt resource value: 0x7f0200a3
			public const int inviteAFriendIcon = 2130837667;
			
			// aapt resource value: 0x7f0200a4
			public const int ItemHistoryBascketSelector = 2130837668;
			
			// aapt resource value: 0x7f0200a5
			public const int leftCorner = 2130837669;
			
			// aapt resource value: 0x7f0200a6
			public const int linkbackground = 2130837670;
			
			// aapt resource value: 0x7f0200a7
			public const int linkedin = 2130837671;
			
			// aapt resource value: 0x7f0200a8
			public const int locationIconEvents = 2130837672;
			
			// aapt resource value: 0x7f0200a9
			public const int locationIconEventsNew = 2130837673;
			
			// aapt resource value: 0x7f0200aa
			public const int LoginFacebookButSelector = 2130837674;
			
			// aapt resource value: 0x7f0200ab
			public const int loginimageZenrira = 2130837675;
			
			// aapt resource value: 0x7f0200ac
			public const int LoginRegButSelector = 2130837676;
			
			// aapt resource value: 0x7f0200ad
			public const int loginWithFb = 2130837677;
			
			// aapt resource value: 0x7f0200ae
			public const int logodadayatalrafen = 2130837678;
			
			// aapt resource value: 0x7f0200af
			public const int Logofooter = 2130837679;
			
			// aapt resource value: 0x7f0200b0
			public const int mybasket = 2130837680;
			
			// aapt resource value: 0x7f0200b1
			public const int neselect = 2130837681;
			
			// aapt resource value: 0x7f0200b2
			public const int news_module_arrow = 2130837682;
			
			// aapt resource value: 0x7f0200b3
			public const int news_module_separator = 2130837683;
			
			// aapt resource value: 0x7f0200b4
			public const int newsIcon = 2130837684;
			
			// aapt resource value: 0x7f0200b5
			public const int newsIconNew = 2130837685;
			
			// aapt resource value: 0x7f0200b6
			public const int newsIconNew1 = 2130837686;
			
			// aapt resource value: 0x7f0200b7
			public const int newsIconUns = 2130837687;
			
			// aapt resource value: 0x7f0200b8
			public const int newsIconUns1 = 2130837688;
			
			// aapt resource value: 0x7f0200b9
			public const int newsImagebg = 2130837689;
			
			// aapt resource value: 0x7f0200ba
			public const int newsItembg = 2130837690;
			
			// aapt resource value: 0x7f0200bb
			public const int newsListViewSelector = 2130837691;
			
			// aapt resource value: 0x7f0200bc
			public const int newsMask = 2130837692;
			
			// aapt resource value: 0x7f0200bd
			public const int newsmodule_nextarrow = 2130837693;
			
			// aapt resource value: 0x7f0200be
			public const int newsmodule_previousarrow = 2130837694;
			
			// aapt resource value: 0x7f0200bf
			public const int newsTop = 2130837695;
			
			// aapt resource value: 0x7f0200c0
			public const int next = 2130837696;
			
			// aapt resource value: 0x7f0200c1
			public const int nextItemArrow = 2130837697;
			
			// aapt resource value: 0x7f0200c2
			public const int noPhotoAvailable = 2130837698;
			
			// aapt resource value: 0x7f0200c3
			public const int ordCatlinesT3 = 2130837699;
			
			// aapt resource value: 0x7f0200c4
			public const int orderCatalog = 2130837700;
			
			// aapt resource value: 0x7f0200c5
			public const int orderCatalog1 = 2130837701;
			
			// aapt resource value: 0x7f0200c6
			public const int orderCatalogLineHeader = 2130837702;
			
			// aapt resource value: 0x7f0200c7
			public const int orderCatalogSel = 2130837703;
			
			// aapt resource value: 0x7f0200c8
			public const int orderCatalogSel1 = 2130837704;
			
			// aapt resource value: 0x7f0200c9
			public const int orderIconSel = 2130837705;
			
			// aapt resource value: 0x7f0200ca
			public const int orderTop = 2130837706;
			
			// aapt resource value: 0x7f0200cb
			public const int other = 2130837707;
			
			// aapt resource value: 0x7f0200cc
			public const int photoGalery_leftArrow = 2130837708;
			
			// aapt resource value: 0x7f0200cd
			public const int photoGalery_rightArrow = 2130837709;
			
			// aapt resource value: 0x7f0200ce
			public const int photoGallery_share = 2130837710;
			
			// aapt resource value: 0x7f0200cf
			public const int photoIcon = 2130837711;
			
			// aapt resource value: 0x7f0200d0
			public const int photoIcon1 = 2130837712;
			
			// aapt resource value: 0x7f0200d1
			public const int photoIconSel = 2130837713;
			
			// aapt resource value: 0x7f0200d2
			public const int photoIconSel1 = 2130837714;
			
			// aapt resource value: 0x7f0200d3
			public const int photoTop = 2130837715;
			
			// aapt resource value: 0x7f0200d4
			public const int pinterest = 2130837716;
			
			// aapt resource value: 0x7f0200d5
			public const int pizza_quantity = 2130837717;
			
			// aapt resource value: 0x7f0200d6
			public const int talraFenLogoHomePage = 2130837718;
			
			// aapt resource value: 0x7f0200d7
			public const int popupOrderStatus = 2130837719;
			
			// aapt resource value: 0x7f0200d8
			public const int prevItemArrow = 2130837720;
			
			// aapt resource value: 0x7f0200d9
			public const int progress_medium_holo = 2130837721;
			
			// aapt resource value: 0x7f0200da
			public const int ptrsharp_serious_business_gradient = 2130837722;
			
			// aapt resource value: 0x7f0200db
			public const int radioButton = 2130837723;
			
			// aapt resource value: 0x7f0200dc
			public const int Rectangle = 2130837724;
			
			// aapt resource value: 0x7f0200dd
			public const int red = 2130837725;
			
			// aapt resource value: 0x7f0200de
			public const int regNortaLix = 2130837726;
			
			// aapt resource value: 0x7f0200df
			public const int regBg = 2130837727;
			
			// aapt resource value: 0x7f0200e0
			public const int remove_chat = 2130837728;
			
			// aapt resource value: 0x7f0200e1
			public const int remove_chat_select = 2130837729;
			
			// aapt resource value: 0x7f0200e2
			public const int removeBtn = 2130837730;
			
			// aapt resource value: 0x7f0200e3
			public const int removeBtnPressed = 2130837731;
			
			// aapt resource value: 0x7f0200e4
			public const int repreq_delmessage = 2130837732;
			
			// aapt resource value: 0x7f0200e5
			public const int repreq_picGallery = 2130837733;
			
			// aapt resource value: 0x7f0200e6
			public const int repreq_picGalleryPressed = 2130837734;
			
			// aapt resource value: 0x7f0200e7
			public const int repreq_picUser = 2130837735;
			
			// aapt resource value: 0x7f0200e8
			public const int reprq_userTextBg = 2130837736;
			
			// aapt resource value: 0x7f0200e9
			public const int reqrep_webTextBg = 2130837737;
			
			// aapt resource value: 0x7f0200ea
			public const int reqreq_roundCornerMessage = 2130837738;
			
			// aapt resource value: 0x7f0200eb
			public const int requestBtn = 2130837739;
			
			// aapt resource value: 0x7f0200ec
			public const int requestTop = 2130837740;
			
			// aapt resource value: 0x7f0200ed
			public const int rightCorner = 2130837741;
			
			// aapt resource value: 0x7f0200ee
			public const int selected = 2130837742;
			
			// aapt resource value: 0x7f0200ef
			public const int SelectorLista = 2130837743;
			
			// aapt resource value: 0x7f0200f0
			public const int send_message = 2130837744;
			
			// aapt resource value: 0x7f0200f1
			public const int Send_Message_Chat_Selector = 2130837745;
			
			// aapt resource value: 0x7f0200f2
			public const int send_message_select = 2130837746;
			
			// aapt resource value: 0x7f0200f3
			public const int SendOrderButtonSelector = 2130837747;
			
			// aapt resource value: 0x7f0200f4
			public const int serious_business_arrow = 2130837748;
			
			// aapt resource value: 0x7f0200f5
			public const int serious_business_arrow2 = 2130837749;
			
			// aapt resource value: 0x7f0200f6
			public const int settingsBtnOkBg = 2130837750;
			
			// aapt resource value: 0x7f0200f7
			public const int settingsBtnOkPressedBg = 2130837751;
			
			// aapt resource value: 0x7f0200f8
			public const int settingsBtnOkSelector = 2130837752;
			
			// aapt resource value: 0x7f0200f9
			public const int settingscheckbox = 2130837753;
			
			// aapt resource value: 0x7f0200fa
			public const int settingscheckboxselected = 2130837754;
			
			// aapt resource value: 0x7f0200fb
			public const int settingsCheckboxSelector = 2130837755;
			
			// aapt resource value: 0x7f0200fc
			public const int SettingsCheckboxTextSelector = 2130837756;
			
			// aapt resource value: 0x7f0200fd
			public const int settingsCheckedCircle = 2130837757;
			
			// aapt resource value: 0x7f0200fe
			public const int settingsFacebookBtn = 2130837758;
			
			// aapt resource value: 0x7f0200ff
			public const int settingsFacebookChecked = 2130837759;
			
			// aapt resource value: 0x7f020100
			public const int settingsFacebookSelector = 2130837760;
			
			// aapt resource value: 0x7f020101
			public const int settingsFPressed = 2130837761;
			
			// aapt resource value: 0x7f020102
			public const int settingsFUnpressed = 2130837762;
			
			// aapt resource value: 0x7f020103
			public const int settingsGenderSelectorFemale = 2130837763;
			
			// aapt resource value: 0x7f020104
			public const int settingsGenderSelectorMale = 2130837764;
			
			// aapt resource value: 0x7f020105
			public const int settingsInfoBtn = 2130837765;
			
			// aapt resource value: 0x7f020106
			public const int settingsinfoBtnT3 = 2130837766;
			
			// aapt resource value: 0x7f020107
			public const int settingslinesT3 = 2130837767;
			
			// aapt resource value: 0x7f020108
			public const int settingsLogoISI = 2130837768;
			
			// aapt resource value: 0x7f020109
			public const int settingsMalePressed = 2130837769;
			
			// aapt resource value: 0x7f02010a
			public const int settingsMaleUnpressed = 2130837770;
			
			// aapt resource value: 0x7f02010b
			public const int settingsOFFPressed = 2130837771;
			
			// aapt resource value: 0x7f02010c
			public const int settingsOffSelector = 2130837772;
			
			// aapt resource value: 0x7f02010d
			public const int settingsOFFUnpressed = 2130837773;
			
			// aapt resource value: 0x7f02010e
			public const int settingsONPressed = 2130837774;
			
			// aapt resource value: 0x7f02010f
			public const int SettingsOnSelector = 2130837775;
			
			// aapt resource value: 0x7f020110
			public const int settingsONUnpressed = 2130837776;
			
			// aapt resource value: 0x7f020111
			public const int SettingsPopUpBg = 2130837777;
			
			// aapt resource value: 0x7f020112
			public const int settingsRoundedRect = 2130837778;
			
			// aapt resource value: 0x7f020113
			public const int settingsTextSelector = 2130837779;
			
			// aapt resource value: 0x7f020114
			public const int settingsTop = 2130837780;
			
			// aapt resource value: 0x7f020115
			public const int settingsTwitterBtn = 2130837781;
			
			// aapt resource value: 0x7f020116
			public const int settingsTwitterChecked = 2130837782;
			
			// aapt resource value: 0x7f020117
			public const int settingsTwitterSelector = 2130837783;
			
			// aapt resource value: 0x7f020118
			public const int settingsTxtBg = 2130837784;
			
			// aapt resource value: 0x7f020119
			public const int shadowLayout = 2130837785;
			
			// aapt resource value: 0x7f02011a
			public const int shadowTopT3Layout = 2130837786;
			
			// aapt resource value: 0x7f02011b
			public const int share_facebook = 2130837787;
			
			// aapt resource value: 0x7f02011c
			public const int share_google = 2130837788;
			
			// aapt resource value: 0x7f02011d
			public const int share_googlePlus = 2130837789;
			
			// aapt resource value: 0x7f02011e
			public const int share_linkedin = 2130837790;
			
			// aapt resource value: 0x7f02011f
			public const int share_twitter = 2130837791;
			
			// aapt resource value: 0x7f020120
			public const int shareBg = 2130837792;
			
			// aapt resource value: 0x7f020121
			public const int shareLink = 2130837793;
			
			// aapt resource value: 0x7f020122
			public const int slideMenuBtn = 2130837794;
			
			// aapt resource value: 0x7f020123
			public const int spinner_20_inner_holo = 2130837795;
			
			// aapt resource value: 0x7f020124
			public const int spinner_20_outer_holo = 2130837796;
			
			// aapt resource value: 0x7f020125
			public const int spinnerBgs = 2130837797;
			
			// aapt resource value: 0x7f020126
			public const int splashBall = 2130837798;
			
			// aapt resource value: 0x7f020127
			public const int splashBar = 2130837799;
			
			// aapt resource value: 0x7f020128
			public const int splashBg = 2130837800;
			
			// aapt resource value: 0x7f020129
			public const int statodelaOrdineok = 2130837801;
			
			// aapt resource value: 0x7f02012a
			public const int topBarBackBtn = 2130837802;
			
			// aapt resource value: 0x7f02012b
			public const int topBarBg = 2130837803;
			
			// aapt resource value: 0x7f02012c
			public const int topBarBGT3 = 2130837804;
			
			// aapt resource value: 0x7f02012d
			public const int topBarMenuBtn = 2130837805;
			
			// aapt resource value: 0x7f02012e
			public const int topBgT3 = 2130837806;
			
			// aapt resource value: 0x7f02012f
			public const int TopMenuBg = 2130837807;
			
			// aapt resource value: 0x7f020130
			public const int topMenuInvite = 2130837808;
			
			// aapt resource value: 0x7f020131
			public const int topMenuTextSelector = 2130837809;
			
			// aapt resource value: 0x7f020132
			public const int topSectionBg = 2130837810;
			
			// aapt resource value: 0x7f020133
			public const int twitter = 2130837811;
			
			// aapt resource value: 0x7f020134
			public const int user_chat = 2130837812;
			
			// aapt resource value: 0x7f020135
			public const int videoIcon = 2130837813;
			
			// aapt resource value: 0x7f020136
			public const int videoModuleArrow = 2130837814;
			
			// aapt resource value: 0x7f020137
			public const int videoShare = 2130837815;
			
			// aapt resource value: 0x7f020138
			public const int youtube = 2130837816;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f090291
			public const int BarRequest = 2131296913;
			
			// aapt resource value: 0x7f0900f9
			public const int ContentAddViewPager = 2131296505;
			
			// aapt resource value: 0x7f09020c
			public const int ImgNewsArrow = 2131296780;
			
			// aapt resource value: 0x7f090207
			public const int ImgNewsItemleft = 2131296775;
			
			// aapt resource value: 0x7f0902b9
			public const int ImgVideoItemleft = 2131296953;
			
			// aapt resource value: 0x7f090282
			public const int LyUserAnswer = 2131296898;
			
			// aapt resource value: 0x7f09027b
			public const int LyWebAnswer = 2131296891;
			
			// aapt resource value: 0x7f0902ad
			public const int ScrollView01 = 2131296941;
			
			// aapt resource value: 0x7f0902b1
			public const int Splash = 2131296945;
			
			// aapt resource value: 0x7f090208
			public const int TxtNewsDate = 2131296776;
			
			// aapt resource value: 0x7f09015a
			public const int addressLabel = 2131296602;
			
			// aapt resource value: 0x7f090005
			public const int adjust_height = 2131296261;
			
			// aapt resource value: 0x7f090006
			public const int adjust_width = 2131296262;
			
			// aapt resource value: 0x7f09023b
			public const int allElementsTopHolder = 2131296827;
			
			// aapt resource value: 0x7f0902a1
			public const int answerAddViewPager = 2131296929;
			
			// aapt resource value: 0x7f0901f9
			public const int appLayout = 2131296761;
			
			// aapt resource value: 0x7f0901fc
			public const int nortalixLayout = 2131296764;
			
			// aapt resource value: 0x7f090024
			public const int basketBottomContentLayout = 2131296292;
			
			// aapt resource value: 0x7f090022
			public const int basketBottomContentLayoutScroll = 2131296290;
			
			// aapt resource value: 0x7f090200
			public const int basketHistoryModuleBgLayout = 2131296768;
			
			// aapt resource value: 0x7f090203
			public const int basketHistoryTitle = 2131296771;
			
			// aapt resource value: 0x7f09001c
			public const int basketLayoutInsideProductsScroll = 2131296284;
			
			// aapt resource value: 0x7f090030
			public const int basketLineRemoveBtn = 2131296304;
			
			// aapt resource value: 0x7f090009
			public const int basketModuleBgLayout = 2131296265;
			
			// aapt resource value: 0x7f090028
			public const int basketModuleTitle = 2131296296;
			
			// aapt resource value: 0x7f09002c
			public const int basketNewOrderBtn = 2131296300;
			
			// aapt resource value: 0x7f090036
			public const int basketPopupBottomTxt = 2131296310;
			
			// aapt resource value: 0x7f090035
			public const int basketPopupIconImg = 2131296309;
			
			// aapt resource value: 0x7f090033
			public const int basketPopupTopTxt = 2131296307;
			
			// aapt resource value: 0x7f090037
			public const int basketStep1AddressLbl = 2131296311;
			
			// aapt resource value: 0x7f090038
			public const int basketStep1AddressTxt = 2131296312;
			
			// aapt resource value: 0x7f090039
			public const int basketStep1DataOraLbl = 2131296313;
			
			// aapt resource value: 0x7f09003b
			public const int basketStep1DataOraTxt = 2131296315;
			
			// aapt resource value: 0x7f09003d
			public const int basketStep1EndDataOraLbl = 2131296317;
			
			// aapt resource value: 0x7f09003e
			public const int basketStep1EndDataOraTxt = 2131296318;
			
			// aapt resource value: 0x7f09003f
			public const int basketStep1EndOraTxt = 2131296319;
			
			// aapt resource value: 0x7f09003c
			public const int basketStep1OraTxt = 2131296316;
			
			// aapt resource value: 0x7f090040
			public const int basketStep1SendBtn = 2131296320;
			
			// aapt resource value: 0x7f090045
			public const int basketStep2AddressLbl = 2131296325;
			
			// aapt resource value: 0x7f090046
			public const int basketStep2AddressTxt = 2131296326;
			
			// aapt resource value: 0x7f090043
			public const int basketStep2StatusLbl = 2131296323;
			
			// aapt resource value: 0x7f090044
			public const int basketStep2StatusTxt = 2131296324;
			
			// aapt resource value: 0x7f090041
			public const int basketStep2TimeLbl = 2131296321;
			
			// aapt resource value: 0x7f090042
			public const int basketStep2TimeTxt = 2131296322;
			
			// aapt resource value: 0x7f090047
			public const int basketStep3AddressLbl = 2131296327;
			
			// aapt resource value: 0x7f090048
			public const int basketStep3AddressTxt = 2131296328;
			
			// aapt resource value: 0x7f090053
			public const int basketStep3AnnulaBtn = 2131296339;
			
			// aapt resource value: 0x7f090054
			public const int basketStep3RetiraBtn = 2131296340;
			
			// aapt resource value: 0x7f09004f
			public const int basketStep3StatusLbl = 2131296335;
			
			// aapt resource value: 0x7f090050
			public const int basketStep3StatusTxt = 2131296336;
			
			// aapt resource value: 0x7f09004c
			public const int basketStep3TimeConfirmedLbl = 2131296332;
			
			// aapt resource value: 0x7f09004e
			public const int basketStep3TimeConfirmedTxt = 2131296334;
			
			// aapt resource value: 0x7f090049
			public const int basketStep3TimeLbl = 2131296329;
			
			// aapt resource value: 0x7f09004a
			public const int basketStep3TimeTxt = 2131296330;
			
			// aapt resource value: 0x7f090060
			public const int basketStep4AddressLbl = 2131296352;
			
			// aapt resource value: 0x7f090061
			public const int basketStep4AddressTxt = 2131296353;
			
			// aapt resource value: 0x7f09005b
			public const int basketStep4RetiraInPizzeriaLbl = 2131296347;
			
			// aapt resource value: 0x7f09005d
			public const int basketStep4RetiraInPizzeriaTxt = 2131296349;
			
			// aapt resource value: 0x7f09005e
			public const int basketStep4StatusLbl = 2131296350;
			
			// aapt resource value: 0x7f09005f
			public const int basketStep4StatusTxt = 2131296351;
			
			// aapt resource value: 0x7f090057
			public const int basketStep4TimeConfirmedLbl = 2131296343;
			
			// aapt resource value: 0x7f090058
			public const int basketStep4TimeConfirmedTxt = 2131296344;
			
			// aapt resource value: 0x7f090055
			public const int basketStep4TimeLbl = 2131296341;
			
			// aapt resource value: 0x7f090056
			public const int basketStep4TimeTxt = 2131296342;
			
			// aapt resource value: 0x7f090068
			public const int basketStep5AddressLbl = 2131296360;
			
			// aapt resource value: 0x7f090069
			public const int basketStep5AddressTxt = 2131296361;
			
			// aapt resource value: 0x7f090066
			public const int basketStep5StatusLbl = 2131296358;
			
			// aapt resource value: 0x7f090067
			public const int basketStep5StatusTxt = 2131296359;
			
			// aapt resource value: 0x7f090064
			public const int basketStep5TimeConfirmedLbl = 2131296356;
			
			// aapt resource value: 0x7f090065
			public const int basketStep5TimeConfirmedTxt = 2131296357;
			
			// aapt resource value: 0x7f090062
			public const int basketStep5TimeLbl = 2131296354;
			
			// aapt resource value: 0x7f090063
			public const int basketStep5TimeTxt = 2131296355;
			
			// aapt resource value: 0x7f09002d
			public const int basketTxtProdName = 2131296301;
			
			// aapt resource value: 0x7f09002f
			public const int basketTxtProdPrice = 2131296303;
			
			// aapt resource value: 0x7f09002e
			public const int basketTxtProdQuantity = 2131296302;
			
			// aapt resource value: 0x7f0900ef
			public const int bottomBar = 2131296495;
			
			// aapt resource value: 0x7f0902ab
			public const int bottomPartLayout = 2131296939;
			
			// aapt resource value: 0x7f090029
			public const int bottombar = 2131296297;
			
			// aapt resource value: 0x7f09016c
			public const int boxSelectDate = 2131296620;
			
			// aapt resource value: 0x7f090129
			public const int btnAddNew = 2131296553;
			
			// aapt resource value: 0x7f0900fa
			public const int btnAddPhoto = 2131296506;
			
			// aapt resource value: 0x7f0900f2
			public const int btnBackAdd = 2131296498;
			
			// aapt resource value: 0x7f09022e
			public const int btnCancelBasketCatalog = 2131296814;
			
			// aapt resource value: 0x7f0900fc
			public const int btnDelete = 2131296508;
			
			// aapt resource value: 0x7f09010a
			public const int btnDeleteCenter = 2131296522;
			
			// aapt resource value: 0x7f090108
			public const int btnDeleteLeft = 2131296520;
			
			// aapt resource value: 0x7f09029f
			public const int btnDeleteMessage = 2131296927;
			
			// aapt resource value: 0x7f09010c
			public const int btnDeleteRight = 2131296524;
			
			// aapt resource value: 0x7f0900fe
			public const int btnEscAdd = 2131296510;
			
			// aapt resource value: 0x7f090175
			public const int btnEsci = 2131296629;
			
			// aapt resource value: 0x7f09022d
			public const int btnOKBasketCatalog = 2131296813;
			
			// aapt resource value: 0x7f090174
			public const int btnOk = 2131296628;
			
			// aapt resource value: 0x7f0900ff
			public const int btnPreview = 2131296511;
			
			// aapt resource value: 0x7f090275
			public const int btnRREsc = 2131296885;
			
			// aapt resource value: 0x7f090277
			public const int btnRRMap = 2131296887;
			
			// aapt resource value: 0x7f090271
			public const int btnRRPhoto = 2131296881;
			
			// aapt resource value: 0x7f090273
			public const int btnRRSend = 2131296883;
			
			// aapt resource value: 0x7f0900fb
			public const int btnSaveAdd = 2131296507;
			
			// aapt resource value: 0x7f090128
			public const int btnSend = 2131296552;
			
			// aapt resource value: 0x7f09029e
			public const int btnSendMessage = 2131296926;
			
			// aapt resource value: 0x7f0900f3
			public const int btnSettingsAdd = 2131296499;
			
			// aapt resource value: 0x7f0900c4
			public const int butSearch = 2131296452;
			
			// aapt resource value: 0x7f090149
			public const int buttonAlert = 2131296585;
			
			// aapt resource value: 0x7f09014c
			public const int buttonConfirm = 2131296588;
			
			// aapt resource value: 0x7f090221
			public const int button_cancel_picker = 2131296801;
			
			// aapt resource value: 0x7f09021d
			public const int button_minus_picker = 2131296797;
			
			// aapt resource value: 0x7f090220
			public const int button_ok_picker = 2131296800;
			
			// aapt resource value: 0x7f09021f
			public const int button_plus_picker = 2131296799;
			
			// aapt resource value: 0x7f09006a
			public const int catalogCategModuleBgLayout = 2131296362;
			
			// aapt resource value: 0x7f090231
			public const int catalogModuleBasketImg = 2131296817;
			
			// aapt resource value: 0x7f090233
			public const int catalogModuleBasketProductId = 2131296819;
			
			// aapt resource value: 0x7f090232
			public const int catalogModuleBasketQty = 2131296818;
			
			// aapt resource value: 0x7f090070
			public const int catalogModuleBgLayout = 2131296368;
			
			// aapt resource value: 0x7f09000f
			public const int catalogModuleContentLayoyt = 2131296271;
			
			// aapt resource value: 0x7f09008b
			public const int catalogModuleCurrentItem = 2131296395;
			
			// aapt resource value: 0x7f090240
			public const int catalogModuleFields = 2131296832;
			
			// aapt resource value: 0x7f090083
			public const int catalogModuleFieldsLabel = 2131296387;
			
			// aapt resource value: 0x7f090085
			public const int catalogModuleFieldsRedValue = 2131296389;
			
			// aapt resource value: 0x7f090084
			public const int catalogModuleFieldsValue = 2131296388;
			
			// aapt resource value: 0x7f09007d
			public const int catalogModuleLayoutInsideScroll = 2131296381;
			
			// aapt resource value: 0x7f090076
			public const int catalogModuleProdContentLayout = 2131296374;
			
			// aapt resource value: 0x7f090077
			public const int catalogModuleProdImg = 2131296375;
			
			// aapt resource value: 0x7f09007b
			public const int catalogModuleProdImgDescLbl = 2131296379;
			
			// aapt resource value: 0x7f09007c
			public const int catalogModuleProdImgDescValue = 2131296380;
			
			// aapt resource value: 0x7f090079
			public const int catalogModuleProdName = 2131296377;
			
			// aapt resource value: 0x7f09009c
			public const int catalogModuleProductFragmentContentLayout = 2131296412;
			
			// aapt resource value: 0x7f090086
			public const int catalogModuleSubPagerContent = 2131296390;
			
			// aapt resource value: 0x7f0900ab
			public const int catalogModuleSubcategoryBgLayout = 2131296427;
			
			// aapt resource value: 0x7f0900a9
			public const int catalogModuleSubcategoryImg = 2131296425;
			
			// aapt resource value: 0x7f0900ad
			public const int catalogModuleSubcategoryViewPager = 2131296429;
			
			// aapt resource value: 0x7f0900a0
			public const int catalogModuleUrl = 2131296416;
			
			// aapt resource value: 0x7f090073
			public const int catalogModuleViewPager = 2131296371;
			
			// aapt resource value: 0x7f090096
			public const int catalogModuleViewPagerLayout = 2131296406;
			
			// aapt resource value: 0x7f090082
			public const int catalogProductFieldLayout = 2131296386;
			
			// aapt resource value: 0x7f09008c
			public const int catalogSubcategoryNextItem = 2131296396;
			
			// aapt resource value: 0x7f09008a
			public const int catalogSubcategoryPrevItem = 2131296394;
			
			// aapt resource value: 0x7f090090
			public const int catalogsubNextImg = 2131296400;
			
			// aapt resource value: 0x7f09008f
			public const int catalogsubPrevImg = 2131296399;
			
			// aapt resource value: 0x7f09008e
			public const int catalogsubcategoryModuleLayoutInsideScroll = 2131296398;
			
			// aapt resource value: 0x7f09006d
			public const int categoriesListView = 2131296365;
			
			// aapt resource value: 0x7f0901eb
			public const int checkItem = 2131296747;
			
			// aapt resource value: 0x7f0901e1
			public const int check_event = 2131296737;
			
			// aapt resource value: 0x7f0901df
			public const int check_installation = 2131296735;
			
			// aapt resource value: 0x7f0901e2
			public const int check_invite = 2131296738;
			
			// aapt resource value: 0x7f0901e0
			public const int check_order = 2131296736;
			
			// aapt resource value: 0x7f0900b0
			public const int com_facebook_login_activity_progress_bar = 2131296432;
			
			// aapt resource value: 0x7f0900af
			public const int com_facebook_picker_activity_circle = 2131296431;
			
			// aapt resource value: 0x7f0900b2
			public const int com_facebook_picker_checkbox = 2131296434;
			
			// aapt resource value: 0x7f0900b6
			public const int com_facebook_picker_checkbox_stub = 2131296438;
			
			// aapt resource value: 0x7f0900ba
			public const int com_facebook_picker_divider = 2131296442;
			
			// aapt resource value: 0x7f0900b9
			public const int com_facebook_picker_done_button = 2131296441;
			
			// aapt resource value: 0x7f0900b3
			public const int com_facebook_picker_image = 2131296435;
			
			// aapt resource value: 0x7f0900b7
			public const int com_facebook_picker_list_section_header = 2131296439;
			
			// aapt resource value: 0x7f0900ae
			public const int com_facebook_picker_list_view = 2131296430;
			
			// aapt resource value: 0x7f0900b4
			public const int com_facebook_picker_profile_pic_stub = 2131296436;
			
			// aapt resource value: 0x7f0900b1
			public const int com_facebook_picker_row_activity_circle = 2131296433;
			
			// aapt resource value: 0x7f0900b5
			public const int com_facebook_picker_title = 2131296437;
			
			// aapt resource value: 0x7f0900bc
			public const int com_facebook_picker_title_bar = 2131296444;
			
			// aapt resource value: 0x7f0900bb
			public const int com_facebook_picker_title_bar_stub = 2131296443;
			
			// aapt resource value: 0x7f0900b8
			public const int com_facebook_picker_top_bar = 2131296440;
			
			// aapt resource value: 0x7f0900bd
			public const int com_facebook_placepickerfragment_search_box_stub = 2131296445;
			
			// aapt resource value: 0x7f0900c2
			public const int com_facebook_usersettingsfragment_login_button = 2131296450;
			
			// aapt resource value: 0x7f0900c0
			public const int com_facebook_usersettingsfragment_logo_image = 2131296448;
			
			// aapt resource value: 0x7f0900c1
			public const int com_facebook_usersettingsfragment_profile_name = 2131296449;
			
			// aapt resource value: 0x7f0900c8
			public const int contacModuleBgLayout = 2131296456;
			
			// aapt resource value: 0x7f0900c9
			public const int contactModuleScroll = 2131296457;
			
			// aapt resource value: 0x7f09011c
			public const int contentBtnAddNew = 2131296540;
			
			// aapt resource value: 0x7f09010d
			public const int contentLoaderModuleBgLayout = 2131296525;
			
			// aapt resource value: 0x7f09010e
			public const int contentModuleContentLayout = 2131296526;
			
			// aapt resource value: 0x7f09011f
			public const int contentModuleLayoutInsideScroll = 2131296543;
			
			// aapt resource value: 0x7f09010f
			public const int contentModuleViewPager = 2131296527;
			
			// aapt resource value: 0x7f0900cb
			public const int cotactModuleTitle = 2131296459;
			
			// aapt resource value: 0x7f0900cc
			public const int coverMapView = 2131296460;
			
			// aapt resource value: 0x7f09016f
			public const int editDate = 2131296623;
			
			// aapt resource value: 0x7f090172
			public const int editHour = 2131296626;
			
			// aapt resource value: 0x7f0900c3
			public const int editSearch = 2131296451;
			
			// aapt resource value: 0x7f09021e
			public const int editText1_text_picker = 2131296798;
			
			// aapt resource value: 0x7f09029b
			public const int editTextMessage = 2131296923;
			
			// aapt resource value: 0x7f09025f
			public const int editTxtClient = 2131296863;
			
			// aapt resource value: 0x7f09025b
			public const int editTxtPin = 2131296859;
			
			// aapt resource value: 0x7f090162
			public const int emailLabel = 2131296610;
			
			// aapt resource value: 0x7f09025c
			public const int errorTxt = 2131296860;
			
			// aapt resource value: 0x7f090260
			public const int errorTxtClientName = 2131296864;
			
			// aapt resource value: 0x7f090140
			public const int eventiBodyTxt = 2131296576;
			
			// aapt resource value: 0x7f090143
			public const int eventiGoToLocation = 2131296579;
			
			// aapt resource value: 0x7f09013a
			public const int eventiMapDirections = 2131296570;
			
			// aapt resource value: 0x7f09012f
			public const int eventsListView = 2131296559;
			
			// aapt resource value: 0x7f09012e
			public const int eventsModuleBgLayout = 2131296558;
			
			// aapt resource value: 0x7f09013d
			public const int eventsModuleBodyTitle = 2131296573;
			
			// aapt resource value: 0x7f09014d
			public const int eventsModuleHourTxt = 2131296589;
			
			// aapt resource value: 0x7f090133
			public const int eventsModuleImg = 2131296563;
			
			// aapt resource value: 0x7f090134
			public const int eventsModuleImgItemDesc = 2131296564;
			
			// aapt resource value: 0x7f090141
			public const int eventsModuleLocationTxt = 2131296577;
			
			// aapt resource value: 0x7f090132
			public const int eventsModuleNextItem = 2131296562;
			
			// aapt resource value: 0x7f09014e
			public const int eventsModuleSubcategoryBgLayout = 2131296590;
			
			// aapt resource value: 0x7f090131
			public const int eventsModuleSubtitleTxt = 2131296561;
			
			// aapt resource value: 0x7f090142
			public const int eventsModuleTimeTxt = 2131296578;
			
			// aapt resource value: 0x7f09014f
			public const int eventsModuleViewPager = 2131296591;
			
			// aapt resource value: 0x7f090130
			public const int eventsModuleprevItem = 2131296560;
			
			// aapt resource value: 0x7f0902bf
			public const int frameLayout1 = 2131296959;
			
			// aapt resource value: 0x7f09024d
			public const int galleryModuleBgLayout = 2131296845;
			
			// aapt resource value: 0x7f09024e
			public const int galleryModuleScroll = 2131296846;
			
			// aapt resource value: 0x7f090253
			public const int galleryModuleViewPager = 2131296851;
			
			// aapt resource value: 0x7f090265
			public const int header = 2131296869;
			
			// aapt resource value: 0x7f090264
			public const int header_container = 2131296868;
			
			// aapt resource value: 0x7f090000
			public const int hybrid = 2131296256;
			
			// aapt resource value: 0x7f090267
			public const int icon = 2131296871;
			
			// aapt resource value: 0x7f09009b
			public const int idxPhoto = 2131296411;
			
			// aapt resource value: 0x7f090075
			public const int idxSliderImgs = 2131296373;
			
			// aapt resource value: 0x7f090094
			public const int image1 = 2131296404;
			
			// aapt resource value: 0x7f090093
			public const int image2 = 2131296403;
			
			// aapt resource value: 0x7f090092
			public const int image3 = 2131296402;
			
			// aapt resource value: 0x7f09028a
			public const int imageBackButton = 2131296906;
			
			// aapt resource value: 0x7f090292
			public const int imageChatModuleRequest = 2131296914;
			
			// aapt resource value: 0x7f09024c
			public const int imageItemFragment = 2131296844;
			
			// aapt resource value: 0x7f090091
			public const int imageLayoutClick = 2131296401;
			
			// aapt resource value: 0x7f0900aa
			public const int imageSlider = 2131296426;
			
			// aapt resource value: 0x7f0900f0
			public const int imageSocial = 2131296496;
			
			// aapt resource value: 0x7f090288
			public const int imageUserProfile = 2131296904;
			
			// aapt resource value: 0x7f0900de
			public const int imageView = 2131296478;
			
			// aapt resource value: 0x7f090026
			public const int imageView1 = 2131296294;
			
			// aapt resource value: 0x7f090027
			public const int imageView2 = 2131296295;
			
			// aapt resource value: 0x7f09005a
			public const int imageView3 = 2131296346;
			
			// aapt resource value: 0x7f090074
			public const int imageView4 = 2131296372;
			
			// aapt resource value: 0x7f090071
			public const int imageView5 = 2131296369;
			
			// aapt resource value: 0x7f090072
			public const int imageView6 = 2131296370;
			
			// aapt resource value: 0x7f090136
			public const int imageViewFacebook = 2131296566;
			
			// aapt resource value: 0x7f090137
			public const int imageViewGoogle = 2131296567;
			
			// aapt resource value: 0x7f090138
			public const int imageViewLink = 2131296568;
			
			// aapt resource value: 0x7f090139
			public const int imageViewTwit = 2131296569;
			
			// aapt resource value: 0x7f090241
			public const int imageView_share = 2131296833;
			
			// aapt resource value: 0x7f09027c
			public const int imageWebAdmin = 2131296892;
			
			// aapt resource value: 0x7f0900e9
			public const int imgAgiungi = 2131296489;
			
			// aapt resource value: 0x7f090284
			public const int imgAppPics = 2131296900;
			
			// aapt resource value: 0x7f0901fe
			public const int imgNortaLix = 2131296766;
			
			// aapt resource value: 0x7f09017c
			public const int imgBackground = 2131296636;
			
			// aapt resource value: 0x7f090012
			public const int imgBasketModuleMybasket = 2131296274;
			
			// aapt resource value: 0x7f0900d2
			public const int imgCall = 2131296466;
			
			// aapt resource value: 0x7f0900a3
			public const int imgCatalogSubFacebook = 2131296419;
			
			// aapt resource value: 0x7f0900a4
			public const int imgCatalogSubGoogle = 2131296420;
			
			// aapt resource value: 0x7f0900a6
			public const int imgCatalogSubLinkedin = 2131296422;
			
			// aapt resource value: 0x7f0900a5
			public const int imgCatalogSubTwitter = 2131296421;
			
			// aapt resource value: 0x7f090109
			public const int imgCenter = 2131296521;
			
			// aapt resource value: 0x7f0900dd
			public const int imgChiama = 2131296477;
			
			// aapt resource value: 0x7f09017a
			public const int imgCloseGallery = 2131296634;
			
			// aapt resource value: 0x7f09029c
			public const int imgDelMessage = 2131296924;
			
			// aapt resource value: 0x7f090296
			public const int imgDeleteChat = 2131296918;
			
			// aapt resource value: 0x7f090144
			public const int imgEventsFacebook = 2131296580;
			
			// aapt resource value: 0x7f090145
			public const int imgEventsGoogle = 2131296581;
			
			// aapt resource value: 0x7f090147
			public const int imgEventsLinkedin = 2131296583;
			
			// aapt resource value: 0x7f090146
			public const int imgEventsTwitter = 2131296582;
			
			// aapt resource value: 0x7f090176
			public const int imgFullScreen = 2131296630;
			
			// aapt resource value: 0x7f09006f
			public const int imgIdx = 2131296367;
			
			// aapt resource value: 0x7f090224
			public const int imgInflaterLeft = 2131296804;
			
			// aapt resource value: 0x7f090226
			public const int imgInflaterRight = 2131296806;
			
			// aapt resource value: 0x7f090227
			public const int imgItemBasketCatalog = 2131296807;
			
			// aapt resource value: 0x7f090107
			public const int imgLeft = 2131296519;
			
			// aapt resource value: 0x7f0900cf
			public const int imgLocation = 2131296463;
			
			// aapt resource value: 0x7f0901fa
			public const int imgLogin = 2131296762;
			
			// aapt resource value: 0x7f0900d5
			public const int imgMail = 2131296469;
			
			// aapt resource value: 0x7f0900e5
			public const int imgMap = 2131296485;
			
			// aapt resource value: 0x7f0902b5
			public const int imgMenuSlider = 2131296949;
			
			// aapt resource value: 0x7f0900e7
			public const int imgNavig = 2131296487;
			
			// aapt resource value: 0x7f09029d
			public const int imgPhotoIcon = 2131296925;
			
			// aapt resource value: 0x7f0900a8
			public const int imgReqRep = 2131296424;
			
			// aapt resource value: 0x7f09010b
			public const int imgRight = 2131296523;
			
			// aapt resource value: 0x7f090299
			public const int imgSeparator1 = 2131296921;
			
			// aapt resource value: 0x7f09029a
			public const int imgSeparator2 = 2131296922;
			
			// aapt resource value: 0x7f090290
			public const int imgSeparatorA = 2131296912;
			
			// aapt resource value: 0x7f090294
			public const int imgSeparatorB = 2131296916;
			
			// aapt resource value: 0x7f0900e0
			public const int imgSms = 2131296480;
			
			// aapt resource value: 0x7f0900d8
			public const int imgTime = 2131296472;
			
			// aapt resource value: 0x7f0900e2
			public const int imgViaEmail = 2131296482;
			
			// aapt resource value: 0x7f09027e
			public const int imgWebPics = 2131296894;
			
			// aapt resource value: 0x7f090095
			public const int itemContentLayout = 2131296405;
			
			// aapt resource value: 0x7f0901d9
			public const int languageBtnInvite = 2131296729;
			
			// aapt resource value: 0x7f0901d7
			public const int languageBtnOk = 2131296727;
			
			// aapt resource value: 0x7f0901e4
			public const int languageBtnShareOk = 2131296740;
			
			// aapt resource value: 0x7f090007
			public const int large = 2131296263;
			
			// aapt resource value: 0x7f0901d8
			public const int layout29 = 2131296728;
			
			// aapt resource value: 0x7f090158
			public const int layoutAddress = 2131296600;
			
			// aapt resource value: 0x7f090148
			public const int layoutAlert = 2131296584;
			
			// aapt resource value: 0x7f0900cd
			public const int layoutBlack = 2131296461;
			
			// aapt resource value: 0x7f09025d
			public const int layoutClientName = 2131296861;
			
			// aapt resource value: 0x7f09014a
			public const int layoutConferma = 2131296586;
			
			// aapt resource value: 0x7f09014b
			public const int layoutConfirm = 2131296587;
			
			// aapt resource value: 0x7f090115
			public const int layoutContent = 2131296533;
			
			// aapt resource value: 0x7f09016d
			public const int layoutDate = 2131296621;
			
			// aapt resource value: 0x7f090198
			public const int layoutDatiPers = 2131296664;
			
			// aapt resource value: 0x7f090249
			public const int layoutDesc = 2131296841;
			
			// aapt resource value: 0x7f09009d
			public const int layoutDescr = 2131296413;
			
			// aapt resource value: 0x7f09019b
			public const int layoutDet = 2131296667;
			
			// aapt resource value: 0x7f09019a
			public const int layoutDetImpost = 2131296666;
			
			// aapt resource value: 0x7f0901e5
			public const int layoutDetPersonale = 2131296741;
			
			// aapt resource value: 0x7f0901da
			public const int layoutDetShare = 2131296730;
			
			// aapt resource value: 0x7f09013e
			public const int layoutDetails = 2131296574;
			
			// aapt resource value: 0x7f090209
			public const int layoutDiv = 2131296777;
			
			// aapt resource value: 0x7f09006b
			public const int layoutDivider = 2131296363;
			
			// aapt resource value: 0x7f090156
			public const int layoutEditTxtName = 2131296598;
			
			// aapt resource value: 0x7f09015f
			public const int layoutEditTxtPin = 2131296607;
			
			// aapt resource value: 0x7f090161
			public const int layoutEmail = 2131296609;
			
			// aapt resource value: 0x7f090274
			public const int layoutEsc = 2131296884;
			
			// aapt resource value: 0x7f0901f5
			public const int layoutFb = 2131296757;
			
			// aapt resource value: 0x7f090217
			public const int layoutGradient = 2131296791;
			
			// aapt resource value: 0x7f090113
			public const int layoutHome = 2131296531;
			
			// aapt resource value: 0x7f090170
			public const int layoutHour = 2131296624;
			
			// aapt resource value: 0x7f090194
			public const int layoutImpostazione = 2131296660;
			
			// aapt resource value: 0x7f09011a
			public const int layoutInfoTable = 2131296538;
			
			// aapt resource value: 0x7f09022c
			public const int layoutItemBaskettoInflate = 2131296812;
			
			// aapt resource value: 0x7f090168
			public const int layoutList = 2131296616;
			
			// aapt resource value: 0x7f090152
			public const int layoutLogin = 2131296594;
			
			// aapt resource value: 0x7f090276
			public const int layoutMap = 2131296886;
			
			// aapt resource value: 0x7f090112
			public const int layoutMenu = 2131296530;
			
			// aapt resource value: 0x7f090110
			public const int layoutMenuBottom = 2131296528;
			
			// aapt resource value: 0x7f090119
			public const int layoutMenuItem = 2131296537;
			
			// aapt resource value: 0x7f090153
			public const int layoutName = 2131296595;
			
			// aapt resource value: 0x7f090117
			public const int layoutNews = 2131296535;
			
			// aapt resource value: 0x7f090169
			public const int layoutPeople = 2131296617;
			
			// aapt resource value: 0x7f09015c
			public const int layoutPhone = 2131296604;
			
			// aapt resource value: 0x7f09024b
			public const int layoutPhoto = 2131296843;
			
			// aapt resource value: 0x7f090159
			public const int layoutPinNr = 2131296601;
			
			// aapt resource value: 0x7f0901fd
			public const int layoutReg = 2131296765;
			
			// aapt resource value: 0x7f09028d
			public const int layoutReport = 2131296909;
			
			// aapt resource value: 0x7f09028b
			public const int layoutRequest = 2131296907;
			
			// aapt resource value: 0x7f090272
			public const int layoutSend = 2131296882;
			
			// aapt resource value: 0x7f090196
			public const int layoutShare = 2131296662;
			
			// aapt resource value: 0x7f0901f2
			public const int layoutStatus = 2131296754;
			
			// aapt resource value: 0x7f09020a
			public const int layoutSubtitle = 2131296778;
			
			// aapt resource value: 0x7f09026c
			public const int layoutTime = 2131296876;
			
			// aapt resource value: 0x7f09013c
			public const int layoutTitle = 2131296572;
			
			// aapt resource value: 0x7f0900da
			public const int layoutTitleDescr = 2131296474;
			
			// aapt resource value: 0x7f090123
			public const int layoutTitleDet = 2131296547;
			
			// aapt resource value: 0x7f090154
			public const int layoutTxtName = 2131296596;
			
			// aapt resource value: 0x7f09015d
			public const int layoutTxtPhone = 2131296605;
			
			// aapt resource value: 0x7f0902a4
			public const int layoutprev = 2131296932;
			
			// aapt resource value: 0x7f0902a6
			public const int layouttitle = 2131296934;
			
			// aapt resource value: 0x7f09026d
			public const int lblDate = 2131296877;
			
			// aapt resource value: 0x7f090295
			public const int lblStatus = 2131296917;
			
			// aapt resource value: 0x7f0900db
			public const int lblSubtitle = 2131296475;
			
			// aapt resource value: 0x7f090298
			public const int lblTitle = 2131296920;
			
			// aapt resource value: 0x7f090031
			public const int linearLayout1 = 2131296305;
			
			// aapt resource value: 0x7f09001a
			public const int linearLayout10 = 2131296282;
			
			// aapt resource value: 0x7f09003a
			public const int linearLayout11 = 2131296314;
			
			// aapt resource value: 0x7f09001e
			public const int linearLayout12 = 2131296286;
			
			// aapt resource value: 0x7f090019
			public const int linearLayout13 = 2131296281;
			
			// aapt resource value: 0x7f09004b
			public const int linearLayout14 = 2131296331;
			
			// aapt resource value: 0x7f09004d
			public const int linearLayout15 = 2131296333;
			
			// aapt resource value: 0x7f090051
			public const int linearLayout16 = 2131296337;
			
			// aapt resource value: 0x7f090059
			public const int linearLayout17 = 2131296345;
			
			// aapt resource value: 0x7f09005c
			public const int linearLayout18 = 2131296348;
			
			// aapt resource value: 0x7f0900dc
			public const int linearLayout19 = 2131296476;
			
			// aapt resource value: 0x7f090032
			public const int linearLayout2 = 2131296306;
			
			// aapt resource value: 0x7f0900e4
			public const int linearLayout20 = 2131296484;
			
			// aapt resource value: 0x7f090103
			public const int linearLayout21 = 2131296515;
			
			// aapt resource value: 0x7f090104
			public const int linearLayout22 = 2131296516;
			
			// aapt resource value: 0x7f090106
			public const int linearLayout23 = 2131296518;
			
			// aapt resource value: 0x7f090105
			public const int linearLayout24 = 2131296517;
			
			// aapt resource value: 0x7f09007a
			public const int linearLayout25 = 2131296378;
			
			// aapt resource value: 0x7f0900fd
			public const int linearLayout26 = 2131296509;
			
			// aapt resource value: 0x7f090100
			public const int linearLayout27 = 2131296512;
			
			// aapt resource value: 0x7f090101
			public const int linearLayout28 = 2131296513;
			
			// aapt resource value: 0x7f090087
			public const int linearLayout29 = 2131296391;
			
			// aapt resource value: 0x7f090034
			public const int linearLayout3 = 2131296308;
			
			// aapt resource value: 0x7f0900a2
			public const int linearLayout30 = 2131296418;
			
			// aapt resource value: 0x7f090102
			public const int linearLayout31 = 2131296514;
			
			// aapt resource value: 0x7f09009e
			public const int linearLayout32 = 2131296414;
			
			// aapt resource value: 0x7f0900a1
			public const int linearLayout33 = 2131296417;
			
			// aapt resource value: 0x7f0900a7
			public const int linearLayout34 = 2131296423;
			
			// aapt resource value: 0x7f0901a2
			public const int linearLayout35 = 2131296674;
			
			// aapt resource value: 0x7f0900ed
			public const int linearLayout36 = 2131296493;
			
			// aapt resource value: 0x7f0901a6
			public const int linearLayout37 = 2131296678;
			
			// aapt resource value: 0x7f0901a9
			public const int linearLayout38 = 2131296681;
			
			// aapt resource value: 0x7f0901ab
			public const int linearLayout39 = 2131296683;
			
			// aapt resource value: 0x7f090010
			public const int linearLayout4 = 2131296272;
			
			// aapt resource value: 0x7f0901ae
			public const int linearLayout40 = 2131296686;
			
			// aapt resource value: 0x7f0901b0
			public const int linearLayout41 = 2131296688;
			
			// aapt resource value: 0x7f0901b3
			public const int linearLayout42 = 2131296691;
			
			// aapt resource value: 0x7f0901b5
			public const int linearLayout43 = 2131296693;
			
			// aapt resource value: 0x7f0901bd
			public const int linearLayout44 = 2131296701;
			
			// aapt resource value: 0x7f0901c4
			public const int linearLayout45 = 2131296708;
			
			// aapt resource value: 0x7f0901db
			public const int linearLayout47 = 2131296731;
			
			// aapt resource value: 0x7f0901dd
			public const int linearLayout48 = 2131296733;
			
			// aapt resource value: 0x7f0901de
			public const int linearLayout49 = 2131296734;
			
			// aapt resource value: 0x7f090011
			public const int linearLayout5 = 2131296273;
			
			// aapt resource value: 0x7f0901e3
			public const int linearLayout50 = 2131296739;
			
			// aapt resource value: 0x7f0901e8
			public const int linearLayout51 = 2131296744;
			
			// aapt resource value: 0x7f0901e9
			public const int linearLayout54 = 2131296745;
			
			// aapt resource value: 0x7f0901d6
			public const int linearLayout55 = 2131296726;
			
			// aapt resource value: 0x7f0901e6
			public const int linearLayout56 = 2131296742;
			
			// aapt resource value: 0x7f0901cf
			public const int linearLayout57 = 2131296719;
			
			// aapt resource value: 0x7f0901e7
			public const int linearLayout58 = 2131296743;
			
			// aapt resource value: 0x7f090192
			public const int linearLayout59 = 2131296658;
			
			// aapt resource value: 0x7f09022f
			public const int linearLayout5basket = 2131296815;
			
			// aapt resource value: 0x7f090013
			public const int linearLayout6 = 2131296275;
			
			// aapt resource value: 0x7f090014
			public const int linearLayout7 = 2131296276;
			
			// aapt resource value: 0x7f09001d
			public const int linearLayout8 = 2131296285;
			
			// aapt resource value: 0x7f090015
			public const int linearLayout9 = 2131296277;
			
			// aapt resource value: 0x7f090135
			public const int linearLayoutShareContent = 2131296565;
			
			// aapt resource value: 0x7f090283
			public const int linearLayoutchange = 2131296899;
			
			// aapt resource value: 0x7f09027d
			public const int linearLayoutschimb = 2131296893;
			
			// aapt resource value: 0x7f090025
			public const int linearLayouttoptitle = 2131296293;
			
			// aapt resource value: 0x7f0900ce
			public const int linearLocation = 2131296462;
			
			// aapt resource value: 0x7f0900d4
			public const int linearMail = 2131296468;
			
			// aapt resource value: 0x7f0900d1
			public const int linearPhones = 2131296465;
			
			// aapt resource value: 0x7f09023d
			public const int linearPrices = 2131296829;
			
			// aapt resource value: 0x7f0900eb
			public const int linearSocial = 2131296491;
			
			// aapt resource value: 0x7f09013f
			public const int linearTextBody = 2131296575;
			
			// aapt resource value: 0x7f0900d7
			public const int linearTime = 2131296471;
			
			// aapt resource value: 0x7f090230
			public const int linearlayPizzaTypes = 2131296816;
			
			// aapt resource value: 0x7f0902a7
			public const int linearnext = 2131296935;
			
			// aapt resource value: 0x7f090262
			public const int listClients = 2131296866;
			
			// aapt resource value: 0x7f0900c5
			public const int listView1 = 2131296453;
			
			// aapt resource value: 0x7f09011d
			public const int listViewContent = 2131296541;
			
			// aapt resource value: 0x7f09011b
			public const int listViewHome = 2131296539;
			
			// aapt resource value: 0x7f09011e
			public const int listViewNews = 2131296542;
			
			// aapt resource value: 0x7f090081
			public const int listview_catalogModulePager = 2131296385;
			
			// aapt resource value: 0x7f090127
			public const int listview_contentModulePager = 2131296551;
			
			// aapt resource value: 0x7f0902aa
			public const int listview_reportModulePager = 2131296938;
			
			// aapt resource value: 0x7f0902a9
			public const int listview_reqModulePager = 2131296937;
			
			// aapt resource value: 0x7f090182
			public const int lnLyBottomBar = 2131296642;
			
			// aapt resource value: 0x7f090188
			public const int lnLyButtonsContainer = 2131296648;
			
			// aapt resource value: 0x7f090189
			public const int lnLyButtonsFirstRow = 2131296649;
			
			// aapt resource value: 0x7f09018d
			public const int lnLyButtonsSecondRow = 2131296653;
			
			// aapt resource value: 0x7f090185
			public const int lnLyCenterTextContainer = 2131296645;
			
			// aapt resource value: 0x7f090184
			public const int lnLyContentAreaContaier = 2131296644;
			
			// aapt resource value: 0x7f0901cb
			public const int lnLyGeoMarketing = 2131296715;
			
			// aapt resource value: 0x7f0902a0
			public const int lnLyPhotosSliderContainer = 2131296928;
			
			// aapt resource value: 0x7f09017d
			public const int lnLyTopBar = 2131296637;
			
			// aapt resource value: 0x7f09017f
			public const int lnLyTopTextContainer = 2131296639;
			
			// aapt resource value: 0x7f090269
			public const int loginFb = 2131296873;
			
			// aapt resource value: 0x7f0901f6
			public const int loginWithFb = 2131296758;
			
			// aapt resource value: 0x7f0901f8
			public const int login_button = 2131296760;
			
			// aapt resource value: 0x7f09009f
			public const int longDescription = 2131296415;
			
			// aapt resource value: 0x7f090297
			public const int lvChatAnswers = 2131296919;
			
			// aapt resource value: 0x7f0900ee
			public const int lylinkSocial = 2131296494;
			
			// aapt resource value: 0x7f0901ee
			public const int mailTxt = 2131296750;
			
			// aapt resource value: 0x7f0900c6
			public const int map = 2131296454;
			
			// aapt resource value: 0x7f0902b6
			public const int menuListView = 2131296950;
			
			// aapt resource value: 0x7f09006e
			public const int moduleBottomBar = 2131296366;
			
			// aapt resource value: 0x7f090201
			public const int myBasketHistoryListview = 2131296769;
			
			// aapt resource value: 0x7f090202
			public const int myBasketHistoryNewOrderBtn = 2131296770;
			
			// aapt resource value: 0x7f090155
			public const int nameLabel = 2131296597;
			
			// aapt resource value: 0x7f09020e
			public const int newsListView = 2131296782;
			
			// aapt resource value: 0x7f09020d
			public const int newsModuleBgLayout = 2131296781;
			
			// aapt resource value: 0x7f090218
			public const int newsModuleContentText = 2131296792;
			
			// aapt resource value: 0x7f090212
			public const int newsModuleCurrentItem = 2131296786;
			
			// aapt resource value: 0x7f090214
			public const int newsModuleImg = 2131296788;
			
			// aapt resource value: 0x7f090215
			public const int newsModuleImgItemDesc = 2131296789;
			
			// aapt resource value: 0x7f090213
			public const int newsModuleNextItem = 2131296787;
			
			// aapt resource value: 0x7f09020f
			public const int newsModuleSubcategoryBgLayout = 2131296783;
			
			// aapt resource value: 0x7f090216
			public const int newsModuleSubtitle = 2131296790;
			
			// aapt resource value: 0x7f090210
			public const int newsModuleViewPager = 2131296784;
			
			// aapt resource value: 0x7f090211
			public const int newsModuleprevItem = 2131296785;
			
			// aapt resource value: 0x7f090219
			public const int newsSubcategoryFacebookShare = 2131296793;
			
			// aapt resource value: 0x7f09021a
			public const int newsSubcategoryGoogleShare = 2131296794;
			
			// aapt resource value: 0x7f09021c
			public const int newsSubcategoryLinkedinShare = 2131296796;
			
			// aapt resource value: 0x7f09021b
			public const int newsSubcategoryTwitterShare = 2131296795;
			
			// aapt resource value: 0x7f090001
			public const int none = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int normal = 2131296258;
			
			// aapt resource value: 0x7f09016a
			public const int nrPeopleLabel = 2131296618;
			
			// aapt resource value: 0x7f09023a
			public const int orderCatSubcategoryNextItem = 2131296826;
			
			// aapt resource value: 0x7f090239
			public const int orderCatSubcategoryPrevItem = 2131296825;
			
			// aapt resource value: 0x7f090235
			public const int orderCatalogModuleNextItemTxt = 2131296821;
			
			// aapt resource value: 0x7f090234
			public const int orderCatalogModulePrevItemTxt = 2131296820;
			
			// aapt resource value: 0x7f09012b
			public const int orderDatePicker = 2131296555;
			
			// aapt resource value: 0x7f09012a
			public const int orderTimePicker = 2131296554;
			
			// aapt resource value: 0x7f090242
			public const int pageModuleBgLayout = 2131296834;
			
			// aapt resource value: 0x7f090111
			public const int pageModuleContentLayout = 2131296529;
			
			// aapt resource value: 0x7f09006c
			public const int pageModuleContentLayoyt = 2131296364;
			
			// aapt resource value: 0x7f09024a
			public const int pageModuleContentText = 2131296842;
			
			// aapt resource value: 0x7f0900ca
			public const int pageModuleLayoutInsideScroll = 2131296458;
			
			// aapt resource value: 0x7f090245
			public const int pageModuleLayoutInsideScrollInsideLayout = 2131296837;
			
			// aapt resource value: 0x7f090244
			public const int pageModuleScroll = 2131296836;
			
			// aapt resource value: 0x7f090248
			public const int pageModuleSubtitle = 2131296840;
			
			// aapt resource value: 0x7f090243
			public const int pageModuleTitle = 2131296835;
			
			// aapt resource value: 0x7f090247
			public const int pageModuleViewPager = 2131296839;
			
			// aapt resource value: 0x7f090246
			public const int pageModuleViewPagerLayout = 2131296838;
			
			// aapt resource value: 0x7f090179
			public const int pagerFullScreenGallery = 2131296633;
			
			// aapt resource value: 0x7f090097
			public const int pagerSubcategoryCatalog = 2131296407;
			
			// aapt resource value: 0x7f09015e
			public const int phoneLabel = 2131296606;
			
			// aapt resource value: 0x7f0901ed
			public const int phoneNrTxt = 2131296749;
			
			// aapt resource value: 0x7f090251
			public const int photoGalleryModuleImg = 2131296849;
			
			// aapt resource value: 0x7f0900bf
			public const int picker_subtitle = 2131296447;
			
			// aapt resource value: 0x7f0902b0
			public const int popBtnEsc = 2131296944;
			
			// aapt resource value: 0x7f0902af
			public const int popContentTxt = 2131296943;
			
			// aapt resource value: 0x7f0902ae
			public const int popLayoutInsideScroll = 2131296942;
			
			// aapt resource value: 0x7f090150
			public const int popup = 2131296592;
			
			// aapt resource value: 0x7f090151
			public const int popupContentLayoyt = 2131296593;
			
			// aapt resource value: 0x7f090078
			public const int progressBar = 2131296376;
			
			// aapt resource value: 0x7f0901f3
			public const int progressBarFooter = 2131296755;
			
			// aapt resource value: 0x7f0901dc
			public const int publishFbGPlus = 2131296732;
			
			// aapt resource value: 0x7f090266
			public const int pullDownProgressIndicator = 2131296870;
			
			// aapt resource value: 0x7f090279
			public const int reLayAnswer = 2131296889;
			
			// aapt resource value: 0x7f09017b
			public const int reLyBackground = 2131296635;
			
			// aapt resource value: 0x7f0901f4
			public const int registrationBg = 2131296756;
			
			// aapt resource value: 0x7f090052
			public const int relativeLayout1 = 2131296338;
			
			// aapt resource value: 0x7f090254
			public const int relativeLayout1_PG = 2131296852;
			
			// aapt resource value: 0x7f09000e
			public const int relativeLayout2 = 2131296270;
			
			// aapt resource value: 0x7f090255
			public const int relativeLayout2_PG = 2131296853;
			
			// aapt resource value: 0x7f09002b
			public const int relativeLayout3 = 2131296299;
			
			// aapt resource value: 0x7f090256
			public const int relativeLayout3_PG = 2131296854;
			
			// aapt resource value: 0x7f0900ac
			public const int relativeLayout4 = 2131296428;
			
			// aapt resource value: 0x7f090257
			public const int relativeLayout4_PG = 2131296855;
			
			// aapt resource value: 0x7f090252
			public const int relativeLayout5 = 2131296850;
			
			// aapt resource value: 0x7f090258
			public const int relativeLayout5_PG = 2131296856;
			
			// aapt resource value: 0x7f09023e
			public const int relativeLayout6 = 2131296830;
			
			// aapt resource value: 0x7f090259
			public const int relativeLayout6_PG = 2131296857;
			
			// aapt resource value: 0x7f090250
			public const int relativeLayout8 = 2131296848;
			
			// aapt resource value: 0x7f09024f
			public const int relativeLayout9 = 2131296847;
			
			// aapt resource value: 0x7f0901ea
			public const int relativeLayout_content = 2131296746;
			
			// aapt resource value: 0x7f09028f
			public const int reqModuleContentLayout = 2131296911;
			
			// aapt resource value: 0x7f0902a3
			public const int reqModuleViewPager = 2131296931;
			
			// aapt resource value: 0x7f090289
			public const int reqRepChatBgLayout = 2131296905;
			
			// aapt resource value: 0x7f09026a
			public const int requestModuleBgLayout = 2131296874;
			
			// aapt resource value: 0x7f090278
			public const int requestModuleTitle = 2131296888;
			
			// aapt resource value: 0x7f09018a
			public const int rlLyButton1Container = 2131296650;
			
			// aapt resource value: 0x7f09018b
			public const int rlLyButton2Container = 2131296651;
			
			// aapt resource value: 0x7f09018c
			public const int rlLyButton3Container = 2131296652;
			
			// aapt resource value: 0x7f09018e
			public const int rlLyButton4Container = 2131296654;
			
			// aapt resource value: 0x7f09018f
			public const int rlLyButton5Container = 2131296655;
			
			// aapt resource value: 0x7f090190
			public const int rlLyButton6Container = 2131296656;
			
			// aapt resource value: 0x7f090003
			public const int satellite = 2131296259;
			
			// aapt resource value: 0x7f0900ec
			public const int scrollSocial = 2131296492;
			
			// aapt resource value: 0x7f09001b
			public const int scrollView1 = 2131296283;
			
			// aapt resource value: 0x7f090023
			public const int scrollView2 = 2131296291;
			
			// aapt resource value: 0x7f09002a
			public const int scrollView3 = 2131296298;
			
			// aapt resource value: 0x7f09008d
			public const int scrollViewCatalogSubcateg = 2131296397;
			
			// aapt resource value: 0x7f0902a2
			public const int scrollViewChat = 2131296930;
			
			// aapt resource value: 0x7f0900be
			public const int search_box = 2131296446;
			
			// aapt resource value: 0x7f0901c9
			public const int settingsAutCheckBox = 2131296713;
			
			// aapt resource value: 0x7f0901ca
			public const int settingsAutCheckBoxOFF = 2131296714;
			
			// aapt resource value: 0x7f0901d3
			public const int settingsDownloadBtn = 2131296723;
			
			// aapt resource value: 0x7f0901d5
			public const int settingsFbCheckBox = 2131296725;
			
			// aapt resource value: 0x7f0901cd
			public const int settingsGeoMarketingCheckBox = 2131296717;
			
			// aapt resource value: 0x7f0901ce
			public const int settingsGeoMarketingCheckBoxOff = 2131296718;
			
			// aapt resource value: 0x7f09019e
			public const int settingsInfoBtn = 2131296670;
			
			// aapt resource value: 0x7f09019d
			public const int settingsMessageLabel = 2131296669;
			
			// aapt resource value: 0x7f0902ac
			public const int settingsModuleBgLayout = 2131296940;
			
			// aapt resource value: 0x7f090193
			public const int settingsModuleScroll = 2131296659;
			
			// aapt resource value: 0x7f0901d1
			public const int settingsPrivacyCheckBox = 2131296721;
			
			// aapt resource value: 0x7f0901d2
			public const int settingsPrivacyCheckBoxOff = 2131296722;
			
			// aapt resource value: 0x7f090167
			public const int settingsSexCheckBoxF = 2131296615;
			
			// aapt resource value: 0x7f090166
			public const int settingsSexCheckBoxM = 2131296614;
			
			// aapt resource value: 0x7f0901d4
			public const int settingsTwCheckBox = 2131296724;
			
			// aapt resource value: 0x7f09019c
			public const int settingsUserSetupBtn = 2131296668;
			
			// aapt resource value: 0x7f0901b1
			public const int setupAddressLabel = 2131296689;
			
			// aapt resource value: 0x7f0901af
			public const int setupAddressLayout = 2131296687;
			
			// aapt resource value: 0x7f0901b2
			public const int setupAddressTxt = 2131296690;
			
			// aapt resource value: 0x7f0901c8
			public const int setupAutLabel = 2131296712;
			
			// aapt resource value: 0x7f0901b4
			public const int setupCapCityLayout = 2131296692;
			
			// aapt resource value: 0x7f0901b7
			public const int setupCapLabel = 2131296695;
			
			// aapt resource value: 0x7f0901b6
			public const int setupCapLayout = 2131296694;
			
			// aapt resource value: 0x7f0901b8
			public const int setupCapTxt = 2131296696;
			
			// aapt resource value: 0x7f0901ba
			public const int setupCityLabel = 2131296698;
			
			// aapt resource value: 0x7f0901b9
			public const int setupCityLayout = 2131296697;
			
			// aapt resource value: 0x7f0901bb
			public const int setupCityTxt = 2131296699;
			
			// aapt resource value: 0x7f0901c2
			public const int setupCountryLabel = 2131296706;
			
			// aapt resource value: 0x7f0901c1
			public const int setupCountryLayout = 2131296705;
			
			// aapt resource value: 0x7f0901c3
			public const int setupCountryTxt = 2131296707;
			
			// aapt resource value: 0x7f0901a3
			public const int setupEmailLabel = 2131296675;
			
			// aapt resource value: 0x7f0901a1
			public const int setupEmailLayout = 2131296673;
			
			// aapt resource value: 0x7f0901a4
			public const int setupEmailTxt = 2131296676;
			
			// aapt resource value: 0x7f0901cc
			public const int setupGeoMarketingLabel = 2131296716;
			
			// aapt resource value: 0x7f09019f
			public const int setupLangLabel = 2131296671;
			
			// aapt resource value: 0x7f0901a0
			public const int setupLangSpinner = 2131296672;
			
			// aapt resource value: 0x7f090191
			public const int setupLanguageBgLayout = 2131296657;
			
			// aapt resource value: 0x7f0901a7
			public const int setupMobileLabel = 2131296679;
			
			// aapt resource value: 0x7f0901a5
			public const int setupMobileLayout = 2131296677;
			
			// aapt resource value: 0x7f0901a8
			public const int setupMobileTxt = 2131296680;
			
			// aapt resource value: 0x7f0901ac
			public const int setupNameLabel = 2131296684;
			
			// aapt resource value: 0x7f0901aa
			public const int setupNameLayout = 2131296682;
			
			// aapt resource value: 0x7f0901ad
			public const int setupNameTxt = 2131296685;
			
			// aapt resource value: 0x7f0901d0
			public const int setupPrivacyLabel = 2131296720;
			
			// aapt resource value: 0x7f0901bc
			public const int setupProvCountryLayout = 2131296700;
			
			// aapt resource value: 0x7f0901bf
			public const int setupProvLabel = 2131296703;
			
			// aapt resource value: 0x7f0901be
			public const int setupProvLayout = 2131296702;
			
			// aapt resource value: 0x7f0901c0
			public const int setupProvTxt = 2131296704;
			
			// aapt resource value: 0x7f090165
			public const int setupSexLabel = 2131296613;
			
			// aapt resource value: 0x7f0901c7
			public const int setupSexLabelF = 2131296711;
			
			// aapt resource value: 0x7f0901c6
			public const int setupSexLabelM = 2131296710;
			
			// aapt resource value: 0x7f090164
			public const int setupSexLayout = 2131296612;
			
			// aapt resource value: 0x7f0901c5
			public const int setupSexLayoutAll = 2131296709;
			
			// aapt resource value: 0x7f090236
			public const int singleLinePizzaType = 2131296822;
			
			// aapt resource value: 0x7f090008
			public const int small = 2131296264;
			
			// aapt resource value: 0x7f09026b
			public const int spinnerSubtitle = 2131296875;
			
			// aapt resource value: 0x7f0902b4
			public const int splashBallImg = 2131296948;
			
			// aapt resource value: 0x7f0902b3
			public const int splashBallParent = 2131296947;
			
			// aapt resource value: 0x7f09012d
			public const int step1DateTimeBtnCancel = 2131296557;
			
			// aapt resource value: 0x7f09012c
			public const int step1DateTimeBtnOK = 2131296556;
			
			// aapt resource value: 0x7f090004
			public const int terrain = 2131296260;
			
			// aapt resource value: 0x7f090268
			public const int text = 2131296872;
			
			// aapt resource value: 0x7f090270
			public const int textAddPhoto = 2131296880;
			
			// aapt resource value: 0x7f090293
			public const int textChatModuleRequest = 2131296915;
			
			// aapt resource value: 0x7f090124
			public const int textDate = 2131296548;
			
			// aapt resource value: 0x7f0901f0
			public const int textDay = 2131296752;
			
			// aapt resource value: 0x7f090263
			public const int textFirstName = 2131296867;
			
			// aapt resource value: 0x7f0901f1
			public const int textModule = 2131296753;
			
			// aapt resource value: 0x7f0901ef
			public const int textMonth = 2131296751;
			
			// aapt resource value: 0x7f090126
			public const int textStatus = 2131296550;
			
			// aapt resource value: 0x7f090125
			public const int textTitle = 2131296549;
			
			// aapt resource value: 0x7f0901ff
			public const int textView1 = 2131296767;
			
			// aapt resource value: 0x7f0901f7
			public const int textloginLog = 2131296759;
			
			// aapt resource value: 0x7f0901fb
			public const int textloginReg = 2131296763;
			
			// aapt resource value: 0x7f09000c
			public const int topBarImgMenuBtn = 2131296268;
			
			// aapt resource value: 0x7f09000d
			public const int topBarLayMenuBtn = 2131296269;
			
			// aapt resource value: 0x7f09000a
			public const int topBarLayout = 2131296266;
			
			// aapt resource value: 0x7f09000b
			public const int topBarTxtTitle = 2131296267;
			
			// aapt resource value: 0x7f0900f1
			public const int topLayout = 2131296497;
			
			// aapt resource value: 0x7f0902b7
			public const int topMenuCellImg = 2131296951;
			
			// aapt resource value: 0x7f0902b8
			public const int topMenuCellTxt = 2131296952;
			
			// aapt resource value: 0x7f09015b
			public const int txtAddress = 2131296603;
			
			// aapt resource value: 0x7f0900ea
			public const int txtAgiungi = 2131296490;
			
			// aapt resource value: 0x7f090286
			public const int txtAppDescription = 2131296902;
			
			// aapt resource value: 0x7f090287
			public const int txtAppHour = 2131296903;
			
			// aapt resource value: 0x7f09017e
			public const int txtAppTitle = 2131296638;
			
			// aapt resource value: 0x7f090285
			public const int txtAppUser = 2131296901;
			
			// aapt resource value: 0x7f090016
			public const int txtBasketModulePizzaOrdinataLabel = 2131296278;
			
			// aapt resource value: 0x7f090018
			public const int txtBasketModulePrezzoLabel = 2131296280;
			
			// aapt resource value: 0x7f090017
			public const int txtBasketModuleQuantityLabel = 2131296279;
			
			// aapt resource value: 0x7f09001f
			public const int txtBasketModuleTotaleLabel = 2131296287;
			
			// aapt resource value: 0x7f090021
			public const int txtBasketModuleTotalePrezzo = 2131296289;
			
			// aapt resource value: 0x7f090020
			public const int txtBasketModuleTotaleQuantity = 2131296288;
			
			// aapt resource value: 0x7f09023f
			public const int txtCatalogoSubContentTitle = 2131296831;
			
			// aapt resource value: 0x7f090088
			public const int txtCatalogoSubIngredienti = 2131296392;
			
			// aapt resource value: 0x7f090089
			public const int txtCatalogoSubIngredientiContent = 2131296393;
			
			// aapt resource value: 0x7f090186
			public const int txtCenterTextFirst = 2131296646;
			
			// aapt resource value: 0x7f090187
			public const int txtCenterTextSecond = 2131296647;
			
			// aapt resource value: 0x7f0900df
			public const int txtChiama = 2131296479;
			
			// aapt resource value: 0x7f09025e
			public const int txtClient = 2131296862;
			
			// aapt resource value: 0x7f090116
			public const int txtContent = 2131296534;
			
			// aapt resource value: 0x7f0900f7
			public const int txtContentAdd = 2131296503;
			
			// aapt resource value: 0x7f09016e
			public const int txtDate = 2131296622;
			
			// aapt resource value: 0x7f090199
			public const int txtDati = 2131296665;
			
			// aapt resource value: 0x7f09026f
			public const int txtDesc = 2131296879;
			
			// aapt resource value: 0x7f0900f8
			public const int txtDescAdd = 2131296504;
			
			// aapt resource value: 0x7f090173
			public const int txtDetails = 2131296627;
			
			// aapt resource value: 0x7f090163
			public const int txtEmail = 2131296611;
			
			// aapt resource value: 0x7f090114
			public const int txtHome = 2131296532;
			
			// aapt resource value: 0x7f090171
			public const int txtHour = 2131296625;
			
			// aapt resource value: 0x7f090195
			public const int txtImpostazione = 2131296661;
			
			// aapt resource value: 0x7f090223
			public const int txtInflatePrice = 2131296803;
			
			// aapt resource value: 0x7f090225
			public const int txtInflateQuantity = 2131296805;
			
			// aapt resource value: 0x7f090222
			public const int txtInflaterType = 2131296802;
			
			// aapt resource value: 0x7f0900f5
			public const int txtInidirizAdd = 2131296501;
			
			// aapt resource value: 0x7f09022a
			public const int txtItemBasketPrice = 2131296810;
			
			// aapt resource value: 0x7f09022b
			public const int txtItemBasketQuantity = 2131296811;
			
			// aapt resource value: 0x7f090229
			public const int txtItemBasketType = 2131296809;
			
			// aapt resource value: 0x7f090238
			public const int txtItemPrice = 2131296824;
			
			// aapt resource value: 0x7f090237
			public const int txtItemTitle = 2131296823;
			
			// aapt resource value: 0x7f09013b
			public const int txtLinkImg1 = 2131296571;
			
			// aapt resource value: 0x7f090261
			public const int txtList = 2131296865;
			
			// aapt resource value: 0x7f0902b2
			public const int txtLoading = 2131296946;
			
			// aapt resource value: 0x7f0900d0
			public const int txtLocation = 2131296464;
			
			// aapt resource value: 0x7f0900d6
			public const int txtMail = 2131296470;
			
			// aapt resource value: 0x7f0900e6
			public const int txtMap = 2131296486;
			
			// aapt resource value: 0x7f090160
			public const int txtMobile = 2131296608;
			
			// aapt resource value: 0x7f090204
			public const int txtMyBasketHistoryOrder = 2131296772;
			
			// aapt resource value: 0x7f090205
			public const int txtMyBasketHistoryOrderDesc = 2131296773;
			
			// aapt resource value: 0x7f090206
			public const int txtMyBasketHistoryOrderTime = 2131296774;
			
			// aapt resource value: 0x7f090157
			public const int txtName = 2131296599;
			
			// aapt resource value: 0x7f0900e8
			public const int txtNavig = 2131296488;
			
			// aapt resource value: 0x7f090118
			public const int txtNews = 2131296536;
			
			// aapt resource value: 0x7f09020b
			public const int txtNewsTitle = 2131296779;
			
			// aapt resource value: 0x7f0902a8
			public const int txtNext = 2131296936;
			
			// aapt resource value: 0x7f0900c7
			public const int txtNrCall = 2131296455;
			
			// aapt resource value: 0x7f090177
			public const int txtNrCurrentImg = 2131296631;
			
			// aapt resource value: 0x7f090178
			public const int txtNrImg = 2131296632;
			
			// aapt resource value: 0x7f09016b
			public const int txtNrPeople = 2131296619;
			
			// aapt resource value: 0x7f0900d3
			public const int txtPhones = 2131296467;
			
			// aapt resource value: 0x7f09025a
			public const int txtPin = 2131296858;
			
			// aapt resource value: 0x7f090183
			public const int txtPoweredBy = 2131296643;
			
			// aapt resource value: 0x7f0902a5
			public const int txtPrev = 2131296933;
			
			// aapt resource value: 0x7f09028c
			public const int txtRequest = 2131296908;
			
			// aapt resource value: 0x7f090197
			public const int txtShare = 2131296663;
			
			// aapt resource value: 0x7f0900e1
			public const int txtSms = 2131296481;
			
			// aapt resource value: 0x7f09028e
			public const int txtSubtitle = 2131296910;
			
			// aapt resource value: 0x7f0900d9
			public const int txtTime = 2131296473;
			
			// aapt resource value: 0x7f09026e
			public const int txtTitle = 2131296878;
			
			// aapt resource value: 0x7f0900f4
			public const int txtTitleAdd = 2131296500;
			
			// aapt resource value: 0x7f090228
			public const int txtTitleItemBasketCatalog = 2131296808;
			
			// aapt resource value: 0x7f090180
			public const int txtTopTextFirst = 2131296640;
			
			// aapt resource value: 0x7f090181
			public const int txtTopTextSecond = 2131296641;
			
			// aapt resource value: 0x7f0900e3
			public const int txtViaEmail = 2131296483;
			
			// aapt resource value: 0x7f0900f6
			public const int txtVicinoAdd = 2131296502;
			
			// aapt resource value: 0x7f090280
			public const int txtWebDescription = 2131296896;
			
			// aapt resource value: 0x7f090281
			public const int txtWebHour = 2131296897;
			
			// aapt resource value: 0x7f09027f
			public const int txtWebUser = 2131296895;
			
			// aapt resource value: 0x7f09009a
			public const int txt_CatalogModuleItemColor = 2131296410;
			
			// aapt resource value: 0x7f09023c
			public const int txt_CatalogModuleItemName = 2131296828;
			
			// aapt resource value: 0x7f090098
			public const int txt_CatalogModuleItemType = 2131296408;
			
			// aapt resource value: 0x7f09007f
			public const int txt_catalogModuleCurrentItem = 2131296383;
			
			// aapt resource value: 0x7f090080
			public const int txt_catalogModuleNextItem = 2131296384;
			
			// aapt resource value: 0x7f090099
			public const int txt_catalogModuleSubColoriLabel = 2131296409;
			
			// aapt resource value: 0x7f09007e
			public const int txt_catalogModuleprevItem = 2131296382;
			
			// aapt resource value: 0x7f090121
			public const int txt_contentModuleCurrentItem = 2131296545;
			
			// aapt resource value: 0x7f090122
			public const int txt_contentModuleNextItem = 2131296546;
			
			// aapt resource value: 0x7f090120
			public const int txt_contentModuleprevItem = 2131296544;
			
			// aapt resource value: 0x7f0902be
			public const int txt_videoGalleryModuleCurrentItem = 2131296958;
			
			// aapt resource value: 0x7f09027a
			public const int txtwebDate = 2131296890;
			
			// aapt resource value: 0x7f0902bc
			public const int videoGalleryModuleBgLayout = 2131296956;
			
			// aapt resource value: 0x7f0902bd
			public const int videoGalleryModuleContentLayoyt = 2131296957;
			
			// aapt resource value: 0x7f0902c1
			public const int videoView1 = 2131296961;
			
			// aapt resource value: 0x7f0902bb
			public const int videogallerydesc = 2131296955;
			
			// aapt resource value: 0x7f0902c0
			public const int videogallerylistview = 2131296960;
			
			// aapt resource value: 0x7f0902ba
			public const int videogalleryyoutubelink = 2131296954;
			
			// aapt resource value: 0x7f0901ec
			public const int viewTxtName = 2131296748;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			// aapt resource value: 0x7f060000
			public const int google_play_services_version = 2131099648;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int BasketModuleLayout = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int BasketModuleProductLine = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int BasketPopupLayout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int BasketStep1BottomLayout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int BasketStep2BottomLayout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int BasketStep3BottomLayout = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int BasketStep4BottomLayout = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int BasketStep5BottomLayout = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int CatalogModuleCategoryListLayout = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int CatalogModuleIndexPhotoLayout = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int CatalogModuleLayout = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int CatalogModuleListViewLayout = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int CatalogModulePagerLayout = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int CatalogModuleProductFragmentFieldLayout = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int CatalogModuleSubcategoryPagerContent = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int CatalogModuleSubcategoryPagerItem = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int CatalogSliderImgLayout = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int CatalogSubcategoryModuleLayout = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int com_facebook_friendpickerfragment = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int com_facebook_login_activity_layout = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int com_facebook_picker_activity_circle_row = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int com_facebook_picker_checkbox = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int com_facebook_picker_image = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int com_facebook_picker_list_row = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int com_facebook_picker_list_section_header = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int com_facebook_picker_search_box = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int com_facebook_picker_title_bar = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int com_facebook_picker_title_bar_stub = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int com_facebook_placepickerfragment = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int com_facebook_placepickerfragment_list_row = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int com_facebook_usersettingsfragment = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int ContactItemView = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int ContactMapLayout = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int ContactModuleCallListLayout = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int ContactModuleLayout = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int ContactNavigationLayout = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int ContactSocialItemLayout = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int ContentAddLayout = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int ContentAddViewPager = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int ContentLoaderLayout = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int ContentLoaderModulePagerLayout = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int DateAndTimePicker = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int EventsModuleLayout = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int EventsModulePagerItemLayout = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int EventsModuleSubcategoryLayout = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int EventsPopupConfirmationLayout = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int FullScreenGalleryFragmentLayout = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int FullScreenGalleryLayout = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int HomePageModuleLayout = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int LanguageSetupLayout = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int listViewContact = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int listViewContentLoader = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int LoadMoreFooter = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int LoginPageLayout = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int MyBasketHistoryLayout = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int MyBasketHistoryListviewLayout = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int NewsModuleItemAdapter = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int NewsModuleLayout = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int NewsModuleSubcategoryLayout = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int NewsModuleSubcategoryPagerItemLayout = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int NumberPickerLayout = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int OrderCatalogConfirmPopupLayout = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int OrderCatalogModuleBasketInflaterLine = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int OrderCatalogModuleBasketQuantity = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int OrderCatalogModuleLayout = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int OrderCatalogModuleListViewLayout = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int OrderCatalogModulePagerLayout = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int OrderCatalogModulePizzaTypesLine = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int OrderCatalogModuleProductFragmentFieldLayout = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int OrderCatalogModuleSubcategoryPagerItem = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int OrderCatalogSubcategoryModuleLayout = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int PageModuleLayout = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int PageModulePagerItemLayout = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int PhotoGaleryModuleLayout = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int PhotoGaleryPagerItemLayout = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int PhotoGalleryModulePagerSingleItemLayout = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int PopupContentLoaderLayout = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int PopupListLayout = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int ptrsharp_header = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int RegistrationPageLayout = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int ReportModuleContentLayout = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int ReqRepChatItemLvLayout = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int ReqRepChatLayout = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int RequestMapModuleLayout = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int RequestModuleContentLayout = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int RequestModuleLayout = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int RequestModulePagerLayout = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int SettingsModuleLayout = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int SettingsPopUp = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int SpinnerDropDownItem = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int SpinnerItem = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int SplashLayout = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int TopBarMenuLayout = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int topBarMenuListCell = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int VideoGalleryModuleAdapter = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int VideoGalleryModuleLayout = 2130903135;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f040045
			public const int app_id = 2130968645;
			
			// aapt resource value: 0x7f040041
			public const int app_name = 2130968641;
			
			// aapt resource value: 0x7f040001
			public const int auth_google_play_services_client_facebook_display_name = 2130968577;
			
			// aapt resource value: 0x7f040000
			public const int auth_google_play_services_client_google_display_name = 2130968576;
			
			// aapt resource value: 0x7f040042
			public const int cancelled = 2130968642;
			
			// aapt resource value: 0x7f040031
			public const int com_facebook_choose_friends = 2130968625;
			
			// aapt resource value: 0x7f040022
			public const int com_facebook_dialogloginactivity_ok_button = 2130968610;
			
			// aapt resource value: 0x7f040035
			public const int com_facebook_internet_permission_error_message = 2130968629;
			
			// aapt resource value: 0x7f040034
			public const int com_facebook_internet_permission_error_title = 2130968628;
			
			// aapt resource value: 0x7f040033
			public const int com_facebook_loading = 2130968627;
			
			// aapt resource value: 0x7f040028
			public const int com_facebook_loginview_cancel_action = 2130968616;
			
			// aapt resource value: 0x7f040024
			public const int com_facebook_loginview_log_in_button = 2130968612;
			
			// aapt resource value: 0x7f040027
			public const int com_facebook_loginview_log_out_action = 2130968615;
			
			// aapt resource value: 0x7f040023
			public const int com_facebook_loginview_log_out_button = 2130968611;
			
			// aapt resource value: 0x7f040025
			public const int com_facebook_loginview_logged_in_as = 2130968613;
			
			// aapt resource value: 0x7f040026
			public const int com_facebook_loginview_logged_in_using_facebook = 2130968614;
			
			// aapt resource value: 0x7f040029
			public const int com_facebook_logo_content_description = 2130968617;
			
			// aapt resource value: 0x7f040032
			public const int com_facebook_nearby = 2130968626;
			
			// aapt resource value: 0x7f040030
			public const int com_facebook_picker_done_button_text = 2130968624;
			
			// aapt resource value: 0x7f04002e
			public const int com_facebook_placepicker_subtitle_catetory_only_format = 2130968622;
			
			// aapt resource value: 0x7f04002d
			public const int com_facebook_placepicker_subtitle_format = 2130968621;
			
			// aapt resource value: 0x7f04002f
			public const int com_facebook_placepicker_subtitle_were_here_only_format = 2130968623;
			
			// aapt resource value: 0x7f040038
			public const int com_facebook_requesterror_password_changed = 2130968632;
			
			// aapt resource value: 0x7f04003a
			public const int com_facebook_requesterror_permissions = 2130968634;
			
			// aapt resource value: 0x7f040039
			public const int com_facebook_requesterror_reconnect = 2130968633;
			
			// aapt resource value: 0x7f040037
			public const int com_facebook_requesterror_relogin = 2130968631;
			
			// aapt resource value: 0x7f040036
			public const int com_facebook_requesterror_web_login = 2130968630;
			
			// aapt resource value: 0x7f04002a
			public const int com_facebook_usersettingsfragment_log_in_button = 2130968618;
			
			// aapt resource value: 0x7f04002b
			public const int com_facebook_usersettingsfragment_logged_in = 2130968619;
			
			// aapt resource value: 0x7f04002c
			public const int com_facebook_usersettingsfragment_not_logged_in = 2130968620;
			
			// aapt resource value: 0x7f040004
			public const int common_android_wear_notification_needs_update_text = 2130968580;
			
			// aapt resource value: 0x7f040011
			public const int common_android_wear_update_text = 2130968593;
			
			// aapt resource value: 0x7f04000f
			public const int common_android_wear_update_title = 2130968591;
			
			// aapt resource value: 0x7f04001f
			public const int common_google_play_services_api_unavailable_text = 2130968607;
			
			// aapt resource value: 0x7f04000d
			public const int common_google_play_services_enable_button = 2130968589;
			
			// aapt resource value: 0x7f04000c
			public const int common_google_play_services_enable_text = 2130968588;
			
			// aapt resource value: 0x7f04000b
			public const int common_google_play_services_enable_title = 2130968587;
			
			// aapt resource value: 0x7f040006
			public const int common_google_play_services_error_notification_requested_by_msg = 2130968582;
			
			// aapt resource value: 0x7f04000a
			public const int common_google_play_services_install_button = 2130968586;
			
			// aapt resource value: 0x7f040008
			public const int common_google_play_services_install_text_phone = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int common_google_play_services_install_text_tablet = 2130968585;
			
			// aapt resource value: 0x7f040007
			public const int common_google_play_services_install_title = 2130968583;
			
			// aapt resource value: 0x7f040017
			public const int common_google_play_services_invalid_account_text = 2130968599;
			
			// aapt resource value: 0x7f040016
			public const int common_google_play_services_invalid_account_title = 2130968598;
			
			// aapt resource value: 0x7f040005
			public const int common_google_play_services_needs_enabling_title = 2130968581;
			
			// aapt resource value: 0x7f040015
			public const int common_google_play_services_network_error_text = 2130968597;
			
			// aapt resource value: 0x7f040014
			public const int common_google_play_services_network_error_title = 2130968596;
			
			// aapt resource value: 0x7f040003
			public const int common_google_play_services_notification_needs_update_title = 2130968579;
			
			// aapt resource value: 0x7f040002
			public const int common_google_play_services_notification_ticker = 2130968578;
			
			// aapt resource value: 0x7f040021
			public const int common_google_play_services_sign_in_failed_text = 2130968609;
			
			// aapt resource value: 0x7f040020
			public const int common_google_play_services_sign_in_failed_title = 2130968608;
			
			// aapt resource value: 0x7f040018
			public const int common_google_play_services_unknown_issue = 2130968600;
			
			// aapt resource value: 0x7f04001a
			public const int common_google_play_services_unsupported_text = 2130968602;
			
			// aapt resource value: 0x7f040019
			public const int common_google_play_services_unsupported_title = 2130968601;
			
			// aapt resource value: 0x7f04001b
			public const int common_google_play_services_update_button = 2130968603;
			
			// aapt resource value: 0x7f040010
			public const int common_google_play_services_update_text = 2130968592;
			
			// aapt resource value: 0x7f04000e
			public const int common_google_play_services_update_title = 2130968590;
			
			// aapt resource value: 0x7f040013
			public const int common_google_play_services_updating_text = 2130968595;
			
			// aapt resource value: 0x7f040012
			public const int common_google_play_services_updating_title = 2130968594;
			
			// aapt resource value: 0x7f04001e
			public const int common_open_on_phone = 2130968606;
			
			// aapt resource value: 0x7f04001c
			public const int common_signin_button_text = 2130968604;
			
			// aapt resource value: 0x7f04001d
			public const int common_signin_button_text_long = 2130968605;
			
			// aapt resource value: 0x7f040049
			public const int error = 2130968649;
			
			// aapt resource value: 0x7f040040
			public const int hello = 2130968640;
			
			// aapt resource value: 0x7f040046
			public const int insights_api_key = 2130968646;
			
			// aapt resource value: 0x7f04003b
			public const int library_name = 2130968635;
			
			// aapt resource value: 0x7f040044
			public const int ok = 2130968644;
			
			// aapt resource value: 0x7f040043
			public const int permission_not_granted = 2130968643;
			
			// aapt resource value: 0x7f04003c
			public const int ptrsharp_pull_to_refresh = 2130968636;
			
			// aapt resource value: 0x7f04003e
			public const int ptrsharp_refreshing = 2130968638;
			
			// aapt resource value: 0x7f04003d
			public const int ptrsharp_release_to_refresh = 2130968637;
			
			// aapt resource value: 0x7f040050
			public const int registrationGenderFemale = 2130968656;
			
			// aapt resource value: 0x7f04004f
			public const int registrationGenderMale = 2130968655;
			
			// aapt resource value: 0x7f04004d
			public const int registrationTypeFacebook = 2130968653;
			
			// aapt resource value: 0x7f04004e
			public const int registrationTypeTalraFen = 2130968654;
			
			// aapt resource value: 0x7f04004a
			public const int status_install = 2130968650;
			
			// aapt resource value: 0x7f04004b
			public const int status_invite = 2130968651;
			
			// aapt resource value: 0x7f04004c
			public const int status_order = 2130968652;
			
			// aapt resource value: 0x7f040047
			public const int success = 2130968647;
			
			// aapt resource value: 0x7f040048
			public const int successfully_posted_post = 2130968648;
			
			// aapt resource value: 0x7f04003f
			public const int whiteblack = 2130968639;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f080002
			public const int HoloProgressMedium = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int Theme_Splash = 2131230723;
			
			// aapt resource value: 0x7f080000
			public const int com_facebook_loginview_default_style = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int com_facebook_loginview_silver_style = 2131230721;
			
			// aapt resource value: 0x7f080004
			public const int noAnimTheme = 2131230724;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Styleable {
			
			public static int[] LoadingImageView = new int[] {
					2130771984,
					2130771985,
					2130771986};
			
			public const int LoadingImageView_circleCrop = 2;
			
			public const int LoadingImageView_imageAspectRatio = 1;
			
			public const int LoadingImageView_imageAspectRatioAdjust = 0;
			
			public static int[] MapAttrs = new int[] {
					2130771968,
					2130771969,
					2130771970,
					2130771971,
					2130771972,
					2130771973,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979,
					2130771980,
					2130771981,
					2130771982,
					2130771983};
			
			public const int MapAttrs_cameraBearing = 1;
			
			public const int MapAttrs_cameraTargetLat = 2;
			
			public const int MapAttrs_cameraTargetLng = 3;
			
			public const int MapAttrs_cameraTilt = 4;
			
			public const int MapAttrs_cameraZoom = 5;
			
			public const int MapAttrs_liteMode = 6;
			
			public const int MapAttrs_mapType = 0;
			
			public const int MapAttrs_uiCompass = 7;
			
			public const int MapAttrs_uiMapToolbar = 15;
			
			public const int MapAttrs_uiRotateGestures = 8;
			
			public const int MapAttrs_uiScrollGestures = 9;
			
			public const int MapAttrs_uiTiltGestures = 10;
			
			public const int MapAttrs_uiZoomControls = 11;
			
			public const int MapAttrs_uiZoomGestures = 12;
			
			public const int MapAttrs_useViewLifecycle = 13;
			
			public const int MapAttrs_zOrderOnTop = 14;
			
			public static int[] PullToRefresharpWrapper = new int[] {
					2130772005,
					2130772006,
					2130772007,
					2130772008,
					2130772009,
					2130772010,
					2130772011,
					2130772012,
					2130772013,
					2130772014,
					2130772015,
					2130772016,
					2130772017};
			
			public const int PullToRefresharpWrapper_contentViewId = 1;
			
			public const int PullToRefresharpWrapper_fastScrollThumbWidth = 12;
			
			public const int PullToRefresharpWrapper_headerIconDrawable = 10;
			
			public const int PullToRefresharpWrapper_headerId = 0;
			
			public const int PullToRefresharpWrapper_headerTextColor = 9;
			
			public const int PullToRefresharpWrapper_ptrHeaderBackground = 8;
			
			public const int PullToRefresharpWrapper_pullDownProgressIndicatorId = 2;
			
			public const int PullToRefresharpWrapper_pullDownTension = 4;
			
			public const int PullToRefresharpWrapper_pullEnabled = 11;
			
			public const int PullToRefresharpWrapper_pullToRefreshText = 5;
			
			public const int PullToRefresharpWrapper_refreshingText = 7;
			
			public const int PullToRefresharpWrapper_releaseToRefreshText = 6;
			
			public const int PullToRefresharpWrapper_snapbackDuration = 3;
			
			public static int[] com_facebook_friend_picker_fragment = new int[] {
					2130771994};
			
			public const int com_facebook_friend_picker_fragment_multi_select = 0;
			
			public static int[] com_facebook_login_view = new int[] {
					2130771999,
					2130772000,
					2130772001,
					2130772002};
			
			public const int com_facebook_login_view_confirm_logout = 0;
			
			public const int com_facebook_login_view_fetch_user_info = 1;
			
			public const int com_facebook_login_view_login_text = 2;
			
			public const int com_facebook_login_view_logout_text = 3;
			
			public static int[] com_facebook_picker_fragment = new int[] {
					2130771987,
					2130771988,
					2130771989,
					2130771990,
					2130771991,
					2130771992,
					2130771993};
			
			public const int com_facebook_picker_fragment_done_button_background = 6;
			
			public const int com_facebook_picker_fragment_done_button_text = 4;
			
			public const int com_facebook_picker_fragment_extra_fields = 1;
			
			public const int com_facebook_picker_fragment_show_pictures = 0;
			
			public const int com_facebook_picker_fragment_show_title_bar = 2;
			
			public const int com_facebook_picker_fragment_title_bar_background = 5;
			
			public const int com_facebook_picker_fragment_title_text = 3;
			
			public static int[] com_facebook_place_picker_fragment = new int[] {
					2130771995,
					2130771996,
					2130771997,
					2130771998};
			
			public const int com_facebook_place_picker_fragment_radius_in_meters = 0;
			
			public const int com_facebook_place_picker_fragment_results_limit = 1;
			
			public const int com_facebook_place_picker_fragment_search_text = 2;
			
			public const int com_facebook_place_picker_fragment_show_search_box = 3;
			
			public static int[] com_facebook_profile_picture_view = new int[] {
					2130772003,
					2130772004};
			
			public const int com_facebook_profile_picture_view_is_cropped = 1;
			
			public const int com_facebook_profile_picture_view_preset_size = 0;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591

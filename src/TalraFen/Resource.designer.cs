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
		
		public class Animation {
			
			// aapt resource value: 0x7f0b0001
			public const int anim_slide_Right = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int fade = 2131427330;
			
			// aapt resource value: 0x7f0b0000
			public const int FadeIn = 2131427328;
			
			// aapt resource value: 0x7f0b0003
			public const int move_down = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int page_module_start_animation = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int pop_in_animation = 2131427333;
			
			// aapt resource value: 0x7f0b0006
			public const int right_to_left = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int test = 2131427335;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public class Animator {
			
			// aapt resource value: 0x7f0c0000
			public const int alpha = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int anim = 2131492865;
			
			static Animator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animator() {
			}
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
			
			// aapt resource value: 0x7f050030
			public const int actionbar_hl_color = 2131034160;
			
			// aapt resource value: 0x7f050031
			public const int app_base_dboard_active_bg = 2131034161;
			
			// aapt resource value: 0x7f050032
			public const int app_base_dboard_font = 2131034162;
			
			// aapt resource value: 0x7f050033
			public const int app_base_dboard_font_active = 2131034163;
			
			// aapt resource value: 0x7f050036
			public const int bar_notselected = 2131034166;
			
			// aapt resource value: 0x7f050037
			public const int bar_selected = 2131034167;
			
			// aapt resource value: 0x7f050034
			public const int barTextColor = 2131034164;
			
			// aapt resource value: 0x7f050035
			public const int barTextunselectedColor = 2131034165;
			
			// aapt resource value: 0x7f050020
			public const int bgColor = 2131034144;
			
			// aapt resource value: 0x7f050021
			public const int bgSubcategory = 2131034145;
			
			// aapt resource value: 0x7f050038
			public const int black = 2131034168;
			
			// aapt resource value: 0x7f05002d
			public const int BlackColor = 2131034157;
			
			// aapt resource value: 0x7f050039
			public const int blue = 2131034169;
			
			// aapt resource value: 0x7f05002e
			public const int BlueColor = 2131034158;
			
			// aapt resource value: 0x7f050015
			public const int btnDownColor = 2131034133;
			
			// aapt resource value: 0x7f050014
			public const int btnMainColor = 2131034132;
			
			// aapt resource value: 0x7f05001a
			public const int btndowncolor = 2131034138;
			
			// aapt resource value: 0x7f050019
			public const int btnmaincolor = 2131034137;
			
			// aapt resource value: 0x7f05003a
			public const int button_text = 2131034170;
			
			// aapt resource value: 0x7f05003b
			public const int button_text_selected = 2131034171;
			
			// aapt resource value: 0x7f05003c
			public const int callUsBottomColor = 2131034172;
			
			// aapt resource value: 0x7f05003d
			public const int color12 = 2131034173;
			
			// aapt resource value: 0x7f05003e
			public const int color4 = 2131034174;
			
			// aapt resource value: 0x7f05003f
			public const int color6 = 2131034175;
			
			// aapt resource value: 0x7f050040
			public const int colorBottomBarMain = 2131034176;
			
			// aapt resource value: 0x7f050041
			public const int colorPrimary = 2131034177;
			
			// aapt resource value: 0x7f050042
			public const int colorWhite = 2131034178;
			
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
			
			// aapt resource value: 0x7f05002f
			public const int DarkBlueSelectColor = 2131034159;
			
			// aapt resource value: 0x7f050043
			public const int footer_text = 2131034179;
			
			// aapt resource value: 0x7f050044
			public const int footer_text_selected = 2131034180;
			
			// aapt resource value: 0x7f050045
			public const int generic_orange = 2131034181;
			
			// aapt resource value: 0x7f050046
			public const int gray_page = 2131034182;
			
			// aapt resource value: 0x7f050047
			public const int home_page_module_menu_text = 2131034183;
			
			// aapt resource value: 0x7f050048
			public const int home_page_module_menu_text_selected = 2131034184;
			
			// aapt resource value: 0x7f050028
			public const int homePageButtonDefault = 2131034152;
			
			// aapt resource value: 0x7f050029
			public const int homePageButtonPressed = 2131034153;
			
			// aapt resource value: 0x7f050017
			public const int lblBasketScreen = 2131034135;
			
			// aapt resource value: 0x7f05001c
			public const int lblbasketscreen = 2131034140;
			
			// aapt resource value: 0x7f050049
			public const int lightAzure = 2131034185;
			
			// aapt resource value: 0x7f050027
			public const int lightGray = 2131034151;
			
			// aapt resource value: 0x7f05004d
			public const int main_buttons_color_1 = 2131034189;
			
			// aapt resource value: 0x7f05004e
			public const int main_buttons_color_2 = 2131034190;
			
			// aapt resource value: 0x7f05004b
			public const int mainBackgourndColor = 2131034187;
			
			// aapt resource value: 0x7f05004a
			public const int mainBLUETEXT = 2131034186;
			
			// aapt resource value: 0x7f05004c
			public const int mainColor = 2131034188;
			
			// aapt resource value: 0x7f050013
			public const int menuColor = 2131034131;
			
			// aapt resource value: 0x7f050018
			public const int menucolor = 2131034136;
			
			// aapt resource value: 0x7f05004f
			public const int nav_norm_font_color = 2131034191;
			
			// aapt resource value: 0x7f050050
			public const int nav_sel_font_color = 2131034192;
			
			// aapt resource value: 0x7f050051
			public const int nrColor = 2131034193;
			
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
			
			// aapt resource value: 0x7f050052
			public const int selectedMenuTextColor = 2131034194;
			
			// aapt resource value: 0x7f05002a
			public const int settingsCheckboxDefaultTextColor = 2131034154;
			
			// aapt resource value: 0x7f050025
			public const int submenuColor = 2131034149;
			
			// aapt resource value: 0x7f050053
			public const int tab_off_color = 2131034195;
			
			// aapt resource value: 0x7f050054
			public const int tab_on_color = 2131034196;
			
			// aapt resource value: 0x7f050016
			public const int tableCellColor = 2131034134;
			
			// aapt resource value: 0x7f05001b
			public const int tablecellcolor = 2131034139;
			
			// aapt resource value: 0x7f050055
			public const int the_grey = 2131034197;
			
			// aapt resource value: 0x7f050056
			public const int the_white = 2131034198;
			
			// aapt resource value: 0x7f050057
			public const int timerBackColor = 2131034199;
			
			// aapt resource value: 0x7f050058
			public const int timerFrontColor = 2131034200;
			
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
			
			// aapt resource value: 0x7f050059
			public const int unselectedMenuTextColor = 2131034201;
			
			// aapt resource value: 0x7f05005a
			public const int white = 2131034202;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Dimension {
			
			// aapt resource value: 0x7f07001c
			public const int appCatalogTitleFontSize = 2131165212;
			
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
			
			// aapt resource value: 0x7f07001d
			public const int export_window_width = 2131165213;
			
			// aapt resource value: 0x7f07000c
			public const int fastscroll_thumb_width = 2131165196;
			
			// aapt resource value: 0x7f07001e
			public const int fontSizeJustifiedTextCatalog = 2131165214;
			
			// aapt resource value: 0x7f07001f
			public const int homePageModuelButtonFontSize = 2131165215;
			
			// aapt resource value: 0x7f070020
			public const int homePageModuelButtonImageMarginsTopBottom = 2131165216;
			
			// aapt resource value: 0x7f070021
			public const int homePageModuelButtonTextMarginBottom = 2131165217;
			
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
			
			// aapt resource value: 0x7f070023
			public const int menu_logo_popup_width = 2131165219;
			
			// aapt resource value: 0x7f070024
			public const int menu_width = 2131165220;
			
			// aapt resource value: 0x7f070022
			public const int menuSlider = 2131165218;
			
			// aapt resource value: 0x7f070015
			public const int paddingChat = 2131165205;
			
			// aapt resource value: 0x7f070028
			public const int popup_width = 2131165224;
			
			// aapt resource value: 0x7f07000f
			public const int popupmenutop = 2131165199;
			
			// aapt resource value: 0x7f070025
			public const int popUpMenuWidth = 2131165221;
			
			// aapt resource value: 0x7f070026
			public const int popUpmenuWidthSize = 2131165222;
			
			// aapt resource value: 0x7f070027
			public const int popupWidth = 2131165223;
			
			// aapt resource value: 0x7f07001a
			public const int settingsCheckboxTextSize = 2131165210;
			
			// aapt resource value: 0x7f070029
			public const int side_menu_width = 2131165225;
			
			// aapt resource value: 0x7f07002a
			public const int slplashBallHeigth = 2131165226;
			
			// aapt resource value: 0x7f07002b
			public const int slplashBallLandingPos = 2131165227;
			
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
			
			// aapt resource value: 0x7f07002c
			public const int textSizeSmaller = 2131165228;
			
			// aapt resource value: 0x7f07002e
			public const int top_menu_width = 2131165230;
			
			// aapt resource value: 0x7f07002d
			public const int topLeftMenuWidth = 2131165229;
			
			// aapt resource value: 0x7f07001b
			public const int TopMenuWidth = 2131165211;
			
			// aapt resource value: 0x7f07002f
			public const int total_menu_width = 2131165231;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f02014b
			public const int add = 2130837835;
			
			// aapt resource value: 0x7f020000
			public const int answerGalleryIconSelector = 2130837504;
			
			// aapt resource value: 0x7f02014c
			public const int background_menu = 2130837836;
			
			// aapt resource value: 0x7f02014d
			public const int background_page_module = 2130837837;
			
			// aapt resource value: 0x7f020150
			public const int basket_moduleimg = 2130837840;
			
			// aapt resource value: 0x7f020151
			public const int basket_moduleselected = 2130837841;
			
			// aapt resource value: 0x7f02014e
			public const int basketBarMyBasketEn = 2130837838;
			
			// aapt resource value: 0x7f02014f
			public const int basketBarMyBasketIt = 2130837839;
			
			// aapt resource value: 0x7f020152
			public const int bg_dboard = 2130837842;
			
			// aapt resource value: 0x7f020153
			public const int bot_selector = 2130837843;
			
			// aapt resource value: 0x7f020154
			public const int bottom_bar_button_border = 2130837844;
			
			// aapt resource value: 0x7f020155
			public const int bottom_bar_icon_catalog_blue = 2130837845;
			
			// aapt resource value: 0x7f020156
			public const int bottom_bar_icon_catalog_white = 2130837846;
			
			// aapt resource value: 0x7f020157
			public const int bottom_bar_icon_contact_blue = 2130837847;
			
			// aapt resource value: 0x7f020158
			public const int bottom_bar_icon_contact_white = 2130837848;
			
			// aapt resource value: 0x7f020159
			public const int bottom_bar_icon_events_blue = 2130837849;
			
			// aapt resource value: 0x7f02015a
			public const int bottom_bar_icon_events_white = 2130837850;
			
			// aapt resource value: 0x7f02015b
			public const int bottom_bar_icon_news_blue = 2130837851;
			
			// aapt resource value: 0x7f02015c
			public const int bottom_bar_icon_news_white = 2130837852;
			
			// aapt resource value: 0x7f02015d
			public const int bottom_bar_icon_page_blue = 2130837853;
			
			// aapt resource value: 0x7f02015e
			public const int bottom_bar_ribbon_white = 2130837854;
			
			// aapt resource value: 0x7f02015f
			public const int bottom_menu_contatti = 2130837855;
			
			// aapt resource value: 0x7f020160
			public const int bottom_menu_notizie = 2130837856;
			
			// aapt resource value: 0x7f020161
			public const int bottom_menu_preventivi = 2130837857;
			
			// aapt resource value: 0x7f020162
			public const int bottom_menu_siti_ordinazioni = 2130837858;
			
			// aapt resource value: 0x7f020163
			public const int bottombar_bkg = 2130837859;
			
			// aapt resource value: 0x7f020164
			public const int bottombar_selector = 2130837860;
			
			// aapt resource value: 0x7f020165
			public const int calendar = 2130837861;
			
			// aapt resource value: 0x7f020168
			public const int calendar_selected = 2130837864;
			
			// aapt resource value: 0x7f020166
			public const int calendarIcon = 2130837862;
			
			// aapt resource value: 0x7f020167
			public const int calendarIconSelected = 2130837863;
			
			// aapt resource value: 0x7f020169
			public const int catalog = 2130837865;
			
			// aapt resource value: 0x7f02016d
			public const int catalog_btn = 2130837869;
			
			// aapt resource value: 0x7f02016e
			public const int catalog_btn_selected = 2130837870;
			
			// aapt resource value: 0x7f02016f
			public const int catalog_categories_btn = 2130837871;
			
			// aapt resource value: 0x7f020170
			public const int catalog_icon_sel = 2130837872;
			
			// aapt resource value: 0x7f020171
			public const int catalog_sel = 2130837873;
			
			// aapt resource value: 0x7f020172
			public const int catalog_selected = 2130837874;
			
			// aapt resource value: 0x7f020173
			public const int cataloghi_icon = 2130837875;
			
			// aapt resource value: 0x7f020174
			public const int cataloghi_icon_selected = 2130837876;
			
			// aapt resource value: 0x7f02016a
			public const int catalogIconSelected = 2130837866;
			
			// aapt resource value: 0x7f02016b
			public const int catalogOff = 2130837867;
			
			// aapt resource value: 0x7f02016c
			public const int catalogOn = 2130837868;
			
			// aapt resource value: 0x7f020175
			public const int ccicon = 2130837877;
			
			// aapt resource value: 0x7f020176
			public const int ccicon_grey = 2130837878;
			
			// aapt resource value: 0x7f020177
			public const int cicon = 2130837879;
			
			// aapt resource value: 0x7f020178
			public const int cicon_grey = 2130837880;
			
			// aapt resource value: 0x7f020179
			public const int comanda_blue_56 = 2130837881;
			
			// aapt resource value: 0x7f02017a
			public const int comanda_white_56 = 2130837882;
			
			// aapt resource value: 0x7f02017d
			public const int contact_android = 2130837885;
			
			// aapt resource value: 0x7f02017e
			public const int contact_android_selected = 2130837886;
			
			// aapt resource value: 0x7f02017f
			public const int contact_btn = 2130837887;
			
			// aapt resource value: 0x7f020180
			public const int contact_btn_selected = 2130837888;
			
			// aapt resource value: 0x7f020181
			public const int contact_icon_sel = 2130837889;
			
			// aapt resource value: 0x7f02017b
			public const int contactOff = 2130837883;
			
			// aapt resource value: 0x7f02017c
			public const int contactOn = 2130837884;
			
			// aapt resource value: 0x7f020182
			public const int contacts = 2130837890;
			
			// aapt resource value: 0x7f020185
			public const int contacts_sel = 2130837893;
			
			// aapt resource value: 0x7f020183
			public const int contactsIcon = 2130837891;
			
			// aapt resource value: 0x7f020184
			public const int contactsIconSelected = 2130837892;
			
			// aapt resource value: 0x7f020186
			public const int contatti_icon = 2130837894;
			
			// aapt resource value: 0x7f020187
			public const int contatti_icon_selected = 2130837895;
			
			// aapt resource value: 0x7f020188
			public const int default_image = 2130837896;
			
			// aapt resource value: 0x7f020189
			public const int defect_blue_56 = 2130837897;
			
			// aapt resource value: 0x7f02018a
			public const int defect_white_56 = 2130837898;
			
			// aapt resource value: 0x7f02018b
			public const int dot_selected = 2130837899;
			
			// aapt resource value: 0x7f02018c
			public const int ecicon = 2130837900;
			
			// aapt resource value: 0x7f02018d
			public const int ecicon_grey = 2130837901;
			
			// aapt resource value: 0x7f02018e
			public const int eicon = 2130837902;
			
			// aapt resource value: 0x7f02018f
			public const int eicon_grey = 2130837903;
			
			// aapt resource value: 0x7f020190
			public const int event_icon_sel = 2130837904;
			
			// aapt resource value: 0x7f020191
			public const int eventi_icon = 2130837905;
			
			// aapt resource value: 0x7f020192
			public const int eventi_icon_selected = 2130837906;
			
			// aapt resource value: 0x7f020193
			public const int events = 2130837907;
			
			// aapt resource value: 0x7f020196
			public const int events_btn = 2130837910;
			
			// aapt resource value: 0x7f020197
			public const int events_btn_selected = 2130837911;
			
			// aapt resource value: 0x7f020198
			public const int events_sel = 2130837912;
			
			// aapt resource value: 0x7f020194
			public const int eventsOff = 2130837908;
			
			// aapt resource value: 0x7f020195
			public const int eventsOn = 2130837909;
			
			// aapt resource value: 0x7f020199
			public const int fasher = 2130837913;
			
			// aapt resource value: 0x7f02019a
			public const int fotografii_blue_56 = 2130837914;
			
			// aapt resource value: 0x7f02019b
			public const int fotografii_white_56 = 2130837915;
			
			// aapt resource value: 0x7f02019c
			public const int gallery = 2130837916;
			
			// aapt resource value: 0x7f02019f
			public const int gallery_icon_sel = 2130837919;
			
			// aapt resource value: 0x7f0201a0
			public const int gallery_selected = 2130837920;
			
			// aapt resource value: 0x7f02019d
			public const int galleryOff = 2130837917;
			
			// aapt resource value: 0x7f02019e
			public const int galleryOn = 2130837918;
			
			// aapt resource value: 0x7f0201a1
			public const int gicon = 2130837921;
			
			// aapt resource value: 0x7f0201a2
			public const int gicon_grey = 2130837922;
			
			// aapt resource value: 0x7f0201a3
			public const int home_bottom_border = 2130837923;
			
			// aapt resource value: 0x7f0201a4
			public const int home_catalog_icon = 2130837924;
			
			// aapt resource value: 0x7f0201a5
			public const int home_contact_icon = 2130837925;
			
			// aapt resource value: 0x7f0201a6
			public const int home_event_icon = 2130837926;
			
			// aapt resource value: 0x7f0201a7
			public const int home_gallery_icon = 2130837927;
			
			// aapt resource value: 0x7f0201a8
			public const int home_news_icon = 2130837928;
			
			// aapt resource value: 0x7f0201a9
			public const int home_page_icon = 2130837929;
			
			// aapt resource value: 0x7f0201aa
			public const int homepage_btn_cat_simp = 2130837930;
			
			// aapt resource value: 0x7f0201ab
			public const int homepage_btn_drwbl_ps = 2130837931;
			
			// aapt resource value: 0x7f0201ac
			public const int homepage_btn_eventi_org = 2130837932;
			
			// aapt resource value: 0x7f0201ad
			public const int homepage_btn_foto_ps = 2130837933;
			
			// aapt resource value: 0x7f0201ae
			public const int homepage_btn_invita_un_amico = 2130837934;
			
			// aapt resource value: 0x7f0201af
			public const int ic_bar_calendar = 2130837935;
			
			// aapt resource value: 0x7f0201b0
			public const int ic_bar_catalog = 2130837936;
			
			// aapt resource value: 0x7f0201b1
			public const int ic_bar_contact = 2130837937;
			
			// aapt resource value: 0x7f0201b2
			public const int ic_bar_news = 2130837938;
			
			// aapt resource value: 0x7f0201b3
			public const int ic_bar_order = 2130837939;
			
			// aapt resource value: 0x7f0201b4
			public const int ic_bar_page = 2130837940;
			
			// aapt resource value: 0x7f0201b5
			public const int ic_bar_photos = 2130837941;
			
			// aapt resource value: 0x7f0201b6
			public const int ic_bar_report = 2130837942;
			
			// aapt resource value: 0x7f0201b7
			public const int ic_bar_whitecalendar = 2130837943;
			
			// aapt resource value: 0x7f0201b8
			public const int ic_bar_whitecatalog = 2130837944;
			
			// aapt resource value: 0x7f0201b9
			public const int ic_bar_whitecontact = 2130837945;
			
			// aapt resource value: 0x7f0201ba
			public const int ic_bar_whitenews = 2130837946;
			
			// aapt resource value: 0x7f0201bb
			public const int ic_bar_whiteorder = 2130837947;
			
			// aapt resource value: 0x7f0201bc
			public const int ic_bar_whitepage = 2130837948;
			
			// aapt resource value: 0x7f0201bd
			public const int ic_bar_whitephotos = 2130837949;
			
			// aapt resource value: 0x7f0201be
			public const int ic_bar_whitereport = 2130837950;
			
			// aapt resource value: 0x7f0201bf
			public const int ic_dot_green_selected = 2130837951;
			
			// aapt resource value: 0x7f0201c0
			public const int ic_launcher = 2130837952;
			
			// aapt resource value: 0x7f0201c1
			public const int ico_dboard_cart = 2130837953;
			
			// aapt resource value: 0x7f0201c2
			public const int ico_dboard_cart_on = 2130837954;
			
			// aapt resource value: 0x7f0201c3
			public const int ico_dboard_catalog = 2130837955;
			
			// aapt resource value: 0x7f0201c4
			public const int ico_dboard_catalog_on = 2130837956;
			
			// aapt resource value: 0x7f0201c5
			public const int ico_dboard_contact = 2130837957;
			
			// aapt resource value: 0x7f0201c6
			public const int ico_dboard_contact_on = 2130837958;
			
			// aapt resource value: 0x7f0201c7
			public const int ico_dboard_events = 2130837959;
			
			// aapt resource value: 0x7f0201c8
			public const int ico_dboard_events_on = 2130837960;
			
			// aapt resource value: 0x7f0201c9
			public const int ico_dboard_news = 2130837961;
			
			// aapt resource value: 0x7f0201ca
			public const int ico_dboard_news_on = 2130837962;
			
			// aapt resource value: 0x7f0201cb
			public const int ico_dboard_pages = 2130837963;
			
			// aapt resource value: 0x7f0201cc
			public const int ico_dboard_pages_on = 2130837964;
			
			// aapt resource value: 0x7f0201cd
			public const int ico_dboard_photos = 2130837965;
			
			// aapt resource value: 0x7f0201ce
			public const int ico_dboard_photos_on = 2130837966;
			
			// aapt resource value: 0x7f0201cf
			public const int ico_dboard_rr = 2130837967;
			
			// aapt resource value: 0x7f0201d0
			public const int ico_dboard_rr_on = 2130837968;
			
			// aapt resource value: 0x7f0201d2
			public const int icon_photos = 2130837970;
			
			// aapt resource value: 0x7f0201d3
			public const int icon_photos_selected = 2130837971;
			
			// aapt resource value: 0x7f0201d4
			public const int icon_shopping = 2130837972;
			
			// aapt resource value: 0x7f0201d5
			public const int icon_shopping_selected = 2130837973;
			
			// aapt resource value: 0x7f0201d1
			public const int iconZero = 2130837969;
			
			// aapt resource value: 0x7f0201d6
			public const int idx_2 = 2130837974;
			
			// aapt resource value: 0x7f0201d7
			public const int image_placeholder_landscape = 2130837975;
			
			// aapt resource value: 0x7f0201d8
			public const int lang_btn_requestAndReport_selected = 2130837976;
			
			// aapt resource value: 0x7f0201d9
			public const int list_images_icon_selected = 2130837977;
			
			// aapt resource value: 0x7f0201da
			public const int menu_address_icon = 2130837978;
			
			// aapt resource value: 0x7f0201db
			public const int menu_calendar_icon = 2130837979;
			
			// aapt resource value: 0x7f0201dc
			public const int menu_catalog = 2130837980;
			
			// aapt resource value: 0x7f0201dd
			public const int menu_catalog_selected = 2130837981;
			
			// aapt resource value: 0x7f0201de
			public const int menu_email_icon = 2130837982;
			
			// aapt resource value: 0x7f0201df
			public const int menu_event = 2130837983;
			
			// aapt resource value: 0x7f0201e0
			public const int menu_event_selected = 2130837984;
			
			// aapt resource value: 0x7f0201e1
			public const int menu_invite_icon = 2130837985;
			
			// aapt resource value: 0x7f0201e2
			public const int menu_mail = 2130837986;
			
			// aapt resource value: 0x7f0201e3
			public const int menu_mail_selected = 2130837987;
			
			// aapt resource value: 0x7f0201e4
			public const int menu_news = 2130837988;
			
			// aapt resource value: 0x7f0201e5
			public const int menu_news_icon = 2130837989;
			
			// aapt resource value: 0x7f0201e6
			public const int menu_news_selected = 2130837990;
			
			// aapt resource value: 0x7f0201e7
			public const int menu_order_catalog = 2130837991;
			
			// aapt resource value: 0x7f0201e8
			public const int menu_order_catalog_selected = 2130837992;
			
			// aapt resource value: 0x7f0201e9
			public const int menu_order_icon = 2130837993;
			
			// aapt resource value: 0x7f0201ea
			public const int menu_page = 2130837994;
			
			// aapt resource value: 0x7f0201eb
			public const int menu_page_icon = 2130837995;
			
			// aapt resource value: 0x7f0201ec
			public const int menu_page_selected = 2130837996;
			
			// aapt resource value: 0x7f0201ed
			public const int menu_photo = 2130837997;
			
			// aapt resource value: 0x7f0201ee
			public const int menu_photo_icon = 2130837998;
			
			// aapt resource value: 0x7f0201ef
			public const int menu_photo_selected = 2130837999;
			
			// aapt resource value: 0x7f0201f0
			public const int menu_request_event_icon = 2130838000;
			
			// aapt resource value: 0x7f0201f1
			public const int menu_request_report = 2130838001;
			
			// aapt resource value: 0x7f0201f2
			public const int menu_request_report_selected = 2130838002;
			
			// aapt resource value: 0x7f0201f3
			public const int menu_settings_icon = 2130838003;
			
			// aapt resource value: 0x7f0201f4
			public const int middle_button_selector = 2130838004;
			
			// aapt resource value: 0x7f0201f5
			public const int model_page_animation = 2130838005;
			
			// aapt resource value: 0x7f020139
			public const int Module_Contacts = 2130837817;
			
			// aapt resource value: 0x7f02013a
			public const int Module_Contacts_HL = 2130837818;
			
			// aapt resource value: 0x7f02013b
			public const int Module_Events = 2130837819;
			
			// aapt resource value: 0x7f02013c
			public const int Module_Events_HL = 2130837820;
			
			// aapt resource value: 0x7f02013d
			public const int Module_News = 2130837821;
			
			// aapt resource value: 0x7f02013e
			public const int Module_News_HL = 2130837822;
			
			// aapt resource value: 0x7f02013f
			public const int Module_Order = 2130837823;
			
			// aapt resource value: 0x7f020140
			public const int Module_Order_HL = 2130837824;
			
			// aapt resource value: 0x7f020141
			public const int Module_Page = 2130837825;
			
			// aapt resource value: 0x7f020142
			public const int Module_Page_HL = 2130837826;
			
			// aapt resource value: 0x7f020143
			public const int Module_Photos = 2130837827;
			
			// aapt resource value: 0x7f020144
			public const int Module_Photos_HL = 2130837828;
			
			// aapt resource value: 0x7f020145
			public const int Module_Request = 2130837829;
			
			// aapt resource value: 0x7f020146
			public const int Module_Request_HL = 2130837830;
			
			// aapt resource value: 0x7f020147
			public const int Module_Store = 2130837831;
			
			// aapt resource value: 0x7f020148
			public const int Module_Store_HL = 2130837832;
			
			// aapt resource value: 0x7f0201f6
			public const int muyonbottommenubkg = 2130838006;
			
			// aapt resource value: 0x7f0201f7
			public const int mybasket_open_en = 2130838007;
			
			// aapt resource value: 0x7f0201f8
			public const int mybasket_open_it = 2130838008;
			
			// aapt resource value: 0x7f0201f9
			public const int news = 2130838009;
			
			// aapt resource value: 0x7f0201fd
			public const int news_btn = 2130838013;
			
			// aapt resource value: 0x7f0201fe
			public const int news_btn_selected = 2130838014;
			
			// aapt resource value: 0x7f0201ff
			public const int news_icon = 2130838015;
			
			// aapt resource value: 0x7f020200
			public const int news_icon_sel = 2130838016;
			
			// aapt resource value: 0x7f020201
			public const int news_icon_selected = 2130838017;
			
			// aapt resource value: 0x7f020202
			public const int news_sel = 2130838018;
			
			// aapt resource value: 0x7f020203
			public const int news_selected = 2130838019;
			
			// aapt resource value: 0x7f0201fa
			public const int newsIconSelected = 2130838010;
			
			// aapt resource value: 0x7f0201fb
			public const int newsOff = 2130838011;
			
			// aapt resource value: 0x7f0201fc
			public const int newsOn = 2130838012;
			
			// aapt resource value: 0x7f020204
			public const int nicon = 2130838020;
			
			// aapt resource value: 0x7f020205
			public const int nicon_grey = 2130838021;
			
			// aapt resource value: 0x7f020206
			public const int noimage = 2130838022;
			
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
			
			// aapt resource value: 0x7f020207
			public const int order = 2130838023;
			
			// aapt resource value: 0x7f02020a
			public const int order_btn = 2130838026;
			
			// aapt resource value: 0x7f02020b
			public const int order_btn_selected = 2130838027;
			
			// aapt resource value: 0x7f02020c
			public const int order_icon_sel = 2130838028;
			
			// aapt resource value: 0x7f02020d
			public const int order_sel = 2130838029;
			
			// aapt resource value: 0x7f020208
			public const int orderOff = 2130838024;
			
			// aapt resource value: 0x7f020209
			public const int orderOn = 2130838025;
			
			// aapt resource value: 0x7f02020f
			public const int orders_icon = 2130838031;
			
			// aapt resource value: 0x7f02020e
			public const int ordersIconSelected = 2130838030;
			
			// aapt resource value: 0x7f020210
			public const int page = 2130838032;
			
			// aapt resource value: 0x7f020213
			public const int page_btn = 2130838035;
			
			// aapt resource value: 0x7f020214
			public const int page_btn_selected = 2130838036;
			
			// aapt resource value: 0x7f020215
			public const int page_icon_sel = 2130838037;
			
			// aapt resource value: 0x7f020216
			public const int page_selected = 2130838038;
			
			// aapt resource value: 0x7f020211
			public const int pageIcon = 2130838033;
			
			// aapt resource value: 0x7f020212
			public const int pageIconSelected = 2130838034;
			
			// aapt resource value: 0x7f020217
			public const int pagesOff = 2130838039;
			
			// aapt resource value: 0x7f020218
			public const int pagesOn = 2130838040;
			
			// aapt resource value: 0x7f020219
			public const int pagina_icon = 2130838041;
			
			// aapt resource value: 0x7f02021a
			public const int pagina_icon_selected = 2130838042;
			
			// aapt resource value: 0x7f02021b
			public const int photo_gallery = 2130838043;
			
			// aapt resource value: 0x7f02021c
			public const int photo_gallery_sel = 2130838044;
			
			// aapt resource value: 0x7f02021d
			public const int photos_btn = 2130838045;
			
			// aapt resource value: 0x7f02021e
			public const int photos_btn_selected = 2130838046;
			
			// aapt resource value: 0x7f02021f
			public const int picon = 2130838047;
			
			// aapt resource value: 0x7f020220
			public const int picon_grey = 2130838048;
			
			// aapt resource value: 0x7f020221
			public const int placeholder_planet_empty = 2130838049;
			
			// aapt resource value: 0x7f020222
			public const int quotationsIcon = 2130838050;
			
			// aapt resource value: 0x7f020223
			public const int quotationsIconSelected = 2130838051;
			
			// aapt resource value: 0x7f020224
			public const int report_requestmoduleimg = 2130838052;
			
			// aapt resource value: 0x7f020225
			public const int report_requestmoduleselected = 2130838053;
			
			// aapt resource value: 0x7f020226
			public const int request = 2130838054;
			
			// aapt resource value: 0x7f020229
			public const int request_icon = 2130838057;
			
			// aapt resource value: 0x7f02022a
			public const int request_icon_sel = 2130838058;
			
			// aapt resource value: 0x7f02022b
			public const int request_report_btn = 2130838059;
			
			// aapt resource value: 0x7f02022c
			public const int request_report_btn_selected = 2130838060;
			
			// aapt resource value: 0x7f02022d
			public const int request_sel = 2130838061;
			
			// aapt resource value: 0x7f020227
			public const int requestOff = 2130838055;
			
			// aapt resource value: 0x7f020228
			public const int requestOn = 2130838056;
			
			// aapt resource value: 0x7f02022e
			public const int richiesta_icon = 2130838062;
			
			// aapt resource value: 0x7f02022f
			public const int richiesta_icon_selected = 2130838063;
			
			// aapt resource value: 0x7f020230
			public const int round_preview = 2130838064;
			
			// aapt resource value: 0x7f020231
			public const int rricon = 2130838065;
			
			// aapt resource value: 0x7f020232
			public const int rricon_grey = 2130838066;
			
			// aapt resource value: 0x7f020233
			public const int selection_shadow_droid = 2130838067;
			
			// aapt resource value: 0x7f020234
			public const int selector_bottom_bar = 2130838068;
			
			// aapt resource value: 0x7f020235
			public const int shoping_cart = 2130838069;
			
			// aapt resource value: 0x7f020236
			public const int slide_fade_in = 2130838070;
			
			// aapt resource value: 0x7f020237
			public const int slider_current_index_icon = 2130838071;
			
			// aapt resource value: 0x7f020238
			public const int social_fb = 2130838072;
			
			// aapt resource value: 0x7f020239
			public const int social_instagram = 2130838073;
			
			// aapt resource value: 0x7f02023a
			public const int social_it = 2130838074;
			
			// aapt resource value: 0x7f02023b
			public const int social_pint = 2130838075;
			
			// aapt resource value: 0x7f02023c
			public const int social_twitter = 2130838076;
			
			// aapt resource value: 0x7f02023d
			public const int social_youtube = 2130838077;
			
			// aapt resource value: 0x7f02023f
			public const int tab_icon_contacts_icon_normal = 2130838079;
			
			// aapt resource value: 0x7f020240
			public const int tab_icon_contacts_icon_selected = 2130838080;
			
			// aapt resource value: 0x7f020241
			public const int tab_icon_request_n_report_icon_normal = 2130838081;
			
			// aapt resource value: 0x7f020242
			public const int tabbg = 2130838082;
			
			// aapt resource value: 0x7f020243
			public const int tabs_icon_catalog_icon_normal = 2130838083;
			
			// aapt resource value: 0x7f020244
			public const int tabs_icon_catalog_icon_selected = 2130838084;
			
			// aapt resource value: 0x7f020245
			public const int tabs_icon_events_icon_normal = 2130838085;
			
			// aapt resource value: 0x7f020246
			public const int tabs_icon_events_icon_selected = 2130838086;
			
			// aapt resource value: 0x7f020247
			public const int tabs_icon_order_icon_normal = 2130838087;
			
			// aapt resource value: 0x7f020248
			public const int tabs_icon_order_icon_selected = 2130838088;
			
			// aapt resource value: 0x7f020249
			public const int tabs_icon_page_icon_normal = 2130838089;
			
			// aapt resource value: 0x7f02024a
			public const int tabs_icon_page_icon_selected = 2130838090;
			
			// aapt resource value: 0x7f02024b
			public const int tabs_icon_photos_icon_normal = 2130838091;
			
			// aapt resource value: 0x7f02024c
			public const int tabs_icon_photos_icon_selected = 2130838092;
			
			// aapt resource value: 0x7f02023e
			public const int tabSelector = 2130838078;
			
			// aapt resource value: 0x7f02024d
			public const int text = 2130838093;
			
			// aapt resource value: 0x7f02024e
			public const int text_sel = 2130838094;
			
			// aapt resource value: 0x7f02024f
			public const int tgb_icon_news_icon_normal = 2130838095;
			
			// aapt resource value: 0x7f020250
			public const int tgb_icon_news_icon_selected = 2130838096;
			
			// aapt resource value: 0x7f020251
			public const int timeline_number_active = 2130838097;
			
			// aapt resource value: 0x7f020252
			public const int toolbarmenubtn = 2130838098;
			
			// aapt resource value: 0x7f020149
			public const int UploadIcon = 2130837833;
			
			// aapt resource value: 0x7f02014a
			public const int UploadIconSelected = 2130837834;
			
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
			
			// aapt resource value: 0x7f0902de
			public const int adeedtxt2 = 2131296990;
			
			// aapt resource value: 0x7f0902df
			public const int backbutton = 2131296991;
			
			// aapt resource value: 0x7f090291
			public const int BarRequest = 2131296913;
			
			// aapt resource value: 0x7f0902e0
			public const int basketConfirmBtn = 2131296992;
			
			// aapt resource value: 0x7f0902e1
			public const int basketHistoryListView = 2131296993;
			
			// aapt resource value: 0x7f0902c2
			public const int BasketHistoryModuleSelectedLayout = 2131296962;
			
			// aapt resource value: 0x7f0902e2
			public const int basketItemName = 2131296994;
			
			// aapt resource value: 0x7f0902e3
			public const int basketModuleTitleTxt = 2131296995;
			
			// aapt resource value: 0x7f0902e4
			public const int basketQuantity = 2131296996;
			
			// aapt resource value: 0x7f0902e5
			public const int basketStep1EndOraTommTxt = 2131296997;
			
			// aapt resource value: 0x7f0902e6
			public const int basketStep1OraTommTxt = 2131296998;
			
			// aapt resource value: 0x7f0902e7
			public const int basketStep1TimeTxt = 2131296999;
			
			// aapt resource value: 0x7f0902e8
			public const int bgLayout = 2131297000;
			
			// aapt resource value: 0x7f0902e9
			public const int blacklayout = 2131297001;
			
			// aapt resource value: 0x7f0902ec
			public const int bottom_bar = 2131297004;
			
			// aapt resource value: 0x7f0902c3
			public const int BottomBar = 2131296963;
			
			// aapt resource value: 0x7f0902ea
			public const int bottomBarLayout = 2131297002;
			
			// aapt resource value: 0x7f0902eb
			public const int bottomMenu = 2131297003;
			
			// aapt resource value: 0x7f0902ed
			public const int btnAddCancel = 2131297005;
			
			// aapt resource value: 0x7f0902c4
			public const int BtnAddNew = 2131296964;
			
			// aapt resource value: 0x7f0902ee
			public const int btnAddOk = 2131297006;
			
			// aapt resource value: 0x7f0902ef
			public const int btnCancel = 2131297007;
			
			// aapt resource value: 0x7f0902f0
			public const int btnCancelPin = 2131297008;
			
			// aapt resource value: 0x7f0902f1
			public const int btnCancelTime = 2131297009;
			
			// aapt resource value: 0x7f0902f2
			public const int btnCatalogModule = 2131297010;
			
			// aapt resource value: 0x7f0902f3
			public const int btnClose = 2131297011;
			
			// aapt resource value: 0x7f0902f4
			public const int btnCloseGallery = 2131297012;
			
			// aapt resource value: 0x7f0902f5
			public const int btnConfirm = 2131297013;
			
			// aapt resource value: 0x7f09030a
			public const int btndDeleteMessage = 2131297034;
			
			// aapt resource value: 0x7f0902f7
			public const int btnDeleteImgCenterContentAdd = 2131297015;
			
			// aapt resource value: 0x7f0902f8
			public const int btnDeleteImgLeftContentAdd = 2131297016;
			
			// aapt resource value: 0x7f0902f9
			public const int btnDeleteImgRightContentAdd = 2131297017;
			
			// aapt resource value: 0x7f0902f6
			public const int btnDelMessage = 2131297014;
			
			// aapt resource value: 0x7f0902fa
			public const int btnGalleryCancel = 2131297018;
			
			// aapt resource value: 0x7f0902fb
			public const int btnGalleryOk = 2131297019;
			
			// aapt resource value: 0x7f0902fc
			public const int btnGetPicture = 2131297020;
			
			// aapt resource value: 0x7f0902fd
			public const int btnHomeMenu = 2131297021;
			
			// aapt resource value: 0x7f0902fe
			public const int btnLoadContent = 2131297022;
			
			// aapt resource value: 0x7f0902ff
			public const int btnMenu = 2131297023;
			
			// aapt resource value: 0x7f090300
			public const int btnNewOrder = 2131297024;
			
			// aapt resource value: 0x7f090301
			public const int btnOkPin = 2131297025;
			
			// aapt resource value: 0x7f090302
			public const int btnPageEventsConfirmation = 2131297026;
			
			// aapt resource value: 0x7f090303
			public const int btnPageEventsSetAlert = 2131297027;
			
			// aapt resource value: 0x7f090304
			public const int btnPopUp1 = 2131297028;
			
			// aapt resource value: 0x7f090305
			public const int btnPopUp2 = 2131297029;
			
			// aapt resource value: 0x7f090306
			public const int btnPopupCancel = 2131297030;
			
			// aapt resource value: 0x7f090307
			public const int btnPopupOk = 2131297031;
			
			// aapt resource value: 0x7f090308
			public const int btnRetire = 2131297032;
			
			// aapt resource value: 0x7f090309
			public const int btnTimeOk = 2131297033;
			
			// aapt resource value: 0x7f09030b
			public const int buttonAddNew = 2131297035;
			
			// aapt resource value: 0x7f09030c
			public const int buttonCancel = 2131297036;
			
			// aapt resource value: 0x7f09030d
			public const int buttonCancelPopUp = 2131297037;
			
			// aapt resource value: 0x7f090310
			public const int buttonpinno = 2131297040;
			
			// aapt resource value: 0x7f090311
			public const int buttonpinok = 2131297041;
			
			// aapt resource value: 0x7f09030e
			public const int buttonSearch1 = 2131297038;
			
			// aapt resource value: 0x7f09030f
			public const int buttonSend = 2131297039;
			
			// aapt resource value: 0x7f09031e
			public const int catalog_Module_Subcategory_LinearLayout_background = 2131297054;
			
			// aapt resource value: 0x7f09031f
			public const int catalog_Module_Subcategory_ViewPager_galery = 2131297055;
			
			// aapt resource value: 0x7f090312
			public const int catalogBasket = 2131297042;
			
			// aapt resource value: 0x7f090313
			public const int catalogLayoutViewPager = 2131297043;
			
			// aapt resource value: 0x7f090314
			public const int catalogListBottomBtnsLayout = 2131297044;
			
			// aapt resource value: 0x7f090315
			public const int catalogListHeading = 2131297045;
			
			// aapt resource value: 0x7f090316
			public const int catalogListSubHeading = 2131297046;
			
			// aapt resource value: 0x7f090317
			public const int catalogListThumb = 2131297047;
			
			// aapt resource value: 0x7f090318
			public const int catalogListTopBtnsLayout = 2131297048;
			
			// aapt resource value: 0x7f0902c5
			public const int CatalogModuleContentbg = 2131296965;
			
			// aapt resource value: 0x7f090319
			public const int catalogModuleContentbgID = 2131297049;
			
			// aapt resource value: 0x7f09031a
			public const int catalogModuleSubcategorybg = 2131297050;
			
			// aapt resource value: 0x7f09031b
			public const int catalogModuleSubcategoryviewpager = 2131297051;
			
			// aapt resource value: 0x7f09031c
			public const int catalogProductImage = 2131297052;
			
			// aapt resource value: 0x7f09031d
			public const int catalogProductName = 2131297053;
			
			// aapt resource value: 0x7f090320
			public const int chatModuleRequestInfoDescIcon = 2131297056;
			
			// aapt resource value: 0x7f090321
			public const int checkBoxContact = 2131297057;
			
			// aapt resource value: 0x7f090322
			public const int clickPushtxt = 2131297058;
			
			// aapt resource value: 0x7f090323
			public const int clientlist = 2131297059;
			
			// aapt resource value: 0x7f090324
			public const int clientsList = 2131297060;
			
			// aapt resource value: 0x7f090325
			public const int contactAvailablelistView1 = 2131297061;
			
			// aapt resource value: 0x7f090326
			public const int content = 2131297062;
			
			// aapt resource value: 0x7f0900f9
			public const int ContentAddViewPager = 2131296505;
			
			// aapt resource value: 0x7f090327
			public const int contentLayout = 2131297063;
			
			// aapt resource value: 0x7f0902c6
			public const int ContentLoaderModuleBgLayout = 2131296966;
			
			// aapt resource value: 0x7f0902c7
			public const int ContentLoaderPopupListClients = 2131296967;
			
			// aapt resource value: 0x7f0902c8
			public const int ContentLoaderPopupNameClient = 2131296968;
			
			// aapt resource value: 0x7f0902c9
			public const int ContentLoaderPopupPin = 2131296969;
			
			// aapt resource value: 0x7f090328
			public const int contentPage = 2131297064;
			
			// aapt resource value: 0x7f090329
			public const int custom_field_cell_content = 2131297065;
			
			// aapt resource value: 0x7f09032a
			public const int custom_field_type_cell_title = 2131297066;
			
			// aapt resource value: 0x7f09032c
			public const int custommessagePushtxt = 2131297068;
			
			// aapt resource value: 0x7f09032b
			public const int custommPushImage = 2131297067;
			
			// aapt resource value: 0x7f09032d
			public const int datePicker = 2131297069;
			
			// aapt resource value: 0x7f09032e
			public const int deliverHeader = 2131297070;
			
			// aapt resource value: 0x7f09032f
			public const int descriptionTitle = 2131297071;
			
			// aapt resource value: 0x7f090330
			public const int divider = 2131297072;
			
			// aapt resource value: 0x7f090331
			public const int editNameClient = 2131297073;
			
			// aapt resource value: 0x7f090332
			public const int editPin = 2131297074;
			
			// aapt resource value: 0x7f090333
			public const int editTextSearch1 = 2131297075;
			
			// aapt resource value: 0x7f090334
			public const int endTimeTxt = 2131297076;
			
			// aapt resource value: 0x7f090335
			public const int entryPriceTxt = 2131297077;
			
			// aapt resource value: 0x7f090336
			public const int entryProdName = 2131297078;
			
			// aapt resource value: 0x7f090337
			public const int entryQuantityTxt = 2131297079;
			
			// aapt resource value: 0x7f090338
			public const int entryRemoveBtn = 2131297080;
			
			// aapt resource value: 0x7f0902ca
			public const int EventsItemHeading = 2131296970;
			
			// aapt resource value: 0x7f0902cb
			public const int EventsItemImage = 2131296971;
			
			// aapt resource value: 0x7f0902cc
			public const int EventsItemSubHeading = 2131296972;
			
			// aapt resource value: 0x7f090339
			public const int eventsList = 2131297081;
			
			// aapt resource value: 0x7f09033a
			public const int eventsViewPager = 2131297082;
			
			// aapt resource value: 0x7f09033b
			public const int fbLoginHiddenButton = 2131297083;
			
			// aapt resource value: 0x7f09033c
			public const int frame22 = 2131297084;
			
			// aapt resource value: 0x7f09033d
			public const int galleryLayoutId = 2131297085;
			
			// aapt resource value: 0x7f09033e
			public const int getDirections = 2131297086;
			
			// aapt resource value: 0x7f09033f
			public const int homePageModuelBottomTitlesLayout = 2131297087;
			
			// aapt resource value: 0x7f090340
			public const int homePageModuelBtn1 = 2131297088;
			
			// aapt resource value: 0x7f090341
			public const int homePageModuelBtn2 = 2131297089;
			
			// aapt resource value: 0x7f090342
			public const int homePageModuelBtn3 = 2131297090;
			
			// aapt resource value: 0x7f090343
			public const int homePageModuelBtn4 = 2131297091;
			
			// aapt resource value: 0x7f090344
			public const int homePageModuelBtn5 = 2131297092;
			
			// aapt resource value: 0x7f090345
			public const int homePageModuelBtnInviteFriend = 2131297093;
			
			// aapt resource value: 0x7f090346
			public const int homePageModuelButtonsLayout = 2131297094;
			
			// aapt resource value: 0x7f090347
			public const int homePageModuelImg1 = 2131297095;
			
			// aapt resource value: 0x7f09034e
			public const int homePageModuelTitlesLayout = 2131297102;
			
			// aapt resource value: 0x7f090348
			public const int homePageModuelTVBottomTitle1 = 2131297096;
			
			// aapt resource value: 0x7f090349
			public const int homePageModuelTVBottomTitle2 = 2131297097;
			
			// aapt resource value: 0x7f09034a
			public const int homePageModuelTVBottomTitle3 = 2131297098;
			
			// aapt resource value: 0x7f09034b
			public const int homePageModuelTVTitle = 2131297099;
			
			// aapt resource value: 0x7f09034c
			public const int homePageModuelTVTitle1 = 2131297100;
			
			// aapt resource value: 0x7f09034d
			public const int homePageModuelTVTitle2 = 2131297101;
			
			// aapt resource value: 0x7f09034f
			public const int iback = 2131297103;
			
			// aapt resource value: 0x7f090350
			public const int idxBtnCancel = 2131297104;
			
			// aapt resource value: 0x7f090351
			public const int idxBtnMenu = 2131297105;
			
			// aapt resource value: 0x7f090352
			public const int idxBtnOk = 2131297106;
			
			// aapt resource value: 0x7f090353
			public const int idxEditTxtPin = 2131297107;
			
			// aapt resource value: 0x7f090354
			public const int idxImg = 2131297108;
			
			// aapt resource value: 0x7f090355
			public const int idxLayoutBottomBar = 2131297109;
			
			// aapt resource value: 0x7f090356
			public const int idxSliderImage = 2131297110;
			
			// aapt resource value: 0x7f090357
			public const int idxSliderImages = 2131297111;
			
			// aapt resource value: 0x7f090358
			public const int idxSliderImg = 2131297112;
			
			// aapt resource value: 0x7f090359
			public const int idxSliderMenuImage = 2131297113;
			
			// aapt resource value: 0x7f09035a
			public const int idxTxtTitle = 2131297114;
			
			// aapt resource value: 0x7f09035b
			public const int idxTxtViewClient = 2131297115;
			
			// aapt resource value: 0x7f09035c
			public const int idxTxtViewClientList = 2131297116;
			
			// aapt resource value: 0x7f09035d
			public const int idxTxtViewClientName = 2131297117;
			
			// aapt resource value: 0x7f09035e
			public const int idxTxtViewPlsInsertPin = 2131297118;
			
			// aapt resource value: 0x7f09035f
			public const int imageContentLayout = 2131297119;
			
			// aapt resource value: 0x7f090360
			public const int imageDetail = 2131297120;
			
			// aapt resource value: 0x7f090361
			public const int imageHolderContentLayout = 2131297121;
			
			// aapt resource value: 0x7f090362
			public const int imageLayout = 2131297122;
			
			// aapt resource value: 0x7f090363
			public const int imageLayoutEvent = 2131297123;
			
			// aapt resource value: 0x7f090364
			public const int img1 = 2131297124;
			
			// aapt resource value: 0x7f090365
			public const int img2 = 2131297125;
			
			// aapt resource value: 0x7f090366
			public const int img3 = 2131297126;
			
			// aapt resource value: 0x7f090391
			public const int img_gplus_share = 2131297169;
			
			// aapt resource value: 0x7f090392
			public const int img_send_message_img = 2131297170;
			
			// aapt resource value: 0x7f090393
			public const int img_send_message_profil_pict = 2131297171;
			
			// aapt resource value: 0x7f090394
			public const int img_share_facebook = 2131297172;
			
			// aapt resource value: 0x7f090395
			public const int img_share_linkedin = 2131297173;
			
			// aapt resource value: 0x7f090396
			public const int img_share_twitter = 2131297174;
			
			// aapt resource value: 0x7f090367
			public const int imgBasket = 2131297127;
			
			// aapt resource value: 0x7f090368
			public const int imgBtnOpenMenuTopBar = 2131297128;
			
			// aapt resource value: 0x7f090369
			public const int imgButton = 2131297129;
			
			// aapt resource value: 0x7f09036a
			public const int imgCenterContentAdd = 2131297130;
			
			// aapt resource value: 0x7f09036b
			public const int imgCloseContent = 2131297131;
			
			// aapt resource value: 0x7f09036c
			public const int imgFacebook = 2131297132;
			
			// aapt resource value: 0x7f09036d
			public const int imgGoogle = 2131297133;
			
			// aapt resource value: 0x7f09036e
			public const int imgGooglePLus = 2131297134;
			
			// aapt resource value: 0x7f09036f
			public const int imgHomePageModuleBack = 2131297135;
			
			// aapt resource value: 0x7f090370
			public const int imgIcon = 2131297136;
			
			// aapt resource value: 0x7f090397
			public const int imgidx = 2131297175;
			
			// aapt resource value: 0x7f090371
			public const int imgIndex = 2131297137;
			
			// aapt resource value: 0x7f090372
			public const int imgInfoModuleRequest = 2131297138;
			
			// aapt resource value: 0x7f090373
			public const int imgLeftClickNumber = 2131297139;
			
			// aapt resource value: 0x7f090374
			public const int imgLeftContentAdd = 2131297140;
			
			// aapt resource value: 0x7f090376
			public const int imgLinkedin = 2131297142;
			
			// aapt resource value: 0x7f090375
			public const int imgLinkIn = 2131297141;
			
			// aapt resource value: 0x7f0904bb
			public const int imgMain = 2131297467;
			
			// aapt resource value: 0x7f090377
			public const int imgMenu = 2131297143;
			
			// aapt resource value: 0x7f09020c
			public const int ImgNewsArrow = 2131296780;
			
			// aapt resource value: 0x7f090207
			public const int ImgNewsItemleft = 2131296775;
			
			// aapt resource value: 0x7f090378
			public const int imgNext = 2131297144;
			
			// aapt resource value: 0x7f090379
			public const int imgNextimg = 2131297145;
			
			// aapt resource value: 0x7f09037a
			public const int imgOrderCatalogProdItem = 2131297146;
			
			// aapt resource value: 0x7f09037c
			public const int imgPageEventsfacebook = 2131297148;
			
			// aapt resource value: 0x7f09037d
			public const int imgPageEventsgoogle = 2131297149;
			
			// aapt resource value: 0x7f09037e
			public const int imgPageEventslink = 2131297150;
			
			// aapt resource value: 0x7f09037b
			public const int imgPageEventsLtwitter = 2131297147;
			
			// aapt resource value: 0x7f09037f
			public const int imgPhotoGalleryNext = 2131297151;
			
			// aapt resource value: 0x7f090380
			public const int imgPhotoGalleryPrev = 2131297152;
			
			// aapt resource value: 0x7f090381
			public const int imgPreimg = 2131297153;
			
			// aapt resource value: 0x7f090382
			public const int imgPrev = 2131297154;
			
			// aapt resource value: 0x7f090383
			public const int imgReceiveMessageProfilPict = 2131297155;
			
			// aapt resource value: 0x7f090384
			public const int imgReportRequest = 2131297156;
			
			// aapt resource value: 0x7f090385
			public const int imgRightClickNumber = 2131297157;
			
			// aapt resource value: 0x7f090386
			public const int imgRightContentAdd = 2131297158;
			
			// aapt resource value: 0x7f090387
			public const int imgSendMsg = 2131297159;
			
			// aapt resource value: 0x7f090388
			public const int imgShadowLayout = 2131297160;
			
			// aapt resource value: 0x7f090389
			public const int imgShare = 2131297161;
			
			// aapt resource value: 0x7f09038a
			public const int imgShareFacebook = 2131297162;
			
			// aapt resource value: 0x7f09038b
			public const int imgShareGoogle = 2131297163;
			
			// aapt resource value: 0x7f09038c
			public const int imgShareLinkedin = 2131297164;
			
			// aapt resource value: 0x7f09038d
			public const int imgShareTwitter = 2131297165;
			
			// aapt resource value: 0x7f09038e
			public const int imgSocialTypeitem = 2131297166;
			
			// aapt resource value: 0x7f09038f
			public const int imgTwit = 2131297167;
			
			// aapt resource value: 0x7f090390
			public const int imgTwitter = 2131297168;
			
			// aapt resource value: 0x7f0902b9
			public const int ImgVideoItemleft = 2131296953;
			
			// aapt resource value: 0x7f090398
			public const int indexSliderImgs = 2131297176;
			
			// aapt resource value: 0x7f090399
			public const int indicatorLayout = 2131297177;
			
			// aapt resource value: 0x7f09039a
			public const int indxImage = 2131297178;
			
			// aapt resource value: 0x7f09039b
			public const int infoTitleTxt1 = 2131297179;
			
			// aapt resource value: 0x7f09039c
			public const int infoTitleTxt10 = 2131297180;
			
			// aapt resource value: 0x7f09039d
			public const int infoTitleTxt2 = 2131297181;
			
			// aapt resource value: 0x7f09039e
			public const int infoTitleTxt3 = 2131297182;
			
			// aapt resource value: 0x7f09039f
			public const int infoTitleTxt4 = 2131297183;
			
			// aapt resource value: 0x7f0903a0
			public const int infoTitleTxt5 = 2131297184;
			
			// aapt resource value: 0x7f0903a1
			public const int infoTitleTxt6 = 2131297185;
			
			// aapt resource value: 0x7f0903a2
			public const int infoTitleTxt7 = 2131297186;
			
			// aapt resource value: 0x7f0903a3
			public const int infoTitleTxt8 = 2131297187;
			
			// aapt resource value: 0x7f0903a4
			public const int infoTitleTxt9 = 2131297188;
			
			// aapt resource value: 0x7f0903a5
			public const int input = 2131297189;
			
			// aapt resource value: 0x7f0903a6
			public const int l12 = 2131297190;
			
			// aapt resource value: 0x7f0903a9
			public const int layoutInflate = 2131297193;
			
			// aapt resource value: 0x7f0903aa
			public const int layoutShadowImage = 2131297194;
			
			// aapt resource value: 0x7f0903a7
			public const int layPizzaTypes = 2131297191;
			
			// aapt resource value: 0x7f0903a8
			public const int layShadow = 2131297192;
			
			// aapt resource value: 0x7f0903ab
			public const int lblclientname = 2131297195;
			
			// aapt resource value: 0x7f0903ad
			public const int linearLayoutbtnNew = 2131297197;
			
			// aapt resource value: 0x7f0903b0
			public const int linearmyBar = 2131297200;
			
			// aapt resource value: 0x7f0903ae
			public const int linearPeopleNr = 2131297198;
			
			// aapt resource value: 0x7f0903af
			public const int linearShare = 2131297199;
			
			// aapt resource value: 0x7f0903b2
			public const int link_text_mask = 2131297202;
			
			// aapt resource value: 0x7f0903b1
			public const int linkMask = 2131297201;
			
			// aapt resource value: 0x7f0903ac
			public const int linLayInfoModuleRequest = 2131297196;
			
			// aapt resource value: 0x7f0903b3
			public const int list = 2131297203;
			
			// aapt resource value: 0x7f0903b8
			public const int listclients = 2131297208;
			
			// aapt resource value: 0x7f0903b4
			public const int listMenu = 2131297204;
			
			// aapt resource value: 0x7f0903b5
			public const int listOfClients = 2131297205;
			
			// aapt resource value: 0x7f0903b6
			public const int listPopupCall = 2131297206;
			
			// aapt resource value: 0x7f0903b7
			public const int listView = 2131297207;
			
			// aapt resource value: 0x7f0903b9
			public const int listview = 2131297209;
			
			// aapt resource value: 0x7f0903ba
			public const int listviewContent = 2131297210;
			
			// aapt resource value: 0x7f0903bb
			public const int ll1 = 2131297211;
			
			// aapt resource value: 0x7f0903bc
			public const int ll2 = 2131297212;
			
			// aapt resource value: 0x7f0903bd
			public const int ll3 = 2131297213;
			
			// aapt resource value: 0x7f0903be
			public const int ll4 = 2131297214;
			
			// aapt resource value: 0x7f0903bf
			public const int ll5 = 2131297215;
			
			// aapt resource value: 0x7f0903c0
			public const int ll6 = 2131297216;
			
			// aapt resource value: 0x7f0903c1
			public const int loginLayout = 2131297217;
			
			// aapt resource value: 0x7f0903c2
			public const int loginWithFacebook = 2131297218;
			
			// aapt resource value: 0x7f0903c3
			public const int longDescriptionWebView = 2131297219;
			
			// aapt resource value: 0x7f0903c4
			public const int lyShare = 2131297220;
			
			// aapt resource value: 0x7f0903c5
			public const int lyshare = 2131297221;
			
			// aapt resource value: 0x7f090282
			public const int LyUserAnswer = 2131296898;
			
			// aapt resource value: 0x7f09027b
			public const int LyWebAnswer = 2131296891;
			
			// aapt resource value: 0x7f0903c7
			public const int mainimage = 2131297223;
			
			// aapt resource value: 0x7f0903c6
			public const int mainLayout = 2131297222;
			
			// aapt resource value: 0x7f0903c9
			public const int map_container = 2131297225;
			
			// aapt resource value: 0x7f0903c8
			public const int mapEventViewLayout = 2131297224;
			
			// aapt resource value: 0x7f0903cd
			public const int menu_ListViewTableC = 2131297229;
			
			// aapt resource value: 0x7f0903ca
			public const int menuBtn = 2131297226;
			
			// aapt resource value: 0x7f0903ce
			public const int menulistViewID = 2131297230;
			
			// aapt resource value: 0x7f0903cb
			public const int menuSliderImg = 2131297227;
			
			// aapt resource value: 0x7f0903cc
			public const int menuTopListView = 2131297228;
			
			// aapt resource value: 0x7f0903cf
			public const int minusImg = 2131297231;
			
			// aapt resource value: 0x7f0903d1
			public const int modules_main_title = 2131297233;
			
			// aapt resource value: 0x7f0903d0
			public const int moduleViewPager = 2131297232;
			
			// aapt resource value: 0x7f0903d4
			public const int mybasket = 2131297236;
			
			// aapt resource value: 0x7f0903d2
			public const int myBasketModulebg = 2131297234;
			
			// aapt resource value: 0x7f0903d3
			public const int myBasketModulebottomBar = 2131297235;
			
			// aapt resource value: 0x7f0902cd
			public const int NameClient = 2131296973;
			
			// aapt resource value: 0x7f0903d5
			public const int nameClient = 2131297237;
			
			// aapt resource value: 0x7f0902ce
			public const int NameClientValue = 2131296974;
			
			// aapt resource value: 0x7f0903da
			public const int newsbglayout = 2131297242;
			
			// aapt resource value: 0x7f0903d6
			public const int newsDetailHeaderitemLayout = 2131297238;
			
			// aapt resource value: 0x7f0903d7
			public const int newsDetailLayout = 2131297239;
			
			// aapt resource value: 0x7f0902cf
			public const int NewsImgLayout = 2131296975;
			
			// aapt resource value: 0x7f0903d8
			public const int newsItemImage = 2131297240;
			
			// aapt resource value: 0x7f0903db
			public const int newsitemTitle = 2131297243;
			
			// aapt resource value: 0x7f0903d9
			public const int newsModuleLayoutBg = 2131297241;
			
			// aapt resource value: 0x7f0903dc
			public const int nextTitle = 2131297244;
			
			// aapt resource value: 0x7f0903dd
			public const int numberInvView = 2131297245;
			
			// aapt resource value: 0x7f0903de
			public const int oder_catalog_label_value = 2131297246;
			
			// aapt resource value: 0x7f0903df
			public const int oder_catalog_price_value = 2131297247;
			
			// aapt resource value: 0x7f0903e4
			public const int order_catalog_module_listview = 2131297252;
			
			// aapt resource value: 0x7f0903e5
			public const int order_catalog_next_cat = 2131297253;
			
			// aapt resource value: 0x7f0903e6
			public const int order_catalog_prev_cat = 2131297254;
			
			// aapt resource value: 0x7f0903e7
			public const int order_catalog_quantity_value = 2131297255;
			
			// aapt resource value: 0x7f0903e0
			public const int orderCatalogContainerLayout = 2131297248;
			
			// aapt resource value: 0x7f0903e1
			public const int orderCatalogInnerRowLabel = 2131297249;
			
			// aapt resource value: 0x7f0903e2
			public const int orderCatalogInnerRowValue = 2131297250;
			
			// aapt resource value: 0x7f0903e3
			public const int orderCatalogProdContentBgLayout = 2131297251;
			
			// aapt resource value: 0x7f0903e8
			public const int pageModuleLayout = 2131297256;
			
			// aapt resource value: 0x7f0903e9
			public const int pageModuleLayoutInsideScrollView = 2131297257;
			
			// aapt resource value: 0x7f0903ea
			public const int pagePictureLayout = 2131297258;
			
			// aapt resource value: 0x7f0903eb
			public const int pageTitle = 2131297259;
			
			// aapt resource value: 0x7f0904bc
			public const int photoDescription = 2131297468;
			
			// aapt resource value: 0x7f0903ec
			public const int pictureEventsModuleView = 2131297260;
			
			// aapt resource value: 0x7f0903ed
			public const int pin = 2131297261;
			
			// aapt resource value: 0x7f0903ee
			public const int pinCode = 2131297262;
			
			// aapt resource value: 0x7f0903f0
			public const int pinpin = 2131297264;
			
			// aapt resource value: 0x7f0903ef
			public const int pinSh = 2131297263;
			
			// aapt resource value: 0x7f0903f1
			public const int pintx1 = 2131297265;
			
			// aapt resource value: 0x7f0903f2
			public const int pintx2 = 2131297266;
			
			// aapt resource value: 0x7f0903f3
			public const int pintxt3 = 2131297267;
			
			// aapt resource value: 0x7f0903f4
			public const int pizzaOrdinataLabel = 2131297268;
			
			// aapt resource value: 0x7f0903f5
			public const int plusImg = 2131297269;
			
			// aapt resource value: 0x7f0903fc
			public const int popup_select_client_pin_cn = 2131297276;
			
			// aapt resource value: 0x7f0903fd
			public const int popup_select_client_pin_sl = 2131297277;
			
			// aapt resource value: 0x7f0903f7
			public const int popupBtnCancel = 2131297271;
			
			// aapt resource value: 0x7f0903f8
			public const int popupBtnOk = 2131297272;
			
			// aapt resource value: 0x7f0903fe
			public const int popupcatalogBoxCategory = 2131297278;
			
			// aapt resource value: 0x7f0903f9
			public const int popupContentLayout = 2131297273;
			
			// aapt resource value: 0x7f0903f6
			public const int popUpListClients = 2131297270;
			
			// aapt resource value: 0x7f0903fa
			public const int popupListViewBackground = 2131297274;
			
			// aapt resource value: 0x7f0903fb
			public const int popupMenuListView = 2131297275;
			
			// aapt resource value: 0x7f0903ff
			public const int popupslidere = 2131297279;
			
			// aapt resource value: 0x7f090400
			public const int positionTransition = 2131297280;
			
			// aapt resource value: 0x7f090401
			public const int previoustitle = 2131297281;
			
			// aapt resource value: 0x7f090402
			public const int priceLabel = 2131297282;
			
			// aapt resource value: 0x7f090403
			public const int priceList = 2131297283;
			
			// aapt resource value: 0x7f090404
			public const int priceSeparator = 2131297284;
			
			// aapt resource value: 0x7f090405
			public const int priceValue = 2131297285;
			
			// aapt resource value: 0x7f090406
			public const int progressBar1 = 2131297286;
			
			// aapt resource value: 0x7f090407
			public const int quantityLabel = 2131297287;
			
			// aapt resource value: 0x7f0902d0
			public const int ReceiveMessageContainer = 2131296976;
			
			// aapt resource value: 0x7f090408
			public const int regNortaLixLayout = 2131297288;
			
			// aapt resource value: 0x7f090409
			public const int relativeLay2 = 2131297289;
			
			// aapt resource value: 0x7f0902d1
			public const int ReportListView = 2131296977;
			
			// aapt resource value: 0x7f09040a
			public const int reqRepChatScrollView = 2131297290;
			
			// aapt resource value: 0x7f09040b
			public const int reqRepChatTextDay = 2131297291;
			
			// aapt resource value: 0x7f09040c
			public const int reqRepChatTextMonth = 2131297292;
			
			// aapt resource value: 0x7f09040d
			public const int reqRepChatTextStatus = 2131297293;
			
			// aapt resource value: 0x7f09040e
			public const int reqRepChatTextTitle = 2131297294;
			
			// aapt resource value: 0x7f09040f
			public const int reqRepImgDay = 2131297295;
			
			// aapt resource value: 0x7f090410
			public const int reqRepView = 2131297296;
			
			// aapt resource value: 0x7f0902d2
			public const int RequestListView = 2131296978;
			
			// aapt resource value: 0x7f090411
			public const int rltitem1 = 2131297297;
			
			// aapt resource value: 0x7f090412
			public const int scrlContent = 2131297298;
			
			// aapt resource value: 0x7f0902ad
			public const int ScrollView01 = 2131296941;
			
			// aapt resource value: 0x7f090413
			public const int select_client_pin_Client_DescriptionTV = 2131297299;
			
			// aapt resource value: 0x7f090414
			public const int select_client_pin_descriptionTV = 2131297300;
			
			// aapt resource value: 0x7f090416
			public const int select_client_pin_list_descriptionTV = 2131297302;
			
			// aapt resource value: 0x7f090415
			public const int select_client_pin_listView = 2131297301;
			
			// aapt resource value: 0x7f090417
			public const int select_client_pin_nameTV = 2131297303;
			
			// aapt resource value: 0x7f090418
			public const int select_client_pin_pinET = 2131297304;
			
			// aapt resource value: 0x7f090419
			public const int send_message_container = 2131297305;
			
			// aapt resource value: 0x7f09041a
			public const int sexF = 2131297306;
			
			// aapt resource value: 0x7f09041b
			public const int sexFCheckBox = 2131297307;
			
			// aapt resource value: 0x7f09041c
			public const int sexFCheckbox = 2131297308;
			
			// aapt resource value: 0x7f09041d
			public const int sexM = 2131297309;
			
			// aapt resource value: 0x7f09041e
			public const int sexMCheckBox = 2131297310;
			
			// aapt resource value: 0x7f09041f
			public const int sexMCheckbox = 2131297311;
			
			// aapt resource value: 0x7f090425
			public const int sharebar = 2131297317;
			
			// aapt resource value: 0x7f090420
			public const int shareFacebook = 2131297312;
			
			// aapt resource value: 0x7f090421
			public const int shareGoogle = 2131297313;
			
			// aapt resource value: 0x7f090422
			public const int shareLayout = 2131297314;
			
			// aapt resource value: 0x7f090423
			public const int shareLinked = 2131297315;
			
			// aapt resource value: 0x7f090424
			public const int shareTwiter = 2131297316;
			
			// aapt resource value: 0x7f090426
			public const int slideImgMenu = 2131297318;
			
			// aapt resource value: 0x7f09042d
			public const int slider_menuListView = 2131297325;
			
			// aapt resource value: 0x7f090427
			public const int sliderImageMenu = 2131297319;
			
			// aapt resource value: 0x7f090428
			public const int sliderImg = 2131297320;
			
			// aapt resource value: 0x7f090429
			public const int sliderImgClose = 2131297321;
			
			// aapt resource value: 0x7f09042a
			public const int sliderImgMenu = 2131297322;
			
			// aapt resource value: 0x7f09042e
			public const int sliderimgmenu = 2131297326;
			
			// aapt resource value: 0x7f09042b
			public const int sliderMenu = 2131297323;
			
			// aapt resource value: 0x7f09042c
			public const int sliderMenuImgView = 2131297324;
			
			// aapt resource value: 0x7f0902b1
			public const int Splash = 2131296945;
			
			// aapt resource value: 0x7f09042f
			public const int splashBall = 2131297327;
			
			// aapt resource value: 0x7f090430
			public const int submitButtonPopUp = 2131297328;
			
			// aapt resource value: 0x7f090431
			public const int synop_btn_cancel = 2131297329;
			
			// aapt resource value: 0x7f090432
			public const int synop_btn_confirm = 2131297330;
			
			// aapt resource value: 0x7f090433
			public const int synop_product_name = 2131297331;
			
			// aapt resource value: 0x7f090434
			public const int synop_product_photo = 2131297332;
			
			// aapt resource value: 0x7f090435
			public const int synop_products_container = 2131297333;
			
			// aapt resource value: 0x7f090436
			public const int synop_subproduct_label = 2131297334;
			
			// aapt resource value: 0x7f090437
			public const int synop_subproduct_left_div_img_click = 2131297335;
			
			// aapt resource value: 0x7f090438
			public const int synop_subproduct_price = 2131297336;
			
			// aapt resource value: 0x7f090439
			public const int synop_subproduct_quantity = 2131297337;
			
			// aapt resource value: 0x7f09043a
			public const int synop_subproduct_right_div_img_click = 2131297338;
			
			// aapt resource value: 0x7f09043b
			public const int textClientName = 2131297339;
			
			// aapt resource value: 0x7f09043c
			public const int textClients = 2131297340;
			
			// aapt resource value: 0x7f09043d
			public const int textDataNr = 2131297341;
			
			// aapt resource value: 0x7f09043e
			public const int textInfoModuleRequest = 2131297342;
			
			// aapt resource value: 0x7f09043f
			public const int textPicker = 2131297343;
			
			// aapt resource value: 0x7f090440
			public const int textPin = 2131297344;
			
			// aapt resource value: 0x7f090441
			public const int textView3 = 2131297345;
			
			// aapt resource value: 0x7f090442
			public const int textView4 = 2131297346;
			
			// aapt resource value: 0x7f090443
			public const int textView5 = 2131297347;
			
			// aapt resource value: 0x7f090444
			public const int timePicker = 2131297348;
			
			// aapt resource value: 0x7f090445
			public const int titleCatalogModuleSubcategoryView = 2131297349;
			
			// aapt resource value: 0x7f090446
			public const int titleClient = 2131297350;
			
			// aapt resource value: 0x7f090447
			public const int titleClients = 2131297351;
			
			// aapt resource value: 0x7f090448
			public const int titlePopup = 2131297352;
			
			// aapt resource value: 0x7f0902d3
			public const int TITxtOrderDescription = 2131296979;
			
			// aapt resource value: 0x7f0902d4
			public const int TITxtOrderNumber = 2131296980;
			
			// aapt resource value: 0x7f0902d5
			public const int TITxtOrderTime = 2131296981;
			
			// aapt resource value: 0x7f090449
			public const int topBar = 2131297353;
			
			// aapt resource value: 0x7f09044d
			public const int topbar_dec_btn = 2131297357;
			
			// aapt resource value: 0x7f09044e
			public const int topbar_layout = 2131297358;
			
			// aapt resource value: 0x7f09044f
			public const int topbar_menu_button = 2131297359;
			
			// aapt resource value: 0x7f0902d9
			public const int TopBarLayout = 2131296985;
			
			// aapt resource value: 0x7f09044b
			public const int topbarMenuButton = 2131297355;
			
			// aapt resource value: 0x7f09044a
			public const int topBarMenuContentListView = 2131297354;
			
			// aapt resource value: 0x7f09044c
			public const int topbarTextView = 2131297356;
			
			// aapt resource value: 0x7f090450
			public const int toplogoimg = 2131297360;
			
			// aapt resource value: 0x7f090451
			public const int toplogotxtid = 2131297361;
			
			// aapt resource value: 0x7f090452
			public const int totalLabel = 2131297362;
			
			// aapt resource value: 0x7f090453
			public const int totalPriceLabel = 2131297363;
			
			// aapt resource value: 0x7f090454
			public const int totalQuantityLabel = 2131297364;
			
			// aapt resource value: 0x7f0902d6
			public const int TVCenterFrameContentAdd = 2131296982;
			
			// aapt resource value: 0x7f0902d7
			public const int TVLeftFrameContentAdd = 2131296983;
			
			// aapt resource value: 0x7f0902d8
			public const int TVRightFrameContentAdd = 2131296984;
			
			// aapt resource value: 0x7f0904a7
			public const int txt_loading = 2131297447;
			
			// aapt resource value: 0x7f0904a8
			public const int txt_page_category_title = 2131297448;
			
			// aapt resource value: 0x7f0904a9
			public const int txt_send_message_body = 2131297449;
			
			// aapt resource value: 0x7f0904aa
			public const int txt_send_message_chat_app_name = 2131297450;
			
			// aapt resource value: 0x7f0904ab
			public const int txt_send_message_date = 2131297451;
			
			// aapt resource value: 0x7f090455
			public const int txtAdditionalInfo = 2131297365;
			
			// aapt resource value: 0x7f090456
			public const int txtAddress1 = 2131297366;
			
			// aapt resource value: 0x7f090457
			public const int txtAddressMatch = 2131297367;
			
			// aapt resource value: 0x7f090458
			public const int txtBasketHistoryTitle = 2131297368;
			
			// aapt resource value: 0x7f090459
			public const int txtCategoryName = 2131297369;
			
			// aapt resource value: 0x7f09045a
			public const int txtChatHeader = 2131297370;
			
			// aapt resource value: 0x7f09045b
			public const int txtClientCardMail = 2131297371;
			
			// aapt resource value: 0x7f09045c
			public const int txtClientCardName = 2131297372;
			
			// aapt resource value: 0x7f09045d
			public const int txtClientCardPhone = 2131297373;
			
			// aapt resource value: 0x7f09045e
			public const int txtClientName = 2131297374;
			
			// aapt resource value: 0x7f09045f
			public const int txtClients = 2131297375;
			
			// aapt resource value: 0x7f090460
			public const int txtClientsList = 2131297376;
			
			// aapt resource value: 0x7f090461
			public const int txtContentLoaderPopupClientName = 2131297377;
			
			// aapt resource value: 0x7f090462
			public const int txtContentLoaderPopupTitle = 2131297378;
			
			// aapt resource value: 0x7f090463
			public const int txtContentPage = 2131297379;
			
			// aapt resource value: 0x7f090464
			public const int txtContentText = 2131297380;
			
			// aapt resource value: 0x7f0902da
			public const int TxtDateList = 2131296986;
			
			// aapt resource value: 0x7f090467
			public const int txtDateMatch = 2131297383;
			
			// aapt resource value: 0x7f090468
			public const int txtDayEvent = 2131297384;
			
			// aapt resource value: 0x7f090465
			public const int txtDBList = 2131297381;
			
			// aapt resource value: 0x7f090466
			public const int txtDBTitile = 2131297382;
			
			// aapt resource value: 0x7f090469
			public const int txtEmail1 = 2131297385;
			
			// aapt resource value: 0x7f09046a
			public const int txtEmailMatch = 2131297386;
			
			// aapt resource value: 0x7f09046b
			public const int txtHomeTitle = 2131297387;
			
			// aapt resource value: 0x7f09046c
			public const int txtHourMatch = 2131297388;
			
			// aapt resource value: 0x7f09046d
			public const int txtImgDesc = 2131297389;
			
			// aapt resource value: 0x7f09046e
			public const int txtImgDescLabel = 2131297390;
			
			// aapt resource value: 0x7f09046f
			public const int txtImgDescValue = 2131297391;
			
			// aapt resource value: 0x7f090470
			public const int txtItemName = 2131297392;
			
			// aapt resource value: 0x7f090471
			public const int txtListClient = 2131297393;
			
			// aapt resource value: 0x7f090472
			public const int txtListClients = 2131297394;
			
			// aapt resource value: 0x7f090473
			public const int txtMenuDate = 2131297395;
			
			// aapt resource value: 0x7f090474
			public const int txtMenuStatus = 2131297396;
			
			// aapt resource value: 0x7f090475
			public const int txtMessage = 2131297397;
			
			// aapt resource value: 0x7f090476
			public const int txtMobile1 = 2131297398;
			
			// aapt resource value: 0x7f090477
			public const int txtMonthEvent = 2131297399;
			
			// aapt resource value: 0x7f090478
			public const int txtMyBasketModuleTitle = 2131297400;
			
			// aapt resource value: 0x7f090479
			public const int txtName1 = 2131297401;
			
			// aapt resource value: 0x7f0904ac
			public const int txtnamecl = 2131297452;
			
			// aapt resource value: 0x7f09047a
			public const int txtNameClient = 2131297402;
			
			// aapt resource value: 0x7f09047b
			public const int txtNameMatch = 2131297403;
			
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
			
			// aapt resource value: 0x7f09047c
			public const int txtNewView1 = 2131297404;
			
			// aapt resource value: 0x7f09047d
			public const int txtNewView2 = 2131297405;
			
			// aapt resource value: 0x7f09047e
			public const int txtNewView3 = 2131297406;
			
			// aapt resource value: 0x7f0902a8
			public const int txtNext = 2131296936;
			
			// aapt resource value: 0x7f0904ad
			public const int txtnext = 2131297453;
			
			// aapt resource value: 0x7f09047f
			public const int txtNextTitle = 2131297407;
			
			// aapt resource value: 0x7f0904ae
			public const int txtnextTitle = 2131297454;
			
			// aapt resource value: 0x7f0900c7
			public const int txtNrCall = 2131296455;
			
			// aapt resource value: 0x7f090177
			public const int txtNrCurrentImg = 2131296631;
			
			// aapt resource value: 0x7f090178
			public const int txtNrImg = 2131296632;
			
			// aapt resource value: 0x7f090480
			public const int txtNrInv = 2131297408;
			
			// aapt resource value: 0x7f090481
			public const int txtNrMatch = 2131297409;
			
			// aapt resource value: 0x7f09016b
			public const int txtNrPeople = 2131296619;
			
			// aapt resource value: 0x7f090484
			public const int txtOCOitem = 2131297412;
			
			// aapt resource value: 0x7f090482
			public const int txtOCOPrice = 2131297410;
			
			// aapt resource value: 0x7f090483
			public const int txtOCOQuantity = 2131297411;
			
			// aapt resource value: 0x7f090485
			public const int txtPageEventsBodyTitle = 2131297413;
			
			// aapt resource value: 0x7f090486
			public const int txtPageEventsImgDesc = 2131297414;
			
			// aapt resource value: 0x7f090487
			public const int txtPageEventsLinkImg1 = 2131297415;
			
			// aapt resource value: 0x7f090488
			public const int txtPageEventsLocation = 2131297416;
			
			// aapt resource value: 0x7f090489
			public const int txtPageEventsSubTitle = 2131297417;
			
			// aapt resource value: 0x7f09048a
			public const int txtPageEventsText = 2131297418;
			
			// aapt resource value: 0x7f09048b
			public const int txtPageEventsTime = 2131297419;
			
			// aapt resource value: 0x7f09048c
			public const int txtPhoneMatch = 2131297420;
			
			// aapt resource value: 0x7f0900d3
			public const int txtPhones = 2131296467;
			
			// aapt resource value: 0x7f09025a
			public const int txtPin = 2131296858;
			
			// aapt resource value: 0x7f0904af
			public const int txtpin = 2131297455;
			
			// aapt resource value: 0x7f09048d
			public const int txtPinCode = 2131297421;
			
			// aapt resource value: 0x7f09048e
			public const int txtPizzaName = 2131297422;
			
			// aapt resource value: 0x7f09048f
			public const int txtPleaseInsert = 2131297423;
			
			// aapt resource value: 0x7f090490
			public const int txtPleaseInsertLayer = 2131297424;
			
			// aapt resource value: 0x7f090491
			public const int txtPopUp = 2131297425;
			
			// aapt resource value: 0x7f090183
			public const int txtPoweredBy = 2131296643;
			
			// aapt resource value: 0x7f0902a5
			public const int txtPrev = 2131296933;
			
			// aapt resource value: 0x7f0904b0
			public const int txtprev = 2131297456;
			
			// aapt resource value: 0x7f090492
			public const int txtPrevTitle = 2131297426;
			
			// aapt resource value: 0x7f090493
			public const int txtPrevtitle = 2131297427;
			
			// aapt resource value: 0x7f090494
			public const int txtPriceAmount = 2131297428;
			
			// aapt resource value: 0x7f090495
			public const int txtPriceLabel = 2131297429;
			
			// aapt resource value: 0x7f090496
			public const int txtQuantityNumber = 2131297430;
			
			// aapt resource value: 0x7f090497
			public const int txtReceiveMessageBody = 2131297431;
			
			// aapt resource value: 0x7f090498
			public const int txtReceiveMessageChatAppName = 2131297432;
			
			// aapt resource value: 0x7f090499
			public const int txtReceiveMessageDate = 2131297433;
			
			// aapt resource value: 0x7f09049a
			public const int txtRecordStatus = 2131297434;
			
			// aapt resource value: 0x7f09049b
			public const int txtRecordTitle = 2131297435;
			
			// aapt resource value: 0x7f09028c
			public const int txtRequest = 2131296908;
			
			// aapt resource value: 0x7f09049c
			public const int txtSex = 2131297436;
			
			// aapt resource value: 0x7f09049d
			public const int txtSexMatch = 2131297437;
			
			// aapt resource value: 0x7f090197
			public const int txtShare = 2131296663;
			
			// aapt resource value: 0x7f0900e1
			public const int txtSms = 2131296481;
			
			// aapt resource value: 0x7f0902db
			public const int TxtStatusList = 2131296987;
			
			// aapt resource value: 0x7f09028e
			public const int txtSubtitle = 2131296910;
			
			// aapt resource value: 0x7f09049e
			public const int txtTextClient = 2131297438;
			
			// aapt resource value: 0x7f09049f
			public const int txtTextPin = 2131297439;
			
			// aapt resource value: 0x7f0904a0
			public const int txtTilte = 2131297440;
			
			// aapt resource value: 0x7f0900d9
			public const int txtTime = 2131296473;
			
			// aapt resource value: 0x7f09026e
			public const int txtTitle = 2131296878;
			
			// aapt resource value: 0x7f0904b1
			public const int txttitle = 2131297457;
			
			// aapt resource value: 0x7f0900f4
			public const int txtTitleAdd = 2131296500;
			
			// aapt resource value: 0x7f0904a1
			public const int txtTitleContent = 2131297441;
			
			// aapt resource value: 0x7f090228
			public const int txtTitleItemBasketCatalog = 2131296808;
			
			// aapt resource value: 0x7f0902dc
			public const int TxtTitleMenu = 2131296988;
			
			// aapt resource value: 0x7f0904a2
			public const int txtTitleMenu = 2131297442;
			
			// aapt resource value: 0x7f0904a3
			public const int txtTitleTopBar = 2131297443;
			
			// aapt resource value: 0x7f0904a4
			public const int txtTopBar = 2131297444;
			
			// aapt resource value: 0x7f0904a5
			public const int txtTopSubtitle = 2131297445;
			
			// aapt resource value: 0x7f090180
			public const int txtTopTextFirst = 2131296640;
			
			// aapt resource value: 0x7f090181
			public const int txtTopTextSecond = 2131296641;
			
			// aapt resource value: 0x7f0904a6
			public const int txtTopTitle = 2131297446;
			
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
			
			// aapt resource value: 0x7f0904b3
			public const int videoGalleryBackgroundIPhone = 2131297459;
			
			// aapt resource value: 0x7f0902dd
			public const int VideoGalleryListView = 2131296989;
			
			// aapt resource value: 0x7f0902bc
			public const int videoGalleryModuleBgLayout = 2131296956;
			
			// aapt resource value: 0x7f0902bd
			public const int videoGalleryModuleContentLayoyt = 2131296957;
			
			// aapt resource value: 0x7f0904b4
			public const int videoLayout = 2131297460;
			
			// aapt resource value: 0x7f0902c1
			public const int videoView1 = 2131296961;
			
			// aapt resource value: 0x7f0902bb
			public const int videogallerydesc = 2131296955;
			
			// aapt resource value: 0x7f0902c0
			public const int videogallerylistview = 2131296960;
			
			// aapt resource value: 0x7f0902ba
			public const int videogalleryyoutubelink = 2131296954;
			
			// aapt resource value: 0x7f0904b7
			public const int view_last = 2131297463;
			
			// aapt resource value: 0x7f0904b8
			public const int view_pager_slider = 2131297464;
			
			// aapt resource value: 0x7f0904b5
			public const int viewPager = 2131297461;
			
			// aapt resource value: 0x7f0904b9
			public const int viewpager = 2131297465;
			
			// aapt resource value: 0x7f0904b6
			public const int viewPagerAnswerAddPhotos = 2131297462;
			
			// aapt resource value: 0x7f0901ec
			public const int viewTxtName = 2131296748;
			
			// aapt resource value: 0x7f0904b2
			public const int vPager = 2131297458;
			
			// aapt resource value: 0x7f0904ba
			public const int youtube_player_view2 = 2131297466;
			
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
			
			// aapt resource value: 0x7f030060
			public const int AdapterSocial = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int BasketConfirmation = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int BasketConfirmationLayout = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int BasketEntry = 2130903139;
			
			// aapt resource value: 0x7f030000
			public const int BasketModuleLayout = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int BasketModuleProductLine = 2130903041;
			
			// aapt resource value: 0x7f030064
			public const int BasketOrderBtn = 2130903140;
			
			// aapt resource value: 0x7f030002
			public const int BasketPopupLayout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int BasketStep1BottomLayout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int BasketStep2BottomLayout = 2130903044;
			
			// aapt resource value: 0x7f030065
			public const int BasketStep3 = 2130903141;
			
			// aapt resource value: 0x7f030005
			public const int BasketStep3BottomLayout = 2130903045;
			
			// aapt resource value: 0x7f030066
			public const int BasketStep4 = 2130903142;
			
			// aapt resource value: 0x7f030006
			public const int BasketStep4BottomLayout = 2130903046;
			
			// aapt resource value: 0x7f030067
			public const int BasketStep5 = 2130903143;
			
			// aapt resource value: 0x7f030007
			public const int BasketStep5BottomLayout = 2130903047;
			
			// aapt resource value: 0x7f030068
			public const int BasketStepPop = 2130903144;
			
			// aapt resource value: 0x7f03006f
			public const int Catalog_Module_Subcategory_Activity = 2130903151;
			
			// aapt resource value: 0x7f030069
			public const int CatalogCategoryListActivityLayout = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int CatalogCategoryListItemView = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int CatalogModuleActivityLayout = 2130903147;
			
			// aapt resource value: 0x7f030008
			public const int CatalogModuleCategoryListLayout = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int CatalogModuleIndexPhotoLayout = 2130903049;
			
			// aapt resource value: 0x7f03006c
			public const int CatalogModuleItem = 2130903148;
			
			// aapt resource value: 0x7f03000a
			public const int CatalogModuleLayout = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int CatalogModuleListViewLayout = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int CatalogModulePagerLayout = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int CatalogModuleProductFragmentFieldLayout = 2130903053;
			
			// aapt resource value: 0x7f03006d
			public const int CatalogModuleSliderImageListItem = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int CatalogModuleSubcategory = 2130903150;
			
			// aapt resource value: 0x7f03000e
			public const int CatalogModuleSubcategoryPagerContent = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int CatalogModuleSubcategoryPagerItem = 2130903055;
			
			// aapt resource value: 0x7f0300a6
			public const int catalogProdDescTextViews = 2130903206;
			
			// aapt resource value: 0x7f030010
			public const int CatalogSliderImgLayout = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int CatalogSubcategoryModuleLayout = 2130903057;
			
			// aapt resource value: 0x7f0300a7
			public const int categoryModuleSubcategAndProdView = 2130903207;
			
			// aapt resource value: 0x7f030070
			public const int ClientModulesPopupLayout = 2130903152;
			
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
			
			// aapt resource value: 0x7f030071
			public const int ContactMapPage = 2130903153;
			
			// aapt resource value: 0x7f030072
			public const int ContactModuleActivity = 2130903154;
			
			// aapt resource value: 0x7f030021
			public const int ContactModuleCallListLayout = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int ContactModuleLayout = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int ContactNavigationLayout = 2130903075;
			
			// aapt resource value: 0x7f030073
			public const int ContactNavigationPage = 2130903155;
			
			// aapt resource value: 0x7f030074
			public const int ContactRow = 2130903156;
			
			// aapt resource value: 0x7f030024
			public const int ContactSocialItemLayout = 2130903076;
			
			// aapt resource value: 0x7f030075
			public const int ContentAddcontent_layout = 2130903157;
			
			// aapt resource value: 0x7f030025
			public const int ContentAddLayout = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int ContentAddViewPager = 2130903078;
			
			// aapt resource value: 0x7f0300a8
			public const int contentDialog = 2130903208;
			
			// aapt resource value: 0x7f030076
			public const int ContentLoader = 2130903158;
			
			// aapt resource value: 0x7f030027
			public const int ContentLoaderLayout = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int ContentLoaderModulePagerLayout = 2130903080;
			
			// aapt resource value: 0x7f030077
			public const int ContentLoaderPopUp = 2130903159;
			
			// aapt resource value: 0x7f030078
			public const int ContentLoadingiLayout = 2130903160;
			
			// aapt resource value: 0x7f0300a9
			public const int custom_price_title_cell = 2130903209;
			
			// aapt resource value: 0x7f0300aa
			public const int custom_time_field_cell = 2130903210;
			
			// aapt resource value: 0x7f0300ab
			public const int date_time_picker = 2130903211;
			
			// aapt resource value: 0x7f030029
			public const int DateAndTimePicker = 2130903081;
			
			// aapt resource value: 0x7f030079
			public const int EntryListImage = 2130903161;
			
			// aapt resource value: 0x7f03007a
			public const int EventsItem = 2130903162;
			
			// aapt resource value: 0x7f03002a
			public const int EventsModuleLayout = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int EventsModulePagerItemLayout = 2130903083;
			
			// aapt resource value: 0x7f0300ac
			public const int eventsModulePopup = 2130903212;
			
			// aapt resource value: 0x7f03002c
			public const int EventsModuleSubcategoryLayout = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int EventsPopupConfirmationLayout = 2130903085;
			
			// aapt resource value: 0x7f0300ad
			public const int extra_row_list_view = 2130903213;
			
			// aapt resource value: 0x7f03007b
			public const int FooterContentList = 2130903163;
			
			// aapt resource value: 0x7f0300af
			public const int fragment_loader_module = 2130903215;
			
			// aapt resource value: 0x7f0300ae
			public const int frInit_module_news = 2130903214;
			
			// aapt resource value: 0x7f03002e
			public const int FullScreenGalleryFragmentLayout = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int FullScreenGalleryLayout = 2130903087;
			
			// aapt resource value: 0x7f03007d
			public const int Gallery_Images_Slider_Layout = 2130903165;
			
			// aapt resource value: 0x7f03007c
			public const int GalleryFullPicture = 2130903164;
			
			// aapt resource value: 0x7f0300b0
			public const int homemodule_content = 2130903216;
			
			// aapt resource value: 0x7f0300b1
			public const int homemodule_pincode_menu = 2130903217;
			
			// aapt resource value: 0x7f03007e
			public const int HomePageModuelView = 2130903166;
			
			// aapt resource value: 0x7f030030
			public const int HomePageModuleLayout = 2130903088;
			
			// aapt resource value: 0x7f03007f
			public const int IdxSliderEntry = 2130903167;
			
			// aapt resource value: 0x7f030080
			public const int IdxSliderImgsLayout = 2130903168;
			
			// aapt resource value: 0x7f0300b2
			public const int image_detail_fragment = 2130903218;
			
			// aapt resource value: 0x7f030081
			public const int ImageViewPreview = 2130903169;
			
			// aapt resource value: 0x7f030082
			public const int IndexbarImageLayout = 2130903170;
			
			// aapt resource value: 0x7f030083
			public const int InviteFriend = 2130903171;
			
			// aapt resource value: 0x7f030031
			public const int LanguageSetupLayout = 2130903089;
			
			// aapt resource value: 0x7f0300b3
			public const int layout_menu_list = 2130903219;
			
			// aapt resource value: 0x7f0300b4
			public const int layout_module_events = 2130903220;
			
			// aapt resource value: 0x7f030084
			public const int ListLoaderModulesRow = 2130903172;
			
			// aapt resource value: 0x7f030085
			public const int ListPopupCallandMailLayout = 2130903173;
			
			// aapt resource value: 0x7f030032
			public const int listViewContact = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int listViewContentLoader = 2130903091;
			
			// aapt resource value: 0x7f0300b5
			public const int loader_pin = 2130903221;
			
			// aapt resource value: 0x7f030034
			public const int LoadMoreFooter = 2130903092;
			
			// aapt resource value: 0x7f0300b6
			public const int login = 2130903222;
			
			// aapt resource value: 0x7f030035
			public const int LoginPageLayout = 2130903093;
			
			// aapt resource value: 0x7f030086
			public const int MainMenuLayout = 2130903174;
			
			// aapt resource value: 0x7f030087
			public const int MenuTopSlideButtonLayout = 2130903175;
			
			// aapt resource value: 0x7f030088
			public const int MenuTopSliderLayout = 2130903176;
			
			// aapt resource value: 0x7f0300b7
			public const int my_basket_history_row = 2130903223;
			
			// aapt resource value: 0x7f030036
			public const int MyBasketHistoryLayout = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int MyBasketHistoryListviewLayout = 2130903095;
			
			// aapt resource value: 0x7f030089
			public const int MyBasketModuleLayout = 2130903177;
			
			// aapt resource value: 0x7f03008a
			public const int NewMyBasket = 2130903178;
			
			// aapt resource value: 0x7f030038
			public const int NewsModuleItemAdapter = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int NewsModuleLayout = 2130903097;
			
			// aapt resource value: 0x7f03008b
			public const int NewsModuleSubcategory_Layout = 2130903179;
			
			// aapt resource value: 0x7f03003a
			public const int NewsModuleSubcategoryLayout = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int NewsModuleSubcategoryPagerItemLayout = 2130903099;
			
			// aapt resource value: 0x7f03008c
			public const int NewsModuleView = 2130903180;
			
			// aapt resource value: 0x7f03003c
			public const int NumberPickerLayout = 2130903100;
			
			// aapt resource value: 0x7f0300b8
			public const int order_catalog_basket_popup = 2130903224;
			
			// aapt resource value: 0x7f0300b9
			public const int order_catalog_basket_product_item = 2130903225;
			
			// aapt resource value: 0x7f0300ba
			public const int order_catalog_prod_full_fragment = 2130903226;
			
			// aapt resource value: 0x7f03003d
			public const int OrderCatalogConfirmPopupLayout = 2130903101;
			
			// aapt resource value: 0x7f03008d
			public const int OrderCatalogInnerPriceItem = 2130903181;
			
			// aapt resource value: 0x7f03003e
			public const int OrderCatalogModuleBasketInflaterLine = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int OrderCatalogModuleBasketQuantity = 2130903103;
			
			// aapt resource value: 0x7f03008e
			public const int OrderCatalogModuleDialog = 2130903182;
			
			// aapt resource value: 0x7f03008f
			public const int OrderCatalogModuleFragment_Layout = 2130903183;
			
			// aapt resource value: 0x7f030090
			public const int OrderCatalogModuleItemLayout = 2130903184;
			
			// aapt resource value: 0x7f030091
			public const int OrderCatalogModuleLabelPrice = 2130903185;
			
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
			
			// aapt resource value: 0x7f0300bb
			public const int page_events_module = 2130903227;
			
			// aapt resource value: 0x7f030047
			public const int PageModuleLayout = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int PageModulePagerItemLayout = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int PhotoGaleryModuleLayout = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int PhotoGaleryPagerItemLayout = 2130903114;
			
			// aapt resource value: 0x7f030092
			public const int PhotoGallery = 2130903186;
			
			// aapt resource value: 0x7f03004b
			public const int PhotoGalleryModulePagerSingleItemLayout = 2130903115;
			
			// aapt resource value: 0x7f030093
			public const int PhotoGalleryPage = 2130903187;
			
			// aapt resource value: 0x7f0300bc
			public const int pin_number_layout = 2130903228;
			
			// aapt resource value: 0x7f030096
			public const int PindialogLayout = 2130903190;
			
			// aapt resource value: 0x7f030094
			public const int PinPopUp = 2130903188;
			
			// aapt resource value: 0x7f030095
			public const int PinPopUpLoader = 2130903189;
			
			// aapt resource value: 0x7f0300bd
			public const int pop_up_menu = 2130903229;
			
			// aapt resource value: 0x7f0300be
			public const int popup_pin_layout = 2130903230;
			
			// aapt resource value: 0x7f03009b
			public const int Popup_select_client_layout = 2130903195;
			
			// aapt resource value: 0x7f03004c
			public const int PopupContentLoaderLayout = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int PopupListLayout = 2130903117;
			
			// aapt resource value: 0x7f03009a
			public const int PopupMenu = 2130903194;
			
			// aapt resource value: 0x7f030098
			public const int PopUpPinLayout = 2130903192;
			
			// aapt resource value: 0x7f030099
			public const int PopUpWindowLayout = 2130903193;
			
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
			
			// aapt resource value: 0x7f03009c
			public const int ReqRepChatListRowItem = 2130903196;
			
			// aapt resource value: 0x7f03009d
			public const int RequestLayout = 2130903197;
			
			// aapt resource value: 0x7f03009e
			public const int RequestMapLayout = 2130903198;
			
			// aapt resource value: 0x7f030053
			public const int RequestMapModuleLayout = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int RequestModuleContentLayout = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int RequestModuleLayout = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int RequestModulePagerLayout = 2130903126;
			
			// aapt resource value: 0x7f03009f
			public const int RequestModuleViewPagerLayout = 2130903199;
			
			// aapt resource value: 0x7f0300bf
			public const int requestPin = 2130903231;
			
			// aapt resource value: 0x7f0300a0
			public const int RequestReportChatLayout = 2130903200;
			
			// aapt resource value: 0x7f0300c0
			public const int settings_module = 2130903232;
			
			// aapt resource value: 0x7f030057
			public const int SettingsModuleLayout = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int SettingsPopUp = 2130903128;
			
			// aapt resource value: 0x7f0300a1
			public const int ShareListView = 2130903201;
			
			// aapt resource value: 0x7f0300c1
			public const int shareMenu = 2130903233;
			
			// aapt resource value: 0x7f0300a2
			public const int SideMenuLandingLayout = 2130903202;
			
			// aapt resource value: 0x7f0300c2
			public const int slider_image_fragment = 2130903234;
			
			// aapt resource value: 0x7f030059
			public const int SpinnerDropDownItem = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int SpinnerItem = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int SplashLayout = 2130903131;
			
			// aapt resource value: 0x7f0300a3
			public const int Time = 2130903203;
			
			// aapt resource value: 0x7f0300c3
			public const int top_main_menu = 2130903235;
			
			// aapt resource value: 0x7f0300c4
			public const int top_menu_list_item = 2130903236;
			
			// aapt resource value: 0x7f03005c
			public const int TopBarMenuLayout = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int topBarMenuListCell = 2130903133;
			
			// aapt resource value: 0x7f0300a4
			public const int TopMenuLayout = 2130903204;
			
			// aapt resource value: 0x7f0300a5
			public const int TopMenuListLayout = 2130903205;
			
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
		
		public class Mipmap {
			
			// aapt resource value: 0x7f0a0000
			public const int contact = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int contact_Red = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public const int events = 2131361794;
			
			// aapt resource value: 0x7f0a0003
			public const int events_Red = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int gallery = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int gallery_Red = 2131361797;
			
			// aapt resource value: 0x7f0a0006
			public const int news = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public const int news_Red = 2131361799;
			
			// aapt resource value: 0x7f0a0008
			public const int notifica_ordinecanceled = 2131361800;
			
			// aapt resource value: 0x7f0a0009
			public const int notifica_ordineconfirmpicup = 2131361801;
			
			// aapt resource value: 0x7f0a000a
			public const int order = 2131361802;
			
			// aapt resource value: 0x7f0a000b
			public const int order_Red = 2131361803;
			
			// aapt resource value: 0x7f0a000c
			public const int page = 2131361804;
			
			// aapt resource value: 0x7f0a000d
			public const int page_Red = 2131361805;
			
			// aapt resource value: 0x7f0a000e
			public const int request = 2131361806;
			
			// aapt resource value: 0x7f0a000f
			public const int request_Red = 2131361807;
			
			// aapt resource value: 0x7f0a0010
			public const int simple_catalog = 2131361808;
			
			// aapt resource value: 0x7f0a0011
			public const int simple_catalog_Red = 2131361809;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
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
			
			// aapt resource value: 0x7f040055
			public const int cancel = 2130968661;
			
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
			
			// aapt resource value: 0x7f040051
			public const int is_top_bar_blue = 2130968657;
			
			// aapt resource value: 0x7f04003b
			public const int library_name = 2130968635;
			
			// aapt resource value: 0x7f040052
			public const int nr_colours = 2130968658;
			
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
			
			// aapt resource value: 0x7f040056
			public const int remove = 2130968662;
			
			// aapt resource value: 0x7f040057
			public const int search = 2130968663;
			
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
			
			// aapt resource value: 0x7f040053
			public const int timerBool = 2130968659;
			
			// aapt resource value: 0x7f040054
			public const int topBarShowStatus = 2130968660;
			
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

#pragma warning disable 1591

namespace com.ralrira.calrarex.manager {
	
	
	/// <summary>
	///  Helper class that exposes all embedded resources to an Xml file
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues() {
			global::AuditApp.Android.Resource.Id.intercept_suggestion_comment = global::com.ralrira.calrarex.manager.Resource.Id.intercept_suggestion_comment;
			global::AuditApp.Android.Resource.Id.intercept_suggestion_done = global::com.ralrira.calrarex.manager.Resource.Id.intercept_suggestion_done;
			global::AuditApp.Android.Resource.Id.intercept_suggestion_header = global::com.ralrira.calrarex.manager.Resource.Id.intercept_suggestion_header;
			global::AuditApp.Android.Resource.Id.intercept_suggestion_id = global::com.ralrira.calrarex.manager.Resource.Id.intercept_suggestion_id;
			global::AuditApp.Android.Resource.Layout.intercept_suggestion_layout = global::com.ralrira.calrarex.manager.Resource.Layout.intercept_suggestion_layout;
			global::AuditApp.Android.Resource.String.library_name = global::com.ralrira.calrarex.manager.Resource.String.library_name;
			global::AuditApp.Android.Resource.Style.intercept_suggestion_background = global::com.ralrira.calrarex.manager.Resource.Style.intercept_suggestion_background;
			global::AuditApp.Android.Resource.Style.intercept_suggestion_commentstyle = global::com.ralrira.calrarex.manager.Resource.Style.intercept_suggestion_commentstyle;
			global::AuditApp.Android.Resource.Style.intercept_suggestion_donebuttonstyle = global::com.ralrira.calrarex.manager.Resource.Style.intercept_suggestion_donebuttonstyle;
			global::AuditApp.Android.Resource.Style.intercept_suggestion_headerstyle = global::com.ralrira.calrarex.manager.Resource.Style.intercept_suggestion_headerstyle;
			global::AuditApp.Android.Resource.Style.intercept_suggestion_idstyle = global::com.ralrira.calrarex.manager.Resource.Style.intercept_suggestion_idstyle;
		}
		
		public partial class Animation {
			
			// aapt resource value: 0x7f040002
			public const int fade_in = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int fade_out = 2130968579;
			
			// aapt resource value: 0x7f040000
			public const int fadein = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int fadeout = 2130968577;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public partial class Attribute {
			
			// aapt resource value: 0x7f010003
			public const int buttonSize = 2130771971;
			
			// aapt resource value: 0x7f010002
			public const int circleCrop = 2130771970;
			
			// aapt resource value: 0x7f010004
			public const int colorScheme = 2130771972;
			
			// aapt resource value: 0x7f010001
			public const int imageAspectRatio = 2130771969;
			
			// aapt resource value: 0x7f010000
			public const int imageAspectRatioAdjust = 2130771968;
			
			// aapt resource value: 0x7f010005
			public const int scopeUris = 2130771973;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f07000a
			public const int accent = 2131165194;
			
			// aapt resource value: 0x7f07000f
			public const int common_google_signin_btn_text_dark = 2131165199;
			
			// aapt resource value: 0x7f070000
			public const int common_google_signin_btn_text_dark_default = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int common_google_signin_btn_text_dark_disabled = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int common_google_signin_btn_text_dark_focused = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int common_google_signin_btn_text_dark_pressed = 2131165187;
			
			// aapt resource value: 0x7f070010
			public const int common_google_signin_btn_text_light = 2131165200;
			
			// aapt resource value: 0x7f070004
			public const int common_google_signin_btn_text_light_default = 2131165188;
			
			// aapt resource value: 0x7f070005
			public const int common_google_signin_btn_text_light_disabled = 2131165189;
			
			// aapt resource value: 0x7f070006
			public const int common_google_signin_btn_text_light_focused = 2131165190;
			
			// aapt resource value: 0x7f070007
			public const int common_google_signin_btn_text_light_pressed = 2131165191;
			
			// aapt resource value: 0x7f07000d
			public const int dark_text = 2131165197;
			
			// aapt resource value: 0x7f07000e
			public const int navy_text = 2131165198;
			
			// aapt resource value: 0x7f070008
			public const int primary = 2131165192;
			
			// aapt resource value: 0x7f070009
			public const int primary_dark = 2131165193;
			
			// aapt resource value: 0x7f07000b
			public const int text_Color_Primary = 2131165195;
			
			// aapt resource value: 0x7f07000c
			public const int window_BackgroundColor = 2131165196;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int A_27 = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int button_bg_round = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int common_full_open_on_phone = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int common_google_signin_btn_icon_dark = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int common_google_signin_btn_icon_dark_disabled = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int common_google_signin_btn_icon_dark_focused = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int common_google_signin_btn_icon_dark_normal = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int common_google_signin_btn_icon_dark_pressed = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int common_google_signin_btn_icon_light = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int common_google_signin_btn_icon_light_disabled = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int common_google_signin_btn_icon_light_focused = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int common_google_signin_btn_icon_light_normal = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int common_google_signin_btn_icon_light_pressed = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int common_google_signin_btn_text_dark = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int common_google_signin_btn_text_dark_disabled = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int common_google_signin_btn_text_dark_focused = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int common_google_signin_btn_text_dark_normal = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int common_google_signin_btn_text_dark_pressed = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int common_google_signin_btn_text_light = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int common_google_signin_btn_text_light_disabled = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int common_google_signin_btn_text_light_focused = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int common_google_signin_btn_text_light_normal = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int common_google_signin_btn_text_light_pressed = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int common_ic_googleplayservices = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int down_arrow = 2130837528;
			
			// aapt resource value: 0x7f020036
			public const int error_list = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int ic_expand_less_white_18dp = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int ic_expand_more_white_18dp = 2130837560;
			
			// aapt resource value: 0x7f020019
			public const int ic_green_button = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int ic_green_button_bottom = 2130837530;
			
			// aapt resource value: 0x7f020039
			public const int ic_images = 2130837561;
			
			// aapt resource value: 0x7f02001b
			public const int ic_orange_button = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int ic_orange_button_bottom = 2130837532;
			
			// aapt resource value: 0x7f02003a
			public const int ic_stat_name_gray = 2130837562;
			
			// aapt resource value: 0x7f02001d
			public const int Icon = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int icon_dashboard = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int icon_error = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int icon_grid = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int icon_help = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int icon_home = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int icon_list = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int icon_list_arrow = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int icon_list_small = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int icon_message = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int icon_rateapp = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int icon_result = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int icon_share = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int icon_shareapp = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int icon_star = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int icon_success = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int icon_sync = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int icon_test = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int icon_testapp = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int icon_tick = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int icon_user = 2130837553;
			
			// aapt resource value: 0x7f02003b
			public const int iconcrossblack = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int icontickblack = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int imageplaholder = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int info = 2130837566;
			
			// aapt resource value: 0x7f020032
			public const int loading = 2130837554;
			
			// aapt resource value: 0x7f02003f
			public const int logout = 2130837567;
			
			// aapt resource value: 0x7f020033
			public const int menu_icon = 2130837555;
			
			// aapt resource value: 0x7f020040
			public const int menu_tests = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int messagedetail = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int nordebex = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int panel = 2130837571;
			
			// aapt resource value: 0x7f020034
			public const int placeholder_image = 2130837556;
			
			// aapt resource value: 0x7f020044
			public const int share = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int tree = 2130837573;
			
			// aapt resource value: 0x7f020035
			public const int up_arrow = 2130837557;
			
			// aapt resource value: 0x7f020046
			public const int user_in = 2130837574;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f090042
			public const int actionBar_text = 2131296322;
			
			// aapt resource value: 0x7f090043
			public const int ActionbarHolder = 2131296323;
			
			// aapt resource value: 0x7f090044
			public const int actionSheetHolder = 2131296324;
			
			// aapt resource value: 0x7f090000
			public const int adjust_height = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int adjust_width = 2131296257;
			
			// aapt resource value: 0x7f090045
			public const int AnswerList = 2131296325;
			
			// aapt resource value: 0x7f090006
			public const int auto = 2131296262;
			
			// aapt resource value: 0x7f090046
			public const int btn_descExpander = 2131296326;
			
			// aapt resource value: 0x7f090047
			public const int btn_settings = 2131296327;
			
			// aapt resource value: 0x7f090032
			public const int btnCancel = 2131296306;
			
			// aapt resource value: 0x7f090027
			public const int btnClear = 2131296295;
			
			// aapt resource value: 0x7f090048
			public const int btnDescExpander = 2131296328;
			
			// aapt resource value: 0x7f090049
			public const int btnDescriptionExpander = 2131296329;
			
			// aapt resource value: 0x7f090028
			public const int btnHome = 2131296296;
			
			// aapt resource value: 0x7f090024
			public const int btnImgExpander = 2131296292;
			
			// aapt resource value: 0x7f09004a
			public const int btnNext = 2131296330;
			
			// aapt resource value: 0x7f09004b
			public const int btnResult = 2131296331;
			
			// aapt resource value: 0x7f090016
			public const int btnSave = 2131296278;
			
			// aapt resource value: 0x7f090041
			public const int btnScan = 2131296321;
			
			// aapt resource value: 0x7f09004c
			public const int ctnSubmit = 2131296332;
			
			// aapt resource value: 0x7f090007
			public const int dark = 2131296263;
			
			// aapt resource value: 0x7f09004d
			public const int description = 2131296333;
			
			// aapt resource value: 0x7f09004e
			public const int description_button_expander = 2131296334;
			
			// aapt resource value: 0x7f090014
			public const int divider3 = 2131296276;
			
			// aapt resource value: 0x7f090029
			public const int divider4 = 2131296297;
			
			// aapt resource value: 0x7f090036
			public const int dividerse1 = 2131296310;
			
			// aapt resource value: 0x7f090030
			public const int editEmail = 2131296304;
			
			// aapt resource value: 0x7f09002f
			public const int editLastName = 2131296303;
			
			// aapt resource value: 0x7f090031
			public const int editMobile = 2131296305;
			
			// aapt resource value: 0x7f09002e
			public const int editName = 2131296302;
			
			// aapt resource value: 0x7f090022
			public const int grdVwDashboard = 2131296290;
			
			// aapt resource value: 0x7f09004f
			public const int GridView = 2131296335;
			
			// aapt resource value: 0x7f090003
			public const int icon_only = 2131296259;
			
			// aapt resource value: 0x7f090050
			public const int image = 2131296336;
			
			// aapt resource value: 0x7f090012
			public const int imgImage = 2131296274;
			
			// aapt resource value: 0x7f09000d
			public const int imgLogo = 2131296269;
			
			// aapt resource value: 0x7f090051
			public const int imgMenuIcon = 2131296337;
			
			// aapt resource value: 0x7f09000c
			public const int imgProfilePic = 2131296268;
			
			// aapt resource value: 0x7f090037
			public const int imgResult = 2131296311;
			
			// aapt resource value: 0x7f090040
			public const int imgSave = 2131296320;
			
			// aapt resource value: 0x7f09002a
			public const int imgStatus = 2131296298;
			
			// aapt resource value: 0x7f090019
			public const int imgVwDashItemImage = 2131296281;
			
			// aapt resource value: 0x7f09001f
			public const int intercept_suggestion_comment = 2131296287;
			
			// aapt resource value: 0x7f090020
			public const int intercept_suggestion_done = 2131296288;
			
			// aapt resource value: 0x7f09001d
			public const int intercept_suggestion_header = 2131296285;
			
			// aapt resource value: 0x7f09001e
			public const int intercept_suggestion_id = 2131296286;
			
			// aapt resource value: 0x7f090025
			public const int ivMenuImg = 2131296293;
			
			// aapt resource value: 0x7f090052
			public const int lblcorrect = 2131296338;
			
			// aapt resource value: 0x7f090053
			public const int lblpercentage = 2131296339;
			
			// aapt resource value: 0x7f090054
			public const int lbltotalqstn = 2131296340;
			
			// aapt resource value: 0x7f090008
			public const int light = 2131296264;
			
			// aapt resource value: 0x7f09001a
			public const int linearLayout1 = 2131296282;
			
			// aapt resource value: 0x7f09000f
			public const int linearLayoutEventItem = 2131296271;
			
			// aapt resource value: 0x7f090018
			public const int linearLayoutHorizontal = 2131296280;
			
			// aapt resource value: 0x7f090055
			public const int listNotifications = 2131296341;
			
			// aapt resource value: 0x7f090015
			public const int listRecords = 2131296277;
			
			// aapt resource value: 0x7f090056
			public const int listViewMenu = 2131296342;
			
			// aapt resource value: 0x7f090033
			public const int lstAudits = 2131296307;
			
			// aapt resource value: 0x7f090057
			public const int main_menu = 2131296343;
			
			// aapt resource value: 0x7f090058
			public const int menu = 2131296344;
			
			// aapt resource value: 0x7f090059
			public const int menu_icon = 2131296345;
			
			// aapt resource value: 0x7f09005a
			public const int menu_iconImageView = 2131296346;
			
			// aapt resource value: 0x7f09005b
			public const int menuIconImageView = 2131296347;
			
			// aapt resource value: 0x7f09000a
			public const int menuIconImgView = 2131296266;
			
			// aapt resource value: 0x7f09005c
			public const int menuList = 2131296348;
			
			// aapt resource value: 0x7f090017
			public const int menuListView = 2131296279;
			
			// aapt resource value: 0x7f09005d
			public const int message_item_date = 2131296349;
			
			// aapt resource value: 0x7f09005e
			public const int message_item_image = 2131296350;
			
			// aapt resource value: 0x7f09005f
			public const int message_item_message = 2131296351;
			
			// aapt resource value: 0x7f090002
			public const int none = 2131296258;
			
			// aapt resource value: 0x7f090060
			public const int notificationBtnBack = 2131296352;
			
			// aapt resource value: 0x7f090061
			public const int notificationBtnHome = 2131296353;
			
			// aapt resource value: 0x7f090062
			public const int page_title = 2131296354;
			
			// aapt resource value: 0x7f090063
			public const int PageNumber = 2131296355;
			
			// aapt resource value: 0x7f090064
			public const int Question = 2131296356;
			
			// aapt resource value: 0x7f090065
			public const int QuestionImage = 2131296357;
			
			// aapt resource value: 0x7f090004
			public const int standard = 2131296260;
			
			// aapt resource value: 0x7f090066
			public const int tainingattempt_CorrectnAnswer = 2131296358;
			
			// aapt resource value: 0x7f090067
			public const int tainingattempt_NOQuestions = 2131296359;
			
			// aapt resource value: 0x7f090068
			public const int tainingattempt_Score = 2131296360;
			
			// aapt resource value: 0x7f090069
			public const int text = 2131296361;
			
			// aapt resource value: 0x7f09006a
			public const int text2 = 2131296362;
			
			// aapt resource value: 0x7f09006b
			public const int textHeader = 2131296363;
			
			// aapt resource value: 0x7f090021
			public const int textViewDashboard1 = 2131296289;
			
			// aapt resource value: 0x7f090009
			public const int titleBarLinearLayout = 2131296265;
			
			// aapt resource value: 0x7f09006c
			public const int TrainingAttempt_Answers_List = 2131296364;
			
			// aapt resource value: 0x7f09006d
			public const int trainingattempt_createdate = 2131296365;
			
			// aapt resource value: 0x7f09006e
			public const int trainingattemptanswer_CorrectnAnswer = 2131296366;
			
			// aapt resource value: 0x7f09006f
			public const int trainingattemptanswer_image = 2131296367;
			
			// aapt resource value: 0x7f090070
			public const int trainingattemptanswer_MyAnswer = 2131296368;
			
			// aapt resource value: 0x7f090071
			public const int trainingattemptanswer_questionnumber = 2131296369;
			
			// aapt resource value: 0x7f090072
			public const int trainingattemptanswer_Status = 2131296370;
			
			// aapt resource value: 0x7f090073
			public const int TrainingAttempts_Date = 2131296371;
			
			// aapt resource value: 0x7f090074
			public const int TrainingAttempts_List = 2131296372;
			
			// aapt resource value: 0x7f090075
			public const int TrainingAttempts_Score = 2131296373;
			
			// aapt resource value: 0x7f090076
			public const int TrainingAttempts_Title = 2131296374;
			
			// aapt resource value: 0x7f090077
			public const int trainingquestion_AttemptCount = 2131296375;
			
			// aapt resource value: 0x7f090078
			public const int trainingquestion_question = 2131296376;
			
			// aapt resource value: 0x7f090079
			public const int trainingquestion_title = 2131296377;
			
			// aapt resource value: 0x7f09002d
			public const int tvBarCode = 2131296301;
			
			// aapt resource value: 0x7f09000e
			public const int tvEventItemInitial = 2131296270;
			
			// aapt resource value: 0x7f09001c
			public const int tvInnerText = 2131296284;
			
			// aapt resource value: 0x7f09002b
			public const int tvItemTitle = 2131296299;
			
			// aapt resource value: 0x7f09002c
			public const int tvStatus = 2131296300;
			
			// aapt resource value: 0x7f09001b
			public const int tvTitle = 2131296283;
			
			// aapt resource value: 0x7f09007a
			public const int txt_actionbarName = 2131296378;
			
			// aapt resource value: 0x7f09007b
			public const int txt_description = 2131296379;
			
			// aapt resource value: 0x7f09000b
			public const int txtActionBarText = 2131296267;
			
			// aapt resource value: 0x7f09007c
			public const int txtActionBarTitle = 2131296380;
			
			// aapt resource value: 0x7f09003f
			public const int txtAttempt = 2131296319;
			
			// aapt resource value: 0x7f09003e
			public const int txtCorrect = 2131296318;
			
			// aapt resource value: 0x7f09003a
			public const int txtCorrectAnswer = 2131296314;
			
			// aapt resource value: 0x7f090011
			public const int txtCounter = 2131296273;
			
			// aapt resource value: 0x7f090035
			public const int txtDate = 2131296309;
			
			// aapt resource value: 0x7f09003b
			public const int txtDateDemo = 2131296315;
			
			// aapt resource value: 0x7f090023
			public const int txtDescription = 2131296291;
			
			// aapt resource value: 0x7f090026
			public const int txtMnuText = 2131296294;
			
			// aapt resource value: 0x7f09003d
			public const int txtNumber = 2131296317;
			
			// aapt resource value: 0x7f090013
			public const int txtQuestion = 2131296275;
			
			// aapt resource value: 0x7f090038
			public const int txtQuestionNumber = 2131296312;
			
			// aapt resource value: 0x7f090034
			public const int txtScore = 2131296308;
			
			// aapt resource value: 0x7f090010
			public const int txtTitle = 2131296272;
			
			// aapt resource value: 0x7f09003c
			public const int txtTotal = 2131296316;
			
			// aapt resource value: 0x7f090039
			public const int txtUserAnswer = 2131296313;
			
			// aapt resource value: 0x7f09007d
			public const int viewSwitcher2 = 2131296381;
			
			// aapt resource value: 0x7f090005
			public const int wide = 2131296261;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Integer {
			
			// aapt resource value: 0x7f050000
			public const int google_play_services_version = 2131034112;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f03000f
			public const int activity_notification = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int activity_profile = 2130903056;
			
			// aapt resource value: 0x7f030000
			public const int CompleteTraining = 2130903040;
			
			// aapt resource value: 0x7f030011
			public const int dashboard_grid_single = 2130903057;
			
			// aapt resource value: 0x7f030001
			public const int DashItem = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int intercept_suggestion_layout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int Main = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int MenuCustomLayout = 2130903044;
			
			// aapt resource value: 0x7f030012
			public const int message_item = 2130903058;
			
			// aapt resource value: 0x7f030005
			public const int NotificationHandler = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int NotificationItem = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int Register = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int Training = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int TrainingAttempResult = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int TrainingAttempt = 2130903050;
			
			// aapt resource value: 0x7f030013
			public const int trainingattempt_item = 2130903059;
			
			// aapt resource value: 0x7f03000b
			public const int TrainingAttemptAnswer = 2130903051;
			
			// aapt resource value: 0x7f030014
			public const int trainingattemptanswer_item = 2130903060;
			
			// aapt resource value: 0x7f03000c
			public const int TrainingAttemptItem = 2130903052;
			
			// aapt resource value: 0x7f030015
			public const int TrainingAttemptResult = 2130903061;
			
			// aapt resource value: 0x7f03000d
			public const int TrainingItem = 2130903053;
			
			// aapt resource value: 0x7f030016
			public const int TrainingQuestion = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int TrainingResultLayout = 2130903063;
			
			// aapt resource value: 0x7f03000e
			public const int TrainingScore = 2130903054;
			
			// aapt resource value: 0x7f030018
			public const int trainingscore_item = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int trainingview = 2130903065;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f060016
			public const int app_name = 2131099670;
			
			// aapt resource value: 0x7f060001
			public const int common_google_play_services_enable_button = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int common_google_play_services_enable_text = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int common_google_play_services_enable_title = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int common_google_play_services_install_button = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int common_google_play_services_install_text_phone = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int common_google_play_services_install_text_tablet = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int common_google_play_services_install_title = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int common_google_play_services_notification_ticker = 2131099656;
			
			// aapt resource value: 0x7f060000
			public const int common_google_play_services_unknown_issue = 2131099648;
			
			// aapt resource value: 0x7f060009
			public const int common_google_play_services_unsupported_text = 2131099657;
			
			// aapt resource value: 0x7f06000a
			public const int common_google_play_services_unsupported_title = 2131099658;
			
			// aapt resource value: 0x7f06000b
			public const int common_google_play_services_update_button = 2131099659;
			
			// aapt resource value: 0x7f06000c
			public const int common_google_play_services_update_text = 2131099660;
			
			// aapt resource value: 0x7f06000d
			public const int common_google_play_services_update_title = 2131099661;
			
			// aapt resource value: 0x7f06000e
			public const int common_google_play_services_updating_text = 2131099662;
			
			// aapt resource value: 0x7f06000f
			public const int common_google_play_services_updating_title = 2131099663;
			
			// aapt resource value: 0x7f060010
			public const int common_google_play_services_wear_update_text = 2131099664;
			
			// aapt resource value: 0x7f060011
			public const int common_open_on_phone = 2131099665;
			
			// aapt resource value: 0x7f060012
			public const int common_signin_button_text = 2131099666;
			
			// aapt resource value: 0x7f060013
			public const int common_signin_button_text_long = 2131099667;
			
			// aapt resource value: 0x7f060015
			public const int hello = 2131099669;
			
			// aapt resource value: 0x7f060014
			public const int library_name = 2131099668;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f080005
			public const int MyButton = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int MyButton_Green = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int MyButton_Orange = 2131230727;
			
			// aapt resource value: 0x7f080008
			public const int MyButtonDouble = 2131230728;
			
			// aapt resource value: 0x7f080009
			public const int MyButtonDouble_Green = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int MyButtonDouble_Orange = 2131230730;
			
			// aapt resource value: 0x7f080004
			public const int intercept_suggestion_background = 2131230724;
			
			// aapt resource value: 0x7f080001
			public const int intercept_suggestion_commentstyle = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int intercept_suggestion_donebuttonstyle = 2131230722;
			
			// aapt resource value: 0x7f080000
			public const int intercept_suggestion_headerstyle = 2131230720;
			
			// aapt resource value: 0x7f080003
			public const int intercept_suggestion_idstyle = 2131230723;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Styleable {
			
			// aapt resource value: { 2130771968, 2130771969, 2130771970 }
			public static int[] LoadingImageView = new int[] {
					2130771968,
					2130771969,
					2130771970};
			
			// aapt resource value: 2
			public const int LoadingImageView_circleCrop = 2;
			
			// aapt resource value: 1
			public const int LoadingImageView_imageAspectRatio = 1;
			
			// aapt resource value: 0
			public const int LoadingImageView_imageAspectRatioAdjust = 0;
			
			// aapt resource value: { 2130771971, 2130771972, 2130771973 }
			public static int[] SignInButton = new int[] {
					2130771971,
					2130771972,
					2130771973};
			
			// aapt resource value: 0
			public const int SignInButton_buttonSize = 0;
			
			// aapt resource value: 1
			public const int SignInButton_colorScheme = 1;
			
			// aapt resource value: 2
			public const int SignInButton_scopeUris = 2;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591

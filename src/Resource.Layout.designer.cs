#pragma warning disable 1591

namespace CyviMex {
	
	
	public partial class Resource {
		
		public partial class Id {
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			/// <summary>
			///  Integer assigned for resource identifier [abc_config_activityDefaultDur]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427328
			/// </remarks>
			public const int abc_config_activityDefaultDur = 2131427328;
			
			/// <summary>
			///  Integer assigned for resource identifier [abc_config_activityShortDur]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427329
			/// </remarks>
			public const int abc_config_activityShortDur = 2131427329;
			
			/// <summary>
			///  Integer assigned for resource identifier [app_bar_elevation_anim_duration]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427330
			/// </remarks>
			public const int app_bar_elevation_anim_duration = 2131427330;
			
			/// <summary>
			///  Integer assigned for resource identifier [bottom_sheet_slide_duration]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427331
			/// </remarks>
			public const int bottom_sheet_slide_duration = 2131427331;
			
			/// <summary>
			///  Integer assigned for resource identifier [cancel_button_image_alpha]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427332
			/// </remarks>
			public const int cancel_button_image_alpha = 2131427332;
			
			/// <summary>
			///  Integer assigned for resource identifier [config_tooltipAnimTime]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427333
			/// </remarks>
			public const int config_tooltipAnimTime = 2131427333;
			
			/// <summary>
			///  Integer assigned for resource identifier [design_snackbar_text_max_lines]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427334
			/// </remarks>
			public const int design_snackbar_text_max_lines = 2131427334;
			
			/// <summary>
			///  Integer assigned for resource identifier [design_tab_indicator_anim_duration_ms]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427335
			/// </remarks>
			public const int design_tab_indicator_anim_duration_ms = 2131427335;
			
			/// <summary>
			///  Integer assigned for resource identifier [faultLineOperCaptionRatio]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427336
			/// </remarks>
			public const int faultLineOperCaptionRatio = 2131427336;
			
			/// <summary>
			///  Integer assigned for resource identifier [faultLineOperDescRatio]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427337
			/// </remarks>
			public const int faultLineOperDescRatio = 2131427337;
			
			/// <summary>
			///  Integer assigned for resource identifier [faultLineOperDescX2]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427338
			/// </remarks>
			public const int faultLineOperDescX2 = 2131427338;
			
			/// <summary>
			///  Integer assigned for resource identifier [faultLineOperStateRatio]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427339
			/// </remarks>
			public const int faultLineOperStateRatio = 2131427339;
			
			/// <summary>
			///  Integer assigned for resource identifier [google_play_services_version]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427340
			/// </remarks>
			public const int google_play_services_version = 2131427340;
			
			/// <summary>
			///  Integer assigned for resource identifier [hide_password_duration]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427341
			/// </remarks>
			public const int hide_password_duration = 2131427341;
			
			/// <summary>
			///  Integer assigned for resource identifier [item_columns]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427342
			/// </remarks>
			public const int item_columns = 2131427342;
			
			/// <summary>
			///  Integer assigned for resource identifier [mr_cast_volume_slider_layout_animation_duration_ms]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427343
			/// </remarks>
			public const int mr_cast_volume_slider_layout_animation_duration_ms = 2131427343;
			
			/// <summary>
			///  Integer assigned for resource identifier [mr_controller_volume_group_list_animation_duration_ms]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427344
			/// </remarks>
			public const int mr_controller_volume_group_list_animation_duration_ms = 2131427344;
			
			/// <summary>
			///  Integer assigned for resource identifier [mr_controller_volume_group_list_fade_in_duration_ms]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427345
			/// </remarks>
			public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131427345;
			
			/// <summary>
			///  Integer assigned for resource identifier [mr_controller_volume_group_list_fade_out_duration_ms]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427346
			/// </remarks>
			public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131427346;
			
			/// <summary>
			///  Integer assigned for resource identifier [mr_update_routes_delay_ms]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427347
			/// </remarks>
			public const int mr_update_routes_delay_ms = 2131427347;
			
			/// <summary>
			///  Integer assigned for resource identifier [mtrl_btn_anim_delay_ms]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427348
			/// </remarks>
			public const int mtrl_btn_anim_delay_ms = 2131427348;
			
			/// <summary>
			///  Integer assigned for resource identifier [mtrl_btn_anim_duration_ms]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427349
			/// </remarks>
			public const int mtrl_btn_anim_duration_ms = 2131427349;
			
			/// <summary>
			///  Integer assigned for resource identifier [mtrl_chip_anim_duration]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427350
			/// </remarks>
			public const int mtrl_chip_anim_duration = 2131427350;
			
			/// <summary>
			///  Integer assigned for resource identifier [mtrl_tab_indicator_anim_duration_ms]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427351
			/// </remarks>
			public const int mtrl_tab_indicator_anim_duration_ms = 2131427351;
			
			/// <summary>
			///  Integer assigned for resource identifier [show_password_duration]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427352
			/// </remarks>
			public const int show_password_duration = 2131427352;
			
			/// <summary>
			///  Integer assigned for resource identifier [status_bar_notification_info_maxnum]
			/// </summary>
			/// <remarks>
			///  XML:
			///  2131427353
			/// </remarks>
			public const int status_bar_notification_info_maxnum = 2131427353;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Interpolator {
			
			public const int btn_checkbox_checked_mtrl_animation_interpolator_0 = 2131492864;
			
			public const int btn_checkbox_checked_mtrl_animation_interpolator_1 = 2131492865;
			
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0 = 2131492866;
			
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1 = 2131492867;
			
			public const int btn_radio_to_off_mtrl_animation_interpolator_0 = 2131492868;
			
			public const int btn_radio_to_on_mtrl_animation_interpolator_0 = 2131492869;
			
			public const int fast_out_slow_in = 2131492870;
			
			public const int mr_fast_out_slow_in = 2131492871;
			
			public const int mr_linear_out_slow_in = 2131492872;
			
			public const int mtrl_fast_out_linear_in = 2131492873;
			
			public const int mtrl_fast_out_slow_in = 2131492874;
			
			public const int mtrl_linear = 2131492875;
			
			public const int mtrl_linear_out_slow_in = 2131492876;
			
			public const int pathmorph_expandcollapse = 2131492877;
			
			static Interpolator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator() {
			}
		}
		
		public partial class Layout {
			
			public const int abc_action_bar_title_item = 2131558400;
			
			public const int abc_action_bar_up_container = 2131558401;
			
			public const int abc_action_menu_item_layout = 2131558402;
			
			public const int abc_action_menu_layout = 2131558403;
			
			public const int abc_action_mode_bar = 2131558404;
			
			public const int abc_action_mode_close_item_material = 2131558405;
			
			public const int abc_activity_chooser_view = 2131558406;
			
			public const int abc_activity_chooser_view_list_item = 2131558407;
			
			public const int abc_alert_dialog_button_bar_material = 2131558408;
			
			public const int abc_alert_dialog_material = 2131558409;
			
			public const int abc_alert_dialog_title_material = 2131558410;
			
			public const int abc_cascading_menu_item_layout = 2131558411;
			
			public const int abc_dialog_title_material = 2131558412;
			
			public const int abc_expanded_menu_layout = 2131558413;
			
			public const int abc_list_menu_item_checkbox = 2131558414;
			
			public const int abc_list_menu_item_icon = 2131558415;
			
			public const int abc_list_menu_item_layout = 2131558416;
			
			public const int abc_list_menu_item_radio = 2131558417;
			
			public const int abc_popup_menu_header_item_layout = 2131558418;
			
			public const int abc_popup_menu_item_layout = 2131558419;
			
			public const int abc_screen_content_include = 2131558420;
			
			public const int abc_screen_simple = 2131558421;
			
			public const int abc_screen_simple_overlay_action_mode = 2131558422;
			
			public const int abc_screen_toolbar = 2131558423;
			
			public const int abc_search_dropdown_item_icons_2line = 2131558424;
			
			public const int abc_search_view = 2131558425;
			
			public const int abc_select_dialog_material = 2131558426;
			
			public const int abc_tooltip = 2131558427;
			
			public const int activity_main = 2131558428;
			
			public const int Advertising = 2131558429;
			
			public const int amu_info_window = 2131558430;
			
			public const int amu_text_bubble = 2131558431;
			
			public const int amu_webview = 2131558432;
			
			public const int BottomTabLayout = 2131558434;
			
			public const int Bottom_Dialog_Upload = 2131558433;
			
			public const int browser_actions_context_menu_page = 2131558435;
			
			public const int browser_actions_context_menu_row = 2131558436;
			
			public const int content_main = 2131558437;
			
			public const int crop_image_activity = 2131558438;
			
			public const int crop_image_view = 2131558439;
			
			public const int custom_dialog = 2131558440;
			
			public const int DatePicker = 2131558441;
			
			public const int design_bottom_navigation_item = 2131558442;
			
			public const int design_bottom_sheet_dialog = 2131558443;
			
			public const int design_layout_snackbar = 2131558444;
			
			public const int design_layout_snackbar_include = 2131558445;
			
			public const int design_layout_tab_icon = 2131558446;
			
			public const int design_layout_tab_text = 2131558447;
			
			public const int design_menu_item_action_area = 2131558448;
			
			public const int design_navigation_item = 2131558449;
			
			public const int design_navigation_item_header = 2131558450;
			
			public const int design_navigation_item_separator = 2131558451;
			
			public const int design_navigation_item_subheader = 2131558452;
			
			public const int design_navigation_menu = 2131558453;
			
			public const int design_navigation_menu_item = 2131558454;
			
			public const int design_text_input_password_icon = 2131558455;
			
			public const int device_credential_handler_activity = 2131558456;
			
			public const int Dialog_Create_Pim = 2131558457;
			
			public const int Dialog_Crop = 2131558458;
			
			public const int Dialog_Edit_Pim = 2131558459;
			
			public const int dialog_fault_Detail = 2131558460;
			
			public const int Dialog_PIMRefill = 2131558461;
			
			public const int Dialog_PIMTransfer = 2131558462;
			
			public const int Dialog_PIMUse = 2131558463;
			
			public const int Dialog_Show_IPim = 2131558464;
			
			public const int Dialog_Upload = 2131558465;
			
			public const int DialogAVSFilterLayout = 2131558466;
			
			public const int DialogDetailSub = 2131558467;
			
			public const int DialogListViewLayout = 2131558468;
			
			public const int DialogNetworkFilterLayout = 2131558469;
			
			public const int DialogOCSFilterLayout = 2131558470;
			
			public const int DialogProgressBarCore = 2131558471;
			
			public const int FallbackTabbarDoNotUse = 2131558472;
			
			public const int FallbackToolbarDoNotUse = 2131558473;
			
			public const int FaultLinePerformance = 2131558474;
			
			public const int FaultLinePerformanceFTTx = 2131558475;
			
			public const int faultList_Item = 2131558476;
			
			public const int fingerprint_dialog_layout = 2131558477;
			
			public const int FlyoutContent = 2131558478;
			
			public const int FragCustomerInfoAddress = 2131558479;
			
			public const int FragCustomerInfoGeneral = 2131558480;
			
			public const int FragCustomerInfoLinePerformance = 2131558481;
			
			public const int FragCustomerInfoLinePerformanceFTTx = 2131558482;
			
			public const int FragCustomerInfoNetwork = 2131558483;
			
			public const int FragFaultListByLocationCode = 2131558484;
			
			public const int FragFaultMapFragment = 2131558485;
			
			public const int FragFramRecycle = 2131558486;
			
			public const int FragFramRecycleView = 2131558487;
			
			public const int FragFramRecycleViewSearch = 2131558488;
			
			public const int FragHospitalMapFragment = 2131558489;
			
			public const int FragInbox = 2131558490;
			
			public const int FragInstallList = 2131558491;
			
			public const int FragInstallMap = 2131558492;
			
			public const int FragInstallPending = 2131558493;
			
			public const int FragOilBillRecycleView = 2131558494;
			
			public const int FragTPCMapFragment = 2131558495;
			
			public const int FragUnderContruction = 2131558496;
			
			public const int GroupItemInbox = 2131558497;
			
			public const int InfoWindowCarTU = 2131558498;
			
			public const int InfoWindowHospital = 2131558499;
			
			public const int InfoWindowNetworkViewer = 2131558500;
			
			public const int InfoWindowShop = 2131558501;
			
			public const int input_method_extract_view = 2131558502;
			
			public const int Item_inbox_group = 2131558503;
			
			public const int Item_loading = 2131558504;
			
			public const int item_PIM_Dropdown = 2131558505;
			
			public const int item_PIM_Spinner = 2131558506;
			
			public const int ItemAccidentCar = 2131558507;
			
			public const int ItemAVSFilter = 2131558508;
			
			public const int ItemBilling = 2131558509;
			
			public const int ItemCarInspection = 2131558510;
			
			public const int ItemCarInspectionHistory = 2131558511;
			
			public const int ItemCMChanelList = 2131558512;
			
			public const int ItemCMSent = 2131558513;
			
			public const int ItemCustomerInfoContact = 2131558514;
			
			public const int ItemCustomerInfoDebtFollow = 2131558515;
			
			public const int ItemCustomerInfoInvoice = 2131558516;
			
			public const int ItemCustomerInfoList = 2131558517;
			
			public const int ItemCustomerInfoOrders = 2131558518;
			
			public const int ItemCustomerInfoPayment = 2131558519;
			
			public const int ItemCustomerInfoRadius = 2131558520;
			
			public const int ItemFaultHistory = 2131558521;
			
			public const int ItemFavoriteTool = 2131558522;
			
			public const int ItemHospitalInfo = 2131558523;
			
			public const int ItemInbox = 2131558524;
			
			public const int ItemInstallation = 2131558525;
			
			public const int ItemListViewEmployee = 2131558526;
			
			public const int ItemListViewGeneral = 2131558527;
			
			public const int ItemListViewGeneralOnlyRow = 2131558528;
			
			public const int ItemNetworkInfoCustomer = 2131558529;
			
			public const int ItemNetworkInfoDSLAMChild = 2131558530;
			
			public const int ItemNetworkInfoDSLAMParent = 2131558531;
			
			public const int ItemNetworkInfoDSP = 2131558532;
			
			public const int ItemNetworkInfoGPON = 2131558533;
			
			public const int ItemOCSCoordinator = 2131558534;
			
			public const int ItemOCSMyOrderSale = 2131558535;
			
			public const int ItemOilBill = 2131558536;
			
			public const int ItemPIM = 2131558537;
			
			public const int ItemPIMInventory = 2131558538;
			
			public const int ItemPIMMenuSearch = 2131558539;
			
			public const int ItemPIMMenuSearchEmployee = 2131558540;
			
			public const int ItemProduct = 2131558541;
			
			public const int ItemSafetyFireExtinguisher = 2131558542;
			
			public const int ItemSafetyFireExtinguisherHistory = 2131558543;
			
			public const int ItemShowlistPIM = 2131558544;
			
			public const int ItemShowlistPIMInit = 2131558545;
			
			public const int ItemSubscribeTool = 2131558546;
			
			public const int ItemSubscribeToolInvitation = 2131558547;
			
			public const int ItemTPCTeam = 2131558548;
			
			public const int Layout_FaultListFragment = 2131558549;
			
			public const int Layout_TPCListFragment = 2131558550;
			
			public const int MaterialPickerTextInput = 2131558551;
			
			public const int mr_cast_dialog = 2131558552;
			
			public const int mr_cast_group_item = 2131558553;
			
			public const int mr_cast_group_volume_item = 2131558554;
			
			public const int mr_cast_header_item = 2131558555;
			
			public const int mr_cast_media_metadata = 2131558556;
			
			public const int mr_cast_route_item = 2131558557;
			
			public const int mr_chooser_dialog = 2131558558;
			
			public const int mr_chooser_list_item = 2131558559;
			
			public const int mr_controller_material_dialog_b = 2131558560;
			
			public const int mr_controller_volume_item = 2131558561;
			
			public const int mr_picker_dialog = 2131558562;
			
			public const int mr_picker_header_item = 2131558563;
			
			public const int mr_picker_route_item = 2131558564;
			
			public const int mr_playback_control = 2131558565;
			
			public const int mr_volume_control = 2131558566;
			
			public const int mtrl_layout_snackbar = 2131558567;
			
			public const int mtrl_layout_snackbar_include = 2131558568;
			
			public const int notification_action = 2131558569;
			
			public const int notification_action_tombstone = 2131558570;
			
			public const int notification_media_action = 2131558571;
			
			public const int notification_media_cancel_action = 2131558572;
			
			public const int notification_template_big_media = 2131558573;
			
			public const int notification_template_big_media_custom = 2131558574;
			
			public const int notification_template_big_media_narrow = 2131558575;
			
			public const int notification_template_big_media_narrow_custom = 2131558576;
			
			public const int notification_template_custom_big = 2131558577;
			
			public const int notification_template_icon_group = 2131558578;
			
			public const int notification_template_lines_media = 2131558579;
			
			public const int notification_template_media = 2131558580;
			
			public const int notification_template_media_custom = 2131558581;
			
			public const int notification_template_part_chronometer = 2131558582;
			
			public const int notification_template_part_time = 2131558583;
			
			public const int PageAccident = 2131558584;
			
			public const int PageAccidentCar = 2131558585;
			
			public const int PageAccidentInsert = 2131558586;
			
			public const int PageAVSCheck = 2131558587;
			
			public const int PageAVSCheckFound = 2131558588;
			
			public const int PageAVSFilter = 2131558589;
			
			public const int PageAVSMenu = 2131558590;
			
			public const int PageAVSMyAsset = 2131558591;
			
			public const int PageAVSTagSearch = 2131558592;
			
			public const int PageCarGPS = 2131558593;
			
			public const int PageCarInspection = 2131558594;
			
			public const int PageCarInspectionCheck = 2131558595;
			
			public const int PageCarInspectionHistory = 2131558596;
			
			public const int PageCarInspectionMenu = 2131558597;
			
			public const int PageCarInspectionPart1 = 2131558598;
			
			public const int PageCarInspectionPart2 = 2131558599;
			
			public const int PageCarInspectionPart3 = 2131558600;
			
			public const int PageChangePassword = 2131558601;
			
			public const int PageCMChanelList = 2131558602;
			
			public const int PageCMSent = 2131558603;
			
			public const int PageCustomerInfo = 2131558604;
			
			public const int PageCustomerInfoList = 2131558605;
			
			public const int PageCustomerInfoSearch = 2131558606;
			
			public const int PageFavoriteTool = 2131558607;
			
			public const int PageGetLocationFromMap = 2131558608;
			
			public const int PageHistoryView = 2131558609;
			
			public const int PageHospital = 2131558610;
			
			public const int PageInboxGroupMessage = 2131558611;
			
			public const int PageInboxMessage = 2131558612;
			
			public const int PageInstallation = 2131558613;
			
			public const int PageJPMSummary = 2131558614;
			
			public const int PageLogin = 2131558615;
			
			public const int PageMainActivity = 2131558616;
			
			public const int PageMainMenu = 2131558617;
			
			public const int PageNetworkInfoCustomerList = 2131558618;
			
			public const int PageNetworkInfoDSLAM = 2131558619;
			
			public const int PageNetworkInfoDSP = 2131558620;
			
			public const int PageNetworkInfoGPON = 2131558621;
			
			public const int PageNetworkInfoSearch = 2131558622;
			
			public const int PageNetworkViewer = 2131558623;
			
			public const int PageNotificationSetting = 2131558624;
			
			public const int PageOCSCoordinator = 2131558625;
			
			public const int PageOCSDetailOrder = 2131558626;
			
			public const int PageOCSMenu = 2131558627;
			
			public const int PageOCSMyOrder = 2131558628;
			
			public const int PageOilBill = 2131558629;
			
			public const int PageOilBillView = 2131558630;
			
			public const int PageProduct = 2131558631;
			
			public const int PagePromotion = 2131558632;
			
			public const int PageRecycleView = 2131558633;
			
			public const int PageSafetyFireExtinguisher = 2131558634;
			
			public const int PageSafetyFireExtinguisherCheck = 2131558635;
			
			public const int PageSafetyFireExtinguisherHistory = 2131558636;
			
			public const int PageSafetyMenu = 2131558637;
			
			public const int PageTest = 2131558638;
			
			public const int PageTPC = 2131558639;
			
			public const int PageTPCFault = 2131558640;
			
			public const int PageTUFault = 2131558641;
			
			public const int PageUserSetting = 2131558642;
			
			public const int PageWebview = 2131558643;
			
			public const int PanelAccidentRecommend = 2131558644;
			
			public const int PanelFaultIconDef = 2131558645;
			
			public const int PanelInstallationDetail = 2131558646;
			
			public const int PanelOilBillImage = 2131558647;
			
			public const int PanelSafetyFireExtinguisherRecommend = 2131558648;
			
			public const int PIMMenu = 2131558649;
			
			public const int PIMMenuSearch = 2131558650;
			
			public const int PIMMenuSearchEmployee = 2131558651;
			
			public const int PIMMyMenu = 2131558652;
			
			public const int RootLayout = 2131558653;
			
			public const int searchable_list_dialog = 2131558654;
			
			public const int select_dialog_item_material = 2131558655;
			
			public const int select_dialog_multichoice_material = 2131558656;
			
			public const int select_dialog_singlechoice_material = 2131558657;
			
			public const int ShellContent = 2131558658;
			
			public const int SubscribTool = 2131558659;
			
			public const int support_simple_spinner_dropdown_item = 2131558660;
			
			public const int Tabbar = 2131558661;
			
			public const int TextInputLayoutFilledBox = 2131558662;
			
			public const int TimePicker = 2131558663;
			
			public const int Toolbar = 2131558664;
			
			public const int toolbar_clear = 2131558665;
			
			public const int toolbar_inbox = 2131558666;
			
			public const int toolbar_pim = 2131558667;
			
			public const int toolbar_search = 2131558668;
			
			public const int ToolbarAVSFillter = 2131558669;
			
			public const int toolbarCM = 2131558670;
			
			public const int ToolbarGreen = 2131558671;
			
			public const int ToolbarScan = 2131558672;
			
			public const int ToolbarSearchNonePadding = 2131558673;
			
			public const int UploadPicEmployee = 2131558674;
			
			public const int zxingscanneractivitylayout = 2131558675;
			
			public const int zxingscannerfragmentlayout = 2131558676;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			public const int crop_image_menu = 2131623936;
			
			public const int menu_bottom_install = 2131623937;
			
			public const int menu_bottom_pim = 2131623938;
			
			public const int menu_bottom_tpc = 2131623939;
			
			public const int menu_bottom_tu = 2131623940;
			
			public const int menu_home = 2131623941;
			
			public const int menu_inbox = 2131623942;
			
			public const int menu_inbox_actionmode = 2131623943;
			
			public const int menu_inbox_bottom = 2131623944;
			
			public const int menu_main = 2131623945;
			
			public const int menu_network = 2131623946;
			
			public const int menu_pim_actionmode = 2131623947;
			
			public const int menu_pim_add = 2131623948;
			
			public const int menu_refresh = 2131623949;
			
			public const int menu_refresh_only = 2131623950;
			
			public const int MenuAVSFilter = 2131623951;
			
			public const int menuBottomHospital = 2131623952;
			
			public const int MenuCarInspectionDetail = 2131623953;
			
			public const int MenuComposeMessageGroup = 2131623954;
			
			public const int MenuFaultPage = 2131623955;
			
			public const int MenuInstallPage = 2131623956;
			
			public const int MenuTPC = 2131623957;
			
			public const int OilBillMenu = 2131623958;
			
			public const int SafetyFireMenu = 2131623959;
			
			public const int TopToolbar = 2131623960;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class Mipmap {
			
			public const int ic_Back = 2131689472;
			
			public const int ic_launcher = 2131689473;
			
			public const int ic_launcherx = 2131689474;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public class Raw {
			
			public const int amu_ballon_gx_prefix = 2131755008;
			
			public const int amu_basic_folder = 2131755009;
			
			public const int amu_basic_placemark = 2131755010;
			
			public const int amu_cdata = 2131755011;
			
			public const int amu_default_balloon = 2131755012;
			
			public const int amu_document_nest = 2131755013;
			
			public const int amu_draw_order_ground_overlay = 2131755014;
			
			public const int amu_extended_data = 2131755015;
			
			public const int amu_ground_overlay = 2131755016;
			
			public const int amu_ground_overlay_color = 2131755017;
			
			public const int amu_inline_style = 2131755018;
			
			public const int amu_multigeometry_placemarks = 2131755019;
			
			public const int amu_multiple_placemarks = 2131755020;
			
			public const int amu_nested_folders = 2131755021;
			
			public const int amu_nested_multigeometry = 2131755022;
			
			public const int amu_poly_style_boolean_alpha = 2131755023;
			
			public const int amu_poly_style_boolean_numeric = 2131755024;
			
			public const int amu_unknwown_folder = 2131755025;
			
			public const int amu_unsupported = 2131755026;
			
			public const int amu_visibility_ground_overlay = 2131755027;
			
			public const int imgview_diamond = 2131755028;
			
			public const int imgview_heart = 2131755029;
			
			public const int imgview_hexagon = 2131755030;
			
			public const int imgview_octogon = 2131755031;
			
			public const int imgview_pentagon = 2131755032;
			
			public const int imgview_star = 2131755033;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public partial class String {
			
			public const int abc_action_bar_home_description = 2131820547;
			
			public const int abc_action_bar_up_description = 2131820548;
			
			public const int abc_action_menu_overflow_description = 2131820549;
			
			public const int abc_action_mode_done = 2131820550;
			
			public const int abc_activity_chooser_view_see_all = 2131820551;
			
			public const int abc_activitychooserview_choose_application = 2131820552;
			
			public const int abc_capital_off = 2131820553;
			
			public const int abc_capital_on = 2131820554;
			
			public const int abc_menu_alt_shortcut_label = 2131820555;
			
			public const int abc_menu_ctrl_shortcut_label = 2131820556;
			
			public const int abc_menu_delete_shortcut_label = 2131820557;
			
			public const int abc_menu_enter_shortcut_label = 2131820558;
			
			public const int abc_menu_function_shortcut_label = 2131820559;
			
			public const int abc_menu_meta_shortcut_label = 2131820560;
			
			public const int abc_menu_shift_shortcut_label = 2131820561;
			
			public const int abc_menu_space_shortcut_label = 2131820562;
			
			public const int abc_menu_sym_shortcut_label = 2131820563;
			
			public const int abc_prepend_shortcut_label = 2131820564;
			
			public const int abc_search_hint = 2131820565;
			
			public const int abc_searchview_description_clear = 2131820566;
			
			public const int abc_searchview_description_query = 2131820567;
			
			public const int abc_searchview_description_search = 2131820568;
			
			public const int abc_searchview_description_submit = 2131820569;
			
			public const int abc_searchview_description_voice = 2131820570;
			
			public const int abc_shareactionprovider_share_with = 2131820571;
			
			public const int abc_shareactionprovider_share_with_application = 2131820572;
			
			public const int abc_toolbar_collapse_description = 2131820573;
			
			public const int accessibility_fingerprint_dialog_help_area = 2131820574;
			
			public const int action_settings = 2131820575;
			
			public const int app_description = 2131820576;
			
			public const int app_name = 2131820577;
			
			public const int appbar_scrolling_view_behavior = 2131820578;
			
			public const int bottom_sheet_behavior = 2131820579;
			
			public const int Category_prompt = 2131820544;
			
			public const int character_counter_content_description = 2131820580;
			
			public const int character_counter_pattern = 2131820581;
			
			public const int common_google_play_services_enable_button = 2131820582;
			
			public const int common_google_play_services_enable_text = 2131820583;
			
			public const int common_google_play_services_enable_title = 2131820584;
			
			public const int common_google_play_services_install_button = 2131820585;
			
			public const int common_google_play_services_install_text = 2131820586;
			
			public const int common_google_play_services_install_title = 2131820587;
			
			public const int common_google_play_services_notification_channel_name = 2131820588;
			
			public const int common_google_play_services_notification_ticker = 2131820589;
			
			public const int common_google_play_services_unknown_issue = 2131820590;
			
			public const int common_google_play_services_unsupported_text = 2131820591;
			
			public const int common_google_play_services_update_button = 2131820592;
			
			public const int common_google_play_services_update_text = 2131820593;
			
			public const int common_google_play_services_update_title = 2131820594;
			
			public const int common_google_play_services_updating_text = 2131820595;
			
			public const int common_google_play_services_wear_update_text = 2131820596;
			
			public const int common_open_on_phone = 2131820597;
			
			public const int common_signin_button_text = 2131820598;
			
			public const int common_signin_button_text_long = 2131820599;
			
			public const int confirm_device_credential_password = 2131820600;
			
			public const int crop_image_activity_title = 2131820601;
			
			public const int crop_image_menu_crop = 2131820602;
			
			public const int crop_image_menu_flip = 2131820603;
			
			public const int crop_image_menu_flip_horizontally = 2131820604;
			
			public const int crop_image_menu_flip_vertically = 2131820605;
			
			public const int crop_image_menu_rotate_left = 2131820606;
			
			public const int crop_image_menu_rotate_right = 2131820607;
			
			public const int default_error_msg = 2131820608;
			
			public const int default_notification_channel_id = 2131820609;
			
			public const int default_web_client_id = 2131820610;
			
			public const int Employee_prompt = 2131820545;
			
			public const int fab_transformation_scrim_behavior = 2131820611;
			
			public const int fab_transformation_sheet_behavior = 2131820612;
			
			public const int fcm_fallback_notification_channel_label = 2131820613;
			
			public const int fingerprint_dialog_touch_sensor = 2131820614;
			
			public const int fingerprint_error_hw_not_available = 2131820615;
			
			public const int fingerprint_error_hw_not_present = 2131820616;
			
			public const int fingerprint_error_lockout = 2131820617;
			
			public const int fingerprint_error_no_fingerprints = 2131820618;
			
			public const int fingerprint_error_user_canceled = 2131820619;
			
			public const int fingerprint_not_recognized = 2131820620;
			
			public const int firebase_database_url = 2131820621;
			
			public const int gcm_defaultSenderId = 2131820622;
			
			public const int generic_error_user_canceled = 2131820623;
			
			public const int google_api_key = 2131820624;
			
			public const int google_app_id = 2131820625;
			
			public const int google_crash_reporting_api_key = 2131820626;
			
			public const int google_storage_bucket = 2131820627;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131820628;
			
			public const int library_name = 2131820629;
			
			public const int Location_prompt = 2131820546;
			
			public const int mr_button_content_description = 2131820630;
			
			public const int mr_cast_button_connected = 2131820631;
			
			public const int mr_cast_button_connecting = 2131820632;
			
			public const int mr_cast_button_disconnected = 2131820633;
			
			public const int mr_cast_dialog_title_view_placeholder = 2131820634;
			
			public const int mr_chooser_searching = 2131820635;
			
			public const int mr_chooser_title = 2131820636;
			
			public const int mr_controller_album_art = 2131820637;
			
			public const int mr_controller_casting_screen = 2131820638;
			
			public const int mr_controller_close_description = 2131820639;
			
			public const int mr_controller_collapse_group = 2131820640;
			
			public const int mr_controller_disconnect = 2131820641;
			
			public const int mr_controller_expand_group = 2131820642;
			
			public const int mr_controller_no_info_available = 2131820643;
			
			public const int mr_controller_no_media_selected = 2131820644;
			
			public const int mr_controller_pause = 2131820645;
			
			public const int mr_controller_play = 2131820646;
			
			public const int mr_controller_stop = 2131820647;
			
			public const int mr_controller_stop_casting = 2131820648;
			
			public const int mr_controller_volume_slider = 2131820649;
			
			public const int mr_dialog_groupable_header = 2131820650;
			
			public const int mr_dialog_transferable_header = 2131820651;
			
			public const int mr_system_route_name = 2131820652;
			
			public const int mr_user_route_category_name = 2131820653;
			
			public const int mtrl_chip_close_icon_content_description = 2131820654;
			
			public const int notification_channel_name = 2131820655;
			
			public const int notification_text = 2131820656;
			
			public const int overflow_tab_title = 2131820657;
			
			public const int password_toggle_content_description = 2131820658;
			
			public const int path_password_eye = 2131820661;
			
			public const int path_password_eye_mask_strike_through = 2131820662;
			
			public const int path_password_eye_mask_visible = 2131820663;
			
			public const int path_password_strike_through = 2131820664;
			
			public const int path_pathmorph_collapse = 2131820665;
			
			public const int pathChevronLeft = 2131820659;
			
			public const int pathChevronUp = 2131820660;
			
			public const int path_pathmorph_expandcollapse = 2131820666;
			
			public const int pathchevrondown = 2131820667;
			
			public const int pathchevronright = 2131820668;
			
			public const int pick_image_intent_chooser_title = 2131820669;
			
			public const int project_id = 2131820670;
			
			public const int restart_timer = 2131820671;
			
			public const int search_menu_title = 2131820672;
			
			public const int service_started = 2131820673;
			
			public const int status_bar_notification_info_overflow = 2131820674;
			
			public const int stop_service = 2131820675;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591

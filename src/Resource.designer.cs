namespace CyviMex {
	public partial class Resource {
		public partial class Drawable {
			public const int abc_ab_share_pack_mtrl_alpha = 2131230843;
			public const int abc_action_bar_item_background_material = 2131230844;
			public const int abc_btn_borderless_material = 2131230845;
			public const int abc_btn_check_material = 2131230846;
			public const int abc_btn_check_material_anim = 2131230847;
			public const int abc_btn_check_to_on_mtrl_000 = 2131230848;
			public const int abc_btn_check_to_on_mtrl_015 = 2131230849;
			public const int abc_btn_colored_material = 2131230850;
			public const int abc_btn_default_mtrl_shape = 2131230851;
			public const int abc_btn_radio_material = 2131230852;
			public const int abc_btn_radio_material_anim = 2131230853;
			public const int abc_btn_radio_to_on_mtrl_000 = 2131230854;
			public const int abc_btn_radio_to_on_mtrl_015 = 2131230855;
			public const int abc_btn_switch_to_on_mtrl_00001 = 2131230856;
			public const int abc_btn_switch_to_on_mtrl_00012 = 2131230857;
			public const int abc_cab_background_internal_bg = 2131230858;
			public const int abc_cab_background_top_material = 2131230859;
			public const int abc_cab_background_top_mtrl_alpha = 2131230860;
			public const int abc_control_background_material = 2131230861;
			public const int abc_dialog_material_background = 2131230862;
			public const int abc_edit_text_material = 2131230863;
			public const int abc_ic_ab_back_material = 2131230864;
			public const int abc_ic_arrow_drop_right_black_24dp = 2131230865;
			public const int abc_ic_clear_material = 2131230866;
			public const int abc_ic_commit_search_api_mtrl_alpha = 2131230867;
			public const int abc_ic_go_search_api_material = 2131230868;
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2131230869;
			public const int abc_ic_menu_cut_mtrl_alpha = 2131230870;
			public const int abc_ic_menu_overflow_material = 2131230871;
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2131230872;
			public const int abc_ic_menu_selectall_mtrl_alpha = 2131230873;
			public const int abc_ic_menu_share_mtrl_alpha = 2131230874;
			public const int abc_ic_search_api_material = 2131230875;
			public const int abc_ic_star_black_16dp = 2131230876;
			public const int abc_ic_star_black_36dp = 2131230877;
			public const int abc_ic_star_black_48dp = 2131230878;
			public const int abc_ic_star_half_black_16dp = 2131230879;
			public const int abc_ic_star_half_black_36dp = 2131230880;
			public const int abc_ic_star_half_black_48dp = 2131230881;
			public const int abc_ic_voice_search_api_material = 2131230882;
			public const int abc_item_background_holo_dark = 2131230883;
			public const int abc_item_background_holo_light = 2131230884;
			public const int abc_list_divider_material = 2131230885;
			public const int abc_list_divider_mtrl_alpha = 2131230886;
			public const int abc_list_focused_holo = 2131230887;
			public const int abc_list_longpressed_holo = 2131230888;
			public const int abc_list_pressed_holo_dark = 2131230889;
			public const int abc_list_pressed_holo_light = 2131230890;
			public const int abc_list_selector_background_transition_holo_dark = 2131230891;
			public const int abc_list_selector_background_transition_holo_light = 2131230892;
			public const int abc_list_selector_disabled_holo_dark = 2131230893;
			public const int abc_list_selector_disabled_holo_light = 2131230894;
			public const int abc_list_selector_holo_dark = 2131230895;
			public const int abc_list_selector_holo_light = 2131230896;
			public const int abc_menu_hardkey_panel_mtrl_mult = 2131230897;
			public const int abc_popup_background_mtrl_mult = 2131230898;
			public const int abc_ratingbar_indicator_material = 2131230899;
			public const int abc_ratingbar_material = 2131230900;
			public const int abc_ratingbar_small_material = 2131230901;
			public const int abc_scrubber_control_off_mtrl_alpha = 2131230902;
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131230903;
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131230904;
			public const int abc_scrubber_primary_mtrl_alpha = 2131230905;
			public const int abc_scrubber_track_mtrl_alpha = 2131230906;
			public const int abc_seekbar_thumb_material = 2131230907;
			public const int abc_seekbar_tick_mark_material = 2131230908;
			public const int abc_seekbar_track_material = 2131230909;
			public const int abc_spinner_mtrl_am_alpha = 2131230910;
			public const int abc_spinner_textfield_background_material = 2131230911;
			public const int abc_switch_thumb_material = 2131230912;
			public const int abc_switch_track_mtrl_alpha = 2131230913;
			public const int abc_tab_indicator_material = 2131230914;
			public const int abc_tab_indicator_mtrl_alpha = 2131230915;
			public const int abc_textfield_activated_mtrl_alpha = 2131230923;
			public const int abc_textfield_default_mtrl_alpha = 2131230924;
			public const int abc_textfield_search_activated_mtrl_alpha = 2131230925;
			public const int abc_textfield_search_default_mtrl_alpha = 2131230926;
			public const int abc_textfield_search_material = 2131230927;
			public const int abc_text_cursor_material = 2131230916;
			public const int abc_text_select_handle_left_mtrl_dark = 2131230917;
			public const int abc_text_select_handle_left_mtrl_light = 2131230918;
			public const int abc_text_select_handle_middle_mtrl_dark = 2131230919;
			public const int abc_text_select_handle_middle_mtrl_light = 2131230920;
			public const int abc_text_select_handle_right_mtrl_dark = 2131230921;
			public const int abc_text_select_handle_right_mtrl_light = 2131230922;
			public const int abc_vector_test = 2131230928;
			public const int amu_bubble_mask = 2131230929;
			public const int amu_bubble_shadow = 2131230930;
			public const int animChevronRightToDown = 2131230931;
			public const int animChevronUpToDown = 2131230932;
			public const int asl_checkable_expandcollapse = 2131230933;
			public const int avd_checkable_expandcollapse_collapsed_to_expanded = 2131230934;
			public const int avd_checkable_expandcollapse_expanded_to_collapsed = 2131230935;
			public const int avd_hide_password = 2131230936;
			public const int avd_show_password = 2131230937;
			public const int BGAccident1 = 2131230939;
			public const int BGAccident2 = 2131230940;
			public const int BGAccident3 = 2131230941;
			public const int BGAVS41 = 2131230942;
			public const int BGAVS5 = 2131230943;
			public const int BGAVS8 = 2131230944;
			public const int BGAVS9 = 2131230945;
			public const int BGAVSDialog = 2131230946;
			public const int BGAVSMenu = 2131230947;
			public const int BGCar1 = 2131230948;
			public const int BGCar2 = 2131230949;
			public const int BGCar3 = 2131230950;
			public const int BGCar4 = 2131230951;
			public const int BGCar5 = 2131230952;
			public const int BGCar6 = 2131230953;
			public const int BGCIF1 = 2131230954;
			public const int BGCIF2 = 2131230955;
			public const int BGCIF3 = 2131230956;
			public const int BGCIF4 = 2131230957;
			public const int BGCIF5 = 2131230958;
			public const int BGFavorite = 2131230959;
			public const int BGHPT1 = 2131230960;
			public const int BGInbox1 = 2131230961;
			public const int BGInbox2 = 2131230962;
			public const int BGInboxActivity = 2131230963;
			public const int BGInstall1 = 2131230964;
			public const int BGInstall2 = 2131230965;
			public const int BGJPM = 2131230966;
			public const int BGLoading = 2131230967;
			public const int BGLogin = 2131230968;
			public const int BGMainActivity = 2131230969;
			public const int BGMainActivity2 = 2131230970;
			public const int BGMainMenu = 2131230971;
			public const int BGNIF2 = 2131230972;
			public const int BGNIF3 = 2131230973;
			public const int BGNIF4 = 2131230974;
			public const int BGNIFMenu = 2131230975;
			public const int BGOCS_1 = 2131230976;
			public const int BGOCS_2 = 2131230977;
			public const int BGOCS_3 = 2131230978;
			public const int BGOCS_6 = 2131230979;
			public const int BGPIM1 = 2131230980;
			public const int BGPIM2 = 2131230981;
			public const int BGPIM3 = 2131230982;
			public const int BGSafety1 = 2131230983;
			public const int BGSafety2 = 2131230984;
			public const int BGSafety3 = 2131230985;
			public const int BGSafety4 = 2131230986;
			public const int BGSubscribe = 2131230987;
			public const int BGTPC1 = 2131230988;
			public const int BGTU1 = 2131230989;
			public const int BGTU2 = 2131230990;
			public const int BGTU3 = 2131230991;
			public const int BGTU4 = 2131230992;
			public const int BGTU5 = 2131230993;
			public const int BGUploadPic = 2131230994;
			public const int BGUploadPic1 = 2131230995;
			public const int BGWithBorder = 2131230996;
			public const int BG_JPM = 2131230938;
			public const int btnCircle = 2131231005;
			public const int btnImageCircle = 2131231006;
			public const int btnImageCircleSize = 2131231007;
			public const int btnUploadPic = 2131231008;
			public const int btnUpPicCC = 2131231009;
			public const int btn_checkbox_checked_mtrl = 2131230997;
			public const int btn_checkbox_checked_to_unchecked_mtrl_animation = 2131230998;
			public const int btn_checkbox_unchecked_mtrl = 2131230999;
			public const int btn_checkbox_unchecked_to_checked_mtrl_animation = 2131231000;
			public const int btn_radio_off_mtrl = 2131231001;
			public const int btn_radio_off_to_on_mtrl_animation = 2131231002;
			public const int btn_radio_on_mtrl = 2131231003;
			public const int btn_radio_on_to_off_mtrl_animation = 2131231004;
			public const int camera = 2131231010;
			public const int check_circle_correct = 2131231011;
			public const int ChkDefaultStyle = 2131231012;
			public const int closeupload = 2131231013;
			public const int color_cursor = 2131231014;
			public const int common_full_open_on_phone = 2131231015;
			public const int common_google_signin_btn_icon_dark = 2131231016;
			public const int common_google_signin_btn_icon_dark_focused = 2131231017;
			public const int common_google_signin_btn_icon_dark_normal = 2131231018;
			public const int common_google_signin_btn_icon_dark_normal_background = 2131231019;
			public const int common_google_signin_btn_icon_disabled = 2131231020;
			public const int common_google_signin_btn_icon_light = 2131231021;
			public const int common_google_signin_btn_icon_light_focused = 2131231022;
			public const int common_google_signin_btn_icon_light_normal = 2131231023;
			public const int common_google_signin_btn_icon_light_normal_background = 2131231024;
			public const int common_google_signin_btn_text_dark = 2131231025;
			public const int common_google_signin_btn_text_dark_focused = 2131231026;
			public const int common_google_signin_btn_text_dark_normal = 2131231027;
			public const int common_google_signin_btn_text_dark_normal_background = 2131231028;
			public const int common_google_signin_btn_text_disabled = 2131231029;
			public const int common_google_signin_btn_text_light = 2131231030;
			public const int common_google_signin_btn_text_light_focused = 2131231031;
			public const int common_google_signin_btn_text_light_normal = 2131231032;
			public const int common_google_signin_btn_text_light_normal_background = 2131231033;
			public const int crop_image_menu_crop = 2131231034;
			public const int crop_image_menu_flip = 2131231035;
			public const int crop_image_menu_rotate_left = 2131231036;
			public const int crop_image_menu_rotate_right = 2131231037;
			public const int custom_expandable = 2131231038;
			public const int design_bottom_navigation_item_background = 2131231039;
			public const int design_fab_background = 2131231040;
			public const int design_ic_visibility = 2131231041;
			public const int design_ic_visibility_off = 2131231042;
			public const int design_password_eye = 2131231043;
			public const int design_snackbar_background = 2131231044;
			public const int DPBL = 2131231045;
			public const int DPGrn = 2131231046;
			public const int DPRed = 2131231047;
			public const int DPYlw = 2131231048;
			public const int fingerprint_dialog_error_to_fp = 2131231049;
			public const int fingerprint_dialog_fp_to_error = 2131231050;
			public const int googleg_disabled_color_18 = 2131231051;
			public const int googleg_standard_color_18 = 2131231052;
			public const int IconCall = 2131231446;
			public const int IconChkDefaultChecked = 2131231447;
			public const int IconChkDefaultUnchecked = 2131231448;
			public const int iconfinder_edit_find = 2131231449;
			public const int IconPaste = 2131231450;
			public const int IconRdoDefaultChecked = 2131231451;
			public const int IconRdoDefaultUnchecked = 2131231452;
			public const int iconSearch_DP = 2131231453;
			public const int ICSusspect = 2131231454;
			public const int ic_accident_guideline = 2131231053;
			public const int ic_accident_register = 2131231054;
			public const int ic_add = 2131231055;
			public const int ic_add_brown16 = 2131231056;
			public const int ic_add_pim = 2131231057;
			public const int ic_add_pim1 = 2131231058;
			public const int ic_app_sub = 2131231059;
			public const int ic_arrow_forward = 2131231060;
			public const int ic_asset = 2131231061;
			public const int ic_assetFilter = 2131231062;
			public const int ic_audiotrack_dark = 2131231063;
			public const int ic_audiotrack_light = 2131231064;
			public const int ic_avatar_profile = 2131231065;
			public const int ic_barcodeSH = 2131231066;
			public const int ic_btnPlus16 = 2131231068;
			public const int ic_btnScanDisable = 2131231069;
			public const int ic_btnScanEnable = 2131231070;
			public const int ic_btnSearchDisable = 2131231071;
			public const int ic_btnSearchEnable = 2131231072;
			public const int ic_btn_network = 2131231067;
			public const int ic_call = 2131231073;
			public const int ic_camera = 2131231074;
			public const int ic_car_history = 2131231075;
			public const int ic_car_marker_gps_B = 2131231076;
			public const int ic_car_marker_gps_BB = 2131231077;
			public const int ic_car_marker_gps_BL = 2131231078;
			public const int ic_car_marker_gps_G = 2131231079;
			public const int ic_car_marker_gps_R = 2131231080;
			public const int ic_car_marker_gps_Y = 2131231081;
			public const int ic_Catagory = 2131231082;
			public const int ic_Catagory1 = 2131231083;
			public const int ic_channel = 2131231084;
			public const int ic_Check = 2131231085;
			public const int ic_Check100 = 2131231086;
			public const int ic_Check120 = 2131231087;
			public const int ic_Check40 = 2131231088;
			public const int ic_Check80 = 2131231089;
			public const int ic_CheckDis = 2131231090;
			public const int ic_checked_checkbox = 2131231091;
			public const int ic_checkRight = 2131231092;
			public const int ic_clearTxt = 2131231093;
			public const int ic_click24 = 2131231094;
			public const int ic_contact = 2131231095;
			public const int ic_Coordinator = 2131231096;
			public const int ic_customer = 2131231101;
			public const int ic_cust_install = 2131231097;
			public const int ic_cust_installB = 2131231098;
			public const int ic_cust_installR = 2131231099;
			public const int ic_cust_installY = 2131231100;
			public const int ic_databaseAdd = 2131231102;
			public const int ic_delete = 2131231103;
			public const int ic_delete_pim = 2131231104;
			public const int ic_dialog_close_dark = 2131231105;
			public const int ic_dialog_close_light = 2131231106;
			public const int ic_direction = 2131231107;
			public const int ic_editDetail = 2131231109;
			public const int ic_editDetial = 2131231110;
			public const int ic_edit_only = 2131231108;
			public const int ic_favoriteoff = 2131231111;
			public const int ic_favoriteon = 2131231112;
			public const int ic_Filter01 = 2131231113;
			public const int ic_filterTool = 2131231114;
			public const int ic_filterToolDis = 2131231115;
			public const int ic_fireExt = 2131231116;
			public const int ic_FTTxGreenI_test = 2131231117;
			public const int ic_fuel = 2131231118;
			public const int ic_google_map = 2131231119;
			public const int ic_gps_check = 2131231120;
			public const int ic_group_collapse_00 = 2131231121;
			public const int ic_group_collapse_01 = 2131231122;
			public const int ic_group_collapse_02 = 2131231123;
			public const int ic_group_collapse_03 = 2131231124;
			public const int ic_group_collapse_04 = 2131231125;
			public const int ic_group_collapse_05 = 2131231126;
			public const int ic_group_collapse_06 = 2131231127;
			public const int ic_group_collapse_07 = 2131231128;
			public const int ic_group_collapse_08 = 2131231129;
			public const int ic_group_collapse_09 = 2131231130;
			public const int ic_group_collapse_10 = 2131231131;
			public const int ic_group_collapse_11 = 2131231132;
			public const int ic_group_collapse_12 = 2131231133;
			public const int ic_group_collapse_13 = 2131231134;
			public const int ic_group_collapse_14 = 2131231135;
			public const int ic_group_collapse_15 = 2131231136;
			public const int ic_group_expand_00 = 2131231137;
			public const int ic_group_expand_01 = 2131231138;
			public const int ic_group_expand_02 = 2131231139;
			public const int ic_group_expand_03 = 2131231140;
			public const int ic_group_expand_04 = 2131231141;
			public const int ic_group_expand_05 = 2131231142;
			public const int ic_group_expand_06 = 2131231143;
			public const int ic_group_expand_07 = 2131231144;
			public const int ic_group_expand_08 = 2131231145;
			public const int ic_group_expand_09 = 2131231146;
			public const int ic_group_expand_10 = 2131231147;
			public const int ic_group_expand_11 = 2131231148;
			public const int ic_group_expand_12 = 2131231149;
			public const int ic_group_expand_13 = 2131231150;
			public const int ic_group_expand_14 = 2131231151;
			public const int ic_group_expand_15 = 2131231152;
			public const int ic_history = 2131231153;
			public const int ic_home = 2131231154;
			public const int ic_inbox_announce = 2131231155;
			public const int ic_inbox_bell = 2131231156;
			public const int ic_inbox_news = 2131231157;
			public const int ic_info = 2131231158;
			public const int ic_infoWhite = 2131231159;
			public const int ic_Inventory_pim = 2131231160;
			public const int ic_jpm = 2131231161;
			public const int ic_jpm_d = 2131231162;
			public const int ic_jpm_e = 2131231163;
			public const int ic_LinePerform = 2131231164;
			public const int ic_loading = 2131231165;
			public const int ic_location = 2131231166;
			public const int ic_lock = 2131231167;
			public const int ic_lock_sub = 2131231168;
			public const int ic_marker_b_fttx = 2131231169;
			public const int ic_marker_b_xdsl = 2131231170;
			public const int ic_marker_falut = 2131231171;
			public const int ic_marker_fault_test = 2131231172;
			public const int ic_marker_FTTxBlackC = 2131231173;
			public const int ic_marker_FTTxBlackE = 2131231174;
			public const int ic_marker_FTTxBlackX = 2131231175;
			public const int ic_marker_FTTxGreenC = 2131231176;
			public const int ic_marker_FTTxGreenE = 2131231177;
			public const int ic_marker_FTTxGreenI = 2131231178;
			public const int ic_marker_FTTxGreenX = 2131231179;
			public const int ic_marker_FTTxpurpleC = 2131231180;
			public const int ic_marker_FTTxpurpleE = 2131231181;
			public const int ic_marker_FTTxpurpleX = 2131231182;
			public const int ic_marker_FTTxRedC = 2131231183;
			public const int ic_marker_FTTxRedE = 2131231184;
			public const int ic_marker_FTTxRedX = 2131231185;
			public const int ic_marker_hospital = 2131231186;
			public const int ic_marker_shop = 2131231187;
			public const int ic_marker_taget = 2131231188;
			public const int ic_marker_XDSLBlackC = 2131231189;
			public const int ic_marker_XDSLBlackE = 2131231190;
			public const int ic_marker_XDSLBlackX = 2131231191;
			public const int ic_marker_XDSLGreenC = 2131231192;
			public const int ic_marker_XDSLGreenE = 2131231193;
			public const int ic_marker_XDSLGreenX = 2131231194;
			public const int ic_marker_XDSLpurpleC = 2131231195;
			public const int ic_marker_XDSLpurpleE = 2131231196;
			public const int ic_marker_XDSLpurpleX = 2131231197;
			public const int ic_marker_XDSLRedC = 2131231198;
			public const int ic_marker_XDSLRedE = 2131231199;
			public const int ic_marker_XDSLRedX = 2131231200;
			public const int ic_media_pause_dark = 2131231201;
			public const int ic_media_pause_light = 2131231202;
			public const int ic_media_play_dark = 2131231203;
			public const int ic_media_play_light = 2131231204;
			public const int ic_media_stop_dark = 2131231205;
			public const int ic_media_stop_light = 2131231206;
			public const int ic_menu = 2131231207;
			public const int ic_menu_accident = 2131231208;
			public const int ic_menu_accident_d = 2131231209;
			public const int ic_menu_accident_e = 2131231210;
			public const int ic_menu_activity = 2131231211;
			public const int ic_menu_activity_d = 2131231212;
			public const int ic_menu_activity_e = 2131231213;
			public const int ic_menu_asset = 2131231214;
			public const int ic_menu_asset_d = 2131231215;
			public const int ic_menu_asset_e = 2131231216;
			public const int ic_menu_car = 2131231217;
			public const int ic_menu_car_d = 2131231218;
			public const int ic_menu_car_e = 2131231219;
			public const int ic_menu_contact = 2131231220;
			public const int ic_menu_contact_d = 2131231221;
			public const int ic_menu_contact_e = 2131231222;
			public const int ic_menu_customer = 2131231223;
			public const int ic_menu_customer_d = 2131231224;
			public const int ic_menu_customer_e = 2131231225;
			public const int ic_menu_hospital = 2131231226;
			public const int ic_menu_hospital_d = 2131231227;
			public const int ic_menu_hospital_e = 2131231228;
			public const int ic_menu_inbox = 2131231229;
			public const int ic_menu_inbox_d = 2131231230;
			public const int ic_menu_inbox_e = 2131231231;
			public const int ic_menu_infeasible = 2131231232;
			public const int ic_menu_infeasible_d = 2131231233;
			public const int ic_menu_infeasible_e = 2131231234;
			public const int ic_menu_install = 2131231235;
			public const int ic_menu_network = 2131231236;
			public const int ic_menu_network_d = 2131231237;
			public const int ic_menu_network_e = 2131231238;
			public const int ic_menu_network_info = 2131231239;
			public const int ic_menu_network_info_d = 2131231240;
			public const int ic_menu_network_info_e = 2131231241;
			public const int ic_menu_ocs = 2131231242;
			public const int ic_menu_ocs_d = 2131231243;
			public const int ic_menu_ocs_e = 2131231244;
			public const int ic_menu_pim = 2131231245;
			public const int ic_menu_pim_d = 2131231246;
			public const int ic_menu_pim_e = 2131231247;
			public const int ic_menu_product = 2131231248;
			public const int ic_menu_product_d = 2131231249;
			public const int ic_menu_product_e = 2131231250;
			public const int ic_menu_rival = 2131231251;
			public const int ic_menu_rival_d = 2131231252;
			public const int ic_menu_rival_e = 2131231253;
			public const int ic_menu_safety = 2131231254;
			public const int ic_menu_safety_d = 2131231255;
			public const int ic_menu_safety_e = 2131231256;
			public const int ic_menu_setting = 2131231257;
			public const int ic_menu_setting_b = 2131231258;
			public const int ic_menu_shop = 2131231259;
			public const int ic_menu_shop_d = 2131231260;
			public const int ic_menu_shop_e = 2131231261;
			public const int ic_menu_tpc = 2131231262;
			public const int ic_menu_tu = 2131231263;
			public const int ic_menu_tu_d = 2131231264;
			public const int ic_menu_tu_e = 2131231265;
			public const int ic_mr_button_connected_00_dark = 2131231266;
			public const int ic_mr_button_connected_00_light = 2131231267;
			public const int ic_mr_button_connected_01_dark = 2131231268;
			public const int ic_mr_button_connected_01_light = 2131231269;
			public const int ic_mr_button_connected_02_dark = 2131231270;
			public const int ic_mr_button_connected_02_light = 2131231271;
			public const int ic_mr_button_connected_03_dark = 2131231272;
			public const int ic_mr_button_connected_03_light = 2131231273;
			public const int ic_mr_button_connected_04_dark = 2131231274;
			public const int ic_mr_button_connected_04_light = 2131231275;
			public const int ic_mr_button_connected_05_dark = 2131231276;
			public const int ic_mr_button_connected_05_light = 2131231277;
			public const int ic_mr_button_connected_06_dark = 2131231278;
			public const int ic_mr_button_connected_06_light = 2131231279;
			public const int ic_mr_button_connected_07_dark = 2131231280;
			public const int ic_mr_button_connected_07_light = 2131231281;
			public const int ic_mr_button_connected_08_dark = 2131231282;
			public const int ic_mr_button_connected_08_light = 2131231283;
			public const int ic_mr_button_connected_09_dark = 2131231284;
			public const int ic_mr_button_connected_09_light = 2131231285;
			public const int ic_mr_button_connected_10_dark = 2131231286;
			public const int ic_mr_button_connected_10_light = 2131231287;
			public const int ic_mr_button_connected_11_dark = 2131231288;
			public const int ic_mr_button_connected_11_light = 2131231289;
			public const int ic_mr_button_connected_12_dark = 2131231290;
			public const int ic_mr_button_connected_12_light = 2131231291;
			public const int ic_mr_button_connected_13_dark = 2131231292;
			public const int ic_mr_button_connected_13_light = 2131231293;
			public const int ic_mr_button_connected_14_dark = 2131231294;
			public const int ic_mr_button_connected_14_light = 2131231295;
			public const int ic_mr_button_connected_15_dark = 2131231296;
			public const int ic_mr_button_connected_15_light = 2131231297;
			public const int ic_mr_button_connected_16_dark = 2131231298;
			public const int ic_mr_button_connected_16_light = 2131231299;
			public const int ic_mr_button_connected_17_dark = 2131231300;
			public const int ic_mr_button_connected_17_light = 2131231301;
			public const int ic_mr_button_connected_18_dark = 2131231302;
			public const int ic_mr_button_connected_18_light = 2131231303;
			public const int ic_mr_button_connected_19_dark = 2131231304;
			public const int ic_mr_button_connected_19_light = 2131231305;
			public const int ic_mr_button_connected_20_dark = 2131231306;
			public const int ic_mr_button_connected_20_light = 2131231307;
			public const int ic_mr_button_connected_21_dark = 2131231308;
			public const int ic_mr_button_connected_21_light = 2131231309;
			public const int ic_mr_button_connected_22_dark = 2131231310;
			public const int ic_mr_button_connected_22_light = 2131231311;
			public const int ic_mr_button_connected_23_dark = 2131231312;
			public const int ic_mr_button_connected_23_light = 2131231313;
			public const int ic_mr_button_connected_24_dark = 2131231314;
			public const int ic_mr_button_connected_24_light = 2131231315;
			public const int ic_mr_button_connected_25_dark = 2131231316;
			public const int ic_mr_button_connected_25_light = 2131231317;
			public const int ic_mr_button_connected_26_dark = 2131231318;
			public const int ic_mr_button_connected_26_light = 2131231319;
			public const int ic_mr_button_connected_27_dark = 2131231320;
			public const int ic_mr_button_connected_27_light = 2131231321;
			public const int ic_mr_button_connected_28_dark = 2131231322;
			public const int ic_mr_button_connected_28_light = 2131231323;
			public const int ic_mr_button_connected_29_dark = 2131231324;
			public const int ic_mr_button_connected_29_light = 2131231325;
			public const int ic_mr_button_connected_30_dark = 2131231326;
			public const int ic_mr_button_connected_30_light = 2131231327;
			public const int ic_mr_button_connecting_00_dark = 2131231328;
			public const int ic_mr_button_connecting_00_light = 2131231329;
			public const int ic_mr_button_connecting_01_dark = 2131231330;
			public const int ic_mr_button_connecting_01_light = 2131231331;
			public const int ic_mr_button_connecting_02_dark = 2131231332;
			public const int ic_mr_button_connecting_02_light = 2131231333;
			public const int ic_mr_button_connecting_03_dark = 2131231334;
			public const int ic_mr_button_connecting_03_light = 2131231335;
			public const int ic_mr_button_connecting_04_dark = 2131231336;
			public const int ic_mr_button_connecting_04_light = 2131231337;
			public const int ic_mr_button_connecting_05_dark = 2131231338;
			public const int ic_mr_button_connecting_05_light = 2131231339;
			public const int ic_mr_button_connecting_06_dark = 2131231340;
			public const int ic_mr_button_connecting_06_light = 2131231341;
			public const int ic_mr_button_connecting_07_dark = 2131231342;
			public const int ic_mr_button_connecting_07_light = 2131231343;
			public const int ic_mr_button_connecting_08_dark = 2131231344;
			public const int ic_mr_button_connecting_08_light = 2131231345;
			public const int ic_mr_button_connecting_09_dark = 2131231346;
			public const int ic_mr_button_connecting_09_light = 2131231347;
			public const int ic_mr_button_connecting_10_dark = 2131231348;
			public const int ic_mr_button_connecting_10_light = 2131231349;
			public const int ic_mr_button_connecting_11_dark = 2131231350;
			public const int ic_mr_button_connecting_11_light = 2131231351;
			public const int ic_mr_button_connecting_12_dark = 2131231352;
			public const int ic_mr_button_connecting_12_light = 2131231353;
			public const int ic_mr_button_connecting_13_dark = 2131231354;
			public const int ic_mr_button_connecting_13_light = 2131231355;
			public const int ic_mr_button_connecting_14_dark = 2131231356;
			public const int ic_mr_button_connecting_14_light = 2131231357;
			public const int ic_mr_button_connecting_15_dark = 2131231358;
			public const int ic_mr_button_connecting_15_light = 2131231359;
			public const int ic_mr_button_connecting_16_dark = 2131231360;
			public const int ic_mr_button_connecting_16_light = 2131231361;
			public const int ic_mr_button_connecting_17_dark = 2131231362;
			public const int ic_mr_button_connecting_17_light = 2131231363;
			public const int ic_mr_button_connecting_18_dark = 2131231364;
			public const int ic_mr_button_connecting_18_light = 2131231365;
			public const int ic_mr_button_connecting_19_dark = 2131231366;
			public const int ic_mr_button_connecting_19_light = 2131231367;
			public const int ic_mr_button_connecting_20_dark = 2131231368;
			public const int ic_mr_button_connecting_20_light = 2131231369;
			public const int ic_mr_button_connecting_21_dark = 2131231370;
			public const int ic_mr_button_connecting_21_light = 2131231371;
			public const int ic_mr_button_connecting_22_dark = 2131231372;
			public const int ic_mr_button_connecting_22_light = 2131231373;
			public const int ic_mr_button_connecting_23_dark = 2131231374;
			public const int ic_mr_button_connecting_23_light = 2131231375;
			public const int ic_mr_button_connecting_24_dark = 2131231376;
			public const int ic_mr_button_connecting_24_light = 2131231377;
			public const int ic_mr_button_connecting_25_dark = 2131231378;
			public const int ic_mr_button_connecting_25_light = 2131231379;
			public const int ic_mr_button_connecting_26_dark = 2131231380;
			public const int ic_mr_button_connecting_26_light = 2131231381;
			public const int ic_mr_button_connecting_27_dark = 2131231382;
			public const int ic_mr_button_connecting_27_light = 2131231383;
			public const int ic_mr_button_connecting_28_dark = 2131231384;
			public const int ic_mr_button_connecting_28_light = 2131231385;
			public const int ic_mr_button_connecting_29_dark = 2131231386;
			public const int ic_mr_button_connecting_29_light = 2131231387;
			public const int ic_mr_button_connecting_30_dark = 2131231388;
			public const int ic_mr_button_connecting_30_light = 2131231389;
			public const int ic_mr_button_disabled_dark = 2131231390;
			public const int ic_mr_button_disabled_light = 2131231391;
			public const int ic_mr_button_disconnected_dark = 2131231392;
			public const int ic_mr_button_disconnected_light = 2131231393;
			public const int ic_mr_button_grey = 2131231394;
			public const int ic_mtrl_chip_checked_black = 2131231395;
			public const int ic_mtrl_chip_checked_circle = 2131231396;
			public const int ic_mtrl_chip_close_circle = 2131231397;
			public const int ic_Order = 2131231398;
			public const int ic_phone_talk = 2131231399;
			public const int ic_qrCode = 2131231400;
			public const int ic_rdoOff = 2131231401;
			public const int ic_rdoOn = 2131231402;
			public const int ic_refill_pim = 2131231403;
			public const int ic_scanBarcodeDis = 2131231404;
			public const int ic_search = 2131231405;
			public const int ic_search1D = 2131231406;
			public const int ic_search1E = 2131231407;
			public const int ic_searchGrey = 2131231408;
			public const int ic_searchTool = 2131231409;
			public const int ic_searchWhite = 2131231410;
			public const int ic_send = 2131231411;
			public const int ic_settings_about = 2131231413;
			public const int ic_settings_change_pwd = 2131231414;
			public const int ic_settings_channel_subscribe = 2131231415;
			public const int ic_settings_favorites = 2131231416;
			public const int ic_settings_logout = 2131231417;
			public const int ic_setting_24dp = 2131231412;
			public const int ic_share = 2131231418;
			public const int ic_star = 2131231419;
			public const int ic_status1 = 2131231420;
			public const int ic_subscriptions_sub = 2131231421;
			public const int ic_Summary = 2131231422;
			public const int ic_time = 2131231423;
			public const int ic_time_check = 2131231424;
			public const int ic_time_error = 2131231425;
			public const int ic_time_holiday = 2131231426;
			public const int ic_time_mobile = 2131231427;
			public const int ic_time_qrcode = 2131231428;
			public const int ic_time_question = 2131231429;
			public const int ic_time_scan = 2131231430;
			public const int ic_transfer_pim = 2131231431;
			public const int ic_transfer_pim_bottom = 2131231432;
			public const int ic_unchecked_checkbox = 2131231433;
			public const int ic_use_pim = 2131231434;
			public const int ic_use_pim_bottom = 2131231435;
			public const int ic_view_only = 2131231436;
			public const int ic_vol_mute = 2131231437;
			public const int ic_vol_type_speaker_dark = 2131231438;
			public const int ic_vol_type_speaker_group_dark = 2131231439;
			public const int ic_vol_type_speaker_group_light = 2131231440;
			public const int ic_vol_type_speaker_light = 2131231441;
			public const int ic_vol_type_tv_dark = 2131231442;
			public const int ic_vol_type_tv_light = 2131231443;
			public const int ic_vol_unmute = 2131231444;
			public const int ic_web = 2131231445;
			public const int imageButton = 2131231455;
			public const int itemUploadImg = 2131231456;
			public const int layout1 = 2131231457;
			public const int layoutRecycleViewSafety = 2131231459;
			public const int layout_round = 2131231458;
			public const int LineIcon = 2131231460;
			public const int Logo3BB = 2131231461;
			public const int MailIcon = 2131231462;
			public const int main_menu_button = 2131231463;
			public const int mapFloatBodyOuterStyle = 2131231464;
			public const int mapFloatHeaderStyle = 2131231465;
			public const int MaterialActivityIndicatorBackground = 2131231466;
			public const int MaterialProgressBar = 2131231467;
			public const int mr_button_connected_dark = 2131231468;
			public const int mr_button_connected_light = 2131231469;
			public const int mr_button_connecting_dark = 2131231470;
			public const int mr_button_connecting_light = 2131231471;
			public const int mr_button_dark = 2131231472;
			public const int mr_button_dark_static = 2131231473;
			public const int mr_button_light = 2131231474;
			public const int mr_button_light_static = 2131231475;
			public const int mr_cast_checkbox = 2131231476;
			public const int mr_cast_group_seekbar_track = 2131231477;
			public const int mr_cast_mute_button = 2131231478;
			public const int mr_cast_route_seekbar_track = 2131231479;
			public const int mr_cast_stop = 2131231480;
			public const int mr_cast_thumb = 2131231481;
			public const int mr_dialog_close_dark = 2131231482;
			public const int mr_dialog_close_light = 2131231483;
			public const int mr_dialog_material_background_dark = 2131231484;
			public const int mr_dialog_material_background_light = 2131231485;
			public const int mr_group_collapse = 2131231486;
			public const int mr_group_expand = 2131231487;
			public const int mr_media_pause_dark = 2131231488;
			public const int mr_media_pause_light = 2131231489;
			public const int mr_media_play_dark = 2131231490;
			public const int mr_media_play_light = 2131231491;
			public const int mr_media_stop_dark = 2131231492;
			public const int mr_media_stop_light = 2131231493;
			public const int mr_vol_type_audiotrack_dark = 2131231494;
			public const int mr_vol_type_audiotrack_light = 2131231495;
			public const int mtrl_snackbar_background = 2131231496;
			public const int mtrl_tabs_default_indicator = 2131231497;
			public const int navigation_empty_icon = 2131231499;
			public const int nav_item_colors = 2131231498;
			public const int networkAvailable = 2131231500;
			public const int networkDisabled = 2131231501;
			public const int notification_action_background = 2131231502;
			public const int notification_bg = 2131231503;
			public const int notification_bg_low = 2131231504;
			public const int notification_bg_low_normal = 2131231505;
			public const int notification_bg_low_pressed = 2131231506;
			public const int notification_bg_normal = 2131231507;
			public const int notification_bg_normal_pressed = 2131231508;
			public const int notification_icon_background = 2131231509;
			public const int notification_template_icon_bg = 2131231510;
			public const int notification_template_icon_low_bg = 2131231511;
			public const int notification_tile_bg = 2131231512;
			public const int notify_panel_notification_icon_bg = 2131231513;
			public const int OCS_Popup1 = 2131231514;
			public const int PGB = 2131231515;
			public const int PGBBackground = 2131231516;
			public const int PGBForeground = 2131231517;
			public const int picAccidentRec = 2131231518;
			public const int picFaultIconDef = 2131231519;
			public const int picInstallPending = 2131231520;
			public const int picSafetyFireExtinguisher = 2131231521;
			public const int picUnderConstruction = 2131231522;
			public const int Radio_check = 2131231523;
			public const int Radio_check_off = 2131231524;
			public const int RdoDefaultStyle = 2131231525;
			public const int refresh1 = 2131231526;
			public const int round_keyboard_arrow_down_24 = 2131231527;
			public const int round_keyboard_arrow_down_white_24 = 2131231528;
			public const int round_keyboard_arrow_right_24 = 2131231529;
			public const int round_keyboard_arrow_right_white_24 = 2131231530;
			public const int round_keyboard_arrow_up_24 = 2131231531;
			public const int round_keyboard_arrow_up_white_24 = 2131231532;
			public const int SevenElevenLogo = 2131231533;
			public const int SPTBL = 2131231534;
			public const int SPTGrn = 2131231535;
			public const int SPTRed = 2131231536;
			public const int SPTYlw = 2131231537;
			public const int StylBorderSet = 2131231538;
			public const int StyleBgButtonUpload = 2131231539;
			public const int StyleBGContentAVS = 2131231540;
			public const int StyleBGContentAVSCheck = 2131231541;
			public const int StyleBGContentAVSCheckFound = 2131231542;
			public const int StyleBGFixedFrame = 2131231543;
			public const int StyleBGFloatFrame = 2131231544;
			public const int stylebgfloatframePink = 2131231545;
			public const int StyleBgSetting = 2131231546;
			public const int StyleBgSettingEmpInfo = 2131231547;
			public const int StyleBgUpload = 2131231548;
			public const int StyleBgUploadBottom = 2131231549;
			public const int stylebordercardview = 2131231550;
			public const int StyleBorderSet = 2131231551;
			public const int StyleBtnBGWhiteCancel = 2131231552;
			public const int StyleBtnBGWhiteOK = 2131231553;
			public const int StyleBtnCloseUpload = 2131231554;
			public const int StyleBtnImageCircle = 2131231555;
			public const int StyleBtnPopupDialog = 2131231556;
			public const int StyleBtnPopupDialogSave = 2131231557;
			public const int StyleBtnSavePim = 2131231558;
			public const int StyleBtnScan = 2131231559;
			public const int StyleBtnSearch = 2131231560;
			public const int StyleBtnSearchNoBorder = 2131231561;
			public const int StyleBtnUpload = 2131231562;
			public const int StyleBulletCount = 2131231563;
			public const int StyleBulletCount2 = 2131231564;
			public const int StyleBulletDanger = 2131231565;
			public const int StyleBulletGreen = 2131231566;
			public const int StyleButtonAccept = 2131231567;
			public const int StyleButtonCancel = 2131231568;
			public const int StyleButtonCardViewUniversal = 2131231569;
			public const int StyleButtonDecline = 2131231570;
			public const int StyleButtonOK = 2131231571;
			public const int StyleButtonSettings = 2131231572;
			public const int StyleButtonUniversal = 2131231573;
			public const int StyleCardViewAVSFilter = 2131231574;
			public const int StyleCardViewItemUniversal = 2131231575;
			public const int StyleCardViewNetworkInfo = 2131231576;
			public const int StyleCardViewNetworkInfoSubItem = 2131231577;
			public const int StyleCardViewOCSCoor = 2131231578;
			public const int StyleCheckBox = 2131231579;
			public const int StyleCheckboxDefault = 2131231580;
			public const int StyleCommonShared = 2131231581;
			public const int StyleCurrent = 2131231582;
			public const int StyleCVBtn = 2131231583;
			public const int StyleDialogAVSFilterRoundedBG = 2131231584;
			public const int StyleDialogOCSFilterRoundedBG = 2131231585;
			public const int StyleDialogRoundedBG = 2131231586;
			public const int StyleEditText = 2131231587;
			public const int StyleEDTBorder = 2131231588;
			public const int StyleEDTLine = 2131231589;
			public const int StyleEDTNoneBoder = 2131231590;
			public const int StyleEDTWithCard = 2131231591;
			public const int StyleEDTWithCardAVS2 = 2131231592;
			public const int StyleFavoriteItem = 2131231593;
			public const int styleFavoriteSelect = 2131231594;
			public const int StyleFrameBGDialogPim = 2131231595;
			public const int StyleFrameUniversal = 2131231596;
			public const int StyleImageBorder = 2131231597;
			public const int StyleImageButton = 2131231598;
			public const int StyleInboxGroupSubItem = 2131231599;
			public const int StyleInboxItem = 2131231600;
			public const int styleinboxitemgroup = 2131231601;
			public const int StyleJPMButtonLandscape = 2131231602;
			public const int StyleJPMButtonLeave = 2131231603;
			public const int StyleJPMLate = 2131231604;
			public const int StyleJPMLeave = 2131231605;
			public const int StyleJPMOTBarLabel = 2131231606;
			public const int StyleJPMOTSummary = 2131231607;
			public const int StyleJPMSummaryItem = 2131231608;
			public const int StyleJPMTimeSheet = 2131231609;
			public const int StyleLineFadeLeft = 2131231610;
			public const int StyleLineFadeRight = 2131231611;
			public const int StyleListView = 2131231612;
			public const int StyleListView2 = 2131231613;
			public const int StyleMapFloatBodyInner = 2131231614;
			public const int StyleMapFloatBodyOuter = 2131231615;
			public const int StyleMapFloatHeader = 2131231616;
			public const int StyleMenu = 2131231617;
			public const int StylePinPassWord = 2131231618;
			public const int StylePinView = 2131231619;
			public const int StylePinViewNoBorder = 2131231620;
			public const int StylePopupButtonCommon1 = 2131231621;
			public const int StylePopupCommon1 = 2131231622;
			public const int StyleProgressBar = 2131231623;
			public const int StyleProgressbarOT = 2131231624;
			public const int StyleRdoDefault = 2131231625;
			public const int StyleRecycleView = 2131231626;
			public const int StyleSafetyBottonMenu = 2131231627;
			public const int StyleSearchView = 2131231628;
			public const int StyleStepBar = 2131231629;
			public const int StyleStepBarActive = 2131231630;
			public const int StyleStepBarDisable = 2131231631;
			public const int StyleStepPoint = 2131231632;
			public const int StyleStepPointComplete = 2131231633;
			public const int StyleStepPointDisable = 2131231634;
			public const int StyleSubMenuButton = 2131231635;
			public const int StyleSubMenuButtonDisable = 2131231636;
			public const int StyleSubMenuButtonOCS = 2131231637;
			public const int StyleToolBar = 2131231638;
			public const int StyleToolBarScan = 2131231639;
			public const int tab_background = 2131231640;
			public const int tab_background_selected = 2131231641;
			public const int tooltip_frame_dark = 2131231642;
			public const int tooltip_frame_light = 2131231643;
			public const int vd_checkable_expandcollapse_collapsed = 2131231644;
			public const int vd_checkable_expandcollapse_expanded = 2131231645;
			public const int vectorChevronDown = 2131231646;
			public const int vectorChevronLeft = 2131231647;
			public const int vectorChevronRight = 2131231648;
			public const int vectorChevronUp = 2131231649;
		}
			
		public partial class Attribute {
			
			// aapt resource value: 0x7F030000
			public const int selectableItemBackground = 2130903040;
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7F050000
			public const int FlashBlue2 = 2131034112;
			
			// aapt resource value: 0x7F050001
			public const int FlashGreen = 2131034113;
			
			// aapt resource value: 0x7F050002
			public const int FlashPink = 2131034114;
			
			// aapt resource value: 0x7F050003
			public const int FlashRed = 2131034115;
			
			// aapt resource value: 0x7F050004
			public const int FlashWhite = 2131034116;
			
			// aapt resource value: 0x7F050005
			public const int FlashYellow = 2131034117;
			
			// aapt resource value: 0x7F050006
			public const int ImpudentOrange2 = 2131034118;
			
			// aapt resource value: 0x7F050007
			public const int OrangeRedTomato = 2131034119;
			
			// aapt resource value: 0x7F050008
			public const int Transparent = 2131034120;
			
			// aapt resource value: 0x7F050009
			public const int WhiteSmoke = 2131034121;
			
			// aapt resource value: 0x7F05000A
			public const int app_gray = 2131034122;
			
			// aapt resource value: 0x7F05000B
			public const int boldBlack = 2131034123;
			
			// aapt resource value: 0x7F05000C
			public const int colorBlack = 2131034124;
			
			// aapt resource value: 0x7F05000D
			public const int colorButton2 = 2131034125;
			
			// aapt resource value: 0x7F05000E
			public const int colorGreenPie = 2131034126;
			
			// aapt resource value: 0x7F05000F
			public const int colorWhite = 2131034127;
			
			// aapt resource value: 0x7F050010
			public const int colorgray = 2131034128;
			
			// aapt resource value: 0x7F050011
			public const int default_SecondColor = 2131034129;
			
			// aapt resource value: 0x7F050012
			public const int fontFound = 2131034130;
			
			// aapt resource value: 0x7F050013
			public const int fontNotFound = 2131034131;
			
			// aapt resource value: 0x7F050014
			public const int fontWarning = 2131034132;
			
			// aapt resource value: 0x7F050015
			public const int gray = 2131034133;
			
			// aapt resource value: 0x7F050016
			public const int listDone = 2131034134;
			
			// aapt resource value: 0x7F050017
			public const int listFTTH = 2131034135;
			
			// aapt resource value: 0x7F050018
			public const int listFTTX = 2131034136;
			
			// aapt resource value: 0x7F050019
			public const int pink = 2131034137;
			
			// aapt resource value: 0x7F05001A
			public const int white = 2131034138;
			
			// aapt resource value: 0x7F05001B
			public const int windowBackground = 2131034139;
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7F0803A2
			public const int BLUE = 2131231650;
			
			// aapt resource value: 0x7F0803A3
			public const int CheckGreen = 2131231651;
			
			// aapt resource value: 0x7F0803A4
			public const int Drop64 = 2131231652;
			
			// aapt resource value: 0x7F0803A5
			public const int EmptyStar = 2131231653;
			
			// aapt resource value: 0x7F0803A6
			public const int FTTX = 2131231654;
			
			// aapt resource value: 0x7F0803A7
			public const int FTTX_BLUE = 2131231655;
			
			// aapt resource value: 0x7F0803A8
			public const int FTTX_GREEN = 2131231656;
			
			// aapt resource value: 0x7F0803A9
			public const int FTTX_YELLOW = 2131231657;
			
			// aapt resource value: 0x7F0803AA
			public const int GREEN = 2131231658;
			
			// aapt resource value: 0x7F0803AB
			public const int Itel = 2131231659;
			
			// aapt resource value: 0x7F0803AC
			public const int PleaseWait = 2131231660;
			
			// aapt resource value: 0x7F0803AD
			public const int Star = 2131231661;
			
			// aapt resource value: 0x7F0803AE
			public const int TU_marker_internet_appt_kpi_g = 2131231662;
			
			// aapt resource value: 0x7F0803AF
			public const int TU_marker_internet_appt_kpi_r = 2131231663;
			
			// aapt resource value: 0x7F0803B0
			public const int TU_marker_internet_appt_kpi_y = 2131231664;
			
			// aapt resource value: 0x7F0803B1
			public const int TU_marker_internet_appt_met_kpi_g = 2131231665;
			
			// aapt resource value: 0x7F0803B2
			public const int TU_marker_internet_appt_met_kpi_r = 2131231666;
			
			// aapt resource value: 0x7F0803B3
			public const int TU_marker_internet_appt_met_kpi_y = 2131231667;
			
			// aapt resource value: 0x7F0803B4
			public const int TU_marker_internet_in_progress_kpi_g = 2131231668;
			
			// aapt resource value: 0x7F0803B5
			public const int TU_marker_internet_in_progress_kpi_r = 2131231669;
			
			// aapt resource value: 0x7F0803B6
			public const int TU_marker_internet_in_progress_kpi_y = 2131231670;
			
			// aapt resource value: 0x7F0803B7
			public const int TU_marker_internet_missed_appt_kpi_g = 2131231671;
			
			// aapt resource value: 0x7F0803B8
			public const int TU_marker_internet_missed_appt_kpi_r = 2131231672;
			
			// aapt resource value: 0x7F0803B9
			public const int TU_marker_internet_missed_appt_kpi_y = 2131231673;
			
			// aapt resource value: 0x7F0803BA
			public const int UtilizationNormal = 2131231674;
			
			// aapt resource value: 0x7F0803BB
			public const int UtilizationOver = 2131231675;
			
			// aapt resource value: 0x7F0803BC
			public const int YELLOW = 2131231676;
			
			// aapt resource value: 0x7F0803BD
			public const int action_home_as_up = 2131231677;
			
			// aapt resource value: 0x7F0803BE
			public const int action_left = 2131231678;
			
			// aapt resource value: 0x7F0803BF
			public const int adsl_0percent = 2131231679;
			
			// aapt resource value: 0x7F0803C0
			public const int adsl_20to60percent = 2131231680;
			
			// aapt resource value: 0x7F0803C1
			public const int adsl_60to90percent = 2131231681;
			
			// aapt resource value: 0x7F0803C2
			public const int adsl_90to100percent = 2131231682;
			
			// aapt resource value: 0x7F0803C3
			public const int arrow_back = 2131231683;
			
			// aapt resource value: 0x7F0803C4
			public const int back = 2131231684;
			
			// aapt resource value: 0x7F0803C5
			public const int back1 = 2131231685;
			
			// aapt resource value: 0x7F0803C6
			public const int back_button = 2131231686;
			
			// aapt resource value: 0x7F0803C7
			public const int backgroundFavoriteTool = 2131231687;
			
			// aapt resource value: 0x7F0803C8
			public const int backgroundFavoriteToolSelected = 2131231688;
			
			// aapt resource value: 0x7F0803C9
			public const int backmenu = 2131231689;
			
			// aapt resource value: 0x7F0803CA
			public const int backpage = 2131231690;
			
			// aapt resource value: 0x7F0803CB
			public const int baseline_arrow_back_white_24 = 2131231691;
			
			// aapt resource value: 0x7F0803CC
			public const int blue = 2131231692;
			
			// aapt resource value: 0x7F0803CD
			public const int btn_bgdEndCorner_dis = 2131231693;
			
			// aapt resource value: 0x7F0803CE
			public const int btn_radius_25_blue = 2131231694;
			
			// aapt resource value: 0x7F0803CF
			public const int btn_radius_25_gray = 2131231695;
			
			// aapt resource value: 0x7F0803D0
			public const int car_engine_on_truck = 2131231696;
			
			// aapt resource value: 0x7F0803D1
			public const int car_error_truck = 2131231697;
			
			// aapt resource value: 0x7F0803D2
			public const int car_idle_truck = 2131231698;
			
			// aapt resource value: 0x7F0803D3
			public const int car_move_truck = 2131231699;
			
			// aapt resource value: 0x7F0803D4
			public const int car_park_noplace_truck = 2131231700;
			
			// aapt resource value: 0x7F0803D5
			public const int car_parking_truck = 2131231701;
			
			// aapt resource value: 0x7F0803D6
			public const int check8 = 2131231702;
			
			// aapt resource value: 0x7F0803D7
			public const int date_today = 2131231703;
			
			// aapt resource value: 0x7F0803D8
			public const int error = 2131231704;
			
			// aapt resource value: 0x7F0803D9
			public const int fault_marker_internet = 2131231705;
			
			// aapt resource value: 0x7F0803DA
			public const int fault_marker_internet_NS_appt_kpi_g = 2131231706;
			
			// aapt resource value: 0x7F0803DB
			public const int fault_marker_internet_NS_appt_kpi_r = 2131231707;
			
			// aapt resource value: 0x7F0803DC
			public const int fault_marker_internet_NS_appt_kpi_y = 2131231708;
			
			// aapt resource value: 0x7F0803DD
			public const int fault_marker_internet_NS_appt_met_kpi_g = 2131231709;
			
			// aapt resource value: 0x7F0803DE
			public const int fault_marker_internet_NS_appt_met_kpi_r = 2131231710;
			
			// aapt resource value: 0x7F0803DF
			public const int fault_marker_internet_NS_appt_met_kpi_y = 2131231711;
			
			// aapt resource value: 0x7F0803E0
			public const int fault_marker_internet_NS_in_progress_kpi_g = 2131231712;
			
			// aapt resource value: 0x7F0803E1
			public const int fault_marker_internet_NS_in_progress_kpi_r = 2131231713;
			
			// aapt resource value: 0x7F0803E2
			public const int fault_marker_internet_NS_in_progress_kpi_y = 2131231714;
			
			// aapt resource value: 0x7F0803E3
			public const int fault_marker_internet_NS_missed_appt_kpi_g = 2131231715;
			
			// aapt resource value: 0x7F0803E4
			public const int fault_marker_internet_NS_missed_appt_kpi_r = 2131231716;
			
			// aapt resource value: 0x7F0803E5
			public const int fault_marker_internet_NS_missed_appt_kpi_y = 2131231717;
			
			// aapt resource value: 0x7F0803E6
			public const int fontawesome = 2131231718;
			
			// aapt resource value: 0x7F0803E7
			public const int fttx_0percent = 2131231719;
			
			// aapt resource value: 0x7F0803E8
			public const int fttx_20to60percent = 2131231720;
			
			// aapt resource value: 0x7F0803E9
			public const int fttx_60to90percent = 2131231721;
			
			// aapt resource value: 0x7F0803EA
			public const int fttx_90to100percent = 2131231722;
			
			// aapt resource value: 0x7F0803EB
			public const int hospital = 2131231723;
			
			// aapt resource value: 0x7F0803EC
			public const int ic_action_arrow_left = 2131231724;
			
			// aapt resource value: 0x7F0803ED
			public const int ic_action_road_sign = 2131231725;
			
			// aapt resource value: 0x7F0803EE
			public const int ic_arrow_back = 2131231726;
			
			// aapt resource value: 0x7F0803EF
			public const int ic_arrow_back_black_24dp = 2131231727;
			
			// aapt resource value: 0x7F0803F0
			public const int ic_arrow_back_white_24dp = 2131231728;
			
			// aapt resource value: 0x7F0803F1
			public const int ic_back = 2131231729;
			
			// aapt resource value: 0x7F0803F2
			public const int ic_back2 = 2131231730;
			
			// aapt resource value: 0x7F0803F3
			public const int ic_back_arrow = 2131231731;
			
			// aapt resource value: 0x7F0803F4
			public const int ic_back_white = 2131231732;
			
			// aapt resource value: 0x7F0803F5
			public const int ic_back_white_36dp = 2131231733;
			
			// aapt resource value: 0x7F0803F6
			public const int ic_building = 2131231734;
			
			// aapt resource value: 0x7F0803F7
			public const int ic_chevron_right_black_48dp = 2131231735;
			
			// aapt resource value: 0x7F0803F8
			public const int ic_icon_load = 2131231736;
			
			// aapt resource value: 0x7F0803F9
			public const int ic_left_arrow = 2131231737;
			
			// aapt resource value: 0x7F0803FA
			public const int ic_menu_back = 2131231738;
			
			// aapt resource value: 0x7F0803FB
			public const int ic_no_profile = 2131231739;
			
			// aapt resource value: 0x7F0803FC
			public const int icon = 2131231740;
			
			// aapt resource value: 0x7F0803FD
			public const int icon2 = 2131231741;
			
			// aapt resource value: 0x7F0803FE
			public const int icon_check_c = 2131231742;
			
			// aapt resource value: 0x7F0803FF
			public const int icon_deicetracker_fromappoint_FTTx = 2131231743;
			
			// aapt resource value: 0x7F080400
			public const int icon_deicetracker_fromnormal_FTTx = 2131231744;
			
			// aapt resource value: 0x7F080401
			public const int icon_deicetracker_fromsetnew_FTTx = 2131231745;
			
			// aapt resource value: 0x7F080402
			public const int icon_deicetracker_fromsupport_FTTx = 2131231746;
			
			// aapt resource value: 0x7F080403
			public const int icon_deicetracker_outappoint_FTTx = 2131231747;
			
			// aapt resource value: 0x7F080404
			public const int icon_deicetracker_outnormal_FTTx = 2131231748;
			
			// aapt resource value: 0x7F080405
			public const int icon_deicetracker_outsetnew_FTTx = 2131231749;
			
			// aapt resource value: 0x7F080406
			public const int icon_deicetracker_outsupport_FTTx = 2131231750;
			
			// aapt resource value: 0x7F080407
			public const int icon_deicetracker_soonappoint_FTTx = 2131231751;
			
			// aapt resource value: 0x7F080408
			public const int icon_deicetracker_soonnormal_FTTx = 2131231752;
			
			// aapt resource value: 0x7F080409
			public const int icon_deicetracker_soonsetnew_FTTx = 2131231753;
			
			// aapt resource value: 0x7F08040A
			public const int icon_deicetracker_soonsupport_FTTx = 2131231754;
			
			// aapt resource value: 0x7F08040B
			public const int icon_device = 2131231755;
			
			// aapt resource value: 0x7F08040C
			public const int icon_fingerprint_color = 2131231756;
			
			// aapt resource value: 0x7F08040D
			public const int icon_hospital_map = 2131231757;
			
			// aapt resource value: 0x7F08040E
			public const int icon_tool_tip_blue_gray = 2131231758;
			
			// aapt resource value: 0x7F08040F
			public const int icon_tool_tip_blue_green_internetpri = 2131231759;
			
			// aapt resource value: 0x7F080410
			public const int icon_tool_tip_blue_green_non_internetpri = 2131231760;
			
			// aapt resource value: 0x7F080411
			public const int icon_tool_tip_green_internetpri = 2131231761;
			
			// aapt resource value: 0x7F080412
			public const int icon_tool_tip_green_non_internetpri = 2131231762;
			
			// aapt resource value: 0x7F080413
			public const int icon_tool_tip_lemon_internetpri = 2131231763;
			
			// aapt resource value: 0x7F080414
			public const int icon_tool_tip_lemon_non_internetpri = 2131231764;
			
			// aapt resource value: 0x7F080415
			public const int icon_tool_tip_light_peru_internetpri = 2131231765;
			
			// aapt resource value: 0x7F080416
			public const int icon_tool_tip_light_peru_non_internetpri = 2131231766;
			
			// aapt resource value: 0x7F080417
			public const int icon_tool_tip_light_pink_internetpri = 2131231767;
			
			// aapt resource value: 0x7F080418
			public const int icon_tool_tip_light_pink_non_internetpri = 2131231768;
			
			// aapt resource value: 0x7F080419
			public const int icon_tool_tip_light_teal_internetpri = 2131231769;
			
			// aapt resource value: 0x7F08041A
			public const int icon_tool_tip_light_teal_non_internetpri = 2131231770;
			
			// aapt resource value: 0x7F08041B
			public const int icon_tool_tip_limegreen_internetpri = 2131231771;
			
			// aapt resource value: 0x7F08041C
			public const int icon_tool_tip_limegreen_non_internetpri = 2131231772;
			
			// aapt resource value: 0x7F08041D
			public const int icon_tool_tip_orange_internetpri = 2131231773;
			
			// aapt resource value: 0x7F08041E
			public const int icon_tool_tip_orange_non_internetpri = 2131231774;
			
			// aapt resource value: 0x7F08041F
			public const int icon_tool_tip_pink_internetpri = 2131231775;
			
			// aapt resource value: 0x7F080420
			public const int icon_tool_tip_pink_non_internetpri = 2131231776;
			
			// aapt resource value: 0x7F080421
			public const int icon_tool_tip_red_internetpri = 2131231777;
			
			// aapt resource value: 0x7F080422
			public const int icon_tool_tip_red_non_internetpri = 2131231778;
			
			// aapt resource value: 0x7F080423
			public const int icon_tool_tip_super_green_internetpri = 2131231779;
			
			// aapt resource value: 0x7F080424
			public const int icon_tool_tip_super_green_non_internetpri = 2131231780;
			
			// aapt resource value: 0x7F080425
			public const int icon_tool_tip_yellow_internetpri = 2131231781;
			
			// aapt resource value: 0x7F080426
			public const int icon_tool_tip_yellow_non_internetpri = 2131231782;
			
			// aapt resource value: 0x7F080427
			public const int iconclose = 2131231783;
			
			// aapt resource value: 0x7F080428
			public const int icons3 = 2131231784;
			
			// aapt resource value: 0x7F080429
			public const int icons_arrow_back = 2131231785;
			
			// aapt resource value: 0x7F08042A
			public const int imgViewCheck_dis = 2131231786;
			
			// aapt resource value: 0x7F08042B
			public const int imgViewFilter_dis = 2131231787;
			
			// aapt resource value: 0x7F08042C
			public const int map_mark_default = 2131231788;
			
			// aapt resource value: 0x7F08042D
			public const int map_mark_future = 2131231789;
			
			// aapt resource value: 0x7F08042E
			public const int map_mark_past = 2131231790;
			
			// aapt resource value: 0x7F08042F
			public const int menuIcon = 2131231791;
			
			// aapt resource value: 0x7F080430
			public const int menu_icon = 2131231792;
			
			// aapt resource value: 0x7F080431
			public const int navigation_icon_back_arrow = 2131231793;
			
			// aapt resource value: 0x7F080432
			public const int next = 2131231794;
			
			// aapt resource value: 0x7F080433
			public const int nike_map_appoint_setnew_functionFro = 2131231795;
			
			// aapt resource value: 0x7F080434
			public const int nike_map_appoint_setnew_functionOut = 2131231796;
			
			// aapt resource value: 0x7F080435
			public const int nike_map_appoint_setnew_functionSoon = 2131231797;
			
			// aapt resource value: 0x7F080436
			public const int nike_map_appoint_switch_functionFro = 2131231798;
			
			// aapt resource value: 0x7F080437
			public const int nike_map_appoint_switch_functionOut = 2131231799;
			
			// aapt resource value: 0x7F080438
			public const int nike_map_appoint_switch_functionSoon = 2131231800;
			
			// aapt resource value: 0x7F080439
			public const int nike_map_appoint_switch_normalFro = 2131231801;
			
			// aapt resource value: 0x7F08043A
			public const int nike_map_appoint_switch_normalOut = 2131231802;
			
			// aapt resource value: 0x7F08043B
			public const int nike_map_appoint_switch_normalSoon = 2131231803;
			
			// aapt resource value: 0x7F08043C
			public const int nike_map_appoint_switch_supportFro = 2131231804;
			
			// aapt resource value: 0x7F08043D
			public const int nike_map_appoint_switch_supportOut = 2131231805;
			
			// aapt resource value: 0x7F08043E
			public const int nike_map_appoint_switch_supportSoon = 2131231806;
			
			// aapt resource value: 0x7F08043F
			public const int nike_map_loc = 2131231807;
			
			// aapt resource value: 0x7F080440
			public const int noitemiconXML = 2131231808;
			
			// aapt resource value: 0x7F080441
			public const int nonimage = 2131231809;
			
			// aapt resource value: 0x7F080442
			public const int orange = 2131231810;
			
			// aapt resource value: 0x7F080443
			public const int pin_mobile = 2131231811;
			
			// aapt resource value: 0x7F080444
			public const int previous = 2131231812;
			
			// aapt resource value: 0x7F080445
			public const int progress = 2131231813;
			
			// aapt resource value: 0x7F080446
			public const int qr_code_color = 2131231814;
			
			// aapt resource value: 0x7F080447
			public const int red = 2131231815;
			
			// aapt resource value: 0x7F080448
			public const int send_icons = 2131231816;
			
			// aapt resource value: 0x7F080449
			public const int sevenicon = 2131231817;
			
			// aapt resource value: 0x7F08044A
			public const int shopicon = 2131231818;
			
			// aapt resource value: 0x7F08044B
			public const int smsoutline30 = 2131231819;
			
			// aapt resource value: 0x7F08044C
			public const int type_faultices_fav_cluster_67 = 2131231820;
			
			// aapt resource value: 0x7F08044D
			public const int type_faultices_fav_cluster_fttx_67 = 2131231821;
			
			// aapt resource value: 0x7F08044E
			public const int user = 2131231822;
		}
		
		public partial class Font {
			
			// aapt resource value: 0x7F090009
			public const int DMSansRegular = 2131296265;
			
			// aapt resource value: 0x7F09000A
			public const int Roboto_Medium = 2131296266;
			
			// aapt resource value: 0x7F09000B
			public const int SFProText_Regular = 2131296267;
			
			// aapt resource value: 0x7F09000C
			public const int Sarabun = 2131296268;
			
			// aapt resource value: 0x7F09000D
			public const int SukhumvitSet_Medium = 2131296269;
			
			// aapt resource value: 0x7F09000E
			public const int THSarabun = 2131296270;
			
			// aapt resource value: 0x7F09000F
			public const int THSarabunNew = 2131296271;
			
			// aapt resource value: 0x7F090010
			public const int desNotify = 2131296272;
			
			// aapt resource value: 0x7F090011
			public const int fa_solid_900 = 2131296273;
			
			// aapt resource value: 0x7F090012
			public const int montserrat = 2131296274;
			
			// aapt resource value: 0x7F090013
			public const int prompt_light = 2131296275;
			
			// aapt resource value: 0x7F090014
			public const int robotoregular = 2131296276;
			
			// aapt resource value: 0x7F090015
			public const int sarabun = 2131296277;
			
			// aapt resource value: 0x7F090016
			public const int supermarket = 2131296278;
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7F0A05C1
			public const int AndroidXsearchCar = 2131363265;
			
			// aapt resource value: 0x7F0A05C2
			public const int Code = 2131363266;
			
			// aapt resource value: 0x7F0A05C3
			public const int Companycarlist = 2131363267;
			
			// aapt resource value: 0x7F0A05C4
			public const int DateCheck = 2131363268;
			
			// aapt resource value: 0x7F0A05C5
			public const int Emp_recyclerView = 2131363269;
			
			// aapt resource value: 0x7F0A05C6
			public const int EmployeeList = 2131363270;
			
			// aapt resource value: 0x7F0A05C7
			public const int FaultHistory = 2131363271;
			
			// aapt resource value: 0x7F0A05C8
			public const int GoProDialogImage = 2131363272;
			
			// aapt resource value: 0x7F0A05C9
			public const int ImIcon = 2131363273;
			
			// aapt resource value: 0x7F0A05CA
			public const int ImStar = 2131363274;
			
			// aapt resource value: 0x7F0A05CB
			public const int ImgViewShopProfile = 2131363275;
			
			// aapt resource value: 0x7F0A05CC
			public const int My_recycler_view = 2131363276;
			
			// aapt resource value: 0x7F0A05CD
			public const int NetworkInfo = 2131363277;
			
			// aapt resource value: 0x7F0A05CE
			public const int PIMMenuToolBar = 2131363278;
			
			// aapt resource value: 0x7F0A05CF
			public const int PIMSearchToolBar = 2131363279;
			
			// aapt resource value: 0x7F0A05D0
			public const int Pilot1carlist = 2131363280;
			
			// aapt resource value: 0x7F0A05D1
			public const int Pilot2carlist = 2131363281;
			
			// aapt resource value: 0x7F0A05D2
			public const int Pincode1 = 2131363282;
			
			// aapt resource value: 0x7F0A05D3
			public const int Pincode2 = 2131363283;
			
			// aapt resource value: 0x7F0A05D4
			public const int Pincode3 = 2131363284;
			
			// aapt resource value: 0x7F0A05D5
			public const int Pincode4 = 2131363285;
			
			// aapt resource value: 0x7F0A05D6
			public const int Pincode5 = 2131363286;
			
			// aapt resource value: 0x7F0A05D7
			public const int Pincode6 = 2131363287;
			
			// aapt resource value: 0x7F0A05D8
			public const int Place = 2131363288;
			
			// aapt resource value: 0x7F0A05D9
			public const int ProductRecycleView = 2131363289;
			
			// aapt resource value: 0x7F0A05DA
			public const int ProvinceDestination = 2131363290;
			
			// aapt resource value: 0x7F0A05DB
			public const int ProvinceSource = 2131363291;
			
			// aapt resource value: 0x7F0A05DC
			public const int Provincecarlist = 2131363292;
			
			// aapt resource value: 0x7F0A05DD
			public const int RImgView = 2131363293;
			
			// aapt resource value: 0x7F0A05DE
			public const int Sliding_tabs = 2131363294;
			
			// aapt resource value: 0x7F0A05DF
			public const int SubscribeListview = 2131363295;
			
			// aapt resource value: 0x7F0A05E0
			public const int TankCode = 2131363296;
			
			// aapt resource value: 0x7F0A05E1
			public const int TankPosition = 2131363297;
			
			// aapt resource value: 0x7F0A05E2
			public const int TankSize = 2131363298;
			
			// aapt resource value: 0x7F0A05E3
			public const int TankType = 2131363299;
			
			// aapt resource value: 0x7F0A05E4
			public const int UserCheck = 2131363300;
			
			// aapt resource value: 0x7F0A05E5
			public const int Whitelabelcarlist = 2131363301;
			
			// aapt resource value: 0x7F0A05E6
			public const int accidentCarMenuRefresher = 2131363302;
			
			// aapt resource value: 0x7F0A05E7
			public const int accident_car_recyclerview = 2131363303;
			
			// aapt resource value: 0x7F0A05E8
			public const int account_no = 2131363304;
			
			// aapt resource value: 0x7F0A05E9
			public const int actionFilter = 2131363305;
			
			// aapt resource value: 0x7F0A05EA
			public const int action_Setting_Refresh = 2131363306;
			
			// aapt resource value: 0x7F0A05EB
			public const int action_back = 2131363307;
			
			// aapt resource value: 0x7F0A05EC
			public const int action_current_location = 2131363308;
			
			// aapt resource value: 0x7F0A05ED
			public const int action_delete = 2131363309;
			
			// aapt resource value: 0x7F0A05EE
			public const int action_list = 2131363310;
			
			// aapt resource value: 0x7F0A05EF
			public const int action_map = 2131363311;
			
			// aapt resource value: 0x7F0A05F0
			public const int action_marker_definition = 2131363312;
			
			// aapt resource value: 0x7F0A05F1
			public const int action_plus = 2131363313;
			
			// aapt resource value: 0x7F0A05F2
			public const int action_refresh = 2131363314;
			
			// aapt resource value: 0x7F0A05F3
			public const int action_search = 2131363315;
			
			// aapt resource value: 0x7F0A05F4
			public const int action_searchNetWorkInfoList = 2131363316;
			
			// aapt resource value: 0x7F0A05F5
			public const int action_search_location = 2131363317;
			
			// aapt resource value: 0x7F0A05F6
			public const int address = 2131363318;
			
			// aapt resource value: 0x7F0A05F7
			public const int amount = 2131363319;
			
			// aapt resource value: 0x7F0A05F8
			public const int area = 2131363320;
			
			// aapt resource value: 0x7F0A05F9
			public const int bn_AddOldPIM = 2131363321;
			
			// aapt resource value: 0x7F0A05FA
			public const int bn_DeletePIM = 2131363322;
			
			// aapt resource value: 0x7F0A05FB
			public const int bn_TransferPIM = 2131363323;
			
			// aapt resource value: 0x7F0A05FC
			public const int bn_UsePIM = 2131363324;
			
			// aapt resource value: 0x7F0A05FD
			public const int bottomNavigationInbox = 2131363325;
			
			// aapt resource value: 0x7F0A05FE
			public const int bottomNavigationPIM = 2131363326;
			
			// aapt resource value: 0x7F0A05FF
			public const int bottom_nav = 2131363327;
			
			// aapt resource value: 0x7F0A0600
			public const int bottom_sheet = 2131363328;
			
			// aapt resource value: 0x7F0A0601
			public const int btRefresh = 2131363329;
			
			// aapt resource value: 0x7F0A0602
			public const int btnAboutApp = 2131363330;
			
			// aapt resource value: 0x7F0A0603
			public const int btnAcc = 2131363331;
			
			// aapt resource value: 0x7F0A0604
			public const int btnBackCategory = 2131363332;
			
			// aapt resource value: 0x7F0A0605
			public const int btnCVGuideline = 2131363333;
			
			// aapt resource value: 0x7F0A0606
			public const int btnCVRegister = 2131363334;
			
			// aapt resource value: 0x7F0A0607
			public const int btnCamImaRO = 2131363335;
			
			// aapt resource value: 0x7F0A0608
			public const int btnCancelRefill = 2131363336;
			
			// aapt resource value: 0x7F0A0609
			public const int btnCarInsCancel = 2131363337;
			
			// aapt resource value: 0x7F0A060A
			public const int btnCarInsClose = 2131363338;
			
			// aapt resource value: 0x7F0A060B
			public const int btnCategory = 2131363339;
			
			// aapt resource value: 0x7F0A060C
			public const int btnChangePassword = 2131363340;
			
			// aapt resource value: 0x7F0A060D
			public const int btnCollapse = 2131363341;
			
			// aapt resource value: 0x7F0A060E
			public const int btnFavorite = 2131363342;
			
			// aapt resource value: 0x7F0A060F
			public const int btnFireHistroy = 2131363343;
			
			// aapt resource value: 0x7F0A0610
			public const int btnGps = 2131363344;
			
			// aapt resource value: 0x7F0A0611
			public const int btnName = 2131363345;
			
			// aapt resource value: 0x7F0A0612
			public const int btnNotificationSetting = 2131363346;
			
			// aapt resource value: 0x7F0A0613
			public const int btnPIMCancel = 2131363347;
			
			// aapt resource value: 0x7F0A0614
			public const int btnPIMEdit = 2131363348;
			
			// aapt resource value: 0x7F0A0615
			public const int btnPart1CoordinatorSearch = 2131363349;
			
			// aapt resource value: 0x7F0A0616
			public const int btnPart2MyOrder = 2131363350;
			
			// aapt resource value: 0x7F0A0617
			public const int btnPart3Summary = 2131363351;
			
			// aapt resource value: 0x7F0A0618
			public const int btnPastClipboard = 2131363352;
			
			// aapt resource value: 0x7F0A0619
			public const int btnPhone = 2131363353;
			
			// aapt resource value: 0x7F0A061A
			public const int btnPicImaRO = 2131363354;
			
			// aapt resource value: 0x7F0A061B
			public const int btnPim1 = 2131363355;
			
			// aapt resource value: 0x7F0A061C
			public const int btnPim2 = 2131363356;
			
			// aapt resource value: 0x7F0A061D
			public const int btnPopClose = 2131363357;
			
			// aapt resource value: 0x7F0A061E
			public const int btnQRCanUpload = 2131363358;
			
			// aapt resource value: 0x7F0A061F
			public const int btnQRUpload = 2131363359;
			
			// aapt resource value: 0x7F0A0620
			public const int btnSearchAssetBarcode = 2131363360;
			
			// aapt resource value: 0x7F0A0621
			public const int btnSearchAssetTag = 2131363361;
			
			// aapt resource value: 0x7F0A0622
			public const int btnSetRefill = 2131363362;
			
			// aapt resource value: 0x7F0A0623
			public const int btnSingOut = 2131363363;
			
			// aapt resource value: 0x7F0A0624
			public const int btnSubScribe = 2131363364;
			
			// aapt resource value: 0x7F0A0625
			public const int btnTimeClose = 2131363365;
			
			// aapt resource value: 0x7F0A0626
			public const int btnTimeSelect = 2131363366;
			
			// aapt resource value: 0x7F0A0627
			public const int btnUse = 2131363367;
			
			// aapt resource value: 0x7F0A0628
			public const int btnUseBack = 2131363368;
			
			// aapt resource value: 0x7F0A0629
			public const int btnVehicle = 2131363369;
			
			// aapt resource value: 0x7F0A062A
			public const int btnView_OBT = 2131363370;
			
			// aapt resource value: 0x7F0A062B
			public const int btn_0 = 2131363371;
			
			// aapt resource value: 0x7F0A062C
			public const int btn_1 = 2131363372;
			
			// aapt resource value: 0x7F0A062D
			public const int btn_2 = 2131363373;
			
			// aapt resource value: 0x7F0A062E
			public const int btn_3 = 2131363374;
			
			// aapt resource value: 0x7F0A062F
			public const int btn_4 = 2131363375;
			
			// aapt resource value: 0x7F0A0630
			public const int btn_5 = 2131363376;
			
			// aapt resource value: 0x7F0A0631
			public const int btn_6 = 2131363377;
			
			// aapt resource value: 0x7F0A0632
			public const int btn_7 = 2131363378;
			
			// aapt resource value: 0x7F0A0633
			public const int btn_8 = 2131363379;
			
			// aapt resource value: 0x7F0A0634
			public const int btn_9 = 2131363380;
			
			// aapt resource value: 0x7F0A0635
			public const int btn_Edit = 2131363381;
			
			// aapt resource value: 0x7F0A0636
			public const int btn_OK = 2131363382;
			
			// aapt resource value: 0x7F0A0637
			public const int btn_back = 2131363383;
			
			// aapt resource value: 0x7F0A0638
			public const int btn_delete = 2131363384;
			
			// aapt resource value: 0x7F0A0639
			public const int btncrop = 2131363385;
			
			// aapt resource value: 0x7F0A063A
			public const int btndelete_OBT = 2131363386;
			
			// aapt resource value: 0x7F0A063B
			public const int btndittoRO = 2131363387;
			
			// aapt resource value: 0x7F0A063C
			public const int btnno = 2131363388;
			
			// aapt resource value: 0x7F0A063D
			public const int butClose = 2131363389;
			
			// aapt resource value: 0x7F0A063E
			public const int buttonAlbum = 2131363390;
			
			// aapt resource value: 0x7F0A063F
			public const int buttonCamera = 2131363391;
			
			// aapt resource value: 0x7F0A0640
			public const int buttonCancel = 2131363392;
			
			// aapt resource value: 0x7F0A0641
			public const int buttonSave = 2131363393;
			
			// aapt resource value: 0x7F0A0642
			public const int buttonupload = 2131363394;
			
			// aapt resource value: 0x7F0A0643
			public const int buttonuploadcancel = 2131363395;
			
			// aapt resource value: 0x7F0A0644
			public const int buttonuploadclose = 2131363396;
			
			// aapt resource value: 0x7F0A0645
			public const int buttonuploadsave = 2131363397;
			
			// aapt resource value: 0x7F0A0646
			public const int cSearchAddressSubmit = 2131363398;
			
			// aapt resource value: 0x7F0A0647
			public const int cSearchAdrressCancel = 2131363399;
			
			// aapt resource value: 0x7F0A0648
			public const int cSearch_Address_Lat = 2131363400;
			
			// aapt resource value: 0x7F0A0649
			public const int cSearch_Address_Lng = 2131363401;
			
			// aapt resource value: 0x7F0A064A
			public const int card_view_toolbar_car_oil_bill = 2131363402;
			
			// aapt resource value: 0x7F0A064B
			public const int change_password_button_step1 = 2131363403;
			
			// aapt resource value: 0x7F0A064C
			public const int change_password_button_step2 = 2131363404;
			
			// aapt resource value: 0x7F0A064D
			public const int change_password_button_step3 = 2131363405;
			
			// aapt resource value: 0x7F0A064E
			public const int change_password_progress_bar_1 = 2131363406;
			
			// aapt resource value: 0x7F0A064F
			public const int change_password_progress_bar_2 = 2131363407;
			
			// aapt resource value: 0x7F0A0650
			public const int change_password_step = 2131363408;
			
			// aapt resource value: 0x7F0A0651
			public const int checkBoxRec = 2131363409;
			
			// aapt resource value: 0x7F0A0652
			public const int chkConfirm = 2131363410;
			
			// aapt resource value: 0x7F0A0653
			public const int chkPIMSelect = 2131363411;
			
			// aapt resource value: 0x7F0A0654
			public const int close = 2131363412;
			
			// aapt resource value: 0x7F0A0655
			public const int contact_atuocompleteView_city = 2131363413;
			
			// aapt resource value: 0x7F0A0656
			public const int contact_atuocompleteView_dept = 2131363414;
			
			// aapt resource value: 0x7F0A0657
			public const int contact_atuocompleteView_name = 2131363415;
			
			// aapt resource value: 0x7F0A0658
			public const int contact_atuocompleteView_position = 2131363416;
			
			// aapt resource value: 0x7F0A0659
			public const int contact_atuocompleteView_profile_picture = 2131363417;
			
			// aapt resource value: 0x7F0A065A
			public const int contact_atuocompleteView_ro = 2131363418;
			
			// aapt resource value: 0x7F0A065B
			public const int coordinator_layout = 2131363419;
			
			// aapt resource value: 0x7F0A065C
			public const int createDate = 2131363420;
			
			// aapt resource value: 0x7F0A065D
			public const int cropimageview = 2131363421;
			
			// aapt resource value: 0x7F0A065E
			public const int customer_list_refresh_layout = 2131363422;
			
			// aapt resource value: 0x7F0A065F
			public const int datePicker_dl = 2131363423;
			
			// aapt resource value: 0x7F0A0660
			public const int date_time_check_inspection = 2131363424;
			
			// aapt resource value: 0x7F0A0661
			public const int detail = 2131363425;
			
			// aapt resource value: 0x7F0A0662
			public const int dialog_avs_filter_checkBoxRec1 = 2131363426;
			
			// aapt resource value: 0x7F0A0663
			public const int dialog_avs_filter_checkBoxRec2 = 2131363427;
			
			// aapt resource value: 0x7F0A0664
			public const int dialog_avs_filter_checkBoxRec3 = 2131363428;
			
			// aapt resource value: 0x7F0A0665
			public const int dialog_avs_filter_checkBoxType1 = 2131363429;
			
			// aapt resource value: 0x7F0A0666
			public const int dialog_avs_filter_checkBoxType2 = 2131363430;
			
			// aapt resource value: 0x7F0A0667
			public const int dl_UpdateButton = 2131363431;
			
			// aapt resource value: 0x7F0A0668
			public const int dl_btn_Close = 2131363432;
			
			// aapt resource value: 0x7F0A0669
			public const int dslam = 2131363433;
			
			// aapt resource value: 0x7F0A066A
			public const int editOBCarMile = 2131363434;
			
			// aapt resource value: 0x7F0A066B
			public const int edtAcc = 2131363435;
			
			// aapt resource value: 0x7F0A066C
			public const int edtListPimDesc = 2131363436;
			
			// aapt resource value: 0x7F0A066D
			public const int edtListPimRefill = 2131363437;
			
			// aapt resource value: 0x7F0A066E
			public const int edtName = 2131363438;
			
			// aapt resource value: 0x7F0A066F
			public const int edtPIMDescriptionEdit = 2131363439;
			
			// aapt resource value: 0x7F0A0670
			public const int edtPIMNameEdit = 2131363440;
			
			// aapt resource value: 0x7F0A0671
			public const int edtPIMOthersEdit = 2131363441;
			
			// aapt resource value: 0x7F0A0672
			public const int edtPIMPriceEdit = 2131363442;
			
			// aapt resource value: 0x7F0A0673
			public const int edtSearchAssetKey = 2131363443;
			
			// aapt resource value: 0x7F0A0674
			public const int expandableListView = 2131363444;
			
			// aapt resource value: 0x7F0A0675
			public const int fab_add = 2131363445;
			
			// aapt resource value: 0x7F0A0676
			public const int fault_map_view = 2131363446;
			
			// aapt resource value: 0x7F0A0677
			public const int fcs_tool = 2131363447;
			
			// aapt resource value: 0x7F0A0678
			public const int firstImage = 2131363448;
			
			// aapt resource value: 0x7F0A0679
			public const int fup_new_customer_list_toolbar = 2131363449;
			
			// aapt resource value: 0x7F0A067A
			public const int go_myLocation = 2131363450;
			
			// aapt resource value: 0x7F0A067B
			public const int gpon = 2131363451;
			
			// aapt resource value: 0x7F0A067C
			public const int gponTitle = 2131363452;
			
			// aapt resource value: 0x7F0A067D
			public const int iBUpOilBillImage = 2131363453;
			
			// aapt resource value: 0x7F0A067E
			public const int iBUpOilBillImageSuccess = 2131363454;
			
			// aapt resource value: 0x7F0A067F
			public const int ibnSubmit = 2131363455;
			
			// aapt resource value: 0x7F0A0680
			public const int ibtCarInsImag1 = 2131363456;
			
			// aapt resource value: 0x7F0A0681
			public const int ibtCarInsImag2 = 2131363457;
			
			// aapt resource value: 0x7F0A0682
			public const int ibtCarInsImag3 = 2131363458;
			
			// aapt resource value: 0x7F0A0683
			public const int ibtCarInsImag4 = 2131363459;
			
			// aapt resource value: 0x7F0A0684
			public const int ibtCarInsImagShow1 = 2131363460;
			
			// aapt resource value: 0x7F0A0685
			public const int ibtCarInsImagShow2 = 2131363461;
			
			// aapt resource value: 0x7F0A0686
			public const int ibtCarInsImagShow3 = 2131363462;
			
			// aapt resource value: 0x7F0A0687
			public const int ibtCarInsImagShow4 = 2131363463;
			
			// aapt resource value: 0x7F0A0688
			public const int ibtnCheck = 2131363464;
			
			// aapt resource value: 0x7F0A0689
			public const int ibtnHistory = 2131363465;
			
			// aapt resource value: 0x7F0A068A
			public const int id_lnExpand = 2131363466;
			
			// aapt resource value: 0x7F0A068B
			public const int id_lnStateExpand = 2131363467;
			
			// aapt resource value: 0x7F0A068C
			public const int imPIMPhotoEdit = 2131363468;
			
			// aapt resource value: 0x7F0A068D
			public const int imPimLvItemPhoto = 2131363469;
			
			// aapt resource value: 0x7F0A068E
			public const int imQRReceiveAsset = 2131363470;
			
			// aapt resource value: 0x7F0A068F
			public const int imStar = 2131363471;
			
			// aapt resource value: 0x7F0A0690
			public const int imViewIconSearch = 2131363472;
			
			// aapt resource value: 0x7F0A0691
			public const int imagePreView = 2131363473;
			
			// aapt resource value: 0x7F0A0692
			public const int imageService4 = 2131363474;
			
			// aapt resource value: 0x7F0A0693
			public const int imageViewemp = 2131363475;
			
			// aapt resource value: 0x7F0A0694
			public const int image_employee = 2131363476;
			
			// aapt resource value: 0x7F0A0695
			public const int image_search = 2131363477;
			
			// aapt resource value: 0x7F0A0696
			public const int image_show = 2131363478;
			
			// aapt resource value: 0x7F0A0697
			public const int imageuploadsummary = 2131363479;
			
			// aapt resource value: 0x7F0A0698
			public const int imgGoPro = 2131363480;
			
			// aapt resource value: 0x7F0A0699
			public const int imgIcon = 2131363481;
			
			// aapt resource value: 0x7F0A069A
			public const int imgItem_P = 2131363482;
			
			// aapt resource value: 0x7F0A069B
			public const int imgNavigation = 2131363483;
			
			// aapt resource value: 0x7F0A069C
			public const int imgQRUpload = 2131363484;
			
			// aapt resource value: 0x7F0A069D
			public const int imgRoundPIMDetail = 2131363485;
			
			// aapt resource value: 0x7F0A069E
			public const int imgSFEC_Up = 2131363486;
			
			// aapt resource value: 0x7F0A069F
			public const int imgSFEC_View = 2131363487;
			
			// aapt resource value: 0x7F0A06A0
			public const int imgSPMain = 2131363488;
			
			// aapt resource value: 0x7F0A06A1
			public const int imgShare_P = 2131363489;
			
			// aapt resource value: 0x7F0A06A2
			public const int imgShop = 2131363490;
			
			// aapt resource value: 0x7F0A06A3
			public const int imgShow = 2131363491;
			
			// aapt resource value: 0x7F0A06A4
			public const int img_CallOut = 2131363492;
			
			// aapt resource value: 0x7F0A06A5
			public const int img_GoogleMap = 2131363493;
			
			// aapt resource value: 0x7F0A06A6
			public const int img_WebSite = 2131363494;
			
			// aapt resource value: 0x7F0A06A7
			public const int img_btnGoogleMap = 2131363495;
			
			// aapt resource value: 0x7F0A06A8
			public const int img_btnLinePerformance = 2131363496;
			
			// aapt resource value: 0x7F0A06A9
			public const int img_btn_LinePerformance = 2131363497;
			
			// aapt resource value: 0x7F0A06AA
			public const int inspection_history_recycler_view = 2131363498;
			
			// aapt resource value: 0x7F0A06AB
			public const int install_detail_toolbar = 2131363499;
			
			// aapt resource value: 0x7F0A06AC
			public const int invest = 2131363500;
			
			// aapt resource value: 0x7F0A06AD
			public const int isread = 2131363501;
			
			// aapt resource value: 0x7F0A06AE
			public const int itemContainerMain = 2131363502;
			
			// aapt resource value: 0x7F0A06AF
			public const int itemDescription = 2131363503;
			
			// aapt resource value: 0x7F0A06B0
			public const int itemLock = 2131363504;
			
			// aapt resource value: 0x7F0A06B1
			public const int itemName = 2131363505;
			
			// aapt resource value: 0x7F0A06B2
			public const int itemTag = 2131363506;
			
			// aapt resource value: 0x7F0A06B3
			public const int itemValueTagAssetProgressLoading = 2131363507;
			
			// aapt resource value: 0x7F0A06B4
			public const int label = 2131363508;
			
			// aapt resource value: 0x7F0A06B5
			public const int label2 = 2131363509;
			
			// aapt resource value: 0x7F0A06B6
			public const int label3 = 2131363510;
			
			// aapt resource value: 0x7F0A06B7
			public const int label4 = 2131363511;
			
			// aapt resource value: 0x7F0A06B8
			public const int label5 = 2131363512;
			
			// aapt resource value: 0x7F0A06B9
			public const int lblEmpEmail = 2131363513;
			
			// aapt resource value: 0x7F0A06BA
			public const int lblEmpID = 2131363514;
			
			// aapt resource value: 0x7F0A06BB
			public const int lblEmpName = 2131363515;
			
			// aapt resource value: 0x7F0A06BC
			public const int lblNodeUpDesc = 2131363516;
			
			// aapt resource value: 0x7F0A06BD
			public const int lblNodeUpState = 2131363517;
			
			// aapt resource value: 0x7F0A06BE
			public const int lblPortPosDesc = 2131363518;
			
			// aapt resource value: 0x7F0A06BF
			public const int lblPortPosState = 2131363519;
			
			// aapt resource value: 0x7F0A06C0
			public const int lblPortProfileState = 2131363520;
			
			// aapt resource value: 0x7F0A06C1
			public const int lblTagQRAmount = 2131363521;
			
			// aapt resource value: 0x7F0A06C2
			public const int lblTagQRCost = 2131363522;
			
			// aapt resource value: 0x7F0A06C3
			public const int lblTagQRTag = 2131363523;
			
			// aapt resource value: 0x7F0A06C4
			public const int lblViewshow_bath = 2131363524;
			
			// aapt resource value: 0x7F0A06C5
			public const int lblViewshow_price = 2131363525;
			
			// aapt resource value: 0x7F0A06C6
			public const int liPIMdetail = 2131363526;
			
			// aapt resource value: 0x7F0A06C7
			public const int lineLayout4 = 2131363527;
			
			// aapt resource value: 0x7F0A06C8
			public const int lineLayout5 = 2131363528;
			
			// aapt resource value: 0x7F0A06C9
			public const int lineLayout6 = 2131363529;
			
			// aapt resource value: 0x7F0A06CA
			public const int lineUploadRepairImg = 2131363530;
			
			// aapt resource value: 0x7F0A06CB
			public const int lnlAssetSearchTag = 2131363531;
			
			// aapt resource value: 0x7F0A06CC
			public const int lnlAssetSearchTagNotFound = 2131363532;
			
			// aapt resource value: 0x7F0A06CD
			public const int lnlSearchAssetTag = 2131363533;
			
			// aapt resource value: 0x7F0A06CE
			public const int location = 2131363534;
			
			// aapt resource value: 0x7F0A06CF
			public const int lstPimRefill = 2131363535;
			
			// aapt resource value: 0x7F0A06D0
			public const int lstPimTransfer = 2131363536;
			
			// aapt resource value: 0x7F0A06D1
			public const int lstPimUse = 2131363537;
			
			// aapt resource value: 0x7F0A06D2
			public const int mCheckSelect = 2131363538;
			
			// aapt resource value: 0x7F0A06D3
			public const int mSwitch = 2131363539;
			
			// aapt resource value: 0x7F0A06D4
			public const int mViewPagerAppRespones = 2131363540;
			
			// aapt resource value: 0x7F0A06D5
			public const int m_name = 2131363541;
			
			// aapt resource value: 0x7F0A06D6
			public const int map = 2131363542;
			
			// aapt resource value: 0x7F0A06D7
			public const int mapNavi = 2131363543;
			
			// aapt resource value: 0x7F0A06D8
			public const int mapSearchPlace = 2131363544;
			
			// aapt resource value: 0x7F0A06D9
			public const int map_fragment = 2131363545;
			
			// aapt resource value: 0x7F0A06DA
			public const int map_hospital = 2131363546;
			
			// aapt resource value: 0x7F0A06DB
			public const int map_install = 2131363547;
			
			// aapt resource value: 0x7F0A06DC
			public const int memberLayout = 2131363548;
			
			// aapt resource value: 0x7F0A06DD
			public const int menuRefreshAcc = 2131363549;
			
			// aapt resource value: 0x7F0A06DE
			public const int menuSearch_AccessNumberPopup = 2131363550;
			
			// aapt resource value: 0x7F0A06DF
			public const int menu_Province = 2131363551;
			
			// aapt resource value: 0x7F0A06E0
			public const int menu_home = 2131363552;
			
			// aapt resource value: 0x7F0A06E1
			public const int menu_refresh = 2131363553;
			
			// aapt resource value: 0x7F0A06E2
			public const int minRefreshLayout = 2131363554;
			
			// aapt resource value: 0x7F0A06E3
			public const int msearch = 2131363555;
			
			// aapt resource value: 0x7F0A06E4
			public const int myBottomNavigation = 2131363556;
			
			// aapt resource value: 0x7F0A06E5
			public const int myWebvie_frmToEmpCheckLogin_WVbackup_ws = 2131363557;
			
			// aapt resource value: 0x7F0A06E6
			public const int my_location = 2131363558;
			
			// aapt resource value: 0x7F0A06E7
			public const int my_recycler_view = 2131363559;
			
			// aapt resource value: 0x7F0A06E8
			public const int my_viewpager_product = 2131363560;
			
			// aapt resource value: 0x7F0A06E9
			public const int myview_ocsCoordinator_txtName = 2131363561;
			
			// aapt resource value: 0x7F0A06EA
			public const int myview_ocsCoordinator_txtPosition = 2131363562;
			
			// aapt resource value: 0x7F0A06EB
			public const int myview_ocsCoordinator_txtTel = 2131363563;
			
			// aapt resource value: 0x7F0A06EC
			public const int myview_ocsCoordinator_txtTel2 = 2131363564;
			
			// aapt resource value: 0x7F0A06ED
			public const int name_check_inspection = 2131363565;
			
			// aapt resource value: 0x7F0A06EE
			public const int nav_list = 2131363566;
			
			// aapt resource value: 0x7F0A06EF
			public const int nav_map = 2131363567;
			
			// aapt resource value: 0x7F0A06F0
			public const int navigation = 2131363568;
			
			// aapt resource value: 0x7F0A06F1
			public const int navigation_Hospital_List = 2131363569;
			
			// aapt resource value: 0x7F0A06F2
			public const int navigation_Hospital_Map = 2131363570;
			
			// aapt resource value: 0x7F0A06F3
			public const int netcust_toolbar = 2131363571;
			
			// aapt resource value: 0x7F0A06F4
			public const int new_line_ac_disconnect4 = 2131363572;
			
			// aapt resource value: 0x7F0A06F5
			public const int new_line_ac_disconnect_date6 = 2131363573;
			
			// aapt resource value: 0x7F0A06F6
			public const int new_line_lastscan_desc4 = 2131363574;
			
			// aapt resource value: 0x7F0A06F7
			public const int new_linefttx_ac_up_desc5 = 2131363575;
			
			// aapt resource value: 0x7F0A06F8
			public const int new_linefttx_ac_up_label1 = 2131363576;
			
			// aapt resource value: 0x7F0A06F9
			public const int new_linefttx_ateratype_desc5 = 2131363577;
			
			// aapt resource value: 0x7F0A06FA
			public const int new_linefttx_ateratype_desc7 = 2131363578;
			
			// aapt resource value: 0x7F0A06FB
			public const int new_linefttx_ateratypetype_desc5 = 2131363579;
			
			// aapt resource value: 0x7F0A06FC
			public const int new_linefttx_ateratypetype_desc7 = 2131363580;
			
			// aapt resource value: 0x7F0A06FD
			public const int new_linefttx_callstation_desc = 2131363581;
			
			// aapt resource value: 0x7F0A06FE
			public const int new_linefttx_cause_desc = 2131363582;
			
			// aapt resource value: 0x7F0A06FF
			public const int new_linefttx_download_desc = 2131363583;
			
			// aapt resource value: 0x7F0A0700
			public const int new_linefttx_downloadv6_desc = 2131363584;
			
			// aapt resource value: 0x7F0A0701
			public const int new_linefttx_end_desc = 2131363585;
			
			// aapt resource value: 0x7F0A0702
			public const int new_linefttx_frame_ip_desc = 2131363586;
			
			// aapt resource value: 0x7F0A0703
			public const int new_linefttx_ipv6_desc = 2131363587;
			
			// aapt resource value: 0x7F0A0704
			public const int new_linefttx_laserbias_desc5 = 2131363588;
			
			// aapt resource value: 0x7F0A0705
			public const int new_linefttx_laserbias_desc7 = 2131363589;
			
			// aapt resource value: 0x7F0A0706
			public const int new_linefttx_laserbias_label1 = 2131363590;
			
			// aapt resource value: 0x7F0A0707
			public const int new_linefttx_mac_desc = 2131363591;
			
			// aapt resource value: 0x7F0A0708
			public const int new_linefttx_oltpowerrx_desc5 = 2131363592;
			
			// aapt resource value: 0x7F0A0709
			public const int new_linefttx_oltpowerrx_desc7 = 2131363593;
			
			// aapt resource value: 0x7F0A070A
			public const int new_linefttx_oltpowerrx_label1 = 2131363594;
			
			// aapt resource value: 0x7F0A070B
			public const int new_linefttx_oltpowertx_desc5 = 2131363595;
			
			// aapt resource value: 0x7F0A070C
			public const int new_linefttx_oltpowertx_desc7 = 2131363596;
			
			// aapt resource value: 0x7F0A070D
			public const int new_linefttx_oltpowertx_label1 = 2131363597;
			
			// aapt resource value: 0x7F0A070E
			public const int new_linefttx_port_pos_desc5 = 2131363598;
			
			// aapt resource value: 0x7F0A070F
			public const int new_linefttx_port_pos_label1 = 2131363599;
			
			// aapt resource value: 0x7F0A0710
			public const int new_linefttx_port_profile_label1 = 2131363600;
			
			// aapt resource value: 0x7F0A0711
			public const int new_linefttx_rxpower_desc5 = 2131363601;
			
			// aapt resource value: 0x7F0A0712
			public const int new_linefttx_rxpower_desc7 = 2131363602;
			
			// aapt resource value: 0x7F0A0713
			public const int new_linefttx_rxpower_label1 = 2131363603;
			
			// aapt resource value: 0x7F0A0714
			public const int new_linefttx_start_desc = 2131363604;
			
			// aapt resource value: 0x7F0A0715
			public const int new_linefttx_temperature_desc5 = 2131363605;
			
			// aapt resource value: 0x7F0A0716
			public const int new_linefttx_temperature_desc7 = 2131363606;
			
			// aapt resource value: 0x7F0A0717
			public const int new_linefttx_temperature_label1 = 2131363607;
			
			// aapt resource value: 0x7F0A0718
			public const int new_linefttx_terminatedcause_desc = 2131363608;
			
			// aapt resource value: 0x7F0A0719
			public const int new_linefttx_txpower_desc5 = 2131363609;
			
			// aapt resource value: 0x7F0A071A
			public const int new_linefttx_txpower_desc7 = 2131363610;
			
			// aapt resource value: 0x7F0A071B
			public const int new_linefttx_txpower_label1 = 2131363611;
			
			// aapt resource value: 0x7F0A071C
			public const int new_linefttx_upload_desc = 2131363612;
			
			// aapt resource value: 0x7F0A071D
			public const int new_linefttx_uploadv6_desc = 2131363613;
			
			// aapt resource value: 0x7F0A071E
			public const int new_linefttx_usage_desc = 2131363614;
			
			// aapt resource value: 0x7F0A071F
			public const int new_linefttx_vendorname_desc5 = 2131363615;
			
			// aapt resource value: 0x7F0A0720
			public const int new_linefttx_vendorname_desc7 = 2131363616;
			
			// aapt resource value: 0x7F0A0721
			public const int new_linefttx_voltage_desc5 = 2131363617;
			
			// aapt resource value: 0x7F0A0722
			public const int new_linefttx_voltage_desc7 = 2131363618;
			
			// aapt resource value: 0x7F0A0723
			public const int new_linefttx_voltage_label1 = 2131363619;
			
			// aapt resource value: 0x7F0A0724
			public const int number0 = 2131363620;
			
			// aapt resource value: 0x7F0A0725
			public const int number1 = 2131363621;
			
			// aapt resource value: 0x7F0A0726
			public const int number2 = 2131363622;
			
			// aapt resource value: 0x7F0A0727
			public const int number3 = 2131363623;
			
			// aapt resource value: 0x7F0A0728
			public const int number4 = 2131363624;
			
			// aapt resource value: 0x7F0A0729
			public const int number5 = 2131363625;
			
			// aapt resource value: 0x7F0A072A
			public const int number6 = 2131363626;
			
			// aapt resource value: 0x7F0A072B
			public const int number7 = 2131363627;
			
			// aapt resource value: 0x7F0A072C
			public const int number8 = 2131363628;
			
			// aapt resource value: 0x7F0A072D
			public const int number9 = 2131363629;
			
			// aapt resource value: 0x7F0A072E
			public const int numberForgot = 2131363630;
			
			// aapt resource value: 0x7F0A072F
			public const int numberclear = 2131363631;
			
			// aapt resource value: 0x7F0A0730
			public const int pcLate = 2131363632;
			
			// aapt resource value: 0x7F0A0731
			public const int pcPersonalLeave = 2131363633;
			
			// aapt resource value: 0x7F0A0732
			public const int pcSickLeave = 2131363634;
			
			// aapt resource value: 0x7F0A0733
			public const int persistence_bottom_sheet_searchPlace_main = 2131363635;
			
			// aapt resource value: 0x7F0A0734
			public const int persistence_layout_main = 2131363636;
			
			// aapt resource value: 0x7F0A0735
			public const int pgbSearching_activity_accident_menu = 2131363637;
			
			// aapt resource value: 0x7F0A0736
			public const int piePin = 2131363638;
			
			// aapt resource value: 0x7F0A0737
			public const int piePort = 2131363639;
			
			// aapt resource value: 0x7F0A0738
			public const int pin_a1 = 2131363640;
			
			// aapt resource value: 0x7F0A0739
			public const int pin_a2 = 2131363641;
			
			// aapt resource value: 0x7F0A073A
			public const int pin_a3 = 2131363642;
			
			// aapt resource value: 0x7F0A073B
			public const int pin_a4 = 2131363643;
			
			// aapt resource value: 0x7F0A073C
			public const int pin_a5 = 2131363644;
			
			// aapt resource value: 0x7F0A073D
			public const int pin_a6 = 2131363645;
			
			// aapt resource value: 0x7F0A073E
			public const int progressBar = 2131363646;
			
			// aapt resource value: 0x7F0A073F
			public const int progressBarloading = 2131363647;
			
			// aapt resource value: 0x7F0A0740
			public const int progressFTTXLine = 2131363648;
			
			// aapt resource value: 0x7F0A0741
			public const int progressXDSLFaultLinePerformance = 2131363649;
			
			// aapt resource value: 0x7F0A0742
			public const int province = 2131363650;
			
			// aapt resource value: 0x7F0A0743
			public const int qTitle = 2131363651;
			
			// aapt resource value: 0x7F0A0744
			public const int qty = 2131363652;
			
			// aapt resource value: 0x7F0A0745
			public const int rad_isfttx_all = 2131363653;
			
			// aapt resource value: 0x7F0A0746
			public const int radioButton_cust = 2131363654;
			
			// aapt resource value: 0x7F0A0747
			public const int radioButton_node = 2131363655;
			
			// aapt resource value: 0x7F0A0748
			public const int rdoAcc = 2131363656;
			
			// aapt resource value: 0x7F0A0749
			public const int rdoCarInsN1 = 2131363657;
			
			// aapt resource value: 0x7F0A074A
			public const int rdoCarInsN10 = 2131363658;
			
			// aapt resource value: 0x7F0A074B
			public const int rdoCarInsN2 = 2131363659;
			
			// aapt resource value: 0x7F0A074C
			public const int rdoCarInsN3 = 2131363660;
			
			// aapt resource value: 0x7F0A074D
			public const int rdoCarInsN4 = 2131363661;
			
			// aapt resource value: 0x7F0A074E
			public const int rdoCarInsN5 = 2131363662;
			
			// aapt resource value: 0x7F0A074F
			public const int rdoCarInsN6 = 2131363663;
			
			// aapt resource value: 0x7F0A0750
			public const int rdoCarInsN7 = 2131363664;
			
			// aapt resource value: 0x7F0A0751
			public const int rdoCarInsN8 = 2131363665;
			
			// aapt resource value: 0x7F0A0752
			public const int rdoCarInsN9 = 2131363666;
			
			// aapt resource value: 0x7F0A0753
			public const int rdoCarInsU1 = 2131363667;
			
			// aapt resource value: 0x7F0A0754
			public const int rdoCarInsU10 = 2131363668;
			
			// aapt resource value: 0x7F0A0755
			public const int rdoCarInsU2 = 2131363669;
			
			// aapt resource value: 0x7F0A0756
			public const int rdoCarInsU3 = 2131363670;
			
			// aapt resource value: 0x7F0A0757
			public const int rdoCarInsU4 = 2131363671;
			
			// aapt resource value: 0x7F0A0758
			public const int rdoCarInsU5 = 2131363672;
			
			// aapt resource value: 0x7F0A0759
			public const int rdoCarInsU6 = 2131363673;
			
			// aapt resource value: 0x7F0A075A
			public const int rdoCarInsU7 = 2131363674;
			
			// aapt resource value: 0x7F0A075B
			public const int rdoCarInsU8 = 2131363675;
			
			// aapt resource value: 0x7F0A075C
			public const int rdoCarInsU9 = 2131363676;
			
			// aapt resource value: 0x7F0A075D
			public const int rdoLocation = 2131363677;
			
			// aapt resource value: 0x7F0A075E
			public const int rdoName = 2131363678;
			
			// aapt resource value: 0x7F0A075F
			public const int rdoSFEC_R1 = 2131363679;
			
			// aapt resource value: 0x7F0A0760
			public const int rdoSFEC_R2 = 2131363680;
			
			// aapt resource value: 0x7F0A0761
			public const int rdoSFEC_R3 = 2131363681;
			
			// aapt resource value: 0x7F0A0762
			public const int rdoSFEC_R4 = 2131363682;
			
			// aapt resource value: 0x7F0A0763
			public const int rdoSFEC_R5 = 2131363683;
			
			// aapt resource value: 0x7F0A0764
			public const int rdoSFEC_R6 = 2131363684;
			
			// aapt resource value: 0x7F0A0765
			public const int rdoSFEC_W1 = 2131363685;
			
			// aapt resource value: 0x7F0A0766
			public const int rdoSFEC_W2 = 2131363686;
			
			// aapt resource value: 0x7F0A0767
			public const int rdoSFEC_W3 = 2131363687;
			
			// aapt resource value: 0x7F0A0768
			public const int rdoSFEC_W4 = 2131363688;
			
			// aapt resource value: 0x7F0A0769
			public const int rdoSFEC_W5 = 2131363689;
			
			// aapt resource value: 0x7F0A076A
			public const int rdoSFEC_W6 = 2131363690;
			
			// aapt resource value: 0x7F0A076B
			public const int rdoSearchAssetBarCode = 2131363691;
			
			// aapt resource value: 0x7F0A076C
			public const int rdoSearchAssetTag = 2131363692;
			
			// aapt resource value: 0x7F0A076D
			public const int receiveBy = 2131363693;
			
			// aapt resource value: 0x7F0A076E
			public const int recyclerSearchPIM = 2131363694;
			
			// aapt resource value: 0x7F0A076F
			public const int recyclerView1 = 2131363695;
			
			// aapt resource value: 0x7F0A0770
			public const int recyclerViewCar = 2131363696;
			
			// aapt resource value: 0x7F0A0771
			public const int recyclerViewIncidentWorklist = 2131363697;
			
			// aapt resource value: 0x7F0A0772
			public const int recyclerViewInstallList = 2131363698;
			
			// aapt resource value: 0x7F0A0773
			public const int recyclerViewMain = 2131363699;
			
			// aapt resource value: 0x7F0A0774
			public const int recyclerViewSubscribe = 2131363700;
			
			// aapt resource value: 0x7F0A0775
			public const int recycler_view = 2131363701;
			
			// aapt resource value: 0x7F0A0776
			public const int recyclerview2 = 2131363702;
			
			// aapt resource value: 0x7F0A0777
			public const int recyclerview_faultTPC = 2131363703;
			
			// aapt resource value: 0x7F0A0778
			public const int recyclerview_tpc = 2131363704;
			
			// aapt resource value: 0x7F0A0779
			public const int refreshLayout = 2131363705;
			
			// aapt resource value: 0x7F0A077A
			public const int refreshLayoutProduct = 2131363706;
			
			// aapt resource value: 0x7F0A077B
			public const int refresh_layout = 2131363707;
			
			// aapt resource value: 0x7F0A077C
			public const int refresher = 2131363708;
			
			// aapt resource value: 0x7F0A077D
			public const int ron = 2131363709;
			
			// aapt resource value: 0x7F0A077E
			public const int searchMyOrder = 2131363710;
			
			// aapt resource value: 0x7F0A077F
			public const int searchView = 2131363711;
			
			// aapt resource value: 0x7F0A0780
			public const int searchViewFault = 2131363712;
			
			// aapt resource value: 0x7F0A0781
			public const int search_view = 2131363713;
			
			// aapt resource value: 0x7F0A0782
			public const int sliding_pageTab = 2131363714;
			
			// aapt resource value: 0x7F0A0783
			public const int snapshot_searchview = 2131363715;
			
			// aapt resource value: 0x7F0A0784
			public const int spnPIMCategoryEdit = 2131363716;
			
			// aapt resource value: 0x7F0A0785
			public const int spnPimLocationBack = 2131363717;
			
			// aapt resource value: 0x7F0A0786
			public const int spnPimTransfer = 2131363718;
			
			// aapt resource value: 0x7F0A0787
			public const int spnQRCategory = 2131363719;
			
			// aapt resource value: 0x7F0A0788
			public const int spnQRLocation = 2131363720;
			
			// aapt resource value: 0x7F0A0789
			public const int sv_safety_vehicles_fireExtinguisher = 2131363721;
			
			// aapt resource value: 0x7F0A078A
			public const int swipeContainer_inspection_history = 2131363722;
			
			// aapt resource value: 0x7F0A078B
			public const int swipeGPS = 2131363723;
			
			// aapt resource value: 0x7F0A078C
			public const int swipeRefreshLayout1 = 2131363724;
			
			// aapt resource value: 0x7F0A078D
			public const int swipeRefreshLayoutCar = 2131363725;
			
			// aapt resource value: 0x7F0A078E
			public const int swipeRefreshLayoutpim = 2131363726;
			
			// aapt resource value: 0x7F0A078F
			public const int swipeRefreshTreelist = 2131363727;
			
			// aapt resource value: 0x7F0A0790
			public const int swiperefreshlayout = 2131363728;
			
			// aapt resource value: 0x7F0A0791
			public const int switch1 = 2131363729;
			
			// aapt resource value: 0x7F0A0792
			public const int swrl = 2131363730;
			
			// aapt resource value: 0x7F0A0793
			public const int swrlPIM = 2131363731;
			
			// aapt resource value: 0x7F0A0794
			public const int swrlrefresh = 2131363732;
			
			// aapt resource value: 0x7F0A0795
			public const int tab_list = 2131363733;
			
			// aapt resource value: 0x7F0A0796
			public const int tab_map = 2131363734;
			
			// aapt resource value: 0x7F0A0797
			public const int tabs = 2131363735;
			
			// aapt resource value: 0x7F0A0798
			public const int tabsMyOrder = 2131363736;
			
			// aapt resource value: 0x7F0A0799
			public const int tabsProduct = 2131363737;
			
			// aapt resource value: 0x7F0A079A
			public const int textCompany = 2131363738;
			
			// aapt resource value: 0x7F0A079B
			public const int textEmail = 2131363739;
			
			// aapt resource value: 0x7F0A079C
			public const int textInsuranceCompany = 2131363740;
			
			// aapt resource value: 0x7F0A079D
			public const int textInsuranceDate = 2131363741;
			
			// aapt resource value: 0x7F0A079E
			public const int textInsuranceID = 2131363742;
			
			// aapt resource value: 0x7F0A079F
			public const int textInsuranceKind = 2131363743;
			
			// aapt resource value: 0x7F0A07A0
			public const int textInsuranceTel = 2131363744;
			
			// aapt resource value: 0x7F0A07A1
			public const int textName = 2131363745;
			
			// aapt resource value: 0x7F0A07A2
			public const int textShowPlace = 2131363746;
			
			// aapt resource value: 0x7F0A07A3
			public const int textView59 = 2131363747;
			
			// aapt resource value: 0x7F0A07A4
			public const int textView60 = 2131363748;
			
			// aapt resource value: 0x7F0A07A5
			public const int textView61 = 2131363749;
			
			// aapt resource value: 0x7F0A07A6
			public const int textViewPIMDescription = 2131363750;
			
			// aapt resource value: 0x7F0A07A7
			public const int textWhitelabel = 2131363751;
			
			// aapt resource value: 0x7F0A07A8
			public const int text_EQ = 2131363752;
			
			// aapt resource value: 0x7F0A07A9
			public const int text_card = 2131363753;
			
			// aapt resource value: 0x7F0A07AA
			public const int text_spdp = 2131363754;
			
			// aapt resource value: 0x7F0A07AB
			public const int textmDiver = 2131363755;
			
			// aapt resource value: 0x7F0A07AC
			public const int textmDiver2 = 2131363756;
			
			// aapt resource value: 0x7F0A07AD
			public const int ticketDetail = 2131363757;
			
			// aapt resource value: 0x7F0A07AE
			public const int ticketNum = 2131363758;
			
			// aapt resource value: 0x7F0A07AF
			public const int title_one_inspection = 2131363759;
			
			// aapt resource value: 0x7F0A07B0
			public const int title_three_inspection = 2131363760;
			
			// aapt resource value: 0x7F0A07B1
			public const int title_two_inspection = 2131363761;
			
			// aapt resource value: 0x7F0A07B2
			public const int toolBarSFEC = 2131363762;
			
			// aapt resource value: 0x7F0A07B3
			public const int toolbarAVSCheck = 2131363763;
			
			// aapt resource value: 0x7F0A07B4
			public const int toolbarAccidentViewBill = 2131363764;
			
			// aapt resource value: 0x7F0A07B5
			public const int toolbarNotify = 2131363765;
			
			// aapt resource value: 0x7F0A07B6
			public const int toolbarSetting = 2131363766;
			
			// aapt resource value: 0x7F0A07B7
			public const int toolbarTitle = 2131363767;
			
			// aapt resource value: 0x7F0A07B8
			public const int toolbar_center_title = 2131363768;
			
			// aapt resource value: 0x7F0A07B9
			public const int toolbar_customerprofile = 2131363769;
			
			// aapt resource value: 0x7F0A07BA
			public const int toolbar_linear1 = 2131363770;
			
			// aapt resource value: 0x7F0A07BB
			public const int toolbar_sent = 2131363771;
			
			// aapt resource value: 0x7F0A07BC
			public const int toolbarid = 2131363772;
			
			// aapt resource value: 0x7F0A07BD
			public const int tv_AssetHolder = 2131363773;
			
			// aapt resource value: 0x7F0A07BE
			public const int tv_AssetSerial = 2131363774;
			
			// aapt resource value: 0x7F0A07BF
			public const int tv_Brand = 2131363775;
			
			// aapt resource value: 0x7F0A07C0
			public const int tv_Category = 2131363776;
			
			// aapt resource value: 0x7F0A07C1
			public const int tv_IsFound = 2131363777;
			
			// aapt resource value: 0x7F0A07C2
			public const int tv_LocationCode = 2131363778;
			
			// aapt resource value: 0x7F0A07C3
			public const int tv_LocationName = 2131363779;
			
			// aapt resource value: 0x7F0A07C4
			public const int tv_Model = 2131363780;
			
			// aapt resource value: 0x7F0A07C5
			public const int tv_Tag = 2131363781;
			
			// aapt resource value: 0x7F0A07C6
			public const int txt7 = 2131363782;
			
			// aapt resource value: 0x7F0A07C7
			public const int txtAdminDescriptionFT = 2131363783;
			
			// aapt resource value: 0x7F0A07C8
			public const int txtAdminStateFT = 2131363784;
			
			// aapt resource value: 0x7F0A07C9
			public const int txtCallStation = 2131363785;
			
			// aapt resource value: 0x7F0A07CA
			public const int txtCarInsR1 = 2131363786;
			
			// aapt resource value: 0x7F0A07CB
			public const int txtCarInsR2 = 2131363787;
			
			// aapt resource value: 0x7F0A07CC
			public const int txtCarInsR3 = 2131363788;
			
			// aapt resource value: 0x7F0A07CD
			public const int txtCarInsR4 = 2131363789;
			
			// aapt resource value: 0x7F0A07CE
			public const int txtCarInsRea1 = 2131363790;
			
			// aapt resource value: 0x7F0A07CF
			public const int txtCarInsRea10 = 2131363791;
			
			// aapt resource value: 0x7F0A07D0
			public const int txtCarInsRea2 = 2131363792;
			
			// aapt resource value: 0x7F0A07D1
			public const int txtCarInsRea3 = 2131363793;
			
			// aapt resource value: 0x7F0A07D2
			public const int txtCarInsRea4 = 2131363794;
			
			// aapt resource value: 0x7F0A07D3
			public const int txtCarInsRea5 = 2131363795;
			
			// aapt resource value: 0x7F0A07D4
			public const int txtCarInsRea6 = 2131363796;
			
			// aapt resource value: 0x7F0A07D5
			public const int txtCarInsRea7 = 2131363797;
			
			// aapt resource value: 0x7F0A07D6
			public const int txtCarInsRea8 = 2131363798;
			
			// aapt resource value: 0x7F0A07D7
			public const int txtCarInsRea9 = 2131363799;
			
			// aapt resource value: 0x7F0A07D8
			public const int txtCause = 2131363800;
			
			// aapt resource value: 0x7F0A07D9
			public const int txtCheckStatus_OBT = 2131363801;
			
			// aapt resource value: 0x7F0A07DA
			public const int txtDateFollow = 2131363802;
			
			// aapt resource value: 0x7F0A07DB
			public const int txtDateinsert_OBT = 2131363803;
			
			// aapt resource value: 0x7F0A07DC
			public const int txtDateoilfill_OBT = 2131363804;
			
			// aapt resource value: 0x7F0A07DD
			public const int txtDisconnectCount = 2131363805;
			
			// aapt resource value: 0x7F0A07DE
			public const int txtDisconnectDate = 2131363806;
			
			// aapt resource value: 0x7F0A07DF
			public const int txtEmpID = 2131363807;
			
			// aapt resource value: 0x7F0A07E0
			public const int txtEmpName = 2131363808;
			
			// aapt resource value: 0x7F0A07E1
			public const int txtID_OBT = 2131363809;
			
			// aapt resource value: 0x7F0A07E2
			public const int txtInservice = 2131363810;
			
			// aapt resource value: 0x7F0A07E3
			public const int txtLabel = 2131363811;
			
			// aapt resource value: 0x7F0A07E4
			public const int txtLastScan = 2131363812;
			
			// aapt resource value: 0x7F0A07E5
			public const int txtLateTimeSecIn = 2131363813;
			
			// aapt resource value: 0x7F0A07E6
			public const int txtLateTimeSecOut = 2131363814;
			
			// aapt resource value: 0x7F0A07E7
			public const int txtLateTimeTerms = 2131363815;
			
			// aapt resource value: 0x7F0A07E8
			public const int txtLateTimeTermsOut = 2131363816;
			
			// aapt resource value: 0x7F0A07E9
			public const int txtLineDownAttenDesc1 = 2131363817;
			
			// aapt resource value: 0x7F0A07EA
			public const int txtLineDownAttenDesc2 = 2131363818;
			
			// aapt resource value: 0x7F0A07EB
			public const int txtLineDownAttenDescription1FT = 2131363819;
			
			// aapt resource value: 0x7F0A07EC
			public const int txtLineDownAttenDescription2FT = 2131363820;
			
			// aapt resource value: 0x7F0A07ED
			public const int txtLineDownAttenState = 2131363821;
			
			// aapt resource value: 0x7F0A07EE
			public const int txtLineDownAttenStateFT = 2131363822;
			
			// aapt resource value: 0x7F0A07EF
			public const int txtLineDownMaxRateDesc1 = 2131363823;
			
			// aapt resource value: 0x7F0A07F0
			public const int txtLineDownMaxRateDesc2 = 2131363824;
			
			// aapt resource value: 0x7F0A07F1
			public const int txtLineDownMaxRateDescription1FT = 2131363825;
			
			// aapt resource value: 0x7F0A07F2
			public const int txtLineDownMaxRateDescription2FT = 2131363826;
			
			// aapt resource value: 0x7F0A07F3
			public const int txtLineDownMaxRateState = 2131363827;
			
			// aapt resource value: 0x7F0A07F4
			public const int txtLineDownMaxRateStateFT = 2131363828;
			
			// aapt resource value: 0x7F0A07F5
			public const int txtLineDownPowerDesc1 = 2131363829;
			
			// aapt resource value: 0x7F0A07F6
			public const int txtLineDownPowerDesc2 = 2131363830;
			
			// aapt resource value: 0x7F0A07F7
			public const int txtLineDownPowerDescription1FT = 2131363831;
			
			// aapt resource value: 0x7F0A07F8
			public const int txtLineDownPowerDescription2FT = 2131363832;
			
			// aapt resource value: 0x7F0A07F9
			public const int txtLineDownPowerState = 2131363833;
			
			// aapt resource value: 0x7F0A07FA
			public const int txtLineDownPowerStateFT = 2131363834;
			
			// aapt resource value: 0x7F0A07FB
			public const int txtLineDownRateDesc1 = 2131363835;
			
			// aapt resource value: 0x7F0A07FC
			public const int txtLineDownRateDesc2 = 2131363836;
			
			// aapt resource value: 0x7F0A07FD
			public const int txtLineDownRateDescription1FT = 2131363837;
			
			// aapt resource value: 0x7F0A07FE
			public const int txtLineDownRateDescription2FT = 2131363838;
			
			// aapt resource value: 0x7F0A07FF
			public const int txtLineDownRateState = 2131363839;
			
			// aapt resource value: 0x7F0A0800
			public const int txtLineDownRateStateFT = 2131363840;
			
			// aapt resource value: 0x7F0A0801
			public const int txtLineDownSNRDesc1 = 2131363841;
			
			// aapt resource value: 0x7F0A0802
			public const int txtLineDownSNRDesc2 = 2131363842;
			
			// aapt resource value: 0x7F0A0803
			public const int txtLineDownSNRDescription1FT = 2131363843;
			
			// aapt resource value: 0x7F0A0804
			public const int txtLineDownSNRDescription2FT = 2131363844;
			
			// aapt resource value: 0x7F0A0805
			public const int txtLineDownSNRState = 2131363845;
			
			// aapt resource value: 0x7F0A0806
			public const int txtLineDownSNRStateFT = 2131363846;
			
			// aapt resource value: 0x7F0A0807
			public const int txtLineUpAttenDesc1 = 2131363847;
			
			// aapt resource value: 0x7F0A0808
			public const int txtLineUpAttenDesc2 = 2131363848;
			
			// aapt resource value: 0x7F0A0809
			public const int txtLineUpAttenDescription1FT = 2131363849;
			
			// aapt resource value: 0x7F0A080A
			public const int txtLineUpAttenDescription2FT = 2131363850;
			
			// aapt resource value: 0x7F0A080B
			public const int txtLineUpAttenState = 2131363851;
			
			// aapt resource value: 0x7F0A080C
			public const int txtLineUpAttenStateFT = 2131363852;
			
			// aapt resource value: 0x7F0A080D
			public const int txtLineUpMaxRateDesc1 = 2131363853;
			
			// aapt resource value: 0x7F0A080E
			public const int txtLineUpMaxRateDesc2 = 2131363854;
			
			// aapt resource value: 0x7F0A080F
			public const int txtLineUpMaxRateDescription1FT = 2131363855;
			
			// aapt resource value: 0x7F0A0810
			public const int txtLineUpMaxRateDescription2FT = 2131363856;
			
			// aapt resource value: 0x7F0A0811
			public const int txtLineUpMaxRateState = 2131363857;
			
			// aapt resource value: 0x7F0A0812
			public const int txtLineUpMaxRateStateFT = 2131363858;
			
			// aapt resource value: 0x7F0A0813
			public const int txtLineUpPowerDesc1 = 2131363859;
			
			// aapt resource value: 0x7F0A0814
			public const int txtLineUpPowerDesc2 = 2131363860;
			
			// aapt resource value: 0x7F0A0815
			public const int txtLineUpPowerDescription1FT = 2131363861;
			
			// aapt resource value: 0x7F0A0816
			public const int txtLineUpPowerDescription2FT = 2131363862;
			
			// aapt resource value: 0x7F0A0817
			public const int txtLineUpPowerState = 2131363863;
			
			// aapt resource value: 0x7F0A0818
			public const int txtLineUpPowerStateFT = 2131363864;
			
			// aapt resource value: 0x7F0A0819
			public const int txtLineUpRateDesc1 = 2131363865;
			
			// aapt resource value: 0x7F0A081A
			public const int txtLineUpRateDesc2 = 2131363866;
			
			// aapt resource value: 0x7F0A081B
			public const int txtLineUpRateDescription1FT = 2131363867;
			
			// aapt resource value: 0x7F0A081C
			public const int txtLineUpRateDescription2FT = 2131363868;
			
			// aapt resource value: 0x7F0A081D
			public const int txtLineUpRateState = 2131363869;
			
			// aapt resource value: 0x7F0A081E
			public const int txtLineUpRateStateFT = 2131363870;
			
			// aapt resource value: 0x7F0A081F
			public const int txtLineUpSNRDesc1 = 2131363871;
			
			// aapt resource value: 0x7F0A0820
			public const int txtLineUpSNRDesc2 = 2131363872;
			
			// aapt resource value: 0x7F0A0821
			public const int txtLineUpSNRDescription1FT = 2131363873;
			
			// aapt resource value: 0x7F0A0822
			public const int txtLineUpSNRDescription2FT = 2131363874;
			
			// aapt resource value: 0x7F0A0823
			public const int txtLineUpSNRState = 2131363875;
			
			// aapt resource value: 0x7F0A0824
			public const int txtLineUpSNRStateFT = 2131363876;
			
			// aapt resource value: 0x7F0A0825
			public const int txtListPimAmount = 2131363877;
			
			// aapt resource value: 0x7F0A0826
			public const int txtListPimT = 2131363878;
			
			// aapt resource value: 0x7F0A0827
			public const int txtListPimTag = 2131363879;
			
			// aapt resource value: 0x7F0A0828
			public const int txtMac = 2131363880;
			
			// aapt resource value: 0x7F0A0829
			public const int txtMile_OBT = 2131363881;
			
			// aapt resource value: 0x7F0A082A
			public const int txtNodeUpDesc = 2131363882;
			
			// aapt resource value: 0x7F0A082B
			public const int txtNodeUpDescriptionFT = 2131363883;
			
			// aapt resource value: 0x7F0A082C
			public const int txtNodeUpState = 2131363884;
			
			// aapt resource value: 0x7F0A082D
			public const int txtNodeUpStateFT = 2131363885;
			
			// aapt resource value: 0x7F0A082E
			public const int txtOCSMyOrderDetail_AccountNo = 2131363886;
			
			// aapt resource value: 0x7F0A082F
			public const int txtOCSMyOrderDetail_Address = 2131363887;
			
			// aapt resource value: 0x7F0A0830
			public const int txtOCSMyOrderDetail_Appointment = 2131363888;
			
			// aapt resource value: 0x7F0A0831
			public const int txtOCSMyOrderDetail_CustomerName = 2131363889;
			
			// aapt resource value: 0x7F0A0832
			public const int txtOCSMyOrderDetail_DP = 2131363890;
			
			// aapt resource value: 0x7F0A0833
			public const int txtOCSMyOrderDetail_DSLAM = 2131363891;
			
			// aapt resource value: 0x7F0A0834
			public const int txtOCSMyOrderDetail_Package = 2131363892;
			
			// aapt resource value: 0x7F0A0835
			public const int txtOCSMyOrderDetail_PaidDate = 2131363893;
			
			// aapt resource value: 0x7F0A0836
			public const int txtOCSMyOrderDetail_Promotion = 2131363894;
			
			// aapt resource value: 0x7F0A0837
			public const int txtOCSMyOrderDetail_ProvinceDestination = 2131363895;
			
			// aapt resource value: 0x7F0A0838
			public const int txtOCSMyOrderDetail_ProvinceSource = 2131363896;
			
			// aapt resource value: 0x7F0A0839
			public const int txtOCSMyOrderDetail_RemarkBCS = 2131363897;
			
			// aapt resource value: 0x7F0A083A
			public const int txtOCSMyOrderDetail_RemarkOCS = 2131363898;
			
			// aapt resource value: 0x7F0A083B
			public const int txtOCSMyOrderDetail_RemarkRO3 = 2131363899;
			
			// aapt resource value: 0x7F0A083C
			public const int txtOCSMyOrderDetail_RequestNo = 2131363900;
			
			// aapt resource value: 0x7F0A083D
			public const int txtOCSMyOrderDetail_SP = 2131363901;
			
			// aapt resource value: 0x7F0A083E
			public const int txtOCSMyOrderDetail_SlotPort = 2131363902;
			
			// aapt resource value: 0x7F0A083F
			public const int txtOCSMyOrderDetail_WorkStatusOCS = 2131363903;
			
			// aapt resource value: 0x7F0A0840
			public const int txtOCSMyOrderDetail_WorkStatusRO3 = 2131363904;
			
			// aapt resource value: 0x7F0A0841
			public const int txtOprationDescriptionFT = 2131363905;
			
			// aapt resource value: 0x7F0A0842
			public const int txtOprationStateFT = 2131363906;
			
			// aapt resource value: 0x7F0A0843
			public const int txtPimLvItemCost = 2131363907;
			
			// aapt resource value: 0x7F0A0844
			public const int txtPimLvItemName = 2131363908;
			
			// aapt resource value: 0x7F0A0845
			public const int txtPimLvItemTag = 2131363909;
			
			// aapt resource value: 0x7F0A0846
			public const int txtPortAdminDesc = 2131363910;
			
			// aapt resource value: 0x7F0A0847
			public const int txtPortAdminState = 2131363911;
			
			// aapt resource value: 0x7F0A0848
			public const int txtPortOprDesc = 2131363912;
			
			// aapt resource value: 0x7F0A0849
			public const int txtPortOprState = 2131363913;
			
			// aapt resource value: 0x7F0A084A
			public const int txtPortPosDesc = 2131363914;
			
			// aapt resource value: 0x7F0A084B
			public const int txtPortPosState = 2131363915;
			
			// aapt resource value: 0x7F0A084C
			public const int txtPortPositionDescriptionFT = 2131363916;
			
			// aapt resource value: 0x7F0A084D
			public const int txtPortPositionStateFT = 2131363917;
			
			// aapt resource value: 0x7F0A084E
			public const int txtPortProfileDesc = 2131363918;
			
			// aapt resource value: 0x7F0A084F
			public const int txtPortProfileState = 2131363919;
			
			// aapt resource value: 0x7F0A0850
			public const int txtPortStandardDescriptionFT = 2131363920;
			
			// aapt resource value: 0x7F0A0851
			public const int txtPortStandardStateFT = 2131363921;
			
			// aapt resource value: 0x7F0A0852
			public const int txtPortStdDesc = 2131363922;
			
			// aapt resource value: 0x7F0A0853
			public const int txtPortStdState = 2131363923;
			
			// aapt resource value: 0x7F0A0854
			public const int txtPriceP = 2131363924;
			
			// aapt resource value: 0x7F0A0855
			public const int txtProfileDescriptionFT = 2131363925;
			
			// aapt resource value: 0x7F0A0856
			public const int txtProfileStateFT = 2131363926;
			
			// aapt resource value: 0x7F0A0857
			public const int txtSFEC_Code = 2131363927;
			
			// aapt resource value: 0x7F0A0858
			public const int txtSFEC_DateCheck = 2131363928;
			
			// aapt resource value: 0x7F0A0859
			public const int txtSFEC_R1 = 2131363929;
			
			// aapt resource value: 0x7F0A085A
			public const int txtSFEC_R2 = 2131363930;
			
			// aapt resource value: 0x7F0A085B
			public const int txtSFEC_R3 = 2131363931;
			
			// aapt resource value: 0x7F0A085C
			public const int txtSFEC_R4 = 2131363932;
			
			// aapt resource value: 0x7F0A085D
			public const int txtSFEC_R5 = 2131363933;
			
			// aapt resource value: 0x7F0A085E
			public const int txtSFEC_R6 = 2131363934;
			
			// aapt resource value: 0x7F0A085F
			public const int txtSFEC_TimeCheck = 2131363935;
			
			// aapt resource value: 0x7F0A0860
			public const int txtSFEC_UserCheck = 2131363936;
			
			// aapt resource value: 0x7F0A0861
			public const int txtShopPhone = 2131363937;
			
			// aapt resource value: 0x7F0A0862
			public const int txtShopTimeOpen = 2131363938;
			
			// aapt resource value: 0x7F0A0863
			public const int txtSrNo = 2131363939;
			
			// aapt resource value: 0x7F0A0864
			public const int txtSubscribeTitleEN = 2131363940;
			
			// aapt resource value: 0x7F0A0865
			public const int txtSumAll = 2131363941;
			
			// aapt resource value: 0x7F0A0866
			public const int txtSumFound = 2131363942;
			
			// aapt resource value: 0x7F0A0867
			public const int txtSumNotFound = 2131363943;
			
			// aapt resource value: 0x7F0A0868
			public const int txtSumNull = 2131363944;
			
			// aapt resource value: 0x7F0A0869
			public const int txtTagNumberReceiveAsset = 2131363945;
			
			// aapt resource value: 0x7F0A086A
			public const int txtTempOBBill_OBT = 2131363946;
			
			// aapt resource value: 0x7F0A086B
			public const int txtTempUserInsert_OBT = 2131363947;
			
			// aapt resource value: 0x7F0A086C
			public const int txtTimePicker = 2131363948;
			
			// aapt resource value: 0x7F0A086D
			public const int txtToTal = 2131363949;
			
			// aapt resource value: 0x7F0A086E
			public const int txtUsage = 2131363950;
			
			// aapt resource value: 0x7F0A086F
			public const int txtUserinsertname_OBT = 2131363951;
			
			// aapt resource value: 0x7F0A0870
			public const int txtVal1 = 2131363952;
			
			// aapt resource value: 0x7F0A0871
			public const int txtVal2 = 2131363953;
			
			// aapt resource value: 0x7F0A0872
			public const int txtVal3 = 2131363954;
			
			// aapt resource value: 0x7F0A0873
			public const int txtVal4 = 2131363955;
			
			// aapt resource value: 0x7F0A0874
			public const int txtVal7 = 2131363956;
			
			// aapt resource value: 0x7F0A0875
			public const int txtViewAppointDate = 2131363957;
			
			// aapt resource value: 0x7F0A0876
			public const int txtViewAppointTime = 2131363958;
			
			// aapt resource value: 0x7F0A0877
			public const int txtViewDummy = 2131363959;
			
			// aapt resource value: 0x7F0A0878
			public const int txtViewFullName = 2131363960;
			
			// aapt resource value: 0x7F0A0879
			public const int txtViewGPSAddress = 2131363961;
			
			// aapt resource value: 0x7F0A087A
			public const int txtViewGPSDriver = 2131363962;
			
			// aapt resource value: 0x7F0A087B
			public const int txtViewGPSImeNumber = 2131363963;
			
			// aapt resource value: 0x7F0A087C
			public const int txtViewGPSLat = 2131363964;
			
			// aapt resource value: 0x7F0A087D
			public const int txtViewGPSLng = 2131363965;
			
			// aapt resource value: 0x7F0A087E
			public const int txtViewGPSSimNum = 2131363966;
			
			// aapt resource value: 0x7F0A087F
			public const int txtViewGPSSpeed = 2131363967;
			
			// aapt resource value: 0x7F0A0880
			public const int txtViewGPSStatus = 2131363968;
			
			// aapt resource value: 0x7F0A0881
			public const int txtViewGPSTime = 2131363969;
			
			// aapt resource value: 0x7F0A0882
			public const int txtViewIsRead = 2131363970;
			
			// aapt resource value: 0x7F0A0883
			public const int txtViewLocationCode = 2131363971;
			
			// aapt resource value: 0x7F0A0884
			public const int txtViewMessage = 2131363972;
			
			// aapt resource value: 0x7F0A0885
			public const int txtViewPackage = 2131363973;
			
			// aapt resource value: 0x7F0A0886
			public const int txtViewQREmpNameProfile = 2131363974;
			
			// aapt resource value: 0x7F0A0887
			public const int txtViewQREmpNoProfile = 2131363975;
			
			// aapt resource value: 0x7F0A0888
			public const int txtViewSATagNotFound = 2131363976;
			
			// aapt resource value: 0x7F0A0889
			public const int txtViewSubPaid = 2131363977;
			
			// aapt resource value: 0x7F0A088A
			public const int txtViewTel = 2131363978;
			
			// aapt resource value: 0x7F0A088B
			public const int txtViewTitle = 2131363979;
			
			// aapt resource value: 0x7F0A088C
			public const int txtViewdistance = 2131363980;
			
			// aapt resource value: 0x7F0A088D
			public const int txtViewteam = 2131363981;
			
			// aapt resource value: 0x7F0A088E
			public const int txtWhiteLabel_OBT = 2131363982;
			
			// aapt resource value: 0x7F0A088F
			public const int txt_ChannelDescription = 2131363983;
			
			// aapt resource value: 0x7F0A0890
			public const int txt_ChannelOwner = 2131363984;
			
			// aapt resource value: 0x7F0A0891
			public const int txt_ContactNo = 2131363985;
			
			// aapt resource value: 0x7F0A0892
			public const int txt_HospitalAddress = 2131363986;
			
			// aapt resource value: 0x7F0A0893
			public const int txt_HospitalName = 2131363987;
			
			// aapt resource value: 0x7F0A0894
			public const int txt_Hospital_Name = 2131363988;
			
			// aapt resource value: 0x7F0A0895
			public const int txt_Potential = 2131363989;
			
			// aapt resource value: 0x7F0A0896
			public const int txt_Province = 2131363990;
			
			// aapt resource value: 0x7F0A0897
			public const int txt_Remark = 2131363991;
			
			// aapt resource value: 0x7F0A0898
			public const int txt_Route = 2131363992;
			
			// aapt resource value: 0x7F0A0899
			public const int txt_WorkType = 2131363993;
			
			// aapt resource value: 0x7F0A089A
			public const int txt_a_val = 2131363994;
			
			// aapt resource value: 0x7F0A089B
			public const int txt_account_num = 2131363995;
			
			// aapt resource value: 0x7F0A089C
			public const int txt_alert_count = 2131363996;
			
			// aapt resource value: 0x7F0A089D
			public const int txt_c_val = 2131363997;
			
			// aapt resource value: 0x7F0A089E
			public const int txt_channelID = 2131363998;
			
			// aapt resource value: 0x7F0A089F
			public const int txt_channelName = 2131363999;
			
			// aapt resource value: 0x7F0A08A0
			public const int txt_description = 2131364000;
			
			// aapt resource value: 0x7F0A08A1
			public const int txt_detail = 2131364001;
			
			// aapt resource value: 0x7F0A08A2
			public const int txt_dsp = 2131364002;
			
			// aapt resource value: 0x7F0A08A3
			public const int txt_gpon = 2131364003;
			
			// aapt resource value: 0x7F0A08A4
			public const int txt_gpon_title = 2131364004;
			
			// aapt resource value: 0x7F0A08A5
			public const int txt_licensePlate = 2131364005;
			
			// aapt resource value: 0x7F0A08A6
			public const int txt_location = 2131364006;
			
			// aapt resource value: 0x7F0A08A7
			public const int txt_p_val = 2131364007;
			
			// aapt resource value: 0x7F0A08A8
			public const int txt_pin = 2131364008;
			
			// aapt resource value: 0x7F0A08A9
			public const int txt_pin_acc_name = 2131364009;
			
			// aapt resource value: 0x7F0A08AA
			public const int txt_plate = 2131364010;
			
			// aapt resource value: 0x7F0A08AB
			public const int txt_port = 2131364011;
			
			// aapt resource value: 0x7F0A08AC
			public const int txt_r_val = 2131364012;
			
			// aapt resource value: 0x7F0A08AD
			public const int txt_status = 2131364013;
			
			// aapt resource value: 0x7F0A08AE
			public const int txt_subscribeTitleEN = 2131364014;
			
			// aapt resource value: 0x7F0A08AF
			public const int txt_team = 2131364015;
			
			// aapt resource value: 0x7F0A08B0
			public const int txt_txt_olt_power = 2131364016;
			
			// aapt resource value: 0x7F0A08B1
			public const int txt_workType = 2131364017;
			
			// aapt resource value: 0x7F0A08B2
			public const int txtchannelOwner = 2131364018;
			
			// aapt resource value: 0x7F0A08B3
			public const int txtview_contactTel = 2131364019;
			
			// aapt resource value: 0x7F0A08B4
			public const int txtview_dashboad_fullname = 2131364020;
			
			// aapt resource value: 0x7F0A08B5
			public const int txtview_distance = 2131364021;
			
			// aapt resource value: 0x7F0A08B6
			public const int txtview_locationCode = 2131364022;
			
			// aapt resource value: 0x7F0A08B7
			public const int txtview_package = 2131364023;
			
			// aapt resource value: 0x7F0A08B8
			public const int txtview_symptom = 2131364024;
			
			// aapt resource value: 0x7F0A08B9
			public const int viewOBDateOilFill = 2131364025;
			
			// aapt resource value: 0x7F0A08BA
			public const int viewOBNameDiv = 2131364026;
			
			// aapt resource value: 0x7F0A08BB
			public const int viewOBOwner = 2131364027;
			
			// aapt resource value: 0x7F0A08BC
			public const int viewOBProvince = 2131364028;
			
			// aapt resource value: 0x7F0A08BD
			public const int viewOBWhitelabel = 2131364029;
			
			// aapt resource value: 0x7F0A08BE
			public const int viewPager = 2131364030;
			
			// aapt resource value: 0x7F0A08BF
			public const int vwDisconnectCount = 2131364031;
			
			// aapt resource value: 0x7F0A08C0
			public const int vwDisconnectDate = 2131364032;
			
			// aapt resource value: 0x7F0A08C1
			public const int vwLastScan = 2131364033;
			
			// aapt resource value: 0x7F0A08C2
			public const int vwLineLaserDesc1 = 2131364034;
			
			// aapt resource value: 0x7F0A08C3
			public const int vwLineLaserDesc2 = 2131364035;
			
			// aapt resource value: 0x7F0A08C4
			public const int vwLineLaserState = 2131364036;
			
			// aapt resource value: 0x7F0A08C5
			public const int vwLineModuleDesc1 = 2131364037;
			
			// aapt resource value: 0x7F0A08C6
			public const int vwLineModuleDesc2 = 2131364038;
			
			// aapt resource value: 0x7F0A08C7
			public const int vwLineOLTRxDesc1 = 2131364039;
			
			// aapt resource value: 0x7F0A08C8
			public const int vwLineOLTRxDesc2 = 2131364040;
			
			// aapt resource value: 0x7F0A08C9
			public const int vwLineOLTRxState = 2131364041;
			
			// aapt resource value: 0x7F0A08CA
			public const int vwLineOLTTxDesc1 = 2131364042;
			
			// aapt resource value: 0x7F0A08CB
			public const int vwLineOLTTxDesc2 = 2131364043;
			
			// aapt resource value: 0x7F0A08CC
			public const int vwLineOLTTxState = 2131364044;
			
			// aapt resource value: 0x7F0A08CD
			public const int vwLineRxPowerDesc1 = 2131364045;
			
			// aapt resource value: 0x7F0A08CE
			public const int vwLineRxPowerDesc2 = 2131364046;
			
			// aapt resource value: 0x7F0A08CF
			public const int vwLineRxPowerState = 2131364047;
			
			// aapt resource value: 0x7F0A08D0
			public const int vwLineSubTypeDesc1 = 2131364048;
			
			// aapt resource value: 0x7F0A08D1
			public const int vwLineSubTypeDesc2 = 2131364049;
			
			// aapt resource value: 0x7F0A08D2
			public const int vwLineTempDesc1 = 2131364050;
			
			// aapt resource value: 0x7F0A08D3
			public const int vwLineTempDesc2 = 2131364051;
			
			// aapt resource value: 0x7F0A08D4
			public const int vwLineTempState = 2131364052;
			
			// aapt resource value: 0x7F0A08D5
			public const int vwLineTxPowerDesc1 = 2131364053;
			
			// aapt resource value: 0x7F0A08D6
			public const int vwLineTxPowerDesc2 = 2131364054;
			
			// aapt resource value: 0x7F0A08D7
			public const int vwLineTxPowerState = 2131364055;
			
			// aapt resource value: 0x7F0A08D8
			public const int vwLineVendorDesc1 = 2131364056;
			
			// aapt resource value: 0x7F0A08D9
			public const int vwLineVendorDesc2 = 2131364057;
			
			// aapt resource value: 0x7F0A08DA
			public const int vwLineVolDesc1 = 2131364058;
			
			// aapt resource value: 0x7F0A08DB
			public const int vwLineVolDesc2 = 2131364059;
			
			// aapt resource value: 0x7F0A08DC
			public const int vwLineVolState = 2131364060;
			
			// aapt resource value: 0x7F0A08DD
			public const int webview_forgotpin = 2131364061;
			
			// aapt resource value: 0x7F0A08DE
			public const int workGroup = 2131364062;
			
			// aapt resource value: 0x7F0A08DF
			public const int zxingscanf = 2131364063;
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7F0D0115
			public const int ASV_Tag = 2131558677;
			
			// aapt resource value: 0x7F0D0116
			public const int AVSCheck = 2131558678;
			
			// aapt resource value: 0x7F0D0117
			public const int AVSFilter = 2131558679;
			
			// aapt resource value: 0x7F0D0118
			public const int AccidentInsert = 2131558680;
			
			// aapt resource value: 0x7F0D0119
			public const int AccidentMenu = 2131558681;
			
			// aapt resource value: 0x7F0D011A
			public const int CMSent = 2131558682;
			
			// aapt resource value: 0x7F0D011B
			public const int CarAccident_InboxItemRow = 2131558683;
			
			// aapt resource value: 0x7F0D011C
			public const int CarInspectionActivity = 2131558684;
			
			// aapt resource value: 0x7F0D011D
			public const int CarInspectionListRows = 2131558685;
			
			// aapt resource value: 0x7F0D011E
			public const int CarOilBill = 2131558686;
			
			// aapt resource value: 0x7F0D011F
			public const int Car_GPS = 2131558687;
			
			// aapt resource value: 0x7F0D0120
			public const int ChannelStandardListFragment = 2131558688;
			
			// aapt resource value: 0x7F0D0121
			public const int Common_Recycleview = 2131558689;
			
			// aapt resource value: 0x7F0D0122
			public const int CreateFaultDetailWIndowGMap = 2131558690;
			
			// aapt resource value: 0x7F0D0123
			public const int CustomView_autoComp_ContactDetail = 2131558691;
			
			// aapt resource value: 0x7F0D0124
			public const int CustomerInfoSearch = 2131558692;
			
			// aapt resource value: 0x7F0D0125
			public const int DialogMoreChannelLayout = 2131558693;
			
			// aapt resource value: 0x7F0D0126
			public const int FragmentNetworkContent = 2131558694;
			
			// aapt resource value: 0x7F0D0127
			public const int FragmentNetworkPerformanceFTTxContent = 2131558695;
			
			// aapt resource value: 0x7F0D0128
			public const int FragmentRadius = 2131558696;
			
			// aapt resource value: 0x7F0D0129
			public const int FragmentRadiusListContent = 2131558697;
			
			// aapt resource value: 0x7F0D012A
			public const int GenericRecyclerViewLayout = 2131558698;
			
			// aapt resource value: 0x7F0D012B
			public const int GoProImageLayout = 2131558699;
			
			// aapt resource value: 0x7F0D012C
			public const int ImagePreview = 2131558700;
			
			// aapt resource value: 0x7F0D012D
			public const int InboxListViewHolder = 2131558701;
			
			// aapt resource value: 0x7F0D012E
			public const int InstallMap_Fragment = 2131558702;
			
			// aapt resource value: 0x7F0D012F
			public const int JPMSummary = 2131558703;
			
			// aapt resource value: 0x7F0D0130
			public const int Loading_Indicator = 2131558704;
			
			// aapt resource value: 0x7F0D0131
			public const int ModifiedDeviceLayout = 2131558705;
			
			// aapt resource value: 0x7F0D0132
			public const int ModifiedDeviceLayoutInit = 2131558706;
			
			// aapt resource value: 0x7F0D0133
			public const int NaUserSetting = 2131558707;
			
			// aapt resource value: 0x7F0D0134
			public const int OCSMyOrderDestinationRowLayout = 2131558708;
			
			// aapt resource value: 0x7F0D0135
			public const int OilBillList_row = 2131558709;
			
			// aapt resource value: 0x7F0D0136
			public const int PIMRowSearchEmployee = 2131558710;
			
			// aapt resource value: 0x7F0D0137
			public const int PageRequestInstallDetail = 2131558711;
			
			// aapt resource value: 0x7F0D0138
			public const int PickupTank = 2131558712;
			
			// aapt resource value: 0x7F0D0139
			public const int RDialogPicFullScreen = 2131558713;
			
			// aapt resource value: 0x7F0D013A
			public const int RONetworkInfoDetail = 2131558714;
			
			// aapt resource value: 0x7F0D013B
			public const int RecyclerViewPage = 2131558715;
			
			// aapt resource value: 0x7F0D013C
			public const int SafetyFireExtinguisherDetail = 2131558716;
			
			// aapt resource value: 0x7F0D013D
			public const int SafetyFireExtinguisherLayout = 2131558717;
			
			// aapt resource value: 0x7F0D013E
			public const int Safety_FireExtinguisher_History = 2131558718;
			
			// aapt resource value: 0x7F0D013F
			public const int Safety_Main = 2131558719;
			
			// aapt resource value: 0x7F0D0140
			public const int Safety_VehicleHistory_card_view = 2131558720;
			
			// aapt resource value: 0x7F0D0141
			public const int SubscribeLayout = 2131558721;
			
			// aapt resource value: 0x7F0D0142
			public const int SubscribeLayoutMore = 2131558722;
			
			// aapt resource value: 0x7F0D0143
			public const int SubscribeToolCardView = 2131558723;
			
			// aapt resource value: 0x7F0D0144
			public const int TU_FaultMapPage = 2131558724;
			
			// aapt resource value: 0x7F0D0145
			public const int TableTextViewLayout = 2131558725;
			
			// aapt resource value: 0x7F0D0146
			public const int TableViewLayout = 2131558726;
			
			// aapt resource value: 0x7F0D0147
			public const int TimePickerNewLayout = 2131558727;
			
			// aapt resource value: 0x7F0D0148
			public const int ToEmpCheckLogin_WVbackup = 2131558728;
			
			// aapt resource value: 0x7F0D0149
			public const int UnderConstruction = 2131558729;
			
			// aapt resource value: 0x7F0D014A
			public const int WindowLayout = 2131558730;
			
			// aapt resource value: 0x7F0D014B
			public const int WindowShopLayout = 2131558731;
			
			// aapt resource value: 0x7F0D014C
			public const int aam_asset = 2131558732;
			
			// aapt resource value: 0x7F0D014D
			public const int aam_asset_item = 2131558733;
			
			// aapt resource value: 0x7F0D014E
			public const int activity_avs_menu = 2131558734;
			
			// aapt resource value: 0x7F0D014F
			public const int activity_carinspection_check = 2131558735;
			
			// aapt resource value: 0x7F0D0150
			public const int activity_fault_list_by_location_code = 2131558736;
			
			// aapt resource value: 0x7F0D0151
			public const int activity_history = 2131558737;
			
			// aapt resource value: 0x7F0D0152
			public const int activity_home = 2131558738;
			
			// aapt resource value: 0x7F0D0153
			public const int activity_main_favorite_tools = 2131558739;
			
			// aapt resource value: 0x7F0D0154
			public const int activity_main_getlocation = 2131558740;
			
			// aapt resource value: 0x7F0D0155
			public const int activity_my_menu = 2131558741;
			
			// aapt resource value: 0x7F0D0156
			public const int activity_network_viewer = 2131558742;
			
			// aapt resource value: 0x7F0D0157
			public const int activity_page_hospital = 2131558743;
			
			// aapt resource value: 0x7F0D0158
			public const int activity_uploadpicemployee = 2131558744;
			
			// aapt resource value: 0x7F0D0159
			public const int avs_check_found = 2131558745;
			
			// aapt resource value: 0x7F0D015A
			public const int avs_list_row = 2131558746;
			
			// aapt resource value: 0x7F0D015B
			public const int carinspection_history = 2131558747;
			
			// aapt resource value: 0x7F0D015C
			public const int carinspection_history_row_items = 2131558748;
			
			// aapt resource value: 0x7F0D015D
			public const int carinspection_menu = 2131558749;
			
			// aapt resource value: 0x7F0D015E
			public const int change_password_activity = 2131558750;
			
			// aapt resource value: 0x7F0D015F
			public const int content_OCSMyOrderSale = 2131558751;
			
			// aapt resource value: 0x7F0D0160
			public const int cropimage = 2131558752;
			
			// aapt resource value: 0x7F0D0161
			public const int custom_info_contents_hospital = 2131558753;
			
			// aapt resource value: 0x7F0D0162
			public const int customdialog = 2131558754;
			
			// aapt resource value: 0x7F0D0163
			public const int customer_info_list = 2131558755;
			
			// aapt resource value: 0x7F0D0164
			public const int dashboard_item2_main_tools = 2131558756;
			
			// aapt resource value: 0x7F0D0165
			public const int date_picker_dl = 2131558757;
			
			// aapt resource value: 0x7F0D0166
			public const int detail_customerinfo_fragment_details = 2131558758;
			
			// aapt resource value: 0x7F0D0167
			public const int detail_customerinfo_fragment_lineperformance = 2131558759;
			
			// aapt resource value: 0x7F0D0168
			public const int devicelogin = 2131558760;
			
			// aapt resource value: 0x7F0D0169
			public const int dialog_avs_filter = 2131558761;
			
			// aapt resource value: 0x7F0D016A
			public const int dialog_qrassets_upload = 2131558762;
			
			// aapt resource value: 0x7F0D016B
			public const int dialog_selection_image = 2131558763;
			
			// aapt resource value: 0x7F0D016C
			public const int dialognetwork_employeelistview = 2131558764;
			
			// aapt resource value: 0x7F0D016D
			public const int dialognetwork_filter = 2131558765;
			
			// aapt resource value: 0x7F0D016E
			public const int dialogocsfilter = 2131558766;
			
			// aapt resource value: 0x7F0D016F
			public const int fault_line_performance = 2131558767;
			
			// aapt resource value: 0x7F0D0170
			public const int fault_line_performanceFTTx = 2131558768;
			
			// aapt resource value: 0x7F0D0171
			public const int frag_car_insp_pg1 = 2131558769;
			
			// aapt resource value: 0x7F0D0172
			public const int frag_car_inspection_part2 = 2131558770;
			
			// aapt resource value: 0x7F0D0173
			public const int fragment_accident_recommend = 2131558771;
			
			// aapt resource value: 0x7F0D0174
			public const int fragment_hospital = 2131558772;
			
			// aapt resource value: 0x7F0D0175
			public const int fragment_hospital_listitem = 2131558773;
			
			// aapt resource value: 0x7F0D0176
			public const int fragment_hospital_mapitem = 2131558774;
			
			// aapt resource value: 0x7F0D0177
			public const int fragment_hospital_mapitem_info = 2131558775;
			
			// aapt resource value: 0x7F0D0178
			public const int fragment_map_tpc = 2131558776;
			
			// aapt resource value: 0x7F0D0179
			public const int fragment_panel_fault_marker_defination = 2131558777;
			
			// aapt resource value: 0x7F0D017A
			public const int fragment_product_list = 2131558778;
			
			// aapt resource value: 0x7F0D017B
			public const int goProPreviewImage = 2131558779;
			
			// aapt resource value: 0x7F0D017C
			public const int inboxlist_fragment = 2131558780;
			
			// aapt resource value: 0x7F0D017D
			public const int installationlist_fragment = 2131558781;
			
			// aapt resource value: 0x7F0D017E
			public const int installlistviewholder = 2131558782;
			
			// aapt resource value: 0x7F0D017F
			public const int item_SubscribeList_toolsubscribe = 2131558783;
			
			// aapt resource value: 0x7F0D0180
			public const int item_loading_ctivityrow = 2131558784;
			
			// aapt resource value: 0x7F0D0181
			public const int lay_pimmenu = 2131558785;
			
			// aapt resource value: 0x7F0D0182
			public const int layoutMainV2InstallRecyclerView = 2131558786;
			
			// aapt resource value: 0x7F0D0183
			public const int layoutPage_TUFaultListMap = 2131558787;
			
			// aapt resource value: 0x7F0D0184
			public const int list_content = 2131558788;
			
			// aapt resource value: 0x7F0D0185
			public const int list_content_old = 2131558789;
			
			// aapt resource value: 0x7F0D0186
			public const int list_tpc = 2131558790;
			
			// aapt resource value: 0x7F0D0187
			public const int loader_layout = 2131558791;
			
			// aapt resource value: 0x7F0D0188
			public const int loading = 2131558792;
			
			// aapt resource value: 0x7F0D0189
			public const int loading_item = 2131558793;
			
			// aapt resource value: 0x7F0D018A
			public const int loading_view = 2131558794;
			
			// aapt resource value: 0x7F0D018B
			public const int marker_item_tpc = 2131558795;
			
			// aapt resource value: 0x7F0D018C
			public const int mobile_carinspection_part3 = 2131558796;
			
			// aapt resource value: 0x7F0D018D
			public const int mobile_gopropopup = 2131558797;
			
			// aapt resource value: 0x7F0D018E
			public const int myCustomerProfile = 2131558798;
			
			// aapt resource value: 0x7F0D018F
			public const int my_order = 2131558799;
			
			// aapt resource value: 0x7F0D0190
			public const int my_order_2 = 2131558800;
			
			// aapt resource value: 0x7F0D0191
			public const int networkCustomerinfo_row = 2131558801;
			
			// aapt resource value: 0x7F0D0192
			public const int network_info = 2131558802;
			
			// aapt resource value: 0x7F0D0193
			public const int network_info_dsp = 2131558803;
			
			// aapt resource value: 0x7F0D0194
			public const int network_info_gpon_listitem = 2131558804;
			
			// aapt resource value: 0x7F0D0195
			public const int networkinfocustomer = 2131558805;
			
			// aapt resource value: 0x7F0D0196
			public const int ocs_coordinator_list = 2131558806;
			
			// aapt resource value: 0x7F0D0197
			public const int ocs_coordinator_preview = 2131558807;
			
			// aapt resource value: 0x7F0D0198
			public const int ocs_menu = 2131558808;
			
			// aapt resource value: 0x7F0D0199
			public const int orders_list_menu = 2131558809;
			
			// aapt resource value: 0x7F0D019A
			public const int package_big_fragment = 2131558810;
			
			// aapt resource value: 0x7F0D019B
			public const int page_inbox = 2131558811;
			
			// aapt resource value: 0x7F0D019C
			public const int page_product = 2131558812;
			
			// aapt resource value: 0x7F0D019D
			public const int panel_oil_bill_image_layout = 2131558813;
			
			// aapt resource value: 0x7F0D019E
			public const int panel_safety_fire_extinguisher_recommend_layout = 2131558814;
			
			// aapt resource value: 0x7F0D019F
			public const int pimitemrecyclerview = 2131558815;
			
			// aapt resource value: 0x7F0D01A0
			public const int pimlistviewconfirm = 2131558816;
			
			// aapt resource value: 0x7F0D01A1
			public const int pimrefill = 2131558817;
			
			// aapt resource value: 0x7F0D01A2
			public const int pimregisteredit = 2131558818;
			
			// aapt resource value: 0x7F0D01A3
			public const int pimsearchrecyclerview = 2131558819;
			
			// aapt resource value: 0x7F0D01A4
			public const int pimtransfer = 2131558820;
			
			// aapt resource value: 0x7F0D01A5
			public const int pimuse = 2131558821;
			
			// aapt resource value: 0x7F0D01A6
			public const int progressItem = 2131558822;
			
			// aapt resource value: 0x7F0D01A7
			public const int rc_customerinfo_debtfollow_list = 2131558823;
			
			// aapt resource value: 0x7F0D01A8
			public const int rc_customerinfo_debtfollow_listitem = 2131558824;
			
			// aapt resource value: 0x7F0D01A9
			public const int rc_customerinfo_invoice_list = 2131558825;
			
			// aapt resource value: 0x7F0D01AA
			public const int rc_customerinfo_invoice_listitem = 2131558826;
			
			// aapt resource value: 0x7F0D01AB
			public const int receiveqrphoto = 2131558827;
			
			// aapt resource value: 0x7F0D01AC
			public const int recyclerview = 2131558828;
			
			// aapt resource value: 0x7F0D01AD
			public const int recyclerview_list = 2131558829;
			
			// aapt resource value: 0x7F0D01AE
			public const int repair_item_list = 2131558830;
			
			// aapt resource value: 0x7F0D01AF
			public const int row_car_accident_list = 2131558831;
			
			// aapt resource value: 0x7F0D01B0
			public const int row_history = 2131558832;
			
			// aapt resource value: 0x7F0D01B1
			public const int row_inbox_list = 2131558833;
			
			// aapt resource value: 0x7F0D01B2
			public const int row_loading = 2131558834;
			
			// aapt resource value: 0x7F0D01B3
			public const int rv_faultfragment = 2131558835;
			
			// aapt resource value: 0x7F0D01B4
			public const int safetyFireExtinguisherCheck = 2131558836;
			
			// aapt resource value: 0x7F0D01B5
			public const int select_new_customer_recycleview_row = 2131558837;
			
			// aapt resource value: 0x7F0D01B6
			public const int setting = 2131558838;
			
			// aapt resource value: 0x7F0D01B7
			public const int spinner_item = 2131558839;
			
			// aapt resource value: 0x7F0D01B8
			public const int spinner_item_l = 2131558840;
			
			// aapt resource value: 0x7F0D01B9
			public const int subscribeTool = 2131558841;
			
			// aapt resource value: 0x7F0D01BA
			public const int tpc = 2131558842;
			
			// aapt resource value: 0x7F0D01BB
			public const int tpc_fault_list = 2131558843;
			
			// aapt resource value: 0x7F0D01BC
			public const int transbox_items = 2131558844;
			
			// aapt resource value: 0x7F0D01BD
			public const int webview_forgotpin = 2131558845;
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7F0E0019
			public const int PutSearchOnly = 2131623961;
			
			// aapt resource value: 0x7F0E001A
			public const int action_refresh = 2131623962;
			
			// aapt resource value: 0x7F0E001B
			public const int activity_network_viewer = 2131623963;
			
			// aapt resource value: 0x7F0E001C
			public const int custonerinfo_menu = 2131623964;
			
			// aapt resource value: 0x7F0E001D
			public const int faultsubmenu = 2131623965;
			
			// aapt resource value: 0x7F0E001E
			public const int location_searchmenu = 2131623966;
			
			// aapt resource value: 0x7F0E001F
			public const int map_search_title = 2131623967;
			
			// aapt resource value: 0x7F0E0020
			public const int menu_filter_search = 2131623968;
			
			// aapt resource value: 0x7F0E0021
			public const int menu_search = 2131623969;
			
			// aapt resource value: 0x7F0E0022
			public const int menu_search_common = 2131623970;
			
			// aapt resource value: 0x7F0E0023
			public const int my_action_menu = 2131623971;
			
			// aapt resource value: 0x7F0E0024
			public const int ocs_coordinator_menu = 2131623972;
			
			// aapt resource value: 0x7F0E0025
			public const int put_search = 2131623973;
			
			// aapt resource value: 0x7F0E0026
			public const int searchMenu = 2131623974;
			
			// aapt resource value: 0x7F0E0027
			public const int searchView = 2131623975;
			
			// aapt resource value: 0x7F0E0028
			public const int top_nav_search_menu = 2131623976;
			
			// aapt resource value: 0x7F0E0029
			public const int top_search_menu = 2131623977;
			
			// aapt resource value: 0x7F0E002A
			public const int topmenu = 2131623978;
		}
		
		public partial class Mipmap {
			
			// aapt resource value: 0x7F0F0003
			public const int baseline_arrow_back_white_24 = 2131689475;
			
			// aapt resource value: 0x7F0F0004
			public const int ic_arrow_back = 2131689476;
			
			// aapt resource value: 0x7F0F0005
			public const int ic_arrow_back_white = 2131689477;
			
			// aapt resource value: 0x7F0F0006
			public const int ic_arrow_left = 2131689478;
			
			// aapt resource value: 0x7F0F0007
			public const int ic_back = 2131689479;
			
			// aapt resource value: 0x7F0F0008
			public const int ic_back_arrow = 2131689480;
			
			// aapt resource value: 0x7F0F0009
			public const int icon_back_action = 2131689481;
			
			// aapt resource value: 0x7F0F000A
			public const int icons8_back_arrow_white = 2131689482;
			
			// aapt resource value: 0x7F0F000B
			public const int log_out_icon = 2131689483;
		}
		
		public partial class String {
			
			// aapt resource value: 0x7F110084
			public const int waitToClosed = 2131820676;
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7F120000
			public const int CustomDialogStyle = 2131886080;
			
			// aapt resource value: 0x7F120001
			public const int DialogAnimation = 2131886081;
			
			// aapt resource value: 0x7F120002
			public const int Dialog_Slideup = 2131886082;
			
			// aapt resource value: 0x7F120003
			public const int Dialog_Slideup_Fullscreen = 2131886083;
			
			// aapt resource value: 0x7F120004
			public const int FaultAppointIconDarkDialog = 2131886084;
			
			// aapt resource value: 0x7F120005
			public const int FullScreenDialogStyle = 2131886085;
			
			// aapt resource value: 0x7F120006
			public const int GrabBottomSheetDialogStyle = 2131886086;
			
			// aapt resource value: 0x7F120007
			public const int MyDialogTheme = 2131886087;
			
			// aapt resource value: 0x7F120008
			public const int dialog_animation = 2131886088;
			
			// aapt resource value: 0x7F120009
			public const int dialog_animation_2 = 2131886089;
			
			// aapt resource value: 0x7F12000A
			public const int dialogstyle = 2131886090;
		}
	}
}

#pragma warning disable 1591

namespace CynoRex.Droid
{
	/// <summary>Auto-generated container for embedded resources, layouts, and identifiers (ids).</summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		public partial class Id
		{
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
		}

		public class Integer
		{
			// aapt resource value: 0x7f0a0001
			public const int abc_config_activityDefaultDur = 2131296257;
			
			// aapt resource value: 0x7f0a0002
			public const int abc_config_activityShortDur = 2131296258;
			
			// aapt resource value: 0x7f0a0003
			public const int cancel_button_image_alpha = 2131296259;
			
			// aapt resource value: 0x7f0a0004
			public const int config_tooltipAnimTime = 2131296260;
			
			// aapt resource value: 0x7f0a0005
			public const int design_snackbar_text_max_lines = 2131296261;
			
			// aapt resource value: 0x7f0a0006
			public const int app_bar_elevation_anim_duration = 2131296262;
			
			// aapt resource value: 0x7f0a0007
			public const int bottom_sheet_slide_duration = 2131296263;
			
			// aapt resource value: 0x7f0a0000
			public const int google_play_services_version = 2131296256;
			
			// aapt resource value: 0x7f0a0008
			public const int hide_password_duration = 2131296264;
			
			// aapt resource value: 0x7f0a0009
			public const int show_password_duration = 2131296265;
			
			// aapt resource value: 0x7f0a000a
			public const int status_bar_notification_info_maxnum = 2131296266;
			
			// aapt resource value: 0x7f0a000b
			public const int default_circle_indicator_orientation = 2131296267;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Integer()
			{
			}
		}
		
		public partial class Layout
		{
			// aapt resource value: 0x7f030000
			public const int abc_action_bar_title_item = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abc_action_bar_up_container = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abc_action_menu_item_layout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int abc_action_menu_layout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int abc_action_mode_bar = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int abc_action_mode_close_item_material = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int abc_activity_chooser_view = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int abc_activity_chooser_view_list_item = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int abc_alert_dialog_button_bar_material = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abc_alert_dialog_material = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abc_alert_dialog_title_material = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abc_dialog_title_material = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abc_expanded_menu_layout = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abc_list_menu_item_checkbox = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abc_list_menu_item_icon = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abc_list_menu_item_layout = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abc_list_menu_item_radio = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abc_popup_menu_header_item_layout = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abc_popup_menu_item_layout = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abc_screen_content_include = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abc_screen_simple = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int abc_screen_simple_overlay_action_mode = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int abc_screen_toolbar = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int abc_search_dropdown_item_icons_2line = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int abc_search_view = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int abc_select_dialog_material = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int activity_forwardthreadpost = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int activity_homedashboard = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int activity_loginlayout = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int activity_main_fragment = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int activity_newthread = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int activity_threadpostreply = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int activity_userprofile = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int add_medicine = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int add_mydoctors = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int addcaption_img_layout = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int addcaptionview_layout = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int approval_connections_profile = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int compare_medicine_list_item = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int compare_offers_list_item = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int compare_view = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int confirm_order_details = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int confirm_order_medicine_list_item = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int confirm_order_otc_medicine_list_item = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int connections_layout = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int connections_others_profile = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int contactgrid_item = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int contacts_adapter_layout = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int contacts_adapter_list_item = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int coordinatorlayoutforPharmaProf = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int cropimage = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int custom_med_timings_list_item = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int design_bottom_navigation_item = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int design_bottom_sheet_dialog = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int design_layout_snackbar = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int design_layout_snackbar_include = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int design_layout_tab_icon = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int design_layout_tab_text = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int design_menu_item_action_area = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int design_navigation_item = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int design_navigation_item_header = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int design_navigation_item_separator = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int design_navigation_item_subheader = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int design_navigation_menu = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int design_navigation_menu_item = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int design_text_input_password_icon = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int dialog_achievements = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int dialog_boolfieldleft = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int dialog_boolfieldright = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int dialog_boolfieldsubleft = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int dialog_boolfieldsubright = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int dialog_button = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int dialog_datefield = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int dialog_fieldsetlabel = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int dialog_floatimage = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int dialog_html = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int dialog_labeldisclosure = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int dialog_labelfieldbelow = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int dialog_labelfieldright = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int dialog_multiline_labelfieldbelow = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int dialog_onofffieldright = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int dialog_panel = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int dialog_root = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int dialog_selectlist = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int dialog_selectlistfield = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int dialog_textarea = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int dialog_textfieldbelow = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int dialog_textfieldright = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int edit_addcontact = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int edit_address = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int edit_custom_timings_layout = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int edit_custom_timings_list_item = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int edit_medicine = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int edit_my_report = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int edit_user_doctorprofile = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int edit_user_profile = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int emergencies_layout = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int emergencycontactgrid_item = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int emergy_contactslistlayout = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int emergy_userdoctors_listlayout = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int empanelled_pharmacy_list_item = 2130903140;
			
			// aapt resource value: 0x7f030065
			public const int empanelled_pharmacy_list_layout = 2130903141;
			
			// aapt resource value: 0x7f030066
			public const int fai_listitem = 2130903142;
			
			// aapt resource value: 0x7f030067
			public const int fai_listlayout = 2130903143;
			
			// aapt resource value: 0x7f030068
			public const int fai_medilayout = 2130903144;
			
			// aapt resource value: 0x7f030069
			public const int fai_prelayout = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int fai_replayout = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int fai_rpm_listitem = 2130903147;
			
			// aapt resource value: 0x7f03006c
			public const int fai_rpmlayout = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int fai_viewlayout = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int favorites_list_item = 2130903150;
			
			// aapt resource value: 0x7f03006f
			public const int favorites_list_layout = 2130903151;
			
			// aapt resource value: 0x7f030070
			public const int feedback_layout = 2130903152;
			
			// aapt resource value: 0x7f030071
			public const int feedback_list_item = 2130903153;
			
			// aapt resource value: 0x7f030072
			public const int FirstView = 2130903154;
			
			// aapt resource value: 0x7f030073
			public const int forwarduserslist_item = 2130903155;
			
			// aapt resource value: 0x7f030074
			public const int fragment_navigation = 2130903156;
			
			// aapt resource value: 0x7f030075
			public const int fragment_navigation_header = 2130903157;
			
			// aapt resource value: 0x7f030076
			public const int fwd_reports_profile = 2130903158;
			
			// aapt resource value: 0x7f030077
			public const int fwdpresc_cb_list_layout = 2130903159;
			
			// aapt resource value: 0x7f030078
			public const int fwdprescription_view = 2130903160;
			
			// aapt resource value: 0x7f030079
			public const int fwdreports_list_item = 2130903161;
			
			// aapt resource value: 0x7f03007a
			public const int fwdreports_list_layout = 2130903162;
			
			// aapt resource value: 0x7f03007b
			public const int gallery_imageview_item = 2130903163;
			
			// aapt resource value: 0x7f03007c
			public const int health_profile = 2130903164;
			
			// aapt resource value: 0x7f03007d
			public const int healthistory_listitem = 2130903165;
			
			// aapt resource value: 0x7f03007e
			public const int horizontal_video_Image = 2130903166;
			
			// aapt resource value: 0x7f03007f
			public const int hp_view_allergy = 2130903167;
			
			// aapt resource value: 0x7f030080
			public const int hpv_allergies_item = 2130903168;
			
			// aapt resource value: 0x7f030081
			public const int hs_tab_custom_single = 2130903169;
			
			// aapt resource value: 0x7f030082
			public const int image_slider_list_item = 2130903170;
			
			// aapt resource value: 0x7f030083
			public const int image_sliderlayout = 2130903171;
			
			// aapt resource value: 0x7f030084
			public const int image_view_popup = 2130903172;
			
			// aapt resource value: 0x7f030085
			public const int itemspinner = 2130903173;
			
			// aapt resource value: 0x7f030086
			public const int layout_image_zoom_inout = 2130903174;
			
			// aapt resource value: 0x7f030087
			public const int Listview_for_textview = 2130903175;
			
			// aapt resource value: 0x7f030088
			public const int LoadingRelativeLayout = 2130903176;
			
			// aapt resource value: 0x7f030089
			public const int medicine_deliverie_layout = 2130903177;
			
			// aapt resource value: 0x7f03008a
			public const int medicine_delivery_offers = 2130903178;
			
			// aapt resource value: 0x7f03008b
			public const int medicine_delivery_profile_item = 2130903179;
			
			// aapt resource value: 0x7f03008c
			public const int medicine_digitize_list_item = 2130903180;
			
			// aapt resource value: 0x7f03008d
			public const int medicine_digitize_list_layout = 2130903181;
			
			// aapt resource value: 0x7f03008e
			public const int medicine_schedule_delivery_list_item = 2130903182;
			
			// aapt resource value: 0x7f03008f
			public const int medicine_view = 2130903183;
			
			// aapt resource value: 0x7f030090
			public const int medicines_layout = 2130903184;
			
			// aapt resource value: 0x7f030091
			public const int medicines_list_layout = 2130903185;
			
			// aapt resource value: 0x7f030092
			public const int medifeedba_listitem = 2130903186;
			
			// aapt resource value: 0x7f030093
			public const int medschedules_layout = 2130903187;
			
			// aapt resource value: 0x7f030094
			public const int mutuals_list_item = 2130903188;
			
			// aapt resource value: 0x7f030095
			public const int mvx_imageview_horz_list_item = 2130903189;
			
			// aapt resource value: 0x7f030096
			public const int my_doctors_profile = 2130903190;
			
			// aapt resource value: 0x7f030097
			public const int my_edit_prescriptions = 2130903191;
			
			// aapt resource value: 0x7f030098
			public const int my_med_layout = 2130903192;
			
			// aapt resource value: 0x7f030099
			public const int my_med_list_item = 2130903193;
			
			// aapt resource value: 0x7f03009a
			public const int my_med_view = 2130903194;
			
			// aapt resource value: 0x7f03009b
			public const int my_medicines_list_item = 2130903195;
			
			// aapt resource value: 0x7f03009c
			public const int my_new_prescriptions = 2130903196;
			
			// aapt resource value: 0x7f03009d
			public const int my_new_report = 2130903197;
			
			// aapt resource value: 0x7f03009e
			public const int my_new_schedule = 2130903198;
			
			// aapt resource value: 0x7f03009f
			public const int my_orders_list_layout = 2130903199;
			
			// aapt resource value: 0x7f0300a0
			public const int my_prescription_profile = 2130903200;
			
			// aapt resource value: 0x7f0300a1
			public const int my_prescriptions_layout = 2130903201;
			
			// aapt resource value: 0x7f0300a2
			public const int my_prescriptions_list_item = 2130903202;
			
			// aapt resource value: 0x7f0300a3
			public const int my_prescriptions_list_item_archieve = 2130903203;
			
			// aapt resource value: 0x7f0300a4
			public const int my_reorts_profile = 2130903204;
			
			// aapt resource value: 0x7f0300a5
			public const int my_reports_layout = 2130903205;
			
			// aapt resource value: 0x7f0300a6
			public const int my_reports_list_item = 2130903206;
			
			// aapt resource value: 0x7f0300a7
			public const int my_schedule_list_item = 2130903207;
			
			// aapt resource value: 0x7f0300a8
			public const int my_schmedli_item = 2130903208;
			
			// aapt resource value: 0x7f0300a9
			public const int mydoctorslist_item = 2130903209;
			
			// aapt resource value: 0x7f0300aa
			public const int mydp_address_list_item = 2130903210;
			
			// aapt resource value: 0x7f0300ab
			public const int mydp_associated_doctors_item = 2130903211;
			
			// aapt resource value: 0x7f0300ac
			public const int mydp_contacts_item = 2130903212;
			
			// aapt resource value: 0x7f0300ad
			public const int mydp_experience_item = 2130903213;
			
			// aapt resource value: 0x7f0300ae
			public const int mydp_qualification_item = 2130903214;
			
			// aapt resource value: 0x7f0300af
			public const int mydp_registration_item = 2130903215;
			
			// aapt resource value: 0x7f0300b0
			public const int mydp_specilization_item = 2130903216;
			
			// aapt resource value: 0x7f0300b1
			public const int myhealth_dashbord = 2130903217;
			
			// aapt resource value: 0x7f0300b2
			public const int myhealth_discussion_list_item = 2130903218;
			
			// aapt resource value: 0x7f0300b3
			public const int myhealth_inactive_list_item = 2130903219;
			
			// aapt resource value: 0x7f0300b4
			public const int myhealth_myself_list_item = 2130903220;
			
			// aapt resource value: 0x7f0300b5
			public const int myrecords_layout = 2130903221;
			
			// aapt resource value: 0x7f0300b6
			public const int myself_post_checkboxt_item = 2130903222;
			
			// aapt resource value: 0x7f0300b7
			public const int new_prescription = 2130903223;
			
			// aapt resource value: 0x7f0300b8
			public const int newmedschedules_layout = 2130903224;
			
			// aapt resource value: 0x7f0300b9
			public const int newthread_fwd_report_list_item = 2130903225;
			
			// aapt resource value: 0x7f0300ba
			public const int notifi_listitem = 2130903226;
			
			// aapt resource value: 0x7f0300bb
			public const int notification_action = 2130903227;
			
			// aapt resource value: 0x7f0300bc
			public const int notification_action_tombstone = 2130903228;
			
			// aapt resource value: 0x7f0300bd
			public const int notification_media_action = 2130903229;
			
			// aapt resource value: 0x7f0300be
			public const int notification_media_cancel_action = 2130903230;
			
			// aapt resource value: 0x7f0300bf
			public const int notification_template_big_media = 2130903231;
			
			// aapt resource value: 0x7f0300c0
			public const int notification_template_big_media_custom = 2130903232;
			
			// aapt resource value: 0x7f0300c1
			public const int notification_template_big_media_narrow = 2130903233;
			
			// aapt resource value: 0x7f0300c2
			public const int notification_template_big_media_narrow_custom = 2130903234;
			
			// aapt resource value: 0x7f0300c3
			public const int notification_template_custom_big = 2130903235;
			
			// aapt resource value: 0x7f0300c4
			public const int notification_template_icon_group = 2130903236;
			
			// aapt resource value: 0x7f0300c5
			public const int notification_template_lines_media = 2130903237;
			
			// aapt resource value: 0x7f0300c6
			public const int notification_template_media = 2130903238;
			
			// aapt resource value: 0x7f0300c7
			public const int notification_template_media_custom = 2130903239;
			
			// aapt resource value: 0x7f0300c8
			public const int notification_template_part_chronometer = 2130903240;
			
			// aapt resource value: 0x7f0300c9
			public const int notification_template_part_time = 2130903241;
			
			// aapt resource value: 0x7f0300ca
			public const int notifilist_layout = 2130903242;
			
			// aapt resource value: 0x7f0300cb
			public const int offers_list_item = 2130903243;
			
			// aapt resource value: 0x7f0300cc
			public const int OMfeedback_listlayout = 2130903244;
			
			// aapt resource value: 0x7f0300cd
			public const int order_list_item = 2130903245;
			
			// aapt resource value: 0x7f0300ce
			public const int order_list_layout = 2130903246;
			
			// aapt resource value: 0x7f0300cf
			public const int order_respond_details = 2130903247;
			
			// aapt resource value: 0x7f0300d0
			public const int order_respond_offers_list_item = 2130903248;
			
			// aapt resource value: 0x7f0300d1
			public const int order_respond_otc_medicine_list_item = 2130903249;
			
			// aapt resource value: 0x7f0300d2
			public const int order_respond_prescribed_medicine_list_item = 2130903250;
			
			// aapt resource value: 0x7f0300d3
			public const int ordered_summary_layout = 2130903251;
			
			// aapt resource value: 0x7f0300d4
			public const int ordersummary_layout = 2130903252;
			
			// aapt resource value: 0x7f0300d5
			public const int otc_list_item = 2130903253;
			
			// aapt resource value: 0x7f0300d6
			public const int others_connections_list__item = 2130903254;
			
			// aapt resource value: 0x7f0300d7
			public const int pendding_connections_layout = 2130903255;
			
			// aapt resource value: 0x7f0300d8
			public const int pending_closure_listitem = 2130903256;
			
			// aapt resource value: 0x7f0300d9
			public const int pending_connections_list_item = 2130903257;
			
			// aapt resource value: 0x7f0300da
			public const int pendings_feedback_listlayout = 2130903258;
			
			// aapt resource value: 0x7f0300db
			public const int pharmacy_profile = 2130903259;
			
			// aapt resource value: 0x7f0300dc
			public const int pharmacy_respond_layout = 2130903260;
			
			// aapt resource value: 0x7f0300dd
			public const int pharmacy_respond_list_item = 2130903261;
			
			// aapt resource value: 0x7f0300de
			public const int place_autocomplete_fragment = 2130903262;
			
			// aapt resource value: 0x7f0300df
			public const int place_autocomplete_item_powered_by_google = 2130903263;
			
			// aapt resource value: 0x7f0300e0
			public const int place_autocomplete_item_prediction = 2130903264;
			
			// aapt resource value: 0x7f0300e1
			public const int place_autocomplete_progress = 2130903265;
			
			// aapt resource value: 0x7f0300e2
			public const int place_of_practice_item = 2130903266;
			
			// aapt resource value: 0x7f0300e3
			public const int pop_invite_add_user = 2130903267;
			
			// aapt resource value: 0x7f0300e4
			public const int popup_add_allergies = 2130903268;
			
			// aapt resource value: 0x7f0300e5
			public const int popup_add_blood_pressure = 2130903269;
			
			// aapt resource value: 0x7f0300e6
			public const int popup_add_bmi = 2130903270;
			
			// aapt resource value: 0x7f0300e7
			public const int popup_add_cholestrol = 2130903271;
			
			// aapt resource value: 0x7f0300e8
			public const int popup_add_habits = 2130903272;
			
			// aapt resource value: 0x7f0300e9
			public const int popup_add_is_diabeties = 2130903273;
			
			// aapt resource value: 0x7f0300ea
			public const int popup_add_new_friend = 2130903274;
			
			// aapt resource value: 0x7f0300eb
			public const int popup_add_newdoctor = 2130903275;
			
			// aapt resource value: 0x7f0300ec
			public const int popup_add_otc_medicine = 2130903276;
			
			// aapt resource value: 0x7f0300ed
			public const int popup_add_to_favorites = 2130903277;
			
			// aapt resource value: 0x7f0300ee
			public const int popup_add_userdoctor = 2130903278;
			
			// aapt resource value: 0x7f0300ef
			public const int popup_addaddress = 2130903279;
			
			// aapt resource value: 0x7f0300f0
			public const int popup_addcontact = 2130903280;
			
			// aapt resource value: 0x7f0300f1
			public const int popup_addemergencycontact = 2130903281;
			
			// aapt resource value: 0x7f0300f2
			public const int popup_addmember = 2130903282;
			
			// aapt resource value: 0x7f0300f3
			public const int popup_attach_prescription = 2130903283;
			
			// aapt resource value: 0x7f0300f4
			public const int popup_audio_record = 2130903284;
			
			// aapt resource value: 0x7f0300f5
			public const int popup_bmi_history = 2130903285;
			
			// aapt resource value: 0x7f0300f6
			public const int popup_bp_history = 2130903286;
			
			// aapt resource value: 0x7f0300f7
			public const int popup_camera = 2130903287;
			
			// aapt resource value: 0x7f0300f8
			public const int popup_camera_options = 2130903288;
			
			// aapt resource value: 0x7f0300f9
			public const int popup_change_loginid = 2130903289;
			
			// aapt resource value: 0x7f0300fa
			public const int popup_change_pin = 2130903290;
			
			// aapt resource value: 0x7f0300fb
			public const int popup_cholestrol_history = 2130903291;
			
			// aapt resource value: 0x7f0300fc
			public const int popup_confirm_otc_medicine = 2130903292;
			
			// aapt resource value: 0x7f0300fd
			public const int popup_custom_timings = 2130903293;
			
			// aapt resource value: 0x7f0300fe
			public const int popup_diabeties_history = 2130903294;
			
			// aapt resource value: 0x7f0300ff
			public const int popup_discontinue_medicine = 2130903295;
			
			// aapt resource value: 0x7f030100
			public const int popup_docpoptime = 2130903296;
			
			// aapt resource value: 0x7f030101
			public const int popup_dpv_address = 2130903297;
			
			// aapt resource value: 0x7f030102
			public const int popup_dpv_alternate_contact_numbers = 2130903298;
			
			// aapt resource value: 0x7f030103
			public const int popup_dpv_associated_hospitals = 2130903299;
			
			// aapt resource value: 0x7f030104
			public const int popup_dpv_experience = 2130903300;
			
			// aapt resource value: 0x7f030105
			public const int popup_dpv_medical_council_registration = 2130903301;
			
			// aapt resource value: 0x7f030106
			public const int popup_dpv_qualification = 2130903302;
			
			// aapt resource value: 0x7f030107
			public const int popup_dpv_specialization = 2130903303;
			
			// aapt resource value: 0x7f030108
			public const int popup_existing_member = 2130903304;
			
			// aapt resource value: 0x7f030109
			public const int popup_fwd_rep_pres = 2130903305;
			
			// aapt resource value: 0x7f03010a
			public const int popup_help = 2130903306;
			
			// aapt resource value: 0x7f03010b
			public const int popup_image_zoom_inout = 2130903307;
			
			// aapt resource value: 0x7f03010c
			public const int popup_include_address = 2130903308;
			
			// aapt resource value: 0x7f03010d
			public const int popup_invite_doctor = 2130903309;
			
			// aapt resource value: 0x7f03010e
			public const int Popup_inviteuser = 2130903310;
			
			// aapt resource value: 0x7f03010f
			public const int popup_location = 2130903311;
			
			// aapt resource value: 0x7f030110
			public const int popup_menulay = 2130903312;
			
			// aapt resource value: 0x7f030111
			public const int popup_multi_request_quote = 2130903313;
			
			// aapt resource value: 0x7f030112
			public const int popup_mutual_concts_layout = 2130903314;
			
			// aapt resource value: 0x7f030113
			public const int popup_mutual_profile = 2130903315;
			
			// aapt resource value: 0x7f030114
			public const int popup_my_medicine_timings = 2130903316;
			
			// aapt resource value: 0x7f030115
			public const int popup_nopharmacies = 2130903317;
			
			// aapt resource value: 0x7f030116
			public const int popup_offers_item_view = 2130903318;
			
			// aapt resource value: 0x7f030117
			public const int popup_others_profile = 2130903319;
			
			// aapt resource value: 0x7f030118
			public const int popup_pharmacy_details = 2130903320;
			
			// aapt resource value: 0x7f030119
			public const int popup_preslist_layout = 2130903321;
			
			// aapt resource value: 0x7f03011a
			public const int popup_reject_layout = 2130903322;
			
			// aapt resource value: 0x7f03011b
			public const int popup_resend_pin = 2130903323;
			
			// aapt resource value: 0x7f03011c
			public const int popup_seach_report_name = 2130903324;
			
			// aapt resource value: 0x7f03011d
			public const int popup_selcect_consultation_type = 2130903325;
			
			// aapt resource value: 0x7f03011e
			public const int popup_select_doctor = 2130903326;
			
			// aapt resource value: 0x7f03011f
			public const int popup_settings = 2130903327;
			
			// aapt resource value: 0x7f030120
			public const int popup_show_offers = 2130903328;
			
			// aapt resource value: 0x7f030121
			public const int popup_signup = 2130903329;
			
			// aapt resource value: 0x7f030122
			public const int popup_skip = 2130903330;
			
			// aapt resource value: 0x7f030123
			public const int popup_skip_favorite = 2130903331;
			
			// aapt resource value: 0x7f030124
			public const int popup_special_instructions_remarks = 2130903332;
			
			// aapt resource value: 0x7f030125
			public const int popup_user_doctors_profile = 2130903333;
			
			// aapt resource value: 0x7f030126
			public const int popup_validatemem = 2130903334;
			
			// aapt resource value: 0x7f030127
			public const int post_status_message_item = 2130903335;
			
			// aapt resource value: 0x7f030128
			public const int postal_address_list_item = 2130903336;
			
			// aapt resource value: 0x7f030129
			public const int postbythread_list_leftitem = 2130903337;
			
			// aapt resource value: 0x7f03012a
			public const int postbythread_list_rightitem = 2130903338;
			
			// aapt resource value: 0x7f03012b
			public const int postforward_checkbox_list_layout = 2130903339;
			
			// aapt resource value: 0x7f03012c
			public const int prescription_profile = 2130903340;
			
			// aapt resource value: 0x7f03012d
			public const int preslist_listitem = 2130903341;
			
			// aapt resource value: 0x7f03012e
			public const int preview_contacts_layout = 2130903342;
			
			// aapt resource value: 0x7f03012f
			public const int profile_preview_layout = 2130903343;
			
			// aapt resource value: 0x7f030130
			public const int refine_search_layout = 2130903344;
			
			// aapt resource value: 0x7f030131
			public const int regular_timings_list_item = 2130903345;
			
			// aapt resource value: 0x7f030132
			public const int report_myself_layout = 2130903346;
			
			// aapt resource value: 0x7f030133
			public const int report_now_post_list_view_layout = 2130903347;
			
			// aapt resource value: 0x7f030134
			public const int request_history_layout = 2130903348;
			
			// aapt resource value: 0x7f030135
			public const int request_history_list_item = 2130903349;
			
			// aapt resource value: 0x7f030136
			public const int respond_pharmacy_layout = 2130903350;
			
			// aapt resource value: 0x7f030137
			public const int respond_pharmacy_list_item = 2130903351;
			
			// aapt resource value: 0x7f030138
			public const int rn_feedback_layout = 2130903352;
			
			// aapt resource value: 0x7f030139
			public const int schedule_delivery_item_details = 2130903353;
			
			// aapt resource value: 0x7f03013a
			public const int schedules_inactive_item = 2130903354;
			
			// aapt resource value: 0x7f03013b
			public const int schedules_list_item = 2130903355;
			
			// aapt resource value: 0x7f03013c
			public const int schedules_list_layout = 2130903356;
			
			// aapt resource value: 0x7f03013d
			public const int Search_DoctorsList = 2130903357;
			
			// aapt resource value: 0x7f03013e
			public const int search_doctorslist_item = 2130903358;
			
			// aapt resource value: 0x7f03013f
			public const int search_myreports_result_list_item = 2130903359;
			
			// aapt resource value: 0x7f030140
			public const int search_myreports_result_list_layout = 2130903360;
			
			// aapt resource value: 0x7f030141
			public const int search_prescription = 2130903361;
			
			// aapt resource value: 0x7f030142
			public const int search_reports = 2130903362;
			
			// aapt resource value: 0x7f030143
			public const int search_uprescription_result_list_item = 2130903363;
			
			// aapt resource value: 0x7f030144
			public const int search_uprescription_result_list_layout = 2130903364;
			
			// aapt resource value: 0x7f030145
			public const int seekopinions_layout = 2130903365;
			
			// aapt resource value: 0x7f030146
			public const int select_dialog_item_material = 2130903366;
			
			// aapt resource value: 0x7f030147
			public const int select_dialog_multichoice_material = 2130903367;
			
			// aapt resource value: 0x7f030148
			public const int select_dialog_singlechoice_material = 2130903368;
			
			// aapt resource value: 0x7f030149
			public const int select_doctors_list = 2130903369;
			
			// aapt resource value: 0x7f03014a
			public const int select_doctors_listitem = 2130903370;
			
			// aapt resource value: 0x7f03014b
			public const int select_medicine = 2130903371;
			
			// aapt resource value: 0x7f03014c
			public const int select_medicine_prescription_listitem = 2130903372;
			
			// aapt resource value: 0x7f03014d
			public const int select_pres_radio_listitem = 2130903373;
			
			// aapt resource value: 0x7f03014e
			public const int select_prescription_list_check_layout = 2130903374;
			
			// aapt resource value: 0x7f03014f
			public const int select_prescription_list_item = 2130903375;
			
			// aapt resource value: 0x7f030150
			public const int sliderviewwithindicator = 2130903376;
			
			// aapt resource value: 0x7f030151
			public const int spinner_itemdropdown = 2130903377;
			
			// aapt resource value: 0x7f030152
			public const int SpinnerDropdownItem = 2130903378;
			
			// aapt resource value: 0x7f030153
			public const int SpinnerItem = 2130903379;
			
			// aapt resource value: 0x7f030154
			public const int SplashScreen = 2130903380;
			
			// aapt resource value: 0x7f030155
			public const int summary_pharmacies_listitem = 2130903381;
			
			// aapt resource value: 0x7f030156
			public const int summary_prescripton_listitem = 2130903382;
			
			// aapt resource value: 0x7f030157
			public const int support_simple_spinner_dropdown_item = 2130903383;
			
			// aapt resource value: 0x7f030158
			public const int thread_member_details_layout = 2130903384;
			
			// aapt resource value: 0x7f030159
			public const int threadpost_masked_layout = 2130903385;
			
			// aapt resource value: 0x7f03015a
			public const int today_post_list_item = 2130903386;
			
			// aapt resource value: 0x7f03015b
			public const int today_post_thread_list = 2130903387;
			
			// aapt resource value: 0x7f03015c
			public const int toolbar_actionbar = 2130903388;
			
			// aapt resource value: 0x7f03015d
			public const int tooltip = 2130903389;
			
			// aapt resource value: 0x7f03015e
			public const int uemergycontacts_item = 2130903390;
			
			// aapt resource value: 0x7f03015f
			public const int uemergydoctors_item = 2130903391;
			
			// aapt resource value: 0x7f030160
			public const int undelireas_listitem = 2130903392;
			
			// aapt resource value: 0x7f030161
			public const int upload_prescription_listview_item = 2130903393;
			
			// aapt resource value: 0x7f030162
			public const int upload_prescriptionlistview_layout = 2130903394;
			
			// aapt resource value: 0x7f030163
			public const int uploadfamilylistview_item = 2130903395;
			
			// aapt resource value: 0x7f030164
			public const int video_preview = 2130903396;
			
			// aapt resource value: 0x7f030165
			public const int view_addaddress = 2130903397;
			
			// aapt resource value: 0x7f030166
			public const int view_addcontact = 2130903398;
			
			// aapt resource value: 0x7f030167
			public const int view_addemergencycontact = 2130903399;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
		}
		
		public class Menu
		{
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Menu()
			{
			}
			
			// aapt resource value: 0x7f0b0000
			public const int navigation_drawer = 2131623936;
		}
	}
}
#pragma warning restore 1591

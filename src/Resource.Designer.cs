#pragma warning disable 1591

namespace TelveZa
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
		}

		public partial class Array
		{
			// aapt resource value: 0x7F030000
			public const int exclude_file_size_options = 2130903040;

			// aapt resource value: 0x7F030001
			public const int scan_algorithms = 2130903041;

			// aapt resource value: 0x7F030002
			public const int scan_locations = 2130903042;

			// aapt resource value: 0x7F030003
			public const int scan_locations_before_Q = 2130903043;

			// aapt resource value: 0x7F030004
			public const int SelectFilters = 2130903044;

			// aapt resource value: 0x7F030005
			public const int upgrade_benifits = 2130903045;

			// aapt resource value: 0x7F030006
			public const int upgradeBenefitsList = 2130903046;

			static Array()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Array()
			{
			}
		}

		public partial class Drawable
		{
			// aapt resource value: 0x7F080208
			public const int btn_shape_bg = 2131231240;

			// aapt resource value: 0x7F080207
			public const int btn_shape_bg_deselect = 2131231239;

			// aapt resource value: 0x7F080000
			public const int check_green = 2131230720;

			// aapt resource value: 0x7F080001
			public const int check_icon = 2131230721;

			// aapt resource value: 0x7F080002
			public const int checkbox_checked = 2131230722;

			// aapt resource value: 0x7F080003
			public const int checkbox_unchecked = 2131230723;

			// aapt resource value: 0x7F080004
			public const int ic_about = 2131230724;

			// aapt resource value: 0x7F080005
			public const int ic_apk = 2131230725;

			// aapt resource value: 0x7F0800AA
			public const int ic_arrow_forward = 2131230890;

			// aapt resource value: 0x7F080006
			public const int ic_audio = 2131230726;

			// aapt resource value: 0x7F080185
			public const int ic_auto_select = 2131231109;

			// aapt resource value: 0x7F080007
			public const int ic_blog = 2131230727;

			// aapt resource value: 0x7F080008
			public const int ic_custom = 2131230728;

			// aapt resource value: 0x7F0800B7
			public const int ic_delete_prompt = 2131230903;

			// aapt resource value: 0x7F080009
			public const int ic_desktop = 2131230729;

			// aapt resource value: 0x7F08000A
			public const int ic_document = 2131230730;

			// aapt resource value: 0x7F08000B
			public const int ic_file = 2131230731;

			// aapt resource value: 0x7F08000C
			public const int ic_help = 2131230732;

			// aapt resource value: 0x7F08000D
			public const int ic_image = 2131230733;

			// aapt resource value: 0x7F08000E
			public const int ic_other_app = 2131230734;

			// aapt resource value: 0x7F08000F
			public const int ic_scan = 2131230735;

			// aapt resource value: 0x7F080010
			public const int ic_settings = 2131230736;

			// aapt resource value: 0x7F080188
			public const int ic_settings_option = 2131231112;

			// aapt resource value: 0x7F080011
			public const int ic_support = 2131230737;

			// aapt resource value: 0x7F080012
			public const int ic_update = 2131230738;

			// aapt resource value: 0x7F080013
			public const int ic_video = 2131230739;

			// aapt resource value: 0x7F080014
			public const int toggle_off = 2131230740;

			// aapt resource value: 0x7F08018D
			public const int toggle_on = 2131231117;

			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Drawable()
			{
			}
		}

		public partial class Id
		{
			// aapt resource value: 0x7F0A0000
			public const int AboutOptionArrow = 2131361792;

			// aapt resource value: 0x7F0A0001
			public const int AboutOptionImg = 2131361793;

			// aapt resource value: 0x7F0A0002
			public const int analyzingIndicator = 2131361794;

			// aapt resource value: 0x7F0A0003
			public const int analyzingText = 2131361795;

			// aapt resource value: 0x7F0A0004
			public const int appTitleTextView = 2131361796;

			// aapt resource value: 0x7F0A0005
			public const int backButton = 2131361797;

			// aapt resource value: 0x7F0A0006
			public const int benefitContentLayout = 2131361798;

			// aapt resource value: 0x7F0A0007
			public const int benefitContentText = 2131361799;

			// aapt resource value: 0x7F0A0008
			public const int bt_add_extension = 2131361800;

			// aapt resource value: 0x7F0A0009
			public const int bt_back = 2131361801;

			// aapt resource value: 0x7F0A000A
			public const int bt_generate_log = 2131361802;

			// aapt resource value: 0x7F0A000B
			public const int btnDelete = 2131361803;

			// aapt resource value: 0x7F0A000C
			public const int contentFrame = 2131361804;

			// aapt resource value: 0x7F0A000D
			public const int contentText = 2131361805;

			// aapt resource value: 0x7F0A000E
			public const int DeleteButton = 2131361806;

			// aapt resource value: 0x7F0A000F
			public const int deleteFileSizeTextView = 2131361807;

			// aapt resource value: 0x7F0A0010
			public const int DupesCountTextView = 2131361808;

			// aapt resource value: 0x7F0A0011
			public const int DupesRecyclerView = 2131361809;

			// aapt resource value: 0x7F0A0012
			public const int duplicatesView = 2131361810;

			// aapt resource value: 0x7F0A0013
			public const int homeMainImg = 2131361811;

			// aapt resource value: 0x7F0A0014
			public const int homeOptionsRecyclerView = 2131361812;

			// aapt resource value: 0x7F0A0015
			public const int homeScanImg = 2131361813;

			// aapt resource value: 0x7F0A0016
			public const int imgCheckbox = 2131361814;

			// aapt resource value: 0x7F0A0017
			public const int imgFileType = 2131361815;

			// aapt resource value: 0x7F0A0018
			public const int itemLastModified = 2131361816;

			// aapt resource value: 0x7F0A0019
			public const int itemOptionText = 2131361817;

			// aapt resource value: 0x7F0A001A
			public const int itemPath = 2131361818;

			// aapt resource value: 0x7F0A001B
			public const int itemSize = 2131361819;

			// aapt resource value: 0x7F0A001C
			public const int itemTitle = 2131361820;

			// aapt resource value: 0x7F0A001D
			public const int mainContainer = 2131361821;

			// aapt resource value: 0x7F0A001E
			public const int percentageIndicator = 2131361822;

			// aapt resource value: 0x7F0A001F
			public const int progressControlsView = 2131361823;

			// aapt resource value: 0x7F0A0020
			public const int progressPercentageText = 2131361824;

			// aapt resource value: 0x7F0A0021
			public const int rootLayout = 2131361825;

			// aapt resource value: 0x7F0A0022
			public const int rv_settings = 2131361826;

			// aapt resource value: 0x7F0A0023
			public const int selectFilterButton = 2131361827;

			// aapt resource value: 0x7F0A0024
			public const int setsCount = 2131361828;

			// aapt resource value: 0x7F0A0025
			public const int settingArrow = 2131361829;

			// aapt resource value: 0x7F0A0026
			public const int settingMainImg = 2131361830;

			// aapt resource value: 0x7F0A0027
			public const int sortFilterButton = 2131361831;

			// aapt resource value: 0x7F0A0028
			public const int sortFiltersLayout = 2131361832;

			// aapt resource value: 0x7F0A0029
			public const int totalsizelabel = 2131361833;

			// aapt resource value: 0x7F0A0500
			public const int selectFilterApplyButton = 2131363072;

			// aapt resource value: 0x7F0A0501
			public const int selectFilterRecyclerView = 2131363073;

			// aapt resource value: 0x7F0A0502
			public const int sortAscending = 2131363074;

			// aapt resource value: 0x7F0A0503
			public const int sortByDateCreated = 2131363075;

			// aapt resource value: 0x7F0A0504
			public const int sortByName = 2131363076;

			// aapt resource value: 0x7F0A0505
			public const int sortByNameLength = 2131363077;

			// aapt resource value: 0x7F0A0506
			public const int sortByPath = 2131363078;

			// aapt resource value: 0x7F0A0507
			public const int sortBySize = 2131363079;

			// aapt resource value: 0x7F0A0508
			public const int sortDescending = 2131363080;

			// aapt resource value: 0x7F0A0509
			public const int sortFilterApplyButton = 2131363081;

			// aapt resource value: 0x7F0A0600
			public const int aboutOptionsRecyclerView = 2131363328;

			// aapt resource value: 0x7F0A0601
			public const int addExtensionButton = 2131363329;

			// aapt resource value: 0x7F0A0602
			public const int customExtensionInput = 2131363330;

			// aapt resource value: 0x7F0A0603
			public const int extensionsRecyclerView = 2131363331;

			// aapt resource value: 0x7F0A0604
			public const int selectOptionsRecyclerView = 2131363332;

			// aapt resource value: 0x7F0A0605
			public const int upgradeBenefitsRecyclerView = 2131363333;

			// aapt resource value: 0x7F0A0606
			public const int upgradeButton = 2131363334;

			// aapt resource value: 0x7F0A0607
			public const int upgradePriceText = 2131363335;

			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
		}

		public partial class Layout
		{
			// aapt resource value: 0x7F0D0000
			public const int about_option_row = 2131558400;

			// aapt resource value: 0x7F0D0001
			public const int Activity_Settings_Page = 2131558401;

			// aapt resource value: 0x7F0D0002
			public const int benefit_row = 2131558402;

			// aapt resource value: 0x7F0D0003
			public const int duplicate_file_row = 2131558403;

			// aapt resource value: 0x7F0D0004
			public const int duplicate_set_header_row = 2131558404;

			// aapt resource value: 0x7F0D0005
			public const int extension_row = 2131558405;

			// aapt resource value: 0x7F0D0006
			public const int FiltersButton = 2131558406;

			// aapt resource value: 0x7F0D0007
			public const int home_option_row = 2131558407;

			// aapt resource value: 0x7F0D0008
			public const int home_screen_layout = 2131558408;

			// aapt resource value: 0x7F0D009B
			public const int item_option_row = 2131558555;

			// aapt resource value: 0x7F0D0009
			public const int ScannerPageLayout = 2131558409;

			// aapt resource value: 0x7F0D009C
			public const int select_filter_row = 2131558556;

			// aapt resource value: 0x7F0D000A
			public const int SelectableItem = 2131558410;

			// aapt resource value: 0x7F0D009A
			public const int settings_option_row = 2131558554;

			// aapt resource value: 0x7F0D0500
			public const int select_filter_dialog = 2131559680;

			// aapt resource value: 0x7F0D0501
			public const int sort_filter_dialog = 2131559681;

			// aapt resource value: 0x7F0D0600
			public const int about_screen_layout = 2131559936;

			// aapt resource value: 0x7F0D0601
			public const int custom_extension_dialog_layout = 2131559937;

			// aapt resource value: 0x7F0D0602
			public const int select_dialog_layout = 2131559938;

			// aapt resource value: 0x7F0D0603
			public const int upgrade_dialog_layout = 2131559939;

			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
		}

		public partial class String
		{
			// aapt resource value: 0x7F110000
			public const int action_no = 2131820544;

			// aapt resource value: 0x7F110001
			public const int action_okay = 2131820545;

			// aapt resource value: 0x7F110002
			public const int action_yes = 2131820546;

			// aapt resource value: 0x7F110003
			public const int activation_success_title = 2131820547;

			// aapt resource value: 0x7F110004
			public const int all_files_access_needed = 2131820548;

			// aapt resource value: 0x7F110005
			public const int all_files_access_needed_msg = 2131820549;

			// aapt resource value: 0x7F110006
			public const int analyzing = 2131820550;

			// aapt resource value: 0x7F110007
			public const int common_dlg_got_it_button = 2131820551;

			// aapt resource value: 0x7F110008
			public const int delete_files_warning = 2131820552;

			// aapt resource value: 0x7F110619
			public const int deleteFailureMessage = 2131822105;

			// aapt resource value: 0x7F110009
			public const int deleteSuccessMessage = 2131820553;

			// aapt resource value: 0x7F11000A
			public const int deleting = 2131820554;

			// aapt resource value: 0x7F11000B
			public const int doYouLikeApp = 2131820555;

			// aapt resource value: 0x7F110030
			public const int dupes_auto_selection = 2131820592;

			// aapt resource value: 0x7F11000C
			public const int duplicates = 2131820556;

			// aapt resource value: 0x7F11000D
			public const int file_deletion_limit_exceeded = 2131820557;

			// aapt resource value: 0x7F1100BA
			public const int files_deletion_prompt = 2131820730;

			// aapt resource value: 0x7F11000E
			public const int granted = 2131820558;

			// aapt resource value: 0x7F11000F
			public const int hashing_and_comparing = 2131820559;

			// aapt resource value: 0x7F110010
			public const int missing_SAF_permission_msg = 2131820560;

			// aapt resource value: 0x7F110011
			public const int missing_SAF_permission_title = 2131820561;

			// aapt resource value: 0x7F110012
			public const int no_purchase_message = 2131820562;

			// aapt resource value: 0x7F110013
			public const int no_purchase_title = 2131820563;

			// aapt resource value: 0x7F110014
			public const int nosdcardfoundbody = 2131820564;

			// aapt resource value: 0x7F110015
			public const int nosdcardfoundmsg = 2131820565;

			// aapt resource value: 0x7F110016
			public const int numberfiles = 2131820566;

			// aapt resource value: 0x7F110017
			public const int okButtText = 2131820567;

			// aapt resource value: 0x7F110018
			public const int paymentresulttitlemesg = 2131820568;

			// aapt resource value: 0x7F110019
			public const int paymentresulttitlesuccess = 2131820569;

			// aapt resource value: 0x7F11001A
			public const int preupgradebody = 2131820570;

			// aapt resource value: 0x7F11001B
			public const int preuprgadetitle = 2131820571;

			// aapt resource value: 0x7F11001C
			public const int rateApp = 2131820572;

			// aapt resource value: 0x7F11001D
			public const int results_found = 2131820573;

			// aapt resource value: 0x7F11001E
			public const int sdcard_reselect_text = 2131820574;

			// aapt resource value: 0x7F11001F
			public const int sdcard_reselect_title = 2131820575;

			// aapt resource value: 0x7F110020
			public const int select_filter = 2131820576;

			// aapt resource value: 0x7F110021
			public const int share_message = 2131820577;

			// aapt resource value: 0x7F110022
			public const int share_title_be_part_of_dc = 2131820578;

			// aapt resource value: 0x7F110023
			public const int sort_filter = 2131820579;

			// aapt resource value: 0x7F110024
			public const int startup_dialog_upgrade_msg = 2131820580;

			// aapt resource value: 0x7F110025
			public const int transaction_complete = 2131820581;

			// aapt resource value: 0x7F110026
			public const int transaction_complete_msg = 2131820582;

			// aapt resource value: 0x7F110027
			public const int upgrade_dialog_upgrade_button_title = 2131820583;

			// aapt resource value: 0x7F110028
			public const int upgrade_required_dialog_message = 2131820584;

			// aapt resource value: 0x7F110029
			public const int upgrade_required_dialog_title = 2131820585;

			// aapt resource value: 0x7F11002A
			public const int upgradebutttext = 2131820586;

			// aapt resource value: 0x7F11002B
			public const int USB_access_fail_msg = 2131820587;

			// aapt resource value: 0x7F11002C
			public const int USB_access_fail_title = 2131820588;

			// aapt resource value: 0x7F11002D
			public const int warning = 2131820589;

			// aapt resource value: 0x7F110500
			public const int apply_filter = 2131821824;

			// aapt resource value: 0x7F110501
			public const int sort_ascending = 2131821825;

			// aapt resource value: 0x7F110502
			public const int sort_by_date_created = 2131821826;

			// aapt resource value: 0x7F110503
			public const int sort_by_name = 2131821827;

			// aapt resource value: 0x7F110504
			public const int sort_by_name_length = 2131821828;

			// aapt resource value: 0x7F110505
			public const int sort_by_path = 2131821829;

			// aapt resource value: 0x7F110506
			public const int sort_by_size = 2131821830;

			// aapt resource value: 0x7F110507
			public const int sort_descending = 2131821831;

			// aapt resource value: 0x7F110600
			public const int about_option_blog = 2131822080;

			// aapt resource value: 0x7F110601
			public const int about_option_desktop = 2131822081;

			// aapt resource value: 0x7F110602
			public const int about_option_help = 2131822082;

			// aapt resource value: 0x7F110603
			public const int about_option_other_app = 2131822083;

			// aapt resource value: 0x7F110604
			public const int about_option_support = 2131822084;

			// aapt resource value: 0x7F110605
			public const int about_option_update = 2131822085;

			// aapt resource value: 0x7F110606
			public const int app_up_to_date_msg = 2131822086;

			// aapt resource value: 0x7F110607
			public const int app_up_to_date_title = 2131822087;

			// aapt resource value: 0x7F110608
			public const int custom_extension_add = 2131822088;

			// aapt resource value: 0x7F110609
			public const int custom_extension_hint = 2131822089;

			// aapt resource value: 0x7F11060A
			public const int custom_extension_invalid = 2131822090;

			// aapt resource value: 0x7F11060B
			public const int custom_extension_title = 2131822091;

			// aapt resource value: 0x7F11060C
			public const int home_option_about = 2131822092;

			// aapt resource value: 0x7F11060D
			public const int home_option_apk = 2131822093;

			// aapt resource value: 0x7F11060E
			public const int home_option_audio = 2131822094;

			// aapt resource value: 0x7F11060F
			public const int home_option_custom = 2131822095;

			// aapt resource value: 0x7F110610
			public const int home_option_documents = 2131822096;

			// aapt resource value: 0x7F110611
			public const int home_option_images = 2131822097;

			// aapt resource value: 0x7F110612
			public const int home_option_settings = 2131822098;

			// aapt resource value: 0x7F110613
			public const int home_option_videos = 2131822099;

			// aapt resource value: 0x7F110614
			public const int update_available_msg = 2131822100;

			// aapt resource value: 0x7F110615
			public const int update_available_title = 2131822101;

			// aapt resource value: 0x7F110616
			public const int update_now = 2131822102;

			// aapt resource value: 0x7F110617
			public const int upgrade_dialog_price = 2131822103;

			// aapt resource value: 0x7F110618
			public const int upgrade_dialog_title = 2131822104;

			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String()
			{
			}
		}

		public partial class Style
		{
			// aapt resource value: 0x7F120000
			public const int AppTheme = 2131886080;

			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style()
			{
			}
		}
	}
}

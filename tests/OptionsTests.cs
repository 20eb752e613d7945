using System.IO;
using Xunit;

// The account and options group: my page's option button, the option list and the scenes it leads
// to, driven as the README's command line does.
public class OptionsTests
{
	// the options open with their first visit's intro (tutorial_open), whose story the tap ends
	const string Options = "tap " + GameRun.Root + "/panel_my_page/optionBtn;wait 10;tap " + GameRun.Root + "/panel_story/btnNext;wait 3;";
	const string System = Options + "tap " + GameRun.Root + "/panel_option_list/SysBtn;wait 15;";
	const string Switches = GameRun.Root + "/panel_system_options/";
	const string Ok = "tap " + GameRun.Root + "/dialog_panel/common_dialog_normal/buttonCenterLocator/common_button_green(Clone);";
	const string Inherit = GameRun.Root + "/panel_create_inherit_id/";
	const string CreateId = Options + "tap " + GameRun.Root + "/panel_option_list/IdBtn;wait 5;";
	const string Register = CreateId + "type " + Inherit + "password secret1;type " + Inherit + "passwordOnMore secret1;tap " + Inherit + "okBtn;wait 3;";

	[Fact]
	public void OptionListShowsItsMenuTheUserInfoAndTheBirthdayCheck()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Options + "show;tap " + GameRun.Root + "/panel_option_list/ResourceBtn;wait 3;show;"
				+ "tap " + GameRun.Root + "/panel_player_info/winBase/m_BtnClose;wait 3;tap " + GameRun.Root + "/panel_option_list/BirthdayBtn;wait 2;show");
			Assert.Contains("title label=\"OPTION_TITLE\"", s);
			Assert.Contains("SysBtn", s);
			Assert.Contains("NameBtn", s);
			Assert.Contains("IdBtn", s);
			Assert.Matches("gold label=\"[1-9][0-9]*\"", s);
			Assert.Matches("unit label=\"[1-9][0-9]*/[0-9]+\"", s);
			Assert.Contains("m_message label=\"OPTION_BIRTHDAY_CONFIRM_ERROR_NO_DATA\"", s);
		}
	}

	[Fact]
	public void SystemOptionsKeepTheChangedSwitchesForTheNextStart()
	{
		using (GameRun run = new GameRun())
		{
			string first = run.Play(GameRun.MyPage + System + "tap " + Switches + "m_toggle_switch_push_bp;tap " + Switches + "m_toggle_switch_chat;tap " + Switches + "topMenuParent/panel_top_bar(Clone)/backBtn;wait 5;show");
			Assert.Contains("title label=\"OPTION_TITLE\"", first);
			Assert.Contains("\"PUSH_BP_FULL_RECOVER\": 0", run.Saved);
			Assert.Contains("\"PUSH_AP_FULL_RECOVER\": 1", run.Saved);

			string second = run.Play(GameRun.Login + System + "show");
			const string Off = "\n          elements_0\n            widget color=RGBA(0.500, 0.500, 0.500, 1.000)\n";
			Assert.Contains("m_toggle_switch_push_bp" + Off, second);
			Assert.Contains("m_toggle_switch_chat" + Off, second);
			Assert.DoesNotContain("m_toggle_switch_push_ap" + Off, second);
		}
	}

	[Fact]
	public void NameChangeSavesTheNewNameThatMyPageThenShows()
	{
		using (GameRun run = new GameRun())
		{
			const string Name = GameRun.Root + "/panel_name_change/script_group_transformer/null_postisions/anc_center/holder_p_center/";
			string s = run.Play(GameRun.MyPage + Options + "tap " + GameRun.Root + "/panel_option_list/NameBtn;wait 5;"
				+ "type " + Name + "spr_id_title_bg/txt_id;tap " + Name + "btn_chg;"
				+ "type " + Name + "spr_id_title_bg/txt_id ABCDEFGHIJKL;tap " + Name + "btn_chg;wait 2;show;" + Ok + "wait 2;"
				+ "type " + Name + "spr_id_title_bg/txt_id Kazuma;tap " + Name + "btn_chg;wait 3;" + Ok + "wait 3;"
				+ "tap " + GameRun.Root + "/panel_option_list/topMenuParent/panel_top_bar(Clone)/backBtn;wait 8;show");
			Assert.Contains("tap: nothing at " + Name + "btn_chg", s);
			Assert.Contains("m_message label=\"OPTION_NAME_CHANGE_NG_LENGTH_OVER\"", s);
			Assert.Contains("userName label=\"Kazuma\"", s);
			Assert.Contains("\"name\": \"Kazuma\"", run.Saved);
		}
	}

	[Fact]
	public void CreateInheritIdRegistersTheTransferPassword()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + CreateId + "show;"
				+ "type " + Inherit + "password abc;type " + Inherit + "passwordOnMore abc;tap " + Inherit + "okBtn;wait 2;show;" + Ok + "wait 2;"
				+ "type " + Inherit + "password secret1;type " + Inherit + "passwordOnMore secret2;tap " + Inherit + "okBtn;wait 2;show;" + Ok + "wait 2;"
				+ "type " + Inherit + "passwordOnMore secret1;tap " + Inherit + "okBtn;wait 3;show");
			Assert.Contains("account label=\"1000000001\"", s);
			Assert.Contains("m_message label=\"ACCOUNT_CREATE_PASSWORD_INPUT_DIGITS_ERROR\"", s);
			Assert.Contains("m_message label=\"ACCOUNT_CREATE_PASSWORD_INPUT_AYA_ERROR\"", s);
			Assert.Contains("m_message label=\"ACCOUNT_CREATE_PASSWORD_INPUT_SUCCESS_MESSAGE\"", s);
			Assert.Matches("\"transfer_password\": \"[0-9a-f]{32}\"", run.Saved);
		}
	}

	[Fact]
	public void TransferOnANewDeviceTakesOverTheAccount()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage + Register);
			const string Transfer = GameRun.Root + "/panel_appli_starting_id/";
			string s = run.Play("wait 5;tap " + GameRun.Root + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 15;tap " + GameRun.Root + "/panel_point_utility_confirm/useStartBtn;wait 2;"
				+ "tap " + GameRun.Root + "/panel_title_frame/anc_bottom_right/null_btn_id/btn_id_copy;wait 2;"
				+ "type " + Transfer + "idInput 1000000001;type " + Transfer + "passwordInput wrong99;tap " + Transfer + "okBtn;wait 3;show;" + Ok + "wait 2;"
				+ "type " + Transfer + "passwordInput secret1;tap " + Transfer + "okBtn;wait 15;tap " + GameRun.Root + "/dialog_panel/panel_login_news/closebtn;wait 15;show", "other");
			Assert.Contains("m_message label=\"the id or the password is wrong\"", s);
			Assert.Contains("userName label=\"Player1\"", s);
			Assert.DoesNotContain("Player2", run.Saved);
			Assert.Contains(File.ReadAllText(Path.Combine(run.Dir, "other", "device_uuid")).Trim().ToUpperInvariant(), run.Saved);
		}
	}

	[Fact]
	public void NotificationsOpenTheirPages()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Options + "tap " + GameRun.Root + "/panel_option_list/InfoBtn;wait 5;show;"
				+ "tap " + GameRun.Root + "/panel_notifications/InfoBtn;wait 3;show");
			Assert.Contains("title label=\"NOTIFICATIONS_TITLE\"", s);
			Assert.Contains("PolicyBtn", s);
			Assert.Contains("title label=\"OPTION_NOTIFICATION_MENU_BTN_TXT_INFO_NEWS\"", s);
		}
	}

	[Fact]
	public void PackageDownloadFetchesEveryAssetOfTheStandIn()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string assets = Path.Combine(run.Dir, "game");
			int before = Directory.GetFiles(assets, "*.unity3d", SearchOption.AllDirectories).Length;
			const string Dialog = GameRun.Root + "/dialog_panel/common_dialog_normal";
			string s = run.Play(GameRun.Login + Options + "tap " + GameRun.Root + "/panel_option_list/DlBtn;wait 3;show;"
				+ "tap " + Dialog + "/buttonRightLocator/common_button_green(Clone);wait 10;show;"
				// the completion dialog is named common_dialog_normal0 when it opens while the
				// confirm dialog is still closing, which depends on how long the download takes
				+ "tap " + Dialog + "/buttonCenterLocator/common_button_green(Clone);tap " + Dialog + "0/buttonCenterLocator/common_button_green(Clone);wait 5;show");
			Assert.Contains("m_message label=\"DOWNLOAD_CONFIRM_MESSAGE\"", s);
			Assert.Contains("m_message label=\"DOWNLOAD_COMPLETE\"", s);
			Assert.Contains("txt_dl label=\"100\"", s);
			Assert.Contains("title label=\"OPTION_TITLE\"", s.Substring(s.LastIndexOf("waited 5")));
			Assert.True(Directory.GetFiles(assets, "*.unity3d", SearchOption.AllDirectories).Length > before);
		}
	}
}

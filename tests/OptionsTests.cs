/*
 * Drives the options screens end to end through GameRun scripts. Each test starts at my page, or
 * at login for a second start, opens the option list, and checks both the printed UI dump and the
 * saved server state or the device prefs. The script fragments below are joined in order, so each
 * fragment assumes the screen that the one before it left open. Several tests run the game twice
 * on one GameRun to show that a change survives the next start. One test runs a second device
 * directory to move the account.
 */
using System.IO;
using Xunit;

// The account and options group: my page's option button, the option list and the scenes it leads
// to, driven as the README's command line does.
public class OptionsTests
{
	// the options open with their first visit's intro (tutorial_open), whose story the tap ends
	const string Options = "tap " + GameRun.Root + "/panel_my_page/optionBtn;wait 10;tap " + GameRun.Root + "/panel_story/btnNext;wait 3;";
	/// <summary>
	/// Inside this class the simple name System binds to this constant, not to the namespace, so
	/// any namespaced System type written here needs global:: or a using directive.
	/// </summary>
	const string System = Options + "tap " + GameRun.Root + "/panel_option_list/SysBtn;wait 15;";
	const string Switches = GameRun.Root + "/panel_system_options/";
	/// <summary>
	/// Dismisses a common dialog through its single centre button; it ends in a semicolon so a wait
	/// can follow it directly.
	/// </summary>
	const string Ok = "tap " + GameRun.Root + "/dialog_panel/common_dialog_normal/buttonCenterLocator/common_button_green(Clone);";
	const string Inherit = GameRun.Root + "/panel_create_inherit_id/";
	const string CreateId = Options + "tap " + GameRun.Root + "/panel_option_list/IdBtn;wait 5;";
	/// <summary>
	/// Leaves the account with the transfer password secret1, typed the same in both fields, for
	/// the transfer test to log in with.
	/// </summary>
	const string Register = CreateId + "type " + Inherit + "password secret1;type " + Inherit + "passwordOnMore secret1;tap " + Inherit + "okBtn;wait 3;";

	[Fact]
	public void OptionListShowsItsMenuTheUserInfoAndTheBirthdayCheck()
	{
		using (GameRun run = new GameRun())
		{
			// ResourceBtn opens the player info window, which has to be closed before the birthday
			// button can be tapped.
			string s = run.Play(GameRun.MyPage + Options + "show;tap " + GameRun.Root + "/panel_option_list/ResourceBtn;wait 3;show;"
				+ "tap " + GameRun.Root + "/panel_player_info/winBase/m_BtnClose;wait 3;tap " + GameRun.Root + "/panel_option_list/BirthdayBtn;wait 2;show");
			Assert.Contains("title label=\"OPTION_TITLE\"", s);
			Assert.Contains("SysBtn", s);
			Assert.Contains("NameBtn", s);
			Assert.Contains("IdBtn", s);
			Assert.Matches("gold label=\"[1-9][0-9]*\"", s);
			Assert.Matches("unit label=\"[1-9][0-9]*/[0-9]+\"", s);
			// A first start has no birthday set, so the birthday check answers with its no-data
			// message.
			Assert.Contains("m_message label=\"OPTION_BIRTHDAY_CONFIRM_ERROR_NO_DATA\"", s);
		}
	}

	// The option list's menu bar asks for no help text: its top bar's help button is under the root
	// that MenuBarTopView hides then (helpBtnObj), and shows nowhere.
	[Fact]
	public void OptionListsTopBarHidesItsHelpButton()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Options + "show");
			Assert.Contains("title label=\"OPTION_TITLE\"", s);
			Assert.DoesNotContain("helpBtn", s);
		}
	}

	[Fact]
	public void SystemOptionsKeepTheChangedSwitchesForTheNextStart()
	{
		using (GameRun run = new GameRun())
		{
			// Only the BP push and chat switches are flipped. The AP push switch is left alone, so
			// it stays 1 in the saved state and is not drawn grey at the next start.
			string first = run.Play(GameRun.MyPage + System + "tap " + Switches + "m_toggle_switch_push_bp;tap " + Switches + "m_toggle_switch_chat;tap " + Switches + "topMenuParent/panel_top_bar(Clone)/backBtnObj/backBtn;wait 5;show");
			Assert.Contains("title label=\"OPTION_TITLE\"", first);
			Assert.Contains("\"PUSH_BP_FULL_RECOVER\": 0", run.Saved);
			Assert.Contains("\"PUSH_AP_FULL_RECOVER\": 1", run.Saved);

			// GameRun.Login starts the game again on the same data, so the switches must be read
			// back from what the first run kept.
			string second = run.Play(GameRun.Login + System + "show");
			// An off switch is drawn with its first element's widget tinted grey (0.5). The
			// pattern includes the switch's name so that each switch is checked on its own.
			const string Off = "\n          elements_0\n            widget color=RGBA(0.500, 0.500, 0.500, 1.000)\n";
			Assert.Contains("m_toggle_switch_push_bp" + Off, second);
			Assert.Contains("m_toggle_switch_chat" + Off, second);
			Assert.DoesNotContain("m_toggle_switch_push_ap" + Off, second);
		}
	}

	// The system options' SE slider: its thumb dragged to the left sets a lower volume (8 to 5), kept
	// on the device, which the next start's slider shows; dragged to 0 it turns the sound effects off.
	[Fact]
	public void DraggedVolumeSliderIsKeptForTheNextStart()
	{
		using (GameRun run = new GameRun())
		{
			// A drag of 90 to the left takes the SE volume from 8 to 5 in this layout.
			run.Play(GameRun.MyPage + System + "drag " + Switches + "slider_se/thumb -90 0;wait 2");
			// The show comes before the second drag, so the dump holds the 5 kept from the first
			// start; the drag of 300 then pins the slider at 0.
			string s = run.Play(GameRun.Login + System + "show;drag " + Switches + "slider_se/thumb -300 0;wait 2");
			Assert.Matches("slider_se\n\\s+bg sprite=\n\\s+thumb sprite=\n\\s+num label=\"5\"\n", s);
			// The volume is kept in the device prefs file under the run's game directory, not in
			// the server's saved state. A volume of 0 also sets the SE enable flag to 0.
			string prefs = File.ReadAllText(Path.Combine(run.Dir, "game", "PlayerPrefs.json"));
			Assert.Contains("\"sound_volume_se\": 0", prefs);
			Assert.Contains("\"sound_enable_se\": 0", prefs);
		}
	}

	[Fact]
	public void NameChangeSavesTheNewNameThatMyPageThenShows()
	{
		using (GameRun run = new GameRun())
		{
			const string Name = GameRun.Root + "/panel_name_change/script_group_transformer/null_postisions/anc_center/holder_p_center/";
			// An empty name leaves the change button untappable, which is logged as "tap: nothing
			// at". A twelve-letter name gets the length error, closed with Ok. Only the third name
			// is accepted and confirmed before going back to my page.
			string s = run.Play(GameRun.MyPage + Options + "tap " + GameRun.Root + "/panel_option_list/NameBtn;wait 5;"
				+ "type " + Name + "spr_id_title_bg/txt_id;tap " + Name + "btn_chg;"
				+ "type " + Name + "spr_id_title_bg/txt_id ABCDEFGHIJKL;tap " + Name + "btn_chg;wait 2;show;" + Ok + "wait 2;"
				+ "type " + Name + "spr_id_title_bg/txt_id Kazuma;tap " + Name + "btn_chg;wait 3;" + Ok + "wait 3;"
				+ "tap " + GameRun.Root + "/panel_option_list/topMenuParent/panel_top_bar(Clone)/backBtnObj/backBtn;wait 8;show");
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
			// There are three attempts on one screen. abc breaks the digit rule, and secret1
			// against secret2 breaks the match. Retyping only the second field to secret1 then
			// succeeds, because the first field still holds secret1.
			string s = run.Play(GameRun.MyPage + CreateId + "show;"
				+ "type " + Inherit + "password abc;type " + Inherit + "passwordOnMore abc;tap " + Inherit + "okBtn;wait 2;show;" + Ok + "wait 2;"
				+ "type " + Inherit + "password secret1;type " + Inherit + "passwordOnMore secret2;tap " + Inherit + "okBtn;wait 2;show;" + Ok + "wait 2;"
				+ "type " + Inherit + "passwordOnMore secret1;tap " + Inherit + "okBtn;wait 3;show");
			// The account number shown here is the id that the transfer test types on the other
			// device.
			Assert.Contains("account label=\"1000000001\"", s);
			Assert.Contains("m_message label=\"ACCOUNT_CREATE_PASSWORD_INPUT_DIGITS_ERROR\"", s);
			Assert.Contains("m_message label=\"ACCOUNT_CREATE_PASSWORD_INPUT_AYA_ERROR\"", s);
			Assert.Contains("m_message label=\"ACCOUNT_CREATE_PASSWORD_INPUT_SUCCESS_MESSAGE\"", s);
			// A 32-hex-character value is saved, not the typed secret1 itself.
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
			// The second argument runs this start in the other device directory, so it begins as a
			// fresh install. Its first dialog and start prompt are answered before the title's id
			// button opens the transfer form. After the wrong password's error is closed with Ok,
			// only the password is retyped, because the id field keeps its value.
			string s = run.Play("wait 5;tap " + GameRun.Root + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 15;tap " + GameRun.Root + "/panel_point_utility_confirm/useStartBtn;wait 2;"
				+ "tap " + GameRun.Root + "/panel_title_frame/anc_bottom_right/null_btn_id/btn_id_copy;wait 2;"
				+ "type " + Transfer + "idInput 1000000001;type " + Transfer + "passwordInput wrong99;tap " + Transfer + "okBtn;wait 3;show;" + Ok + "wait 2;"
				+ "type " + Transfer + "passwordInput secret1;tap " + Transfer + "okBtn;wait 15;tap " + GameRun.Root + "/dialog_panel/panel_login_news/closebtn;wait 15;show", "other");
			Assert.Contains("m_message label=\"the id or the password is wrong\"", s);
			Assert.Contains("userName label=\"Player1\"", s);
			// The account taken over is Player1 and no Player2 is saved; the saved account now
			// holds the other device's uuid, in upper case.
			Assert.DoesNotContain("Player2", run.Saved);
			Assert.Contains(File.ReadAllText(Path.Combine(run.Dir, "other", "device_uuid")).Trim().ToUpperInvariant(), run.Saved);
			// the old device, started again, is refused at its login and stays on the title
			string old = run.Play(GameRun.Login + "show");
			Assert.Contains("m_message label=\"the account was moved to another device\"", old);
			Assert.DoesNotContain("panel_my_page", old);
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
			// The download is confirmed with the right-hand green button. The completion dialog is
			// then closed under either of the two names it can take, so one of those two taps
			// finds nothing.
			string s = run.Play(GameRun.Login + Options + "tap " + GameRun.Root + "/panel_option_list/DlBtn;wait 3;show;"
				+ "tap " + Dialog + "/buttonRightLocator/common_button_green(Clone);wait 10;show;"
				// the completion dialog is named common_dialog_normal0 when it opens while the
				// confirm dialog is still closing, which depends on how long the download takes
				+ "tap " + Dialog + "/buttonCenterLocator/common_button_green(Clone);tap " + Dialog + "0/buttonCenterLocator/common_button_green(Clone);wait 5;show");
			Assert.Contains("m_message label=\"DOWNLOAD_CONFIRM_MESSAGE\"", s);
			Assert.Contains("m_message label=\"DOWNLOAD_COMPLETE\"", s);
			Assert.Contains("txt_dl label=\"100\"", s);
			// Only the text after the last wait 5 is searched, so the title must come from the
			// option list shown once the completion dialog has closed.
			Assert.Contains("title label=\"OPTION_TITLE\"", s.Substring(s.LastIndexOf("waited 5")));
			// Having more .unity3d files under the game directory than before the download shows
			// that assets were fetched.
			Assert.True(Directory.GetFiles(assets, "*.unity3d", SearchOption.AllDirectories).Length > before);
		}
	}

	// The system options' Twitter link: its button opens the sign-in page (sns/SNSAuth.do) in the web
	// view; closing it asks the link (sns/SNSAuthCheck.do), which the sign-in stand-in never makes, so
	// the options still show the account not linked.
	[Fact]
	public void TheTwitterLinkStaysNotLinked()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + System + "tap " + Switches + "m_twitterBtn;wait 5;show;tap " + GameRun.Root + "/dialog_panel/panel_login_news/closebtn;wait 5;show");
			Assert.Contains("title label=\"TWITTER_TITLE\"", s);
			// Only the text after the last wait 5 counts: once the web view is closed, the sign-in
			// window is gone and the options still label the account as not linked.
			string after = s.Substring(s.LastIndexOf("waited 5"));
			Assert.DoesNotContain("TWITTER_TITLE", after);
			Assert.Contains("twitterLabel label=\"TWITTER_NO_AUTHENTICATION\"", after);
		}
	}

	[Fact]
	public void FriendScreensProfileTabSavesTheCommentAndTheIconChosen()
	{
		using (GameRun run = new GameRun())
		{
			// Reaches the friend screen's profile tab through my page's launcher; the same path is
			// reused for the second start below.
			string friend = "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + GameRun.Root + "/panel_launcher/m_btnFriend;wait 15;tap " + GameRun.Root + "/panel_friend/tglProfile;wait 5;";
			string icons = GameRun.Root + "/panel_belongs_list/anc_center/null_move_trans/null_list/unit_card_list/scr_main/UIgrid/";
			// The typed comment is saved during the wait. The icon chooser is then opened, and the
			// card in grid row 0001 is tapped to choose it.
			string s = run.Play(GameRun.MyPage + friend + "type " + GameRun.Root + "/panel_friend/inputProfileMessage Hello pilots;wait 3;tap " + GameRun.Root + "/panel_friend/profileUnitBtn;wait 8;show;tap " + icons + "0001/card_pool_1/cardPrefab(Clone)/tex_icon;wait 5;show");
			string[] shows = s.Split("\n.\n");
			// the comment typed is saved (UserProfileUpdate); the icon chooser lists the units owned (FavoriteIconList)
			Assert.Contains("title label=\"FRIEND_MENU_TITLE_PROFILE_ICON_SELECTION\"", shows[0]);
			// The chooser lists the owned units with their level as the sort text; shows[0] is the
			// chooser, and shows[1] is the profile after the choice.
			Assert.Contains("sortText label=\"Lv.1\"", shows[0]);
			Assert.Contains("labelProfileMessage label=\"Hello pilots\"", shows[1]);
			Assert.Contains("\"profile_bid\": 10000002,\n    \"profile_type\": 0,\n    \"profile_comment\": \"Hello pilots\"", run.Saved);
			// the ship tab offers every ship held: the Cruiser beside the captain's, which its tap saves
			run.Change(UnitsTests.WithCruiser);
			// run.Change swaps in saved data that holds the Cruiser before this start, so the ship
			// tab (tabInfoList_1) has a second ship in row 0001.
			run.Play(GameRun.Login + friend + "tap " + GameRun.Root + "/panel_friend/profileUnitBtn;wait 8;tap " + GameRun.Root + "/panel_belongs_list/tabInfoList_1/tabBtn;wait 5;tap " + icons + "0001/card_pool_1/cardPrefab(Clone)/tex_icon;wait 5");
			// profile_type 1 marks the icon as a ship, against 0 for the unit chosen in the first
			// start.
			Assert.Contains("\"profile_bid\": 40000002,\n    \"profile_type\": 1,", run.Saved);
		}
	}

	[Fact]
	public void EmblemChooserPutsOnTheEmblemChosen()
	{
		using (GameRun run = new GameRun())
		{
			string friend = "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + GameRun.Root + "/panel_launcher/m_btnFriend;wait 15;tap " + GameRun.Root + "/panel_friend/tglProfile;wait 5;";
			string row = GameRun.Root + "/panel_emblem/m_scrollPanel/m_Grid/0000/";
			// The tap on m_emblemList_1/1 chooses the second emblem. The one-second hold on
			// m_emblemList_0/0 opens the first one's detail without choosing it.
			string s = run.Play(GameRun.MyPage + friend + "tap " + GameRun.Root + "/panel_friend/EmblemListener;wait 5;tap " + row + "m_emblemList_1/1;wait 2;hold " + row + "m_emblemList_0/0 1;wait 3;show;"
				+ "tap " + GameRun.Root + "/panel_emblem_detail/winBase/m_BtnClose;wait 2;tap " + GameRun.Root + "/panel_emblem/m_winBase/m_BtnClose;wait 5;show");
			string[] shows = s.Split("\n.\n");
			// the two emblems a new player has won (EmblemList), the second chosen, the first's detail held open (EmblemDetail)
			Assert.Matches("m_emblemList_0\\s+ctrl\\s+m_tex texture=\\S*\\s+m_text label=\"Rookie\"", shows[0]);
			// While the chooser is open, m_nowEmblem already shows the second emblem, although the
			// first one's detail is the window on top.
			Assert.Matches("m_nowEmblem\\s+m_tex texture=\\S*\\s+m_text label=\"First Sortie\"", shows[0]);
			Assert.Contains("m_labelDetail label=\"Given to every new pilot.\"", shows[0]);
			// the chooser closed puts it on (EmblemSet)
			Assert.Matches("EmbremController\\s+m_tex texture=\\S*\\s+m_text label=\"First Sortie\"", shows[1]);
			// The choice is put on only when the chooser closes, which is why emblem 2 is checked
			// after both windows are shut.
			Assert.Contains("\"emblem_id\": 2,", run.Saved);
		}
	}
}

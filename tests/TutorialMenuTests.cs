using Xunit;

// The tutorial's menu part (issue 29): from step 11 (my page's team, TutorialMyPageTeamMain) through
// step 12 (the mission, TutorialMissionMain) and the name input (TutorialNameInput, name_change) to
// the tutorial's finish (step 13 saved, the web view, my page as a finished player).
public class TutorialMenuTests
{
	const string R = GameRun.Root;
	const string Next = "tap " + R + "/panel_story/btnNext;";
	const string Ok = "tap " + R + "/dialog_panel/common_dialog_normal/null_window/spr_window_bg/null_button/null_button_center/common_parts_btn_a_green;";
	const string Main = R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/";
	const string Prepare = R + "/panel_launcher/menu_base/null_anc/anc_bottom/";
	const string Party = R + "/panel_user_party_window/script_group_transformer/null_postisions/";
	const string Missions = "tap " + R + "/panel_status_mission/anc_center/winbase/null_normal_mission/null_scrollview/scr_scroll_view/grid/0000/spr_base;";
	const string Name = R + "/panel_name_change/script_group_transformer/null_postisions/anc_center/holder_p_center/";

	// A new player's first start up to the title (GameRun.MyPage's way there). FOR THE LEAD: the way to
	// step 11 is the tutorial gasha's part (TutorialGashaTests, merged): its ToStep10 in this first
	// start, then ToStep11 (its Gasha from the title's tap) in the next start, which ends on my page at
	// step 11 (tutorial_mypage), where this part (FromStep11) begins in the same start.
	const string Start = "wait 5;tap " + R + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 150;tap " + R + "/panel_point_utility_confirm/useStartBtn;wait 2;";
	const string ToStep11 = "wait 20;" + TutorialGashaTests.Gasha;

	// My page's team: the launcher, the prepare menu's normal battle, the fourth column's unit, the
	// first card of the list and the decision (TutorialManager.NextTeam: step 12 saved).
	const string Team = "wait 10;" + Next + "wait 2;tap " + Main + "btn_launcher;wait 3;tap " + Prepare + "null_main_button/btn_prepare;wait 3;tap " + Prepare + "null_sub_menu_prepare/btn_unit_normal_battle;wait 10;"
		+ Next + "wait 2;tap " + Party + "anc_center/holder_p_center/null_scroll_card_slot/scr_main/item_unit_main_04/null_info_common/btn_robo;wait 10;"
		+ "tap " + R + "/panel_belongs_list/anc_center/null_move_trans/null_list/unit_card_list/scr_main/UIgrid/0000/card_pool_0/cardPrefab(Clone)/tex_icon;wait 5;"
		+ "tap " + Party + "anc_right/holder_p_right/null_battle_formation_parts/btn_decide;wait 10;";
	// The mission: its button, the reached mission's reward, the new mission's dialog, the next
	// mission's detail and its button to the quests, where the name input's story starts.
	const string Mission = Next + "wait 2;tap " + Main + "btn_mission;wait 8;" + Next + "wait 2;" + Missions + "wait 5;" + Next + "wait 2;tap " + R + "/panel_get_reward/anc_center/null_window/null_button_ok;wait 5;"
		+ Next + "wait 5;" + Ok + "wait 5;" + Missions + "wait 5;" + Next + "wait 2;tap " + R + "/panel_status_mission_detail/anc_center/null_ditail/btn_battle_start;wait 15;" + Next + "wait 10;";
	// The name typed and saved, the tutorial's finish (step 13), the login news and the day's bonus.
	const string Finish = "type " + Name + "spr_id_title_bg/txt_id Player1;tap " + Name + "btn_chg;wait 3;" + Ok + "wait 30;"
		+ "tap " + R + "/dialog_panel/panel_login_news/closebtn;wait 60;tap " + R + "/panel_login_bonus/m_btn_screen;wait 2;tap " + R + "/panel_login_bonus/m_btn_screen;wait 40;";

	// From my page at step 11 (after the title's tap of a player resumed there, or the gasha's end) to
	// my page with the tutorial finished and the team named Player1.
	public const string FromStep11 = Team + Mission + Finish;

	[Fact]
	public void MenuTutorialEndsOnMyPageWithTheTypedName()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(Start + TutorialGashaTests.ToStep10);
			string s = run.Play(ToStep11 + FromStep11.Replace(" Player1;", " Kazuma;") + "show");
			Assert.Contains("userName label=\"Kazuma\"", s.Substring(s.LastIndexOf("waited 40")));
			Assert.DoesNotContain("tutorial_", s.Substring(s.LastIndexOf("waited 40")));
			Assert.Contains("\"tutorial_seq\": 13", run.Saved);
			Assert.Contains("\"name\": \"Kazuma\"", run.Saved);
			// the team step put the gasha's new unit (1000) in the main party's fourth place
			Assert.Matches("\"units\": \\[\\s*101,\\s*102,\\s*103,\\s*1000,", run.Saved);
		}
	}

	[Fact]
	public void EmptyTeamNameShowsTheGamesMessage()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(Start + TutorialGashaTests.ToStep10);
			string s = run.Play(ToStep11 + Team + Mission + "tap " + Name + "btn_chg;wait 2;show");
			Assert.Contains("title label=\"NAME_INPUT_TITLE\"", s);
			Assert.Contains("m_message label=\"OPTION_NAME_CHANGE_NG\"", s);
			Assert.Contains("\"tutorial_seq\": 12", run.Saved);
		}
	}

	[Fact]
	public void StartStoppedAfterTheTeamResumesAtTheMission()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(Start + TutorialGashaTests.ToStep10);
			run.Play(ToStep11 + Team);
			Assert.Contains("\"tutorial_seq\": 12", run.Saved);
			string s = run.Play("wait 20;tap " + R + "/panel_title_frame/anc_center/btn_screen;wait 10;show;" + Mission + Finish + "show");
			Assert.Contains("Missions are listed here.", s);
			Assert.Contains("userName label=\"Player1\"", s.Substring(s.LastIndexOf("waited 40")));
			Assert.Contains("\"tutorial_seq\": 13", run.Saved);
		}
	}
}

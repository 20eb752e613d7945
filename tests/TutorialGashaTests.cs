using Xunit;

// The tutorial's gasha part (issue 29), headless, for a new player made at step 0: its first start
// goes to step 10 (ToStep10), and the next start resumes there, at the last quest select
// (QuestSelect3, tutorial_gasha over the mission selection), marks the way to the gasha menu, draws
// the tutorial's first gasha (the server saves step 11 and the drawn card) and goes on to my page's
// team step (tutorial_mypage).
public class TutorialGashaTests
{
	const string R = GameRun.Root;
	const string D = R + "/dialog_panel/common_dialog_normal";
	const string Next = "tap " + R + "/panel_story/btnNext;wait 5;";
	// a new player's first start up to the title's tap: the confirm dialog and the terms page
	const string FirstStart = "wait 5;tap " + D + "/buttonRightLocator/common_button_green(Clone);wait 150;tap " + R + "/panel_point_utility_confirm/useStartBtn;wait 2;";
	const string Pause = "wait 2;tap " + R + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_pause;wait 1;tap " + D + "/buttonLeftLocator/common_button_red(Clone);";

	// From the title's tap of a step-0 player to step 10: the skip scene's story skip (step 3), the
	// intermission's story (4), the epilogue (5), and the first story battle's pause dialog, whose
	// skip (its left button) skips the battles' area (step 10, the game goes on to QuestSelect3).
	// The pause opens only while the battle runs, so it is tried every three seconds.
	public const string ToStep10 = "tap " + R + "/panel_title_frame/anc_center/btn_screen;wait 60;" + Next + "tap " + R + "/panel_story/_btnSkip;wait 5;tap " + D + "/buttonRightLocator/common_button_green(Clone);wait 30;"
		+ "tap " + R + "/panel_story/btnNext;wait 30;tap " + R + "/panel_tutorial_prologue/anc_bottom_right/btn_ok;wait 5;"
		+ Pause + Pause + Pause + Pause + Pause + Pause + Pause + Pause + Pause + Pause + Pause + Pause + "wait 30;";

	// From the title's tap of a step-10 player: the first clear's reward and the unlocked episode,
	// the story and mark on the mission selection's my page button, my page's story and gasha mark,
	// the gasha menu's story and the tutorial draw (shown), its confirm, the draw's story (shown), and
	// the gasha menu's my page button to the my page team step (shown).
	public const string Gasha = "tap " + R + "/panel_title_frame/anc_center/btn_screen;wait 60;tap " + R + "/panel_get_reward/anc_center/null_window/null_button_ok;wait 20;tap " + R + "/panel_unlock_pop/okBtn;wait 30;"
		+ Next + "tap " + R + "/panel_mission_selection/anc_top/move_trans_tab/spr_top_bar/null_button/btn_my_page;wait 30;"
		+ Next + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_gasha;wait 30;"
		+ Next + "show;tap " + R + "/panel_gasha_menu/anc_center/holder_p_main/null_btn_group/btn_pos_center/gashamenu_btn_2000000;wait 5;"
		+ "tap " + D + "/null_window/spr_window_bg/null_button/null_button_right/common_parts_btn_a_green;wait 40;show;"
		+ Next + "tap " + R + "/panel_gasha_menu/anc_top/holder_p_top/panel_top_bar(Clone)/btn_mypage;wait 30;show";

	[Fact]
	public void TutorialGashaDrawsTheFirstUnitAndSavesTheNextStep()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(FirstStart + ToStep10);
			Assert.Contains("\"tutorial_seq\": 10", run.Saved);

			string s = run.Play("wait 20;" + Gasha);
			string menu = s.Substring(0, s.IndexOf("tapped", s.IndexOf("gashamenu_btn_2000000")));
			Assert.Contains("m_txt_step_name label=\"First Gasha\"", menu);
			Assert.Contains("m_txt_get_num label=\"1\"", menu);
			Assert.Contains("_dialogTxt label=\"　「A new unit joined your team.」", s);
			Assert.Contains("tutorial_mypage", s.Substring(s.LastIndexOf("waited")));
			Assert.Contains("\"tutorial_seq\": 11", run.Saved);
			Assert.Contains("\"bid\": 10000006", run.Saved);
			Assert.Contains("\"cp_free\": 150", run.Saved);
		}
	}

	[Fact]
	public void PlayerPastTheTutorialIsNotOfferedTheFirstGasha()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string s = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_gasha;wait 30;show");
			Assert.Contains("gashamenu_btn_2000101", s);
			Assert.DoesNotContain("gashamenu_btn_2000000", s);
		}
	}
}

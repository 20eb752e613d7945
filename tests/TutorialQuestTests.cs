using Xunit;

// The tutorial's story battles and quest selects (steps 5 to 10), for a new player made at step 0
// (run with the stand-in's new player at tutorial_seq 0): the skip of area 1, the intermission's
// story, the epilogue, then the first story battle; its pause offers the skip of area 4 (to the third
// quest select, step 10), or it is won and the quest selects lead through helpers to battles 2 and 3.
public class TutorialQuestTests
{
	const string R = GameRun.Root;
	const string D = R + "/dialog_panel/common_dialog_normal";
	const string M = R + "/panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid/0006/null_common/null_list/sub_list/grid/";
	const string Helper = "tap " + R + "/panel_friend_selection/script_group_transformer/null_postisions/anc_center/holder_p_center/null_friends/scr_list/UIgrid/0000;wait 20;";
	const string Sortie = "tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 30;";
	const string Next = "tap " + R + "/panel_story/btnNext;";
	// battle 1's result: tutorial_operator's word on the rank up and on the drop, each ended by its tap
	const string Operator = "show;tap " + R + "/panel_story0/btnNext;wait 3;";
	// a new player's first start to the first story battle (area 1 skipped, the intermission and the epilogue read)
	public const string ToBattle1 = GameRun.Terms + "tap " + R + "/panel_title_frame/anc_center/btn_screen;wait 60;"
		+ Next + "wait 2;tap " + R + "/panel_story/_btnSkip;wait 3;tap " + D + "/buttonRightLocator/common_button_green(Clone);wait 30;" + Next + "wait 30;tap " + R + "/panel_tutorial_prologue/anc_bottom_right/btn_ok;";
	// the shortest way to step 10: the first story battle's pause and its skip (the left button)
	public const string SkipToQuestSelect3 = ToBattle1 + "wait 12;tap " + R + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_pause;wait 1;show;tap " + D + "/buttonLeftLocator/common_button_red(Clone);wait 60;show";
	// battle 1 won, the first quest select's stories, its quest, a helper and the sortie (step 7: battle 2 starts)
	public const string ToBattle2 = ToBattle1 + Battle1ToBattle2;
	public const string Battle1ToBattle2 = "wait 80;tap " + R + "/panel_result/resultPanelList_0;wait 3;tap " + R + "/panel_result/resultPanelList_3/okBtn;wait 6;" + Operator + "tap " + R + "/panel_result/resultPanelList_4/okBtn;wait 8;" + Operator
		+ "tap " + R + "/panel_result/resultPanelList_5/okButton;wait 60;" + Next + "wait 3;tap " + R + "/panel_get_reward/anc_center/null_window/null_button_ok;wait 35;"
		+ Next + "wait 5;tap " + M + "0001;wait 30;show;" + Next + "wait 3;" + Helper + Next + "wait 5;" + Sortie;
	// battle 2 won with its friend request's story, the second quest select, its quest, a helper and the sortie (step 9)
	public const string Battle2ToBattle3 = "wait 60;tap " + R + "/panel_result/resultPanelList_0;wait 3;tap " + R + "/panel_story0/btnNext;wait 3;tap " + R + "/panel_result/resultPanelList_2/okBtn;wait 5;tap " + R + "/panel_result/resultPanelList_3/okBtn;wait 60;"
		+ "tap " + R + "/panel_get_reward/anc_center/null_window/null_button_ok;wait 30;" + Next + "wait 5;tap " + M + "0000;wait 30;" + Next + "wait 3;" + Helper + Sortie;
	// battle 3's first story offers the skip of area 4 (its right button): step 10, the third quest select
	public const string Battle3ToQuestSelect3 = "wait 5;tap " + R + "/panel_story/_btnSkip;wait 3;show;tap " + D + "/buttonRightLocator/common_button_green(Clone);wait 60;show";

	[Fact]
	public void TheFirstStoryBattlesSkipGoesToTheThirdQuestSelect()
	{
		using (GameRun run = new GameRun())
		{
			string[] shows = run.Play(SkipToQuestSelect3).Split("\nadjust_heaven_app");
			Assert.Contains("m_caption label=\"TUTORIAL_BATTLE_TITLE\"", shows[1]);
			Assert.Contains("m_label label=\"TUTORIAL_BATTLE_YES\"", shows[1]);
			Assert.Contains("    tutorial_gasha", shows[2]);
			Assert.Contains("panel_mission_selection", shows[2]);
			Assert.Contains("\"tutorial_seq\": 10,", run.Saved);
		}
	}

	// Battle 1's result has tutorial_operator's word on the rank up and the drop; the quest selects'
	// helpers are the stand-in's rivals (a lone new player has no other player); battles 2 and 3
	// follow, and battle 3's story skips to the third quest select (step 10).
	[Fact]
	public void TheQuestSelectsTakeARivalAlongToBattles2And3()
	{
		using (GameRun run = new GameRun())
		{
			string[] shows = run.Play(ToBattle2 + Battle2ToBattle3 + Battle3ToQuestSelect3).Split("\nadjust_heaven_app");
			Assert.Contains("    tutorial_operator", shows[1]);
			Assert.Contains("_dialogTxt label=\"　「Your rank rises with each battle.」", shows[1]);
			Assert.Contains("_dialogTxt label=\"　「These are the items the battle dropped.」", shows[2]);
			Assert.Contains("_dialogTxt label=\"　「Take a helper along. Tap the first one.」", shows[3]);
			Assert.Contains("m_txt_helper_name label=\"Rival Rookie\"", shows[3]);
			Assert.Contains("m_txt_helper_name label=\"Rival Ace\"", shows[3]);
			Assert.Contains("m_caption label=\"TUTORIAL_SKIP_STORY_TITLE\"", shows[4]);
			Assert.Contains("panel_battle_tutorial", shows[4]);
			Assert.Contains("    tutorial_gasha", shows[5]);
			Assert.Contains("\"tutorial_seq\": 10,", run.Saved);
		}
	}

	// A start stopped after the first quest select's sortie (step 7) resumes at battle 2 after the
	// title's tap; its win goes on to the second quest select (step 8).
	[Fact]
	public void AStartStoppedAtBattle2ResumesThere()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(ToBattle2);
			Assert.Contains("\"tutorial_seq\": 7,", run.Saved);
			string[] shows = run.Play("wait 20;tap " + R + "/panel_title_frame/anc_center/btn_screen;wait 60;show;tap " + R + "/panel_result/resultPanelList_0;wait 3;tap " + R + "/panel_story0/btnNext;wait 3;tap " + R + "/panel_result/resultPanelList_2/okBtn;wait 5;tap " + R + "/panel_result/resultPanelList_3/okBtn;wait 60;show").Split("\nadjust_heaven_app");
			Assert.Contains("resultPanelList_0", shows[1]);
			Assert.Contains("    tutorial_quest_select", shows[2]);
			Assert.Contains("\"tutorial_seq\": 8,", run.Saved);
		}
	}

	// Declining the skip (the story skip's left button, then the skip confirm's TUTORIAL_SKIP_START)
	// runs the practice battle (step 1) with its battle tutorial; its pause offers the area skip,
	// whose left button goes on to the intermission (step 3).
	[Fact]
	public void DecliningTheSkipRunsThePracticeBattle()
	{
		using (GameRun run = new GameRun())
		{
			string[] shows = run.Play(GameRun.Terms + "tap " + R + "/panel_title_frame/anc_center/btn_screen;wait 60;" + Next + "wait 2;tap " + R + "/panel_story/_btnSkip;wait 3;tap " + D + "/buttonLeftLocator/common_button_red(Clone);wait 5;tap " + D + "0/buttonRightLocator/common_button_green(Clone);wait 50;"
				+ Next + "wait 10;tap " + R + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_pause;wait 1;show;tap " + D + "/buttonLeftLocator/common_button_red(Clone);wait 60;show").Split("\nadjust_heaven_app");
			Assert.Contains("titleLabel label=\"TUTORIAL_BATTLE_TITLE_SUB_01\"", shows[1]);
			Assert.Contains("m_caption label=\"TUTORIAL_BATTLE_TITLE\"", shows[1]);
			Assert.Contains("\n  tutorial_intermission", shows[2]);
			Assert.Contains("\"tutorial_seq\": 3,", run.Saved);
		}
	}

	// The whole tutorial without a skip, in one start: the practice battle and arena, the intermission,
	// the epilogue, the three story battles with their quest selects, the gasha, the team, the mission
	// and the name, to my page.
	[Fact]
	public void TheWholeTutorialWithoutSkipsEndsOnMyPage()
	{
		using (GameRun run = new GameRun())
		{
			string[] shows = run.Play(TutorialPracticeTests.ToPractice + TutorialPracticeTests.Practice + TutorialArenaTests.Arena + ";wait 5;" + Next + "wait 30;tap " + R + "/panel_tutorial_prologue/anc_bottom_right/btn_ok;"
				+ Battle1ToBattle2 + Battle2ToBattle3 + TutorialBattle3Tests.Battle3 + ";" + GameRun.Gasha + GameRun.Team + GameRun.Mission + GameRun.Finish + "show").Split("\nadjust_heaven_app");
			Assert.Contains("userName label=\"Player1\"", shows[shows.Length - 1]);
			Assert.DoesNotContain("tutorial_", shows[shows.Length - 1]);
			Assert.Contains("\"tutorial_seq\": 13,", run.Saved);
			// nothing thrown on the way: the practice battle's and battle 3's bullets find no map
			// chips those battles never start, battle 1's warnings are sized for its field
			Assert.DoesNotContain("Exception", run.Errors);
		}
	}
}

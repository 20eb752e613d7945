using Xunit;

// The story group's ways: the unit quests from the launcher's unit menu, headless, against the tests'
// own server stand-in.
public class StoryTests
{
	const string Root = GameRun.Root;
	const string UnitMenu = "tap " + Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + Root + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/";
	const string Units = Root + "/panel_unit_quest/unitGrid";

	[Fact]
	public void UnitQuestListsThePlayersUnitsThatHaveUnitQuests()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + UnitMenu + "m_btnUnitScenario;wait 10;show");
			// the chara_quest rows name quests of three of the player's five units
			Assert.Contains("panel_unit_quest", s);
			Assert.Contains("          0000", s);
			Assert.Contains("          0002", s);
			Assert.DoesNotContain("          0003", s);
		}
	}

	[Fact]
	public void AUnitsQuestPlaysItsDramaLineByLineAndRecordsTheClear()
	{
		using (GameRun run = new GameRun())
		{
			const string Story = Root + "/panel_story0";
			string s = run.Play(GameRun.MyPage + UnitMenu + "m_btnUnitScenario;wait 10;tap " + Units + "/0002/btn;wait 10;show;tap " + Story + "/btnNext;wait 1;tap " + Story + "/btnNext;wait 3;show;tap " + Story + "/_btnSkip;wait 15;show");
			string[] shows = s.Split("static_manager");
			// the first line of the script: its background, speaker, line and character
			Assert.Contains("_bgTex texture=EpisodeBG_001", shows[1]);
			Assert.Contains("_charaName label=\"Rin\"", shows[1]);
			Assert.Contains("The hangar is quiet tonight.", shows[1]);
			Assert.Contains("m_charaTex texture=story_chara_00001", shows[1]);
			// two taps: the line shown whole, then the next speaker's line
			Assert.Contains("_charaName label=\"Max\"", shows[2]);
			Assert.Contains("Then we run the drill once more.", shows[2]);
			// skip: the drama's end returns to the unit quests
			Assert.DoesNotContain("panel_story0", shows[3]);
			Assert.Contains("panel_unit_quest", shows[3]);
			// the unit's first quest (chara_quest 10000003, seq 1) is cleared
			Assert.Contains("15300002", run.Saved);
		}
	}

	[Fact]
	public void AQuestWithoutEnemiesPlaysItsDramaAndReturnsToMissionSelection()
	{
		using (GameRun run = new GameRun())
		{
			const string Story = Root + "/panel_story";
			const string Episodes = Root + "/panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid";
			const string Quest = Episodes + "/0006/null_common/null_list/sub_list/grid/0000";
			string s = run.Play(GameRun.MyPage + "tap " + Root + "/panel_my_page/battleBtn;wait 3;tap " + Root + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;tap " + Episodes + "/0006;wait 3;tap " + Quest + ";wait 20;show;tap " + Story + "/btnNext;wait 1;tap " + Story + "/btnNext;wait 3;show;tap " + Story + "/_btnSkip;wait 20;show;"
				+ "tap " + Quest + ";wait 5;tap " + Root + "/panel_get_reward/anc_center/null_window/null_button_ok;wait 5;tap " + Quest + ";wait 20;show");
			string[] shows = s.Split("static_manager");
			// the quest's drama (dramas/15100000.txt): its first line, then the next speaker's
			Assert.Contains("_bgTex texture=EpisodeBG_002", shows[1]);
			Assert.Contains("_charaName label=\"Cleo\"", shows[1]);
			Assert.Contains("Briefing starts now. The city line is ours.", shows[1]);
			Assert.Contains("_charaName label=\"Ben\"", shows[2]);
			// skip: back to mission selection on the quest's episode, the quest cleared
			Assert.DoesNotContain("panel_story", shows[3]);
			Assert.Contains("title label=\"Briefing\"", shows[3]);
			Assert.Matches("\"cleared_quests\": \\[[^\\]]*15100000", run.Saved);
			// the first clear's window shows the quest's prize, the one the stand-in saved (150 + 5 cp)
			Assert.Contains("rewardNum label=\"5\"", shows[3]);
			Assert.Contains("\"cp_free\": 155", run.Saved);
			// the window's backdrop takes the tap on the quest behind it; after its OK the quest plays again
			Assert.Contains("tap: nothing at " + Quest, s);
			Assert.Contains("_charaName label=\"Cleo\"", shows[shows.Length - 1]);
			Assert.DoesNotContain("Exception", run.Errors);
		}
	}

	// The story album (the option list's story button): volume 1's chapters from chapter zero (the
	// prologue), chapter 1's first quest (Outskirts, cleared) plays its drama (MenuAlbumSenarioPlay: a
	// narration of the quest and its episode), and its skip returns to the chapter's quests.
	[Fact]
	public void TheStoryAlbumPlaysAClearedQuestsDrama()
	{
		using (GameRun run = new GameRun())
		{
			const string List = Root + "/panel_scenario_selection/scrollPanel/m_Grid";
			string s = run.Play(GameRun.MyPage + "tap " + Root + "/panel_my_page/optionBtn;wait 10;tap " + Root + "/panel_story/btnNext;wait 3;tap " + Root + "/panel_option_list/StoryBtn;wait 8;tap " + List + "/0000/clickEvent;wait 3;tap " + List + "/0000/clickEvent;wait 3;show;"
				+ "tap " + List + "/0001/clickEvent;wait 3;tap " + List + "/0000/clickEvent;wait 15;show;tap " + Root + "/panel_story/btnNext;wait 1;tap " + Root + "/panel_story/btnNext;wait 3;show;tap " + Root + "/panel_story/_btnSkip;wait 10;show");
			string[] shows = s.Split("static_manager");
			// volume 1: chapter zero, then chapter 1
			Assert.Contains("messageLabel label=\"SCENARIO_SELECTION_TXT_CHAPTER_ZERO\"", shows[1]);
			Assert.Contains("messageLabel label=\"SCENARIO_SELECTION_TXT_CHAPTER_FORMAT\"", shows[1]);
			// the quest's drama on its episode's background, then its episode's story
			Assert.Contains("_bgTex texture=EpisodeBG_001", shows[2]);
			Assert.Contains("_dialogTxt label=\"　「Outskirts」", shows[2]);
			Assert.Contains("Hold the city outskirts.", shows[3]);
			Assert.DoesNotContain("panel_story", shows[4]);
			Assert.Contains("title label=\"SCENARIO_SELECTION_SUBTITLE_EPISODE_SELECTION\"", shows[4]);
		}
	}
}

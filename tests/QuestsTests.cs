using Xunit;

// The quests group's way: my page's battle button, the sortie dialog, mission selection and on to
// the start of a battle, headless, against the tests' own server stand-in.
public class QuestsTests
{
	const string Root = GameRun.Root;
	// the first start's way to my page, with time for the first download on a busy machine
	static readonly string MyPage = GameRun.MyPage.Replace("wait 15;", "wait 40;");
	const string Sortie = "tap " + Root + "/panel_my_page/battleBtn;wait 3;tap " + Root + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;";
	const string Episodes = Root + "/panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid";

	[Fact]
	public void MissionSelectionListsTheEpisodesAndQuestsOfTheStoryWithTheirStaminaAndClearMarks()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(MyPage + "tap " + Root + "/panel_my_page/battleBtn;wait 3;show;tap " + Root + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;tap " + Episodes + "/0004;wait 3;show");
			// the sortie dialog: all four menus open at the player's rank (their seals faded out)
			Assert.Contains("panel_sally_type", s);
			Assert.DoesNotContain("conquest_seal", s);
			// the chapter's episodes, newest first: 4 locked, 3 open with one new quest, 2 cleared
			Assert.Contains("name label=\"QUEST_SELECT_LOCKED_QUEST_NAME\"", s);
			Assert.Contains("name label=\"Highway Run\"", s);
			Assert.Contains("name label=\"City Line\"", s);
			// episode 3 opened: its quests with their stamina and level
			Assert.Contains("title label=\"Toll Gate\"", s);
			Assert.Contains("title label=\"Highway Entrance\"", s);
			Assert.Contains("stamina label=\"4\"", s);
			Assert.Contains("15100005", run.Saved);
		}
	}

	[Fact]
	public void TeamConfirmationListsTheSupportersAndTheSortieTakesTheQuestsStaminaAndStartsTheBattle()
	{
		using (GameRun run = new GameRun())
		{
			// two other players of the stand-in, the supporters
			run.Play(MyPage, "other1");
			run.Play(MyPage, "other2");
			string s = run.Play(MyPage + Sortie + "tap " + Episodes + "/0004;wait 3;tap " + Episodes + "/0004/null_common/null_list/sub_list/grid/0002;wait 20;show;"
				+ "tap " + Root + "/panel_friend_selection/script_group_transformer/null_postisions/anc_center/holder_p_center/null_friends/scr_list/UIgrid/0001;wait 10;show;tap " + Root + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 30;show");
			Assert.Contains("m_txt_helper_name label=\"Player1\"", s);
			Assert.Contains("m_txt_helper_name label=\"Player2\"", s);
			// the party window for the chosen quest, with the player's stamina before the sortie
			Assert.Contains("m_txtStory label=\"Highway Entrance\"", s);
			Assert.Contains("m_txtCurrentAp label=\"20\"", s);
			Assert.Contains("m_txtUP1TotalStrength label=\"1555\"", s);
			// the sortie: stamina 20 - 4 on the saved player, the quest started, and the game has
			// left team confirmation and the battle download for the battle
			Assert.Contains("\"st\": 16", run.Saved);
			Assert.Matches("\"played_quests\": \\[\\s*15100006", run.Saved);
			string after = s.Substring(s.LastIndexOf("waited 30"));
			Assert.DoesNotContain("team_confirmation", after);
			Assert.DoesNotContain("battle_download", after);
		}
	}

	[Fact]
	public void ScenarioSelectionListsTheClearedStoryQuestsByVolumeAndEpisode()
	{
		using (GameRun run = new GameRun())
		{
			string list = Root + "/panel_scenario_selection/scrollPanel/m_Grid";
			string s = run.Play(MyPage + "tap " + Root + "/panel_my_page/optionBtn;wait 10;tap " + Root + "/panel_story/btnNext;wait 3;tap " + Root + "/panel_option_list/StoryBtn;wait 8;show;"
				+ "tap " + list + "/0000/clickEvent;wait 3;tap " + list + "/0000/clickEvent;wait 3;tap " + list + "/0001/clickEvent;wait 3;show");
			// the album's two kinds, story and event
			Assert.Contains("messageLabel label=\"SCENARIO_SELECTION_TYPE_EVENT\"", s);
			// story: one volume; its episodes (the tutorial's first) and an episode's quests, from the
			// cleared quests the stand-in sends
			Assert.Contains("messageLabel label=\"SCENARIO_SELECTION_TXT_QUEST_FORMAT\"", s);
			Assert.Contains("title label=\"SCENARIO_SELECTION_SUBTITLE_EPISODE_SELECTION\"", s);
			Assert.Contains("15100005", run.Saved);
		}
	}

	[Fact]
	public void StatusMissionsShowTheProgressAndAReachedMissionsRewardIsReceived()
	{
		using (GameRun run = new GameRun())
		{
			string window = Root + "/panel_status_mission";
			string s = run.Play(MyPage + "tap " + Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_mission;wait 8;tap " + window + "/normalData/tab;wait 3;show;"
				+ "tap " + window + "/anc_center/winbase/null_normal_mission/null_scrollview/scr_scroll_view/grid/0000/spr_base;wait 5;show");
			// the daily and the normal missions with the player's progress (five story quests
			// cleared: the first mission reached, the second not yet)
			Assert.Contains("rule label=\"[ffffff]Go on 1 sortie today\"", s);
			Assert.Contains("barData label=\"0/1\"", s);
			Assert.Contains("rule label=\"[ffffff]Clear 3 story quests\"", s);
			Assert.Contains("barData label=\"5/6\"", s);
			// its reward received: 15 cp, kept by the stand-in
			Assert.Contains("rewardNum label=\"15\"", s);
			Assert.Matches("\"missions_received\": \\[\\s*1001", run.Saved);
		}
	}

	// The sortie's check of the stamina: four sorties of Ambush (5 stamina, a player alone, so the
	// party window opens without supporters) spend the 20 a new player has, and the fifth choice
	// opens the game's stamina recovery window instead of team confirmation.
	[Fact]
	public void ASortieWithoutEnoughStaminaOpensTheGamesRecoveryWindow()
	{
		using (GameRun run = new GameRun())
		{
			string ambush = Sortie + "tap " + Episodes + "/0005;wait 3;tap " + Episodes + "/0005/null_common/null_list/sub_list/grid/0000;wait 20;";
			string setOff = "tap " + Root + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 30";
			run.Play(MyPage + ambush + setOff);
			for (int i = 0; i < 3; i++)
			{
				run.Play(GameRun.Login + ambush + setOff);
			}
			Assert.Contains("\"st\": 0,", run.Saved);
			string s = run.Play(GameRun.Login + ambush + "show");
			Assert.Contains("stamina label=\"0/20\"", s);
			Assert.Contains("titleLabel label=\"QUEST_SELECT_LACK_CP_SELECT_ITEM_TITLE\"", s);
			Assert.DoesNotContain("team_confirmation", s);
		}
	}
}

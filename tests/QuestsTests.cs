using System.Text.RegularExpressions;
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
	// the sortie's button, and the skip of the battleship action's intro that a device's first quest
	// battle shows after the captain's cut-in at the first wave (about 12 s after the sortie)
	const string SetOff = "tap " + Root + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 15;tap " + Root + "/panel_story0/_btnSkip;";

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
			// Toll Gate cleared (written while the stand-in is stopped): Harbor Siege's quests run the
			// campaign Stamina half (QuestList's c_list and ap_list), and Harbor Gate's sortie (with its
			// special guest) takes 3 of its 6 stamina
			run.Change(saved => saved.Replace("\"cleared_quests\": [", "\"cleared_quests\": [ 15100008,"));
			string harbor = run.Play(GameRun.Login + Sortie + "tap " + Episodes + "/0003;wait 3;show;tap " + Episodes + "/0003/null_common/null_list/sub_list/grid/0001;wait 20;"
				+ "tap " + Root + "/panel_friend_selection/script_group_transformer/null_postisions/anc_center/holder_p_center/null_friends/scr_list/UIgrid/0000;wait 10;"
				+ "tap " + Root + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 30");
			Assert.Matches("title label=\"Harbor Gate\"[^\\n]*\\n[^\\n]*\\n\\s*stamina label=\"3\"[\\s\\S]*?textCampaignName label=\"Stamina half\"", harbor);
			Assert.Contains("\"st\": 17", run.Saved);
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
				+ "tap " + Root + "/panel_friend_selection/script_group_transformer/null_postisions/anc_center/holder_p_center/null_friends/scr_list/UIgrid/0001;wait 10;show;" + SetOff + "wait 15;show");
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
			string after = s.Substring(s.LastIndexOf("waited 15"));
			Assert.DoesNotContain("team_confirmation", after);
			Assert.DoesNotContain("battle_download", after);
			// strangers both; then Player1 a friend (both sides' friends) and Player2 in Player3's
			// guild: their rows carry the friend's and the guild member's marks (UserHelp's lists)
			Assert.Contains("m_mark_is_friend sprite=btlform_friend_icon_guest", s);
			run.Change(saved => Regex.Replace(Regex.Replace(saved, "(\"user_id\": ([13]),[\\s\\S]*?\"friends\": )\\[\\]", m => m.Groups[1].Value + "[" + (m.Groups[2].Value == "1" ? 3 : 1) + "]"),
				"(\"user_id\": [23],[\\s\\S]*?\"guild_id\": )0", "${1}5"));
			string marks = run.Play(GameRun.Login + Sortie + "tap " + Episodes + "/0004;wait 3;tap " + Episodes + "/0004/null_common/null_list/sub_list/grid/0002;wait 20;show");
			Assert.Contains("m_mark_is_friend sprite=btlform_friend_icon_friend", marks);
			Assert.Contains("m_mark_is_friend sprite=btlform_friend_icon_guild", marks);
			Assert.DoesNotContain("btlform_friend_icon_guest", marks);
		}
	}

	// The supporters' back button (with one other player, so the list shows) returns to mission
	// selection, as the arena formation's handler for the same panel does.
	[Fact]
	public void TheSupportersBackButtonReturnsToMissionSelection()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(MyPage, "other1");
			string s = run.Play(MyPage + Sortie + "tap " + Episodes + "/0004;wait 3;tap " + Episodes + "/0004/null_common/null_list/sub_list/grid/0002;wait 20;"
				+ "tap " + Root + "/panel_friend_selection/m_TopBtn_Back;wait 10;show");
			string after = s.Substring(s.LastIndexOf("waited 10"));
			Assert.DoesNotContain("panel_friend_selection", after);
			Assert.Contains("panel_mission_selection", after);
			Assert.Contains("title label=\"Highway Entrance\"", after);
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
			string setOff = SetOff + "wait 15";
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

	// A lost battle's continue (Ambush, its two strong enemies sink the party): the continue window
	// shows the cp held and after the continue's one; the continue (UserContinue) takes it from the
	// saved player and the battle goes on, the window gone and the party's gauges back.
	[Fact]
	public void ALostBattlesContinueTakesItsCpAndTheBattleGoesOn()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(MyPage + Sortie + "tap " + Episodes + "/0005;wait 3;tap " + Episodes + "/0005/null_common/null_list/sub_list/grid/0000;wait 20;" + SetOff + "wait 25;"
				+ "tap " + Root + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_auto;wait 140;show;tap " + Root + "/dialog_panel/panel_continue_select/m_buttonRightEvent;wait 5;show");
			string lost = s.Substring(s.LastIndexOf("waited 140"));
			Assert.Contains("m_labelRight label=\"BATTLE_DEAD_BUTTON_CONTINUE\"", lost);
			Assert.Contains("m_haveNum label=\"150\"", lost);
			Assert.Contains("m_afterNum label=\"149\"", lost);
			string after = s.Substring(s.LastIndexOf("waited 5"));
			Assert.DoesNotContain("panel_continue_select", after);
			Assert.Contains("status_gauge_player", after);
			Assert.Contains("\"cp_free\": 149", run.Saved);
		}
	}

	// The status missions' receive-all (the normal tab's button, shown while a mission is reached):
	// the reached mission's reward window (UserMissionAllGetPrize: its 15 cp saved, the mission
	// received), whose ok lists the missions again with the button gone.
	[Fact]
	public void StatusMissionsReceiveAllTakesTheReachedMissionsRewards()
	{
		using (GameRun run = new GameRun())
		{
			string window = Root + "/panel_status_mission";
			string s = run.Play(MyPage + "tap " + Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_mission;wait 8;tap " + window + "/normalData/tab;wait 3;tap " + window + "/allGetButton;wait 5;show;tap " + Root + "/panel_get_icon/m_BtnOK;wait 5;show");
			int ok = s.LastIndexOf("waited 5"), all = s.LastIndexOf("waited 5", ok - 1);
			Assert.Contains("titleLabel label=\"MISSION_STATUS_GET_ALL_REWARD_TITLE\"", s.Substring(all, ok - all));
			Assert.Contains("number label=\"×15\"", s.Substring(all, ok - all));
			Assert.DoesNotContain("allGetButton", s.Substring(ok));
			Assert.Contains("barData label=\"5/6\"", s.Substring(ok));
			Assert.Matches("\"missions_received\": \\[\\s*1001\\s*\\]", run.Saved);
			Assert.Contains("\"cp_free\": 165", run.Saved);
		}
	}

	// The status missions' premium tab: my page's premium pack on sale (p_icon 2) shows it, and it
	// lists the premium mission (mtype 3, its mission_premium row) with the player's progress.
	[Fact]
	public void StatusMissionsPremiumTabListsThePremiumMission()
	{
		using (GameRun run = new GameRun())
		{
			string window = Root + "/panel_status_mission";
			string s = run.Play(MyPage + "tap " + Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_mission;wait 8;tap " + window + "/premiumData/tab;wait 3;show");
			string tab = s.Substring(s.LastIndexOf("waited 3"));
			Assert.Contains("rule label=\"[ffffff]Premium: clear 10 story quests\"", tab);
			Assert.Contains("barData label=\"5/10\"", tab);
		}
	}

	// The party window's team change window (its change team button): a second team made with the
	// Lancer and saved, then its star makes it the main team (MainPartySet), and my page shows it.
	[Fact]
	public void ATeamsStarMakesItTheMainTeamMyPageShows()
	{
		using (GameRun run = new GameRun())
		{
			string launcher = "tap " + Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + Root + "/panel_launcher/menu_base/null_anc/anc_bottom/null_main_button/btn_prepare;wait 3;tap " + Root + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_normal_battle;wait 10;tap " + Root + "/panel_user_party_window/m_btnChangeTeam;wait 5;";
			string party = Root + "/panel_user_party_window/script_group_transformer/null_postisions/";
			string s = run.Play(MyPage + launcher + "tap " + Root + "/m_TeamSelectWindowPrefab/m_btn_teams_1;wait 5;tap " + party + "anc_center/holder_p_center/null_scroll_card_slot/scr_main/item_unit_main_01/null_info_common/btn_robo;wait 10;"
				+ "tap " + Root + "/panel_belongs_list/anc_center/null_move_trans/null_list/unit_card_list/scr_main/UIgrid/0004/card_pool_4/cardPrefab(Clone)/tex_icon;wait 5;tap " + party + "anc_right/holder_p_right/null_battle_formation_parts/btn_decide;wait 10;"
				+ launcher + "tap " + Root + "/m_TeamSelectWindowPrefab/m_btn_star_pos_1;wait 5;tap " + Root + "/m_TeamSelectWindowPrefab/m_btn_teams_1;wait 5;tap " + Root + "/panel_user_party_window/trans_controller/info_root/panel_top_bar(Clone)/btn_mypage;wait 30;show");
			Assert.Contains("\"main_party\": 1,", run.Saved);
			string myPage = s.Substring(s.LastIndexOf("waited 30"));
			Assert.Contains("robotName label=\"Lancer\"", myPage);
		}
	}

	// A closed tab (the new player's event tab, no event quest: TabGrayOut turns its collider off)
	// takes no tap, and the story tab stays the one shown. The story and challenge tabs' badges count
	// their own quests not started yet (QuestList's s_cnt and clg_cnt).
	[Fact]
	public void AClosedTabTakesNoTap()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(MyPage + Sortie + "tap " + Root + "/panel_mission_selection/tab/eventTab;wait 8;show");
			Assert.Contains("tap: nothing at " + Root + "/panel_mission_selection/tab/eventTab", s);
			Assert.Matches("storyNotificationInfo\\s+obj\\s+label label=\"2\"", s);
			Assert.Matches("challengeNotificationInfo\\s+obj\\s+label label=\"2\"", s);
			// the story tab's active sprite lit (no colour shown: white), the event tab's not
			Assert.Matches("storyTab\\s+activeSprite\\s+challengeTab", s);
			Assert.Matches("eventTab\\s+activeSprite color=RGBA\\([^)]*, 0\\.000\\)", s);
		}
	}

	// The challenge tab's special lineup: its first quest has one (sp 1), so the tab shows the
	// lineup button, which lists the lineup's units with their abilities (QuestSpecialAbilityList).
	[Fact]
	public void TheChallengeTabsSpecialLineupButtonListsTheLineupsUnits()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(MyPage + Sortie + "tap " + Root + "/panel_mission_selection/tab/challengeTab;wait 8;tap " + Root + "/panel_mission_selection/eventTopView/btnSpecificLineup;wait 5;show");
			Assert.Contains("name label=\"Proving Ground\"", s);
			string window = s.Substring(s.IndexOf("panel_specific_lineup_window"));
			Assert.Contains("unitName label=\"Guard\"", window);
			Assert.Contains("abilityName label=\"Hard Armor\"", window);
			Assert.Contains("abilityName label=\"Sharp Aim\"", window);
		}
	}

	// The challenge tab's Target Drill takes skip passports: locked until cleared, its first clear
	// gives three; then its skip button's window skips one battle (QuestSkipResult: the stamina and a
	// passport taken, the quest's drops shown). The won battle takes all four of its drops: the party
	// window's back brings the result to mission selection, which shows the first clear's window and
	// then the prize for the four (an SR ticket, item 20), saved once; the quest's row shows the four
	// drop marks.
	[Fact]
	public void AClearedQuestIsSkippedWithASkipPassport()
	{
		using (GameRun run = new GameRun())
		{
			string drill = Sortie + "tap " + Root + "/panel_mission_selection/tab/challengeTab;wait 8;tap " + Episodes + "/0001;wait 3;", tapResult = "tap " + Root + "/panel_result/resultPanelList_";
			string s = run.Play(MyPage + drill + "show;tap " + Episodes + "/0001/null_common/null_list/sub_list/grid/0000;wait 20;"
				+ SetOff + "wait 25;"
				+ "tap " + Root + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_auto;wait 130;show;" + tapResult + "0;wait 5;" + tapResult + "1;wait 5;" + tapResult + "3/okBtn;wait 5;" + tapResult + "5/okButton;wait 60;"
				+ "tap " + Root + "/panel_user_party_window/trans_controller/info_root/panel_top_bar(Clone)/backBtnObj/backBtn;wait 20;show;tap " + Root + "/panel_get_reward/anc_center/null_window/null_button_ok;wait 10;show");
			string[] windows = s.Split("waited 20")[^1].Split("waited 10");
			Assert.Contains("titleLabel label=\"QUEST_SELECT_GET_FIRST_CLEAR\"", windows[0]);
			Assert.Contains("titleLabel label=\"QUEST_SELECT_GET_DROP_COMP\"", windows[1]);
			Assert.Contains("title label=\"Target Drill\"", s);
			Assert.Contains("passPortLock", s);
			Assert.Contains("resultPanelList_0", s);
			Assert.Contains("\"42\": 3", run.Saved);
			s = run.Play(GameRun.Login + drill + "tap " + Episodes + "/0001/null_common/null_list/sub_list/grid/0000/battleSkip;wait 5;show;tap " + Root + "/panel_skip_passport/sortieBtn;wait 10;show");
			Assert.Contains("passPortNum label=\"3\"", s);
			string result = s.Substring(s.LastIndexOf("panel_skip_result"));
			Assert.Contains("name label=\"ITEM_TYPE_MATERIAL_A\"", result);
			Assert.Contains("num label=\"2\"", result);
			Assert.Contains("\"42\": 2", run.Saved);
			Assert.Matches("\"20\": 1\\b", run.Saved);
			s = run.Play(GameRun.Login + drill + "show");
			Assert.Equal(4, Regex.Matches(s, "dropList_\\d\n\\s+tex texture=").Count);
		}
	}

	// The challenge tab's VS quest: its sortie opens the PvP formation against the quest's enemy team
	// (UserPartyVsList), whose battle button starts it (QuestVsPlay) in the PvP battle; the won
	// battle's result (QuestVsResult) clears it with its three skip passports, and its skip window
	// shows the VS team (UserPartyVsList) and skips a battle.
	[Fact]
	public void AVsQuestIsFoughtInThePvPBattleAndThenSkipped()
	{
		using (GameRun run = new GameRun())
		{
			string sparring = Sortie + "tap " + Root + "/panel_mission_selection/tab/challengeTab;wait 8;tap " + Episodes + "/0000;wait 3;";
			string result = Root + "/panel_result/resultPanelList_";
			string s = run.Play(MyPage + sparring + "tap " + Episodes + "/0000/null_common/null_list/sub_list/grid/0000;wait 20;show;"
				+ "tap " + Root + "/panel_story/_btnSkip;wait 3;tap " + Root + "/panel_story/_btnSkip;wait 3;tap " + Root + "/panel_pvp_formation/m_btn_battle_seiha;wait 60;show;"
				+ "tap " + Root + "/panel_story0/_btnSkip;wait 3;tap " + Root + "/panel_story0/_btnSkip;wait 3;tap " + Root + "/panel_pvp_battle_ui/autoBtn;wait 900;tap " + result + "0;wait 5;tap " + result + "1;wait 5;tap " + result + "6/okBtn;wait 60;show");
			Assert.Contains("title label=\"PVP_FORMATION_VS_QUEST_TITLE\"", s);
			Assert.Contains("txtQuestName label=\"Instructors\"", s);
			Assert.Contains("panel_pvp_battle_ui", s);
			Assert.Contains("name label=\"Instructors\"", s);
			Assert.Contains("panel_mission_selection", s.Substring(s.LastIndexOf("waited 60")));
			// the result's reply, a win, brings the first clear's window (its three skip passports) back to mission selection
			Assert.Contains("titleLabel label=\"QUEST_SELECT_GET_FIRST_CLEAR\"", s.Substring(s.LastIndexOf("waited 60")));
			Assert.Contains("rewardName label=\"ITEM_TYPE_SKIP_PASSPORT\"", s.Substring(s.LastIndexOf("waited 60")));
			Assert.Matches("\"cleared_quests\": \\[[^\\]]*15400002", run.Saved);
			Assert.Contains("\"42\": 3", run.Saved);
			s = run.Play(GameRun.Login + sparring + "tap " + Episodes + "/0000/null_common/null_list/sub_list/grid/0000/battleSkip;wait 5;show;tap " + Root + "/panel_skip_passport/sortieBtn;wait 10");
			Assert.Contains("teamInfo label=\"QUEST_SKIP_TEAM_DESCRIPTION_VS\"", s);
			Assert.Contains("\"42\": 2", run.Saved);
		}
	}

	// With the last quest of the first chapter cleared (the saved player changed) the second chapter
	// opens and mission selection shows it; its chapter button lists both chapters, the shown one
	// marked, and the tap on the first one lists that chapter's episodes.
	[Fact]
	public void ChapterSelectionListsTheChaptersAndShowsTheChosenOnesEpisodes()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(MyPage);
			run.Change(saved => saved.Replace("\"cleared_quests\": [", "\"cleared_quests\": [ 15100013,"));
			string s = run.Play(GameRun.Login + Sortie + "tap " + Root + "/panel_mission_selection/chapterSelectBtn;wait 5;show;tap " + Root + "/panel_chapter_selection/panel/m_Grid/0001;wait 10;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("title label=\"QUEST_SELECT_CHAPTER_SELECT_TITLE_CHAPTER\"", shows[0]);
			Assert.Contains("Space Front\" sprite=cmnbtn_a_base_green_on", shows[0]);
			Assert.Contains("Earth Front\" sprite=cmnbtn_a_base_green\n", shows[0]);
			Assert.DoesNotContain("name label=\"Highway Run\"", shows[0]);
			Assert.DoesNotContain("panel_chapter_selection", shows[1]);
			Assert.Contains("name label=\"Highway Run\"", shows[1]);
			Assert.DoesNotContain("Exception", run.Errors);
		}
	}

	// A won quest's drop of a unit the player has no card of (Outskirts' Guard, its card and party
	// slot taken out of the saved player as after its sale) is marked new (is_new_u): the items
	// panel plays its reveal (panel_card_obtain), whose tap ends it and the result goes on. The new
	// card opens the Guard's unit quest (its quest_unit row, Guard Duty), kept in the saved player;
	// the party window's back brings the result to mission selection, which shows its notice.
	[Fact]
	public void AQuestsDropOfAUnitThePlayerLacksShowsItsReveal()
	{
		using (GameRun run = new GameRun())
		{
			string result = "tap " + Root + "/panel_result/resultPanelList_";
			run.Play(MyPage);
			run.Change(saved => Regex.Replace(Regex.Replace(saved, "\\{\\s*\"uniq_id\": 102,[^}]*\\},\\s*", ""), "(\"units\": \\[\\s*101,\\s*)102,", "${1}0,"));
			Assert.Contains("\"unit_quests\": []", run.Saved);
			string s = run.Play(GameRun.Login + Sortie + "tap " + Episodes + "/0005;wait 3;tap " + Episodes + "/0005/null_common/null_list/sub_list/grid/0001;wait 20;" + SetOff + "wait 25;"
				+ "tap " + Root + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_auto;wait 130;" + result + "0;wait 5;" + result + "1;wait 5;" + result + "3/okBtn;wait 5;show;tap " + Root + "/panel_card_obtain/m_coli_finish;wait 5;" + result + "5/okButton;wait 60;show;"
				+ "tap " + Root + "/panel_user_party_window/trans_controller/info_root/panel_top_bar(Clone)/backBtnObj/backBtn;wait 20;show");
			string items = s.Substring(0, s.LastIndexOf("waited 60")), after = s.Substring(items.Length);
			Assert.Contains("panel_card_obtain", items);
			Assert.Contains("robotName label=\"Guard\"", items);
			Assert.DoesNotContain("panel_card_obtain", after);
			Assert.Contains("m_txtStory label=\"Outskirts\"", after);
			Assert.Matches("\"unit_quests\": \\[[^\\]]*15300003", run.Saved);
			Assert.Contains("titleLabel label=\"NOTICE_UNLOCK_UNIT_QUEST_TITLE\"", s.Substring(s.LastIndexOf("waited 20")));
		}
	}
}

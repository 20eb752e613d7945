using Xunit;

// The event scenes: the event detail from my page's event banner (the banner row with action 15 opens
// the touha event): the event's pickup unit, its buttons and the point rewards the stand-in lists
// against the saved player's points.
public class EventsTests
{
	const string R = GameRun.Root;
	// the skip of the battleship action's intro that a device's first quest battle shows after the
	// captain's cut-in at the first wave (about 12 s after the sortie)
	const string Skip = "tap " + R + "/panel_story0/_btnSkip;";

	[Fact]
	public void BannerOpensEventDetailWithItsRewards()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + R + "/my_page_scroll_banner/grid/0003;wait 10;tap " + R + "/panel_eventinfo/btn2;wait 5;show");
			Assert.Contains("textBtn2 label=\"EVENT_DETAIL_BTN_POINT\"", s);
			Assert.Contains("m_txt_unit_name label=", s);
			Assert.Contains("textTitle label=\"EVENT_COMMON_REWARD_WIN_TOUHA_TITLE\"", s);
			Assert.Contains("textCount label=\"500\"", s);
			Assert.Contains("textCount label=\"10000\"", s);
			Assert.Contains("textReward label=\"ITEM_TYPE_POT_STAMINA\"", s);
			// 1200 points reach the first two rewards only
			string list = s.Substring(s.IndexOf("textCount label=\"500\""));
			Assert.Contains("rootAchieved", list.Substring(0, list.IndexOf("textCount label=\"3000\"")));
			Assert.DoesNotContain("rootAchieved", list.Substring(list.IndexOf("textCount label=\"3000\"")));
			Assert.Matches("\"touha_pt\": 1200", run.Saved);
			Assert.Matches("\"banner_log\": \\[\\s*5\\s*\\]", run.Saved);
		}
	}

	// The ranking button: the players and the event's rivals by their points, the player third with
	// its 1200 points, after its main party's leader was changed from its first card (the Striker)
	// to the Lancer in the party window.
	[Fact]
	public void EventDetailRankingListsThePlayersByPoints()
	{
		using (GameRun run = new GameRun())
		{
			const string Party = R + "/panel_user_party_window/script_group_transformer/null_postisions/";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_main_button/btn_prepare;wait 3;"
				+ "tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_normal_battle;wait 10;tap " + Party + "anc_center/holder_p_center/null_scroll_card_slot/scr_main/item_unit_main_01/null_info_common/btn_robo;wait 10;"
				+ "tap " + R + "/panel_belongs_list/anc_center/null_move_trans/null_list/unit_card_list/scr_main/UIgrid/0004/card_pool_4/cardPrefab(Clone)/tex_icon;wait 5;tap " + Party + "anc_right/holder_p_right/null_battle_formation_parts/btn_decide;wait 10;"
				+ "tap " + R + "/my_page_scroll_banner/grid/0003;wait 10;tap " + R + "/panel_eventinfo/btn3;wait 5;show");
			Assert.Contains("panel_event_ranking_window", s);
			int ace = s.IndexOf("textName label=\"Rival Ace\"");
			int player = s.IndexOf("textName label=\"Player1\"");
			int rookie = s.IndexOf("textName label=\"Rival Rookie\"");
			Assert.True(ace > 0 && ace < player && player < rookie);
			// the player's row with its main party's leader, the Lancer, which carries no pilot chip:
			// no pilot face (the Striker's chip is on its first card)
			Assert.Matches("\"units\": \\[\\s*104,", run.Saved);
			Assert.DoesNotMatch("textName label=\"Player1\"((?!textName)[\\s\\S])*pilotElementTex", s);
			Assert.Contains("textPt label=\"1200\"", s);
			Assert.Matches("\"touha_pt\": 1200", run.Saved);
		}
	}

	// The domination from the sortie dialog's conquest button: the map's areas (the first open, the
	// others locked), the first area's detail and the teams that cleared it with their units, its play
	// button into the party window for the area, and the sortie that takes its stamina (3 of 20) and
	// starts the battle.
	[Fact]
	public void ConquestMapAreaGoesIntoItsBattle()
	{
		using (GameRun run = new GameRun())
		{
			string map = R + "/panel_new_challenge_map/transBaseParent/", info = R + "/panel_new_challenge_quest_info/";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/battleBtn;wait 3;tap " + R + "/dialog_panel/panel_sally_type/m_btnConquest;wait 10;tap " + map + "BasePoint_0;wait 5;tap " + info + "tabTeamInfo;wait 5;show;tap " + info + "btnPlay;wait 15;show;tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 30");
			Assert.Contains("title label=\"DOMINATION_TOP_TITLE\"", s);
			Assert.Contains("BasePoint_2", s);
			Assert.Contains("txtQuestTitle label=\"Outpost\"", s);
			Assert.Contains("txtUserName label=\"Rival Lancer\"", s);
			// each team's units in its row: a unit's level and icon in its slot
			Assert.Matches("unit_0\\s+txtUnitLv label=\"DOMINATION_DETAIL_TEAMINFO_UNIT_LEVEL\\d+\"\\s+iconUnit", s);
			Assert.Contains("m_txtStory label=\"Outpost\"", s);
			Assert.Matches("\"st\": 17,", run.Saved);
			// the sortie saved the area as played, or already as cleared where the battle was won in the wait
			Assert.Matches("\"(played|cleared)_quests\": \\[[^\\]]*15600001", run.Saved);
		}
	}

	// The first area's team tab with the player among those who cleared it (written into the saved
	// player, with its ship at Lv 2): its row shows the ship's saved level (QuestSeihaClearTeam's c_lv).
	[Fact]
	public void ConquestTeamTabShowsTheClearingPlayersShipAtItsLevel()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			run.Change(saved => saved.Replace("\"cleared_quests\": [", "\"cleared_quests\": [ 15600001,").Replace("\"ship_levels\": {}", "\"ship_levels\": { \"40000001\": 2 }"));
			string s = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/battleBtn;wait 3;tap " + R + "/dialog_panel/panel_sally_type/m_btnConquest;wait 10;tap " + R + "/panel_new_challenge_map/transBaseParent/BasePoint_0;wait 5;tap " + R + "/panel_new_challenge_quest_info/tabTeamInfo;wait 5;show");
			Assert.Matches("txtUserName label=\"Player1\"\\n.*\\n\\s*txtShipLv label=\"DOMINATION_DETAIL_TEAMINFO_UNIT_LEVEL2\"", s);
		}
	}

	// The domination's VS mode from the map's VS button (with one other player): its intro, its areas,
	// the first area's play button into the VS attack formation with the other player's party as its
	// one wave, the sortie that takes the area's stamina (2 of 20) into the VS battle, and the battle,
	// after its guide and in auto, won: the area saved as cleared; the win's taps back to the map bring the
	// result's reply: the first-clear prize's window and the notice of the unit quest the prize opened.
	[Fact]
	public void ConquestVsAreaIsWonAgainstTheOtherPlayer()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "other1");
			// the win made certain (the battle's rolls are random): every exp of the saved other player at 0, its units at level 1
			run.Change(saved => System.Text.RegularExpressions.Regex.Replace(saved, "\"exp\": \\d+", "\"exp\": 0"));
			string map = R + "/panel_new_challenge_map/", info = R + "/panel_new_challenge_quest_info/";
			// the area's first-clear prize, the Guard, opens its unit quest (Guard Duty): the player's own Guard taken out of the saved player
			run.Play(GameRun.MyPage);
			run.Change(saved => System.Text.RegularExpressions.Regex.Replace(saved, "\\{\\s*\"uniq_id\": 1000102,[^}]*\\},\\s*", "").Replace("1000102,", "0,"));
			string s = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/battleBtn;wait 3;tap " + R + "/dialog_panel/panel_sally_type/m_btnConquest;wait 10;tap " + R + "/panel_story/btnNext;wait 3;tap " + map + "btnChangeBattleMode;wait 10;show;tap " + R + "/panel_story/btnNext;wait 30;tap " + map + "transBaseParent/BasePoint_0;wait 5;tap " + info + "btnPlay;wait 20;show;tap " + R + "/panel_story/_btnSkip;wait 3;tap " + R + "/panel_story/_btnSkip;wait 3;tap " + R + "/panel_pvp_formation/m_btn_battle_seiha;wait 30;show;"
				+ "tap " + R + "/panel_story/_btnSkip;wait 3;tap " + R + "/panel_story/_btnSkip;wait 3;tap " + R + "/panel_pvp_battle_ui/autoBtn;wait 1500;show;tap " + R + "/panel_pvp_result/resultObj_0;wait 10;tap " + R + "/panel_pvp_result/resultExp/okBtn;wait 10;leave 2;wait 10;show;tap " + R + "/panel_get_reward/anc_center/null_window/null_button_ok;wait 10;show");
			Assert.Contains("title label=\"DOMINATION_VS_TOP_TITLE\"", s);
			Assert.Contains("_dialogTxt label=\"　「In the VS domination your team takes each area from the other players' teams.」", s);
			Assert.Contains("title label=\"DOMINATION_VS_ATACK_SETTING_TITLE\"", s);
			Assert.Contains("txtWaveCount label=\"1\"", s);
			Assert.Contains("pvp_battle_manager", s);
			Assert.Contains("resultObj_0", s);
			Assert.Matches("\"st\": 18,", run.Saved);
			Assert.Matches("\"cleared_quests\": \\[[^\\]]*15700001", run.Saved);
			// the attack party's units got the area's card exp (2 x 10): the Striker's 900 is 920
			Assert.Contains("\"exp\": 920", run.Saved);
			// back on the map (ReturnMenuMain, the result's reply): the first-clear prize's window, then the unit quest's unlock notice
			string back = s.Substring(s.LastIndexOf("back after 2")), notice = back.Substring(back.LastIndexOf("tapped"));
			Assert.Contains("titleLabel label=\"DOMINATION_REWARD_GET_TITLE\"", back);
			Assert.Contains("rewardName label=\"Guard\"", back);
			Assert.Contains("titleLabel label=\"NOTICE_UNLOCK_UNIT_QUEST_TITLE\"", notice);
			Assert.Contains("charaQuestTitle label=\"Guard Duty\"", notice);
		}
	}

	// The raid from my page's raid button (the raid tab of mission selection): the raid bosses, the
	// defeated one's tap receives its rewards into the saved player (chips for the attack and for finding
	// it, points) and shows them, then the helpers who are not friends to send a request to.
	[Fact]
	public void RaidDefeatedBossGivesItsRewards()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/btnRaid;wait 15;tap " + R + "/panel_mission_selection/raidScrollList/m_Grid/0000;wait 10;show;tap " + R + "/panel_event_result/btnOK;wait 5;show");
			Assert.Contains("textDiscovererName label=\"Rival Lancer\"", s);
			Assert.Contains("textStatus label=\"EVENT_RAID_LIST_ITEM_STATUS_CLEARD\"", s);
			Assert.Contains("txtRewardParticipation label=\"3\"", s);
			Assert.Contains("txtRewardTotal label=\"5\"", s);
			Assert.Contains("panel_event_helpfriend_window", s);
			Assert.Contains("txt_name label=\"Rival Ace\"", s);
			Assert.Matches("\"raid_chip\": 20,", run.Saved);
			Assert.Matches("\"raid_pt\": 1500,", run.Saved);
			Assert.Matches("\"raid_received\": \\[\\s*7000001\\s*\\]", run.Saved);
		}
	}
	// A won quest (Outskirts, the battle's auto button) finds a raid boss: the result's raid_unit_id,
	// the boss saved as the player's; the next start's raid list shows it, found by the player at
	// full hp, with the two others.
	[Fact]
	public void AWonQuestFindsARaidBossTheRaidListShows()
	{
		using (GameRun run = new GameRun())
		{
			string m = R + "/panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid/", p = "tap " + R + "/panel_result/resultPanelList_";
			run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/battleBtn;wait 3;tap " + R + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;tap " + m + "0005;wait 3;tap " + m + "0005/null_common/null_list/sub_list/grid/0001;wait 20;tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 15;" + Skip + "wait 25;tap " + R + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_auto;wait 150;" + p + "0;wait 5;" + p + "1;wait 5;" + p + "3/okBtn;wait 5;" + p + "5/okButton;wait 60");
			Assert.Matches("\"raid_found\": \\[\\s*7100001\\s*\\]", run.Saved);
			string s = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/btnRaid;wait 15;show");
			Assert.Contains("textBossHP label=\"8000\"", s);
		}
	}

	// The boss a won quest finds is held back from the raid tab (opened from the tab bar) and makes its
	// appearance (event_raid_appear) after the defeated boss's rewards are taken, then is listed again.
	[Fact]
	public void AFoundRaidBossAppearsAfterTheDefeatReward()
	{
		using (GameRun run = new GameRun())
		{
			string m = R + "/panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid/", p = "tap " + R + "/panel_result/resultPanelList_";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/battleBtn;wait 3;tap " + R + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;tap " + m + "0005;wait 3;tap " + m + "0005/null_common/null_list/sub_list/grid/0001;wait 20;tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 15;" + Skip + "wait 25;tap " + R + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_auto;wait 150;" + p + "0;wait 5;" + p + "1;wait 5;" + p + "3/okBtn;wait 5;" + p + "5/okButton;wait 60;tap " + R + "/panel_user_party_window/trans_controller/info_root/panel_top_bar(Clone)/backBtnObj/backBtn;wait 10;"
				+ "tap " + R + "/panel_mission_selection/tab/raidTab;wait 10;show;tap " + R + "/panel_mission_selection/raidScrollList/m_Grid/0000;wait 10;tap " + R + "/panel_event_result/btnOK;wait 5;tap " + R + "/panel_event_helpfriend_window/m_BtnClose;wait 5;tap " + R + "/panel_event_result_pt/btnOK;wait 5;tap " + R + "/panel_get_reward/anc_center/null_window/null_button_ok;wait 10;show;tap " + R + "/panel_event_raid_direction/tapScreen;wait 10;show");
			string[] shows = s.Split("\nadjust_heaven_app");
			Assert.DoesNotContain("textBossHP label=\"8000\"", shows[1]);
			Assert.Contains("event_raid_appear", shows[2]);
			Assert.Contains("textLevel label=\"EVENT_RAID_LIST_ITEM_LV20\"", shows[2]);
			Assert.Contains("textBossHP label=\"8000\"", shows[3]);
			Assert.Matches("\"raid_received\": \\[\\s*7000001\\s*\\]", run.Saved);
		}
	}

	// A live raid boss's tap opens the sortie confirm with the boss (its panel on its normal back), its
	// attackers, the player's one BP lit of three and the two attacks.
	[Fact]
	public void ALiveRaidBossOpensTheSortieConfirm()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/btnRaid;wait 15;tap " + R + "/panel_mission_selection/raidScrollList/m_Grid/0001;wait 10;show");
			string dialog = s.Substring(s.IndexOf("panel_event_friend_window"));
			Assert.Contains("textBossHP label=\"6500\"", dialog);
			// the boss panel's parts, its one back (the normal) the last of them
			Assert.Matches("instObjBossInfo\\(Clone\\)(\\n {12}.*)*\\n {12}rootBackPattern_0\\n {8}scrollList", dialog);
			Assert.Matches("sprBpMark_0 sprite=icon_bg_on\\s+sprBpMark_1 sprite=icon_bg_off\\s+sprBpMark_2 sprite=icon_bg_off", dialog);
			Assert.Contains("txt_name label=\"Rival Lancer\"", dialog);
			Assert.Contains("txt_name label=\"Rival Rookie\"", dialog);
			Assert.Contains("textBtnRTitle label=\"EVENT_RAID_SORTIE_CONFIRM_FULL_ATTACK\"", dialog);
		}
	}

	// The sortie confirm's full attack (2 BP) with the player's one BP: the BP recovery dialog with its two
	// items; the BP drink's use (UserRecoverBp) fills the BP and goes on to the team confirmation. Its
	// sortie plays the raid quest's story, whose skip starts the battle (the battleship's intro
	// skipped); it beats the boss (the full attack's threefold attack) and the result's item panel
	// shows the boss's drops (the raid quest's quest_drop row, RaidPlay's drop_list), given by RaidResult.
	[Fact]
	public void ARaidAttackShortOfBpRecoversItWithAnItem()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/btnRaid;wait 15;tap " + R + "/panel_mission_selection/raidScrollList/m_Grid/0001;wait 10;tap " + R + "/panel_event_friend_window/btnR;wait 10;show;tap " + R + "/panel_event_item_window/itemList_1/useEvent;wait 10;tap " + R + "/dialog_panel/panel_use_item_conf/m_buttonRightEvent;wait 20;show;"
				+ "tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 10;show;tap " + R + "/panel_story/_btnSkip;wait 10;" + Skip + "wait 3;tap " + R + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_auto;wait 150;tap " + R + "/panel_result/resultPanelList_0;wait 5;show");
			string[] shows = s.Split("\nadjust_heaven_app");
			Assert.Contains("name label=\"ITEM_TYPE_POT_POWER\"", shows[1].Substring(shows[1].IndexOf("panel_event_item_window")));
			Assert.Contains("panel_user_party_window", shows[2]);
			// the raid quest's story (dramas/15900001.txt, RaidPlay's drama) before the battle
			Assert.Contains("_charaName label=\"Cleo\"", shows[3]);
			Assert.Contains("_dialogTxt label=\"　「The Titan is back.", shows[3]);
			Assert.DoesNotContain("panel_battle_gui", shows[3]);
			Assert.Matches("TabList_0\\s+txt_num_number label=\"2\"\\s+txt_num_name label=\"ITEM_TYPE_MAT_MATERIAL\"", shows[4]);
			Assert.Matches("TabList_1\\s+txt_num_number label=\"1\"\\s+txt_num_name label=\"ITEM_TYPE_GACHA_TICKET_SR\"", shows[4]);
			Assert.Matches("\"bp\": 1,", run.Saved);
			Assert.Matches("\"2\": 2,", run.Saved);
			Assert.Matches("\"20\": 1\\b", run.Saved);
		}
	}

	// A found boss (the Outskirts win) attacked in the next start (1 BP) and lost against: the battle's
	// damage saved on the boss (RaidLose); the help request opens (the boss's panel on its normal back,
	// the player's own mark), its "anyone" button lists the rivals and its request saves them on the
	// boss (RaidCall).
	[Fact]
	public void ALostRaidBattleAsksForHelp()
	{
		using (GameRun run = new GameRun())
		{
			string m = R + "/panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid/", p = "tap " + R + "/panel_result/resultPanelList_";
			run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/battleBtn;wait 3;tap " + R + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;tap " + m + "0005;wait 3;tap " + m + "0005/null_common/null_list/sub_list/grid/0001;wait 20;tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 15;" + Skip + "wait 25;tap " + R + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_auto;wait 150;" + p + "0;wait 5;" + p + "1;wait 5;" + p + "3/okBtn;wait 5;" + p + "5/okButton;wait 60");
			string s = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/btnRaid;wait 15;tap " + R + "/panel_mission_selection/raidScrollList/m_Grid/0000;wait 10;tap " + R + "/panel_event_friend_window/btnL;wait 20;tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 10;tap " + R + "/panel_story/_btnSkip;wait 30;tap " + R + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_auto;wait 150;show;tap " + R + "/panel_event_help_friend_window/btnLeft;wait 5;show;tap " + R + "/panel_event_help_window/btnRequst;wait 5;show");
			string[] shows = s.Split("\nadjust_heaven_app");
			Assert.Contains("txtStatusTitle label=\"EVENT_RAID_REQUEST_HELP_CONFIRM_STATUS_FAIL\"", shows[1]);
			Assert.Matches("instObjBossInfo\\(Clone\\)(\\n {12}.*)*\\n {12}rootBackPattern_0\\n {8}txtStatusTitle", shows[1]);
			Assert.Contains("sprDiscovererType sprite=team_unitbtn_icon_my", shows[1]);
			Assert.Contains("txt_name label=\"Rival Lancer\"", shows[2]);
			Assert.Contains("txt_name label=\"Rival Rookie\"", shows[2]);
			Assert.Contains("m_caption label=\"EVENT_RAID_REQUEST_HELP_COMPLETE_TITLE\"", shows[3]);
			Assert.Matches("\"bp\": 0,", run.Saved);
			Assert.Matches("\"raid_damage\": \\{\\s*\"7100001\": [1-9]", run.Saved);
			Assert.Matches("\"raid_help\": \\{\\s*\"7100001\": \\[\\s*900001,\\s*900002,\\s*900003", run.Saved);
		}
	}

	// The defeat event from my page's defeat button (Home's gekitai_event_flg): the gate lists the
	// event's three enemies with their entries and bonus units, and an enemy's tap opens its detail.
	const string Defeat = "tap " + R + "/panel_my_page/battleDefeat;wait 15;tap " + R + "/panel_repulsion_event/buttons_0;wait 5;";
	const string Formation = Defeat + "tap " + R + "/panel_re_window_enemy_detail/btnReady;wait 3;tap " + R + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 20;";

	[Fact]
	public void DefeatButtonOpensTheGateWithItsEnemies()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Defeat + "show");
			Assert.Contains("title label=\"DEFEAT_MENU_TITLE\"", s);
			Assert.Contains("enemy_name label=\"Iron Legion\"", s);
			Assert.Contains("enemy_name label=\"Crimson Fleet\"", s);
			Assert.Contains("enemy_name label=\"Shadow Corps\"", s);
			Assert.Contains("txt_num_participate label=\"3\"", s);
			Assert.Contains("panel_re_window_enemy_detail", s);
			Assert.Contains("ranking_max label=\"/3DEFEAT_DETAIL_RANKING2_FORMAT\"", s);
			Assert.Matches("\"gekitai_entry\": 0,", run.Saved);
		}
	}

	// The detail's ready button (confirmed, the first entry) opens the team formation; its recommend
	// button takes the team the stand-in chooses (the enemy's bonus titles first, then the strongest),
	// and the ability button counts the team's unit abilities by their icons (Sharp Aim: accuracy).
	[Fact]
	public void DefeatTeamFormationTakesTheRecommendedTeam()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Formation + "tap " + R + "/panel_re_window_team_formation/recomendBtn;wait 5;show;tap " + R + "/panel_re_window_team_formation/abilityBtn;wait 5;show");
			Assert.Contains("panel_re_window_team_formation", s);
			Assert.Contains("title label=\"DEFEAT_UNIT_SELECT_TITLE\"", s);
			string team = s.Substring(s.IndexOf("icons_0"));
			Assert.Matches("levelText label=\"Lv.10\"[\\s\\S]*levelText label=\"Lv.5\"[\\s\\S]*levelText label=\"Lv.8\"", team);
			Assert.Matches("num1 label=\"Ｘ3\"\\s+num2 label=\"／2\"\\s+level label=\"Lv.MAX\"\\s+title label=\"Accuracy Drill\"", s);
		}
	}

	// The formation's select button opens the unit select with the player's units; one chosen and
	// decided, the formation shows it as the team.
	[Fact]
	public void DefeatUnitSelectChoosesTheTeam()
	{
		using (GameRun run = new GameRun())
		{
			string b = R + "/panel_belongs_list/";
			string s = run.Play(GameRun.MyPage + Formation + "tap " + R + "/panel_re_window_team_formation/selectBtn;wait 15;show;tap " + b + "anc_center/null_move_trans/null_list/unit_card_list/scr_main/UIgrid/0003/card_pool_3/cardPrefab(Clone)/tex_icon;wait 2;tap " + b + "decisionBtn;wait 15;show");
			Assert.Contains("sortText label=\"Lv.10\"", s);
			string team = s.Substring(s.LastIndexOf("panel_re_window_team_formation"));
			Assert.Contains("levelText label=\"Lv.10\"", team);
			Assert.DoesNotContain("levelText label=\"Lv.5\"", team);
		}
	}

	// The team's decision fights the battle (GekitaiPlay): the battle plays the course the stand-in
	// computed (its abilities, the damage), and the result shows the damage, the points and the rank's
	// prize; the saved player has entered the enemy with its damage and points, lost its last unit and
	// got the prize (item 9) and the point reward of 100 points (item 1).
	[Fact]
	public void DefeatBattleEndsInItsResult()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Formation + "tap " + R + "/panel_re_window_team_formation/recomendBtn;wait 5;tap " + R + "/panel_re_window_team_formation/decisionBtn;wait 10;show;wait 60;tap " + R + "/panel_premium_present/tapWindow;wait 5;show");
			Assert.Contains("panel_repulsion_battle", s);
			Assert.Contains("finish_txt label=\"4980\"", s);
			Assert.Contains("txt label=\"×2 Shield Wall\"", s);
			Assert.Contains("panel_re_window_result", s);
			Assert.Contains("points label=\"4980\"", s);
			Assert.Contains("total_points label=\"498DEFEAT_DETAIL_POINT_FORMAT\"", s);
			Assert.Contains("reward_txt label=\"ITEM_TYPE_MAT_MATERIAL\"", s);
			Assert.Matches("\"gekitai_entry\": 8100001,", run.Saved);
			Assert.Matches("\"gekitai_pt\": \\{\\s*\"8100001\": 498\\s*\\}", run.Saved);
			Assert.Matches("\"gekitai_lost\": \\{\\s*\"105\": \\{", run.Saved);
		}
	}

	// With another player registered, its main party's leader helps in the defeat battle: the battle's
	// helper slot shows it, its blow is added to the damage (GekitaiPlay's help_unit_list and its info
	// type 2 row), and the result's detail lists its help with its damage and unit.
	[Fact]
	public void DefeatBattleBringsTheOtherPlayersHelp()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "helper");
			string s = run.Play(GameRun.MyPage + Formation + "tap " + R + "/panel_re_window_team_formation/recomendBtn;wait 5;tap " + R + "/panel_re_window_team_formation/decisionBtn;wait 10;show;wait 60;tap " + R + "/panel_premium_present/tapWindow;wait 5;tap " + R + "/panel_re_window_result/btn_detail;wait 5;show");
			// the helper's Striker with the pilot face of its chip
			Assert.Matches("icons_21\\s+cardIcon texture=\\s+limitIcon[^\\n]*\\s+specificIcon\\s+tex_pilotchange texture=\\s+levelText label=\"Lv.10\"", s);
			Assert.Contains("finish_txt label=\"5359\"", s);
			Assert.Matches("txtIcon1 label=\"Player1 helps\"\\s+txtIcon2 label=\"379 damage\"((?!txtIcon1)[\\s\\S])*?tex_pilotchange texture=\\s+levelText label=\"Lv.10\"", s);
			Assert.Matches("\"gekitai_pt\": \\{\\s*\"8100001\": 535\\s*\\}", run.Saved);
		}
	}

	// The detail's ranking button opens the event ranking with the players and the rivals by their
	// points on the enemy (the player, with none yet, after them).
	[Fact]
	public void DefeatRankingListsThePlayersByPoints()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Defeat + "tap " + R + "/panel_re_window_enemy_detail/btnRanking;wait 10;show");
			Assert.Contains("panel_event_ranking_window", s);
			int ace = s.IndexOf("textName label=\"Rival Ace\"");
			int lancer = s.IndexOf("textName label=\"Rival Lancer\"");
			int rookie = s.IndexOf("textName label=\"Rival Rookie\"");
			Assert.True(ace > 0 && ace < lancer && lancer < rookie);
			Assert.Contains("textPt label=\"5400\"", s);
			// the player's row with the pilot face of its main party's leader's (the Striker's) chip
			Assert.Matches("textName label=\"Player1\"((?!textName)[\\s\\S])*pilotElementTex", s);
		}
	}

	// A won domination area (the map's intro ended, Outpost's sortie won by the party alone): its result
	// (QuestSeihaResult) saves the area as cleared with its exp, and the win's taps return to the map,
	// where Outpost is cleared and Relay Base is the next open area; the first clear's reward window
	// opens over the map (once its background is loaded and a second of the clock has passed), and
	// after its OK Relay Base is played and won the same way.
	[Fact]
	public void AWonConquestAreaIsClearedAndOpensTheNext()
	{
		using (GameRun run = new GameRun())
		{
			string map = R + "/panel_new_challenge_map/transBaseParent/", info = R + "/panel_new_challenge_quest_info/";
			string play = "tap " + info + "btnPlay;wait 15;tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 15;" + Skip + "wait 135;tap " + R + "/panel_result/resultPanelList_0;wait 5;";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/battleBtn;wait 3;tap " + R + "/dialog_panel/panel_sally_type/m_btnConquest;wait 10;tap " + R + "/panel_story/btnNext;wait 3;tap " + map + "BasePoint_0;wait 5;" + play
				+ "show;tap " + R + "/panel_result/resultPanelList_3/okBtn;wait 3000;show;tap " + R + "/panel_get_reward/anc_center/null_window/null_button_ok;wait 5;tap " + map + "BasePoint_1;wait 5;" + play + "tap " + R + "/panel_result/resultPanelList_3/okBtn;wait 10;show");
			Assert.Contains("txtGetExp label=\"30\"", s);
			string[] backs = s.Substring(s.IndexOf("waited 3000")).Split("waited 10");
			Assert.Matches("BasePoint_0\\s+sprLockBase[^\\n]*\\s+objRoot_1", backs[0]);
			Assert.Matches("BasePoint_1\\s+sprLockBase[^\\n]*\\s+objRoot_2", backs[0]);
			Assert.Matches("\\n\\s+panel_get_reward\\n", backs[0]);
			Assert.Matches("BasePoint_1\\s+sprLockBase[^\\n]*\\s+objRoot_1", backs[1]);
			Assert.Matches("BasePoint_2\\s+sprLockBase[^\\n]*\\s+objRoot_2", backs[1]);
			Assert.Matches("\"cleared_quests\": \\[[^\\]]*15600001,\\s*15600002", run.Saved);
			Assert.Contains("\"exp\": 1170", run.Saved);
			// the main party's units got the two areas' card exp (3 x 10, 4 x 10): the Striker's 900 is 970
			Assert.Contains("\"exp\": 970", run.Saved);
		}
	}

	// A domination area with a story (Fortress, dramas/15600003.txt; open with Outpost and Relay Base
	// cleared, here written into the saved player): QuestSeihaPlay's drama plays before its battle,
	// the battle's panels hidden, and its skip starts the battle.
	[Fact]
	public void AConquestAreasStoryPlaysBeforeItsBattle()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			run.Change(saved => saved.Replace("\"cleared_quests\": [", "\"cleared_quests\": [ 15600001, 15600002,"));
			string s = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/battleBtn;wait 3;tap " + R + "/dialog_panel/panel_sally_type/m_btnConquest;wait 10;tap " + R + "/panel_story/btnNext;wait 3;tap " + R + "/panel_new_challenge_map/transBaseParent/BasePoint_2;wait 5;tap " + R + "/panel_new_challenge_quest_info/btnPlay;wait 15;"
				+ "tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 20;show;tap " + R + "/panel_story/_btnSkip;wait 12;" + Skip + "wait 8;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("_dialogTxt label=\"　「The fortress holds the last road of this front.」", shows[0]);
			Assert.DoesNotContain("panel_battle_gui", shows[0]);
			Assert.DoesNotContain("panel_story", shows[1]);
			Assert.Contains("panel_battle_gui", shows[1]);
		}
	}

	// A lost raid battle on the boss a rival found asks no help: the continue window's give-up, its
	// two confirmations and the game over send the result (RaidResult), which saves the battle's damage
	// on the boss, and the raid list shows its hp less than the 6500 before.
	[Fact]
	public void AGivenUpRaidBattleSavesItsDamageOnTheBoss()
	{
		using (GameRun run = new GameRun())
		{
			string dialog = R + "/dialog_panel/";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/btnRaid;wait 15;tap " + R + "/panel_mission_selection/raidScrollList/m_Grid/0001;wait 10;tap " + R + "/panel_event_friend_window/btnL;wait 20;tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 10;tap " + R + "/panel_story/_btnSkip;wait 10;" + Skip + "wait 175;"
				+ "tap " + dialog + "panel_continue_select/m_buttonLeftEvent;wait 5;tap " + dialog + "common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 5;tap " + dialog + "common_dialog_normal/buttonCenterLocator/common_button_green(Clone);wait 5;tap " + R + "/panel_result/resultPanelList_6;wait 60;show");
			System.Text.RegularExpressions.Match damage = System.Text.RegularExpressions.Regex.Match(run.Saved, "\"raid_damage\": \\{\\s*\"7000002\": (\\d+)");
			Assert.True(damage.Success);
			int left = 6500 - int.Parse(damage.Groups[1].Value);
			Assert.True(left < 6500);
			string back = s.Substring(s.LastIndexOf("waited 60"));
			Assert.Contains("panel_mission_selection", back);
			Assert.Contains("textBossHP label=\"" + left + "\"", back);
		}
	}

	// The point event's quests (type 6) open to a player who has cleared Highway Entrance: the event tab
	// lists Point Rush and the event top its points, place and next reward (QuestList's touha fields); a
	// won Point Rush adds its points (QuestResult), passing the 3000 points' reward into the present box,
	// and the event top shows the new points and the next reward. The party window's back brings the
	// result to mission selection: the first-clear window, then the point reward's (a found raid boss
	// is put in the saved player first, or the newly found one's entrance would come in its place).
	[Fact]
	public void APointEventQuestAddsItsPoints()
	{
		using (GameRun run = new GameRun())
		{
			string m = R + "/panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid/0000", p = "tap " + R + "/panel_result/resultPanelList_";
			run.Play(GameRun.MyPage);
			run.Change(saved => System.Text.RegularExpressions.Regex.Replace(saved, "\"cleared_quests\": \\[", "\"cleared_quests\": [ 15100006,").Replace("\"raid_found\": []", "\"raid_found\": [ 7100001 ]"));
			string s = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/battleBtn;wait 3;tap " + R + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;tap " + R + "/panel_mission_selection/tab/eventTab;wait 8;tap " + m + ";wait 3;show;tap " + m + "/null_common/null_list/sub_list/grid/0000;wait 20;"
				+ "tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 15;" + Skip + "wait 25;tap " + R + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_auto;wait 150;" + p + "0;wait 5;" + p + "1;wait 5;" + p + "3/okBtn;wait 60;tap " + R + "/panel_user_party_window/trans_controller/info_root/panel_top_bar(Clone)/backBtnObj/backBtn;wait 10;show;wait 10;show;"
				+ "tap " + R + "/panel_get_reward/anc_center/null_window/null_button_ok;wait 10;show");
			string[] shows = s.Split("\nadjust_heaven_app");
			Assert.Contains("title label=\"Point Rush\"", shows[1]);
			Assert.Contains("titleLabel label=\"QUEST_SELECT_GET_FIRST_CLEAR\"", shows[3]);
			Assert.Contains("titleLabel label=\"EVENT_TOUHA_POINT_REWARD_MESSAGE\"", shows[4]);
			Assert.Matches("textCount label=\"1200\"[\\s\\S]*textNextCount label=\"3000\"", shows[1]);
			Assert.Matches("textCount label=\"3200\"[\\s\\S]*textNextCount label=\"10000\"", shows[2]);
			Assert.Contains("title label=\"Point Siege\"", shows[2]);
			Assert.Matches("\"touha_pt\": 3200,", run.Saved);
			Assert.Contains("\"text\": \"Point Rally: 3000 points\"", run.Saved);
		}
	}

	// The event ranking's reward tab: the ranking rewards of the touha event by places, the first
	// place's alone, the others' ranges.
	[Fact]
	public void EventRankingsRewardTabListsTheRewardsByPlaces()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + R + "/my_page_scroll_banner/grid/0003;wait 10;tap " + R + "/panel_eventinfo/btn3;wait 5;tap " + R + "/panel_event_ranking_window/tabRewardList;wait 5;show");
			Assert.Contains("textRanking label=\"EVENT_COMMON_RANKING_MESSAGE_REWARD_LIST\"", s);
			Assert.Contains("0000\n              rankingLabel label=\"EVENT_COMMON_RANKING_REWARD_RANK_UNIT_ONE\"", s);
			Assert.Contains("0002\n              rankingLabel label=\"EVENT_COMMON_RANKING_REWARD_RANK_UNIT_RANGE\"", s);
			Assert.Matches("\"touha_pt\": 1200", run.Saved);
		}
	}
}

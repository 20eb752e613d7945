using System.Text.RegularExpressions;
using Xunit;

// The units and pilots group: my page's launcher opens the unit menus, driven as the README's
// command line does.
public class UnitsTests
{
	const string R = GameRun.Root;
	const string Grid = R + "/panel_belongs_list/anc_center/null_move_trans/null_list/unit_card_list/scr_main/UIgrid/";
	const string Synthesis = "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnSynthesization;wait 10;";
	// the base: the party's Striker at level 10 (fourth in the list)
	const string Base = "tap " + Grid + "0003/card_pool_3/cardPrefab(Clone)/tex_icon;wait 5;";
	// two materials: a level-1 Paladin and a small chip
	const string Materials = "tap " + R + "/panel_manage_synthesization/materialRange;wait 5;tap " + Grid + "0006/card_pool_6/cardPrefab(Clone)/tex_icon;tap " + Grid + "0007/card_pool_7/cardPrefab(Clone)/tex_icon;wait 2;tap " + R + "/panel_belongs_list/decisionBtn;wait 5;";
	const string Enhance = "tap " + R + "/panel_manage_synthesization/enhancedBtn;wait 3;";

	[Fact]
	public void SynthesisRaisesTheBaseUnitWithTheMaterialsExpAndSpendsMoney()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Synthesis + Base + Materials + Enhance + "tap " + R + "/panel_syn_confirmation/m_BtnOK;wait 3;tap " + R + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 15;tap " + R + "/panel_cardcomposi/skipBtn;wait 5;show");
			Assert.Contains("subMessage label=\"TOP_BAR_SUB_MESSAGE_SYNTHESIZATION_RESULT\"", s);
			Assert.Contains("beforeLv label=\"10\"", s);
			Assert.Contains("afterLv label=\"14\"", s);
			// level 10 x cost 10 x 2 materials off the starting 50000
			Assert.Contains("\"10\": 49800", run.Saved);
			Assert.Contains("\"uniq_id\": 101,\n        \"type\": 0,\n        \"bid\": 10000003,\n        \"exp\": 1920", run.Saved);
			Assert.DoesNotContain("\"uniq_id\": 105,", run.Saved);
		}
	}

	[Fact]
	public void SynthesisWithoutMaterialsShowsTheGamesMessage()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Synthesis + Base + Enhance + "show");
			Assert.Contains("robotName label=\"Striker\"", s);
			Assert.Contains("m_message label=\"ENHANCE_WIN_NO_MATERIAL_MESSAGE\"", s);
			Assert.Contains("\"10\": 50000", run.Saved);
		}
	}

	[Fact]
	public void CollectionShowsTheOwnedUnitsOfEachTitle()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnCollection;wait 10;show;tap " + R + "/panel_collection/titleScrollPanel/m_Grid/0001/selectEvent;wait 3;show");
			string first = s.Substring(0, s.LastIndexOf("tapped"));
			string second = s.Substring(s.LastIndexOf("tapped"));
			Assert.Contains("title label=\"First Front\"", first);
			Assert.Contains("unitName label=\"Striker\"", first);
			Assert.DoesNotContain("unitName label=\"Paladin\"", first);
			Assert.Contains("unitName label=\"Paladin\"", second);
			Assert.DoesNotContain("unitName label=\"Striker\"", second);
			// the Scout Ace (the limited Ace Single's draw) completes the first title: its album reward
			run.Change(saved => Regex.Replace(saved, "(\"uniq_id\": 106,\\s*\"type\": 0,\\s*\"bid\": )10000001", "${1}10000007"));
			string reward = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnCollection;wait 10;tap " + R + "/panel_story/btnNext;wait 5;show");
			Assert.Contains("rewardName label=\"Carrier\"\n        rewardNum label=\"1\"\n        titleLabel label=\"CARD_COLLECTION_REWARD_TITLE\"\n        messageLabel label=\"CARD_COLLECTION_RWARD_MESSAGE\"\n        messageLabel2 label=\"First Front\"", reward);
			Assert.Matches("\"uniq_id\": (\\d+),\\s*\"type\": 2,\\s*\"bid\": 50000002,", run.Saved);
			Assert.Contains("\"album_rewards\": [\n      1\n    ]", run.Saved);
			// the Carrier (a support card) in the Striker's support slot of the main party (UnitPartySet's
			// s1), its detail held in the support list, and its Target Relay (hit up, for the Striker
			// and the Guard) on the Guard's status gauge in a battle (the speed kind's icon, which the Guard
			// has from nothing else)
			string carrier = Regex.Match(run.Saved, "\"uniq_id\": (\\d+),\\s*\"type\": 2,").Groups[1].Value;
			string column = R + "/panel_user_party_window/script_group_transformer/null_postisions/";
			string quests = R + "/panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid/0005";
			string battle = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_main_button/btn_prepare;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_normal_battle;wait 10;"
				+ "tap " + column + "anc_center/holder_p_center/null_scroll_card_slot/scr_main/item_unit_main_01/m_btnSubCard;wait 10;hold " + Grid + "0000/card_pool_0/cardPrefab(Clone)/tex_icon 1;wait 5;show;tap static_manager/ui_manager/detail_parent/panel_unit_card_bg_support/backBtn;wait 5;"
				+ "tap " + Grid + "0000/card_pool_0/cardPrefab(Clone)/tex_icon;wait 5;tap " + column + "anc_right/holder_p_right/null_battle_formation_parts/btn_decide;wait 10;"
				+ "tap " + R + "/panel_my_page/battleBtn;wait 3;tap " + R + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;tap " + quests + ";wait 3;tap " + quests + "/null_common/null_list/sub_list/grid/0001;wait 20;tap " + column + "anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 15;tap " + R + "/panel_story0/_btnSkip;wait 2;show");
			string[] shows = battle.Split("\n.\n");
			Assert.Contains("subMessage label=\"TOP_BAR_SUB_MESSAGE_PARTY_SELECT_SUPPORT\"", shows[0]);
			Assert.Contains("m_txt_support_name label=\"Carrier\"", shows[0]);
			Assert.Contains("m_txt_support_skill_name label=\"Target Relay\"", shows[0]);
			Assert.Matches("\"units\": \\[\\s*101,\\s*102,\\s*103,\\s*1000,\\s*0,\\s*0\\s*\\],\\s*\"supports\": \\[\\s*" + carrier + ",", run.Saved);
			Assert.Matches("status_gauge_player0\n          sprJobTypeIcon sprite=battle_roleicon_tank\n(?:          [^\n]*\n)*?          buffIcon_\\d sprite=icon_speed_up", shows[1]);
		}
	}

	[Fact]
	public void PartyWindowAddsAUnitAndSavesTheParty()
	{
		using (GameRun run = new GameRun())
		{
			string party = "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_main_button/btn_prepare;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_normal_battle;wait 10;";
			string s = run.Play(GameRun.MyPage + party + "show;tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_center/holder_p_center/null_scroll_card_slot/scr_main/item_unit_main_04/null_info_common/btn_robo;wait 5;tap " + Grid + "0004/card_pool_4/cardPrefab(Clone)/tex_icon;wait 5;show;tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_battle_formation_parts/btn_decide;wait 5;show");
			// the main party: four units (the tutorial put its gasha's unit fourth) and the captain, cost
			// 29 of the rank's 62; the SR Lancer chosen for the fourth place costs the same
			Assert.Contains("m_txtCurrentCost label=\"29\"", s);
			Assert.Contains("m_txtMaxCost label=\"62\"", s);
			// decided: saved, and back on my page
			Assert.Contains("\"units\": [\n          101,\n          102,\n          103,\n          104,", run.Saved);
			Assert.Contains("panel_my_page", s.Substring(s.LastIndexOf("tapped")));
		}
	}

	[Fact]
	public void PilotMenuPutsAChipOnAUnit()
	{
		using (GameRun run = new GameRun())
		{
			string chips = R + "/panel_belongs_list/pilotChipListView/panel/m_Grid/0000/";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnPilot;wait 10;tap " + R + "/panel_pilot_change_top/m_btn_equip;wait 5;show;tap " + chips + "m_pilotChipContainerViewList_1/select;wait 5;tap " + Grid + "0000/card_pool_0/cardPrefab(Clone)/tex_icon;wait 5;tap " + R + "/panel_pilot_change_confirm_window/m_BtnYes;wait 15;show");
			string before = s.Substring(0, s.LastIndexOf("tapped"));
			// the chips: the Ace Pilot on the party's Striker (level 10), the Veteran Pilot on none
			Assert.Contains("pilotChipName label=\"Veteran Pilot\"", before);
			Assert.DoesNotContain("txtUnitLv label=\"Lv.1\"", before);
			Assert.Contains("m_message label=\"PILOT_CHANGE_EXEC_FINISH_WINDOW_INFO_EQUIP_FINISHED\"", s);
			Assert.Contains("txtUnitLv label=\"Lv.1\"", s.Substring(s.LastIndexOf("tapped")));
			Assert.Contains("\"u_id\": 302,\n        \"b_id\": 70000002,\n        \"unit_uid\": 104", run.Saved);
		}
	}

	[Fact]
	public void EvolveTurnsTheUnitIntoItsEvolvedFormForMoneyAndMaterials()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnRareAwake;wait 10;tap " + R + "/panel_evolve_top/ButtonEvolve;wait 5;tap " + Grid + "0000/card_pool_0/cardPrefab(Clone)/tex_icon;wait 5;show;tap " + R + "/panel_evolve_unit/WinParam/Exec/common_button_green(Clone);wait 5;tap " + R + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 15;show");
			// the Striker's evolution: 1000 money and 2 of the 8 attacker energies
			Assert.Contains("MachineName label=\"Striker\"", s);
			Assert.Contains("NeedGold label=\"1000\"", s);
			Assert.Contains("NeedNum label=\"8/2\"", s);
			Assert.Contains("panel_evolve_anim", s.Substring(s.LastIndexOf("tapped")));
			Assert.Contains("\"uniq_id\": 101,\n        \"type\": 0,\n        \"bid\": 10000006,", run.Saved);
			Assert.Contains("\"10\": 49000", run.Saved);
			Assert.Contains("\"501\": 6", run.Saved);
		}
	}

	[Fact]
	public void PartyWindowOpensAUnitsDetail()
	{
		using (GameRun run = new GameRun())
		{
			string party = "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_main_button/btn_prepare;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_normal_battle;wait 10;";
			string s = run.Play(GameRun.MyPage + party + "tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_center/holder_p_center/null_scroll_card_slot/scr_main/item_unit_main_01/m_btn;wait 10;show");
			// the first column's unit (UserCardDetail): the Striker at level 10 of 40
			Assert.Contains("panel_unit_card_detail_unit\n        m_txt_unit_name label=\"Striker\"\n        m_txt_unit_lv label=\"10\"\n        m_txt_unit_lv_max label=\"40\"", s);
		}
	}

	[Fact]
	public void ReinforcementRemodelsTheUnitsFiguresForRemodelMaterial()
	{
		using (GameRun run = new GameRun())
		{
			string holder = R + "/panel_unit_reinforcement/m_info_holder/";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnEnfoce;wait 10;" + Base + "tap " + holder + "m_bar_hp/m_btnPlus;tap " + holder + "m_bar_hp/m_btnPlus;tap " + holder + "m_bar_atk/m_btnPlus;wait 1;show;tap " + R + "/panel_unit_reinforcement/m_btn_enforce;wait 3;tap " + R + "/panel_enforce_confirmation/m_BtnYes;wait 15;show");
			string before = s.Substring(0, s.LastIndexOf("tapped"));
			// the Striker: two hp slots (60 each) and one atk slot (15), 100 remodel material a slot
			Assert.Contains("m_txt_machine_name label=\"Striker\"", before);
			Assert.Contains("m_txt_param_after label=\"[00ff00]1135\"", before);
			Assert.Contains("m_txt_cost_money label=\"300\"", before);
			string after = s.Substring(s.LastIndexOf("tapped"));
			Assert.Contains("m_txt_param_before label=\"1135\"", after);
			Assert.Contains("m_txt_current_money label=\"700\"", after);
			Assert.Contains("\"cstm_hp\": 2,\n        \"cstm_atk\": 1,", run.Saved);
			Assert.Contains("\"9\": 700", run.Saved);
		}
	}

	// my page's sixth banner (action 5) opens the unit menu; its list button the unit cards, and a
	// card held there its detail
	const string UnitMenu = "tap " + R + "/my_page_scroll_banner/grid/0004;wait 10;";
	const string CardDetail = "tap " + R + "/panel_unit_menu/possessionListBtn;wait 10;hold " + Grid + "0003/card_pool_3/cardPrefab(Clone)/tex_icon 1;wait 5;";

	[Fact]
	public void UnitMenuFromTheBannerListsTheCardsAndOpensACardsDetail()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + UnitMenu + "show;" + CardDetail + "show");
			string menu = s.Substring(0, s.LastIndexOf("tapped"));
			Assert.Contains("panel_unit_menu", menu);
			Assert.Contains("title label=\"UNIT_TITLE\"", menu);
			string list = s.Substring(s.LastIndexOf("tapped"));
			Assert.Contains("sortText label=\"Lv.8\"", list);
			Assert.Contains("panel_unit_card_detail_unit\n        m_txt_unit_name label=\"Striker\"\n        m_txt_unit_lv label=\"10\"", list);
		}
	}

	[Fact]
	public void CardDetailsLockButtonLocksTheCard()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + UnitMenu + CardDetail + "show;tap static_manager/ui_manager/detail_parent/panel_unit_card_detail_unit/m_btn_lock/m_lockBtn;wait 5;show");
			Assert.Contains("m_lockBtn sprite=lock_off", s.Substring(0, s.LastIndexOf("tapped")));
			Assert.Contains("m_lockBtn sprite=lock_on", s.Substring(s.LastIndexOf("tapped")));
			Assert.Contains("\"uniq_id\": 101,\n        \"type\": 0,\n        \"bid\": 10000003,\n        \"exp\": 900,\n        \"limit\": 0,\n        \"is_lock\": 1,", run.Saved);
		}
	}

	// the belongings' V-part tab (the sixth), the Attack Core's detail (second row) and its reinforce button
	const string VParts = "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnList;wait 10;tap " + R + "/panel_belongs_list/tabInfoList_5/tabBtn;wait 5;tap " + R + "/panel_belongs_list/vpartsListView/panel/m_Grid/0001/btnView;wait 3;tap " + R + "/panel_vparts_detail_win/btn_enforce;wait 5;";
	const string VPartsView = "scene_manager/m_AdditiveSceneObject/vparts_reinforce/view";

	[Fact]
	public void VPartsReinforceRaisesThePartToTheChosenLevelAndSpendsMoney()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string s = run.Play(GameRun.Login + VParts + "show;tap " + VPartsView + "/btnExecConReinforce;wait 3;tap " + R + "/panel_vparts_level_select/selectBtn;wait 30;show;tap " + VPartsView + "/windowBase/m_BtnClose;wait 5;show");
			string[] shows = s.Split("waited 5\n");
			string before = s.Substring(0, s.IndexOf("tapped\nwaited 3\ntapped\nwaited 30"));
			Assert.Contains("vparts_reinforce", before);
			Assert.Contains("txtGoldCost label=\"100\"", before);
			Assert.Contains("txtGoldOwned label=\"50000\"", before);
			// level 1 to 15: 100 a level times the level, 10500 in all
			string result = s.Substring(s.IndexOf("waited 30"), s.LastIndexOf("tapped") - s.IndexOf("waited 30"));
			Assert.Contains("txtGoldOwned label=\"39500\"", result);
			Assert.Contains("txtLv label=\"15\"", result);
			// closed: the detail window shows the new level and no reinforce button
			string closed = s.Substring(s.LastIndexOf("tapped"));
			Assert.DoesNotContain("vparts_reinforce", closed);
			Assert.Contains("panel_vparts_detail_win\n        view\n          vpartsContainer\n            iconVParts\n              txtLv label=\"15\"", closed);
			Assert.Contains("\"uniq_id\": 501,\n        \"id\": 5000001,\n        \"lv\": 15,", run.Saved);
			Assert.Contains("\"10\": 39500", run.Saved);
		}
	}

	// The level window's list of target levels (15, 12, 9, ... for the Attack Core at 1) dragged on by
	// a row: the list centres 12 on the drag's end and selectBtn sends it, 100 a level times the level
	// from 1 to 12, 6600 in all
	[Fact]
	public void VPartsLevelWindowDraggedToTwelveReinforcesToTwelve()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string s = run.Play(GameRun.Login + VParts + "tap " + VPartsView + "/btnExecConReinforce;wait 3;drag " + R + "/panel_vparts_level_select/scrollView/grid/ContainerObj 0 60;wait 2;tap " + R + "/panel_vparts_level_select/selectBtn;wait 30;show");
			string result = s.Substring(s.LastIndexOf("waited 30"));
			Assert.Contains("txtLv label=\"12\"", result);
			Assert.Contains("txtGoldOwned label=\"43400\"", result);
			Assert.Contains("\"uniq_id\": 501,\n        \"id\": 5000001,\n        \"lv\": 12,", run.Saved);
		}
	}

	[Fact]
	public void VPartsReinforceByCpRaisesThePartForTheCpWaysCost()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string s = run.Play(GameRun.Login + VParts + "tap " + VPartsView + "/btnExecUseCp;wait 10;show");
			// the Attack Core at level 1 by cp: its row's cp rate 100, 10 cp a level, no money
			string result = s.Substring(s.LastIndexOf("tapped"));
			Assert.Contains("txtLv label=\"2\"", result);
			Assert.Contains("txtGoldOwned label=\"50000\"", result);
			Assert.Contains("\"cp_free\": 140,", run.Saved);
			Assert.Contains("\"uniq_id\": 501,\n        \"id\": 5000001,\n        \"lv\": 2,", run.Saved);
		}
	}

	[Fact]
	public void SortWindowSortsTheUnitCardsByLevel()
	{
		using (GameRun run = new GameRun())
		{
			string sort = "tap " + R + "/panel_belongs_list/sortTrans/sortBtn;wait 5;";
			string win = R + "/panel_unitmenu_sortie";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnList;wait 10;" + sort + "show;tap " + win + "/btnExec;wait 5;show;" + sort + "tap " + win + "/sortGroup_0/btnRev;tap " + win + "/btnExec;wait 5;show");
			string[] shows = s.Split("waited 5\nadjust_heaven_app");
			Assert.Contains("panel_unitmenu_sortie", shows[1]);
			Assert.Contains("label label=\"UNIT_SORT_WIN_DETAIL_RARITY_HIGH\"", shows[1]);
			// the level item, high first: the level-10 Striker leads, then 8, 5, 1
			Assert.Contains("sortName label=\"UNIT_SORT_WIN_DETAIL_LV_HIGH\"", shows[2]);
			Assert.Matches("Lv\\.10\"[\\s\\S]*Lv\\.8\"[\\s\\S]*Lv\\.5\"[\\s\\S]*Lv\\.1\"", shows[2]);
			Assert.DoesNotContain("panel_unitmenu_sortie", shows[2]);
			// turned over: low first
			Assert.Contains("sortName label=\"UNIT_SORT_WIN_DETAIL_LV_LOW\"", shows[3]);
			Assert.Matches("Lv\\.1\"[\\s\\S]*Lv\\.5\"[\\s\\S]*Lv\\.8\"[\\s\\S]*Lv\\.10\"", shows[3]);
		}
	}

	// The sort window's drum dragged on to its rarity item: the drum centres it (FlexibleCenterOnChild on
	// the drag's end) and its exec sorts by rarity: the Paladin, Lancer and Striker Kai at 1, the
	// Striker at 10, the Guard at 5, then the Scouts at 1 and 8
	[Fact]
	public void SortWindowsDrumDraggedToRaritySortsTheUnitCardsByRarity()
	{
		using (GameRun run = new GameRun())
		{
			string win = R + "/panel_unitmenu_sortie";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnList;wait 10;tap " + R + "/panel_belongs_list/sortTrans/sortBtn;wait 5;drag " + win + "/sortGroup_0/scrollPanel/m_Grid/0000 -60 0;wait 2;tap " + win + "/btnExec;wait 5;show");
			Assert.Contains("sortName label=\"UNIT_SORT_WIN_DETAIL_RARITY_HIGH\"", s);
			Assert.Matches("Lv\\.1\"[\\s\\S]*Lv\\.10\"[\\s\\S]*Lv\\.5\"[\\s\\S]*Lv\\.1\"[\\s\\S]*Lv\\.8\"", s);
		}
	}

	// The pilot chip tab's sort window (UnitSortWin for pilots) offers the items that allow pilots, and its exec sorts by the first
	[Fact]
	public void PilotChipTabsSortWindowOffersThePilotsItems()
	{
		using (GameRun run = new GameRun())
		{
			string win = R + "/panel_unitmenu_sortie";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnList;wait 10;tap " + R + "/panel_belongs_list/tabInfoList_4/tabBtn;wait 5;tap " + R + "/panel_belongs_list/sortTrans/sortBtn;wait 5;show;tap " + win + "/btnExec;wait 5;show");
			Assert.Contains("label label=\"UNIT_SORT_WIN_DETAIL_PRANK_HIGH\"", s);
			Assert.Contains("sortName label=\"UNIT_SORT_WIN_DETAIL_RARITY_HIGH\"", s);
			Assert.DoesNotContain("Exception", run.Errors);
		}
	}

	// The belongings' unit tab after its ship tab lists the seven units again (the tabs are one
	// toggle group), and the pilot chip tab's rarity low lists the Rookie (2), the Veteran (3), the Ace (4)
	[Fact]
	public void UnitTabAfterShipTabListsTheUnitsAndPilotChipsSortByRarity()
	{
		using (GameRun run = new GameRun())
		{
			string b = R + "/panel_belongs_list";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnList;wait 10;"
				+ "tap " + b + "/tabInfoList_1/tabBtn;wait 5;tap " + b + "/tabInfoList_0/tabBtn;wait 30;show;tap " + b + "/tabInfoList_4/tabBtn;wait 5;tap " + b + "/sortTrans/sortBtn;wait 5;"
				+ "tap " + R + "/panel_unitmenu_sortie/sortGroup_0/btnRev;tap " + R + "/panel_unitmenu_sortie/btnExec;wait 5;show");
			string[] shows = s.Split("\nadjust_heaven_app");
			Assert.Equal(7, Regex.Matches(shows[1], "sortText label=\"Lv\\.").Count);
			Assert.Contains("sortName label=\"UNIT_SORT_WIN_DETAIL_RARITY_LOW\"", shows[2]);
			Assert.Matches("\"Rookie Pilot\"[\\s\\S]*\"Veteran Pilot\"[\\s\\S]*\"Ace Pilot\"", shows[2]);
		}
	}

	[Fact]
	public void FilterWindowShowsOnlyTheUnitCardsOfTheChosenRole()
	{
		using (GameRun run = new GameRun())
		{
			string filter = "tap " + R + "/panel_belongs_list/filterTrans/filterBtn;wait 5;";
			string win = R + "/panel_unitmenu_filter";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnList;wait 10;show;" + filter + "tap " + win + "/filterRole/itemList_0/btn;tap " + win + "/btnOk;wait 5;show;" + filter + "show;"
				+ "tap " + win + "/btnOk;wait 5;tap " + R + "/panel_belongs_list/sceneChangeButtons/btnSynthesization;wait 15;show");
			string[] shows = s.Split("\nadjust_heaven_app");
			// seven cards, then the four of role 1 (the Guard, Lancer and Paladin gone)
			Assert.Equal(7, Regex.Matches(shows[1], "sortText label=\"Lv\\.").Count);
			Assert.Equal(4, Regex.Matches(shows[2], "sortText label=\"Lv\\.").Count);
			Assert.Contains("filterName label=\"UNIT_FILTER_ENABLE\"", shows[2]);
			// opened again, the window keeps the role chosen
			Assert.Matches("itemList_0\\n *btn\\n *on\\n", shows[3]);
			// the unit tab's scene buttons (sell, reinforce, synthesize); the synthesis one opens the synthesis
			Assert.Contains("sceneChangeButtons\n          btnSell\n          btnReinforce\n          btnSynthesization\n", shows[1]);
			Assert.Contains("subMessage label=\"TOP_BAR_SUB_MESSAGE_SYNTHESIZATION\"", shows[4]);
		}
	}

	[Fact]
	public void GashaDrawOfAUnitHeldAtFullLimitBreakSellsItForMoneyAndSSChips()
	{
		using (GameRun run = new GameRun())
		{
			// the Ace Single draws the Scout Ace (ss 1), of the sell group of the Scout the player holds
			// at limit break 4: the sale's confirmation, its result, and the SS chip trader it leads to
			string d = R + "/dialog_panel/common_dialog_normal/";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_gasha;wait 30;tap " + R + "/panel_gasha_menu/m_ArrowBtnLeft;wait 5;tap " + R + "/panel_gasha_menu/anc_center/holder_p_main/null_btn_group/btn_pos_center/gashamenu_btn_2000121;wait 3;tap " + d + "buttonRightLocator/common_button_green(Clone);wait 40;show;tap " + R + "/panel_limit_relief/m_BtnOK;wait 10;show;tap " + d + "buttonLeftLocator/common_button_green(Clone);wait 30;show");
			string[] shows = s.Split("adjust_heaven_app");
			Assert.Contains("unit_sell_additive", shows[1]);
			Assert.Contains("m_LabelMessage label=\"FULL_LIMIT_SELL_GASHA_MESSAGE\"", shows[1]);
			Assert.Contains("sellValue label=\"[00ff00]+40000[-]\"", shows[1]);
			Assert.Contains("sschipValue label=\"[00ff00]+1[-]\"", shows[1]);
			Assert.Contains("m_label label=\"FULL_LIMIT_SELL_RESULT_BUTTON_SS_TRADER\"", shows[2]);
			Assert.Contains("chip_trader", shows[3]);
			Assert.Contains("title label=\"ITEM_TYPE_SS_CHIP\"", shows[3]);
			Assert.DoesNotContain("unit_sell_additive", shows[3]);
			// the Scout Ace's gold 4000 x (level 1 + 9) on the starting 50000, one SS chip
			Assert.Contains("\"10\": 90000", run.Saved);
			Assert.Contains("\"35\": 1", run.Saved);
			Assert.DoesNotContain("\"uniq_id\": 1001,", run.Saved);
		}
	}

	[Fact]
	public void TacTreeLearnsAnAbilityForCpAndEquipsOneWithinThePilotsPoints()
	{
		using (GameRun run = new GameRun())
		{
			string tree = R + "/panel_TACtree/tree/m_dispTreePattern_0/parent/";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnList;wait 10;tap " + R + "/panel_belongs_list/tabInfoList_4/tabBtn;wait 5;tap " + R + "/panel_belongs_list/pilotChipListView/panel/m_Grid/0000/m_pilotChipContainerViewList_0/select;wait 10;tap " + R + "/panel_detial_parent_pilotchip/panel_unit_card_detail_pilot_element/m_btnTACTree;wait 10;show;"
				+ "tap " + R + "/panel_story/btnNext;wait 3;tap " + tree + "slot_1_rank1/btnOnOff;wait 3;tap " + tree + "slot_2_rank1/btnOnOff;wait 3;show;tap " + tree + "slot_2_rank1/btn;wait 5;tap " + R + "/panel_pp_Pability_detail/m_dispCommon/btnLvUpByCP;wait 3;tap " + R + "/panel_pp_confirmation/m_btnOK;wait 5;show;tap " + R + "/panel_TACtree/window/m_BtnClose;wait 5");
			string[] shows = s.Split("\n.\n");
			// the Ace Pilot's tree: the two abilities it has learned at rank 1, the rank-2 one hidden, and the intro
			Assert.Contains("name label=\"Quick Reload\"", shows[0]);
			Assert.Contains("name label=\"Iron Wall\"", shows[0]);
			Assert.DoesNotContain("name label=\"Overdrive\"", shows[0]);
			Assert.Contains("Learn and equip your pilot's abilities", shows[0]);
			// Quick Reload equipped (2 of the 3 points); Iron Wall, 2 more, is refused
			Assert.Contains("tap: nothing at " + tree + "slot_2_rank1/btnOnOff", s);
			Assert.Contains("txtTotalCost label=\"2/3\"", shows[1]);
			// Iron Wall raised to rank 2 for the 20 cp of its growth row; the close saves the equipped one
			Assert.Matches("slot_2_rank1\\s+name label=\"Iron Wall\"\\s+rank label=\"2\"", shows[2]);
			Assert.Contains("\"cp_free\": 130,", run.Saved);
			Assert.Matches("\"id\": 600002,\\s+\"rank\": 2,\\s+\"equip\": 0", run.Saved);
			Assert.Matches("\"id\": 600001,\\s+\"rank\": 1,\\s+\"equip\": 1", run.Saved);
		}
	}

	// The party window's info switch turns the columns to their parts plate, whose button opens the
	// unit's parts slots: an empty slot lists the parts held (InventoryPartsList) and a chosen one
	// goes in it (UnitSetPartsExec). The Striker's cost of 2 takes the Armor Plate and the Booster;
	// in the third slot's list the Targeting Unit is over the cost and its tap does nothing.
	[Fact]
	public void PartyWindowPutsPartsInAUnitsSlots()
	{
		using (GameRun run = new GameRun())
		{
			string p = R + "/panel_user_party_window";
			string w = R + "/panel_select_change_parts_win";
			string g = R + "/panel_select_parts_list_win/panel/m_Grid/";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;"
				+ "tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_main_button/btn_prepare;wait 3;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_normal_battle;wait 10;"
				+ "tap " + p + "/m_btnInfoSwitch;tap " + p + "/m_btnInfoSwitch;tap " + p + "/m_btnInfoSwitch;tap " + p + "/m_btnInfoSwitch;wait 2;"
				+ "tap " + p + "/script_group_transformer/null_postisions/anc_center/holder_p_center/null_scroll_card_slot/scr_main/item_unit_main_01/m_btn;wait 5;"
				+ "tap " + w + "/emptyInfo_0/0000;wait 5;tap " + g + "0002/select;wait 5;tap " + w + "/emptyInfo_1/0001;wait 5;tap " + g + "0001/select;wait 5;"
				+ "tap " + w + "/emptyInfo_2/0002;wait 5;show;tap " + g + "0000/select;wait 5;show");
			string[] shows = s.Split("\n.\n");
			Assert.Matches("partsName label=\"Targeting Unit\"(\\s+\\S+)*?\\s+stateSpr sprite=icon_costover", shows[0]);
			Assert.Matches("partsName label=\"Booster\"(\\s+\\S+)*?\\s+stateSpr sprite=icon_equipment", shows[0]);
			Assert.Contains("panel_select_parts_list_win", shows[1]);
			Assert.Matches("\"uniq_id\": 401,\\s*\"id\": 3000001,\\s*\"unit_id\": 101,\\s*\"is_lock\": 0,\\s*\"slot\": 1", run.Saved);
			Assert.Matches("\"uniq_id\": 402,\\s*\"id\": 3000002,\\s*\"unit_id\": 101,\\s*\"is_lock\": 0,\\s*\"slot\": 2", run.Saved);
			Assert.Matches("\"uniq_id\": 403,\\s*\"id\": 3000003,\\s*\"unit_id\": 0,", run.Saved);
		}
	}

	// A part taken from the Striker for the Guard (its confirmation's ok) leaves the Striker's parts
	// plate unequipped: its label says so and the part's icon is hidden.
	[Fact]
	public void PartyWindowHidesThePartIconOfAUnitThatLostItsPart()
	{
		using (GameRun run = new GameRun())
		{
			string p = R + "/panel_user_party_window";
			string column = p + "/script_group_transformer/null_postisions/anc_center/holder_p_center/null_scroll_card_slot/scr_main/item_unit_main_0";
			string w = R + "/panel_select_change_parts_win";
			string g = R + "/panel_select_parts_list_win/panel/m_Grid/";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;"
				+ "tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_main_button/btn_prepare;wait 3;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_normal_battle;wait 10;"
				+ "tap " + p + "/m_btnInfoSwitch;tap " + p + "/m_btnInfoSwitch;tap " + p + "/m_btnInfoSwitch;tap " + p + "/m_btnInfoSwitch;wait 2;"
				+ "tap " + column + "1/m_btn;wait 5;tap " + w + "/emptyInfo_0/0000;wait 5;tap " + g + "0002/select;wait 5;tap " + w + "/winBase/m_BtnClose;wait 5;"
				+ "tap " + column + "2/m_btn;wait 5;tap " + w + "/emptyInfo_0/0000;wait 5;tap " + g + "0002/select;wait 5;tap " + R + "/panrel_rep_unit_parts_win/okBtn;wait 5;show");
			Assert.Matches("item_unit_main_01(\\s+\\S+)*?\\s+m_txtUP5Parts1 label=\"USER_PARTY_WINDOW_COLUMN_TXT_PARTS_UNEQUIP\"(\\s+\\S+)*?\\s+item_unit_main_02", s);
			Assert.DoesNotMatch("m_sprUP5Parts1 sprite=\\S+\\s+m_txtUP5Parts1 label=\"USER_PARTY_WINDOW_COLUMN_TXT_PARTS_UNEQUIP\"", s);
			Assert.Matches("\"uniq_id\": 401,\\s*\"id\": 3000001,\\s*\"unit_id\": 102,", run.Saved);
		}
	}

	// The party window's info switch turns the columns to their finisher plate (twice) and mind plate
	// (three times), whose button opens the skill window (panel_window_card_detail_skill): a row a
	// skill of the unit with its name and level; a row's tap chooses it and closes the window, and
	// its close button shuts it.
	[Fact]
	public void PartyWindowsSkillPlatesOpenTheUnitsFinisherAndMindWindows()
	{
		using (GameRun run = new GameRun())
		{
			string p = R + "/panel_user_party_window";
			string w = R + "/panel_window_card_detail_skill";
			string column = "tap " + p + "/script_group_transformer/null_postisions/anc_center/holder_p_center/null_scroll_card_slot/scr_main/item_unit_main_01/m_btn;wait 5;show;";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;"
				+ "tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_main_button/btn_prepare;wait 3;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_normal_battle;wait 10;"
				+ "tap " + p + "/m_btnInfoSwitch;tap " + p + "/m_btnInfoSwitch;wait 2;" + column + "tap " + w + "/rowButtons_0;wait 3;show;"
				+ "tap " + p + "/m_btnInfoSwitch;wait 2;" + column + "tap " + w + "/winBase/m_BtnClose;wait 3;show");
			string[] shows = s.Split("\n.\n");
			// the Striker's finisher and mind, each at level 1
			Assert.Contains("panel_window_card_detail_skill\n        winBase\n          m_Anim\n          m_BtnClose\n        rowButtons_0\n          name label=\"Full Burst\"\n          lv label=\"1\"", shows[0]);
			Assert.DoesNotContain("panel_window_card_detail_skill", shows[1]);
			Assert.Contains("rowButtons_0\n          name label=\"Focus\"\n          lv label=\"1\"", shows[2]);
			Assert.DoesNotContain("panel_window_card_detail_skill", shows[3]);
			Assert.DoesNotContain("Exception", run.Errors);
		}
	}

	[Fact]
	public void EnergySynthesisMakesTheNextGradeFromTheGradeBelowForMoney()
	{
		using (GameRun run = new GameRun())
		{
			string grid = R + "/panel_energy_menu/ScrollPanel/m_Grid/0000/";
			string confirm = R + "/panel_energy_comfirm/";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnRareAwake;wait 20;tap " + R + "/panel_evolve_top/ButtonElement;wait 5;"
				+ "tap " + grid + "GradeUP1;wait 3;tap " + confirm + "ButtonUp;wait 1;show;tap " + confirm + "ButtonExecParent/common_button_green(Clone);wait 10;show;tap " + grid + "GradeUP2;wait 3;show");
			string[] shows = s.Split("\n.\n");
			// two attacker energies B from 3 A each of the 8, for 500 money each
			Assert.Contains("AfterNum label=\"2\"", shows[0]);
			Assert.Contains("NeedGold label=\"1000\"", shows[0]);
			Assert.Matches("TitleLabel label=\"UNIT_EVOLVE_ELEMENT_TITLE_ATK\"[^.]*?EnergyNumList_0\\s+m_txt_num_label label=\"2\"\\s+EnergyNumList_1\\s+m_txt_num_label label=\"2\"", shows[1]);
			Assert.Contains("\"501\": 2,", run.Saved);
			Assert.Contains("\"502\": 2", run.Saved);
			Assert.Contains("\"10\": 49000", run.Saved);
			// a C takes 3 B: too few, the game says so and offers nothing to make
			Assert.Contains("UNIT_EVOLVE_ELEMENT_DISABLE_MESSAGE", shows[2]);
			Assert.Contains("NeedGold label=\"0\"", shows[2]);
		}
	}

	[Fact]
	public void PilotChipDetailsLockButtonLocksTheChip()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnList;wait 10;tap " + R + "/panel_belongs_list/tabInfoList_4/tabBtn;wait 5;tap " + R + "/panel_belongs_list/pilotChipListView/panel/m_Grid/0000/m_pilotChipContainerViewList_0/select;wait 10;show;tap " + R + "/panel_detial_parent_pilotchip/panel_unit_card_detail_pilot_element/m_btn_lock/m_lockBtn;wait 3;show");
			string[] shows = s.Split("\n.\n");
			// the Ace Pilot's detail: unlocked, then locked (UserPilotChipLock)
			Assert.Contains("m_lockBtn sprite=lock_off", shows[0]);
			Assert.Contains("m_lockBtn sprite=lock_on", shows[1]);
			Assert.Matches("\"u_id\": 301,\\s+\"b_id\": 70000001,\\s+\"unit_uid\": 101,\\s+\"rank\": 1,\\s+\"is_lock\": 1", run.Saved);
		}
	}

	// A pilot chip's detail opens on its pilot panel alone (its other panel is saved off).
	[Fact]
	public void PilotChipDetailOpensOnItsPilotPanelAlone()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnList;wait 10;tap " + R + "/panel_belongs_list/tabInfoList_4/tabBtn;wait 5;tap " + R + "/panel_belongs_list/pilotChipListView/panel/m_Grid/0000/m_pilotChipContainerViewList_0/select;wait 10;show");
			Assert.Contains("m_parentPanelPilot", s);
			Assert.DoesNotContain("m_parentPanelOther", s);
		}
	}

	// A pilot chip's detail: its mind button opens the window of the chip's minds
	// (panel_window_pilot_element_detail_mind, PilotElementWindowMindDetail), each with its name and
	// text, and the window's close button shuts it.
	[Fact]
	public void PilotChipDetailsMindButtonShowsTheChipsMinds()
	{
		using (GameRun run = new GameRun())
		{
			string w = R + "/panel_window_pilot_element_detail_mind";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnList;wait 10;tap " + R + "/panel_belongs_list/tabInfoList_4/tabBtn;wait 5;tap " + R + "/panel_belongs_list/pilotChipListView/panel/m_Grid/0000/m_pilotChipContainerViewList_1/select;wait 10;"
				+ "tap " + R + "/panel_detial_parent_pilotchip/panel_unit_card_detail_pilot_element/m_btn_mind_detail;wait 5;show;tap " + w + "/winBase/m_BtnClose;wait 3;show");
			string[] shows = s.Split("\n.\n");
			// the Veteran Pilot's one mind, Courage
			Assert.Contains("txtTitle label=\"PILOT_CHIP_DETAIL_MIND_WINDOW_TXT_TITLE\"", shows[0]);
			Assert.Matches("mindSlot_0(\\s+\\S+)*?\\s+skillName label=\"Courage\"", shows[0]);
			Assert.DoesNotContain("panel_window_pilot_element_detail_mind", shows[1]);
			Assert.DoesNotContain("Exception", run.Errors);
		}
	}

	[Fact]
	public void UnitDetailsTeamsWindowTakesTheUnitOutOfItsParties()
	{
		using (GameRun run = new GameRun())
		{
			string party = "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_main_button/btn_prepare;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_normal_battle;wait 10;";
			string dialog = R + "/dialog_panel/common_dialog_normal";
			string s = run.Play(GameRun.MyPage + party + "tap " + R + "/panel_user_party_window/script_group_transformer/null_postisions/anc_center/holder_p_center/null_scroll_card_slot/scr_main/item_unit_main_02/m_btn;wait 10;tap static_manager/ui_manager/detail_parent/panel_unit_card_detail_unit/BelongingTeamsButton;wait 5;show;"
				+ "tap " + R + "/dialog_panel/panel_team_organize/belongLists_0/btnAllRelease;wait 3;tap " + dialog + "/buttonLeftLocator/common_button_green(Clone);wait 5;show;tap " + dialog + "/buttonCenterLocator/common_button_green(Clone);wait 5;show");
			string[] shows = s.Split("\n.\n");
			// the second column's Guard is in party 1 (UserCardDetailPartyInfo)
			Assert.Matches("belongLists_0\\s+grid\\s+buttonObject\\s+label label=\"1\"\\s+btnAllRelease", shows[0]);
			// released from its parties (UnitPartyRemove), the window shows it in none
			Assert.Contains("m_message label=\"USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_CONFIRM_FINISHED_INFO\"", shows[1]);
			Assert.Matches("belongLists_0\\s+grid\\s+belongLists_1", shows[2]);
			Assert.Contains("\"units\": [\n          101,\n          0,\n          103,", run.Saved);
		}
	}

	[Fact]
	public void FriendScreensHelperTabMakesTheChosenUnitTheMainHelper()
	{
		using (GameRun run = new GameRun())
		{
			string friend = "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + R + "/panel_launcher/m_btnFriend;wait 15;";
			string s = run.Play(GameRun.MyPage + friend + "tap " + R + "/panel_friend/tglMainUnit;wait 5;show;tap " + R + "/panel_friend/mainUnitBtn;wait 5;show;tap " + Grid + "0000/card_pool_0/cardPrefab(Clone)/tex_icon;wait 5;show");
			string[] shows = s.Split("\n.\n");
			// the main helper (UnitMain): the main party's leader, the Striker with its Ace Pilot
			Assert.Matches("mainUnitIcon\\s+cardIcon texture=\\S*(\\s+\\S+ (label|sprite)=\\S*)+\\s+pilotElementTex", shows[0]);
			Assert.Contains("title label=\"FRIEND_MENU_TITLE_MAIN_HELPER_UNIT_SELECTION\"", shows[1]);
			// the newest card chosen (UnitSetMain): the Scout, with no pilot
			Assert.Contains("\"helper_main\": 106,", run.Saved);
			Assert.DoesNotMatch("mainUnitIcon\\s+cardIcon texture=\\S*(\\s+\\S+ (label|sprite)=\\S*)+\\s+pilotElementTex", shows[2]);
		}
	}

	[Fact]
	public void TacTreesRankUpRaisesThePilotsRankForCp()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnList;wait 10;tap " + R + "/panel_belongs_list/tabInfoList_4/tabBtn;wait 5;tap " + R + "/panel_belongs_list/pilotChipListView/panel/m_Grid/0000/m_pilotChipContainerViewList_0/select;wait 10;tap " + R + "/panel_detial_parent_pilotchip/panel_unit_card_detail_pilot_element/m_btnTACTree;wait 10;"
				+ "tap " + R + "/panel_story/btnNext;wait 3;show;tap " + R + "/panel_TACtree/m_customSkinBtns_1;wait 5;show;tap " + R + "/dialog_panel/panel_pponly_dialog_pcustom/winBase/m_BtnClose;wait 3;"
				+ "tap " + R + "/panel_TACtree/m_btnDesignated;wait 5;show;tap " + R + "/panel_pp_Pability_detail/m_dispCommon/btnLvUpByCP;wait 3;tap " + R + "/panel_pp_confirmation/m_btnOK;wait 1;show;wait 20;show");
			string[] shows = s.Split("\n.\n");
			// the Ace Pilot at rank 1, raised to 2 for the 10 cp of its rank growth row (PilotChipRankUp)
			Assert.Contains("m_nowPPRank label=\"1\"", shows[0]);
			Assert.Contains("m_nowPPRank label=\"2\"", shows[4]);
			Assert.Contains("m_nextPPRank label=\"3\"", shows[4]);
			// the costumes of ranks 2 to 5 (PilotChipSkillList's disp): their buttons, a button's window,
			// the rank detail's costume line and the costume's cut-in at rank 2
			Assert.Contains("m_customSkinBtns_1\n        m_customSkinBtns_2\n        m_customSkinBtns_3\n        m_customSkinBtns_4", shows[0]);
			Assert.DoesNotContain("m_customSkinBtns_0", shows[0]);
			Assert.Contains("m_caption label=\"PILOT_SKILL_TREE_POP_WINDOW_PILOT_SKIN_TITLE\"", shows[1]);
			Assert.Contains("m_dispCustomSkin\n          parentNode\n          textLabel label=\"PILOT_CHANGE_DIALOG_RANKUP_PCUSTOM_SKIN_OPEN\"", shows[2]);
			Assert.Contains("panel_pilot_change_cutin", shows[3]);
			Assert.DoesNotContain("panel_pilot_change_cutin", shows[4]);
			Assert.Contains("\"cp_free\": 140,", run.Saved);
			Assert.Matches("\"u_id\": 301,\\s+\"b_id\": 70000001,\\s+\"unit_uid\": 101,\\s+\"rank\": 2,", run.Saved);
		}
	}

	[Fact]
	public void FullRemodelOffersBonusesToChooseAndToReset()
	{
		using (GameRun run = new GameRun())
		{
			string holder = R + "/panel_unit_reinforcement/m_info_holder/";
			string slots = "";
			foreach (string bar in new[] { "hp", "hp", "atk", "atk", "amr", "amr", "spd", "spd" })
			{
				slots += "tap " + holder + "m_bar_" + bar + "/m_btnPlus;wait 1;";
			}
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnEnfoce;wait 10;tap " + Grid + "0001/card_pool_1/cardPrefab(Clone)/tex_icon;wait 5;" + slots
				+ "tap " + R + "/panel_unit_reinforcement/m_btn_enforce;wait 3;tap " + R + "/panel_enforce_confirmation/m_BtnYes;wait 20;show;tap " + R + "/panel_choose_bonus/m_btn_bonus_item_1;wait 3;tap " + R + "/panel_bonus_confirmation/m_BtnYes;wait 5;show;"
				+ "tap " + R + "/panel_bonus_obtain/m_BtnClose;wait 3;tap " + R + "/panel_unit_reinforcement/m_btn_bonus;wait 3;tap " + R + "/panel_bonus_reset_confirmation/m_BtnYes;wait 5;show");
			string[] shows = s.Split("\n.\n");
			// the Scout's eight slots all used (800 remodel material): three bonuses offered
			Assert.Contains("m_txt_bonus_name_1 label=\"Tuned Weapons\"", shows[0]);
			// chosen (UnitRemodelBonusChoose): attack 168 + 40
			Assert.Contains("m_txt_bonus_name label=\"Tuned Weapons\"", shows[1]);
			Assert.Contains("m_txt_param_before label=\"208\"", shows[1]);
			// reset for 100 remodel material (UnitRemodelBonusReset): attack back to 168, the other three offered
			Assert.Contains("panel_bonus_reset_obtain", shows[2]);
			Assert.Contains("m_txt_param_before label=\"168\"", shows[2]);
			Assert.Contains("m_txt_current_money label=\"100\"", shows[2]);
			Assert.Matches("\"bns1\": 0,\\s+\"bonus_offer\": \\[\\s+1,\\s+3,\\s+4\\s+\\]", run.Saved);
			Assert.Contains("\"9\": 100", run.Saved);
		}
	}

	[Fact]
	public void CrossOmegaSynthesisEvolvesTheBaseWithItsMaterial()
	{
		using (GameRun run = new GameRun())
		{
			// the limited Ace Single draws the Scout Ace, kept (its sale refused), the cross omega base of the Paladin
			string d = R + "/dialog_panel/common_dialog_normal/";
			run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_gasha;wait 30;tap " + R + "/panel_gasha_menu/m_ArrowBtnLeft;wait 5;tap " + R + "/panel_gasha_menu/anc_center/holder_p_main/null_btn_group/btn_pos_center/gashamenu_btn_2000121;wait 3;tap " + d + "buttonRightLocator/common_button_green(Clone);wait 40;tap " + R + "/panel_limit_relief/m_BtnCancel;wait 20");
			string s = run.Play(GameRun.Login + Synthesis + "tap " + Grid + "0007/card_pool_7/cardPrefab(Clone)/tex_icon;wait 5;tap " + R + "/panel_manage_synthesization/materialRange;wait 5;show;tap " + Grid + "0000/card_pool_0/cardPrefab(Clone)/tex_icon;wait 5;show;"
				+ Enhance + "tap " + R + "/panel_syn_confirmation/m_BtnOK;wait 3;show;tap " + d + "buttonRightLocator/common_button_green(Clone);wait 15;tap " + R + "/panel_cardcomposi/skipBtn;wait 10;show");
			string[] shows = s.Split("\n.\n");
			// the Scout Ace's material list holds only its cross omega material; the preview (CardCrossomegaMatSelect)
			Assert.Contains("sprIconUniq sprite=unit_icon_crossomega", shows[0]);
			Assert.Contains("neededMoney label=\"5000\"", shows[1]);
			Assert.Contains("m_message label=\"ENHANCE_TRANSPLANT_MESSAGE\"", shows[2]);
			// evolved (CardCrossomegaEvolveExec): the Scout Omega, the Paladin gone, 5000 money spent
			Assert.Contains("robotName label=\"Scout Omega\"", shows[3]);
			Assert.Matches("\"type\": 0,\\s+\"bid\": 10000008,", run.Saved);
			Assert.DoesNotContain("\"uniq_id\": 105,", run.Saved);
			Assert.Contains("\"10\": 45000", run.Saved);
		}
	}

	[Fact]
	public void CrossOmegaEvolvedBaseTakesAFurtherSynthesis()
	{
		using (GameRun run = new GameRun())
		{
			string d = R + "/dialog_panel/common_dialog_normal/";
			run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_gasha;wait 30;tap " + R + "/panel_gasha_menu/m_ArrowBtnLeft;wait 5;tap " + R + "/panel_gasha_menu/anc_center/holder_p_main/null_btn_group/btn_pos_center/gashamenu_btn_2000121;wait 3;tap " + d + "buttonRightLocator/common_button_green(Clone);wait 40;tap " + R + "/panel_limit_relief/m_BtnCancel;wait 20");
			string s = run.Play(GameRun.Login + Synthesis + "tap " + Grid + "0007/card_pool_7/cardPrefab(Clone)/tex_icon;wait 5;tap " + R + "/panel_manage_synthesization/materialRange;wait 5;tap " + Grid + "0000/card_pool_0/cardPrefab(Clone)/tex_icon;wait 5;"
				+ Enhance + "tap " + R + "/panel_syn_confirmation/m_BtnOK;wait 3;tap " + d + "buttonRightLocator/common_button_green(Clone);wait 15;tap " + R + "/panel_cardcomposi/skipBtn;wait 10;tap " + R + "/panel_syn_result_unit/okBtn;wait 5;"
				+ "tap " + R + "/panel_manage_synthesization/autoSelectMaterial;wait 5;" + Enhance + "tap " + R + "/panel_syn_confirmation/m_BtnOK;wait 15;tap " + R + "/panel_cardcomposi/skipBtn;wait 5;show");
			// the Scout Omega, kept in the card list under the Scout Ace's uid, is the next synthesis' base: its result shows
			Assert.Contains("subMessage label=\"TOP_BAR_SUB_MESSAGE_SYNTHESIZATION_RESULT\"", s);
			Assert.Contains("robotName label=\"Scout Omega\"", s);
			Assert.Contains("afterLv label=\"3\"", s);
		}
	}

	[Fact]
	public void TacTreesDesignationDedicatesAFreshPilotToItsUnit()
	{
		using (GameRun run = new GameRun())
		{
			// the fresh Rookie Pilot (rank 0) put on the Lancer, whose arena row has a personalize bonus
			string chip = R + "/panel_belongs_list/pilotChipListView/panel/m_Grid/0000/m_pilotChipContainerViewList_2/select;wait 5;";
			string launcher = R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/";
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + launcher + "m_btnPilot;wait 10;tap " + R + "/panel_pilot_change_top/m_btn_equip;wait 5;tap " + chip + "tap " + Grid + "0000/card_pool_0/cardPrefab(Clone)/tex_icon;wait 5;tap " + R + "/panel_pilot_change_confirm_window/m_BtnYes;wait 15;"
				+ "tap " + R + "/dialog_panel/common_dialog_normal/buttonCenterLocator/common_button_green(Clone);wait 3;tap " + R + "/panel_launcher/m_btnOpenMenuSmall;wait 3;tap " + launcher + "m_btnList;wait 10;tap " + R + "/panel_belongs_list/tabInfoList_4/tabBtn;wait 5;tap " + chip + "wait 5;tap " + R + "/panel_detial_parent_pilotchip/panel_unit_card_detail_pilot_element/m_btnTACTree;wait 10;"
				+ "tap " + R + "/panel_story/btnNext;wait 3;tap " + R + "/panel_TACtree/m_btnDesignated;wait 5;show;tap " + R + "/panel_pp_onlybonus_detail/m_btnDesignated;wait 10;show");
			string[] shows = s.Split("\n.\n");
			// the designation window with the Lancer's bonus, then the tree at rank 1 (PilotChipPersonalize)
			Assert.Contains("m_nowPPRank label=\"0\"", shows[0]);
			Assert.Contains("detail label=\"The Lancer's own pilot: attack up 15\"", shows[0]);
			Assert.Contains("m_nowPPRank label=\"1\"", shows[1]);
			Assert.Contains("m_sprDesignatedTxt sprite=pp_btn_txt_rankup", shows[1]);
			Assert.Matches("\"u_id\": 303,\\s+\"b_id\": 70000003,\\s+\"unit_uid\": 104,\\s+\"rank\": 1,[^}]*\"personalize_id\": 10000004", run.Saved);
		}
	}

	// a player holding the Cruiser (got from the matrix trader) beside the captain's ship
	internal static string WithCruiser(string saved)
	{
		return saved.Replace("\"ship_levels\": {}", "\"ship_levels\": { \"40000002\": 1 }");
	}

	[Fact]
	public void PartyWindowsShipChangeTakesTheCruiserIntoTheBattle()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			run.Change(WithCruiser);
			string column = R + "/panel_user_party_window/script_group_transformer/null_postisions/";
			string episodes = R + "/panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid/0004";
			string cutin = "";
			for (int i = 0; i < 10; i++)
			{
				cutin += "wait 0.5;show;";
			}
			string s = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_main_button/btn_prepare;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_normal_battle;wait 10;"
				+ "tap " + column + "anc_center/holder_p_center/null_scroll_card_slot/scr_main/item_ship_01/null_info_common/btn_robo;wait 10;tap " + Grid + "0001/card_pool_1/cardPrefab(Clone)/tex_icon;wait 5;show;tap " + column + "anc_right/holder_p_right/null_battle_formation_parts/btn_decide;wait 10;"
				+ "tap " + R + "/panel_my_page/battleBtn;wait 3;tap " + R + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;tap " + episodes + ";wait 3;tap " + episodes + "/null_common/null_list/sub_list/grid/0002;wait 20;tap " + column + "anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 8;" + cutin);
			// the ship column: the Cruiser at level 1 with its captain row's hp and rec (UserCardList)
			string party = s.Split("\n.\n")[0];
			Assert.Contains("m_txtSP1HP label=\"3000\"\n                      m_txtSP1Recovery label=\"200\"", party);
			// decided (UnitPartySet's c1) and the main party's ship in Highway Entrance's battle
			Assert.Matches("\"id\": 0,\\s*\"units\": \\[[^\\]]*\\],\\s*\"supports\": \\[[^\\]]*\\],\\s*\"ship\": 40000002", run.Saved);
			Assert.Contains("captainNameLabel label=\"Cmdr. Vale\"", s);
			Assert.Contains("captainSkillNameLabel label=\"【Repair】\"", s);
			Assert.DoesNotContain("Exception", run.Errors);
		}
	}

	[Fact]
	public void ShipSaleSellsAHeldShipInNoParty()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			run.Change(WithCruiser);
			string b = R + "/panel_belongs_list";
			string s = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnList;wait 10;tap " + b + "/tabInfoList_1/tabBtn;wait 5;tap " + b + "/sceneChangeButtons/btnSell;wait 10;"
				+ "tap " + Grid + "0001/card_pool_1/cardPrefab(Clone)/tex_icon;wait 2;tap " + b + "/decisionBtn;wait 5;show;tap " + R + "/panel_sell_pop/m_BtnOK;wait 5;tap " + R + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 8;show");
			string[] shows = s.Split("\n.\n");
			// the Cruiser at level 1: its captain row's gold times 1 + 9 and its ring
			Assert.Contains("sellValue label=\"[00ff00]+15000[-]\"", shows[0]);
			Assert.Contains("chipValue label=\"[00ff00]+60[-]\"", shows[0]);
			// sold (SellCard): the money up, the captain's ship alone in the list, the Cruiser gone
			Assert.Contains("num label=\"65000\"", shows[1]);
			Assert.Single(Regex.Matches(shows[1], "sortText label=\"Lv.1\""));
			Assert.Matches("\"ship_levels\": \\{\\s*\\}", run.Saved);
			Assert.Contains("\"13\": 80,", run.Saved);
		}
	}

	// The buttons that the game switches off while the player is short take no tap and send nothing:
	// the skip window's sortie without skip passports (Target Drill cleared), the ship trade's yes for
	// the Cruiser, whose material D is short, the pilot's rank-up for 10 cp with 5 and the V-part's
	// reinforcement for 100 money with 50; the same yes, back on for the player's own ship, raises it.
	[Fact]
	public void ButtonsSwitchedOffForWhatThePlayerLacksTakeNoTap()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			run.Change(saved => saved.Replace("\"cleared_quests\": [", "\"cleared_quests\": [ 15400001,").Replace("\"cp_free\": 150", "\"cp_free\": 5").Replace("\"10\": 50000", "\"10\": 50"));
			string drill = R + "/panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid/0001";
			string ships = R + "/panel_trade_list/m_panel_ship_view/";
			string yes = R + "/panel_unit_card_detail_ship/m_btn_yes_normal";
			string s = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/battleBtn;wait 3;tap " + R + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;tap " + R + "/panel_mission_selection/tab/challengeTab;wait 8;"
				+ "tap " + drill + ";wait 3;tap " + drill + "/null_common/null_list/sub_list/grid/0000/battleSkip;wait 5;tap " + R + "/panel_skip_passport/sortieBtn;wait 10")
				+ run.Play(GameRun.Login + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + R + "/panel_launcher/m_btnChipTrade;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_exchange/m_btnMTrader;wait 15;"
				+ "tap " + R + "/panel_trade_list/m_panel_bigbtn_view/m_BigBtnShip;wait 10;tap " + ships + "m_scroll_ship_trade/m_Grid/0000/m_btnTrade;wait 5;tap " + yes + ";wait 12;tap " + R + "/panel_unit_card_detail_ship/m_btn_no_normal;wait 5;"
				+ "tap " + ships + "m_btnTabEnforce;wait 5;tap " + ships + "m_scroll_ship_trade/m_Grid/0000/m_btnTrade;wait 5;tap " + yes + ";wait 12")
				+ run.Play(GameRun.Login + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnList;wait 10;tap " + R + "/panel_belongs_list/tabInfoList_4/tabBtn;wait 5;tap " + R + "/panel_belongs_list/pilotChipListView/panel/m_Grid/0000/m_pilotChipContainerViewList_0/select;wait 10;"
				+ "tap " + R + "/panel_detial_parent_pilotchip/panel_unit_card_detail_pilot_element/m_btnTACTree;wait 10;tap " + R + "/panel_story/btnNext;wait 3;tap " + R + "/panel_TACtree/m_btnDesignated;wait 5;tap " + R + "/panel_pp_Pability_detail/m_dispCommon/btnLvUpByCP;wait 3")
				+ run.Play(GameRun.Login + VParts + "tap " + VPartsView + "/btnExecReinforce;wait 10");
			Assert.Contains("tap: nothing at " + R + "/panel_skip_passport/sortieBtn", s);
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(s, "tap: nothing at " + yes));
			Assert.Contains("tap: nothing at " + R + "/panel_pp_Pability_detail/m_dispCommon/btnLvUpByCP", s);
			Assert.Contains("tap: nothing at " + VPartsView + "/btnExecReinforce", s);
			// nothing skipped, no Cruiser, rank and level as they were, the cp and money kept; the own ship raised
			Assert.DoesNotContain("\"42\":", run.Saved);
			Assert.Matches("\"ship_levels\": \\{\\s*\"40000001\": 2\\s*\\}", run.Saved);
			Assert.Matches("\"u_id\": 301,\\s+\"b_id\": 70000001,\\s+\"unit_uid\": 101,\\s+\"rank\": 1,", run.Saved);
			Assert.Contains("\"uniq_id\": 501,\n        \"id\": 5000001,\n        \"lv\": 1,", run.Saved);
			Assert.Contains("\"cp_free\": 5,", run.Saved);
			Assert.Contains("\"10\": 50,", run.Saved);
		}
	}
}

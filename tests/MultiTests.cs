using System.Linq;
using System.Text.Json;
using Xunit;

// The multi lobby (multi_lobby) from the sortie dialog's multi button: the rooms the stand-in holds,
// a room's ships, entering a room with a boss out (its warning window), a second device's player
// who sees the first in that room's members and enters it too, and the room's boss fought with the
// other member's help; the room's field, its search, its enemy's battle and its room buttons.
public class MultiTests
{
	const string R = GameRun.Root;
	const string M = R + "/panel_multi_match/";
	const string Lobby = "tap " + R + "/panel_my_page/battleBtn;wait 5;tap " + R + "/dialog_panel/panel_sally_type/m_btnMulti;wait 20;tap " + M + "topTranseform/null_multi_match/selectClickEvent;wait 5;";
	const string Room2 = M + "roomTranseform/null_multi_match_area/scrollPanel/m_Grid/0001/";

	static string Enter(string ship)
	{
		return "tap " + Room2 + "clickEvent;wait 5;tap " + M + "shipTranseform/null_multi_match_ship/scrollPanel/m_Grid/" + ship + "/clickEvent;wait 5;tap " + M + "entryTranseform/null_multi_match_entry/okEventListener;wait 5;";
	}

	static JsonElement Player(GameRun run, string name)
	{
		return JsonDocument.Parse(run.Saved).RootElement.EnumerateObject().Select(p => p.Value).First(p => p.GetProperty("name").GetString() == name);
	}

	// Two devices' players enter room 2 (its lobby row, the ships each holds at their levels, here the
	// first's own ship at Lv 2 and no Cruiser, and the warning; the second sees the first among the
	// room's members). The second then fights the room's big boss (the stand-in's multi_boss_appear
	// rows: a big and a middle boss, both on the field and in the view's icons): after its
	// appearance (which waits a second or two of the clock: wait 10000) and its intro, its icon's tap
	// shows its sortie command with its hp; each won battle with it, the first player's unit helping
	// (MultiBattlePlay's assist), lowers its saved hp by the battle's damage (MultiBattleResult's
	// boss_dmg) and shows the boss battle's result, and the second spends it: the next field (MultiField's
	// status 4) shows the boss's end result and the boss is gone. The first player's next field shows
	// the boss's end and then whose battles its unit helped (assist_result).
	[Fact]
	public void PlayersEnterARoomOfTheLobbySeeItsMembersAndFightItsBossTogether()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "game");
			run.Change(saved => saved.Replace("\"ship_levels\": {}", "\"ship_levels\": { \"40000001\": 2 }"));
			string first = run.Play(GameRun.Login + Lobby + "show;" + Enter("0000") + "show;tap " + R + "/dialog_panel/panel_confirm/okBtn;wait 10", "game");
			Assert.Contains("roomIdLabel label=\"1\"", first);
			Assert.Contains("roomIdLabel label=\"2\"", first);
			Assert.Contains("nameLabel label=\"Ship\"", first);
			Assert.Contains("lvLabel label=\"2\"", first);
			Assert.DoesNotContain("Cruiser", first);
			Assert.Contains("panel_confirm", first);
			Assert.Equal(2, Player(run, "Player1").GetProperty("multi_seniki").GetInt64());
			Assert.Equal(40000001, Player(run, "Player1").GetProperty("multi_captain").GetInt32());

			const string Sortie = "tap " + P + "bossIcon_0/icon_tap;wait 10;show;tap " + P + "commandTrans/multi_sortie_command/sortieBtn;wait 30;";
			const string Won = "tap " + R + "/panel_pvp_result/resultObj_0;wait 60;";
			string second = run.Play(GameRun.MyPage + Lobby + Skip + Skip + "tap " + Room2 + "playerListListener;wait 5;show;tap " + R + "/dialog_panel/panel_multi_chara_order/winBase/m_BtnClose;wait 5;" + Enter("0000") + "tap " + R + "/dialog_panel/panel_confirm/okBtn;wait 30;"
				+ Skip + "wait 10000;show;" + Skip + "wait 10;"
				+ Sortie + Skip + Skip + "tap " + R + "/panel_multi_formation/m_btn_battle_arena;wait 60;" + Skip + Skip + "tap " + R + "/panel_pvp_battle_ui/autoBtn;wait 900;" + Won + "show;"
				+ "tap " + P + "commandTrans/null_resoult_battle/okBtn;wait 10;tap " + P + "commandTrans/null_resoult_reward/okBtn;wait 10;"
				+ Sortie + "tap " + R + "/panel_multi_formation/m_btn_battle_arena;wait 960;" + Won + "tap " + P + "commandTrans/null_resoult_battle/okBtn;wait 10;show", "game2");
			Assert.Contains("name label=\"Player1\"", second);
			JsonElement fighter = Player(run, "Player2");
			Assert.Equal(2, fighter.GetProperty("multi_seniki").GetInt64());
			Assert.Equal(40000001, fighter.GetProperty("multi_captain").GetInt32());
			long[] attacks = fighter.GetProperty("multi_boss_attacks").GetProperty("9001").EnumerateArray().Select(a => a.GetInt64()).ToArray();
			Assert.Contains("name label=\"Titan Fortress\"", second);
			Assert.Contains("multi_boss_10000005(Clone)", second);
			Assert.Contains("middleBossIcon_0", second);
			Assert.Contains("multi_boss_10000002(Clone)", second);
			Assert.Contains("hpInfo label=\"HP: 2000/2000\"", second);
			Assert.Contains("damegePoint label=\"" + attacks[0] + "\"", second);
			Assert.Contains("hpInfo label=\"HP: " + (2000 - attacks[0]) + "/2000\"", second);
			Assert.Contains("&assist_uid=1&", run.Log);
			string end = second.Substring(second.LastIndexOf("scene_manager"));
			Assert.Contains("null_resoult_boss", end);
			Assert.Contains("damagePoint label=\"2000\"", end);
			Assert.Contains("totalBattleNum label=\"2\"", end);
			Assert.DoesNotContain("multi_boss_10000005", end);
			Assert.Equal(2, attacks.Length);
			Assert.Equal(2000, attacks.Sum());
			Assert.Equal(9001, fighter.GetProperty("multi_boss_done")[0].GetInt64());

			string helped = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/battleBtn;wait 5;tap " + R + "/dialog_panel/panel_sally_type/m_btnMulti;wait 30;" + Skip + "wait 10;show;tap " + P + "commandTrans/null_resoult_boss/okBtn;wait 10;" + Skip + "wait 10;show", "game");
			Assert.Contains("totalRecoverNum label=\"2\"", helped);
			Assert.Contains("recoverNumLabel label=\"2\"", helped);
			Assert.Contains("playerNameLabel_0 label=\"Player2\"", helped);
			Assert.Equal(40, Player(run, "Player1").GetProperty("multi_pt").GetInt64());
		}
	}

	// The launcher's prepare menu opens the multi and the VS formations outside a battle (no enemy, no
	// quest) with the player's parties, and their save buttons save them (multi type 3, VS attack 1).
	[Fact]
	public void LaunchersPrepareMenuOpensAndSavesTheMultiAndVsFormations()
	{
		using (GameRun run = new GameRun())
		{
			string prepare = "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_main_button/btn_prepare;wait 3;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/";
			string save = ";wait 20;show;tap " + R + "/panel_pvp_formation/btnSaveFormation;wait 10;";
			string s = run.Play(GameRun.MyPage + prepare + "m_btnMulti" + save + "tap " + R + "/panel_pvp_formation/m_topMenuParent/panel_top_bar(Clone)/backBtnObj/backBtn;wait 10;" + prepare + "m_btnVs" + save);
			Assert.Contains("title label=\"MULTI_FORMATION_SETTING_TITLE\"", s);
			Assert.Contains("title label=\"PVP_FORMATION_VS_QUEST_TITLE\"", s);
			Assert.Contains("sortTextCost label=\"Lv.8\"", s);
			JsonElement parties = Player(run, "Player1").GetProperty("arena_parties");
			Assert.Contains(parties.EnumerateArray(), p => p.GetProperty("type").GetInt32() == 3);
			Assert.Contains(parties.EnumerateArray(), p => p.GetProperty("type").GetInt32() == 1);
		}
	}

	// Entering room 1 with the player's ship leads to the multi field (multi): the ship at the room's base,
	// the player's and the room's points and the full move points that the stand-in's MultiField sent.
	[Fact]
	public void EnteringARoomOpensItsField()
	{
		using (GameRun run = new GameRun())
		{
			string field = run.Play(GameRun.MyPage + Lobby + "tap " + M + "roomTranseform/null_multi_match_area/scrollPanel/m_Grid/0000/clickEvent;wait 5;tap " + M + "shipTranseform/null_multi_match_ship/scrollPanel/m_Grid/0000/clickEvent;wait 5;tap " + M + "entryTranseform/null_multi_match_entry/okEventListener;wait 30;show");
			Assert.Contains("player_40000001", field);
			Assert.Contains("multi_facility_001(Clone)", field);
			Assert.Contains("userPoint label=\"0\"", field);
			Assert.Contains("movePoint label=\"10/10\"", field);
			JsonElement player = Player(run, "Player1");
			Assert.Equal(1, player.GetProperty("multi_seniki").GetInt64());
			Assert.Equal(1, player.GetProperty("multi_x").GetInt32());
			Assert.Equal(10, player.GetProperty("multi_mp").GetInt32());
		}
	}

	// The field after the intros (each ended by its skip), entered with the Cruiser (the lobby's second
	// ship, search range 2), which the player holds first: a tap on the ship (1,1) and on the chip
	// (2,1), then the move button, searches there (MultiSearch): the ship moves, spends 2 move points,
	// finds the treasure at (3,2) and the enemy at (4,3), whose event points go; the search's result shows the treasure's
	// prize row; the points show after the result windows,
	// and the reward check button lists the point rewards.
	const string P = "scene_manager/multi/panel_multi/";
	const string Skip = "tap " + R + "/panel_story/_btnSkip;wait 5;";
	const string Field = Lobby + Skip + Skip + "tap " + M + "roomTranseform/null_multi_match_area/scrollPanel/m_Grid/0000/clickEvent;wait 5;tap " + M + "shipTranseform/null_multi_match_ship/scrollPanel/m_Grid/0001/clickEvent;wait 5;tap " + M + "entryTranseform/null_multi_match_entry/okEventListener;wait 30;" + Skip + "wait 5;";

	// a finished player holding the Cruiser beside its captain's ship (UnitsTests.WithCruiser): its login
	static string HoldingTheCruiser(GameRun run)
	{
		run.Play(GameRun.MyPage);
		run.Change(UnitsTests.WithCruiser);
		return GameRun.Login;
	}

	const string Search = "swipe 352 330 352 330;wait 2;swipe 416 330 416 330;wait 3;tap " + P + "commandTrans/multi_captain_command/moveBtn;wait 15;";

	[Fact]
	public void ATapOnAChipMovesTheShipAndSearchesIt()
	{
		using (GameRun run = new GameRun())
		{
			string field = run.Play(HoldingTheCruiser(run) + Field + Search + "show;tap " + P + "commandTrans/null_multi_result/okBtn;wait 10;tap " + P + "commandTrans/null_resoult_reward/okBtn;wait 10;show;tap " + P + "rewardCheckBtn;wait 10;show");
			Assert.Contains("totalPoint label=\"110\"", field);
			// the result's row of the treasure's prize (itemResultView_0: its icon's number, 500 gold)
			Assert.Matches("itemResultView_0\\s*\\n\\s*rewardIcon\\s*\\n[^\\n]*\\n\\s*number label=\"×500\"", field);
			// the field's reward check (MultiRewardCheckWin, from MultiPointRewardInfo): the points, the
			// point rewards, the one reached stamped
			string rewards = field.Substring(field.IndexOf("panel_point_info_window"));
			Assert.Contains("userPoint label=\"110\"", rewards);
			Assert.Contains("point label=\"300pt\"", rewards);
			Assert.Matches("point label=\"100pt\"[^\\n]*\\n[^\\n]*\\n[^\\n]*\\n[^\\n]*\\n\\s*stamp", rewards);
			Assert.Contains("enemy_1", field);
			// the event points left (MultiField's event_point): the glitters of the treasure and the
			// enemies not found yet, the search's finds taking theirs away
			string last = field.Substring(field.LastIndexOf("scene_manager"));
			Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(last, "field_eff_search_001\\(Clone\\)").Count);
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(last, "field_eff_search_002\\(Clone\\)").Count);
			Assert.Contains("movePoint label=\"8/10\"", field);
			Assert.Contains("userPoint label=\"110\"", field);
			JsonElement player = Player(run, "Player1");
			Assert.Equal(2, player.GetProperty("multi_x").GetInt32());
			Assert.Equal(8, player.GetProperty("multi_mp").GetInt32());
			Assert.Equal(110, player.GetProperty("multi_pt").GetInt64());
		}
	}

	// The enemy found at (4,3): its tap shows the sortie command (MultiBattleInfo), whose sortie opens
	// the multi formation (multi_formation, MultiBattlePartyList) after its two intros; its battle
	// button saves the party (MultiBattlePartySet) and sorties (MultiBattlePlay) into the battle, whose
	// start spends 3 move points (UserConsumeMp). After the battle's intro, auto play wins it
	// (MultiBattleResult: the enemy defeated, 200 points); the win's tap returns to the field, the
	// enemy gone and the points shown under the battle's result dialog (null_multi_result, from the
	// result's reply that ReturnMenuMain hands to the field).
	[Fact]
	public void AnEnemyLeadsThroughTheFormationIntoTheBattleAndItsWinBackToTheField()
	{
		using (GameRun run = new GameRun())
		{
			string battle = run.Play(HoldingTheCruiser(run) + Field + Search + "tap " + P + "commandTrans/null_multi_result/okBtn;wait 10;tap " + P + "commandTrans/null_resoult_reward/okBtn;wait 10;swipe 544 458 544 458;wait 10;tap " + P + "commandTrans/multi_sortie_command/sortieBtn;wait 30;" + Skip + Skip + "show;tap " + R + "/panel_multi_formation/m_btn_battle_arena;wait 60;show;" + Skip + Skip + "tap " + R + "/panel_pvp_battle_ui/autoBtn;wait 900;show;tap " + R + "/panel_pvp_result/resultObj_0;wait 60;show");
			Assert.Contains("txtStage label=\"Enemy fleet 1001\"", battle);
			Assert.Contains("work_battle", battle);
			Assert.Contains("Enemy #0", battle);
			Assert.Contains("resultObj_0", battle);
			string field = battle.Substring(battle.LastIndexOf("scene_manager"));
			Assert.Contains("userPoint label=\"310\"", field);
			Assert.Contains("null_multi_result", field);
			Assert.Contains("addPoint label=\"+200\"", field);
			Assert.Contains("movePoint label=\"5/10\"", field);
			Assert.DoesNotContain("enemy_1", field);
			JsonElement player = Player(run, "Player1");
			JsonElement party = player.GetProperty("arena_parties").EnumerateArray().First(p => p.GetProperty("type").GetInt32() == 3);
			Assert.Equal(101, party.GetProperty("u")[0].GetInt64());
			Assert.Equal(5, player.GetProperty("multi_mp").GetInt32());
			Assert.Equal(310, player.GetProperty("multi_pt").GetInt64());
			Assert.Equal(1001, player.GetProperty("multi_defeated")[0].GetInt64());
		}
	}

	// The field's buttons: on the field zoomed by a pinch and dragged, the menu button opens the menu
	// (helpBtn leaves the view) and a second tap closes it, the tap being the button's alone (not the
	// field's too, which closes the menu), and a pinch whose finger starts on the button zooms nothing;
	// the member list (MultiMember) and the room's window (MultiSenikiInfo), whose ok asks before leaving;
	// leaving (MultiSenikiEscape) takes the player out of the room, back to the lobby, and uses one of
	// the day's escapes.
	[Fact]
	public void TheFieldListsTheRoomsMembersAndLeavesTheRoom()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(HoldingTheCruiser(run) + Field + "pinch 500 300 700 340 128;wait 1;pinch 500 300 700 340 192;wait 1;pinch 1080 592 900 500 -128;wait 1;swipe 700 400 500 200;wait 2;"
				+ "tap " + P + "menuBtn;wait 5;show;tap " + P + "menuBtn;wait 5;show;"
				+ "tap " + P + "charaListBtn;wait 5;show;tap " + R + "/dialog_panel/panel_multi_chara_order/winBase/m_BtnClose;wait 5;"
				+ "tap " + P + "roomInfoBtn;wait 5;tap " + P + "commandTrans/panel_multi_room/okBtn;wait 5;show;tap " + R + "/dialog_panel/panel_multi_default/okTrans/cancelBtn;wait 30;show");
			string[] shows = s.Split("asset_bundle_manager");
			Assert.Contains("fieldCamera size=246.15385", shows[1]);
			Assert.DoesNotContain("helpBtn", shows[1]);
			Assert.Contains("helpBtn", shows[2]);
			Assert.Contains("name label=\"Player1\"", s.Substring(s.IndexOf("panel_multi_chara_order")));
			Assert.Contains("messageLabel label=\"MULTI_MAP_ESCAPE_MESSAGE\"", s);
			Assert.Contains("multi_lobby", s.Substring(s.LastIndexOf("scene_manager")));
			JsonElement player = Player(run, "Player1");
			Assert.Equal(0, player.GetProperty("multi_seniki").GetInt64());
			Assert.Equal(1, player.GetProperty("multi_escapes").GetInt32());
		}
	}

	// Searches back and forth until the move points are spent (2 a search); a tap on the ship then
	// warns and opens the recovery window, whose cp choice and its confirm spend one cp for a max of
	// move points (UserRecoverMp).
	[Fact]
	public void SpentMovePointsAreRecoveredForCp()
	{
		using (GameRun run = new GameRun())
		{
			const string Back = "swipe 416 330 416 330;wait 2;swipe 352 330 352 330;wait 3;tap " + P + "commandTrans/multi_captain_command/moveBtn;wait 15;";
			string s = run.Play(HoldingTheCruiser(run) + Field + Search + "tap " + P + "commandTrans/null_multi_result/okBtn;wait 10;tap " + P + "commandTrans/null_resoult_reward/okBtn;wait 10;"
				+ Back + Search + Back + Search + "swipe 416 330 416 330;wait 3;tap " + R + "/panel_ap_recovery_window/cp/useEvent;wait 3;tap " + R + "/dialog_panel/panel_continue_select/m_buttonRightEvent;wait 5;show");
			Assert.Contains("labelCaution label=\"MULTI_UI_DONT_MOVE_CAUTION\"", s);
			Assert.Contains("m_message label=\"CP_USE_SUCCESS\"", s);
			Assert.Contains("movePoint label=\"10/10\"", s);
			JsonElement player = Player(run, "Player1");
			Assert.Equal(10, player.GetProperty("multi_mp").GetInt32());
			Assert.Equal(149, player.GetProperty("cp_free").GetInt32());
		}
	}
}

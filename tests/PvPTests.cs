using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

// The PvP group's way: my page's battle button, the sortie dialog's arena button, the arena menu
// (pvp_menu) with the opponents the stand-in matches from its other players, and the arena
// formation (pvp_formation), headless, against the tests' own server stand-in.
public class PvPTests
{
	const string Root = GameRun.Root;
	const string Menu = Root + "/panel_pvp_main";
	const string Arena = "tap " + Root + "/panel_my_page/battleBtn;wait 3;tap " + Root + "/dialog_panel/panel_sally_type/m_btnPvP;wait 10;";

	// The README's Units synthesis from my page: the Striker (the card list's 0003) with the cards 0006
	// and 0007 (the Paladin and a chip)
	const string Grid = Root + "/panel_belongs_list/anc_center/null_move_trans/null_list/unit_card_list/scr_main/UIgrid/";
	const string Synthesis = "tap " + Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + Root + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnSynthesization;wait 10;"
		+ "tap " + Grid + "0003/card_pool_3/cardPrefab(Clone)/tex_icon;wait 5;tap " + Root + "/panel_manage_synthesization/materialRange;wait 5;tap " + Grid + "0006/card_pool_6/cardPrefab(Clone)/tex_icon;tap " + Grid + "0007/card_pool_7/cardPrefab(Clone)/tex_icon;wait 2;"
		+ "tap " + Root + "/panel_belongs_list/decisionBtn;wait 5;tap " + Root + "/panel_manage_synthesization/enhancedBtn;wait 3;tap " + Root + "/panel_syn_confirmation/m_BtnOK;wait 3;"
		+ "tap " + Root + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 15;tap " + Root + "/panel_cardcomposi/skipBtn;wait 5";

	// Player1 (the device other1) and Player2 registered, their rookie tournaments over, and the
	// opponent's (Player1's) defense party its Paladin (105, leading) and Guard (102)
	static void PaladinsDefense(GameRun run)
	{
		run.Play(GameRun.MyPage, "other1");
		run.Play(GameRun.MyPage);
		run.Change(saved =>
		{
			JsonNode players = JsonNode.Parse(RookieOver(saved));
			players["1000000001"]["arena_parties"] = JsonNode.Parse("[{\"type\": 2, \"pt_no\": 0, \"g1\": 0, \"u\": [105, 102], \"p\": [0, 1], \"l_pos\": 0, \"cap\": 1}]");
			return players.ToJsonString();
		});
	}

	// The saved players' rookie tournaments over (begun long ago, their end told), so that their arena
	// is the normal one.
	static string RookieOver(string saved)
	{
		return saved.Replace("\"arena_rookie_at\": 0,", "\"arena_rookie_at\": 1,").Replace("\"arena_rookie_told\": 0,", "\"arena_rookie_told\": 1,");
	}

	[Fact]
	public void ArenaMenuShowsTheRankPointsMedalsTheOpponentsTheRivalsAndTheRanking()
	{
		using (GameRun run = new GameRun())
		{
			// four other players of the stand-in, the opponents
			for (int i = 1; i <= 4; i++)
			{
				run.Play(GameRun.MyPage, "other" + i);
			}
			run.Play(GameRun.MyPage);
			// Player1 wears its First Sortie emblem (as EmblemSet.do saves it); the player's streak of
			// three wins has its bonus running
			run.Change(saved =>
			{
				JsonNode players = JsonNode.Parse(RookieOver(saved));
				players["1000000001"]["emblem_id"] = 2;
				players["1000000005"]["arena_wins"] = 3;
				players["1000000005"]["arena_win_at"] = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				// Player2's defense leader (its main party's Striker) limit-broken once, its pilot chip off
				players["1000000002"]["cards"][0]["limit"] = 1;
				players["1000000002"]["cards"][0]["p_chip_uid"] = 0;
				players["1000000002"]["pilot_chips"][0]["unit_uid"] = 0;
				return players.ToJsonString();
			});
			string confirm = Root + "/dialog_panel/panel_continue_select/";
			string s = run.Play(GameRun.Login + Arena + "show;tap " + Menu + "/reloadBtn;wait 4;show;tap " + confirm + "m_buttonRightEvent;wait 6;show;tap " + Menu + "/reloadBtn;wait 4;tap " + confirm + "m_buttonLeftEvent;wait 7;show;tap " + Menu + "/tglRival;wait 5;show;tap " + Menu + "/rankingBtn;wait 5;show");
			// the list shows three of them (Player1 to Player3); the reload asks first whether to pay
			// its 5 cp (the streak bonus runs): the paid one draws the next three, Player4 first, and
			// the second reload's cancel draws the next three free, Player3 first, and ends the streak
			string[] shown = s.Split("waited ");
			string first = shown[^7], asked = shown[^6], paid = shown[^5], free = shown[^3];
			Assert.Contains("name label=\"Player3\"", first);
			Assert.DoesNotContain("name label=\"Player4\"", first);
			// each row's leader: Player1's Striker of limit 0 without the limit-break mark, with its
			// chip's pilot face; Player2's limit-broken one with the mark, no chip and no face
			string row1 = Regex.Match(first, "name label=\"Player1\"((?!name label=)[\\s\\S])*").Value;
			string row2 = Regex.Match(first, "name label=\"Player2\"((?!name label=)[\\s\\S])*").Value;
			Assert.DoesNotContain("limitIcon", row1);
			Assert.Contains("pilotElementTex", row1);
			Assert.Contains("limitIcon sprite=card_detail_limit_break_a", row2);
			Assert.DoesNotContain("pilotElementTex", row2);
			Assert.Matches("m_caption label=\"PVP_MAIN_RELOAD_TITLE\"(.|\n)*m_haveNum label=\"150\"\\s+m_afterNum label=\"145\"", asked);
			Assert.Contains("name label=\"Player4\"", paid);
			Assert.DoesNotContain("name label=\"Player3\"", paid);
			Assert.Contains("name label=\"Player3\"", free);
			Assert.DoesNotContain("name label=\"Player2\"", free);
			Assert.Contains("\"arena_draw\": 2", run.Saved);
			Assert.Contains("\"cp_free\": 145", run.Saved);
			Assert.Equal(0, (int)JsonNode.Parse(run.Saved)["1000000005"]["arena_wins"]);
			// the arena top: no points yet, first place, the 300 starting medals, full arena stamina
			Assert.Contains("medalPoint label=\"300\"", s);
			Assert.Contains("winPoint label=\"0\"", s);
			Assert.Contains("textEpNum label=\"5\"", s);
			Assert.Contains("nextRewardNum1 label=\"×100\"", s);
			// the opponents and the rivals: the two other players
			Assert.Contains("name label=\"Player1\"", s);
			Assert.Contains("name label=\"Player2\"", s);
			Assert.Contains("panelRival", s);
			// the ranking window with every player
			Assert.Contains("panel_pvp_ranking", s);
			Assert.Contains("name label=\"Player5\"", s);
			// another player's emblem in the opponents' list and in the ranking
			Assert.Contains("m_text label=\"First Sortie\"", s.Substring(0, s.IndexOf("panelRival")));
			Assert.Contains("m_text label=\"First Sortie\"", s.Substring(s.IndexOf("panel_pvp_ranking")));
			Assert.Contains("\"arena_ep\": 5", run.Saved);
		}
	}

	// The menu's tabs are one toggle group: after the log tab and the rival tab, one tap on the log tab
	// shows the log again.
	[Fact]
	public void EveryTapOnAMenuTabShowsThatTab()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Arena + "tap " + Root + "/panel_story/_btnSkip;wait 3;tap " + Menu + "/tglLog;wait 5;tap " + Menu + "/tglRival;wait 5;tap " + Menu + "/tglLog;wait 5;show");
			Assert.Contains("panelLog", s);
			Assert.DoesNotContain("panelRival", s);
		}
	}

	[Fact]
	public void ArenaFormationShowsBothPartiesSavesTheAttackPartyAndADefenseWithoutGuardianShowsTheGamesMessage()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "other1");
			string s = run.Play(GameRun.MyPage + Arena + "tap " + Menu + "/panel/m_Grid/0000/clickBtn;wait 20;show;tap " + Root + "/panel_pvp_formation/btnSaveFormation;wait 5");
			// the attack formation: the player's party (right) and the opponent's defense party (left),
			// with their levels and the leader's skill
			Assert.Contains("title label=\"PVP_FORMATION_ATK_TITLE\"", s);
			Assert.Contains("m_formation_left_0", s);
			Assert.Contains("sortTextCost label=\"Lv.10\"", s);
			Assert.Matches("m_leader_skill_right\\n *m_txt_leader_skill_detail label=\"Party attack up\"", s);
			// the captain's arena skill (its skill_captain_arena rows: defence up 10 in the first three
			// cells, attack up 10 in the next three) marked on the cells it reaches, each mark its
			// kind's texture and its value, drawn in its kind's colour (the formation's file)
			Assert.Matches("m_formation_right_0\\n(?:(?!m_formation_right_1\\n)[\\s\\S])*captainSkillList_0\\s+paramVal label=\"10\"[^\\n]*\\s+paramTypeTexture texture=cs_pvp_defence_up_val color=RGBA\\(0\\.200, 0\\.500, 1\\.000, 1\\.000\\)", s);
			Assert.Matches("m_formation_right_3\\n(?:(?!m_formation_right_4\\n)[\\s\\S])*captainSkillList_0\\s+paramVal label=\"10\"[^\\n]*\\s+paramTypeTexture texture=cs_pvp_strength_up_val", s);
			// saved by the arena party call: the attack party (type 1) with the main party's units
			Assert.Contains("\"type\": 1", run.Saved);
			Assert.Contains("\"l_pos\": 0", run.Saved);
			// the defense formation from the menu: saving it without a guardian is refused by the game
			s = run.Play(GameRun.Login + Arena + "tap " + Menu + "/defSettingBtn;wait 20;show;tap " + Root + "/panel_pvp_formation/btnSaveFormation;wait 5;show");
			Assert.Contains("title label=\"PVP_FORMATION_DEF_TITLE\"", s);
			Assert.Contains("PVP_FORMATION_DEF_POP_WINDOW_GUARDIAN_NEEDED_TXT_MSG", s);
			Assert.DoesNotContain("\"type\": 2", run.Saved);
		}
	}

	// A tap on an empty slot of the player's side and then on the leader's slot moves the leader there
	// (the slot's card face, panel_0, takes the taps), which the save keeps
	[Fact]
	public void TappedSlotsOfTheFormationSwapTheirUnits()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "other1");
			const string Slot = "tap " + Root + "/panel_pvp_formation/m_formation_right_";
			run.Play(GameRun.MyPage + Arena + "tap " + Menu + "/panel/m_Grid/0000/clickBtn;wait 20;" + Slot + "4/m_BtnIcon;wait 3;" + Slot + "0/m_BtnIcon;wait 5;tap " + Root + "/panel_pvp_formation/btnSaveFormation;wait 5");
			Assert.Contains("\"l_pos\": 4", run.Saved);
			Assert.DoesNotContain("Exception", run.Errors);
		}
	}

	// The leader selection moves the side's one mark to the chosen unit, into a higher slot (2) and
	// then a lower one (1), which the save keeps; the opponent's leader keeps its side's mark. The
	// side's one leader skill column (the panel's m_leader_skill_right, linked by every slot) follows:
	// the old leader's skill before, the new leader's after (the unit in slot 1 has no pilot chip, so
	// no leader skill); the opponent's column keeps its leader's, and no slot has a column of its own
	[Fact]
	public void TheLeaderSelectionTakesAUnitInALowerSlot()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "other1");
			const string Formation = "tap " + Root + "/panel_pvp_formation/";
			const string Skip = "tap " + Root + "/panel_story/_btnSkip;wait 3;";
			string choose = Formation + "m_btn_leader_sel;wait 3;" + Formation + "m_formation_right_{0}/m_BtnIcon;wait 3;" + Formation + "m_btn_leader_decide;wait 3;";
			string s = run.Play(GameRun.MyPage + Arena + Skip + "tap " + Menu + "/panel/m_Grid/0000/clickBtn;wait 20;" + Skip + Skip + "show;" + string.Format(choose, 2) + string.Format(choose, 1) + Formation + "btnSaveFormation;wait 5;show");
			Assert.Contains("l_pos=1&", run.Log);
			Assert.Contains("\"l_pos\": 1", run.Saved);
			string last = s.Substring(s.LastIndexOf("static_manager\n"));
			Assert.Single(Regex.Matches(last, "leader_mark_right"));
			Assert.Matches("m_formation_right_1\\n(?:(?!m_formation_right_2\\n)[\\s\\S])*\\n *leader_mark_right\\n *m_formation_right_2\\n", last);
			Assert.Single(Regex.Matches(last, "leader_mark_left"));
			Assert.Matches("m_formation_left_0\\n(?:(?!m_formation_left_1\\n)[\\s\\S])*\\n *leader_mark_left\\n *m_formation_left_1\\n", last);
			string[] right = Regex.Matches(s, "\\n *m_leader_skill_right\\n *m_txt_leader_skill_detail label=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();
			Assert.Equal(new[] { "Party attack up", "PVP_FORMATION_TXT_NO_LEADER_SKILL" }, right);
			Assert.Matches("m_leader_skill_left\\n *m_txt_leader_skill_detail label=\"Party attack up\"", last);
			Assert.DoesNotMatch("\\n( +)m_formation_(?:right|left)_\\d+\\n(?:\\1 [^\\n]*\\n)*?\\1 +m_leader_skill_column\\n", s);
		}
	}

	// A tap on the other side's slot opens its unit's status, whose ability button opens the unit's
	// V abilities with their texts; both close
	[Fact]
	public void TheOpponentsSlotOpensItsUnitStatusAndItsAbilityWindow()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "other1");
			const string Status = Root + "/panel_unit_detail_pvp_status";
			string s = run.Play(GameRun.MyPage + Arena + "tap " + Menu + "/panel/m_Grid/0000/clickBtn;wait 20;tap " + Root + "/panel_pvp_formation/m_formation_left_0/m_BtnIcon;wait 5;tap " + Status + "/pvpStatus/ability/btn;wait 3;show;"
				+ "tap " + Root + "/panel_window_card_detail_ability/winBase/m_BtnClose;wait 3;tap " + Status + "/btnClose;wait 3;show");
			string open = s.Substring(0, s.LastIndexOf("tapped"));
			Assert.Contains("m_txt_unit_param_lv label=\"10\"", open);
			Assert.Contains("name label=\"Quick Move\"", open);
			Assert.Contains("detail label=\"Sharp Aim up\"", open);
			// the first ability unlocked from the start (the unit row's skl_u1f), the second locked (grey)
			Assert.Contains("name label=\"Quick Move\"\n", open);
			Assert.Contains("name label=\"Sharp Aim\" color=RGBA(0.500, 0.500, 0.500, 1.000)", open);
			Assert.DoesNotContain("_pvp_status", s.Substring(s.LastIndexOf("tapped")));
			Assert.DoesNotContain("panel_window_card_detail_ability", s.Substring(s.LastIndexOf("tapped")));
			// the opponent's Striker at level 14 (as after the synthesis of tests/UnitsTests.cs) has its
			// unit quest open (quest_unit Striker Drill: open_lv 14, skill_id Sharp Aim), so its card's
			// u2_flg unlocks Sharp Aim
			run.Change(saved =>
			{
				JsonNode players = JsonNode.Parse(saved);
				players["1000000001"]["cards"].AsArray().First(c => (int)c["bid"] == 10000003)["exp"] = 1920;
				return players.ToJsonString();
			});
			s = run.Play(GameRun.Login + Arena + "tap " + Menu + "/panel/m_Grid/0000/clickBtn;wait 20;tap " + Root + "/panel_pvp_formation/m_formation_left_0/m_BtnIcon;wait 5;tap " + Status + "/pvpStatus/ability/btn;wait 3;show");
			Assert.Contains("m_txt_unit_param_lv label=\"14\"", s);
			Assert.Contains("name label=\"Sharp Aim\"\n", s);
			Assert.DoesNotContain("Exception", run.Errors);
		}
	}

	// A card of a defense party is one of its player's team cards (the card list's team 1), which
	// the game keeps out of the materials: the opponent's synthesis as the README's Units line (its
	// Striker, its Paladin and a chip) takes the chip alone, the Paladin stays leading its defense,
	// and the player's arena list shows the opponent without a throw.
	[Fact]
	public void ADefensePartysCardStaysOutOfTheSynthesisAndTheArenaListShowsItsPlayer()
	{
		using (GameRun run = new GameRun())
		{
			PaladinsDefense(run);
			run.Play(GameRun.Login + Synthesis, "other1");
			string s = run.Play(GameRun.Login + Arena + "show");
			Assert.Contains("name label=\"Player1\"", s);
			Assert.DoesNotContain("Exception", run.Errors);
			// the synthesis took the chip (201) alone; the Paladin is kept, in its defense party
			JsonNode opponent = JsonNode.Parse(run.Saved)["1000000001"];
			Assert.Contains("uniq_id=101&mat=201&", run.Log);
			Assert.Contains(opponent["cards"].AsArray(), c => (int)c["uniq_id"] == 105);
			Assert.Equal("[105,102]", opponent["arena_parties"][0]["u"].ToJsonString());
		}
	}

	// A log is the record of its match: after Player2's match against Player1's defense led by its
	// Paladin (105) from slot 3, the Guard (102) in slot 0, Player1 takes the Paladin out of the defense
	// and uses it up by the synthesis above; Player2's log still shows the row with Player1's leader,
	// the formation with its units in their slots and the detail with both teams and the damage rows.
	[Fact]
	public void AUsedUpUnitOfALoggedMatchStaysInItsLog()
	{
		using (GameRun run = new GameRun())
		{
			const string Skip = "tap " + Root + "/panel_story/_btnSkip;wait 3;";
			const string Result = "tap " + Root + "/panel_pvp_result";
			PaladinsDefense(run);
			run.Change(saved =>
			{
				JsonNode players = JsonNode.Parse(saved);
				players["1000000001"]["arena_parties"] = JsonNode.Parse("[{\"type\": 2, \"pt_no\": 0, \"g1\": 0, \"u\": [102, 105], \"p\": [0, 3], \"l_pos\": 3, \"cap\": 1}]");
				return players.ToJsonString();
			});
			run.Play(GameRun.Login + Arena + Skip + "tap " + Menu + "/panel/m_Grid/0000/clickBtn;wait 20;" + Skip + Skip + "tap " + Root + "/panel_pvp_formation/m_btn_battle_arena;wait 60;" + Skip + Skip
				+ "tap " + Root + "/panel_pvp_battle_ui/autoBtn;wait 900;" + Result + "/resultObj_0;" + Result + "/resultObj_1;wait 5;" + Result + "/resultObj_2;wait 60");
			// the Paladin taken out of the defense (as its formation saves it), so that it may be a material
			run.Change(saved =>
			{
				JsonNode players = JsonNode.Parse(saved);
				players["1000000001"]["arena_parties"][0]["u"] = JsonNode.Parse("[102, 0]");
				return players.ToJsonString();
			});
			run.Play(GameRun.Login + Synthesis, "other1");
			Assert.DoesNotContain(JsonNode.Parse(run.Saved)["1000000001"]["cards"].AsArray(), c => (int)c["uniq_id"] == 105);
			string[] shows = run.Play(GameRun.Login + Arena + "tap " + Menu + "/tglLog;wait 5;show;tap " + Menu + "/panelLog/m_Grid/0000/detailBtn;wait 20;show;tap " + Root + "/panel_pvp_formation/btnLogDetail;wait 5;show").Split("adjust_heaven_app");
			Assert.Single(Regex.Matches(shows[1].Substring(shows[1].IndexOf("panelLog")), "name label=\"Player1\""));
			Assert.Contains("title label=\"PVP_LOG_TITLE\"", shows[2]);
			// the used-up Paladin (Lv.1) in the slot it fought in (3), the leader's mark put last in that slot
			Assert.Matches("m_formation_left_3\\n(?:(?!m_formation_left_4\\n)[\\s\\S])*sortText label=\"Lv.1\"(?:(?!m_formation_left_4\\n)[\\s\\S])*\\n *leader_mark_left\\n *m_formation_left_4\\n", shows[2]);
			Assert.Contains("textTeamName_0 label=\"Player2\"", shows[3]);
			Assert.Contains("textTeamName_1 label=\"Player1\"", shows[3]);
			Assert.Contains("txtDamage", shows[3]);
			Assert.DoesNotContain("Exception", run.Errors);
			// the log keeps the record of Player1's party as the match's start sent it, the Paladin leading
			JsonElement me = JsonDocument.Parse(run.Saved).RootElement.EnumerateObject().Select(p => p.Value).First(p => p.GetProperty("name").GetString() == "Player2");
			Assert.Equal(105, me.GetProperty("arena_log")[0].GetProperty("tgt_party").GetProperty("leader").GetInt64());
		}
	}

	// Two points of arena stamina left, the last spent just now, and the app left for 25 minutes
	// between an opponent's tap and its formation: the formation counts the one point back meanwhile
	// (one every 20 minutes), three, not the ceiling.
	[Fact]
	public void ThePointsOfArenaStaminaBackWhileTheAppWasAwayAreCountedByTheFormation()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "other1");
			run.Play(GameRun.MyPage);
			run.Change(saved =>
			{
				JsonNode players = JsonNode.Parse(saved);
				players["1000000002"]["arena_ep"] = 2;
				players["1000000002"]["arena_ep_at"] = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				return players.ToJsonString();
			});
			string s = run.Play(GameRun.Login + Arena + "tap " + Menu + "/panel/m_Grid/0000/clickBtn;leave 1500;wait 20;show");
			string formation = s.Substring(s.LastIndexOf("panel_pvp_formation"));
			Assert.Contains("title label=\"PVP_FORMATION_ATK_TITLE\"", formation);
			Assert.Matches("m_ep_counter\\s+textEpNum label=\"3\"", formation);
		}
	}

	[Fact]
	public void LaunchersPrepareMenuOpensTheArenaDefenseFormationWithTheParty()
	{
		using (GameRun run = new GameRun())
		{
			const string Prepare = Root + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare";
			string s = run.Play(GameRun.MyPage + "tap " + Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + Root + "/panel_launcher/menu_base/null_anc/anc_bottom/null_main_button/btn_prepare;wait 3;tap " + Prepare + "/m_btnArenaDef;wait 20;show");
			Assert.Contains("title label=\"PVP_FORMATION_DEF_TITLE\"", s);
			Assert.Contains("sortTextCost label=\"Lv.8\"", s);
			Assert.Contains("\"arena_parties\": []", run.Saved);
		}
	}

	[Fact]
	public void ChoosingAnOpponentAndTheBattleButtonStartsTheMatchAndThePvPBattle()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "other1");
			// the arena's first-time intros (menu, attack formation, captain skill, battle) are skipped
			const string Skip = "tap " + Root + "/panel_story/_btnSkip;wait 3;";
			// the result's view, won (resultObj_0) or lost (resultObj_1), then its points and medals (resultObj_2)
			const string Result = "tap " + Root + "/panel_pvp_result";
			run.Play(GameRun.MyPage);
			run.Change(RookieOver);
			string s = run.Play(GameRun.Login + Arena + Skip + "tap " + Menu + "/panel/m_Grid/0000/clickBtn;wait 20;" + Skip + Skip + "tap " + Root + "/panel_pvp_formation/m_btn_battle_arena;wait 60;show;" + Skip + Skip + "tap " + Root + "/panel_pvp_battle_ui/autoBtn;wait 900;" + Result + "/resultObj_0;" + Result + "/resultObj_1;wait 5;show;" + Result + "/resultObj_2;wait 60;tap " + Menu + "/tglLog;wait 5;show");
			// the match call spent one point of the arena stamina and the game went on (through the
			// battle's download, with the arena skill tables) to the PvP battle's level, its interface
			// naming the player and the opponent, its units with their status gauges, and
			// the intro's end let the battle's turns start in auto play
			Assert.Contains("  pvp_battle_manager", s);
			Assert.Contains("status_gauge_enemy_01_b00", s);
			Assert.Contains("autoBtn sprite=btn_fullauto_on", s);
			Assert.DoesNotContain("panel_story", s.Substring(s.LastIndexOf("autoBtn")));
			Assert.Contains("panel_pvp_battle_ui", s);
			Assert.Contains("name label=\"Player2\"", s);
			Assert.Contains("name label=\"Player1\"", s);
			Assert.Contains("\"arena_ep\": 4", run.Saved);
			// the battle ran to a win or a loss and the game's result call saved its points and medals
			// with the match in the log; the result shows them, and back in the arena menu
			// (return_menu) the top and the log tab show the new points and medals
			JsonElement me = JsonDocument.Parse(run.Saved).RootElement.EnumerateObject().Select(p => p.Value).First(p => p.GetProperty("name").GetString() == "Player2");
			JsonElement log = me.GetProperty("arena_log")[0];
			int pt = me.GetProperty("arena_pt").GetInt32();
			Assert.Equal(pt, log.GetProperty("pt").GetInt32());
			Assert.Contains("label label=\"PVP_RESULT_PT\"", s);
			Assert.Contains("val label=\"" + pt + "(" + (pt > 0 ? "+" : "") + pt + ")\"", s);
			Assert.Contains("label label=\"PVP_RESULT_MEDAL\"", s);
			string menu = s.Substring(s.LastIndexOf("panel_pvp_main"));
			Assert.Contains("winPoint label=\"" + pt + "\"", menu);
			Assert.Contains("medalPoint label=\"" + (300 + log.GetProperty("medal").GetInt32()) + "\"", menu);
			Assert.Contains("panelLog", menu);
			Assert.Contains("name label=\"Player1\"", menu.Substring(menu.IndexOf("panelLog")));
			// the arena stamina spent comes back with time: the time until it is full is shown
			Assert.Contains("textEpTime label=", menu);
			Assert.DoesNotContain("textEpTime label=\"00:00\"", menu);
			Assert.NotEqual(0, me.GetProperty("arena_ep_at").GetInt64());
			// under auto each ship fired its action (its critical rate 0.1) once, its one use a battle:
			// the opponent's one and the player's one
			Assert.Equal(2, Regex.Matches(run.Errors, @"\(バフ\)_0\.1\n").Count);
		}
	}

	[Fact]
	public void AMatchPlayedByHandReachesItsResult()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "other1");
			const string Skip = "tap " + Root + "/panel_story/_btnSkip;wait 3;";
			const string Result = "tap " + Root + "/panel_pvp_result";
			// on each turn of the player's a tap on an enemy's hit sphere (the front column's three
			// and the back unit's) chooses it as the target; the rounds outlast the match; each round
			// first holds the ship's button, which fires its action once it is lit
			string taps = string.Concat(Enumerable.Repeat("hold " + Root + "/panel_pvp_battle_ui/btn/attackBtnEventListener 1;swipe 182 372 182 372;wait 1;swipe 188 404 188 404;wait 1;swipe 193 435 193 435;wait 1;swipe 117 372 117 372;wait 2;", 360));
			run.Play(GameRun.MyPage);
			run.Change(RookieOver);
			string s = run.Play(GameRun.Login + Arena + Skip + "tap " + Menu + "/panel/m_Grid/0000/clickBtn;wait 20;" + Skip + Skip + "tap " + Root + "/panel_pvp_formation/m_btn_battle_arena;wait 60;" + Skip + Skip
				+ "tap " + Root + "/panel_pvp_battle_ui/mindInfo/mindButton;wait 3;" + taps + "show;" + Result + "/resultObj_0;" + Result + "/resultObj_1;wait 5;show");
			// the match by hand ran to a win or a loss without auto play, whose result call saved it
			Assert.Contains("autoBtn sprite=btn_fullauto_off", s);
			Assert.DoesNotContain("btn_fullauto_on", s);
			JsonElement me = JsonDocument.Parse(run.Saved).RootElement.EnumerateObject().Select(p => p.Value).First(p => p.GetProperty("name").GetString() == "Player2");
			Assert.Equal(1, me.GetProperty("arena_log").GetArrayLength());
			Assert.Contains("label label=\"PVP_RESULT_PT\"", s);
			// the held button fired the player's ship's action once (its critical rate 0.1), followed by
			// the acting unit's own move at its tapped target (no search); no unit's turn has two
			Assert.Single(Regex.Matches(run.Errors, @"\(バフ\)_0\.1\n(?:(?! : ユニット行動開始| : ターゲット検索).*\n)*? : 移動開始"));
			Assert.DoesNotMatch(@"\(バフ\)_0\.1\n(?:(?! : ユニット行動開始).*\n)*? : クリティカル発動率\(バフ\)_0\.1\n", run.Errors);
		}
	}

	// A match by hand, whose attack button's tap each round turns it to the skill while the acting
	// unit's cores allow: the battle's log (printed at its end) has the player's own skills, on the
	// turns of a tapped target (the AI's turns search theirs), landing their damage.
	[Fact]
	public void ASkillInAMatchPlayedByHandLandsItsDamage()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "other1");
			const string Skip = "tap " + Root + "/panel_story/_btnSkip;wait 3;";
			string taps = string.Concat(Enumerable.Repeat("tap " + Root + "/panel_pvp_battle_ui/btnInfo/aktButton;swipe 182 372 182 372;wait 1;swipe 188 404 188 404;wait 1;swipe 193 435 193 435;wait 1;swipe 117 372 117 372;wait 2;", 360));
			run.Play(GameRun.MyPage);
			run.Change(RookieOver);
			run.Play(GameRun.Login + Arena + Skip + "tap " + Menu + "/panel/m_Grid/0000/clickBtn;wait 20;" + Skip + Skip + "tap " + Root + "/panel_pvp_formation/m_btn_battle_arena;wait 60;" + Skip + Skip + taps);
			string[] own = run.Errors.Split("ユニット行動開始").Skip(1).Where(t => t.Contains("必殺技発動") && !t.Contains("ターゲット検索")).ToArray();
			Assert.Contains(own, t => t.Split("必殺技発動")[1].Split("必殺技終了")[0].Contains("ダメージ_"));
		}
	}

	// A match by hand against a defense party of the Guard and the Paladin (tanks, whose hits give the
	// player's side tank cores): on the Guard's turn the attack button's tap turns it to Iron Wall, a
	// status-up whose one target the hint offers is the Guard itself, and a tap on the Guard
	// (574 404) fires it: the defense up on the player's gauges.
	[Fact]
	public void ThePlayersStatusUpSkillFiresOnTheTapOfItsOwnUnit()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "other1");
			const string Skip = "tap " + Root + "/panel_story/_btnSkip;wait 3;";
			string turns = string.Concat(Enumerable.Repeat("tap " + Root + "/panel_pvp_battle_ui/btnInfo/aktButton;wait 1;show;swipe 574 404 574 404;wait 1;swipe 182 372 182 372;wait 1;swipe 188 404 188 404;wait 2;", 40));
			run.Play(GameRun.MyPage);
			// the opponent's (Player1's) defense party: its Paladin (105, leading) and Guard (102)
			run.Change(saved =>
			{
				JsonNode players = JsonNode.Parse(RookieOver(saved));
				players["1000000001"]["arena_parties"] = JsonNode.Parse("[{\"type\": 2, \"pt_no\": 0, \"g1\": 0, \"u\": [105, 102], \"p\": [0, 1], \"l_pos\": 0, \"cap\": 1}]");
				return players.ToJsonString();
			});
			string s = run.Play(GameRun.Login + Arena + Skip + "tap " + Menu + "/panel/m_Grid/0000/clickBtn;wait 20;" + Skip + Skip + "tap " + Root + "/panel_pvp_formation/m_btn_battle_arena;wait 60;" + Skip + Skip + turns);
			Assert.Matches(@"status_gauge_player0\n(?:(?!.*status_gauge).*\n)*?\s*buffIcon_\d sprite=icon_deffence_up", s);
		}
	}

	[Fact]
	public void AMindFiredByHandGivesItsBuffAndWaitsItsCoolTime()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "other1");
			const string Skip = "tap " + Root + "/panel_story/_btnSkip;wait 3;";
			// on each turn of the player's the mind button's tap, then an enemy's: a mind fired gives its
			// buff and is spent for its arena row's cool time (ct 3, the unit's turns), which its button
			// shows on the unit's next turn
			string turns = string.Concat(Enumerable.Repeat("tap " + Root + "/panel_pvp_battle_ui/mindInfo/mindButton;wait 1;show;swipe 182 372 182 372;wait 1;swipe 188 404 188 404;wait 1;swipe 193 435 193 435;wait 1;swipe 117 372 117 372;wait 2;", 12));
			run.Play(GameRun.MyPage);
			run.Change(RookieOver);
			string s = run.Play(GameRun.Login + Arena + Skip + "tap " + Menu + "/panel/m_Grid/0000/clickBtn;wait 20;" + Skip + Skip + "tap " + Root + "/panel_pvp_formation/m_btn_battle_arena;wait 60;" + Skip + Skip + turns);
			Assert.Contains("coolTime label=\"2\"", s);
			// Focus's critical up on the units it reaches
			Assert.Contains("sprite=icon_critical_up", s);
		}
	}

	[Fact]
	public void ARivalFromTheRivalTabIsFoughtToItsResultWithMedalsAndACrystalFragment()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "other1");
			const string Skip = "tap " + Root + "/panel_story/_btnSkip;wait 3;";
			const string Result = "tap " + Root + "/panel_pvp_result";
			// the medals of a rival won (a loss: 5)
			const int Win = 30;
			// the rival tab's first rival, its formation (the arena's intros skipped) and battle, whose
			// intro opens beside the rival battle's own story panel (panel_story0); after it the rival's
			// lines (ArenaRivalPlay's drama, dramas/rival.txt) hold the battle until their skip, then the
			// battleship action's intro
			string s = run.Play(GameRun.MyPage + Arena + Skip + "tap " + Menu + "/tglRival;wait 5;tap " + Menu + "/panelRival/m_Grid/0000/clickBtn;wait 20;show;" + Skip + Skip
				+ "tap " + Root + "/panel_pvp_formation/m_btn_battle_arena;wait 60;tap " + Root + "/panel_story0/_btnSkip;wait 3;show;" + Skip + "tap " + Root + "/panel_story0/_btnSkip;wait 3;tap " + Root + "/panel_pvp_battle_ui/autoBtn;wait 900;"
				+ Result + "/resultObj_0;" + Result + "/resultObj_1;wait 5;show");
			string lines = s.Split("\n.\n")[1];
			Assert.Contains("_charaName label=\"Ben\"", lines);
			Assert.Contains("_dialogTxt label=\"　「A rival's party.", lines);
			Assert.Contains("title label=\"PVP_FORMATION_ATK_TITLE\"", s);
			Assert.Contains("m_formation_left_0", s);
			// the result call (ArenaRivalResult) gave medals and, for a win, a crystal fragment
			JsonElement me = JsonDocument.Parse(run.Saved).RootElement.EnumerateObject().Select(p => p.Value).First(p => p.GetProperty("name").GetString() == "Player2");
			int medals = me.GetProperty("items").GetProperty("5").GetInt32() - 300;
			Assert.True(medals == Win || medals == 5);
			Assert.Contains("label label=\"PVP_RESULT_FRAGMENT\"", s);
			Assert.Contains("val label=\"+" + (medals == Win ? 1 : 0) + "\"", s);
			Assert.Contains("val label=\"+" + medals + "\"", s);
			Assert.Equal(4, me.GetProperty("arena_ep").GetInt32());
			Assert.Equal(0, me.GetProperty("arena_rival").GetInt32());
		}
	}

	[Fact]
	public void AMatchAgainstThePlayerIsAvengedFromTheLog()
	{
		using (GameRun run = new GameRun())
		{
			const string Skip = "tap " + Root + "/panel_story/_btnSkip;wait 3;";
			const string Result = "tap " + Root + "/panel_pvp_result";
			const string Battle = "tap " + Root + "/panel_pvp_formation/m_btn_battle_arena;wait 60;" + Skip + Skip + "tap " + Root + "/panel_pvp_battle_ui/autoBtn;wait 900;" + Result + "/resultObj_0;" + Result + "/resultObj_1;wait 5;";
			run.Play(GameRun.MyPage, "other1");
			// Player2 attacks Player1; then Player1's log lists the match as one to avenge
			run.Play(GameRun.MyPage + Arena + Skip + "tap " + Menu + "/panel/m_Grid/0000/clickBtn;wait 20;" + Skip + Skip + Battle, "game2");
			run.Change(RookieOver);
			string s = run.Play(GameRun.Login + Arena + Skip + "tap " + Menu + "/tglLog;wait 5;show;tap " + Menu + "/panelLog/m_Grid/0000/clickBtn;wait 20;show;" + Skip + Skip + Battle + "show", "other1");
			Assert.Contains("name label=\"Player2\"", s.Substring(s.IndexOf("panelLog")));
			Assert.Contains("title label=\"PVP_FORMATION_ATK_TITLE\"", s);
			// the revenge's result (ArenaRevengeResult): the points and medals as a match's, the avenged
			// match marked and the revenge in the log
			JsonElement me = JsonDocument.Parse(run.Saved).RootElement.EnumerateObject().Select(p => p.Value).First(p => p.GetProperty("name").GetString() == "Player1");
			JsonElement[] log = me.GetProperty("arena_log").EnumerateArray().ToArray();
			Assert.Equal(2, log.Length);
			Assert.Equal(1, log[0].GetProperty("revenged").GetInt32());
			int pt = me.GetProperty("arena_pt").GetInt32();
			Assert.Equal(pt, log[1].GetProperty("pt").GetInt32());
			Assert.Contains("val label=\"" + pt + "(" + (pt > 0 ? "+" : "") + pt + ")\"", s);
			Assert.Equal(4, me.GetProperty("arena_ep").GetInt32());
		}
	}

	[Fact]
	public void ABattleWithNoArenaStaminaLeftOpensTheRecoveryWindowWhoseDrinkFillsIt()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "other1");
			const string Skip = "tap " + Root + "/panel_story/_btnSkip;wait 3;";
			const string Dialog = Root + "/dialog_panel/common_dialog_normal";
			const string Match = "tap " + Menu + "/panel/m_Grid/0000/clickBtn;wait 20;";
			const string Battle = "tap " + Root + "/panel_pvp_formation/m_btn_battle_arena;";
			// a match given up (the pause's left button, then the confirmation's right), its loss's result
			// tapped through back to the arena menu
			const string GiveUp = "wait 30;tap " + Root + "/panel_pvp_battle_ui/pauseBtn;wait 2;tap " + Dialog + "/buttonLeftLocator/common_button_red(Clone);wait 2;tap " + Dialog + "0/buttonRightLocator/common_button_green(Clone);wait 30;"
				+ "tap " + Root + "/panel_pvp_result/resultObj_1;wait 5;tap " + Root + "/panel_pvp_result/resultObj_2;wait 60;";
			const string Window = Root + "/panel_ep_recovery_window";
			// the five points of the arena stamina spent (the intros skipped in the first), then the battle
			// button with none left, the EP drink of the recovery window and its confirmation
			string s = run.Play(GameRun.MyPage + Arena + Skip + Match + Skip + Skip + Battle + "wait 30;" + Skip + Skip + GiveUp
				+ Match + Battle + GiveUp + Match + Battle + GiveUp + Match + Battle + GiveUp + Match + Battle + GiveUp
				+ Match + Battle + "wait 5;show;tap " + Window + "/item/useEvent;wait 5;tap " + Root + "/dialog_panel/panel_use_item_conf/m_buttonRightEvent;wait 5;show");
			string window = s.Substring(s.IndexOf("panel_ep_recovery_window"));
			Assert.Contains("name label=\"ITEM_TYPE_POT_EP\"", window);
			Assert.Contains("num label=\"2\"", window);
			Assert.Contains("m_message label=\"ITEM_USE_ITEM_SUCCESS\"", s.Substring(s.LastIndexOf("adjust_heaven_app")));
			JsonElement me = JsonDocument.Parse(run.Saved).RootElement.EnumerateObject().Select(p => p.Value).First(p => p.GetProperty("name").GetString() == "Player2");
			Assert.Equal(5, me.GetProperty("arena_ep").GetInt32());
			Assert.Equal(1, me.GetProperty("items").GetProperty("4").GetInt32());
			Assert.Equal(5, me.GetProperty("arena_log").GetArrayLength());
		}
	}

	[Fact]
	public void ANewPlayersArenaIsTheRookieTournamentWhoseLastWinEndsItOnceForTheNormalArena()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage, "other1");
			run.Play(GameRun.MyPage);
			// the win made certain: the attacker's (Player2's) units at their level caps, the opponent's at 1
			run.Change(saved =>
			{
				JsonNode players = JsonNode.Parse(saved);
				foreach (var player in players.AsObject())
				{
					foreach (JsonNode card in player.Value["cards"].AsArray())
					{
						card["exp"] = player.Value["user_id"].GetValue<int>() == 2 ? 10000000 : 0;
					}
				}
				return players.ToJsonString();
			});
			const string Skip = "tap " + Root + "/panel_story/_btnSkip;wait 3;";
			const string Result = "tap " + Root + "/panel_pvp_result";
			// the rookie menu (its intro skipped), its rewards from the ranking button, a match won to the
			// result, back to the arena menu and past the end's dialog
			string[] shows = run.Play(GameRun.Login + Arena + "show;" + Skip + "tap " + Menu + "/rankingBtn;wait 5;show;tap " + Root + "/panel_pvp_ranking/winBase/m_BtnClose;wait 5;"
				+ "tap " + Menu + "/panel/m_Grid/0000/clickBtn;wait 20;" + Skip + Skip + "tap " + Root + "/panel_pvp_formation/m_btn_battle_arena;wait 60;" + Skip + Skip + "tap " + Root + "/panel_pvp_battle_ui/autoBtn;wait 900;"
				+ Result + "/resultObj_0;" + Result + "/resultObj_1;wait 5;show;" + Result + "/resultObj_2;wait 60;show;tap " + Root + "/dialog_panel/common_dialog_normal/buttonCenterLocator/common_button_green(Clone);wait 5;show").Split("\nadjust_heaven_app");
			// the first visit began the tournament (the arena_rookie row: one win, seven days): its title,
			// the wins and the time left, the next rookie reward (50 medals)
			Assert.Contains("title label=\"PVP_MAIN_ROOKIE_TITLE\"", shows[1]);
			Assert.Contains("txtRookieWins label=\"PVP_MAIN_ROOKIE_WINS\"", shows[1]);
			Assert.Contains("time_counter label=\"PVP_MAIN_ROOKIE_FORMAT_MORE_THAN_A_DAY\"", shows[1]);
			Assert.Contains("nextRewardNum1 label=\"×50\"", shows[1]);
			// the ranking window's rookie rewards: the arena_rookie_reward rows
			Assert.Contains("txtCondition label=\"Win a match\"", shows[2]);
			// with its rewards drawn (50 medals, and one EP drink: no count), as the win's result draws them
			Assert.Matches("reward_0\\s+texIcon texture=item_5\\s+txtNum label=\"×50\"\\s+reward_1\\s+texIcon texture=item_4\\s+txtNum label=\"\"", shows[2]);
			// the win was a rookie's (no points), its reward given and drawn, and it ended the tournament:
			// told once by the arena top, whose normal arena follows
			Assert.Matches("resultRookieWin\\s+reward_0\\s+texIcon texture=item_5\\s+txtNum label=\"×50\"\\s+reward_1\\s+texIcon texture=item_4\\s+txtNum label=\"\"", shows[3]);
			Assert.Contains("m_message label=\"PVP_MAIN_TOP_POP_WINDOW_ROOKIE_END_WINS_TXT_MSG\"", shows[4]);
			Assert.Contains("title label=\"PVP_MAIN_TITLE\"", shows[5]);
			Assert.DoesNotContain("ROOKIE", shows[5]);
			JsonElement me = JsonDocument.Parse(run.Saved).RootElement.EnumerateObject().Select(p => p.Value).First(p => p.GetProperty("name").GetString() == "Player2");
			Assert.Equal(1, me.GetProperty("arena_rookie_wins").GetInt32());
			Assert.Equal(1, me.GetProperty("arena_rookie_told").GetInt32());
			Assert.Equal(0, me.GetProperty("arena_pt").GetInt32());
			Assert.Equal(300 + 21 + 50, me.GetProperty("items").GetProperty("5").GetInt32());
		}
	}

	// The arena top after the end of the week its points count for (arena_week past): the last week's
	// rank, place and points (the before panel and the week's reward window), the rank's medals given
	// once, and the new week's points from 0; the next top gives nothing more. A streak of three wins,
	// the last ten minutes ago, shows the streak panel with its bonus and the bonus's time left.
	[Fact]
	public void TheFirstArenaTopAfterTheWeeksEndGivesItsRewardOnce()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			long won = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 600;
			run.Change(saved => RookieOver(saved).Replace("\"arena_pt\": 0,", "\"arena_pt\": 250,").Replace("\"arena_week\": 0,", "\"arena_week\": 1,")
				.Replace("\"arena_wins\": 0,", "\"arena_wins\": 3,").Replace("\"arena_win_at\": 0,", "\"arena_win_at\": " + won + ","));
			string s = run.Play(GameRun.Login + Arena + "show");
			Assert.Matches("winStreakNum label=\"3\"\\s+winStreak label=\"PVP_MAIN_STREAKWIN_STREAKNUM\"\\s+winStreakBonus label=\"PVP_MAIN_STREAKWIN_BONUSINFO_HP", s);
			Assert.Contains("bonusLimit label=\"PVP_MAIN_STREAKWIN_FORMAT_LESS_THAN_AN_HOUR\"", s);
			Assert.Contains("panel_pvp_get_reward", s);
			Assert.Matches("beforeInfo\\s+rankIcon texture=\\s+ranking label=\"1\"\\s+rate label=\"250\"", s);
			Assert.Contains("winPoint label=\"0\"", s);
			Assert.Contains("medalPoint label=\"450\"", s);
			Assert.Matches("\"arena_last_rank\": 3,", run.Saved);
			string again = run.Play(GameRun.Login + Arena + "show");
			Assert.DoesNotContain("panel_pvp_get_reward", again);
			Assert.Contains("medalPoint label=\"450\"", again);
		}
	}
}

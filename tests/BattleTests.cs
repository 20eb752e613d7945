using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The quest battle (work_battle): from my page through the quests' sortie into the battle level,
// headless, against the tests' own server stand-in.
public class BattleTests
{
	const string Root = GameRun.Root;
	const string Episodes = Root + "/panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid";
	// the skip of the battleship action's intro, which a device's first quest battle shows after the
	// captain's cut-in at the first wave (about 12 s after the sortie; the battle waits for it)
	const string Skip = "tap " + Root + "/panel_story0/_btnSkip;";
	// the sortie of `Highway Entrance` (the party window opens at once with no supporters)
	const string Sortie = "tap " + Root + "/panel_my_page/battleBtn;wait 3;tap " + Root + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;tap " + Episodes + "/0004;wait 3;tap " + Episodes + "/0004/null_common/null_list/sub_list/grid/0002;wait 20;tap " + Root + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 15;" + Skip + "wait 4.5;";

	// the sortie of `Outskirts` (City Line's second quest, cleared before, stamina 3, level 2) with
	// the battle's auto button on
	const string Auto = "tap " + Root + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_auto;";
	const string Result = "tap " + Root + "/panel_result/resultPanelList_";
	const string Dialog = Root + "/dialog_panel/";
	const string Outskirts = "tap " + Root + "/panel_my_page/battleBtn;wait 3;tap " + Root + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;tap " + Episodes + "/0005;wait 3;tap " + Episodes + "/0005/null_common/null_list/sub_list/grid/0001;wait 20;tap " + Root + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 15;" + Skip + "wait 40;" + Auto;

	[Fact]
	public void TheAutoBattleIsWonAndTheResultAddsTheQuestsExpAndMoney()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Outskirts.Replace("wait 40;" + Auto, "wait 3;" + Auto + "wait 2;show;") + "wait 130;show;" + Result + "0;wait 5;show;" + Result + "1;wait 5;show;" + Result + "3/okBtn;wait 5;show;" + Result + "5/okButton;wait 60;show;"
				+ "tap " + Root + "/panel_user_party_window/script_group_transformer/null_postisions/anc_center/holder_p_center/null_scroll_card_slot/scr_main/item_unit_main_04/m_btn;wait 6;show");
			// during the battle: auto on (its tap once the first wave's fight has begun), the units
			// fight, the damage figures over their gauges
			Assert.Contains("autoButtonSprite sprite=btn_auto_on", s);
			Assert.Contains("_damageTxt label=", s);
			// the win: the result panel's win logo; the result call gave 3 x 10 exp and 2 x 100 money
			Assert.Contains("resultPanelList_0", s.Substring(s.LastIndexOf("waited 130")));
			Assert.Contains("\"exp\": 1130", run.Saved);
			Assert.Contains("\"10\": 50200", run.Saved);
			// its taps: the rank panel, the exp panel, the items panel with the picked-up drops
			string[] shows = s.Split("waited 5\n");
			Assert.Contains("resultPanelList_1", shows[shows.Length - 3]);
			// the rank from what the battle sent (quest_rank: four enemies defeated, not within ten
			// seconds): rank A with its goals' names, the best rank saved
			Assert.Contains("topicName_1 label=\"Defeat all 4 enemies\"", shows[shows.Length - 3]);
			Assert.Contains("totalSpritePerfact sprite=result_rank_icon_rank_a", shows[shows.Length - 3]);
			Assert.Contains("\"15100004\": 3", run.Saved);
			Assert.Contains("txtGetExp label=\"30\"", shows[shows.Length - 2]);
			Assert.Contains("txt_num_name label=\"Guard\"", shows[shows.Length - 1]);
			// and the battle returns to the menus (return_menu): the quest's party window again
			string back = s.Substring(s.LastIndexOf("waited 60"));
			Assert.Contains("team_confirmation", back);
			Assert.Contains("m_txtStory label=\"Outskirts\"", back);
			Assert.DoesNotContain("work_battle", back);
			// the party's units got the quest's card exp (card_exp 30): the Striker's 900 is 930, and
			// the fourth unit, the tutorial's Striker Kai, is at level 2 from 1
			Assert.Contains("\"exp\": 930", run.Saved);
			Assert.Matches("m_txt_unit_name label=\"Striker Kai\"\\s+m_txt_unit_lv label=\"2\"", back);
		}
	}

	[Fact]
	public void ABattleAgainstStrongerEnemiesIsLostAndOffersContinueOrGiveUp()
	{
		using (GameRun run = new GameRun())
		{
			// Ambush (City Line's first quest): two enemies of 60000 hp sink the party's ship
			// then gives up: the continue window's give-up, its two confirmations and the game over
			string s = run.Play(GameRun.MyPage + Outskirts.Replace("sub_list/grid/0001;", "sub_list/grid/0000;").Replace("wait 40;", "wait 11;") + "wait 140;show;tap " + Dialog + "panel_continue_select/m_buttonLeftEvent;wait 3;show;tap " + Dialog + "common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 3;show;tap " + Dialog + "common_dialog_normal/buttonCenterLocator/common_button_green(Clone);wait 5;show;" + Result + "6;wait 60;show");
			string end = s.Substring(s.LastIndexOf("waited 140"));
			Assert.Contains("panel_continue_select", end);
			Assert.Contains("m_labelLeft label=\"BATTLE_DEAD_BUTTON_GIVE_UP\"", end);
			string[] shows = end.Split("waited 3\n");
			Assert.Contains("m_caption label=\"BATTLE_GIVE_UP_TITLE_1\"", shows[1]);
			Assert.Contains("m_caption label=\"BATTLE_GIVE_UP_TITLE_2\"", shows[2]);
			Assert.Contains("resultPanelList_6", end.Substring(end.LastIndexOf("waited 5\n")));
			// the game over's tap returns to the menus: the quest's party window again
			string back = s.Substring(s.LastIndexOf("waited 60"));
			Assert.Contains("m_txtStory label=\"Ambush\"", back);
			Assert.DoesNotContain("work_battle", back);
			Assert.Contains("\"exp\": 1100", run.Saved);
		}
	}

	[Fact]
	public void TheBattleLevelLoadsWithItsManagersSpendsTheSortiesStaminaAndMakesThePartyAndTheFirstWave()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Sortie + "show");
			string battle = s.Substring(s.LastIndexOf("work_battle"));
			// the level's managers, the battle's own panels and the quest's stage
			Assert.Contains("battle_manager", battle);
			Assert.Contains("damage_manager", battle);
			Assert.Contains("panel_battle_gui", s);
			Assert.Contains("bg_3002(Clone)", battle);
			// the party is made: the player's ship (the captain's) and the party's three units
			Assert.Contains("CharaShip #0", s);
			Assert.Contains("Chara #1", s);
			Assert.Contains("Chara #3", s);
			// and the quest's first wave: its two enemies, whose first hit on the ship plays the ship's
			// damage cut-in with the captain's line for it (the captain row's serif_u99)
			Assert.Contains("Enemy #1", s);
			Assert.Contains("txt_damage label=\"We're hit! Keep firing!\"", s);
			// the battle's stamina call (UserConsumeAp) answered: no error dialog
			Assert.DoesNotContain("UserConsumeAp", s);
			Assert.Contains("\"st\": 16", run.Saved);
			// the Highway's map chips (mud) awake with their parts: nothing thrown
			Assert.DoesNotContain("Exception", run.Errors);
		}
	}

	[Fact]
	public void APausedBattleIsGivenUpBackToTheQuestsPartyWindow()
	{
		using (GameRun run = new GameRun())
		{
			// the pause dialog's give-up opens the give-up dialog over it (common_dialog_normal0),
			// whose OK ends the battle; the closing dialog's OK returns to the menus
			string s = run.Play(GameRun.MyPage + Sortie + "wait 10;tap " + Root + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_pause;wait 2;"
				+ "tap " + Dialog + "common_dialog_normal/buttonLeftLocator/common_button_red(Clone);wait 3;show;tap " + Dialog + "common_dialog_normal0/buttonRightLocator/common_button_green(Clone);wait 5;show;"
				+ "tap " + Dialog + "common_dialog_normal/buttonCenterLocator/common_button_green(Clone);wait 60;show");
			string[] shows = s.Substring(s.LastIndexOf("waited 2\n")).Split("waited ");
			Assert.Contains("m_caption label=\"BATTLE_GIVE_UP_TITLE_1\"", shows[2]);
			Assert.Contains("m_caption label=\"BATTLE_GIVE_UP_TITLE_2\"", shows[3]);
			Assert.Contains("m_txtStory label=\"Highway Entrance\"", shows[4]);
			Assert.DoesNotContain("work_battle", shows[4]);
		}
	}

	[Fact]
	public void TheAppLeavingDuringABattlePausesTheBattle()
	{
		using (GameRun run = new GameRun())
		{
			// the app to the background and back (the start's leave): the battle's OnApplicationPause
			// (InterfaceManager) opens the pause dialog, there on the return
			string s = run.Play(GameRun.MyPage + Sortie + "wait 10;leave 60;wait 1;show");
			Assert.Contains("m_caption label=\"BATTLE_PAUSE_TITLE\"", s.Substring(s.LastIndexOf("waited 1\n")));
		}
	}

	// Outskirts played by hand (no auto): the mind bar's pilot icon selects the next unit, the Guard
	// (the unit panel and the mind bar show its skill and mind; its Iron Wall costs 4 mana, more than
	// the gauge holds, so its skill button stays off), and the mind button fires its mind
	[Fact]
	public void APilotIconsTapSelectsTheNextUnitWhoseMindButtonFiresItsMind()
	{
		using (GameRun run = new GameRun())
		{
			const string Panels = Root + "/panel_battle_main/";
			string s = run.Play(GameRun.MyPage + Outskirts.Replace("wait 40;" + Auto, "wait 2;tap " + Panels + "panel_mind_btn/_pilotIcon;wait 1;show;tap " + Panels + "panel_mind_btn/_mindButton;wait 1;show"));
			string[] shows = s.Substring(s.LastIndexOf("waited 2\n")).Split("waited 1\n");
			Assert.Contains("_skillName label=\"Iron Wall\"", shows[1]);
			Assert.Contains("_mindName label=\"Courage\"", shows[1]);
			Assert.Contains("\n          _mindButton\n", shows[1]);
			Assert.DoesNotContain("_skillButton", shows[1]);
			// the mind fired: its button off while the mind recovers
			Assert.DoesNotContain("tap: nothing", shows[1]);
			Assert.DoesNotContain("\n          _mindButton\n", shows[2]);
		}
	}

	// Outskirts played by hand: the Guard's mind (Courage: attack up for 20 seconds, the skill_mind
	// row's parameters) fired from the mind bar shows its cut-in with the pilot's and the mind's names,
	// and the Guard's status gauge (the second, the tank's) shows the attack-up buff it gives
	[Fact]
	public void AMindFiredByHandGivesItsUnitItsBuffWithItsCutIn()
	{
		using (GameRun run = new GameRun())
		{
			const string Panels = Root + "/panel_battle_main/";
			string s = run.Play(GameRun.MyPage + Outskirts.Replace("wait 40;" + Auto, "wait 2;tap " + Panels + "panel_mind_btn/_pilotIcon;wait 1;tap " + Panels + "panel_mind_btn/_mindButton;wait 0.5;show;wait 3;show"));
			string[] shows = s.Substring(s.LastIndexOf("waited 2\n")).Split("waited ");
			Assert.Contains("panel_cutin_mind_speechballoon", shows[3]);
			Assert.Contains("pilotNameLabel label=\"Ben\"", shows[3]);
			Assert.Contains("mindNameLabel label=\"Courage\"", shows[3]);
			string guard = shows[4].Substring(shows[4].IndexOf("status_gauge_player0\n"));
			Assert.Contains("sprite=battle_roleicon_tank", guard.Substring(0, guard.IndexOf("progressHp")));
			Assert.Contains("buffIcon_0 sprite=icon_attack_up", guard.Substring(0, guard.IndexOf("status_gauge_player00")));
		}
	}

	// Outskirts played by hand with the Guard out of the main party (as the party window's removal
	// leaves it): the game draws each mana's colour from the party's roles, so with the Striker, the
	// Scout and the Striker Kai (all shooters) the gauge holds Full Burst's 3 shooter mana from the
	// second wave's start. The skill button shows only while it does and goes off while the unit
	// docks, so the player taps it each second: the first tap that lands fires the Striker's skill,
	// its cut-in shown half a second later.
	[Fact]
	public void TheSkillButtonFiresTheUnitsSkillWithItsCutIn()
	{
		using (GameRun run = new GameRun())
		{
			string taps = "";
			for (int i = 0; i < 60; i++)
			{
				taps += "tap " + Root + "/panel_battle_main/panel_chara_info/_skillButton;wait 0.5;show;wait 0.5;";
			}
			run.Play(GameRun.MyPage);
			run.Change(saved => Regex.Replace(saved, "(\"units\": \\[\\s*101,\\s*)102,", "${1}0,"));
			string s = run.Play(GameRun.Login + Outskirts.Replace("wait 40;" + Auto, "wait 2;" + taps));
			string[] fired = s.Substring(s.LastIndexOf("waited 2\n")).Split("\ntapped\n", 2);
			Assert.Equal(2, fired.Length);
			string cutin = fired[1].Split("waited 0.5\n")[1];
			Assert.Contains("panel_cutin_skill", cutin);
			Assert.Contains("pilotNameLabel label=\"Cleo\"", cutin);
			Assert.Contains("skillNameLabel label=\"Full Burst Lv0\"", cutin);
		}
	}

	// The same party by hand, the skill button tapped each second from the second wave's enemies'
	// coming in (a skill fired before them finds no enemy in its radius): Full Burst, fired by its
	// button, lands on an enemy, and the win's result call (what the stand-in printed of it) counts
	// the skill's start (shts) and its hit (shit).
	[Fact]
	public void TheSkillButtonsSkillLandsAHitThatTheResultCounts()
	{
		using (GameRun run = new GameRun())
		{
			string taps = "";
			for (int i = 0; i < 30; i++)
			{
				taps += "tap " + Root + "/panel_battle_main/panel_chara_info/_skillButton;wait 1;";
			}
			run.Play(GameRun.MyPage);
			run.Change(saved => Regex.Replace(saved, "(\"units\": \\[\\s*101,\\s*)102,", "${1}0,"));
			run.Play(GameRun.Login + Outskirts.Replace("wait 40;" + Auto, "wait 17;" + taps + "wait 100;"));
			Match result = Regex.Match(run.Log, "QuestResult.do\n  ([^\n]*)");
			Assert.True(result.Success);
			Assert.Contains("&rslt=1&", result.Groups[1].Value);
			Assert.Contains("&shts=1&", result.Groups[1].Value);
			Assert.Matches("&shit=[1-9]", result.Groups[1].Value);
		}
	}

	// The ship's action (the captain's Salvo, its skill_finisher_captain row) by hand: its button held
	// once the second wave's enemies have come in fires it, and its hits land: the win's result call
	// counts skill hits (shit) with no unit's skill started (shts=0).
	[Fact]
	public void TheShipsActionButtonFiresTheActionThatLandsItsHits()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage + Outskirts.Replace("wait 40;" + Auto, "wait 19;hold " + Root + "/panel_battle_main/panel_ship_hanger/btn/attackBtnEventListener 1;wait 120;"));
			Match result = Regex.Match(run.Log, "QuestResult.do\n  ([^\n]*)");
			Assert.True(result.Success);
			Assert.Contains("&rslt=1&", result.Groups[1].Value);
			Assert.Contains("&shts=0&", result.Groups[1].Value);
			Assert.Matches("&shit=[1-9]", result.Groups[1].Value);
		}
	}

	// The same button tapped (released before the press's time: no action) gives the finger back to
	// the field (the release clears DragMarker's button flag): a tap on the Guard at its start (screen
	// 442,336) then selects it, the unit panel showing its skill, Iron Wall, for the Striker's.
	[Fact]
	public void AfterATapOfTheShipsActionButtonATapOnAUnitSelectsIt()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Outskirts.Replace("wait 40;" + Auto, "wait 5;tap " + Root + "/panel_battle_main/panel_ship_hanger/btn/attackBtnEventListener;swipe 442 336 442 336;wait 1;show"));
			Assert.Contains("tapped\nswiped\n", s);
			Assert.Contains("_skillName label=\"Iron Wall\"", s.Substring(s.LastIndexOf("swiped\n")));
		}
	}

	// Harbor Gate (open once Toll Gate is cleared, here written into the saved player; its special
	// guest, the supporters' first row, taken) has its story (dramas/15100009.txt, QuestPlay's drama):
	// the battle plays it before the first wave, the battle's panels hidden; its next button goes on
	// to the next line, its skip starts the battle, which is won.
	[Fact]
	public void AStoryQuestsBattlePlaysItsStoryFirstAndItsSkipStartsTheBattle()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			run.Change(saved => saved.Replace("\"cleared_quests\": [", "\"cleared_quests\": [ 15100008,"));
			string story = "tap " + Root + "/panel_story/";
			string[] shows = run.Play(GameRun.Login + Sortie.Replace("/0004", "/0003").Replace("grid/0002;wait 20;", "grid/0001;wait 20;tap " + Root + "/panel_friend_selection/script_group_transformer/null_postisions/anc_center/holder_p_center/null_friends/scr_list/UIgrid/0000;wait 10;")
				+ "show;" + story + "btnNext;wait 2;show;" + story + "_btnSkip;wait 12;" + Skip + "wait 8;show;" + Auto + "wait 130;show").Split("\n.\n");
			Assert.Contains("_charaName label=\"Cleo\"", shows[0]);
			Assert.Contains("_dialogTxt label=\"　「The harbor gate is shut. Their guns cover the pier.」", shows[0]);
			Assert.DoesNotContain("panel_battle_gui", shows[0]);
			Assert.Contains("_charaName label=\"Ben\"", shows[1]);
			Assert.DoesNotContain("panel_story", shows[2]);
			Assert.Contains("panel_battle_gui", shows[2]);
			Assert.Contains("resultPanelList_0", shows[3]);
			Assert.Matches("\"cleared_quests\": \\[[^\\]]*15100009", run.Saved);
		}
	}

	// Highway Entrance, Overpass and Toll Gate won in a row (40, 50 and 60 exp) take the player from
	// 1100 exp past rank 13's 1200: the last result shows the rank up, the saved player is at rank 13
	// with its stamina ceiling (21, filled), and the next login's my page shows the rank. Toll Gate's
	// clear-rank chests (its quest_bonus row: two at its rank A) open after its rank panel, one a tap,
	// their prizes saved: the cards given are the drops the battles sent, Overpass's prize and two.
	[Fact]
	public void WonQuestsPastARanksExpRaiseThePlayersRank()
	{
		using (GameRun run = new GameRun())
		{
			string win = "wait 20;tap " + Root + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 15;" + Skip + "wait 25;" + Auto + "wait 130;" + Result + "0;wait 5;" + Result + "1;wait 5;" + Result + "3/okBtn;wait 5;";
			string next = Result + "5/okButton;wait 60;tap " + Root + "/panel_user_party_window/trans_controller/info_root/panel_top_bar(Clone)/backBtnObj/backBtn;wait 10;tap " + Episodes + "/0004/null_common/null_list/sub_list/grid/";
			string chest = "tap " + Root + "/panel_clearrank_present/tapWindow;wait 3;";
			run.Play(GameRun.MyPage);
			long before = long.Parse(Regex.Match(run.Saved, "\"next_uid\": (\\d+)").Groups[1].Value);
			int logged = run.Log.Length;
			string s = run.Play(GameRun.Login + Sortie.Substring(0, Sortie.IndexOf("wait 20;")) + win + next + "0001;" + win + next + "0000;" + win.Replace(Result + "1;wait 5;", Result + "1;wait 5;show;" + chest + "show;" + chest + "show;") + "show");
			string[] chests = s.Substring(s.LastIndexOf("waited 130")).Split("waited ");
			Assert.Contains("panel_clearrank_present", chests[3]);
			Assert.Contains("panel_clearrank_present", chests[4]);
			Assert.DoesNotContain("panel_clearrank_present", chests[5]);
			Assert.Contains("resultPanelList_3", chests[5]);
			int drops = Regex.Matches(run.Log.Substring(logged), "QuestResult.do\n  [^\n]*").Sum(m => Regex.Matches(m.Value, "&prize=").Count);
			Assert.Equal(before + drops + 1 + 2, long.Parse(Regex.Match(run.Saved, "\"next_uid\": (\\d+)").Groups[1].Value));
			Assert.Contains("rankInfo label=\"RESULT_RANK_UP\"", s.Substring(s.LastIndexOf("waited")));
			Assert.Contains("\"exp\": 1250", run.Saved);
			Assert.Contains("\"rank\": 13", run.Saved);
			Assert.Contains("\"st_max\": 21", run.Saved);
			Assert.Contains("\n        rank label=\"13\"", run.Play(GameRun.Login + "show"));
		}
	}

	// The Armor Plate (its parts row: 100 attack) fitted to the Striker, as the party window's parts
	// plate fits it (the saved part's unit_id and slot), reaches the battle through the party unit's
	// parts figures (p_atk): on Outskirts the Striker's hits, 78 to 94 without it, are over 100 with
	// it (shown each half second from the sortie: each figure shows for half a second). Without the
	// part only a critical hit (one in twenty, one and a half times) goes over 100.
	// The same battle's first wave opens with the captain's cut-in (its name, its skill's and its
	// line, shown each half second until the intro's skip), and its skill (the skill_captain row of
	// the captain's skl_id: defence up 10 from the battle's start) shows on every unit's status
	// gauge: the Striker's, which without it has the leader's attack-up and its own speed-up alone.
	[Fact]
	public void APartFittedToTheStrikerStrengthensItsHitsInTheBattle()
	{
		using (GameRun run = new GameRun())
		{
			string shows = "", cutin = "";
			for (int i = 0; i < 120; i++)
			{
				shows += "wait 0.5;show;";
			}
			for (int i = 0; i < 10; i++)
			{
				cutin += "wait 0.5;show;";
			}
			run.Play(GameRun.MyPage);
			run.Change(saved => Regex.Replace(saved, "(\"uniq_id\": 401,\\s*\"id\": 3000001,\\s*\"unit_id\": )0(,\\s*\"is_lock\": 0,\\s*\"slot\": )0", "${1}101${2}1"));
			string s = run.Play(GameRun.Login + Outskirts.Replace("wait 15;" + Skip + "wait 40;" + Auto, "wait 8;" + cutin + "wait 2;" + Skip + shows));
			int[] strong = Regex.Matches(s, "_damageTxt label=\"(\\d+)\"").Select(m => int.Parse(m.Groups[1].Value)).Where(damage => damage > 100).Distinct().ToArray();
			Assert.True(strong.Length >= 2, "hits over 100: " + string.Join(", ", strong));
			Assert.Contains("captainNameLabel label=\"Capt. Rowe\"", s);
			Assert.Contains("captainSkillNameLabel label=\"【Skill】\"", s);
			Assert.Contains("captainCommentLabel label=\"『Shields up. Hold the line!』\"", s);
			string striker = s.Substring(s.IndexOf("status_gauge_player\n", s.LastIndexOf("tapped")));
			Assert.Contains("sprite=icon_deffence_up", striker.Substring(0, striker.IndexOf("status_gauge_player0")));
		}
	}
}

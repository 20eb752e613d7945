// The game server's stand-in: the calls of the boot flow, each answering what the matching Response
// class of the game parses (ServerResponseParseHelper.ParseClass_<Call>Response), computed from the
// player state. Keys a reply leaves out are left at their defaults by the game's parser. The calls of
// each job group after the boot flow are answered in that group's own file (Units.cs, Quests.cs, ...),
// listed in Groups: a group answers null for a call that is not its own.
using System;
using System.Collections.Generic;

public class GameCalls
{
	private readonly Players players;
	private readonly string root;

	public GameCalls(Players players, string root)
	{
		this.players = players;
		this.root = root;
	}

	// The game's error shape: a non-zero res with its msg.
	public static Dictionary<string, object> Error(string msg)
	{
		return new Dictionary<string, object> { { "res", -1 }, { "msg", msg } };
	}

	// call, the logged-in player, the posted fields, all players (to save a change or to look up others)
	private static readonly Func<string, Player, Dictionary<string, string>, Players, Dictionary<string, object>>[] Groups =
	{
		Units.Call,
		Items.Call,
		Quests.Call,
		QuestBattle.Call,
		MyPage.Call,
		Options.Call,
		Friends.Call,
		Shop.Call,
		Gasha.Call,
		Traders.Call,
		Story.Call,
		Guilds.Call,
		Events.Call,
		Multi.Call,
		PvP.Call,
		Tutorial.Call,
	};

	public static Dictionary<string, object> Ok()
	{
		return new Dictionary<string, object> { { "res", 0 }, { "server_tm", Now() } };
	}

	public static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	public Dictionary<string, object> Call(string call, Dictionary<string, string> form, string session, ref string setSession)
	{
		if (call == "common/GetUrl.do")
		{
			return GetUrl();
		}
		if (call == "game/RegistAccount.do")
		{
			return RegistAccount(Field(form, "uuid"));
		}
		if (call == "game/Login.do")
		{
			Player player = players.Find(Field(form, "account"));
			if (player == null)
			{
				return Error("no such account");
			}
			// an account transferred to another device (common/AccountTransfer.do) logs in from
			// that device's id alone
			if (player.uuid != Field(form, "uuid"))
			{
				return Refusal("the account was moved to another device");
			}
			setSession = player.account_id;
			return Login(player);
		}
		if (BaseData.Knows(call))
		{
			Dictionary<string, object> reply = Ok();
			BaseData.Fill(call, reply);
			return reply;
		}
		Dictionary<string, object> account = Options.Account(call, form, players);
		if (account != null)
		{
			return account;
		}
		Dictionary<string, object> debug = DebugCalls.Call(call, form);
		if (debug != null)
		{
			return debug;
		}
		Player current = players.Find(session);
		if (current == null)
		{
			return Error("unknown call " + call);
		}
		switch (call)
		{
		case "game/LoginStamp.do":
			return LoginStamp(current);
		case "game/LoginStampList.do":
			return LoginStampList(current);
		case "game/Home.do":
			return Home(current);
		case "game/CommonMainMenuInfo.do":
			return CommonMainMenuInfo(current);
		case "game/GetServerTm.do":
			// GameGetServerTmResponse: the server time (Ok() carries it), asked before the launcher opens
			return Ok();
		}
		foreach (Func<string, Player, Dictionary<string, string>, Players, Dictionary<string, object>> group in Groups)
		{
			Dictionary<string, object> reply = group(call, current, form, players);
			if (reply != null)
			{
				return reply;
			}
		}
		return Error("unknown call " + call);
	}

	public static string Field(Dictionary<string, string> form, string key)
	{
		string value;
		return form.TryGetValue(key, out value) ? value : string.Empty;
	}

	// A refusal the game shows in its error dialog and goes on from (res -1 is its fatal error).
	public static Dictionary<string, object> Refusal(string msg)
	{
		Dictionary<string, object> reply = Error(msg);
		reply["res"] = 1;
		return reply;
	}

	// A posted whole number (0 when the field is missing or not a number).
	public static int Number(Dictionary<string, string> form, string key)
	{
		int value;
		return int.TryParse(Field(form, key), out value) ? value : 0;
	}

	// SSvUserStatus: the player's figures that my page and the quest screens show.
	public static Dictionary<string, object> User(Player player)
	{
		return new Dictionary<string, object>
		{
			{ "name", player.name },
			{ "rank", player.rank },
			{ "exp", player.exp },
			{ "exp_next", BaseData.RankExp(player.rank + 1) },
			{ "st_time", Quests.StaminaTime(player) },
			{ "st_time_max", Quests.StaminaTimeMax(player) },
			{ "st", player.st },
			{ "st_max", player.st_max },
			{ "cost_max", BaseData.RankCost(player.rank) },
			{ "cp_buy", player.cp_buy },
			{ "cp_free", player.cp_free },
			{ "i_list", Items.Inventory(player) },
			{ "card", player.cards.Count },
			{ "card_max", Units.CardMax },
			{ "parts", player.parts.Count },
			{ "parts_max", Units.PartsMax },
			{ "bp_time", Events.BpTime(player) },
			{ "bp_time_max", Events.BpTimeMax(player) },
			{ "bp", player.bp },
			{ "bp_max", Events.BpMax },
			{ "vparts", player.vparts.Count },
			{ "vparts_max", Units.VPartsMax },
		};
	}

	// GameCommonMainMenuInfoResponse: the launcher's marks, shown on every menu screen: the presents
	// waiting in the box, the friend requests not yet seen (f_cnt), the emblems not yet listed
	// (e_new_cnt), the pickup offers as my page's (p_list, the launcher's special gasha button), the
	// premium pack as my page's; no offer or campaign, and the unit menus' campaign and "new" flags
	// are off. The launcher being shown also marks when the player was last seen in the game (a
	// friend row's last play time).
	private Dictionary<string, object> CommonMainMenuInfo(Player player)
	{
		player.last_play = Now();
		players.Save();
		Dictionary<string, object> menu = Ok();
		foreach (string flag in new string[] { "tac_fg", "album_fg", "remodel_fg", "sell_fg", "combine_fg", "ts_cnt", "ts_max", "tp_cnt", "rc_fg", "cs_cnt" })
		{
			menu[flag] = 0;
		}
		menu["present"] = player.presents != null ? player.presents.Count : 0;
		menu["f_cnt"] = player.offers_new.Count;
		menu["e_new_cnt"] = Options.NewEmblems(player);
		menu["p_list"] = Gasha.PickupOffers(player);
		menu["offer"] = MyPage.SpecialOffers(player);
		MyPage.PremiumPack(player, menu);
		menu["image"] = string.Empty;
		return menu;
	}

	// CommonGetUrlResponse: the addresses the game uses next, all on the same (mapped) host.
	private Dictionary<string, object> GetUrl()
	{
		Dictionary<string, object> reply = Ok();
		reply["cl_data_ver"] = "1";
		reply["asset_bundle_url"] = root + "asset/";
		reply["base_data_url"] = root + "basedata/";
		reply["notice_url"] = root + "notice/";
		reply["help_url"] = root + "help/";
		reply["atom_url"] = root + "atom/";
		reply["chat_url"] = root + "chat/";
		reply["server_rev"] = "0";
		reply["noah_flg"] = 0;
		reply["asset_schedule_use"] = 0;
		reply["asset_prefix"] = new object[0];
		reply["basedata_schedule_id"] = 0;
		return reply;
	}

	// GameRegistAccountResponse: a new account for a new uuid; a uuid already taken answers 207,
	// on which the game retries with another uuid.
	private Dictionary<string, object> RegistAccount(string uuid)
	{
		if (players.FindByUuid(uuid) != null)
		{
			Dictionary<string, object> taken = Error("uuid already registered");
			taken["res"] = 207;
			return taken;
		}
		Dictionary<string, object> reply = Ok();
		reply["account_id"] = players.Add(uuid).account_id;
		return reply;
	}

	// the seconds in the background after which the game, back, asks to restart (an hour)
	private const long RebootSeconds = 3600;

	// GameLoginResponse: the tutorial step, and the day's login stamp when this is the first login
	// of the day, the reboot time and the push switches of the system options.
	private Dictionary<string, object> Login(Player player)
	{
		Dictionary<string, object> reply = LoginStamp(player);
		reply["tutorial_seq"] = player.tutorial_seq;
		reply["reboot_tm"] = RebootSeconds;
		reply["user_id"] = player.user_id;
		reply["transition_exec_on"] = 0;
		reply["param_array"] = Options.PushList(player);
		return reply;
	}

	// GameLoginStampResponse: counts the day's login (total days, and days in a row).
	private Dictionary<string, object> LoginStamp(Player player)
	{
		DateTime today = DateTime.Now.Date;
		int day = int.Parse(today.ToString("yyyyMMdd"));
		bool first = player.last_login_day != day;
		if (first)
		{
			int yesterday = int.Parse(today.AddDays(-1).ToString("yyyyMMdd"));
			player.day_continue = player.last_login_day == yesterday ? player.day_continue + 1 : 1;
			player.day_total++;
			player.last_login_day = day;
			players.Save();
		}
		Dictionary<string, object> reply = Ok();
		reply["is_stamp"] = first ? 1 : 0;
		reply["stamp"] = Stamp(player);
		reply["help"] = new Dictionary<string, object>();
		reply["popup_list"] = new object[0];
		reply["is_awake"] = 0;
		reply["offer_ids"] = new long[0];
		return reply;
	}

	private static Dictionary<string, object> Stamp(Player player)
	{
		Dictionary<string, object> stamp = new Dictionary<string, object>
		{
			{ "day_continue", player.day_continue },
			{ "day_total", player.day_total },
			{ "day_total_bonus", new int[0] },
			{ "awake_stamp_detail", new object[0] },
			{ "special_stamp", new object[0] },
			// a comeback: the day's login started a new row after a day or more without one
			{ "is_comeback", player.day_continue == 1 && player.day_total > 1 ? 1 : 0 },
		};
		MyPage.StampCard(player, stamp);
		return stamp;
	}

	// GameLoginStampListResponse: the stamp card seen from the menu.
	private Dictionary<string, object> LoginStampList(Player player)
	{
		Dictionary<string, object> reply = Ok();
		foreach (KeyValuePair<string, object> entry in Stamp(player))
		{
			reply[entry.Key] = entry.Value;
		}
		return reply;
	}

	// GameHomeResponse: my page's figures from the player state; the parties (with the main one)
	// and the pilot chips from the player's cards (Units.cs).
	private Dictionary<string, object> Home(Player player)
	{
		Dictionary<string, object> reply = Ok();
		reply["user"] = User(player);
		reply["new_stock"] = new Dictionary<string, object> { { "present", player.presents != null ? player.presents.Count : 0 }, { "gacha", 0 }, { "friend", 0 } };
		reply["g_cnt"] = MyPage.GashaBadge(player);
		reply["m_flg"] = MyPage.StatusMissionBadge(player, players);
		reply["party"] = Units.Parties(player);
		reply["main"] = player.main_party;
		reply["c_list"] = MyPage.Campaigns();
		reply["now_event_ids"] = new int[0];
		reply["p_list"] = Gasha.PickupOffers(player);
		reply["offer"] = MyPage.SpecialOffers(player);
		reply["term"] = Items.Terms(player);
		reply["rp_list"] = Items.ConvertFragments(player, players);
		reply["pilot_list"] = Units.PilotChips(player);
		reply["mission_list"] = Quests.BeginnerMissions(player);
		// a player back on my page on a day it has not logged in yet gets the day's login (and its stamp card)
		reply["is_sp_login_bonus"] = player.last_login_day != int.Parse(DateTime.Now.Date.ToString("yyyyMMdd")) ? 1 : 0;
		reply["arena"] = 0;
		reply["raid_cnt"] = Events.RaidList(player).Count;
		reply["gekitai_event_flg"] = Gekitai.EventFlag();
		// the chat is open (its calls are answered in Friends.cs)
		reply["chat_exec_on"] = 1;
		reply["p_end"] = 0;
		MyPage.PremiumPack(player, reply);
		// the Twitter link is open (its sign-in stand-in, MyPage.cs, links no account)
		reply["twitter_exec_on"] = 1;
		return reply;
	}
}

// The game server's stand-in: the calls of the account and options group (option list, system
// options, name change, account transfer, notifications), each answering what the matching Response
// class parses, from and into the saved player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class Options
{
	// The push switches of the system options: the id the game posts in OptionSet's p
	// (SystemOptionsManager.PUSH_SETTING) and the key OptionGet answers it under (the keys
	// SystemOptionsMain reads; id 3, the slow-attack flag, has none there).
	private static readonly string[] PushKeys =
	{
		"PUSH_AP_FULL_RECOVER", "PUSH_BP_FULL_RECOVER", "PUSH_FRIEND_REQUEST", "PUSH_SLOW_ATTACK",
		"PUSH_EN_FULL_RECOVER", "PUSH_MP_FULL_RECOVER", "PUSH_GEKITAI_RECOVER",
	};

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/OptionGet.do":
			return OptionGet(player);
		case "game/OptionSet.do":
			return OptionSet(player, GameCalls.Field(form, "p"), players);
		case "game/UserRename.do":
			return UserRename(player, GameCalls.Field(form, "name"), players);
		case "game/UserMissionVarious.do":
			// GameUserMissionVariousResponse: the common part only (the option list reports its
			// opening; the stand-in keeps no mission counts)
			return GameCalls.Ok();
		case "game/UserProfile.do":
			return UserProfile(player);
		case "game/UserProfileUpdate.do":
			return UserProfileUpdate(player, form, players);
		case "game/FavoriteIconList.do":
		{
			// GameFavoriteIconListResponse: the icons the profile may show: the units the player has
			// owned, the ships it holds, its support cards and its pilots
			Dictionary<string, object> icons = GameCalls.Ok();
			icons["unit_ids"] = Units.Album(player);
			icons["ship_ids"] = Units.HeldShips(player).ToArray();
			icons["support_ids"] = player.cards.Where(card => card.type == Units.CardTypeSupport).Select(card => card.bid).Distinct().OrderBy(id => id).ToArray();
			icons["pilot_ids"] = player.pilot_chips.Select(chip => chip.b_id).Distinct().OrderBy(id => id).ToArray();
			return icons;
		}
		case "game/EmblemList.do":
		{
			// GameEmblemListResponse: the emblems the player has won (their emblem rows, new_flg 1 for
			// those not listed before, which are listed from now on) and the one it wears
			Dictionary<string, object> list = GameCalls.Ok();
			list["eq_id"] = player.emblem_id;
			list["e_list"] = BaseData.Table("emblem").Where(row => player.emblems.ContainsKey(BaseData.Int(row, "e_id"))).Select(row => (object)new Dictionary<string, object>
			{
				{ "new_flg", player.emblems_listed.Contains(BaseData.Int(row, "e_id")) ? 0 : 1 }, { "e_id", BaseData.Int(row, "e_id") }, { "e_name", row.GetProperty("e_name").GetString() }, { "rare", BaseData.Int(row, "rare") },
				{ "category", BaseData.Int(row, "category") }, { "priority", BaseData.Int(row, "priority") }, { "img", row.GetProperty("img").GetString() },
				{ "update_ts", player.emblems[BaseData.Int(row, "e_id")] },
			}).ToArray();
			player.emblems_listed = player.emblems.Keys.ToList();
			players.Save();
			return list;
		}
		case "game/EmblemDetail.do":
		{
			// GameEmblemDetailResponse: the emblem row e_id, how many players won it (cl_num) and
			// whether this player did (cl_flg)
			int id = GameCalls.Number(form, "e_id");
			JsonElement row = BaseData.Table("emblem").FirstOrDefault(r => BaseData.Int(r, "e_id") == id);
			if (row.ValueKind != JsonValueKind.Object)
			{
				return GameCalls.Error("no such emblem");
			}
			Dictionary<string, object> detail = GameCalls.Ok();
			detail["e_name"] = row.GetProperty("e_name").GetString();
			detail["detail"] = row.GetProperty("detail").GetString();
			detail["category"] = BaseData.Int(row, "category");
			detail["rare"] = BaseData.Int(row, "rare");
			detail["cl_num"] = BaseData.Int(row, "cl_num");
			detail["cl_flg"] = player.emblems.ContainsKey(id) ? 1 : 0;
			detail["img"] = row.GetProperty("img").GetString();
			return detail;
		}
		case "game/EmblemSet.do":
		{
			// GameEmblemSetResponse: the player wears the emblem e_id (0: none), one it has won
			int id = GameCalls.Number(form, "e_id");
			if (id != 0 && !player.emblems.ContainsKey(id))
			{
				return GameCalls.Refusal("emblem not won");
			}
			player.emblem_id = id;
			players.Save();
			return GameCalls.Ok();
		}
		}
		return null;
	}

	// The account transfer's calls, made without a session (the title's transfer runs before any
	// login): the player is the posted account; null for any other call.
	public static Dictionary<string, object> Account(string call, Dictionary<string, string> form, Players players)
	{
		if (call != "common/AccountTransferPasswordRegist.do" && call != "common/CheckAccountTransfer.do" && call != "common/AccountTransfer.do")
		{
			return null;
		}
		Player player = players.Find(GameCalls.Field(form, "account"));
		string password = GameCalls.Field(form, "password");
		switch (call)
		{
		case "common/AccountTransferPasswordRegist.do":
			// CommonAccountTransferPasswordRegistResponse: the password's digest kept for the
			// account, registered from the device that owns it
			if (player == null || player.uuid != GameCalls.Field(form, "uuid") || password.Length == 0)
			{
				return GameCalls.Refusal("no such account on this device");
			}
			player.transfer_password = password;
			players.Save();
			return GameCalls.Ok();
		case "common/CheckAccountTransfer.do":
			// CommonCheckAccountTransferResponse: the account and password match; the data is of
			// the same platform
			if (player == null || string.IsNullOrEmpty(player.transfer_password) || player.transfer_password != password)
			{
				return GameCalls.Refusal("the id or the password is wrong");
			}
			Dictionary<string, object> check = GameCalls.Ok();
			check["flag_other_platform"] = 0;
			check["flag_cross_platform_disabled"] = 0;
			return check;
		default:
			// CommonAccountTransferResponse: the account now belongs to the posted device; no
			// birthday is kept
			if (player == null || string.IsNullOrEmpty(player.transfer_password) || player.transfer_password != password)
			{
				return GameCalls.Refusal("the id or the password is wrong");
			}
			player.uuid = GameCalls.Field(form, "uuid");
			players.Save();
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["year"] = 0;
			reply["month"] = 0;
			reply["day"] = 0;
			return reply;
		}
	}

	// The player's push switches as SSvOptionList rows (on until the player turns one off), as
	// OptionGet and the login (GameLoginResponse.param_array) answer them.
	public static List<object> PushList(Player player)
	{
		List<object> list = new List<object>();
		foreach (string key in PushKeys)
		{
			int val;
			list.Add(new Dictionary<string, object> { { "key", key }, { "val", player.push_options != null && player.push_options.TryGetValue(key, out val) ? val : 1 } });
		}
		return list;
	}

	// GameOptionGetResponse: the player's push switches and no linked SNS account.
	private static Dictionary<string, object> OptionGet(Player player)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["param_array"] = PushList(player);
		reply["auth_flg"] = 0;
		return reply;
	}

	// GameOptionSetResponse: p is "id,flag" pairs joined by ':'; each known id's flag is saved.
	private static Dictionary<string, object> OptionSet(Player player, string p, Players players)
	{
		Dictionary<string, int> options = player.push_options ?? new Dictionary<string, int>();
		foreach (string pair in p.Split(':', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = pair.Split(',');
			int id, flag;
			if (parts.Length != 2 || !int.TryParse(parts[0], out id) || !int.TryParse(parts[1], out flag) || id < 0 || id >= PushKeys.Length)
			{
				return GameCalls.Error("bad option " + pair);
			}
			options[PushKeys[id]] = flag;
		}
		player.push_options = options;
		players.Save();
		return GameCalls.Ok();
	}

	// GameUserRenameResponse: the new name, saved; a name that is empty or only spaces is refused.
	private static Dictionary<string, object> UserRename(Player player, string name, Players players)
	{
		if (name.Trim(' ', '\u3000').Length == 0)
		{
			return GameCalls.Refusal("the name is empty");
		}
		player.name = name;
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["name"] = player.name;
		return reply;
	}

	// GameUserProfileResponse: the profile's icon (the main helper unit's until one is chosen), its
	// kind and the comment
	private static Dictionary<string, object> UserProfile(Player player)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		OwnedCard helper = player.cards.FirstOrDefault(card => card.uniq_id == Units.HelperMain(player));
		reply["i_bid"] = player.profile_bid != 0 ? player.profile_bid : helper != null ? helper.bid : 0;
		reply["i_type"] = player.profile_type;
		reply["comment"] = player.profile_comment ?? "";
		return reply;
	}

	// GameUserProfileUpdateResponse: the icon i_bid of kind i_type and the comment, saved; an icon
	// that FavoriteIconList does not offer, or a comment over the input's 42 characters, is refused.
	private static Dictionary<string, object> UserProfileUpdate(Player player, Dictionary<string, string> form, Players players)
	{
		int bid = GameCalls.Number(form, "i_bid");
		int type = GameCalls.Number(form, "i_type");
		string comment = GameCalls.Field(form, "comment");
		bool offered = type == 0 && Units.Album(player).Contains(bid) || type == 1 && Traders.ShipLevel(player, bid) > 0
			|| type == 2 && player.cards.Any(card => card.type == Units.CardTypeSupport && card.bid == bid)
			|| type == 4 && player.pilot_chips.Any(chip => chip.b_id == bid) || bid == 0 || bid == player.profile_bid;
		if (!offered || comment.Length > 42)
		{
			return GameCalls.Refusal("no such profile");
		}
		player.profile_bid = bid;
		player.profile_type = type;
		player.profile_comment = comment;
		players.Save();
		return GameCalls.Ok();
	}

	// How many of the player's won emblems the emblem list has not sent yet (e_new_cnt)
	public static int NewEmblems(Player player)
	{
		return player.emblems.Keys.Count(id => !player.emblems_listed.Contains(id));
	}

	// The emblem a player wears as other players' lists show it (SSvEmblemList: its emblem row and
	// when it was won; none while it wears none)
	public static object[] Worn(Player player)
	{
		return BaseData.Table("emblem").Where(row => player.emblem_id != 0 && BaseData.Int(row, "e_id") == player.emblem_id).Select(row => (object)new Dictionary<string, object>
		{
			{ "new_flg", 0 }, { "e_id", player.emblem_id }, { "e_name", row.GetProperty("e_name").GetString() }, { "rare", BaseData.Int(row, "rare") },
			{ "category", BaseData.Int(row, "category") }, { "priority", BaseData.Int(row, "priority") }, { "img", row.GetProperty("img").GetString() },
			{ "update_ts", player.emblems.ContainsKey(player.emblem_id) ? player.emblems[player.emblem_id] : 0 },
		}).ToArray();
	}

	// The emblems a new player has won: the first two emblem rows, won on registering
	public static Dictionary<int, long> StartingEmblems()
	{
		return BaseData.Table("emblem").Take(2).ToDictionary(row => BaseData.Int(row, "e_id"), row => GameCalls.Now());
	}
}

// The game server's stand-in: the calls of the account and options group (option list, system
// options, name change, account transfer, notifications), each answering what the matching Response
// class parses, from and into the saved player.
using System;
using System.Collections.Generic;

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

	// An ordinary refusal: a res the game hands to the call's own error handler (-1 is its fatal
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
}

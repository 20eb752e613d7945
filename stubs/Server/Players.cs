// The game server's stand-in: the players it knows, kept in a JSON file so that a second start of the
// game finds the saved player. Only what the boot flow's calls read or change is kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public class Player
{
	public string account_id { get; set; }
	public int user_id { get; set; }
	public string uuid { get; set; }
	public string name { get; set; }
	public int rank { get; set; }
	public int exp { get; set; }
	public int st { get; set; }
	public int st_max { get; set; }
	public int cp_free { get; set; }
	public int tutorial_seq { get; set; }
	public int day_total { get; set; }
	public int day_continue { get; set; }
	public int last_login_day { get; set; }
	public long captain_uid { get; set; }
	public int captain_bid { get; set; }

	// SHOP group: the paid cp, the birthday (yyyy-MM-dd, empty until the player enters it), what was
	// spent in the month cp_spent_month (yyyyMM), the purchase waiting for the store's receipt, and the
	// premium pack bought (its offer and end time)
	public int cp_buy { get; set; }
	public string birthday { get; set; }
	public int cp_spent { get; set; }
	public string cp_spent_month { get; set; }
	public string iap_uniq_id { get; set; }
	public string iap_product_id { get; set; }
	public long iap_offer_id { get; set; }
	public long premium_offer_id { get; set; }
	public long premium_end { get; set; }
}

public class Players
{
	public readonly string File;
	private readonly Dictionary<string, Player> byAccount;

	public Players(string file)
	{
		File = file;
		byAccount = System.IO.File.Exists(file)
			? JsonSerializer.Deserialize<Dictionary<string, Player>>(System.IO.File.ReadAllText(file))
			: new Dictionary<string, Player>();
	}

	public Player Find(string account)
	{
		Player player;
		return account != null && byAccount.TryGetValue(account, out player) ? player : null;
	}

	public Player FindByUuid(string uuid)
	{
		foreach (Player player in byAccount.Values)
		{
			if (player.uuid == uuid)
			{
				return player;
			}
		}
		return null;
	}

	// A new player: rank 1, full stamina, the starting captain (level 1) as the main party's captain,
	// and past the tutorial (step 13, the step the game's TutorialManager treats as finished), since
	// the tutorial's calls are not part of this flow.
	public Player Add(string uuid)
	{
		int userId = byAccount.Count + 1;
		Player player = new Player
		{
			account_id = (1000000000 + userId).ToString(),
			user_id = userId,
			uuid = uuid,
			name = "Player" + userId,
			rank = 1,
			exp = 0,
			st = 20,
			st_max = 20,
			cp_free = 0,
			tutorial_seq = 13,
			captain_uid = userId,
			captain_bid = BaseData.StartCaptainId,
			// SHOP group: no paid cp, no birthday given yet
			cp_buy = 0,
			birthday = string.Empty,
		};
		byAccount[player.account_id] = player;
		Save();
		return player;
	}

	public void Save()
	{
		System.IO.File.WriteAllText(File, JsonSerializer.Serialize(byAccount, new JsonSerializerOptions { WriteIndented = true }));
	}
}

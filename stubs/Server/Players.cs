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
	// units and pilots group (stubs/Server/Units.cs)
	public List<OwnedCard> cards { get; set; }
	public List<OwnedParty> parties { get; set; }
	public int main_party { get; set; }
	public List<OwnedPilotChip> pilot_chips { get; set; }
	public List<OwnedParts> parts { get; set; }
	public long next_uid { get; set; }

	// QUESTS group: the story quests cleared (status 1 in the quest list) and those started but not
	// cleared (status 0); the quest after the last cleared one is open (status -1).
	public List<int> cleared_quests { get; set; } = new List<int>();
	public List<int> played_quests { get; set; } = new List<int>();

	// Friends (Friends.cs): the code other players search by, when the player was last seen in the
	// menus, the user ids of its friends, of the players it asked, and of the players who asked it
	// and whose requests it has not yet seen.
	public int friend_code { get; set; }
	public long last_play { get; set; }
	public List<int> friends { get; set; } = new List<int>();
	public List<int> offers_sent { get; set; } = new List<int>();
	public List<int> offers_new { get; set; } = new List<int>();
	// Chat (Friends.cs): the room joined (-1: none), the lines written, the players reported
	public int chat_room { get; set; } = -1;
	public List<ChatLine> chat_lines { get; set; } = new List<ChatLine>();
	public List<int> chat_blacklist { get; set; } = new List<int>();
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
			// units and pilots group: unit and reinforce cards, the parties, pilot chips and parts
			cards = Units.StartingCards(),
			parties = Units.StartingParties(),
			main_party = 0,
			pilot_chips = Units.StartingPilotChips(),
			parts = Units.StartingParts(),
			next_uid = 1000,
			// QUESTS group: past the tutorial's quests (episode 1) and the whole of episode 2
			cleared_quests = new List<int> { 15100001, 15100002, 15100003, 15100004, 15100005 },
			// Friends: a nine-digit friend code made from the user id
			friend_code = 100000000 + userId * 7919,
		};
		byAccount[player.account_id] = player;
		Save();
		return player;
	}

	// Friends: every player, and the player of a user id
	public IEnumerable<Player> All
	{
		get { return byAccount.Values; }
	}

	public Player ByUserId(int userId)
	{
		foreach (Player player in byAccount.Values)
		{
			if (player.user_id == userId)
			{
				return player;
			}
		}
		return null;
	}

	public void Save()
	{
		System.IO.File.WriteAllText(File, JsonSerializer.Serialize(byAccount, new JsonSerializerOptions { WriteIndented = true }));
	}
}

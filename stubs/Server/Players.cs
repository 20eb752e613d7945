// The game server's stand-in: the players it knows, kept in a JSON file so that a second start of the
// game finds the saved player. Only what the boot flow's calls read or change is kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
	public List<int> album { get; set; }
	// the album titles whose reward was given (Units.AlbumRewards)
	public List<int> album_rewards { get; set; } = new List<int>();
	public List<OwnedVParts> vparts { get; set; }
	// the player's helper units, main and sub, that other players borrow (0: none chosen; the main
	// then is the main party's leader)
	public long helper_main { get; set; }
	public long helper_sub { get; set; }

	// QUESTS group: the story quests cleared (status 1 in the quest list) and those started but not
	// cleared (status 0); the quest after the last cleared one is open (status -1).
	public List<int> cleared_quests { get; set; } = new List<int>();
	public List<int> played_quests { get; set; } = new List<int>();
	// the day (yyyymmdd) of the sorties and stamina counted for the daily status missions, and the
	// status missions whose reward was received
	public int mission_day { get; set; }
	public int day_sorties { get; set; }
	public int day_stamina { get; set; }
	public List<int> missions_received { get; set; } = new List<int>();
	// when (unix seconds) the stamina last changed below its ceiling, from which it recovers one
	// point every Quests.StaminaSeconds
	public long st_at { get; set; }

	// ITEMS group: the items owned (ItemDef id -> count; money is the gold item, medals the arena
	// medal item) and the released contents whose notice the player has seen.
	public Dictionary<int, int> items { get; set; }
	public List<int> cont_rel_seen { get; set; }
	// the presents in its box and those received from it
	public List<Present> presents { get; set; }
	public List<Present> present_history { get; set; }
	// goods bought in the shop (shop id -> count)
	public Dictionary<int, int> shop_bought { get; set; }
	// the items held with a time limit (item id -> the end time of each, seconds)
	public Dictionary<int, List<long>> item_limits { get; set; }
	// MYPAGE group: the ids of the my page banners the player tapped, in order (game/BannerLog.do)
	public List<int> banner_log { get; set; } = new List<int>();

	// Account and options (Options.cs): the push switches of the system options, key -> 0/1
	public Dictionary<string, int> push_options { get; set; }
	// the digest of the account transfer's password (none until the player registers one)
	public string transfer_password { get; set; }
	// the profile (the friend screen's profile tab): the icon chosen (a master id, 0: none yet, then the
	// main helper unit's), its kind (MainHelperSettingConnector: 0 unit, 1 ship, 2 support, 3 reinforce
	// card, 4 pilot) and the comment
	public int profile_bid { get; set; }
	public int profile_type { get; set; }
	public string profile_comment { get; set; } = "";
	// the emblems the player has won (emblem id -> when, unix seconds) and the one it wears (0: none)
	public Dictionary<int, long> emblems { get; set; } = new Dictionary<int, long>();
	public int emblem_id { get; set; }
	// the emblems the emblem list (EmblemList) has sent: a won one not among them is new (none for a
	// player saved before they were kept, whose won emblems are then new until the list is sent)
	public List<int> emblems_listed { get; set; } = new List<int>();
	// Friends (Friends.cs): the code other players search by, when the player was last seen (the
	// chat's entry on my page), the user ids of its friends, of the players it asked, and of the
	// players who asked it and whose requests it has not yet seen.
	public int friend_code { get; set; }
	public long last_play { get; set; }
	public List<int> friends { get; set; } = new List<int>();
	public List<int> offers_sent { get; set; } = new List<int>();
	public List<int> offers_new { get; set; } = new List<int>();
	// Chat (Friends.cs): the room joined (-1: none), the lines written, the players reported
	public int chat_room { get; set; } = -1;
	public List<ChatLine> chat_lines { get; set; } = new List<ChatLine>();
	public List<int> chat_blacklist { get; set; } = new List<int>();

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

	// GASHA group (stubs/Server/Gasha.cs): the step each step-up group is at (sgid -> steps drawn in
	// the round), the draws made (gasha id -> count), and when the player's pickup offer ends.
	public Dictionary<int, int> gasha_steps { get; set; } = new Dictionary<int, int>();
	public Dictionary<int, int> gasha_draws { get; set; } = new Dictionary<int, int>();
	public long gasha_pickup_end { get; set; }

	// TRADERS group: how many times the player has traded each trader offer (offer id -> times)
	public Dictionary<int, int> trader_bought { get; set; } = new Dictionary<int, int>();
	// the matrix trader's V-parts lineup: its round, the day it was drawn for (days since 1970) and
	// the offers of the round traded (Traders.VPartsLineup)
	public int vparts_round { get; set; }
	public int vparts_day { get; set; }
	public List<int> vparts_traded { get; set; } = new List<int>();
	// the matrix trader's ships: the level of each ship traded for (captain id -> level)
	public Dictionary<int, int> ship_levels { get; set; } = new Dictionary<int, int>();
	// the ships the player has locked (their uniq ids, Traders.ShipUid)
	public List<long> ship_locks { get; set; } = new List<long>();

	// GUILD group (stubs/Server/Guild.cs): the id of the player's guild (0: none)
	public int guild_id { get; set; }
	// the guild battle started (GuildArenaMatchPlay) and not yet ended (its log id, 0 none), and the
	// guild battles the player fought or that were fought against it (as the arena log)
	public long guild_match { get; set; }
	public List<ArenaLog> guild_log { get; set; } = new List<ArenaLog>();
	// the player's and the other's parties that the guild battle's start sent, for its log (none: not kept)
	public ArenaParty[] guild_match_parties { get; set; }
	// EVENTS group (stubs/Server/Events.cs): the player's points and chips of the running events
	public int touha_pt { get; set; }
	public int touha_chip { get; set; }
	public int raid_pt { get; set; }
	public int raid_chip { get; set; }
	// the raid bosses whose defeat rewards the player received
	public List<long> raid_received { get; set; } = new List<long>();
	// the raid bosses the player found (Events.RaidAppear after a won quest)
	public List<long> raid_found { get; set; } = new List<long>();
	// the raid's battle points (of Events.BpMax; one at the start) that a raid attack uses, and when
	// (unix seconds) they last changed below the ceiling, from which they recover (Events.BpSeconds)
	public int bp { get; set; } = 1;
	public long bp_at { get; set; }
	// the damage the player dealt to each raid boss in its lost raid battles (boss id -> damage), the
	// boss of the raid battle last started (RaidPlay; 0: none), and the help asked on its bosses (boss id
	// -> the user ids asked; the help requests' count)
	public Dictionary<long, int> raid_damage { get; set; } = new Dictionary<long, int>();
	public long raid_playing { get; set; }
	public Dictionary<long, List<int>> raid_help { get; set; } = new Dictionary<long, List<int>>();
	public Dictionary<long, int> raid_help_count { get; set; } = new Dictionary<long, int>();
	// the defeat event (Gekitai in Events.cs): the enemy (detail id) entered (0: none); by enemy the
	// damage dealt, the battles, the points and the best points of one battle; the units lost (card uid)
	public int gekitai_entry { get; set; }
	public Dictionary<int, long> gekitai_damage { get; set; } = new Dictionary<int, long>();
	public Dictionary<int, int> gekitai_tries { get; set; } = new Dictionary<int, int>();
	public Dictionary<int, long> gekitai_pt { get; set; } = new Dictionary<int, long>();
	public Dictionary<int, int> gekitai_pt_max { get; set; } = new Dictionary<int, int>();
	public Dictionary<long, GekitaiLost> gekitai_lost { get; set; } = new Dictionary<long, GekitaiLost>();

	// MULTI group (stubs/Server/Multi.cs): the multi room (seniki) the player entered (0: none) and the ship (captain id) taken in it
	public long multi_seniki { get; set; }
	public int multi_captain { get; set; }
	// the ship's chip on the room's field, the move points (mp) as of multi_mp_at, the multi points won,
	// and the treasure chips and enemies the player has found (MultiSearch)
	public int multi_x { get; set; }
	public int multi_y { get; set; }
	public int multi_mp { get; set; }
	public long multi_mp_at { get; set; }
	public long multi_pt { get; set; }
	public List<int> multi_treasure { get; set; } = new List<int>();
	public List<long> multi_enemies { get; set; } = new List<long>();
	// the enemies the player has defeated (MultiBattleResult): gone from the field, not found again
	public List<long> multi_defeated { get; set; } = new List<long>();
	// the damage of each of the player's battles with its room's bosses, by boss (MultiBattleResult's boss_dmg),
	// and the bosses whose appearance (MultiField's status 2) and whose end (status 4, its boss_result) it was sent
	public Dictionary<long, List<long>> multi_boss_attacks { get; set; } = new Dictionary<long, List<long>>();
	// the damage of the player's unit's help in the room's members' battles with the bosses, by boss (assist_dmg)
	public Dictionary<long, List<long>> multi_boss_assists { get; set; } = new Dictionary<long, List<long>>();
	public List<long> multi_boss_seen { get; set; } = new List<long>();
	public List<long> multi_boss_done { get; set; } = new List<long>();
	// the names of the room's members whose battles the player's unit helped, until its next field (MultiField's assist_result)
	public List<string> multi_assisted_by { get; set; } = new List<string>();
	// the day (yyyymmdd) of the player's escapes from a room (MultiSenikiEscape) and how many that day
	public int multi_escape_day { get; set; }
	public int multi_escapes { get; set; }

	// PVP group (stubs/Server/PvP.cs): the arena points, stamina, wins in a row (and the most), the
	// best rank and points reached, the arena log, and the attack and defense parties (id 1, 2)
	public int arena_pt { get; set; }
	public int arena_ep { get; set; }
	public int arena_wins { get; set; }
	public int arena_wins_max { get; set; }
	// when the last match was won (unix seconds), the start of its streak bonus's time
	public long arena_win_at { get; set; }
	public int arena_best_rank { get; set; }
	public int arena_best_pt { get; set; }
	public List<ArenaLog> arena_log { get; set; } = new List<ArenaLog>();
	public List<ArenaParty> arena_parties { get; set; } = new List<ArenaParty>();
	// the log id of the arena match started (ArenaMatchPlay) and not yet ended, 0 none
	public long arena_match { get; set; }
	// the player's and the other's parties that the match's start sent, for its log (none: not kept)
	public ArenaParty[] arena_match_parties { get; set; }
	// where the arena's match list starts among the other players (PvP.MatchList; a reload moves it on)
	public int arena_draw { get; set; }
	// when the arena stamina last counted up (unix seconds; as st_at), and the rival (team id) whose
	// battle was started (ArenaRivalPlay) and not yet ended, 0 none
	public long arena_ep_at { get; set; }
	public int arena_rival { get; set; }
	// the rookie tournament (PvP.Rookie): when the player first came to the arena (unix seconds, 0 not
	// yet), the matches it won in it, and 1 once the arena top has told its end
	public long arena_rookie_at { get; set; }
	public int arena_rookie_wins { get; set; }
	public int arena_rookie_told { get; set; }
	// the arena's week: the end (unix seconds, PvP.WeekEnd) of the week the points count for (0 not
	// yet), and the rank, place and points the last ended week closed with
	public long arena_week { get; set; }
	public int arena_last_rank { get; set; }
	public int arena_last_ranking { get; set; }
	public int arena_last_pt { get; set; }
	// the arena rank the player's last arena top showed (0 none yet)
	public int arena_seen_rank { get; set; }

	// BATTLE (stubs/Server/Quests.cs, QuestBattle): the best rank won in each quest (quest id -> 1 C ... 4 S)
	public Dictionary<int, int> quest_ranks { get; set; } = new Dictionary<int, int>();
	// the drops (quest_drop slots 1-4) taken in each quest (quest id -> slots), the quest list's marks
	public Dictionary<int, List<int>> quest_drops { get; set; } = new Dictionary<int, List<int>>();
	// the unit quests open to the player (the story_id of their quest_unit rows), as of its last result
	public List<int> unit_quests { get; set; } = new List<int>();
}

public class Players
{
	public readonly string File;
	private readonly Dictionary<string, Player> byAccount;
	// GUILD group: the guilds, saved in the same file under the key "guilds" beside the players
	public List<Guild> Guilds = new List<Guild>();
	private const string GuildsKey = "guilds";

	public Players(string file)
	{
		File = file;
		byAccount = new Dictionary<string, Player>();
		if (System.IO.File.Exists(file))
		{
			foreach (KeyValuePair<string, JsonElement> entry in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(file)))
			{
				if (entry.Key == GuildsKey)
				{
					Guilds = entry.Value.Deserialize<List<Guild>>();
				}
				else
				{
					byAccount[entry.Key] = entry.Value.Deserialize<Player>();
				}
			}
		}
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

	// A new player: at the rank that opens the game's menus (Items.StartRank), full stamina, the starting captain (level 1) as the main party's captain,
	// and at the tutorial's first step (0: the game's TutorialManager starts it after the title).
	public Player Add(string uuid)
	{
		int userId = byAccount.Count + 1;
		// its cards' ids are its own, no other player's: each player numbers them in a block of a
		// million (Player1 from 101, Player2 from 1000101, ...)
		long first = (userId - 1) * 1000000L;
		Player player = new Player
		{
			account_id = (1000000000 + userId).ToString(),
			user_id = userId,
			uuid = uuid,
			name = "Player" + userId,
			rank = Items.StartRank,
			exp = (Items.StartRank - 1) * 100,
			st = 20,
			st_max = 20,
			cp_free = 150,
			tutorial_seq = 0,
			captain_uid = userId,
			captain_bid = BaseData.StartCaptainId,
			// units and pilots group: unit and reinforce cards, the parties, pilot chips and parts
			cards = Units.StartingCards(first),
			parties = Units.StartingParties(first),
			main_party = 0,
			pilot_chips = Units.StartingPilotChips(first),
			parts = Units.StartingParts(),
			vparts = Units.StartingVParts(),
			next_uid = first + 1000,
			// QUESTS group: past the tutorial's quests (episode 1) and the whole of episode 2
			cleared_quests = new List<int> { 15100001, 15100002, 15100003, 15100004, 15100005 },
			// ITEMS group: money, medals, stamina and other potions, materials, energy, fragments
			// and a ticket; the release notices of what its rank opens are seen
			items = new Dictionary<int, int>
			{
				{ Items.Gold, 50000 }, { Items.ArenaMedal, 300 }, { 1, 5 }, { 2, 3 }, { PvP.PotEp, 2 }, { MyPage.FriendCoin, 1200 }, { Items.Ring, 20 },
				{ 101, 10 }, { 102, 6 }, { 103, 3 }, { 501, 8 }, { 504, 4 }, { 601, 3 }, { 606, 1 }, { 10000, 2 },
				// UNITS group: remodel material for the unit reinforcement
				{ Units.MaterialRemodel, 1000 },
				// TRADERS group: pilot chip tickets for the chip trader's pilot parts tab
				{ 34, 3 },
			},
			cont_rel_seen = Items.ReleasedUpTo(Items.StartRank),
			presents = Items.StartingPresents(),
			present_history = new List<Present>(),
			item_limits = Items.StartingItemLimits(),
			// Friends: a nine-digit friend code made from the user id
			friend_code = 100000000 + userId * 7919,
			// Options: the emblems a new pilot wins (Options.StartingEmblems)
			emblems = Options.StartingEmblems(),
			// SHOP group: no paid cp, no birthday given yet
			cp_buy = 0,
			birthday = string.Empty,
			// GASHA group: a pickup offer that runs for three days from registering
			gasha_pickup_end = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + Gasha.PickupSeconds,
			// EVENTS group: a start in each running event
			touha_pt = Events.StartPoints,
			touha_chip = Events.StartChips,
			raid_pt = Events.StartPoints,
			raid_chip = Events.StartChips,
			// PVP group: a full arena stamina, no points yet
			arena_ep = PvP.EpMax,
		};
		byAccount[player.account_id] = player;
		Save();
		return player;
	}

	// The player gains exp: it reaches the rank its exp reaches in the rank table (BaseData.RankExp, up
	// to BaseData.MaxRank) with that rank's stamina ceiling, and a rank up fills its stamina (the
	// result screen's RESULT_STAMINA_RECOVERY).
	public static void AddExp(Player player, int exp)
	{
		player.exp += exp;
		int rank = player.rank;
		while (rank < BaseData.MaxRank && player.exp >= BaseData.RankExp(rank + 1))
		{
			rank++;
		}
		if (rank > player.rank)
		{
			player.rank = rank;
			player.st_max = BaseData.RankStamina(rank);
			player.st = Math.Max(player.st, player.st_max);
			player.st_at = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}
	}

	// Friends: every player, and the player of a user id
	public IEnumerable<Player> All
	{
		get { return byAccount.Values; }
	}

	// every player but this one, in the order they registered
	public IEnumerable<Player> Others(Player player)
	{
		return byAccount.Values.Where(other => other.user_id != player.user_id).OrderBy(other => other.user_id);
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
		Dictionary<string, object> saved = byAccount.ToDictionary(entry => entry.Key, entry => (object)entry.Value);
		if (Guilds.Count > 0)
		{
			saved[GuildsKey] = Guilds;
		}
		System.IO.File.WriteAllText(File, JsonSerializer.Serialize(saved, new JsonSerializerOptions { WriteIndented = true }));
	}
}

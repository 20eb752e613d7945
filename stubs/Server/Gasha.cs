// The game server's stand-in: the gasha group. The gasha lineups the stand-in holds (Rows: the
// SSvGachaList fields the menu reads, and the unit ids of basedata.json's unit table each one draws
// from), the menu's top list (Gacha.do), a lineup (GachaList.do), a draw (GachaExec.do) that picks
// the cards by their rarity's rate with a random generator, spends the cost (cp_free, the paid
// cp_buy, or an item of Player.items: tickets, friend coins) and adds the cards to Player.cards (the
// consumable list the menu reads its ticket counts from, InventoryConsumeList.do, is answered by Items.cs). The player's
// step-up progress, draw counts and pickup offer are kept in Player.gasha_*. The tutorial's first draw
// (GachaDef.TUTORIAL) is the only one shown while the player is at the tutorial's gasha step.
// The premium group's cp draws carry bonuses (omake), put into the player's present box.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class Gasha
{
	// GameDef.GACHA_TYPE_* (the menu's tabs) and GACHA_POINT_TYPE_* (what a draw costs)
	private const int TabFriend = 1, TabLimited = 2, TabEvent = 3, TabPaid = 4, TabPickup = 5;
	private const int CostItem = 2, CostCp = 3, CostCpPaid = 5;
	// ItemDef ids of the costs: friend coins and the bonus ticket (item table of basedata.json)
	private const int FriendCoin = 11, BonusTicket = 10000;
	// The answers the game's draw checks by number (GashaMenuPanel.ErrorHandler_RequestGashaDraw)
	private const int ResShortCp = 10003, ResShortItem = 40012;
	// How long a new player's pickup offer runs
	public const long PickupSeconds = 3 * 24 * 3600;

	private class Row
	{
		public int id, type, ggid, pri1, pri2, g1_type, g1_id, g1_num, card_num, sgid, sg_cnt;
		public string name, image;
		public int[] lineup;
		// the draw carries the bonuses below
		public bool omake;
	}

	// A bonus group (SSvOmakeGroup): its prize (an item of basedata.json's item table and its count)
	// and its weight among the list's groups (sent as its rate in percent)
	private class Bonus
	{
		public int group, weight, item, num;
	}

	// The bonuses (SSvGachaList.omake_*): each card drawn brings the confirmed bonus (omake_list_cnt)
	// and one lottery (omake_list_rate) that wins at BonusRate percent a group picked by its weight,
	// for the first BonusLimit draws of the group's bonus draws (omake_limit); the menu's badge
	// shows how many of them are left (count_bonus_remain).
	private const int BonusLimit = 5, BonusRate = 20;
	private static readonly Bonus[] BonusConfirmed = { new Bonus { group = 1, weight = 100, item = 1, num = 1 } };
	private static readonly Bonus[] BonusChance = { new Bonus { group = 1, weight = 80, item = 101, num = 2 }, new Bonus { group = 2, weight = 20, item = 20, num = 1 } };

	// pri2 0 is the group's main draw (the menu's right cursor slot), 1 its second (left slot), a
	// higher one an item draw of the group's ticket window (m_btnTicket); a step-up group (sgid) has
	// one draw a step (sg_cnt 1, 2, 3). The paid tab (TabPaid) lists the draws that Gacha.do's
	// sakaba rows name, drawn in paid cp only.
	private static readonly Row[] Rows =
	{
		new Row { id = 2000101, name = "Premium Single", image = "premium", type = TabLimited, ggid = 100, pri1 = 1, pri2 = 0, g1_type = CostCp, g1_num = 50, card_num = 1, omake = true, lineup = new[] { 10000001, 10000002, 10000003, 10000004, 10000005 } },
		new Row { id = 2000102, name = "Premium x10", image = "premium", type = TabLimited, ggid = 100, pri1 = 1, pri2 = 1, g1_type = CostCp, g1_num = 450, card_num = 10, omake = true, lineup = new[] { 10000001, 10000002, 10000003, 10000004, 10000005 } },
		new Row { id = 2000103, name = "Premium Ticket", image = "premium", type = TabLimited, ggid = 100, pri1 = 1, pri2 = 2, g1_type = CostItem, g1_id = BonusTicket, g1_num = 1, card_num = 1, lineup = new[] { 10000001, 10000002, 10000003, 10000004, 10000005 } },
		new Row { id = 2000111, name = "Step 1", image = "stepup", type = TabLimited, ggid = 110, pri1 = 2, pri2 = 0, g1_type = CostCp, g1_num = 30, card_num = 2, sgid = 1, sg_cnt = 1, lineup = new[] { 10000002, 10000003, 10000004, 10000006 } },
		new Row { id = 2000112, name = "Step 2", image = "stepup", type = TabLimited, ggid = 110, pri1 = 2, pri2 = 1, g1_type = CostCp, g1_num = 60, card_num = 3, sgid = 1, sg_cnt = 2, lineup = new[] { 10000002, 10000003, 10000004, 10000005, 10000006 } },
		new Row { id = 2000113, name = "Step 3", image = "stepup", type = TabLimited, ggid = 110, pri1 = 2, pri2 = 2, g1_type = CostCp, g1_num = 90, card_num = 5, sgid = 1, sg_cnt = 3, lineup = new[] { 10000003, 10000004, 10000005, 10000006 } },
		new Row { id = 2000201, name = "Friend Single", image = "friend", type = TabFriend, ggid = 200, pri1 = 1, pri2 = 0, g1_type = CostItem, g1_id = FriendCoin, g1_num = 200, card_num = 1, lineup = new[] { 10000001, 10000002, 10000003 } },
		new Row { id = 2000202, name = "Friend x10", image = "friend", type = TabFriend, ggid = 200, pri1 = 1, pri2 = 1, g1_type = CostItem, g1_id = FriendCoin, g1_num = 2000, card_num = 10, lineup = new[] { 10000001, 10000002, 10000003 } },
		new Row { id = 2000301, name = "Bonus Ticket", image = "ticket", type = TabEvent, ggid = 300, pri1 = 1, pri2 = 0, g1_type = CostItem, g1_id = BonusTicket, g1_num = 1, card_num = 1, lineup = new[] { 10000003, 10000004, 10000005 } },
		new Row { id = 2000401, name = "Paid Single", image = "paid", type = TabPaid, ggid = 400, pri1 = 1, pri2 = 0, g1_type = CostCpPaid, g1_num = 30, card_num = 1, lineup = new[] { 10000003, 10000004, 10000005, 10000006 } },
		new Row { id = 2000501, name = "Pickup Single", image = "pickup", type = TabPickup, ggid = 500, pri1 = 1, pri2 = 0, g1_type = CostCp, g1_num = 40, card_num = 1, lineup = new[] { 10000004, 10000005, 10000006 } },
		new Row { id = 2000502, name = "Pickup x5", image = "pickup", type = TabPickup, ggid = 500, pri1 = 1, pri2 = 1, g1_type = CostCp, g1_num = 200, card_num = 5, lineup = new[] { 10000004, 10000005, 10000006 } },
		// the third limited group: one unit, the Scout Ace (ss 1, the Scout's sell group), so that a player
		// holding a Scout at limit break 4 is offered its sale for SS chips after the draw
		new Row { id = 2000121, name = "Ace Single", image = "ace", type = TabLimited, ggid = 120, pri1 = 3, pri2 = 0, g1_type = CostCp, g1_num = 50, card_num = 1, lineup = new[] { 10000007 } },
		// the tutorial's first draw (GachaDef.TUTORIAL, the draw TutorialGashaMain marks): free, one card of
		// a lineup of one unit, shown alone while the player is at the tutorial's gasha step
		new Row { id = TutorialGasha, name = "First Gasha", image = "first", type = TabLimited, ggid = 10, pri1 = 1, pri2 = 0, g1_type = CostCp, g1_num = 0, card_num = 1, lineup = new[] { 10000006 } },
	};

	// GachaDef.TUTORIAL and the tutorial step it is drawn at (TutorialDef.TUTORIAL_STEP_GASHA)
	private const int TutorialGasha = 2000000, TutorialGashaStep = 10;

	// The pickup group's featured unit (SSvGachaPickup.bid)
	private const int PickupUnit = 10000006;

	private static readonly Random Rng = new Random();

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/Gacha.do":
			return Top(player);
		case "game/GachaList.do":
			return Lineup(GameCalls.Number(form, "gacha_id"));
		case "game/GachaExec.do":
			return Exec(player, GameCalls.Number(form, "gacha_id"), players);
		case "game/GachaProbability.do":
			return Probability(player, GameCalls.Number(form, "gacha_id"));
		}
		return null;
	}

	// GameHomeResponse.p_list: the player's pickup offer while it runs (gg_id, seconds left).
	public static object[] PickupOffers(Player player)
	{
		long left = player.gasha_pickup_end - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		if (left <= 0)
		{
			return new object[0];
		}
		return new object[] { new Dictionary<string, object> { { "gg_id", Rows.First(row => row.type == TabPickup).ggid }, { "rg_time", left } } };
	}

	private static int Count(Dictionary<int, int> counts, int key)
	{
		int value;
		return counts != null && counts.TryGetValue(key, out value) ? value : 0;
	}

	private static JsonElement Unit(int id)
	{
		return BaseData.Table("unit").First(row => row.GetProperty("id").GetInt32() == id);
	}

	// A unit's draw weight from its rarity: the rarer, the less often.
	private static int Weight(int unit)
	{
		int[] weights = { 0, 40, 30, 15, 10, 5 };
		int rarity = Unit(unit).GetProperty("rarity").GetInt32();
		return rarity > 0 && rarity < weights.Length ? weights[rarity] : 1;
	}

	private static bool Shown(Player player, Row row)
	{
		return (row.id == TutorialGasha) == (player.tutorial_seq == TutorialGashaStep) && (row.type != TabPickup || PickupOffers(player).Length > 0);
	}

	// GameGachaResponse: every draw shown to this player with its step and draw count, the player's
	// cp, the step-up descriptions and the pickup's featured unit.
	private static Dictionary<string, object> Top(Player player)
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["cp"] = player.cp_free + player.cp_buy;
		reply["cp_buy"] = player.cp_buy;
		reply["coin_n"] = Count(player.items, FriendCoin);
		List<object> list = new List<object>();
		foreach (Row row in Rows.Where(row => Shown(player, row)))
		{
			list.Add(new Dictionary<string, object>
			{
				{ "id", row.id }, { "name", row.name }, { "image", row.image }, { "pri1", row.pri1 }, { "pri2", row.pri2 },
				{ "g1_type", row.g1_type }, { "g1_id", row.g1_id }, { "g1_num", row.g1_num }, { "card_num", row.card_num },
				{ "start", now - 3600 }, { "end", row.type == TabPickup ? player.gasha_pickup_end : 0 }, { "ggid", row.ggid },
				{ "omake_cnt", row.omake ? row.card_num : 0 }, { "omake_rate", row.omake ? BonusRate : 0 }, { "omake_rate_cnt", row.omake ? row.card_num : 0 },
				{ "omake_limit", row.omake ? BonusLimit : 0 },
				{ "omake_cnt_desc", row.omake ? "Each card drawn brings " + Prizes(BonusConfirmed) + ", for the group's first " + BonusLimit + " draws." : "" },
				{ "omake_rate_desc", row.omake ? "Each card drawn has a " + BonusRate + "% chance of " + Prizes(BonusChance) + ", for the group's first " + BonusLimit + " draws." : "" },
				{ "omake_list_cnt", row.omake ? Groups(BonusConfirmed) : new object[0] }, { "omake_list_rate", row.omake ? Groups(BonusChance) : new object[0] },
				{ "sgid", row.sgid }, { "sg_cnt", row.sg_cnt }, { "sg_now", Count(player.gasha_steps, row.sgid) },
				{ "type", row.type }, { "r_time", row.type == TabPickup ? player.gasha_pickup_end - now : 0 },
				// every draw but the tutorial's shows its rates button (GameGachaProbability.do)
				{ "prob", row.id == TutorialGasha ? 0 : 1 },
			});
		}
		reply["list"] = list.ToArray();
		reply["gacha_cnt"] = Rows.Where(row => Count(player.gasha_draws, row.id) > 0)
			.Select(row => (object)new Dictionary<string, object> { { "id", row.id }, { "cnt", Count(player.gasha_draws, row.id) } }).ToArray();
		reply["pickup"] = Rows.Where(row => row.type == TabPickup && row.pri2 == 0)
			.Select(row => (object)new Dictionary<string, object> { { "gid", row.id }, { "type", row.type }, { "bid", PickupUnit }, { "cnt", 1 }, { "str", "" } }).ToArray();
		reply["sakaba"] = Rows.Where(row => row.type == TabPaid && Shown(player, row)).GroupBy(row => row.ggid)
			.Select(group => (object)new Dictionary<string, object> { { "id", group.Key }, { "name", group.First().image }, { "ids", group.Select(row => row.id).ToArray() } }).ToArray();
		reply["gacha_c"] = new object[0];
		reply["count_bonus_remain"] = Rows.Where(row => row.omake && Shown(player, row)).GroupBy(row => row.ggid)
			.Select(group => (object)new Dictionary<string, object> { { "gg_id", group.Key }, { "cnt", BonusLeft(player, group.First()) }, { "type", group.First().type } }).ToArray();
		reply["stepup_info"] = Rows.Where(row => row.sgid > 0).GroupBy(row => row.sgid).Select(steps => (object)new Dictionary<string, object>
		{
			{ "sgid", steps.Key }, { "url", "" }, { "is_no_bonus", 0 },
			{ "note", "Each step draws from its own lineup; after the last step the steps start again." },
			{ "step_info", steps.OrderBy(row => row.sg_cnt).Select(row => (object)new Dictionary<string, object>
				{
					{ "need_type", row.g1_type }, { "need_item_id", row.g1_id }, { "need_num", row.g1_num },
					{ "unit_num", row.card_num.ToString() }, { "ssr_rate", Rate(row).ToString() + "%" }, { "bonus", "" },
				}).ToArray() },
		}).ToArray();
		return reply;
	}

	// The bonus draws of this row's group that still carry the bonuses (none for a row without).
	private static int BonusLeft(Player player, Row row)
	{
		return row.omake ? Math.Max(0, BonusLimit - Rows.Where(other => other.ggid == row.ggid && other.omake).Sum(other => Count(player.gasha_draws, other.id))) : 0;
	}

	private static string ItemName(int id)
	{
		return BaseData.Table("item").First(item => item.GetProperty("id").GetInt32() == id).GetProperty("name").GetString();
	}

	// A bonus prize as SSvOmakeList: an item (the present box's prize type), its count and name.
	private static Dictionary<string, object> Prize(int item, int num)
	{
		return new Dictionary<string, object> { { "type", Items.PrizeItem }, { "pid", item }, { "num", num }, { "name", ItemName(item) } };
	}

	// A bonus list as SSvOmakeGroup rows: with more than one group, each one's chance.
	private static object[] Groups(Bonus[] groups)
	{
		int all = groups.Sum(group => group.weight);
		return groups.Select(group => (object)new Dictionary<string, object>
		{
			{ "group", group.group }, { "rate", groups.Length > 1 ? (group.weight * 100 / all) + "%" : "" },
			{ "prize", new object[] { Prize(group.item, group.num) } },
		}).ToArray();
	}

	private static string Prizes(Bonus[] groups)
	{
		return string.Join(" or ", groups.Select(group => group.num + " " + ItemName(group.item)));
	}

	private static Bonus Pick(Bonus[] groups)
	{
		int pick = Rng.Next(groups.Sum(group => group.weight));
		return groups.First(group => (pick -= group.weight) < 0);
	}

	// The chance in percent that a draw of this row gives a unit of the lineup's top rarity.
	private static int Rate(Row row)
	{
		int top = row.lineup.Max(unit => Unit(unit).GetProperty("rarity").GetInt32());
		int all = row.lineup.Sum(Weight);
		return row.lineup.Where(unit => Unit(unit).GetProperty("rarity").GetInt32() == top).Sum(Weight) * 100 / all;
	}

	// GameGachaListResponse: the units a draw can give.
	private static Dictionary<string, object> Lineup(int id)
	{
		Row row = Rows.FirstOrDefault(candidate => candidate.id == id);
		if (row == null)
		{
			return GameCalls.Error("no such gasha");
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["ids"] = row.lineup;
		reply["items"] = new object[0];
		return reply;
	}

	// GameGachaExecResponse: one press of a draw button.
	private static Dictionary<string, object> Exec(Player player, int id, Players players)
	{
		Row row = Rows.FirstOrDefault(candidate => candidate.id == id);
		if (row == null || !Shown(player, row))
		{
			return GameCalls.Error("no such gasha");
		}
		if (row.sgid > 0 && row.sg_cnt != Count(player.gasha_steps, row.sgid) + 1)
		{
			return GameCalls.Error("not this step");
		}
		if ((row.g1_type == CostCp && player.cp_free + player.cp_buy < row.g1_num) || (row.g1_type == CostCpPaid && player.cp_buy < row.g1_num))
		{
			return new Dictionary<string, object> { { "res", ResShortCp }, { "msg", "not enough cp" } };
		}
		if (row.g1_type == CostItem && Count(player.items, row.g1_id) < row.g1_num)
		{
			return new Dictionary<string, object> { { "res", ResShortItem }, { "msg", "not enough items" } };
		}
		if (player.cards.Count + row.card_num > Units.CardMax)
		{
			return GameCalls.Error("too many cards");
		}

		if (row.g1_type == CostCp)
		{
			// cp draws spend the free cp first, then the paid (the menu's own check counts both)
			int free = Math.Min(player.cp_free, row.g1_num);
			player.cp_free -= free;
			player.cp_buy -= row.g1_num - free;
		}
		else if (row.g1_type == CostCpPaid)
		{
			player.cp_buy -= row.g1_num;
		}
		else
		{
			player.items[row.g1_id] -= row.g1_num;
		}

		int total = row.lineup.Sum(Weight);
		List<object> cards = new List<object>();
		List<object> prizes = new List<object>();
		for (int i = 0; i < row.card_num; i++)
		{
			int pick = Rng.Next(total);
			int bid = row.lineup.First(unit => (pick -= Weight(unit)) < 0);
			bool isNew = !player.cards.Any(card => card.type == Units.CardTypeUnit && card.bid == bid);
			OwnedCard drawn = new OwnedCard { uniq_id = player.next_uid++, type = Units.CardTypeUnit, bid = bid };
			player.cards.Add(drawn);
			cards.Add(new Dictionary<string, object> { { "bid", bid }, { "uid", drawn.uniq_id }, { "type", Units.CardTypeUnit }, { "is_new", isNew ? 1 : 0 }, { "is_new_ps", 0 } });
			prizes.Add(new Dictionary<string, object> { { "idx", i }, { "p_type", Items.PrizeUnit }, { "p_id", bid }, { "p_num", 1 } });
		}

		// the bonuses of each card drawn, one present a prize item
		Dictionary<int, int> won = new Dictionary<int, int>();
		int bonusCards = BonusLeft(player, row) > 0 ? row.card_num : 0;
		for (int i = 0; i < bonusCards; i++)
		{
			List<Bonus> bonuses = new List<Bonus> { Pick(BonusConfirmed) };
			if (Rng.Next(100) < BonusRate)
			{
				bonuses.Add(Pick(BonusChance));
			}
			foreach (Bonus bonus in bonuses)
			{
				won[bonus.item] = (won.ContainsKey(bonus.item) ? won[bonus.item] : 0) + bonus.num;
			}
		}
		if (player.presents == null)
		{
			player.presents = new List<Present>();
		}
		long uid = player.presents.Concat(player.present_history ?? new List<Present>()).Select(present => present.uid).DefaultIfEmpty(0).Max();
		foreach (KeyValuePair<int, int> prize in won)
		{
			player.presents.Add(new Present { uid = ++uid, type = Items.PrizeItem, pid = prize.Key, num = prize.Value, text = row.name + " bonus" });
		}

		if (player.gasha_draws == null)
		{
			player.gasha_draws = new Dictionary<int, int>();
		}
		player.gasha_draws[row.id] = Count(player.gasha_draws, row.id) + 1;
		int next = 0;
		if (row.sgid > 0)
		{
			if (player.gasha_steps == null)
			{
				player.gasha_steps = new Dictionary<int, int>();
			}
			next = row.sg_cnt % Rows.Where(step => step.sgid == row.sgid).Max(step => step.sg_cnt);
			player.gasha_steps[row.sgid] = next;
		}
		players.Save();

		Dictionary<string, object> reply = GameCalls.Ok();
		// cp is the player's whole cp, free and paid (GashaMenuPanel keeps cp - cp_buy as the free)
		reply["cp"] = player.cp_free + player.cp_buy;
		reply["cp_buy"] = player.cp_buy;
		reply["item"] = row.g1_type == CostItem
			? new object[] { new Dictionary<string, object> { { "item_id", row.g1_id }, { "cnt", player.items[row.g1_id] } } }
			: new object[0];
		reply["get_cards"] = cards.ToArray();
		reply["get_prize"] = prizes.ToArray();
		reply["get_cards_pb"] = new object[0];
		reply["is_pb"] = 0;
		reply["offer"] = new object[0];
		reply["omake"] = won.Select(prize => (object)Prize(prize.Key, prize.Value)).ToArray();
		reply["count_bonus_remain"] = new Dictionary<string, object> { { "gg_id", row.ggid }, { "cnt", BonusLeft(player, row) }, { "type", row.type } };
		reply["sg_next"] = row.sgid > 0 ? next : -1;
		return reply;
	}

	// GameGachaProbabilityResponse: the rates of a draw shown to the player, from its lineup's draw
	// weights: one lineup (a_prob) for all of its cards, the chance of each rarity (ssr 5 to c 1) and
	// of each unit, in percent; for a step-up draw the step list (SSvGachaStepup: each step's draw id
	// and its step), one tab a step of the rate window, each asking for its own draw's rates.
	private static Dictionary<string, object> Probability(Player player, int id)
	{
		Row row = Rows.FirstOrDefault(candidate => candidate.id == id);
		if (row == null || !Shown(player, row))
		{
			return GameCalls.Error("no such gasha");
		}
		double total = row.lineup.Sum(Weight);
		Func<int, double> rarity = r => Math.Round(row.lineup.Where(unit => Unit(unit).GetProperty("rarity").GetInt32() == r).Sum(Weight) * 100 / total, 2);
		Dictionary<string, object> lineup = new Dictionary<string, object>
		{
			{ "num", row.card_num }, { "ssr", rarity(5) }, { "sr", rarity(4) }, { "r", rarity(3) }, { "uc", rarity(2) }, { "c", rarity(1) }, { "i", 0.0 },
			{ "unit", row.lineup.Select(unit => (object)new Dictionary<string, object> { { "id", unit }, { "prob", (Weight(unit) * 100 / total).ToString("0.00") + "%" } }).ToArray() },
			{ "item", new object[0] },
		};
		Dictionary<string, object> none = new Dictionary<string, object> { { "num", 0 }, { "unit", new object[0] }, { "item", new object[0] } };
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["a_prob"] = lineup;
		reply["b_prob"] = none;
		reply["c_prob"] = none;
		reply["bonus_prob"] = none;
		reply["bonus_count"] = 0;
		reply["list"] = Rows.Where(step => row.sgid > 0 && step.sgid == row.sgid).OrderBy(step => step.sg_cnt)
			.Select(step => (object)new Dictionary<string, object> { { "id", step.id }, { "seq", step.sg_cnt } }).ToArray();
		return reply;
	}
}

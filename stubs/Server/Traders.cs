// The traders' calls: the chip trader's lineups (rings, raid and event chips, pilot chip tickets, SS
// chips, unit tickets, gold) and their trades, the unit trader's ticket and SS chip trades, the
// matrix trader's materials, ships, parts and V-parts trade, and the medal trader's list and trade. The goods
// are the stand-in's own (the game reads them from these replies, not from the base data): each offer
// gives an item, a card or a pilot chip for a price in one currency, with a stock (-1: no limit) lowered by what the
// player has traded (Player.trader_bought). A trade the player cannot afford or that is sold out
// changes nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class Traders
{
	// Prize types of the goods (GameDef.PRIZE_TYPE_*) and the currencies (ItemDef ids).
	const int PrizeUnit = 1, PrizeReinforce = 4, PrizeItem = 6, PrizePilotChip = 9;
	const int PilotChipTicket = 34, SSChip = 35, AwakeTicket = 33, EventChip = 17, RaidChip = 40;

	// One offer: its id, the ring list type (SSCpProductDataType, 0: S chip), the goods (prize type,
	// base id, name, number), its price, its stock and sort order.
	class Offer
	{
		public int id, type, item_type, base_id, num, price, stock, sort;
		public string name;
	}

	static Offer O(int id, int itemType, int baseId, string name, int num, int price, int stock, int sort = -1)
	{
		return new Offer { id = id, item_type = itemType, base_id = baseId, name = name, num = num, price = price, stock = stock, sort = sort < 0 ? id % 100 : sort };
	}

	// The chip trader's ring offers (paid in rings, item 13).
	static readonly Offer[] RingOffers =
	{
		O(101, PrizeItem, 1, "Stamina Potion", 1, 5, 3),
		O(102, PrizeItem, 101, "Material A", 5, 8, -1),
		O(103, PrizeReinforce, 60000002, "Chip L", 1, 30, -1),
		O(104, PrizeUnit, 10000001, "Scout", 1, 15, 1),
		O(105, PrizeItem, AwakeTicket, "Unit Ticket", 1, 10, 2, 0),
	};

	// The ring list types (SSCpProductDataType) of the event (touha) and raid chips' offers.
	const int TypeTouha = 1, TypeRaid = 2;

	static Offer[] Typed(int type, params Offer[] offers)
	{
		foreach (Offer offer in offers)
		{
			offer.type = type;
		}
		return offers;
	}

	// The chip trader's raid chip and event chip offers, listed with the ring offers (Ring.do) and
	// paid in the player's raid_chip and touha_chip.
	static readonly Offer[] RaidOffers = Typed(TypeRaid,
		O(401, PrizeItem, 2, "Power Potion", 1, 5, 3),
		O(402, PrizeUnit, 10000004, "Lancer", 1, 20, 1));
	static readonly Offer[] TouhaOffers = Typed(TypeTouha,
		O(501, PrizeItem, 102, "Material B", 2, 5, -1),
		O(502, PrizeReinforce, 60000002, "Chip L", 1, 30, -1),
		O(503, PrizeItem, 601, "Attacker Fragment", 2, 5, -1));

	// The unit cards offered for SS chips (item 35), the pilot chips for pilot chip tickets (item 34)
	// and the cross omega units for money.
	static readonly Offer[] SSOffers =
	{
		O(601, PrizeUnit, 10000007, "Scout Ace", 1, 1, 1),
		O(602, PrizeUnit, 10000005, "Paladin", 1, 3, -1),
	};
	static readonly Offer[] PilotOffers =
	{
		O(701, PrizePilotChip, 70000002, "Veteran Pilot", 1, 2, -1),
		O(702, PrizePilotChip, 70000001, "Ace Pilot", 1, 5, 1),
	};
	static readonly Offer[] CrossOmegaOffers =
	{
		O(801, PrizeUnit, 10000008, "Scout Omega", 1, 30000, 1),
		O(802, PrizeUnit, 10000005, "Paladin", 1, 80000, 1),
	};

	// The unit cards offered for unit tickets (item 33), on the chip trader's awakening tab that my
	// page's unit trader button opens.
	static readonly Offer[] TicketOffers =
	{
		O(301, PrizeUnit, 10000003, "Striker", 1, 1, 1),
		O(302, PrizeUnit, 10000004, "Lancer", 1, 2, 1),
		O(303, PrizeUnit, 10000002, "Guard", 1, 1, -1),
	};

	// The medal trader's offers (paid in arena medals, item 5).
	static readonly Offer[] MedalOffers =
	{
		O(201, PrizeItem, 2, "Power Potion", 1, 50, 5),
		O(202, PrizeItem, 102, "Material B", 3, 40, -1),
		O(203, PrizeUnit, 10000002, "Guard", 1, 200, 1),
		O(204, PrizeItem, 7, "Premium Ticket", 1, 500, 1),
	};

	// The matrix trader's parts (parts id, then the materials A to D it costs).
	static readonly int[][] PartsOffers =
	{
		new[] { 3000001, 3, 0, 0, 0 },
		new[] { 3000002, 2, 2, 0, 0 },
		new[] { 3000003, 0, 3, 5, 0 },
	};
	const int MaterialA = 101;

	// The four materials (items 101 to 104) as ma, mb, mc, md.
	static Dictionary<string, object> Materials(Player player, Dictionary<string, object> reply)
	{
		reply["ma"] = Have(player, MaterialA);
		reply["mb"] = Have(player, MaterialA + 1);
		reply["mc"] = Have(player, MaterialA + 2);
		reply["md"] = Have(player, MaterialA + 3);
		return reply;
	}

	// GameTraderExecForPartsResponse: a parts of the offer id for its materials, to player.parts;
	// the reply names it and the materials left.
	static Dictionary<string, object> TradeParts(Player player, Dictionary<string, string> form, Players players)
	{
		int[] offer = PartsOffers.FirstOrDefault(o => o[0] == GameCalls.Number(form, "id"));
		if (offer == null)
		{
			return GameCalls.Error("no such parts");
		}
		for (int i = 0; i < 4; i++)
		{
			if (Have(player, MaterialA + i) < offer[i + 1])
			{
				return GameCalls.Error("not enough materials");
			}
		}
		if (player.parts.Count >= Units.PartsMax)
		{
			return GameCalls.Error("no room for parts");
		}
		for (int i = 0; i < 4; i++)
		{
			Items.AddItem(player, MaterialA + i, -offer[i + 1]);
		}
		player.parts.Add(new OwnedParts { uniq_id = player.next_uid++, id = offer[0] });
		players.Save();
		Dictionary<string, object> reply = Materials(player, GameCalls.Ok());
		reply["id"] = offer[0];
		return reply;
	}

	// What the player holds of a currency: the raid and event chips are its own counts, the rest items.
	static int Have(Player player, int item)
	{
		if (item == RaidChip)
		{
			return player.raid_chip;
		}
		if (item == EventChip)
		{
			return player.touha_chip;
		}
		int have = 0;
		if (player.items != null)
		{
			player.items.TryGetValue(item, out have);
		}
		return have;
	}

	static void Pay(Player player, int item, int num)
	{
		if (item == RaidChip)
		{
			player.raid_chip -= num;
		}
		else if (item == EventChip)
		{
			player.touha_chip -= num;
		}
		else
		{
			Items.AddItem(player, item, -num);
		}
	}

	static int Remain(Player player, Offer offer)
	{
		if (offer.stock < 0)
		{
			return -1;
		}
		int bought = 0;
		if (player.trader_bought != null)
		{
			player.trader_bought.TryGetValue(offer.id, out bought);
		}
		return Math.Max(0, offer.stock - bought);
	}

	// SSvRingList / SSvArenaMedalList / ...: the offer with the price under the list's own key; its
	// group is its lineup's (the id's hundreds), which the chip trader's trade sends back as type.
	static Dictionary<string, object> Row(Player player, Offer offer, string priceKey)
	{
		return new Dictionary<string, object>
		{
			{ "type", offer.type }, { "id", offer.id }, { "base_id", offer.base_id }, { "group_id", offer.id / 100 }, { "item_type", offer.item_type },
			{ "name", offer.name }, { "num", offer.num }, { priceKey, offer.price }, { "start", 0L }, { "limit", 0L },
			{ "remain", Remain(player, offer) }, { "publicity", string.Empty }, { "sgid", 0 }, { "sg_cnt", 0 }, { "sg_now", 0 }, { "sort", offer.sort }, { "dis_flg", 0 },
		};
	}

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		Dictionary<string, object> reply;
		switch (call)
		{
		case "game/Ring.do":
			// GameRingResponse: the ring offers and the chips the player holds
			reply = GameCalls.Ok();
			reply["now"] = now;
			reply["list"] = RingOffers.Concat(RaidOffers).Concat(TouhaOffers).Select(offer => (object)Row(player, offer, "ring_num")).ToArray();
			reply["schip_num"] = Have(player, Items.Ring);
			reply["echip_num"] = player.touha_chip;
			reply["rchip_num"] = player.raid_chip;
			reply["kchip_num"] = 0;
			reply["spchip_num"] = 0;
			reply["c_list"] = new object[0];
			return reply;
		case "game/PilotChip.do":
			// GamePilotChipResponse: the pilot chip offers, picked up (the pilot parts tab's first
			// list shows those), and the pilot chip tickets held
			reply = GameCalls.Ok();
			reply["now"] = now;
			reply["list"] = PilotOffers.Select(offer =>
			{
				Dictionary<string, object> row = Row(player, offer, "ticket_num");
				row["pickup_flg"] = 1;
				return (object)row;
			}).ToArray();
			reply["ticket_num"] = Have(player, PilotChipTicket);
			reply["c_list"] = new object[0];
			return reply;
		case "game/ChipChangeSpecialUnitLineup.do":
			reply = GameCalls.Ok();
			reply["now"] = now;
			reply["card_list"] = SSOffers.Select(offer => (object)Row(player, offer, "chip_num")).ToArray();
			reply["chip_num"] = Have(player, SSChip);
			return reply;
		case "game/TicketAwakeUnitLineup.do":
			reply = GameCalls.Ok();
			reply["now"] = now;
			reply["card_list"] = TicketOffers.Select(offer => (object)Row(player, offer, "ticket_num")).ToArray();
			reply["ticket_num"] = Have(player, AwakeTicket);
			return reply;
		case "game/CrossomegaUnitLineup.do":
			reply = GameCalls.Ok();
			reply["now"] = now;
			reply["card_list"] = CrossOmegaOffers.Select(offer => (object)Row(player, offer, "gold_num")).ToArray();
			reply["gold_num"] = Have(player, Items.Gold);
			return reply;
		case "game/ChipChangeView.do":
			return GameCalls.Ok();
		case "game/RingChangeExec.do":
			// the chip trader's trades of every tab, from the lineup of the offer's group (type) in
			// its currency
			return ChipTrade(player, form, players);
		case "game/ChipChangeSpecialUnitExec.do":
			// the unit trader's trade of SS chips for the offer id
			return Trade(player, form, players, SSOffers, SSChip, "chip_num");
		case "game/TraderForShip.do":
			// GameTraderForShipResponse: the materials held and the ships, the player's own at its
			// level, the other still to obtain, with the materials of their next step
			reply = Materials(player, GameCalls.Ok());
			reply["ships"] = BaseData.Table("captain").Select(row => (object)ShipRow(player, BaseData.Int(row, "id"))).ToArray();
			return reply;
		case "game/TraderForParts.do":
			// GameTraderForPartsResponse: the materials held and the parts offered for them, with
			// how many of each the player owns
			reply = Materials(player, GameCalls.Ok());
			reply["parts"] = PartsOffers.Select(offer => (object)new Dictionary<string, object>
			{
				{ "id", offer[0] }, { "num", player.parts.Count(part => part.id == offer[0]) }, { "ma", offer[1] }, { "mb", offer[2] }, { "mc", offer[3] }, { "md", offer[4] },
			}).ToArray();
			return reply;
		case "game/TraderExecForParts.do":
			return TradeParts(player, form, players);
		case "game/TicketAwakeUnitChangeExec.do":
			// the unit trader's trade of a unit ticket for the offer id: as on the chip trader's unit
			// tab, the card got as get_card
			reply = Trade(player, form, players, TicketOffers, AwakeTicket, "ticket_num");
			object[] got = reply.ContainsKey("get_cards") ? (object[])reply["get_cards"] : new object[0];
			if (got.Length > 0)
			{
				reply["get_card"] = got[0];
			}
			return reply;
		case "game/ArenaMedal.do":
			// GameArenaMedalResponse: the medal offers and the medals the player holds
			reply = GameCalls.Ok();
			reply["now"] = now;
			reply["list"] = MedalOffers.Select(offer => (object)Row(player, offer, "medal_num")).ToArray();
			reply["medal_num"] = Have(player, Items.ArenaMedal);
			return reply;
		case "game/ArenaMedalChangeExec.do":
			return Trade(player, form, players, MedalOffers, Items.ArenaMedal, "medal_num");
		case "game/TraderForArenaParts.do":
			return VPartsLineup(player, form, players);
		case "game/TraderExecForArenaParts.do":
			return TradeVParts(player, form, players);
		case "game/TraderExecForShip.do":
			return TradeShip(player, form, players);
		}
		return null;
	}

	static Dictionary<string, object> ChipTrade(Player player, Dictionary<string, string> form, Players players)
	{
		Offer[][] lineups = { RingOffers, TicketOffers, RaidOffers, TouhaOffers, SSOffers, PilotOffers, CrossOmegaOffers };
		int[] currencies = { Items.Ring, AwakeTicket, RaidChip, EventChip, SSChip, PilotChipTicket, Items.Gold };
		int i = Array.FindIndex(lineups, offers => offers[0].id / 100 == GameCalls.Number(form, "type"));
		if (i < 0)
		{
			return GameCalls.Error("no such offer");
		}
		return Trade(player, form, players, lineups[i], currencies[i], "ring_num");
	}

	// A trade of the offer id, change_num times: spends the price from the currency, gives the goods
	// (items to player.items, pilot chips to player.pilot_chips, cards to player.cards) and lowers
	// the stock; the reply names the cards got (get_cards) and the offer as it is now (list).
	static Dictionary<string, object> Trade(Player player, Dictionary<string, string> form, Players players, Offer[] offers, int currency, string priceKey)
	{
		Offer offer = offers.FirstOrDefault(o => o.id == GameCalls.Number(form, "id"));
		int times = Math.Max(1, GameCalls.Number(form, "change_num"));
		if (offer == null)
		{
			return GameCalls.Error("no such offer");
		}
		int remain = Remain(player, offer);
		if (remain >= 0 && remain < times)
		{
			return GameCalls.Error("sold out");
		}
		if (Have(player, currency) < offer.price * times)
		{
			return GameCalls.Error("not enough to trade");
		}
		Pay(player, currency, offer.price * times);
		List<object> cards = new List<object>();
		for (int i = 0; i < times; i++)
		{
			if (offer.item_type == PrizeItem)
			{
				Items.AddItem(player, offer.base_id, offer.num);
				continue;
			}
			if (offer.item_type == PrizePilotChip)
			{
				player.pilot_chips.Add(new OwnedPilotChip { u_id = player.next_uid++, b_id = offer.base_id });
				continue;
			}
			int type = offer.item_type == PrizeUnit ? Units.CardTypeUnit : Units.CardTypeReinforce;
			for (int n = 0; n < offer.num; n++)
			{
				bool isNew = !player.cards.Any(card => card.type == type && card.bid == offer.base_id);
				OwnedCard got = new OwnedCard { uniq_id = player.next_uid++, type = type, bid = offer.base_id };
				player.cards.Add(got);
				cards.Add(new Dictionary<string, object> { { "bid", got.bid }, { "uid", got.uniq_id }, { "type", type }, { "is_new", isNew ? 1 : 0 }, { "is_new_ps", 0 } });
			}
		}
		if (player.trader_bought == null)
		{
			player.trader_bought = new Dictionary<int, int>();
		}
		int bought;
		player.trader_bought.TryGetValue(offer.id, out bought);
		player.trader_bought[offer.id] = bought + times;
		players.Save();

		Dictionary<string, object> reply = GameCalls.Ok();
		reply["get_cards"] = cards.ToArray();
		reply["pb_cards"] = new object[0];
		reply["list"] = Row(player, offer, priceKey);
		reply["gg_id"] = 0;
		reply["offer"] = new object[0];
		return reply;
	}

	// The matrix trader's V-parts lineup: VPartsOffers offers numbered 1 on, each a V-part of the
	// arena_parts rows with an attribute (taken in turn from the lineup's round on; a row of none is a
	// present's V-part whose kind is chosen when received) for materials A to D; the round
	// moves on with a refresh paid in cp (VPartsListCp) and with each new day, which also brings back
	// the offers traded (Player.vparts_traded).
	const int VPartsOffers = 4, VPartsListCp = 10;

	// The lineup's offer no (1 on) of the round: its arena_parts row and its materials A to D, the
	// last offer dearer than a new player's materials.
	static Dictionary<string, object> VPartsOffer(int round, int no)
	{
		JsonElement[] rows = BaseData.Table("arena_parts").Where(r => BaseData.Int(r, "attr") != 0).ToArray();
		JsonElement row = rows[(round + no - 1) % rows.Length];
		Dictionary<string, object> offer = Units.VPartsFigures(row, 1);
		offer["id"] = BaseData.Int(row, "id");
		offer["no"] = no;
		offer["name"] = row.GetProperty("name").GetString();
		offer["num"] = 1;
		offer["ma"] = 2 * no;
		offer["mb"] = no - 1;
		offer["mc"] = no == VPartsOffers ? 8 : 0;
		offer["md"] = 0;
		offer["equip"] = BaseData.Int(row, "equip");
		offer["rarity"] = BaseData.Int(row, "rarity");
		offer["attr"] = BaseData.Int(row, "attr");
		offer["a_num"] = 0;
		offer["a_type"] = 0;
		offer["a_val"] = 0.0;
		offer["m_type"] = BaseData.Int(row, "m_type");
		offer["sub"] = new object[0];
		return offer;
	}

	// The day (days since 1970) the lineup was last drawn for: a new day starts a new round.
	static int VPartsDay(Player player, Players players)
	{
		int day = (int)(GameCalls.Now() / 86400);
		if (player.vparts_day != day)
		{
			player.vparts_day = day;
			player.vparts_round++;
			player.vparts_traded = new List<int>();
			players.Save();
		}
		return day;
	}

	// GameTraderForArenaPartsResponse: the materials held, the lineup's offers not yet traded, the
	// seconds to the next day's lineup (r_time) and the cp of a refresh; cp 1 pays for a new lineup
	// first (refused without the cp).
	static Dictionary<string, object> VPartsLineup(Player player, Dictionary<string, string> form, Players players)
	{
		int day = VPartsDay(player, players);
		if (GameCalls.Number(form, "cp") == 1)
		{
			if (player.cp_free < VPartsListCp)
			{
				return GameCalls.Refusal("not enough cp");
			}
			player.cp_free -= VPartsListCp;
			player.vparts_round++;
			player.vparts_traded = new List<int>();
			players.Save();
		}
		Dictionary<string, object> reply = Materials(player, GameCalls.Ok());
		reply["parts"] = Enumerable.Range(1, VPartsOffers).Where(no => !player.vparts_traded.Contains(no))
			.Select(no => (object)VPartsOffer(player.vparts_round, no)).ToArray();
		reply["r_time"] = (long)(day + 1) * 86400 - GameCalls.Now();
		reply["list_cp"] = VPartsListCp;
		return reply;
	}

	// GameTraderExecForArenaPartsResponse: the lineup's offer no traded for its materials, the V-part
	// (level 1, on no unit) to player.vparts; the reply names it and the materials left. An offer
	// traded already or not affordable changes nothing.
	static Dictionary<string, object> TradeVParts(Player player, Dictionary<string, string> form, Players players)
	{
		VPartsDay(player, players);
		int no = GameCalls.Number(form, "no");
		if (no < 1 || no > VPartsOffers || player.vparts_traded.Contains(no))
		{
			return GameCalls.Refusal("no such offer");
		}
		Dictionary<string, object> offer = VPartsOffer(player.vparts_round, no);
		string[] keys = { "ma", "mb", "mc", "md" };
		for (int i = 0; i < 4; i++)
		{
			if (Have(player, MaterialA + i) < (int)offer[keys[i]])
			{
				return GameCalls.Refusal("not enough materials");
			}
		}
		for (int i = 0; i < 4; i++)
		{
			Items.AddItem(player, MaterialA + i, -(int)offer[keys[i]]);
		}
		player.vparts.Add(new OwnedVParts { uniq_id = player.next_uid++, id = (int)offer["id"], lv = 1 });
		player.vparts_traded.Add(no);
		players.Save();
		Dictionary<string, object> reply = Materials(player, GameCalls.Ok());
		reply["id"] = offer["id"];
		return reply;
	}

	// The level of the player's ship bid (0: not owned): its own captain's at 1 until traded up.
	public static int ShipLevel(Player player, int bid)
	{
		int lv;
		if (player.ship_levels != null && player.ship_levels.TryGetValue(bid, out lv))
		{
			return lv;
		}
		return bid == player.captain_bid ? 1 : 0;
	}

	// A ship's uniq id: the captain's own, the ship's id for one the trader gave, 0 for one not held
	public static long ShipUid(Player player, int bid)
	{
		return bid == player.captain_bid ? player.captain_uid : ShipLevel(player, bid) > 0 ? bid : 0;
	}

	// The materials A to D of a ship's next step from level lv: to obtain it (lv 0) 5, 4, 2, 1,
	// then 2, 2, 1, 0 times the level.
	static int[] ShipStep(int lv)
	{
		return lv == 0 ? new[] { 5, 4, 2, 1 } : new[] { 2 * lv, 2 * lv, lv, lv - 1 };
	}

	// SSvTraderShip: the ship bid at the player's level (0: still to obtain) with the materials of its
	// next step.
	static Dictionary<string, object> ShipRow(Player player, int bid)
	{
		int lv = ShipLevel(player, bid);
		int[] step = ShipStep(lv);
		return new Dictionary<string, object>
		{
			{ "id", bid }, { "uid", ShipUid(player, bid) }, { "lv", lv },
			{ "ma", step[0] }, { "mb", step[1] }, { "mc", step[2] }, { "md", step[3] },
		};
	}

	const int ShipMaxLevel = 10;

	// GameTraderExecForShipResponse: the ship id obtained (level 1) or raised a level for the
	// materials of its step; the reply has its level, the materials left, those of its next step and
	// the ship as a captain card. A ship at its top level or not affordable changes nothing.
	static Dictionary<string, object> TradeShip(Player player, Dictionary<string, string> form, Players players)
	{
		int bid = GameCalls.Number(form, "id");
		if (!BaseData.Table("captain").Any(row => BaseData.Int(row, "id") == bid))
		{
			return GameCalls.Refusal("no such ship");
		}
		int lv = ShipLevel(player, bid);
		int[] step = ShipStep(lv);
		if (lv >= ShipMaxLevel)
		{
			return GameCalls.Refusal("the ship is at its top level");
		}
		for (int i = 0; i < 4; i++)
		{
			if (Have(player, MaterialA + i) < step[i])
			{
				return GameCalls.Refusal("not enough materials");
			}
		}
		for (int i = 0; i < 4; i++)
		{
			Items.AddItem(player, MaterialA + i, -step[i]);
		}
		if (player.ship_levels == null)
		{
			player.ship_levels = new Dictionary<int, int>();
		}
		player.ship_levels[bid] = lv + 1;
		players.Save();
		Dictionary<string, object> reply = Materials(player, GameCalls.Ok());
		Dictionary<string, object> next = ShipRow(player, bid);
		reply["id"] = bid;
		reply["lv"] = lv + 1;
		foreach (string key in new[] { "ma", "mb", "mc", "md" })
		{
			reply["next_" + key] = next[key];
		}
		reply["cap"] = new Dictionary<string, object> { { "uid", next["uid"] }, { "bid", bid }, { "lv", lv + 1 }, { "skl_lv", 1 } };
		return reply;
	}
}

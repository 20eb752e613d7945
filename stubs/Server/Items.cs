// The game server's stand-in: the items group. What the player owns of items (money is the gold
// item, medals the arena medal item, ids of the game's ItemDef; the item table of basedata.json
// names them), the contents the player's rank has released (ContentsReleaseDef ids), and the calls
// of the items and presents jobs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class Items
{
	// ItemDef ids the stand-in's figures use
	public const int Gold = 10;
	public const int ArenaMedal = 5;

	// The rank a new player starts at: a player past the tutorial, at the highest of the game's own
	// rank gates (Tutorial.TutorialSealedManager: daily mission, multi and challenge quests 5, trader
	// 8, reinforcement 10, arena 11, seiha 12), so that every launcher menu is open.
	public const int StartRank = 12;

	// ContentsReleaseDef -> the rank that releases it (the same gates).
	private static readonly Dictionary<int, int> ReleaseRank = new Dictionary<int, int>
	{
		{ 1, 5 },  // DAILY_MISSION
		{ 2, 5 },  // MULTI
		{ 3, 5 },  // CHALLENGE_QUEST
		{ 4, 8 },  // M_TRADER
		{ 5, 10 }, // REMODEL
		{ 6, 11 }, // ARENA
		{ 7, 12 }, // SEIHA
	};

	// SSvUserRankBaseData.cont_rel: the contents released on reaching this rank.
	public static int[] ReleasedAt(int rank)
	{
		List<int> released = new List<int>();
		foreach (KeyValuePair<int, int> entry in ReleaseRank)
		{
			if (entry.Value == rank)
			{
				released.Add(entry.Key);
			}
		}
		return released.ToArray();
	}

	// The contents released up to this rank.
	public static List<int> ReleasedUpTo(int rank)
	{
		List<int> released = new List<int>();
		foreach (KeyValuePair<int, int> entry in ReleaseRank)
		{
			if (entry.Value <= rank)
			{
				released.Add(entry.Key);
			}
		}
		return released;
	}

	// SSvInventory rows (user.i_list): the player's items with a count.
	public static object[] Inventory(Player player)
	{
		List<object> list = new List<object>();
		if (player.items != null)
		{
			foreach (KeyValuePair<int, int> item in player.items)
			{
				if (item.Value > 0)
				{
					bool limited = player.item_limits != null && player.item_limits.ContainsKey(item.Key);
					list.Add(new Dictionary<string, object> { { "id", item.Key }, { "num", item.Value }, { "term_fg", limited ? 1 : 0 } });
				}
			}
		}
		return list.ToArray();
	}

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/ContentsReleaseList.do":
			return ContentsReleaseList(player);
		case "game/ContentsReleaseView.do":
			return ContentsReleaseView(player, form, players);
		case "game/ContentsStatus.do":
			return ContentsStatus(player);
		case "game/ShopSelect.do":
			return ShopSelect(player);
		case "game/ShopPurchase.do":
			return ShopPurchase(player, form, players);
		case "game/InventoryConsumeList.do":
			// GameInventoryConsumeListResponse: the items the player holds
			Dictionary<string, object> consume = GameCalls.Ok();
			consume["list"] = Inventory(player);
			consume["tac_fg"] = 0;
			return consume;
		case "game/InventoryConsumeDetail.do":
			return InventoryConsumeDetail(player, form);
		case "game/UserRecoverAp.do":
			return UserRecoverAp(player, form, players);
		case "game/SellCard.do":
			return SellCard(player, form, players);
		case "game/SellParts.do":
			return SellParts(player, form, players);
		case "game/PresentList.do":
			return PresentList(player);
		case "game/PresentRecv.do":
			return PresentRecv(player, form, players);
		case "game/PresentSell.do":
			return PresentSell(player, form, players);
		case "game/PresentRecvHistoryList.do":
			return PresentRecvHistoryList(player);
		case "game/SellArenaParts.do":
			return SellVParts(player, form, players);
		case "game/SellPilotChip.do":
			return SellPilotChips(player, form, players);
		case "game/PresentRecvArenaParts.do":
			return PresentRecvVParts(player, form, players);
		}
		return null;
	}

	// GameContentsReleaseListResponse: the contents the player's rank has released that it has not
	// yet seen the release notice of.
	private static Dictionary<string, object> ContentsReleaseList(Player player)
	{
		List<int> unseen = ReleasedUpTo(player.rank);
		if (player.cont_rel_seen != null)
		{
			unseen.RemoveAll(player.cont_rel_seen.Contains);
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["cont_rel"] = unseen.ToArray();
		return reply;
	}

	// GameContentsReleaseViewResponse: the notice of one released content (id) was seen.
	private static Dictionary<string, object> ContentsReleaseView(Player player, Dictionary<string, string> form, Players players)
	{
		int id;
		if (!int.TryParse(GameCalls.Field(form, "id"), out id) || !ReleasedUpTo(player.rank).Contains(id))
		{
			return GameCalls.Error("content not released");
		}
		if (player.cont_rel_seen == null)
		{
			player.cont_rel_seen = new List<int>();
		}
		if (!player.cont_rel_seen.Contains(id))
		{
			player.cont_rel_seen.Add(id);
			players.Save();
		}
		return GameCalls.Ok();
	}

	// GameContentsStatusResponse: arena, seiha and multi are open once the player's rank released them.
	private static Dictionary<string, object> ContentsStatus(Player player)
	{
		List<int> released = ReleasedUpTo(player.rank);
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["is_open_arena"] = released.Contains(6) ? 1 : 0;
		reply["is_open_seiha"] = released.Contains(7) ? 1 : 0;
		reply["is_open_multi"] = released.Contains(2) ? 1 : 0;
		return reply;
	}

	// Prize types (GameDef.PRIZE_TYPE_*) of the presents the stand-in gives: a unit card, an item, CP.
	public const int PrizeUnit = 1;
	public const int PrizeItem = 6;
	public const int PrizeCp = 7;

	// The presents a new player finds in its box: money, CP, stamina potions, materials, an event
	// ticket, a unit card and a V-part whose kind is chosen when received (uid 0: the box lists it
	// last); the materials are to be received within a week, the ticket once received is to
	// be used within half a day (limit_sec).
	public static List<Present> StartingPresents()
	{
		long week = DateTimeOffset.UtcNow.AddDays(7).ToUnixTimeSeconds();
		return new List<Present>
		{
			new Present { uid = 1, type = PrizeItem, pid = Gold, num = 5000, text = "Welcome gift" },
			new Present { uid = 2, type = PrizeCp, pid = 0, num = 50, text = "Welcome gift" },
			new Present { uid = 3, type = PrizeItem, pid = 1, num = 3, text = "Login bonus" },
			new Present { uid = 4, type = PrizeItem, pid = 101, num = 5, text = "Campaign bonus", r_time = week },
			new Present { uid = 5, type = PrizeItem, pid = 10001, num = 1, text = "Event ticket, to be used within half a day", limit_sec = 12 * 3600 },
			new Present { uid = 6, type = PrizeUnit, pid = 10000001, num = 1, text = "Campaign unit" },
			new Present { uid = 0, type = PrizeVParts, pid = 5000003, num = 1, text = "Arena gift" },
		};
	}

	// Which presents a tab of the box (PresentBoxView.Tabtype, the cmd of PresentRecv) holds, as
	// PresentBoxDatamodel sorts them: 1 all, 2 units and reinforce cards, 3 parts, 5 items and
	// the rest, 6 pilot chips, 7 arena parts, 8 ships, 9 supports.
	private static bool InTab(int tab, int type)
	{
		switch (tab)
		{
		case 1: return true;
		case 2: return type == 1 || type == 4;
		case 3: return type == 5;
		case 6: return type == 9;
		case 7: return type == 10;
		case 8: return type == 2;
		case 9: return type == 3;
		case 5: return type != 1 && type != 2 && type != 3 && type != 4 && type != 5 && type != 9 && type != 10;
		}
		return false;
	}

	private static Dictionary<string, object> PresentRow(Present present)
	{
		return new Dictionary<string, object>
		{
			{ "uid", present.uid }, { "text", present.text }, { "type", present.type }, { "pid", present.pid },
			{ "num", present.num }, { "r_time", present.r_time }, { "vid", 0 },
		};
	}

	// GamePresentListResponse: the presents in the player's box.
	private static Dictionary<string, object> PresentList(Player player)
	{
		List<object> list = new List<object>();
		foreach (Present present in player.presents ?? new List<Present>())
		{
			list.Add(PresentRow(present));
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["list"] = list.ToArray();
		return reply;
	}

	// GamePresentRecvResponse: receives the presents p (cmd 0) or every present of the tab cmd.
	// Items, CP and unit cards go to the player and the present leaves the box for the history;
	// ids lists those not received (kinds this stand-in does not hand out); new_ids the units the
	// player had none of before.
	private static Dictionary<string, object> PresentRecv(Player player, Dictionary<string, string> form, Players players)
	{
		int cmd;
		int.TryParse(GameCalls.Field(form, "cmd"), out cmd);
		List<long> chosen = new List<long>();
		foreach (string p in GameCalls.Field(form, "p").Split(',', StringSplitOptions.RemoveEmptyEntries))
		{
			long uid;
			if (long.TryParse(p, out uid))
			{
				chosen.Add(uid);
			}
		}
		if (player.presents == null)
		{
			player.presents = new List<Present>();
		}
		if (player.present_history == null)
		{
			player.present_history = new List<Present>();
		}
		List<long> notReceived = new List<long>();
		List<int> newIds = new List<int>();
		int errVParts = 0;
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		foreach (Present present in player.presents.ToArray())
		{
			if (cmd == 0 ? !chosen.Contains(present.uid) : !InTab(cmd, present.type))
			{
				continue;
			}
			if (present.type == PrizeItem)
			{
				AddItem(player, present.pid, present.num);
				if (present.limit_sec > 0)
				{
					if (player.item_limits == null)
					{
						player.item_limits = new Dictionary<int, List<long>>();
					}
					if (!player.item_limits.ContainsKey(present.pid))
					{
						player.item_limits[present.pid] = new List<long>();
					}
					player.item_limits[present.pid].Add(now + present.limit_sec);
				}
			}
			else if (present.type == PrizeCp)
			{
				player.cp_free += present.num;
			}
			else if (present.type == PrizeUnit && Row("unit", present.pid) != null)
			{
				if (!player.cards.Exists(card => card.type == Units.CardTypeUnit && card.bid == present.pid) && !newIds.Contains(present.pid))
				{
					newIds.Add(present.pid);
				}
				for (int i = 0; i < present.num; i++)
				{
					player.cards.Add(new OwnedCard { uniq_id = player.next_uid++, type = Units.CardTypeUnit, bid = present.pid });
				}
			}
			else
			{
				// a V-part whose kind is chosen when received comes only through PresentRecvArenaParts
				errVParts = present.type == PrizeVParts ? 1 : errVParts;
				notReceived.Add(present.uid);
				continue;
			}
			player.presents.Remove(present);
			present.time = now;
			player.present_history.Add(present);
		}
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["ids"] = notReceived.ToArray();
		reply["new_ids"] = newIds.ToArray();
		reply["is_new_p"] = new int[0];
		reply["new_ps_ids"] = new int[0];
		reply["gg_id"] = 0;
		reply["vparts"] = new object[0];
		reply["err"] = 0;
		reply["err_vparts"] = errVParts;
		return reply;
	}

	// GamePresentSellResponse: sells the unit card presents p (their uids) instead of receiving
	// them, as level 1 cards (their row's gold times 10, and rings); they leave the box for the
	// history as sold. ids lists those not sold.
	private static Dictionary<string, object> PresentSell(Player player, Dictionary<string, string> form, Players players)
	{
		List<long> uids = Uids(form, "p");
		List<long> notSold = new List<long>();
		int gold = 0, ring = 0;
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		foreach (long uid in uids)
		{
			Present present = (player.presents ?? new List<Present>()).Find(p => p.uid == uid);
			JsonElement? row = present != null && present.type == PrizeUnit ? Row("unit", present.pid) : null;
			if (row == null)
			{
				notSold.Add(uid);
				continue;
			}
			gold += Int(row, "gold") * 10 * present.num;
			ring += Int(row, "ring") * present.num;
			player.presents.Remove(present);
			present.time = now;
			present.is_sell = 1;
			if (player.present_history == null)
			{
				player.present_history = new List<Present>();
			}
			player.present_history.Add(present);
		}
		Dictionary<string, object> reply = Sold(player, players, gold, ring);
		reply["ids"] = notSold.ToArray();
		return reply;
	}

	// GamePresentRecvHistoryListResponse: what the player received (or sold) from the box.
	private static Dictionary<string, object> PresentRecvHistoryList(Player player)
	{
		List<object> list = new List<object>();
		foreach (Present present in player.present_history ?? new List<Present>())
		{
			list.Add(new Dictionary<string, object>
			{
				{ "uid", present.uid }, { "text", present.text }, { "type", present.type }, { "pid", present.pid },
				{ "num", present.num }, { "time", present.time }, { "name", string.Empty }, { "rarity", 0 },
				{ "equip", 0 }, { "is_sell", present.is_sell },
			});
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["list"] = list.ToArray();
		return reply;
	}

	// The goods of the shop (basedata.json "shop", read by the stand-in only): an item (val, num a
	// piece) for a price in CP; limit > 0 caps how many the player may buy.
	private static JsonElement? Goods(int id)
	{
		foreach (JsonElement row in BaseData.Table("shop"))
		{
			if (row.GetProperty("id").GetInt32() == id)
			{
				return row;
			}
		}
		return null;
	}

	private static int Bought(Player player, int id)
	{
		int bought = 0;
		if (player.shop_bought != null)
		{
			player.shop_bought.TryGetValue(id, out bought);
		}
		return bought;
	}

	// GameShopSelectResponse: the goods with what the player has bought of each, and its CP (all
	// of it free: the store stand-in sells none).
	private static Dictionary<string, object> ShopSelect(Player player)
	{
		List<object> list = new List<object>();
		foreach (JsonElement row in BaseData.Table("shop"))
		{
			Dictionary<string, object> goods = JsonSerializer.Deserialize<Dictionary<string, object>>(row.GetRawText());
			goods["bought"] = Bought(player, row.GetProperty("id").GetInt32());
			list.Add(goods);
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["list"] = list.ToArray();
		reply["cs_cnt"] = 0;
		reply["cp"] = player.cp_free;
		reply["cp_buy"] = 0;
		return reply;
	}

	// GameShopPurchaseResponse: buys cnt of the goods shopitem_id for its price in CP; the item goes
	// to the player.
	private static Dictionary<string, object> ShopPurchase(Player player, Dictionary<string, string> form, Players players)
	{
		int id, cnt;
		int.TryParse(GameCalls.Field(form, "shopitem_id"), out id);
		int.TryParse(GameCalls.Field(form, "cnt"), out cnt);
		JsonElement? found = Goods(id);
		if (found == null || cnt <= 0)
		{
			return GameCalls.Error("no such goods");
		}
		JsonElement goods = found.Value;
		int limit = goods.GetProperty("limit").GetInt32();
		int price = goods.GetProperty("price").GetInt32() * cnt;
		if (limit > 0 && Bought(player, id) + cnt > limit)
		{
			return GameCalls.Error("over the limit");
		}
		if (goods.GetProperty("is_buy").GetInt32() == 1 || player.cp_free < price)
		{
			return GameCalls.Error("not enough CP");
		}
		player.cp_free -= price;
		AddItem(player, goods.GetProperty("val").GetInt32(), goods.GetProperty("num").GetInt32() * cnt);
		if (player.shop_bought == null)
		{
			player.shop_bought = new Dictionary<int, int>();
		}
		player.shop_bought[id] = Bought(player, id) + cnt;
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["cp_buy"] = 0;
		reply["cp_free"] = player.cp_free;
		return reply;
	}

	// The items a new player holds with a time limit (ItemDef id -> the end time of each one, in
	// seconds): the two bonus tickets, one ending in three days and one in ten.
	public static Dictionary<int, List<long>> StartingItemLimits()
	{
		DateTimeOffset now = DateTimeOffset.UtcNow;
		return new Dictionary<int, List<long>>
		{
			{ 10000, new List<long> { now.AddDays(3).ToUnixTimeSeconds(), now.AddDays(10).ToUnixTimeSeconds() } },
		};
	}

	// SSvItemTerm rows (Home's term): the items whose time limit ends within a day, with the end
	// time (seconds) of the first to end, as my page's data model reads it.
	public static object[] Terms(Player player)
	{
		List<object> terms = new List<object>();
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		foreach (KeyValuePair<int, List<long>> limit in player.item_limits ?? new Dictionary<int, List<long>>())
		{
			long first = long.MaxValue;
			foreach (long end in limit.Value)
			{
				if (end > now && end < first)
				{
					first = end;
				}
			}
			if (first - now <= 24 * 3600)
			{
				terms.Add(new Dictionary<string, object> { { "item_id", limit.Key }, { "r_time", first } });
			}
		}
		return terms.ToArray();
	}

	// GameInventoryConsumeDetailResponse: the end times of the player's item_id with a time limit.
	private static Dictionary<string, object> InventoryConsumeDetail(Player player, Dictionary<string, string> form)
	{
		int id;
		int.TryParse(GameCalls.Field(form, "item_id"), out id);
		List<long> ends;
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["remain_list"] = player.item_limits != null && player.item_limits.TryGetValue(id, out ends) ? ends.ToArray() : new long[0];
		return reply;
	}

	// Stamina a recovery item gives (ItemDef POT_STAMINA: the player's whole stamina, POT_STAMINA_10: ten).
	private static int Recovers(Player player, int id)
	{
		return id == 1 ? player.st_max : id == 300 ? 10 : 0;
	}

	// GameUserRecoverApResponse: uses one stamina recovery item (type 1, id the item): the item's
	// count goes down and the player's stamina up; cnt is the count left.
	private static Dictionary<string, object> UserRecoverAp(Player player, Dictionary<string, string> form, Players players)
	{
		int type, id, have = 0;
		int.TryParse(GameCalls.Field(form, "type"), out type);
		int.TryParse(GameCalls.Field(form, "id"), out id);
		if (player.items != null)
		{
			player.items.TryGetValue(id, out have);
		}
		if (type != 1 || Recovers(player, id) == 0)
		{
			return GameCalls.Error("no such recovery");
		}
		if (have <= 0)
		{
			return GameCalls.Error("no item left");
		}
		player.items[id] = have - 1;
		player.st += Recovers(player, id);
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["cnt"] = have - 1;
		reply["stamina"] = new Dictionary<string, object> { { "st", player.st }, { "st_max", player.st_max }, { "st_time", 0 }, { "st_time_max", 0 } };
		reply["cp_buy"] = 0;
		reply["cp_free"] = player.cp_free;
		return reply;
	}

	public const int Ring = 13;
	// ItemDef.SS_CHIP: the SS chips a sale of a unit held at full limit break brings (Units.SSChips)
	public const int SSChip = 35;

	private static JsonElement? Row(string table, int id)
	{
		foreach (JsonElement row in BaseData.Table(table))
		{
			if (row.GetProperty("id").GetInt32() == id)
			{
				return row;
			}
		}
		return null;
	}

	private static int Int(JsonElement? row, string key)
	{
		JsonElement value;
		return row != null && row.Value.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : 0;
	}

	private static List<long> Uids(Dictionary<string, string> form, string key)
	{
		List<long> uids = new List<long>();
		foreach (string text in GameCalls.Field(form, key).Split(',', StringSplitOptions.RemoveEmptyEntries))
		{
			long uid;
			if (long.TryParse(text, out uid))
			{
				uids.Add(uid);
			}
		}
		return uids;
	}

	// The reply of a sale (GameSellCardResponse, GameSellPartsResponse): the money and rings it
	// brought, the money before and after.
	private static Dictionary<string, object> Sold(Player player, Players players, int gold, int ring)
	{
		int before = 0;
		if (player.items != null)
		{
			player.items.TryGetValue(Gold, out before);
		}
		AddItem(player, Gold, gold);
		AddItem(player, Ring, ring);
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["get_ring"] = ring;
		reply["get_gold"] = gold;
		reply["get_ss"] = 0;
		reply["before_gold"] = before;
		reply["after_gold"] = before + gold;
		return reply;
	}

	// GameSellCardResponse: sells the cards c (their uniq ids): a unit brings its row's gold times
	// (level + 9), a reinforce card its row's gold, a ship the player holds its captain row's gold
	// times (level + 9), and their rings; a card in a party or locked is not sold.
	private static Dictionary<string, object> SellCard(Player player, Dictionary<string, string> form, Players players)
	{
		List<long> uids = Uids(form, "c");
		List<OwnedCard> cards = player.cards.FindAll(card => uids.Contains(card.uniq_id));
		List<int> ships = uids.Select(uid => Units.ShipBid(player, uid)).Where(bid => bid != 0).ToList();
		if (cards.Count + ships.Count == 0 || cards.Count + ships.Count != uids.Count)
		{
			return GameCalls.Error("no such card");
		}
		if (ships.Exists(bid => Units.ShipInParty(player, bid) || player.ship_locks.Contains(Traders.ShipUid(player, bid))))
		{
			return GameCalls.Error("the card is locked or in a party");
		}
		foreach (OwnedCard card in cards)
		{
			if (card.is_lock != 0 || player.parties.Exists(party => Array.IndexOf(party.units, card.uniq_id) >= 0))
			{
				return GameCalls.Error("the card is locked or in a party");
			}
		}
		int gold = 0, ring = 0, ss = Units.SSChips(player, cards);
		AddItem(player, SSChip, ss);
		foreach (OwnedCard card in cards)
		{
			JsonElement? row = card.type == Units.CardTypeUnit ? Row("unit", card.bid) : Row("rein_card", card.bid);
			gold += card.type == Units.CardTypeUnit ? Int(row, "gold") * (Units.Level(card) + 9) : Int(row, "gold");
			ring += Int(row, "ring");
			Units.RemoveCard(player, card);
		}
		foreach (int bid in ships)
		{
			gold += Int(Row("captain", bid), "gold") * (Traders.ShipLevel(player, bid) + 9);
			ring += Int(Row("captain", bid), "ring");
			player.ship_levels.Remove(bid);
		}
		Dictionary<string, object> reply = Sold(player, players, gold, ring);
		reply["get_ss"] = ss;
		return reply;
	}

	// GameSellPartsResponse: sells the parts p (their uniq ids) for their rows' sell_gold and
	// sell_ring; parts on a unit are not sold.
	private static Dictionary<string, object> SellParts(Player player, Dictionary<string, string> form, Players players)
	{
		List<long> uids = Uids(form, "p");
		List<OwnedParts> parts = player.parts.FindAll(part => uids.Contains(part.uniq_id));
		if (parts.Count == 0 || parts.Count != uids.Count || parts.Exists(part => part.unit_id != 0 || part.is_lock != 0))
		{
			return GameCalls.Error("no such parts, or on a unit");
		}
		int gold = 0, ring = 0;
		foreach (OwnedParts part in parts)
		{
			JsonElement? row = Row("parts", part.id);
			gold += Int(row, "sell_gold");
			ring += Int(row, "sell_ring");
			player.parts.Remove(part);
		}
		return Sold(player, players, gold, ring);
	}

	// Spends cp, the free cp first, then the paid; false, taking nothing, when the player has less.
	public static bool SpendCp(Player player, int cp)
	{
		if (player.cp_free + player.cp_buy < cp)
		{
			return false;
		}
		int free = Math.Min(player.cp_free, cp);
		player.cp_free -= free;
		player.cp_buy -= cp - free;
		return true;
	}

	// How many of an item the player holds.
	public static int Count(Player player, int id)
	{
		int have;
		return player.items != null && player.items.TryGetValue(id, out have) ? have : 0;
	}

	// Home's rp_list (SSvRewardPrize): each fragment that reaches the count of its item_convert row
	// is converted, that count taken and the row's prize (p_type, p_id, p_num) given, one reward a
	// conversion; the player is saved where one was made.
	public static object[] ConvertFragments(Player player, Players players)
	{
		List<object> rewards = new List<object>();
		foreach (JsonElement row in BaseData.Table("item_convert"))
		{
			int id = BaseData.Int(row, "id");
			int need = BaseData.Int(row, "num");
			while (need > 0 && Count(player, id) >= need)
			{
				player.items[id] = Count(player, id) - need;
				QuestBattle.Give(player, BaseData.Int(row, "p_type"), BaseData.Int(row, "p_id"), BaseData.Int(row, "p_num"));
				rewards.Add(new Dictionary<string, object>
				{
					{ "msg_title", string.Empty }, { "msg_sub", string.Empty }, { "prize_type", BaseData.Int(row, "p_type") }, { "prize_id", BaseData.Int(row, "p_id") },
					{ "prize_num", BaseData.Int(row, "p_num") }, { "vparts_name", string.Empty }, { "vparts_rarity", 0 }, { "vparts_equip", 0 },
				});
			}
		}
		if (rewards.Count > 0)
		{
			players.Save();
		}
		return rewards.ToArray();
	}

	public static void AddItem(Player player, int id, int num)
	{
		if (player.items == null)
		{
			player.items = new Dictionary<int, int>();
		}
		int have;
		player.items.TryGetValue(id, out have);
		player.items[id] = have + num;
	}

	// GameSellArenaPartsResponse: sells the V-parts p (their uniq ids) for their arena_parts row's
	// sell_gold; a V-part on a unit or locked is not sold.
	private static Dictionary<string, object> SellVParts(Player player, Dictionary<string, string> form, Players players)
	{
		List<long> uids = Uids(form, "p");
		List<OwnedVParts> parts = player.vparts.FindAll(part => uids.Contains(part.uniq_id));
		if (parts.Count == 0 || parts.Count != uids.Count || parts.Exists(part => part.unit_id != 0 || part.is_lock != 0))
		{
			return GameCalls.Error("no such V-parts, or on a unit");
		}
		int gold = 0;
		foreach (OwnedVParts part in parts)
		{
			gold += Int(Row("arena_parts", part.id), "sell_gold");
			player.vparts.Remove(part);
		}
		return Sold(player, players, gold, 0);
	}

	// GameSellPilotChipResponse: sells the pilot chips pc (their uniq ids) for their pilot_chip row's
	// sale_gold; a chip on a unit or locked is not sold.
	private static Dictionary<string, object> SellPilotChips(Player player, Dictionary<string, string> form, Players players)
	{
		List<long> uids = Uids(form, "pc");
		List<OwnedPilotChip> chips = player.pilot_chips.FindAll(chip => uids.Contains(chip.u_id));
		if (chips.Count == 0 || chips.Count != uids.Count || chips.Exists(chip => chip.unit_uid != 0 || chip.is_lock != 0))
		{
			return GameCalls.Error("no such pilot chips, or on a unit");
		}
		int gold = 0;
		foreach (OwnedPilotChip chip in chips)
		{
			gold += BaseData.Int(BaseData.Table("pilot_chip").First(row => BaseData.Int(row, "pilot_chip_id") == chip.b_id), "sale_gold");
			player.pilot_chips.Remove(chip);
		}
		return Sold(player, players, gold, 0);
	}

	// the prize type (GameDef.PRIZE_TYPE_*) of a V-part present
	public const int PrizeVParts = 10;

	// GamePresentRecvArenaPartsResponse: receives the V-part present p whose arena_parts row has no
	// attribute as the row of the chosen attr at the same set level (the rows the select window
	// offers, DataContext.ExistVPartsAttribute), at level 1 with the chosen main effect m_type (one
	// of the arena_parts_main rows of the present row's equip and rarity); the present leaves the
	// box for the history. A choice the rows don't have, or a full V-parts box, is refused.
	private static Dictionary<string, object> PresentRecvVParts(Player player, Dictionary<string, string> form, Players players)
	{
		long uid;
		long.TryParse(GameCalls.Field(form, "p"), out uid);
		int attr = GameCalls.Number(form, "attr");
		int mType = GameCalls.Number(form, "m_type");
		Present present = (player.presents ?? new List<Present>()).Find(p => p.uid == uid && p.type == PrizeVParts);
		JsonElement? box = present != null ? Row("arena_parts", present.pid) : null;
		if (box == null || Int(box, "attr") != 0)
		{
			return GameCalls.Refusal("no such V-part present");
		}
		JsonElement[] rows = BaseData.Table("arena_parts").Where(r => Int(r, "attr") == attr && attr != 0 && Int(r, "set_lv") == Int(box, "set_lv")).ToArray();
		bool effect = BaseData.Table("arena_parts_main").Any(r => Int(r, "equip") == Int(box, "equip") && Int(r, "rarity") == Int(box, "rarity") && Int(r, "main_type") == mType);
		if (rows.Length == 0 || !effect)
		{
			return GameCalls.Refusal("no such V-part kind");
		}
		if (player.vparts.Count + present.num > Units.VPartsMax)
		{
			return GameCalls.Refusal("V-parts box full");
		}
		OwnedVParts part = null;
		for (int i = 0; i < present.num; i++)
		{
			part = new OwnedVParts { uniq_id = player.next_uid++, id = Int(rows[0], "id"), lv = 1, m_type = mType };
			player.vparts.Add(part);
		}
		player.presents.Remove(present);
		present.time = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		if (player.present_history == null)
		{
			player.present_history = new List<Present>();
		}
		player.present_history.Add(present);
		players.Save();
		Dictionary<string, object> vparts = Units.VParts(player, part);
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["vparts"] = new Dictionary<string, object>
		{
			{ "id", vparts["id"] }, { "name", vparts["name"] }, { "equip", vparts["equip"] }, { "rarity", vparts["rarity"] },
			{ "attr", vparts["attr"] }, { "a_num", vparts["a_num"] }, { "a_type", vparts["a_type"] }, { "a_val", vparts["a_val"] },
			{ "m_type", vparts["m_type"] }, { "m_val", vparts["m_val"] }, { "sub", vparts["sub"] },
		};
		return reply;
	}
}

// A present in the player's box (SSvPresentList), and once received or sold in its history
// (SSvPresentHistoryList: the time it left the box, is_sell).
public class Present
{
	public long uid { get; set; }
	public string text { get; set; }
	public int type { get; set; }
	public int pid { get; set; }
	public int num { get; set; }
	public long r_time { get; set; }
	public long time { get; set; }
	public int is_sell { get; set; }
	// an item received from it is to be used within this many seconds (0: no limit)
	public long limit_sec { get; set; }
}

// The game server's stand-in: the calls of the units and pilots group (unit cards, reinforce cards,
// parties, pilot chips and parts), each answering what the matching Response class of the game parses,
// computed from the player's holdings (Player.cards, parties, pilot_chips, parts) and the master rows
// of basedata.json (unit, rein_card, pilot_chip, parts; card exp from BaseData.CardExp).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

// One card the player owns: a unit (type 0) or a reinforce card (type 3), GameDef.CARD_TYPE_*.
public class OwnedCard
{
	public long uniq_id { get; set; }
	public int type { get; set; }
	public int bid { get; set; }
	public int exp { get; set; }
	public int limit { get; set; }
	public int is_lock { get; set; }
	public long p_chip_uid { get; set; }
	// the remodel slots used on hp, atk, def, agi (UnitRemodelExec)
	public int cstm_hp { get; set; }
	public int cstm_atk { get; set; }
	public int cstm_def { get; set; }
	public int cstm_agi { get; set; }
	// the remodel bonus chosen (a remodel_bonus row, 0: none) and the bonuses offered to choose
	// from once every remodel slot is used (UnitRemodelBonusChoose, UnitRemodelBonusReset)
	public int bns1 { get; set; }
	public List<int> bonus_offer { get; set; } = new List<int>();
}

// One of the player's parties: its unit cards in positions 1 to 6 (0: none), and its captain.
public class OwnedParty
{
	public int id { get; set; }
	public long[] units { get; set; }
	// the support cards in the support slots of positions 1 to 6 (0: none; none on a party saved
	// before the supports)
	public long[] supports { get; set; }
	// the party's ship, by its uniq id (Traders.ShipUid; 0: never set, the player's captain)
	public long ship { get; set; }
}

// A pilot chip the player owns, on the unit card unit_uid (0: on none).
public class OwnedPilotChip
{
	public long u_id { get; set; }
	public int b_id { get; set; }
	public long unit_uid { get; set; }
	public int rank { get; set; }
	public int is_lock { get; set; }
	// the abilities learned on its TAC tree (none on a chip saved before the tree)
	public List<OwnedPilotSkill> skills { get; set; }
	// the unit (its bid) the chip was designated to (PilotChipPersonalize; 0: none)
	public int personalize_id { get; set; }
}

// An ability learned on a pilot chip's TAC tree, at its rank, equipped or not.
public class OwnedPilotSkill
{
	public int id { get; set; }
	public int rank { get; set; }
	public int equip { get; set; }
}

// A part the player owns, on the unit card unit_id (0: on none) in its parts slot (1 to 3).
public class OwnedParts
{
	public long uniq_id { get; set; }
	public int id { get; set; }
	public long unit_id { get; set; }
	public int is_lock { get; set; }
	public int slot { get; set; }
}

// A V-part (arena part) the player owns, at level lv (1 to 15), on the unit card unit_id (0: on none);
// its figures follow from its arena_parts row and its level (Units.VPartsFigures).
public class OwnedVParts
{
	public long uniq_id { get; set; }
	public int id { get; set; }
	public int lv { get; set; }
	public long unit_id { get; set; }
	public int is_lock { get; set; }
	// the main effect's type chosen when it came from a present (0: its row's m_type)
	public int m_type { get; set; }
}

public static class Units
{
	public const int CardTypeUnit = 0;
	public const int CardTypeCaptain = 1;
	public const int CardTypeSupport = 2;
	// a support card's prize type (GameDef.PRIZE_TYPE_CARD_SUPPORT)
	public const int PrizeSupport = 3;
	public const int CardTypeReinforce = 3;
	public const int PartyCount = 10;
	public const int PartyUnits = 6;
	public const int CardMax = 100;
	public const int CombineCost = 10;
	public const int PartsMax = 50;
	// the remodel material (ItemDef.MAT_REMODEL) that unit remodelling spends
	public const int MaterialRemodel = 9;
	// the remodel material that resetting a unit's remodel bonus costs
	public const int BonusResetCost = 100;
	// the money a cross omega evolution costs
	public const int CrossomegaGold = 5000;

	// What a new player owns: six unit cards of five kinds and rarities (three of them, and the
	// captain, in the main party), four reinforce cards, three pilot chips (one on a party unit, one
	// fresh, not yet designated to a unit) and three parts. Card ids are the player's own, from first + 101 on.
	public static List<OwnedCard> StartingCards(long first)
	{
		return new List<OwnedCard>
		{
			new OwnedCard { uniq_id = first + 101, type = CardTypeUnit, bid = 10000003, exp = BaseData.CardExp(1, 10), p_chip_uid = 301 },
			new OwnedCard { uniq_id = first + 102, type = CardTypeUnit, bid = 10000002, exp = BaseData.CardExp(0, 5) },
			new OwnedCard { uniq_id = first + 103, type = CardTypeUnit, bid = 10000001, exp = BaseData.CardExp(0, 8) },
			new OwnedCard { uniq_id = first + 104, type = CardTypeUnit, bid = 10000004, exp = 0 },
			new OwnedCard { uniq_id = first + 105, type = CardTypeUnit, bid = 10000005, exp = 0 },
			new OwnedCard { uniq_id = first + 106, type = CardTypeUnit, bid = 10000001, exp = 0, limit = 4 },
			new OwnedCard { uniq_id = first + 201, type = CardTypeReinforce, bid = 60000001 },
			new OwnedCard { uniq_id = first + 202, type = CardTypeReinforce, bid = 60000001 },
			new OwnedCard { uniq_id = first + 203, type = CardTypeReinforce, bid = 60000002 },
			new OwnedCard { uniq_id = first + 204, type = CardTypeReinforce, bid = 60000003 },
		};
	}

	public static List<OwnedParty> StartingParties(long first)
	{
		List<OwnedParty> parties = new List<OwnedParty>();
		for (int id = 0; id < PartyCount; id++)
		{
			parties.Add(new OwnedParty { id = id, units = new long[PartyUnits] });
		}
		parties[0].units = new long[] { first + 101, first + 102, first + 103, 0, 0, 0 };
		return parties;
	}

	public static List<OwnedPilotChip> StartingPilotChips(long first)
	{
		return new List<OwnedPilotChip>
		{
			new OwnedPilotChip { u_id = 301, b_id = 70000001, unit_uid = first + 101, rank = 1, skills = new List<OwnedPilotSkill> { new OwnedPilotSkill { id = 600001, rank = 1 }, new OwnedPilotSkill { id = 600002, rank = 1 } } },
			new OwnedPilotChip { u_id = 302, b_id = 70000002, unit_uid = 0, rank = 1 },
			new OwnedPilotChip { u_id = 303, b_id = 70000003, unit_uid = 0, rank = 0 },
		};
	}

	public static List<OwnedParts> StartingParts()
	{
		return new List<OwnedParts>
		{
			new OwnedParts { uniq_id = 401, id = 3000001 },
			new OwnedParts { uniq_id = 402, id = 3000002 },
			new OwnedParts { uniq_id = 403, id = 3000003 },
		};
	}

	// Two V-parts, on no unit: an Attack Core at level 1 and a Guard Core at level 4 (one sub slot open).
	public static List<OwnedVParts> StartingVParts()
	{
		return new List<OwnedVParts>
		{
			new OwnedVParts { uniq_id = 501, id = 5000001, lv = 1 },
			new OwnedVParts { uniq_id = 502, id = 5000002, lv = 4 },
		};
	}

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/CardCombineTop.do":
			// GameCardCombineTopResponse: the player's money, the combine cost (money a base level a
			// material) and its cards
			Dictionary<string, object> top = GameCalls.Ok();
			top["gold"] = Items.Count(player, Items.Gold);
			top["cost"] = CombineCost;
			top["list"] = player.cards.Select(card => (object)Card(player, card)).ToArray();
			return top;
		case "game/CardCombineMatSelect.do":
		{
			// GameCardCombineMatSelectResponse: the base unit's figures after taking the chosen
			// materials' exp
			OwnedCard baseCard = CardsOf(player, GameCalls.Field(form, "uniq_id")).FirstOrDefault();
			List<OwnedCard> materials = CardsOf(player, GameCalls.Field(form, "mat"));
			if (baseCard == null || baseCard.type != CardTypeUnit || materials.Contains(null))
			{
				return GameCalls.Error("no such card");
			}
			OwnedCard after = new OwnedCard { uniq_id = baseCard.uniq_id, type = baseCard.type, bid = baseCard.bid, limit = baseCard.limit, exp = baseCard.exp + CombineExp(baseCard, materials) };
			int[] figures = Figures(after, Level(after));
			Dictionary<string, object> preview = GameCalls.Ok();
			foreach (string rate in new string[] { "f1rate", "f2rate", "f3rate", "fa1rate", "fa2rate", "fa3rate" })
			{
				preview[rate] = 0;
			}
			preview["hp"] = figures[0];
			preview["atk"] = figures[1];
			preview["def"] = figures[2];
			preview["agi"] = figures[3];
			preview["total"] = figures.Sum();
			preview["limit"] = after.limit;
			return preview;
		}
		case "game/CardCombineExec.do":
		{
			// GameCardCombineExecResponse: the materials go, their exp goes to the base unit, and
			// the cost (base level x CombineCost a material) comes off the money
			OwnedCard baseCard = CardsOf(player, GameCalls.Field(form, "uniq_id")).FirstOrDefault();
			List<OwnedCard> materials = CardsOf(player, GameCalls.Field(form, "mat"));
			if (baseCard == null || baseCard.type != CardTypeUnit || materials.Count == 0 || materials.Contains(null) || materials.Contains(baseCard))
			{
				return GameCalls.Error("no such card");
			}
			int cost = Level(baseCard) * CombineCost * materials.Count;
			if (Items.Count(player, Items.Gold) < cost)
			{
				return GameCalls.Error("not enough money");
			}
			int beforeLv = Level(baseCard);
			int beforeExp = baseCard.exp;
			int[] before = Figures(baseCard, beforeLv);
			AddExp(baseCard, CombineExp(baseCard, materials));
			player.album = Album(player).ToList();
			foreach (OwnedCard material in materials)
			{
				RemoveCard(player, material);
			}
			player.items[Items.Gold] = Items.Count(player, Items.Gold) - cost;
			players.Save();
			int afterLv = Level(baseCard);
			int[] after = Figures(baseCard, afterLv);
			Dictionary<string, object> result = GameCalls.Ok();
			result["result"] = 0;
			result["gold"] = cost;
			result["mae_lv"] = beforeLv;
			result["mae_exp"] = beforeExp;
			result["mae_lb"] = baseCard.limit;
			result["mae_hp"] = before[0];
			result["mae_atk"] = before[1];
			result["mae_def"] = before[2];
			result["mae_agi"] = before[3];
			result["mae_ttl"] = before.Sum();
			result["ato_lv"] = afterLv;
			result["ato_exp"] = baseCard.exp;
			result["ato_lb"] = baseCard.limit;
			result["ato_hp"] = after[0];
			result["ato_atk"] = after[1];
			result["ato_def"] = after[2];
			result["ato_agi"] = after[3];
			result["ato_ttl"] = after.Sum();
			foreach (string skill in new string[] { "f1", "f2", "f3", "fa1", "fa2", "fa3", "m1", "m2", "m3" })
			{
				result["mae_" + skill] = 1;
				result["ato_" + skill] = 1;
			}
			result["learn_mind"] = new int[0];
			result["learn_skill"] = new int[0];
			result["did"] = new int[0];
			return result;
		}
		case "game/UserCardDetailRemodel.do":
		{
			// GameUserCardDetailRemodelResponse: the remodel bonuses offered for the card (once its
			// remodel slots are all used) and what resetting the chosen one costs
			OwnedCard remodelled = CardsOf(player, GameCalls.Field(form, "uniq_id")).FirstOrDefault();
			if (remodelled == null)
			{
				return GameCalls.Error("no such card");
			}
			Dictionary<string, object> remodel = GameCalls.Ok();
			remodel["flg"] = 0;
			remodel["bonus"] = (remodelled.bonus_offer ?? new List<int>()).ToArray();
			remodel["bonus_reset_cost"] = BonusResetCost;
			return remodel;
		}
		case "game/UnitRemodelExec.do":
		{
			// GameUnitRemodelExecResponse: hp, atk, def and agi more remodel slots on the unit card,
			// within its rarity's slots (DataContext.GetRemodelLimitNumber), each slot costing the
			// remodel material its remodel_cost row (the unit's r_cost) names for it
			OwnedCard unit = CardsOf(player, GameCalls.Field(form, "uniq_id")).FirstOrDefault();
			if (unit == null || unit.type != CardTypeUnit)
			{
				return GameCalls.Error("no such card");
			}
			JsonElement row = Row("unit", "id", unit.bid);
			int slots = RemodelSlots(BaseData.Int(row, "rarity")) + unit.limit;
			int[] used = { unit.cstm_hp, unit.cstm_atk, unit.cstm_def, unit.cstm_agi };
			int[] plus = new string[] { "hp", "atk", "def", "agi" }.Select(name => GameCalls.Number(form, name)).ToArray();
			if (plus.Any(n => n < 0) || plus.Sum() == 0 || used.Where((n, i) => n + plus[i] > slots).Any())
			{
				return GameCalls.Error("no such remodel");
			}
			int[] costs = BaseData.Table("remodel_cost").Where(c => BaseData.Int(c, "type") == BaseData.Int(row, "r_cost"))
				.Select(c => c.GetProperty("val").EnumerateArray().Select(v => v.GetInt32()).ToArray()).FirstOrDefault() ?? new int[0];
			int cost = used.Select((n, i) => costs.Skip(n).Take(plus[i]).Sum()).Sum();
			if (Items.Count(player, MaterialRemodel) < cost)
			{
				return GameCalls.Refusal("not enough remodel material");
			}
			player.items[MaterialRemodel] = Items.Count(player, MaterialRemodel) - cost;
			unit.cstm_hp += plus[0];
			unit.cstm_atk += plus[1];
			unit.cstm_def += plus[2];
			unit.cstm_agi += plus[3];
			if (unit.bns1 == 0 && new int[] { unit.cstm_hp, unit.cstm_atk, unit.cstm_def, unit.cstm_agi }.All(n => n == slots))
			{
				// every slot used: the first three remodel bonuses are offered
				unit.bonus_offer = BaseData.Table("remodel_bonus").Select(r => BaseData.Int(r, "id")).Take(3).ToList();
			}
			players.Save();
			Dictionary<string, object> remodelled = GameCalls.Ok();
			remodelled["flg"] = 0;
			remodelled["bonus"] = (unit.bonus_offer ?? new List<int>()).ToArray();
			return remodelled;
		}
		case "game/UserCardAlbum.do":
			// GameUserCardAlbumResponse: the units the player has owned (album) and those it owns
			Dictionary<string, object> album = GameCalls.Ok();
			album["card_ids"] = Album(player);
			album["rewards"] = AlbumRewards(player);
			players.Save();
			return album;
		case "game/UserPartyList.do":
		{
			// GameUserPartyListResponse: the parties, the main one, the one to show (party_no, or
			// the main one for -1) and the cost ceiling of the player's rank (user_rank)
			int partyNo;
			if (!int.TryParse(GameCalls.Field(form, "party_no"), out partyNo) || partyNo < 0 || partyNo >= player.parties.Count)
			{
				partyNo = player.main_party;
			}
			Dictionary<string, object> list = GameCalls.Ok();
			list["party"] = Parties(player);
			list["main_pt"] = player.main_party;
			list["disp_party_no"] = partyNo;
			list["cost"] = CostMax(player);
			list["end_time"] = 0;
			return list;
		}
		case "game/UnitPartySet.do":
		{
			// GameUnitPartySetResponse: the party pt_no takes the ship c1 (a ship the player holds;
			// 0, which the game sends for none, keeps the party's), the unit cards u1 to u6 and the
			// support cards s1 to s6 in their slots (0: none) and, with main 1, becomes the main party;
			// their cost stays within the rank's ceiling
			int partyNo;
			if (!int.TryParse(GameCalls.Field(form, "pt_no"), out partyNo) || partyNo < 0 || partyNo >= player.parties.Count)
			{
				return GameCalls.Error("no such party");
			}
			long ship;
			long.TryParse(GameCalls.Field(form, "c1"), out ship);
			ship = ship != 0 ? ship : player.parties[partyNo].ship;
			if (ship != 0 && ShipBid(player, ship) == 0)
			{
				return GameCalls.Error("no such card");
			}
			long[] units = new long[PartyUnits];
			for (int i = 0; i < PartyUnits; i++)
			{
				long.TryParse(GameCalls.Field(form, "u" + (i + 1)), out units[i]);
				if (units[i] != 0 && !player.cards.Any(card => card.uniq_id == units[i] && card.type == CardTypeUnit))
				{
					return GameCalls.Error("no such card");
				}
			}
			long[] supports = new long[PartyUnits];
			for (int i = 0; i < PartyUnits; i++)
			{
				long.TryParse(GameCalls.Field(form, "s" + (i + 1)), out supports[i]);
				if (supports[i] != 0 && !player.cards.Any(card => card.uniq_id == supports[i] && card.type == CardTypeSupport))
				{
					return GameCalls.Error("no such card");
				}
			}
			if (units.Concat(supports).Where(uid => uid != 0).Distinct().Count() != units.Concat(supports).Count(uid => uid != 0))
			{
				return GameCalls.Error("a card twice in the party");
			}
			int cost = units.Where(uid => uid != 0).Sum(uid => BaseData.Int(Row("unit", "id", player.cards.First(card => card.uniq_id == uid).bid), "cost"))
				+ supports.Where(uid => uid != 0).Sum(uid => BaseData.Int(Row("support", "id", player.cards.First(card => card.uniq_id == uid).bid), "cost"))
				+ BaseData.Int(Row("captain", "id", ship != 0 ? ShipBid(player, ship) : player.captain_bid), "cost");
			if (cost > CostMax(player))
			{
				return GameCalls.Error("over the cost");
			}
			player.parties[partyNo].units = units;
			player.parties[partyNo].supports = supports;
			player.parties[partyNo].ship = ship;
			if (GameCalls.Field(form, "main") == "1")
			{
				player.main_party = partyNo;
			}
			players.Save();
			return GameCalls.Ok();
		}
		case "game/UserCardDetail.do":
		{
			// GameUserCardDetailResponse: one of the player's cards (a unit with its chip, a support
			// card, a reinforce card, or a ship it holds); another player's is Quests.CardDetail's
			int owner = GameCalls.Number(form, "user_id");
			if (owner > 0 && owner != player.user_id)
			{
				return null;
			}
			long uid;
			long.TryParse(GameCalls.Field(form, "uniq_id"), out uid);
			OwnedCard card = player.cards.FirstOrDefault(c => c.uniq_id == uid);
			Dictionary<string, object> detail = GameCalls.Ok();
			if (card != null && card.type == CardTypeUnit)
			{
				detail["type"] = CardTypeUnit;
				detail["maxlv"] = MaxLevel(BaseData.Int(Row("unit", "id", card.bid), "rarity"), card.limit);
				detail["unit"] = PartyUnit(player, card, 0);
				OwnedPilotChip chip = ChipOn(player, card);
				if (chip != null)
				{
					detail["chip"] = PilotChip(player, chip);
				}
			}
			else if (card != null && card.type == CardTypeSupport)
			{
				detail["type"] = CardTypeSupport;
				detail["sup"] = Support(card, 0);
			}
			else if (card != null)
			{
				detail["type"] = CardTypeReinforce;
				detail["rein"] = new Dictionary<string, object> { { "uid", card.uniq_id }, { "bid", card.bid }, { "is_lock", card.is_lock } };
			}
			else if (ShipBid(player, uid) != 0)
			{
				detail["type"] = CardTypeCaptain;
				detail["cap"] = Captain(player, ShipBid(player, uid));
			}
			else
			{
				return GameCalls.Error("no such card");
			}
			return detail;
		}
		case "game/PilotChipMain.do":
			// GamePilotChipMainResponse: the pilots the pilot menu features (every pilot chip of the
			// base data, no banner, no time limit)
			Dictionary<string, object> pilots = GameCalls.Ok();
			pilots["list"] = BaseData.Table("pilot_chip").Select((chip, i) => (object)new Dictionary<string, object>
			{
				{ "id", i + 1 }, { "p_bid", chip.GetProperty("pilot_chip_id").GetInt32() }, { "bid", -1 }, { "start", 0 }, { "end", 0 },
			}).ToArray();
			pilots["tpc_fg"] = 0;
			return pilots;
		case "game/InventoryPilotChipList.do":
			// GameInventoryPilotChipListResponse: the player's pilot chips, each with the unit it is on
			Dictionary<string, object> chips = GameCalls.Ok();
			chips["list"] = PilotChips(player);
			chips["rc_fg"] = 0;
			return chips;
		case "game/PilotChipSkillList.do":
		case "game/PilotChipSetSkill.do":
		case "game/PilotChipSkillRankUp.do":
		{
			// The TAC tree of the pilot chip uniq_id: its abilities in the order of the chip's
			// pilot_chip_skill rows (skill_pos), each at the rank learned (0: not yet)
			long chipUid;
			long.TryParse(GameCalls.Field(form, "uniq_id"), out chipUid);
			OwnedPilotChip chip = player.pilot_chips.FirstOrDefault(c => c.u_id == chipUid);
			if (chip == null)
			{
				return GameCalls.Error("no such pilot chip");
			}
			if (chip.skills == null)
			{
				chip.skills = new List<OwnedPilotSkill>();
			}
			if (call == "game/PilotChipSetSkill.do")
			{
				// GamePilotChipSetSkillResponse: the learned abilities skill_ids are the ones equipped
				int[] ids = GameCalls.Field(form, "skill_ids").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
				if (ids.Any(id => !chip.skills.Any(skill => skill.id == id)))
				{
					return GameCalls.Refusal("ability not learned");
				}
				chip.skills.ForEach(skill => skill.equip = ids.Contains(skill.id) ? 1 : 0);
				players.Save();
				return GameCalls.Ok();
			}
			if (call == "game/PilotChipSkillRankUp.do")
			{
				// GamePilotChipSkillRankUpResponse: learns skill_id (or raises its rank) for the cp
				// (use_cp 1, the half with discount 1) or the items of the next rank's growth row
				int skillId = GameCalls.Number(form, "skill_id");
				OwnedPilotSkill learned = chip.skills.FirstOrDefault(skill => skill.id == skillId);
				int next = (learned != null ? learned.rank : 0) + 1;
				JsonElement[] rows = BaseData.Table("skill_unit_arena_pilot").Where(row => BaseData.Int(row, "id") == skillId && BaseData.Int(row, "rank") == next).ToArray();
				JsonElement[] growth = rows.Length == 0 ? rows : BaseData.Table("pilot_chip_growth").Where(row => BaseData.Int(row, "id") == BaseData.Int(rows[0], "growth_id")).ToArray();
				if (growth.Length == 0 || !BaseData.Table("pilot_chip_skill").Any(row => BaseData.Int(row, "pilot_chip_id") == chip.b_id && BaseData.Int(row, "skill_id") == skillId))
				{
					return GameCalls.Refusal("no such ability rank");
				}
				string pack = GameCalls.Field(form, "discount") == "1" ? "_ppack" : "";
				if (GameCalls.Field(form, "use_cp") == "1")
				{
					int cp = BaseData.Int(growth[0], "cp_free" + pack);
					if (player.cp_free < cp)
					{
						return GameCalls.Refusal("not enough cp");
					}
					player.cp_free -= cp;
				}
				else
				{
					for (int i = 1; i <= 3; i++)
					{
						int item = BaseData.Int(growth[0], "item_id" + i), num = BaseData.Int(growth[0], pack == "" ? "item_num" + i : "item_ppack_num" + i);
						if (item != 0 && Items.Count(player, item) < num)
						{
							return GameCalls.Refusal("not enough items");
						}
					}
					for (int i = 1; i <= 3; i++)
					{
						int item = BaseData.Int(growth[0], "item_id" + i), num = BaseData.Int(growth[0], pack == "" ? "item_num" + i : "item_ppack_num" + i);
						if (item != 0)
						{
							Items.AddItem(player, item, -num);
						}
					}
				}
				if (learned == null)
				{
					chip.skills.Add(new OwnedPilotSkill { id = skillId, rank = 1 });
				}
				else
				{
					learned.rank = next;
				}
				players.Save();
				return GameCalls.Ok();
			}
			// GamePilotChipSkillListResponse: the chip, its tree and the costumes its ranks bring
			// (the chip's pilot_chip_costume rows: the rank as the costume's param)
			Dictionary<string, object> tree = GameCalls.Ok();
			tree["chip"] = PilotChip(player, chip);
			tree["skill"] = BaseData.Table("pilot_chip_skill").Where(row => BaseData.Int(row, "pilot_chip_id") == chip.b_id).OrderBy(row => BaseData.Int(row, "skill_pos")).Select(row =>
			{
				OwnedPilotSkill learned = chip.skills.FirstOrDefault(skill => skill.id == BaseData.Int(row, "skill_id"));
				return (object)new Dictionary<string, object> { { "id", BaseData.Int(row, "skill_id") }, { "rank", learned != null ? learned.rank : 0 }, { "release_flg", 0 } };
			}).ToArray();
			tree["disp"] = BaseData.Table("pilot_chip_costume").Where(row => BaseData.Int(row, "pilot_chip_id") == chip.b_id)
				.Select(row => (object)new Dictionary<string, object> { { "image", row.GetProperty("image").GetString() }, { "param", BaseData.Int(row, "rank") } }).ToArray();
			return tree;
		}
		case "game/PilotChipGetPriceFlg.do":
		{
			// GamePilotChipGetPriceFlgResponse: no premium pack, so the full prices
			Dictionary<string, object> flag = GameCalls.Ok();
			flag["is_ppack_price"] = 0;
			return flag;
		}
		case "game/UnitSetPilotChipExec.do":
		{
			// GameUnitSetPilotChipExecResponse: slot 1 puts the pilot chip p_chip_uid on the unit
			// card uniq_id (off the unit it was on, and the unit's chip off it), slot 0 takes it off
			long uid, chipUid;
			long.TryParse(GameCalls.Field(form, "uniq_id"), out uid);
			long.TryParse(GameCalls.Field(form, "p_chip_uid"), out chipUid);
			OwnedCard unit = player.cards.FirstOrDefault(card => card.uniq_id == uid && card.type == CardTypeUnit);
			OwnedPilotChip chip = player.pilot_chips.FirstOrDefault(c => c.u_id == chipUid);
			if (unit == null || chip == null)
			{
				return GameCalls.Error("no such card");
			}
			foreach (OwnedCard card in player.cards.Where(card => card.p_chip_uid == chip.u_id || card == unit))
			{
				player.pilot_chips.Where(c => c.u_id == card.p_chip_uid).ToList().ForEach(c => c.unit_uid = 0);
				card.p_chip_uid = 0;
			}
			if (GameCalls.Field(form, "slot") == "1")
			{
				unit.p_chip_uid = chip.u_id;
				chip.unit_uid = unit.uniq_id;
			}
			players.Save();
			Dictionary<string, object> set = GameCalls.Ok();
			set["gold"] = 0;
			return set;
		}
		case "game/CardCombineEvolveExec.do":
		{
			// GameCardCombineEvolveExecResponse: the unit card becomes the unit its combine_evolve
			// row names, for the money and materials (items) of its combine_evolve_cost row
			long uid;
			long.TryParse(GameCalls.Field(form, "uniq_id"), out uid);
			OwnedCard unit = player.cards.FirstOrDefault(card => card.uniq_id == uid && card.type == CardTypeUnit);
			JsonElement evolve = unit != null ? BaseData.Table("combine_evolve").FirstOrDefault(row => BaseData.Int(row, "id") == unit.bid) : default(JsonElement);
			if (unit == null || evolve.ValueKind != JsonValueKind.Object)
			{
				return GameCalls.Error("no such evolution");
			}
			JsonElement cost = Row("combine_evolve_cost", "e_type", BaseData.Int(evolve, "e_type"));
			int gold = BaseData.Int(cost, "gold");
			List<object> spent = new List<object>();
			for (int m = 1; m <= 4; m++)
			{
				int item = BaseData.Int(cost, "m" + m + "_type");
				int num = BaseData.Int(cost, "m" + m + "_num");
				int owned;
				if (item != 0 && (!player.items.TryGetValue(item, out owned) || owned < num))
				{
					return GameCalls.Refusal("not enough materials");
				}
			}
			if (Items.Count(player, Items.Gold) < gold)
			{
				return GameCalls.Refusal("not enough money");
			}
			for (int m = 1; m <= 4; m++)
			{
				int item = BaseData.Int(cost, "m" + m + "_type");
				if (item != 0)
				{
					player.items[item] -= BaseData.Int(cost, "m" + m + "_num");
					spent.Add(new Dictionary<string, object> { { "id", item }, { "num", player.items[item] } });
				}
			}
			player.items[Items.Gold] = Items.Count(player, Items.Gold) - gold;
			unit.bid = BaseData.Int(evolve, "e_id");
			player.album = Album(player).ToList();
			players.Save();
			Dictionary<string, object> evolved = GameCalls.Ok();
			evolved["gold"] = gold;
			evolved["gg_id"] = 0;
			evolved["evolve_flg"] = 0;
			evolved["list"] = spent.ToArray();
			evolved["is_new_ps"] = 0;
			return evolved;
		}
		case "game/UnitTop.do":
			// GameUnitTopResponse: the unit menus' campaigns and marks (none run)
			Dictionary<string, object> unitTop = GameCalls.Ok();
			unitTop["c_list"] = new object[0];
			unitTop["rc_fg"] = 0;
			unitTop["tac_fg"] = 0;
			unitTop["album_fg"] = 0;
			return unitTop;
		case "game/UserCardLock.do":
		{
			// GameUserCardLockResponse: the card's lock turned over (a locked card is kept out of
			// materials and sales); a ship the player holds (the ship detail's lock sends its uid) is
			// locked as a card, in the player's ship_locks
			long uid;
			long.TryParse(GameCalls.Field(form, "uniq_id"), out uid);
			OwnedCard card = player.cards.FirstOrDefault(c => c.uniq_id == uid);
			bool ship = card == null && ShipBid(player, uid) != 0;
			if (card == null && !ship)
			{
				return GameCalls.Error("no such card");
			}
			if (ship && !player.ship_locks.Remove(uid))
			{
				player.ship_locks.Add(uid);
			}
			if (card != null)
			{
				card.is_lock = card.is_lock == 0 ? 1 : 0;
			}
			players.Save();
			Dictionary<string, object> locked = GameCalls.Ok();
			locked["uniq_id"] = uid;
			locked["is_lock"] = ship ? ShipLock(player, uid) : card.is_lock;
			return locked;
		}
		case "game/InventoryArenaPartsList.do":
			// GameInventoryArenaPartsListResponse: the player's V-parts (no campaign runs)
			Dictionary<string, object> vparts = GameCalls.Ok();
			vparts["list"] = player.vparts.Select(part => (object)VParts(player, part)).ToArray();
			vparts["c_list"] = new object[0];
			return vparts;
		case "game/ArenaPartsStrengthSelect.do":
		case "game/ArenaPartsStrengthExec.do":
		{
			// GameArenaPartsStrengthSelectResponse: the part's figures now, its main figure at the next
			// level, the next level's cost and success rate by money and by cp, and the player's money.
			// GameArenaPartsStrengthExecResponse: the part reinforced toward lv (at most 15), a try a
			// level, each a step that succeeds at its rate (a failed one spends its cost and leaves the
			// level); by money (cp 0) while it lasts or by cp (cp 1) at the cp way's rate and cost
			// (err 1 when it ran out, 2 when lv is past 15).
			long uid;
			long.TryParse(GameCalls.Field(form, "id"), out uid);
			OwnedVParts part = player.vparts.FirstOrDefault(p => p.uniq_id == uid);
			if (part == null)
			{
				return GameCalls.Error("no such parts");
			}
			JsonElement row = BaseData.Table("arena_parts").First(r => BaseData.Int(r, "id") == part.id);
			Dictionary<string, object> reply = GameCalls.Ok();
			if (call == "game/ArenaPartsStrengthSelect.do")
			{
				Dictionary<string, object> now = VPartsFigures(row, part.lv);
				foreach (string key in new[] { "m_val", "s1_type", "s1_val", "s2_type", "s2_val", "s3_type", "s3_val", "s4_type", "s4_val" })
				{
					reply[key] = now[key];
				}
				reply["m_type"] = BaseData.Int(row, "m_type");
				reply["m_up_val"] = VPartsFigures(row, Math.Min(part.lv + 1, VPartsMaxLevel))["m_val"];
				reply["s_flg"] = 0;
				reply["prob"] = reply["cpn_prob"] = VPartsProb(row, "e_prob", part.lv);
				reply["cp_prob"] = reply["cpn_cp_prob"] = VPartsProb(row, "e_cp_prob", part.lv);
				reply["gold"] = Items.Count(player, Items.Gold);
				reply["n_gold"] = reply["cpn_n_gold"] = BaseData.Int(row, "e_gold") * part.lv;
				reply["c_list"] = new object[0];
				reply["cp_use"] = BaseData.Int(row, "e_cp") * part.lv;
				return reply;
			}
			int target = GameCalls.Number(form, "lv");
			bool byCp = GameCalls.Number(form, "cp") != 0;
			int from = part.lv;
			List<object> steps = new List<object>();
			int err = target > VPartsMaxLevel ? 2 : 0;
			for (int tries = Math.Min(target, VPartsMaxLevel) - part.lv; tries > 0; tries--)
			{
				int cost = BaseData.Int(row, byCp ? "e_cp" : "e_gold") * part.lv;
				if ((byCp ? player.cp_free : Items.Count(player, Items.Gold)) < cost)
				{
					err = 1;
					break;
				}
				if (byCp)
				{
					player.cp_free -= cost;
				}
				else
				{
					Items.AddItem(player, Items.Gold, -cost);
				}
				int prob = VPartsProb(row, "e_prob", part.lv), cpProb = VPartsProb(row, "e_cp_prob", part.lv);
				bool success = Random.Shared.Next(100) < (byCp ? cpProb : prob);
				if (success)
				{
					part.lv++;
				}
				Dictionary<string, object> step = VPartsFigures(row, part.lv);
				step["idx"] = steps.Count;
				step["flg"] = success ? 1 : 0;
				step["use_gold"] = byCp ? 0 : cost;
				step["prob"] = prob * 100;
				step["cp_prob"] = cpProb * 100;
				steps.Add(step);
			}
			players.Save();
			OwnedCard on = player.cards.FirstOrDefault(c => c.uniq_id == part.unit_id);
			reply["lvup"] = part.lv - from;
			reply["gold"] = Items.Count(player, Items.Gold);
			reply["unit"] = on != null ? Card(player, on) : new Dictionary<string, object>();
			reply["list"] = steps.ToArray();
			reply["err"] = err;
			return reply;
		}
		case "game/UserCardList.do":
			// GameUserCardListResponse: the player's unit, support and reinforce cards, and its ships
			Dictionary<string, object> cards = GameCalls.Ok();
			cards["list"] = player.cards.Select(card => (object)Card(player, card)).Concat(Ships(player)).ToArray();
			return cards;
		case "game/InventoryPartsList.do":
			// GameInventoryPartsListResponse: the player's parts, each with the unit it is on
			Dictionary<string, object> partsList = GameCalls.Ok();
			partsList["list"] = player.parts.Select(part => (object)new Dictionary<string, object>
			{
				{ "uniq_id", part.uniq_id }, { "id", part.id }, { "unit_id", part.unit_id },
				{ "unit_bid", player.cards.Where(card => card.uniq_id == part.unit_id).Select(card => card.bid).FirstOrDefault() }, { "is_lock", part.is_lock },
			}).ToArray();
			return partsList;
		case "game/UnitSetPartsExec.do":
			return SetParts(player, form, players);
		case "game/CardCombineEnergyExec.do":
		{
			// GameCardCombineEnergyExecResponse: num energies of the next grade made by the
			// combine_energy row id, each from its m_num energies of the grade below and its gold
			int num = GameCalls.Number(form, "num");
			JsonElement recipe = BaseData.Table("combine_energy").FirstOrDefault(row => BaseData.Int(row, "id") == GameCalls.Number(form, "id"));
			if (recipe.ValueKind != JsonValueKind.Object || num < 1)
			{
				return GameCalls.Error("no such energy");
			}
			int material = BaseData.Int(recipe, "m_type"), need = BaseData.Int(recipe, "m_num") * num, gold = BaseData.Int(recipe, "gold") * num;
			if (Items.Count(player, material) < need)
			{
				return GameCalls.Refusal("not enough energy");
			}
			if (Items.Count(player, Items.Gold) < gold)
			{
				return GameCalls.Refusal("not enough money");
			}
			Items.AddItem(player, material, -need);
			Items.AddItem(player, BaseData.Int(recipe, "g_type"), num);
			Items.AddItem(player, Items.Gold, -gold);
			players.Save();
			Dictionary<string, object> energy = GameCalls.Ok();
			energy["gold"] = gold;
			return energy;
		}
		case "game/UserPilotChipLock.do":
		{
			// GameUserPilotChipLockResponse: the pilot chip's lock turned over (as UserCardLock a card's)
			long uid;
			long.TryParse(GameCalls.Field(form, "uniq_id"), out uid);
			OwnedPilotChip chip = player.pilot_chips.FirstOrDefault(c => c.u_id == uid);
			if (chip == null)
			{
				return GameCalls.Error("no such pilot chip");
			}
			chip.is_lock = chip.is_lock == 0 ? 1 : 0;
			players.Save();
			Dictionary<string, object> locked = GameCalls.Ok();
			locked["uniq_id"] = chip.u_id;
			locked["is_lock"] = chip.is_lock;
			return locked;
		}
		case "game/UserCardDetailPartyInfo.do":
		{
			// GameUserCardDetailPartyInfoResponse: the numbers (from 1) of the player's teams of each
			// kind that hold the unit card uniq_id: its parties and its arena attack and defense
			// parties (no VS, multi or guild defense teams are kept)
			long uid;
			long.TryParse(GameCalls.Field(form, "uniq_id"), out uid);
			if (!player.cards.Any(card => card.uniq_id == uid && card.type == CardTypeUnit))
			{
				return GameCalls.Error("no such card");
			}
			Dictionary<string, object> teams = GameCalls.Ok();
			teams["normal"] = player.parties.Where(party => party.units.Contains(uid)).Select(party => party.id + 1).ToArray();
			teams["arena_atk"] = player.arena_parties.Where(party => party.type == PvP.AttackParty && party.u.Contains(uid)).Select(party => party.pt_no + 1).ToArray();
			teams["arena_def"] = player.arena_parties.Where(party => party.type == PvP.DefenseParty && party.u.Contains(uid)).Select(party => party.pt_no + 1).ToArray();
			foreach (string kind in new[] { "vs", "multi", "guild_def" })
			{
				teams[kind] = new int[0];
			}
			return teams;
		}
		case "game/UnitPartyRemove.do":
		{
			// GameUnitPartyRemoveResponse: the unit card uniq_id leaves every team of the kind
			// party_type (CardDetailManager.OrganizeType: 0 parties, 2 arena attack, 3 arena defense),
			// a party's but where it leads (its first place, which the game's party window keeps too);
			// the support cards in its support slots leave with it (remove_sup_list)
			long uid;
			long.TryParse(GameCalls.Field(form, "uniq_id"), out uid);
			int kind = GameCalls.Number(form, "party_type");
			if (!player.cards.Any(card => card.uniq_id == uid && card.type == CardTypeUnit))
			{
				return GameCalls.Error("no such card");
			}
			List<long> supportsRemoved = new List<long>();
			if (kind == 0)
			{
				foreach (OwnedParty party in player.parties)
				{
					for (int i = 1; i < party.units.Length; i++)
					{
						if (party.units[i] == uid && party.supports != null && party.supports[i] != 0)
						{
							supportsRemoved.Add(party.supports[i]);
							party.supports[i] = 0;
						}
					}
				}
				player.parties.ForEach(party => party.units = party.units.Select((unit, i) => i > 0 && unit == uid ? 0 : unit).ToArray());
			}
			else if (kind == 2 || kind == 3)
			{
				player.arena_parties.Where(party => party.type == kind - 1).ToList().ForEach(party => party.u = party.u.Select(unit => unit == uid ? 0 : unit).ToArray());
			}
			players.Save();
			Dictionary<string, object> removed = GameCalls.Ok();
			removed["remove_sup_list"] = supportsRemoved.ToArray();
			return removed;
		}
		case "game/UnitMain.do":
		case "game/UnitSetMain.do":
		{
			// GameUnitMainResponse, GameUnitSetMainResponse: the helper units (main and sub) that
			// other players borrow; UnitSetMain makes the unit cards b_uniq_id and s_uniq_id (0: none)
			// the player's helper units
			if (call == "game/UnitSetMain.do")
			{
				long main, sub;
				long.TryParse(GameCalls.Field(form, "b_uniq_id"), out main);
				long.TryParse(GameCalls.Field(form, "s_uniq_id"), out sub);
				if (!player.cards.Any(card => card.uniq_id == main && card.type == CardTypeUnit) || sub != 0 && !player.cards.Any(card => card.uniq_id == sub && card.type == CardTypeUnit))
				{
					return GameCalls.Error("no such card");
				}
				player.helper_main = main;
				player.helper_sub = sub;
				players.Save();
			}
			Dictionary<string, object> helpers = GameCalls.Ok();
			helpers["b_uniq_id"] = HelperMain(player);
			helpers["s_uniq_id"] = player.cards.Any(card => card.uniq_id == player.helper_sub) ? player.helper_sub : 0;
			return helpers;
		}
		case "game/PilotChipRankUp.do":
		{
			// GamePilotChipRankUpResponse: the pilot chip uniq_id one rank up (to its pilot_chip row's
			// rank_max), for the cp (use_cp 1) or the items of the pilot_chip_growth row that its
			// pilot_chip_rank_growth row names for the next rank
			long uid;
			long.TryParse(GameCalls.Field(form, "uniq_id"), out uid);
			OwnedPilotChip chip = player.pilot_chips.FirstOrDefault(c => c.u_id == uid);
			if (chip == null)
			{
				return GameCalls.Error("no such pilot chip");
			}
			JsonElement pilot = Row("pilot_chip", "pilot_chip_id", chip.b_id);
			int next = chip.rank + 1;
			JsonElement rankGrowth = BaseData.Table("pilot_chip_rank_growth").FirstOrDefault(row => BaseData.Int(row, "id") == BaseData.Int(pilot, "growth_id"));
			JsonElement growth = next > BaseData.Int(pilot, "rank_max") || rankGrowth.ValueKind != JsonValueKind.Object ? default(JsonElement)
				: BaseData.Table("pilot_chip_growth").FirstOrDefault(row => BaseData.Int(row, "id") == BaseData.Int(rankGrowth, "growth_id_rank" + next));
			if (growth.ValueKind != JsonValueKind.Object)
			{
				return GameCalls.Refusal("no such pilot rank");
			}
			if (GameCalls.Field(form, "use_cp") == "1")
			{
				if (player.cp_free < BaseData.Int(growth, "cp_free"))
				{
					return GameCalls.Refusal("not enough cp");
				}
				player.cp_free -= BaseData.Int(growth, "cp_free");
			}
			else
			{
				if (Enumerable.Range(1, 3).Any(i => BaseData.Int(growth, "item_id" + i) != 0 && Items.Count(player, BaseData.Int(growth, "item_id" + i)) < BaseData.Int(growth, "item_num" + i)))
				{
					return GameCalls.Refusal("not enough items");
				}
				foreach (int i in Enumerable.Range(1, 3).Where(i => BaseData.Int(growth, "item_id" + i) != 0))
				{
					Items.AddItem(player, BaseData.Int(growth, "item_id" + i), -BaseData.Int(growth, "item_num" + i));
				}
			}
			chip.rank = next;
			players.Save();
			return GameCalls.Ok();
		}
		case "game/UnitRemodelBonusChoose.do":
		case "game/UnitRemodelBonusReset.do":
		{
			// GameUnitRemodelBonusChooseResponse: the unit card uniq_id takes the offered bonus
			// bonus_id. GameUnitRemodelBonusResetResponse: its bonus goes for BonusResetCost remodel
			// material, and three other bonuses than that one are offered instead.
			OwnedCard unit = CardsOf(player, GameCalls.Field(form, "uniq_id")).FirstOrDefault();
			if (unit == null || unit.type != CardTypeUnit)
			{
				return GameCalls.Error("no such card");
			}
			if (call == "game/UnitRemodelBonusChoose.do")
			{
				int bonusId = GameCalls.Number(form, "bonus_id");
				if (unit.bonus_offer == null || !unit.bonus_offer.Contains(bonusId))
				{
					return GameCalls.Refusal("no such bonus offered");
				}
				unit.bns1 = bonusId;
				unit.bonus_offer = new List<int>();
				players.Save();
				return GameCalls.Ok();
			}
			if (unit.bns1 == 0)
			{
				return GameCalls.Refusal("no bonus to reset");
			}
			if (Items.Count(player, MaterialRemodel) < BonusResetCost)
			{
				return GameCalls.Refusal("not enough remodel material");
			}
			Items.AddItem(player, MaterialRemodel, -BonusResetCost);
			int old = unit.bns1;
			unit.bns1 = 0;
			unit.bonus_offer = BaseData.Table("remodel_bonus").Select(r => BaseData.Int(r, "id")).Where(id => id != old).Take(3).ToList();
			players.Save();
			Dictionary<string, object> reset = GameCalls.Ok();
			reset["bonus"] = unit.bonus_offer.ToArray();
			return reset;
		}
		case "game/CardCrossomegaMatSelect.do":
		case "game/CardCrossomegaEvolveExec.do":
		{
			// The cross omega evolution of the unit card uniq_id with the unit card mat_id, as the
			// crossomega_evolve row of their units names it: the base becomes the row's evolve_id unit
			// (keeping its exp, limit break and remodel), the material goes, for CrossomegaGold money.
			// GameCardCrossomegaMatSelectResponse: the base's figures after it and the cost;
			// GameCardCrossomegaEvolveExecResponse: the evolved card.
			OwnedCard unit = CardsOf(player, GameCalls.Field(form, "uniq_id")).FirstOrDefault();
			OwnedCard material = CardsOf(player, GameCalls.Field(form, "mat_id")).FirstOrDefault();
			JsonElement evolve = unit == null || material == null || unit == material ? default(JsonElement)
				: BaseData.Table("crossomega_evolve").FirstOrDefault(row => BaseData.Int(row, "base_id") == unit.bid && BaseData.Int(row, "material_id") == material.bid);
			if (evolve.ValueKind != JsonValueKind.Object)
			{
				return GameCalls.Error("no such evolution");
			}
			if (call == "game/CardCrossomegaMatSelect.do")
			{
				OwnedCard after = new OwnedCard { uniq_id = unit.uniq_id, type = unit.type, bid = BaseData.Int(evolve, "evolve_id"), exp = unit.exp, limit = unit.limit, cstm_hp = unit.cstm_hp, cstm_atk = unit.cstm_atk, cstm_def = unit.cstm_def, cstm_agi = unit.cstm_agi, bns1 = unit.bns1 };
				int[] figures = Figures(after, Level(after));
				Dictionary<string, object> preview = GameCalls.Ok();
				preview["lv"] = Level(after);
				preview["exp"] = after.exp;
				preview["hp"] = figures[0];
				preview["atk"] = figures[1];
				preview["def"] = figures[2];
				preview["agi"] = figures[3];
				preview["total"] = figures.Sum();
				preview["gold"] = CrossomegaGold;
				return preview;
			}
			if (Items.Count(player, Items.Gold) < CrossomegaGold)
			{
				return GameCalls.Refusal("not enough money");
			}
			Items.AddItem(player, Items.Gold, -CrossomegaGold);
			RemoveCard(player, material);
			unit.bid = BaseData.Int(evolve, "evolve_id");
			player.album = Album(player).Concat(new[] { material.bid }).Distinct().ToList();
			players.Save();
			Dictionary<string, object> evolved = GameCalls.Ok();
			evolved["result"] = 0;
			evolved["gold"] = CrossomegaGold;
			evolved["card"] = Card(player, unit);
			return evolved;
		}
		case "game/PilotChipPersonalize.do":
		{
			// GamePilotChipPersonalizeResponse: the pilot chip uniq_id, not yet designated (rank 0)
			// and on a unit whose unit_personalize row gives a personalize bonus, is designated to
			// that unit: its personalize_id is the unit's bid and it is at rank 1
			long uid;
			long.TryParse(GameCalls.Field(form, "uniq_id"), out uid);
			OwnedPilotChip chip = player.pilot_chips.FirstOrDefault(c => c.u_id == uid);
			if (chip == null)
			{
				return GameCalls.Error("no such pilot chip");
			}
			OwnedCard unit = player.cards.FirstOrDefault(card => card.uniq_id == chip.unit_uid);
			if (chip.rank != 0 || unit == null)
			{
				return GameCalls.Refusal("the pilot chip cannot be designated");
			}
			if (!BaseData.Table("unit_personalize").Any(row => BaseData.Int(row, "unit_id") == unit.bid && BaseData.Int(row, "personalize_bonus_id") != 0))
			{
				return GameCalls.Refusal("the unit has no personalize bonus");
			}
			chip.personalize_id = unit.bid;
			chip.rank = 1;
			players.Save();
			return GameCalls.Ok();
		}
		}
		return null;
	}

	// The unit ids the player has owned: those it owns now and those it had (Player.album)
	public static int[] Album(Player player)
	{
		return player.cards.Where(card => card.type == CardTypeUnit).Select(card => card.bid)
			.Concat(player.album ?? new List<int>()).Distinct().OrderBy(id => id).ToArray();
	}

	// The album's rewards (SSvAlbumReward) of the titles whose album cards (as CollectionDatamodel
	// counts them) the player has all owned and whose album_reward row it has not been given yet:
	// each given now, its title saved in album_rewards.
	private static object[] AlbumRewards(Player player)
	{
		int[] owned = Album(player);
		List<object> rewards = new List<object>();
		foreach (JsonElement reward in BaseData.Table("album_reward"))
		{
			int title = BaseData.Int(reward, "title");
			IEnumerable<int> cards = BaseData.Table("unit").Where(u => BaseData.Int(u, "title") == title && BaseData.Int(u, "album_hidden") == 0 && BaseData.Int(u, "id") < 20000000).Select(u => BaseData.Int(u, "id"));
			if (player.album_rewards.Contains(title) || !cards.All(owned.Contains))
			{
				continue;
			}
			QuestBattle.Give(player, BaseData.Int(reward, "p_type"), BaseData.Int(reward, "p_id"), BaseData.Int(reward, "p_num"));
			player.album_rewards.Add(title);
			Dictionary<string, object> prize = new Dictionary<string, object> { { "p_type", BaseData.Int(reward, "p_type") }, { "p_id", BaseData.Int(reward, "p_id") }, { "p_num", BaseData.Int(reward, "p_num") } };
			rewards.Add(new Dictionary<string, object> { { "title", Row("msg_title_base", "id", title).GetProperty("title").GetString() }, { "prize", new object[] { prize } } });
		}
		return rewards.ToArray();
	}

	// The party cost ceiling of the player's rank (the "cost" of BaseData.UserRanks: 50 + rank)
	private static int CostMax(Player player)
	{
		return 50 + player.rank;
	}

	// The cards of a comma-separated list of uniq ids (a form field posted once per card)
	private static List<OwnedCard> CardsOf(Player player, string uids)
	{
		return uids.Split(',', StringSplitOptions.RemoveEmptyEntries)
			.Select(uid => player.cards.FirstOrDefault(card => card.uniq_id == long.Parse(uid)))
			.ToList();
	}

	// The game's job of a role (BattleDataUtil.GetJobType): roles without one count as role 0's
	private static int Job(int role)
	{
		return role == 0 || role == 1 || role == 2 || role == 3 || role == 4 || role == 6 || role == 7 ? role : 0;
	}

	// The exp that materials give a base unit (as the synthesis screen shows it): a unit its exp and
	// 1000 a level above 1, a reinforce card its exp_u; 0.6 of it where the job differs from the
	// base's (role 5 suits every job).
	private static int CombineExp(OwnedCard baseCard, List<OwnedCard> materials)
	{
		int baseJob = Job(BaseData.Int(Row("unit", "id", baseCard.bid), "role"));
		int exp = 0;
		foreach (OwnedCard material in materials)
		{
			JsonElement row = material.type == CardTypeUnit ? Row("unit", "id", material.bid) : Row("rein_card", "id", material.bid);
			int role = BaseData.Int(row, "role");
			bool sameJob = role == 5 || Job(role) == baseJob;
			int value = material.type == CardTypeUnit ? BaseData.Int(row, "exp") + (Level(material) - 1) * 1000 : BaseData.Int(row, "exp_u");
			exp += (int)Math.Round(value * (sameJob ? 1 : 0.6), MidpointRounding.AwayFromZero);
		}
		return exp;
	}

	// Adds exp to a unit card, held at the exp of its level cap (synthesis, a won battle's card exp).
	internal static void AddExp(OwnedCard card, int exp)
	{
		JsonElement unit = Row("unit", "id", card.bid);
		card.exp = Math.Min(card.exp + exp, BaseData.CardExp(BaseData.Int(unit, "exp_type"), MaxLevel(BaseData.Int(unit, "rarity"), card.limit)));
	}

	// A card leaves the player (a synthesis's material, an evolution's, a sale): out of its cards, of
	// every party and arena party holding it, and its pilot chip off it.
	internal static void RemoveCard(Player player, OwnedCard card)
	{
		player.cards.Remove(card);
		player.parties.ForEach(party => party.units = party.units.Select(uid => uid == card.uniq_id ? 0 : uid).ToArray());
		player.arena_parties.ForEach(party => party.u = party.u.Select(uid => uid == card.uniq_id ? 0 : uid).ToArray());
		player.pilot_chips.Where(chip => chip.unit_uid == card.uniq_id).ToList().ForEach(chip => chip.unit_uid = 0);
	}

	private static JsonElement Row(string table, string key, int id)
	{
		foreach (JsonElement row in BaseData.Table(table))
		{
			if (row.GetProperty(key).GetInt32() == id)
			{
				return row;
			}
		}
		throw new InvalidOperationException(table + " has no row " + id);
	}

	// A unit's level from its exp on its growth curve (BaseData.CardExp), held at its rarity's
	// level cap (GameDef.RARITY_MAXLV_*, 5 more a limit break).
	public static int Level(OwnedCard card)
	{
		if (card.type != CardTypeUnit)
		{
			return 1;
		}
		JsonElement unit = Row("unit", "id", card.bid);
		int expType = BaseData.Int(unit, "exp_type");
		int lv = 1;
		while (lv < BaseData.MaxCardLv && BaseData.CardExp(expType, lv + 1) <= card.exp)
		{
			lv++;
		}
		return Math.Min(lv, MaxLevel(BaseData.Int(unit, "rarity"), card.limit));
	}

	public static int MaxLevel(int rarity, int limit)
	{
		int[] caps = { 99, 20, 30, 40, 50, 60, 70, 40, 45, 50, 55 };
		return (rarity >= 0 && rarity < caps.Length ? caps[rarity] : 99) + limit * 5;
	}

	// hp, atk, def, agi at the card's level: *_s at level 1 to *_e at the rarity's cap, and *_lb a
	// limit break (the game's StructDefExtentions.GetBasicParam), and the remodel slots used: *1 each
	// of the rarity's first slots, *2 each slot past them (UnitReinforcementParamBar.CalcParam).
	private static int[] Figures(OwnedCard card, int lv)
	{
		JsonElement unit = Row("unit", "id", card.bid);
		int maxLv = MaxLevel(BaseData.Int(unit, "rarity"), 0);
		float rate = maxLv > 1 ? (float)(lv - 1) / (maxLv - 1) : 0f;
		int[] remodel = Remodel(card);
		return new string[] { "hp", "atk", "def", "agi" }
			.Select((name, i) => BaseData.Int(unit, name + "_s") + (int)((BaseData.Int(unit, name + "_e") - BaseData.Int(unit, name + "_s")) * rate) + BaseData.Int(unit, name + "_lb") * card.limit
				+ remodel[i])
			.ToArray();
	}

	// hp, atk, def, agi that the card's remodel adds (SSvUnit m_*): the slots used and the chosen bonus
	private static int[] Remodel(OwnedCard card)
	{
		JsonElement unit = Row("unit", "id", card.bid);
		int firstSlots = RemodelSlots(BaseData.Int(unit, "rarity"));
		int[] used = { card.cstm_hp, card.cstm_atk, card.cstm_def, card.cstm_agi };
		JsonElement bonus = BaseData.Table("remodel_bonus").FirstOrDefault(row => card.bns1 != 0 && BaseData.Int(row, "id") == card.bns1);
		return new string[] { "hp", "atk", "def", "agi" }
			.Select((name, i) => Math.Min(used[i], firstSlots) * BaseData.Int(unit, name + "1") + Math.Max(used[i] - firstSlots, 0) * BaseData.Int(unit, name + "2")
				+ (bonus.ValueKind == JsonValueKind.Object && BaseData.Int(bonus, "type") == i + 1 ? (int)bonus.GetProperty("val").GetDouble() : 0))
			.ToArray();
	}

	// hp, atk, def, agi that the parts in the card's slots add (SSvUnit p_*): their parts rows' flat
	// figures, by the types PowerUpMaker.CreatePowerUp reads (4 hp, 1 atk, 2 def, 3 agi)
	private static int[] PartsFigures(Player player, OwnedCard card)
	{
		int[] types = { 4, 1, 2, 3 };
		int[] sums = new int[4];
		foreach (OwnedParts part in player.parts.Where(p => p.unit_id == card.uniq_id && p.slot > 0))
		{
			JsonElement row = Row("parts", "id", part.id);
			for (int n = 1; n <= 5; n++)
			{
				int at = Array.IndexOf(types, BaseData.Int(row, "p" + n + "_type"));
				if (at >= 0 && row.TryGetProperty("p" + n + "_val", out JsonElement val))
				{
					sums[at] += (int)val.GetDouble();
				}
			}
		}
		return sums;
	}

	// The remodel slots of a rarity before limit breaks (DataContext.GetRemodelLimitNumber)
	private static int RemodelSlots(int rarity)
	{
		int[] slots = { 0, 2, 3, 4, 5, 6, 6, 4, 4, 5, 5 };
		return rarity >= 0 && rarity < slots.Length ? slots[rarity] : 0;
	}

	private static OwnedPilotChip ChipOn(Player player, OwnedCard card)
	{
		return player.pilot_chips.FirstOrDefault(chip => chip.u_id == card.p_chip_uid);
	}

	// the pilot chip's id on the card (PartyUnit's p_chip_bid; 0 none, or no card): the pilot face
	// of a leader on another player's row
	public static int ChipBid(Player player, OwnedCard card)
	{
		OwnedPilotChip chip = card == null ? null : ChipOn(player, card);
		return chip != null ? chip.b_id : 0;
	}

	// The SS chips a sale brings (SellUnitMain.CheckSSChipCountAtSell): a sold unit of ss > 0 brings its
	// ss where the player keeps another card of the same unit, or else of its sell group, at limit
	// break 4 or more (the one kept: such a card not sold, else the first such card).
	public static int SSChips(Player player, List<OwnedCard> sold)
	{
		int chips = 0;
		foreach (OwnedCard card in sold.Where(card => card.type == CardTypeUnit))
		{
			JsonElement unit = Row("unit", "id", card.bid);
			int group = BaseData.Int(unit, "sell_group_id");
			if (BaseData.Int(unit, "ss") > 0 && (Kept(player, sold, card, held => held.bid == card.bid)
				|| group > 0 && Kept(player, sold, card, held => BaseData.Int(Row("unit", "id", held.bid), "sell_group_id") == group)))
			{
				chips += BaseData.Int(unit, "ss");
			}
		}
		return chips;
	}

	private static bool Kept(Player player, List<OwnedCard> sold, OwnedCard card, Func<OwnedCard, bool> family)
	{
		List<OwnedCard> full = player.cards.Where(held => held.type == CardTypeUnit && held.limit >= 4 && family(held)).ToList();
		OwnedCard kept = full.FirstOrDefault(held => !sold.Contains(held)) ?? full.FirstOrDefault();
		return kept != null && kept != card;
	}

	// SSvCard: one card of the card list
	public static Dictionary<string, object> Card(Player player, OwnedCard card)
	{
		Dictionary<string, object> reply = new Dictionary<string, object>
		{
			{ "uniq_id", card.uniq_id },
			{ "type", card.type },
			{ "bid", card.bid },
			{ "is_lock", card.is_lock },
			{ "limit", card.limit },
			{ "exp", card.exp },
			{ "lv", Level(card) },
		};
		if (card.type == CardTypeUnit)
		{
			int[] figures = Figures(card, Level(card));
			JsonElement unit = Row("unit", "id", card.bid);
			reply["hp"] = figures[0];
			reply["atk"] = figures[1];
			reply["def"] = figures[2];
			reply["agi"] = figures[3];
			reply["mov"] = unit.GetProperty("mv").GetDouble();
			reply["total"] = figures.Sum();
			reply["f1_lv"] = 1;
			reply["skl_lv"] = 1;
			reply["cstm_hp"] = card.cstm_hp;
			reply["cstm_atk"] = card.cstm_atk;
			reply["cstm_def"] = card.cstm_def;
			reply["cstm_agi"] = card.cstm_agi;
			reply["bns1"] = card.bns1;
			// 1 in a party or arena party: the game's material, evolution and sale lists keep out a card of team 1
			reply["team"] = player.parties.Any(party => party.units.Contains(card.uniq_id)) || player.arena_parties.Any(party => party.u.Contains(card.uniq_id)) ? 1 : 0;
			OwnedPilotChip chip = ChipOn(player, card);
			reply["p_chip_uid"] = chip != null ? chip.u_id : 0;
			reply["p_chip_bid"] = chip != null ? chip.b_id : 0;
		}
		return reply;
	}

	// SSvUnit: a unit card in a party, at its position (1 to 6)
	public static Dictionary<string, object> PartyUnit(Player player, OwnedCard card, int posi)
	{
		int lv = Level(card);
		int[] figures = Figures(card, lv);
		OwnedPilotChip chip = ChipOn(player, card);
		int[] remodel = Remodel(card);
		int[] parts = PartsFigures(player, card);
		return new Dictionary<string, object>
		{
			{ "posi", posi },
			{ "uid", card.uniq_id },
			{ "bid", card.bid },
			{ "is_lock", card.is_lock },
			{ "lv", lv },
			{ "limit", card.limit },
			{ "exp", card.exp },
			{ "total", figures.Sum() },
			{ "f1_lv", 1 },
			{ "m1_lv", 1 },
			{ "p_chip_uid", chip != null ? chip.u_id : 0 },
			{ "p_chip_bid", chip != null ? chip.b_id : 0 },
			{ "chip", chip != null ? PilotChip(player, chip) : new Dictionary<string, object>() },
			{ "p1_uid", PartsIn(player, card, 1, "uid") }, { "p1_bid", PartsIn(player, card, 1, "bid") },
			{ "p2_uid", PartsIn(player, card, 2, "uid") }, { "p2_bid", PartsIn(player, card, 2, "bid") },
			{ "p3_uid", PartsIn(player, card, 3, "uid") }, { "p3_bid", PartsIn(player, card, 3, "bid") },
			{ "m_hp", remodel[0] }, { "m_atk", remodel[1] }, { "m_def", remodel[2] }, { "m_agi", remodel[3] },
			{ "p_hp", parts[0] }, { "p_atk", parts[1] }, { "p_def", parts[2] }, { "p_agi", parts[3] },
			{ "u1_flg", AbilityGot(player, card, 1) }, { "u2_flg", AbilityGot(player, card, 2) }, { "u3_flg", AbilityGot(player, card, 3) }, { "u4_flg", AbilityGot(player, card, 4) },
		};
	}

	// uN_flg: the unit's N-th V ability (skl_uN) got, as the game gives it (the "got ability" notice
	// that follows a unit quest's unlock, MissionSelectionController UnlockAbilityNotification; its
	// level, DataContext.GetAbilityUnlockLv): a unit quest of the card's unit whose quest_unit row
	// names the ability (skill_id) is open to the player (QuestBattle.UnitQuests)
	private static int AbilityGot(Player player, OwnedCard card, int n)
	{
		int skill = BaseData.Int(Row("unit", "id", card.bid), "skl_u" + n);
		return skill > 0 && BaseData.Table("quest_unit").Any(row => BaseData.Int(row, "unit_id") == card.bid && BaseData.Int(row, "skill_id") == skill && QuestBattle.UnitQuests(player).Contains(BaseData.Int(row, "story_id"))) ? 1 : 0;
	}

	// SSvUnitParty: the party's units (positions 1 to 6) and its ship
	public static object[] Parties(Player player)
	{
		return player.parties.Select(party => (object)new Dictionary<string, object>
		{
			{ "id", party.id },
			{ "unit", party.units
				.Select((uid, i) => new { card = player.cards.FirstOrDefault(card => card.uniq_id == uid), posi = i + 1 })
				.Where(entry => entry.card != null)
				.Select(entry => (object)PartyUnit(player, entry.card, entry.posi)).ToArray() },
			{ "cap", Captain(player, ShipBid(player, party.ship)) },
			{ "sup", (party.supports ?? new long[0])
				.Select((uid, i) => new { card = player.cards.FirstOrDefault(card => card.uniq_id == uid && card.type == CardTypeSupport), posi = i + 1 })
				.Where(entry => entry.card != null)
				.Select(entry => (object)Support(entry.card, entry.posi)).ToArray() },
		}).ToArray();
	}

	// SSvSupport: a support card in a party's support slot at its position (1 to 6; 0 its detail),
	// its skill at level 1 and no figures overriding its base data's
	public static Dictionary<string, object> Support(OwnedCard card, int posi)
	{
		return new Dictionary<string, object>
		{
			{ "posi", posi }, { "uid", card.uniq_id }, { "bid", card.bid }, { "is_lock", card.is_lock }, { "skl_lv", 1 },
			{ "hp", 0 }, { "atk", 0 }, { "def", 0 }, { "agi", 0 },
		};
	}

	// SSvCard: the ships the player holds (its captain and those the matrix trader gave it) as
	// captain cards at their levels, with the uniq ids the trader gives them and their hp and rec
	// there; the captain, which a party never set keeps, and a party's ship are in its parties
	// (team 1, which the sale list keeps from being sold)
	private static IEnumerable<object> Ships(Player player)
	{
		return HeldShips(player).Select(bid => (object)new Dictionary<string, object>
		{
			{ "uniq_id", Traders.ShipUid(player, bid) }, { "type", CardTypeCaptain }, { "bid", bid }, { "lv", Traders.ShipLevel(player, bid) },
			{ "hp", ShipFigure(player, bid, "hp") }, { "rec", ShipFigure(player, bid, "rec") },
			{ "team", ShipInParty(player, bid) ? 1 : 0 }, { "is_lock", ShipLock(player, Traders.ShipUid(player, bid)) },
		});
	}

	// A ship's hp or rec at the player's level of it: its captain row's figure and the figure's
	// _a a level above 1 (the game's StructDefExtentions.GetHP and GetRec)
	private static int ShipFigure(Player player, int bid, string name)
	{
		JsonElement row = Row("captain", "id", bid);
		return BaseData.Int(row, name) + BaseData.Int(row, name + "_a") * (Traders.ShipLevel(player, bid) - 1);
	}

	// the ships (bids) the player holds: its captain and those the matrix trader gave it
	public static IEnumerable<int> HeldShips(Player player)
	{
		return BaseData.Table("captain").Select(row => BaseData.Int(row, "id")).Where(bid => Traders.ShipLevel(player, bid) > 0);
	}

	// the ship bid the player holds by its uniq id (0: none)
	public static int ShipBid(Player player, long uid)
	{
		return HeldShips(player).FirstOrDefault(bid => Traders.ShipUid(player, bid) == uid);
	}

	// the ship is the player's captain or a party's ship
	public static bool ShipInParty(Player player, int bid)
	{
		return bid == player.captain_bid || player.parties.Any(party => ShipBid(player, party.ship) == bid);
	}

	// SSvCaptain: the ship bid the player holds (0: its captain) at its level
	public static Dictionary<string, object> Captain(Player player, int bid = 0)
	{
		bid = bid != 0 ? bid : player.captain_bid;
		return new Dictionary<string, object>
		{
			{ "uid", Traders.ShipUid(player, bid) }, { "bid", bid }, { "lv", Traders.ShipLevel(player, bid) }, { "skl_lv", 1 },
			{ "is_lock", ShipLock(player, Traders.ShipUid(player, bid)) },
		};
	}

	// a ship's lock (1 locked) by its uniq id
	private static int ShipLock(Player player, long uid)
	{
		return player.ship_locks.Contains(uid) ? 1 : 0;
	}

	// SSvInventoryPilotChip: a pilot chip the player owns, with the unit it is on
	public static Dictionary<string, object> PilotChip(Player player, OwnedPilotChip chip)
	{
		OwnedCard unit = player.cards.FirstOrDefault(card => card.uniq_id == chip.unit_uid);
		return new Dictionary<string, object>
		{
			{ "u_id", chip.u_id },
			{ "b_id", chip.b_id },
			{ "unit_uid", chip.unit_uid },
			{ "unit_bid", unit != null ? unit.bid : 0 },
			{ "is_lock", chip.is_lock },
			{ "rank", chip.rank },
			{ "skill", (chip.skills ?? new List<OwnedPilotSkill>()).Where(skill => skill.equip == 1).Select(skill => (object)new Dictionary<string, object> { { "id", skill.id }, { "rank", skill.rank } }).ToArray() },
			{ "personalize_id", chip.personalize_id },
		};
	}

	public static object[] PilotChips(Player player)
	{
		return player.pilot_chips.Select(chip => (object)PilotChip(player, chip)).ToArray();
	}

	public const int VPartsMaxLevel = 15;
	// the V-parts a player can hold (SSvUserStatus.vparts_max)
	public const int VPartsMax = 30;

	// The success rate (percent) of reinforcing a V-part of level lv by money or by cp: 100 less
	// the arena_parts row's e_prob or e_cp_prob a level past the first, at least 30.
	private static int VPartsProb(JsonElement row, string column, int lv)
	{
		return Math.Max(100 - BaseData.Int(row, column) * (lv - 1), 30);
	}

	// A V-part's figures at level lv: the main figure m_val + m_up a level past the first, and sub
	// slot k (types s_type, s_type + 1, ...) open from level 3 + 2k at 5 + k, doubled from level 12.
	public static Dictionary<string, object> VPartsFigures(JsonElement row, int lv)
	{
		Dictionary<string, object> figures = new Dictionary<string, object>();
		figures["lv"] = lv;
		figures["m_val"] = row.GetProperty("m_val").GetDouble() + row.GetProperty("m_up").GetDouble() * (lv - 1);
		for (int k = 0; k < 4; k++)
		{
			bool open = lv >= 3 + 2 * k;
			figures["s" + (k + 1) + "_type"] = open ? BaseData.Int(row, "s_type") + k : 0;
			figures["s" + (k + 1) + "_val"] = open ? (5.0 + k) * (lv >= 12 ? 2 : 1) : 0.0;
		}
		return figures;
	}

	// SSvInventoryArenaParts: a V-part the player owns with its figures at its level
	public static Dictionary<string, object> VParts(Player player, OwnedVParts part)
	{
		JsonElement row = BaseData.Table("arena_parts").First(r => BaseData.Int(r, "id") == part.id);
		Dictionary<string, object> figures = VPartsFigures(row, part.lv);
		OwnedCard unit = player.cards.FirstOrDefault(card => card.uniq_id == part.unit_id);
		return new Dictionary<string, object>
		{
			{ "uniq_id", part.uniq_id },
			{ "id", part.id },
			{ "name", row.GetProperty("name").GetString() },
			{ "lv", part.lv },
			{ "unit_id", part.unit_id },
			{ "unit_bid", unit != null ? unit.bid : 0 },
			{ "is_lock", part.is_lock },
			{ "equip", BaseData.Int(row, "equip") },
			{ "rarity", BaseData.Int(row, "rarity") },
			{ "attr", BaseData.Int(row, "attr") },
			{ "a_num", 0 },
			{ "a_type", 0 },
			{ "a_val", 0.0 },
			{ "m_type", part.m_type != 0 ? part.m_type : BaseData.Int(row, "m_type") },
			{ "m_val", figures["m_val"] },
			{ "s_gold", BaseData.Int(row, "sell_gold") },
			{ "e_gold", BaseData.Int(row, "e_gold") * part.lv },
			{ "sub", Enumerable.Range(1, 4).Where(k => (int)figures["s" + k + "_type"] != 0)
				.Select(k => (object)new Dictionary<string, object> { { "s_type", figures["s" + k + "_type"] }, { "s_val", figures["s" + k + "_val"] } }).ToArray() },
			{ "set_lv", BaseData.Int(row, "set_lv") },
		};
	}

	// The uniq id ("uid") or base id ("bid") of the part in a unit card's parts slot (0: none).
	private static long PartsIn(Player player, OwnedCard card, int slot, string what)
	{
		OwnedParts part = player.parts.FirstOrDefault(p => p.unit_id == card.uniq_id && p.slot == slot);
		return part == null ? 0 : what == "uid" ? part.uniq_id : part.id;
	}

	// GameUnitSetPartsExecResponse: puts the part parts_uid (0: none) in the unit card unit_uid's
	// parts slot (1 to 3), taking it off the unit or slot it was in and freeing the part that was in
	// the slot; refused when the unit's parts would cost more than its unit row's slot.
	private static Dictionary<string, object> SetParts(Player player, Dictionary<string, string> form, Players players)
	{
		long unitUid, partsUid;
		long.TryParse(GameCalls.Field(form, "unit_uid"), out unitUid);
		long.TryParse(GameCalls.Field(form, "parts_uid"), out partsUid);
		int slot = GameCalls.Number(form, "slot");
		OwnedCard card = player.cards.FirstOrDefault(c => c.uniq_id == unitUid && c.type == CardTypeUnit);
		OwnedParts part = player.parts.FirstOrDefault(p => p.uniq_id == partsUid);
		if (card == null || slot < 1 || slot > 3 || (partsUid != 0 && part == null))
		{
			return GameCalls.Error("no such unit, slot or parts");
		}
		OwnedParts before = player.parts.FirstOrDefault(p => p.unit_id == unitUid && p.slot == slot);
		int cost = player.parts.Where(p => p.unit_id == unitUid && p != before && p != part).Sum(p => BaseData.Int(Row("parts", "id", p.id), "slot"))
			+ (part != null ? BaseData.Int(Row("parts", "id", part.id), "slot") : 0);
		if (cost > BaseData.Int(Row("unit", "id", card.bid), "slot"))
		{
			return GameCalls.Error("the parts cost too much");
		}
		if (before != null)
		{
			before.unit_id = 0;
			before.slot = 0;
		}
		if (part != null)
		{
			part.unit_id = unitUid;
			part.slot = slot;
		}
		players.Save();
		return GameCalls.Ok();
	}

	// The player's main helper unit: the one chosen while the player owns it, else its main party's
	// leader
	public static long HelperMain(Player player)
	{
		return player.cards.Any(card => card.uniq_id == player.helper_main) ? player.helper_main : player.parties[player.main_party].units[0];
	}
}

using System.Collections.Generic;

/// <summary>
/// Unit helpers for the detail screens: finisher and mind levels by skill ID (the unit's slots 1-3
/// follow the master row's skl_f1-3 and skl_m1-3), the omega mind a level-2 mind turns into, the
/// limit breaks a material gives, and the max and default status of a unit shown without a card.
/// </summary>
public static partial class StructDefExtentions
{
	/// <summary>
	/// Level of the finisher finish_id: f1_lv-f3_lv for skl_f1-3; 0 when the unit does not have it.
	/// Finishers come from the unit alone, so isMix (mixing in the pilot chip's skills) changes nothing here.
	/// </summary>
	public static int GetFinishLv(this SSvUnit unit, SSvUnitBaseData data, int finish_id, bool isMix = true)
	{
		if (unit == null || data == null || finish_id <= 0)
		{
			return 0;
		}
		if (finish_id == data.skl_f1) return unit.f1_lv;
		if (finish_id == data.skl_f2) return unit.f2_lv;
		if (finish_id == data.skl_f3) return unit.f3_lv;
		return 0;
	}

	/// <summary>
	/// Arena level of the finisher finish_id: fa1_lv-fa3_lv, slots as in GetFinishLv.
	/// </summary>
	public static int GetArenaFinishLv(this SSvUnit unit, SSvUnitBaseData data, int finish_id)
	{
		if (unit == null || data == null || finish_id <= 0)
		{
			return 0;
		}
		if (finish_id == data.skl_f1) return unit.fa1_lv;
		if (finish_id == data.skl_f2) return unit.fa2_lv;
		if (finish_id == data.skl_f3) return unit.fa3_lv;
		return 0;
	}

	/// <summary>
	/// Level of the mind mind_id: m1_lv-m3_lv for the unit's skl_m1-3, or, with isMix, for the
	/// fitted pilot chip's m_skill_id1-3 in the same slot order; 0 otherwise.
	/// </summary>
	public static int GetMindLv(this SSvUnit unit, SSvUnitBaseData data, int mind_id, bool isMix = true)
	{
		if (unit == null || data == null || mind_id <= 0)
		{
			return 0;
		}
		if (mind_id == data.skl_m1) return unit.m1_lv;
		if (mind_id == data.skl_m2) return unit.m2_lv;
		if (mind_id == data.skl_m3) return unit.m3_lv;
		if (isMix)
		{
			SSvPilotChipBaseData chip = DataContext.GetPilotChipBaseData(unit.p_chip_bid);
			if (chip != null)
			{
				if (mind_id == chip.m_skill_id1) return unit.m1_lv;
				if (mind_id == chip.m_skill_id2) return unit.m2_lv;
				if (mind_id == chip.m_skill_id3) return unit.m3_lv;
			}
		}
		return 0;
	}

	/// <summary>
	/// The mind comes from the fitted pilot chip (one of its m_skill_id1-3) rather than the unit.
	/// </summary>
	public static bool IsMindIdPilot(this SSvUnit unit, int mind_id)
	{
		return IsPilotChipMind(unit.p_chip_bid, mind_id);
	}

	public static bool IsMindIdPilot(this SSvFriendList friend, int mind_id)
	{
		return IsPilotChipMind(friend.p_chip_bid, mind_id);
	}

	private static bool IsPilotChipMind(int chip_bid, int mind_id)
	{
		SSvPilotChipBaseData chip = DataContext.GetPilotChipBaseData(chip_bid);
		return chip != null && mind_id > 0 && (mind_id == chip.m_skill_id1 || mind_id == chip.m_skill_id2 || mind_id == chip.m_skill_id3);
	}

	/// <summary>
	/// ID of the omega mind paired with mind_id: the pilot chip's m_skill_idN_omega when is_pilot,
	/// else the unit's skl_mN_omega; 0 when there is none.
	/// </summary>
	private static int GetOmegaMindId(int unit_bid, int chip_bid, int mind_id, bool is_pilot)
	{
		if (is_pilot)
		{
			SSvPilotChipBaseData chip = DataContext.GetPilotChipBaseData(chip_bid);
			if (chip == null) return 0;
			if (mind_id == chip.m_skill_id1) return chip.m_skill_id1_omega;
			if (mind_id == chip.m_skill_id2) return chip.m_skill_id2_omega;
			if (mind_id == chip.m_skill_id3) return chip.m_skill_id3_omega;
			return 0;
		}
		SSvUnitBaseData data = DataContext.GetUnitBaseData(unit_bid);
		if (data == null) return 0;
		if (mind_id == data.skl_m1) return data.skl_m1_omega;
		if (mind_id == data.skl_m2) return data.skl_m2_omega;
		if (mind_id == data.skl_m3) return data.skl_m3_omega;
		return 0;
	}

	/// <summary>
	/// The omega mind that mind_id becomes at level 2; null when there is none.
	/// </summary>
	public static SSvSkillMindBaseData GetTargetOmegaMindBase(this SSvUnit unit, int mind_id, bool is_pilot)
	{
		int omega_id = GetOmegaMindId(unit.bid, unit.p_chip_bid, mind_id, is_pilot);
		return omega_id > 0 ? DataContext.GetSkillMindBaseData(omega_id) : null;
	}

	public static SSvSkillMindBaseData GetTargetOmegaMindBase(this SSvFriendList friend, int mind_id, bool is_pilot)
	{
		int omega_id = GetOmegaMindId(friend.l_bid, friend.p_chip_bid, mind_id, is_pilot);
		return omega_id > 0 ? DataContext.GetSkillMindBaseData(omega_id) : null;
	}

	/// <summary>
	/// Arena row of the omega mind that mind_id becomes at level 2; null when there is none.
	/// </summary>
	public static SSvSkillMindArenaBaseData GetArenaTargetOmegaMindBase(this SSvUnit unit, int mind_id, bool is_pilot)
	{
		int omega_id = GetOmegaMindId(unit.bid, unit.p_chip_bid, mind_id, is_pilot);
		return omega_id > 0 ? DataContext.GetSkillMindArenaBaseData(omega_id) : null;
	}

	/// <summary>
	/// Limit breaks the material (material_bid, of group material_group_id) gives the base card: one
	/// for the same unit or a unit of the same group while the base can still break, else none.
	/// </summary>
	public static int GetLimitBreakCount(SSvCard base_card, int material_bid, int material_group_id)
	{
		if (base_card == null || !base_card.IsUnitLimitBreakOK() || base_card.limit >= GameDef.LIMITBREAK_CNT)
		{
			return 0;
		}
		if (material_bid == base_card.bid || (material_group_id > 0 && material_group_id == base_card.GetGroupId()))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// The unit at its highest: every limit break it can take and the maximum level that gives.
	/// </summary>
	public static SSvUnit GetMaxStatus(this SSvUnit unit)
	{
		SSvUnit max = new SSvUnit();
		max.bid = unit.bid;
		max.p_chip_bid = unit.p_chip_bid;
		max.p_chip_uid = unit.p_chip_uid;
		SSvUnitBaseData data = DataContext.GetUnitBaseData(unit.bid);
		max.limit = (byte)(data.IsUnitLimitBreakOK() ? GameDef.LIMITBREAK_CNT : 0);
		max.lv = data != null ? data.GetUnitMaxLv(max.limit) : unit.lv;
		return max;
	}

	/// <summary>
	/// The unit bid as obtained: level 1, no limit break.
	/// </summary>
	public static SSvUnit GetDefaultStatus(this SSvUnit unit, int bid)
	{
		SSvUnit def = new SSvUnit();
		def.bid = bid;
		def.lv = 1;
		def.limit = 0;
		return def;
	}

	/// <summary>
	/// Names of the units the pilot chip fits, one a line; empty when it fits none.
	/// </summary>
	public static string GetUnitName(this SSvPilotChipBaseData chip, bool warning = false)
	{
		List<int> bids = DataContext.GetPilotChipCapableUnits(chip.pilot_chip_id, warning);
		if (bids == null)
		{
			return string.Empty;
		}
		List<string> names = new List<string>();
		foreach (int bid in bids)
		{
			SSvUnitBaseData data = DataContext.GetUnitBaseData(bid, warning);
			if (data != null)
			{
				names.Add(data.m_name);
			}
		}
		return string.Join("\n", names.ToArray());
	}
	/// <summary>
	/// Action value (行動値) from agility, terrain rank and size, as DataContext.GetActionParam.
	/// </summary>
	public static float GetActionParam(this BasicParam param, int agi, int adapt_rank, int size, bool Check_Additional_Value = false)
	{
		return DataContext.GetActionParam(agi, adapt_rank, size, Check_Additional_Value);
	}

	/// <summary>
	/// Terrain ranks: land, sea, air and space. A flying unit (fly 1) moves over land and sea at
	/// no less than its air rank.
	/// </summary>
	public static void GetAdptParam(this SSvUnitBaseData data, ref byte fld, ref byte sea, ref byte air, ref byte ex)
	{
		fld = data.adapt_fld;
		sea = data.adapt_sea;
		air = data.adapt_sky;
		ex = data.adapt_spc;
		if (data.fly == 1)
		{
			if (fld < air) fld = air;
			if (sea < air) sea = air;
		}
	}

	/// <summary>
	/// Total experience needed to reach lv on the unit's growth curve (exp_type); 0 past the table.
	/// </summary>
	public static int GetPilotEXP(this SSvUnitBaseData data, int lv, bool warning = false)
	{
		SSvCardExp row = DataContext.GetPilotCaptainExpTable(data.exp_type, lv, warning);
		return row != null ? row.exp : 0;
	}
	/// <summary>
	/// Total power of the unit: the sum of its basic parameters; 0 when its master row is missing.
	/// </summary>
	public static int GetTotalPower(this SSvUnit unit)
	{
		BasicParam param = unit.GetBasicParam();
		return param != null ? param.GetTotalPower() : 0;
	}
	/// <summary>
	/// The special guest as a unit: level 1 with the guest's own hp, atk, df and agi (carried as the
	/// remodel part above the level-1 base, so GetBasicParam gives them back), its f_no-th
	/// finisher and m_no-th mind (1-3) and fo_flg as the omega finisher flag.
	/// </summary>
	public static SSvUnit GetSpGuestUnit(SSvSpGuestBaseData guest)
	{
		SSvUnit unit = new SSvUnit();
		unit.bid = guest.unit_id;
		unit.lv = 1;
		unit.skl_omega = guest.fo_flg;
		SSvUnitBaseData data = DataContext.GetUnitBaseData(guest.unit_id);
		if (data != null)
		{
			unit.m_hp = guest.hp - data.hp_s;
			unit.m_atk = guest.atk - data.atk_s;
			unit.m_def = guest.df - data.def_s;
			unit.m_agi = guest.agi - data.agi_s;
			int[] finishers = { data.skl_f1, data.skl_f2, data.skl_f3 };
			int[] minds = { data.skl_m1, data.skl_m2, data.skl_m3 };
			unit.btl_finish = guest.f_no >= 1 && guest.f_no <= 3 ? finishers[guest.f_no - 1] : data.skl_f1;
			unit.btl_mind = guest.m_no >= 1 && guest.m_no <= 3 ? minds[guest.m_no - 1] : data.skl_m1;
		}
		return unit;
	}
	/// <summary>
	/// Records the pilot chip fitted to the card (bid 0 and uid 0: none).
	/// </summary>
	public static void SetPilotChip(this SSvCard card, int p_chip_bid, long p_chip_uid)
	{
		card.p_chip_bid = p_chip_bid;
		card.p_chip_uid = (int)p_chip_uid;
	}
	/// <summary>
	/// The units that join the unit's cross omega (skl_xomega) by the combination table, each once
	/// and the unit itself left out; empty when it has none.
	/// </summary>
	public static List<int> GetCrossOmegaCombiBaseIdList(this SSvUnit unit)
	{
		List<int> ids = new List<int>();
		List<List<int>> combiList;
		if (DataContext.crossomega_combi == null || !DataContext.crossomega_combi.TryGetValue(unit.skl_xomega, out combiList))
		{
			return ids;
		}
		foreach (List<int> combi in combiList)
		{
			foreach (int bid in combi)
			{
				if (bid != unit.bid && !ids.Contains(bid))
				{
					ids.Add(bid);
				}
			}
		}
		return ids;
	}
	/// <summary>
	/// The unit's rarity in strength order (GameDef.RARITY_SORT_*), as GetRaritySort gives it for a
	/// card; RARITY_SORT_NONE without a master row.
	/// </summary>
	public static int GetRaritySortWeight(SSvUnitBaseData unit)
	{
		if (unit == null)
		{
			return GameDef.RARITY_SORT_NONE;
		}
		switch (unit.rarity)
		{
		case GameDef.RARITY_C:		return GameDef.RARITY_SORT_C;
		case GameDef.RARITY_UC:		return GameDef.RARITY_SORT_UC;
		case GameDef.RARITY_R:		return GameDef.RARITY_SORT_R;
		case GameDef.RARITY_R_P:	return GameDef.RARITY_SORT_R_P;
		case GameDef.RARITY_R_PP:	return GameDef.RARITY_SORT_R_PP;
		case GameDef.RARITY_SR:		return GameDef.RARITY_SORT_SR;
		case GameDef.RARITY_SR_P:	return GameDef.RARITY_SORT_SR_P;
		case GameDef.RARITY_SR_PP:	return GameDef.RARITY_SORT_SR_PP;
		case GameDef.RARITY_SSR:	return GameDef.RARITY_SORT_SSR;
		case GameDef.RARITY_UR:		return GameDef.RARITY_SORT_UR;
		}
		return GameDef.RARITY_SORT_NONE;
	}
}

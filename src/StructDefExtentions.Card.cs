using UnityEngine;

/// <summary>
/// Card helpers read from the card's base data: rarity, its sort order, maximum level and cost,
/// and the stat ratio of a party over its cost.
/// </summary>
public static partial class StructDefExtentions
{
	/// <summary>
	/// The levels one limit break adds to a unit card's maximum level (four breaks at most).
	/// </summary>
	private const int LIMIT_BREAK_ADD_LV = 5;

	/// <summary>
	/// Rarity of the card (GameDef.RARITY_*) from the base data of its kind; RARITY_NONE when the
	/// base data is not there.
	/// </summary>
	public static int GetRarity(this SSvCard card)
	{
		switch (card.type)
		{
		case GameDef.CARD_TYPE_UNIT:
			{
				SSvUnitBaseData data = DataContext.GetUnitBaseData(card.bid);
				return data != null ? data.rarity : GameDef.RARITY_NONE;
			}
		case GameDef.CARD_TYPE_CAPTAIN:
			{
				SSvCaptainBaseData data = DataContext.GetCaptainBaseData(card.bid);
				return data != null ? data.rarity : GameDef.RARITY_NONE;
			}
		case GameDef.CARD_TYPE_SUPPORT:
			{
				SSvSupportBaseData data = DataContext.GetSupportBaseData(card.bid);
				return data != null ? data.rarity : GameDef.RARITY_NONE;
			}
		case GameDef.CARD_TYPE_REINFORCE:
			{
				SSvReinforceCardBaseData data = DataContext.GetReinforceCardBaseData(card.bid);
				return data != null ? data.rarity : GameDef.RARITY_NONE;
			}
		case GameDef.CARD_TYPE_PILOT_CHIP:
			{
				SSvPilotChipBaseData data = DataContext.GetPilotChipBaseData(card.bid);
				return data != null ? data.pilot_rarity : GameDef.RARITY_NONE;
			}
		}
		return GameDef.RARITY_NONE;
	}

	/// <summary>
	/// The card's rarity in strength order (GameDef.RARITY_SORT_*): R+ and R++ rank between R and
	/// SR, SR+ and SR++ between SR and SSR.
	/// </summary>
	public static int GetRaritySort(this SSvCard card)
	{
		switch (card.GetRarity())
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

	/// <summary>
	/// Maximum level of a rarity (GameDef.RARITY_MAXLV_*); GameDef.MAXLV for any other.
	/// </summary>
	private static int GetRarityMaxLv(int rarity)
	{
		switch (rarity)
		{
		case GameDef.RARITY_C:		return GameDef.RARITY_MAXLV_C;
		case GameDef.RARITY_UC:		return GameDef.RARITY_MAXLV_UC;
		case GameDef.RARITY_R:		return GameDef.RARITY_MAXLV_R;
		case GameDef.RARITY_SR:		return GameDef.RARITY_MAXLV_SR;
		case GameDef.RARITY_SSR:	return GameDef.RARITY_MAXLV_SSR;
		case GameDef.RARITY_UR:		return GameDef.RARITY_MAXLV_UR;
		case GameDef.RARITY_R_P:	return GameDef.RARITY_MAXLV_R_P;
		case GameDef.RARITY_R_PP:	return GameDef.RARITY_MAXLV_R_PP;
		case GameDef.RARITY_SR_P:	return GameDef.RARITY_MAXLV_SR_P;
		case GameDef.RARITY_SR_PP:	return GameDef.RARITY_MAXLV_SR_PP;
		}
		return GameDef.MAXLV;
	}

	/// <summary>
	/// Maximum level the card can reach now: a ship's is GameDef.SHIP_MAXLV; otherwise the maximum
	/// of its rarity, which each limit break the card has raises by 5 (an SR unit with two breaks:
	/// 50 + 2 * 5 = 60).
	/// </summary>
	public static int GetMaxLv(this SSvCard card)
	{
		if (card.type == GameDef.CARD_TYPE_CAPTAIN)
		{
			return GameDef.SHIP_MAXLV;
		}
		return GetRarityMaxLv(card.GetRarity()) + card.limit * LIMIT_BREAK_ADD_LV;
	}

	/// <summary>
	/// Maximum level of the unit with limit_break limit breaks: its rarity's maximum plus 5 a
	/// break.
	/// </summary>
	public static int GetUnitMaxLv(this SSvUnitBaseData unit, int limit_break)
	{
		return GetRarityMaxLv(unit.rarity) + limit_break * LIMIT_BREAK_ADD_LV;
	}

	/// <summary>
	/// The card's cost in a party, from the base data of its kind (0 for a reinforce card or when
	/// the base data is not there).
	/// </summary>
	public static int GetCost(this SSvCard card)
	{
		switch (card.type)
		{
		case GameDef.CARD_TYPE_UNIT:
			{
				SSvUnitBaseData data = DataContext.GetUnitBaseData(card.bid);
				return data != null ? data.cost : 0;
			}
		case GameDef.CARD_TYPE_CAPTAIN:
			{
				SSvCaptainBaseData data = DataContext.GetCaptainBaseData(card.bid);
				return data != null ? data.cost : 0;
			}
		case GameDef.CARD_TYPE_SUPPORT:
			{
				SSvSupportBaseData data = DataContext.GetSupportBaseData(card.bid);
				return data != null ? data.cost : 0;
			}
		}
		return 0;
	}

	/// <summary>
	/// The ratio a party's stats keep when its cost is over the maximum: 1 within the maximum, and
	/// GameDef.PARTY_COST_OVER_RATIO percent less for each cost point over it, down to at most
	/// GameDef.PARTY_COST_OVER_RATIO_MAX percent less (cost 105 of 100: 0.95; 180 of 100: 0.5).
	/// </summary>
	public static float GetCostOverRatio(int cost, int maxCost)
	{
		if (cost <= maxCost)
		{
			return 1f;
		}
		int percent = Mathf.Min((cost - maxCost) * GameDef.PARTY_COST_OVER_RATIO, GameDef.PARTY_COST_OVER_RATIO_MAX);
		return 1f - percent / 100f;
	}
}

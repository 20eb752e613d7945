/// <summary>
/// Omega and cross omega helpers: whether a card's unit takes part in a cross omega evolution (as
/// base, material or evolved unit, after SSvCrossomegaEvolveBaseData), the unit it evolves into,
/// and whether a card has its omega or cross omega finisher.
/// </summary>
public static partial class StructDefExtentions
{
	/// <summary>
	/// The card's unit is the base of a cross omega evolution.
	/// </summary>
	public static bool IsCrossOmegaBase(this SSvCard card)
	{
		return DataContext.GetSSvCrossomegaEvolveBaseDataFromBaseId(card.bid) != null;
	}

	public static bool IsCrossOmegaBase(this SSvUnit unit)
	{
		return DataContext.GetSSvCrossomegaEvolveBaseDataFromBaseId(unit.bid) != null;
	}

	public static bool IsCrossOmegaBase(this SSvGekitaiCard card)
	{
		return DataContext.GetSSvCrossomegaEvolveBaseDataFromBaseId(card.bid) != null;
	}

	/// <summary>
	/// The card's unit is the unit a cross omega evolution makes.
	/// </summary>
	public static bool IsCrossOmegaEvolved(this SSvCard card)
	{
		return DataContext.GetSSvCrossomegaEvolveBaseDataFromEvolveID(card.bid) != null;
	}

	/// <summary>
	/// The card's unit is the material of the cross omega evolution of the base unit base_bid.
	/// </summary>
	public static bool IsCrossOmegaMaterial(this SSvCard card, int base_bid)
	{
		SSvCrossomegaEvolveBaseData data = DataContext.GetSSvCrossomegaEvolveBaseDataFromMaterialId(card.bid);
		return data != null && data.base_id == base_bid;
	}

	/// <summary>
	/// The unit the evolution with this card as material makes; 0 when the card is no material.
	/// </summary>
	public static int GetAfterCrossOmegaCombinationIdFromMaterialId(this SSvCard card)
	{
		SSvCrossomegaEvolveBaseData data = DataContext.GetSSvCrossomegaEvolveBaseDataFromMaterialId(card.bid);
		return data != null ? data.evolve_id : 0;
	}

	/// <summary>
	/// The unit the evolution with this card as base makes; 0 when the card is no base.
	/// </summary>
	public static int GetAfterCrossOmegaCombinationIdFromBaseId(this SSvCard card)
	{
		SSvCrossomegaEvolveBaseData data = DataContext.GetSSvCrossomegaEvolveBaseDataFromBaseId(card.bid);
		return data != null ? data.evolve_id : 0;
	}

	/// <summary>
	/// The card has a cross omega (combination) finisher: its skl_xomega is set.
	/// </summary>
	public static bool HasCrossOmegaFinisher(this SSvCard card)
	{
		return card != null && card.skl_xomega != 0;
	}

	public static bool HasCrossOmegaFinisher(this SSvUnit unit)
	{
		return unit != null && unit.skl_xomega != 0;
	}

	/// <summary>
	/// A unit (by its base data, with no card) can have a cross omega finisher when it is a cross
	/// omega unit (DataContext.IsCrossOmegaUnit: a base or an evolved unit).
	/// </summary>
	public static bool HasCrossOmegaFinisher(this SSvUnitBaseData unit)
	{
		return unit != null && DataContext.IsCrossOmegaUnit(unit.id);
	}

	/// <summary>
	/// The card has its omega finisher awakened: its skl_omega is set.
	/// </summary>
	public static bool HasOmegaFinisher(this SSvCard card)
	{
		return card != null && card.skl_omega != 0;
	}

	public static bool HasOmegaFinisher(this SSvUnit unit)
	{
		return unit != null && unit.skl_omega != 0;
	}

	/// <summary>
	/// The group of the card's unit (SSvUnitBaseData.group_id); 0 without base data.
	/// </summary>
	public static int GetGroupId(this SSvCard card)
	{
		SSvUnitBaseData data = DataContext.GetUnitBaseData(card.bid);
		return data != null ? data.group_id : 0;
	}
}

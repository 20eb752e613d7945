/// <summary>
/// Conversions between a unit's fitted V part (SSvCardArenaParts) and the owned V part record
/// (SSvInventoryArenaParts).
/// </summary>
public static class ArenaDefExtentions
{
	/// <summary>
	/// The owned record of the part fitted to the unit: the inventory's entry when it is there,
	/// else one made from the fitted part's fields, marked as fitted to the unit.
	/// </summary>
	public static SSvInventoryArenaParts GetInventoryArenaParts(SSvCardArenaParts parts, int unitBid, long unitUid)
	{
		if (parts == null)
		{
			return null;
		}
		if (UserInfo.Inst.VPartsList != null)
		{
			SSvInventoryArenaParts owned = UserInfo.Inst.VPartsList.Find(p => p.uniq_id == parts.uid);
			if (owned != null)
			{
				return owned;
			}
		}
		SSvInventoryArenaParts ret = new SSvInventoryArenaParts();
		ret.uniq_id = parts.uid;
		ret.id = parts.id;
		ret.lv = parts.lv;
		ret.name = parts.name;
		ret.equip = parts.equip;
		ret.rarity = parts.rarity;
		ret.attr = parts.attr;
		ret.a_num = parts.a_num;
		ret.a_type = parts.a_type;
		ret.a_val = parts.a_val;
		ret.unit_bid = unitBid;
		ret.unit_id = unitUid;
		return ret;
	}

	/// <summary>
	/// The part as fitted to a unit.
	/// </summary>
	public static SSvCardArenaParts GetCardArenaParts(this SSvInventoryArenaParts parts)
	{
		if (parts == null)
		{
			return null;
		}
		SSvCardArenaParts ret = new SSvCardArenaParts();
		ret.uid = parts.uniq_id;
		ret.id = parts.id;
		ret.lv = parts.lv;
		ret.name = parts.name;
		ret.equip = parts.equip;
		ret.rarity = parts.rarity;
		ret.attr = parts.attr;
		ret.a_num = parts.a_num;
		ret.a_type = parts.a_type;
		ret.a_val = parts.a_val;
		return ret;
	}
}

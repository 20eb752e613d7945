/// <summary>
/// Builds the trader list entries from the server's data. Ships and parts are new until their id
/// is in TraderInfoMemorizer's saved lists; V parts entries start as new, and callers that list
/// owned parts clear the flags themselves.
/// </summary>
public static class TraderInfoExtentions
{
	public static TraderShipItemData MakeTraderShipItemData(SSvTraderShip ship)
	{
		TraderShipItemData data = new TraderShipItemData();
		data.shipInfo = ship;
		data.isNew = TraderInfoMemorizer.IsShipNew(ship.id);
		data.isDispNew = data.isNew;
		return data;
	}

	public static TraderPartsItemData MakeTraderPartsItemData(SSvTraderParts parts)
	{
		TraderPartsItemData data = new TraderPartsItemData();
		data.partsInfo = parts;
		data.isNew = TraderInfoMemorizer.IsPartsNew(parts.id);
		data.isDispNew = data.isNew;
		return data;
	}

	public static TraderVPartsItemData MakeTraderVPartsItemData(this SSvTraderArenaParts vparts)
	{
		TraderVPartsItemData data = new TraderVPartsItemData();
		data.vpartsInfo = vparts;
		data.isNew = true;
		data.isDispNew = true;
		return data;
	}

	public static InventoryVPartsItemData MakeInventoryVPartsItemData(this SSvInventoryArenaParts vparts)
	{
		InventoryVPartsItemData data = new InventoryVPartsItemData();
		data.vpartsInfo = vparts;
		data.isNew = true;
		data.isDispNew = true;
		return data;
	}

	/// <summary>
	/// The trader's offer as an owned part at level 1, unlocked and unequipped.
	/// </summary>
	public static SSvInventoryArenaParts ConvertToSSvInventoryVPartsData(this SSvTraderArenaParts vparts)
	{
		SSvInventoryArenaParts data = new SSvInventoryArenaParts();
		data.id = vparts.id;
		data.name = vparts.name;
		data.lv = 1;
		data.is_lock = 0;
		data.equip = vparts.equip;
		data.rarity = vparts.rarity;
		data.attr = vparts.attr;
		data.a_num = vparts.a_num;
		data.a_type = vparts.a_type;
		data.a_val = vparts.a_val;
		data.m_type = vparts.m_type;
		data.m_val = vparts.m_val;
		data.sub = vparts.sub;
		return data;
	}

	/// <summary>
	/// An owned part is already in that form.
	/// </summary>
	public static SSvInventoryArenaParts ConvertToSSvInventoryVPartsData(this SSvInventoryArenaParts vparts)
	{
		return vparts;
	}
}

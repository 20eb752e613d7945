/// <summary>
/// Slot of a formation icon; a party unit's posi holds it.
/// </summary>
public enum BTL_FMTN_ICON_SLOT
{
	ICON_UNIT_NOT_FOUND = -1,
	ICON_SHIP = 0,
	ICON_UNIT_1,
	ICON_UNIT_2,
	ICON_UNIT_3,
	ICON_UNIT_4,
	ICON_UNIT_5,
	ICON_UNIT_6,
	ICON_UNIT_1_SP,
	ICON_UNIT_2_SP,
	ICON_UNIT_3_SP,
	ICON_UNIT_4_SP,
	ICON_UNIT_5_SP,
	ICON_UNIT_6_SP,
	ICON_UNIT_FRIEND,
}

/// <summary>
/// Fixed ids the event screens show: the pickup item icons are the event chips (ItemDef.CHIP_EVENT
/// and, for a raid, ItemDef.CHIP_RAID).
/// </summary>
public class StaticData
{
	public enum PickupIndex
	{
		CHIP = ItemDef.CHIP_EVENT,
		CHIP_R = ItemDef.CHIP_RAID,
	}
}

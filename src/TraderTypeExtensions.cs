/*
 * Gives each kind of trader the resource it trades in: ToItemID picks the item id, ToResourceNum
 * reads the amount the player holds from UserInfo.Inst, and ToSceneTitle names the screen after
 * that item. ToSceneSubTitle returns one localized text for every kind.
 */
using CommonTrader;

/// <summary>
/// The resource behind each kind of trader: its item, the amount the player holds, and the
/// trader screen's title (the resource's name) and sub title.
/// </summary>
public static class TraderTypeExtensions
{
	public static int ToItemID(this TraderType self)
	{
		switch (self)
		{
		case TraderType.SChip:			return (int)DataItemCommon.Id.RING;
		case TraderType.RaidChip:		return (int)DataItemCommon.Id.RAID_CHIP;
		case TraderType.TouhaChip:		return (int)DataItemCommon.Id.EVENT_CHIP;
		case TraderType.KourinChip:		return (int)DataItemCommon.Id.KOURIN_CHIP;
		// Shares EVENT_CHIP with TouhaChip, so both get the same title, while ToResourceNum reads
		// separate amounts for them.
		case TraderType.SpecialChip:	return (int)DataItemCommon.Id.EVENT_CHIP;
		case TraderType.SSChip:			return (int)DataItemCommon.Id.SS_CHIP;
		case TraderType.PilotParts:		return (int)DataItemCommon.Id.PILOT_CHIP_TICKET;
		case TraderType.awakeningUnit:	return (int)DataItemCommon.Id.AWAKE_UNIT_15_TICKET;
		case TraderType.crossOmegaUnit:	return (int)DataItemCommon.Id.GOLD;
		case TraderType.Medal:			return (int)DataItemCommon.Id.ARENA_MEDAL;
		}
		// Kinds without a case give 0, and ToSceneTitle passes that 0 on to GetItemName, so a new
		// TraderType needs a case here and in ToResourceNum.
		return 0;
	}

	/// <summary>
	/// How much of the trader's resource the player holds.
	/// </summary>
	public static int ToResourceNum(this TraderType self)
	{
		switch (self)
		{
		case TraderType.SChip:			return UserInfo.Inst.SChip;
		case TraderType.RaidChip:		return UserInfo.Inst.RaidChip;
		case TraderType.TouhaChip:		return UserInfo.Inst.TouhaChip;
		case TraderType.KourinChip:		return UserInfo.Inst.KourinChip;
		case TraderType.SpecialChip:	return UserInfo.Inst.SpecialChip;
		case TraderType.SSChip:			return UserInfo.Inst.SSChip;
		case TraderType.PilotParts:		return UserInfo.Inst.PilotChipTicket;
		case TraderType.awakeningUnit:	return UserInfo.Inst.AwakeUnitTicket;
		case TraderType.crossOmegaUnit:	return UserInfo.Inst.Gold;
		case TraderType.Medal:			return UserInfo.Inst.ArenaMedal;
		}
		// Kinds without a case hold 0; values are read from UserInfo.Inst at each call.
		return 0;
	}

	public static string ToSceneTitle(this TraderType self)
	{
		return ItemContext.GetItemName(self.ToItemID());
	}

	public static string ToSceneSubTitle(this TraderType self)
	{
		return Localization.Get("TOP_BAR_SUB_MESSAGE_TRADER");
	}
}

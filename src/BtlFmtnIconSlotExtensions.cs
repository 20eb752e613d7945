/// <summary>
/// Maps formation icon slots to card types and pairs each of the six unit slots with its
/// mixed-support slot. It also converts both kinds of slot to and from zero-based group numbers 0
/// to 5. A unit slot and its support slot share a group, so GetUnitGroup followed by GetGroupUnit
/// or GetGroupSupport moves between the two kinds. Lookups that match nothing return -1 or
/// ICON_UNIT_NOT_FOUND.
/// </summary>
public static class BtlFmtnIconSlotExtensions
{
	/// <summary>
	/// True only for the six plain unit slots; support slots, the ship slot and ICON_UNIT_FRIEND
	/// give false because GetCardType returns MIXED_UNIT, SHIP or -1 for them.
	/// </summary>
	public static bool IsUnitSlot(this BTL_FMTN_ICON_SLOT slot) {
		return GetCardType(slot) == (int)CARD_TYPE.UNIT;
	}

	public static bool IsMixedUnitSlot(this BTL_FMTN_ICON_SLOT slot) {
		return GetCardType(slot) == (int)CARD_TYPE.MIXED_UNIT;
	}

	public static bool IsShipSlot(this BTL_FMTN_ICON_SLOT slot) {
		return slot == BTL_FMTN_ICON_SLOT.ICON_SHIP;
	}

	public static int GetCardType(this BTL_FMTN_ICON_SLOT slot) {
		switch (slot) {
		case BTL_FMTN_ICON_SLOT.ICON_SHIP:
			return (int)CARD_TYPE.SHIP;			// 飛空挺カード
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_1:	// ユニットカード
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_2:	// ユニットカード
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_3:	// ユニットカード
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_4:	// ユニットカード
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_5:	// ユニットカード
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_6:	// ユニットカード
			return (int)CARD_TYPE.UNIT;
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_1_SP:	// 混成支援ユニットカード
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_2_SP:	// 混成支援ユニットカード
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_3_SP:	// 混成支援ユニットカード
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_4_SP:	// 混成支援ユニットカード
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_5_SP:	// 混成支援ユニットカード
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_6_SP:	// 混成支援ユニットカード
			return (int)CARD_TYPE.MIXED_UNIT;
		}
		// Any slot without a case, such as ICON_UNIT_FRIEND or ICON_UNIT_NOT_FOUND, yields -1 as
		// the no-type result.
		return -1;
	}

	public static BTL_FMTN_ICON_SLOT GetUnitSupport(this BTL_FMTN_ICON_SLOT slot) {
			switch(slot) {
			case BTL_FMTN_ICON_SLOT.ICON_UNIT_1:	// ユニットカード
					return BTL_FMTN_ICON_SLOT.ICON_UNIT_1_SP;
			case BTL_FMTN_ICON_SLOT.ICON_UNIT_2:	// ユニットカード
					return BTL_FMTN_ICON_SLOT.ICON_UNIT_2_SP;
			case BTL_FMTN_ICON_SLOT.ICON_UNIT_3:	// ユニットカード
					return BTL_FMTN_ICON_SLOT.ICON_UNIT_3_SP;
			case BTL_FMTN_ICON_SLOT.ICON_UNIT_4:	// ユニットカード
					return BTL_FMTN_ICON_SLOT.ICON_UNIT_4_SP;
			case BTL_FMTN_ICON_SLOT.ICON_UNIT_5:	// ユニットカード
					return BTL_FMTN_ICON_SLOT.ICON_UNIT_5_SP;
			case BTL_FMTN_ICON_SLOT.ICON_UNIT_6:	// ユニットカード
					return BTL_FMTN_ICON_SLOT.ICON_UNIT_6_SP;
			// The friend slot maps to itself rather than to a support slot, so callers get it back
			// unchanged instead of ICON_UNIT_NOT_FOUND.
			case BTL_FMTN_ICON_SLOT.ICON_UNIT_FRIEND:	//フレンドユニットカード
					return BTL_FMTN_ICON_SLOT.ICON_UNIT_FRIEND;
			}
			// Support slots and the ship slot fall through to here, so
			// ICON_UNIT_1_SP.GetUnitSupport() gives ICON_UNIT_NOT_FOUND, not ICON_UNIT_1_SP.
			return BTL_FMTN_ICON_SLOT.ICON_UNIT_NOT_FOUND;
	}
	
	/// <summary>
	/// 指定されたBTL_FMTN_ICON_SLOTから、グループ番号(0~5、該当無しは-1)を返す
	/// </summary>
	public static int GetUnitGroup(this BTL_FMTN_ICON_SLOT slot) {
		switch(slot) {
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_1:
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_1_SP:
			return 0;
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_2:
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_2_SP:
			return 1;
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_3:
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_3_SP:
			return 2;
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_4:
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_4_SP:
			return 3;
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_5:
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_5_SP:
			return 4;
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_6:
		case BTL_FMTN_ICON_SLOT.ICON_UNIT_6_SP:
			return 5;
		}
		// ICON_SHIP and ICON_UNIT_FRIEND have no group and return -1; passing that -1 on to
		// GetGroupUnit or GetGroupSupport gives ICON_UNIT_NOT_FOUND.
		return -1;
	}

	/// <summary>
	/// グループ番号(0~5)から
	/// BTL_FMTN_ICON_SLOT を返す
	/// </summary>
	public static BTL_FMTN_ICON_SLOT GetGroupUnit(int group_no) {
		// Inverse of GetUnitGroup for plain unit slots: group 2 gives ICON_UNIT_3, while 6 or -1
		// gives ICON_UNIT_NOT_FOUND.
		switch(group_no) {
		case 0:
			return BTL_FMTN_ICON_SLOT.ICON_UNIT_1;
		case 1:
			return BTL_FMTN_ICON_SLOT.ICON_UNIT_2;
		case 2:
			return BTL_FMTN_ICON_SLOT.ICON_UNIT_3;
		case 3:
			return BTL_FMTN_ICON_SLOT.ICON_UNIT_4;
		case 4:
			return BTL_FMTN_ICON_SLOT.ICON_UNIT_5;
		case 5:
			return BTL_FMTN_ICON_SLOT.ICON_UNIT_6;
		}
		return BTL_FMTN_ICON_SLOT.ICON_UNIT_NOT_FOUND;
	}
	/// <summary>
	/// グループ番号(0~5)から
	/// BTL_FMTN_ICON_SLOT(UNIT_SP) を返す
	/// </summary>
	public static BTL_FMTN_ICON_SLOT GetGroupSupport(int group_no) {
		// Same numbering as GetGroupUnit but returns support slots, so
		// GetGroupSupport(ICON_UNIT_4.GetUnitGroup()) is GetGroupSupport(3), which is
		// ICON_UNIT_4_SP and equals ICON_UNIT_4.GetUnitSupport().
		switch(group_no) {
		case 0:
			return BTL_FMTN_ICON_SLOT.ICON_UNIT_1_SP;
		case 1:
			return BTL_FMTN_ICON_SLOT.ICON_UNIT_2_SP;
		case 2:
			return BTL_FMTN_ICON_SLOT.ICON_UNIT_3_SP;
		case 3:
			return BTL_FMTN_ICON_SLOT.ICON_UNIT_4_SP;
		case 4:
			return BTL_FMTN_ICON_SLOT.ICON_UNIT_5_SP;
		case 5:
			return BTL_FMTN_ICON_SLOT.ICON_UNIT_6_SP;
		}
		return BTL_FMTN_ICON_SLOT.ICON_UNIT_NOT_FOUND;
	}
}

/// <summary>
/// Ship (captain) card helpers: its stats at a level from its base data, the card at maximum
/// level, and whether the ship has an action.
/// </summary>
public static partial class StructDefExtentions
{
	/// <summary>
	/// HP at level lv (the card's own level when lv is below 0): base hp plus hp_a for each level
	/// above 1, as the ship trader shows it (hp 100, hp_a 20: 140 at level 3). 0 without base data.
	/// </summary>
	public static int GetHP(this SSvCaptain captain, int lv = -1)
	{
		SSvCaptainBaseData data = DataContext.GetCaptainBaseData(captain.bid);
		if (data == null)
		{
			return 0;
		}
		return data.hp + data.hp_a * (((lv < 0) ? captain.lv : lv) - 1);
	}

	/// <summary>
	/// Recovery at level lv (the card's own level when lv is below 0): rec plus rec_a for each
	/// level above 1. 0 without base data.
	/// </summary>
	public static int GetRec(this SSvCaptain captain, int lv = -1)
	{
		SSvCaptainBaseData data = DataContext.GetCaptainBaseData(captain.bid);
		if (data == null)
		{
			return 0;
		}
		return data.rec + data.rec_a * (((lv < 0) ? captain.lv : lv) - 1);
	}

	/// <summary>
	/// Attack: the base data's atk, which does not grow with the level. 0 without base data.
	/// </summary>
	public static int GetAtk(this SSvCaptain captain, int lv = -1)
	{
		SSvCaptainBaseData data = DataContext.GetCaptainBaseData(captain.bid);
		return (data != null) ? data.GetAtk(lv) : 0;
	}

	public static int GetAtk(this SSvCaptainBaseData data, int lv)
	{
		return data.atk;
	}

	/// <summary>
	/// A copy of the ship card at its maximum level (GameDef.SHIP_MAXLV), as a card that nobody
	/// owns (uid 0) shows it.
	/// </summary>
	public static SSvCaptain GetMaxStatus(this SSvCaptain captain)
	{
		SSvCaptain max = new SSvCaptain();
		max.bid = captain.bid;
		max.lv = GameDef.SHIP_MAXLV;
		max.limit = captain.limit;
		max.skl_lv = captain.skl_lv;
		return max;
	}

	/// <summary>
	/// The ship has an action (必殺技): DataContext.IsExistBattleShipAction.
	/// </summary>
	public static bool IsAction(this SSvCaptainBaseData data)
	{
		return data != null && DataContext.IsExistBattleShipAction(data);
	}
}

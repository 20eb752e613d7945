/// <summary>
/// Party helpers: the stat ratio a party keeps in battle when its cost is over the player's
/// maximum.
/// </summary>
public static partial class StructDefExtentions
{
	/// <summary>
	/// GetCostOverRatio(cost, maxCost) for the party: the cost is the ship's and the units' base
	/// data cost (supports cost nothing, as in the party editor), and the maximum is the cost of
	/// the rank in the rank table plus the player's additive cost (1 plus it when the rank is not
	/// in the table, as UserInfo.MaxCost does).
	/// </summary>
	public static float GetCostOverRatio(this SSvUnitParty party, int rank)
	{
		int cost = 0;
		if (party.cap != null)
		{
			SSvCaptainBaseData cap = DataContext.GetCaptainBaseData(party.cap.bid);
			cost += cap != null ? cap.cost : 0;
		}
		if (party.unit != null)
		{
			foreach (SSvUnit unit in party.unit)
			{
				if (unit == null)
				{
					continue;
				}
				SSvUnitBaseData data = DataContext.GetUnitBaseData(unit.bid);
				cost += data != null ? data.cost : 0;
			}
		}
		SSvUserRankBaseData rankBaseData = DataContext.GetUserRank(rank, true);
		int maxCost = (rankBaseData != null ? rankBaseData.cost : 1) + UserInfo.Inst.AdditiveCost;
		return GetCostOverRatio(cost, maxCost);
	}
}

using System.Collections.Generic;

/// <summary>
/// The cross omega finishers a unit takes part in, by the combination table
/// (DataContext.crossomega_combi: for each skill id the unit pairs that join in it).
/// </summary>
public static partial class StructDefExtentions
{
	/// <summary>
	/// Each skill id whose pairs include the unit, once; empty (not null) when there is none.
	/// </summary>
	public static List<int> GetCrossOmegaFinisherSkillIdList(this SSvUnitBaseData unit)
	{
		List<int> ids = new List<int>();
		if (DataContext.crossomega_combi == null)
		{
			return ids;
		}
		foreach (KeyValuePair<int, List<List<int>>> entry in DataContext.crossomega_combi)
		{
			foreach (List<int> combi in entry.Value)
			{
				if (combi.Contains(unit.id) && !ids.Contains(entry.Key))
				{
					ids.Add(entry.Key);
				}
			}
		}
		return ids;
	}
}

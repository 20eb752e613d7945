/*
 * Builds AND or OR groups of filter nodes and tests whether a card passes them. The factories
 * create a group through Factory, which copies the nodes and calls CheckInit to map each node's
 * filter type to its value function from CardListUtil. Check then runs, for each node in order,
 * that type's function on the card and flattens the result with ToObjectList. A node matches if
 * any flattened value is accepted by the node's Exists. The group stops early on the first match
 * for OR, or on the first miss for AND.
 */
using System;
using System.Collections.Generic;

public class FilterGroup
{
	public enum GROUP_TYPE
	{
		AND,
		OR
	}

	private List<FilterNode> filterList;

	private GROUP_TYPE groupType;

	/// <summary>
	/// Maps each filter type to its value function. Check indexes this table directly, so every
	/// node's type must be present, or a KeyNotFoundException is thrown.
	/// </summary>
	private Dictionary<SortAndFilterDef.UnitFilterType, CardListUtil.FilterValue> calcFuncTbl = new Dictionary<SortAndFilterDef.UnitFilterType, CardListUtil.FilterValue>();

	/// <summary>
	/// Groups are created only through the static factories, so CheckInit always runs before Check.
	/// </summary>
	private FilterGroup()
	{
	}

	public List<FilterNode> FilterList => filterList;

	public GROUP_TYPE GroupType => groupType;

	public override string ToString()
	{
		List<string> list = new List<string>();
		foreach (FilterNode filter in filterList)
		{
			list.Add(filter.ToString());
		}
		return groupType.ToString() + "=" + string.Join(",", list.ToArray());
	}

	/// <summary>
	/// Rebuilds the function table from the current nodes. It must run again if the list returned
	/// by FilterList is changed after construction.
	/// </summary>
	public void CheckInit()
	{
		calcFuncTbl.Clear();
		foreach (FilterNode filter in filterList)
		{
			calcFuncTbl[filter.FilterType] = CardListUtil.GetCalcValueFuncPtr(filter.FilterType);
		}
	}

	public bool Check(CardUtilData cardData)
	{
		// flag is true for OR groups and false for AND groups.
		bool flag = !(groupType == GROUP_TYPE.AND);
		bool result = false;
		using (List<FilterNode>.Enumerator enumerator = filterList.GetEnumerator())
		{
			FilterNode filter;
			while (enumerator.MoveNext())
			{
				filter = enumerator.Current;
				result = false;
				object value = calcFuncTbl[filter.FilterType](cardData);
				using List<object>.Enumerator enumerator2 = ToObjectList(value).GetEnumerator();
				while (enumerator2.MoveNext())
				{
					// This both stores and tests the node result, so result holds whether the last
					// node examined matched.
					if (result = filter.Exists(enumerator2.Current))
					{
						break;
					}
				}
				if (result && flag)
				{
					break;
				}
				if (!result && !flag)
				{
					break;
				}
			}
			// An empty group returns false for both AND and OR.
			return result;
		}
	}

	public static FilterGroup Single(SortAndFilterDef.UnitFilterType filterType, params object[] valueList)
	{
		return Factory(GROUP_TYPE.AND, new FilterNode(filterType, new List<object>(valueList)));
	}

	public static FilterGroup And(params FilterNode[] filterList)
	{
		return Factory(GROUP_TYPE.AND, filterList);
	}

	public static FilterGroup Or(params FilterNode[] filterList)
	{
		return Factory(GROUP_TYPE.OR, filterList);
	}

	/// <summary>
	/// Returns null for a null or empty list. Otherwise it makes one SPECIFIC node per uid and ORs
	/// them, so a card matching any uid passes.
	/// </summary>
	public static FilterGroup SpecificFilter(List<long> uidList)
	{
		if (uidList == null || uidList.Count < 1)
		{
			return null;
		}
		List<FilterNode> list = new List<FilterNode>();
		foreach (long uid in uidList)
		{
			list.Add(new FilterNode(SortAndFilterDef.UnitFilterType.SPECIFIC, new List<object> { uid }));
		}
		return Or(list.ToArray());
	}

	/// <summary>
	/// An IList is copied element by element, and any other value, including null, becomes a
	/// one-item list.
	/// </summary>
	public static List<object> ToObjectList(object value)
	{
		System.Collections.IList list;
		List<object> list2 = new List<object>();
		if ((list = value as System.Collections.IList) == null)
		{
			list2.Add(value);
		}
		else
		{
			foreach (object item in list)
			{
				list2.Add(item);
			}
		}
		return list2;
	}

	/// <summary>
	/// An empty value list gives null. OR puts all values in one node, so any value matches. AND
	/// makes one node per value, so for [1, 2] the card must match both 1 and 2.
	/// </summary>
	public static FilterGroup Factory(GROUP_TYPE groupType, SortAndFilterDef.UnitFilterType filterType, List<object> valueList)
	{
		if (valueList.Count < 1)
		{
			return null;
		}
		if (groupType == GROUP_TYPE.OR)
		{
			return Factory(groupType, new FilterNode(filterType, valueList));
		}
		List<FilterNode> list = new List<FilterNode>();
		foreach (object value in valueList)
		{
			list.Add(new FilterNode(filterType, ToObjectList(value)));
		}
		return Factory(groupType, list.ToArray());
	}

	public static FilterGroup Factory(GROUP_TYPE groupType, params FilterNode[] filterList)
	{
		FilterGroup filterGroup = new FilterGroup();
		filterGroup.groupType = groupType;
		filterGroup.filterList = new List<FilterNode>(filterList);
		filterGroup.CheckInit();
		return filterGroup;
	}
}

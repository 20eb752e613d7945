/*
 * Pairs a unit filter type with the values it accepts, which are matched by
 * CardUtilData.CompObjValue.
 */
using System.Collections.Generic;

public class FilterNode
{
    private SortAndFilterDef.UnitFilterType filterType;
    private List<object> valueList = new List<object>();

    public FilterNode(SortAndFilterDef.UnitFilterType filterType, List<object> valueList)
    {
        this.filterType = filterType;
        // The passed list replaces the initializer's list, so a null argument leaves ValueList
        // null.
        this.valueList = valueList;
    }

    public SortAndFilterDef.UnitFilterType FilterType
    {
        get { return this.filterType; }
    }

    public List<object> ValueList
    {
        get { return this.valueList; }
    }

    public bool Exists(object val)
    {
        return this.valueList.Exists(a => CardUtilData.CompObjValue(a, val) == 0);
    }

    public override string ToString()
    {
        List<string> strList = new List<string>();
        foreach (object val in this.valueList)
        {
            strList.Add(val.ToString());
        }
        // For example, type PILOT_SKIL with values 3 and 7 gives "PILOT_SKIL=3,7".
        return this.filterType.ToString() + "=" + string.Join(",", strList.ToArray());
    }
}

/*
 * Builds a filter window whose sections come from data tables rather than a fixed layout.
 * PilotFilterOpen fixes the pilot settings and hands off to Open, which instantiates the panel,
 * stores it as the shared instance and runs SetUp. SetUp reads the sort-filter rows for the
 * requested type, creates one DynamicFilter per category through AddFilter, fills and sizes each
 * one, and only then runs the base Init. RepositionNow lets callers wait until every section's
 * grid has settled.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class DynamicFilterWin : UnitFilterWin
{
    public enum FilterType
    {
        Pilot = 1,
    }

    [SerializeField]
    DynamicFilter filterPrefab;
    
    protected static string Group { get { return "pilot_filter_win"; } }

    protected static string UnitFilterWinPath { get { return "Assets/Design/MenuUI/MenuFlow/SortAndFilter/Prefab/Unit/panel_dynamicmenu_filter.prefab"; } }

    public static void PilotFilterOpen(DispInfo.DispMode dispMode, DispInfo.ShowTarget showTarget, List<FilterGroup> currentTypeList, Action<List<FilterGroup>> executeAction)
    {
        Open(
            FilterType.Pilot, SortAndFilterDef.UnitFilterType.PILOT_SKIL, Filter.VALUE_TYPE.INT,
            dispMode, showTarget, currentTypeList, executeAction,
            new DispInfo() { 
                enable = true, 
                dispPossessionList = true, 
                dispPilotUnit = true, 
                isPilot = true
            }
        );
    }

    static void Open(FilterType filterType, SortAndFilterDef.UnitFilterType filter, Filter.VALUE_TYPE valType, DispInfo.DispMode dispMode, DispInfo.ShowTarget showTarget, List<FilterGroup> currentTypeList, Action<List<FilterGroup>> executeAction, DispInfo dispInfo)
    {
        DynamicFilterWin filterWin = UIManager.InstantiatePanel(DynamicFilterWin.UnitFilterWinPath, Group).GetComponent<DynamicFilterWin>();
        instance = filterWin;
        filterWin.SetUp(filterType, filter, valType, currentTypeList, executeAction, showTarget, dispMode, dispInfo);
    }

    void SetUp(FilterType filterType, SortAndFilterDef.UnitFilterType filter, Filter.VALUE_TYPE valType, List<FilterGroup> current, Action<List<FilterGroup>> executeAction, DispInfo.ShowTarget showTarget, DispInfo.DispMode dispMode, DispInfo dispInfo)
    {
        int targetFilterType = (int)filterType;
        // Works on a copy of DataContext.sort_filter and keeps only rows whose type equals the
        // enum value (1 for Pilot), then orders them by number ascending so items keep that order
        // within each category.
        List<SSvSortFilterBaseData> effectList = new List<SSvSortFilterBaseData>(DataContext.sort_filter).FindAll(cur => cur.type == targetFilterType);
        effectList.Sort((x, y) => x.number - y.number);

        Dictionary<int, DynamicFilter> categoryDic = new Dictionary<int, DynamicFilter>();
        foreach (SSvSortFilterBaseData effect in effectList)
        {
            // A row whose effect or category has no message entry is dropped entirely, so a
            // category with no valid rows never gets a section.
            if (!DataContext.msg_filter_effect.ContainsKey(effect.m_effect_id))
            {
                continue;
            }
            if (!DataContext.msg_filter_category.ContainsKey(effect.category))
            {
                continue;
            }
            if (!categoryDic.ContainsKey(effect.category))
            {
                // The first valid row of a category creates its section, and later rows of that
                // category reuse it.
                categoryDic.Add(effect.category, this.AddFilter(filter, valType, dispInfo));
            }
            // The item shows the effect name and carries the skill id as text, which the INT value
            // type later converts back to an int.
            categoryDic[effect.category].AddItem(DataContext.msg_filter_effect[effect.m_effect_id].effect_name, effect.skl_id.ToString());
        }
        foreach (KeyValuePair<int, DynamicFilter> node in categoryDic)
        {
            // SetUp runs only after all items exist, because it derives the section height from
            // the item count.
            node.Value.SetUp(DataContext.msg_filter_category[node.Key].category);
        }
        this.Init(current, executeAction, showTarget, dispMode, DynamicFilterWin.Group);
    }

    DynamicFilter AddFilter(SortAndFilterDef.UnitFilterType filterType, Filter.VALUE_TYPE valType, DispInfo dispInfo)
    {
        DynamicFilter target = Instantiate<DynamicFilter>(this.filterPrefab, this.grid.transform);
        target.FilterType = filterType;
        target.valType = valType;
        target.DispInfo = dispInfo;
        this.filterList.Add(target);
        return target;
    }

    public override bool RepositionNow()
    {
        foreach (DynamicFilter filter in this.filterList)
        {
            if (filter.RepositionNow())
            {
                return true;
            }
        }
        return false;
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unit filter pop-up: a grid of filters (Filter), each shown only when its DispInfo allows the
/// list's mode and targets. Init turns on the items of the filters in use; OK passes the filters
/// set by the player (FilterGroup, one per filter that has items on) to the caller and closes the
/// window, reset turns every item off.
/// </summary>
public class UnitFilterWin : SortAndFilterBase
{
	protected static UnitFilterWin instance;

	[SerializeField]
	protected UIGrid grid;

	[SerializeField]
	protected UIEventListener btnOk;

	[SerializeField]
	protected UIEventListener btnReset;

	protected List<Filter> filterList = new List<Filter>();

	protected static string Group { get { return "unit_filter_win"; } }

	protected static string UnitFilterWinPath { get { return "Assets/Design/MenuUI/MenuFlow/SortAndFilter/Prefab/Unit/panel_unitmenu_filter.prefab"; } }

	private Action<List<FilterGroup>> executeAction;

	private string groupName;

	/// <summary>
	/// Opens the unit filter for a list in dispMode showing showTarget, with the filters in use.
	/// </summary>
	public static void Open(DispInfo.DispMode dispMode, DispInfo.ShowTarget showTarget, List<FilterGroup> currentTypeList, Action<List<FilterGroup>> executeAction)
	{
		UnitFilterWin filterWin = UIManager.InstantiatePanel(UnitFilterWinPath, Group).GetComponent<UnitFilterWin>();
		instance = filterWin;
		filterWin.filterList = new List<Filter>(filterWin.GetComponentsInChildren<Filter>(true));
		filterWin.Init(currentTypeList, executeAction, showTarget, dispMode, Group);
	}

	/// <summary>
	/// Shows the filters that apply, turns on the items in use, hooks the buttons and opens the
	/// window; closing it clears the UI group groupName.
	/// </summary>
	protected void Init(List<FilterGroup> current, Action<List<FilterGroup>> executeAction, DispInfo.ShowTarget showTarget, DispInfo.DispMode dispMode, string groupName)
	{
		this.executeAction = executeAction;
		this.groupName = groupName;

		foreach (Filter filter in filterList)
		{
			bool enable = filter.DispInfo == null || filter.DispInfo.IsEnable(dispMode, showTarget);
			filter.gameObject.SetActive(enable);
			filter.SetOff();
			if (current == null)
			{
				continue;
			}
			foreach (FilterGroup group in current)
			{
				if (group == null || group.FilterList == null)
				{
					continue;
				}
				foreach (FilterNode node in group.FilterList)
				{
					if (node.FilterType == filter.FilterType)
					{
						filter.SetValue(node.ValueList);
					}
				}
			}
		}
		if (grid != null)
		{
			grid.Reposition();
		}

		if (btnOk != null)
		{
			btnOk.onClick = OnClickOk;
		}
		if (btnReset != null)
		{
			btnReset.onClick = OnClickReset;
		}
		winBase.ClosedDelegate = (WindowBase wb) => {
			instance = null;
			UIManager.ClearGroup(this.groupName);
		};
		winBase.Open(SECommonDef.NONE, true);
	}

	/// <summary>
	/// True while a filter still has to be laid out again.
	/// </summary>
	public virtual bool RepositionNow()
	{
		return false;
	}

	private void OnClickOk(GameObject go)
	{
		if (winBase.IsClosing)
		{
			return;
		}
		List<FilterGroup> result = new List<FilterGroup>();
		foreach (Filter filter in filterList)
		{
			if (!filter.gameObject.activeSelf)
			{
				continue;
			}
			FilterGroup group = filter.GetFilterGroup();
			if (group != null)
			{
				result.Add(group);
			}
		}
		SeManager.PlaySE(SECommonDef.BUTTON_OK);
		if (executeAction != null)
		{
			executeAction(result);
		}
		winBase.Close();
	}

	private void OnClickReset(GameObject go)
	{
		SeManager.PlaySE(SECommonDef.SELECT);
		foreach (Filter filter in filterList)
		{
			filter.SetOff();
		}
	}
}

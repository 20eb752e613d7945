using System;

/// <summary>
/// Settings of the belongings list (BelongingsListManager): which tabs it shows, and for each tab
/// how its icons are selected, which resources and scene-change buttons it shows, and how its
/// decision button behaves.
/// </summary>
public static class BelongingsList
{
	public enum BelongingsTabType
	{
		NONE,
		UNIT,
		SHIP,
		SUPPORT,
		PARTS,
		PILOT_CHIP,
		VPARTS,
		ITEM,
		BELONGINGS_TAB_TYPE_SHIP = SHIP,
		BELONGINGS_TAB_TYPE_SUPPORT = SUPPORT
	}

	/// <summary>
	/// What tapping an icon does: nothing, select one, select several, or open its details.
	/// </summary>
	public enum SelectIconType
	{
		NONE,
		SINGLE,
		MULTIPLE,
		OPEN_DETAIL
	}

	/// <summary>
	/// Whether selected icons are listed first (SELECTED), and whether the selection shows on top.
	/// </summary>
	public enum SelectShowTop
	{
		OFF,
		ON,
		SELECTED
	}

	/// <summary>
	/// Scene-change buttons of a tab; each value is the index of its button, None has none.
	/// </summary>
	public enum ChangeSceneType
	{
		None = -1,
		Sell = 0,
		Reinforce,
		Synthesization,
		MTrader,
		PilotCihp,
		List
	}

	/// <summary>
	/// Resources shown in the tab's resource box.
	/// </summary>
	public enum ResourceShowType
	{
		GOLD,
		SCHIP,
		EXP
	}

	/// <summary>
	/// Label of the decision button.
	/// </summary>
	public enum DecisionNameType
	{
		DECISION,
		SELL
	}

	/// <summary>
	/// When the decision button can be pressed: always, once one icon or more is selected, or from
	/// the start.
	/// </summary>
	public enum DecisionStateType
	{
		ALWAYS,
		MORE_THAN_ONE_ON,
		START_ON
	}

	/// <summary>
	/// Help pages of the list's menu bar, combined as flags into its help type.
	/// </summary>
	[Flags]
	public enum ProphetType
	{
		ENHANCE = 1,
		EVOLUTION = 2,
		BREAKTHROUGH = 4,
		REINFORCE = 8
	}

	/// <summary>
	/// How the icons of a tab are selected and what the tab shows around them.
	/// </summary>
	public class SelectOption
	{
		public SelectIconType selectType;

		public int selectMaxNum;

		public SelectShowTop selectedShowTop;

		public ResourceShowType[] resourceType;

		public ChangeSceneType[] changeSceneType;

		public bool showLongPress;

		public DecisionNameType decisionNametype;

		public DecisionStateType decisionStateType;

		/// <summary>
		/// Texts of the tab's other-information box, or null for none.
		/// </summary>
		public Tuple<string, string, string> otherInfo;

		/// <summary>
		/// One icon at a time is selected.
		/// </summary>
		public static SelectOption SingleOption(SelectShowTop selectedShowTop = SelectShowTop.OFF, ResourceShowType[] resourceType = null, ChangeSceneType[] changeSceneType = null, bool showLongPress = false, Tuple<string, string, string> otherInfo = null)
		{
			SelectOption option = new SelectOption();
			option.selectType = SelectIconType.SINGLE;
			option.selectMaxNum = 1;
			option.selectedShowTop = selectedShowTop;
			option.resourceType = resourceType;
			option.changeSceneType = changeSceneType;
			option.showLongPress = showLongPress;
			option.otherInfo = otherInfo;
			return option;
		}

		/// <summary>
		/// Up to selectMaxNum icons are selected, then confirmed with the decision button.
		/// </summary>
		public static SelectOption MultiOption(int selectMaxNum, DecisionNameType decisionNametype, DecisionStateType decisionStateType, SelectShowTop selectedShowTop = SelectShowTop.OFF, ResourceShowType[] resourceType = null, ChangeSceneType[] changeSceneType = null, bool showLongPress = false, Tuple<string, string, string> otherInfo = null)
		{
			SelectOption option = new SelectOption();
			option.selectType = SelectIconType.MULTIPLE;
			option.selectMaxNum = selectMaxNum;
			option.decisionNametype = decisionNametype;
			option.decisionStateType = decisionStateType;
			option.selectedShowTop = selectedShowTop;
			option.resourceType = resourceType;
			option.changeSceneType = changeSceneType;
			option.showLongPress = showLongPress;
			option.otherInfo = otherInfo;
			return option;
		}

		/// <summary>
		/// Tapping an icon opens its details.
		/// </summary>
		public static SelectOption OpenDetialOption(SelectShowTop selectedShowTop, ResourceShowType[] resourceType = null, ChangeSceneType[] changeSceneType = null)
		{
			SelectOption option = new SelectOption();
			option.selectType = SelectIconType.OPEN_DETAIL;
			option.selectedShowTop = selectedShowTop;
			option.resourceType = resourceType;
			option.changeSceneType = changeSceneType;
			return option;
		}
	}

	/// <summary>
	/// A tab of the list and its select option; without an option the tab's icons select nothing.
	/// </summary>
	public class DisplayUnitListType : SelectOption
	{
		public BelongingsTabType tabType;

		public DisplayUnitListType(BelongingsTabType tabType, SelectOption option)
		{
			this.tabType = tabType;
			if (option == null)
			{
				selectType = SelectIconType.NONE;
				return;
			}
			selectType = option.selectType;
			selectMaxNum = option.selectMaxNum;
			selectedShowTop = option.selectedShowTop;
			resourceType = option.resourceType;
			changeSceneType = option.changeSceneType;
			showLongPress = option.showLongPress;
			decisionNametype = option.decisionNametype;
			decisionStateType = option.decisionStateType;
			otherInfo = option.otherInfo;
		}
	}
}

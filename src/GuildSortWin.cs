/*
 * Shows a guild sort menu with a low and a high button for each of five keys: series, name, grade,
 * members and followers. Open instantiates the panel, appends ChangeSortType to the caller's
 * selection callback so the caller's handler runs first and the highlight then moves, hands both
 * to Init, and opens the window with group cleanup on close. Each button reports its type and
 * display name only when it differs from the current one, then plays a select sound and closes the
 * window.
 */
using UnityEngine;
using System;

/// <summary>
/// Builds on SortAndFilterBase, whose winBase and SetLight the handlers here use to close the
/// window and mark the current sort button.
/// </summary>
public class GuildSortWin : SortAndFilterBase {
	
	private const string Group = "guild_sort_win";
	private const string GuildSortWinPath = "Assets/Design/MenuUI/MenuFlow/SortAndFilter/Prefab/friend/panel_guild_sort.prefab";

	//=====================================================
	
	public Action<SortAndFilterDef.GuildSortType, string> SelectedAction;

	//=====================================================

	public UIEventListener seriesLow;
	public UIEventListener seriesHigh;

	public UIEventListener nameLow;
	public UIEventListener nameHigh;

	public UIEventListener gradeLow;
	public UIEventListener gradeHigh;

	public UIEventListener memberLow;
	public UIEventListener memberHigh;

	public UIEventListener followLow;
	public UIEventListener followHigh;

	//=====================================================

	private SortAndFilterDef.GuildSortType currentSortType;

	//=====================================================

	public UISprite SeriesLowSprite { get { return seriesLow.GetComponent<UISprite>(); } }
	/// <summary>
	/// Each sprite getter looks up the UISprite on its button at call time rather than caching it.
	/// </summary>
	public UISprite SeriesHighSprite { get { return seriesHigh.GetComponent<UISprite>(); } }

	public UISprite NameLowSprite { get { return nameLow.GetComponent<UISprite>(); } }
	public UISprite NameHighSprite { get { return nameHigh.GetComponent<UISprite>(); } }

	public UISprite GradeLowSprite { get { return gradeLow.GetComponent<UISprite>(); } }
	public UISprite GradeHighSprite { get { return gradeHigh.GetComponent<UISprite>(); } }

	public UISprite MemberLowSprite { get { return memberLow.GetComponent<UISprite>(); } }
	public UISprite MemberHighSprite { get { return memberHigh.GetComponent<UISprite>(); } }

	public UISprite FollowLowSprite { get { return followLow.GetComponent<UISprite>(); } }
	public UISprite FollowHightSprite { get { return followHigh.GetComponent<UISprite>(); } }
	
	#region ウインドウの生成系

	/// <summary>
	/// Init is private and is what binds the buttons, so windows are created through here;
	/// winBase.Open runs after the handlers and close callback are set.
	/// </summary>
	public static void Open(SortAndFilterDef.GuildSortType sortType, Action<SortAndFilterDef.GuildSortType, string> selectAction)
	{
		var sortWin = UIManager.InstantiatePanel(GuildSortWinPath, Group).GetComponent<GuildSortWin>();
		// Combining with += appends, so the caller's action is invoked before ChangeSortType; when
		// selectAction is null the chain holds only ChangeSortType.
		selectAction += (type, name) => sortWin.ChangeSortType(type);
		sortWin.Init(sortType, selectAction);
		// Closing the window clears this group via UIManager.
		sortWin.winBase.ClosedDelegate = (winBase) => UIManager.ClearGroup(Group);
		sortWin.winBase.Open();
		
	}
	
	private void Init(SortAndFilterDef.GuildSortType sortType, Action<SortAndFilterDef.GuildSortType, string> selectAction)
	{
		currentSortType = sortType;
		SelectedAction = selectAction;

		// GetSprite returns null for any type not listed (the default LAST_STAGE_HIGH), and
		// SetLight then lights nothing.
		SetLight(GetSprite(currentSortType), LightType.ON);

		// Every handler below follows the same pattern; for example, with GRADE_LOW current,
		// tapping gradeLow skips the callback and just closes, while tapping gradeHigh reports
		// GRADE_HIGH first.
		seriesLow.onClick = (GameObject go) =>
		{
			// A tap arriving while the window is already closing is ignored, so one close cannot
			// report twice.
			if (winBase.IsClosing) return;

			// The nested ifs mean re-selecting the current type reports nothing, and a null
			// SelectedAction is also skipped.
			if (currentSortType != SortAndFilterDef.GuildSortType.SERIES_ID_LOW) 
				if (SelectedAction != null) SelectedAction(SortAndFilterDef.GuildSortType.SERIES_ID_LOW, SortAndFilterDef.SortAndFilterContext.GetGuildSortName(SortAndFilterDef.GuildSortType.SERIES_ID_LOW));

			SeManager.PlaySE(SECommonDef.SELECT);
			// The sound and close run whether or not a new type was reported.
			winBase.Close();
		};

		seriesHigh.onClick = (GameObject go) =>
		{
			if (winBase.IsClosing) return;

			if (currentSortType != SortAndFilterDef.GuildSortType.SERIES_ID_HIGH)
				if (SelectedAction != null) SelectedAction(SortAndFilterDef.GuildSortType.SERIES_ID_HIGH, SortAndFilterDef.SortAndFilterContext.GetGuildSortName(SortAndFilterDef.GuildSortType.SERIES_ID_HIGH));

			SeManager.PlaySE(SECommonDef.SELECT);
			winBase.Close();
		};

		nameLow.onClick = (GameObject go) =>
		{
			if (winBase.IsClosing) return;

			if (currentSortType != SortAndFilterDef.GuildSortType.NAME_LOW)
				if (SelectedAction != null) SelectedAction(SortAndFilterDef.GuildSortType.NAME_LOW, SortAndFilterDef.SortAndFilterContext.GetGuildSortName(SortAndFilterDef.GuildSortType.NAME_LOW));

			SeManager.PlaySE(SECommonDef.SELECT);
			winBase.Close();
		};
		
		nameHigh.onClick = (GameObject go) =>
		{
			if (winBase.IsClosing) return;

			if (currentSortType != SortAndFilterDef.GuildSortType.NAME_HIGH) 
				if (SelectedAction != null) SelectedAction(SortAndFilterDef.GuildSortType.NAME_HIGH, SortAndFilterDef.SortAndFilterContext.GetGuildSortName(SortAndFilterDef.GuildSortType.NAME_HIGH));

			SeManager.PlaySE(SECommonDef.SELECT);
			winBase.Close();
		};

		gradeLow.onClick = (GameObject go) =>
		{
			if (winBase.IsClosing) return;

			if (currentSortType != SortAndFilterDef.GuildSortType.GRADE_LOW) 
				if (SelectedAction != null) SelectedAction(SortAndFilterDef.GuildSortType.GRADE_LOW, SortAndFilterDef.SortAndFilterContext.GetGuildSortName(SortAndFilterDef.GuildSortType.GRADE_LOW));

			SeManager.PlaySE(SECommonDef.SELECT);
			winBase.Close();
		};
		
		gradeHigh.onClick = (GameObject go) =>
		{
			if (winBase.IsClosing) return;

			if (currentSortType != SortAndFilterDef.GuildSortType.GRADE_HIGH) 
				if (SelectedAction != null) SelectedAction(SortAndFilterDef.GuildSortType.GRADE_HIGH, SortAndFilterDef.SortAndFilterContext.GetGuildSortName(SortAndFilterDef.GuildSortType.GRADE_HIGH));

			SeManager.PlaySE(SECommonDef.SELECT);
			winBase.Close();
		};

		memberLow.onClick = (GameObject go) =>
		{
			if (winBase.IsClosing) return;

			if (currentSortType != SortAndFilterDef.GuildSortType.MEMBER_NUM_LOW) 
				if (SelectedAction != null) SelectedAction(SortAndFilterDef.GuildSortType.MEMBER_NUM_LOW, SortAndFilterDef.SortAndFilterContext.GetGuildSortName(SortAndFilterDef.GuildSortType.MEMBER_NUM_LOW));

			SeManager.PlaySE(SECommonDef.SELECT);
			winBase.Close();
		};
		
		memberHigh.onClick = (GameObject go) =>
		{
			if (winBase.IsClosing) return;

			if (currentSortType != SortAndFilterDef.GuildSortType.MEMBER_NUM_HIGH) 
				if (SelectedAction != null) SelectedAction(SortAndFilterDef.GuildSortType.MEMBER_NUM_HIGH, SortAndFilterDef.SortAndFilterContext.GetGuildSortName(SortAndFilterDef.GuildSortType.MEMBER_NUM_HIGH));

			SeManager.PlaySE(SECommonDef.SELECT);
			winBase.Close();
		};

		followLow.onClick = (GameObject go) =>
		{
			if (winBase.IsClosing) return;

			if (currentSortType != SortAndFilterDef.GuildSortType.FOLLWER_NUM_LOW) 
				if (SelectedAction != null) SelectedAction(SortAndFilterDef.GuildSortType.FOLLWER_NUM_LOW, SortAndFilterDef.SortAndFilterContext.GetGuildSortName(SortAndFilterDef.GuildSortType.FOLLWER_NUM_LOW));

			SeManager.PlaySE(SECommonDef.SELECT);
			winBase.Close();
		};
		
		followHigh.onClick = (GameObject go) =>
		{
			if (winBase.IsClosing) return;

			if (currentSortType != SortAndFilterDef.GuildSortType.FOLLWER_NUM_HIGH) 
				if (SelectedAction != null) SelectedAction(SortAndFilterDef.GuildSortType.FOLLWER_NUM_HIGH, SortAndFilterDef.SortAndFilterContext.GetGuildSortName(SortAndFilterDef.GuildSortType.FOLLWER_NUM_HIGH));

			SeManager.PlaySE(SECommonDef.SELECT);
			winBase.Close();
		};
	}
	#endregion

	/// <summary>
	/// Turns off the current sprite before updating, so only the new type's sprite stays lit; a
	/// type GetSprite does not map leaves nothing lit.
	/// </summary>
	private void ChangeSortType(SortAndFilterDef.GuildSortType changeSortType)
	{
		SetLight(GetSprite(currentSortType), LightType.OFF);
		currentSortType = changeSortType;
		SetLight(GetSprite(currentSortType), LightType.ON);
	}

	/// <summary>
	/// Maps each of the ten listed sort types to its button sprite; any other value falls through
	/// to null.
	/// </summary>
	private UISprite GetSprite(SortAndFilterDef.GuildSortType sortType)
	{
		switch (sortType)
		{
			case SortAndFilterDef.GuildSortType.SERIES_ID_LOW:		return SeriesLowSprite;
			case SortAndFilterDef.GuildSortType.SERIES_ID_HIGH:		return SeriesHighSprite;

			case SortAndFilterDef.GuildSortType.NAME_LOW:			return NameLowSprite;
			case SortAndFilterDef.GuildSortType.NAME_HIGH:			return NameHighSprite;

			case SortAndFilterDef.GuildSortType.GRADE_LOW:			return GradeLowSprite;
			case SortAndFilterDef.GuildSortType.GRADE_HIGH:			return GradeHighSprite;

			case SortAndFilterDef.GuildSortType.MEMBER_NUM_LOW:		return MemberLowSprite;
			case SortAndFilterDef.GuildSortType.MEMBER_NUM_HIGH:	return MemberHighSprite;

			case SortAndFilterDef.GuildSortType.FOLLWER_NUM_LOW:	return FollowLowSprite;
			case SortAndFilterDef.GuildSortType.FOLLWER_NUM_HIGH:	return FollowHightSprite;
		}

		return null;
	}
}

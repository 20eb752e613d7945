/*
 * A pilot chip filter window with the same flow as the parts filter window, but only an ALL
 * button. Open instantiates the panel into its group and chains ChangeSortType after the caller's
 * callback so the highlight follows a new choice. It then runs Init and clears the group on close.
 */
using System;
using UnityEngine;

public class PilotChipFilterWin : SortAndFilterBase
{
    public UISprite AllBtnSprite { get { return this.allBtn.GetComponent<UISprite>(); } }

    private const string Group = "pilotChip_filter_win";
    private const string PilotChipFilterWinPath = "Assets/Design/MenuUI/MenuFlow/SortAndFilter/Prefab/PilotChip/panel_pilot_chip_filter.prefab";
    
    public Action<SortAndFilterDef.PilotChipFilterType> SelectedAction;

    public UIEventListener allBtn;

    /// <summary>
    /// The type that is currently lit; the button handler compares against it.
    /// </summary>
    private SortAndFilterDef.PilotChipFilterType currentFilterType;

    public static void Open(SortAndFilterDef.PilotChipFilterType filterType, Action<SortAndFilterDef.PilotChipFilterType> selectAction)
    {
        PilotChipFilterWin filterWin = UIManager.InstantiatePanel(PilotChipFilterWin.PilotChipFilterWinPath, PilotChipFilterWin.Group).GetComponent<PilotChipFilterWin>();
        // The appended handler runs after the caller's handler.
        selectAction += new Action<SortAndFilterDef.PilotChipFilterType>(delegate(SortAndFilterDef.PilotChipFilterType type)
		{
			filterWin.ChangeSortType(type);
        });
        filterWin.Init(filterType, selectAction);
        filterWin.winBase.ClosedDelegate = delegate(WindowBase winBase)
		{
			UIManager.ClearGroup(PilotChipFilterWin.Group);
		};
        filterWin.winBase.Open(SECommonDef.NONE, true);
    }

    private void Init(SortAndFilterDef.PilotChipFilterType filterType, Action<SortAndFilterDef.PilotChipFilterType> selectAction)
    {
        this.currentFilterType = filterType;
        this.SelectedAction = selectAction;
        base.SetLight(this.GetSprite(filterType), SortAndFilterBase.LightType.ON);
        this.allBtn.onClick = delegate(GameObject self)
		{
			// Taps during closing are ignored, so the choice is reported only once.
			if (this.winBase.IsClosing)
			{
				return;
			}
			// The callback fires only when ALL is not already current; the sound and the close
			// happen either way.
			if (this.currentFilterType != SortAndFilterDef.PilotChipFilterType.ALL && this.SelectedAction != null)
			{
				this.SelectedAction(SortAndFilterDef.PilotChipFilterType.ALL);
			}
			SeManager.PlaySE(SECommonDef.SELECT, false);
			this.winBase.Close(SECommonDef.NONE, true);
		};
    }

    private void ChangeSortType(SortAndFilterDef.PilotChipFilterType changeFilterType)
    {
        // The old sprite is unlit before the field is overwritten, otherwise the wrong sprite
        // would stay lit.
        base.SetLight(this.GetSprite(this.currentFilterType), SortAndFilterBase.LightType.OFF);
        this.currentFilterType = changeFilterType;
        base.SetLight(this.GetSprite(this.currentFilterType), SortAndFilterBase.LightType.ON);
    }

    private UISprite GetSprite(SortAndFilterDef.PilotChipFilterType filterType)
    {
        switch (filterType)
        {
            case SortAndFilterDef.PilotChipFilterType.ALL:
                return this.AllBtnSprite;
        }
        // Every type other than ALL has no sprite and gets null.
        return null;
    }
}

/*
 * Runs the same pop-up pattern as the friend sort panel with only two choices, GET_NEW and
 * GET_OLD. Open instantiates the prefab in its own UI group, appends a highlight update to the
 * caller's callback, calls Init and shows the window. A click on the button that is not lit
 * reports its type. Every accepted click plays the select sound and closes, and closing clears the
 * group.
 */
using System;
using UnityEngine;

public class PilotChipSortWin : SortAndFilterBase
{
    #region member variable
    private const string Group = "pilotChip_sort_win";
    private const string PilotChipSortWinPath = "Assets/Design/MenuUI/MenuFlow/SortAndFilter/Prefab/PilotChip/panel_pilot_chip_sort.prefab";

    /// <summary>
    /// Receives only the chosen type; unlike the friend panel, no display name is passed.
    /// </summary>
    public Action <SortAndFilterDef.PilotChipSortType> SelectedAction;

    public UIEventListener getOldBtn;
    public UIEventListener getNewBtn;
    #endregion

    #region  property
    /// <summary>
    /// GetSprite has no case for PilotChipSortType.NONE, so a panel started with NONE passes a null
    /// sprite to SetLight and lights neither button.
    /// </summary>
    private SortAndFilterDef.PilotChipSortType currentSortType;

    public UISprite GetOldBtnSprite
    {
        get
        {
            return getOldBtn.GetComponent <UISprite> ();
        }
    }

    public UISprite GetNewBtnSprite
    {
        get
        {
            return getNewBtn.GetComponent <UISprite> ();
        }
    }
    #endregion
    #region  public function
    public static void Open (SortAndFilterDef.PilotChipSortType sortType, Action <SortAndFilterDef.PilotChipSortType> selectAction)
    {
        var pilotChipSortWin = UIManager.InstantiatePanel (PilotChipSortWinPath, Group).GetComponent <PilotChipSortWin> ();

        // Appended after the caller's delegate, so the highlight moves once the caller has handled
        // the new type.
        selectAction += (type) =>
        {
            pilotChipSortWin.ChangeSortType (type);
        };

        pilotChipSortWin.Init (sortType, selectAction);

        pilotChipSortWin.winBase.ClosedDelegate = winBase =>
        {
            UIManager.ClearGroup (Group);
        };

        pilotChipSortWin.winBase.Open(SECommonDef.NONE, true);
    }
    #endregion

    #region  private function
    private void Init (SortAndFilterDef.PilotChipSortType sortType, Action<SortAndFilterDef.PilotChipSortType> selectAction)
    {
        currentSortType = sortType;
        SelectedAction = selectAction;
        SetLight (GetSprite (currentSortType), LightType.ON);

        getOldBtn.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            // Tapping the ordering already in effect skips the callback; the sound and close below
            // still run.
            if (currentSortType != SortAndFilterDef.PilotChipSortType.GET_OLD && SelectedAction != null)
            {
                SelectedAction (SortAndFilterDef.PilotChipSortType.GET_OLD);
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        getNewBtn.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentSortType != SortAndFilterDef.PilotChipSortType.GET_NEW && SelectedAction != null)
            {
                SelectedAction (SortAndFilterDef.PilotChipSortType.GET_NEW);
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };
    }

    /// <summary>
    /// Unlights the old sprite before replacing currentSortType, since afterwards GetSprite could
    /// only find the new button.
    /// </summary>
    private void ChangeSortType (SortAndFilterDef.PilotChipSortType changeSortType)
    {
        SetLight (GetSprite (currentSortType), LightType.OFF);
        currentSortType = changeSortType;
        SetLight (GetSprite (currentSortType), LightType.ON);
    }

    private UISprite GetSprite (SortAndFilterDef.PilotChipSortType sortType)
    {
        switch (sortType)
        {
            case SortAndFilterDef.PilotChipSortType.GET_NEW:
                return GetNewBtnSprite;

            case SortAndFilterDef.PilotChipSortType.GET_OLD:
                return GetOldBtnSprite;
        }
        return null;
    }
    #endregion
}

/*
 * Runs a pop-up filter panel for unit lists with ten category buttons plus a name search. It
 * highlights the active filter and reports a new choice to the caller. Open instantiates the
 * prefab in its own UI group, keeps the panel in a static field so other code can read the search
 * text through SearchName, calls Init and shows the window. Init shows or hides buttons by the
 * bits of a show-type mask, lights the current filter and wires each button. A choice other than
 * the starting one is sent to SelectedAction, and every accepted click plays the select sound and
 * closes. Closing clears both the group and the static reference.
 */
using System;
using UnityEngine;

public class UnitAndHelperFilterWin : SortAndFilterBase
{
    #region  const variable
    private const string Group = "unit_filter_win";
    private const string UnitFilterWinPath = "Assets/Design/MenuUI/MenuFlow/SortAndFilter/Prefab/Unit/panel_unit_filter.prefab";
    #endregion

    #region  member variable
    /// <summary>
    /// Set by Open and reset to null by the close delegate; a second Open overwrites it. SearchName
    /// dereferences it with no check, so reading SearchName while no panel is open throws, and
    /// IsInstance tells whether one is open.
    /// </summary>
    private static UnitAndHelperFilterWin instance;

    /// <summary>
    /// Called with the chosen filter type. The search button sends NAME_SEARCH and leaves the text
    /// itself in searchLabel, where SearchName reads it.
    /// </summary>
    public Action <SortAndFilterDef.UnitAndHelperFilterType> SelectedAction;

    public UIEventListener allBtn;
    public UIEventListener attackerBtn;
    public UIEventListener defenderBtn;
    public UIEventListener shooterBtn;
    public UIEventListener blastBtn;
    public UIEventListener fighterBtn;
    public UIEventListener unitBtn;
    public UIEventListener shipBtn;
    public UIEventListener supportBtn;
    public UIEventListener reinforceBtn;
    public UIEventListener searchBtn;

    [SerializeField]
    private NGUIWidgetSwitch[] activeBtnList;
    [SerializeField]
    private Transform searchTrans;
    [SerializeField]
    private UIInput searchInput;
    [SerializeField]
    private UILabel searchLabel;
    #endregion

    #region property
    private SortAndFilterDef.UnitAndHelperFilterType currentFilterType;
    public SortAndFilterDef.UnitAndHelperFilterType CurrentFilterType => currentFilterType;

    public UISprite AllBtnSprite
    {
        get
        {
            return allBtn.GetComponent <UISprite> ();
        }
    }

    public UISprite AttackerBtnSprite
    {
        get
        {
            return attackerBtn.GetComponent <UISprite> ();
        }
    }

    public UISprite DefenderBtnSprite
    {
        get
        {
            return defenderBtn.GetComponent <UISprite> ();
        }
    }

    public UISprite ShooterBtnSprite
    {
        get
        {
            return shooterBtn.GetComponent <UISprite> ();
        }
    }

    public UISprite BlastBtnSprite
    {
        get
        {
            return blastBtn.GetComponent <UISprite> ();
        }
    }

    public UISprite FighterBtnSprite
    {
        get
        {
            return fighterBtn.GetComponent <UISprite> ();
        }
    }

    public UISprite UnitBtnSprite
    {
        get
        {
            return unitBtn.GetComponent <UISprite> ();
        }
    }

    public UISprite ShipBtnSprite
    {
        get
        {
            return shipBtn.GetComponent <UISprite> ();
        }
    }

    public UISprite SupportBtnSprite
    {
        get
        {
            return supportBtn.GetComponent <UISprite> ();
        }
    }

    public UISprite ReinforceBtnSprite
    {
        get
        {
            return reinforceBtn.GetComponent <UISprite> ();
        }
    }

    public UISprite SearchBtnSprite => searchBtn.GetComponent <UISprite> ();

    /// <summary>
    /// Reads the label, not the UIInput, of the open panel; the search button treats an empty
    /// string here as no search.
    /// </summary>
    public static string SearchName => instance.searchLabel.text;
    public static bool IsInstance => instance != null;

    #endregion
    #region public function
    public static void Open(SortAndFilterDef.UnitAndHelperFilterType currentType, Action<SortAndFilterDef.UnitAndHelperFilterType> selectedAction, SortAndFilterDef.ShowUnitAndHelperFilterType filterShowType)
    {
        var filterWin = UIManager.InstantiatePanel(UnitFilterWinPath, Group).GetComponent<UnitAndHelperFilterWin>();
        instance = filterWin;

        filterWin.Init(currentType, selectedAction, filterShowType);
        selectedAction += type =>
        {
            filterWin.ChangeFilterType(type);
        };

        filterWin.winBase.ClosedDelegate = winBase =>
        {
            UIManager.ClearGroup(Group);
            instance = null;
        };

        filterWin.winBase.Open(SECommonDef.NONE, true);
    }
    #endregion
    
    #region  private function
    /// <summary>
    /// The category handlers below compare against the currentType parameter captured here, not the
    /// currentFilterType field.
    /// </summary>
    private void Init(SortAndFilterDef.UnitAndHelperFilterType currentType, Action<SortAndFilterDef.UnitAndHelperFilterType> selectedAction, SortAndFilterDef.ShowUnitAndHelperFilterType filterShowType)
    {
        SelectedAction = selectedAction;
        currentFilterType = currentType;
        // Example: a mask of 5 sets bits 0 and 2, so activeBtnList[0] and [2] are turned on and
        // every other entry is turned off. The loop stops at activeBtnList's length, so any mask
        // bit beyond that count is ignored.
        for (int i = 0; i < activeBtnList.Length; ++i)
        {
            if ((filterShowType & (SortAndFilterDef.ShowUnitAndHelperFilterType)(1 << i)) != 0)
            {
                activeBtnList[i].SetActive(true, false);
                // At index 9 the switch's grandparent GameObject is hidden in both branches,
                // whatever the bit says.
                if (i == 9)
                {
                    activeBtnList[i].transform.parent.parent.gameObject.SetActive(false);
                }
            }
            else
            {
                activeBtnList[i].SetActive(false, false);
                if (i == 9)
                {
                    activeBtnList[i].transform.parent.parent.gameObject.SetActive(false);
                }
            }
        }

        // The light is set after the visibility pass. EVOLVE_UNIT and SPECIFIC_UNIT light the unit
        // button, because GetSprite maps them there.
        SetLight(GetSprite(currentFilterType), LightType.ON);

        // Every category handler drops clicks while the window is closing, so a quick second tap
        // cannot fire twice. It sends its type only if that type differs from the one given to
        // Init, then plays the select sound and closes. Example: opened with SHIP, tapping shipBtn
        // only closes, while tapping supportBtn sends SUPPORT and closes.
        allBtn.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentType != SortAndFilterDef.UnitAndHelperFilterType.ALL && SelectedAction != null)
            {
                SelectedAction (SortAndFilterDef.UnitAndHelperFilterType.ALL);
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        attackerBtn.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentType != SortAndFilterDef.UnitAndHelperFilterType.ATTACK_UNIT && SelectedAction != null)
            {
                SelectedAction (SortAndFilterDef.UnitAndHelperFilterType.ATTACK_UNIT);
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        defenderBtn.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentType != SortAndFilterDef.UnitAndHelperFilterType.DEFENDER_UNIT && SelectedAction != null)
            {
                SelectedAction (SortAndFilterDef.UnitAndHelperFilterType.DEFENDER_UNIT);
            }
            
            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        shooterBtn.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentType != SortAndFilterDef.UnitAndHelperFilterType.SHOOTER_UNIT && SelectedAction != null)
            {
                SelectedAction (SortAndFilterDef.UnitAndHelperFilterType.SHOOTER_UNIT);
            }
            
            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        blastBtn.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentType != SortAndFilterDef.UnitAndHelperFilterType.BLAST_UNIT && SelectedAction != null)
            {
                SelectedAction (SortAndFilterDef.UnitAndHelperFilterType.BLAST_UNIT);
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        fighterBtn.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentType != SortAndFilterDef.UnitAndHelperFilterType.FIGHTER_UNIT && SelectedAction != null)
            {
                SelectedAction (SortAndFilterDef.UnitAndHelperFilterType.FIGHTER_UNIT);
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        unitBtn.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentType != SortAndFilterDef.UnitAndHelperFilterType.UNIT && SelectedAction != null)
            {
                SelectedAction (SortAndFilterDef.UnitAndHelperFilterType.UNIT);
            }
            
            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        shipBtn.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentType != SortAndFilterDef.UnitAndHelperFilterType.SHIP && SelectedAction != null)
            {
                SelectedAction (SortAndFilterDef.UnitAndHelperFilterType.SHIP);
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        supportBtn.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentType != SortAndFilterDef.UnitAndHelperFilterType.SUPPORT && SelectedAction != null)
            {
                SelectedAction (SortAndFilterDef.UnitAndHelperFilterType.SUPPORT);
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        reinforceBtn.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentType != SortAndFilterDef.UnitAndHelperFilterType.REINFORCE && SelectedAction != null)
            {
                SelectedAction (SortAndFilterDef.UnitAndHelperFilterType.REINFORCE);
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        // NGUI's EventDelegate.Set empties the given list before adding the handler, so each input
        // list ends up holding only these methods.
        EventDelegate.Set(searchInput.onChange, OnChangeSearchInput);
        EventDelegate.Set(searchInput.onSubmit, OnSubmitSearchInput);

        searchBtn.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            // Sends NAME_SEARCH whenever the label holds text, without comparing to the current
            // filter, so repeating a search fires the callback again. With an empty label the
            // click only closes.
            if (SearchName != string.Empty && SelectedAction != null)
            {
                SelectedAction(SortAndFilterDef.UnitAndHelperFilterType.NAME_SEARCH);
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };
    }

    private void OnChangeSearchInput()
    {

    }

    private void OnSubmitSearchInput()
    {

    }

    /// <summary>
    /// Turns off the old sprite before currentFilterType changes, then lights the new one;
    /// CurrentFilterType exposes the result.
    /// </summary>
    private void ChangeFilterType(SortAndFilterDef.UnitAndHelperFilterType changeFilterType)
    {
        SetLight(GetSprite(currentFilterType), LightType.OFF);
        currentFilterType = changeFilterType;
        SetLight(GetSprite(currentFilterType), LightType.ON);
    }
    /// <summary>
    /// Maps every filter type that has a button to that button's sprite. EVOLVE_UNIT and
    /// SPECIFIC_UNIT share the unit button, and any unmatched value returns null.
    /// </summary>
    private UISprite GetSprite(SortAndFilterDef.UnitAndHelperFilterType filterType)
    {
        switch (filterType)
        {
            case SortAndFilterDef.UnitAndHelperFilterType.ALL:
                return AllBtnSprite;
            case SortAndFilterDef.UnitAndHelperFilterType.UNIT:
                return UnitBtnSprite;
            case SortAndFilterDef.UnitAndHelperFilterType.ATTACK_UNIT:
                return AttackerBtnSprite;
            case SortAndFilterDef.UnitAndHelperFilterType.SHOOTER_UNIT:
                return ShooterBtnSprite;
            case SortAndFilterDef.UnitAndHelperFilterType.DEFENDER_UNIT:
                return DefenderBtnSprite;
            case SortAndFilterDef.UnitAndHelperFilterType.BLAST_UNIT:
                return BlastBtnSprite;
            case SortAndFilterDef.UnitAndHelperFilterType.FIGHTER_UNIT:
                return FighterBtnSprite;
            case SortAndFilterDef.UnitAndHelperFilterType.SHIP:
                return ShipBtnSprite;
            case SortAndFilterDef.UnitAndHelperFilterType.SUPPORT:
                return SupportBtnSprite;
            case SortAndFilterDef.UnitAndHelperFilterType.REINFORCE:
                return ReinforceBtnSprite;
            case SortAndFilterDef.UnitAndHelperFilterType.EVOLVE_UNIT:
                return UnitBtnSprite;
            case SortAndFilterDef.UnitAndHelperFilterType.SPECIFIC_UNIT:
                return UnitBtnSprite;
            case SortAndFilterDef.UnitAndHelperFilterType.NAME_SEARCH:
                return SearchBtnSprite;
        }
        return null;
    }
    #endregion
}

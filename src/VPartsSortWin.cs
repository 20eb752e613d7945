/*
 * Shows a modal picker of vParts sort orders and reports the choice through a callback. Open
 * instantiates the panel prefab in its own UI group, chains a highlight update onto the caller's
 * callback and hands it to Init, which lights the button of the current sort type and wires every
 * button's click. A click passes its sort type to the chained callback, so the caller reacts first
 * and ChangeSortType then moves the highlight; after that the window closes and its close delegate
 * clears the group. currentSortType is the shared state that decides which sprite is lit and
 * whether a click reports a change.
 */
using System;
using UnityEngine;

public class VPartsSortWin : SortAndFilterBase
{
    /// <summary>
    /// UI group the panel is instantiated into; the close delegate set in Open passes this same
    /// name to UIManager.ClearGroup.
    /// </summary>
    private const string Group = "vParts_sort_win";
    private const string VPartsSortWinPath =
        "Assets/Design/MenuUI/MenuFlow/SortAndFilter/Prefab/Vparts/panel_vparts_sort.prefab";
    /// <summary>
    /// Callback invoked with the picked sort type. When set through Open it already carries the
    /// appended ChangeSortType step, so it is not null there even if the caller passed null, since
    /// adding a lambda to a null delegate yields the lambda.
    /// </summary>
    public Action<SortAndFilterDef.VPartsSortType> SelectedAction;
    
    /// <summary>
    /// One listener per sort type. Each object must also carry a UISprite, read by the properties
    /// below. The get-old, get-new and equip-unit objects also need a BoxCollider, which Init
    /// toggles.
    /// </summary>
    public UIEventListener getOldBtn;
    public UIEventListener getNewBtn;
    public UIEventListener lvLowBtn;
    public UIEventListener lvHighBtn;
    public UIEventListener rarityLowBtn;
    public UIEventListener rarityHighBtn;
    public UIEventListener subLowBtn;
    public UIEventListener subHighBtn;
    public UIEventListener mainLowBtn;
    public UIEventListener mainHighBtn;
    public UIEventListener setLowBtn;
    public UIEventListener setHighBtn;
    public UIEventListener slotLowBtn;
    public UIEventListener slotHighBtn;
    public UIEventListener equipUnitBtn;
    public UIEventListener enhancedBtn;
    
    /// <summary>
    /// Both masks are shown only when the viewer is not the owner, as set in Init from is_owner.
    /// </summary>
    public GameObject touchMask;
    public GameObject touchMask2;

    /// <summary>
    /// Sort type whose button is lit. Every click handler except the enhanced one compares against
    /// it to skip reporting an unchanged choice.
    /// </summary>
    private SortAndFilterDef.VPartsSortType currentSortType;

    /// <summary>
    /// These look up the UISprite with GetComponent on each read rather than caching it.
    /// </summary>
    public UISprite GetOldBtnSprite { get { return getOldBtn.GetComponent<UISprite>(); } }
    public UISprite GetNewBtnSprite { get { return getNewBtn.GetComponent<UISprite>(); } }
    public UISprite LvLowBtnSprite { get { return lvLowBtn.GetComponent<UISprite>(); } }
    public UISprite LvHighBtnSprite { get { return lvHighBtn.GetComponent<UISprite>(); } }
    public UISprite RarityLowBtnSprite { get { return rarityLowBtn.GetComponent<UISprite>(); } }
    public UISprite RarityHighBtnSprite { get { return rarityHighBtn.GetComponent<UISprite>(); } }
    public UISprite SubLowBtnSprite { get { return subLowBtn.GetComponent<UISprite>(); } }
    public UISprite SubHighBtnSprite { get { return subHighBtn.GetComponent<UISprite>(); } }
    public UISprite MainLowBtnSprite { get { return mainLowBtn.GetComponent<UISprite>(); } }
    public UISprite MainHighBtnSprite { get { return mainHighBtn.GetComponent<UISprite>(); } }
    public UISprite SetLowBtnSprite { get { return setLowBtn.GetComponent<UISprite>(); } }
    public UISprite SetHighBtnSprite { get { return setHighBtn.GetComponent<UISprite>(); } }
    public UISprite SlotLowBtnSprite { get { return slotLowBtn.GetComponent<UISprite>(); } }
    public UISprite SlotHighBtnSprite { get { return slotHighBtn.GetComponent<UISprite>(); } }
    public UISprite EquipUnitBtnSprite { get { return equipUnitBtn.GetComponent<UISprite>(); } }
    public UISprite EnhancedBtnSprite { get { return enhancedBtn.GetComponent<UISprite>(); } }

    /// <summary>
    /// Entry point for showing the picker. sortType is the order currently in use, and selectAction
    /// receives the new one. is_owner defaults to true, which leaves every button's collider
    /// enabled.
    /// </summary>
    public static void Open(SortAndFilterDef.VPartsSortType sortType, Action<SortAndFilterDef.VPartsSortType> selectAction, bool is_owner = true)
    {
        var sortWin = UIManager.InstantiatePanel(VPartsSortWinPath, Group).GetComponent<VPartsSortWin>();
        // Appending to the local delegate builds a multicast action in which the caller's handlers
        // run first and the highlight moves last. For example, picking RARITY_HIGH while LV_LOW is
        // current lets the caller react before the LV_LOW sprite is set OFF and the RARITY_HIGH
        // one ON.
        selectAction += type =>
        {
            sortWin.ChangeSortType(type);
        };
        // Init runs before the window opens, so the current button is already lit and the click
        // handlers exist when the panel is shown.
        sortWin.Init(sortType, selectAction, is_owner);
        // Each close hands Group to UIManager.ClearGroup.
        sortWin.winBase.ClosedDelegate = winBase =>
        {
            UIManager.ClearGroup(Group);
        };
        sortWin.winBase.Open(SECommonDef.NONE, true);
    }
    /// <summary>
    /// Stores the starting state and wires the buttons. It is private and only reached through
    /// Open, which supplies the already chained callback.
    /// </summary>
    private void Init(SortAndFilterDef.VPartsSortType sortType, Action<SortAndFilterDef.VPartsSortType> selectAction, bool is_owner)
    {
        currentSortType = sortType;
        this.SelectedAction = selectAction;
        // Lights the starting button. For a sort type that GetSprite has no case for, the null it
        // returns is passed to SetLight as is.
        SetLight(GetSprite(this.currentSortType), LightType.ON);
        // For a non-owner, both masks are active and the colliders of the get-old, get-new and
        // equip-unit buttons are disabled. The other buttons' colliders are not touched here.
        touchMask.SetActive(!is_owner);
        touchMask2.SetActive(!is_owner);
        this.getOldBtn.GetComponent<BoxCollider>().enabled = is_owner;
        this.getNewBtn.GetComponent<BoxCollider>().enabled = is_owner;
        this.equipUnitBtn.GetComponent<BoxCollider>().enabled = is_owner;

        // All handlers below share one pattern: ignore the click while the window is closing,
        // report the type only if it differs from currentSortType, then play the select sound and
        // close. Choosing the already active order therefore just closes without a callback.
        getOldBtn.onClick = self =>
        {
            // Stops a tap that arrives after Close has started from reporting a selection and
            // calling Close a second time.
            if (this.winBase.IsClosing) return;
            if(this.currentSortType != SortAndFilterDef.VPartsSortType.GET_OLD && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.GET_OLD);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            // SelectedAction has already run at this point, so currentSortType and the highlight
            // are updated before the close begins.
            this.winBase.Close(SECommonDef.NONE, true);
        };
        getNewBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            if (this.currentSortType != SortAndFilterDef.VPartsSortType.GET_NEW && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.GET_NEW);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
        lvLowBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            if (this.currentSortType != SortAndFilterDef.VPartsSortType.LV_LOW && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.LV_LOW);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
        lvHighBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            if (this.currentSortType != SortAndFilterDef.VPartsSortType.LV_HIGH && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.LV_HIGH);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
        rarityLowBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            if (this.currentSortType != SortAndFilterDef.VPartsSortType.RARITY_LOW && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.RARITY_LOW);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
        rarityHighBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            if (this.currentSortType != SortAndFilterDef.VPartsSortType.RARITY_HIGH && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.RARITY_HIGH);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
        subLowBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            if (this.currentSortType != SortAndFilterDef.VPartsSortType.SUB_LOW && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.SUB_LOW);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
        subHighBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            if (this.currentSortType != SortAndFilterDef.VPartsSortType.SUB_HIGH && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.SUB_HIGH);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
        mainLowBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            if (this.currentSortType != SortAndFilterDef.VPartsSortType.MAIN_LOW && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.MAIN_LOW);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
        mainHighBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            if (this.currentSortType != SortAndFilterDef.VPartsSortType.MAIN_HIGH && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.MAIN_HIGH);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
        setLowBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            if (this.currentSortType != SortAndFilterDef.VPartsSortType.SET_LOW && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.SET_LOW);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
        setHighBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            if (this.currentSortType != SortAndFilterDef.VPartsSortType.SET_HIGH && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.SET_HIGH);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
        slotLowBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            if (this.currentSortType != SortAndFilterDef.VPartsSortType.SLOT_LOW && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.SLOT_LOW);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
        slotHighBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            if (this.currentSortType != SortAndFilterDef.VPartsSortType.SLOT_HIGH && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.SLOT_HIGH);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
        equipUnitBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            if (this.currentSortType != SortAndFilterDef.VPartsSortType.UNIT && this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.UNIT);
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
        enhancedBtn.onClick = self =>
        {
            if (this.winBase.IsClosing) return;
            // Unlike the other buttons, this one does not compare with currentSortType. Picking
            // ENHANCED therefore reports it even when ENHANCED is already current.
            if (this.SelectedAction != null)
            {
                this.SelectedAction(SortAndFilterDef.VPartsSortType.ENHANCED); 
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            this.winBase.Close(SECommonDef.NONE, true);
        };
    }

    /// <summary>
    /// Moves the highlight. The old sprite is set OFF before currentSortType is overwritten,
    /// because afterwards GetSprite could no longer locate it. It is reached through the chained
    /// callback, so it runs on every reported selection.
    /// </summary>
    private void ChangeSortType(SortAndFilterDef.VPartsSortType changeSortType)
    {
        SetLight(GetSprite(currentSortType), LightType.OFF);
        currentSortType = changeSortType;
        SetLight(GetSprite(currentSortType), LightType.ON);
    }

    /// <summary>
    /// Maps a sort type to its button's sprite through the properties above. Each case has to pair
    /// with the listener whose click reports that same type in Init, or the wrong button would
    /// light.
    /// </summary>
    private UISprite GetSprite(SortAndFilterDef.VPartsSortType sortType)
    {
        switch (sortType)
        {
            case SortAndFilterDef.VPartsSortType.GET_NEW:
                return GetNewBtnSprite;
            case SortAndFilterDef.VPartsSortType.GET_OLD:
                return GetOldBtnSprite;
            case SortAndFilterDef.VPartsSortType.LV_HIGH:
                return LvHighBtnSprite;
            case SortAndFilterDef.VPartsSortType.LV_LOW:
                return LvLowBtnSprite;
            case SortAndFilterDef.VPartsSortType.RARITY_HIGH:
                return RarityHighBtnSprite;
            case SortAndFilterDef.VPartsSortType.RARITY_LOW:
                return RarityLowBtnSprite;
            case SortAndFilterDef.VPartsSortType.SUB_HIGH:
                return SubHighBtnSprite;
            case SortAndFilterDef.VPartsSortType.SUB_LOW:
                return SubLowBtnSprite;
            case SortAndFilterDef.VPartsSortType.MAIN_HIGH:
                return MainHighBtnSprite;
            case SortAndFilterDef.VPartsSortType.MAIN_LOW:
                return MainLowBtnSprite;
            case SortAndFilterDef.VPartsSortType.SET_HIGH:
                return SetHighBtnSprite;
            case SortAndFilterDef.VPartsSortType.SET_LOW:
                return SetLowBtnSprite;
            case SortAndFilterDef.VPartsSortType.SLOT_HIGH:
                return SlotHighBtnSprite;
            case SortAndFilterDef.VPartsSortType.SLOT_LOW:
                return SlotLowBtnSprite;
            case SortAndFilterDef.VPartsSortType.UNIT:
                return EquipUnitBtnSprite;
            case SortAndFilterDef.VPartsSortType.ENHANCED:
                return EnhancedBtnSprite;
            // Any sort type without a case yields null.
            default:
                return null;
        }
    }
}

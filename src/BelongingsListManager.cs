/*
 * Drives one shared list screen for the player's belongings: units, ships, supports, parts, pilot
 * chips, VParts and items. The screen holds optional tabs, counters, sort and filter buttons, a
 * decision/reset pair and buttons that jump to other scenes. CreateInstance builds the panel from
 * a prefab once. Init then records each requested display type in saveDisplayTypes and wires a tab
 * toggle for it through SetTabInfo, which also adds the matching list controller component on
 * first use. Callers assign the Change*ListAction callbacks and then call LoadStart, which selects
 * the first tab; that runs ChangeDisplayView and rebuilds sort, filter and decision buttons. The
 * back button runs actions pushed onto backStack before it finally destroys the panel.
 */
#define RECORD_ACTION_LOG

using System;
using System.Collections.Generic;
using UnityEngine;
using Heaven;
using SortAndFilterDef;

public class BelongingsListManager : ObjectGroupTransformerBaseView
{
    /// <summary>
    /// CreateInstance uses this group name to instantiate and register the panel, and BackAction
    /// and ChangeMyPage use it to unregister it, so all three must share the same string.
    /// </summary>
    private const string Group = "belongings_list_manager";
    private const string BelongListPrefabPath = "Assets/Design/MenuUI/MenuFlow/Unit/UnitCardList/Prefab/panel_belongs_list.prefab";

    /// <summary>
    /// Clip height that ReSizePanel gives a list panel when only one display type is shown; the gap
    /// to the prefab's own height is spread over the clip, grid, scroll bar and empty hint.
    /// </summary>
    private const float panelFullSize = 500;

    /// <summary>
    /// Singleton backing field, assigned in CreateInstance right after instantiation and read back
    /// through Instance.
    /// </summary>
    private static BelongingsListManager inst;
    public static BelongingsListManager Instance { get { return inst; } }

    /// <summary>
    /// Notification callbacks raised from the result handlers of the sort and filter dialogs built
    /// in SetupSortAndFilter, each after the list controller got the new choice or the label was
    /// updated. Pilot chips raise a sort callback but have no filter callback here.
    /// </summary>
    public Action<List<FilterGroup>> UnitFilterChangedAction;
    public Action<List<UnitSortType>> UnitSortChangedAction;
    public Action<PartsFilterType> PartsFilterChangedAction;
    public Action<PartsSortType> PartsSortChangedAction;
    public Action<List<UnitSortType>> PilotChipSortChangedAction;
    public Action<VPartsFilterType> VPartsFilterChangedAction;
    public Action<VPartsSortType> VPartsSortChangedAction;

    /// <summary>
    /// Invoked from _Destroy before the panel is popped from StaticManager.
    /// </summary>
    public Action DestoryAction;

    /// <summary>
    /// Runs first when the menu bar's my-page hook fires; ChangeMyPage then closes the panel and
    /// changes scene unless isMyPageActionOverWrite is true.
    /// </summary>
    public Action MyPageAction;
    /// <summary>
    /// When true, ChangeMyPage only runs MyPageAction and leaves the panel and current scene in
    /// place.
    /// </summary>
    public bool isMyPageActionOverWrite = false;

    /// <summary>
    /// Invoked by ChangeDisplayView right after the matching controller was cleared, so outside
    /// code can fill the list for the tab now shown. LoadStart makes the first tab switch, so
    /// assign these before calling it.
    /// </summary>
    public Action ChangeUnitListAction;
    public Action ChangeShipListAction;
    public Action ChangeSupportListAtion;
    public Action ChangePartsListAction;
    public Action ChangePilotChipListAction;
    public Action ChangeVPartsListAction;
    public Action ChangeItemListAction;

    /// <summary>
    /// Raised by each scene-change click handler below just before it logs and leaves for another
    /// scene, so listeners still see the list.
    /// </summary>
    public Action ClickedChangeSceneButton;
    /// <summary>
    /// With fewer display types than this, Init hides the tab bar and shows only the first type in
    /// a full-size panel, and LoadStart ignores any requested tab.
    /// </summary>
    const int ShowTabMinNum = 2;

    /// <summary>
    /// SetupDecisionButton and SetupSortAndFilter assign onClick on these by plain assignment, so
    /// each setup replaces the previous tab's handler instead of adding another.
    /// </summary>
    public UIEventListener decisionBtn;
    public UIEventListener resetBtn;
    public UIEventListener extractBtn;
    public UIEventListener filterBtn;
    public UIEventListener sortBtn;

    /// <summary>
    /// While true, BackAction and SendMessageBack return at once.
    /// </summary>
    public bool BackLock { get; set; }
    /// <summary>
    /// Write-only switch: false sets BackLock and turns UI events off through
    /// SystemFunction.DisableEvents; true clears BackLock and turns them back on.
    /// </summary>
    public bool TouchEvent
    {
        set
        {
            BackLock = !value;
            if (value == false)
                SystemFunction.DisableEvents(gameObject, true);
            else
                SystemFunction.EnableEvents(gameObject, true);
        }
    }
    /// <summary>
    /// Controllers are added to this object by SetTabInfo the first time their tab kind is
    /// registered. UNIT, SHIP and SUPPORT all share UnitListController and unitListView.
    /// </summary>
    public UnitCardListWin UnitListController { get; private set; }
    public EquipPartsListWin PartsListController { get; private set; }
    public PilotChipListWin PilotChipListController { get; private set; }
    public VPartsListWin VPartsListController { get; private set; }
    public ChooseItemWin ItemListController { get; private set; }

    /// <summary>
    /// Inspector group made of a root object to show or hide and the label that the counter setters
    /// write into.
    /// </summary>
    [Serializable]
    public class NumInfo
    {
        public GameObject obj;
        public UILabel num;
    }

    [Serializable]
    public class NumInfo2 : NumInfo
    {
        public UILabel max;

    }

    [Serializable]
    public class NumInfo3 : NumInfo
    {
        public UISprite sprite;
    }

    [Serializable]
    public class NumInfo4 : NumInfo2
    {
        public UILabel title;
    }

    [Serializable]
    public class TabInfoClass
    {
        /// <summary>
        /// Slot number of this tab in tabInfoList, written by Init and matched against the first
        /// item of saveDisplayTypes entries by the tab handlers.
        /// </summary>
        [HideInInspector]
        public int index;
        public GameObject obj;
        public UIToggle tabBtn;
        public UILabel label;
    }

    [Serializable]
    public class ResourceInfo
    {
        /// <summary>
        /// Frame heights indexed by the number of shown types minus one, so it needs at least as
        /// many entries as the longest type array passed in.
        /// </summary>
        public int[] frameSize;
        /// <summary>
        /// Slots 0, 1 and 2 are also written by GetTypeNum, GetTypeNum2 and NowTypeNum.
        /// </summary>
        public NumInfo3[] infos;
        [SerializeField] GameObject[] lineObjs;
        [SerializeField] UISprite frame;

        /// <summary>
        /// A null or empty array hides every line, counter and the frame. Otherwise everything is
        /// hidden first, so slots left over from a longer earlier call don't stay visible; then the
        /// frame is shown and sized and the first types each fill one slot.
        /// </summary>
        public void SetResourceType(BelongingsList.ResourceShowType[] type = null)
        {
            if (type == null || type.Length < 1)
            {
                foreach (GameObject line in lineObjs)
                {
                    line.SetActive(false);
                }

                foreach (NumInfo3 info in infos)
                {
                    info.obj.SetActive(false);
                }
                frame.gameObject.SetActive(false);
            }
            else
            {
                foreach (GameObject line in lineObjs)
                {
                    line.SetActive(false);
                }

                foreach (NumInfo3 info in infos)
                {
                    info.obj.SetActive(false);
                }
                frame.gameObject.SetActive(true);

                // The frame height follows the full array length: two types read frameSize[1]. An
                // array longer than three picks the height by its own length while only three
                // slots are filled.
                frame.height = frameSize[type.Length - 1];
                for (int i = 0; i < Mathf.Min(type.Length, 3); i++)
                {
                    // A type not listed here leaves the slot's previous sprite in place, but the
                    // slot is still shown below.
                    switch (type[i])
                    {
                        case BelongingsList.ResourceShowType.GOLD:
                            infos[i].sprite.spriteName = "gold_icon";
                            break;
                        case BelongingsList.ResourceShowType.SCHIP:
                            infos[i].sprite.spriteName = "schip_icon";
                            break;
                        case BelongingsList.ResourceShowType.EXP:
                            infos[i].sprite.spriteName = "exp_icon";
                            break;
                        default:
                            break;
                    }
                    infos[i].obj.SetActive(true);
                    if (i > 0)
                        lineObjs[i - 1].SetActive(true);
                }
            }
        }
    }

    [Serializable]
    public class SceneChangeButton
    {
        public UIEventListener[] listButton;

        public void SetChangeSceneButton(BelongingsList.ChangeSceneType[] types)
        {
        }
    }

    /// <summary>
    /// Anchors handed to MenuBarManager in Init for the top and bottom menu bars.
    /// </summary>
    [SerializeField] Transform topMenuTrans;
    [SerializeField] Transform bottomMenuTrans;

    [SerializeField] Transform tabTrans;
    [SerializeField] Transform sortTrans;
    [SerializeField] Transform filterTrans;
    /// <summary>
    /// One empty-list hint shared by every controller; ResetAllValue hides it on each tab change
    /// and ReSizePanel moves it in full-size mode.
    /// </summary>
    [SerializeField] GameObject emptyHintObj;

    /// <summary>
    /// One slot per possible tab; Init fills them in the order of the display types it receives,
    /// and types past the slot count get no tab.
    /// </summary>
    [SerializeField] TabInfoClass[] tabInfoList;

    [SerializeField] ResourceInfo resourceInfo;

    /// <summary>
    /// Long-press hint icons: the ITEM tab shows the second and hides the first, while every other
    /// tab shows the first by its showLongPress flag and hides the second.
    /// </summary>
    [SerializeField] GameObject longPressIcon;
    [SerializeField] GameObject longPressItemWithDeadendIcon;

    [SerializeField] NumInfo2 possessionInfo;
    [SerializeField] NumInfo2 selectInfo;
    [SerializeField] NumInfo4 otherInfo;

    [SerializeField] UILabel filterName;
    [SerializeField] UILabel sortName;
    [SerializeField] UISprite decisionBtnName;

    [SerializeField] UnitCardListView unitListView;
    [SerializeField] UnitCardListView shipListView;
    [SerializeField] UnitCardListView supListView;
    [SerializeField] EquipPartsView partsListView;
    [SerializeField] PilotChipsView pilotChipListView;
    [SerializeField] VPartsView vpartsListView;
    [SerializeField] ChooseItemView itemListView;

    [SerializeField] SceneChangeButton sceneChangeButtons;

    /// <summary>
    /// Tab shown now. It is set first in ChangeDisplayView and read by the sort and filter setup,
    /// the decision and reset dispatchers, EnableDecisionBtn and the arguments of the scene-change
    /// buttons.
    /// </summary>
    private BelongingsList.BelongingsTabType currentTabType;
    /// <summary>
    /// False until a tab handler first runs. That first selection, made by LoadStart, stays silent
    /// and only flips this flag, so later tab changes play the select sound.
    /// </summary>
    private bool playSe;
    /// <summary>
    /// Mode given to CreateInstance; while null, POSSESSION_LIST is used wherever a mode is needed.
    /// </summary>
    private DispInfo.DispMode? updateDispMode;

    /// <summary>
    /// Whether the unit filter button may be used; read each time SetupSortAndFilter sets up a
    /// unit, ship or support tab.
    /// </summary>
    public bool stateFilterBtn = true;

    public BelongingsList.BelongingsTabType CurrentTabType { get { return currentTabType; } }

    /// <summary>
    /// Pairs of tab slot index and the display config registered for it. Tab handlers look entries
    /// up by slot, while LoadStart and EnableDecisionBtn look them up by tab type.
    /// </summary>
    private List<Tuple<int, BelongingsList.DisplayUnitListType>> saveDisplayTypes = new List<Tuple<int, BelongingsList.DisplayUnitListType>>();

    /// <summary>
    /// Back handlers pushed by callers. BackAction runs the newest one instead of closing: after
    /// pushes A then B, the first back press runs B and the second runs A.
    /// </summary>
    private Stack<Action> backStack = new Stack<Action>();

    /// <summary>
    /// Registers with StaticManager, balanced by the pop in _Destroy. It then hides tabs, counters,
    /// buttons and the sort/filter areas, so Init and the tab setup show only what the current
    /// display types need. Resource counters start at plain "0", which needs resourceInfo.infos to
    /// have at least three entries, and the resource frame is hidden.
    /// </summary>
    void Awake()
    {
        StaticManager.Push(gameObject);

        foreach (var info in tabInfoList)
        {
            info.obj.SetActive(false);
        }
        possessionInfo.obj.SetActive(false);
        selectInfo.obj.SetActive(false);
        otherInfo.obj.SetActive(false);
        decisionBtn.gameObject.SetActive(false);
        resetBtn.gameObject.SetActive(false);
        extractBtn.gameObject.SetActive(false);
        sortTrans.gameObject.SetActive(false);
        filterTrans.gameObject.SetActive(false);

        GetTypeNum = 0;
        GetTypeNum2 = 0;
        NowTypeNum = 0;
        resourceInfo.SetResourceType(null);
    }

    /// <summary>
    /// Runs the destroy callback first, while the object is still registered, then removes it from
    /// StaticManager.
    /// </summary>
    protected override void _Destroy()
    {
        if (DestoryAction != null) DestoryAction();

        StaticManager.Pop(gameObject);
    }

    public string FilterName
    {
        set
        {
            filterName.text = value;
        }
    }
    public int PossessionNum
    {
        set
        {
            possessionInfo.num.text = value.ToString();
        }
    }

    public int PossessionMax
    {
        set
        {
            possessionInfo.max.text = value.ToString();
        }
    }

    /// <summary>
    /// Null-checked, unlike the counter setters, so it can be called when the possession group
    /// isn't assigned.
    /// </summary>
    public void SetActivePossessionInfo(bool isActive)
    {
        if (possessionInfo != null && possessionInfo.obj != null) possessionInfo.obj.SetActive(isActive);
    }

    public int SelectNum
    {
        set
        {
            selectInfo.num.text = value.ToString();
        }
    }

    /// <summary>
    /// A maximum of zero or less shows "-" instead of a number; ResetAllValue's 0 therefore shows
    /// "-".
    /// </summary>
    public int SelectMax
    {
        set
        {
            if (value > 0)selectInfo.max.text = value.ToString();
            else selectInfo.max.text = "-";
        }
    }

    /// <summary>
    /// Switches the reset button's widget on or off; SetupDecisionButton is what makes the button
    /// object visible.
    /// </summary>
    public bool EnableResetBtn
    {
        set
        {
            resetBtn.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(value,false);
        }
    }

    /// <summary>
    /// Looks up the current tab's saved config. For ALWAYS, a request to disable is dropped so the
    /// button stays usable, while a request to enable is passed on. It depends on currentTabType
    /// already naming the new tab, which is why handlers call ChangeDisplayView before
    /// SetupDecisionButton.
    /// </summary>
    public bool EnableDecisionBtn
    {
        set
        {
            var saveType = saveDisplayTypes.Find(t => t.Item2.tabType == currentTabType);
            if (saveType.Item2.decisionStateType == BelongingsList.DecisionStateType.ALWAYS && !value)
                return;

            decisionBtn.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(value, false);
        }
    }

    /// <summary>
    /// Writes resource slot 0. A non-zero value gets a leading plus inside NGUI colour markup, so
    /// 120 shows "+120" coloured, while 0 shows plain "0".
    /// </summary>
    public int GetTypeNum
    {
        set
        {
            resourceInfo.infos[0].num.text = string.Format(value == 0 ? "{0}" : "[00ff00]+{0}[-]", value);
        }
    }

    /// <summary>
    /// Same format as GetTypeNum, written to resource slot 1.
    /// </summary>
    public int GetTypeNum2
    {
        set
        {
            resourceInfo.infos[1].num.text = string.Format(value == 0 ? "{0}" : "[00ff00]+{0}[-]", value);
        }
    }

    /// <summary>
    /// Plain number in resource slot 2; ResetChangedValue and ResetAllValue leave it unchanged.
    /// </summary>
    public int NowTypeNum
    {
        set
        {
            resourceInfo.infos[2].num.text = string.Format("{0}", value);
        }
    }

    /// <summary>
    /// The getter reads the unit panel's scroll position, and the setter passes the value to the
    /// panel's MoveRelative; both act on unitListView only, whatever tab is shown.
    /// </summary>
    public Vector3 UnitViewPos
    {
        get
        {
            return unitListView.Panel.GetScrollPosi();
        }
        set
        {
            unitListView.Panel.MoveRelative( value );
        }
    }

    /// <summary>
    /// Falls back to POSSESSION_LIST when no mode was given to CreateInstance.
    /// </summary>
    public DispInfo.DispMode UpdateDispMode
    {
        get { return (updateDispMode ?? DispInfo.DispMode.POSSESSION_LIST); }
    }

    /// <summary>
    /// Overload without a display mode; passes null, so UpdateDispMode reports POSSESSION_LIST.
    /// </summary>
    public static BelongingsListManager CreateInstance(string title,string subTitle, bool clearUnitCache, int helpType, params BelongingsList.DisplayUnitListType[] displayType)
    {
        return CreateInstance(title, subTitle, clearUnitCache, helpType, null, displayType);
    }

    /// <summary>
    /// Instantiates the panel only when no instance exists and registers its UI group only if the
    /// component was found. Init and the mode assignment run on every call, so a later call adds
    /// tabs for types not yet registered. The mode is stored after Init, but SetupSortAndFilter,
    /// which reads it, first runs from LoadStart, so the new value is already in place.
    /// </summary>
    public static BelongingsListManager CreateInstance(string title,string subTitle, bool clearUnitCache, int helpType, DispInfo.DispMode? updateDispMode = null, params BelongingsList.DisplayUnitListType[] displayType)
    {
        if (Instance == null)
        {
            var win = UIManager.InstantiatePanel(BelongListPrefabPath, Group).GetComponent<BelongingsListManager>();
            inst = win;
            if (inst)
            {
                SceneManager.AddUiGroupCurrentManage(Group);
            }
        }

        Instance.Init(title, subTitle, clearUnitCache, helpType, displayType);
        Instance.updateDispMode = updateDispMode;
        return Instance;
    }

    /// <summary>
    /// Queued actions take priority over closing the panel in BackAction.
    /// </summary>
    public void PushBackStack(Action action)
    {
        backStack.Push(action);
    }

    /// <summary>
    /// With fewer than two registered types the requested tab is ignored. On the default path,
    /// turning on an active first tab toggle fires the onChange handler registered in SetTabInfo.
    /// Without such a toggle, the view and decision button are set up directly from slot 0's saved
    /// config. A requested type is found by tab type and its slot's toggle is turned on. The panel
    /// slides in after the first view is set.
    /// </summary>
    public void LoadStart(BelongingsList.BelongingsTabType loadType = BelongingsList.BelongingsTabType.NONE)
    {
        if (saveDisplayTypes.Count < ShowTabMinNum)
            loadType = BelongingsList.BelongingsTabType.NONE;

        if (loadType == BelongingsList.BelongingsTabType.NONE)
        {
            if (tabInfoList[0].tabBtn.gameObject.activeSelf)
            {
                tabInfoList[0].tabBtn.value = true;
            }
            else
            {
                var type = saveDisplayTypes.Find(t => t.Item1 == 0).Item2;
                ChangeDisplayView(type.tabType);
                SetupDecisionButton(type.selectType, type.decisionStateType, type.decisionNametype);
            }
        }
        else
        {
            var type = saveDisplayTypes.Find(t => t.Item2.tabType == loadType);
            tabInfoList[type.Item1].tabBtn.value = true;
        }

        MoveIn();
    }

    /// <summary>
    /// For the given tab type, registers a toggle handler and sets the tab label's localization
    /// key, then adds and initializes the matching controller if it doesn't exist yet. The handler
    /// captures this call's parameters, so each tab restores its own resources, scene buttons,
    /// long-press icons and other info when selected. Only the call that creates a controller
    /// initializes it: the first of UNIT, SHIP or SUPPORT to be registered sets the selection type
    /// and maximum for all three. fullSize resizes the panel only at that creation.
    /// </summary>
    private void SetTabInfo(TabInfoClass info, BelongingsList.BelongingsTabType type, BelongingsList.SelectIconType selectIconType, int selectMaxNum, BelongingsList.SelectShowTop selectedShowTop, BelongingsList.ResourceShowType[] resourceType, BelongingsList.ChangeSceneType[] changeSceneType,
        bool showLongPress, bool fullSize = false, Tuple<string, string, string> otherValue = null)
    {
        // Only the ITEM handler shows the dead-end long-press icon; the other tabs pass this
        // false.
        bool showLongPressItemWithDeadend = false;
        switch (type)
        {
            case BelongingsList.BelongingsTabType.UNIT:
                EventDelegate.Add(info.tabBtn.onChange, () =>
                    {
                        // onChange also fires when a toggle turns off, so the value check ignores
                        // deselection, and the tab check skips reloading a tab that is already
                        // shown.
                        if (info.tabBtn.value && currentTabType != BelongingsList.BelongingsTabType.UNIT)
                        {
                            ToolLog.SetLogAction(LogActionDef.PRIZE_LIST_TAB_UNIT);
                            if (playSe)
                                SeManager.PlaySE(SECommonDef.SELECT);
                            else
                                playSe = true;
                            // The slot index finds this tab's saved config, which supplies the
                            // decision button settings below.
                            var saveType = saveDisplayTypes.Find(t => t.Item1 == info.index).Item2;

                            longPressIcon.gameObject.SetActive(showLongPress);
                            longPressItemWithDeadendIcon.gameObject.SetActive(showLongPressItemWithDeadend);

                            resourceInfo.SetResourceType(resourceType);
                            ChangeDisplayView(BelongingsList.BelongingsTabType.UNIT);
                            SetupOtherInfo(selectIconType == BelongingsList.SelectIconType.MULTIPLE, otherValue);
                            // Runs after ChangeDisplayView so EnableDecisionBtn finds this tab's
                            // config through currentTabType.
                            SetupDecisionButton(saveType.selectType, saveType.decisionStateType, saveType.decisionNametype);
                            SetupChangeSceneButton(changeSceneType);
                        }
                    }
                );

                info.label.gameObject.GetComponent<UILocalize>().key = "POSSESSION_TAB_UNIT";
                if (UnitListController == null)
                {
                    UnitListController = AddComponent<UnitCardListWin>(gameObject);
                    if (fullSize)
                        ReSizePanel(unitListView.Panel);
                    // Only the UNIT tab passes a result callback: when the controller reports
                    // all_clear, it refreshes team membership for the given unique id. SHIP and
                    // SUPPORT pass null.
                    UnitListController.Init(unitListView, selectIconType, selectMaxNum, selectedShowTop, emptyHintObj,
                        (bool all_clear, long uniq_id) =>
                            {
                                if (all_clear)
                                {
                                    UnitListController.UpdateTeamBelongAllClear(uniq_id);
                                }
                            }
                    );

                    // Set once when the controller is created, so these icons, resources and scene
                    // buttons show before any tab is selected; selecting a tab later applies that
                    // tab's own values.
                    longPressIcon.gameObject.SetActive(showLongPress);
                    longPressItemWithDeadendIcon.gameObject.SetActive(showLongPressItemWithDeadend);

                    resourceInfo.SetResourceType(resourceType);
                    SetupChangeSceneButton(changeSceneType);
                }
                break;
            case BelongingsList.BelongingsTabType.SHIP:
                EventDelegate.Add(info.tabBtn.onChange, () =>
                {
                    if (info.tabBtn.value && currentTabType != BelongingsList.BelongingsTabType.SHIP)
                    {
                        ToolLog.SetLogAction(LogActionDef.PRIZE_LIST_TAB_SHIP);
                        if (playSe)
                            SeManager.PlaySE(SECommonDef.SELECT);
                        else
                            playSe = true;
                        // Saved config for this slot; same flow as the UNIT handler.
                        var saveType = saveDisplayTypes.Find(t => t.Item1 == info.index).Item2;

                        longPressIcon.gameObject.SetActive(showLongPress);
                        longPressItemWithDeadendIcon.gameObject.SetActive(showLongPressItemWithDeadend);

                        resourceInfo.SetResourceType(resourceType);
                        ChangeDisplayView(BelongingsList.BelongingsTabType.SHIP);
                        SetupOtherInfo(selectIconType == BelongingsList.SelectIconType.MULTIPLE, otherValue);
                        SetupDecisionButton(saveType.selectType, saveType.decisionStateType, saveType.decisionNametype);
                        SetupChangeSceneButton(changeSceneType);
                    }
                }
                );

                info.label.gameObject.GetComponent<UILocalize>().key = "POSSESSION_TAB_SHIP";
                if (UnitListController == null)
                {
                    UnitListController = AddComponent<UnitCardListWin>(gameObject);
                    if (fullSize)
                        ReSizePanel(unitListView.Panel);
                    UnitListController.Init(unitListView,
                                            selectIconType,
                                            selectMaxNum,
                                            selectedShowTop,
                                            emptyHintObj,
                                            null
                    );

                    longPressIcon.gameObject.SetActive(showLongPress);
                    longPressItemWithDeadendIcon.gameObject.SetActive(showLongPressItemWithDeadend);

                    resourceInfo.SetResourceType(resourceType);
                    SetupChangeSceneButton(changeSceneType);
                }
                break;
            case BelongingsList.BelongingsTabType.SUPPORT:
                EventDelegate.Add(info.tabBtn.onChange, () =>
                {
                    if (info.tabBtn.value && currentTabType != BelongingsList.BelongingsTabType.SUPPORT)
                    {
                        ToolLog.SetLogAction(LogActionDef.PRIZE_LIST_TAB_SUPPORT);
                        if (playSe)
                            SeManager.PlaySE(SECommonDef.SELECT);
                        else
                            playSe = true;
                        // Saved config for this slot; same flow as the UNIT handler.
                        var saveType = saveDisplayTypes.Find(t => t.Item1 == info.index).Item2;

                        longPressIcon.gameObject.SetActive(showLongPress);
                        longPressItemWithDeadendIcon.gameObject.SetActive(showLongPressItemWithDeadend);

                        resourceInfo.SetResourceType(resourceType);
                        ChangeDisplayView(BelongingsList.BelongingsTabType.SUPPORT);
                        SetupOtherInfo(selectIconType == BelongingsList.SelectIconType.MULTIPLE, otherValue);
                        SetupDecisionButton(saveType.selectType, saveType.decisionStateType, saveType.decisionNametype);
                        SetupChangeSceneButton(changeSceneType);
                    }
                }
                );

                info.label.gameObject.GetComponent<UILocalize>().key = "POSSESSION_TAB_SUPPORT";
                if (UnitListController == null)
                {
                    UnitListController = AddComponent<UnitCardListWin>(gameObject);
                    if (fullSize)
                        ReSizePanel(unitListView.Panel);
                    UnitListController.Init(unitListView,
                                            selectIconType,
                                            selectMaxNum,
                                            selectedShowTop,
                                            emptyHintObj, 
                                            null
                    );

                    longPressIcon.gameObject.SetActive(showLongPress);
                    longPressItemWithDeadendIcon.gameObject.SetActive(showLongPressItemWithDeadend);

                    resourceInfo.SetResourceType(resourceType);
                    SetupChangeSceneButton(changeSceneType);
                }
                break;
            case BelongingsList.BelongingsTabType.PARTS:
                EventDelegate.Add(info.tabBtn.onChange, () =>
                {
                    if (info.tabBtn.value && currentTabType != BelongingsList.BelongingsTabType.PARTS)
                    {
                        ToolLog.SetLogAction(LogActionDef.PRIZE_LIST_TAB_PARTS);
                        if (playSe)
                            SeManager.PlaySE(SECommonDef.SELECT);
                        else
                            playSe = true;
                        // Saved config for this slot; the decision button it feeds dispatches to
                        // PartsListController.
                        var saveType = saveDisplayTypes.Find(t => t.Item1 == info.index).Item2;

                        longPressIcon.gameObject.SetActive(showLongPress);
                        longPressItemWithDeadendIcon.gameObject.SetActive(showLongPressItemWithDeadend);

                        resourceInfo.SetResourceType(resourceType);
                        ChangeDisplayView(BelongingsList.BelongingsTabType.PARTS);
                        SetupOtherInfo(selectIconType == BelongingsList.SelectIconType.MULTIPLE, otherValue);
                        SetupDecisionButton(saveType.selectType, saveType.decisionStateType, saveType.decisionNametype);
                        SetupChangeSceneButton(changeSceneType);
                    }
                }
                );

                info.label.gameObject.GetComponent<UILocalize>().key = "POSSESSION_TAB_PARTS";
                if (PartsListController == null)
                {
                    // The parts controller's Init takes the selection maximum last, unlike the
                    // unit controller's order.
                    PartsListController = AddComponent<EquipPartsListWin>(gameObject);
                    if (fullSize)
                        ReSizePanel(partsListView.Panel);
                    PartsListController.Init(partsListView,
                                             selectIconType,
                                             selectedShowTop,
                                             emptyHintObj,
                                             selectMaxNum
                    );

                    longPressIcon.gameObject.SetActive(showLongPress);
                    longPressItemWithDeadendIcon.gameObject.SetActive(showLongPressItemWithDeadend);

                    resourceInfo.SetResourceType(resourceType);
                    SetupChangeSceneButton(changeSceneType);
                }
                break;
            case BelongingsList.BelongingsTabType.PILOT_CHIP:
                EventDelegate.Add(info.tabBtn.onChange, () => 
                {
                    if (info.tabBtn.value && currentTabType != BelongingsList.BelongingsTabType.PILOT_CHIP)
                    {
                        ToolLog.SetLogAction(LogActionDef.PRIZE_LIST_TAB_PILOT_PARTS);
                        if (playSe)
                            SeManager.PlaySE(SECommonDef.SELECT);
                        else
                            playSe = true;
                        // Saved config for this slot; the decision button it feeds dispatches to
                        // PilotChipListController.
                        var saveType = saveDisplayTypes.Find(t => t.Item1 == info.index).Item2;

                        longPressIcon.gameObject.SetActive(showLongPress);
                        longPressItemWithDeadendIcon.gameObject.SetActive(showLongPressItemWithDeadend);

                        resourceInfo.SetResourceType(resourceType);
                        ChangeDisplayView(BelongingsList.BelongingsTabType.PILOT_CHIP);
                        SetupOtherInfo(selectIconType == BelongingsList.SelectIconType.MULTIPLE, otherValue);
                        SetupDecisionButton(saveType.selectType, saveType.decisionStateType, saveType.decisionNametype);
                        SetupChangeSceneButton(changeSceneType);
                    }
                }
                );

                info.label.gameObject.GetComponent<UILocalize>().key = "POSSESSION_TAB_PILOTCHIP";
                if (PilotChipListController == null)
                {
                    PilotChipListController = AddComponent<PilotChipListWin>(gameObject);
                    if (fullSize)
                        ReSizePanel(pilotChipListView.Panel);
                    PilotChipListController.Init(pilotChipListView,
                                                 selectIconType,
                                                 selectedShowTop,
                                                 emptyHintObj,
                                                 selectMaxNum
                    );

                    longPressIcon.gameObject.SetActive(showLongPress);
                    longPressItemWithDeadendIcon.gameObject.SetActive(showLongPressItemWithDeadend);

                    resourceInfo.SetResourceType(resourceType);
                    SetupChangeSceneButton(changeSceneType);
                }
                break;
            case BelongingsList.BelongingsTabType.VPARTS:
                EventDelegate.Add(info.tabBtn.onChange, () =>
                {
                    if (info.tabBtn.value && currentTabType != BelongingsList.BelongingsTabType.VPARTS)
                    {
                        ToolLog.SetLogAction(LogActionDef.PRIZE_LIST_TAB_VPARTS);
                        if (playSe)
                            SeManager.PlaySE(SECommonDef.SELECT);
                        else
                            playSe = true;
                        // Saved config for this slot; the decision button it feeds dispatches to
                        // VPartsListController.
                        var saveType = saveDisplayTypes.Find(t => t.Item1 == info.index).Item2;

                        longPressIcon.gameObject.SetActive(showLongPress);
                        longPressItemWithDeadendIcon.gameObject.SetActive(showLongPressItemWithDeadend);

                        resourceInfo.SetResourceType(resourceType);
                        ChangeDisplayView(BelongingsList.BelongingsTabType.VPARTS);
                        SetupOtherInfo(selectIconType == BelongingsList.SelectIconType.MULTIPLE, otherValue);
                        SetupDecisionButton(saveType.selectType, saveType.decisionStateType, saveType.decisionNametype);
                        SetupChangeSceneButton(changeSceneType);
                    }
                }
                );

                info.label.gameObject.GetComponent<UILocalize>().key = "POSSESSION_TAB_VPARTS";
                if (VPartsListController == null)
                {
                    VPartsListController = AddComponent<VPartsListWin>(gameObject);
                    if (fullSize)
                        ReSizePanel(vpartsListView.Panel);
                    VPartsListController.Init(vpartsListView,
                                              selectIconType,
                                              selectedShowTop,
                                              emptyHintObj,
                                              selectMaxNum
                    );

                    longPressIcon.gameObject.SetActive(showLongPress);
                    longPressItemWithDeadendIcon.gameObject.SetActive(showLongPressItemWithDeadend);

                    resourceInfo.SetResourceType(resourceType);
                    SetupChangeSceneButton(changeSceneType);
                }
                break;
            case BelongingsList.BelongingsTabType.ITEM:
                EventDelegate.Add(info.tabBtn.onChange, () =>
                {
                    if (info.tabBtn.value && currentTabType != BelongingsList.BelongingsTabType.ITEM)
                    {
                        ToolLog.SetLogAction(LogActionDef.PRIZE_LIST_TAB_ITEM);
                        if (playSe)
                            SeManager.PlaySE(SECommonDef.SELECT);
                        else
                            playSe = true;

                        // The ITEM handler reads no saved config and doesn't call SetupOtherInfo
                        // or SetupDecisionButton.
                        resourceInfo.SetResourceType(resourceType);

                        // Item tabs always show the dead-end long-press icon and hide the normal
                        // one, whatever showLongPress says.
                        longPressIcon.gameObject.SetActive(false);
						longPressItemWithDeadendIcon.gameObject.SetActive(true);

                        ChangeDisplayView(BelongingsList.BelongingsTabType.ITEM);
                        SetupChangeSceneButton(changeSceneType);
                    }
                }
                );

                info.label.gameObject.GetComponent<UILocalize>().key = "POSSESSION_TAB_ITEM";
                if (ItemListController == null)
                {
                    ItemListController = AddComponent<ChooseItemWin>(gameObject);
                    if (fullSize)
                        ReSizePanel(itemListView.Panel);
                    // The item controller takes only the view and the empty hint; no selection
                    // settings, resources or icons are applied at creation.
                    ItemListController.Init(itemListView,
                                            emptyHintObj
                    );
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets the current tab and shows only its view, with one unit view serving three tabs. The
    /// possession counter shows only for UNIT, PARTS and VPARTS. It then resets the counters,
    /// clears the controller and raises the tab's Change action, so outside code fills an empty
    /// list. Sort and filter are set up last, so their labels read controller state after that
    /// action ran.
    /// </summary>
    private void ChangeDisplayView(BelongingsList.BelongingsTabType type)
    {
        currentTabType = type;

        unitListView.gameObject.SetActive(currentTabType == BelongingsList.BelongingsTabType.UNIT
            || currentTabType == BelongingsList.BelongingsTabType.SHIP
            || currentTabType == BelongingsList.BelongingsTabType.SUPPORT);

        partsListView.gameObject.SetActive(currentTabType == BelongingsList.BelongingsTabType.PARTS);
        pilotChipListView.gameObject.SetActive(currentTabType == BelongingsList.BelongingsTabType.PILOT_CHIP);
        vpartsListView.gameObject.SetActive(currentTabType == BelongingsList.BelongingsTabType.VPARTS);
        itemListView.gameObject.SetActive(currentTabType == BelongingsList.BelongingsTabType.ITEM);
        possessionInfo.obj.SetActive(currentTabType == BelongingsList.BelongingsTabType.UNIT
            || currentTabType == BelongingsList.BelongingsTabType.PARTS
            || currentTabType == BelongingsList.BelongingsTabType.VPARTS);

        // Runs for every tab switch, so counts from the previous tab never carry over.
        ResetAllValue();

        switch (type)
        {
            case BelongingsList.BelongingsTabType.UNIT:
                if (UnitListController != null)
                    UnitListController.ClearAllItem();
                if (ChangeUnitListAction != null) ChangeUnitListAction();
                break;
            case BelongingsList.BelongingsTabType.SHIP:
                if (UnitListController != null)
                    UnitListController.ClearAllItem();
                if (ChangeShipListAction != null) ChangeShipListAction();
                break;
            case BelongingsList.BelongingsTabType.SUPPORT:
                if (UnitListController != null)
                    UnitListController.ClearAllItem();
                if (ChangeSupportListAtion != null) ChangeSupportListAtion();
                break;
            case BelongingsList.BelongingsTabType.PARTS:
                if (PartsListController != null)
                    PartsListController.ClearAllItem();
                if (ChangePartsListAction != null) ChangePartsListAction();
                break;
            case BelongingsList.BelongingsTabType.PILOT_CHIP:
                if (PilotChipListController != null)
                    PilotChipListController.ClearAllItem();
                if (ChangePilotChipListAction != null) ChangePilotChipListAction();
                break;
            case BelongingsList.BelongingsTabType.VPARTS:
                if (VPartsListController != null)
                    VPartsListController.ClearAllItem();
                if (ChangeVPartsListAction != null) ChangeVPartsListAction();
                break;
            case BelongingsList.BelongingsTabType.ITEM:
                if (ItemListController != null)
                    ItemListController.ClearAllItem();
                if (ChangeItemListAction != null) ChangeItemListAction();
                break;
            default:
                break;
        }
        SetupSortAndFilter();
    }

    /// <summary>
    /// Hides the empty hint and clears the changed counters. The chained assignments then set the
    /// select maximum to 0, shown as "-", the possession maximum to "0" and both counts to "0".
    /// </summary>
    private void ResetAllValue()
    {
        emptyHintObj.gameObject.SetActive(false);

        ResetChangedValue();

        PossessionMax =
            SelectMax = 0;
        PossessionNum =
            SelectNum = 0;
    }

    /// <summary>
    /// Clears both gain counters and the selected count to plain "0", e.g. after a selection is
    /// reset.
    /// </summary>
    public void ResetChangedValue()
    {
        GetTypeNum =
            GetTypeNum2 =
            SelectNum = 
            0;
    }

    /// <summary>
    /// For a tab whose controller exists, clears the counters and turns reset and decision off,
    /// then clears the controller's selection. An ALWAYS decision button stays on through the
    /// EnableDecisionBtn guard. ITEM and any tab without a controller do nothing.
    /// </summary>
    public void ClickResetBtn()
    {
        switch (currentTabType)
        {
            case BelongingsList.BelongingsTabType.UNIT:
            case BelongingsList.BelongingsTabType.SHIP:
            case BelongingsList.BelongingsTabType.SUPPORT:
                if (UnitListController != null)
                {
                    ResetChangedValue();
                    // The chained assignment runs right to left: EnableDecisionBtn gets false
                    // first, then EnableResetBtn gets the same false.
                    EnableResetBtn =
                        EnableDecisionBtn = false;

                    UnitListController.ResetSelect();
                }
                break;
            case BelongingsList.BelongingsTabType.PARTS:
                if (PartsListController != null)
                {
                    ResetChangedValue();
                    EnableResetBtn =
                        EnableDecisionBtn = false;

                    PartsListController.ResetSelect();
                }
                break;
            case BelongingsList.BelongingsTabType.PILOT_CHIP:
                if (PilotChipListController != null)
                {
                    ResetChangedValue();
                    EnableResetBtn =
                        EnableDecisionBtn = false;

                    PilotChipListController.ResetSelect();
                }
                break;
            case BelongingsList.BelongingsTabType.VPARTS:
                if (VPartsListController != null)
                {
                    ResetChangedValue();
                    EnableResetBtn =
                        EnableDecisionBtn = false;

                    VPartsListController.ResetSelect();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Unit and pilot-chip sort choices go through UnitSortWin as lists, while the parts,
    /// pilot-chip and VParts filter and sort choices are stored one enum value at a time as ints
    /// under the caller's key. The load helpers pass the default in as an int and cast the result
    /// back.
    /// </summary>
    public List<UnitSortType> LoadUnitSortInfo(string key, params UnitSortType[] defaultSort)
    {
        return UnitSortWin.Load(key, defaultSort);
    }

    public void SaveUnitSortInfo(string key, List<UnitSortType> type)
    {
        UnitSortWin.Save(key, type);
    }

    public PartsFilterType LoadPartsFilterInfo(string key, PartsFilterType defaultFilter)
    {
        return (PartsFilterType)SystemFunction.LoadLocalInt(key, (int)defaultFilter);
    }

    public void SavePartsFilterInfo(string key, PartsFilterType type)
    {
        SystemFunction.SaveLocalInt(key, (int)type);
    }

    public PartsSortType LoadPartsSortInfo(string key, PartsSortType defaultSort)
    {
        return (PartsSortType)SystemFunction.LoadLocalInt(key, (int)defaultSort);
    }

    public void SavePartsSortInfo(string key, PartsSortType type)
    {
        SystemFunction.SaveLocalInt(key, (int)type);
    }

    public PilotChipFilterType LoadPilotChipFilterInfo(string key, PilotChipFilterType defaultFilter)
    {
        return (PilotChipFilterType)SystemFunction.LoadLocalInt(key, (int)defaultFilter);
    }

    public void SavePilotChipFilterInfo(string key, PilotChipFilterType type)
    {
        SystemFunction.SaveLocalInt(key, (int)type);
    }

    public List<UnitSortType> LoadPilotChipSortInfo(string key, UnitSortType defaultSort)
    {
        // A pilot chip has a single default sort, wrapped in a one-element array for UnitSortWin.
        return UnitSortWin.Load(key, new UnitSortType[] { defaultSort });
    }

    public void SavePilotChipSortInfo(string key, List<UnitSortType> type)
    {
        UnitSortWin.Save(key, type);
    }

    public VPartsFilterType LoadVPartsFilterInfo(string key, VPartsFilterType defaultFilter)
    {
        return (VPartsFilterType)SystemFunction.LoadLocalInt(key, (int)defaultFilter);
    }

    public void SaveVPartsFilterInfo(string key, VPartsFilterType type)
    {
        SystemFunction.SaveLocalInt(key, (int)type);
    }

    public VPartsSortType LoadVPartsSortInfo(string key, VPartsSortType defaultSort)
    {
        return (VPartsSortType)SystemFunction.LoadLocalInt(key, (int)defaultSort);
    }

    public void SaveVPartsSortInfo(string key, VPartsSortType type)
    {
        SystemFunction.SaveLocalInt(key, (int)type);
    }

    public void SetBG(bool flag)
    {
        GameObject bg = UIManager.GetUIObject("panel_belongs_list/anc_bottom/tex_BG");
        if (bg != null)
        {
            bg.SetActive(false);
        }
    }
	
	/// <summary>
	/// Resets the unit list memo when asked, then builds the menu bar with BackAction and
	/// ChangeMyPage as hooks; with no display types it stops there. With two or more types, each
	/// slot up to the smaller of slot count and type count is shown and set up at normal size. With
	/// one type, the tab bar is hidden and slot 0 is used at full size. Resources and other info
	/// are applied right away, since LoadStart's single-type path doesn't apply them.
	/// </summary>
	private void Init(string title, string subTitle, bool clearUnitCache,int helpType, params BelongingsList.DisplayUnitListType[] displayType)
    {
        if(clearUnitCache) UnitCardListDataModel.Instance.MemoState = UnitCardListDataModel.MEMO_STATE.NO_MEMO;

        MenuBarManager.CreateMenuBar(topMenuTrans, bottomMenuTrans, title,subTitle, BackAction, ChangeMyPage, helpType);

        if (displayType == null || displayType.Length < 1)
            return;

        if (displayType.Length >= ShowTabMinNum)
        {
            for (int i = 0; i < tabInfoList.Length; i++)
            {
                if (i < displayType.Length)
                {
                    // A tab type already registered keeps its first slot and the later slot stays
                    // hidden: types UNIT, PARTS, UNIT give tabs in slots 0 and 1 only.
                    if (!saveDisplayTypes.Exists(t => t.Item2.tabType == displayType[i].tabType))
                    {
                        tabInfoList[i].obj.SetActive(true);
                        tabInfoList[i].index = i;
                        saveDisplayTypes.Add(new Tuple<int, BelongingsList.DisplayUnitListType>(i, displayType[i]));
                        SetTabInfo(tabInfoList[i],
                                   displayType[i].tabType,
                                   displayType[i].selectType,
                                   displayType[i].selectMaxNum,
                                   displayType[i].selectedShowTop,
                                   displayType[i].resourceType,
                                   displayType[i].changeSceneType,
                                   displayType[i].showLongPress,
                                   false,
                                   displayType[i].otherInfo);
                    }
                }
            }
        }
        else
        {
            // Only the tab bar is hidden; the slot's toggle handler is still registered, but
            // LoadStart sets this view up directly.
            tabTrans.gameObject.SetActive(false);

            saveDisplayTypes.Add(new Tuple<int, BelongingsList.DisplayUnitListType>(0, displayType[0]));
            SetTabInfo(tabInfoList[0],
                       displayType[0].tabType,
                       displayType[0].selectType,
                       displayType[0].selectMaxNum,
                       displayType[0].selectedShowTop,
                       displayType[0].resourceType,
                       displayType[0].changeSceneType,
                       displayType[0].showLongPress,
                       true,
                       displayType[0].otherInfo);
            // Applied here because no tab handler runs in single-type mode.
            resourceInfo.SetResourceType(displayType[0].resourceType);
            SetupOtherInfo(displayType[0].selectType == BelongingsList.SelectIconType.MULTIPLE, displayType[0].otherInfo);
        }
    }

    /// <summary>
    /// Adds a new component on each call; the controller fields' null checks in SetTabInfo keep one
    /// of each kind per panel.
    /// </summary>
    private T AddComponent<T>(GameObject tabObj) where T : Component
    {
        return tabObj.AddComponent<T>();
    }


    /// <summary>
    /// Logs the back/escape action, then runs the same path as the menu bar's back hook; both stop
    /// while BackLock is set.
    /// </summary>
    private void SendMessageBack()
    {
        if (BackLock) return;

        ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
        BackAction();
    }

    /// <summary>
    /// Runs and removes the newest pushed back action if any. Only with an empty stack does it
    /// unregister the UI group and destroy the panel, which triggers _Destroy.
    /// </summary>
    private void BackAction()
    {
        if (BackLock) return;

        if (backStack.Count > 0)
        {
            backStack.Pop()();
        }
        else
        {
            SceneManager.RemoveUiGroupCurrentManage(Group);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The callback runs before the panel is torn down. The group is unregistered and the panel
    /// destroyed before the scene change is requested.
    /// </summary>
    private void ChangeMyPage()
    {
        if (MyPageAction != null) MyPageAction();

        if (!isMyPageActionOverWrite)
        {
            SceneManager.RemoveUiGroupCurrentManage(Group);
            Destroy(gameObject);
            SceneManager.ReturnToScene(SceneManager.SceneList.MyPage);
        }
    }

    /// <summary>
    /// Slide-in and slide-out go through the base view's window moves; the optional callback runs
    /// when the move finishes.
    /// </summary>
    public void MoveIn(Action onFinishedAction = null)
    {
        MoveWindowIn(onFinish: onFinishedAction);
    }

    public void MoveOut(Action onFinishedAction = null)
    {
        MoveWindowOut(onFinish: onFinishedAction);
    }

    /// <summary>
    /// Builds sort and filter buttons and labels for the current tab from its controller's state,
    /// and assigns fresh click handlers that open the matching dialog. The dialog result reloads
    /// the controller and updates the label. A tab whose controller is missing is left untouched,
    /// and ITEM hides both areas.
    /// </summary>
    private void SetupSortAndFilter()
    {
        switch (currentTabType)
        {
            case BelongingsList.BelongingsTabType.UNIT:
            case BelongingsList.BelongingsTabType.SHIP:
            case BelongingsList.BelongingsTabType.SUPPORT:
                if (UnitListController != null)
                {
                    sortTrans.gameObject.SetActive(true);
                    filterTrans.gameObject.SetActive(true);

                    bool filterActive = stateFilterBtn;
                    // In FAVOLITE mode only the UNIT tab keeps its filter; SHIP and SUPPORT get it
                    // switched off.
                    if (updateDispMode == DispInfo.DispMode.FAVOLITE && currentTabType != BelongingsList.BelongingsTabType.UNIT) filterActive = false;

                
                    filterBtn.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(filterActive,false);

                    if (filterActive)
                    {
                        filterBtn.onClick = (GameObject self) =>
                        {
                            // The filter result updates the label, notifies the listener, then
                            // reloads with the new filter and a null sort argument.
                            UnitFilterWin.Open(updateDispMode ?? DispInfo.DispMode.POSSESSION_LIST,
                                UnitListController.GetShowFilterType,
                                UnitListController.GetFilterTypeList,
                                (List<FilterGroup> typeList) =>
                                {
                                    filterName.text =
                                        SortAndFilterDef.SortAndFilterContext.GetUnitAndHelperFilterName(typeList);
                                    if (UnitFilterChangedAction != null) UnitFilterChangedAction(typeList);
                                    UnitListController.ReLoadMultiCondition(typeList,null);
                                });
                        };

                        // The label is taken from the controller's current filter list, so it
                        // matches what was loaded.
                        filterName.text = SortAndFilterDef.SortAndFilterContext
                            .GetUnitAndHelperFilterName(UnitListController.GetFilterTypeList);
                    }
                    else
                    {
                        // A disabled filter shows "-" and has no click handler.
                        filterName.text = "-";
                        filterBtn.onClick = null;
                }

                    sortName.text = SortAndFilterDef.SortAndFilterContext
                        .GetUnitSortName(UnitListController.GetSortTypeList);
                    // An empty or missing sort list shows a blank label rather than a sort name.
                    if(UnitListController.GetSortTypeList == null || UnitListController.GetSortTypeList.Count <1) sortName.text = string.Empty;

                    // Computed once during setup and captured by the sort handler below.
                    DispInfo.DispMode disopMode = updateDispMode ?? DispInfo.DispMode.POSSESSION_LIST;

                    //パイロット装備編成は所持一覧と区別がつかないためここで切替
                    if (updateDispMode == DispInfo.DispMode.PILOT_UNIT)
                    {
                        //パイロットでも特定のキャラクタのものではないので、集合、所持一覧を選ぶ
                        disopMode = DispInfo.DispMode.POSSESSION_LIST;
                    }

                    sortBtn.transform.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                    sortBtn.onClick = (GameObject self) =>
                    {
                        UnitSortWin.Open(disopMode,
                            UnitListController.GetShowSortType,
                            UnitListController.GetSortTypeList,
                            (List<UnitSortType> typeList) =>
                            {
                                // Reloads with a null filter and the new sort list before
                                // notifying and relabelling.
                                UnitListController.ReLoadMultiCondition(null, typeList);
                                if (UnitSortChangedAction != null) UnitSortChangedAction(typeList);
                                sortName.text = SortAndFilterDef.SortAndFilterContext.GetUnitSortName(typeList);
                            });
                    };
                }
                break;
            case BelongingsList.BelongingsTabType.PARTS:
                if (PartsListController != null)
                {
                    sortTrans.gameObject.SetActive(true);
                    filterTrans.gameObject.SetActive(true);

                    sortName.text =
                        SortAndFilterDef.SortAndFilterContext.GetPartsSortName(PartsListController.GetSortType);

                    filterName.text = SortAndFilterDef.SortAndFilterContext.GetPartsFilterName(PartsListController.GetFilterType);

                    // Parts use single enum values for both filter and sort, and the filter switch
                    // is turned on unconditionally.
                    filterBtn.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                    filterBtn.onClick = (GameObject self) =>
                    {
                        PartsFilterWin.Open(PartsListController.GetFilterType,
                            (PartsFilterType type) =>
                            {
                                // A new filter reloads with PartsSortType.NONE, and a new sort
                                // below reloads with PartsFilterType.NONE.
                                PartsListController.ReLoad(type, PartsSortType.NONE);
                                filterName.text = SortAndFilterDef.SortAndFilterContext.GetPartsFilterName(type);
                                if (PartsFilterChangedAction != null) PartsFilterChangedAction(type);
                            });
                    };
                    sortBtn.onClick = (GameObject self) =>
                    {
                        PartsSortWin.Open(PartsListController.GetSortType,
                            (PartsSortType type) =>
                            {
                                PartsListController.ReLoad(PartsFilterType.NONE, type);
                                sortName.text = SortAndFilterDef.SortAndFilterContext.GetPartsSortName(type);
                                if (PartsSortChangedAction != null) PartsSortChangedAction(type);
                            });
                    };
                }
                break;
            case BelongingsList.BelongingsTabType.PILOT_CHIP:
                if (PilotChipListController != null)
                {
                    sortTrans.gameObject.SetActive(true);
                    filterTrans.gameObject.SetActive(true);
                    sortName.text =
                        SortAndFilterDef.SortAndFilterContext.GetUnitSortName(PilotChipListController.GetSortType);
                    filterName.text =
                        SortAndFilterDef.SortAndFilterContext.GetUnitAndHelperFilterName(PilotChipListController.GetFilterType);

                    // Starts from the controller's own flag, and FAVOLITE forces the filter off.
                    // PILOT_UNIT is checked last, so in that mode the filter is on.
                    var filter = PilotChipListController.IsDisableFilter;
                    if (updateDispMode == DispInfo.DispMode.FAVOLITE) filter = true;
                    //装備編成で開かれた場合は、常に可能
                    if (updateDispMode == DispInfo.DispMode.PILOT_UNIT) filter = false;

                    if (filter)
                {
                        filterBtn.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
                        filterBtn.onClick = null;
                        filterName.text = "-";
                    }
                    else
                    {
                        filterBtn.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                        filterBtn.onClick = (GameObject self) =>
                        {
                            // Pilot chips use the dynamic pilot filter dialog with the PILOT
                            // target; its result reloads with the new filter and a null sort.
                            DynamicFilterWin.PilotFilterOpen(updateDispMode ?? DispInfo.DispMode.POSSESSION_LIST, DispInfo.ShowTarget.PILOT,PilotChipListController.GetFilterType,
                                (List<FilterGroup> typeList) =>
                                {
                                    filterName.text =
                                        SortAndFilterDef.SortAndFilterContext.GetUnitAndHelperFilterName(typeList);
                                    PilotChipListController.ReLoad(typeList, null);
                                });
                        };
                    }

                    sortBtn.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                    sortBtn.onClick = (GameObject self) =>
                    {
                        // Unlike the unit tabs, the mode here is worked out at click time.
                        DispInfo.DispMode mode = updateDispMode ?? DispInfo.DispMode.POSSESSION_LIST;

                        //パイロット装備編成は所持一覧と区別がつかないためここで切替
                        if (updateDispMode == DispInfo.DispMode.PILOT_UNIT)
                        {
                            //パイロットでも特定のキャラクタのものではないので、集合、所持一覧を選ぶ
                            mode = DispInfo.DispMode.POSSESSION_LIST;
                        }


                        UnitSortWin.Open(mode, DispInfo.ShowTarget.PILOT,
                            PilotChipListController.GetSortType,
                            (List<UnitSortType> typeList) =>
                            {
                                PilotChipListController.ReLoad(null, typeList);
                                sortName.text = SortAndFilterDef.SortAndFilterContext.GetUnitSortName(typeList);
                                if (PilotChipSortChangedAction != null) PilotChipSortChangedAction(typeList);
                            });
                    };
                    // In FAVOLITE mode the handler is still assigned, but the sort switch is
                    // turned off and the label shows "-".
                    if (updateDispMode == DispInfo.DispMode.FAVOLITE)
                    {
                        sortBtn.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
                        sortName.text = "-";
                    }
                }
                break;
            case BelongingsList.BelongingsTabType.VPARTS:
                if (VPartsListController != null)
                {
                    sortTrans.gameObject.SetActive(true);
                    filterTrans.gameObject.SetActive(true);
                    sortName.text =
                        SortAndFilterDef.SortAndFilterContext.GetVPartsSortName(VPartsListController.GetSortType);

                    filterName.text = SortAndFilterDef.SortAndFilterContext.GetVPartsFilterName(VPartsListController.GetFilterType);

                    // A disabled VParts filter shows an empty label, not "-" as on the other tabs.
                    if (VPartsListController.IsDisableFilter)
                    {
                        filterBtn.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
                        filterBtn.onClick = null;
                        filterName.text = string.Empty;
                    }
                    else
                    {
                        filterBtn.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                        filterBtn.onClick = (GameObject self) =>
                        {
                            VPartsFilterWin.Open(VPartsListController.GetFilterType,
                                (VPartsFilterType type) =>
                                {
                                    // Each dialog result reloads with NONE for the other setting,
                                    // as on the parts tab.
                                    VPartsListController.ReLoad(type, VPartsSortType.NONE);
                                    filterName.text = SortAndFilterDef.SortAndFilterContext.GetVPartsFilterName(type);
                                    if (VPartsFilterChangedAction != null) VPartsFilterChangedAction(type);
                                });
                        };
                    }

                    sortBtn.onClick = (GameObject self) =>
                    {
                        VPartsSortWin.Open(VPartsListController.GetSortType,
                            (VPartsSortType type) =>
                            {
                                VPartsListController.ReLoad(VPartsFilterType.NONE, type);
                                sortName.text = SortAndFilterDef.SortAndFilterContext.GetVPartsSortName(type);
                                if (VPartsSortChangedAction != null) VPartsSortChangedAction(type);
                            }, true);
                    };
                }
                break;
            case BelongingsList.BelongingsTabType.ITEM:
                // Items have no sort or filter, so both areas are hidden.
                sortTrans.gameObject.SetActive(false);
                filterTrans.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Forwards the changed unit and the unique id of the unit that lost something to the unit list
    /// cache; skipped when no unit controller was created.
    /// </summary>
    public void UpdateBelongingListUnitCache(SSvUnit unit_changed, long uid_unit_been_robbed)
    {
        if (UnitListController != null)
            {
            UnitListController.UpdateUnitCacheInfo(unit_changed, uid_unit_been_robbed);
        }
    }

    /// <summary>
    /// Updates the unit list first, then refreshes shown pilot chip entries with the unit's chip; a
    /// null chip is skipped by the next method.
    /// </summary>
    public void UpdateUnitCacheInfoFromPilotChipCustom(SSvUnit unit_changed)
    {
        if (UnitListController != null)
        {
            UnitListController.UpdateUnitCacheInfoFromPilotChipCustom(unit_changed);
        }
        UpdatePilotChipUpdateFromPilotChipCustom(unit_changed.chip);
    }

    /// <summary>
    /// Scans the containers under the pilot chip view and refreshes each one whose chip u_id
    /// matches. GetComponentsInChildren without arguments skips inactive objects, so only active
    /// containers are updated.
    /// </summary>
    public void UpdatePilotChipUpdateFromPilotChipCustom(SSvInventoryPilotChip chip)
    {
        if (pilotChipListView != null && chip != null)
        {
             List<PilotChipContainerView> containers
                = new List<PilotChipContainerView>(pilotChipListView.gameObject.GetComponentsInChildren<PilotChipContainerView>());
            foreach (PilotChipContainerView container in containers)
            {
                if (container.PilotChipData.u_id == chip.u_id)
        {
                    container.UpdatePilotChipData(chip);
                }
            }
        }
    }

    /// <summary>
    /// Acts only for MULTIPLE selection; other selection types leave the decision, reset and
    /// select-count objects hidden as Awake set them. MORE_THAN_ONE_ON starts the decision button
    /// off, while ALWAYS and START_ON start it on; the reset button always starts off. The sprite
    /// picks the decision or sell artwork, and other name types keep the current sprite.
    /// </summary>
    private void SetupDecisionButton(BelongingsList.SelectIconType selectIconType, BelongingsList.DecisionStateType decisionStateType, BelongingsList.DecisionNameType decisionNametype)
    {
        if (selectIconType == BelongingsList.SelectIconType.MULTIPLE)
        {
            switch (decisionStateType)
            {
                case BelongingsList.DecisionStateType.MORE_THAN_ONE_ON:
                    EnableDecisionBtn = false;
                    break;
                case BelongingsList.DecisionStateType.ALWAYS:
                case BelongingsList.DecisionStateType.START_ON:
                    EnableDecisionBtn = true;
                    break;
                default:
                    break;
            }

            EnableResetBtn = false;
            // The select counter is shown only here, and SetupOtherInfo uses that to decide where
            // other info goes.
            selectInfo.obj.SetActive(true);

            resetBtn.gameObject.SetActive(true);
            resetBtn.onClick = (GameObject self) =>
                {
                    ClickResetBtn();
                };
            switch (decisionNametype)
            {
                case BelongingsList.DecisionNameType.DECISION:
                    decisionBtnName.spriteName = "unit_button_big_decision";
                    break;
                case BelongingsList.DecisionNameType.SELL:
                    decisionBtnName.spriteName = "unit_button_big_sell";
                    break;
                default:
                    break;
            }
            decisionBtn.gameObject.SetActive(true);
            decisionBtn.onClick = (GameObject self) =>
                {
                    ClickDecitisonBtn();
                };
            
        }
    }

    /// <summary>
    /// Fills other info from a title, count and maximum triple, or hides it when null. For single
    /// selection the select counter is unused, so other info is moved to its world position.
    /// </summary>
    private void SetupOtherInfo(bool multiSelect, Tuple<string, string, string> info)
    {
        if (info != null)
        {
            otherInfo.obj.SetActive(true);
            otherInfo.title.text = info.Item1;
            otherInfo.num.text = info.Item2;
            otherInfo.max.text = info.Item3;

            if (!multiSelect)
                otherInfo.obj.transform.position = selectInfo.obj.transform.position;
        }
        else
        {
            otherInfo.obj.SetActive(false);
        }
    }

    /// <summary>
    /// Runs the current controller's decision callback if set; ITEM has no decision handling. The
    /// controller must exist, which holds when SetupDecisionButton was reached through that tab.
    /// </summary>
    private void ClickDecitisonBtn()
    {
        switch (currentTabType)
        {
            case BelongingsList.BelongingsTabType.UNIT:
            case BelongingsList.BelongingsTabType.SHIP:
            case BelongingsList.BelongingsTabType.SUPPORT:
                if (UnitListController.DecisionButtonAction != null) UnitListController.DecisionButtonAction();
                break;
            case BelongingsList.BelongingsTabType.PARTS:
                if (PartsListController.DecisionButtonAction != null) PartsListController.DecisionButtonAction();
                break;
            case BelongingsList.BelongingsTabType.PILOT_CHIP:
                if (PilotChipListController.DecisionButtonAction != null) PilotChipListController.DecisionButtonAction();
                break;
            case BelongingsList.BelongingsTabType.VPARTS:
                if (VPartsListController.DecisionButtonAction != null) VPartsListController.DecisionButtonAction();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each button is hidden and its handler cleared first, then shown with a handler only if its
    /// type was requested; with a null array every button stays hidden.
    /// </summary>
    private void SetupChangeSceneButton(BelongingsList.ChangeSceneType[] sceneType)
    {
        for (int i = 0; i < sceneChangeButtons.listButton.Length; i++)
        {
            int index = i;
            // The loop index is cast to the enum, so listButton must be ordered by ChangeSceneType
            // values. The local copy keeps the Exists predicate bound to this iteration.
            BelongingsList.ChangeSceneType buttonType = (BelongingsList.ChangeSceneType)index;
            sceneChangeButtons.listButton[index].gameObject.SetActive(false);
            sceneChangeButtons.listButton[index].onClick = null;
            if (sceneType != null && Array.Exists(sceneType, a => a == buttonType))
            {
                bool showButton = true;
                switch (buttonType)
                {
                    case BelongingsList.ChangeSceneType.Sell:
                        sceneChangeButtons.listButton[index].onClick = ClickChangeSceneSellButton;
                        break;
                    case BelongingsList.ChangeSceneType.Reinforce:
						// Reinforce needs rank 10 or more and MTrader rank 8 or more. Below that,
						// continue skips the final SetActive, so the button stays hidden from the
						// reset above.
						if(UserInfo.Inst.Rank >= 10)
							sceneChangeButtons.listButton[index].onClick = ClickChangeSceneReinforceButton;
						else
							continue;
                        break;
                    case BelongingsList.ChangeSceneType.Synthesization:
                        sceneChangeButtons.listButton[index].onClick = ClickChangeSceneSynthesizationButton;
                        break;
                    case BelongingsList.ChangeSceneType.MTrader:
						if(UserInfo.Inst.Rank >= 8)
							sceneChangeButtons.listButton[index].onClick = ClickChangeSceneMTraderButton;
						else
							continue;
                        break;
                    case BelongingsList.ChangeSceneType.PilotCihp:
                        sceneChangeButtons.listButton[index].onClick = ClickChangeScenePilotPartsTraderButton;
                        break;
                    case BelongingsList.ChangeSceneType.List:
                        sceneChangeButtons.listButton[index].onClick = ClickChangeSceneListButton;
                        break;
                    default:
                        break;
                }
                sceneChangeButtons.listButton[index].gameObject.SetActive(showButton);
            }
        }
    }

    private void SetCurrentSceneInfo()
    {
        if (SceneManager.CurrentScene.args != null)
        {
        }
    }

    /// <summary>
    /// Returns to the belongings scene after notifying listeners and logging.
    /// </summary>
    private void ClickChangeSceneListButton(GameObject go)
    {
        SetCurrentSceneInfo();
        if (ClickedChangeSceneButton != null)
            ClickedChangeSceneButton();
        
        ToolLog.SetLogAction(LogActionDef.UNIT_MENU_BELONGINGS);

        SceneManager.ReturnToScene(SceneManager.SceneList.Belongings);
    }

    /// <summary>
    /// Passes the current tab under "tabType". For ITEM or any other tab, arg[0] stays a default
    /// KeyValuePair with a null key and value.
    /// </summary>
    private void ClickChangeSceneSellButton(GameObject go)
    {
        SetCurrentSceneInfo();
        var arg = new KeyValuePair<string, object>[1];
        switch (currentTabType)
        {
            case BelongingsList.BelongingsTabType.UNIT:
                arg[0] = new KeyValuePair<string, object>("tabType", BelongingsList.BelongingsTabType.UNIT);
                break;
            case BelongingsList.BelongingsTabType.SHIP:
                arg[0] = new KeyValuePair<string, object>("tabType", BelongingsList.BelongingsTabType.SHIP);
                break;
            case BelongingsList.BelongingsTabType.SUPPORT:
                arg[0] = new KeyValuePair<string, object>("tabType", BelongingsList.BelongingsTabType.SUPPORT);
                break;
            case BelongingsList.BelongingsTabType.PARTS:
                arg[0] = new KeyValuePair<string, object>("tabType", BelongingsList.BelongingsTabType.PARTS);
                break;
            case BelongingsList.BelongingsTabType.PILOT_CHIP:
                arg[0] = new KeyValuePair<string, object>("tabType", BelongingsList.BelongingsTabType.PILOT_CHIP);
                break;
            case BelongingsList.BelongingsTabType.VPARTS:
                arg[0] = new KeyValuePair<string, object>("tabType", BelongingsList.BelongingsTabType.VPARTS);
                break;
            default:
                break;
        }

        if (ClickedChangeSceneButton != null)
            ClickedChangeSceneButton();

        ToolLog.SetLogAction(LogActionDef.UNIT_BELONGINGS_TO_SELL);

        SceneManager.ReturnToScene(SceneManager.SceneList.Sell, args: arg);
    }

    /// <summary>
    /// Opens the unit reinforcement scene without arguments; reached only when the rank check in
    /// SetupChangeSceneButton passed.
    /// </summary>
    public void ClickChangeSceneReinforceButton(GameObject go)
    {
        SetCurrentSceneInfo();
        if (ClickedChangeSceneButton != null)
            ClickedChangeSceneButton();
        
        ToolLog.SetLogAction(LogActionDef.UNIT_BELONGINGS_TO_REINFORCE);

        SceneManager.ReturnToScene(SceneManager.SceneList.UnitReinforcement);
    }

    /// <summary>
    /// Opens the synthesization scene without arguments.
    /// </summary>
    public void ClickChangeSceneSynthesizationButton(GameObject go)
    {
        SetCurrentSceneInfo();
        if (ClickedChangeSceneButton != null)
            ClickedChangeSceneButton();
        
        ToolLog.SetLogAction(LogActionDef.UNIT_BELONGINGS_TO_SYTHESIZATION);

        SceneManager.ReturnToScene(SceneManager.SceneList.Synthesization);
    }

    /// <summary>
    /// Sends a start flag for SHIP, PARTS or VPARTS; other tabs leave arg[0] as a default
    /// KeyValuePair with a null key and value.
    /// </summary>
    public void ClickChangeSceneMTraderButton(GameObject go)
    {
        SetCurrentSceneInfo();
        var arg = new KeyValuePair<string, object>[1];
        switch (currentTabType)
        {
            case BelongingsList.BelongingsTabType.SHIP:
                arg[0] = new KeyValuePair<string, object>("ship_start", true);
                break;
            case BelongingsList.BelongingsTabType.PARTS:
                arg[0] = new KeyValuePair<string, object>("parts_start", true);
                break;
            case BelongingsList.BelongingsTabType.VPARTS:
                arg[0] = new KeyValuePair<string, object>("vparts_start", true);
                break;
            default:
                break;
        }

        if (ClickedChangeSceneButton != null)
            ClickedChangeSceneButton();

        ToolLog.SetLogAction(LogActionDef.UNIT_BELONGINGS_TO_MTRADER);

        SceneManager.ReturnToScene(SceneManager.SceneList.Trader, args: arg);
    }

    /// <summary>
    /// Opens the chip trader with its trader type set to PilotParts.
    /// </summary>
    public void ClickChangeScenePilotPartsTraderButton(GameObject go)
    {
        SetCurrentSceneInfo();
        if (ClickedChangeSceneButton != null)
            ClickedChangeSceneButton();
        
        ToolLog.SetLogAction(LogActionDef.UNIT_BELONGINGS_TO_PILOT_TRADER);

        SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, args: new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.PilotParts));
    }

    /// <summary>
    /// Grows the clip height to panelFullSize while keeping its bottom edge in place. For an
    /// original height of 400, diff is 100: the centre moves up 50, so the bottom stays at centre
    /// minus half height. The grid moves up 100, the scroll bar widgets grow by 100 and move up 50,
    /// and the empty hint is placed 50 above its parent's origin.
    /// </summary>
    private void ReSizePanel(NGUIScrollPanel panel)
    {
        // finalClipRegion holds centre in x,y and size in z,w; the new region is written back
        // through baseClipRegion.
        var clip = panel.ScrollPanel.finalClipRegion;
        clip.w = panelFullSize;
        var diff = panelFullSize - panel.ScrollPanel.finalClipRegion.w;
        clip.y += diff * 0.5f;
        // When the first registered type is PILOT_CHIP, the clip centre is moved up 20 more.
        if (saveDisplayTypes != null && saveDisplayTypes.Count > 0 && saveDisplayTypes[0].Item2.tabType == BelongingsList.BelongingsTabType.PILOT_CHIP)
        {            
            clip.y += 20;
        }
        panel.Grid.transform.localPosition += Vector3.up * diff;
        panel.ScrollPanel.baseClipRegion = clip;
        if (panel.ScrollBar != null)
        {
            // The scroll bar heights are ints, so a fractional diff is truncated before it is
            // added.
            panel.ScrollBar.foregroundWidget.height = panel.ScrollBar.foregroundWidget.height + (int)diff;
            panel.ScrollBar.backgroundWidget.height = panel.ScrollBar.backgroundWidget.height + (int)diff;
            panel.ScrollBar.transform.localPosition += Vector3.up * diff * 0.5f;
        }
        // Sets the position outright rather than adding to it, so the hint sits half the diff
        // above its parent's origin.
        emptyHintObj.transform.localPosition = Vector3.up * diff * 0.5f;
    }
}

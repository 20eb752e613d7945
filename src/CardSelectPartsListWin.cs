/*
 * Lists the player's inventory parts for one slot of a unit, lets the player filter them by tab
 * and sort them, and equips or removes parts through server requests. Open builds the panel, and
 * Init records the slot, computes the cost still available for that slot and sets up the window
 * callbacks. Once the window has opened, the inventory is refreshed from the server before the
 * current part, tabs, sort button and list are set up. Selecting a part sends a SetParts request,
 * updates the shared PartsInfo array on success and closes the window. Every close passes that
 * array to closeAction and clears the panel group.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardSelectPartsListWin : CardSelectPartsCommon
{

    #region Define

    /// <summary>
    /// One slot entry. A bid of 0 with a uid of 0 marks an empty slot; handlers write new
    /// PartsInfo(0, 0) to empty a slot.
    /// </summary>
    public struct PartsInfo
    {
        public int bid;
        public Int64 uid;

        public PartsInfo(int bid, Int64 uid)
        {
            this.bid = bid;
            this.uid = uid;
        }

    }
	/// <summary>
	/// The numeric values are cast straight to SortAndFilterDef.PartsFilterType in
	/// GetFilterAndSortList, so the order of these members must match that type.
	/// </summary>
	private enum TabType
	{
        ALL,
        HP,
        ATK,
        DEF,
        AGI,
        SPECIAL,
	}

	private const string Group = "card_select_parts_list_win";
	private const string WinPrefabPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/Window/panel_select_parts_list_win.prefab";
	private const string SELECT_PARTS_SORT_KEY = "select_parts_sort_key";

	#endregion

	#region Field

	public Action changePartsAction;
	public Action<PartsInfo[]> closeAction;

    public UIEventListener sortBtn;
	[SerializeField] private GameObject partsPrefab;
	[SerializeField] private WindowBase winBase;
	[SerializeField] private UIToggle allTab;
	[SerializeField] private UIToggle hpTab;
	[SerializeField] private UIToggle atkTab;
	[SerializeField] private UIToggle defTab;
	[SerializeField] private UIToggle agiTab;
	[SerializeField] private UIToggle specialTab;
	[SerializeField] private UISprite[] costSlot;
	[SerializeField] private UILabel sortText;
	[SerializeField] private Transform currentPartsLocator;
    [SerializeField] private NGUIScrollPanel panel;
	
    private SetPartsConnect connecter = new SetPartsConnect ();

	private List<SSvInventoryParts> partsList;
	private SortAndFilterDef.PartsSortType currentSortType;
	private TabType currentTabType;
	private int setPartsSlotIdx;
    private int setPartsBID;
    private Int64 setPartsUID;
	/// <summary>
	/// Cost budget that a part for this slot may use, fixed in Init and compared against each
	/// listed part's slot cost.
	/// </summary>
	private int availableCost;
    private Int64 unitUid;
	
    /// <summary>
    /// The same array object the caller passed in, so changes made here are also visible through
    /// the caller's reference.
    /// </summary>
    private PartsInfo[] partsInfos;

    #endregion

	#region CardSelectPartsListWin

	public CardSelectPartsListWin ()
	{
	}

	public static CardSelectPartsListWin Open(Int64 unitUid, int slotIndex, PartsInfo[] infos, int currentCost, int maxCost, Action<PartsInfo[]> closeAction = null)
	{
		GameObject obj = UIManager.InstantiatePanel(WinPrefabPath, Group);
		CardSelectPartsListWin win = obj.GetComponent<CardSelectPartsListWin>();

        win.Init(unitUid, slotIndex, infos, currentCost, maxCost, closeAction);

        return win;
	}

    private void Init(Int64 unitUid, int slotIndex, PartsInfo[] infos, int currentCost, int maxCost, Action<PartsInfo[]> closeAction = null)
    {
        // Base data of the part already in the target slot; it is null when the slot is empty (bid
        // 0).
        SSvPartsBaseData selectedPartsData = infos[slotIndex].bid == 0 ? null : DataContext.GetPowerUpBaseData(infos[slotIndex].bid);

        this.closeAction = closeAction;
        setPartsSlotIdx = slotIndex;
        setPartsBID = infos[slotIndex].bid;
        setPartsUID = infos[slotIndex].uid;
        // The cost of the part being replaced is given back to the budget. For example, with
        // maxCost 10, currentCost 7 and a current part costing 3, the budget is 10 - (7 - 3) = 6;
        // if the slot is empty, it is 10 - 7 = 3.
        availableCost = maxCost - (currentCost - (selectedPartsData == null ? 0 : selectedPartsData.slot));
        partsInfos = infos;
        this.unitUid = unitUid;

        currentSortType = LoadPartsSortInfo(SELECT_PARTS_SORT_KEY, SortAndFilterDef.PartsSortType.GET_NEW);

        SetCost(costSlot, currentCost, maxCost, selectedPartsData == null ? 0 : selectedPartsData.slot);

        // Nothing is interactive until UpdatePartsList reports back. The window stays locked
        // during the request, and on failure no buttons, tabs or list are set up.
        winBase.OpenedDelegate = delegate(WindowBase selfwinBase)
        {
            winBase.Locked = true;
            UserInfo.Inst.UpdatePartsList(delegate(bool success)
            {
                winBase.Locked = false;
                if (success)
                {
                    sortBtn.onClick = delegate(GameObject self)
                    {
                        PartsSortWin.Open(currentSortType, delegate(SortAndFilterDef.PartsSortType type)
                        {
                            currentSortType = type;
                            LoadPartsList(currentTabType, currentSortType);
                        });
                    };
                    EventDelegate.Add(allTab.onChange, new EventDelegate.Callback(delegate
                    {
                        // This guard keeps a reselect of the current tab from reloading the list
                        // or playing the sound again; the same pattern repeats for each tab below.
                        if (currentTabType != TabType.ALL)
                        {
                            SeManager.PlaySE(SECommonDef.SELECT, false);

                            currentTabType = TabType.ALL;
                            LoadPartsList(currentTabType, currentSortType);
                        }
                    }));
                    EventDelegate.Add(hpTab.onChange, new EventDelegate.Callback(delegate
                    {
                        if (currentTabType != TabType.HP)
                        {
                            SeManager.PlaySE(SECommonDef.SELECT, false);

                            currentTabType = TabType.HP;
                            LoadPartsList(currentTabType, currentSortType);
                        }
                    }));
                    EventDelegate.Add(atkTab.onChange, new EventDelegate.Callback(delegate
                    {
                        if (currentTabType != TabType.ATK)
                        {
                            SeManager.PlaySE(SECommonDef.SELECT, false);

                            currentTabType = TabType.ATK;
                            LoadPartsList(currentTabType, currentSortType);
                        }
                    }));
                    EventDelegate.Add(defTab.onChange, new EventDelegate.Callback(delegate
                    {
                        if (currentTabType != TabType.DEF)
                        {
                            SeManager.PlaySE(SECommonDef.SELECT, false);

                            currentTabType = TabType.DEF;
                            LoadPartsList(currentTabType, currentSortType);
                        }
                    }));
                    EventDelegate.Add(agiTab.onChange, new EventDelegate.Callback(delegate
                    {
                        if (currentTabType != TabType.AGI)
                        {
                            SeManager.PlaySE(SECommonDef.SELECT, false);

                            currentTabType = TabType.AGI;
                            LoadPartsList(currentTabType, currentSortType);
                        }
                    }));
                    EventDelegate.Add(specialTab.onChange, new EventDelegate.Callback(delegate
                    {
                        if (currentTabType != TabType.SPECIAL)
                        {
                            SeManager.PlaySE(SECommonDef.SELECT, false);

                            currentTabType = TabType.SPECIAL;
                            LoadPartsList(currentTabType, currentSortType);
                        }
                    }));

                    // The current part is shown first, and then the list is built, so the part
                    // removed from the list in LoadPartsList is still visible at
                    // currentPartsLocator.
                    SetCurrentParts();
                    LoadPartsList(currentTabType, currentSortType);
                }
            });
        };

        // Runs on every close, whether or not anything changed, so the caller always gets
        // partsInfos back; CardSelectChangePartsWin uses this callback to reopen itself.
        winBase.ClosedDelegate = delegate(WindowBase selfwinBase)
        {

			if (closeAction != null)
				closeAction(partsInfos);

            UIManager.ClearGroup(Group);
        };

        winBase.Open(SECommonDef.WINDOW_OPEN);
    }

    #region Create Data

    private void SetCurrentParts()
    {
        // The current part is shown only when both ids are non-zero, so an empty slot leaves the
        // locator blank.
        if (setPartsBID != 0 && setPartsUID != 0)
        {
            EquipPartsContainerView partsObj = SystemFunction.InstantiateRefTransform(partsPrefab, currentPartsLocator).GetComponent<EquipPartsContainerView>();
            partsObj.SetData(setPartsBID, setPartsUID, null, EquipPartsContainerView.PartsIconStatus.EQUIPMENT, false);
            partsObj.selectAction = delegate(EquipPartsContainerView sPartsView, Int64 uid)
            {
                SeManager.PlaySE(SECommonDef.SELECT, false);

                // Slot 0 is sent when the current part is tapped, and on success this slot is
                // emptied locally before the window closes.
                connecter.SetParts(unitUid, uid, 0, delegate(bool success)
                {
                    if (success)
                    {
                        partsInfos[setPartsSlotIdx] = new PartsInfo(0, 0);

                        winBase.Close(SECommonDef.NONE);
                    }
                });
            };
        }
    }

	private void LoadPartsList (TabType tabType, SortAndFilterDef.PartsSortType sortType)
	{
		// The sort choice is saved on every reload, so the next window opens with the last sort
		// used.
		SavePartsSortInfo(SELECT_PARTS_SORT_KEY, sortType);

		sortText.text = SortAndFilterDef.SortAndFilterContext.GetPartsSortName(sortType);

		partsList = GetFilterAndSortList(tabType, sortType);

        // The part already in this slot is removed from the list because it is shown separately.
        partsList.RemoveAll(t => t.uniq_id == setPartsUID);

		// Called by the scroll panel for each recycled row, where next is the index into partsList
		// that the row now shows.
		panel.ReplaceDelegate = delegate(int prev, int next, GameObject go)
		{
			EquipPartsContainerView partsView = go.GetComponent<EquipPartsContainerView>();

			bool isCostOver = DataContext.GetPowerUpBaseData(partsList[next].id).slot > availableCost;

            EquipPartsContainerView.PartsIconStatus status = EquipPartsContainerView.PartsIconStatus.NONE;
            // unit_id > 0 means the part is on some unit. If its uid is one of this unit's slots,
            // it is EQUIPMENT; otherwise it is EQUIPMENT_OTHER. The cost check only sets the
            // status of parts that are not equipped.
            if (partsList[next].unit_id > 0)
            {
                if (Array.Exists(partsInfos, t => t.uid == partsList[next].uniq_id))
                {
                    status = EquipPartsContainerView.PartsIconStatus.EQUIPMENT;
                }
                else
                {
                    status = EquipPartsContainerView.PartsIconStatus.EQUIPMENT_OTHER;
                }
            }
            else if (isCostOver)
            {
                status = EquipPartsContainerView.PartsIconStatus.COSTOVER;
            }
            else
            {
                status = EquipPartsContainerView.PartsIconStatus.NONE;
            }
			partsView.SetData(partsList[next], null, status, false);
            // Parts over the budget are greyed out unless they are already on this unit; an
            // EQUIPMENT_OTHER part over the budget is greyed out too.
            partsView.GrayOut = isCostOver && status != EquipPartsContainerView.PartsIconStatus.EQUIPMENT;

			partsView.selectAction = delegate(EquipPartsContainerView self, Int64 uid)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);

                // The equip step is wrapped so it can run right away or after the confirmation
                // window for parts taken from another unit.
                changePartsAction = delegate
                {
                    winBase.Locked = true;
                    // Input is blocked during the request and restored in the callback whether or
                    // not the request succeeds.
                    SystemFunction.DisableEvents(gameObject, true);
                    // The server slot is the list index plus one, so slot index 0 is sent as 1; 0
                    // is the value used when removing in SetCurrentParts.
                    connecter.SetParts(unitUid, self.GetUniqID, setPartsSlotIdx + 1, delegate(bool success)
                    {
                        winBase.Locked = false;
                        SystemFunction.EnableEvents(gameObject);
                        if (success)
                        {
                            // A part moved from another slot of this unit leaves that slot empty,
                            // so the same uid never appears in two entries.
                            if(self.PartsStatus == EquipPartsContainerView.PartsIconStatus.EQUIPMENT)
                            {
                                int findIndex = Array.FindIndex(partsInfos, t => t.uid == self.GetUniqID);
                                if(findIndex > -1)
                                {
                                    partsInfos[findIndex] = new PartsInfo(0, 0);
                                }
                            }

                            setPartsBID = self.GetBaseID;
                            setPartsUID = self.GetUniqID;
                            partsInfos[setPartsSlotIdx] = new PartsInfo(setPartsBID, setPartsUID);

                            winBase.Close(SECommonDef.NONE);
                        }
                    });
                };

                // A part equipped on another unit first opens CardSelectRepUnitPartsWin, and the
                // equip step runs only from that window's callback.
                if (self.PartsStatus == EquipPartsContainerView.PartsIconStatus.EQUIPMENT_OTHER)
                {
                    CardSelectRepUnitPartsWin.Open(self.GetUnitUniqID, self.GetUnitBaseID, self.GetBaseID, delegate
                    {
                        if(changePartsAction != null) changePartsAction();
                    });
                }
                else
                {
                    if(changePartsAction != null) changePartsAction();
                }
			};
		};

		// The old rows are cleared before loading, and the count sets how many indices
		// ReplaceDelegate will be asked for.
		panel.ClearItem();
		panel.StartLoad(partsList.Count);
	}

	private List<SSvInventoryParts> GetFilterAndSortList (TabType tabType, SortAndFilterDef.PartsSortType sortType)
	{
		// The whole inventory is sorted first, then filtered by the tab; the result is copied into
		// a new List so RemoveAll in LoadPartsList does not change UserInfo's list.
		var sortedList = SortAndFilterDef.SortAndFilterContext.GetSortPartsList(UserInfo.Inst.PartsList.ToArray(), sortType);

		return new List<SSvInventoryParts>(SortAndFilterDef.SortAndFilterContext.GetFilterPartsList(sortedList, (SortAndFilterDef.PartsFilterType)tabType));
	}

	#endregion

	#region Save

	public SortAndFilterDef.PartsSortType LoadPartsSortInfo (string key, SortAndFilterDef.PartsSortType defaultSort)
	{
		// The sort type is stored locally as an int under the given key, with defaultSort passed
		// as the fallback value.
		return (SortAndFilterDef.PartsSortType)SystemFunction.LoadLocalInt(key, (int)defaultSort);
	}

	public void SavePartsSortInfo (string key, SortAndFilterDef.PartsSortType type)
	{
		SystemFunction.SaveLocalInt(key, (int)type);
	}

	#endregion

	#endregion

	public class SetPartsConnect : ConnectBase
	{
		public SetPartsConnect()
		{
		}

		/// <summary>
		/// The result callback passes only the success flag to dlg; the response body is not used.
		/// The method returns whatever Request returns.
		/// </summary>
		public bool SetParts(Int64 uniqID, Int64 partsUniqID, int slot, Action<bool> dlg)
		{
			ServerWebRequestFunctions f = GameUnitSetPartsExecRequest.Create(uniqID, partsUniqID, slot);
			return Request(f, delegate(bool success, ServerWebResponse res)
			               {

				if(dlg != null)
					dlg(success);

			}, true);
		}
	}
}

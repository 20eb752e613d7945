/*
 * Drives a scrollable list of SSvInventoryArenaParts with sorting, filtering, grayout and numbered
 * selection, in the same way as the parts list controller. The cache in vpartsList is fetched from
 * UserInfo when it is null or empty, then sorted, filtered and bound row by row in Load.
 * selectVpartsList holds (uniq id, 1-based order) pairs shared by every row. Here a part that is
 * equipped or locked is grayed. A NONE selection type reports single taps without storing them.
 * Items can also be deselected by id from outside through UnSelectTargetItem.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
public class VPartsListWin : SingletonBase<VPartsListWin>
{
	public System.Action<List<Tuple<long, int>>> SelectedAction = null;
	public System.Action<List<long>> SelectedFinished = null;
	public System.Action DecisionButtonAction = null;
	
	public int GetSelectCardNum { get; set; }
	
	private VPartsView view;
	private BelongingsList.SelectIconType selectIconType;
	
	private SortAndFilterDef.VPartsSortType currentSort;
	private SortAndFilterDef.VPartsFilterType currentFilter;
	private bool grayoutState;

	public SortAndFilterDef.VPartsFilterType GetFilterType
	{
		get
		{
			return currentFilter;
		}
	}
	public SortAndFilterDef.VPartsSortType GetSortType
	{
		get
		{
			return currentSort;
		}
	}
	
	/// <summary>
	/// The cache is refetched by LoadItemStart whenever it is null or empty.
	/// </summary>
	private List<SSvInventoryArenaParts> vpartsList = new List<SSvInventoryArenaParts>();
	public List<SSvInventoryArenaParts> VPartsList
	{
		set
		{
			vpartsList = value;
		}
	}
	
	/// <summary>
	/// The orders stay contiguous from 1, because UnSelectTargetItem shifts every later order down.
	/// </summary>
	private List<Tuple<long, int>> selectVpartsList = new List<Tuple<long, int>>();
	private int maxSelectNum;
	private GameObject emptyObj;

	private List<VPartsItemView> GetVPartsConView
	{
		get
		{
			List<VPartsItemView> viewList = new List<VPartsItemView>();
			foreach(Transform child in view.GetGrid.GetChildList())
			{
				var cardCon = child.GetComponent<VPartsItemView>();
				if(cardCon != null)
				{
					viewList.Add(cardCon);
				}
			}
			return viewList;
		}
	}
	
	/// <summary>
	/// LoadItemStart stores this flag, and it is read only through IsDisableFilter; ReLoad always
	/// resets it to false.
	/// </summary>
	private bool m_is_disable_filter    = false;
	public bool IsDisableFilter
	{
		get { return m_is_disable_filter; }
	}

	public void Init(VPartsView view, BelongingsList.SelectIconType selectIconType, BelongingsList.SelectShowTop selectedTop, GameObject emptyObj, int maxSelectNum)
	{
		this.view = view;
		this.selectIconType = selectIconType;
		this.emptyObj = emptyObj;
		this.maxSelectNum = maxSelectNum;
	}
	
	/// <summary>
	/// NONE keeps the current sort or filter. clearCache forces a refetch, and the last grayout
	/// setting is reused.
	/// </summary>
	public void ReLoad(SortAndFilterDef.VPartsFilterType filterType = SortAndFilterDef.VPartsFilterType.NONE, SortAndFilterDef.VPartsSortType sortType = SortAndFilterDef.VPartsSortType.NONE, bool clearCache = true, bool reset = true)
	{
		if(sortType == SortAndFilterDef.VPartsSortType.NONE)
			sortType = currentSort;
		if(filterType == SortAndFilterDef.VPartsFilterType.NONE)
			filterType = currentFilter;

		if(clearCache && vpartsList != null)
			vpartsList.Clear();

		LoadItemStart(filterType, sortType, null, null, reset, grayoutState, false);
	}
	
	public void LoadItemStart(SortAndFilterDef.VPartsFilterType filterType, SortAndFilterDef.VPartsSortType sortType, System.Action onloadStart = null, System.Action onLoaded = null, bool reset = true, bool grayoutState = true, bool isDisableFilter = false)
	{
		
		currentFilter = filterType;
		currentSort = sortType;
		this.grayoutState = grayoutState;
		m_is_disable_filter = isDisableFilter;

		if(reset)
		{
			selectVpartsList.Clear();
			GetSelectCardNum = 0;
		}

		if(vpartsList == null || vpartsList.Count == 0)
		{
			UserInfo.Inst.UpdateVPartsList((bool success) => 
			{
				if(success)
				{
					vpartsList = UserInfo.Inst.VPartsList;
					if(onloadStart != null)
						onloadStart();
					//Update
					
					Load(GetFilterAndSortList(currentFilter, currentSort), onLoaded, grayoutState);
				}
			});
		}
		else
		{
			if(onloadStart != null)
				onloadStart();
			//Update
			
			Load(GetFilterAndSortList(currentFilter, currentSort), onLoaded, grayoutState);
		}
	}
	
	/// <summary>
	/// アイテムを出さず停めたい時に呼ぶ
	/// </summary>
	public void ClearAllItem()
	{
        // Both members are checked for null, so this can run before Init or twice in a row.
        if (view != null)
        { view.ClearAllItem(); }

        if (vpartsList != null)
        {
            vpartsList.Clear();
            vpartsList = null;
        }
	}
	
	public void ResetSelect()
	{
		GetSelectCardNum = 0;
		selectVpartsList.Clear();

		foreach(VPartsItemView conView in GetVPartsConView)
		{
			if(conView.GetUnitBaseID == 0)
			{
				conView.SelectIndex = 0;
				conView.GrayOut = false;
			}
		}
	}

	/// <summary>
	/// Returns false when either argument is null. A part with unit_bid &gt; 0 or is_lock &gt; 0 is
	/// gray. Otherwise the view's SelectIndex is also set, either to its stored order or to 0, and
	/// an unselected part turns gray only under a cap (maxSelectNum &gt; 0) once 10 are selected.
	/// </summary>
	public bool IsGreyOut ( VPartsItemView vparts_item_view, SSvInventoryArenaParts vparts )
	{
		bool isGray = false;
		if ( vparts_item_view != null && vparts != null )
		{
			if(vparts.unit_bid > 0)
			{
				isGray = true;
			}
			else if(vparts.is_lock > 0)
			{
				isGray = true;
			}
			else 
			{
				var collectStatusData = selectVpartsList.Find(t => t.Item1 == vparts.uniq_id);
				if(collectStatusData != null)
				{
					vparts_item_view.SelectIndex = collectStatusData.Item2;
					isGray = false;
				}
				else
				{
					vparts_item_view.SelectIndex = 0;

					if(maxSelectNum > 0 && GetSelectCardNum == 10)
					{
						isGray = true;
					}
				}
			}
		}

		return isGray;
	}

	public void VPartsState(List<Tuple<long, int>> selectVpartsList)
	{
		this.selectVpartsList = selectVpartsList;
	}
	
	// 強制的に単独で選択解除
	public void UnSelectTargetItem(long pchip_uniq_id, bool force_exec_sel_action = false)
	{
		if (pchip_uniq_id <= 0) return;
		
		UnSelectTargetItem(
					selectVpartsList.Find(t => t.Item1 == pchip_uniq_id)
		                  );
		
		if(force_exec_sel_action && SelectedAction != null)
		{
			SelectedAction(selectVpartsList);
		}
	}
	
	private void UnSelectTargetItem(Tuple<long, int> clickDataSaved)
	{
		if (clickDataSaved == null) return;
				
		List<VPartsItemView> targetData = new List<VPartsItemView>();
		// Every entry ordered after the removed one is decremented in place. With orders 1,2,3 and
		// order 1 removed, they become 1,2. Only views currently built get their numbers updated.
		var outnumberData = selectVpartsList.FindAll(t => 
		{   
			return t.Item2 > clickDataSaved.Item2;
		});
		if(outnumberData != null)
		{
			foreach(var item in GetVPartsConView)
			{
				if(item != null && item.SelectIndex > 0)
				{
					targetData.Add(item);
				}
			}
			foreach(var item in outnumberData)
			{
				var selectIndex = Mathf.Max(0, --item.Item2);
				var targetResult = targetData.Find(t => t.GetVPartsUniqID == item.Item1);
				if(targetResult != null)
					targetResult.SelectIndex = selectIndex;
			}
		}
		
		var clickResult = targetData.Find(t => t.GetVPartsUniqID == clickDataSaved.Item1);
		clickResult.SelectIndex = 0;
		
		selectVpartsList.Remove(clickDataSaved);
		
		GetSelectCardNum = selectVpartsList.Count;		
	}
	
	private void Load(SSvInventoryArenaParts[] vpartsList, System.Action onLoaded, bool grayoutState)
	{
		DecisionButtonAction = () => {
			List<long> vpartsUniqIds = new List<long>();
			foreach(Tuple<long, int> data in selectVpartsList)
			{
				vpartsUniqIds.Add(data.Item1);
			}
			if(SelectedFinished != null)
				SelectedFinished(vpartsUniqIds);
		};
			
		view.LoadItem(vpartsList.Length, 0, delegate(int prev, int next, GameObject go) 
		{
			var conView = go.GetComponent<VPartsItemView>();
			if(conView != null)
			{
				SSvCard currentCard = null;
				if(UserInfo.Inst != null && vpartsList[next].unit_id > 0 && UserInfo.Inst.CardList != null)
					currentCard = UserInfo.Inst.CardList.Find(t => t.uniq_id == vpartsList[next].unit_id);
                // Rows are drawn without a new marker. The equip badge follows unit_bid, which is
                // the same field IsGreyOut checks.
                conView.Draw(new InventoryVPartsItemData() { vpartsInfo=vpartsList[next], isDispNew=false, isNew=false }, null);
                conView.StateEquip = vpartsList[next].unit_bid > 0 ? VPartsItemView.EQUIP_STATE.EQUIPMENT_OTHER : VPartsItemView.EQUIP_STATE.NONE;

				if(grayoutState)
					conView.GrayOut = IsGreyOut(conView, vpartsList[next]);

				// The order is read again from the list after grayout, so a row shows its number
				// even when grayoutState is false. If an id were listed twice, the last match
				// would win.
				int number = 0;
				if (selectVpartsList != null)
				{
					for (int k = 0; k < selectVpartsList.Count; k++)
					{
						if (conView.GetVPartsUniqID == selectVpartsList[k].Item1)
						{
							number = selectVpartsList[k].Item2;
						}
					}
				}
				conView.SelectIndex = number;

				conView.selectAction = delegate(VPartsItemView selectedView, long uniqId) 
				{
					// With NONE, a tap reports a one-entry list with order Count + 1 and stores
					// nothing.
					if(selectIconType == BelongingsList.SelectIconType.NONE)
					{
						SeManager.PlaySE(SECommonDef.SELECT);
						var data = new List<Tuple<long, int>>();
						var selectStatus = selectVpartsList.Count + 1;
						data.Add(new Tuple<long, int>(uniqId, selectStatus));
						                    
						if(SelectedAction != null)
							SelectedAction(data);												
					}
					else if(selectIconType == BelongingsList.SelectIconType.MULTIPLE)
					{
						// Picks and caps follow the same rules as the parts list: order Count + 1,
						// no cap when maxSelectNum <= 0, and visible unselected views grayed at
						// 10.
						var clickDataSaved = selectVpartsList.Find(t => t.Item1 == vpartsList[next].uniq_id);
						if(selectVpartsList.Count == 0 || clickDataSaved == null)
						{
							if(maxSelectNum <= 0 || selectVpartsList.Count < 10)
							{
								SeManager.PlaySE(SECommonDef.SELECT);
								var selectStatus = selectVpartsList.Count + 1;
								selectVpartsList.Add(new Tuple<long, int>(uniqId, selectStatus));
								selectedView.SelectIndex = selectStatus;
								
								GetSelectCardNum = selectVpartsList.Count;
								
								if(maxSelectNum > 0 && GetSelectCardNum == 10)
								{
									foreach(var item in GetVPartsConView)
									{
										if(!selectVpartsList.Exists(t => t.Item1 == item.GetVPartsUniqID))
										{
											item.GrayOut = true;
										}
									}
								}
							}
						}
						else
						{
							SeManager.PlaySE(SECommonDef.WINDOW_CLOSE);
							// Only views that are both unequipped and unlocked are ungrayed, which
							// matches IsGreyOut, so locked parts stay gray.
							if(maxSelectNum > 0 && GetSelectCardNum == 10)
							{
								foreach(var item in GetVPartsConView)
								{
									if(item.GetUnitBaseID == 0 && !vpartsList.Any(v => v.uniq_id == item.GetVPartsUniqID && v.is_lock > 0))
										item.GrayOut = false;
								}					
							}

							UnSelectTargetItem(clickDataSaved);
						}
						

						if(SelectedAction != null)
							SelectedAction(selectVpartsList);												
					}
					else if(selectIconType == BelongingsList.SelectIconType.OPEN_DETAIL)
						selectedView.OpenVPartsDetail();
				};
			}
		}, delegate() 
		{
			// Runs after loading. It toggles the empty hint by the result length and then calls
			// onLoaded.
			if(vpartsList.Length > 0)
			{
				emptyObj.SetActive(false);
			}
			else
			{
				emptyObj.SetActive(true);
				emptyObj.GetComponent<UILabel>().text = Localization.Get("VPARTS_LIST_IS_EMPTY_HINT");
			}

			if (onLoaded != null) {
				onLoaded();
			}
		});
	}
	/// <summary>
	/// Sorts an array copy of the cache first, then filters the sorted array.
	/// </summary>
	private SSvInventoryArenaParts[] GetFilterAndSortList(SortAndFilterDef.VPartsFilterType filterType, SortAndFilterDef.VPartsSortType sortType)
	{
		return SortAndFilterDef.SortAndFilterContext.GetFilterVPartsList(
						SortAndFilterDef.SortAndFilterContext.GetSortVPartsList(
								vpartsList.ToArray(), sortType),
						filterType);
    }
}

/*
 * Drives a scrollable parts list with sorting, filtering, grayout and numbered multi-selection.
 * Parts are cached in partsList, which is fetched from UserInfo when it is null or empty, then
 * sorted, filtered and handed to the view. Load fills each row as the panel builds it. The rows
 * share selectPartsList, which pairs uniq ids with 1-based selection orders. Init must run first.
 * Callers receive results through SelectedAction while selecting and through SelectedFinished when
 * DecisionButtonAction runs.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
public class EquipPartsListWin : SingletonBase<EquipPartsListWin>
{
	/// <summary>
	/// SelectedAction receives the live selection list after each multi-select change.
	/// SelectedFinished receives only the uniq ids, and only when DecisionButtonAction runs; Load
	/// rebuilds that action each time.
	/// </summary>
	public System.Action<List<Tuple<long, int>>> SelectedAction = null;
	public System.Action<List<long>> SelectedFinished = null;
	public System.Action DecisionButtonAction = null;
	
	public int GetSelectCardNum { get; set; }
	
	private EquipPartsView view;
	private BelongingsList.SelectIconType selectIconType;
	
	private SortAndFilterDef.PartsSortType currentSort;
	private SortAndFilterDef.PartsFilterType currentFilter;
	private bool grayoutState;
	
	public SortAndFilterDef.PartsFilterType GetFilterType
	{
		get
		{
			return currentFilter;
		}
	}
	public SortAndFilterDef.PartsSortType GetSortType
	{
		get
		{
			return currentSort;
		}
	}
	
	private List<SSvInventoryParts> partsList = new List<SSvInventoryParts>();
	public List<SSvInventoryParts> PartsList
	{
		set
		{
			partsList = value;
		}
	}
	
	/// <summary>
	/// Deselecting shifts later orders down, so the selection orders stay contiguous from 1.
	/// </summary>
	private List<Tuple<long, int>> selectPartsList = new List<Tuple<long, int>>();
	private int maxSelectNum;
	private GameObject emptyObj;

	/// <summary>
	/// Only views currently under the grid are returned. Changes made through this list reach rows
	/// already built, and rows built later take their state from the replace delegate in Load.
	/// </summary>
	private List<EquipPartsContainerView> GetPartsConView
	{
		get
		{
			List<EquipPartsContainerView> viewList = new List<EquipPartsContainerView>();
			foreach(Transform child in view.GetGrid.GetChildList())
			{
				var cardCon = child.GetComponent<EquipPartsContainerView>();
				if(cardCon != null)
				{
					viewList.Add(cardCon);
				}
			}
			return viewList;
		}
	}
	
	public void Init(EquipPartsView view, BelongingsList.SelectIconType selectIconType, BelongingsList.SelectShowTop selectedTop, GameObject emptyObj, int maxSelectNum)
	{
		this.view = view;
		this.selectIconType = selectIconType;
		this.emptyObj = emptyObj;
		this.maxSelectNum = maxSelectNum;
	}
	
	/// <summary>
	/// NONE for either type keeps the current one. clearCache empties the cache so that the next
	/// load fetches again, and the last grayout setting is reused.
	/// </summary>
	public void ReLoad(SortAndFilterDef.PartsFilterType filterType = SortAndFilterDef.PartsFilterType.NONE, SortAndFilterDef.PartsSortType sortType = SortAndFilterDef.PartsSortType.NONE, bool clearCache = true, bool reset = true)
	{
		if(sortType == SortAndFilterDef.PartsSortType.NONE)
			sortType = currentSort;
		if(filterType == SortAndFilterDef.PartsFilterType.NONE)
			filterType = currentFilter;

		if(clearCache && partsList != null)
			partsList.Clear();

		LoadItemStart(filterType, sortType, null, null, reset, grayoutState);
	}
	
	public void LoadItemStart(SortAndFilterDef.PartsFilterType filterType, SortAndFilterDef.PartsSortType sortType, System.Action onloadStart = null, System.Action onLoaded = null, bool reset = true, bool grayoutState = true)
	{
		
		currentFilter = filterType;
		currentSort = sortType;
		this.grayoutState = grayoutState;

		if(reset)
		{
			selectPartsList.Clear();
			GetSelectCardNum = 0;
		}

		// The fetch path and the cached path end in the same Load call, and onloadStart runs just
		// before it.
		if(partsList == null || partsList.Count == 0)
		{
			UserInfo.Inst.UpdatePartsList((bool success) => 
			{
				if(success)
				{
					partsList = UserInfo.Inst.PartsList;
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
		view.ClearAllItem();
		
		// After a fetch, partsList can be the same object as UserInfo.Inst.PartsList, so Clear
		// empties that list as well.
		partsList.Clear();
		// Setting the list to null makes the next LoadItemStart refetch; ReLoad with
		// clearCache skips clearing the null list.
		partsList = null;
	}
	
	/// <summary>
	/// Only unequipped views (unit base id 0) are reset, so equipped parts keep their grayout.
	/// </summary>
	public void ResetSelect()
	{
		GetSelectCardNum = 0;
		selectPartsList.Clear();

		foreach(var conView in GetPartsConView)
		{
			if(conView.GetUnitBaseID == 0)
			{
				conView.SelectIndex = 0;
				conView.GrayOut = false;
			}
		}
	}
	
	/// <summary>
	/// The stored reference is replaced, so later selections are written into the caller's list.
	/// </summary>
	public void PartsState(List<Tuple<long, int>> selectpartsList)
	{
		this.selectPartsList = selectpartsList;
	}
	
	private void Load(SSvInventoryParts[] partsList, System.Action onLoaded, bool grayoutState)
	{
		DecisionButtonAction = () => {
			List<long> partsUniqIds = new List<long>();
			foreach(Tuple<long, int> data in selectPartsList)
			{
				partsUniqIds.Add(data.Item1);
			}
			if(SelectedFinished != null)
				SelectedFinished(partsUniqIds);
		};
			
		// The panel calls this for each row it builds, with next as the index into the sorted and
		// filtered array.
		view.LoadItem(partsList.Length, 0, delegate(int prev, int next, GameObject go) 
		{
			var conView = go.GetComponent<EquipPartsContainerView>();
			if(conView != null)
			{
				SSvCard currentCard = null;
				if(UserInfo.Inst != null && partsList[next].unit_id > 0 && UserInfo.Inst.CardList != null)
					currentCard = UserInfo.Inst.CardList.Find(t => t.uniq_id == partsList[next].unit_id);
				conView.SetData(partsList[next], currentCard, partsList[next].unit_id > 0 ? EquipPartsContainerView.PartsIconStatus.EQUIPMENT : EquipPartsContainerView.PartsIconStatus.NONE);

				// An equipped part (unit_id > 0) is always gray. A selected part shows its order
				// and stays active. An unselected part turns gray once 10 parts are selected,
				// provided maxSelectNum is not negative.
				if(grayoutState)
				{
					bool isgray = false;
					if(partsList[next].unit_id > 0)
					{
						isgray = true;
					}
					else 
					{
						var collectStatusData = selectPartsList.Find(t => t.Item1 == partsList[next].uniq_id);
						if(collectStatusData != null)
						{
							conView.SelectIndex = collectStatusData.Item2;
							isgray = false;
						}
						else
						{
							conView.SelectIndex = 0;
	
							if(maxSelectNum >= 0 && GetSelectCardNum == 10)
							{
								isgray = true;
							}
						}
					}
	
					conView.GrayOut = isgray;
				}

				conView.selectAction = delegate(EquipPartsContainerView selectedView, long uniqId) 
				{
					if(selectIconType == BelongingsList.SelectIconType.NONE)
					{
						return;
					}
					if(selectIconType == BelongingsList.SelectIconType.MULTIPLE)
					{

						// A new pick is added when there is no cap (maxSelectNum <= 0) or fewer
						// than 10 parts are selected. It gets order Count + 1, so with 3 selected
						// the new part gets 4. Reaching 10 under a cap grays every visible
						// unselected view.
						var clickDataSaved = selectPartsList.Find(t => t.Item1 == partsList[next].uniq_id);
						if(selectPartsList.Count == 0 || clickDataSaved == null)
						{

							if(maxSelectNum <= 0 || selectPartsList.Count < 10)
							{
								SeManager.PlaySE(SECommonDef.SELECT);
								var selectStatus = selectPartsList.Count + 1;
								selectPartsList.Add(new Tuple<long, int>(uniqId, selectStatus));
								selectedView.SelectIndex = selectStatus;
								
								GetSelectCardNum = selectPartsList.Count;
								
								if(maxSelectNum > 0 && GetSelectCardNum == 10)
								{
									foreach(var item in GetPartsConView)
									{
										if(!selectPartsList.Exists(t => t.Item1 == item.GetUniqID))
										{
											item.GrayOut = true;
										}
									}
								}
							}
						}
						else
						{
							// At the 10 cap, visible unequipped views are first ungrayed. Each
							// entry with a higher order is then decremented in place, so orders
							// 1,2,3,4 with order 2 removed become 1,2,3. Visible views take the
							// new numbers, and the clicked entry is removed last.
							SeManager.PlaySE(SECommonDef.WINDOW_CLOSE);
							if(maxSelectNum > 0 && GetSelectCardNum == 10)
							{
								foreach(var item in GetPartsConView)
								{
									if(item.GetUnitBaseID == 0)
										item.GrayOut = false;
								}					
							}
							
							List<EquipPartsContainerView> targetData = new List<EquipPartsContainerView>();
							var outnumberData = selectPartsList.FindAll(t => 
							{   
								return t.Item2 > clickDataSaved.Item2;
							});
							if(outnumberData != null)
							{
								foreach(var item in GetPartsConView)
								{
									if(item != null && item.SelectIndex > 0)
									{
										targetData.Add(item);
									}
								}
								foreach(var item in outnumberData)
								{
									var selectIndex = Mathf.Max(0, --item.Item2);
									var targetResult = targetData.Find(t => t.GetUniqID == item.Item1);
									if(targetResult != null)
										targetResult.SelectIndex = selectIndex;
								}
							}
							
							var clickResult = targetData.Find(t => t.GetUniqID == clickDataSaved.Item1);
							clickResult.SelectIndex = 0;
							
							selectPartsList.Remove(clickDataSaved);

							GetSelectCardNum = selectPartsList.Count;
						}
						

						if(SelectedAction != null)
							SelectedAction(selectPartsList);												
					}
					
					// OPEN_DETAIL opens the detail dialog for the tapped view's base id.
					if(selectIconType == BelongingsList.SelectIconType.OPEN_DETAIL)
						EquipPartsDetailWindow.Open(selectedView.GetBaseID);	
				};
			}
		}, delegate() 
		{
			// Runs once the panel has loaded and shows the empty hint only for an empty result.
			if(partsList.Length > 0)
			{
				emptyObj.SetActive(false);
			}
			else
			{
				emptyObj.SetActive(true);
				emptyObj.GetComponent<UILabel>().text = Localization.Get("PARTS_LIST_IS_EMPTY_HINT");
			}

			if (onLoaded != null) {
				onLoaded();
			}
		});
	}
	/// <summary>
	/// Sorts an array copy of the cache first, then filters the sorted array.
	/// </summary>
	private SSvInventoryParts[] GetFilterAndSortList(SortAndFilterDef.PartsFilterType filterType, SortAndFilterDef.PartsSortType sortType)
	{
		return SortAndFilterDef.SortAndFilterContext.GetFilterPartsList(
						SortAndFilterDef.SortAndFilterContext.GetSortPartsList(
								partsList.ToArray(), sortType),
						filterType);
	}
}

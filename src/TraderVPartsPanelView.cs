/*
 * Drives the trader's two-tab parts panel: an obtain tab listing parts offered for trade and an
 * enforce tab listing owned parts still below the maximum level. InitObtainList and
 * InitEnforceList turn server records into item data, then the matching ReLoad method copies,
 * filters and sorts that list and hands the result to a recycling scroll panel, whose
 * ReplaceDelegate draws each tile on demand. Filter and sort choices are stored per tab under
 * local keys, while currentFilter and currentSort are shared by both tabs. Switching tabs clears
 * both to NONE, so the next reload reads the stored values for the new tab. Tile clicks, tab
 * changes and the refresh button are passed out through the public Action fields.
 */
#define RECORD_ACTION_LOG

using System;
using System.Collections.Generic;
using UnityEngine;
using SortAndFilterDef;

public class TraderVPartsPanelView : ObjectGroupTransformerBaseView
{
	/// <summary>
	/// Local storage keys, one sort key and one filter key per tab, so each tab remembers its own
	/// choice; only the filter keys are cleared in Start.
	/// </summary>
	private const string TRADER_VPARTS_OBTAIN_SORT_KEY = "trader_vparts_obtain_sort_key";
	private const string TRADER_VPARTS_ENFORCE_SORT_KEY = "trader_vparts_enforce_sort_key";
	private const string TRADER_VPARTS_OBTAIN_FILTER_KEY = "trader_vparts_obtain_filter_key";
	private const string TRADER_VPARTS_ENFORCE_FILTER_KEY = "trader_vparts_enforce_filter_key";
	public Action< TraderVPartsPanelView.TAB_MODE > OnClickTab;
	public Action OnClickUpdateButton;
	public Action<TraderVPartsItemData> OnClickObtainList;
	public Action<InventoryVPartsItemData, VPartsItemView> OnClickEnforceList;
	
	public enum TAB_MODE
	{
		NONE,
		OBTAIN,
		ENFORCE,
	}
	
	public TraderView m_main_view = null;
	
	public bool IsObtainListExist
	{
		get
		{
			return m_VPartsObtainList != null && m_VPartsObtainList.Count > 0;
		}
	}
	
	public bool IsEnforceListExist
	{
		get
		{
			return m_VPartsEnforceList != null && m_VPartsEnforceList.Count > 0;
		}
	}
	
	public GameObject rootObtainList;
	public GameObject rootEnforceList;
	public NGUIScrollPanel m_scroll_vparts_obtain_list = null;
	public NGUIScrollPanel m_scroll_vparts_enforce_list = null;
	public UILabel m_txt_obtain_list_is_none;
	public UILabel m_txt_enforce_list_is_none;
	[SerializeField]
	private UILabel m_filter_name;
	[SerializeField]
	private UILabel m_sort_name;
	public UIEventListener m_filter_btn;
	public UIEventListener m_sort_btn;
	
	[SerializeField]
	private GameObject					m_obj_updateList;
	[SerializeField]
	private UIEventListener				m_updateList_btn;
	[SerializeField]
	private NGUIWidgetSwitch			uiSwitchSort;
	[SerializeField]
	private NGUIWidgetSwitch			uiSwitchUpdate;
	[SerializeField]
	private LimitTimeCounter			timeCounter;
	
	
	private TAB_MODE m_current_tab = TAB_MODE.NONE;
	
	public UIEventListener			m_btnTabObtain;
	public UIEventListener			m_btnTabEnforce;
	public UILabel					m_txt_info_list_is_none;
	public List<TraderVPartsItemData> m_VPartsObtainList = new List<TraderVPartsItemData>();
	public List<InventoryVPartsItemData> m_VPartsEnforceList = new List<InventoryVPartsItemData>();
	public Vector3 m_s_pos_obtain = Vector3.zero;
	public Vector3 m_s_pos_enforce = Vector3.zero;
	
	private VPartsFilterType currentFilter = VPartsFilterType.NONE;	//現在選択されているフィルター
	private VPartsSortType currentSort = VPartsSortType.NONE;	//現在選択されているソート
	
	public bool IsObtainMode { get { return m_current_tab == TAB_MODE.OBTAIN; } }
	
	public bool IsEnforceMode { get { return m_current_tab == TAB_MODE.ENFORCE; } }
	
	public TAB_MODE CurrentTab { get { return m_current_tab; } }
	
	/// <summary>
	/// Both lists and the sort and filter buttons stay hidden until list data arrives through
	/// InitObtainList or InitEnforceList.
	/// </summary>
	protected void Start()
	{
		m_filter_btn.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
		m_sort_btn.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
		
		rootObtainList.SetActive(false);
		rootEnforceList.SetActive(false);
		
		m_btnTabObtain.onClick = OnClickTabObtain_cb;
		m_btnTabEnforce.onClick = OnClickTabEnforce_cb;
		
		m_updateList_btn.onClick = delegate(GameObject got) {
			Heaven.ToolLog.SetLogAction(LogActionDef.MTRADER_VPARTS_CHANGE_REFRESH_LIST);
			if (OnClickUpdateButton != null)
				OnClickUpdateButton();
		};
		
		// Writing 0 to both filter keys on every Start means a stored filter choice does not carry
		// over to a new instance of the panel, while the stored sort choices do.
		SystemFunction.SaveLocalInt(TRADER_VPARTS_OBTAIN_FILTER_KEY, 0);
		SystemFunction.SaveLocalInt(TRADER_VPARTS_ENFORCE_FILTER_KEY, 0);
		
		timeCounter.SetTimeDisplayFormat(Localization.Get("TRADER_PANEL_VPARTS_UPDATE_TIME_FORMAT_DAY"), 
										 Localization.Get("TRADER_PANEL_VPARTS_UPDATE_TIME_FORMAT_HOUR"), 
										 Localization.Get("TRADER_PANEL_VPARTS_UPDATE_TIME_FORMAT_LESS_HOUR"));
		
		timeCounter.SetTimeFormatter(string.Empty, "00", "00", "00");
		// The text shown on reset is built from the hour format with each placeholder replaced by
		// "00".
		timeCounter.ResetString = Localization.Get("TRADER_PANEL_VPARTS_UPDATE_TIME_FORMAT_HOUR").Replace("[hour]", "00").Replace("[minute]", "00").Replace("[second]", "00");
	}
	
	protected void Awake()
	{
		// Runs before Start, so the refresh-list area is hidden from the first frame until
		// StartModeVParts or ViewList shows it.
		m_obj_updateList.SetActive(false);
	}
	
	protected override void Update() {
		pro.Execute();
		m_proc.Execute();
	}
	protected override void OnDestroy() {
		// Clearing both Func delegates before _Destroy stops the per-frame Execute calls in Update
		// from running them again during teardown.
		pro.Func = null;
		m_proc.Func = null;
		_Destroy();
	}
	
	//パーツ全部
	public void InitObtainList(SSvTraderArenaParts[] vpartsList, long reloadTimeDate, bool reset_filter)
	{
		// The refresh button is enabled now and disabled again by the counter callback once the
		// reload deadline passes. The deadline is multiplied by 1000, so a value of 3600 reaches
		// the counter as 3,600,000.
		m_updateList_btn.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
		timeCounter.SetTimeByDeadend(reloadTimeDate * 1000, delegate {
			m_updateList_btn.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
		});
		
		// The list is rebuilt from scratch on each call. Null records and records with an id of 0
		// or less are skipped.
		m_VPartsObtainList = new List<TraderVPartsItemData>();
		m_s_pos_obtain = Vector3.zero;
		if(null != vpartsList)
		{
			foreach (SSvTraderArenaParts ids in vpartsList)
			{
				if(ids != null && ids.id > 0)
					m_VPartsObtainList.Add(ids.MakeTraderVPartsItemData());
			}
		}
		
		// With reset_filter the obtain tab starts on ALL. Otherwise currentFilter is passed on,
		// and if it is NONE (as after a tab click) the stored filter is used.
		if (reset_filter)
			currentFilter = VPartsFilterType.ALL;
		ReLoadObtainList(currentFilter, currentSort);
		
		InitSortAndFilterBtns();
	}
	
	/// <summary>
	/// filterTypeとsortTypeをもとにリストを更新
	/// どちらかがVPartsFilterType.NONEが入ってくる場合はSaveDataから引っ張ってくる
	/// </summary>
	public void ReLoadObtainList(VPartsFilterType filterType = VPartsFilterType.NONE, VPartsSortType sortType = VPartsSortType.NONE, bool keep_pos = false) {
		// A NONE argument means "use the stored choice". A missing obtain sort key falls back to 5
		// and a missing filter key falls back to 0.
		if (filterType == VPartsFilterType.NONE)
			filterType = (VPartsFilterType)SystemFunction.LoadLocalInt(TRADER_VPARTS_OBTAIN_FILTER_KEY, 0);
		if (sortType == VPartsSortType.NONE)
			sortType = (VPartsSortType)SystemFunction.LoadLocalInt(TRADER_VPARTS_OBTAIN_SORT_KEY, 5);
		
		// Keeping the resolved values in currentFilter and currentSort is what lets the filter and
		// sort buttons open their windows, since those handlers do nothing while the values are
		// NONE.
		currentFilter = filterType;
		currentSort = sortType;
		
		m_filter_name.text = SortAndFilterContext.GetVPartsFilterName(filterType);
		m_sort_name.text = SortAndFilterContext.GetVPartsSortName(sortType);
		
		if(m_scroll_vparts_obtain_list)
		{
			// The delegate below captures this filtered, sorted array, so next indexes the
			// displayed order rather than m_VPartsObtainList. The array is also what a click
			// reports to OnClickObtainList.
			var obtain_display_data = GetObtainFilterAndSortList(filterType, sortType);
			
			m_scroll_vparts_obtain_list.ReplaceDelegate = delegate(int prev, int next, GameObject go)
			{
				TraderVPartsItem t = go.GetComponent<TraderVPartsItem>();
				
				if(null != t)
				{
					t.Draw(obtain_display_data[next], delegate {
						Heaven.ToolLog.SetLogAction(LogActionDef.MTRADER_VPARTS_CHANGE_SELECT);
						if (OnClickObtainList != null)
							OnClickObtainList(obtain_display_data[next]);
					});
				}
			};
			
			// The scroll position is read before ClearItem and StartLoad rebuild the tiles, and it
			// is restored only when keep_pos is set.
			var pos = m_scroll_vparts_obtain_list.GetScrollPosi();
			
			m_scroll_vparts_obtain_list.ClearItem();
			
			m_txt_obtain_list_is_none.text = (obtain_display_data.Length > 0) ? string.Empty : Localization.Get("TRADER_PANEL_VPARTS_TXT_INFO_OBTAIN_LIST_IS_NONE");
			
			m_scroll_vparts_obtain_list.StartLoad(obtain_display_data.Length);
			
			if (keep_pos)
				m_scroll_vparts_obtain_list.MoveRelative(pos);
		}
	}
	
	/// <summary>
	/// 取得リストから、指定したパーツを削除する
	/// </summary>
	public void DeleteVpartsFromObtainList(TraderVPartsItemData trader_item)
	{
		// Nothing happens, not even a reload, when the item carries no vpartsInfo. Otherwise the
		// first entry whose vpartsInfo matches under == is removed, and the list reloads with the
		// stored filter and sort at the same scroll position.
		if (null != trader_item.vpartsInfo)
		{
			if (null != m_VPartsObtainList)
			{
				for (int i = 0; i < m_VPartsObtainList.Count; i++) 
				{
					if (null != m_VPartsObtainList[i].vpartsInfo)
					{
						if (m_VPartsObtainList[i].vpartsInfo == trader_item.vpartsInfo)
						{	
							m_VPartsObtainList.RemoveAt(i);
							break;
						}
					}
				}
			}
			
			ReLoadObtainList(VPartsFilterType.NONE, VPartsSortType.NONE, true);
		}
	}
	
	// 選択リストに追加
	public void InitEnforceList(SSvInventoryArenaParts[] vpartsList)
	{
		m_VPartsEnforceList = new List<InventoryVPartsItemData>();
		m_s_pos_enforce = Vector3.zero;
		if(null != vpartsList)
		{
			foreach (SSvInventoryArenaParts ids in vpartsList)
			{
				// Parts already at ArenaDef.V_PARTS_MAX_LV or above are left out, since this list
				// only holds parts that can still be enforced.
				if(ids != null && ids.id > 0 && ids.lv < ArenaDef.V_PARTS_MAX_LV)
				{
					// RC-2583 被りでそもそも追加（新規/更新）でないパーツにも、NEWマークが表示される
					var pItem = ids.MakeInventoryVPartsItemData();
					pItem.isNew		= false;
					pItem.isDispNew	= false;
					
					m_VPartsEnforceList.Add(pItem);
				}
			}
		}
		
		// This reuses the shared currentFilter and currentSort. After a tab click both are NONE,
		// so the stored enforce choices apply.
		ReLoadEnforceList(currentFilter, currentSort);
		
		InitSortAndFilterBtns();
	}
	
	/// <summary>
	/// filterTypeとsortTypeをもとにリストを更新
	/// どちらかがVPartsFilterType.NONEが入ってくる場合はSaveDataから引っ張ってくる
	/// </summary>
	public void ReLoadEnforceList(VPartsFilterType filterType = VPartsFilterType.NONE, VPartsSortType sortType = VPartsSortType.NONE, bool keep_pos = false) {
		if (filterType == VPartsFilterType.NONE)
			filterType = (VPartsFilterType)SystemFunction.LoadLocalInt(TRADER_VPARTS_ENFORCE_FILTER_KEY, 0);
		if (sortType == VPartsSortType.NONE)
			sortType = (VPartsSortType)SystemFunction.LoadLocalInt(TRADER_VPARTS_ENFORCE_SORT_KEY, 0);
		
		currentFilter = filterType;
		currentSort = sortType;
		
		m_filter_name.text = SortAndFilterContext.GetVPartsFilterName(filterType);
		m_sort_name.text = SortAndFilterContext.GetVPartsSortName(sortType);
		
		if(m_scroll_vparts_enforce_list)
		{
			var enforce_display_data = GetEnforceFilterAndSortList(filterType, sortType);
			
			m_scroll_vparts_enforce_list.ReplaceDelegate = delegate(int prev, int next, GameObject go)
			{
				var item = go.GetComponent< VPartsItemView >();
				if(item)
				{
					item.Draw(enforce_display_data[next], delegate {
						Heaven.ToolLog.SetLogAction(LogActionDef.MTRADER_VPARTS_REINFORCEMENT_SELECT);
						if (OnClickEnforceList != null)
							OnClickEnforceList(enforce_display_data[next], item);
					});
					// Every enforce tile is drawn dimmed. A vpartsInfo.unit_id above 0 marks the
					// part as equipped.
					item.Dimmed = true;
					item.StateEquip = enforce_display_data[next].vpartsInfo.unit_id > 0 ?
						VPartsItemView.EQUIP_STATE.EQUIPMENT :
						VPartsItemView.EQUIP_STATE.NONE;
				}
			};
			
			var pos = m_scroll_vparts_enforce_list.GetScrollPosi();
			
			m_scroll_vparts_enforce_list.ClearItem();
			
			m_txt_enforce_list_is_none.text = (enforce_display_data.Length > 0) ? string.Empty : Localization.Get("TRADER_PANEL_VPARTS_TXT_INFO_ENFORCE_LIST_IS_NONE");
			
			m_scroll_vparts_enforce_list.StartLoad(enforce_display_data.Length);
			
			if (keep_pos)
				m_scroll_vparts_enforce_list.MoveRelative(pos);
		}
	}
	
	public void ResetEnforcedParts(SSvInventoryArenaParts enforcedParts, VPartsItemView caller_item)
	{
		// The entry is matched by uniq_id. If no entry matches, the list and display are left
		// unchanged.
		int index = m_VPartsEnforceList.FindIndex(a => a.vpartsInfo.uniq_id == enforcedParts.uniq_id);
		if (index >= 0)
		{
			// A part that reached the maximum level no longer belongs in the enforce list. It is
			// removed and the list is rebuilt with the scroll position kept.
			if (enforcedParts.lv >= ArenaDef.V_PARTS_MAX_LV)
			{
				m_VPartsEnforceList.RemoveAt(index);
				ReLoadEnforceList(VPartsFilterType.NONE, VPartsSortType.NONE, true);
			}
			else
			{
				// Below the maximum level, the entry is replaced by new data holding only
				// vpartsInfo, and only the caller's tile is redrawn, keeping its existing click
				// handler, so the scroll is not rebuilt.
				InventoryVPartsItemData replaced_data;
				replaced_data = new InventoryVPartsItemData();
				replaced_data.vpartsInfo = enforcedParts;
				
				m_VPartsEnforceList[index] = replaced_data;
				if (caller_item != null)
					caller_item.Draw(enforcedParts.MakeInventoryVPartsItemData(), caller_item.OnClick);
			}
		}
	}
	
	/// <summary>
	/// //表示・非表示
	/// </summary>
	public void ViewList(TAB_MODE tab)
	{
		// Only the chosen tab's root is shown. Disabling the active tab button's collider keeps it
		// from being clicked again, and the refresh-list area is shown only on the obtain tab.
		if(rootObtainList)
		{
			rootObtainList.SetActive(tab == TAB_MODE.OBTAIN);
		}
		if(rootEnforceList)
		{
			rootEnforceList.SetActive(tab == TAB_MODE.ENFORCE);
		}
		m_btnTabObtain.GetComponent<BoxCollider>().enabled = !(tab == TAB_MODE.OBTAIN);
		m_btnTabObtain.GetComponent<UIToggle>().value = (tab == TAB_MODE.OBTAIN);
		m_btnTabEnforce.GetComponent<BoxCollider>().enabled = !(tab == TAB_MODE.ENFORCE);
		m_btnTabEnforce.GetComponent<UIToggle>().value = (tab == TAB_MODE.ENFORCE);
		m_obj_updateList.SetActive(tab == TAB_MODE.OBTAIN);
	}
	
	public void MarkVPartsObtainListDataAsRead(int list_index)
	{
		// Each element is read, changed and written back, so the change holds even if the element
		// type is a value type.
		var data = m_VPartsObtainList[list_index];
		data.isNew = false;
		m_VPartsObtainList[list_index] = data;
	}
	
	/// <summary>
	/// Only isNew is cleared here. isDispNew keeps its value until UpdateVPartsNewInfo copies isNew
	/// over it.
	/// </summary>
	public void MarkAllVPartsObtainListDataAsRead()
	{
		for(var i=0; i<m_VPartsObtainList.Count; i++)
		{
			MarkVPartsObtainListDataAsRead(i);
		}
	}
	
	/// <summary>
	/// A NONE argument keeps the current tab. If the current tab is also NONE, the panel starts
	/// fresh on the obtain tab. Otherwise the current tab's click handler runs again, which clears
	/// the filter and sort and raises OnClickTab.
	/// </summary>
	public void UpdateCurrentScrollInfo(TAB_MODE tab = TAB_MODE.NONE)
	{
		if(tab != TAB_MODE.NONE)
			m_current_tab = tab;
		
		switch(m_current_tab)
		{
		case TAB_MODE.NONE:
			StartModeVParts();
			break;
		case TAB_MODE.OBTAIN:
			OnClickTabObtain_cb(m_btnTabObtain.gameObject);
			break;
		case TAB_MODE.ENFORCE:
			OnClickTabEnforce_cb(m_btnTabEnforce.gameObject);
			break;
		}
	}

	public void StartModeVParts()
	{
		m_obj_updateList.SetActive(true);
		
		OnClickTabObtain_cb(m_btnTabObtain.gameObject);
	}
	
	/// <summary>
	/// Changes both the look of the sort and refresh areas and the colliders of the filter, sort
	/// and refresh buttons, so when disabled they can neither be seen as active nor clicked.
	/// </summary>
	public void SetEnableRightSwitch(bool isEnable)
	{
		uiSwitchSort.SetActive(isEnable, false);
		uiSwitchUpdate.SetActive(isEnable, false);
		m_filter_btn.GetComponent<BoxCollider>().enabled = isEnable;
		m_sort_btn.GetComponent<BoxCollider>().enabled = isEnable;
		m_updateList_btn.GetComponent<BoxCollider>().enabled = isEnable;
	}
	
	public void EndModeVParts()
	{
		m_obj_updateList.SetActive(false);
	}
	
	public void OnClickItemObtainBtn_cb(int list_idx, int VParts_bid)
	{
		if (null != m_main_view) 
		{
			if(null != m_VPartsObtainList && 0 <= list_idx && m_VPartsObtainList.Count > list_idx)
			{
				if(null != m_VPartsObtainList[list_idx].vpartsInfo &&
				m_VPartsObtainList[list_idx].vpartsInfo.id == VParts_bid)
				{
				}
			}
		}
	}
	
	public void OnClickItemEnforceBtn_cb(int list_idx, int VParts_bid)
	{
		if (null != m_main_view) 
		{
			if(null != m_VPartsEnforceList && 0 <= list_idx && m_VPartsEnforceList.Count > list_idx)
			{
				if(null != m_VPartsEnforceList[list_idx].vpartsInfo &&
				m_VPartsEnforceList[list_idx].vpartsInfo.id == VParts_bid)
				{
				}
			}
		}
	}
	
	public void RefreshViewableListItem_cb(TAB_MODE tab)
	{
	}
	
	public void DisableViewableListItem()
	{
	}
	
	
	private Procedure	m_proc = new Procedure();
	
	#region SORT AND FILTER
	
	/// <summary>
	/// The tab is set before OnClickTab is raised, so handlers already see the new CurrentTab. The
	/// filter and sort are reset to NONE so the next reload reads this tab's stored values.
	/// </summary>
	private void OnClickTabObtain_cb (GameObject tab_btn_obj = null) {
		Heaven.ToolLog.SetLogAction(LogActionDef.MTRADER_VPARTS_TAB_CHANGE);
		m_current_tab = TAB_MODE.OBTAIN;
		currentFilter = SortAndFilterDef.VPartsFilterType.NONE;
		currentSort = SortAndFilterDef.VPartsSortType.NONE;
		if (OnClickTab != null)
			OnClickTab(TAB_MODE.OBTAIN);
	}

	private void OnClickTabEnforce_cb (GameObject tab_btn_obj = null) {
		Heaven.ToolLog.SetLogAction(LogActionDef.MTRADER_VPARTS_TAB_REINFORCEMENT);
		m_current_tab = TAB_MODE.ENFORCE;
		currentFilter = SortAndFilterDef.VPartsFilterType.NONE;
		currentSort = SortAndFilterDef.VPartsSortType.NONE;
		if (OnClickTab != null)
			OnClickTab(TAB_MODE.ENFORCE);
	}
	
	/// <summary>
	/// Copies each entry's isNew into isDispNew, fixing which items show the new mark at this
	/// moment.
	/// </summary>
	public void UpdateVPartsNewInfo()
	{
		if(null != m_VPartsObtainList)
		{
			for(var i=0;i<m_VPartsObtainList.Count;i++)
			{
				var data = m_VPartsObtainList[i];
				data.isDispNew = m_VPartsObtainList[i].isNew;
				m_VPartsObtainList[i] = data;
			}
		}
	}
	
	private void RefreshViewableListItem()
	{
	}
	
	// フィルターとソートを掛けたObtainListを再生成
	private TraderVPartsItemData[] GetObtainFilterAndSortList (VPartsFilterType filterType, VPartsSortType sortType)
	{
		// ToArray gives a copy, so filtering and sorting never reorder or shrink
		// m_VPartsObtainList itself.
		var cloneList = m_VPartsObtainList.ToArray();
		return SortAndFilterContext.GetSortVPartsList(SortAndFilterContext.GetFilterVPartsList(cloneList, filterType), sortType);
	}

	// フィルターとソートを掛けたEnforceListを再生成
	private InventoryVPartsItemData[] GetEnforceFilterAndSortList (VPartsFilterType filterType, VPartsSortType sortType)
	{
		var cloneList = m_VPartsEnforceList.ToArray();
		return SortAndFilterContext.GetSortVPartsList(SortAndFilterContext.GetFilterVPartsList(cloneList, filterType), sortType);
	}
	
	/// <summary>
	/// Called after each list init. It shows both buttons and reassigns their onClick handlers,
	/// replacing any handlers set before.
	/// </summary>
	private void InitSortAndFilterBtns() {
		m_filter_btn.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
		m_sort_btn.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
		m_filter_btn.onClick = delegate(GameObject self) {
			// The window opens only once a reload has set a real filter. The chosen filter reloads
			// the current tab with its stored sort and is then saved under that tab's key.
			if (currentFilter != SortAndFilterDef.VPartsFilterType.NONE)
				VPartsFilterWin.Open(currentFilter, delegate(VPartsFilterType type) {
					if (m_current_tab == TAB_MODE.OBTAIN) {
						ReLoadObtainList(type);
						SystemFunction.SaveLocalInt(TRADER_VPARTS_OBTAIN_FILTER_KEY, (int)type);
					} else {
						ReLoadEnforceList(type);
						SystemFunction.SaveLocalInt(TRADER_VPARTS_ENFORCE_FILTER_KEY, (int)type);
					}
				});
		};
		m_sort_btn.onClick = delegate(GameObject self) {
			// A chosen sort reloads the current tab with the stored filter, since NONE is passed
			// for the filter, and is then saved under that tab's key. The last argument is true on
			// the enforce tab.
			if (currentSort != SortAndFilterDef.VPartsSortType.NONE)
				VPartsSortWin.Open(currentSort, delegate(SortAndFilterDef.VPartsSortType type) {
					if (m_current_tab == TAB_MODE.OBTAIN) {
						ReLoadObtainList(VPartsFilterType.NONE, type);
						SystemFunction.SaveLocalInt(TRADER_VPARTS_OBTAIN_SORT_KEY, (int)type);
					} else {
						ReLoadEnforceList(VPartsFilterType.NONE, type);
						SystemFunction.SaveLocalInt(TRADER_VPARTS_ENFORCE_SORT_KEY, (int)type);
					}
				}, !(m_current_tab == TAB_MODE.OBTAIN));
		};
	}
	#endregion
}

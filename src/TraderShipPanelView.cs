/*
 * Drives the ship panel of the trader window, splitting server ship entries into an obtain list
 * (level 0) and an enforce list (levels 1 to 9) and filling one recycled scroll list with
 * whichever tab is active. InitShipList has to fill the two lists before StartModeShip or
 * UpdateCurrentScrollInfo builds a tab, because the tab callbacks read them and install a
 * ReplaceDelegate that tags each row object with its list index through ObjectParameterMemorizer.
 * Each tab keeps its own scroll offset, saved when a drag ends and reapplied when that tab is
 * rebuilt. Marking entries as read records their ship ids through TraderInfoMemorizer, and
 * PlusShipLevelNumber moves entries between the lists as ships are upgraded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Heaven;


/// <summary>
/// 交易ウィンドウ外観操作class ClassShip.
/// </summary>
public class TraderShipPanelView : ObjectGroupTransformerBaseView
{
	#region 交易View操作定義
	/// <summary>
	/// NONE means no tab has been built yet; UpdateCurrentScrollInfo then falls back to
	/// StartModeShip, and the refresh and disable methods do nothing while it holds.
	/// </summary>
	public enum TAB_MODE
	{
		NONE = 0,
		OBTAIN = 1,
		ENFORCE = 2,
	}
	#endregion

	#region 外観装飾
	public TraderView m_main_view;
	public NGUIScrollPanel m_scroll_ship_trade;
	public UIEventListener m_btnTabObtain;
	public UIEventListener m_btnTabEnforce;
	public UILabel m_txt_info_list_is_none;
	#endregion

	#region インスタンス変数.
	/// <summary>
	/// Starts as NONE, the enum default, and is changed only at the end of a tab callback or by
	/// UpdateCurrentScrollInfo.
	/// </summary>
	TAB_MODE m_current_tab;

	/// <summary>
	/// Both lists are replaced wholesale by InitShipList; afterwards only PlusShipLevelNumber
	/// changes their membership.
	/// </summary>
	public List<TraderShipItemData> m_ShipObtainList = new List<TraderShipItemData>();
	public List<TraderShipItemData> m_ShipEnforceList = new List<TraderShipItemData>();
	private Procedure m_proc = new Procedure();
	#endregion

	#region スクロール場所情報
	/// <summary>
	/// Filled from GetScrollPosi when a drag finishes and passed to MoveRelative when the matching
	/// tab is rebuilt, so each tab reopens where it was left.
	/// </summary>
	public Vector3 m_s_pos_obtain = Vector3.zero;
	public Vector3 m_s_pos_enforce = Vector3.zero;
	#endregion

	#region プロパティ
	/// <summary>
	/// 取得用のListがnullじゃないか(List自体はnullじゃないがデータがないものも含む)の確認用.
	/// </summary>
	public bool IsObtainListExist
	{
		get{
			if(m_ShipObtainList != null) return (0 < m_ShipObtainList.Count);
			return false;
		}
	}

	/// <summary>
	/// 強化用のListがnullじゃないか(List自体はnullじゃないがデータがないものも含む)の確認用.
	/// </summary>
	public bool IsEnforceListExist
	{
		get{
			if(m_ShipEnforceList != null) return (0 < m_ShipEnforceList.Count);
			return false;
		}
	}

	/// <summary>
	/// The current tab.
	/// </summary>
	public TAB_MODE CurrentTab
	{
		get{return m_current_tab;}
	}

	/// <summary>
	/// Is current modeがOBTAINかどうか.
	/// </summary>
	public bool IsObtainMode
	{
		get{return (TAB_MODE.OBTAIN == m_current_tab);}
	}

	/// <summary>
	/// Is current modeがENFORCEかどうか.
	/// </summary>
	public bool IsEnforceMode
	{
		get{return (TAB_MODE.ENFORCE == m_current_tab);}
	}
	#endregion

	#region MonoBehaviour
	/// <summary>
	/// Start this instance.
	/// </summary>
	protected void Start()
	{
		// The callbacks accept the clicked GameObject but never read it, which is why other
		// methods can call them directly.
		m_btnTabObtain.onClick = OnClickTabObtain_cb;
		m_btnTabEnforce.onClick = OnClickTabEnforce_cb;
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected void Awake()
	{
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected override void Update()
	{
		// pro.Func also gates the guide dialog in both tab callbacks, which change the dialog text
		// only while it is null.
		pro.Execute();
		m_proc.Execute();
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
		pro.Func = null;
		m_proc.Func = null;
		_Destroy();
	}

	/// <summary>
	/// Raises the GU event.
	/// </summary>
	private void OnGUI()
	{
	}
	#endregion

	#region インスタンスメソッド
	/// <summary>
	/// Null entries, ids of 0 or less, and levels outside 0 to 9 are dropped. Example: lv 0 goes to
	/// the obtain list via MakeTraderShipItemData, lv 3 goes to the enforce list with isNew false,
	/// lv 10 goes nowhere. Nothing is redrawn here; a tab has to be rebuilt afterwards.
	/// </summary>
	public void InitShipList(SSvTraderShip[] ships)
	{
		m_ShipObtainList = new List<TraderShipItemData>();
		m_ShipEnforceList = new List<TraderShipItemData>();
		if (null != ships)
		{
			foreach (SSvTraderShip one_ship in ships)
			{
				if (null != one_ship)
				{
					if(0 < one_ship.id)
					{
						if(0 == one_ship.lv)
						{
							// 取得
							m_ShipObtainList.Add(TraderInfoExtentions.MakeTraderShipItemData(one_ship));
						}
						else if (0 < one_ship.lv && one_ship.lv < 10)
						{
							// 強化
							TraderShipItemData add_data;
							add_data = new TraderShipItemData();
							add_data.shipInfo = one_ship;
							add_data.isNew = false; // 基本NEWではない.
							m_ShipEnforceList.Add(add_data);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The index is not range-checked. The entry is read, changed and written back to its slot,
	/// then its id is recorded so it counts as read in later sessions.
	/// </summary>
	public void MarkShipObtainListDataAsRead(int list_index)
	{
		TraderShipItemData tmp_ship_data = m_ShipObtainList[list_index];
		tmp_ship_data.isNew = false;
		m_ShipObtainList[list_index] = tmp_ship_data;

		// データ側にリストチェック通過を更新する.
		TraderInfoMemorizer.AddShipList(tmp_ship_data.shipInfo.id);
	}
	
	public void MarkAllShipObtainListDataAsRead()
	{
		for (int i=0; i<m_ShipObtainList.Count; i++)
		{
			MarkShipObtainListDataAsRead(i);
		}
	}

	/// <summary>
	/// Enforce entries are recorded in the same ship id list as obtain entries, so a ship read in
	/// either tab is no longer new in both.
	/// </summary>
	public void MarkShipEnforceListDataAsRead(int list_index)
	{
		TraderShipItemData tmp_ship_data = m_ShipEnforceList[list_index];
		tmp_ship_data.isNew = false;
		m_ShipEnforceList[list_index] = tmp_ship_data;

		// データ側にリストチェック通過を更新する.
		TraderInfoMemorizer.AddShipList(tmp_ship_data.shipInfo.id);
	}
	
	public void MarkAllShipEnforceListDataAsRead()
	{
		for (int i=0; i<m_ShipEnforceList.Count; i++)
		{
			MarkShipEnforceListDataAsRead(i);
		}
	}


	/// <summary>
	/// 現在のスクロールリスト情報を更新する.
	/// </summary>
	/// <param name="setTab">Set tab.(tab mode の LIST情報を更新する.delafaultでcurrent mode)</param>
	public void UpdateCurrentScrollInfo(TAB_MODE setTab = TAB_MODE.NONE)
	{
		// With the default NONE the current tab is kept. Example: calling with no argument after a
		// purchase rebuilds whichever tab is open; if none is open yet, StartModeShip chooses one.
		if( TAB_MODE.NONE != setTab )
		{
			m_current_tab = setTab;
		}
		
		switch( m_current_tab )
		{
		case TAB_MODE.NONE:
			StartModeShip();
			break;
		case TAB_MODE.OBTAIN:
			OnClickTabObtain_cb(m_btnTabObtain.gameObject);
			break;
		case TAB_MODE.ENFORCE:
			OnClickTabEnforce_cb(m_btnTabEnforce.gameObject);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Starts the mode ship.
	/// </summary>
	public void StartModeShip()
	{
		// Preference: obtain tab if it has entries, else enforce tab if it has entries, else the
		// obtain tab showing its empty-list message.
		if (null != m_ShipObtainList && 0 < m_ShipObtainList.Count)
		{
			OnClickTabObtain_cb(m_btnTabObtain.gameObject);
		}
		else if (null != m_ShipEnforceList && 0 < m_ShipEnforceList.Count)
		{
			OnClickTabEnforce_cb(m_btnTabEnforce.gameObject);
		}
		else
		{
			// どちらもない
			OnClickTabObtain_cb(m_btnTabObtain.gameObject);
		}
	}

	/// <summary>
	/// Ends the mode ship.
	/// </summary>
	public void EndModeShip()
	{
		// Items are cleared before the delegate is dropped and the scroll bar is hidden until a
		// tab with entries shows it again. The saved offsets are kept, so the next visit restores
		// them.
		m_scroll_ship_trade.OnDragFinished = null;
		m_scroll_ship_trade.ClearItem();
		m_scroll_ship_trade.ReplaceDelegate = null;
		m_scroll_ship_trade.GetComponent<UIScrollView>().ResetPosition();
		m_scroll_ship_trade.ScrollBar.value = 0F;
		m_scroll_ship_trade.ScrollBar.gameObject.SetActive(false);
	}

	/// <summary>
	/// Raises the click item obtain button callback event.
	/// </summary>
	/// <param name="list_idx">idx用のlist index.</param>
	public void OnClickItemObtainBtn_cb(int list_idx, int ship_bid)
	{
		// Both the index and the ship id must match, so a click from a row bound before the list
		// changed, such as after PlusShipLevelNumber removed an entry, is ignored instead of
		// opening another ship.
		if (null != m_main_view && null != m_ShipObtainList && -1 < list_idx && m_ShipObtainList.Count > list_idx)
		{
			if (null != m_ShipObtainList[list_idx].shipInfo && m_ShipObtainList[list_idx].shipInfo.id == ship_bid)
			{
				ToolLog.SetLogAction(LogActionDef.MTRADER_SHIP_SELECT_CHANGE);
				m_main_view.MoveWindowToShipDetailMode(m_ShipObtainList[list_idx], false);
			}
		}
	}

	/// <summary>
	/// Raises the click item enforce button callback event.
	/// </summary>
	/// <param name="list_idx">idx用のlist index.</param>
	public void OnClickItemEnforceBtn_cb(int list_idx, int ship_bid)
	{
		if (null != m_main_view && null != m_ShipEnforceList && -1 < list_idx && m_ShipEnforceList.Count > list_idx)
		{
			if (null != m_ShipEnforceList[list_idx].shipInfo && m_ShipEnforceList[list_idx].shipInfo.id == ship_bid)
			{
				ToolLog.SetLogAction(LogActionDef.MTRADER_SHIP_SELECT_REINFORCEMENT);
				// The second argument is true here and false from the obtain callback, telling the
				// detail window which kind of entry it received.
				m_main_view.MoveWindowToShipDetailMode(m_ShipEnforceList[list_idx], true);
			}
		}
	}

	/// <summary>
	/// 取得リストから強化リストへ変更して、強化OK
	/// </summary>
	public void PlusShipLevelNumber(int ship_bid, int next_m1, int next_m2, int next_m3, int next_m4)
	{
		// The enforce list is searched first: a match gains one level and takes the four new
		// values, and is removed once it reaches level 10. Otherwise the first obtain match
		// becomes level 1, is appended to the enforce list and removed from the obtain list.
		// Example: a level 9 ship upgraded reaches 10 and leaves both lists. Rows on screen are
		// not rebuilt here.
		if (0 < ship_bid)
		{
			if (null != m_ShipEnforceList)
			{
				// 強化リストはレベルを加算してもよい
				for (int i=0; i<m_ShipEnforceList.Count; i++)
				{
					if (null != m_ShipEnforceList[i].shipInfo)
					{
						if (m_ShipEnforceList[i].shipInfo.id == ship_bid)
						{
							TraderShipItemData tmp_info = m_ShipEnforceList[i];
							tmp_info.shipInfo.lv++;
							tmp_info.shipInfo.ma = next_m1;
							tmp_info.shipInfo.mb = next_m2;
							tmp_info.shipInfo.mc = next_m3;
							tmp_info.shipInfo.md = next_m4;
							// もし限界突破してたら削除.
							if( 10 <= tmp_info.shipInfo.lv )
							{
								// Removing at i is harmless to the loop because the method returns
								// straight after.
								m_ShipEnforceList.RemoveAt(i);
							}else{
								m_ShipEnforceList[i] = tmp_info;
							}
							return;
						}
					}
				}
			}

			if (null != m_ShipObtainList)
			{
				// 取得リストの場合は強化リストへ移す
				for (int i=0; i<m_ShipObtainList.Count; i++)
				{
					if (null != m_ShipObtainList[i].shipInfo)
					{
						if (m_ShipObtainList[i].shipInfo.id == ship_bid)
						{
							TraderShipItemData tmp_info = m_ShipObtainList[i];
							// Obtain entries hold level 0 from InitShipList, so the first upgrade
							// always gives level 1.
							tmp_info.shipInfo.lv = 1;
							tmp_info.shipInfo.ma = next_m1;
							tmp_info.shipInfo.mb = next_m2;
							tmp_info.shipInfo.mc = next_m3;
							tmp_info.shipInfo.md = next_m4;
							// 強化リストに追加しなければならない.
							if(null == m_ShipEnforceList)
							{
								m_ShipEnforceList = new List<TraderShipItemData>();
							}
							m_ShipEnforceList.Add(tmp_info);
							m_ShipObtainList.RemoveAt(i);
							return;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Refreshs the viewable list item call back event.
	/// </summary>
	public void RefreshViewableListItem_cb()
	{
		RefreshViewableListItem();
	}

	/// <summary>
	/// 現在表示中のアイテムのボタンを使用不可にする(詐欺が多かったので技巧派の一時的防止策)
	/// </summary>
	public void DisableViewableListItem()
	{
		// Walks the grid children and disables the BoxCollider of each row's trade button so
		// visible rows can't be clicked; RefreshViewableListItem re-initialises the same rows from
		// current list data.
		if(null != m_scroll_ship_trade && TAB_MODE.NONE != m_current_tab && null != m_scroll_ship_trade.Grid)
		{
			int nChildCount = m_scroll_ship_trade.Grid.transform.childCount;
			Transform one_trans = null;
			for(int i=nChildCount-1; 0 <= i; i--)
			{
				one_trans = m_scroll_ship_trade.Grid.transform.GetChild(i);
				TraderShipItem one_object = one_trans.GetComponent<TraderShipItem>();
				if(null != one_object && null != one_object.m_btnTrade)
				{
					BoxCollider trade_btn = one_object.m_btnTrade.GetComponent<BoxCollider>();
					if(null != trade_btn)
					{
						trade_btn.enabled = false;
					}
				}
			}
		}
	}
	#endregion

	#region スタートプライベートメソッド
	/// <summary>
	/// 表示情報を現在の状態で更新する.
	/// ※一時的に表示はしないが、本来はモーダルウィンドウ後に初期化したほうがよいので保持.
	/// </summary>
	public void UpdateShipNewInfo()
	{
		// Copies isNew into isDispNew for the obtain list only; enforce entries are left as they
		// are.
		if (null != m_ShipObtainList)
		{
			for (int i=0; i<m_ShipObtainList.Count; i++)
			{
				TraderShipItemData tmp_ship_data = m_ShipObtainList[i];
				tmp_ship_data.isDispNew = m_ShipObtainList[i].isNew;
				m_ShipObtainList[i] = tmp_ship_data;
			}
		}
	}
	#endregion

	#region プライベートメソッド

	/// <summary>
	/// Raises the click tab obtain call back event.
	/// </summary>
	/// <param name="tab_btn_obj">Tab button object.</param>
	void OnClickTabObtain_cb(GameObject tab_btn_obj = null)
	{
		ToolLog.SetLogAction(LogActionDef.MTRADER_SHIP_TAB_CHANGE);
		// The dialog text is changed only when no procedure is running and neither of the two
		// result messages is on display, so switching tabs does not overwrite a result.
		if (null == pro.Func && null != m_main_view)
		{
			// 建造完了ダイアログ表示中以外
			if (m_main_view.m_txt_dialog.text != Localization.Get("TRADER_DIALOG_SHIP_OBTAIN_RESULT_01") &&
			    m_main_view.m_txt_dialog.text != Localization.Get("TRADER_DIALOG_SHIP_ENFORCE_RESULT_01"))
			{
				if(IsObtainListExist)
				{
					m_main_view.ShowDialog(Localization.Get("TRADER_DIALOG_SHIP_OBTAIN_LIST_01"));
				}else
				{
					m_main_view.ShowDialog(Localization.Get("TRADER_DIALOG_SHIP_OBTAIN_LIST_02"));
				}
			}
		}
		
		// The active tab's collider is disabled so it can't be clicked again, and the toggles are
		// set to match.
		m_btnTabObtain.GetComponent<BoxCollider>().enabled = false;
		m_btnTabObtain.GetComponent<UIToggle>().value = true;
		m_btnTabEnforce.GetComponent<BoxCollider>().enabled = true;
		m_btnTabEnforce.GetComponent<UIToggle>().value = false;
		
		// The old rows are cleared and the bar hidden before the new delegate is installed; the
		// bar is shown again only if the list has entries.
		m_scroll_ship_trade.ClearItem();
		m_scroll_ship_trade.ScrollBar.gameObject.SetActive(false);
		
		// The scroll panel calls this when a row object is reused for list index next; SetMemo
		// stores that index on the object so RefreshViewableListItem can find the entry later.
		// Each call also marks the whole obtain list read, saving every id.
		m_scroll_ship_trade.ReplaceDelegate = (prev, next, go) =>
		{
			if(null != m_ShipObtainList)
			{
				TraderShipItem one_object = go.GetComponent<TraderShipItem>();
				if(null != one_object && next < m_ShipObtainList.Count)
				{
					ObjectParameterMemorizer.SetMemo(ref go, next);
					one_object.Init(m_ShipObtainList[next], OnClickItemObtainBtn_cb);
				}
			}
			// 技巧派のガードのため残す
			MarkAllShipObtainListDataAsRead();
		};
		
		// リストがあるか確認
		m_txt_info_list_is_none.text = Localization.Get("TRADER_PANEL_SHIP_TXT_INFO_OBTAIN_LIST_IS_NONE");
		// The empty-list message is set first and cleared only when there are entries to load.
		if( null != m_ShipObtainList && 0 < m_ShipObtainList.Count )
		{
			m_txt_info_list_is_none.text = string.Empty;
			if(null != m_scroll_ship_trade)
			{
				m_scroll_ship_trade.StartLoad(m_ShipObtainList.Count);
				// 記憶しているところまで移動しとく.
				m_scroll_ship_trade.MoveRelative(m_s_pos_obtain);
				m_scroll_ship_trade.OnDragFinished = delegate(){
					m_s_pos_obtain = m_scroll_ship_trade.GetScrollPosi();
				};
				m_scroll_ship_trade.ScrollBar.gameObject.SetActive(true);
			}
		}
		
		// The tab is set last, so during the dialog check above the previous tab was still
		// current.
		m_current_tab = TAB_MODE.OBTAIN;
	}

	/// <summary>
	/// Raises the click tab enforce call back event.
	/// </summary>
	/// <param name="tab_btn_obj">Tab button object.</param>
	void OnClickTabEnforce_cb(GameObject tab_btn_obj = null)
	{
		ToolLog.SetLogAction(LogActionDef.MTRADER_SHIP_TAB_REINFORCEMENT);
		// The enforce tab marks all its entries read as soon as it opens; its ReplaceDelegate,
		// unlike the obtain one, does no marking.
		MarkAllShipEnforceListDataAsRead();

		if (null == pro.Func && null != m_main_view)
		{
			// 建造完了ダイアログ表示中以外
			if (m_main_view.m_txt_dialog.text != Localization.Get("TRADER_DIALOG_SHIP_OBTAIN_RESULT_01") &&
			    m_main_view.m_txt_dialog.text != Localization.Get("TRADER_DIALOG_SHIP_ENFORCE_RESULT_01"))
			{
				if(IsEnforceListExist)
				{
					m_main_view.ShowDialog(Localization.Get("TRADER_DIALOG_SHIP_ENFORCE_LIST_01"));
				}else
				{
					m_main_view.ShowDialog(Localization.Get("TRADER_DIALOG_SHIP_ENFORCE_LIST_02"));
				}
			}
		}

		m_btnTabObtain.GetComponent<BoxCollider>().enabled = true;
		m_btnTabObtain.GetComponent<UIToggle>().value = false;
		m_btnTabEnforce.GetComponent<BoxCollider>().enabled = false;
		m_btnTabEnforce.GetComponent<UIToggle>().value = true;

		m_scroll_ship_trade.ClearItem();
		m_scroll_ship_trade.ScrollBar.gameObject.SetActive(false);
		
		m_scroll_ship_trade.ReplaceDelegate = (prev, next, go) =>
		{
			if(null != m_ShipEnforceList)
			{
				TraderShipItem one_object = go.GetComponent<TraderShipItem>();
				if(null != one_object && next < m_ShipEnforceList.Count)
				{
					ObjectParameterMemorizer.SetMemo(ref go, next);
					one_object.Init(m_ShipEnforceList[next], OnClickItemEnforceBtn_cb);
				}
			}
		};
		
		// リストがあるか確認
		m_txt_info_list_is_none.text = Localization.Get("TRADER_PANEL_SHIP_TXT_INFO_ENFORCE_LIST_IS_NONE");
		if( null != m_ShipEnforceList && 0 < m_ShipEnforceList.Count )
		{
			m_txt_info_list_is_none.text = string.Empty;
			m_scroll_ship_trade.StartLoad(m_ShipEnforceList.Count);
			// 記憶しているところまで移動しとく.
			m_scroll_ship_trade.MoveRelative(m_s_pos_enforce);
			m_scroll_ship_trade.OnDragFinished = delegate(){
				m_s_pos_enforce = m_scroll_ship_trade.GetScrollPosi();
			};
			m_scroll_ship_trade.ScrollBar.gameObject.SetActive(true);
		}

		m_current_tab = TAB_MODE.ENFORCE;
	}

	/// <summary>
	/// 現在表示中のアイテムのボタンを有効にする(詐欺が多かったので技巧派の一時的防止策)
	/// </summary>
	private void RefreshViewableListItem()
	{
		// Rows whose stored index is no longer inside the current list are left untouched.
		// Example: the enforce list shrank from 5 to 4 entries, so a row that stored index 4 is
		// skipped.
		if(null != m_scroll_ship_trade && TAB_MODE.NONE != m_current_tab && null != m_scroll_ship_trade.Grid)
		{
			int nChildCount = m_scroll_ship_trade.Grid.transform.childCount;
			int list_index = -1;
			Transform one_trans = null;
			for(int i=nChildCount-1; 0 <= i; i--)
			{
				// listインデックスを取得
				one_trans = m_scroll_ship_trade.Grid.transform.GetChild(i);
				// Reads the index that the active tab's ReplaceDelegate stored with SetMemo when
				// it bound this row.
				list_index = ObjectParameterMemorizer.GetMemo(one_trans.gameObject);
				if( m_current_tab == TAB_MODE.OBTAIN )
				{
					if(-1 < list_index && list_index < m_ShipObtainList.Count)
					{
						TraderShipItem one_object = one_trans.GetComponent<TraderShipItem>();
						if(null != one_object)
						{
							one_object.Init(m_ShipObtainList[list_index], OnClickItemObtainBtn_cb);
						}
					}
				}else if( m_current_tab == TAB_MODE.ENFORCE )
				{
					if(-1 < list_index && list_index < m_ShipEnforceList.Count)
					{
						TraderShipItem one_object = one_trans.GetComponent<TraderShipItem>();
						if(null != one_object)
						{
							one_object.Init(m_ShipEnforceList[list_index], OnClickItemEnforceBtn_cb);
						}
					}
				}
			}
		}
	}
	#endregion
}

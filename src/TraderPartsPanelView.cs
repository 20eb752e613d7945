using UnityEngine;
using System;
using System.Collections.Generic;
using Heaven;

/// <summary>
/// 交易ウィンドウ外観操作class ClassParts.
/// </summary>
public class TraderPartsPanelView : ObjectGroupTransformerBaseView
{
	#region 外観装飾
	public TraderView m_main_view;
	public NGUIScrollPanel m_scroll_parts_trade;
	public UILabel m_txt_info_list_is_none;
	public List<TraderPartsItemData> m_PartsObtainList = new List<TraderPartsItemData>();
	private Procedure m_proc = new Procedure();
	#endregion

	#region スクロール場所情報
	public Vector3 m_s_pos_parts = Vector3.zero;
	#endregion

	#region プロパティ
	/// <summary>
	/// 取得用のListがnullじゃないか(List自体はnullじゃないがデータがないものも含む)の確認用.
	/// </summary>
	public bool IsObtainListExist
	{
		get{
			if(m_PartsObtainList != null) return (0 < m_PartsObtainList.Count);
			return false;
		}
	}
	#endregion

	#region MonoBehaviour
	/// <summary>
	/// Start this instance.
	/// </summary>
	protected void Start()
	{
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
	/// Partsのリストを更新する.
	/// </summary>
	/// <param name="parts">List情報</param>
	public void InitPartsList(SSvTraderParts[] parts)
	{
		m_PartsObtainList = new List<TraderPartsItemData>();
		if (null != parts)
		{
			foreach (SSvTraderParts one_parts in parts)
			{
				if (null != one_parts)
				{
					if(0 < one_parts.id)
					{
						m_PartsObtainList.Add(TraderInfoExtentions.MakeTraderPartsItemData(one_parts));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the new flag and saves the id through TraderInfoMemorizer. An index outside the list
	/// throws.
	/// </summary>
	public void MarkPartsListDataAsRead(int list_index)
	{
		TraderPartsItemData tmp_parts_data = m_PartsObtainList[list_index];
		tmp_parts_data.isNew = false;
		m_PartsObtainList[list_index] = tmp_parts_data;

		// データ側にリストチェック通過を更新する.
		TraderInfoMemorizer.AddPartsList(tmp_parts_data.partsInfo.id);
	}
	
	public void MarkAllPartsListDataAsRead()
	{
		for (int i=0; i<m_PartsObtainList.Count; i++)
		{
			MarkPartsListDataAsRead(i);
		}
	}

	/// <summary>
	/// Starts the mode parts.
	/// </summary>
	public void StartModeParts()
	{
		// With an empty list nothing is set up, so the previous delegate and items stay in place.
		if (null != m_PartsObtainList && 0 < m_PartsObtainList.Count)
		{
			OnClickPartsList_cb();
		}
	}

	/// <summary>
	/// Ends the mode ship.
	/// </summary>
	public void EndModeParts()
	{
		// Unlike EndModeShip, this does not clear items or hide the scroll bar.
		m_scroll_parts_trade.OnDragFinished = null;
		m_scroll_parts_trade.ReplaceDelegate = null;
		m_scroll_parts_trade.GetComponent<UIScrollView>().ResetPosition();
		m_scroll_parts_trade.ScrollBar.value = 0F;
	}

	/// <summary>
	/// Raises the click item obtain button callback event.
	/// </summary>
	/// <param name="list_idx">idx用のlist index.</param>
	public void OnClickItemBtn_cb(int list_idx, int parts_id)
	{
		// Both the index bounds and the parts id must still match before the confirm view opens.
		if (null != m_main_view && null != m_PartsObtainList && -1 < list_idx && m_PartsObtainList.Count > list_idx)
		{
			if (null != m_PartsObtainList[list_idx].partsInfo && m_PartsObtainList[list_idx].partsInfo.id == parts_id)
			{
				ToolLog.SetLogAction(LogActionDef.MTRADER_PARTS_SELECT);
				m_main_view.MoveWindowToPartsConfirmMode(m_PartsObtainList[list_idx]);
			}
		}
	}

	/// <summary>
	/// ユーザのPartsを１増やす
	/// </summary>
	public void PlusPartsOwnedNumber(int parts_bid)
	{
		// Every entry with this id is incremented, not only the first. Example: num 2 becomes 3.
		if (null != m_PartsObtainList && 0 < parts_bid)
		{
			for (int i=0; i<m_PartsObtainList.Count; i++)
			{
				if (null != m_PartsObtainList[i].partsInfo)
				{
					if (m_PartsObtainList[i].partsInfo.id == parts_bid)
					{
						TraderPartsItemData tmp_info = m_PartsObtainList[i];
						tmp_info.partsInfo.num++;
						m_PartsObtainList[i] = tmp_info;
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
		// Unlike the ship panel, this has no tab check. It disables trade colliders whenever the
		// grid exists.
		if(null != m_scroll_parts_trade && null != m_scroll_parts_trade.Grid)
		{
			int nChildCount = m_scroll_parts_trade.Grid.transform.childCount;
			Transform one_trans = null;
			for(int i=nChildCount-1; 0 <= i; i--)
			{
				one_trans = m_scroll_parts_trade.Grid.transform.GetChild(i);
				TraderPartsItem one_object = one_trans.GetComponent<TraderPartsItem>();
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
	public void UpdatePartsNewInfo()
	{
		if (null != m_PartsObtainList)
		{
			for (int i=0; i<m_PartsObtainList.Count; i++)
			{
				TraderPartsItemData tmp_parts_data = m_PartsObtainList[i];
				tmp_parts_data.isDispNew = m_PartsObtainList[i].isNew;
				m_PartsObtainList[i] = tmp_parts_data;
			}
		}
	}
	#endregion

	#region プライベートメソッド
	
	/// <summary>
	/// Raises the click tab obtain call back event.
	/// </summary>
	/// <param name="tab_btn_obj">Tab button object.</param>
	void OnClickPartsList_cb(GameObject tab_btn_obj = null)
	{
		// The delegate is set before ClearItem and StartLoad so that newly built rows are filled
		// through it.
		m_scroll_parts_trade.ReplaceDelegate = (prev, next, go) =>
		{
			if(null != m_PartsObtainList)
			{
				TraderPartsItem one_object = go.GetComponent<TraderPartsItem>();
				if(null != one_object && next < m_PartsObtainList.Count)
				{
					ObjectParameterMemorizer.SetMemo(ref go, next);
					one_object.Init(m_PartsObtainList[next], OnClickItemBtn_cb);
				}
			}
			// 技巧派のガードのため残す
			MarkAllPartsListDataAsRead();
		};
		
		m_scroll_parts_trade.ClearItem();
		
		// リストがあるか確認
		if( null != m_PartsObtainList && 0 < m_PartsObtainList.Count )
		{
			m_scroll_parts_trade.StartLoad(m_PartsObtainList.Count);
			// 記憶しているところまで移動しとく.
			m_scroll_parts_trade.MoveRelative(m_s_pos_parts);
			m_scroll_parts_trade.OnDragFinished = delegate(){
				m_s_pos_parts = m_scroll_parts_trade.GetScrollPosi();
			};
		}
	}
	
	/// <summary>
	/// 現在表示中のアイテムのボタンを有効にする(詐欺が多かったので技巧派の一時的防止策)
	/// </summary>
	private void RefreshViewableListItem()
	{
		if(null != m_scroll_parts_trade && null != m_scroll_parts_trade.Grid)
		{
			int nChildCount = m_scroll_parts_trade.Grid.transform.childCount;
			int list_index = -1;
			Transform one_trans = null;
			for(int i=nChildCount-1; 0 <= i; i--)
			{
				// listインデックスを取得
				one_trans = m_scroll_parts_trade.Grid.transform.GetChild(i);
				list_index = ObjectParameterMemorizer.GetMemo(one_trans.gameObject);
				// The memo index must lie within the current list, or the row is left unchanged.
				if( -1 < list_index && list_index < m_PartsObtainList.Count )
				{
					TraderPartsItem one_object = one_trans.GetComponent<TraderPartsItem>();
					if(null != one_object)
					{
						one_object.Init(m_PartsObtainList[list_index], OnClickItemBtn_cb);
					}
				}
			}
		}
	}
	#endregion
}

/// <summary>
/// 交易情報を記憶する/取得するclass
/// </summary>
public class TraderInfoMemorizer
{
	/// <summary>
	/// シングルトン用.
	/// </summary>
	public static TraderInfoMemorizer m_instance = null;

	#region プロパティ
	/// <summary>
	/// 記憶されているパーツ数
	/// </summary>
	public static int PartsMemorized()
	{
		// Each accessor calls CheckInstance, which creates the singleton on first use and loads
		// the saved part and ship lists.
		if(CheckInstance()) return m_instance.m_parts_bid_list.Count;
		return 0;
	}

	/// <summary>
	/// 記憶されている強化パーツ数
	/// </summary>
	public static int VPartsMemorized()
	{
		// The vparts list is never loaded by CheckInstance, so this stays 0 unless entries are
		// added at runtime.
		if(CheckInstance()) return m_instance.m_vparts_bid_list.Count;
		return 0;
	}

	/// <summary>
	/// 記憶されているシップ数
	/// </summary>
	public static int ShipMemorized()
	{
		if(CheckInstance()) return m_instance.m_ship_bid_list.Count;
		return 0;
	}

	/// <summary>
	/// 指定したパーツがNewかどうか
	/// </summary>
	/// <returns><c>true</c>, if parts was newed, <c>false</c> otherwise.</returns>
	/// <param name="parts_bid">Parts bid.</param>
	public static bool IsPartsNew(int parts_bid)
	{
		// An id counts as new when it is absent from the saved list.
		if(CheckInstance()) return !m_instance.IsIdInPartsList(parts_bid);
		return true;
	}

	/// <summary>
	/// 指定したシップがNewかどうか
	/// </summary>
	/// <returns><c>true</c>, if ship was newed, <c>false</c> otherwise.</returns>
	/// <param name="ship_bid">Ship bid.</param>
	public static bool IsShipNew(int ship_bid)
	{
		if(CheckInstance()) return !m_instance.IsIdInShipList(ship_bid);
		return true;
	}
	#endregion

	#region インスタンスメソッド
	/// <summary>
	/// パーツリストに追加する
	/// </summary>
	/// <param name="bid">Bid.</param>
	public static bool AddPartsList(int bid)
	{
		// Ids of 0 or below and duplicates are rejected. The whole list is saved on every
		// successful add, and the call returns true only then.
		if( 0 < bid )
		{
			if( CheckInstance() )
			{
				if(!m_instance.IsIdInPartsList(bid))
				{
					m_instance.m_parts_bid_list.Add(bid);
					m_instance.SaveLocalPartsList();
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// シップリストに追加する
	/// </summary>
	/// <param name="bid">Bid.</param>
	public static bool AddShipList(int bid)
	{
		if( 0 < bid )
		{
			if( CheckInstance() )
			{
				if(!m_instance.IsIdInShipList(bid))
				{
					m_instance.m_ship_bid_list.Add(bid);
					m_instance.SaveLocalShipList();
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// パーツリストから削除する
	/// </summary>
	/// <param name="bid">Bid.</param>
	public static bool DeletePartsFromList(int bid)
	{
		if( 0 < bid )
		{
			if( CheckInstance() )
			{
				// Only the first occurrence is removed. The load and add paths keep ids unique, so
				// one is enough.
				int nSearch = m_instance.SearchIdInPartsList(bid);
				if(-1 < nSearch)
				{
					m_instance.m_parts_bid_list.RemoveAt(nSearch);
					m_instance.SaveLocalPartsList();
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// シップリストから削除する
	/// </summary>
	/// <param name="bid">Bid.</param>
	public static bool DeleteShipFromList(int bid)
	{
		if( 0 < bid )
		{
			if( CheckInstance() )
			{
				int nSearch = m_instance.SearchIdInShipList(bid);
				if(-1 < nSearch)
				{
					m_instance.m_ship_bid_list.RemoveAt(nSearch);
					m_instance.SaveLocalShipList();
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 強化パーツのリスト更新終了時刻を保存する
	/// </summary>
	public static void SaveUnixTimeUpdateVPartsList(long unixtime)
	{
		vpartsUpdateTime = unixtime;
		SystemFunction.SaveLocalString(m_vparts_update_time, vpartsUpdateTime.ToString());
	}

	/// <summary>
	/// 強化パーツのリスト終了時刻を取得する
	/// </summary>
	/// <returns>The unix timeupdate v parts list.</returns>
	public static long LoadUnixTimeUpdateVPartsList()
	{
		// A value of 0 means not loaded, and the stored string is read once. A stored value of 0
		// or an unparsable one leaves this at 0, so the read is repeated on each call.
		if(0 == vpartsUpdateTime)
		{
		string load_str = SystemFunction.LoadLocalString(m_vparts_update_time, string.Empty);
		if( !string.IsNullOrEmpty(load_str) )
		{
			long.TryParse(load_str, out vpartsUpdateTime);
		}
		}
		return vpartsUpdateTime;
	}
	#endregion

	#region 強化パーツリスト更新時刻
	/// <summary>
	/// 強化パーツリスト更新時刻
	/// </summary>
	public static long vpartsUpdateTime = 0L;
	#endregion

	#region スタート 共通プライベートメソッド
	private static bool CheckInstance()
	{
		if( null == m_instance )
		{
			// Loading happens right after construction, so no list is used before its saved ids
			// are read.
			m_instance = new TraderInfoMemorizer();
			m_instance.LoadLocalPartsList();
			m_instance.LoadLocalShipList();
		}
		return !(null == m_instance);
	}
	
	/// <summary>
	/// 保存してあるパーツリストを変数に取り込む.
	/// </summary>
	private void LoadLocalPartsList()
	{
		LoadLocalList(ref m_parts_bid_list, m_parts_list_save_name);
	}
	
	/// <summary>
	/// 保存してある強化パーツリストを変数に取り込む.
	/// </summary>
	private void LoadLocalVPartsList()
	{
		LoadLocalList(ref m_vparts_bid_list, m_vparts_list_save_name);
	}
	
	/// <summary>
	/// 保存してあるシップリストを変数に取り込む.
	/// </summary>
	private void LoadLocalShipList()
	{
		LoadLocalList(ref m_ship_bid_list, m_ship_list_save_name);
	}
	
	/// <summary>
	/// 現在のパーツリストを保存する.
	/// </summary>
	private void SaveLocalPartsList()
	{
		SaveLocalList(m_parts_bid_list, m_parts_list_save_name);
	}
	
	/// <summary>
	/// 現在の強化パーツリストを保存する.
	/// </summary>
	private void SaveLocalVPartsList()
	{
		SaveLocalList(m_vparts_bid_list, m_vparts_list_save_name);
	}

	/// <summary>
	/// 現在のシップリストを保存する.
	/// </summary>
	private void SaveLocalShipList()
	{
		SaveLocalList(m_ship_bid_list, m_ship_list_save_name);
	}

	/// <summary>
	/// 引数のIDがパーツリストに存在するか.
	/// </summary>
	/// <returns><c>true</c>, if id in parts list was ised, <c>false</c> otherwise.</returns>
	/// <param name="bid">Bid.</param>
	private bool IsIdInPartsList(int bid)
	{
		return (-1 < SearchIdInPartsList(bid));
	}

	/// <summary>
	/// 引数のIDがシップリストに存在するか.
	/// </summary>
	/// <returns><c>true</c>, if id in ship list was ised, <c>false</c> otherwise.</returns>
	/// <param name="bid">Bid.</param>
	private bool IsIdInShipList(int bid)
	{
		return (-1 < SearchIdInShipList(bid));
	}

	/// <summary>
	/// パーツリストに含まれているidをサーチする
	/// </summary>
	/// <returns>The id in list.</returns>
	/// <param name="bid">Bid.</param>
	private int SearchIdInPartsList(int bid)
	{
		return SearchIdInList(bid, m_parts_bid_list);
	}

	/// <summary>
	/// 強化パーツリストに含まれているidをサーチする
	/// </summary>
	/// <returns>The id in list.</returns>
	/// <param name="bid">Bid.</param>
	private int SearchIdInVPartsList(int bid)
	{
		return SearchIdInList(bid, m_vparts_bid_list);
	}

	/// <summary>
	/// シップリストに含まれているidをサーチする
	/// </summary>
	/// <returns>The id in list.</returns>
	/// <param name="bid">Bid.</param>
	private int SearchIdInShipList(int bid)
	{
		return SearchIdInList(bid, m_ship_bid_list);
	}

	/// <summary>
	/// 指定したセーブデータ名のbid:bid:bid...をリストに変換する.
	/// </summary>
	/// <param name="load_to_list">Load to list.</param>
	/// <param name="load_data_name">Load data name.</param>
	private void LoadLocalList(ref List<int> load_to_list, string load_data_name)
	{
		string load_str = SystemFunction.LoadLocalString(load_data_name, string.Empty);
		// Ids are saved as colon-joined text, for example "12:7:30". An empty save gives one empty
		// piece, which is skipped.
		string[] tmp_str = load_str.Split(':');  // :を区切り文字として分割
		int id = -1;
		if (null != tmp_str)
		{
			foreach (string one in tmp_str)
			{
				if (null != one && one.Length > 0)
				{
					id = -1;
					// A TryParse failure sets id to 0. Since 0 passes the check below, a malformed
					// piece is stored as 0. Duplicates are dropped.
					int.TryParse(one, out id);
					if (-1 < id && SearchIdInList(id,load_to_list) < 0)
					{
						load_to_list.Add(id);
					}
				}
			}
		}
	}

	/// <summary>
	/// 指定したリストをセーブデータ名のbid:bid:bid...に変換して保存する
	/// </summary>
	/// <param name="list_to_save">List to save.</param>
	/// <param name="save_data_name">Save data name.</param>
	private void SaveLocalList(List<int> list_to_save, string save_data_name)
	{
		if (null != list_to_save)
		{
			// Example: the list [12, 7] is saved as "12:7". An empty list saves an empty string,
			// which clears the stored ids.
			string save_str = string.Empty;
			if(0 < list_to_save.Count)
			{
				save_str = list_to_save[0].ToString();
			}
			
			for (int i=1; i<list_to_save.Count; i++)
			{
				save_str = save_str + ":" + list_to_save[i].ToString();
			}
			
			SystemFunction.SaveLocalString(save_data_name, save_str);
		}
	}
	
	private int SearchIdInList(int bid, List<int> search_list)
	{
		if (null != search_list)
		{
			for (int i=0; i<search_list.Count; i++)
			{
				if (bid == search_list[i])
				{
					return i;
				}
			}
		}
		// -1 means not found. Callers test with -1 < result.
		return -1;
	}
	#endregion
	
	#region 関数
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	#endregion
	
	#region 変数
	#region 新規入手よう管理リスト
	private const string m_parts_list_save_name = "TRADER_INFO_MEMO_LIST_PARTS_BID";
	private const string m_ship_list_save_name = "TRADER_INFO_MEMO_LIST_SHIP_BID";
	private const string m_vparts_list_save_name = "TRADER_INFO_MEMO_LIST_VPARTS_BID";
	private const string m_vparts_update_time = "TRADER_INFO_MEMO_VPARTS_UPDATE";
	public List<int> m_parts_bid_list = new List<int>();
	public List<int> m_vparts_bid_list = new List<int>();
	public List<int> m_ship_bid_list = new List<int>();
	#endregion
	#endregion
}

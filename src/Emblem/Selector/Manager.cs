/*
 * Emblem selector window: it lists the player's emblems in rows of three, can filter by category
 * and sort by update time or rarity, and reports the chosen emblem when it closes. Setup builds
 * m_originList once from the server response, then derives the filtered and sorted
 * m_emblemInfoList that the scroll panel shows. The scroll panel asks for each row through
 * ReplaceContainerDelegate, which hands three consecutive entries to a Container.Controller. The
 * choice is held in m_useEmblemUniqueNo. On close, the server is sent a set request only if the
 * chosen emblem differs from the one equipped at open, and the caller's callback runs after that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Emblem.Selector.Container;
using Emblem.Selector.Detail;
using Emblem.Selector.Filter;
using Emblem.Selector.Sort;

namespace Emblem.Selector {
public class Manager : MonoBehaviour
{
	private const string path = "Assets/Design/MenuUI/MenuFlow/Friend/FriendTabBar/Prefab/panel_emblem.prefab";
	private const string group = "Emblem";
	private const string layer = "ui_object";
	/// <summary>
	/// Row width; CreateList's line count, ReplaceContainerDelegate's indexing and the
	/// three-argument Controller.Setup all depend on it.
	/// </summary>
	private const int	MAX_PER_LINE = 3;			//!< 横のエンブレム数

	/// <summary>
	/// The open selector; Setup does nothing while it is set, and Clear resets it.
	/// </summary>
	private static Manager m_instance = null;

	[SerializeField]
	private WindowBase m_winBase;
	[SerializeField]
	private NGUIScrollPanel m_scrollPanel;
	[SerializeField]
	private Controller m_nowEmblem;
	[SerializeField]
	private UIEventListener m_btnSort;
	[SerializeField]
	private UILabel m_labelSort;
	[SerializeField]
	private UIEventListener m_btnFilter;
	[SerializeField]
	private UILabel m_labelFilter;
	[SerializeField]
	private UILabel m_openNum;

	private GameEmblemListResponse m_listResponse;
	private Action<EmblemInfo> m_onClosed;
	private Connect m_connector = new Connect();
	/// <summary>
	/// -1 means nothing is chosen, in which case the close handler passes null to the caller.
	/// </summary>
	private int m_useEmblemUniqueNo = -1;
	/// <summary>
	/// Id of the emblem equipped when the window opened; at close it decides whether a set request
	/// is needed.
	/// </summary>
	private int m_openEmblemId;

	///<ソート・フィルター関連
	private SortAndFilterDef.EmblemSortType   m_currentSortType   = SortAndFilterDef.EmblemSortType.NONE;
	private SortAndFilterDef.EmblemFilterType m_currentFilterType = SortAndFilterDef.EmblemFilterType.NONE;
	private List<EmblemInfo> m_originList;
	private List<EmblemInfo> m_emblemInfoList;//ソート・フィルター後
	//>

	private bool m_isNewEmblem = false;
	/**
		@brief セットアップ
	*/
	public static void Setup(GameEmblemListResponse res_, System.Action<EmblemInfo> onClosed_ = null)
	{
		if (m_instance != null) {
			return ;
		}

		GameObject obj = UIManager.InstantiatePanel(path, Manager.group);
		obj.name = obj.name;

		obj.SetLayerRecrusively(LayerMask.NameToLayer(layer));

		m_instance = obj.GetComponent<Manager>();
		if (m_instance != null) {
			m_instance.m_onClosed = onClosed_;
			m_instance.m_listResponse = res_;
			m_instance.m_openEmblemId = m_instance.m_listResponse.eq_id;
			//>Sort,Filter用にListResponseからEmblemInfoをListに新規作成
			//UniqueNumの作成・PriorityでのSortもここで行う
			m_instance.m_originList = new List<EmblemInfo>();
			// uniqueNo is the position in e_list, so it identifies an emblem across filtering and
			// sorting, unlike its position in m_emblemInfoList.
			for (int i = 0; i < m_instance.m_listResponse.e_list.Length; ++i)
			{
				SSvEmblemList emblem	  = m_instance.m_listResponse.e_list[i];
				EmblemInfo    instEmblem  = new EmblemInfo() 
				{ 
					uniqueNo	= i, 
					id			= emblem.e_id, 
					texName		= emblem.img, 
					text		= emblem.e_name, 
					isNew		= emblem.new_flg != 0,
					category	= emblem.category,
					rare		= emblem.rare,
					priority	= emblem.priority,
					update_ts	= emblem.update_ts
				};
				if(instEmblem.isNew == true)
				{
					m_instance.m_isNewEmblem = true;
				}
				m_instance.m_originList.Add(instEmblem);
			}
			// Shows the total number of emblems, before any filter.
			m_instance.m_openNum.text = m_instance.m_originList.Count.ToString();
			
			m_instance.m_currentFilterType = SortAndFilterDef.EmblemFilterType.NONE;
			// Filtering must run first because it creates the m_emblemInfoList that Sorting
			// reorders and SetUseEmblemUniqueNo searches.
			m_instance.Filtering(m_instance.m_currentFilterType);
			m_instance.m_currentSortType = SortAndFilterDef.EmblemSortType.UPDATE;
			m_instance.Sorting(m_instance.m_currentSortType);

			// An eq_id of 0 means nothing is equipped, so nothing is preselected.
			if(m_instance.m_listResponse.eq_id != 0)
			{
				int setUseEmblemUniqueNo = m_instance.m_originList.Find((EmblemInfo t) => { return t.id == m_instance.m_listResponse.eq_id; }).uniqueNo;
				m_instance.SetUseEmblemUniqueNo(setUseEmblemUniqueNo);
			}
			// Setting hooks ReplaceDelegate before CreateList starts loading rows that need it.
			m_instance.Setting();
			m_instance.CreateList();
			//>

			m_instance.m_winBase.ClosedDelegate = (WindowBase self) => {
				if (m_instance.m_useEmblemUniqueNo < 0) {
					if (m_instance.m_onClosed != null) {
						m_instance.m_onClosed(null);
					}

					UIManager.ClearGroup(group);
					return ;				
				}

				EmblemInfo _info = m_instance.m_originList.Find((EmblemInfo t) => { return t.uniqueNo == m_instance.m_useEmblemUniqueNo; });
				// The server is contacted only for a changed emblem; the callback and the group
				// clear wait for its reply and run whatever isSuccess_ is.
				if (_info != null && _info.id != m_instance.m_openEmblemId) {
					//エンブレム変更あり
					m_instance.Connector.RequestGameEmblemSet(_info.id, (bool isSuccess_) => {
						//変更完了後
						if (m_instance.m_onClosed != null) {
							m_instance.m_onClosed(_info);
						}

						UIManager.ClearGroup(group);
					});
				}
				else {
					//エンブレム変更なし
					if (m_instance.m_onClosed != null) {
						m_instance.m_onClosed(_info);
					}

					UIManager.ClearGroup(group);
				}
			};

			if(m_instance.m_isNewEmblem == true)
			{
				CommonDialog.ShowOKDialog(
					Localization.Get("EMBLEM_NEW_CAPTION"),
					Localization.Get("EMBLEM_NEW_MESSAGE"),
					Localization.Get("EMBLEM_NEW_BUTTON")
				);
			}

			m_instance.m_winBase.Open(SECommonDef.WINDOW_OPEN, true);
		}
	}

	public static void Clear()
	{
		if (m_instance == null) {
			return ;
		}

		UIManager.ClearGroup(group);
		m_instance = null;
	}

	/// <summary>
	/// 自分のインスタンスを取得
	/// </summary>
	public static Manager Instance
	{
		get
		{
			return m_instance;
		}
	}

	/// <summary>
	/// 使用するエンブレムのユニークNo
	/// </summary>
	public int UseEmblemUniqueNo
	{
		get
		{
			return m_useEmblemUniqueNo;
		}
	}

	/// <summary>
	/// コネクタ
	/// </summary>
	public Connect Connector
	{
		get
		{
			return m_connector;
		}
	}

	/**
		@brief UI設定
	*/
	private void Setting()
	{
		m_btnSort.onClick = OnClickBtnSort;
		m_btnFilter.onClick = OnClickBtnFilter;
		m_scrollPanel.ReplaceDelegate = ReplaceContainerDelegate;
	}

	/// <summary>
	/// ソートボタンコールバック
	/// </summary>
	private void OnClickBtnSort(GameObject go_)
	{
		// A new sort reorders the current filtered list; the filter stays as it is.
		Sort.EmblemSortWin.Open(m_currentSortType, (SortAndFilterDef.EmblemSortType sort_type)=>{
			m_currentSortType = sort_type;
			ReLoad(sort_type);
		});
	}

	/// <summary>
	/// フィルターボタンコールバック
	/// </summary>
	private void OnClickBtnFilter(GameObject go_)
	{
		// A new filter rebuilds the list from m_originList in response order, so it is sorted
		// again with the current sort type.
		Emblem.Selector.Filter.EmblemFilterWin.Open(m_currentFilterType, (SortAndFilterDef.EmblemFilterType filter_type)=>{
			m_currentFilterType = filter_type;
			Filtering(filter_type);
			ReLoad(m_currentSortType);
		});
	}

	/// <summary>
	/// フィルタリング処理
	/// </summary>
	private void Filtering(SortAndFilterDef.EmblemFilterType filterType_)
	{
		m_emblemInfoList = new List<EmblemInfo>();
		foreach(var originEmblem in m_originList)
		{
			// NONE keeps every emblem; otherwise an emblem is kept when the filter's integer value
			// equals its category, so filter value 2 keeps category 2.
			if(filterType_ == SortAndFilterDef.EmblemFilterType.NONE)
			{
				m_emblemInfoList.Add(originEmblem);
			}
			else if((int)filterType_ == originEmblem.category)
			{
				m_emblemInfoList.Add(originEmblem);
			}
		}
		if(filterType_ != SortAndFilterDef.EmblemFilterType.NONE)
		{
			m_labelFilter.text = SortAndFilterDef.SortAndFilterContext.GetEmblemFilterName(filterType_);
		}
		else
		{
			m_labelFilter.text = "なし";
		}
	}

	/// <summary>
	/// ソート処理
	/// </summary>
	private void Sorting(SortAndFilterDef.EmblemSortType sortType_)
	{
		m_labelSort.text = SortAndFilterDef.SortAndFilterContext.GetEmblemSortName(sortType_);

		switch(sortType_)
		{
			case SortAndFilterDef.EmblemSortType.UPDATE:
				
				// Newest first: if B's update_ts is 200 and A's is 100, the result is 100, so B
				// sorts ahead of A.
				m_emblemInfoList.Sort(
					(EmblemInfo infoA_, EmblemInfo infoB_) => {
						return (int)(infoB_.update_ts - infoA_.update_ts);
					}
				);
				break;
			case SortAndFilterDef.EmblemSortType.RARITY:
				m_emblemInfoList.Sort(
					(EmblemInfo infoA_, EmblemInfo infoB_) => {
						// Highest rarity first, so rare 5 comes before rare 3; any other sort type
						// leaves the filtered order unchanged.
						return infoB_.rare - infoA_.rare;
					}
				);
				break;
		}
	}

	/// <summary>
	/// リロード
	/// </summary>
	private void ReLoad(SortAndFilterDef.EmblemSortType sortType_)
	{
		Sorting(sortType_);
		CreateList();
	}

	/// <summary>
	/// コンテナ作成コールバック
	/// </summary>
	/// <param name="prevIdx_">前のインデックス</param>
	/// <param name="nextIdx_">次のインデックス</param>
	/// <param name="go_"></param>
	private void ReplaceContainerDelegate(int prevIdx_, int nextIdx_, GameObject go_)
	{
		EmblemInfo[]	emblemInfo = new EmblemInfo[MAX_PER_LINE];
		Emblem.Selector.Container.Controller		ctrl = go_.GetComponent<Emblem.Selector.Container.Controller>();
		// The row object's name is its line number, and line n shows entries n*3 to n*3+2; with 7
		// entries, line "2" gets only entry 6, and its two other slots stay null and are hidden.
		int				call = int.Parse(go_.name);
		int				index = call * MAX_PER_LINE;

		for (int i = 0; i < MAX_PER_LINE; ++i)
		{
			int idx = index + i;
			if (idx >= m_emblemInfoList.Count) {
				break;
			}

			emblemInfo[i] = m_emblemInfoList[idx];
		}

		ctrl.Setup(this, emblemInfo[0], emblemInfo[1], emblemInfo[2]);
	}

	/**
		@brief リスト作成
	*/
	private void CreateList()
	{
		m_scrollPanel.ClearItem();
		// Rounds up: 7 entries give 2 full lines plus 1, which makes 3; 6 entries give exactly 2.
		int countLine = m_emblemInfoList.Count / MAX_PER_LINE;
		if (m_emblemInfoList.Count % MAX_PER_LINE != 0) {
			countLine += 1;
		}
		m_scrollPanel.StartLoad(countLine);
	}

	public void SetUseEmblemUniqueNo(int uniqueNo_)
	{
		// 変わったら画像を書き換える
		if (m_useEmblemUniqueNo != uniqueNo_) {
			// This searches the filtered list, so the uniqueNo must be in the current view; the
			// header emblem is redrawn only when the choice changes.
			EmblemInfo info = m_emblemInfoList.Find((EmblemInfo t) => { return t.uniqueNo == uniqueNo_; });
			m_nowEmblem.Setup(info.texName, info.text);
		}
		m_useEmblemUniqueNo = uniqueNo_;
	}
}
}

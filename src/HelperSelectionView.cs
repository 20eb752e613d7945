/*
 * Drives the screen for choosing a helper unit before a quest or a PvP formation battle. Update
 * runs m_proc each frame. Its Func starts as Init, which reads the battle scene message, fills the
 * quest properties and then takes one of three paths: skip selection outright, show a single SP
 * guest entry, or request the helper list and leave a no-op step in place until the response
 * callback clears Func. The callback builds capped member, friend and helper lists, merges them
 * into m_whole_list, filters and sorts it, and reloads the scroll panel. The panel's
 * ReplaceDelegate binds each button to m_whole_list by index, so every change to that list is
 * followed by ClearItem and StartLoad.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class HelperSelectionView : ObjectGroupTransformerBaseView
{
	/// <summary>
	/// Cap on the total number of entries in m_whole_list across members, friends and helpers
	/// combined, not per category; the response callback shows how the categories share it.
	/// </summary>
	private static readonly int WHOLE_LIST_MAX = 20;

	/// <summary>
	/// Display wrapper around one server friend record, turning its integer flags into booleans.
	/// </summary>
	public class Helper_Res_Data
	{
		public bool is_friend;
		public SSvFriendList helper_detail;
		public bool is_member;

		public Helper_Res_Data()
		{
			is_friend = false;
			helper_detail = null;
			is_member = false;
		}

		/// <summary>
		/// Any nonzero is_friend or is_g_member counts as true, so 1 and 2 both give true. The
		/// record is read at once, so _friendList must not be null.
		/// </summary>
		public Helper_Res_Data(SSvFriendList _friendList)
		{
			helper_detail = _friendList;
			if (_friendList.is_friend == 0)
			{
				is_friend = false;
			}
			else
			{
				is_friend = true;
			}

			if (_friendList.is_g_member == 0)
			{
				is_member = false;
			}
			else
			{
				is_member = true;
			}
		}
	}

	/// <summary>
	/// Per-frame step runner called from Update; the step held in Func moves from Init to
	/// WaitHelperListResponse to null as loading progresses.
	/// </summary>
	Procedure m_proc = new Procedure();
	/// <summary>
	/// Fetches the helper list; its m_resGameUserHelp holds the response read by the callback, and
	/// OnDestroy aborts it if it is still connecting.
	/// </summary>
	GameUserHelpConnector m_UpdateConnector = new GameUserHelpConnector();

	// プロトタイプのプロパティ
	public int m_questType = -1;				// 開始したクエストの種類
	/// <summary>
	/// Taken from the stamina of the normal or seiha quest data in Init; left unset when neither
	/// exists.
	/// </summary>
	public int m_questApCost;					// 開始したクエストのAP消費量
	public int m_questCampaignApCost = -1;		// キャンペーンのApCost
	public long m_questCampaignEndTime;			// キャンペーン終了時刻 UTC
	public string m_chapterName = string.Empty;	// 開始したクエストのチャプター名
	public string m_episodeName = string.Empty;	// 開始したクエストのエピソード(クエスト)名
	public string m_geology = string.Empty;		// 開始したクエストのフィールド名
	public string m_stageName = string.Empty;	// 開始したクエストのステージ名

	public NGUIScrollPanel m_panel;

	public UISprite m_TopTypeBtn_Story;	// ストーリー
	public UISprite m_TopTypeBtn_Challenge;	// 挑戦
	public UISprite m_TopTypeBtn_Character;	// キャラクター
	public UISprite m_TopTypeBtn_Event;	// イベント
	
	public UIEventListener m_TopBtn_Back;

	public UIEventListener m_TopBtn_MyPage;

	public UIEventListener m_InfoSwitchBtn;

	[SerializeField]
	private Transform topMenuParent;
	[SerializeField]
	private Transform bottomMenuParent;

	/// <summary> SPガチャメッセージを表示するか </summary>
	public GameObject m_objSPGuest;

    private List<SortAndFilterDef.UnitSortType> currentSortList;

    private List<FilterGroup> currentFilterList;

	private const string HELPER_SEL_SORT_KEY = "helper_sel_sort_key";
	private const string VS_HELPER_SEL_SORT_KEY = "vs_helper_sel_sort_key";
	/// <summary>
	/// Local storage key for the sort order; Start switches it to the VS key in the pvp_formation
	/// scene, so PvP and normal helper sorting are saved separately.
	/// </summary>
	private string saveKey = HELPER_SEL_SORT_KEY;

	/// <summary> SPガチャメッセージテキスト </summary>
	public UILabel m_txtInfo;

	// ソート
	[SerializeField]
	private UIEventListener sortButton;

	// フィルタ
	[SerializeField]
	private UIEventListener filterButton;
	[SerializeField]
	private UILabel sortTxt;
	[SerializeField]
	private UILabel filterTxt;

	public GameObject m_empty_msg;

	// フレンド情報一時保存
	private List<Helper_Res_Data> m_whole_list;
	/// <summary>
	/// Category lists filled alongside m_whole_list in the response callback; filtering rebuilds
	/// m_whole_list from these three. Each holds its own Helper_Res_Data objects wrapping the same
	/// records.
	/// </summary>
	private List<Helper_Res_Data> m_member_list;
	private List<Helper_Res_Data> m_friend_list;
	private List<Helper_Res_Data> m_helper_list;
	// SPガチャガメスト情報
	private SSvUnit m_sp_guest_unit;

	// 初期化完了ステータス
	private bool initialized = false;

	public SSvUnit SpGuestUnit
	{
		get { return m_sp_guest_unit; }
	}

	/// <summary>
	/// Set in Start only when the quest has no seiha data: VS in pvp_formation, Normal otherwise;
	/// with seiha data it keeps its default value.
	/// </summary>
	private StructDefExtentions.SpecificAbilityType specificAbilityType;
	public StructDefExtentions.SpecificAbilityType SpecificAbilityType
	{
		get{ return specificAbilityType; }
	}

	/// <summary>
	/// Static access to the live view; OnDestroy clears it only if it still points at that view, so
	/// a newer instance is not wiped.
	/// </summary>
	private static HelperSelectionView instance;
	public static HelperSelectionView Instance
	{
		get { return instance; }
	}
	public bool IsInitalized
	{
		get { return initialized; }
	}

	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start()
	{
		// Init is run through m_proc from Update rather than directly here, after the rest of
		// Start has wired the buttons and the panel delegate.
		m_proc.Func = Init;

        // The battle message is used here only for quest_id; Init reads it again for everything
        // else.
        SceneMessenger.SCN_MSG_MISSION_BATTLE bat_msg = SceneMessenger.LoadMsgMissionBattle(false);

		FriendButtonForTeamSelect.ResetDispInfoType();

        if (SceneManager.CurrentScene.name == "pvp_formation")
        {
            saveKey = VS_HELPER_SEL_SORT_KEY;
        }

        // Restores the saved sort order, passing LOGIN_HIGH as the default; the filter always
        // starts empty.
        currentSortList = UnitSortWin.Load(saveKey, new SortAndFilterDef.UnitSortType[] { SortAndFilterDef.UnitSortType.LOGIN_HIGH });
        currentFilterList = new List<FilterGroup>();
	    sortTxt.text = SortAndFilterDef.SortAndFilterContext.GetUnitSortName(currentSortList);
        filterTxt.text = SortAndFilterDef.SortAndFilterContext.GetUnitAndHelperFilterName(currentFilterList);

		if (DataContext.GetQuestSeihaBaseData(bat_msg.quest_id) == null)
		{
			specificAbilityType = StructDefExtentions.SpecificAbilityType.Normal;

			if (SceneManager.CurrentScene.name == "pvp_formation")
			{
				specificAbilityType = StructDefExtentions.SpecificAbilityType.VS;
			}
		}

		// The sort window opens with the order reloaded from storage, not currentSortList. On
		// confirm the new order is saved, m_whole_list is sorted in place, and the panel is
		// cleared and reloaded so every button rebinds to its new index.
		sortButton.onClick = (GameObject go) => { UnitSortWin.Open((SceneManager.CurrentScene.name == "pvp_formation") ? DispInfo.DispMode.VS_HELPER : DispInfo.DispMode.NORMAL_HELPER,
		                                                           DispInfo.ShowTarget.UNIT,
		                                                           UnitSortWin.Load(saveKey, new SortAndFilterDef.UnitSortType[]{ SortAndFilterDef.UnitSortType.LOGIN_HIGH }),
		                                                           (changeSort) =>
		                                                           {
                                                                       currentSortList = changeSort;
		                                                               UnitSortWin.Save(saveKey, currentSortList);

				                                                       sortTxt.text = SortAndFilterDef.SortAndFilterContext.GetUnitSortName(changeSort);

                                                                       SortFriendList(currentSortList);
				                                                       
				                                                       m_panel.ClearItem();
                                                                       m_panel.StartLoad(m_whole_list.Count);
			                                                       }); };
		// Filtering rebuilds m_whole_list from the three category lists, which drops the previous
		// order, so the current sort is applied again after it and before the panel reloads.
		filterButton.onClick = (GameObject go) => { UnitFilterWin.Open((SceneManager.CurrentScene.name == "pvp_formation") ? DispInfo.DispMode.VS_HELPER : DispInfo.DispMode.NORMAL_HELPER,
		                                                               DispInfo.ShowTarget.UNIT,
		                                                               currentFilterList,
		                                                               (filterGroupList) =>
		                                                               {
                                                                           currentFilterList = filterGroupList;
                                                                           
                                                                           filterTxt.text = SortAndFilterDef.SortAndFilterContext.GetUnitAndHelperFilterName(filterGroupList);

                                                                           FilterFriendList(filterGroupList);
                                                                           SortFriendList(currentSortList);
                                                                           
                                                                           m_panel.ClearItem();
                                                                           m_panel.StartLoad(m_whole_list.Count);
			                                                           }); };

		m_InfoSwitchBtn.onClick = onClickInfoSwitch;

		// Called by the panel for each item it places, with next as the list index. In SP guest
		// mode the single item gets the guest unit and the delegate removes itself, so it runs
		// once. Otherwise the index is checked against m_whole_list: next 5 with 5 entries leaves
		// the button unbound. The index is recorded on the object either way.
		m_panel.ReplaceDelegate = (prev, next, go) =>
		{
			var helperBtnScpt = go.GetComponent<FriendButtonForTeamSelect>();
			if (helperBtnScpt != null) {
				/************************************************************
				 * スキップ可能なSPガチャが挑戦中なら即ヘルパー選択を省く用
				 ************************************************************/
				if (m_sp_guest_unit != null) {
					// デフォルトのヘルパー設定
					helperBtnScpt.Init(m_sp_guest_unit, this);

					// 一回だけしか事務を呼ばないので…
					m_panel.ReplaceDelegate = null;
				}
				else if (null != m_whole_list && m_whole_list.Count > next) {
					helperBtnScpt.Init(m_whole_list[next], this);
				}

				ObjectParameterMemorizer.SetMemo(ref go, next);
			}
		};

		// The my-page button is hidden by the IsHideMyPage flag, and the back button by
		// IsHideBackPage.
		if (Tutorial.TutorialManager.IsHideMyPage) {
			m_TopBtn_MyPage.gameObject.SetActive(false);
		}
		if (Tutorial.TutorialManager.IsHideBackPage) {
			m_TopBtn_Back.gameObject.SetActive(false);
		}
	}

	protected override void Update()
	{
		// Advances this view's loading step, then the base class's own runner.
		m_proc.Execute();
        this.pro.Execute();
	}

	/***************************************************
	 * ボタンハンドラ
	 ***************************************************/
	public void onClickInfoSwitch(GameObject btn)
	{
		switchAllToNextInfoPlate();
	}

	/// <summary>
	/// Turns off the BoxCollider of the back, my-page, info-switch, sort and filter buttons and of
	/// every direct child of the panel grid, so none of them takes touches; each missing object or
	/// collider is skipped.
	/// </summary>
	public void DisableTouchColliders()
	{
		BoxCollider col = null;
		if (m_TopBtn_Back != null)
		{
			col = m_TopBtn_Back.GetComponent<BoxCollider>();
			if (col != null)
			{
				col.enabled = false;
			}
		}
		if (m_TopBtn_MyPage != null)
		{
			col = m_TopBtn_MyPage.GetComponent<BoxCollider>();
			if (col != null)
			{
				col.enabled = false;
			}
		}
		if (m_InfoSwitchBtn != null)
		{
			col = m_InfoSwitchBtn.GetComponent<BoxCollider>();
			if (col != null)
			{
				col.enabled = false;
			}
		}

		// sort, filter...
		if (sortButton != null)
		{
			col = sortButton.GetComponent<BoxCollider>();
			if (col != null)
			{
				col.enabled = false;
			}
		}
		if (filterButton != null)
		{
			col = filterButton.GetComponent<BoxCollider>();
			if (col != null)
			{
				col.enabled = false;
			}
		}


		// ヘルパー枠ボタン
		if (m_panel != null && m_panel.Grid != null)
		{
			var childCount = m_panel.Grid.transform.childCount;
			Transform tr = null;
			for (int i = (childCount - 1); i >= 0; i--)
			{
				tr = m_panel.Grid.transform.GetChild(i);
				if (tr != null)
				{
					col = tr.GetComponent<BoxCollider>();
					if (col != null)
					{
						col.enabled = false;
					}
				}
			}
		}
	}

	private void resetAllInfoPlate()
	{
		SwitchInfoPlate(true);
	}
	private void switchAllToNextInfoPlate()
	{
		SwitchInfoPlate();
	}

	/// <summary>
	/// Cycles or resets the info shown on every helper button in the grid. The next type is the
	/// current global type plus one, wrapping to Default at Max, or at GuildInfo when an SP guest
	/// is shown, so that mode never reaches GuildInfo or any later value. With is_reset every
	/// button goes back to Default instead.
	/// </summary>
	private void SwitchInfoPlate(bool is_reset = false)
	{
		if (m_panel != null && m_panel.Grid != null)
		{
			FriendButtonForTeamSelect.DispInfoType dispInfoType = FriendButtonForTeamSelect.GetDispInfoType();

			if (!is_reset)
			{
				if (m_sp_guest_unit != null)
				{
					// Example: if the current type is the one just before GuildInfo, adding one
					// reaches GuildInfo and wraps to Default.
					dispInfoType = (FriendButtonForTeamSelect.DispInfoType)(dispInfoType+1);
					if (dispInfoType >= FriendButtonForTeamSelect.DispInfoType.GuildInfo)
					{
						dispInfoType = FriendButtonForTeamSelect.DispInfoType.Default;
					}
				}
				else
				{
					dispInfoType = (FriendButtonForTeamSelect.DispInfoType)(dispInfoType+1);
					if (dispInfoType >= FriendButtonForTeamSelect.DispInfoType.Max)
					{
						dispInfoType = FriendButtonForTeamSelect.DispInfoType.Default;
					}
				}
			}

			// Only buttons currently in the grid are touched.
			var childCount = m_panel.Grid.transform.childCount;
			Transform tr = null;
			for (int i = (childCount - 1); i >= 0; i--)
			{
				tr = m_panel.Grid.transform.GetChild(i);
				if (tr != null)
				{
					var helperBtn = tr.GetComponent<FriendButtonForTeamSelect>();
					if (helperBtn != null)
					{
						if (is_reset)
						{
							helperBtn.ChangeDispInfoType(FriendButtonForTeamSelect.DispInfoType.Default, true);
						}
						else
						{
							helperBtn.ChangeDispInfoType(dispInfoType, true);
						}
					}
				}
			}
		}
	}

	// 現在のソート条件を読み込む
    private SortAndFilterDef.UnitSortType LoadSortType(string key, SortAndFilterDef.UnitSortType defaultSort)
    {
        // Single-value variant that stores the sort as an int under key; Start and the sort button
        // use UnitSortWin's list-based storage instead.
        return (SortAndFilterDef.UnitSortType)SystemFunction.LoadLocalInt(key, (int)defaultSort);
	}

	// 現在のソート条件を保存する
    private void SaveSortType(string key, SortAndFilterDef.UnitSortType sort)
	{
        SystemFunction.SaveLocalInt(key, (int)sort);
	}

	/// <summary>
	/// Aborts a helper-list request still in flight and releases the static instance if it is this
	/// view.
	/// </summary>
	protected override void OnDestroy()
	{
		if (m_UpdateConnector != null)
		{
			if (m_UpdateConnector.IsConnecting ) m_UpdateConnector.Abort();
		}
		if (instance == this)
			instance = null;
	}

	/// <summary>
	/// Highlights the top tab for current_mode and disables the rest: 1 story, 2 challenge, 3
	/// character, and 4 to 12 or 14 to 16 event. The matching tab gets the _add sprite and stays
	/// clickable; the others lose their collider and show Disabled. A value such as -1 or 13
	/// matches none, so every tab is disabled. Each present tab must carry a UIButton and a
	/// BoxCollider.
	/// </summary>
	protected void SetTopTypeBtn(int current_mode)
	{
		bool is_enabled = false;
		bool is_btn_enabled = false;
		// ストーリー
		if (m_TopTypeBtn_Story != null)
		{
			is_enabled = (current_mode == 1);
			is_btn_enabled = is_enabled;
			m_TopTypeBtn_Story.GetComponent<UIButton>().normalSprite = (is_enabled) ? "cmnframe_btn_quest_story_add" : "cmnframe_btn_quest_story";
            m_TopTypeBtn_Story.spriteName = (is_enabled) ? "cmnframe_btn_quest_story_add" : "cmnframe_btn_quest_story";
			m_TopTypeBtn_Story.GetComponent<BoxCollider>().enabled = is_btn_enabled;
            m_TopTypeBtn_Story.GetComponent<UIButton>().state = is_btn_enabled ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
		}
		// 挑戦
		if (m_TopTypeBtn_Challenge != null)
		{
			is_enabled = (current_mode == 2);
			is_btn_enabled = is_enabled;
			m_TopTypeBtn_Challenge.GetComponent<UIButton>().normalSprite = (is_enabled) ? "cmnframe_btn_quest_challenge_add" : "cmnframe_btn_quest_challenge";
            m_TopTypeBtn_Challenge.spriteName = (is_enabled) ? "cmnframe_btn_quest_challenge_add" : "cmnframe_btn_quest_challenge";
			m_TopTypeBtn_Challenge.GetComponent<BoxCollider>().enabled = is_btn_enabled;
            m_TopTypeBtn_Challenge.GetComponent<UIButton>().state = is_btn_enabled ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
		}
		// キャラクター
		if (m_TopTypeBtn_Character != null)
		{
			is_enabled = (current_mode == 3);
			is_btn_enabled = is_enabled;
			m_TopTypeBtn_Character.GetComponent<UIButton>().normalSprite = (is_enabled) ? "cmnframe_btn_quest_character_add" : "cmnframe_btn_quest_character";
            m_TopTypeBtn_Character.spriteName = (is_enabled) ? "cmnframe_btn_quest_character_add" : "cmnframe_btn_quest_character";
			m_TopTypeBtn_Character.GetComponent<BoxCollider>().enabled = is_btn_enabled;
            m_TopTypeBtn_Character.GetComponent<UIButton>().state = is_btn_enabled ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
		}
		// イベント
		if (m_TopTypeBtn_Event != null)
		{
			is_enabled = (   current_mode == 4
						  || current_mode == 5
						  || current_mode == 6
						  || current_mode == 7
						  || current_mode == 8
						  || current_mode == 9
						  || current_mode == 10
						  || current_mode == 11
						  || current_mode == 12
						  || current_mode == 15
						  || current_mode == 14
						  || current_mode == 16);
			is_btn_enabled = is_enabled;
			m_TopTypeBtn_Event.GetComponent<UIButton>().normalSprite = (is_enabled) ? "cmnframe_btn_quest_event_add" : "cmnframe_btn_quest_event";
            m_TopTypeBtn_Event.spriteName = (is_enabled) ? "cmnframe_btn_quest_event_add" : "cmnframe_btn_quest_event";
			m_TopTypeBtn_Event.GetComponent<BoxCollider>().enabled = is_btn_enabled;
            m_TopTypeBtn_Event.GetComponent<UIButton>().state = is_btn_enabled ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
		}
	}

	/// <summary>
	/// Shows or hides the no-helpers message; a missing object is ignored.
	/// </summary>
	private void SetEmptyTxtActive(bool isActive)
	{
		if (m_empty_msg != null)
		{
			m_empty_msg.SetActive(isActive);
		}
	}

	// 初期化
	private void Init()
	{
        // Reads the battle scene message again to fill the quest properties and choose which of
        // the three paths loading takes.
        SceneMessenger.SCN_MSG_MISSION_BATTLE bat_msg = SceneMessenger.LoadMsgMissionBattle(false);

		// ボタン背景
		SetTopTypeBtn((bat_msg.quest_id > -1) ? bat_msg.chapter_type : -1);

		// プロパティ設定
		m_questType = bat_msg.chapter_type;
		m_chapterName = bat_msg.chapter_name;
		m_episodeName = bat_msg.quest_name;

		m_questCampaignApCost = bat_msg.campaign_ap;
		m_questCampaignEndTime = bat_msg.campaign_end_time;

		// Cost and stage names come from normal quest data first, with seiha data as the fallback;
		// seiha quests take the field name from map rather than from the stage type.
		if (bat_msg.quest_id > -1)
		{
			SSvQuestBaseData qbase = DataContext.GetQuestBaseData(bat_msg.quest_id);

			if (qbase != null)
			{
				m_questApCost = qbase.stamina;

				if (qbase.stage_id > 0)
				{
					SSvStageBaseData sbase = DataContext.GetStageBaseData(qbase.stage_id);

					if (sbase != null)
					{
						m_geology = DataContext.GetFieldTypeName(sbase.type);
						m_stageName = sbase.name;
					}
				}
			}
			else
			{
				SSvQuestSeihaBaseData seihabase = DataContext.GetQuestSeihaBaseData(bat_msg.quest_id);

				if (seihabase != null)
				{
					m_questApCost = seihabase.stamina;

					if (seihabase.stage_id > 0)
					{
						SSvStageBaseData sbase = DataContext.GetStageBaseData(seihabase.stage_id);

						if (sbase != null)
						{
							m_geology = DataContext.GetFieldTypeName(seihabase.map);
							m_stageName = sbase.name;
						}
					}
				}
			}
		}

		SSvSpGuestBaseData sp_guest = null;
        // An sp_guest of 99 skips helper selection entirely: sort and filter are hidden, the view
        // hands off at once, and loading ends without a server request.
        if (bat_msg.sp_guest == 99)
        {
            sortButton.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
            filterButton.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
            SkipHelperSelection();
            m_proc.Func = null;
            initialized = true;
            return;
        }
        else if (bat_msg.sp_guest > 0)
        {
            // Any other positive value is an SP guest id; the unit is built only if that data
            // exists, so a missing entry falls through to the normal request path.
            sp_guest = DataContext.GetSpGuestBaseData(bat_msg.sp_guest);
        }
        m_sp_guest_unit = null;
        if (sp_guest != null)
        {
            m_sp_guest_unit = StructDefExtentions.GetSpGuestUnit(sp_guest);
        }

        // Sort and filter are shown only when there is no SP guest unit.
        sortButton.GetComponent<NGUIWidgetSwitch>().SetActive((null == m_sp_guest_unit), false);
        filterButton.GetComponent<NGUIWidgetSwitch>().SetActive((null == m_sp_guest_unit), false);

		// SPガチャの絞りこみがあるばあい
        if (m_sp_guest_unit != null)
        {
			// SP guest mode shows exactly one panel item, which ReplaceDelegate fills with the
			// guest unit, and loading ends without a server request.
			m_whole_list = new List<Helper_Res_Data>();
			m_friend_list = new List<Helper_Res_Data>();
			m_helper_list = new List<Helper_Res_Data>();

	        m_panel.ClearItem();
	        m_panel.StartLoad(1);
			
			m_objSPGuest.SetActive(true);

			m_txtInfo.text = Localization.Get("HELPER_SELECT_HELP_INFO_SP_GUEST");

			MoveWindowIn(false, null);

			m_proc.Func = null;
			initialized = true;
		}
		// 絞り込みがなければFG通信
		else
        {
			m_objSPGuest.SetActive(false);
			
			m_txtInfo.text = Localization.Get("HELPER_SELECT_HELP_INFO");

			// Normal path: requests helpers for this quest. WaitHelperListResponse is a no-op step
			// that keeps m_proc busy until the callback sets Func to null.
			m_UpdateConnector.RequestGameUserHelp(bat_msg.quest_id, callback_WaitRequestGameUserHelp);

			m_proc.Func = WaitHelperListResponse;
		}
	}
	private void WaitHelperListResponse()
	{
	}

	/// <summary>
	/// Sorts m_whole_list by the current order when it has entries; the response callback calls it
	/// before filtering.
	/// </summary>
	private void InitHelperBtnItems()
	{
		if (m_whole_list.Count < 1)
		{
			return;
		}

		Vector3 pos = new Vector3(0.0f, m_panel.transform.localPosition.y, 0.0f);
		SortFriendList(currentSortList);
	}

	/// <summary>
	/// Merges members, friends and helpers in that order and filters them as one list; for example,
	/// 5 members, 10 friends and 5 helpers give 20 candidates. The empty message shows when the
	/// result is null or empty, so a filter that matches nothing shows it.
	/// </summary>
	private void FilterFriendList(List<FilterGroup> typeList)
	{
		var tempList = new List<Helper_Res_Data>();
		tempList.AddRange(m_member_list);
		tempList.AddRange(m_friend_list);
		tempList.AddRange(m_helper_list);
		m_whole_list = CardListUtil.Filter(DispInfo.ShowTarget.ALL, tempList, typeList, CardUtilData.HelperResConverter);

		var isExist = (null != m_whole_list);
		if (isExist) isExist = (m_whole_list.Count > 0);
		SetEmptyTxtActive(!isExist);
	}

    /// <summary>
    /// Sorts m_whole_list in place; a null list becomes empty, and an empty list is left as it is.
    /// </summary>
    private void SortFriendList(List<SortAndFilterDef.UnitSortType> typeList)
	{
		if(m_whole_list==null)
			m_whole_list = new List<Helper_Res_Data>();
		if (m_whole_list.Count < 1)
		{
			return;
		}

		CardListUtil.Sort(m_whole_list, typeList, CardUtilData.HelperResConverter);
	}

	private void WaitTouchHelperBtn()
	{
	}

	// ヘルパー選択をスキップ
	private void SkipHelperSelection()
	{
        // In PvP the formation is told that selection ended with no helper, and this view is
        // removed. Otherwise a temporary button object, parented to this view, opens team
        // selection directly.
        if (SceneManager.CurrentScene.name == "pvp_formation")
        {
            PvpFormationMain.Instance.EndHelperSelection(null, null);
            UIManager.RemoveUIObject(this.gameObject);
            return;
        }

		GameObject tmp = new GameObject();
		var dummyBtn = tmp.AddComponent<FriendButtonForTeamSelect>();
		dummyBtn.transform.parent = this.transform;
		dummyBtn.OpenTeamSelectWindowDirectly(this);
	}

	/// <summary>
	/// Response handler for the helper request. On success it builds m_whole_list newest-first per
	/// category under the shared WHOLE_LIST_MAX cap, then filters, sorts and reloads the panel and
	/// slides the window in; if no entry results, selection is skipped. On failure nothing is
	/// built, initialized stays unchanged and only the step is cleared.
	/// </summary>
	private void callback_WaitRequestGameUserHelp(bool success)
	{
		if (success)
		{
			initialized = true;
			bool is_to_skip = true;

			// 成功していて
			if (m_UpdateConnector.m_resGameUserHelp != null)
			{
				int member_list_length = m_UpdateConnector.m_resGameUserHelp.member_list != null ? m_UpdateConnector.m_resGameUserHelp.member_list.Length : 0;
				// ヘルパーフレンド一覧の数が存在するとき
				if ((member_list_length + m_UpdateConnector.m_resGameUserHelp.friend_list.Length + m_UpdateConnector.m_resGameUserHelp.helper_list.Length) > 0)
				{
					// 初期化
					m_whole_list = new List<Helper_Res_Data>();
					m_member_list = new List<Helper_Res_Data>();
					m_friend_list = new List<Helper_Res_Data>();
					m_helper_list = new List<Helper_Res_Data>();

					// 所属メンバー 20まで
					var memberList = new List<SSvFriendList>();
					if (m_UpdateConnector.m_resGameUserHelp.member_list != null && m_UpdateConnector.m_resGameUserHelp.member_list.Length > 0)
					{
						memberList.AddRange(m_UpdateConnector.m_resGameUserHelp.member_list);
						// Newest lasttime first, so the most recently active members are kept when
						// the cap cuts the list.
						memberList.Sort((x, y) => (int)(y.lasttime - x.lasttime));
						for (int i = 0; i < memberList.Count; i++)
						{
							if (memberList[i] != null)
							{
								m_whole_list.Add(new Helper_Res_Data(memberList[i]));	// 20まで
								m_member_list.Add(new Helper_Res_Data(memberList[i]));	// 20まで
								// This loop checks the cap after adding and the later loops check
								// before adding; both keep the total at 20. Example: 25 members
								// fill all 20 slots and add no friends or helpers, while 3 members
								// leave 17 slots for friends.
								if (m_whole_list.Count >= WHOLE_LIST_MAX)
								{
									break;
								}
							}
						}
					}

					// フレンド / 最大20人までm_friend_listに参照を格納しておく
					var friendList = new List<SSvFriendList>();
					if (m_UpdateConnector.m_resGameUserHelp.friend_list != null && m_UpdateConnector.m_resGameUserHelp.friend_list.Length > 0)
					{
						friendList.AddRange(m_UpdateConnector.m_resGameUserHelp.friend_list);
						friendList.Sort((x, y) => (int)(y.lasttime - x.lasttime));
						for (int i = 0; i < friendList.Count; i++)
						{
							if (m_whole_list.Count >= WHOLE_LIST_MAX)
							{
								break;
							}
							if (friendList[i] != null)
							{
								m_whole_list.Add(new Helper_Res_Data(friendList[i]));	// 20まで
								m_friend_list.Add(new Helper_Res_Data(friendList[i]));	// 20まで
							}
						}
					}

					// ヘルパー / フレンド以外 / 最大20人まで
					var helperList = new List<SSvFriendList>();
					if (m_UpdateConnector.m_resGameUserHelp.helper_list != null && m_UpdateConnector.m_resGameUserHelp.helper_list.Length > 0)
					{
						helperList.AddRange(m_UpdateConnector.m_resGameUserHelp.helper_list);
						helperList.Sort((x, y) => (int)(y.lasttime - x.lasttime));
						for (int i = 0; i < helperList.Count; i++)
						{
							if (m_whole_list.Count >= WHOLE_LIST_MAX)
							{
								break;
							}
							if (m_UpdateConnector.m_resGameUserHelp.helper_list[i] != null)
							{
								m_whole_list.Add(new Helper_Res_Data(helperList[i]));	// 20まで
								m_helper_list.Add(new Helper_Res_Data(helperList[i]));	// 20まで
							}
						}
					}

					// Sorts once, but FilterFriendList below replaces m_whole_list from the
					// category lists, so the order shown comes from the sort that follows it.
					InitHelperBtnItems();

					// is_to_skip is cleared only here, when at least one entry was collected.
					if (m_whole_list.Count > 0)
					{
						is_to_skip = false;

				        FilterFriendList(currentFilterList);
				        SortFriendList(currentSortList);
						
						// モーダルを出す
						m_panel.ClearItem();
						m_panel.StartLoad(m_whole_list.Count);
					}
				}
			}

			// Skipping covers both a missing response and one with zero entries.
			if (is_to_skip)
			{
				SkipHelperSelection();
			}
			else
			{
				MoveWindowIn(true, null);
			}
		}

		// Ends the wait step whether or not the request succeeded.
		m_proc.Func = null;
	}
}

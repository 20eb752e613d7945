/*
 * Shows a skip-passport window that runs a quest several times in one request, where the player
 * picks the repeat count from a scroll list. Open instantiates the prefab and Init stores the
 * quest data, hides the object and requests the main party, or the quest-specific party when isVs
 * is true; the party callback draws the leader icon, activates the object and opens the
 * WindowBase. Once opened, LoadDrumrollList fills the list, and Update enables the sortie button
 * from the centered container. Sortie checks fever time and stamina, sends the skip request and
 * passes the response to BattleSkipResultManager.
 */
using MissionSelectionDataInfo;
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// バトルスキップウィンドウ
/// </summary>
public class BattleSkipWin : MonoBehaviour
{
	private const string Group = "battle_skip_win";
	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/MissionSelection/Prefab/Window/BattleSkip/panel_skip_passport.prefab";

	[SerializeField]
	WindowBase winBase;
	[SerializeField]
	UIEventListener sortieBtn;
	[SerializeField]
	UILabel ap;
	[SerializeField]
	UILabel apMax;
	[SerializeField]
	UIProgressBar apBar;
	[SerializeField]
	UILabel passPortNum;
	[SerializeField]
	GameObject unitIconPrefab;
	[SerializeField]
	Transform unitIconTrans;
	[SerializeField]
	UILabel apTime;

	[SerializeField]
	NGUIScrollPanel scrollPanel;
	[SerializeField]
	FlexibleCenterOnChild centerOnChild;

	[SerializeField]
	UILabel unitLV;
	[SerializeField]
	UILabel teamNum;
	[SerializeField]
	UILabel teamInfo;

	SSvUnitParty mainParty;
	/// <summary>
	/// Filled only when isVs is true; mainParty is filled otherwise, and ShowResult picks between
	/// them by isVs.
	/// </summary>
	SSvArenaParty mainPartyVs;//AG任意
	NGUIWidgetSwitch sortieEnable;
	private const int MAX_CONTAINER_NUM = 10;
	/// <summary>
	/// Written by Update from the centered list entry, read by QuestPlayStart for the repeat count
	/// and set to null in ShowResult.
	/// </summary>
	static BattleSkipContainer centerObj;

	private MissionSelectionDataInfo.ShowQuestListInfo[] questInfos;
	private bool winOpened;

	private int questAPCost;
	private int questID;
	private int usePassPortNum;

	private long feverEndTime;
	private int feverExtendTime;

	private bool isVs;//任意パーティならtrue

	/// <summary>
	/// Assigned in Init and reset to null in OnDestroy.
	/// </summary>
	private static BattleSkipWin inst;
	public static BattleSkipWin Inst { get { return inst; } }

	BattleSkipConnector connetor = new BattleSkipConnector();
	public class BattleSkipConnector : ConnectBase
	{
		/// <summary>
		/// The callback runs only when the request succeeds and the response has the expected type;
		/// it receives the party whose id equals main_pt, or null when Array.Find finds none.
		/// </summary>
		public void GetUserPartyRequest(Action<SSvUnitParty> onFinish, int partyId = -1)
		{
			Request(GameUserPartyListRequest.Create(partyId), (success, response) =>
			{
				if (success)
				{
					var res = response as GameUserPartyListResponse;
					if (res != null)
					{
						var partys = res.party;
						var mainPartyIndex = res.main_pt;
						var mainParty = Array.Find(partys, t => t.id == mainPartyIndex);

						if (onFinish != null)
						{
							onFinish(mainParty);
						}
					}
				}
			});
		}

		/// <summary>
		/// Same flow as GetUserPartyRequest, but the main party is matched on pt_no instead of id.
		/// </summary>
		public void GetUserPartyVsRequest(int quest_id, Action<SSvArenaParty> onFinish, int partyId = -1)
		{
			Request(GameUserPartyVsListRequest.Create(quest_id, partyId), (success, response) =>
			{
				if (success)
				{
					var res = response as GameUserPartyVsListResponse;
					if (res != null)
					{
						var partys = res.party_own;
						var mainPartyIndex = res.main_pt;
						var mainParty = Array.Find(partys, t => t.pt_no == mainPartyIndex);

						if (onFinish != null)
						{
							onFinish(mainParty);
						}
					}
				}
			});
		}

		public void QuestPlayRequest(int questID, int count, int fe, Action<GameQuestSkipResultResponse> onFinish)
		{
			// Create takes fe before count, the reverse of this method's parameter order.
			Request(GameQuestSkipResultRequest.Create(questID, fe, count), (success, response) =>
			{
				if (success)
				{
					GameQuestSkipResultResponse res = response as GameQuestSkipResultResponse;
					if (res != null)
					{
						if (onFinish != null)
						{
							onFinish(res);
						}
					}
				}
			}, errorMessageHandler: ErrorMessageHandler);
		}

		/// <summary>
		/// For response code 11102 this shows the network error dialog, whose close returns to the
		/// MissionSelection scene, and returns true; any other code returns false.
		/// </summary>
		bool ErrorMessageHandler(ServerWebResponse response)
		{
			if (response.res == 11102)
			{
				NetworkExceptionDialog.Request(
					NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL,
					new ServerWebResponseException(response.exception.Message, response.res),
					() => SceneManager.ReturnToScene(SceneManager.SceneList.MissionSelection),
					null);
				return true;
			}

			return false;
		}
	}

	void Awake()
	{
		// The sortie button starts disabled until Update finds a centered entry.
		sortieEnable = sortieBtn.GetComponent<NGUIWidgetSwitch>();
		sortieEnable.SetActive(false, false);
	}

	private void Update()
	{
		// Polled every frame; the centered object must carry a BattleSkipContainer, and the button
		// is enabled only while that entry does not report PassPortNotEnough.
		if (centerOnChild.CenteredObject != null &&
			sortieEnable != null)
		{
			centerObj = centerOnChild.CenteredObject.GetComponent<BattleSkipContainer>();
			sortieEnable.SetActive(centerObj.PassPortNotEnough == false, false);
		}
	}

	void OnDestroy()
	{
		inst = null;
	}

	public static void Open(int questID, int apCost, long feverEndTime, int feverExtendTime, MissionSelectionDataInfo.ShowQuestListInfo[] questInfos, bool isVs)
	{
		// The window is created under Group so Clear can remove it with ClearGroup.
		var pref = UIManager.InstantiatePanel(PrefabPath, Group);
		var win = pref.GetComponent<BattleSkipWin>();
		win.Init(questID, apCost, feverEndTime, feverExtendTime, questInfos, isVs);
	}

	// スタミナ情報の更新
	public void UpdateApInfo(string time, float apBarValue)
	{
		// 現在スタミナ
		ap.text = UserInfo.Inst.CurrentStamina.ToString();

		// 現在スタミナの色
		ap.color = UserInfo.Inst.CurrentStamina > UserInfo.Inst.MaxStamina ? Color.yellow : Color.white;

		// 最大スタミナ
		apMax.text = UserInfo.Inst.MaxStamina.ToString();

		// バー
		apBar.value = apBarValue;
		// パスポート所持数
		passPortNum.text = UserInfo.Inst.SkipPassPort.ToString();
		// 回復の残り時間
		apTime.text = time;
	}

	private void Init(int questID, int apCost, long feverEndTime, int feverExtendTime, MissionSelectionDataInfo.ShowQuestListInfo[] questInfos, bool isVs)
	{
		inst = this;
		this.questAPCost = apCost;
		this.questID = questID;

		this.feverEndTime = feverEndTime;
		this.feverExtendTime = feverExtendTime;

		this.questInfos = questInfos;
		this.isVs = isVs;
		winOpened = false;

		// The object stays hidden until SetLeaderUnit activates it after the party response
		// arrives.
		gameObject.SetActive(false);

		// LoadDrumrollList runs when the window finishes opening; Clear runs when it closes.
		winBase.OpenedDelegate = LoadDrumrollList;
		winBase.ClosedDelegate = Clear;
		sortieBtn.onClick = QuestPlay;

		UpdateApInfo(TimeUtil.Time2String(UserInfo.Inst.MaxStaminaTime, TimeUtil.TIME_TYPE.MMSS), UserInfo.Inst.StaminaBarValue);

		if (!isVs)
		{
			connetor.GetUserPartyRequest(
					SetMainParty);
		}
		else
		{
			connetor.GetUserPartyVsRequest(questID,
					SetMainParty);
		}
	}

	/// <summary>
	/// The label shows id + 1, so party id 0 is displayed as team 1; the leader is the unit at posi
	/// 1.
	/// </summary>
	void SetMainParty(SSvUnitParty party)
	{
		mainParty = party;
		teamNum.text = string.Format(Localization.Get("BATTLE_SKIP_MAIN_TEAM"), party.id + 1);
		teamInfo.text = Localization.Get("QUEST_SKIP_TEAM_DESCRIPTION");

		SetLeaderUnit(Array.Find(mainParty.unit, t => t.posi == 1));
	}

	void SetMainParty(SSvArenaParty party)
	{
		mainPartyVs = party;
		teamNum.text = string.Format(Localization.Get("BATTLE_SKIP_MAIN_TEAM"), party.pt_no + 1);
		teamInfo.text = Localization.Get("QUEST_SKIP_TEAM_DESCRIPTION_VS");

		//バトル時のパーティ設定により、リーダーに場所を代入
		SetLeaderUnit(Array.Find(mainPartyVs.unit, t => t.uid == mainPartyVs.leader));

		// Renumbers positions so the leader is 1 and the others follow from 2 in array order, e.g.
		// units A, B (leader), C become A=2, B=1, C=3; these same unit objects are later passed to
		// the result screen.
		byte partyIndex = 2;

		foreach (var targetUnit in mainPartyVs.unit)
		{
			if (targetUnit.uid == mainPartyVs.leader)
			{
				targetUnit.posi = 1;
			}
			else
			{
				targetUnit.posi = partyIndex;
				partyIndex++;
			}
		}
	}

	void SetLeaderUnit(SSvUnit unit)
	{
		// With no leader found no icon or level is drawn, but the window is still shown and opened
		// below.
		if (unit == null)
		{
			//ここに来ることはないはず
		}
		else
		{
			var unitIcon = UIManager.InstantiateObj(unitIconPrefab, unitIconTrans, string.Empty, PanelType.Main);
			var icon = unitIcon.GetComponent<IconBaseManager>();

			this.unitLV.text = string.Format("Lv.{0}", unit.lv);
			icon.Setup(cardType: 0,
				cardId: unit.bid, uniqId: -1,
				limit_break: unit.limit,
				pilot_element_bid: unit.p_chip_bid,
				userId: -1, onClickCardDel: null,
				locked: 0,
				longPress: false,
				is_medal: unit.bns1 > 0 || unit.bns2 > 0 || unit.bns3 > 0);

			icon.DisableSortText();
		}

		// Runs for both branches, so every party response ends with the window open.
		gameObject.SetActive(true);

		winBase.Open();
	}

	/// <summary>
	/// Builds the list of repeat-count entries once the window is open.
	/// </summary>
	void LoadDrumrollList(WindowBase win)
	{
		winOpened = true;
		scrollPanel.ReplaceDelegate = LoadScrollList;

		// 最大スタミナ
		int MaxAp = Mathf.Max(UserInfo.Inst.CurrentStamina, UserInfo.Inst.MaxStamina);

		// クエストの消費スタミナ
		int currentOneTimeApCost = questAPCost;

		// For example stamina 45, max 120 and cost 30 give 120 / 30 = 4 entries; a cost of 0 or
		// less offers MAX_CONTAINER_NUM; the clamp keeps the count between 1 and 10.
		int _num = currentOneTimeApCost > 0 ? MaxAp / currentOneTimeApCost : MAX_CONTAINER_NUM;

		scrollPanel.StartLoad(Mathf.Clamp(_num, 1, MAX_CONTAINER_NUM));
	}

	void LoadScrollList(int prev, int next, GameObject go)
	{
		// next is zero-based, so each container's Index equals its repeat count, from 1 upward.
		BattleSkipContainer container = go.GetComponent<BattleSkipContainer>();

		container.Setup(
			index: next + 1,
			apCost: questAPCost
		);

		// The first loaded container becomes centered, which lets Update enable the button without
		// any scrolling.
		if (centerOnChild.CenteredObject == null)
		{
			centerOnChild.CenteredObject = container.gameObject;
		}
	}

	void Clear(WindowBase win)
	{
		UIManager.ClearGroup(Group);
	}

	void QuestPlay(GameObject go)
	{
		Heaven.ToolLog.SetLogAction(LogActionDef.QUEST_EXEC_SKIP_PASSPORT);
		// The window is closed before either path, so later dialogs appear without it.
		winBase.Close();

		//フィーバー中
		if (TimeManager.CurrentTime < this.feverEndTime)
		{
			ContinueSelectWin.Open(Localization.Get("EVENT_TOUHA_CONFIRM_USE_FEVER_EXTEND_TITLE"),
								   null,
								   Localization.Get("EVENT_TOUHA_CONFIRM_USE_FEVER_EXTEND_BTN_L"),
								   Localization.Get("EVENT_TOUHA_CONFIRM_USE_FEVER_EXTEND_BTN_R"),
								   ContinueSelectWin.ItemType.OTHER,
								   UserInfo.Inst.FeverEnergy,
								   1,
								   () =>
								   {
									   CommonDialog.ClosePeekDialog(false);
									   QuestPlayStart(UseFeverItem: 0);
								   },
								   () =>
								   {
									   CommonDialog.ClosePeekDialog(false);
									   UseFeverEnergy();
								   },
								   new CommonDialogSE { left = SECommonDef.WINDOW_OPEN, right = SECommonDef.BUTTON_OK }
								   ).gameObject.AddComponentOnce<BattleSkipFeverTimeUpdate>().Setup(feverExtendTime, feverEndTime);
		}
		else
		{
			QuestPlayStart(UseFeverItem: 0);
		}
	}

	/// <summary>
	/// UseFeverItem は 0 使用しない 1 使用する
	/// </summary>
	/// <param name="UseFeverItem"></param>
	void QuestPlayStart(int UseFeverItem)
	{
		// Total cost is per-run cost times the repeat count, e.g. 30 × 3 needs 90 stamina;
		// otherwise the recovery choice opens instead.
		if (UserInfo.Inst.CurrentStamina >= questAPCost * centerObj.Index)
		{
			// Stored before the request so ShowResult can subtract the same count after the
			// response.
			usePassPortNum = centerObj.Index;
			//クエスト開始
			connetor.QuestPlayRequest(
				questID: questID,
				count: centerObj.Index,
				fe: UseFeverItem,
				onFinish: ShowResult
			);
		}
		else
		{
			ShowAPRecovery();
		}
	}

	void ShowResult(GameQuestSkipResultResponse res)
	{
		centerObj = null;

		// The local passport count drops by the repeat count; Mathf.Max keeps a negative value
		// from adding passports.
		UserInfo.Inst.SkipPassPort -= Mathf.Max(0, usePassPortNum);

		var units = isVs ? mainPartyVs.unit : mainParty.unit;

		BattleSkipResultManager.Open(questID,
									 units,
									 res,
									 usePassPortNum,
									 questInfos,
									 isVs);
	}

	/// <summary>
	/// Fever time is checked again because it may have ended while the choice dialog was open; if
	/// it has, an OK dialog explains this and the quest then starts without the item.
	/// </summary>
	void UseFeverEnergy()
	{
		//フィーバー時間内なら使用して開始
		if (TimeManager.CurrentTime < this.feverEndTime)
		{
			QuestPlayStart(UseFeverItem: 1);
		}
		else
		{
			//時間切れのため延長不可
			CommonDialog.ShowOKDialog(caption: Localization.Get("EVENT_TOUHA_CONFIRM_USE_FEVER_CANT_EXTEND_CAPTION"),
									  message: Localization.Get("EVENT_TOUHA_CONFIRM_USE_FEVER_CANT_EXTEND_MESSAGE"),
									  labelCenter: Localization.Get("EVENT_TOUHA_CONFIRM_USE_FEVER_CANT_EXTEND_BTN_OK"),
									  onClosed: () => QuestPlayStart(UseFeverItem: 0));
		}
	}

	void ShowAPRecovery()
	{
		MissionSelectionUseRecovery.OpenSelectUseRecovery(
			APRecoveryUseCP,
			APRecoveryUseItem);
	}

	void APRecoveryUseCP()
	{
		// Confirming uses CP, sent as consume type 0 with id 0.
		ContinueSelectWin.Open(Localization.Get("ITEM_USE_WIN_USE_CP_TITLE"),
							   Localization.Get("ITEM_USE_WIN_USE_CP_MESSAGE_2"),
							   Localization.Get("ITEM_USE_WIN_BUTTON_NO"),
							   Localization.Get("ITEM_USE_WIN_BUTTON_OK"),
							   ContinueSelectWin.ItemType.CP,
							   UserInfo.Inst.Cp,
							   1,
							   null,
							   () => APRecovery(0, 0));
	}

	void APRecoveryUseItem(int itemID)
	{
		int haveItemNum = 0;
		// Only item ids 300 and 1 have owned counts looked up; any other id shows 0.
		switch (itemID)
		{
			case 300: haveItemNum = UserInfo.Inst.ApRecover10; break;
			case 1: haveItemNum = UserInfo.Inst.PotStamina; break;
		}

		ChooseItemUseItemWin.OpenUseItemWin(itemID,
											haveItemNum,
											null,
											() => APRecovery(1, itemID));
	}

	/// <summary>
	/// consume_type 0 means CP and 1 an item, matching the message chosen below; on failure nothing
	/// further happens.
	/// </summary>
	void APRecovery(int consume_type, int id)
	{
		CommonDialog.ClosePeekDialog(false);

		UserInfo.Inst.RecoverAp(consume_type, id, (useSuccess) =>
		{
			if (useSuccess)
			{
				string message = consume_type == 0 ? string.Format(Localization.Get("CP_USE_SUCCESS"), 1) : Localization.Get("ITEM_USE_ITEM_SUCCESS");

				// Closing the success dialog reopens a window so the player can select the count
				// again with the new stamina.
				CommonDialog.ShowOKDialog(null, message, Localization.Get("ITEM_WIN_BUTTON"), null, onClosed: ReOpen);
				MissionSelectionController.Instance.UpdateStanima();
			}
		});

	}

	/// <summary>
	/// Creates a new window from the arguments stored in Init.
	/// </summary>
	void ReOpen()
	{
		Open(questID, questAPCost, feverEndTime, feverExtendTime, questInfos, isVs);
	}
}

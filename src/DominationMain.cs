/*
 * Drives a Unity screen that shows a map of challenge quests in two modes, normal and arena, and
 * routes the player's taps to quest details, purchases, the lineup page, a mode switch or leaving
 * the screen. On awake it reads one-shot values from the current scene's argument dictionary and
 * removes most of them. It then starts BuildScene, which creates the views, refreshes user info
 * and requests the quest list for the current mode. From there, control runs as a chain of
 * coroutines started by name: SetState starts GetItem or WaitTap, WaitTap handles one input and
 * then restarts itself or hands off to DetailWindowAction, and DetailWindowAction in turn restarts
 * itself or starts PlayQuest. State is shared through fields: the static BattleMode, the two
 * views, the reward flags, and objRejectPanel, which blocks the back action while a reward
 * sequence is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// Public members are GroupName, BattleMode, StaminaFull and UpdateStamina; everything else runs
/// from the singleton hooks and the coroutines they start.
/// </summary>
public class DominationMain : SingletonBase<DominationMain>
{
	//================================================================================
	// Constant
	//================================================================================
	public static readonly string GroupName = "domination_challenge";		// 当ページのUIグループ名

	/// <summary>
	/// Instantiated under GroupName in BuildScene; OnSingletonDestroy passes the same group name to
	/// UIManager.ClearGroup.
	/// </summary>
	private readonly string DominationPrefabPath = "Assets/Design/MenuUI/MenuFlow/NewChallenge/Prefab/panel_new_challenge_map.prefab";		// 制覇戦マップPrefabのパス名
	/// <summary>
	/// Instantiated by OpenDetailWindow only when detailWin is null, and removed again when the
	/// window reports ClosedWindow.
	/// </summary>
	private readonly string DominationDetailPrefabPath = "Assets/Design/MenuUI/MenuFlow/NewChallenge/Prefab/panel_new_challenge_quest_info.prefab";	// 制覇戦詳細Prefabのパス名
	
	//================================================================================
	// Var
	//================================================================================
	private enum State
	{
		/// <summary>
		/// SetState acts only on InitGetItem and WaitTap; any other value starts no coroutine.
		/// </summary>
		Invalid = 0,
		InitGetItem,	// クリアによる報酬の獲得表示初期化
		WaitTap,		// 報酬画面から次の画面へ行く際にキャラクターをタップするのを待ち
	}

	// Singleton
	private DominationView view;
	/// <summary>
	/// Taken from the same GameObject as view. GetItem polls its IsLoadedBg, and WaitTap installs
	/// its OnSelectPoint callback on each run.
	/// </summary>
	private DominationMapView map;

	// DataModel
	private DominationDatamodel datamodel = null;

	// 制覇戦詳細ウィンドウ
	private DominationDetailView detailWin;
	
	// 制覇戦通常、アリーナ
	public static DominationDatamodel.BATTLE_MODE BattleMode { get; private set; }

	// クリアした制覇戦クエスト
	private SSvQuestSeihaBaseData clearNormalSeihaQuest = null;
	/// <summary>
	/// At most one of the two cleared-quest fields is set, chosen by BattleMode during awake.
	/// GetItem dereferences the one that matches the current BattleMode, so the reward sequence
	/// depends on it having been filled from quest_id.
	/// </summary>
	private SSvQuestArenaSeihaBaseData clearArenaSeihaQuest = null;

	// クリア報酬表示するかどうか
	private bool isGetItem = false;
	/// <summary>
	/// Set only when the unlock argument carries at least one unit quest. Together with isGetItem,
	/// it decides whether BuildScene shows the touch-reject panel and whether StartSeihaScene runs
	/// GetItem.
	/// </summary>
	private bool isOpenUnitQuest;
	
	// タッチを受け付けないためのスクリーン
	private GameObject objRejectPanel;
	
	// ドロップリスト
	private MissionSelectionDataInfo.DropData dropData;
	// アンロック情報
	private MissionSelectionDataInfo.UnlockQuest unlockQuest;
	
	// 出現したレイドユニットのID
	private int appearRaidUnitId;
	// 出現したレイドのレベル
	private int appearRaidLevel;
	
	//================================================================================
	// Action
	//================================================================================

	//--------------------------------------------------------------------------------
	/// <summary>
	/// Singletonのインスタンス生成直後に1度だけ呼ばれるメソッド
	/// </summary>
	//--------------------------------------------------------------------------------
	protected override void OnSingletonAwake()
	{
		// パラメータ取得
		if (SceneManager.CurrentScene.args != null)
		{
			// Most keys are removed once read so they take effect only once; battle_mode is left
			// in place, and PlayQuest overwrites it before leaving for a battle.
			object obj;
			
			if (SceneManager.CurrentScene.args.TryGetValue("battle_mode", out obj))
			{
				// Unboxing cast: the stored value must be a BATTLE_MODE or an InvalidCastException
				// is thrown. Because the property is static, a missing key leaves the mode from
				// any earlier instance.
				BattleMode = (DominationDatamodel.BATTLE_MODE)obj;
			}

			if (SceneManager.CurrentScene.args.TryGetValue("pass_result", out obj))
			{
			}
			
			// クエストID
			if (SceneManager.CurrentScene.args.TryGetValue("quest_id", out obj))
			{
				// int.Parse throws on non-numeric text. The empty-string check only skips the
				// lookup, and the key is removed either way.
				string quest_id = (string)obj;
				if (!string.IsNullOrEmpty(quest_id))
				{
					// 制覇戦の場合
					if (BattleMode == DominationDatamodel.BATTLE_MODE.NORMAL)
					{
						// Which table is queried depends on BattleMode as read from battle_mode
						// just above; if that key was absent, the previous static value decides.
						clearNormalSeihaQuest = DataContext.GetQuestSeihaBaseData (int.Parse(quest_id));
					}
					else
					{
						clearArenaSeihaQuest = DataContext.GetQuestArenaSeihaBasedata(int.Parse(quest_id));
					}
				}
				SceneManager.CurrentScene.args.Remove("quest_id");
			}
			
			// クリア報酬かどうか
			if (SceneManager.CurrentScene.args.TryGetValue("first_clear", out obj))
			{
				// Unboxing cast: the value must be a bool.
				isGetItem = (bool)obj;
				SceneManager.CurrentScene.args.Remove("first_clear");
			}
			
			// ドロップリスト
			if (SceneManager.CurrentScene.args.TryGetValue("drop_list", out obj))
			{
				dropData = (MissionSelectionDataInfo.DropData)obj;
				if (dropData != null && dropData.drop.Length > 0)
				{
				}
				SceneManager.CurrentScene.args.Remove("drop_list");
			}
			
			// アンロック情報
			if (SceneManager.CurrentScene.args.TryGetValue("unlock_quest_id", out obj))
			{
				unlockQuest = (MissionSelectionDataInfo.UnlockQuest)obj;
				// A null UnlockQuest, a null array and an empty array each leave isOpenUnitQuest
				// false, so the key's presence alone does not force the unlock sequence.
				if (unlockQuest != null && unlockQuest.unlockUnitQuest != null && unlockQuest.unlockUnitQuest.Length > 0)
				{
					isOpenUnitQuest = true;
				}
				SceneManager.CurrentScene.args.Remove("unlock_quest_id");
			}
			
			if (SceneManager.CurrentScene.args.TryGetValue("raid_unit_id", out obj))
			{
				// raid_level is read and removed only when raid_unit_id is positive; otherwise it
				// stays in the dictionary and appearRaidLevel stays 0. GetItem plays the raid
				// appearance only for a positive unit ID.
				appearRaidUnitId = (int)obj;
				
				if (appearRaidUnitId > 0)
				{
					if (SceneManager.CurrentScene.args.TryGetValue("raid_level", out obj))
					{
						appearRaidLevel = (int)obj;
						SceneManager.CurrentScene.args.Remove("raid_level");
					}
				}
				
				SceneManager.CurrentScene.args.Remove("raid_unit_id");
			}
		}

		// Started by name. BuildScene polls for the SceneManager singleton before creating any
		// view, so the log call below runs before the screen exists.
		StartCoroutine("BuildScene");
		
		// ログ
		Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_SEIHA);
	}

	//--------------------------------------------------------------------------------
	/// <summary>
	/// Singletonのインスタンス破棄時に呼ばれるメソッド
	/// </summary>
	//--------------------------------------------------------------------------------
	protected override void OnSingletonDestroy()
	{
		// Abort is issued only if BuildScene got far enough to create the data model. Stopping the
		// coroutines ends every pending wait loop before the group's UI is cleared.
		if (datamodel != null)
		{
			datamodel.Abort();
		}
		StopAllCoroutines();
		UIManager.ClearGroup(GroupName);
	}
	
	//--------------------------------------------------------------------------------
	/// <summary>
	/// VISUALパート終了時に呼ばれる
	/// </summary>
	//--------------------------------------------------------------------------------
	private void SendCompleteFadein()
	{
	}

	//--------------------------------------------------------------------------------
	/// <summary>
	/// ネットワーク処理完了限定で呼ばれる
	/// </summary>
	//--------------------------------------------------------------------------------
	private void SendCompleteConnect()
	{
	}

	//--------------------------------------------------------------------------------
	/// <summary>
	/// アセットバンドル更新された場合のみ呼ばれる
	/// </summary>
	//--------------------------------------------------------------------------------
	private void SendCompleteAssetBundle()
	{
	}

	//--------------------------------------------------------------------------------
	/// <summary>
	/// VISUALパート終了後に呼ばれる
	/// </summary>
	//--------------------------------------------------------------------------------
	private void SendCompleteFadeout()
	{
	}

	//--------------------------------------------------------------------------------
	/// <summary>
	/// 戻るアクション
	/// </summary>
	//--------------------------------------------------------------------------------
	private void SendMessageBack()
	{
		// While the touch-reject panel exists, a reward or unlock sequence is pending, so the back
		// action is ignored until WaitTap removes the panel.
		if (objRejectPanel != null) return;
		
		// ログ
		Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
		
		BackAction();
	}
	
	//--------------------------------------------------------------------------------
	/// <summary>
	/// 戻るアクション
	/// </summary>
	//--------------------------------------------------------------------------------
	private void BackAction()
	{
		// Shared by the escape path above and WaitTap's Back action; the confirm sound plays
		// before the scene is left.
		SeManager.PlaySE(SECommonDef.BUTTON_OK);
		
		SceneManager.BackScene();
	}
	
	//--------------------------------------------------------------------------------
	/// <summary>
	/// STEP 05
	/// </summary>
	//--------------------------------------------------------------------------------
	private IEnumerator BuildScene()
	//--------------------------------------------------------------------------------
	{
		// The data model is built with the BattleMode resolved in OnSingletonAwake. The label,
		// title and help type set here are set again by SetBattleUI once the list arrives, which
		// matters when the mode changes later.
		while (SingletonBase<SceneManager>.Instance == null)
		{
			yield return null;
		}

		// データ
		datamodel = new DominationDatamodel(BattleMode);

		// メインビュー
		view = UIManager.InstantiatePanel(DominationPrefabPath, GroupName).GetComponent<DominationView>();
		view.SetButtonLabel(BattleMode == DominationDatamodel.BATTLE_MODE.NORMAL ? 
		                    				  	DominationView.BUTTON_LABEL.NORMAL : 
		                    				  	DominationView.BUTTON_LABEL.ARENA);
		view.SceneTitle = BattleMode == DominationDatamodel.BATTLE_MODE.NORMAL ? 
			Localization.Get("DOMINATION_TOP_TITLE") : Localization.Get("DOMINATION_VS_TOP_TITLE");
		// The help type values are passed through unchanged; SetBattleUI uses the same pair for
		// the same mode.
		view.HelpBtnType = BattleMode == DominationDatamodel.BATTLE_MODE.NORMAL ? 14 : 46;	// ヘルプボタンの作成
		
		// 地図ビュー
		map = view.GetComponent<DominationMapView>();

		// ユーザ情報
		bool isWait = true;
		// isWait is captured by the callback and polled below, so BuildScene blocks until
		// UpdateConsumeList answers, whether it succeeded or not. A failed update only skips this
		// early profile refresh.
		UserInfo.Inst.UpdateConsumeList((bool bl) =>
		{
			if (bl)
			{
				RefreshProfile();
			}
			isWait = false;
		});
		
		// クリア報酬表示中の場合はタッチ禁止パネルを表示
		if (objRejectPanel)
		{
			// Removes any panel left from an earlier run before possibly creating a new one, so
			// the field refers only to the newest panel.
			UIManager.RemoveUIObject(objRejectPanel);
			objRejectPanel = null;
		}
		
		if (isGetItem || isOpenUnitQuest)
		{
			UIManager.BeginGroup(GroupName);
			// Created between BeginGroup and EndGroup so it belongs to GroupName. WaitTap removes
			// it, and WaitTap runs only after the reward and unlock sequence.
			objRejectPanel = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Resources/Prefabs/Common/panel_touch_reject.prefab"));
			UIManager.EndGroup();
		}
		
		while (isWait)
		{
		    yield return null;
		}
		
		// Refreshes again after the wait so the profile is shown even when the consume-list update
		// failed; ShowBattleMode then requests the quest list.
		RefreshProfile();
		
		ShowBattleMode(BattleMode);
	}
	
	//--------------------------------------------------------------------------------
	/// <summary>
	/// 通常戦かアリーナかによって状態を設定
	/// </summary>
	private void ShowBattleMode(DominationDatamodel.BATTLE_MODE battleMode)
	//--------------------------------------------------------------------------------
	{
		// 通常戦の制覇戦リスト取得
		if (battleMode == DominationDatamodel.BATTLE_MODE.NORMAL)
		{
			// InitInfo runs with resp.user only when isRequest is true, while SetBattleUI runs
			// either way. On failure, nothing further is started here.
			datamodel.Request_SeihaList((bool success, GameQuestSeihaListResponse resp, bool isRequest) =>
			                            {
				if (success)
				{
					// 受付期間外でクエストがまったくなかった
					if (resp.list == null || resp.list.Length == 0)
					{
						// For a null or empty list, the dialog's OK callback goes to WaitTap only
						// if the data model already holds arena quests; otherwise it leaves the
						// scene. SetBattleUI is not called on this path.
						ShowOutsidePeriodConfirm(resp.next_st, resp.next_en, () =>
						{
							if (datamodel.ArenaQuestList != null && datamodel.ArenaQuestList.Length > 0)
							{
								SetState(State.WaitTap);
							}
							else
							{
								// リストがまったくなかった場合は戻す
								SceneManager.BackScene();
							}
						});
					}
					else
					{
						if (isRequest)
						{
							// ユーザ情報
							UserInfo.Inst.InitInfo(resp.user);
						}
						
						SetBattleUI(battleMode);
					}
				}
				else
				{
				}
			});
		}
		// アリーナ戦
		else
		{
			datamodel.Request_ArenaSeihaList((bool success, GameQuestArenaSeihaListResponse resp, bool isRequest) =>
			                                 {
				if (success)
				{
					// 受付期間外でクエストがまったくなかった
					if (resp.list == null || resp.list.Length == 0)
					{
						ShowOutsidePeriodConfirm(resp.next_st, resp.next_en, () =>
						                         {
							// Switches the static mode back to NORMAL before checking the normal
							// list, so later taps in WaitTap and PlayQuest are treated as normal
							// mode. SetBattleUI is not called here, so the data model's own mode
							// is left as it was.
							BattleMode = DominationDatamodel.BATTLE_MODE.NORMAL;
							// 他に閲覧可能なクエストのリストがあったらそれを見せる
							// 通常戦
							if (datamodel.NormalQuestList != null && datamodel.NormalQuestList.Length > 0)
							{
								SetState(State.WaitTap);
							}
							else
							{
								// リストがまったくなかった場合は戻す
								SceneManager.BackScene();
							}
						});
					}
					else
					{
						if (isRequest)
						{
							// ユーザ情報
							UserInfo.Inst.InitInfo(resp.user);
						}
						
						SetBattleUI(battleMode);
					}
				}
				else
				{
				}
			});
		}
	}

	//--------------------------------------------------------------------------------
	/// <summary>
	/// 受付期間外ダイアログを表示し、OKされたら指定の関数を呼ぶ
	/// </summary>
	private void ShowOutsidePeriodConfirm(long nextStart, long nextEnd, Action closedFunc)
	{
		// The second message part is appended only when both times are positive. Each placeholder
		// is filled with the server time converted by TimeUtil and formatted as a date; for
		// example, nextStart 0 leaves only the first message.
		string confirmMes = Localization.Get("DOMINATION_NONE_QUEST_LIST_MSG");
		if (nextStart > 0 && nextEnd > 0)
			{
				confirmMes += Localization.Get("DOMINATION_NONE_QUEST_LIST_MSG2").Replace(
					"[start_date]",  TimeUtil.Date2String(TimeUtil.ServerTime2DateTime(nextStart), TimeUtil.DATE_TYPE.DATE)).Replace(
						"[end_date]", TimeUtil.Date2String(TimeUtil.ServerTime2DateTime(nextEnd), TimeUtil.DATE_TYPE.DATE));
			}
			
						// closedFunc is the OK callback, so the caller's continuation runs only
						// after the dialog is dismissed.
						CommonDialog.ShowOKDialog(string.Empty,
			                          confirmMes,
			                          Localization.Get("DOMINATION_NONE_QUEST_LIST_DLG_BUTTON"),
			                          null,
			                          closedFunc,
			                          null, false);
	}

	//--------------------------------------------------------------------------------
	/// <summary>
	/// 通常戦 or アリーナ表示
	/// </summary>
	private void SetBattleUI(DominationDatamodel.BATTLE_MODE battleMode)
	//--------------------------------------------------------------------------------
	{
		// Pushes the mode into the data model before CreateView reads SeihaQuestList and the other
		// values from it.
		datamodel.SetBattleMode(battleMode);
		
		if (view != null)
		{
			// Repeats what BuildScene set, which is needed when the mode has been changed by
			// ClickChangeBattleMode or by the empty-list fallback.
			view.HelpBtnType = battleMode == DominationDatamodel.BATTLE_MODE.NORMAL ? 14 : 46;
			view.SceneTitle = battleMode == DominationDatamodel.BATTLE_MODE.NORMAL ? 
				Localization.Get("DOMINATION_TOP_TITLE") : Localization.Get("DOMINATION_VS_TOP_TITLE");
		}
		
		// モードによる画面の作成
		CreateView(battleMode);
		
		// プロフィールの更新
		RefreshProfile();
		
		// シーンのアニメーション後の状態設定
		StartCoroutine("StartSeihaScene", battleMode);
		
		// BGM再生
		BgmManager.StartByType(BattleMode == DominationDatamodel.BATTLE_MODE.NORMAL ? BGMType.BGM_D03 : BGMType.BGM_D02);
	}

	//--------------------------------------------------------------------------------
	/// <summary>
	/// 表示後は制覇戦データをもとに画面を作る
	/// </summary>
	private IEnumerator StartSeihaScene(DominationDatamodel.BATTLE_MODE battleMode)
	//--------------------------------------------------------------------------------
	{
		// Waits for any ObjectTransformer on the map panel to finish its transition before opening
		// tutorials and starting the input state.
		var ot = view.GetComponent<ObjectTransformer>();
		if (ot != null)
		{
			while (ot.IsTransforming())
			{
				yield return null;
			}
		}

		// チュートリアル
		if( battleMode == DominationDatamodel.BATTLE_MODE.NORMAL )
		{
			Tutorial.TutorialSealedManager.OpenSeiha();
		}
		else
		{
			Tutorial.TutorialSealedManager.OpenSeihaVs();
		}

		// Both flags are cleared before GetItem starts, so a later SetBattleUI, for example after
		// a mode switch, goes straight to WaitTap instead of replaying the reward.
		if (isGetItem || isOpenUnitQuest)
		{
			isGetItem = false;
			isOpenUnitQuest = false;
			
			SetState(State.InitGetItem);
		}
		else
		{
			SetState(State.WaitTap);
		}
	}

	//--------------------------------------------------------------------------------
	/// <summary>
	/// 状態ごとに呼び出し用の準備をする
	/// </summary>
	private void CreateView(DominationDatamodel.BATTLE_MODE battleMode)
	//--------------------------------------------------------------------------------
	{
		// Copies the data model's current values into the view and rebuilds the map from
		// SeihaQuestList. WaitTap later indexes that same list with the map's selected index, so
		// the two must stay in step. The store button is enabled only when the offer array is
		// non-null and non-empty.
		view.SetButtonLabel(battleMode == DominationDatamodel.BATTLE_MODE.NORMAL ? 
		                    				  	DominationView.BUTTON_LABEL.NORMAL : 
		                    				  	DominationView.BUTTON_LABEL.ARENA);
		view.GashaNotificationNum = datamodel.GachaNum;
		view.Campaign = datamodel.Campaign;
		view.Term = datamodel.Term;
		map.InitializeMap(datamodel.SeihaQuestList);
		view.IsShowLineup = datamodel.IsShowLineup;
		var offer = datamodel.GetSpecialStoreOffer(true);
		view.EnableButtonStore = offer != null && offer.Length > 0;
	}
	
	//--------------------------------------------------------------------------------
	/// <summary>
	/// 状態遷移
	/// </summary>
	private void SetState(State state)
	//--------------------------------------------------------------------------------
	{
		// Each call starts a new coroutine by name rather than resuming one, so the previous input
		// loop must already have ended. WaitTap and DetailWindowAction end after handling one
		// action and restart through here or directly.
		if (state == State.InitGetItem)
		{
			StartCoroutine("GetItem");
		}
		else if (state == State.WaitTap)
		{
			StartCoroutine("WaitTap");
		}
		else
		{
		}
	}
	
	//--------------------------------------------------------------------------------
	/// <summary>
	/// クリア報酬獲得表示
	/// </summary>
	private IEnumerator GetItem()
	{
		while (SingletonBase<SceneManager>.Instance == null)
		{
			yield return null;
		}

		var startTime = TimeManager.CurrentTime;
		// Waits until the map background has loaded and at least one TimeManager unit has passed,
		// then one more frame. For example, with startTime 100 the loop exits once IsLoadedBg is
		// true and CurrentTime reaches 101.
		while (!map.IsLoadedBg || TimeManager.CurrentTime < startTime + 1)
		{
			yield return null;
		}
		yield return null;

		// クリア報酬表示
		bool isWait = true;
		// 通常戦
		if (BattleMode == DominationDatamodel.BATTLE_MODE.NORMAL)
		{
			// The reward window shows the cleared quest of the current mode, and its OK delegate
			// releases isWait.
			GetRewardWin.OpenWin(clearNormalSeihaQuest.prize_type, clearNormalSeihaQuest.prize_id, clearNormalSeihaQuest.prize_num, 
			                     Localization.Get("DOMINATION_REWARD_GET_TITLE"), Localization.Get("REWARD_ADD_POSSESSION"), 
			                     Localization.Get("DOMINATION_REWARD_GET_BUTTON_OK"),
			                     delegate 
			                     {
				isWait = false;
			}
			,null);
		}
		// アリーナ戦
		else
		{
			GetRewardWin.OpenWin(clearArenaSeihaQuest.prize_type, clearArenaSeihaQuest.prize_id, clearArenaSeihaQuest.prize_num, 
			                     Localization.Get("DOMINATION_REWARD_GET_TITLE"), Localization.Get("REWARD_ADD_POSSESSION"), 
			                     Localization.Get("DOMINATION_REWARD_GET_BUTTON_OK"),
			                     delegate 
			                     {
				isWait = false;
			}
			,null);
		}
		
		while (isWait)
		{
			yield return null;
		}
		
		// Shows each unlocked unit quest in order, one at a time. isWaitUnlock is reset for each
		// entry and released only after the unlock notice closes and UnlockAbilityNotification has
		// finished its own popup, if there is one.
		int i = 0;
		
		// アンロックリストの処理
		i = 0;
		if (unlockQuest != null && unlockQuest.unlockUnitQuest != null)
		{
			while (i < unlockQuest.unlockUnitQuest.Length)
			{
				// Copied into a loop-local variable so each lambda captures its own entry rather
				// than reading the shared index i later.
				var openUnitQuest = unlockQuest.unlockUnitQuest[i];
				
				bool isWaitUnlock = true;
				UnlockNotice.ShowUnitQuestUnlock(
					Localization.Get("NOTICE_UNLOCK_UNIT_QUEST_TITLE"),
					Localization.Get("NOTICE_UNLOCK_UNIT_QUEST_MESSAGE"),
					openUnitQuest.uid,
					openUnitQuest.did,
					() => {
								UnlockAbilityNotification(openUnitQuest.uid, openUnitQuest.did, () => {
									isWaitUnlock = false;
								});
						}
				);

				while (isWaitUnlock)
				{
					yield return null;
				}
				
				i++;
			}
		}
        
		// レイドが意味する演出
		if (this.appearRaidUnitId > 0) {
			// With a raid unit, the screen does not return to WaitTap: the raid appearance scene's
			// end callback moves to mission selection on the raid tab. isFirstTime is passed as
			// false.
			BattleDataManager.appear_raid_boss = false;
			bool isFirstTime = false;

			EventRaidBossAppear.CreateAdditiveScene(
				this.appearRaidUnitId,
				this.appearRaidLevel,
				isFirstTime,
				null,
				(EventRaidBossAppear.DelegateEndScene)(() => {
				var nextScene = SceneManager.SceneList.MissionSelection;
				var args = new System.Collections.Generic.KeyValuePair<string, object>[] { new System.Collections.Generic.KeyValuePair<string, object>("tab_type", MissionSelectionView.TabType.RAID) };
				SceneManager.ReturnToScene(nextScene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, args);
				}));
		}
		else {
			// Without a raid, control returns to normal input, and WaitTap also removes the
			// touch-reject panel.
			SetState(State.WaitTap);
		}
	}
	
	//-------------------------------------------------------------
	/// <summary>
	/// 究極性能解放ポップアップの表示
	/// </summary>
	private void UnlockAbilityNotification(int unitId, int dramaId, System.Action onFinished)
	{
		// Looks up the unit quest row for this drama. With no row, onFinished is called at once,
		// which releases the caller's wait.
		var data = GetUnitQuestDramaSkill(unitId, dramaId);
		if (data != null)
		{
			// 新規究極性能解放の報酬ウィンドウ表示
			OpenRewardWindow(data, onFinished);
		}
		else
		{
			if (onFinished != null) {
				onFinished();
			}
		}
	}
	
	//-------------------------------------------------------------
	/// <summary>
	/// 究極性能解放ポップアップの表示
	/// </summary>
	private void OpenRewardWindow(SSvQuestUnitBaseData baseData, System.Action onFinished)
	{
		// A row with skill_id 0 carries no ability, so the popup is skipped and onFinished runs
		// directly; otherwise onFinished becomes the popup's close action.
		if (baseData != null && 0 != baseData.skill_id)
		{
			SkillNotice.ShowGetAbility(
				title: Localization.Get("NOTICE_ABILITY_TITLE"),
				unitID: baseData.unit_id,
				abilityID: baseData.skill_id,
				pilot_chip_bid: 0,
				onCloseAction: onFinished);
		}
		else {
			if (onFinished != null) {
				onFinished();
			}
		}
	}
	
	//-------------------------------------------------------------
	/// <summary>
	/// ドラマIDからスキル情報取得
	/// </summary>
	private SSvQuestUnitBaseData GetUnitQuestDramaSkill(int unitId, int dramaId)
	{
		// Returns the first row whose drama_id matches, or null when the unit has no rows or none
		// match, because Array.Find returns the default value for reference types.
		var resultList = DataContext.GetUnitQuestBasedata(unitId);
		if (resultList == null)
		{
			return null;
		}
		return Array.Find(resultList, data => data.drama_id == dramaId);
	}

	//--------------------------------------------------------------------------------
	/// <summary>
	/// タップ待ち（初期）
	/// </summary>
	private IEnumerator WaitTap()
	{
		// タッチ禁止を外す
		if (objRejectPanel != null)
		{
			// Removing the panel ends the input block started in BuildScene and lets
			// SendMessageBack act again.
			UIManager.RemoveUIObject(objRejectPanel);
			objRejectPanel = null;
		}
		
		DominationView.ACTION action = DominationView.ACTION.Invalid;
		int selectIdx = -1;
		// Both callbacks are replaced on each run, so only the latest loop receives input. The
		// loop exits on the first view action or map selection; if both arrive in the same frame,
		// the map selection is handled because it is checked first.
		view.OnAction = (act) => {action = act;};
		map.OnSelectPoint = (idx) =>
		{
			selectIdx = idx;
		};
		
		while (action == DominationView.ACTION.Invalid && selectIdx == -1)
		{
			yield return null;
		}
		
		// 制覇戦クエストを選択
		if (selectIdx >= 0)
		{
			// ログ
			Heaven.ToolLog.SetLogAction(LogActionDef.SEIHA_SELECT_QUEST);
			
			// 制覇戦クエストの表示
			var challenges = datamodel.SeihaQuestList;
			int challengesNum = challenges != null ? challenges.Length : 0;
			// An index at or past the end of SeihaQuestList only restarts the wait; for example,
			// with 3 quests, index 3 restarts.
			if (selectIdx >= challengesNum)
			{
				// 制覇戦クエスト以外
				SetState(State.WaitTap);
			}
			else
			{
				// 詳細表示
				var quest = challenges[selectIdx];
				// ノーマル
				if (BattleMode == DominationDatamodel.BATTLE_MODE.NORMAL)
				{
					OpenDetailWindow(quest);
				}
				// アリーナ
				else
				{
					OpenDetailWindow(quest);
				}
			}
		}
		// 購入
		else if (action == DominationView.ACTION.ClickBuyTicket)
		{
			// ログ
			Heaven.ToolLog.SetLogAction(LogActionDef.SEIHA_GOTO_SP_STORE);
			
			// nowCp is captured before the store opens. The close callback compares it with the
			// returned CP and refreshes user info only when it changed, for example from 50 to
			// 150; the store button and the input loop are restored either way.
			int nowCp = UserInfo.Inst.Cp;
			SeManager.PlaySE(SECommonDef.BUTTON_OK);
			
			// CP購入
			PurchaseCpMain.CreateAdditiveSceneSpecialOffer(datamodel.GetSpecialStoreOffer(true),
			                                               (int cp) =>
			                                               {
				if (nowCp != cp)
				{
					UserInfo.Inst.UpdateConsumeList((bool bl) =>
					                                {
						if (bl)
						{
							RefreshProfile();
						}
					});
				}
				var offer = datamodel.GetSpecialStoreOffer(true);
				view.EnableButtonStore = offer != null && offer.Length > 0;
				SetState(State.WaitTap);
			},
			(long offerID) =>
			{
				// Each purchased offer ID is passed to the data model, and the close callback then
				// recomputes the store button from GetSpecialStoreOffer.
				datamodel.PurchasedSpecialStoreOffer(offerID);
			});
		}
		// ラインナップ
		else if (action == DominationView.ACTION.ClickLineup)
		{
			// ログ
			Heaven.ToolLog.SetLogAction(LogActionDef.SEIHA_GOTO_LINEUP);
			
			// The web view is opened inside GroupName's group, and its close delegate restarts
			// WaitTap.
			UIManager.BeginGroup(GroupName);
			SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
			WebViewWin.Open(Localization.Get("DOMINATION_LINEUP_TITLE"), NetworkContext.seihaLineupWebURL, null, delegate {SetState(State.WaitTap);});
			UIManager.EndGroup();
		}
		// 戻る
		else if (action == DominationView.ACTION.Back)
		{
			BackAction();
		}
		// マイページ
		else if (action == DominationView.ACTION.Mypage)
		{
			// Back and Mypage leave the scene, so neither restarts WaitTap.
			SceneManager.ReturnToScene(SceneManager.SceneList.MyPage);
		}
		// 戦闘モード変更
		else if (action == DominationView.ACTION.ClickChangeBattleMode)
		{
			if (BattleMode == DominationDatamodel.BATTLE_MODE.NORMAL)
			{
				// ログ
				Heaven.ToolLog.SetLogAction(LogActionDef.SEIHA_TAP_CAHNGE_MODE_VS);
			}
			else
			{
				// ログ
				Heaven.ToolLog.SetLogAction(LogActionDef.SEIHA_TAP_CAHNGE_MODE_NORMAL);
			}
			
			// Toggles the static mode and requests the other list. ShowBattleMode's callback calls
			// SetBattleUI, which starts StartSeihaScene and then a new WaitTap; if the new list is
			// empty, the outside-period dialog decides what follows.
			DominationDatamodel.BATTLE_MODE mode = BattleMode == DominationDatamodel.BATTLE_MODE.NORMAL ? 
													DominationDatamodel.BATTLE_MODE.ARENA : 
													DominationDatamodel.BATTLE_MODE.NORMAL;
			BattleMode = mode;
			
			ShowBattleMode(BattleMode);
		}
		// バナー
		else if (action == DominationView.ACTION.ClickBanner)
		{
			// The banner category is chosen by mode, and only the first entry in the list is acted
			// on.
			int category = BattleMode == DominationDatamodel.BATTLE_MODE.NORMAL ? 10 : 11;
			var list = DataContext.GetBannerData(category);
			if (list != null && list.Count > 0)
			{
				SeManager.PlaySE(SECommonDef.BUTTON_OK);
				BannerAction.DoBannreAction(list[0]);
			}
		}
	}

	//--------------------------------------------------------------------------------
	/// <summary>
	/// 詳細ウィンドウを開く
	/// </summary>
	private void OpenDetailWindow(DominationDatamodel.ChallengeQuest quest)
	//--------------------------------------------------------------------------------
	{
		// 詳細ウィンドウを初期化
		if (detailWin == null)
		{
			// SetQuestInfo runs only when the window is created here; an existing window keeps its
			// content.
			GameObject detailWinObj = UIManager.InstantiatePanel(DominationDetailPrefabPath, GroupName).gameObject;
			detailWin = detailWinObj.GetComponentInChildren<DominationDetailView>();

			// 中身のクエスト情報の更新
			detailWin.SetQuestInfo(quest);
		}
		
		StartCoroutine("DetailWindowAction", quest);
	}
	
	//--------------------------------------------------------------------------------
	/// <summary>
	/// 制覇戦詳細ウィンドウのアクション
	/// </summary>
	private IEnumerator DetailWindowAction(DominationDatamodel.ChallengeQuest quest)
	//--------------------------------------------------------------------------------
	{
		// Each run handles one window action and then restarts itself, starts PlayQuest, or closes
		// the window and returns to WaitTap. Any other action simply restarts the loop.
		DominationDetailView.Action action = DominationDetailView.Action.Invalid;
		detailWin.onAction = (act) => {action = act;};
		detailWin.IsTouchReject = false;
		
		while (action == DominationDetailView.Action.Invalid)
		{
			yield return null;
		}	
		
		// プレイ
		if (action == DominationDetailView.Action.ClickPlay)
		{
			// ログ
			Heaven.ToolLog.SetLogAction(LogActionDef.SEIHA_GOTO_TEAMEDIT);

			StartCoroutine("PlayQuest", quest);
		}
		// 閉じる
		else if (action == DominationDetailView.Action.ClosedWindow)
		{
			UIManager.RemoveUIObject(detailWin.gameObject);
			detailWin = null;
			
			SetState(State.WaitTap);
		}
		// チーム編成タブ
		else if (action == DominationDetailView.Action.SelectedTeamTab)
		{
			int clearTeamIdx;
			// Array.IndexOf returns -1 when the quest is no longer in SeihaQuestList, and that
			// case only restarts the loop.
			if (datamodel.SeihaQuestList != null && 0 <= (clearTeamIdx = Array.IndexOf<DominationDatamodel.ChallengeQuest>(datamodel.SeihaQuestList, quest)))
			{
				// 通常戦
				if (BattleMode == DominationDatamodel.BATTLE_MODE.NORMAL)
				{
					// 制覇戦クリアチーム情報を取ってきていない場合は取ってくる
					if (quest.ClearTeamsNormalSeiha == null || quest.ClearTeamsNormalSeiha.Length == 0)
					{
						// Clear-team data is requested only while the quest's array is null or
						// empty. The callback fills the window only on success but restarts the
						// loop either way.
						datamodel.Request_DominationClearTeamInfo(quest.QuestID, delegate (bool success)
						                                          {
							if (success)
							{
								detailWin.SetTeamInfo(quest.ClearTeamsNormalSeiha);
								
							}
							// タッチを受け付けるようにしなおし
							detailWin.IsTouchReject = true;
							StartCoroutine("DetailWindowAction", quest);
						});
					}
					else
					{
						detailWin.SetTeamInfo(quest.ClearTeamsNormalSeiha);
						// タッチを受け付けるようにしなおし
						detailWin.IsTouchReject = true;
						StartCoroutine("DetailWindowAction", quest);
					}
				}
				// アリーナ
				else
				{
					// アリーナ戦クリアチーム情報を取ってきていない場合は取ってくる
					if (quest.ClearTeamsArenaSeiha == null || quest.ClearTeamsArenaSeiha.Length == 0)
					{
						datamodel.Request_ArenaSeihaClearTeamInfo(quest.QuestID, delegate (bool success)
						                                          {
							if (success)
							{
								detailWin.SetTeamInfo(quest.ClearTeamsArenaSeiha);
							}
							// タッチを受け付けるようにしなおし
							detailWin.IsTouchReject = true;
							StartCoroutine("DetailWindowAction", quest);
						});
					}
					else
					{
						detailWin.SetTeamInfo(quest.ClearTeamsArenaSeiha);
						// タッチを受け付けるようにしなおし
						detailWin.IsTouchReject = true;
						StartCoroutine("DetailWindowAction", quest);
					}
				}
			}
			else
			{
				StartCoroutine("DetailWindowAction", quest);
			}
		}
		else
		{
			StartCoroutine("DetailWindowAction", quest);
		}
	}

	//--------------------------------------------------------------------------------
	/// <summary>
	/// クエスト挑戦
	/// </summary>
	private IEnumerator PlayQuest(DominationDatamodel.ChallengeQuest quest)
	//--------------------------------------------------------------------------------
	{
		// Arena mode bypasses the recovery dialogs even when AP is short and goes straight to the
		// battle hand-off.
		if (quest == null)
			yield break;

		// AP不足
		bool isAPShort = false;
		// Example: CurrentStamina 8 and UseAP 10 set isAPShort; in normal mode this leads to the
		// recovery dialogs, and in arena mode straight to battle.
		if (UserInfo.Inst.CurrentStamina < quest.UseAP)
		{
			isAPShort = true;
		}
		
		if (isAPShort && BattleMode != DominationDatamodel.BATTLE_MODE.ARENA)
		{
			// 残AP回復手段無し
			if (UserInfo.Inst.Cp <= 0 &&
			    UserInfo.Inst.PotStamina <= 0 &&
			    UserInfo.Inst.ApRecover10 <= 0)
			{
				// With no CP, potions or recovery drinks left, the CP store is offered.
				// isClickRight records that the store path was taken, so the dialog's close
				// delegate does not also restart DetailWindowAction.
				string message = string.Format(Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_MESSAGE"), Localization.Get("CP"), Localization.Get("CP"));
				bool isClickRight = false;
				
				CommonDialog.ShowYesNoDialog(null, message, Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_NO"), Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_OK"),
				                             null,
				                             delegate
				                             {
					isClickRight = true;
					CommonDialog.ClosePeekDialog();
					// CP購入画面へ遷移
					PurchaseCpMain.CreateAdditiveScene(
						delegate (int cp)
						{
							// After the store, a positive cp retries PlayQuest from the AP check,
							// while zero returns to the detail window.
							if (cp > 0)
							{
								StartCoroutine("PlayQuest", quest);
							}
							else
							{
								// 挑戦キャンセル
								StartCoroutine("DetailWindowAction", quest);
							}
						}
					);
				},
				delegate
				{
					// ショップ画面が表示されていた場合はポップアップは削除される
					if (!isClickRight)
					{
						StartCoroutine("DetailWindowAction", quest);
					}
				}
				);
			}
			else
			{
					// When some recovery means exists, the user picks CP or an item. Each branch
					// ends by restarting either PlayQuest, which repeats the AP check, or
					// DetailWindowAction.
					MissionSelectionUseRecovery.OpenSelectUseRecovery(delegate() // CPを回復する場合
					                                                  {
						ContinueSelectWin.Open(Localization.Get("ITEM_USE_WIN_USE_CP_TITLE"), 
						                       Localization.Get("ITEM_USE_WIN_USE_CP_MESSAGE_2"), 
						                       Localization.Get("ITEM_USE_WIN_BUTTON_NO"), 
						                       Localization.Get("ITEM_USE_WIN_BUTTON_OK"), 
						                       ContinueSelectWin.ItemType.CP, UserInfo.Inst.Cp, 1, null,
						                       delegate() // OK
						                       {
							// APRecovery is called with consume_type 0 here and 1 in the item
							// branch, and it uses that type to pick the success message.
							APRecovery(0, 0, delegate (bool success)
							           {
								if (success)
								{
									StartCoroutine("PlayQuest", quest);
								}
								else
								{
									StartCoroutine("DetailWindowAction", quest);
								}
							});
						},
						null,
						delegate() // CANCEL
						{
							StartCoroutine("DetailWindowAction", quest);
						});
					},
					delegate(int itemID) // アイテムを回復に使用する場合
					{
						int recover = 0;        
						// recover holds the owned count for the chosen item; any other ID leaves
						// 0.
						switch(itemID) // アイテム毎の回復するAPを取得
						{
							case 1 : // AP回復薬
								recover = UserInfo.Inst.PotStamina;
								break ;
							case 300 : // 黒蜜ドリンク
								recover = UserInfo.Inst.ApRecover10;
								break ;
						}
						
						ChooseItemUseItemWin.OpenUseItemWin(itemID, recover,
						                                    delegate()
						                                    {
							CommonDialog.ClosePeekDialog();
							StartCoroutine("DetailWindowAction", quest);
						},
						delegate()
						{
							// アイテムを消費。消費後は自動で回復アイテム選択ダイアログに戻ってくる	
							APRecovery(1, itemID, delegate(bool success)
							           {
								// PlayQuest restarts whether or not recovery succeeded, so a
								// failure leads back through the AP check.
								StartCoroutine("PlayQuest", quest);
							});
						},
						null);
					},
					delegate()
					{
						StartCoroutine("DetailWindowAction", quest);
					});
			}
		}
		// AP足りていればバトルに行く
		else
		{
			// バトルシーンへ受け渡し
			if (quest.IsArenaBattle)
			{
				// For arena quests, QuestID is passed as the opponent user_id. battle_mode is
				// written into this scene's args before leaving, so OnSingletonAwake can read the
				// arena mode back from them.
				int user_id = quest.QuestID;

				if (SceneManager.CurrentScene.args == null)
				{
					SceneManager.CurrentScene.args = new Dictionary<string, object>();
				}
				// 制覇戦戻り用フラグ
				SceneManager.CurrentScene.args["battle_mode"] = DominationDatamodel.BATTLE_MODE.ARENA;

				// 通常戦の状態を取得
				var args = new KeyValuePair<string, object>[] 
				{
					new KeyValuePair<string,object>("type", 1),
					new KeyValuePair<string,object>("user_id", user_id),
					new KeyValuePair<string,object>("enemy_name", quest.Name),
					new KeyValuePair<string,object>("battle_type",	PvpFormationMain.BATTLE_TYPE.SEIHA_VS),
					new KeyValuePair<string,object>("default_ap",	quest.NormalAp),
					new KeyValuePair<string,object>("campaign_ap",	quest.CampaignAp),
					new KeyValuePair<string,object>("campaign_end_time",quest.CampaignInfo != null ? quest.CampaignInfo.end_ms : 0L),
					new KeyValuePair<string,object>("is_revenge", false),
					new KeyValuePair<string,object>("quest_status", quest.Status),
					new KeyValuePair<string,object>("cost_limit", quest.Cost)
				};
				SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3f, true, true, false, true, args);
			}
			// ノーマル
			else
			{
				if (SceneManager.CurrentScene.args == null)
				{
					SceneManager.CurrentScene.args = new Dictionary<string, object>();
				}
				// 制覇戦戻り用フラグ
				SceneManager.CurrentScene.args["battle_mode"] = DominationDatamodel.BATTLE_MODE.NORMAL;

				// 通常戦の状態を取得
				SceneMessenger.ClearMsgMissionBattle();
				// The mission battle message is cleared and refilled with this quest's data before
				// moving to team confirmation; the fourth argument is true only when Status is 1.
				SceneMessenger.SaveMsgMissionBattle(
					quest.QuestID, 
					quest.Status,
					GameDef.QUEST_TYPE_SEIHA,
					quest.Status == 1,
					quest.Name,
					string.Empty,
					quest.Difficulity,
					quest.SPGuest, 
					false,
					false,
					1,
					0,
					quest.CampaignAp,
					quest.CampaignInfo != null ? quest.CampaignInfo.end_ms : 0L,
					-1,
					0
				);
				
				SceneManager.ReturnToScene(SceneManager.SceneList.TeamConfirmation, SceneManager.Type.Object, false, 0.3f, true, true, false, true, null);
			}
		}
	}

	//--------------------------------------------------------------------------------
	/// <summary>
	/// AP回復
	/// </summary>
	//--------------------------------------------------------------------------------
	private void APRecovery(int consume_type, int id, System.Action<bool> endFunc)
	{
		// Closes the topmost dialog first, then asks UserInfo to recover AP. On success, endFunc
		// waits until the success dialog is dismissed while the stamina display restarts
		// immediately; on failure, endFunc runs at once with false.
		CommonDialog.ClosePeekDialog();
		UserInfo.Inst.RecoverAp(consume_type, id,
		                        (bool useSuccess) =>
		                        {
			// 回復成功
			if (useSuccess)
			{
				// 回復成功ポップアップ
				CommonDialog.ShowOKDialog(null,
				                          consume_type == 0 ? string.Format(Localization.Get("CP_USE_SUCCESS"), 1) : Localization.Get("ITEM_USE_ITEM_SUCCESS"), 
				                          Localization.Get("ITEM_WIN_BUTTON"),
				                          null,
				                          () =>
				                          {
					endFunc(useSuccess);
				},
				null, false);
				
				// プロフィールの更新
				UpdateStamina();
			}
			else
			{
				endFunc(useSuccess);
			}
		});
	}
	
	//--------------------------------------------------------------------------------
	/// <summary>
	/// ステータス変更（素材引き継ぎ遷移で戻ってきた際など）
	/// </summary>
	//--------------------------------------------------------------------------------
	private void RefreshProfile()
	{
		// 値の更新処理
		if (view != null)
		{
			// ユーザ情報
			view.Rank = UserInfo.Inst.Rank.ToString();
			// View fields are set only when the view exists, but UpdateStamina runs even when view
			// is null.
			view.RemainingExp = UserInfo.Inst.RemainingExp.ToString();
			view.ExpBar = UserInfo.Inst.UserExpBarValue;
			// チケット数
			view.TicketNum = UserInfo.Inst.GetItemCount(13000);
		}
		
		// スタミナ
		UpdateStamina();
	}
	
	//--------------------------------------------------------------------------------
	/// <summary>
	/// ステータス表示更新（スタミナ回復）
	/// </summary>
	//--------------------------------------------------------------------------------
	public void StaminaFull()
	{
		// スタミナが全快した場合の表示
		StopCoroutine("UpdateStaminaTime");
		// Reads view without a null check, so it expects BuildScene to have created it. When
		// CurrentStamina exceeds MaxStamina, for example 120 against 100, the text uses the
		// colour-tagged format.
		view.StaminaBar = 1;
		view.Stamina = string.Format(UserInfo.Inst.CurrentStamina > UserInfo.Inst.MaxStamina ? "[ffff00]{0}[-]/{1}" : "{0}/{1}", 
		                             UserInfo.Inst.CurrentStamina, 
		                             UserInfo.Inst.MaxStamina);
		view.RecoveryTime = TimeUtil.Time2String(0, TimeUtil.TIME_TYPE.MMSS);
	}
	
	//--------------------------------------------------------------------------------
	/// <summary>
	/// ステータス表示更新（スタミナ増減中）
	/// </summary>
	//--------------------------------------------------------------------------------
	public void UpdateStamina()
	{
		// スタミナの現在値を格納
		if (view != null)
		{
			// Stopping before starting keeps a single UpdateStaminaTime loop running; that loop
			// animates the bar onward from the value set here.
			view.StaminaBar = UserInfo.Inst.StaminaBarValue;
		}
		
		StopCoroutine("UpdateStaminaTime");
		StartCoroutine("UpdateStaminaTime");
	}
	
	//--------------------------------------------------------------------------------
	/// <summary>
	/// スタミナの回復状態
	/// </summary>
	IEnumerator UpdateStaminaTime()
	//--------------------------------------------------------------------------------
	{
		// 現在時刻
		var startTime = TimeManager.CurrentTime;
		// 終了時間取得
		var endTime = UserInfo.Inst.StaminaRecoverLastTime;
		
		// 回復時間
		var maxStaminaTime = endTime - startTime;
		
		// Equal times mean nothing is left to recover, and they also keep maxStaminaTime from
		// being zero in the division below.
		if (startTime != endTime)
		{
			// Worked example: 30 stamina missing out of 100 over 3000 time units gives increase
			// 30*1000/3000*0.001 = 0.01 per unit and increaseBar 0.0001. After 3000 units, the bar
			// rises by 0.3, for example from 0.7 to 1.0.
			float increase = (UserInfo.Inst.MaxStamina - UserInfo.Inst.CurrentStamina) * 1000 / maxStaminaTime * 0.001f;
			float increaseBar = increase / UserInfo.Inst.MaxStamina;
			float startBarValue = view.StaminaBar;
			
			long remainTime;
			// Ticks once per second until endTime. The text shows the live CurrentStamina, the bar
			// is extrapolated from its start value and the elapsed time, and StaminaFull takes
			// over when the loop ends.
			while (TimeManager.CurrentTime < endTime)
			{
				long lapseTime = TimeManager.CurrentTime - startTime;
				
				// 文字列表示の更新
				view.Stamina = string.Format("{0}/{1}", 
				                             UserInfo.Inst.CurrentStamina, 
				                             UserInfo.Inst.MaxStamina);
				// スライドバーの更新
				view.StaminaBar = startBarValue + lapseTime * increaseBar;
				
				// スタミナ回復残り時間の表示
				remainTime = endTime - TimeManager.CurrentTime;
				view.RecoveryTime = TimeUtil.Time2String(remainTime, TimeUtil.TIME_TYPE.MMSS);
				
				yield return new WaitForSeconds(1);
			}
			
			StaminaFull();
		}
		else
		{
			StaminaFull();
		}
	}
}

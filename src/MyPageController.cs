/*
 * Builds and drives the home (my page) screen: Setup wires every button, fills the status panel
 * and starts a chain of popups. Through that chain, each popup opens the next from its close
 * callback. Swipe input from FingerGestures moves currentIconIndex through the equipped party, and
 * view.ChangeUnitAction redraws the unit from it. Animated redraws run per frame through pro,
 * which Update executes. Update also runs DetailCountAction, which turns a long press on the pilot
 * or robot into the unit detail window. Setup must run before any gesture or public update call,
 * because those read view and datamodel.
 */
#define RECORD_ACTION_LOG

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Heaven;

public class MyPageController : SingletonBase<MyPageController> {
	private const float MoveDis = 5f;
	private const float AnimTime = 0.15f;
	private const float PilotMoveAmount = 300f;
	private const float PilotNameMoveAmount = 400f;
	private const float PilotAnimaSpeed = 300f;
	private const float PilotNameAnimSpeed = 185f;
	private const float RobotMoveAmount = 400f;
	private const float RobotNameAnimSpeed = 280f;
	private const float IconAnimSpeed = 600f;
	private const float RarityAnimSpeed = 0.25f;
	/// <summary>
	/// A swipe counts only when start and end points are at least this many pixels apart. It then
	/// picks the next or previous unit only if its direction is within this many degrees of
	/// horizontal.
	/// </summary>
	private const float MIN_DISTANCE = 50.0f;
	private const float ANGLE = 60.0f;
    private const float DetailOpenTime = 0.5f;
	private const int PresentBoxMaxNum = 99;
	private const int ChangeUnitMinNum = 2;
	private const float TelopStartPos = 300f;
	private const float TelopEndPos = -500f;
	private const float TelopSpeed = 20f;

	/// <summary>
	/// Static, so it outlives this controller. It is only read and cleared here: the card-capacity
	/// check runs only if the flag is still set when the popup chain reaches its end.
	/// </summary>
	public static bool IsCheckUnitmaxExtendWindow = false;

	// ユニット個数拡張用接続
	public class UnitExtensionConnect : ConnectBase
	{
		/// <summary>
		/// Sends a shop purchase for quantity 1 of itemID. It reports only the success flag to
		/// onFinished, so callers must apply any local balance or capacity changes themselves.
		/// </summary>
		public bool ExtensionRequest(int itemID, System.Action<bool> onFinished)
		{
			return Request (GameShopPurchaseRequest.Create (itemID, 1), (bool success, ServerWebResponse response) =>
			{
				if (onFinished != null) onFinished(success);
			}, true);
		}
	}

	/// <summary>
	/// Two rarity-icon positions. SetParameter picks NoSubPilotRarityPos when the unit base has no
	/// p_sub value, and the other one otherwise.
	/// </summary>
	private readonly Vector3 NoSubPilotRarityPos = new Vector3(110f, 40f, 0f);
	private readonly Vector3 subPilotRarityPos = new Vector3(140f, 40f, 0f);

	/// <summary>
	/// Replaced on every unit change so that a long press opens the detail of the unit now shown.
	/// </summary>
	public Action OpenUnitDetailAction;
	/// <summary>
	/// Non-null only while a press is being timed. Update invokes it each frame, and releasing,
	/// swiping or opening the detail sets it back to null.
	/// </summary>
	public Action DetailCountAction;

	private MyPageView view = null;
	private MyPageDataModel datamodel = null;
	private Vector3 pilotRestartPos = default(Vector3);
	private Vector3 pilotNameRestartPos = default(Vector3);
	private Vector3 robotNameRestartPos = default(Vector3);
	/// <summary>
	/// Index into the equipped party's unit array. It wraps at both ends in MoveEnd and is reused
	/// when a unit is refreshed.
	/// </summary>
	private int currentIconIndex = 0;
	private Vector2 moveBeginPos = new Vector2(0, 0);
	private Vector2 moveEndPos = default(Vector2);
	/// <summary>
	/// True only when the last finger-down passed every lock and area check. MoveEnd ignores the
	/// gesture otherwise.
	/// </summary>
	private bool moveBeginReady = false;
	/// <summary>
	/// Cleared as soon as a drag step exceeds MoveDis, so a swipe that started on the pilot does
	/// not also open the unit detail.
	/// </summary>
	private bool openDetail = true;
	private float detailOpenCnt = 0;
	private bool swipeLock = false;
	
	/// <summary>
	/// Runs the per-frame slide animation set in SetParameter. Its Func is set to null when the
	/// slide completes.
	/// </summary>
	private Procedure pro = new Procedure();
	private UnitExtensionConnect connecter = new UnitExtensionConnect();
	public static bool IsOpenedLimitItemConfirm = false;
	
	public bool SwipeLock {
		set { swipeLock = value; }
	}
	
	/// <summary>
	/// Gesture handlers are removed when a scene change starts, not in OnSingletonDestroy. The CP
	/// handler is removed on destroy.
	/// </summary>
	private void Start() {
		FingerGestures.OnFingerDown += MoveBegin;
		FingerGestures.OnDragMove += Moveing;
		FingerGestures.OnFingerMoveEnd += MoveEnd;
		SceneManager.SetChangeSceneStartDelegate(RemoveFingerGesturesDel);
        UserInfo.Inst.onUpdateCP += OnUpdateCP;
    }
	
	/// <summary>
	/// Both calls are per frame: pro advances the unit slide, and DetailCountAction accumulates
	/// press time.
	/// </summary>
	private void Update() {
		pro.Execute();
		if (DetailCountAction != null) {
			DetailCountAction();
		}
	}

	protected override void OnSingletonDestroy() {
		SceneManager.RemoveChangeSceneStartDelegate(RemoveFingerGesturesDel);
		UserInfoWin.CloseWin();
		if(StatusMissionWindow.Instance != null) {
			Destroy(StatusMissionWindow.Instance.gameObject);
		}

		MyPageScrollBanner.Clear();
		Launcher.Manager.Clear();
		CampaignList.Manager.Clear();
        UserInfo.Inst.onUpdateCP -= OnUpdateCP;
    }
	
	private void RemoveFingerGesturesDel() {
		FingerGestures.OnFingerDown -= MoveBegin;
		FingerGestures.OnDragMove -= Moveing;
		FingerGestures.OnFingerMoveEnd -= MoveEnd;
	}
	
	public void Setup(MyPageDataModel datamodel, MyPageView mypageView, GameHomeResponse res) {
		view = mypageView;
		this.datamodel = datamodel;

        MyPageModelController.Inst.Init(datamodel.EquippedParty());
        SingletonBase<MyPageBgController>.Instance.LoadTex(datamodel.ShipID);

        
		// Swiping stays locked while the startup popups run. limitedOfferAction's inner callback
		// is the only place in Setup that releases it.
		SwipeLock = true;
		
		SetupLauncher();
		// The defeat-event button gets a handler and is shown only when the event flag is
		// positive.
		bool hasGekitai = datamodel.GekitaiEventFlg > 0;
		if (hasGekitai) {
			view.battleDefeat.onClick = (GameObject go) => {
				Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_DEFEAT);
				SceneManager.ReturnToScene(SceneManager.SceneList.DefeatMenu, SceneManager.Type.Object);
			};
		}

		view.battleDefeat.gameObject.SetActive(hasGekitai);
		view.battleBtn.onClick = (GameObject go) => {
			MyPage.Sally.Manager.Open();
		};
		view.gashaBtn.onClick = (GameObject go) => {
			Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_GASHA);
			SceneManager.ReturnToScene(SceneManager.SceneList.GashaMenu, SceneManager.Type.Object);
		};
		view.optionBtn.onClick = (GameObject go) => {
			Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_OPTION_MENU);
			SceneManager.ReturnToScene(SceneManager.SceneList.OptionList, SceneManager.Type.Object);
		};
		view.campaignBtn.onClick = (GameObject go) => {
			CampaignList.Manager.Setup();
		};
		view.specialGashaBtn.onClick = (GameObject go) => {
			Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_SPECIAL_GASHA);
			SceneManager.ReturnToScene(
				SceneManager.SceneList.GashaMenu,
				SceneManager.Type.Object,
				true,
				0.3f,
				true,
				true,
				false,
				true,
				new KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.PICKUP),
				new KeyValuePair<string, object>("gasha_default_group", view.specialGashaGGID));
		};
		if(res != null)
			view.InitLimitTimeSpecialGasha(res.p_list);

		// offers is captured by the click handler below and re-read on every click, so the popup
		// shows the current offer list rather than the one present at setup.
		var offers = datamodel.GetSpecialStoreOffer();
		view.InitLimitTimeSpecialStore(offers);
		view.specialStoreBtn.onClick = (GameObject go) => {
			Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_SPECIAL_STORE);
			offers = datamodel.GetSpecialStoreOffer();
			PurchaseCpMain.CreateAdditiveSceneSpecialOffer(offers, (int cp) => 
			{
				view.InitLimitTimeSpecialStore(datamodel.GetSpecialStoreOffer());
				view.CP = UserInfo.Inst.Cp.ToString ();
			},
			offerID => {datamodel.PurchasedSpecialStoreOffer(offerID);});
		};

		view.eventNotification.onClick = (GameObject go) => {
			Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_INFORMATION);
			WebViewWin.Open(Localization.Get("MYPAGE_NOTIFICATION"), NetworkContext.noticeWebURL);
		};
		view.playerInfoBtn.onClick = (GameObject go) => {
			// 非表示など呼ばれ、破棄されない状態かもしれないのでreturn
			if (SingletonBase<MyPageController>.Instance == null){
				return;
			}
			Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_USER_INFO);
			UserInfoWin.OpenWin(null);
		};
		view.statusIconBtn.onClick = (GameObject go) => {
			Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_MISSION);
			JumpStatusMission(StatusMissionView.TabType.Normal_Mission);
		};
		view.btnRaid.onClick = (GameObject go) => {
			Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_QUEST_RAID);
			BannerAction.EnqueueBannerId(700000);
			SceneManager.ReturnToScene(
				SceneManager.SceneList.MissionSelection,
				SceneManager.Type.Object,
				true,
				0.3f,
				true,
				true,
				false,
				true,
				new KeyValuePair<string, object>("tab_type", MissionSelectionView.TabType.RAID));
		};
		
		view.btnLoginBonus.onClick = (GameObject go) => {
			Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_LOGIN_BONUS);
			SceneManager.ReturnToScene(
				SceneManager.SceneList.LoginBonus,
				SceneManager.Type.Object,
				true,
				0.3f,
				true,
				true,
				false,
				true,
				new KeyValuePair<string, object>("is_menu_mode", true));
		};
		if (view.unitTraderBtn != null) {
			view.unitTraderBtn.onClick = (GameObject go) => {
				Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_UNIT_EVOLVE);

				KeyValuePair<string, object>[] setParam = new KeyValuePair<string, object>[1] {
					// ユニットアウェイクン
					new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.awakeningUnit),
				};
				SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, setParam);
			};
			
			GameObject goUnitTrader = view.unitTraderBtn.gameObject;
			if (goUnitTrader) {
				// The awakening trader button is visible only while the user holds at least one
				// awake-unit ticket. JumpStatusMission re-applies this rule after the mission
				// window closes.
				goUnitTrader.SetActive(UserInfo.Inst.AwakeUnitTicket > 0);
			}
		}
		if(LoginContext.m_stamp != null) {
			view.iconLoginBonus.Init(LoginContext.m_stamp.mdm_pty, LoginContext.m_stamp.mdm_pid, LoginContext.m_stamp.mdm_pnm);
			if(LoginContext.m_stamp.mdm_day > 0) {
				view.txtLoginBonusUntil.text = Localization.Get("LOGIN_BONUS_MYPAGE_TXT_ATTRACTIVE_ITEM_DAY_AFTER").Replace("[day]", LoginContext.m_stamp.mdm_day.ToString());
			} else {
				view.txtLoginBonusUntil.text = string.Empty;
			}
		}
		
		// The premium pack button is hidden only in the DEACTIVE state.
		view.premiumPackBtn.gameObject.SetActive(datamodel.PremiumPackState != CommonDefine.PremiumPackState.DEACTIVE);
		// Shared purchase flow for the button and the end-of-pack prompt. On success it reloads
		// MyPage. On failure it calls faileAction, which lets the startup chain continue with
		// limitedOfferAction; the button passes null, so nothing follows.
		Action<System.Action> premiumPackExec = (System.Action faileAction) => {
			Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_PREMIUM_PACK);
			PurchasePremiumPackMain.CreateAdditiveScene(
				success => {
					if (success) {
						SceneManager.ReturnToScene(
							SceneManager.SceneList.MyPage,
							SceneManager.Type.Object,
							true,
							0.3f,
							true,
							true,
							false,
							true,
							null);
					} else {
						if (faileAction != null) faileAction();
					}
				},
				() => {
					JumpStatusMission(StatusMissionView.TabType.Premium_Mission);
				},
				() => {
					Heaven.ToolLog.SetLogAction(9007);
					KeyValuePair<string, object>[] setParam = new KeyValuePair<string, object>[1] {
						// チップトレーダー
						new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.SSChip),
					};
					SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, setParam);
				});
		};
		view.premiumPackBtn.onClick = (GameObject go) => {
			premiumPackExec(null);
		};
		
		view.multiBtn.onClick = (GameObject go) => {
			SceneManager.ReturnToScene(SceneManager.SceneList.Multi, SceneManager.Type.Object);
		};
		
		view.multiLobbyBtn.onClick = (GameObject go) => {
			SceneManager.ReturnToScene(SceneManager.SceneList.MultiLobby, SceneManager.Type.Object);
		};

		if(view.advertisingBtn != null) {
			view.advertisingBtn.onClick = (GameObject go) => {
				Application.RequestAdvertisingIdentifierAsync((string advertisingId_, bool trackingEnabled_, string error_)=>{
					view.advertisingLabel.text = "ID:" + advertisingId_ + "\nerror:"+ error_;
					view.dispAdvertisingListener.gameObject.SetActive(true);
				});
			};
			view.dispAdvertisingListener.onClick = (GameObject go) => {
				view.dispAdvertisingListener.gameObject.SetActive(false);
			};
		}
		
		view.presentboxBtn.onClick = (GameObject go) => {
			Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_PRESENT_BOX);
			SceneManager.ReturnToScene(SceneManager.SceneList.PresentBox, SceneManager.Type.Object);
		};
		
		view.GashaNotificationNum = datamodel.GashaNotificationNum;
		view.StatusMissionNotificationInfo = datamodel.ClearedMissionNum;
		view.GekitaiNotificationInfo = DefeatEventData.isFirstTime(datamodel.GekitaiEventFlg) ? "!" : string.Empty;
		view.PresentNotificationNum = datamodel.PresentNum;
		SetTelop(0);
		MyPageScrollBanner.Setup(datamodel.BannerList);
		MyPageScrollBanner.IsDisableAutoScroll = true;
		
		view.SetRaidBtnShow(datamodel.RaidCount);
		
		// With fewer than ChangeUnitMinNum (2) units, the swipe lock is set and the hit area is
		// not activated. Otherwise the hit area is turned on for swiping.
		if (datamodel.UnitNum < ChangeUnitMinNum) {
			swipeLock = true;
		} else {
			view.HitActive = true;
		}
		// Slide start points are captured here, offset left by the move amount. The sine slide in
		// SetParameter ends exactly back at these captured positions, because sin(90°) = 1 adds
		// the same amount back.
		pilotRestartPos = view.Pilot.transform.localPosition + (Vector3.left * PilotMoveAmount);
		pilotNameRestartPos = view.PilotNameTrans.localPosition + (Vector3.left * PilotNameMoveAmount);
		robotNameRestartPos = view.RobotNameTrans.localPosition + (Vector3.left * PilotNameMoveAmount);


		// Redraws the unit at changeIdx from the equipped party. It returns early for a null or
		// empty party and otherwise expects changeIdx to be within party.unit.
		view.ChangeUnitAction = (bool useAnim, int changeIdx) => {
			if(useAnim) {
				SeManager.PlaySE( SECommonDef.SWIPE );
			}
			
			var party = datamodel.EquippedParty();

			if(party == null || party.unit.Length == 0) {
				return;
			}
			
			var unit = party.unit[changeIdx];
			var ubase =  DataContext.GetUnitBaseData(unit.bid);
			var pilotname = ubase.p_name;
			string pilotstyle = PilotChangePilotCustomModelData.GetPilotMImageForSkin(unit);
			bool isPilotChip = false;
			// A pilot chip overrides the name only when its image is not empty. isPilotChip ends
			// true only when chip data exists and the skin image type is 0, which makes
			// PilotSetting drop the pilot material.
			if(unit.p_chip_bid > 0) {
				var pilotChipBaseData = DataContext.GetPilotChipBaseData(unit.p_chip_bid);
				if(pilotChipBaseData != null) {
					isPilotChip = true;
					if(pilotChipBaseData.image != String.Empty) {
						pilotname = pilotChipBaseData.pilot_chip_name;
					}
					int pilotImageType = PilotChangePilotCustomModelData.GetPilotMImageTypeForSkin(unit);
					if(pilotImageType == 0) {
						isPilotChip = true;
					} else {
						isPilotChip = false;
					}
				}
			}

			view.SubPilot.InitIcon(unit.bid);

			// ユニット詳細を開く
			OpenUnitDetailAction = () => {             
				SeManager.PlaySE(SECommonDef.WINDOW_OPEN, false);
				// The detail's callback refreshes the gold label, since actions inside the detail
				// window can change gold.
				CardDetailManager.ShowCardDetail(0, unit.uid, -1, null, lockState => { view.Money = UserInfo.Inst.Gold.ToString(); } );
			};

			SetParameter(
				changeIdx,
				pilotname,
				ubase.m_name,
				ubase.w_name,
				ubase.img_m,
				pilotstyle,
				ubase.rarity,
				useAnim,
				string.IsNullOrEmpty(ubase.p_sub),
				ubase.IsSpecificAbility(StructDefExtentions.SpecificAbilityType.ALL),
				isPilotChip);
		};

		// Another scene can request a starting unit through the "start_idx" argument. The value is
		// unboxed directly, so it must have been stored as an int.
		int StartIdx = 0;
		if (SceneManager.CurrentScene.args != null) {
			object objStartIdx;
			if (SceneManager.CurrentScene.args.TryGetValue("start_idx", out objStartIdx)) {
				StartIdx = (int)objStartIdx;
			}
		}

		currentIconIndex = StartIdx;
		view.ChangeUnitAction(false, StartIdx);

		// Last step of the startup chain. It re-shows the current unit with animation, then runs
		// the capacity check only if the flag survived. The flag survives only when the previous
		// scene was the gasha menu or login bonus, or when there is no previous scene, and it is
		// cleared afterwards in every case.
		Action OpenUnitMaxExtendWindow = () => {
			view.ChangeUnitAction(true, StartIdx);

			// チュートリアルのガチャ後の復帰はすぐ表示するよう前シーン名が一致しなければ抜ける
			if (SceneManager.PrevScene != null) {
				string prevSceneName = string.Empty;
				string loginBonusSceneName = string.Empty;
				SceneManager.sceneDir.TryGetValue(SceneManager.SceneList.GashaMenu, out prevSceneName);
				SceneManager.sceneDir.TryGetValue(SceneManager.SceneList.LoginBonus, out loginBonusSceneName);
				if ((SceneManager.PrevScene.name != prevSceneName) && (SceneManager.PrevScene.name != loginBonusSceneName))
				{
					IsCheckUnitmaxExtendWindow = false;
				}
			}
			if (IsCheckUnitmaxExtendWindow && UserInfo.Inst.CardNum > UserInfo.Inst.CardMax){
				CheckCardExtensionStart(null);
			}
			IsCheckUnitmaxExtendWindow = false;
		};

		// When no content-unlock notice is pending, the chain goes straight to
		// OpenUnitMaxExtendWindow. Otherwise StartNotice shows the notices first, and the release
		// view for key 3 sends the user to the challenge tab when it finishes.
		Action OpenContentsNoticeAction = () =>
		{
			if (OpenContents.Manager.IsNotice == false)
			{ // 開放演出なかったら呼ぶ
				if (OpenUnitMaxExtendWindow != null) OpenUnitMaxExtendWindow();
			}
			else
			{ // 開放演出あったら呼ぶ
				var releaseViewActionDic = new Dictionary<int, Action>()
				{
					{3, () => OpenContents.Manager.RequestGameContentsReleaseView(3, OnFinishedRequestContentsReleaseView)},
				};
				OpenContents.Manager.StartNotice(OpenUnitMaxExtendWindow, releaseViewActionDic);
			}
		};


		// Opens the popup special offers, then the limited-item notice, then the reward check.
		// Once the limited-item scene closes, swiping and banner auto-scroll are unlocked, and the
		// content-unlock step follows the reward dialog.
		Action limitedOfferAction = () => {
			var popupOffers = this.datamodel.GetPopupSpecialStoreOffer(true);
			
			PurchaseCpMain.CreateAdditiveSceneSpecialOffer(popupOffers, (int cp_spstore)=>{
				view.CP = UserInfo.Inst.Cp.ToString ();
				view.InitLimitTimeSpecialStore(datamodel.GetSpecialStoreOffer());
				
				// The limited-item list is passed only the first time, because the static flag is
				// set right after. Later visits to this screen pass null.
				var limitItemList = (IsOpenedLimitItemConfirm == false) ? datamodel.ListItemTerms : null;
				IsOpenedLimitItemConfirm = true;
				LimitItemMain.CreateAdditiveSceneMypage(limitItemList, () =>
				{
					SwipeLock = false;
					MyPageScrollBanner.IsDisableAutoScroll = false;
					
					AtomManagerHeavenApp atom = SingletonBase<AtomManager>.Instance as AtomManagerHeavenApp;
					atom.CheckReward(() =>
					{
						AtomManagerHeavenApp.OpenRewardDialog(()=>
						{ // 新規配布予定の有償石ダイアログ閉じた
							if (OpenContentsNoticeAction != null) OpenContentsNoticeAction();
						});
					});
				});
			},
			offerID=>{datamodel.PurchasedSpecialStoreOffer(offerID);});
		};

		// If the premium pack has ended, a prompt offers to buy again. OK runs the purchase with
		// limitedOfferAction as its failure continuation, and any other close goes straight to
		// limitedOfferAction.
		Action PremiumPackEndAction = () => {
			if (datamodel.IsPremiumPackEnd) {
				SimpleWin.OpenWin(
					"premium_pack_end",
					"Assets/Design/MenuUI/MenuFlow/MyPage/Prefab/panel_premium_pack_end.prefab",
					true,
					onOkAction: null,
					onCloseAction: (SimpleWin simpleWin) => {
						if (simpleWin.IsOK) {
							premiumPackExec(limitedOfferAction);
						} else {
							limitedOfferAction();
						}
					});
			} else {
				limitedOfferAction();
			}
		};

		// Start of the startup popup chain: the top notice banner, then the help reward check,
		// then the item conversion rewards in order, and then PremiumPackEndAction.
		TopNoticeBanner.OpenWin(
			this.datamodel.GetResponseTimeStamp,
			() =>
		    {
				// ヘルプ閲覧報酬チェック
				LoginContext.HelpPrizeCheck(() =>
				{
					// アイテム交換報酬チェック
					this.OpenItemConvertReward(this.datamodel.RewardPrizeList, 0, PremiumPackEndAction);
				});
			});
		
		// ホームモデル表面・裏面ボタンイベント接続
		view.Pilot.GetComponent<UIEventListener>().onPress = PressDetail;
		// Both the pilot image and the robot button share one press handler, so a long press on
		// either opens the detail.
		view.robotBtn.onPress = PressDetail;
		
		view.UserName = UserInfo.Inst.Name;
		view.Rank = string.Format("{0}", UserInfo.Inst.Rank);
		view.Stamina = string.Format("{0}/{1}", UserInfo.Inst.CurrentStamina, UserInfo.Inst.MaxStamina);
		view.Money = string.Format("{0}", UserInfo.Inst.Gold);
		view.CP = string.Format("{0}", UserInfo.Inst.Cp);
		view.StaminaBar = UserInfo.Inst.StaminaBarValue;
		view.ExpBar = UserInfo.Inst.UserExpBarValue;
		view.RemainingExp.text = UserInfo.Inst.RemainingExp.ToString();

		// The circle light animation depends on whether stamina is below max at setup. It is not
		// switched again when the countdown reaches full.
		if(UserInfo.Inst.CurrentStamina < UserInfo.Inst.MaxStamina) {
			view.PlayAnimCircleLight("center_circle_light_a");
		} else {
			view.PlayAnimCircleLight("center_circle_light_b");
		}

		// The coroutine is stopped first so that calling Setup again does not leave two countdowns
		// writing the same labels.
		StopCoroutine("UpdateStaminaTime");
		StartCoroutine("UpdateStaminaTime");
	}

	private void OnFinishedRequestContentsReleaseView(bool isSuccess_)
	{ // 部隊開放通知した後に動かしたいシーンへ
		var setParam = new KeyValuePair<string, object>[1] {
			new KeyValuePair<string, object>("tab_type", MissionSelectionView.TabType.CHALLENGE),
		};
		SceneManager.ReturnToScene(SceneManager.SceneList.MissionSelection, SceneManager.Type.Object, false, 0.3f, true, true, false, true, setParam);
	}

	private void JumpStatusMission(StatusMissionView.TabType startTab) {
		StatusMissionWindow.Open(
			datamodel.PremiumPackState,
			datamodel.PremiumPackEnd,
			() => {
				// View events are disabled while the mission window is open and re-enabled in its
				// close callback. That callback also refreshes the ticket-dependent trader button,
				// the mission badge count, CP and gold.
				SystemFunction.DisableEvents(this.view.gameObject, true);
			},
			count => {
				SystemFunction.EnableEvents(this.view.gameObject);
				GameObject goUnitTrader = view.unitTraderBtn != null ? view.unitTraderBtn.gameObject : null;
				if (goUnitTrader) {
					goUnitTrader.SetActive(UserInfo.Inst.AwakeUnitTicket > 0);
				}
				view.StatusMissionNotificationInfo = count;
				view.CP = UserInfo.Inst.Cp.ToString();
				view.Money = UserInfo.Inst.Gold.ToString();
			},
			startTab);
	}

	private void SetupLauncher() {
		Launcher.Manager.Setup(null);
		Launcher.Manager.SetOpenBtnOnClick(view.launcherBtn);
		Launcher.Manager.SetPremiumPackEventListener(
			(GameObject go) => {
				Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_PREMIUM_PACK);
				PurchasePremiumPackMain.CreateAdditiveScene(
					success => {
						if (success) {
							// Unlike the home button flow, launcher purchases move scenes only
							// after Launcher.Manager.CheckMoveScene approves the target.
							if (Launcher.Manager.CheckMoveScene("my_page")) {
								SceneManager.ReturnToScene(
									SceneManager.SceneList.MyPage,
									SceneManager.Type.Object,
									true,
									0.3f,
									true,
									true,
									false,
									true,
									null);
							}
						}
					},
					() => {
						JumpStatusMission(StatusMissionView.TabType.Premium_Mission);
					},
					() => {
						if (Launcher.Manager.CheckMoveScene("chip_trader")) {
							Heaven.ToolLog.SetLogAction(9007);
							KeyValuePair<string, object>[] setParam = new KeyValuePair<string, object>[1] {
								// チップトレーダー
								new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.SSChip),
							};
							SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, setParam);
						}
					});
			});
	}
	
	// パイロット・機体のボタンが押された時関数
	private void PressDetail(GameObject go, bool push) {
		// A press with no timer running starts one. Any other call, including the release, cancels
		// it. The timer opens the detail after DetailOpenTime (0.5 s) only if openDetail is still
		// true, so a drag of more than MoveDis pixels during the hold suppresses it.
		if (push && DetailCountAction == null) {
			detailOpenCnt = 0;
			DetailCountAction = () => {
				detailOpenCnt += Time.deltaTime;
				if (detailOpenCnt > DetailOpenTime && openDetail) {
					DetailCountAction = null;
					detailOpenCnt = 0;
					if (OpenUnitDetailAction != null) {
						OpenUnitDetailAction();
					}
				}
            };
        } else {
            DetailCountAction = null;
        }
    }

	public void UpdateMyPageDraw(SSvUnit unit_changed) {
		// A refresh with a uid of zero or below, or before Setup has run, skips the party update
		// and only redraws gold and CP.
		if(view != null && datamodel != null && unit_changed != null && unit_changed.uid > 0) {
			datamodel.UpdatePartyUnit(unit_changed);
			if(view.ChangeUnitAction != null) {
				view.ChangeUnitAction(true, currentIconIndex);
			}
		}

		UpdateMyPageGoldDraw();
	}

	public void UpdateMyPageGoldDraw() {
		if(view != null && UserInfo.Inst != null) {
			view.Money = string.Format("{0}", UserInfo.Inst.Gold);
			view.CP = UserInfo.Inst.Cp.ToString();
		}
	}
	
	public void UpdateGashaBadge(int f_coin_before, int f_coin_after) {
		if(view != null && f_coin_before != f_coin_after) {
			// 以前の表示数と比較して一致しなかったら変更する
			int diffBadgeNum = (f_coin_after / 200) - (f_coin_before / 200);
			view.GashaNotificationNum = datamodel.GashaNotificationNum = GetGashaBadgeNum() + diffBadgeNum;
		}
	}

	public int GetGashaBadgeNum() {
		if(datamodel != null) {
			return datamodel.GashaNotificationNum;
		}
		return 0;
	}

	public void RenewCpAndGold() {
		view.CP = UserInfo.Inst.Cp.ToString();
		view.Money = UserInfo.Inst.Gold.ToString();
	}
	
	private void MoveBegin(int fingerIndex, Vector2 fingerPos) {
		openDetail = true;

		// A swipe can start only when the lock is off and no detail, mission, web or user info
		// window exists. The finger must also be inside the flick area while no purchase scene,
		// launcher, sally menu or campaign list is open.
		if(!swipeLock
		   && SingletonBase<CardDetailManager>.Instance == null
		   && SingletonBase<StatusMissionWindow>.Instance == null
		   && SingletonBase<WebViewWin>.Instance == null
		   && SingletonBase<UserInfoWin>.Instance == null) {
			if(view.FlickArea().Contains(fingerPos)
			   && PurchaseCpMain.ExistPurchaseScene == false
			   && Launcher.Manager.IsOpen == false
			   && MyPage.Sally.Manager.IsOpen == false
			   && CampaignList.Manager.IsOpen == false) {
				moveBeginPos = fingerPos;
				moveBeginReady = true;
				return;
			}
		}
		
		moveBeginReady = false;
	}
	
	private void Moveing(Vector2 fingerPos, Vector2 delta) {
		if(delta.magnitude > MoveDis && openDetail) {
			openDetail = false;
		}
	}
	
	private void MoveEnd(int fingerIndex, Vector2 fingerPos) {
		if(!moveBeginReady) {
			return;
		}
		
		moveEndPos = fingerPos ;
		// Direction in degrees from −180 to 180. 0 is a swipe to the right, and ±180 is a swipe to
		// the left.
		float degree = Mathf.Atan2(moveEndPos.y - moveBeginPos.y, moveEndPos.x - moveBeginPos.x) * 180.0f / Mathf.PI;
		
		float dis = Vector2.Distance(moveEndPos, moveBeginPos);
		if(dis < MIN_DISTANCE) {
			return;
		}
		
		// A right swipe within 60° of horizontal steps back, and a left swipe beyond 120° steps
		// forward; both wrap around the party. Mostly vertical swipes between 60° and 120° change
		// nothing. For example, from (100,100) to (200,120) gives about 11° over about 102 px, so
		// with 4 units index 0 becomes 3.
		if(Mathf.Abs(degree) < ANGLE) {
			--currentIconIndex;
			if(currentIconIndex < 0) {
				currentIconIndex = datamodel.UnitNum-1;
			}
			view.ChangeUnitAction(true, currentIconIndex);
		} else if(Mathf.Abs(degree) > 120.0f) {
			++currentIconIndex;
			if(currentIconIndex > datamodel.UnitNum-1) {
				currentIconIndex = 0;
			}
			view.ChangeUnitAction(true, currentIconIndex);
		}

		// Any completed swipe cancels a pending long-press timer, even one too short or too
		// vertical to change units.
		DetailCountAction = null;
		
		moveBeginReady = false;
	}
	
	private IEnumerator UpdateStaminaTime() {
		long startTime = TimeManager.CurrentTime;
		// The countdown targets MaxStaminaTime from now. When that is zero, the start equals the
		// end and the branch below goes straight to StaminaFull, which also avoids the division by
		// zero.
		long endTime = TimeManager.CurrentTime + UserInfo.Inst.MaxStaminaTime;
		UILabel label = view.WaitTime;

		if(startTime != endTime) {
			// スタミナが増えるスピードで何ミリ秒で上がれば最大のスタミナになるか
			// ex.40ミリ秒に1スタミナずつ増える(0~40ms:0stamina, 40~80ms:1stamina, 80~120ms:2stamina...)
			float increase = (UserInfo.Inst.MaxStamina - UserInfo.Inst.CurrentStamina) * 1000 / UserInfo.Inst.MaxStaminaTime * 0.001f;
			// スタミナゲージがスタミナに比べてどのくらい増えるか
			float increaseBar = increase / UserInfo.Inst.MaxStamina;

			float startBarValue = view.StaminaBar;
			long remainTime;
			// Labels are refreshed once per second until endTime. Because the bar is extrapolated
			// from its starting value, it is not re-read from the stamina value.
			while(TimeManager.CurrentTime < endTime) {
				long lapseTime = TimeManager.CurrentTime - startTime;
				view.Stamina = string.Format("{0}/{1}", UserInfo.Inst.CurrentStamina, UserInfo.Inst.MaxStamina);
				
				view.StaminaBar = startBarValue + lapseTime * increaseBar;

				remainTime = endTime - TimeManager.CurrentTime;
				label.text = TimeUtil.Time2String(remainTime, TimeUtil.TIME_TYPE.MMSS);
				yield return new WaitForSeconds(1);
			}
			StaminaFull();
		} else {
			StaminaFull();
		}
	}
	
	private void StaminaFull() {
		view.StaminaBar = 1f;
		
		int curStamina = UserInfo.Inst.CurrentStamina;
		int maxStamina = UserInfo.Inst.MaxStamina;
		// A value below max is shown as max, because the countdown has ended. A value above max is
		// shown wrapped in a yellow colour tag.
		if(curStamina < maxStamina) {
			curStamina = UserInfo.Inst.MaxStamina;
		}
		view.Stamina = string.Format(curStamina > maxStamina ? "[ffff00]{0}[-]/{1}" : "{0}/{1}", curStamina, maxStamina);
		view.WaitTime.text = TimeUtil.Time2String(0L, TimeUtil.TIME_TYPE.MMSS);
	}
	
	/// <summary>
	/// When animated, the pilot fades out first. Its fade-finish callback hides the rarity,
	/// installs the per-frame slide in pro and starts the fade back in. The 10-argument
	/// SetParameter runs on the slide's first frame, so the new data appears only once the old
	/// image is gone. Without animation, everything is applied at once.
	/// </summary>
	private void SetParameter(int targetIdx, string pilotname, string machinename, string skill, string robotstyle, string pilotstyle, int rarityType, bool useAnim, bool noSubPilot, bool spIcon, bool isPilotChip) {
		if(!view.Display) {
			view.Display = true;
		}
		
		// パイロットパラメータセット
		if(useAnim) {
			// フェードアウト
			TweenAlpha hideAlpha = TweenAlpha.Begin(view.Pilot.gameObject, 0.105000004f, 0f);
			hideAlpha.from = 1f;
			
			EventDelegate.Add(hideAlpha.onFinished, () => {

				// レアリティ隠す
				view.Rarity.color = new Color(1f, 1f, 1f, 0f);
				// The pilot's scale is reset instantly (duration 0) before the new unit appears.
				TweenScale.Begin(view.Pilot.gameObject, 0f, Vector3.one);
				
				// アニメーション用パラメータをセット
				float pilotAngle = 0;
				float pilotNameAngle = 0;
				float robotNameAngle = 0;
				
				float maxAngle = 90f;
				bool setParam = true;

				pro.Func = () => {
					if(setParam) {
						SetParameter(pilotname, machinename, skill, robotstyle, pilotstyle, rarityType, targetIdx, useAnim, spIcon, isPilotChip);
						setParam = false;
					}

					// Rarityゲージを調整
					view.Rarity.transform.localPosition = noSubPilot ? NoSubPilotRarityPos : subPilotRarityPos;

					
					// パイロットアニメーションをSinカーブに沿ってセット
					view.Pilot.transform.localPosition = Vector3.right * (Mathf.Sin(pilotAngle * Mathf.PI / 180) * PilotMoveAmount)
						+ pilotRestartPos;
					// Each angle advances by its speed in degrees per second and is clamped to
					// 90°. The pilot needs about 0.3 s, the robot name about 0.32 s and the pilot
					// name about 0.49 s. The slide ends only when all three reach 90°.
					pilotAngle = Mathf.Min((pilotAngle += Time.deltaTime * PilotAnimaSpeed), maxAngle);
					
					
					view.PilotNameTrans.localPosition = Vector3.right * (Mathf.Sin(pilotNameAngle * Mathf.PI / 180) * PilotNameMoveAmount)
						+ pilotNameRestartPos;
					pilotNameAngle = Mathf.Min((pilotNameAngle += Time.deltaTime * PilotNameAnimSpeed), maxAngle);
					
					
					view.RobotNameTrans.localPosition = Vector3.right * (Mathf.Sin(robotNameAngle * Mathf.PI / 180) * PilotNameMoveAmount)
						+ robotNameRestartPos;
					robotNameAngle = Mathf.Min((robotNameAngle += Time.deltaTime * RobotNameAnimSpeed), maxAngle);
					
					
					// 全てアニメーションし終わったら、End Procedure
					if(pilotAngle == maxAngle && pilotNameAngle == maxAngle && robotNameAngle == maxAngle) {
						// Final positions are written again at exactly 90° so that every element
						// lands on its captured resting point before Func is cleared.
						view.Pilot.transform.localPosition = Vector3.right * (Mathf.Sin(pilotAngle * Mathf.PI / 180) * PilotMoveAmount)
							+ pilotRestartPos;
						view.PilotNameTrans.localPosition = Vector3.right * (Mathf.Sin(pilotNameAngle * Mathf.PI / 180) * PilotNameMoveAmount)
							+ pilotNameRestartPos;
						view.RobotNameTrans.localPosition = Vector3.right * (Mathf.Sin(robotNameAngle * Mathf.PI / 180) * PilotNameMoveAmount)
							+ robotNameRestartPos;
						
						pro.Func = null;
					}
				};

				IconSetting(rarityType, targetIdx);
				TweenAlpha.Begin(view.Pilot.gameObject, AnimTime, 1f);
			}, true);
		} else {
			// 0点
			IconSetting(rarityType, targetIdx);
			SetParameter(pilotname, machinename, skill, robotstyle, pilotstyle, rarityType, targetIdx, useAnim, spIcon, isPilotChip);
		}
	}

	private void SetTelop(int index) {
		// Each message starts at x = 300 and moves for TelopSpeed seconds to −500 minus its
		// printed width, so it fully leaves the area. For example, a 400 px wide message ends at
		// −900.
		view.TelopMessage.transform.localPosition = TelopStartPos * Vector3.right;
		view.TelopMessage.text = datamodel.GetTelop(index);
		TweenPosition tween = TweenPosition.Begin(view.TelopMessage.gameObject, TelopSpeed, (TelopEndPos - view.TelopMessage.printedSize.x) * Vector3.right);
		EventDelegate.Add(tween.onFinished, ()=>{
			if (datamodel.telopMessageList.Count > 0) {
				// On finish, the next message is shown, wrapping by the list count. For example,
				// with 3 messages the index runs 0, 1, 2, 0. An empty list stops the loop.
				SetTelop(++index % datamodel.telopMessageList.Count); // ループ
			}			 
		}, true);
	}

	//機体差し替え

	private void SetParameter(string pilotname, string machinename, string skill, string robotstyle, string pilotstype, int rarityType, int idx, bool useAnim, bool spIcon, bool isPilotChip) {

		// ユニット名の変換
		view.PilotName = pilotname;
		view.RobotName = machinename;
		view.SkillName = skill;
		view.ShowSpecificIcon = spIcon;
		ChangeCurrentUnitMark(idx);
		PilotSetting(pilotstype, isPilotChip);
		RobotSetting3DModel(idx, useAnim);
	}
	
	private void IconSetting(int rarityType, int targetIdx) {
		// Rarityの設定
		TextureLoader.SetID(view.Rarity, TextureUtil.Path.RARE_ICON, rarityType);

		// Rarityだけ別枠でアニメーションさせる
		TweenAlpha alpha = TweenAlpha.Begin(view.Rarity.gameObject, RarityAnimSpeed, 1f);
		alpha.from = 0f;
	}

	private void RobotSetting3DModel(int idx, bool showEffect)
	{
		MyPageModelController.Inst.InitMachineModel(idx, showEffect);
		view.ShowArrow = true;
	}

	private void PilotSetting(string pilotstyle, bool isPilotChip) {
		if(string.IsNullOrEmpty(pilotstyle)) {
			// An empty style clears the texture instead of loading one.
			view.Pilot.mainTexture = null;
		} else {
			if(isPilotChip) {
				view.Pilot.material = null;	// パイロットチップはパイロットのマテリアルを外す
			} else {
				view.Pilot.material = view.PilotTexMat;
			}
			// パイロットサムネイル
			TextureLoader.SetBasename(view.Pilot, TextureUtil.Path.PILOT_M, pilotstyle, () => {
				// テクスチャロード時、位置調整
				view.Pilot.MakePixelPerfect();
			});
		}
	}
	
	private void ChangeCurrentUnitMark(int index) {
		view.CurrentUnitMark(index, datamodel.UnitNum);
	}

	private void OnUpdateCP()
	{
		if(view != null) {
			view.CP = UserInfo.Inst.Cp.ToString();
        }
	}

	private Action m_on_finish;
	/// <summary>
	/// on_finish is stored in a field because the check can re-run itself through dialog callbacks.
	/// It is called only once the card count no longer exceeds the maximum.
	/// </summary>
	public void CheckCardExtensionStart(Action on_finish)
	{
		m_on_finish = on_finish;
		CheckCardExtensionInternal();
	}
	private void CheckCardExtensionInternal()
	{
		// While over capacity, a warning offers three paths: sell units, buy an extension or go to
		// synthesis. Cancelling the extension window and confirming a successful purchase both
		// re-enter this check, so the loop repeats until capacity is fine or the user leaves the
		// scene.
		if(UserInfo.Inst.CardNum > UserInfo.Inst.CardMax) {
			MissionCapacityWarning.Open(MissionCapacityWarning.BUTTON_TYPE.UNIT, () => {
				CommonDialog.ClosePeekDialog( true ); 
				SceneManager.ReturnToScene(SceneManager.SceneList.Sell, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
				                           new KeyValuePair<string, object>("tabType", BelongingsList.BelongingsTabType.UNIT));
			},() => {
				CommonDialog.ClosePeekDialog( false );
				LimitExtensionWin.ExtensionLimit(
					Localization.Get("SHOP_SELECT_NUM_WIN_TITLE"), 
					(int)GameShop.ItemId.MAX_UNIT_RENTAL, 
					null, 
					(SSvShopList unitExtensionData) => {
						if (unitExtensionData == null) return;
						// When CP is short, a dialog offers the CP purchase scene and returns
						// without re-checking.
						if (UserInfo.Inst.Cp < unitExtensionData.price ) {
							CommonDialog.ShowYesNoDialog(
								null,
								string.Format( Localization.Get( "QUEST_SELECT_LACK_CP_BUY_REC_MESSAGE2" ), Localization.Get( "CP" ) ),
								Localization.Get( "QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_NO" ),
								Localization.Get( "QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_OK" ),
								null,
								() => {
									CommonDialog.ClosePeekDialog( false );
									PurchaseCpMain.CreateAdditiveScene((int cp)=>{view.CP = UserInfo.Inst.Cp.ToString ();});	// CP購入
								});
							return;
						}
						else{
							connecter.ExtensionRequest( (int)(GameShop.ItemId.MAX_UNIT_RENTAL), (bool success) => {
								if(success)
								{
									// After a successful purchase, CP and capacity are updated
									// locally by the shop entry's price and num, because the
									// request reports only success.
									UserInfo.Inst.Cp -= unitExtensionData.price;
									UserInfo.Inst.CardMax += unitExtensionData.num;
									CommonDialog.ShowOKDialog(
										null,
										string.Format(Localization.Get("SHOP_BUY_UNIT_EXTENSION_RESULT"), UserInfo.Inst.CardMax),
										Localization.Get("SHOP_BUY_WIN_BUTTON"),
										null,
										() => {
											CommonDialog.ClosePeekDialog( false );
											CheckCardExtensionInternal();
										});
									view.CP = UserInfo.Inst.Cp.ToString ();
								}
							});
						}
					},
					CheckCardExtensionInternal,
					null,
					1);
			},()=> {
				CommonDialog.ClosePeekDialog( true );
				SceneManager.ReturnToScene(SceneManager.SceneList.Synthesization, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			});
		}
		else if(m_on_finish != null){
			m_on_finish();
		}
	}

	/// <summary>
	/// 報酬受取画面を順番に表示
	/// </summary>
	/// <param name="rewards">報酬リスト</param>
	private void OpenItemConvertReward(SSvRewardPrize[] rewards, int index, Action onNext = null)
	{
		// Walks the reward array one entry per call. Each window's close callback moves on to
		// index + 1, and a null, empty or finished array calls onNext once.
		if (rewards != null && rewards.Length > 0 && index < rewards.Length)
		{
			// Entries with prize_type 0 are skipped without a window. Missing titles and messages
			// fall back to localized defaults.
			if (rewards[index].prize_type != 0)
			{ // 未実装のため、カードをとばす
				var r = rewards[index];
				string title = !r.msg_title.IsNullOrEmpty() ? r.msg_title : Localization.Get("ITEM_CONV_REWARD_ADD_TITLE");
				string message = !r.msg_sub.IsNullOrEmpty() ? r.msg_sub : Localization.Get("ITEM_CONV_REWARD_ADD_MSG");
				
				GetRewardWin.OpenWin(r.prize_type, r.prize_id, r.prize_num, title, message, Localization.Get("ITEM_CONV_REWARD_ADD_BTN_OK"),
					() =>
				{
					// 次の報酬確認へ
					this.OpenItemConvertReward(rewards, index + 1, onNext);
				});
			}
			else
			{
				// 次の報酬確認へ
				this.OpenItemConvertReward(rewards, index + 1, onNext);
			}
		}
		else
		{
			if (onNext != null) onNext();
		}
	}
}

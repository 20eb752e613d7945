/*
 * Drives the unit reinforcement screen: the player picks one unit card, raises its stats through a
 * server request, watches an effect animation, and then chooses, views or resets a completion
 * bonus. Picking a card in the list calls SetCard, which copies the card into the working copy
 * m_card_set and asks the server for detail; that reply fills the bonus-id list m_bonus and the
 * reset cost. The enforce button opens a confirm dialog whose accept step records the requested
 * levels and sends the remodel request. Its callback updates m_card_set, plays the effect and,
 * once the animation ends, deducts currency and re-enables the buttons. The bonus button opens the
 * choose window while m_bonus has entries and the reset confirmation otherwise, and
 * m_disable_back_key blocks the back key during requests and animations.
 */
#define RECORD_ACTION_LOG

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Heaven;

public class UnitReinforcementView : ObjectGroupTransformerBaseView
{
	#region ID
	/// <summary>
	/// Key under which the unit list saves and loads its sort order for this screen only.
	/// </summary>
	private const string REINFORCE_UNIT_SORT_KEY = "reinforce_unit_sort_key";
	#endregion ID

	#region privateDefine
	/// <summary>
	/// Group name passed to UIManager.BeginGroup for every dialog this screen opens, so each
	/// BeginGroup must be paired with an EndGroup.
	/// </summary>
	private const string m_groupName = "unit_reinforcement";

	/// <summary>
	/// Dialog prefabs, each loaded through ResourceLoader at the moment its window opens.
	/// </summary>
	private const string m_WindowEnforceConfirmFile = "Assets/Design/MenuUI/MenuFlow/Unit/UnitReinforcement/EnforceMain/Prefab/panel_enforce_confirmation.prefab";
	private const string m_WindowChooseBonusFile = "Assets/Design/MenuUI/MenuFlow/Unit/UnitReinforcement/EnforceMain/Prefab/panel_choose_bonus.prefab";
	private const string m_WindowObtainBonusFile = "Assets/Design/MenuUI/MenuFlow/Unit/UnitReinforcement/EnforceMain/Prefab/panel_bonus_obtain.prefab";
	private const string m_WindowResetBonusConfirmFile = "Assets/Design/MenuUI/MenuFlow/Unit/UnitReinforcement/EnforceMain/Prefab/panel_bonus_reset_confirmation.prefab";
	private const string m_WindowObtainBonusResetFile = "Assets/Design/MenuUI/MenuFlow/Unit/UnitReinforcement/EnforceMain/Prefab/panel_bonus_reset_obtain.prefab";

	/// <summary>
	/// ShowRemodelAnim uses the full-effect prefab when a bonus was granted. ExecOnEnforceAnimEnd
	/// later finds the spawned window by the prefab names stored in m_remodel_anim.
	/// </summary>
	private const string m_anim_normal = "Assets/Design/MenuUI/MenuFlow/Unit/UnitReinforcement/EnforceMain/Prefab/panel_unit_reinforcement_effect.prefab";
	private const string m_anim_full = "Assets/Design/MenuUI/MenuFlow/Unit/UnitReinforcement/EnforceMain/Prefab/panel_unit_fullreinforcement_effect.prefab";
	#endregion

	#region PublicMethod
	/// <summary>
	/// Assigned in Start: plays the OK sound and returns to card selection. It is also the back
	/// action handed to the menu bar.
	/// </summary>
	public Action backAction = null;

	/// <summary>
	/// True while the connector still has a request open, or while m_disable_back_key is set by a
	/// pending remodel request or a running effect animation.
	/// </summary>
	public bool IsDisableBackKey
	{
		get
		{
			if (null != m_UpdateConnector && m_UpdateConnector.IsConnecting)
				return true;
			return m_disable_back_key;
		}
	}
	/// <summary>
	/// The confirm window from the most recent enforce press. It is null until the button is first
	/// pressed.
	/// </summary>
	public UnitReinforcementConfirmWindow ConfirmWindow
	{
		get
		{
			return m_confirm_window;
		}
	}
	#endregion PublicMethod

	#region TagMonoBehaviour
	void Awake()
	{
	}

	/// <summary>
	/// Resets the saved list scroll position, builds the menu bar, and wires the card icon, enforce
	/// and bonus buttons.
	/// </summary>
	void Start()
	{
		baseCardScrollPos = Vector3.zero;

		backAction = delegate (){
			SeManager.PlaySE( SECommonDef.BUTTON_OK, false );
			GotoCardSelectMode();
		};
		MenuBarManager.CreateMenuBar(
			topMenuParent, bottomMenuParent,
			Localization.Get("ENFORCE_TITLE"),
			Localization.Get("TOP_BAR_SUB_MESSAGE_REINFORCEMENT"),
			backAction
		);

		if(m_card_icon != null)
		{
			// Tapping the card icon opens the card list only when no "panel_unit_card_list" window
			// is already present, so two lists are never stacked.
			m_card_icon.m_objIconBtn.GetComponent<UIEventListener>().onClick = delegate (GameObject go){
				var select_window = UIManager.GetUIObject("panel_unit_card_list");
				if (select_window == null)
					GotoCardSelectMode();
			};
		}

		m_btn_enforce.onClick = delegate (GameObject btn_obj){
			ToolLog.SetLogAction(ActionCode.UNIT_ENHANCEMENT_02002);
			//// シーンから離れた時は開放するので、return内でも開放必須
			UIManager.BeginGroup(m_groupName);

			// 強化確認ウインドウ開く
			var confirm = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_WindowEnforceConfirmFile));
			if(confirm != null)
			{
				m_confirm_window = confirm.GetComponent<UnitReinforcementConfirmWindow>();
				if(m_confirm_window != null)
				{
					// The accept callback stores the four upgrade levels in m_requested_upgrade_*
					// before sending the request, because ExecCardParamUpdate reads them when the
					// reply arrives.
					m_confirm_window.InitWindowInfo(m_info_holder.m_txt_cost_money.text, m_info_holder.m_txt_current_money.text, delegate(){
						if (m_info_holder != null)
							m_info_holder.DisablePlusMinusBtns();
						m_requested_upgrade_hp = m_info_holder.m_bar_hp.UpgradeLevel;
						m_requested_upgrade_atk = m_info_holder.m_bar_atk.UpgradeLevel;
						m_requested_upgrade_amr = m_info_holder.m_bar_amr.UpgradeLevel;
						m_requested_upgrade_spd = m_info_holder.m_bar_spd.UpgradeLevel;
						m_disable_back_key = true;	// サーバー通信中は戻無効
						// The reply is handled by callback_WaitRequestGameUnitRemodelExec, which
						// also clears m_disable_back_key on failure.
						m_UpdateConnector.RequestGameUnitRemodelExec(	callback_WaitRequestGameUnitRemodelExec,
																		m_card_set.uniq_id,
																		m_requested_upgrade_hp,
																		m_requested_upgrade_atk,
																		m_requested_upgrade_amr,
																		m_requested_upgrade_spd	);
						SeManager.PlaySE(SECommonDef.REMODELING, false);
					});
				}
			}				

			// Runs whether or not the confirm window was created, so the group opened above is
			// always closed.
			UIManager.EndGroup();
		};

		// Whether the choose window or the reset window opens depends on whether m_bonus holds
		// ids.
		m_btn_bonus.onClick = delegate (GameObject btn_obj){
			ToolLog.SetLogAction(ActionCode.UNIT_ENHANCEMENT_02003);
			OpenChooseBonusWindow();
		};
	}

	protected override void Update()
	{
		pro.Execute();
	}

	protected override void OnDestroy()
	{
		// Any request still in flight is aborted before the rest of the teardown runs.
		if ((null != m_UpdateConnector) &&
			(m_UpdateConnector.IsConnecting))
			m_UpdateConnector.Abort();
		pro.Func = null;
		_Destroy();
	}

	
	#region 表示系各種	
	public void SetCampaignInfo(SSvCampaignList info)
	{
		// ゲームで入ってきた時の処理
		m_info_holder.SetCampaignInfo(info);
	}

	/// <summary>
	/// Disabling the collider stops taps, and the widget switch and grey tint show the disabled
	/// look.
	/// </summary>
	public void SetEnforceBtnState(bool state)
	{
		// 無効の時はグレーアウトしておく
		m_btn_enforce.GetComponent<BoxCollider>().enabled = state;
		m_btn_enforce.GetComponent<NGUIWidgetSwitch>().SetActive(state, false);
		m_spr_enforce.color = (state != false) ? Color.white : Color.grey;
	}

	/// <summary>
	/// On false, the button label also goes back to the default bonus text and the current-bonus
	/// panel is hidden, undoing SetResetBonusBtnState(true).
	/// </summary>
	public void SetBonusBtnState(bool state)
	{
		m_btn_bonus.GetComponent<BoxCollider>().enabled = state;
		m_btn_bonus.GetComponent<NGUIWidgetSwitch>().SetActive(state, false);
		m_txt_bonus.color = (state != false) ? Color.white : Color.grey;
		if(state == false)
		{
			var txt_tranc = m_btn_bonus.transform.Find("txt_bonus_name");
			txt_tranc.GetComponent<UILabel>().text = Localization.Get("REMODEL_COMPLETE_BONUS"); // ボーナス【シブい】
			selectBonusInfoTr.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// In reset mode, the panel shows the first positive stat in the order HP, attack, armour,
	/// agility. For example, a bonus with hpUpVal 0 and atkUpVal 120 shows "攻撃力 120". If every
	/// value is 0, the label keeps its old text.
	/// </summary>
	public void SetResetBonusBtnState(bool state)
	{
		if(state == true)
		{
			var txt_tranc = m_btn_bonus.transform.Find("txt_bonus_name");
			txt_tranc.GetComponent<UILabel>().text = Localization.Get("REMODEL_COMPLETE_BONUS_RESET"); // ボーナスリセット
			selectBonusInfoTr.gameObject.SetActive(true);
			var label = selectBonusInfoTr.Find("txt_filter_current").GetComponent<UILabel>();
			StartUpParam bonus = BattleData.BonusMaker.CreateRemodel(new int[] { m_card_set.bns1, m_card_set.bns2, m_card_set.bns3 } );
			if(bonus != null)
			{
				if(bonus.hpUpVal > 0 )
				{
					label.text = "HP " + bonus.hpUpVal;
				}
				else if(bonus.atkUpVal > 0)
				{
					label.text = "攻撃力 " + bonus.atkUpVal;
				}
				else if(bonus.defUpVal > 0)
				{
					label.text = "装甲 " + bonus.defUpVal;
				}
				else if(bonus.agiUpVal > 0)
				{
					label.text = "運動性 " + bonus.agiUpVal;
				}
			}
		}
		else
		{
			var txt_tranc = m_btn_bonus.transform.Find("txt_bonus_name");
			txt_tranc.GetComponent<UILabel>().text = Localization.Get("REMODEL_COMPLETE_BONUS"); // ボーナス【シブい】
			selectBonusInfoTr.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Affordable when current money is at least the reset cost, so equal amounts pass. For
	/// example, 500 money against a cost of 500 returns true.
	/// </summary>
	public bool IsPossibleResetBonus()
	{
		if(m_info_holder.m_val_current_money < m_info_holder.m_val_cost_bonus_reset)
		{
			return false;
		}
		return true;
	}


	/// <summary>
	/// Enables enforce only when some stat is still below its cap and some upgrade is selected. If
	/// m_info_holder is null, nothing changes.
	/// </summary>
	public void UpdateExecBtnState()
	{
		if (m_info_holder != null)
			SetEnforceBtnState(!m_info_holder.isAllRemodeled() && !m_info_holder.isNoSelect());
	}
	#endregion

	#region カード選択モードに行く
	/// <summary>
	/// Slides this view out and builds a single-select unit list. All later steps run from
	/// callbacks set on that list.
	/// </summary>
	public void GotoCardSelectMode()
	{
		MoveWindowOut(false, null);
		var unit_list = BelongingsListManager.CreateInstance(
				Localization.Get("ENFORCE_TITLE"),
				Localization.Get("TOP_BAR_SUB_MESSAGE_REINFORCEMENT_SELECT"),
				true,
				(int)MenuId.UNIT_REINFORCEMENT,
				new BelongingsList.DisplayUnitListType(
					BelongingsList.BelongingsTabType.UNIT,
					BelongingsList.SelectOption.SingleOption(BelongingsList.SelectShowTop.OFF, null, new [] { BelongingsList.ChangeSceneType.Synthesization, BelongingsList.ChangeSceneType.List }, true)
				)
			);
		unit_list.UnitSortChangedAction = delegate (List<SortAndFilterDef.UnitSortType> changeSort){
			unit_list.SaveUnitSortInfo(REINFORCE_UNIT_SORT_KEY, changeSort);
		};
		unit_list.ChangeUnitListAction = delegate (){
			// Loads the list with the saved sort, defaulting to GET_HIGH. The icon-state pass
			// marks cross-omega base cards NotReinforce and team members Team. The cross-omega
			// test comes first, so a card that is both gets NotReinforce.
			unit_list.UnitListController.LoadItemStart(unit_list.LoadUnitSortInfo(REINFORCE_UNIT_SORT_KEY, new[] { SortAndFilterDef.UnitSortType.GET_HIGH }), DispInfo.ShowTarget.UNIT, DispInfo.ShowTarget.UNIT, delegate (){
				var icon_states = new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>();
				foreach (var card in UserInfo.Inst.CardList)
				{
					if (card.IsCrossOmegaBase())
						icon_states.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.NotReinforce, true, -1, card));
					else if (card.team > 0)
						icon_states.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Team, false, -1, card));
				}
				unit_list.UnitListController.IconState(icon_states);
			},delegate (){
				// Once loading finishes, the list moves in and restores the saved scroll position.
				// The position is then zeroed, so a later open that saves no position starts from
				// the top.
				unit_list.MoveIn(delegate (){
					Launcher.Manager.SetDisp(true);
				});
				unit_list.PossessionNum = UserInfo.Inst.CardNum;
				unit_list.PossessionMax = UserInfo.Inst.CardMax;
				unit_list.UnitViewPos = baseCardScrollPos;
				baseCardScrollPos = Vector3.zero;
			}, false, StructDefExtentions.SpecificAbilityType.ALL);
			// Backing out of the list destroys it and leaves the scene rather than returning to
			// this view.
			unit_list.PushBackStack(delegate (){
				UnityEngine.Object.Destroy(unit_list.gameObject);
				SeManager.PlaySE( SECommonDef.BUTTON_OK, false );
				SceneManager.BackScene();
			});
			// Saves the scroll position, then uses only the first selected card. The bonus button
			// is reset before SetCard; if the card already carries a bonus, the button switches to
			// reset mode. An empty selection keeps the list open but still hides the launcher
			// display.
			unit_list.UnitListController.SelectedAction = delegate (List<Tuple<SSvCard, int>> card_list){
				baseCardScrollPos = unit_list.UnitViewPos;
				if(card_list.Count > 0)
				{
					ToolLog.SetLogAction(ActionCode.UNIT_ENHANCEMENT_02001);
					m_txt_enforce_info.SetActive(false);
					SetBonusBtnState(false);
					SetCard(card_list[0].Item1);
					// ボーナスボタン書き換え

					if(IsFullReinforceBonus())
					{
						SetBonusBtnState(true);
						SetResetBonusBtnState(true);
					}
					
					MoveWindowIn(false, null);
					UnityEngine.Object.Destroy(unit_list.gameObject);
				}
				Launcher.Manager.SetDisp( false );
			};
		};
		unit_list.LoadStart(BelongingsList.BelongingsTabType.NONE);
	}

	/// <summary>
	/// m_card_cache_in_list keeps the list's own card object, while m_card_set is a separate copy
	/// of its fields. Stat edits therefore reach shared data only where they are written back
	/// explicitly.
	/// </summary>
	private void SetCard(SSvCard card_data)
	{
		// カード情報登録
		m_card_cache_in_list = card_data;
		m_card_set = new SSvCard();
		m_card_set.uniq_id = card_data.uniq_id;
		m_card_set.type = card_data.type;
		m_card_set.bid = card_data.bid;
		m_card_set.is_lock = card_data.is_lock;
		m_card_set.limit = card_data.limit;
		m_card_set.exp = card_data.exp;
		m_card_set.lv = card_data.lv;
		//----
		m_card_set.hp = card_data.hp;
		m_card_set.atk = card_data.atk;
		m_card_set.def = card_data.def;
		m_card_set.agi = card_data.agi;
		m_card_set.rec = card_data.rec;
		m_card_set.mov = card_data.mov;
		m_card_set.cstm_hp = card_data.cstm_hp;
		m_card_set.cstm_atk = card_data.cstm_atk;
		m_card_set.cstm_def = card_data.cstm_def;
		m_card_set.cstm_agi = card_data.cstm_agi;
		m_card_set.bns1 = card_data.bns1;
		m_card_set.bns2 = card_data.bns2;
		m_card_set.bns3 = card_data.bns3;
		//---
		m_card_set.p_chip_bid = card_data.p_chip_bid;
		m_card_set.skl_omega = card_data.skl_omega;
		m_card_set.skl_xomega = card_data.skl_xomega;

		// カード画像書き換え
		UpdateDrawCardParam();
		// 補強領域初期化
		m_UpdateConnector.RequestGameUserCardDetailRemodel(m_card_set.uniq_id, callback_WaitRequestGameUserCardDetailRemodel); 
	}

	/// <summary>
	/// Shows the enforce-info text only when limit is below 4 and limit break is allowed. The icon
	/// level is 1 when any bonus slot is positive and 0 otherwise.
	/// </summary>
	private void UpdateDrawCardParam()
	{
		m_txt_enforce_info.SetActive((m_card_set.limit < 4) && (m_card_set.IsUnitLimitBreakOK()));
		// Clearing m_bonus means the choose window is not offered until a server reply refills the
		// list.
		m_bonus = new List<int>();                                                  // ボーナスはリセット
		int lv = (m_card_set.bns1 > 0 || m_card_set.bns2 > 0 || m_card_set.bns3 > 0) ? 1 : 0;

		var is_personalize = false;
		// With a chip uid of 0, any owned chip of the same base id whose personalize_id equals the
		// card's bid counts as a match. Otherwise only the chip with that exact uid is checked.
		if (m_card_set.p_chip_bid != 0)
		{
			var target_uid = m_card_set.p_chip_uid;
			// パチモンソウルユニット互換性のため
			if (target_uid == 0)
			{
				var personalize_chips = UserInfo.Inst.PilotChipList.FindAll(t => t.b_id == m_card_set.p_chip_bid);
				foreach (var chip in personalize_chips)
				{
					if (chip.personalize_id == m_card_set.bid)
					{
						is_personalize = true;
						break;
					}
				}
			}
			else
			{
				var sv_chip = UserInfo.Inst.PilotChipList.Find(t => t.u_id == m_card_set.p_chip_uid);
				if (sv_chip != null && sv_chip.personalize_id == m_card_set.bid)
					is_personalize = true;
			}
		}

		m_card_icon.Init(m_card_set.bid, -1, m_card_set.uniq_id, m_card_set.limit, lv, false, m_card_set.p_chip_bid, -1, false, m_card_set.skl_omega, m_card_set.skl_xomega, is_personalize);
		m_card_icon.m_objIconBtn.GetComponent<UIEventListener>().onPress = null;    // 押すとエラーが出るので潰しておく

		// パラメータ情報更新
		m_info_holder.SetInfo(m_card_set);
	}

	/// <summary>
	/// True when any of the three bonus slots holds a positive id.
	/// </summary>
	private bool IsFullReinforceBonus()
	{
		return (m_card_set.bns1 > 0 || m_card_set.bns2 > 0 || m_card_set.bns3 > 0) ? true : false;
	}
	#endregion

	#region 内部メソッド
	/// <summary>
	/// Refreshes the memorized unit list first and then applies ExecCardParamUpdate; its return
	/// value is discarded.
	/// </summary>
	private void RequestCardParamUpdate()
	{
		UnitCardListDataModel.UpdateMemorizedUnitList(
			() => {
				ExecCardParamUpdate();
			},
			null);
	}

	// 補強後のデータ更新
	private bool ExecCardParamUpdate()
	{
		// Copies the post-upgrade stats, adds the requested counts to the cstm_* fields, draws the
		// result and rebuilds m_bonus from the reply. It returns true only when the reply holds at
		// least one positive bonus id.
		var isBonus = false;	// ボーナスがあるかのフラグ

		// パラメータを一時保存
		m_card_set.hp = m_info_holder.m_bar_hp.ParamAfter;
		m_card_set.atk = m_info_holder.m_bar_atk.ParamAfter;
		m_card_set.def = m_info_holder.m_bar_amr.ParamAfter;
		m_card_set.agi = m_info_holder.m_bar_spd.ParamAfter;

		// リクエスト結果補強数反映
		m_card_set.cstm_hp += (byte)m_requested_upgrade_hp;
		m_card_set.cstm_atk += (byte)m_requested_upgrade_atk;
		m_card_set.cstm_def += (byte)m_requested_upgrade_amr;
		m_card_set.cstm_agi += (byte)m_requested_upgrade_spd;

		m_info_holder.DrawEnforceExecResult(m_requested_upgrade_hp, m_requested_upgrade_atk, m_requested_upgrade_amr, m_requested_upgrade_spd);
		// 表示更新を行ったらここで0リセットしておく
		m_requested_upgrade_hp = 0;
		m_requested_upgrade_atk = 0;
		m_requested_upgrade_amr = 0;
		m_requested_upgrade_spd = 0;

		// 受信したものからボーナスを改めて登録
		if (null != m_UpdateConnector.m_resGameUnitRemodelExec && m_UpdateConnector.m_resGameUnitRemodelExec.bonus != null && m_UpdateConnector.m_resGameUnitRemodelExec.bonus.Length > 0)
		{
			// 前のは削除すること
			m_bonus = new List<int>();
			// Ids of 0 or below are skipped. For example, a reply of {0, 12, 0} gives m_bonus =
			// [12] and a return of true. An empty reply array leaves m_bonus as it was.
			foreach (int val in m_UpdateConnector.m_resGameUnitRemodelExec.bonus)
			{
				if (val > 0)
					m_bonus.Add(val);
			}
			if (m_bonus.Count > 0)
			{
				isBonus = true;
				SetBonusBtnState(true);
			}
        }

		return isBonus;
	}

	private void OpenChooseBonusWindow()
	{
		// ボーナスが存在したらウインドウを開く
		if (m_bonus.Count > 0)
		{
			//// シーンから離れた時は開放するので、return内でも開放必須
			UIManager.BeginGroup(m_groupName);
			// ボーナス選択ウインドウ開く
			var win = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_WindowChooseBonusFile));
			if (win != null)
			{
				UnitReinforcementBonusChooseWindow boiw = win.GetComponent<UnitReinforcementBonusChooseWindow>();
				if (boiw != null)
				{
					// Passes this method as the window's reopen callback. A chosen id goes to
					// RequestGetRemodelBonus.
					boiw.InitWindowInfo(m_card_set, 
										m_bonus, 
										OpenChooseBonusWindow, 
										delegate (int bonus_id) {
											// ボーナス決定
											RequestGetRemodelBonus(bonus_id);
										},
										null
										);
				}
			}
			UIManager.EndGroup();
		}
		else
		{
			// The affordability result is handed to the reset window as is, and the window opens
			// either way.
			bool isPossibleReset = false;
			if(IsPossibleResetBonus())
			{
				// 可	
				isPossibleReset = true;
			}
			else
			{
				// 不可
				isPossibleReset = false;
			}
			//// シーンから離れた時は開放するので、return内でも開放必須
			UIManager.BeginGroup(m_groupName);
			// ボーナス選択ウインドウ開く
			var win = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_WindowResetBonusConfirmFile));
			if (win != null)
			{
				UnitReinforceFullBonusResetConfirmWindow boiw = win.GetComponent<UnitReinforceFullBonusResetConfirmWindow>();
				if (boiw != null)
				{
					boiw.InitWindowInfo(m_info_holder.m_val_cost_bonus_reset.ToString(), 
										m_info_holder.m_txt_current_money.text,
										isPossibleReset,
										OnClickDecideResetFullBonus,
										OnClickCancelResetFullBonus);
				}
			}
			UIManager.EndGroup();
		}
	}

	/// <summary>
	/// Removes the current bonus stats while bns1–bns3 still hold the old ids. If the request
	/// fails, the callback adds them back with AddBonusParam(1) before the slots are cleared.
	/// </summary>
	private void OnClickDecideResetFullBonus()
	{
		// パラメータから再逆算する
		AddBonusParam(-1);

		// ここでリクエスト
		m_UpdateConnector.RequestGameUnitRemodelBonusReset(m_card_set.uniq_id, callback_WaitRequestGameUnitRemodelBonusReset);
	}

	/// <summary>
	/// Adds the card's bonus stats (sign 1) or takes them off (sign -1), recomputes the total and
	/// copies the result to the card's entry in UserInfo.CardList.
	/// </summary>
	private void AddBonusParam(int sign)
	{
		// If CreateRemodel returns null, the stats stay as they are but are still written back.
		// For example, hp 1000 with a bonus hpUpVal of 50 and sign -1 gives hp 950, and the total
		// is recomputed from that.
		StartUpParam bonus = BattleData.BonusMaker.CreateRemodel(new int[] { m_card_set.bns1, m_card_set.bns2, m_card_set.bns3 });
		if(bonus != null)
		{
			m_card_set.hp += sign * bonus.hpUpVal;
			m_card_set.atk += sign * bonus.atkUpVal;
			m_card_set.def += sign * bonus.defUpVal;
			m_card_set.agi += sign * bonus.agiUpVal;
			StructDefExtentions.BasicParam bp = new StructDefExtentions.BasicParam(m_card_set.hp, m_card_set.atk, m_card_set.def, m_card_set.agi, m_card_set.mov);
			m_card_set.total = bp.GetTotalPower();
		}

		if (UserInfo.Inst.CardList != null)
		{
			var temp = UserInfo.Inst.CardList.Find(t => t.uniq_id == m_card_set.uniq_id);
			if (temp != null)
			{
				temp.bns1 = m_card_set.bns1;	// bnsになにも入ってないとswfでコケる
				temp.hp = m_card_set.hp;
				temp.atk = m_card_set.atk;
				temp.def = m_card_set.def;
				temp.agi = m_card_set.agi;
				temp.total = m_card_set.total;
			}
		}
	}

	/// <summary>
	/// On success, the bonus slots are zeroed in both card copies and the stats are written back,
	/// the card is redrawn, the cost is deducted, m_bonus is refilled and the reset-obtained window
	/// is shown.
	/// </summary>
	private void callback_WaitRequestGameUnitRemodelBonusReset(bool isSuccess_)
	{
		if(isSuccess_)
		{
			SetResetBonusBtnState(false);
			if (m_card_set != null)
			{
				m_card_set.bns1 = 0;
				m_card_set.bns2 = 0;
				m_card_set.bns3 = 0;

				if(m_card_cache_in_list != null)
				{
					m_card_cache_in_list.bns1 = 0;
					m_card_cache_in_list.bns2 = 0;
					m_card_cache_in_list.bns3 = 0;
				}

				// UpdateDrawCardParam below calls Init again with a level computed from the
				// now-zero slots, so the final icon level is 0.
				m_card_icon.Init(m_card_set.bid, -1, m_card_set.uniq_id, m_card_set.limit, 1, false, m_card_set.p_chip_bid, -1, false, m_card_set.skl_omega, m_card_set.skl_xomega);
				m_card_icon.m_objIconBtn.GetComponent<UIEventListener>().onPress = null;    // 押すとエラーが出るので潰しておく

				if (UserInfo.Inst.CardList != null)
				{
					var temp = UserInfo.Inst.CardList.Find(t => t.uniq_id == m_card_set.uniq_id);
					if (temp != null)
					{
						temp.bns1 = m_card_set.bns1;
						temp.hp = m_card_set.hp;
						temp.atk = m_card_set.atk;
						temp.def = m_card_set.def;
						temp.agi = m_card_set.agi;
						temp.total = m_card_set.total;
					}
				}
			}

			UpdateDrawCardParam();

			// The reset cost is deducted locally. For example, 3000 minus a cost of 500 leaves
			// 2500 shown.
			UserInfo.Inst.MaterialRemodel = UserInfo.Inst.MaterialRemodel - m_info_holder.m_val_cost_bonus_reset;
			// お金表示更新
			m_info_holder.SetCurrentMoney(UserInfo.Inst.MaterialRemodel);

			// UpdateDrawCardParam has just emptied m_bonus, so only this reply can re-arm the
			// choose window.
			if (m_UpdateConnector.m_resGameUnitRemodelBonusReset.bonus != null && m_UpdateConnector.m_resGameUnitRemodelBonusReset.bonus.Length > 0)
			{
				// 前のは削除すること
				m_bonus = new List<int>();
				foreach (int val in m_UpdateConnector.m_resGameUnitRemodelBonusReset.bonus)
				{
					if (val > 0)
						m_bonus.Add(val);
				}
				if (m_bonus.Count > 0)
					SetBonusBtnState(true);
			}

			OpenObtainBonusResetWindow();
		}
		else if (m_card_set != null)
		{
			// 失敗時は差し引いたボーナス分を戻す
			AddBonusParam(1);
		}
	}

	/// <summary>
	/// Cancelling changes no card data, stats or currency.
	/// </summary>
	private void OnClickCancelResetFullBonus()
	{

	}



	/// <summary>
	/// Shows the name of the bonus just chosen. The name is empty when no bonus data was found.
	/// </summary>
	private void OpenObtainBonusWindow(string bonus_name)
	{
		UIManager.BeginGroup(m_groupName);
		var win = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_WindowObtainBonusFile));
		if (win != null)
		{
			UnitReinforcementBonusObtainWindow boiw = win.GetComponent<UnitReinforcementBonusObtainWindow>();
			if (boiw != null)
			{
				boiw.InitWindowInfo(bonus_name,
									null);
			}
		}
		UIManager.EndGroup();
	}

	/// <summary>
	/// Shown after a successful bonus reset.
	/// </summary>
	private void OpenObtainBonusResetWindow()
	{
		UIManager.BeginGroup(m_groupName);
		var win = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_WindowObtainBonusResetFile));
		if (win != null)
		{
			UnitReinforcementBonusObtainWindow boiw = win.GetComponent<UnitReinforcementBonusObtainWindow>();
			if (boiw != null)
			{
				boiw.InitResetWindowInfo(null);
			}
		}
		UIManager.EndGroup();
	}

	/*
	 * エフェクトビューを開くメソッド
	 * 引数: ボーナスがあるかどうか, アニメーション終了時に実行してほしい処理
	 * 戻り値: なし
	 */ 
	private void ShowRemodelAnim(bool is_bonus_exist, Action<bool> on_finished = null)
	{
		// Effect windows open under the "trader" group rather than m_groupName.
		UIManager.BeginGroup("trader");
		var win = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(is_bonus_exist ? m_anim_full : m_anim_normal));
		var animation = win.GetComponent<UnityEngine.Animation>();
		// With no Animation component, the coroutine is not started, so on_finished is never
		// called from here.
		if(animation != null)
		{
			animation.Play();	// アニメーション再生
			SeManager.PlaySE( SECommonDef.UNIT_LEVEL_UP, false );
			// アニメーション実行中は戻るボタン無効化
			m_disable_back_key = true;
			// This name is used both to find the window once it ends and to tell
			// ExecOnEnforceAnimEnd which effect played.
			m_remodel_anim = is_bonus_exist ? "panel_unit_fullreinforcement_effect" : "panel_unit_reinforcement_effect";
			
			// 終了時処理捜索開始
			StartCoroutine("ExecOnEnforceAnimEnd", on_finished);
		}
		
		UIManager.EndGroup();
	}

	/*
	 * エフェクト終了時処理実行
	 * 引数: 実行終了時に呼び出す関数 bool値はボーナスの能力アップを実行するかどうか
	 */ 
	private IEnumerator ExecOnEnforceAnimEnd(Action<bool> function)
	{
		// エフェクトのウインドウオブジェクト取得
		var window_obj = UIManager.GetUIObject(m_remodel_anim);
		// If the window or its Animation is missing, nothing waits; removal and the callback still
		// run at once.
		if(window_obj != null)
		{
			var anim = window_obj.GetComponent<UnityEngine.Animation>();
			if(anim != null)
			{
				// アニメーション終了まで待機
				while(anim.isPlaying)
				{
					yield return null;
				}
			}
		}
		
		// 通常か満ボーナス能力値UPどちらが終了されたかチェック
		UIManager.RemoveUIObject(m_remodel_anim);

		if(function != null)
		{
			// The full-bonus effect maps to true, which makes after_anim_func open the choose
			// window.
			function(m_remodel_anim == "panel_unit_fullreinforcement_effect" ? true : false);
		}
		
		// 完了したらリセット
		m_remodel_anim = string.Empty;
		// Clears the back-key block that was set when the request was sent and again when the
		// animation started.
		m_disable_back_key = false;
		yield break;
	}

	/*
	 *	強化結果受信時
	 */
	private void callback_WaitRequestGameUnitRemodelExec(bool success)
	{
		// On success with a reply, the card is updated and the effect plays, and the rest runs
		// after the animation. Every other case re-arms the plus/minus buttons and the back key
		// right away.
		if (success)
		{
			// ボーナスがあるかどうかでカットが演出が違うのでここで分岐
			if (null != m_UpdateConnector.m_resGameUnitRemodelExec)
			{
				// 処理中に表示が書き換わるとレイアウトが変わってしまうので、アニメーションタイミングでステータス変更と処理を差し込む
				Action<bool> after_anim_func = (isBonus) =>{
					if (isBonus)
					{
						OpenChooseBonusWindow();
						SetBonusBtnState(true);
					}

					// 保持貨幣表示更新
					UserInfo.Inst.MaterialRemodel = UserInfo.Inst.MaterialRemodel - m_info_holder.m_val_cost_money;
					m_info_holder.SetCurrentMoney(UserInfo.Inst.MaterialRemodel); 
					// 消費貨幣表示更新
					m_info_holder.SetCostMoney(0);
					// 強化ボタン有効化
					SetEnforceBtnState(true);
					// 長押し再生成
					if (m_info_holder != null)
						m_info_holder.RefreshPlusMinusBtns();
					// 実行ボタン書き換え確認
					UpdateExecBtnState();
				};

				// ExecCardParamUpdate is evaluated as the argument, so stats and m_bonus are
				// updated before the animation starts.
				ShowRemodelAnim(ExecCardParamUpdate(), after_anim_func);

				UnitCardListDataModel.Instance.MemoState = UnitCardListDataModel.MEMO_STATE.NO_MEMO;
			}
			else
			{
				if (m_info_holder != null)
					m_info_holder.RefreshPlusMinusBtns();
				m_disable_back_key = false;
			}
		}
		else
		{
			if (m_info_holder != null)
				m_info_holder.RefreshPlusMinusBtns();
			m_disable_back_key = false;
		}
	}

	/// <summary>
	/// Stores the reset cost, then rebuilds m_bonus from positive ids. UpdateExecBtnState runs only
	/// when the reply's bonus array is non-empty.
	/// </summary>
	private void callback_WaitRequestGameUserCardDetailRemodel(bool success)
	{
		if (success)
		{
			if (null != m_UpdateConnector.m_resGameUserCardDetailRemodel)
			{
				m_info_holder.m_val_cost_bonus_reset = m_UpdateConnector.m_resGameUserCardDetailRemodel.bonus_reset_cost;
				if (m_UpdateConnector.m_resGameUserCardDetailRemodel.bonus != null && m_UpdateConnector.m_resGameUserCardDetailRemodel.bonus.Length > 0)
				{
					// 前のは削除すること
					m_bonus = new List<int>();
					foreach (int val in m_UpdateConnector.m_resGameUserCardDetailRemodel.bonus)
					{
						if (val > 0)
							m_bonus.Add(val);
					}
					if (m_bonus.Count > 0)
					{
						SetBonusBtnState(true);
					}

					UpdateExecBtnState();
				}
			}
		}
	}

	/// <summary>
	/// Acts only for a card with a positive uniq_id. Bonus data is looked up only for a positive
	/// bonus_id, and the bonus button stays disabled until the reply arrives.
	/// </summary>
	private void RequestGetRemodelBonus(int bonus_id)
	{
		if(m_card_set != null && m_card_set.uniq_id > 0)
		{
			if(bonus_id > 0)
			{
				m_bonus_requesting = DataContext.GetRemodelBonusBaseData(bonus_id);
			}
			
			SetBonusBtnState(false);
			m_UpdateConnector.RequestGameUnitRemodelBonusChoose(m_card_set.uniq_id, bonus_id, callback_WaitRequestGameUnitRemodelBonusChoose);
		}
	}

	/// <summary>
	/// On success, the chosen id goes into bns1 of both card copies and its stats are added, the
	/// button switches to reset mode and the obtained window opens. On failure, the button is
	/// simply re-enabled.
	/// </summary>
	private void callback_WaitRequestGameUnitRemodelBonusChoose(bool success)
	{
		if (success)
		{
			// ボーナストクノウ表示用データ作成
			string bonus_name = string.Empty;
			if(m_bonus_requesting != null)
				bonus_name = m_bonus_requesting.name;

			if(m_card_set != null && m_bonus_requesting != null)
			{
				// Only bns1 is written; bns2 and bns3 keep their values.
				m_card_set.bns1 = m_bonus_requesting.id;
				if(m_card_cache_in_list != null)
				{
					m_card_cache_in_list.bns1 = m_bonus_requesting.id;
				}
				m_card_icon.Init(m_card_set.bid, -1, m_card_set.uniq_id, m_card_set.limit, 1, false, m_card_set.p_chip_bid, -1, false, m_card_set.skl_omega);
				m_card_icon.m_objIconBtn.GetComponent<UIEventListener>().onPress = null;    // 押すとエラーが出るので潰しておく
				// ボーナス初回受け取りで補正値が変わる場合の処理
				AddBonusParam(1);

				SetBonusBtnState(true);
				SetResetBonusBtnState(true);
			}

			UpdateDrawCardParam();

			OpenObtainBonusWindow(bonus_name);
		}
		else
		{
			SetBonusBtnState(true);
		}

		// Cleared on both paths, so a stale choice is never applied to a later reply.
		m_bonus_requesting = null;
	}

	#endregion　内部メソッド
	#endregion

	//===========================================================
	// private field.
	//===========================================================
	[SerializeField]
	private Transform			topMenuParent;
	[SerializeField]
	private Transform			bottomMenuParent;

	/// <summary>
	/// Shows the stat bars and money. It also holds the cost values read by the reset and
	/// affordability checks.
	/// </summary>
	public UnitReinforcementInfomationHolder	m_info_holder;		// パラメータ表示スクリプト

	public UIEventListener		m_btn_enforce;		// 補強ボタン
	public UISprite				m_spr_enforce;		// 補強ボタンのスプライトレンダラ
	public UIEventListener		m_btn_bonus;		// ボーナスボタン
	public UILabel				m_txt_bonus;		// ボーナスボタンのテキスト
	public GameObject			m_txt_enforce_info;	// 強化が可能か不可能かを表示するテキスト
	public IconBaseV2			m_card_icon;		// ベースカードアイコン表示用

	// 補強通信結果受け取り後処理用パラメータ
	private int m_requested_upgrade_hp = 0;
	private int m_requested_upgrade_atk = 0;
	private int m_requested_upgrade_amr = 0;
	private int m_requested_upgrade_spd = 0;
	/// <summary>
	/// The working copy of the selected card, which this view edits. m_card_cache_in_list is the
	/// object shared with the card list, and only the bonus slots are mirrored into it.
	/// </summary>
	private SSvCard m_card_set = null;
	private SSvCard m_card_cache_in_list = null;
	private SSvRemodelBonusBaseData m_bonus_requesting = null;

	/// <summary>
	/// Sends every request, tracks whether one is open, and keeps the last reply for each request
	/// type, which the callbacks read.
	/// </summary>
	private UnitReinforcementConnector m_UpdateConnector = new UnitReinforcementConnector();
	/// <summary>
	/// Positive bonus ids offered by the latest reply. A non-empty list makes the bonus button open
	/// the choose window.
	/// </summary>
	private List<int> m_bonus = new List<int>();
	private string m_remodel_anim = string.Empty;	// どっちのアニメが開いてるかを保持しておく

	// 通信中またはアニメーション実行中は戻ボタンを無効にする
	private bool m_disable_back_key = false;

	private UnitReinforcementConfirmWindow m_confirm_window;

	/// <summary>
	/// The list scroll position saved on selection and restored the next time the list finishes
	/// loading.
	/// </summary>
	private Vector3 baseCardScrollPos;

	[SerializeField]
	private Transform selectBonusInfoTr;    // ボーナスリセットの時にボーナス現在値を表示する

}

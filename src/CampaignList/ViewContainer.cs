/*
 * Fills one recycled row of the campaign list from a CampaignData and turns its button into a jump
 * to another game screen. Setting resets every piece of per-row state, including the disabled
 * plane, the dark plane, the countdown and the tutorial seal, because the scroll panel reuses the
 * same object for different campaigns. The transition id drives three things: whether the button
 * is enabled, whether the row is sealed according to the server contents status, and which scene
 * OnClickBtnMove opens. OnClickBtnMove usually also records a log action. The countdown calls
 * OnLimitTime when the end time is reached.
 */
using UnityEngine;
using System.Collections.Generic;
using Tutorial;

namespace CampaignList
{
	public class ViewContainer : MonoBehaviour
	{
		[SerializeField]
		private UITexture	m_texIcon;
		[SerializeField]
		private UILabel 	m_labelTitle;
		[SerializeField]
		private UILabel 	m_labelEffect;
		[SerializeField]
		private LimitTimeCounter m_limitTime;
		[SerializeField]
		private UILabel		m_labelLimitTime;
		[SerializeField]
		private UIEventListener m_btnMove;
		[SerializeField]
		private GameObject 	m_blackPlane;
		[SerializeField]
		private GameObject	m_btnDisablePlane;

		private CampaignData m_data;

		/// <summary>
		/// Every visual flag is set on each call, so a reused row keeps nothing from the campaign
		/// it showed before.
		/// </summary>
		public void Setting(CampaignData data_, bool isDark_ = false)
		{
			m_data = data_;
			m_btnDisablePlane.SetActive(false);
			m_blackPlane.SetActive(isDark_);

			// The icon texture is optional on the prefab; rows without one skip loading.
			if (m_texIcon != null) {
				TextureLoader.SetID(m_texIcon, m_data.IconPathType, m_data.IconId, null, false);
			}

			m_labelTitle.text = m_data.TitleStr;
			m_labelEffect.text = m_data.EffectStr;

			// The counter formats are set again on every call before the deadline, so a recycled
			// counter starts clean.
			m_limitTime.SetTimeFormatter( string.Empty, "00", "00", "00" );
			m_limitTime.SetTimeDisplayFormat(Localization.Get("LIMIT_TIME_COUNTER_CAMPAIGN_LIST_DISPLAY_LIMIT_FORMAT_MORE_THAN_A_DAY"), Localization.Get("LIMIT_TIME_COUNTER_CAMPAIGN_LIST_DISPLAY_LIMIT_FORMAT_MORE_THAN_AN_HOUR"), Localization.Get("LIMIT_TIME_COUNTER_CAMPAIGN_LIST_DISPLAY_LIMIT_FORMAT_LESS_THAN_AN_HOUR"));
			// Time is multiplied by 1000 before it reaches the counter; for example, 90 becomes
			// 90000.
			m_limitTime.SetTimeByDeadend( m_data.Time * 1000, OnLimitTime );
			m_limitTime.gameObject.SetActive(true);

			m_btnMove.onClick = OnClickBtnMove;
			// Id 0 means the row has no destination. The button is switched off and the disable
			// plane covers it, and a click still reaches OnClickBtnMove but falls to the default
			// case and does nothing.
			m_btnMove.transform.GetComponent<NGUIWidgetSwitch>().SetActive(m_data.TransId != 0, false);
			if (m_data.TransId == 0) {
				m_btnDisablePlane.SetActive(true);
			}

			// Any seal left by this row's previous campaign is cancelled first, keyed by the
			// object's name. Only the ids listed below re-apply a seal, and they pass in the
			// contents status fetched by Manager.
			TutorialSealedManager.SealedCancelCampaignContainer(transform.name);
			switch (m_data.TransId) {
			case 19: // チャレンジ
			case 20:
			case 21: // ライバル対戦
			case 22: // 対戦ログ
			case 23: // コロシアム
			case 24: // ドミネーションクエスト
			case 25: // イベントガシャ
			case  2: // ユニット強化
			case  4: // トレーダー
				// ContentsStatus is null if the list panel has already been cleared; the sealing
				// call receives that value unchanged.
				TutorialSealedManager.SealedCampaignContainer(transform.name, m_data.TransId, CampaignList.Manager.ContentsStatus);
				break;
			default:
				break;
			}

		}

		/// <summary>
		/// Each case picks a target scene, and sometimes a parameter array, then records the
		/// matching log action. Ids that have no case, such as 0, 10, 33 and 34, do nothing on
		/// click.
		/// </summary>
		void OnClickBtnMove( GameObject go_ ) {

			switch (m_data.TransId)
			{
			case 1: // クエストトップ
				SceneManager.ReturnToScene(SceneManager.SceneList.MissionSelection);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_QUEST );
				break;
			case 2: // ユニット強化
				SceneManager.ReturnToScene(SceneManager.SceneList.UnitReinforcement);
				break;
			case 3: // 機体合成
				SceneManager.ReturnToScene(SceneManager.SceneList.Synthesization);
				break;
			case 4: // トレーダー
				SceneManager.ReturnToScene(SceneManager.SceneList.Trader);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_TRADER );
				break;
			case 5: // ガシャ
				SceneManager.ReturnToScene(SceneManager.SceneList.GashaMenu);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_GASHA );
				break;
			case 29: // 限定ガシャ
				// sceneType and parameters are declared inside this case, but C# scopes them to
				// the whole switch block. Later cases assign and reuse them, so moving or deleting
				// this case breaks those cases.
				SceneManager.SceneList sceneType = SceneManager.SceneList.GashaMenu;
				// The gasha menu reads the "gasha_tab" key to choose its starting tab. Ids 29 to
				// 32 and 25 differ only in this value and their log action.
				System.Collections.Generic.KeyValuePair<string, object>[] parameters = new System.Collections.Generic.KeyValuePair<string, object>[]{ new System.Collections.Generic.KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.LIMIT) };
                SceneManager.ReturnToScene(sceneType, SceneManager.Type.Object, true, 0.3f, true, true, false, true, parameters);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_GASHA_LIMITED );
				break;
			case 30: // 酒場ガシャ
				sceneType = SceneManager.SceneList.GashaMenu;
				parameters = new System.Collections.Generic.KeyValuePair<string, object>[]{ new System.Collections.Generic.KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.SAKABA) };
                SceneManager.ReturnToScene(sceneType, SceneManager.Type.Object, true, 0.3f, true, true, false, true, parameters);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_GASHA_BASE );
				break;
			case 31: // フレンドガシャ
				sceneType = SceneManager.SceneList.GashaMenu;
				parameters = new System.Collections.Generic.KeyValuePair<string, object>[]{ new System.Collections.Generic.KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.FRIEND) };
                SceneManager.ReturnToScene(sceneType, SceneManager.Type.Object, true, 0.3f, true, true, false, true, parameters);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_GASHA_FRIEND );
				break;
			case 32: // イベントガシャ
				sceneType = SceneManager.SceneList.GashaMenu;
				parameters = new System.Collections.Generic.KeyValuePair<string, object>[]{ new System.Collections.Generic.KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.EVENT) };
                SceneManager.ReturnToScene(sceneType, SceneManager.Type.Object, true, 0.3f, true, true, false, true, parameters);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_GASHA_EVENT );
				break;
			case 6: // パーティ編成
				SceneManager.ReturnToScene(SceneManager.SceneList.UserPartyWindow);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_TEAM );
				break;
			case 7: // フレンド
				SceneManager.ReturnToScene(SceneManager.SceneList.FriendList);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_FRIEND );
				break;
			case 8: // 持ち物
				SceneManager.ReturnToScene(SceneManager.SceneList.Belongings);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_UNIT );
				break;
			case 9: // オプション
				SceneManager.ReturnToScene(SceneManager.SceneList.OptionList);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_OPTION );
				break;
			case 13:	// レビュー
				// Unlike the other cases, this opens the review dialog over the current screen
				// instead of changing scene; its completion callback is empty.
				ReviewDialogManager instance_review = ReviewDialogManager.Instance;
				instance_review.ShowReview_AtClearQuest (() => {
				});
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_REVIEW );
				break;
			case 11: // システム設定
				SceneManager.ReturnToScene(SceneManager.SceneList.SystemOptions);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_OPTION_PUSH );
				break;
			case 12: // 引き継ぎ
				SceneManager.ReturnToScene(SceneManager.SceneList.CreateInheritID);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_OPTION_TRANSFER );
				break;
			case 14: // ポイント交換
				SceneManager.ReturnToScene(SceneManager.SceneList.Goods);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_SHOP );
				break;
			case 15: // アイテム売却
				SceneManager.ReturnToScene(SceneManager.SceneList.Sell);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_SELL );
				break;
			// Both ids open the same scene and differ only in the log action recorded.
			case 18:
			case 38:
				if (m_data.TransId == 18) {
					Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_QUEST_UNIT );
				} else {
					Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_UNIT_QUEST );
				}
				SceneManager.ReturnToScene(SceneManager.SceneList.UnitQuest);
				break;
			case 16: // クエスト出撃選択(イベント)
			case 17: // クエスト出撃選択(ストーリー)
			case 19: // クエスト出撃選択(チャレンジ)
			case 39: // クエスト出撃選択(曜日)
				// EVENT is the fallback, so id 16 keeps it; 17, 19 and 39 override it below. The
				// chosen value goes to the mission screen under "tab_type".
				MissionSelectionView.TabType targetTab = MissionSelectionView.TabType.EVENT;
				if (m_data.TransId == 19) {
					targetTab = MissionSelectionView.TabType.CHALLENGE;
					Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_QUEST_CHALLENGE );
				} else if (m_data.TransId == 17) {
					targetTab = MissionSelectionView.TabType.STORY;
					Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_QUEST_STORY );
				} else if (m_data.TransId == 39) {
					targetTab = MissionSelectionView.TabType.YOUBI;
					Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_QUEST_WEEK );
				} else {
					Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_QUEST_EVENT );
				}
                sceneType = SceneManager.SceneList.MissionSelection;
                parameters = new System.Collections.Generic.KeyValuePair<string, object>[] { new System.Collections.Generic.KeyValuePair<string, object>("tab_type", targetTab) };
                SceneManager.ReturnToScene(sceneType, SceneManager.Type.Object, true, 0.3f, true, true, false, true, parameters);

				break;

			case 20: // トップメニュー
				SceneManager.ReturnToScene(SceneManager.SceneList.PvPMainMenu);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_ARENA );
				break;
			case 21: // ライバル戦
				  // The PvP menu uses the same "tab_type" key as the mission screen, but with its
				  // own tab enum: Rival here and Log in the next case.
				  sceneType = SceneManager.SceneList.PvPMainMenu;
					parameters = new System.Collections.Generic.KeyValuePair<string, object>[]{ new System.Collections.Generic.KeyValuePair<string, object>("tab_type", PvPMenuView.TabType.Rival) };
                SceneManager.ReturnToScene(sceneType, SceneManager.Type.Object, true, 0.3f, true, true, false, true, parameters);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_ARENA_RIVAL );
				break;
			case 22: // 対戦ログ
				sceneType = SceneManager.SceneList.PvPMainMenu;
				parameters = new System.Collections.Generic.KeyValuePair<string, object>[]{ new System.Collections.Generic.KeyValuePair<string, object>("tab_type", PvPMenuView.TabType.Log) };
                SceneManager.ReturnToScene(sceneType, SceneManager.Type.Object, true, 0.3f, true, true, false, true, parameters);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_ARENA_LOG );
				break;
			case 23: // コロシアム
                // The player's current EP values and the current time are copied into the
                // parameters at the moment of the click. The third argument is false here, whereas
                // the other parameterised transitions pass true.
                SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3f, true, true, false, true, new KeyValuePair<string, object>[] 
				{
					new KeyValuePair<string, object>("type", 2),
					new KeyValuePair<string, object>("user_id", -1),
					new KeyValuePair<string, object>("enemy_name", string.Empty),
					new KeyValuePair<string, object>("is_revenge", false),
					new KeyValuePair<string, object>("ep", UserInfo.Inst.CurrentEp),
					new KeyValuePair<string, object>("ep_max", UserInfo.Inst.MaxEp),
					new KeyValuePair<string, object>("nxt_ep_time", UserInfo.Inst.NextEpTime),
					new KeyValuePair<string, object>("max_ep_time", (long)UserInfo.Inst.MaxEpTime),
					new KeyValuePair<string, object>("send_time", TimeManager.CurrentTime),
				});
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_ARENA_DEFENCE );
				break;
			case 24: // ドミネーションクエスト
				SceneManager.ReturnToScene(SceneManager.SceneList.DominationQuest);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_SEIHA );
				break;
			case 25: // イベントガシャ
				sceneType = SceneManager.SceneList.GashaMenu;
				parameters = new System.Collections.Generic.KeyValuePair<string, object>[]{ new System.Collections.Generic.KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.EVENT) };
                SceneManager.ReturnToScene(sceneType, SceneManager.Type.Object, true, 0.3f, true, true, false, true, parameters);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_SEIHA_GASHA );
				break;
			case 26: // フレームエボリューション
				SceneManager.ReturnToScene(SceneManager.SceneList.EvolveMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true, new System.Collections.Generic.KeyValuePair<string, object>[] { new System.Collections.Generic.KeyValuePair<string, object>("back_scene", true) });
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_EVOLVE_MENU );
				break;
			case 27: // ユニットトレーダー
				SceneManager.ReturnToScene(SceneManager.SceneList.UnitTrader);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_EVOLVE_UNIT_TRADER );
				break;
			case 28: // パイロット
				SceneManager.ReturnToScene(SceneManager.SceneList.PilotMainMenu);
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_PILOT_PARTS_MAIN );
				break;
			case 35: // レイドチップトレーダー
				// Ids 35 to 37 open the same ChipTrader scene; only the "trader_type" value and
				// the log action differ.
				SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, new System.Collections.Generic.KeyValuePair<string, object>[] { new System.Collections.Generic.KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.RaidChip) });
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_RING_CHANGE_RAID );
				break;
			case 36: // 討伐チップトレーダー
				SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, new System.Collections.Generic.KeyValuePair<string, object>[] { new System.Collections.Generic.KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.TouhaChip) });
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_RING_CHANGE_TOUHA );
				break;
			case 37: // 巡回チップトレーダー
				SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, new System.Collections.Generic.KeyValuePair<string, object>[] { new System.Collections.Generic.KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.KourinChip) });
				Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_TRANSITION_RING_CHANGE_KOURIN );
				break;
			default:
				break;
			}	
		}

		/// <summary>
		/// When the countdown expires, this replaces the limit label with the time-up text.
		/// </summary>
		private void OnLimitTime()
		{
			m_labelLimitTime.text = Localization.Get("LIMIT_TIME_COUNTER_CAMPAIGN_LIST_DISPLAY_LIMIT_FORMAT_TIMEUP");
		}
	}
}

/*
 * Shows the first mission of a list as a banner: its topic, the first prize's texture and count,
 * and a clear mark, with the main button wired by mission status. Claiming a reward locks input
 * and asks MissionDataManager for the reward. On success it queues the server's prize packs and
 * then the mission's own prize list, and shows them one at a time. Afterwards it refreshes
 * currency, reloads the mission list (which re-runs Setup), optionally routes to the pickup gasha,
 * and unlocks input. The static Instance is set by a successful Setup and cleared when the object
 * is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BeginnerMission
{
	public class Controller : MonoBehaviour
	{
		[SerializeField] UILabel m_missionTxtLabel;
		[SerializeField] UILabel m_rewardValueLabel;

		[SerializeField]
		UIEventListener m_missionBtnListener;
		[SerializeField]
		UIEventListener m_detailBtnListener;

		[SerializeField]
		UISprite m_clearSprite;

		[SerializeField]
		UITexture m_cpTex;

		/// <summary>
		/// Missions last passed to Setup; only element 0 is ever shown or acted on.
		/// </summary>
		List<SSvMissionList> m_missionList;
		/// <summary>
		/// Prize packs of the shown mission, added to the reward queue after the server's packs.
		/// </summary>
		SSvPrizepack[] m_prizePackList;

		/// <summary>
		/// Queue of prizes still to be shown; ShowGetMissionReward always consumes entry 0 until it
		/// is empty.
		/// </summary>
		List<StatusMissionWindow.GetPrizeInfo> m_acquiredPrizePack = new List<StatusMissionWindow.GetPrizeInfo>();


		static Controller m_instance;
		public static Controller Instance { get { return m_instance; } }

		void Awake()
		{
		}

		void OnDestroy()
		{
			m_instance = null;
		}

		public void Setup( List<SSvMissionList> list_ )
		{
			// An empty or null list hides the banner and leaves Instance unchanged.
			if ( list_ == null || list_.Count <= 0 )
			{
				gameObject.SetActive( false );
				return;
			}

			m_missionList = list_;
			SSvMissionList M = m_missionList[0];

			m_missionTxtLabel.text = M.topic;

			// The first prize pack is read directly, so pp is expected to hold at least one entry.
			m_prizePackList = M.pp;
			SSvPrizepack P = m_prizePackList[0];
			ItemContext.LoadTexture(
				m_cpTex,
				m_prizePackList[0].p_type,
				m_prizePackList[0].p_id );

			m_rewardValueLabel.text = "x" + P.p_num;

			// Any nonzero status shows the clear mark, but only status 1 makes the button claim a
			// reward; every other status sends the player to the mission's scene.
			m_clearSprite.gameObject.SetActive( M.status != 0 );

			if ( M.status == 1 )
				m_missionBtnListener.onClick = OnClickGetReward;
			else
				m_missionBtnListener.onClick = OnClickMoveScene;

			m_detailBtnListener.onClick = OnClickShowDetail;

			// Instance is published only after the banner is fully set up, so ChatWindowView sees
			// it only for a shown, valid banner.
			m_instance = this;
			gameObject.SetActive( true );
		}

		void OnClickShowDetail( GameObject go_ )
		{
			StatusMissionDetail.ShowDetail(
				m_missionList[0],
				() => { },
				() => { });
		}

		void OnClickMoveScene( GameObject go_ )
		{
			int transitionId = StatusMissionDetail.GetMissionTransision( m_missionList[0] );
			StatusMissionDetail.MissionBtnTransision( transitionId );
		}

		void OnClickGetReward( GameObject go_ )
		{
			Heaven.ToolLog.SetLogAction( LogActionDef.MISSION_SELECT_CLEARD_ITEM );
			// Collider and page-wide button guard stay off until the reward flow ends or the
			// request fails, blocking double claims.
			m_missionBtnListener.GetComponent<BoxCollider>().enabled = false;
			if ( SingletonBase<MyPageMain>.Instance != null ) SingletonBase<MyPageMain>.Instance.View.AllButtonGuard = true;

			int _c_val = 1;
			int _r_id1 = 0;
			int _r_id2 = 0;
			int _r_id3 = 0;
			// If no base data exists, the reward ids stay 0, so the next-scene dialog is skipped.
			SSvMissionBaseData v = DataContext.GetMissionData(m_missionList[0].m_id);
			if (v != null)
			{
				_c_val = v.c_val;
				_r_id1 = v.r_id1;
				_r_id2 = v.r_id2;
				_r_id3 = v.r_id3;
			}
			MissionDataManager.Inst.GetReward(
				m_missionList[0].m_id, m_missionList[0].mtype,
				(success, state, eventState, flagPremiumErr, isNewIds, isNewPilotPartsIds, isNewPilotChipSkinIds, gg_id, pp) =>
				{
					if (success)
					{
						Action ShowPickupGashaIntro = () =>
						{
							// A gg_id of 0 or less means no pickup gasha follow-up; otherwise the
							// intro plays and then returns to the gasha menu on the pickup tab,
							// preselecting group gg_id.
							if (gg_id > 0)
							{
								var introPanel = PickupGashaIntroduction.GetInstance();
								if (introPanel != null)
								{
									introPanel.StartAnim(PickupGashaIntroduction.PICK_GASHA_INTRO_TYPE.PILOT_PARTS, () =>
									{
										var scene = SceneManager.SceneList.GashaMenu;
										var param = new[]{
											new KeyValuePair<string,object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.PICKUP),
											new KeyValuePair<string,object>("gasha_default_group", gg_id)
										};
										SceneManager.ReturnToScene(scene, SceneManager.Type.Object, true,
																0.3f, true, true, false, true, param);
									});
								}
							}
						};

						var GetPrize = new Action(() =>
						{
							// Server packs go first and the mission's own list second, which is
							// the order the prize windows appear in.
							m_acquiredPrizePack.Clear();

							if (pp != null)
							{
								for (int i = 0; i < pp.Length; i++)
								{
									m_acquiredPrizePack.Add(new StatusMissionWindow.GetPrizeInfo(pp[i]));
								}
							}

							if (m_prizePackList != null)
							{
								for (int i = 0; i < m_prizePackList.Length; i++)
								{
									// This one type/id pair from the mission's own list is left
									// out of the shown rewards.
									if (m_prizePackList[i].p_type == 6 && m_prizePackList[i].p_id == 43) continue;
									m_acquiredPrizePack.Add(new StatusMissionWindow.GetPrizeInfo(m_prizePackList[i]));
								}
							}

							ShowGetMissionReward(0, () =>
							{
								if (SingletonBase<MyPageController>.Instance != null)
								{
									SingletonBase<MyPageController>.Instance.RenewCpAndGold();
								}

								// Re-fetching calls Setup again, which can rebind the button or
								// hide the banner if no matching mission remains.
								RenewMissionData( null );

								// With any next-scene reward id set, the gasha intro only runs
								// after the player dismisses the OK dialog.
								if (_r_id1 != 0 || _r_id2 != 0 || _r_id3 != 0)
								{
									CommonDialog.ShowOKDialog(
										null,
										Localization.Get("MISSION_STATUS_HAS_NEXT_SCENE_MESSAGE"),
										Localization.Get("MISSION_STATUS_HAS_NEXT_SCENE_BUTTON"),
										null,
										ShowPickupGashaIntro,
										null,
										false,
										null);
								}
								else
								{
									ShowPickupGashaIntro();
								}

								m_missionBtnListener.GetComponent<BoxCollider>().enabled = true;
								if (SingletonBase<MyPageMain>.Instance != null) SingletonBase<MyPageMain>.Instance.View.AllButtonGuard = false;
							}, isNewIds, isNewPilotPartsIds, isNewPilotChipSkinIds);
						});

						GetPrize();
					}
					else
					{
						// On failure, input is restored at once with nothing shown.
						m_missionBtnListener.GetComponent<BoxCollider>().enabled = true;
						if (SingletonBase<MyPageMain>.Instance != null) SingletonBase<MyPageMain>.Instance.View.AllButtonGuard = false;
					}
				} );
		}

		public void RenewMissionData( Action< bool > cb_ = null )
		{
			// The clear mark is hidden before the request; Setup turns it back on only if the
			// reloaded first mission is cleared.
			m_clearSprite.gameObject.SetActive( false );

			MissionDataManager.Inst.GetMissionList(
				(_success, list_, timeLimitList_, limit_) =>
				{
					if (_success)
					{
						List<SSvMissionList> newList = new List<SSvMissionList>();

						for (int i = 0; i < list_.Length; ++i)
						{
							// Only missions with mtype 4 are kept; if none match, Setup receives
							// an empty list and hides the banner.
							if (list_[i].mtype == 4)
							{
								newList.Add(list_[i]);
							}
						}

						Setup(newList);
					}
					// The callback runs whether or not the request succeeded, after Setup when it
					// did.
					if (cb_ != null)
					{
						cb_(_success);
					}
				});

		}


        /// <summary>
        /// Shows the queued prizes one by one through recursion: each step removes entry 0 and
        /// shows it, and closing its window calls the next step. An empty queue ends the chain by
        /// calling onFinished. The new-id arrays are passed on with the matched id removed. For
        /// example, with isNewIds [5, 5] and two prizes of id 5, the first is flagged new and both
        /// 5s are dropped, so the second is not. Matching uses p_id only, whatever the prize type.
        /// </summary>
        private void ShowGetMissionReward(int index, Action onFinished, int[] isNewIds, int[] isNewPilotPartsIds, int[] isNewPilotChipSkinIds)
        {
			if(m_acquiredPrizePack == null || m_acquiredPrizePack.Count == 0)
			{
				if(onFinished != null) onFinished();
				return;
			}

			StatusMissionWindow.GetPrizeInfo prizePackBase = m_acquiredPrizePack[index];

			List<int> isNewIdsList = (isNewIds == null) ? new List<int>() : new List<int>(isNewIds);
			bool isNewFlag = false;

			if (isNewIdsList.Count > 0)
			{
				isNewFlag = isNewIdsList.Exists(t => t == prizePackBase.p_id);

				if (isNewFlag)
				{
					isNewIdsList.RemoveAll(t => t == prizePackBase.p_id);
				}
			}
			List<int> isPilotPartsIdsList = (isNewPilotPartsIds == null) ? new List<int>() : new List<int>(isNewPilotPartsIds);
			bool isNewPilotPartsFlag = false;
			if (isPilotPartsIdsList.Count > 0)
			{
				isNewPilotPartsFlag = isPilotPartsIdsList.Exists(t => t == prizePackBase.p_id);
				if (isNewPilotPartsFlag)
				{
					isPilotPartsIdsList.RemoveAll(t => t == prizePackBase.p_id);
				}
			}
			List<int> isNewPilotChipSkinIdsList = (isNewPilotChipSkinIds == null) ? new List<int>() : new List<int>(isNewPilotChipSkinIds);
			bool isNewPilotChipSkinFlag = false;
			if (isNewPilotChipSkinIdsList.Count > 0)
			{
				isNewPilotChipSkinFlag = isNewPilotChipSkinIdsList.Exists(t => t == prizePackBase.p_id);
				if (isNewPilotChipSkinFlag)
				{
					isNewPilotChipSkinIdsList.RemoveAll(t => t == prizePackBase.p_id);
				}
			}
			// The prize is removed before any window opens, so the recursive call in NextReward
			// sees the next prize at index 0.
			m_acquiredPrizePack.Remove(prizePackBase);

			Action NextReward = () =>
			{
				ShowGetMissionReward(0, onFinished, isNewIdsList.ToArray(), isPilotPartsIdsList.ToArray(), isNewPilotChipSkinIdsList.ToArray());
			};

			Action ShowGetReward = () => 
			GetRewardWin.OpenWin(prizePackBase.p_type, prizePackBase.p_id, prizePackBase.p_num,
								 Localization.Get("MISSION_STATUS_GET_REWARD_TITLE"),
								 Localization.Get("REWARD_ADD_POSSESSION"),
								 Localization.Get("MISSION_STATUS_GET_REWARD_BUTTON"),
								 () =>
								 {

									 // Dp is sampled before and after the prize is added so the
									 // gasha badge can react to the change.
									 int gasha_tickets = UserInfo.Inst.Dp;

									 UserInfo.Inst.AddPrizeCount(prizePackBase.p_type, prizePackBase.p_id, prizePackBase.p_num);

									 int gasha_tickets_after = UserInfo.Inst.Dp;

									 if (SingletonBase<MyPageController>.Instance != null)
									 {
										 SingletonBase<MyPageController>.Instance.UpdateGashaBadge(gasha_tickets, gasha_tickets_after);
									 }

									 NextReward.Invoke();
								 },
								 null );


			Action<Action> CheckNewPrize = ( nextFunc ) =>
			{
				bool isTargetCardNew = false;
				// Only prizes flagged new get an obtain animation; types 1 to 4 use the card
				// animation and type 9 the pilot chip one, and the reward window opens when it
				// ends.
				if (isNewFlag || isNewPilotPartsFlag || isNewPilotChipSkinFlag)
				{
					if (prizePackBase.p_type == 1 || prizePackBase.p_type == 2 || prizePackBase.p_type == 3 || prizePackBase.p_type == 4)
					{
						isTargetCardNew = true;

						CardObtainView.CallCardObtainAnimationPanel(prizePackBase.p_id,
							() =>
							{
								if (prizePackBase.p_type == 1)	// パイロット
								{
									CardObtainView.ActivePilotChipSkinNewMark(isNewPilotChipSkinFlag);
								}
							},
							() =>
							{
								nextFunc();
							});

						CardObtainView.CharaQuestOpen();
					}
					else if (prizePackBase.p_type == 9)
					{
						SSvPilotChipBaseData data = DataContext.GetPilotChipBaseData(prizePackBase.p_id);

						if (data != null)
						{
							isTargetCardNew = true;

							PilotChipObtain.ShowPilotChipObtain(data,() =>
							{
								nextFunc();
							});
						}
					}
				}

				// If no animation started (not new, another type, or no chip data), the reward
				// window opens straight away.
				if (!isTargetCardNew)
				{
					nextFunc();
				}
			};

			CheckNewPrize( ShowGetReward );
		}
	}
}

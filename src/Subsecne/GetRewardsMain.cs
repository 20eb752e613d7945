/*
 * Runs an additive scene that shows a queue of rewards one at a time. CreateAdditiveScene loads
 * the scene and hands the rewards and an end callback to its component. Start loads the required
 * asset bundles in a coroutine, and then ShowReward dequeues each reward and picks an obtain
 * animation or a plain reward window. ShowReward is called again from that window's close callback
 * until the queue is empty. Exit then fires the end callback, unloads the bundles and removes the
 * scene, and OnSingletonDestroy clears the UI groups this object created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Subsecne
{
	public class GetRewardsMain : SingletonBase<GetRewardsMain>
	{
		public delegate void DelegateEndScene();

		public DelegateEndScene OnEndScene;
		

		protected Queue<RewardData> listReward;
		string m_groupName = "Subscene_GetRewards";
		string[] loadlist = {
			 "Assets/Design/MenuUI/Card"	//"し2_0_カード関連/▼_カードデザイン/▼_画像"
			,"Assets/Design/MenuUI/MenuFlow/CardObtain"
		};

		public static GetRewardsMain CreateAdditiveScene(RewardData[] listReward,DelegateEndScene dlgtEndScene)
		{
			// Null or empty input returns null and loads no scene.
			if (listReward == null)
				return null;
			if (listReward.Length == 0) return null;
			GetRewardsMain superBatteryController = (GetRewardsMain)SceneManager.LoadAdditiveWithAttachCurrentScene(SceneManager.SceneList.GetRewards).GetComponent<GetRewardsMain>();
			superBatteryController.OnEndScene = dlgtEndScene;
			// The queue is a copy, so later changes to the caller's array do not affect the order
			// shown.
			superBatteryController.listReward = new Queue<RewardData>(listReward);
			return superBatteryController;
		}
		private void SendMassageBack()
		{
		}

		protected override void OnSingletonAwake()
		{
			UIManager.BeginGroup(m_groupName + "touch");
			// The touch-reject panel lives in its own group, so it is cleared separately from the
			// reward group.
			UIPanel panel = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Resources/Prefabs/Common/panel_touch_reject.prefab")).GetComponent<UIPanel>();
			UIManager.EndGroup();
			StaticManager.Push(gameObject);
			base.OnSingletonAwake();
		}
		protected override void OnSingletonDestroy()
		{
			this.StopAllCoroutines();
			base.OnSingletonDestroy();
			SceneManager.RemoveScene(SceneManager.SceneList.GetRewards);
			StaticManager.Pop(gameObject);
			UIManager.ClearGroup(m_groupName);
			UIManager.ClearGroup(m_groupName + "touch");
		}

		void Start()
		{
			// If this object's scene has become the current scene, SceneManager.BackScene is
			// called before loading starts.
			if (SceneManager.CurrentScene.name == gameObject.name)
			{
				//check root disable
				SceneManager.BackScene();
			}
			// The coroutine is started by name; StopAllCoroutines in OnSingletonDestroy also stops
			// it.
			StartCoroutine("LoadAssetBundle");

		}

		IEnumerator LoadAssetBundle()
		{
			bool isWait = false;
			bool isEnd  = false;

			isWait = true;
			// A false return means nothing is awaited. Otherwise the callback either clears isWait
			// on success or sets isEnd on failure.
			if (AssetBundleManager.LoadAsset (
				loadlist
				, is_ =>
				{
					if(is_)
					{
						isWait = false;
					}
					else
					{
						isEnd = true;
					}
				}
			) == false)
			{
				//すでに読み込まれている。
				isWait = false;
			}
			while (isWait)
			{
				yield return null;
				// isEnd is checked after yielding, so a failure reaches Exit at least one frame
				// later and no reward is shown.
				if (isEnd)
				{
					//ダウンロードエラーによる終了処理を記述
					Exit();
					yield break;
				}
			}

			ShowReward();
		}

		/// <summary>
		/// 精錬進化実行後の報酬受け取りを開始
		/// </summary>
		private void ShowReward()
		{
			if (listReward != null && listReward.Count > 0)
			{
				var nextFunc = (System.Action<RewardData>)ShowReward_Normal;

				RewardData data = listReward.Dequeue();
				// UnitSkill rewards are skipped by recursing to the next item, one level of
				// recursion per skipped item.
				if (data.rewardType == RewardData.RewardType.UnitSkill)
				{
					ShowReward();	// とりあえず届いても表示しないことにする
					return;
				}


				// For example, prizeType 1 with isNew plays the card obtain animation first, and
				// prizeType 9 with isNew shows the pilot chip screen first. Anything else, such as
				// prizeType 4 with neither flag set, goes straight to the reward window.
				if ((data.prizeType == 1   //カード獲得
					|| data.prizeType == 4 //カード進化
					) && (data.isNew || data.isNewPilotChipSkin)) {//新規カードの場合
					nextFunc = ShowReward_UnitObtain;
				}
				else if(data.prizeType == 9///チップ獲得
					&& data.isNew)
				{
					nextFunc = ShowReward_PilotChip;
				}

				/// 演出のあるものはPrePlayで演出後起動してもらうよ
				if (data.OnPrePlay != null)
				{
					// OnPrePlay receives the continuation and has to invoke it for the queue to go
					// on.
					data.OnPrePlay.Invoke(()=>{
						nextFunc(data);
					});
				}
				else
				{
					nextFunc(data);
				}
				return;
			}
			Exit();
		}

		private void ShowReward_UnitObtain(RewardData reward)
		{
			CardObtainView.CallCardObtainAnimationPanel(
				reward.prizeId,
				() => {
					CardObtainView.ActivePilotChipSkinNewMark(reward.isNewPilotChipSkin);
				},
				() => { 
					ShowReward_Normal(reward);
				},
				false
			);
		}

		private void ShowReward_PilotChip(RewardData reward)
		{
			SSvPilotChipBaseData pilotChip = DataContext.GetPilotChipBaseData(reward.prizeId);
			// Unknown chip data falls back to the plain reward window.
			if(pilotChip == null) {
				ShowReward_Normal(reward);
				return;
			}

			PilotChipObtain.ShowPilotChipObtain(pilotChip, () =>{
				ShowReward_Normal(reward);
			});
		}

		private void ShowReward_Normal(RewardData reward)
		{
			GetRewardWin.OpenWin(
				reward.prizeType,
				reward.prizeId,
				reward.num,
				reward.title,
				reward.message,
				reward.buttonLabel,
				() => {
					// Closing the window advances to the next queued reward, and an empty queue
					// leads to Exit.
					ShowReward(); 
				},
				reward.message2
			);
		}


		/// <summary>
		/// 終了時処理
		/// </summary>
		void Exit()
		{
			if (OnEndScene != null)
			{
				OnEndScene();
			}

			// The same path list used for loading is unloaded, after the end callback has run.
			AssetBundleManager.UnloadAsset(loadlist);
			SceneManager.RemoveScene(SceneManager.SceneList.GetRewards);
		}
	}
}

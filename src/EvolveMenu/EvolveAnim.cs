/*
 * Plays the evolve rank-up sequence as a singleton panel. Open instantiates the prefab, and the
 * new instance then renders the unit model to a texture, sets the images and the skip and finish
 * buttons, and builds faded, rotated copies of an energy ball. It then starts two coroutines: one
 * runs the animations, and the other plays sounds at 0, 8, 10 and 11 seconds. Skipping stops both,
 * removes the balls, jumps rank-up to 9.8 seconds and shows the pilot's after state. Closing
 * clears the UI group and the model.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace EvolveMenu
{
	public class EvolveAnim : SingletonBase<EvolveAnim>
	{
		public const string UiGroup = "evolve_anim";
		private const string path = "Assets/Design/MenuUI/MenuFlow/Unit/EvolveMenu/Prefab/panel_evolve_anim.prefab";

		/// <summary>
		/// Defaults for the ball copies: how many, how many degrees apart, and how much less opaque
		/// each one is than the last.
		/// </summary>
		private const int energyBlurNum = 10;
		private const float energyBlurAngle = 13.0f;
		private const float energyBlurAlpha = 0.09f;
		/// <summary>
		/// The delay before the rainbow and pilot animations, also used before the second sound.
		/// </summary>
		private const float animWaitSec = 8.0f;

		/// <summary>
		/// The time the rank-up animation is moved to, or restarted from, when skipped.
		/// </summary>
		private const float animRankUpSec = 9.8f;


		//----UIオブジェクト----
		[SerializeField] public EvolveAnimParam Param;

		//アニメコントローラ
		private AnimationController pilotAnimCtrl = null;
		private AnimationController rankupAnimCtrl = null;
		private AnimationController rainbowAnimCtrl = null;

		//エネルギーアニメ
		private List<AnimationController> energyAnimList = new List<AnimationController>();

		/// <summary>
		/// Makes a second skip a no-op; clearAnim resets it.
		/// </summary>
		private bool isSkipped = false;


		//----初期化----
		protected override void OnSingletonAwake()
		{
		}


		//----破棄----
		protected override void OnSingletonDestroy()
		{
			close();
		}


		//----メソッド----
		public static void Open(int unitID, string beforeImgP, string afterImgP, int beforeRarity, int afterRarity, bool isPiloChipSkinNewMark, SSvCombineEvolveCostBaseData costBase, Action onFinish)
		{
			// Must come first: the instance calls below depend on the panel and its singleton
			// existing.
			UIManager.InstantiatePanel(path, UiGroup);
			SingletonBase<EvolveAnim>.Instance.setRobotTex(unitID);
			SingletonBase<EvolveAnim>.Instance.setParam(beforeImgP, afterImgP, beforeRarity, afterRarity, isPiloChipSkinNewMark, onFinish);
			SingletonBase<EvolveAnim>.Instance.setEnergyAnim(costBase, energyBlurNum, energyBlurAngle, energyBlurAlpha);
			SingletonBase<EvolveAnim>.Instance.startAnim();
		}
		public static void Close()
		{
			if(SingletonBase<EvolveAnim>.Instance != null)
			{
				SingletonBase<EvolveAnim>.Instance.close();
			}
		}

		private void Start()
		{
			// Paired with the Pop in OnDestroy, so the object is registered only while it exists.
			StaticManager.Push(gameObject);
		}
		private void OnDestroy()
		{
			StaticManager.Pop(gameObject);
		}

		private void SendMessageBack()
		{
		}

		//----終了処理----
		private void close()
		{
			UIManager.ClearGroup(UiGroup);
			if(EnhancedModelController.Instance != null)
			{
				EnhancedModelController.Instance.DestoryModelBase();
			}
		}


		//----アニメ開始処理----
		private void startAnim()
		{
			// Started by name so skipAnim can stop them with StopCoroutine(string), which in Unity
			// only stops coroutines started by name.
			StartCoroutine("buildScene");
			StartCoroutine("buildSEScene");
		}
		private IEnumerator buildScene()
		{
			//ランクアップアニメ開始
			startRankUpAnim(()=>{
				if(Param != null)
				{
					Param.SetActiveSkipBtn(false);
				}
				Param.TapEnalbe();
			});

			//エネルギー生成アニメ開始
			startEnergyAnim();

			//待機
			yield return new WaitForSeconds(animWaitSec);
			//虹演出開始
			if(Param.IsRainbowAnim)
			{
				startRainbowAnim();
			}
			//パイロットアニメ開始
			if(Param.IsPilotChange)
			{
				startPilotAnim(null);
			}

			yield return null;

		}
		private IEnumerator buildSEScene()
		{
			//ランクアップSE
			SeManager.PlaySE(SECommonDef.GASHA_DIRECTION_1_GATTAI);
			// After 8 seconds the rank-up sound is replaced. The later waits of 2 and 1 seconds
			// put the next sounds at 10 and 11 seconds.
			yield return new WaitForSeconds(animWaitSec);
			SeManager.PlaySE(SECommonDef.RARITY_UPGRADE);
			SeManager.StopSE(SECommonDef.GASHA_DIRECTION_1_GATTAI);
			//ランクアップ完了SE＆パイロット変化SE
			yield return new WaitForSeconds(2);
			SeManager.PlaySE(SECommonDef.CARD_OBTAIN_SR);

			//虹SE
			yield return new WaitForSeconds(1);
			if(Param.IsRainbowAnim)
			{
				SeManager.PlaySE(SECommonDef.CARD_OBTAIN_SSR_2);
			}

			yield return null;

		}


		//----スキップ終了処理----
		private void skipAnim()
		{
			// Order matters below: coroutines and sounds stop first, then the final state is shown
			// and rank-up is moved to its end.
			if(isSkipped)return;

			//スキップボタンを消す
			if(Param != null)
			{
				Param.SetActiveSkipBtn(false);
			}

			//コルーチン終了
			StopCoroutine("buildScene");
			StopCoroutine("buildSEScene");
			destroyEnergyAnim();
			stopAnim(rainbowAnimCtrl);
			stopAnim(pilotAnimCtrl);

			//全て停止
			SeManager.StopAllSE();
			SeManager.PlaySE(SECommonDef.BUTTON_OK);


			//イベントデータ書き換え
			setPilotState(true);

			//虹停止
			Param.BgRainbowAnim.gameObject.SetActive(false);

			//アニメ終了フレームまで移動
			if(rankupAnimCtrl != null)
			{
				// Only jumps forward, so a rank-up already past 9.8 seconds carries on from where
				// it is.
				if(rankupAnimCtrl.AnimCurrentTime() < animRankUpSec)
				{
					rankupAnimCtrl.SetCurrentTime(animRankUpSec);
				}
			}
			else
			{
				// If rank-up never started, it starts directly at 9.8 seconds, so the tap enable
				// still happens when it ends.
				startRankUpAnim(()=>{
					Param.TapEnalbe();
				}, animRankUpSec);
			}

			isSkipped = true;
		}


		/// <summary>
		/// Drops all animation references, removes the balls, puts the pilot back to its before
		/// state and allows skipping again.
		/// </summary>
		private void clearAnim()
		{
			//エネルギー生成アニメ
			destroyEnergyAnim();

			//虹アニメ
			rainbowAnimCtrl = null;

			//パイロットアニメ
			pilotAnimCtrl = null;
			setPilotState(false);

			//ランクアップアニメ
			rankupAnimCtrl = null;

			isSkipped = false;
		}


		//アニメ停止
		private void stopAnim(AnimationController animCtrl)
		{
			if(animCtrl != null)
			{
				if(animCtrl.IsPlaying)
				{
					animCtrl.StopAnim();
				}
			}
		}



		//####### 各アニメ　#######
		//ロボットレンダーテクスチャセット
		private void setRobotTex(int unitID)
		{
			// The texture is assigned only when model creation calls back, and it is sized to the
			// texture widget.
			EnhancedModelController.CreateModelBase(
				unitID,
				()=>{
					Param.RobotRenderTex.mainTexture = EnhancedModelController.Instance.GetRenderTexture(Param.RobotRenderTex.width, Param.RobotRenderTex.height);
					Param.RobotRenderTex.gameObject.SetActive(true);
				}
			);
		}
		//ロボットレンダーテクスチャをデバッグ用プレエフからセット
		private void setRobotTexDebug(int prefabID)
		{
			EnhancedModelController.CreateModelBaseDebug(
				prefabID,
				()=>{
					Param.RobotRenderTex.mainTexture = EnhancedModelController.Instance.GetRenderTexture(Param.RobotRenderTex.width, Param.RobotRenderTex.height);
					Param.RobotRenderTex.gameObject.SetActive(true);
				}
			);
		}

		//パラメーターセット
		private void setParam(string beforeImgP, string afterImgP, int beforeRarity, int afterRarity, bool isPiloChipSkinNewMark, Action onFinish)
		{
			//画像
			Param.Set(beforeImgP, afterImgP, beforeRarity, afterRarity, isPiloChipSkinNewMark);
			//状態
			setPilotState(false);
			//スキップ
			Param.SetButton(skipAnim, onFinish);
		}

		//パイロットアニメ
		private void startPilotAnim(Action onFinish)
		{
			// Adds the controller only once and shows the before state; the after state is shown
			// when the animation ends.
			pilotAnimCtrl = Param.PilotChangeAnim.gameObject.AddComponentOnce<AnimationController>();
			setPilotState(false);
			pilotAnimCtrl.PlayAnim(
				0,
				0.0f,
				null,
				(goT)=>{
					setPilotState(true);
					if(onFinish != null)onFinish();
				},
				true,
				1f
			);
		}
		//パイロットアニメ再生中か
		private bool isPilotAnimPlaying()
		{
			if(pilotAnimCtrl == null)return false;
			return pilotAnimCtrl.IsPlaying;
		}
		//パイロットアニメ切り替え
		private void setPilotState(bool after)
		{
			// The after state is used only when the pilot changes; otherwise a request for it
			// falls back to the before state. In the before state both textures stay active, with
			// the after one at 0.01 alpha.
			if(after && Param.IsPilotChange)
			{
				Param.BeforePilotTex.gameObject.SetActive(false);
				Param.AfterPilotTex.gameObject.SetActive(true);
				Param.BeforePilotTex.alpha = 0.01f;
				Param.AfterPilotTex.alpha = 1.0f;
			}
			else
			{
				Param.BeforePilotTex.gameObject.SetActive(true);
				Param.AfterPilotTex.gameObject.SetActive(true);
				Param.BeforePilotTex.color = Color.white;
				Param.BeforePilotTex.alpha = 1.0f;
				Param.AfterPilotTex.alpha = 0.01f;
			}
		}

		//ランクアップアニメ
		private void startRankUpAnim(Action onFinish, float startFrame = 0.0f)
		{
			// startFrame lets skipAnim start partway through. When it ends, the rank-up object is
			// hidden before onFinish runs.
			rankupAnimCtrl = Param.RankUpAnim.gameObject.AddComponentOnce<AnimationController>();
			Param.RankUpAnim.gameObject.SetActive(true);
			rankupAnimCtrl.PlayAnim(
				0,
				startFrame,
				null,
				(goT)=>{
					Param.RankUpAnim.gameObject.SetActive(false);
					if(onFinish != null)onFinish();
				},
				true,
				1f
			);
		}

		//虹アニメ
		private void startRainbowAnim()
		{
			rainbowAnimCtrl = Param.BgRainbowAnim.gameObject.AddComponentOnce<AnimationController>();
			Param.BgRainbowAnim.gameObject.SetActive(true);
			rainbowAnimCtrl.PlayAnim(
				0,
				0.0f,
				null,
				null,
				true,
				0.6f
			);

		}


		//エネルギー生成アニメ用ブラー作成
		private void setEnergyAnim(SSvCombineEvolveCostBaseData costBase, int blurNum = 10, float blurAngle = 13.0f, float blurAlpha = 0.09f)
		{
			//総なめした素材リスト作成
			int[] matList = getMaterialList(costBase);

			//ブラー描画
			for(int i=0; i<blurNum; i++)
			{
				//プレエフ作成
				GameObject ball = UIManager.InstantiateObj(Param.EnergyAnimPrefab, Param.EnergyAnimParent, UiGroup);
				// Stops building copies if instantiation returns null.
				if(ball == null)break;

				//名前指定
				string ballName = ball.name.Replace("(Clone)", string.Empty);
				// Removes Unity's "(Clone)" suffix and adds a two-digit index, so copy 3 ends in
				// "_03".
				ballName += string.Format("_{0:D2}", i);
				ball.name = ballName;

				//角度セット
				ball.transform.localEulerAngles = Vector3.forward * i * -energyBlurAngle;
				//ブラー不透明度
				float fade = 1.0f - i * blurAlpha;

				//基本パーツ描画用パーツ取得
				EvolveItemBallParam ballParam = ball.GetComponent<EvolveItemBallParam>();
				//全体回転用アニメコンポーネント付与
				AnimationController anim = ballParam.RotationRoot.AddComponent<AnimationController>();
				// Kept so startEnergyAnim can play all copies together and destroyEnergyAnim can
				// remove them.
				energyAnimList.Add(anim);

				//エネルギーテクスチャ描画
				for(int j=0; j<ballParam.EnergyList.Count; j++)
				{
					UISprite tex = ballParam.EnergyList[j];
					// Slot j uses the j-th material type. A type of 0 leaves the sprite empty; any
					// other type uses the sprite "energy_" plus its id.
					int matID = matList[j];
					//素材セット
					if(matID == 0)
					{
						tex.spriteName = string.Empty;
					}
					else
					{
						tex.spriteName = "energy_" + matID;
					}
					//ブラー不透明度
					tex.alpha = fade;
				}

			}
		}
		//エネルギー生成アニメ開始
		private void startEnergyAnim()
		{
			foreach(var anim in energyAnimList)
			{
				anim.PlayAnim(0, -1.0f, null, null, true, 1.0f);
			}
		}
		//エネルギー生成アニメ終了処理
		private void destroyEnergyAnim()
		{
			foreach(var animCtrl in energyAnimList)
			{
				// Destroys the rotation root objects that hold the controllers, then empties the
				// list so nothing stale stays.
				UnityEngine.Object.Destroy(animCtrl.gameObject);
			}
			energyAnimList.Clear();
		}

		//総なめした素材リスト作成
		private int[] getMaterialList(SSvCombineEvolveCostBaseData costBase)
		{
			//合成費用から総なめ
			int[] matList = new int[]{costBase.m1_type, costBase.m2_type, costBase.m3_type, costBase.m4_type};
			return matList;
		}

	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Battle;

public class PVPWaveManager : MonoBehaviour
{
	const float WAIT_FADE_TIME = 2f;

	/// <summary>
	/// ウェーブマネージャー
	/// </summary>
	/// <value>The inst.</value>
	static PVPWaveManager inst;

	public static PVPWaveManager Inst
	{
		get
		{
			return inst;
		}
	}

	/// <summary>
	/// ウェーブが変更されたときに送られるメッセージ
	/// </summary>
	public System.Action OnWaveChange;

	/// <summary>
	/// キャラアクションマネージャー
	/// </summary>
	PvPCharaManager charaActionManager;

	/// <summary>
	/// キャラクターアクションマネージャーインスタンス
	/// </summary>
	/// <value>The character action manager.</value>
	public PvPCharaManager CharaActionManager
	{
		get
		{
			return charaActionManager;
		}
	}

	/// <summary>
	/// スタート待機タイマー
	/// </summary>
	float startWaitCnt = 0f;

	/// <summary>
	/// バフかけ待機タイマー
	/// </summary>
	float buffWaitCnt = 0f;

	/// <summary>
	/// フェード待機タイマー
	/// </summary>
	float fadeWaitCnt = WAIT_FADE_TIME;

    /// <summary>
    /// エピソード再生フラグ
    /// </summary>
    bool isPlayingEpisode = false;

    /// <summary>
    /// ウェーブ切り替えフラグ
    /// </summary>
    bool isChangeingWave = false;

	/// <summary>
	/// 現在のウェーブ数
	/// </summary>
	int currentWave = 0;

	/// <summary>
	/// エピソードを再生するウェーブ数
	/// </summary>
	int episodeWave = -1;

	/// <summary>
	/// 現在のウェーブ数
	/// </summary>
	/// <value>The current wave.</value>
	public int CurrentWave
	{
		get
		{
			return currentWave;
		}
	}

	/// <summary>
	/// PvPウェーブ処理モード
	/// </summary>
	public enum WaveMode
	{
		EPISODE_PLAY = 0,

		/// <summary>
		/// 初期化
		/// </summary>
		INIT,

        /// <summary>
        /// 登場待機
        /// </summary>
        APPEAR_WAIT,

        /// <summary>
        /// 登場終了
        /// </summary>
        APPEAR_END,

        /// <summary>
        /// ボス注意表示待機
        /// </summary>
        BOSS_WARNING_WAIT,

		/// <summary>
		/// ボス注意表示終了待機(動画遷移に時間がかかるため)
		/// </summary>
		BOSS_WARNING_END,

        /// <summary>
        /// ウェーブ情報表示待機
        /// </summary>
        WAVE_INFO_WAIT,

		/// <summary>
		/// ウェーブ情報表示終了待機
		/// </summary>
		WAVE_INFO_END,

		/// <summary>
		/// ウェーブスクロール
		/// </summary>
		WAVE_SCROLL,

		/// <summary>
		/// バフかけ待機
		/// </summary>
		BUFF_WAIT,

		/// <summary>
		/// バトルモード
		/// </summary>
		BATTLE,

		/// <summary>
		/// ウェーブ切り替え前処理待機
		/// </summary>
		WAVE_CHANGE_WAIT_BEFORE,

		/// <summary>
		/// ウェーブ切り替え前処理終了待機
		/// </summary>
		WAVE_CHANGE_END_BEFORE,

		/// <summary>
		/// ウェーブ切り替え後処理待機
		/// </summary>
		WAVE_CHANGE_WAIT_AFTER,

		/// <summary>
		/// ウェーブ切り替え後処理終了待機
		/// </summary>
		WAVE_CHANGE_END_AFTER,

		/// <summary>
		/// フェード待ち
		/// </summary>
		FADE,
        
        /// <summary>
        /// PvP終了
        /// </summary>
        END,
    }

    /// <summary>
    /// 現在のモード
    /// </summary>
    WaveMode currentWaveMode = WaveMode.INIT;

	/// <summary>
	/// 初回の登場か
	/// </summary>
	bool firstApper = false;

	/// <summary>
	/// ボスの登場演出が必要か
	/// </summary>
	bool isBossWave = false;

	/// <summary>
	/// 現在のウェーブの勝利条件
	/// </summary>
	int currentWaveWinCond;

	/// <summary>
	/// 現在のウェーブの勝利条件が変更されたか
	/// </summary>
	bool winCondChanged = false;

	/// <summary>
	/// バフかけ待機中か
	/// </summary>
	/// <value><c>true</c> if this instance is buff wait mode; otherwise, <c>false</c>.</value>
	public bool IsBuffWaitMode
	{
		get
		{
			return currentWaveMode == WaveMode.BUFF_WAIT;
		}
	}

	/// <summary>
	/// バトル中かどうか
	/// </summary>
	/// <value><c>true</c> if this instance is battle mode; otherwise, <c>false</c>.</value>
	public bool IsBattleMode
	{
		get
		{
			return (currentWaveMode == WaveMode.BATTLE);
		}
	}

	/// <summary>
	/// 次のウェーブへの移動中か
	/// </summary>
	/// <value><c>true</c> if this instance is wave move ing; otherwise, <c>false</c>.</value>
	public bool IsWaveChange
	{
		get
		{
			switch (currentWaveMode)
			{
				case WaveMode.BOSS_WARNING_WAIT:
				case WaveMode.BOSS_WARNING_END:
				case WaveMode.WAVE_INFO_WAIT:
				case WaveMode.WAVE_INFO_END:
				case WaveMode.WAVE_SCROLL:
				case WaveMode.WAVE_CHANGE_WAIT_BEFORE:
				case WaveMode.WAVE_CHANGE_END_BEFORE:
				case WaveMode.WAVE_CHANGE_WAIT_AFTER:
				case WaveMode.WAVE_CHANGE_END_AFTER:
					return true;
			}

			return false;
		}
	}

	/// <summary>
	/// ウェーブ終了モード中か
	/// </summary>
	/// <value><c>true</c> if this instance is wave end; otherwise, <c>false</c>.</value>
	public bool IsWaveEnd
	{
		get
		{
			return (currentWaveMode == WaveMode.END);
		}
	}

	/// <summary>
	/// 現在と次のウェーブの勝利条件
	/// </summary>
	/// <value>The current wave win cond.</value>
	public int CurrentWaveWinCond
	{
		get
		{
			return currentWaveWinCond;
		}
	}

	/// <summary>
	/// 最終ウェーブになっているかどうか
	/// </summary>
	/// <value><c>true</c> if this instance is last wave; otherwise, <c>false</c>.</value>
	public bool IsLastWave
	{
		get
		{
			return (currentWave >= BattleDataManager.vs_data.waveCount - 1);
		}
	}

	/// <summary>
	/// ウェーブが勝利したかどうかを判断する
	/// </summary>
	/// <value><c>true</c> if this <see cref="PVPWaveManager"/> wave clear; otherwise, <c>false</c>.</value>
	public bool WaveClear
	{
		get
		{
			switch (currentWaveWinCond)
			{
				case 0:
					playerWin = PVPEnemyManager.Inst.EnemyAllDead();
					break;

				case 2:
					playerWin = PVPEnemyManager.Inst.EnemyBossDead();
					break;
			}

			enemyWin = PlayerManager.Get().PlayerAllDead();

			return playerWin || enemyWin;
		}
	}

	/// <summary>
	/// プレイヤー勝利フラグ
	/// </summary>
	bool playerWin = false;

	/// <summary>
	/// プレイヤー勝利フラグ
	/// </summary>
	/// <value><c>true</c> if this instance is player win; otherwise, <c>false</c>.</value>
	public bool PlayerWin
	{
		get
		{
			return playerWin;
		}
	}

	/// <summary>
	/// エネミー勝利フラグ
	/// </summary>
	bool enemyWin = false; 
	
	/// <summary>
	/// エネミー勝利フラグ
	/// </summary>
	/// <value><c>true</c> if this instance is enemy win; otherwise, <c>false</c>.</value>
	public bool EnemyWin
	{
		get
		{
			return enemyWin;
		}
	}

	/// <summary>
	/// プレイヤーが時間切れかどうか
	/// </summary>
	public bool TimeOver = false;

	/// <summary>
	/// アウェイク時処理
	/// </summary>
	void Awake()
	{
		enabled = BattleDataManager.battle.rule.isPVP;

		if (!enabled)
		{
			return;
		}

		/* PvPの作成 */

		// マネージャーの作成
		if (inst == null)
		{
			inst = this;
		}

		isPlayingEpisode = false;

		// キャラクターアクションの作成
		charaActionManager = new PvPCharaManager();
	}

	/// <summary>
	/// 描画処理
	/// </summary>
	void Update()
	{
		if (!PVPBattleManager.Inst.IsBattleSequence)
		{
			return;
		}

		if (PVPBattleManager.Inst.GamePause)
		{
			return;
		}

        switch (currentWaveMode)
        {
            case WaveMode.INIT:
                Init();
                break;

            case WaveMode.APPEAR_WAIT:
                AppearWait();
                break;

            case WaveMode.APPEAR_END:
                AppearEnd();
                break;

            case WaveMode.EPISODE_PLAY:
                EpisodePlay();
                break;

            case WaveMode.BOSS_WARNING_WAIT:
                BossWarning();
                break;

			case WaveMode.BOSS_WARNING_END:
				BossWarningEnd();
				break;

			case WaveMode.WAVE_INFO_WAIT:
                WaveInfoWait();
                break;

			case WaveMode.WAVE_INFO_END:
				WaveInfoEnd();
				break;

			case WaveMode.BUFF_WAIT:
				BuffWait();
				break;

			case WaveMode.BATTLE:
				Battle();
				break;

			case WaveMode.WAVE_CHANGE_WAIT_BEFORE:
				WaveChangeWaitBefore();
				break;

			case WaveMode.WAVE_CHANGE_END_BEFORE:
				WaveChangeEndBefore();
				break;

			case WaveMode.WAVE_CHANGE_WAIT_AFTER:
				WaveChangeWaitAfter();
				break;

			case WaveMode.WAVE_CHANGE_END_AFTER:
				WaveChangeEndAfter();
				break;

			case WaveMode.FADE:
				FadeWait();
				break;

			case WaveMode.WAVE_SCROLL:
				WaveScrollWait();
				break;

			case WaveMode.END:
				break;
		}
	}

	/// <summary>
	/// デストロイ時に処理
	/// </summary>
	void OnDestroy()
	{
		inst = null;

		if (charaActionManager != null)
		{
			charaActionManager.Dispose();
			charaActionManager = null;
		}
	}

	/// <summary>
	/// BGM再生開始
	/// </summary>
	public void StartBgm()
	{
		if (PVPBgmDataManager.Inst != null)
		{
			// BGMデータ設定
			PVPBgmDataManager.Inst.SetBgmInfo(BattleDataManager.vs_data.GetBgmData(0));
			PVPBgmDataManager.Inst.WaveStartPlay();
		}
	}

	/// <summary>
	/// 継続
	/// </summary>
	public void Continue()
	{
		TimeOver = false;
		PVPInterfaceManager.Inst.Restart();
		charaActionManager.Init();

		// ウェーブ切り替え通知
		if (OnWaveChange != null)
		{
			OnWaveChange();
		}

		ChangeWaveMode(WaveMode.APPEAR_WAIT);
	}

	/// <summary>
	/// 初期化
	/// </summary>
	void Init()
	{
#if !(DEVELOPER_BUILD_DISABLE_DEBUG_LOG || UNITY_EDITOR)
		/* ログ開始 */
		PVPDebugLog.Begin(UserInfo.Inst.Name, "enemy");
#endif

		// キャラマネージャーのリセット
		charaActionManager.Init();

		// 敵勝利フラグ
		enemyWin = false;

		// プレイヤー勝利フラグ
		playerWin = false;

		// スタート待機時間設定
		startWaitCnt = 1f;

		// バフかけ待機時間設定
		buffWaitCnt = 0f;

		// フェード待機時間設定
		fadeWaitCnt = WAIT_FADE_TIME;

		// ウェーブ数初期化
		currentWave = 0;

		// エピソードウェーブ数初期化
		episodeWave = -1;

		// 初回の登場か
		firstApper = true;

		// ウェーブの情報変更(UI用)
		winCondChanged = false;

		// ウェーブ勝利条件設定
		currentWaveWinCond = BattleDataManager.vs_data.waveRule[currentWave];

		// ウェーブ切り替え通知
		OnWaveChange += WaveChange;

		if (OnWaveChange != null)
		{
			OnWaveChange();
		}

		ChangeWaveMode(WaveMode.APPEAR_WAIT);
	}

	/// <summary>
	/// 登場待機
	/// </summary>
	void AppearWait()
	{
		// スタート待機減算処理
		startWaitCnt -= BattleManagerCommon.GetDeltaTime(false);
		startWaitCnt = Mathf.Max(0f, startWaitCnt);

		if (startWaitCnt == 0f)
		{
			// キャラ登場演出
			AppearAllChara(0, firstApper);

			if (firstApper)
			{
				firstApper = false;
				ChangeWaveMode(WaveMode.APPEAR_END);
			}
			else
			{
				ChangeWaveMode(WaveMode.WAVE_CHANGE_WAIT_AFTER);
			}
		}
	}

	/// <summary>
	/// 登場終了
	/// </summary>
	void AppearEnd()
	{
		if (!IsAllExAppear())
		{
			return;
		}

		PVPPlayerManager.Inst.ExecStartAddParam();
		PVPEnemyManager.Inst.ExecStartAddParam();
		buffWaitCnt = Mathf.Max(PVPPlayerManager.Inst.WaitBuffTime, PVPEnemyManager.Inst.WaitBuffTime);

		ChangeWaveMode(WaveMode.EPISODE_PLAY);
		if (currentWave > episodeWave)
		{
			PVPBattleManager.Inst.QuestEpisode(BattleDataManager.GetNowEnemyWaveID(currentWave));
			episodeWave = currentWave;
		}
    }

    void BossWarning()
	{
		PVPInterfaceManager.Inst.ShowBossWarning(isBossWave);
		ChangeWaveMode(WaveMode.BOSS_WARNING_END);
    }

	void BossWarningEnd()
	{
		if (PVPInterfaceManager.Inst.BossWarningAnimPlaying)
		{
			return;
		}

		PVPInterfaceManager.Inst.ShowBossWarning(false);
		ChangeWaveMode(WaveMode.WAVE_INFO_WAIT);
	}

    void WaveInfoWait()
	{
		if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST
		||	BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST
		||	BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI)
		{
			if (winCondChanged)
			{
				PVPInterfaceManager.Inst.ShowWaveInfoStart(currentWaveWinCond);
			}
		}
		else
		{
			if (winCondChanged)
			{
				PVPInterfaceManager.Inst.ShowPvpWaveInfoStart();
			}
		}
		
		ChangeWaveMode(WaveMode.WAVE_INFO_END);
	}
	
	void WaveInfoEnd()
	{
		if(PVPInterfaceManager.Inst.WaveInfoAnimPlaying)
		{
			PVPInterfaceManager.Inst.ShowWaveInfoUpdate();
		}
		else
		{
			if (winCondChanged)
			{
				PVPInterfaceManager.Inst.ChangeWaveRule();
			}

			ChangeWaveMode(WaveMode.BUFF_WAIT);
		}
	}

    void EpisodePlay()
    {
        if (isPlayingEpisode)
        {
            return;
        }
        isPlayingEpisode = true;

		// チュートリアル中のライバルのセリフ
		// 過去の履歴があるとセリフが出ない
        Tutorial.TutorialSealedManager.OpenArenaBattle
        (
            () => { StartRivalEpisode(); },
            true
        );
    }
	
    private void StartRivalEpisode()
    {
        if (PVPContext.PlayEpisode)
        {
            RivalEpisode(0, () =>
            {
                isPlayingEpisode = false;
                ChangeWaveMode(WaveMode.BOSS_WARNING_WAIT);
            });
        }
        else
        {
            isPlayingEpisode = false;
            ChangeWaveMode(WaveMode.BOSS_WARNING_WAIT);
        }
    }

    IEnumerator SetTutorialBattleShipAction()
    {
        if (Tutorial.TutorialMenuBase.Instance != null)
        {
            yield return null;
        }
    }
    void RivalEpisode(int timing, System.Action EndAction)
    {
        PVPInterfaceManager.Inst.ShowEpisode(timing,
            () =>
            {
                if (EndAction != null)
                {
                    EndAction();
                }
            });
    }
    
    /// <summary>
    /// バフかけ待機モード
    /// </summary>
    void BuffWait()
	{
		buffWaitCnt -= BattleManagerCommon.GetDeltaTime(false);
		buffWaitCnt = Mathf.Max(0f, buffWaitCnt);

		if (buffWaitCnt == 0f)
		{
			GroundManager.Get().ResetBGColor(false);
			PVPTurnManager.Inst.CorrectionAll();
			ChangeWaveMode(WaveMode.BATTLE);
		}
	}

	/// <summary>
	/// バトル中
	/// </summary>
	void Battle()
	{
		// ウェーブ推移
		charaActionManager.Update();

		// BGM切り替え
		if (PVPBgmDataManager.Inst != null)
		{
			PVPBgmDataManager.Inst.CheckChangeBGM();
		}

		if (TimeOver)
		{
			enemyWin = true;
#if !(DEVELOPER_BUILD_DISABLE_DEBUG_LOG || UNITY_EDITOR)
			PVPDebugLog.End();
#endif

			// エンドモードに推移
			ChangeWaveMode(WaveMode.FADE);
		}
		else
		{
			// 次のキャラがいない時
			if (charaActionManager.NotFoundNextChara)
			{
				// 撃破勝利のクエストだった場合は、自ターンが終わる度に敵を倒す（強制的に次へ進ませるため）
				if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST
				 || BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST
				 || BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI)
				{
					if (PlayerWin)
					{
						PVPEnemyManager.Inst.KillAllEnemy();
					}
				}

				// 勝利していたらウェーブを増やす
				if (PVPBattleManager.Inst.Win && ++currentWave < BattleDataManager.vs_data.waveCount)
				{
					// プレイヤーキャラのデバフと異常状態をリセット
					PVPPlayerManager.Inst.ResetAllPlayerDebuffAndAbnormality();

					// ウェーブ切り替えの準備
					ChangeWaveMode(WaveMode.WAVE_CHANGE_WAIT_BEFORE);
				}
				else
				{
#if !(DEVELOPER_BUILD_DISABLE_DEBUG_LOG || UNITY_EDITOR)
					PVPDebugLog.End();
#endif
					// エンドモードに推移
					ChangeWaveMode(WaveMode.FADE);
				}
			}
		}
	}

	/// <summary>
	/// ウェーブ切り替え前処理待機
	/// </summary>
	void WaveChangeWaitBefore()
	{
		// 自キャラの撤退行動
		foreach (var chara in global::Battle.CharaManager.Search(global::Battle.TagChara.Player, TagMove.Chara, TagStatus.Alive).Copy())
		{
			chara.pvpCharaAction.SpecialMoveMove(false);
		}

		ChangeWaveMode(WaveMode.WAVE_CHANGE_END_BEFORE);
	}

	/// <summary>
	/// ウェーブ切り替え前処理終了待機
	/// </summary>
	void WaveChangeEndBefore()
	{
		// 撤退終了チェック
		foreach (var chara in global::Battle.CharaManager.Search(global::Battle.TagChara.Player, TagMove.Chara, TagStatus.Alive).Copy())
		{
			if (!chara.pvpCharaAction.EndSpecialMove)
			{
				return;
			}
		}

		ChangeWaveMode(WaveMode.WAVE_SCROLL);
	}

	/// <summary>
	/// ウェーブスクロールモード
	/// </summary>
	void WaveScrollWait()
	{
		// ウェーブ切り替え中の後処理
		if (isChangeingWave)
		{
			PVPInterfaceManager.Inst.WaveScrollUpdate();
			return;
		}

		isChangeingWave = true;

		// ウェーブスクロールの再生開始
		PVPInterfaceManager.Inst.WaveScrollStart(() =>
		{
			isChangeingWave = false;

			// 撤退処理の後始末
			foreach (var chara in global::Battle.CharaManager.Search(global::Battle.TagChara.Player, TagMove.Chara, TagStatus.Alive).Copy())
			{
				chara.pvpCharaAction.SpecialMoveMoveEnd();
			}

			// ウェーブ切り替え
			PVPEnemyManager.Inst.StartGenerate(currentWave);
			charaActionManager.Reset();

			if (OnWaveChange != null)
			{
				OnWaveChange();
			}

			// ウェーブ切り替え終了
			ChangeWaveMode(WaveMode.APPEAR_WAIT);
		});
	}

	/// <summary>
	/// ウェーブ切り替え後処理待機
	/// </summary>
	void WaveChangeWaitAfter()
	{
		if (!IsAllExAppear())
		{
			return;
		}

		// 自キャラの登場行動
		foreach (var chara in global::Battle.CharaManager.Search(global::Battle.TagChara.Player, TagMove.Chara, TagStatus.Alive).Copy())
		{
			chara.pvpCharaAction.SpecialMoveMove(true);
		}

		ChangeWaveMode(WaveMode.WAVE_CHANGE_END_AFTER);
	}

    /// <summary>
    /// ウェーブ切り替え後処理終了待機
    /// </summary>
    void WaveChangeEndAfter()
	{
		// 登場終了チェック
		foreach (var chara in global::Battle.CharaManager.Search(global::Battle.TagChara.Player, TagMove.Chara, TagStatus.Alive).Copy())
		{
			if (!chara.pvpCharaAction.EndSpecialMove)
			{
				return;
			}

			chara.pvpCharaAction.SpecialMoveMoveEnd();
		}

		ChangeWaveMode(WaveMode.APPEAR_END);
	}
	
	/// <summary>
	/// フェード待ち
	/// </summary>
	void FadeWait()
	{
		fadeWaitCnt -= BattleManagerCommon.GetDeltaTime(false);
		fadeWaitCnt = Mathf.Max(0f, fadeWaitCnt);

		if (fadeWaitCnt > 0f)
		{
			return;
		}
        if (isPlayingEpisode)
        {
            return;
        }

        if (PVPContext.PlayEpisode)
        {
            // エピソード
            isPlayingEpisode = true;

            int episodeTiming = -1;
            if (PVPBattleManager.Inst.Win)
            {
                episodeTiming = 1;
            }
            else if (PVPBattleManager.Inst.Lose)
            {
                episodeTiming = 2;
            }

            RivalEpisode(episodeTiming, ()=>
            {
                isPlayingEpisode = false;
                End();
            });
        }
        else
        {
            isPlayingEpisode = false;
            End();
        }
	}

	/// <summary>
	/// 終了処理
	/// </summary>
	void End()
	{
		// 勝利演出
		if (PVPBattleManager.Inst.Win)
		{
			PVPBattleManager.Inst.QuestEpisode(2);
		}

		ChangeWaveMode(WaveMode.END);
	}

	/// <summary>
	/// ウェーブ状態を変更
	/// </summary>
	/// <param name="nextMode">Next mode.</param>
	void ChangeWaveMode(WaveMode nextMode)
	{
		if (nextMode != currentWaveMode)
		{
			currentWaveMode = nextMode;
		}
	}

	/// <summary>
	/// すべてのキャラを登場演出させる
	/// </summary>
	/// <param name="waveNum"></param>
	/// <param name="playerAppear"></param>
	void AppearAllChara(int waveNum, bool playerAppear = true)
	{
		int count = 0;

		// プレイヤーから
		foreach (var cb in global::Battle.CharaManager.Search(global::Battle.TagChara.Player, TagMove.Chara, TagStatus.All).Copy())
		{
			if (playerAppear)
			{
				AppearChara(cb, ((count++) * 0.15f));
			}
			else
			{
				cb.SetActive(false);
			}
		}

		// 相手の敵
		foreach (var cb in global::Battle.CharaManager.Search(global::Battle.TagChara.Enemy, TagMove.Chara, TagStatus.All).Copy())
		{
			AppearChara(cb, ((count++) * 0.15f));
		}

		// 自船の攻撃EX登場火炎演出
		if (PVPPlayerBattleShipAttackManager.Inst != null)
		{
			PVPPlayerBattleShipAttackManager.Inst.ShowExAppear();
		}

		// 敵船の攻撃EX登場火炎演出
		if (PVPEnemyBattleShipAttackManager.Inst != null)
		{
			PVPEnemyBattleShipAttackManager.Inst.ShowExAppear();
		}
	}

	/// <summary>
	/// 全員の登場演出が終ったかどうか
	/// </summary>
	/// <returns></returns>
	bool IsAllExAppear()
	{
		if (global::Battle.CharaManager.Search(global::Battle.TagChara.All, TagMove.Chara, TagStatus.All)
			 .Any(chara => chara.IsExAppearBehavior()))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// キャラを登場演出させる
	/// </summary>
	/// <param name="cb"></param>
	/// <param name="time"></param>
	void AppearChara(CharaBehavior cb, float time)
	{
		cb.gameObject.SetActive(true);
		cb.SetPVPExAppear
		(
			new exAppear(
				cb,
				time,
				false,
				c =>
				{
					// オブジェクト位置初期化
					if (c._statusGauge != null)
					{
						c._statusGauge.UpdatePosition(c._bodyTransform.position);
					}
					c.SetActive(true);
				}
			)
		);
	}
	/// <summary>
	/// ウェーブが切り替わるときに呼ばれる関数
	/// </summary>
	void WaveChange()
	{
		// 初回ウェーブで呼ばれたか
		if (PVPEnemyManager.Inst == null)
		{
			isBossWave = false;
			return;
		}

		// リセット
		enemyWin = false;
		playerWin = false;

		// キャラのバトルUI設定
		PVPInterfaceManager.Inst.ChangeCharaUI();

		if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST
		||  BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST
		||  BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI)
		{
			winCondChanged = firstApper ? true : false;

			// ウェーブ勝利条件の変更フラグ
			int nextWinCond = BattleDataManager.vs_data.waveRule[currentWave];

			// 次のウェーブで勝利条件が変わるとき
			if (currentWaveWinCond != nextWinCond)
			{
				// 現在の勝利条件を変更
				currentWaveWinCond = nextWinCond;

				// ウェーブ条件をチェンジする
				winCondChanged = true;

				// ルール非表示
				PVPInterfaceManager.Inst.HideWaveRule();			
			}
		}
		else
		{
			winCondChanged = firstApper ? true : false;
		}
		
		// ボスの登場演出が必要かどうかをみる
		isBossWave = PVPEnemyManager.Inst.CurrentBossNum > 0;

		if (PVPBgmDataManager.Inst != null)
		{
			// BGMデータ設定
			PVPBgmDataManager.Inst.SetBgmInfo(BattleDataManager.vs_data.GetBgmData(currentWave));
			PVPBgmDataManager.Inst.WaveStartPlay();
		}
	}
}

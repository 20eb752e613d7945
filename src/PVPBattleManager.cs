/*
 * Drives one PVP battle as a per-frame state machine. Update dispatches on currentSequence to a
 * handler, and each handler moves the battle on by calling ChangeBattleSequence. The usual path is
 * INIT, then the title steps, then BATTLE, BATTLE_CLEAR, WIN or LOSE, END and EXIT, with a
 * separate tutorial branch and a quest continue loop. Story episodes run by parking in
 * WAIT_EPISODE and then resuming the sequence saved in nextSequence. Pause, skill pause, auto mode
 * and game speed are kept here and read by other battle code through the static Inst.
 */
#define RECORD_ACTION_LOG

using System;
using System.Collections.Generic;
using Heaven;
using UnityEngine;
using UnityEngine.SceneManagement;
using Tutorial;

public class PVPBattleManager : BattleManagerCommon
{
	/// <summary>
	/// Set in PVPInit from the match data, and changed later only through SealCoreDropAttack; true
	/// means core drops from attacks are sealed.
	/// </summary>
	public bool SealedCoreDropAtk{ get; private set; }
	public bool SealedCoreDropDeath{ get; private set; }

	/// <summary>
	/// Singleton reference. Awake sets it only when it is still null, and OnDestroy clears it.
	/// </summary>
	private static PVPBattleManager inst;
	/// <summary>
	/// Null unless DataContext.drama existed at Start or the tutorial created it. Every path into
	/// WAIT_EPISODE checks it first, so PVPWaitEpisode can use it without a null check.
	/// </summary>
	private BattleStoryManager m_battleStoryManager;
	/// <summary>
	/// Last turn whose tutorial UI step was handled, so each turn's step runs once even though
	/// PVPTutorialBattle is polled every frame.
	/// </summary>
	private int m_prevStoryTurn = 0;

	/// <summary>
	/// Static event raised by PauseGame with the new pause state.
	/// </summary>
	public static Action<bool> OnChangePauseAction;
	/// <summary>
	/// Static event raised by ChangeAutoMode with the new auto state and whether to play a sound.
	/// </summary>
	public static Action<bool, bool> OnChangeAutoModeAction;

	/// <summary>
	/// Read by Update every frame; only ChangeBattleSequence and Awake write it.
	/// </summary>
	private BattleSequence currentSequence = BattleSequence.NONE;

	/// <summary>
	/// Serialized, but Awake overwrites both damage rates with fixed values, so Inspector values
	/// are not used at runtime.
	/// </summary>
	[SerializeField]
	private float atkDamageRate;
	[SerializeField]
	private float defDamageRate;
	/// <summary> バトル中の経過時間 </summary>
	private float battleTime = 0;

	/// <summary> カットインスキルなどの、ゲーム全体がポーズ中フラグ </summary>
	private bool skillPause = false;

	/// <summary> セリフ表示中などの、ゲーム全体がポーズするフラグ </summary>
	private bool gamePause = false;

	/// <summary>
	/// バトルのスピード。
	/// Time.timeScaleにこの数値を掛けたものが、最終的な倍率になっている
	/// </summary>
	[SerializeField]
	private float gameSpeed;

	/// <summary>
	/// Persistent auto-mode setting, toggled through ChangeAutoMode.
	/// </summary>
	private bool autoPlay;
	/// <summary>
	/// Set to true whenever auto is switched on. Switching auto off does not clear it; only
	/// NowTurnAutoPlayClear does that.
	/// </summary>
	private bool nowTurnAutoPlay;

    //非検証ユーザー作成用
    private bool generateParty = false;
	//gamePauseとは別の場所でポーズしたキャラの配列、重複対策
	private List<CharaBehavior> pauseCharaList = new List<CharaBehavior>();

	/// <summary>
	/// Sends the stamina-style consume request that must finish before TITLE_OUT is reached.
	/// </summary>
	private PVPConsumeConnector consumeConnector = new PVPConsumeConnector();
	/// <summary>
	/// Sends the match result requests; ArenaResult and AggregateTimeEnd read their state from it.
	/// </summary>
	private PVPResultConnector resultConnector = new PVPResultConnector();

	/// <summary>
	/// Created only in PVPLose for QUEST battles and polled by WaitContinue; it is set back to null
	/// once the player picks continue.
	/// </summary>
	private Battle.ResultLoseController _resultLose = null;

	/// <summary>
	/// Set by GiveUp so that PVPLose offers no continue option.
	/// </summary>
	private bool isGiveUp = false;

	/// <summary>
	/// Sequence to resume after the episode started by QuestEpisode finishes playing.
	/// </summary>
	private BattleSequence nextSequence;

	/// <summary>時間切れ時に経験値希望を確認するメッセージボックスが表示中かどうか</summary>
	private bool _timeUpWinFlag = false;
	/// <summary>時間切れ時に経験値希望を確認する前のウェイト時間</summary>
	private float _timeUpWaitCounter = 0f;

	public static PVPBattleManager Inst
	{
		get { return inst; }
	}

	public BattleSequence CurrentSequence
	{
		get { return currentSequence; }
	}
	public bool IsBattleSequence
	{
		get
		{
			// During the tutorial the five tutorial states count as battle states. BATTLE counts
			// in every case through the final line.
			if (TutorialManager.IsTutorial)
			{
				if (currentSequence == BattleSequence.TUTORIAL_INIT ||
					currentSequence == BattleSequence.TUTORIAL_WAIT_CHARA_APPEAR ||
					currentSequence == BattleSequence.TUTORIAL_BATTLE ||
					currentSequence == BattleSequence.TUTORIAL_STORY ||
					currentSequence == BattleSequence.TUTORIAL_CLEAR)
				{
					return true;
				}
			}
			return currentSequence == BattleSequence.BATTLE;
		}
	}

	public bool IsStorySequence
	{
		get
		{
			if (currentSequence == BattleSequence.TUTORIAL_STORY)
			{
				return true;
			}
			return false;
		}
	}

	public float BattleTime { get { return battleTime; } }

	public bool GamePause { get { return gamePause; } }

	public bool SkillPause { get { return skillPause; } }

	public bool AutoPlay { get { return autoPlay; } }

	public bool NowTurnAutoPlay { get { return nowTurnAutoPlay; } }

	/// <summary>
	/// Write-only flag that can only clear nowTurnAutoPlay; assigning true does nothing.
	/// </summary>
	public bool NowTurnAutoPlayClear { set { if (!value) { nowTurnAutoPlay = false; } } }

	/// <summary>
	/// Multiplier on gameSpeed, reset to 1 in Awake. Changing it does not touch Time.timeScale
	/// until PauseGame or SetBattleSpeed applies GameSpeed again.
	/// </summary>
	public float GameSpeedSlowRatio { get; set; }
	/// <summary>
	/// Effective speed. For example, gameSpeed 2 with a ratio of 0.5 gives 1.
	/// </summary>
	public float GameSpeed { get { return gameSpeed * GameSpeedSlowRatio; } }

	/// <summary>
	/// アリーナ終了時の情報
	/// </summary>
	public ServerWebResponse ArenaResult { get { return resultConnector.res; } }

	/// <summary>
	/// バトルスピードの倍率で設定されているAPI拡張集計時間待機が経過したかどうか
	/// </summary>
	public bool AggregateTimeEnd { get { return resultConnector.aggregateTimeEnd; } }

	public float AtkDamageRage { get { return atkDamageRate; } }

	public float DefDamangeRate { get { return defDamageRate; } }

	public bool Win { get { return PVPWaveManager.Inst.PlayerWin; } }

	public bool Lose { get { return PVPWaveManager.Inst.EnemyWin; } }

	public PVPResultConnector Connector { get { return resultConnector; } }

	/// <summary>
	/// Number of continues taken in this battle, incremented in WaitContinue.
	/// </summary>
	public int _continueCount { get; private set; }

	/// <summary>
	/// Copied from the battle rule in Awake; when true, auto mode is forced on at startup.
	/// </summary>
	public bool IsForceFullAuto { get; private set; }

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		// The component disables itself when the battle is not PVP. In Unity a disabled behaviour
		// receives neither Start nor Update, so none of the state machine runs.
		enabled = BattleDataManager.battle.rule.isPVP;
        IsForceFullAuto = BattleDataManager.battle.rule.IsForceFullAuto;
        // Runs before the enabled check, so a forced auto rule is applied and
        // OnChangeAutoModeAction is raised even when the component then disables itself. The force
        // flag bypasses the BATTLE-only check in ChangeAutoMode.
        if (IsForceFullAuto) ChangeAutoMode(true, false, true);
        if (!enabled) return;

		// シングルトン
		if (null == inst)
		{
			inst = this;
		}

		// 勝利・敗北条件生成
		WinCondition.Create();

		SeManager.BattleInitialize();

		currentSequence = BattleSequence.NONE;

		battleTime = 0f;
		_continueCount = 0;

		gameSpeed = Constants.BATTLE_SPEED_DEFAULT;	// デフォルトの速度
		GameSpeedSlowRatio = 1;
		skillPause = false;
		gamePause = false;
        generateParty = false;

        // Fixed damage rates, exposed through AtkDamageRage and DefDamangeRate; they override any
        // serialized values.
        atkDamageRate = 3.8f;
        defDamageRate = 10.3f;

		//戦闘リソース管理生成
		foreach (Battle.UI.StatusMessage.eStatusType type in Battle.UI.StatusMessage.typeMessagetName.Keys)
		{
			string name = Battle.UI.StatusMessage.typeMessagetName[type];
			Battle.BattleTextureCache.Load(AssetPathUtil.BattleStatusTextureNameToFullPath(name), name);
		}

		// Helper object placed as a sibling of this object, under the same parent, carrying a
		// BattleKeepConnectWork component.
		GameObject work = new GameObject("countWork");
		work.transform.parent = gameObject.transform.parent;
		work.AddComponent<BattleKeepConnectWork>();
	}

	/// <summary>
	/// Awakeの後に一回だけ呼ばれる
	/// </summary>
	private void Start()
	{
		// ストーリー取得

		if (null != DataContext.drama)
		{
			m_battleStoryManager = new BattleStoryManager(BattleDataManager.quest_id);
		}
		QuestEpisode(0, BattleSequence.INIT);
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		// One handler runs per frame. A handler's sequence change takes effect on the next frame's
		// dispatch. BATTLE_CLEAR_WAIT, PAUSE and NONE have no case, so the manager idles in those
		// states until something else changes the sequence.
		switch (currentSequence)
		{
			case BattleSequence.INIT:
				PVPInit();
				break;

			case BattleSequence.TITLE_IN:
				PVPShowTitle();
				break;

			case BattleSequence.TITLE_WAIT:
				PVPTitleWait();
				break;

			case BattleSequence.TITLE_OUT:
				PVPHideTitle();
				break;

			case BattleSequence.BATTLE:
				PVPBattleUpdate();
				break;

			case BattleSequence.BATTLE_CLEAR:
				PVPBattleClear();
				break;

			case BattleSequence.WIN:
				PVPWin();
				break;

			case BattleSequence.LOSE:
				PVPLose();
				break;

			case BattleSequence.END:
				BattleEnd();
				break;

			case BattleSequence.TUTORIAL_INIT:
				PVPTutorialInit();
				break;
			case BattleSequence.TUTORIAL_WAIT_CHARA_APPEAR:
				PVPTutorialWaitCharaAppear();
				break;

			case BattleSequence.TUTORIAL_BATTLE:
				PVPTutorialBattle();
				break;

			case BattleSequence.TUTORIAL_STORY:
				PVPTutorialStory();
				break;

			case BattleSequence.TUTORIAL_CLEAR:
				PVPTutorialClear();
				break;

			case BattleSequence.WAIT_EPISODE:
				PVPWaitEpisode();
				break;
			case BattleSequence.QUEST_RESULT:
				QuestResult();
				break;
			case BattleSequence.WAIT_CONTINUE:
				WaitContinue();
				break;
			case BattleSequence.EXIT:
				BattleExit();
				break;
		}
	}

	/// <summary>
	/// 破棄
	/// </summary>
	private void OnDestroy()
	{
		// Clears the singleton, then destroys the objects of the other battle-scope managers that
		// exist, and releases the texture cache and win conditions created in Awake.
		inst = null;
		SeManager.BattleFinalize();

		if (null != PVPWaveManager.Inst) Destroy(PVPWaveManager.Inst.gameObject);
		if (null != PVPTurnManager.Inst) PVPTurnManager.Release();
		if (null != PVPDamageManager.Inst) Destroy(PVPDamageManager.Inst.gameObject);
		if (null != PVPDragMarker.Inst) Destroy(PVPDragMarker.Inst.gameObject);
		if (null != Stage.SpStageManager.Instance) Destroy(Stage.SpStageManager.Instance.gameObject);
		if (null != CutinManager.Instance) Destroy(CutinManager.Instance.gameObject);
		if (null != Battle.UI.UIPartsManager.Instance) Destroy(Battle.UI.UIPartsManager.Instance.gameObject);
		if (null != Battle.Effect.EffectManager.Instance) Destroy(Battle.Effect.EffectManager.Instance.gameObject);
        if (null != Battle.CharaManager.Instance) Destroy(Battle.CharaManager.Instance.gameObject);
        if (null != PVPBgmDataManager.Inst) Destroy(PVPBgmDataManager.Inst.gameObject);
        Battle.BattleTextureCache.Terminate();
		WinCondition.Destroy();
	}

	/// <summary>
	/// 潔くあきらめる機能
	/// </summary>
	public void GiveUp()
	{
		// The flag must be set before PVPLose runs, because PVPLose reads it to decide whether a
		// quest battle offers continue.
		isGiveUp = true;
		ChangeBattleSequence(BattleSequence.LOSE, false);
	}

	// ゲームポーズ処理
	public void PauseGame(bool isPause)
	{
		// Resuming restores GameSpeed, the base speed times the slow ratio, rather than 1. A speed
		// change made while paused is therefore applied on resume.
		if (isPause) Time.timeScale = 0;
		else Time.timeScale = GameSpeed;
		gamePause = isPause;
		if (OnChangePauseAction != null)
			OnChangePauseAction(isPause);
	}

	public void ChangeGameSpeed(PVPInterfaceView.GameSpeedType speed, bool playSe=true)
	{
		switch (speed)
		{
			case PVPInterfaceView.GameSpeedType.SLOW :
				SetBattleSpeed(Constants.BATTLE_SPEED_SLOW, playSe);
				break;
			case PVPInterfaceView.GameSpeedType.NORMAL :
				SetBattleSpeed(Constants.BATTLE_SPEED_DEFAULT, playSe);
				break;
			case PVPInterfaceView.GameSpeedType.FAST :
				SetBattleSpeed(Constants.BATTLE_SPEED_FAST, playSe);
				break;
		}
	}

	/// <summary>
	/// Non-forced calls are ignored outside BATTLE, so auto mode cannot be toggled during the
	/// title, result or tutorial states. Turning auto off does not reset nowTurnAutoPlay.
	/// </summary>
	public void ChangeAutoMode(bool isAuto, bool playSe = true, bool force = false)
	{
        if (this.currentSequence != BattleSequence.BATTLE && !force) return;
		this.autoPlay = isAuto;
		if (isAuto)
			nowTurnAutoPlay = true;
		if (OnChangeAutoModeAction != null)
			OnChangeAutoModeAction(isAuto, playSe);
	}

	// 演出系
	// 一部演出中のキャラを一時停止
	public void SetSkillPause(bool isSkillPause, CharaBehavior chara)
	{
		// pauseCharaList holds each character at most once, and skillPause stays true until the
		// list is empty. For example, pausing A and then B, and releasing A, keeps skillPause
		// true; releasing B clears it. A null chara sets skillPause without adding an entry.
		if (isSkillPause)
		{
			if (chara != null && !pauseCharaList.Contains(chara))
				pauseCharaList.Add(chara);
			skillPause = true;
		}
		else
		{
			if (chara != null && pauseCharaList.Contains(chara))
				pauseCharaList.Remove(chara);
	        if (pauseCharaList.Count == 0) skillPause = false;
        }
	}

	/// AddCharaBehavior = チャレンジ急襲など、非同期で追加した場合など専用
	public void AddCharaBehavior(CharaBehavior chr, bool bActive)
	{
		// The character is registered with CharaManager and parented under this object before it
		// is activated.
		Battle.CharaManager.AddChara(chr);
		chr.transform.parent = this.transform;
		chr.SetActive(bActive, true);
    }

	/// DeleteCharaBehavior = チャレンジ急襲など、非同期で追加した場合など専用
	public void DeleteCharaBehavior(CharaBehavior chr)
	{
        // Status effects, kept effects and all skill and mind buffs and debuffs are reset before
        // the character is removed from CharaManager and its GameObject is destroyed.
        chr.pvpCharaAction.StatusEffect.ResetAll(true);
        chr.pvpCharaAction.KeepEffect.RemoveAllKeepData();
        chr.pvpCharaAction.Param.AddSkillParam.BuffReset();
        chr.pvpCharaAction.Param.AddSkillParam.DebuffReset(true);
        chr.pvpCharaAction.Param.AddMindParam.BuffReset();
        chr.pvpCharaAction.Param.AddMindParam.DebuffReset();

        Battle.CharaManager.RemoveChara(chr);
        Destroy(chr.gameObject);
    }

	/// <summary>
	/// カットインが発動すると、B以外のキャラを停止するラッパー
	/// </summary>
	public void ExecSkillStopChara(CharaBehavior chr)
	{
        // Freezes the animation of every alive, active character except chr. Characters already in
        // a combo skill keep moving. Both battleship attackers are frozen too, when present and
        // not chr.
        Battle.CharaManager.Search(Battle.TagChara.All, Battle.TagMove.All, Battle.TagStatus.AliveActive).ReadonlyForEach(chara =>
        {
            if (chara != chr)
            {
                if (chara._battleParamInfo.IsStartCombiSkill)
                    return;

                chara._animInfo.ChangeStopState(true);
            }
        });

        if (PVPPlayerBattleShipAttackManager.Inst != null && PVPPlayerBattleShipAttackManager.Inst.Chara != null && PVPPlayerBattleShipAttackManager.Inst.Chara != chr)
        {
            PVPPlayerBattleShipAttackManager.Inst.Chara._animInfo.ChangeStopState(true);
        }
        if (PVPEnemyBattleShipAttackManager.Inst != null && PVPEnemyBattleShipAttackManager.Inst.Chara != null && PVPEnemyBattleShipAttackManager.Inst.Chara != chr)
        {
            PVPEnemyBattleShipAttackManager.Inst.Chara._animInfo.ChangeStopState(true);
        }
    }

    /// <summary>
    /// カットインが終了すると、B以外のキャラを元に戻すラッパー
    /// </summary>
    public void ExecMoveSkillStopedChara(CharaBehavior chr)
    {
        // Mirror of ExecSkillStopChara: the same characters are selected and unfrozen, so the two
        // calls must be used as a pair around a cut-in.
        Battle.CharaManager.Search(Battle.TagChara.All, Battle.TagMove.All, Battle.TagStatus.AliveActive).ReadonlyForEach(chara =>
        {
            if (chara != chr)
            {
                if (chara._battleParamInfo.IsStartCombiSkill)
                    return;

                chara._animInfo.ChangeStopState(false);
            }
        });

        if (PVPPlayerBattleShipAttackManager.Inst != null && PVPPlayerBattleShipAttackManager.Inst.Chara != null && PVPPlayerBattleShipAttackManager.Inst.Chara != chr)
        {
            PVPPlayerBattleShipAttackManager.Inst.Chara._animInfo.ChangeStopState(false);
        }
        if (PVPEnemyBattleShipAttackManager.Inst != null && PVPEnemyBattleShipAttackManager.Inst.Chara != null && PVPEnemyBattleShipAttackManager.Inst.Chara != chr)
        {
            PVPEnemyBattleShipAttackManager.Inst.Chara._animInfo.ChangeStopState(false);
        }
    }

    private void SetCharaColliderAll(bool isActive_)
    {
        // Turns hit colliders on or off for all alive, active characters and both battleship
        // attackers. DispStory disables them while a story plays and PVPTutorialStory enables them
        // again.
        Battle.CharaManager.Search(Battle.TagChara.All, Battle.TagMove.All, Battle.TagStatus.AliveActive).ReadonlyForEach(chara =>
        {
            chara.SetColliderEnable(isActive_);
        });

        if (PVPPlayerBattleShipAttackManager.Inst != null && PVPPlayerBattleShipAttackManager.Inst.Chara != null)
        {
            PVPPlayerBattleShipAttackManager.Inst.Chara.SetColliderEnable(isActive_);
        }
        if (PVPEnemyBattleShipAttackManager.Inst != null && PVPEnemyBattleShipAttackManager.Inst.Chara != null)
        {
            PVPEnemyBattleShipAttackManager.Inst.Chara.SetColliderEnable(isActive_);
        }
    }

    /// <summary>
    /// 指定キャラがチャージ中にポーズされていれば TRUE
    /// </summary>
    public bool IsCutinChara(CharaBehavior cb)
	{
		// True while the character is registered in pauseCharaList through SetSkillPause.
		return pauseCharaList.Contains(cb);
	}

	public void ExitBattle()
	{
	}

	public void ChangeBattleSequence(BattleSequence nextSequence, bool notifyForced = false)
	{
        // The new value is read by the next frame's Update switch, not by the handler that is
        // currently running.
        if(nextSequence != currentSequence || notifyForced) currentSequence = nextSequence;
    }

	public void MissionAreaSkillKilled( List<CharaBehavior> targetList )
	{
		// Records the largest number of kills from a single area skill. For example, 3 targets at
		// hp 0 or below against a stored 2 sets the record to 3; a result of 2 or fewer leaves it
		// unchanged.
		List<CharaBehavior> deadCharaList = targetList.FindAll( t => t._battleParamInfo.hp <= 0 );

		if( deadCharaList.Count > MissionDataManager.Inst.AreaSkillKilled )
		{
			MissionDataManager.Inst.AreaSkillKilled = deadCharaList.Count;
		}
	}

	private void PVPInit()
	{
        // 制約ログ用にログ全クリア
        Heaven.ToolLog.SetLogAction(LogActionDef.BATTLE_INIT);

        MissionDataManager.Inst.ResetAllCache();
		GroundManager.Get().Initialize(true);
		pauseCharaList.Clear();

        // Role balance tables are read from arena data into global Constants before any characters
        // are generated in TITLE_WAIT.
        Constants.PVPFighterBalance = DataContext.GetRoleBalanceDataArena(0, false);
        Constants.PVPTankBalance = DataContext.GetRoleBalanceDataArena(2, false);
        Constants.PVPShooterBalance = DataContext.GetRoleBalanceDataArena(1, false);
        Constants.PVPCannonBalance = DataContext.GetRoleBalanceDataArena(4, false);
        Constants.PVPBraveBalance = DataContext.GetRoleBalanceDataArena(3, false);
        Constants.PVPAllFighterBalance = DataContext.GetRoleBalanceDataArena(6, false);
        Constants.PVPAllShooterBalance = DataContext.GetRoleBalanceDataArena(7, false);

        PVPDataRecord.Init();

		// For SEIHA_QUEST and MULTI, a drop value of 0 from the server means that drop is sealed.
		// Other modes seal both drops only when the rule has no cores. For example, core_drop_atk
		// 0 with core_drop_death 1 seals attack drops only.
		if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST)
		{
			SealedCoreDropAtk = BattleDataManager.vs_data.VsSeihaQuestBase.core_drop_atk == 0;
			SealedCoreDropDeath = BattleDataManager.vs_data.VsSeihaQuestBase.core_drop_death == 0;
		}
		else if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI)
		{
			SealedCoreDropAtk = BattleDataManager.vs_data.MultiSituation.core_drop_atk == 0;
			SealedCoreDropDeath = BattleDataManager.vs_data.MultiSituation.core_drop_death == 0;
		}
		else if (BattleDataManager.battle.rule.IsNoneCore)
		{
			SealedCoreDropAtk = true;
			SealedCoreDropDeath = true;
		}
		else
		{
			SealedCoreDropAtk = false;
			SealedCoreDropDeath = false;
		}
		PVPInterfaceManager.Inst.RedrawUI();

		// バトル開始時BGMの再生
		PVPWaveManager.Inst.StartBgm();

		// message
		ChangeBattleSequence(BattleSequence.TITLE_IN ,false);
	}

	public void SealCoreDropAttack(bool seal)
	{
		// A rule with no cores keeps attack drops sealed whatever seal is passed.
		SealedCoreDropAtk = BattleDataManager.battle.rule.IsNoneCore || seal;
	}

	public void QuestEpisode(int id)
	{
		// Plays an episode and returns to the current sequence afterwards.
		QuestEpisode(id, currentSequence);
	}

	private void QuestEpisode(int id, BattleSequence next)
	{
		// Without a story manager the episode is skipped and the sequence jumps straight to next.
		if (null != m_battleStoryManager)
		{
			nextSequence = next;
			m_battleStoryManager.Start(id, false, true);
			ChangeBattleSequence(BattleSequence.WAIT_EPISODE, false);

			// When the battle is exiting, every character, whatever its status, is cleared and
			// destroyed, and the ground is hidden, while the closing episode plays.
			if (next == BattleSequence.EXIT)
			{
				Battle.CharaManager.Search(Battle.TagChara.All, Battle.TagMove.All, Battle.TagStatus.All).SafeForEach(chara =>
				{
					if (null != chara._statusGauge)
					{
						chara._statusGauge.QueueClear();
					}
					DeleteCharaBehavior(chara);
				});

				GroundManager.Get().gameObject.SetActive(false);
			}
		}
		else
		{
			ChangeBattleSequence(next, false);
		}
	}

	private void PVPWaitEpisode()
	{
		if (!m_battleStoryManager.IsPlaying)
		{
			// The interface is shown again only when the battle continues; on exit it stays as it
			// is.
			if (nextSequence != BattleSequence.EXIT)
			{
				PVPInterfaceManager.Inst.SetActive(true);
			}
			ChangeBattleSequence(nextSequence, false);
		}
	}

	private void QuestResult()
	{
		// Waits until the result panel has no next panel queued. It then plays closing episode 1
		// and exits.
		if (PanelResultManager.Instance.NextPanel == PanelResultManager.ResultPanelType.NONE)
		{
			PanelResultManager.Clear();
			QuestEpisode(1, BattleSequence.EXIT);
		}
	}

	private void WaitContinue()
	{
		// Polls the continue controller every frame. Choosing continue removes all player
		// characters, resets the battleship turn count, restarts the player side and the wave, and
		// returns to BATTLE.
		if (_resultLose.IsContinueSelected)
		{
			_resultLose = null;
			_continueCount++;
			Cover.Manager.SetActiveCover(false);

			Battle.CharaManager.Search(Battle.TagChara.Player, Battle.TagMove.All, Battle.TagStatus.All).SafeForEach(chara =>
			{
				if (null != chara._statusGauge)
				{
					chara._statusGauge.QueueClear();
				}
				// チャレンジ急襲などのガーディアンの場合、他のキャラクターも消去してしまう。
				DeleteCharaBehavior(chara);
			});
			PVPTurnManager.Inst.BattleShipcountTurnReset();
			PVPPlayerManager.Inst.Restart();
			PVPWaveManager.Inst.Continue();

			if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST)
			{
				// This search runs after PVPPlayerManager.Restart. Each player character that is
				// not a guest, guardian, help attacker or battleship attacker adds mana of its own
				// element.
				Battle.CharaManager.Search(Battle.TagChara.Player, Battle.TagMove.All, Battle.TagStatus.All).SafeForEach(chara =>
				{
					if (chara._battleParamInfo.helperType == HelperType.Guest) return;//ゲストなら何もしない
					if (chara._charaParamInfo.isGuardian || chara._charaParamInfo.isHelpAttacker || chara._charaParamInfo.isBattleShipAttacker) return;//援軍、ガーディアン、特別な城砲なら何もしない
					PlayerManager.Get().AddMana(Constants.ConvertToElementType(chara._battleParamInfo.jobType), true);
				});
            }
			ChangeBattleSequence(BattleSequence.BATTLE, false);
		}
		else if (null != PanelResultManager.Instance && PanelResultManager.Instance.CurrentType == PanelResultManager.ResultPanelType.END)
		{
			resultConnector.RequestQuestMatchResult(0);
			ChangeBattleSequence(BattleSequence.EXIT, false);
		}
	}

	private void PVPShowTitle()
	{
		ResourceLoader.CleanupMemory();
		PVPInterfaceManager.Inst.ShowTitle();

        Indicator.StartActivityIndicator(Indicator.IndicatorType.Loading, true);

        // Cleared so that PVPTitleWait starts party generation exactly once after the title
        // finishes.
        generateParty = false;

		ChangeBattleSequence(BattleSequence.TITLE_WAIT, false);
	}

	private void PVPTitleWait()
	{
		// Polled every frame. generateParty makes the party generation below start only once while
		// the asynchronous download and consume requests are still running. The sequence stays in
		// TITLE_WAIT until a callback sets TITLE_OUT.
		if (PVPInterfaceManager.Inst.WaitTitle() && !generateParty)
		{
            generateParty = true;

            Indicator.StopActivityIndicator(Indicator.IndicatorType.Loading);

            DownLoadVoice(() =>
            {
                // Parties and the enemy battleship are generated only after the voice cue sheets
                // have downloaded. Each mode then sends its own consume request, and only its
                // success callback moves the battle on.
                PVPPlayerManager.Inst.GenerateParty();
                PVPEnemyManager.Inst.StartGenerate(0);
                PVPEnemyManager.Inst.GenerateBattleShip();
                if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST)
                {
                    consumeConnector.RequestConsumeAp(() =>
                    {
                        ChangeBattleSequence(BattleSequence.TITLE_OUT, false);
                    });
                    return;
                }
                else if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST)
                {
                    consumeConnector.RequestConsumeQuestAp(() =>
                    {
                        ChangeBattleSequence(BattleSequence.TITLE_OUT, false);
                    });
                    return;
                }
                else if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI)
                {
                    consumeConnector.RequestConsumeMp(() =>
                    {
                        ChangeBattleSequence(BattleSequence.TITLE_OUT, false);
                    },
                    (res_code) =>
                    {
                        // The listed error codes end the battle through END and set multiErrorEnd.
                        // Any other error code leaves the sequence in TITLE_WAIT.
                        switch (res_code)
                        {
                            case 21012:  //restriction.-3 /--::プレイヤーの受付時間が過ぎている
                            case 21013:  //restriction.-4 /--::〃(前出し取得生成されているが受付人数がゼロ以下)
                            case 21015:  //restriction.-6 /--::挑戦回数消化(マルチクエスト：未保存形式)
                            case 21016:  //restriction.-7 /--::挑戦回数消化(マルチクエスト：保存形式)
                                BattleDataManager.vs_data.multiErrorEnd = true;
                                ChangeBattleSequence(BattleSequence.END, false);
                                break;
                        }
                    });
                    return;
                }
                else if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.GUILD)
                {
                    ChangeBattleSequence(BattleSequence.TITLE_OUT, false);
                    return;
                }
                else if (TutorialManager.IsTutorial)
                {
                    ChangeBattleSequence(BattleSequence.TITLE_OUT, false);
                    return;
                }
                consumeConnector.RequestConsumeEp(() =>
                {
                    ChangeBattleSequence(BattleSequence.TITLE_OUT, false);
                });
            });
        }
	}

	private void PVPHideTitle()
	{
		PVPInterfaceManager.Inst.HideTitle();

		Cover.Manager.SetActiveCover(false);
		if (!TutorialManager.IsTutorial)
		{
			// The sequence is set to BATTLE before the saved speed and auto mode are loaded.
			// Non-forced ChangeAutoMode calls are ignored outside BATTLE.
			ChangeBattleSequence(BattleSequence.BATTLE ,false);
			PVPInterfaceManager.Inst.LoadGameSpeed();
			PVPInterfaceManager.Inst.LoadGameAutoMode(IsForceFullAuto);
		}
		else
		{
			ChangeBattleSequence(BattleSequence.TUTORIAL_INIT, false);
		}

        Heaven.ToolLog.SetLogAction(LogActionDef.BATTLE_GAME_START_VS);
    }

	private void PVPTutorialInit()
	{
		// Waits in TUTORIAL_INIT until at least one alive, active character is playing its appear
		// behaviour.
		bool _isCheck = false;
		Battle.CharaManager.Search(Battle.TagChara.All, Battle.TagMove.All, Battle.TagStatus.AliveActive).ReadonlyForEach(chara => {
			if (chara.IsExAppearBehavior()) {
				_isCheck = true;
			}
		});

		if (_isCheck)
		{
			ChangeBattleSequence(BattleSequence.TUTORIAL_WAIT_CHARA_APPEAR, false);
		}
	}

	private void PVPTutorialWaitCharaAppear()
	{
		// The inverse check: waits until no character is still appearing, then shows the opening
		// tutorial story.
		bool _isCheck = true;
		Battle.CharaManager.Search(Battle.TagChara.All, Battle.TagMove.All, Battle.TagStatus.AliveActive).ReadonlyForEach(chara => {
			if (chara.IsExAppearBehavior()) {
				_isCheck = false;
			}
		});

		if (_isCheck == false)
			return;

		// The story manager is created on demand because Start creates it only when drama data
		// exists.
		if (null == m_battleStoryManager)
		{
			m_battleStoryManager = new BattleStoryManager(BattleDataManager.quest_id);
		}

		// 開始時
		DispStory("Assets/Resources/Tutorial/Battle/Episode/arena/arena_tutorial_episode_01_001");
		m_prevStoryTurn = 0;
		ChangeBattleSequence(BattleSequence.TUTORIAL_STORY, false);
	}

	private void PVPTutorialBattle()
	{
		// When the wave ends, the closing story plays and the mission counter shows 1/1. Auto mode
		// and speed are reset in the same way as in PVPBattleUpdate, then the tutorial waits in
		// TUTORIAL_CLEAR for the story to finish.
		if (PVPWaveManager.Inst.IsWaveEnd)
		{
			DispStory("Assets/Resources/Tutorial/Battle/Episode/arena/arena_tutorial_episode_01_004");

			PVPInterfaceManager.Inst.RenewMissionCountValue(1, 1);
			PVPInterfaceManager.Inst.ChangeMissionCountAnim( "tutorial_theme_CLEAR" );

			ChangeAutoMode(false, false, false);
			ChangeGameSpeed(PVPInterfaceView.GameSpeedType.SLOW, false);
			PVPInterfaceManager.Inst.ChangeCharaUI(null, true);
			if (null != CutinManager.Instance)
			{
				CutinManager.Instance.HideCutinPanel();
			}
			ChangeBattleSequence(BattleSequence.TUTORIAL_CLEAR, false);
		}
		else if (TutorialManager.IsTutorial && TutorialManager.IsSkipArea())
		{
			ChangeBattleSequence(BattleSequence.WIN, false);
		}
		else
		{
			// Runs each turn's UI step once. Turns 2 to 4 record the turn here. Turn 8 does not,
			// because PVPTutorialStory records it after its story ends. Unlisted turns leave
			// m_prevStoryTurn unchanged, so the switch is evaluated again each frame with no
			// effect.
			if (m_prevStoryTurn != PVPTurnManager.Inst.Turn)
			{
				switch (PVPTurnManager.Inst.Turn)
				{
					case 2:
						PVPInterfaceManager.Inst.RenewMissionCountValue(1, 2);

						m_prevStoryTurn = PVPTurnManager.Inst.Turn;
						break;

					case 3:
						PVPInterfaceManager.Inst.RenewMissionCountValue(2, 2);
						PVPInterfaceManager.Inst.ChangeMissionCountAnim( "tutorial_theme_CLEAR" );

						m_prevStoryTurn = PVPTurnManager.Inst.Turn;
						break;

					case 4:
						PVPInterfaceManager.Inst.ShowMissionCount( false );
						m_prevStoryTurn = PVPTurnManager.Inst.Turn;
						break;

					case 8:
						DispStory("Assets/Resources/Tutorial/Battle/Episode/arena/arena_tutorial_episode_01_002");
						ChangeBattleSequence(BattleSequence.TUTORIAL_STORY, false);
						break;
				}
			}
		}
	}

	private void PVPTutorialStory()
	{
		if (m_battleStoryManager.IsPlaying)
		{
			return;
		}

		// Sets the mission text that matches the story just finished. Turn 1 gives the tap-attack
		// goal with 0 of 2 done, and turn 8 gives the special-skill goal with 0 of 1.
		switch (PVPTurnManager.Inst.Turn)
		{
			case 1:
				PVPInterfaceManager.Inst.ShowMissionCount( true );
				PVPInterfaceManager.Inst.RenewMissionCountTitle( "タップで敵を攻撃しよう" );
				PVPInterfaceManager.Inst.RenewMissionCountValue(0, 2);
                break;

			case 8:
				PVPInterfaceManager.Inst.ShowMissionCount( true );
				PVPInterfaceManager.Inst.RenewMissionCountTitle( "必殺スキルで攻撃しよう" );
				PVPInterfaceManager.Inst.RenewMissionCountValue(0, 1);
                break;

			default:
				break;
		}
		m_prevStoryTurn = PVPTurnManager.Inst.Turn;
        ChangeBattleSequence(BattleSequence.TUTORIAL_BATTLE ,false);

        // 敵と重なった場合に他に操作できないことがあったので、止めるのはストーリー中のみとする
		SetCharaColliderAll(true);
	}

	private void DispStory(string filePath_)
	{
		// Loads the story text and turns each literal backslash-n pair into a real newline. For
		// example, the text A\nB written as characters becomes two lines.
		TextAsset textAsset = ResourceLoader.Load(filePath_) as TextAsset;
		string text = textAsset.text;
		string output = text.Replace("\\n", "\n");
		m_battleStoryManager.Start(output, false);

		// 停止
		SetCharaColliderAll(false);
	}

	private void PVPTutorialClear()
	{
        // The tutorial reaches the normal BATTLE_CLEAR step only after the closing story ends.
        if (m_battleStoryManager.IsPlaying)
        {
	        return;
        }
        ChangeBattleSequence(BattleSequence.BATTLE_CLEAR, false);
	}

	private void PVPBattleUpdate()
	{
        // Escape opens the pause menu unless the game is already paused, a tutorial menu is open,
        // or the wave-info animation is playing.
        if (Input.GetKeyUp(KeyCode.Escape) && !gamePause)
        {
            if (TutorialMenuBase.Instance == null)
            {
                if (PVPInterfaceManager.Inst == null || !PVPInterfaceManager.Inst.WaveInfoAnimPlaying)
                    PVPInterfaceManager.Inst.PauseGame();
            }
        }

        // battleTime advances only in BATTLE, and not while skillPause is set.
        UpdateTime();
        // At wave end, auto mode is switched off, speed drops to SLOW, character UI is cleared and
        // any cut-in panel is hidden before the outcome is handled.
        if (PVPWaveManager.Inst.IsWaveEnd)
        {
			ChangeAutoMode(false, false, false);
			ChangeGameSpeed(PVPInterfaceView.GameSpeedType.SLOW, false);
			PVPInterfaceManager.Inst.ChangeCharaUI(null, true);
			if (null != CutinManager.Instance)
			{
				CutinManager.Instance.HideCutinPanel();
			}

			// A time-out loss first shows the time-up dialog and parks in BATTLE_CLEAR_WAIT, which
			// Update does not handle. A dialog callback later sets BATTLE_CLEAR. The counter is
			// set to 3 after the dialog opens.
			if (PVPWaveManager.Inst.TimeOver == true && Lose == true)
			{
				ChangeBattleSequence(BattleSequence.BATTLE_CLEAR_WAIT, false);
				ShowTimeUpDialog();
				_timeUpWaitCounter = 3;
			}
			else
			{
				ChangeBattleSequence(BattleSequence.BATTLE_CLEAR, false);
			}
		}
    }

	private void PVPBattleClear()
	{
		// The counter is normally 0 here, so the first frame passes through. If the dialog did not
		// reset it, about 3 seconds of delta time must elapse before the dialog is closed here and
		// the outcome is handled. If neither Win nor Lose is set, the state repeats every frame.
		_timeUpWaitCounter -= GetDeltaTime(false);
		if (0 < _timeUpWaitCounter)
		{
			return;
		}

		CloseTimeUpDialog();

		if (Win)
		{
            ToolLog.SetLogAction(LogActionDef.BATTLE_LOGO_WIN_START);
            ChangeBattleSequence(BattleSequence.WIN, false);
		}
		else if (Lose)
		{
            ToolLog.SetLogAction(LogActionDef.BATTLE_LOGO_LOSE_START);
            ChangeBattleSequence(BattleSequence.LOSE, false);
		}
    }

	private void ShowTimeUpDialog()
	{
		// Marks the dialog as open so CloseTimeUpDialog only closes it once. One callback resets
		// the counter and the flag; the other moves the battle to BATTLE_CLEAR.
		_timeUpWinFlag = true;
		CommonDialog.ShowOK("", Localization.Get("BATTLE_TIMEUP_MESSAGE"), ButtonColor.Green, Localization.Get("OTHER_BUTTON_OK"), () =>
				{
					CommonDialog.ClosePeekDialog();
					_timeUpWaitCounter = 0;
					_timeUpWinFlag = false;
				}, () =>
				{
					ChangeBattleSequence(BattleSequence.BATTLE_CLEAR, false);
				}, null, false);
	}

	private void CloseTimeUpDialog()
	{
		if (true == _timeUpWinFlag)
		{
			CommonDialog.ClosePeekDialog();
			_timeUpWinFlag = false;
		}
	}

	private void PVPWin()
	{
		// The cover is raised before the result request is sent, and stays up into the result
		// screens.
		Cover.Manager.SetActiveCover(true);

		// Each mode sends its own result request with 1 for a win. Other non-tutorial modes also
		// save the cleared rival battle ID. The tutorial sends no request.
		if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST)
		{
			resultConnector.RequestArenaSeihaResult(1);
		}
		else if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST)
		{
			resultConnector.RequestQuestMatchResult(1);
		}
		else if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI)
		{
			resultConnector.RequestMultiResult(1);
		}
		else if (!TutorialManager.IsTutorial)
		{
			resultConnector.RequestArenaMatchResult(BattleDataManager.vs_data.vs_type, 1);
			PVPContext.SaveClearRivalBattleID();
        }

        // The win sound plays unless the tutorial is being skipped.
        if (!TutorialManager.IsTutorial || !TutorialManager.IsSkipArea())
			SeManager.PlaySE(Battle.Sound.SEBattleDef.RESULT_WIN, false);

		// QUEST shows the win logo panel and waits in QUEST_RESULT; every other mode shows the
		// result screen and waits in END.
		if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST)
		{
			PanelResultManager.Show(PanelResultManager.ResultPanelType.WIN_LOGO);
			ChangeBattleSequence(BattleSequence.QUEST_RESULT, false);
		}
		else
		{
			PVPInterfaceManager.Inst.ShowResult(PVPResult.ResultType.WIN);
			ChangeBattleSequence(BattleSequence.END, false);
		}
	}

	private void PVPLose()
	{
		Cover.Manager.SetActiveCover(true);

		bool showResult = true;
		if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST)
		{
			resultConnector.RequestArenaSeihaResult(0);
		}
		else if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST)
		{
			// QUEST losses return early to WAIT_CONTINUE, without the lose sound or result screen
			// below. Continue is offered only when the player has not given up and the battle
			// allows continues.
			_resultLose = new Battle.ResultLoseController();
			if (false == isGiveUp && true == BattleDataManager.IsContinueEnable)
			{
				_resultLose.InitContinueSelect(false);
			}
			else
			{
				_resultLose.InitNoContinue();
			}
			ChangeBattleSequence(BattleSequence.WAIT_CONTINUE, false);
			return;
		}
		else if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI)
		{
			resultConnector.RequestMultiResult(0);
			// A MULTI time-out shows the time-up display instead of the lose screen and sound.
			if (PVPWaveManager.Inst.TimeOver == true)
			{
				showResult = false;
				PVPInterfaceManager.Inst.SetMultiTimeUp();
			}
		}
		else if (!TutorialManager.IsTutorial)
		{
			// Arena losses send 2, where a win sends 1.
			resultConnector.RequestArenaMatchResult(BattleDataManager.vs_data.vs_type, 2);
		}

		if (showResult)
		{
			SeManager.PlaySE(Battle.Sound.SEBattleDef.RESULT_LOSE, false);
			PVPInterfaceManager.Inst.ShowResult(PVPResult.ResultType.LOSE);
		}

		ChangeBattleSequence(BattleSequence.END, false);
	}

	private void BattleEnd()
	{
		// Waits for the result screen to finish, unless the tutorial is being skipped. It then
		// clears results and plays closing episode 1 before EXIT.
		if (!PVPInterfaceManager.Inst.IsEndResult && !TutorialManager.IsSkipArea())
		{
			return;
		}

		PVPResult.Clear();
		QuestEpisode(1, BattleSequence.EXIT);
	}

	private void BattleExit()
	{
		// Clears interface, context and record data and unloads voices before the scene changes. A
		// tutorial skip sets the menu to return to the tutorial.
		Fade.SetColor(Color.black);
		PVPInterfaceManager.Clear();
		PVPContext.ClearData();
		PVPDataRecord.ClearData();

		VoiceManager.UnloadAll();
		UnityEngine.SceneManagement.SceneManager.LoadScene("bootstrap");
		Cover.Manager.SetActiveCover(true);

		if (TutorialManager.IsTutorial && TutorialManager.IsSkipArea())
		{
			ReturnMenuMain.ReturnScene = ReturnMenuMain.ReturnSceneType.Tutorial;
		}

		SceneManager.ReturnToScene(SceneManager.SceneList.BattleToMenu, SceneManager.Type.Object, false, 0.3f, true, true, false, true);
	}

	private void UpdateTime()
	{
		if (skillPause == true)
			return;

		battleTime += GetDeltaTime(false);
	}

	/// <summary>
	/// While paused, only the stored speed changes; PauseGame applies it when the game resumes.
	/// </summary>
	private void SetBattleSpeed(float speed, bool playSe=true)
	{
		if (playSe)
		{
			SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
		}

		gameSpeed = speed;
		if (!gamePause)
		{
			Time.timeScale = GameSpeed;
		}
    }

	private void DownLoadVoice(Action onFinish)
	{
		List<string> paths = new List<string>();
		// Collects a cue sheet path for every non-null unit's pilot chip and unit ID that is not
		// 0, plus the player's captain and the enemy battleship when their IDs are positive.
		foreach (SSvUnit unit in BattleDataManager.vs_data.AllUnitList)
		{
			if (null == unit)
			{
				continue;
			}

			if (0 != unit.p_chip_bid)
			{
				paths.Add(AssetPathUtil.PilotChipIDToCueSheetPath(unit.p_chip_bid));
			}
			if (0 != unit.bid)
			{
				paths.Add(AssetPathUtil.UnitIDToCueSheetPath(unit.bid));
			}
		}

		if (null != BattleDataManager.vs_data.MyParty.cap && 0 < BattleDataManager.vs_data.MyParty.cap.bid)
		{
			paths.Add(AssetPathUtil.CaptainIDToCueSheetPath(BattleDataManager.vs_data.MyParty.cap.bid));
		}
		if (null !=BattleDataManager.vs_data.enemyBattleShip && 0 < BattleDataManager.vs_data.enemyBattleShip.bid)
		{
			paths.Add(AssetPathUtil.CaptainIDToCueSheetPath(BattleDataManager.vs_data.enemyBattleShip.bid));
		}

		// With nothing to download, onFinish runs at once in the same frame; otherwise it runs
		// from the download callback.
		if (0 < paths.Count )
		{
			CommonAssetManager assetManager = new CommonAssetManager(paths, true);
			assetManager.DownloadStart(()=>{
				if (null != onFinish)
				{
					onFinish();
				}
			});
		}
		else
		{
			if (null != onFinish)
			{
				onFinish();
			}
		}
	}

	public void SetLogInfo(CharaBehavior cb, int damage, long uid, int type, int id)
	{
		// Forwards the log entry to the result connector, tagged with the current turn number.
		resultConnector.SetLogInfo(PVPTurnManager.Inst.Turn, cb, damage, uid, type, id);
	}

	/// <summary>
	/// バトルシーケンス
	/// </summary>
	public enum BattleSequence
	{
		INIT,                       // 初期化
		TITLE_IN,                   // タイトルイン
		TITLE_WAIT,                 // タイトル終了待ち
		TITLE_OUT,                  // タイトルアウト
		BATTLE,                     // バトル
		BATTLE_CLEAR_WAIT,          // ゲーム終了判定後の処理 待ち。
		BATTLE_CLEAR,               // ゲーム終了判定後の処理。現在はタイムアウト時の経験値希望のみ
		WIN,                        // 勝利演出
		LOSE,                       // 敗北演出
		END,                        // バトル終了
		PAUSE,                      // 停止中
		TUTORIAL_INIT,				// チュートリアル初期化
		TUTORIAL_WAIT_CHARA_APPEAR, // チュートリアル登場アニメ終了待機
		TUTORIAL_BATTLE,            // チュートリアルバトル
		TUTORIAL_STORY,				// チュートリアルストーリー
		TUTORIAL_CLEAR,				// チュートリアルクリア
		WAIT_EPISODE,               // ストーリー再生待ち
		QUEST_RESULT,				// クエスト結果演出
		WAIT_CONTINUE,				// コンティニュー選択モード
		EXIT,                       // 終了
		NONE                        // 何もなし
	}

	public enum Rule
	{
		ELIMINATION,                //全滅リーグ
		BOSS_HUNT,                  //ボスハントリーグ
	}
}
